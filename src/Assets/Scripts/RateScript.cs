using UnityEngine;

public static class RateScript
{
	public static bool HasPlayed;
	public static float LastTotalSecondPlayed;

	public static void init_rate()
	{
		GameController.InitPhaseGameDone = true;
	}

	public static void update_rate()
	{
		if (GameController.WantExit == false)
		{
			GameController.WantExit = true;
			GameController.SpeedFade = 1f;
		}
	}

	public static void free_rate()
	{
	}
}
