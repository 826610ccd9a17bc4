using UnityEngine;

// Level 4, the volcano: its waves and ground zones, the defense turrets (the table's item 4) the hero rides while
// a wave comes at him, and the dragon (type 20) at the end.
public static partial class GameScript
{
	static int[] Level4Waves = { 30, 0, 4, 0, 90, 1, 3, 1, 160, 6, 3, 1, 220, 2, 4, 0, 400, 0, 4, 0, 460, 1, 4, 1,
		540, 2, 3, 1, 780, 6, 3, 1, 830, 0, 4, 0, 880, 1, 3, 1, 920, 2, 4, 0 };
	static int[] Level4Zones = { 260, 360, 330, 1, -1, 18, 2, 8, 2, 19, 1, 600, 740, 720, 2, -1, 10, 2, 8, 2, 18, 1 };
	// the wave at each turret: a type hovering and its count, a type in attack runs and its count
	static int[] Level4Tourelle = { 1, 4, 6, 3, 2, 4, 0, 4, 6, 3, 1, 4 };

	static int RideTable, RideWave;

	public static void Level4()
	{
		level4script.WakeUpStaticLevel();
		Tourelle(4, Level4Tourelle);
		PlayLevel(Level4Waves, Level4Zones, 20, 1600, GameController.MUSIC.MUSIC_level4);
		MoveShots(GameController.IndexBoss1Missile, 4, GameController.DeltaTimeFloat, 30, false, 1.5f);
	}

	// a turret of the table coming up close ahead: the hero rides it while its wave is up, then goes on
	static void Tourelle(int item, int[] waves)
	{
		HeroScript h = GameController.TheHeroScript;
		if (LevelStep == 0)
		{
			RideTable = -1;
			RideWave = 0;
		}
		if (h.OnTourelle)
		{
			if (NbPending == 0 && GameController.Global_Nb_Enemy == 0)
				h.LeaveRide();
			return;
		}
		int i = TableObjectAhead(item, RideTable, 300);
		if (i < 0 || RideWave * 4 >= waves.Length || GameController.MustBeOnGround || BossIndex >= 0)
			return;
		RideTable = i;
		h.MountTourelle(GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]]);
		Queue((short)waves[RideWave * 4], waves[RideWave * 4 + 1], 1);
		Queue((short)waves[RideWave * 4 + 2], waves[RideWave * 4 + 3], 0);
		RideWave++;
	}

	// the first awake object of the table of that item, past the index after, that is less than reach ahead of the hero
	static int TableObjectAhead(int item, int after, float reach)
	{
		Vector3 hero = GameController.TheHeros.transform.position;
		Vector3 way = GameController.TheHeroScript.CurrentOrientation * Vector3.forward;
		for (int i = after + 1; i < GameController.TotalStaticDynamic; i++)
		{
			int k = GameController.StaticAndDynamicReferenceIndex[i];
			if (GameController.CurrentStaticAndDynamic[i].itemId != item || k < 0 || GameController.DynamicObject[k].active == false)
				continue;
			float d = Vector3.Dot(GameController.DynamicObject[k].transform.position - hero, way);
			if (d > 0 && d < reach)
				return i;
		}
		return -1;
	}
}
