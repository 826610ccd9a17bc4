using UnityEngine;

public static class EpilogScript
{
	public static void init_epilog()
	{
		GameController.InitPhaseGameDone = true;
	}

	public static void update_epilog()
	{
		if (GameController.WantExit == false)
		{
			GameController.WantExit = true;
			GameController.SpeedFade = 1f;
		}
	}

	public static void free_epilog()
	{
	}
}
