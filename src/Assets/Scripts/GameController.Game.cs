using UnityEngine;

public partial class GameController : MonoBehaviour
{
	// a named object anywhere under root
	public static GameObject GetChild(GameObject root, string name)
	{
		foreach (Transform child in root.transform)
		{
			if (child.name == name)
				return child.gameObject;
			GameObject found = GetChild(child.gameObject, name);
			if (found != null)
				return found;
		}
		return null;
	}

	// a level object instantiated into DynamicObject; returns its index
	public static int InsertDynamic(GameObject model, Vector3 position, Quaternion rotation, bool active)
	{
		DynamicObject[NbDynamicObject] = (GameObject)Instantiate(model, position, rotation);
		DynamicObject[NbDynamicObject].SetActiveRecursively(active);
		return NbDynamicObject++;
	}

	// scores are weighed by the difficulty: easy half, normal as is, hard one and a half
	public static int CompenseScore(int score)
	{
		return score * (DataOption.DifficultyLevel + 1) / 2;
	}

	public static void Add_Score_Compensed(int score)
	{
		Heros_Score += CompenseScore(score);
	}

	// a new game from the cold start values (the credits ride in the high bytes of the skins), or the saved one
	public static void Init_Debut_Game(bool continueGame)
	{
		GameIsAContinueGame = false;
		if (continueGame)
		{
			SaveToGame();
			return;
		}
		Heros_Score = 0;
		Heros_Gold = 0;
		Heros_Energy_nb = Heros_Energy = DataOption.ColdStart_Heros_Energy_nb;
		Heros_Shield_nb = Heros_Shield = DataOption.ColdStart_Heros_Shield_nb;
		Heros_Lock_nb = Heros_Lock = DataOption.ColdStart_Heros_Lock_nb;
		Heros_Skin_Defense = DataOption.ColdStart_Heros_Skin_Defense & 0xff;
		Heros_Skin_Speed = DataOption.ColdStart_Heros_Skin_Speed & 0xff;
		Heros_Skin_Weapon = DataOption.ColdStart_Heros_Skin_Weapon;
		for (int i = 0; i < 3; i++)
			Heros_Super_Weapon[i] = 0;
		for (int i = 0; i < 32; i++)
			NmiPresentation[i] = false;
		J_Level = TableProgression[0];
	}

	// everything the level made goes, so that the next level or screen starts clean
	void free_game()
	{
		for (int i = 0; i < NbDynamicObject; i++)
		{
			DestroyImmediate(DynamicObject[i]);
			DynamicObject[i] = null;
		}
		NbDynamicObject = 0;
		for (int i = 0; i < 64; i++)
		{
			if (PoolEnemy[i] != null)
				DestroyImmediate(PoolEnemy[i]);
			if (PoolVirtualCollision[i] != null)
				DestroyImmediate(PoolVirtualCollision[i]);
			PoolEnemy[i] = PoolVirtualCollision[i] = null;
			PoolEnemyType[i] = -1;
		}
		GameObject[] made = { TheHeros, TheTerrain, SkySphere, SnowSystem, CendreSystem };
		foreach (GameObject o in made)
			if (o != null)
				DestroyImmediate(o);
		TheHeros = TheTerrain = SkySphere = SnowSystem = CendreSystem = null;
		TheHeroScript = null;
		TheTerrainScript = null;
		TheGroundGateScript = null;
		if (SpriteEffect)
			DestroyImmediate(SpriteEffect);
		if (SpritePlanet)
			DestroyImmediate(SpritePlanet);
		SpriteEffect = SpritePlanet = null;
		RemoveOverlay2();
		TheDMG = null;
		CurrentStaticAndDynamic = null;
		StaticAndDynamicReferenceIndex = DebrisGeneratorIndex = null;
		LensFlareLight.light.enabled = false;
		LensFlareLight.active = false;
		RenderSettings.ambientLight = OriginalAmbient;
		RenderSettings.fogColor = OriginalFog;
		RenderSettings.fog = false;
		ModeClignoteLight = ThunderFlag = SlowMotion = HalfSlowMotion = false;
		TheCamera.camera.clearFlags = CameraClearFlags.SolidColor;
		TheCameraScript.SetCameraFree(36.0f);
		StopAllSFX();
		VentChannel = -1;
		PauseScript.CanPause = false;
		PauseScript.PauseStatus = 0;
		ContinueScript.ContinueStatus = 0;
		MaterialManager.ResetMaterialManager();
		FreeAsync = Resources.UnloadUnusedAssets();
	}
}
