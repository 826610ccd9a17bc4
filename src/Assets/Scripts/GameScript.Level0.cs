using UnityEngine;

// The space interludes 0A..0D (level0script): the hero flies the space path past the station, the junk and the star
// gates; the waves come from the sub-level's pool (the same waves, its own three types, one more enemy each interlude),
// asteroids tumble into the hero's way to be shot or dodged, the cruiser drifts along the path; no boss: the end of
// the path ends the interlude.
public static partial class GameScript
{
	// progression, type slot (the sub-level's first, second or third pool type), how many, pattern
	static int[] SpaceWaves = { 40, 0, 3, 0, 110, 1, 3, 1, 180, 2, 4, 0, 260, 0, 4, 1, 340, 1, 4, 0, 420, 2, 3, 1,
		500, 0, 4, 0, 580, 1, 4, 1, 660, 2, 4, 0, 740, 0, 5, 1, 820, 1, 4, 0, 880, 2, 5, 0 };
	static int[] SpaceTypes = { 0, 1, 2, 3, 4, 2, 5, 4, 0, 1, 5, 14 };
	static int[] Waves = new int[48];
	static int[] NoZone = new int[0];
	static float CruiserD, AsteroidDelay;

	public static void Level0A()
	{
		PlaySpace(0);
	}

	public static void Level0B()
	{
		PlaySpace(1);
	}

	public static void Level0C()
	{
		PlaySpace(2);
	}

	public static void Level0D()
	{
		PlaySpace(3);
	}

	static void PlaySpace(int sub)
	{
		float dt = GameController.DeltaTimeFloat;
		if (LevelStep == 0)
		{
			for (int k = 0; k < Waves.Length; k++)
				Waves[k] = k % 4 == 1 ? SpaceTypes[sub * 3 + SpaceWaves[k]] : k % 4 == 2 ? SpaceWaves[k] + sub : SpaceWaves[k];
			CruiserD = 6000;
			AsteroidDelay = 3;
			GameController.AsteroidDebris = GameController.TheDMG.GenerateDebris(GameController.DynamicObject[GameController.IndexAsteroid].transform, 3, null);
			GameController.TheDMG.DoGeneration();
		}
		PlayLevel(Waves, NoZone, -1, 0, GameController.MUSIC.MUSIC_level0);
		HeroScript h = GameController.TheHeroScript;
		float heroD = h.Percent_Progression * GameController.pathManager.PathLength;
		int prog = GameController.Heros_Progression;

		// the cruiser, slower than the hero, is passed by it
		GameObject c = GameController.DynamicObject[GameController.IndexCruiser];
		CruiserD += 300 * dt;
		bool on = CruiserD > heroD - 3000;
		if (c.active != on)
			c.SetActiveRecursively(on);
		if (on)
		{
			c.transform.position = PathPoint(CruiserD, new Vector3(-1800, 500, 0));
			c.transform.rotation = PMD.pathPlane.localToWorldRotation * Quaternion.Euler(0, 0, Mathf.Sin(CruiserD / 2000) * 10);
		}

		// an asteroid on the hero's line ahead (it stands until shot, bumped into or passed), the others tumble
		AsteroidDelay -= dt;
		if (AsteroidDelay <= 0 && prog > 50 && prog < 940)
		{
			AsteroidDelay = Random.Range(1f, 2.5f);
			GameObject a = GameController.GetAsteroidFromPool();
			if (a != null)
			{
				Vector2 r = Random.insideUnitCircle * 250;
				a.transform.position = PathPoint(heroD + 3000, h.Offset + new Vector3(r.x, r.y, 0));
				a.SetActiveRecursively(true);
				a.GetComponent<RockScript>().Init(0, GameController.AsteroidDebris);
			}
		}
		for (int k = GameController.IndexAsteroid; k < GameController.IndexAsteroid + 32; k++)
			if (GameController.DynamicObject[k].active)
				GameController.DynamicObject[k].transform.Rotate(20 * dt, 35 * dt, 0);

		if (LevelStep == 1 && prog >= 1000)
		{
			LevelStep = 2;
			EndDelay = 2;
			GameController.Heros_Time_Is_On = false;
			GameController.PlayComment(GameController.GCO.SOUND_mission_complete);
			GameController.PlayMusic(GameController.MUSIC.MUSIC_victory, false);
		}
	}
}
