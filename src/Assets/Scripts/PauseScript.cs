using UnityEngine;

// The pause in a game (Escape / Back, the pause key, or the application coming back): the game stops, its sounds
// and music wait; the pause screen asks whether to quit the game (yes: back to the title through the rate
// screen; no, Back or the pause key again: the game goes on). The Back flags serve every screen.
public static class PauseScript
{
	public static bool BackHasBeenPressed;
	public static bool BackRebond;
	public static bool BackIsExit;
	public static bool CanPause;
	public static int PauseStatus;

	static int NetChoice;
	static bool NetRebond;

	public static void StartPause()
	{
		PauseStatus = 1;
		NetChoice = 1;
		NetRebond = true;
		BackHasBeenPressed = false;
		BackRebond = true;
		GameController.Joy = 0;
		GameController.JoyRebond = 0xFFFFFFFF;
		GameController.PauseUnpauseSFX(true);
		GameController.PauseUnpauseMUSIC(true);
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static void ManagePause(float dt)
	{
		uint Joy = GameController.runjoy();
		SpriteRenderer sp = GameController.SpriteOverlay;
		int Ajl = GameController.DataOption.Language * 3;
		int who = -1;

		sp.SetRenderingParametersIndex(3);
		sp.Insert2DBox(-16, -16, 0, 1312, 832, new Color(0, 0, 0.3f, 0.6f));
		sp.SetRenderingParametersIndex(2);
		sp.Insert2DSprite(new Vector3(640, 300, 0), 115);

		if (NetRebond && TheJoyScript.TouchZone(0, 0, 1280, 800) == false)
			NetRebond = false;
		for (int i = 0; i < 2; i++)
		{
			float x = 366 + 486 * i;
			float c = i == NetChoice ? 1 : 0.5f;
			if (i == NetChoice)
			{
				sp.SetRenderingParametersIndex(3);
				sp.Insert2DBox(x - 128, 610, 0, 256, 64, new Color(1, 0, 0, 0.4f));
			}
			sp.SetRenderingParametersIndex(2);
			sp.Insert2DSprite(new Vector3(x, 642, 0), new Color(c, c, c, 1), 148 + Ajl + i);
			if (NetRebond == false && TheJoyScript.TouchZone((int)x - 128, 610, 256, 64))
			{
				NetRebond = true;
				if (NetChoice == i)
					who = i;
				NetChoice = i;
			}
		}
		if ((Joy & 4u) != 0)
		{
			GameController.JoyRebond |= 4u;
			NetChoice = 0;
		}
		if ((Joy & 8u) != 0)
		{
			GameController.JoyRebond |= 8u;
			NetChoice = 1;
		}
		if ((Joy & 16u) != 0)
		{
			GameController.JoyRebond |= 16u;
			who = NetChoice;
		}
		if ((Joy & 0x80u) != 0 || BackHasBeenPressed)
		{
			GameController.JoyRebond |= 0x80u;
			BackHasBeenPressed = false;
			BackRebond = true;
			who = 1;
		}

		if (who < 0)
			return;
		GameController.PlayUISound(GameController.GCO.SOUND_get_bonus2, 0.5f, 1);
		GameController.JoyRebond = 0xFFFFFFFF;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if (who == 1)
		{
			PauseStatus = 0;
			GameController.PauseUnpauseSFX(false);
			GameController.PauseUnpauseMUSIC(false);
		}
		else if (GameController.WantExit == false)
		{
			GameController.QuittedGame = true;
			GameController.WantExit = true;
			GameController.SpeedFade = 1;
			GameController.PlayMusic(GameController.MUSIC.MUSIC_none, false);
		}
	}
}
