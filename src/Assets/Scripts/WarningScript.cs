using UnityEngine;

public static class WarningScript
{
	public static int CurrentMode;
	public static bool UserPressedBack;

	public static void init_warning(int mode)
	{
		CurrentMode = mode;
		GameController.InitPhaseGameDone = true;
	}

	public static void init_show_level(int level)
	{
		init_warning(level);
	}

	public static void update_warning()
	{
		if (GameController.WantExit == false)
		{
			GameController.WantExit = true;
			GameController.SpeedFade = 1f;
		}
	}

	public static void free_warning()
	{
	}
}
