using UnityEngine;

// Level 5 (level5script): the alien castle. Its objects wake as the hero advances; in ground zones 1 and 2 he rides
// the defence turrets of the table (item 11) as in level 4; through ground zone 3 he rides the machine, a buggy up to
// the table's skate entry (item 37), a skate on the skate blocks after it; the knight (type 27) waits at the end.
public static partial class GameScript
{
	static int[] Level5Waves = { 30, 5, 4, 0, 90, 4, 2, 1, 260, 13, 2, 1, 300, 3, 1, 1, 360, 5, 4, 0, 520, 13, 2, 1,
		600, 4, 2, 1, 680, 3, 1, 1, 760, 5, 4, 0, 840, 13, 2, 1, 900, 4, 4, 0 };
	static int[] Level5Zones = { 140, 230, 190, 1, -1, 7, 2, 11, 1, 23, 1, 410, 500, 460, 2, -1, 24, 1, 25, 1, 10, 1,
		520, 940, 920, 3, -1, 23, 1, 7, 1, 11, 1 };
	static int[] Level5Tourelle = { 4, 2, 5, 1, 13, 2, 5, 1 };

	public static void Level5()
	{
		HeroScript h = GameController.TheHeroScript;
		level5script.WakeUpStaticLevel();
		Tourelle(11, Level5Tourelle);
		PlayLevel(Level5Waves, Level5Zones, 27, 1000, GameController.MUSIC.MUSIC_level5);
		if (GameController.MustBeOnGround && GameController.GroundNumero == 3)
		{
			if (h.OnSkate == false && TableObjectAhead(37, -1, 100) >= 0)
				h.MountMachine(true);
			else if (h.OnBuggy == false && h.OnSkate == false)
				h.MountMachine(false);
		}
		else if (h.OnBuggy || h.OnSkate)
			h.LeaveRide();
	}
}
