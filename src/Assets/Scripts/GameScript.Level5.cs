using UnityEngine;

// Level 5, the alien castle: its waves and ground zones, the defense turrets (the table's item 11), the ride
// through ground zone 2 on the machine (a buggy, then a skate from the table's skate entry, item 37),
// and the knight (type 27) at the end.
public static partial class GameScript
{
	static int[] Level5Waves = { 30, 5, 4, 0, 90, 4, 3, 1, 150, 13, 3, 1, 210, 3, 2, 1, 420, 5, 4, 0, 480, 13, 4, 1,
		560, 4, 3, 1, 800, 3, 2, 1, 840, 5, 4, 0, 880, 13, 3, 1, 920, 4, 4, 0 };
	static int[] Level5Zones = { 250, 350, 320, 1, -1, 7, 2, 11, 2, 23, 1, 600, 760, 740, 2, -1, 24, 2, 25, 1, 10, 2 };
	static int[] Level5Tourelle = { 4, 4, 5, 4, 13, 3, 3, 2, 5, 4, 4, 3 };

	public static void Level5()
	{
		HeroScript h = GameController.TheHeroScript;
		level5script.WakeUpStaticLevel();
		Tourelle(11, Level5Tourelle);
		PlayLevel(Level5Waves, Level5Zones, 27, 2000, GameController.MUSIC.MUSIC_level5);
		MoveShots(GameController.IndexBoss1Missile, 4, GameController.DeltaTimeFloat, 30, false, 1.5f);
		if (GameController.MustBeOnGround && GameController.GroundNumero == 2)
		{
			if (h.OnSkate == false && TableObjectAhead(37, -1, 150) >= 0)
				h.MountMachine(true);
			else if (h.OnBuggy == false && h.OnSkate == false)
				h.MountMachine(false);
		}
		else if (h.OnBuggy || h.OnSkate)
			h.LeaveRide();
	}
}
