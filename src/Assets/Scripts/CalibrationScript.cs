using UnityEngine;

public static class CalibrationScript
{
	public static void init_calibration()
	{
		GameController.InitPhaseGameDone = true;
	}

	public static void update_calibration()
	{
		if (GameController.WantExit == false)
		{
			GameController.WantExit = true;
			GameController.SpeedFade = 1f;
		}
	}

	public static void free_calibration()
	{
	}
}
