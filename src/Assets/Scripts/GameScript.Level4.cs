using UnityEngine;

// Level 4 (level4script): the volcano. Its objects wake as the hero advances; in each ground zone the hero takes the
// defence turret of the table (item 4) that stands there and rides it while the zone's enemies and a wave come at
// him; the dragon (type 20) waits at the end.
public static partial class GameScript
{
	static int[] Level4Waves = { 30, 0, 4, 0, 90, 1, 2, 1, 240, 6, 2, 1, 300, 2, 4, 0, 490, 0, 4, 0, 540, 1, 2, 1,
		620, 2, 2, 1, 700, 6, 2, 1, 760, 0, 4, 0, 800, 1, 2, 1, 930, 2, 2, 0 };
	static int[] Level4Zones = { 120, 210, 170, 1, -1, 18, 2, 8, 1, 19, 1, 370, 460, 420, 2, -1, 10, 1, 8, 2, 18, 1,
		850, 940, 900, 3, -1, 19, 1, 18, 1, 10, 0 };
	// the wave at each turret: a type hovering and its count, a type in attack runs and its count
	static int[] Level4Tourelle = { 1, 2, 6, 1, 2, 2, 0, 1, 6, 2, 1, 1 };

	static int RideTable, RideWave;

	public static void Level4()
	{
		level4script.WakeUpStaticLevel();
		Tourelle(4, Level4Tourelle);
		PlayLevel(Level4Waves, Level4Zones, 20, 1000, GameController.MUSIC.MUSIC_level4);
	}

	// in a ground zone, the turret of the table coming up close ahead: the hero takes it (it fires at him no more)
	// and rides it while its wave and the zone's enemies are up, then he goes on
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
			if (NbPending == 0 && GameController.Global_Nb_Enemy == 0 && GameController.Global_Nb_Enenmy_Ground == 0)
				h.LeaveRide();
			return;
		}
		int i = TableObjectAhead(item, RideTable, 300);
		if (i < 0 || GameController.MustBeOnGround == false || RideWave * 4 >= waves.Length)
			return;
		RideTable = i;
		GameObject turret = GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]];
		turret.GetComponent<BigTourelleScript>().enabled = false;
		h.MountTourelle(turret);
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
