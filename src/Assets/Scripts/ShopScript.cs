using UnityEngine;

public static class ShopScript
{
	public static void init_shop()
	{
		GameController.InitPhaseGameDone = true;
	}

	public static void update_shop()
	{
		if (GameController.WantExit == false)
		{
			GameController.WantExit = true;
			GameController.SpeedFade = 1f;
		}
	}

	public static void free_shop()
	{
	}
}
