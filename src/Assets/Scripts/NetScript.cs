using UnityEngine;

public static class NetScript
{
	public static void init_boot_net()
	{
		GameController.InitPhaseGameDone = true;
	}

	public static void init_net_net()
	{
		GameController.InitPhaseGameDone = true;
	}

	public static void init_score_net()
	{
		GameController.InitPhaseGameDone = true;
	}

	public static void update_net()
	{
		if (GameController.WantExit == false)
		{
			GameController.WantExit = true;
			GameController.SpeedFade = 1f;
		}
	}

	public static void free_net()
	{
	}
}
