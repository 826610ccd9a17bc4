using UnityEngine;

// Level 2 (level2script): the snow fields. Its objects wake as the hero advances, mines float in its way, snowballs
// roll at the hero in the ground zones (their barrels woken by SetGroundZone), and the boss (type 12) waits at the end.
public static partial class GameScript
{
	// as level 1's tables; the mines: the progressions where one floats
	static int[] Level2Waves = { 30, 5, 4, 0, 90, 4, 3, 1, 150, 3, 2, 1, 200, 5, 4, 0, 380, 4, 3, 1, 430, 5, 4, 0, 540, 5, 4, 0,
		740, 4, 3, 1, 780, 5, 4, 0 };
	static int[] Level2Zones = { 250, 345, 320, 1, -1, 7, 3, 6, 2, 8, 1, 610, 705, 680, 2, -1, 11, 2, 10, 2, 9, 1,
		815, 905, 880, 3, -1, 7, 2, 9, 1, 11, 2 };
	static int[] Level2Mines = { 120, 135, 150, 450, 465, 480, 560, 575, 760, 775 };
	static int NextMine;
	static float SnowDelay;

	public static void Level2()
	{
		int prog = GameController.Heros_Progression;
		if (LevelStep == 0)
		{
			NextMine = 0;
			SnowDelay = 3;
			GameController.IndexBoss1Missile = GameController.IndexMissileEnnemy;	// the boss's missiles: no pool of their own here
		}
		level2script.WakeUpStaticLevel();
		while (NextMine < Level2Mines.Length && prog >= Level2Mines[NextMine] - 40)
			GameController.InsertMine(Level2Mines[NextMine++], 1);
		SnowDelay -= GameController.DeltaTimeFloat;
		if (GameController.MustBeOnGround && SnowDelay <= 0)
		{
			SnowDelay = Random.Range(2f, 4f);
			GameController.InsertSnowBall();
		}
		PlayLevel(Level2Waves, Level2Zones, 12, 800, GameController.MUSIC.MUSIC_level2);
	}
}
