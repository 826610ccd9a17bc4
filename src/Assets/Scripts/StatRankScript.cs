using UnityEngine;

public static class StatRankScript
{
	public static void init_statrank()
	{
		GameController.InitPhaseGameDone = true;
	}

	public static void update_statrank()
	{
		if (GameController.WantExit == false)
		{
			GameController.WantExit = true;
			GameController.SpeedFade = 1f;
		}
	}

	public static void free_statrank()
	{
	}
}
