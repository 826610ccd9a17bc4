using UnityEngine;

public static class PauseScript
{
	public static bool BackHasBeenPressed;
	public static bool BackRebond;
	public static bool BackIsExit;
	public static bool CanPause;
	public static int PauseStatus;

	public static void StartPause()
	{
	}

	public static void ManagePause(float dt)
	{
	}
}
