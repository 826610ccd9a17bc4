using UnityEngine;

// Level 3 (level3script): the desert. Its objects wake as the hero advances, its barrels in the two ground zones;
// the wind blows over three stretches and pushes the hero aside; the boss (type 26) waits at the end.
public static partial class GameScript
{
	static int[] Level3Waves = { 30, 21, 4, 0, 90, 5, 4, 0, 150, 22, 2, 1, 210, 21, 4, 1, 400, 4, 3, 1, 450, 21, 4, 0,
		520, 22, 2, 1, 720, 3, 2, 1, 780, 21, 4, 0, 840, 5, 4, 1, 900, 22, 2, 1 };
	static int[] Level3Zones = { 270, 370, 345, 1, -1, 18, 2, 10, 2, 19, 1, 590, 680, 655, 2, -1, 19, 2, 18, 2, 10, 2 };
	// where the wind blows: from, to
	static int[] Level3Wind = { 60, 250, 400, 570, 700, 1000 };

	public static void Level3()
	{
		int prog = GameController.Heros_Progression;
		level3script.WakeUpStaticLevel();
		GameController.VentFlag = false;
		for (int k = 0; k < Level3Wind.Length; k += 2)
			if (prog >= Level3Wind[k] && prog <= Level3Wind[k + 1])
				GameController.VentFlag = true;
		GameController.TheHeroScript.Offset.x += GameController.VentSpeed * 120f * GameController.DeltaTimeFloat;
		PlayLevel(Level3Waves, Level3Zones, 26, 1200, GameController.MUSIC.MUSIC_level3);
	}
}
