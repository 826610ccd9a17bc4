/*
 * Runs as one game phase in three calls. init_warning loads the stat sheet into a 2D
 * SpriteRenderer on the 2D camera, and on a tutorial page it also loads that page's picture.
 * update_warning draws the page or card each frame and reads touch, joystick and back input.
 * free_warning destroys the renderer and starts unloading unused assets into
 * GameController.FreeAsync. Leaving is asked for only by setting WantExit with a fade speed of 1,
 * and only once, since that step waits for WantExit to be false.
 */
using UnityEngine;

// The four tutorial pages after the tutorial movie (modes 100..103), and the level's title card before a level
// (init_show_level). Validate or a touch goes on; on a tutorial page Back, the second button or the back button
// goes to the page before (UserPressedBack, read by GameController when the phase is freed).
public static class WarningScript
{
	/// <summary>
	/// Below 0 nothing is drawn and the phase leaves after three seconds; 0..99 draws title card
	/// stat sprite 73 + mode, leaving the same way; 100 and up is a tutorial page that waits for
	/// input.
	/// </summary>
	public static int CurrentMode;
	public static bool UserPressedBack;

	static SpriteRenderer Sprite;
	static Texture2D stattex0, stattex1, stattex2, pagetex;
	static bool Rebond;
	static float WarningTime;
	static float ButtonLeftAlpha, ButtonRightAlpha;
	static bool ButtonLeftRebound, ButtonRightRebound;

	public static void init_warning(int mode)
	{
		PauseScript.BackHasBeenPressed = false;
		CurrentMode = mode;
		UserPressedBack = false;
		GameController.VblCounter_Display = 0;
		GameController.SpeedFade = -0.8f;
		MaterialManager.ResetMaterialManager();

		stattex0 = (Texture2D)Resources.Load("StatTexture0", typeof(Texture2D));
		stattex1 = (Texture2D)Resources.Load("StatTexture1", typeof(Texture2D));
		stattex2 = (Texture2D)Resources.Load("StatTexture2", typeof(Texture2D));

		// Index 0 (queue 3996) draws the tutorial page and index 1 (queue 3997) draws the title
		// card; update_warning picks one with SetRenderingParametersIndex before inserting.
		SpriteRenderer.RenderingParameters[] Param = new SpriteRenderer.RenderingParameters[2];
		Param[0].blending = SpriteRenderer.Blending.Alpha;
		Param[0].renderQueue = 3996;
		Param[0].autoResetList = true;
		Param[1].blending = SpriteRenderer.Blending.Alpha;
		Param[1].renderQueue = 3997;
		Param[1].autoResetList = true;
		Sprite = GameController.TheCamera2D.AddComponent<SpriteRenderer>();
		Sprite.Initialize(SpriteRenderer.CameraType.CameraType2D, 16, Param, 2);
		Sprite.AddInfo(statSpriteInfo.spriteInfo, new Texture2D[] { stattex0, stattex1, stattex2 });
		// the page's full screen picture (sprite 83)
		if (mode >= 100)
		{
			// Mode 100 loads TutoTexture0 and mode 103 loads TutoTexture3.
			pagetex = (Texture2D)Resources.Load("TutoTexture" + (mode - 100), typeof(Texture2D));
			Sprite.AddInfo(SPRSpriteInfo.Blank(1, 1280, 800), pagetex);
		}

		// Starting with Rebond true means a finger already on the screen when the phase opens must
		// lift before a touch can count.
		Rebond = true;
		ButtonLeftRebound = true;
		ButtonRightRebound = true;
		ButtonLeftAlpha = 0f;
		ButtonRightAlpha = 0f;
		WarningTime = 0f;
		GameController.Joy = 0;
		GameController.JoyRebond = 0xffffffff;
		GameController.InitPhaseGameDone = true;
	}

	// the card is the level's name as the high scores show it (stat sprite 73 + its stage), -1 if it has none
	public static void init_show_level(int level)
	{
		// The level is cast to byte before the lookup, so only its low eight bits reach it.
		init_warning(HighscoreScript.getStageIdForLevelId((byte)level));
	}

	public static void update_warning()
	{
		float tf = GameController.DeltaTimeFloat;
		uint Joy = GameController.runjoy();
		bool next = false;
		bool back = false;

		WarningTime += tf;

		// Edge test: next is set only on the frame a touch on the full 1280x800 zone begins, not
		// while it is held.
		if (Rebond)
		{
			if (!TheJoyScript.TouchZone(0, 0, 1280, 800)) Rebond = false;
		}
		else if (TheJoyScript.TouchZone(0, 0, 1280, 800))
		{
			Rebond = true;
			next = true;
		}
		// Joystick bit 16 also moves on, and the same bit is then set in JoyRebond.
		if ((Joy & 16u) != 0)
		{
			GameController.JoyRebond |= 16u;
			next = true;
		}

		if (CurrentMode >= 100)
		{
			Sprite.SetRenderingParametersIndex(0);
			Sprite.InsertSCRFullScreen(83);
			int spriteOffset = 0;
			// ControlType 2 shifts the two buttons from sprites 52 and 53 to 54 and 55.
			if (GameController.DataOption.ControlType == 2) spriteOffset = 2;
			// The right button is drawn and animated, but its result is not read; a press on it
			// still counts through the full-screen touch test above.
			OptionScript.ManageButton(Sprite, new Vector3(1190f, 710f, 1f), ref ButtonRightAlpha, ref ButtonRightRebound, 1, 52 + spriteOffset, tf);
			// A press on the left button also sets next through the full-screen test, but
			// UserPressedBack takes back, so back wins.
			if (OptionScript.ManageButton(Sprite, new Vector3(90f, 710f, 1f), ref ButtonLeftAlpha, ref ButtonLeftRebound, 1, 53 + spriteOffset, tf) || (Joy & 32u) != 0 || PauseScript.BackHasBeenPressed)
			{
				GameController.JoyRebond |= 32u;
				PauseScript.BackRebond = true;
				back = true;
			}
		}
		else
		{
			if (CurrentMode >= 0)
			{
				Sprite.SetRenderingParametersIndex(1);
				Sprite.Insert2DSprite(new Vector3(640f, 400f, 0f), new Vector3(2f, 2f, 1f), Color.white, 73 + CurrentMode);
			}
			// Tutorial pages never reach this timer; only title cards and negative modes leave by
			// themselves after 3 seconds.
			if (WarningTime > 3f) next = true;
		}
		// Cleared every frame, so a back press outside a tutorial page is not kept for a later
		// frame.
		PauseScript.BackHasBeenPressed = false;

		// The WantExit test keeps the flip sound and the fade from starting again while the fade
		// out runs.
		if ((next || back) && GameController.WantExit == false)
		{
			UserPressedBack = back;
			GameController.PlayExtra2D(0, GameController.GCO.SOUND_flip, 2f, 1f);
			GameController.WantExit = true;
			GameController.SpeedFade = 1f;
		}
	}

	public static void free_warning()
	{
		PauseScript.BackHasBeenPressed = false;
		Object.DestroyImmediate(Sprite);
		Sprite = null;
		stattex0 = stattex1 = stattex2 = pagetex = null;
		// The texture fields were nulled just above, so these references no longer keep them from
		// the unload.
		GameController.FreeAsync = Resources.UnloadUnusedAssets();
	}
}
