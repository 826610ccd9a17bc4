/*
 * Runs the tilt calibration screen through three calls: init_calibration loads the stat and
 * options sheets into a sprite renderer on the 2D camera and clears the state, update_calibration
 * runs once a frame, and free_calibration destroys the renderer and unloads assets. Each frame
 * draws the header and a phone that leans with the device's tilt. Validate (bit 16) or a fresh
 * touch starts TheJoyScript's calibration. Once its frame count is no longer positive, the matrix
 * is stored, a sound plays and the screen fades out after 46 frames. Bit 32 or Back before
 * starting fades out without storing.
 */
using UnityEngine;

// Before a game played by tilt: the player holds the device at rest, validates or touches, and the tilt is calibrated
// from it (TheJoyScript); the result is kept in DataOption.Calibration. Back or the second button leaves it as it was.
public static class CalibrationScript
{
	static SpriteRenderer Sprite;
	static Texture2D stattex0, stattex1, stattex2, tex0, tex1, tex2, tex3, tex4;
	static bool Rebond;
	static bool Started;
	static int FinishedCpt;
	static float PhoneAngle;

	public static void init_calibration()
	{
		PauseScript.BackHasBeenPressed = false;
		GameController.VblCounter_Display = 0;
		GameController.SpeedFade = -0.8f;
		MaterialManager.ResetMaterialManager();

		// the calibration sprites are on the options sheet, after the stat sheet
		stattex0 = (Texture2D)Resources.Load("StatTexture0", typeof(Texture2D));
		stattex1 = (Texture2D)Resources.Load("StatTexture1", typeof(Texture2D));
		stattex2 = (Texture2D)Resources.Load("StatTexture2", typeof(Texture2D));
		tex0 = (Texture2D)Resources.Load("OptionsTexture0", typeof(Texture2D));
		tex1 = (Texture2D)Resources.Load("OptionsTexture1", typeof(Texture2D));
		tex2 = (Texture2D)Resources.Load("OptionsTexture2", typeof(Texture2D));
		tex3 = (Texture2D)Resources.Load("OptionsTexture3", typeof(Texture2D));
		tex4 = (Texture2D)Resources.Load("OptionsTexture4", typeof(Texture2D));

		SpriteRenderer.RenderingParameters[] Param = new SpriteRenderer.RenderingParameters[1];
		Param[0].blending = SpriteRenderer.Blending.Alpha;
		Param[0].renderQueue = 3996;
		Param[0].autoResetList = true;
		Sprite = GameController.TheCamera2D.AddComponent<SpriteRenderer>();
		Sprite.Initialize(SpriteRenderer.CameraType.CameraType2D, 16, Param, 2);
		Sprite.AddInfo(statSpriteInfo.spriteInfo, new Texture2D[] { stattex0, stattex1, stattex2 });
		Sprite.AddInfo(OptionsSpriteInfo.spriteInfo, new Texture2D[] { tex0, tex1, tex2, tex3, tex4 });

		Rebond = true;
		Started = false;
		FinishedCpt = 0;
		PhoneAngle = 0f;
		GameController.Joy = 0;
		// Every bit of JoyRebond is set on entry.
		GameController.JoyRebond = 0xffffffff;
		GameController.InitPhaseGameDone = true;
	}

	public static void update_calibration()
	{
		float tf = GameController.DeltaTimeFloat;
		uint Joy = GameController.runjoy();
		// With Language 1, ja is 4, so each ...EN sprite index moves up by 4.
		int ja = 4 * GameController.DataOption.Language;	// the japanese sprites follow the english ones
		Vector3 spriteSize = new Vector3(0.65f, 0.65f, 1f);

		Sprite.SetRenderingParametersIndex(0);
		Sprite.Insert2DSprite(new Vector3(640f, 60f, 0f), (int)OptionScript.OptionSprites.CalibrationHeaderEN + ja);
		// Eases toward the tilt rather than jumping: at tf 0.016 it covers 6.4% of the gap a
		// frame, toward 45 degrees when z is 0.5.
		PhoneAngle = Mathf.Lerp(PhoneAngle, TheJoyScript.AnalogDir.z * 90f, tf * 4f);
		Sprite.Insert2DSprite(new Vector3(680f, 450f, 0f), spriteSize, Color.white, PhoneAngle, (int)OptionScript.OptionSprites.CalibratePhone);
		Sprite.Insert2DSprite(new Vector3(555f, 450f, 0f), spriteSize, Color.white, (int)OptionScript.OptionSprites.CalibrateHalfCircle);

		// Rebond starts true and clears only once no finger is on the screen, so a touch already
		// down on entry never starts the calibration.
		if (Rebond)
		{
			if (!TheJoyScript.TouchZone(0, 0, 1280, 800)) Rebond = false;
		}

		if (!Started)
		{
			// Bit 32 of the counter blinks the prompt, shown for 32 counts and hidden for 32.
			if ((GameController.VblCounter_Display & 32) == 0)
				Sprite.Insert2DSprite(new Vector3(640f, 650f, 0f), (int)OptionScript.OptionSprites.CalibrateNowEN + ja);
			if ((Joy & 16u) != 0 || (!Rebond && TheJoyScript.TouchZone(0, 0, 1280, 800)))
			{
				GameController.JoyRebond |= 16u;
				Rebond = true;
				Started = true;
				TheJoyScript.CalibrateStart();
				GameController.PlayExtra2D(0, GameController.GCO.SOUND_button, 1f, 1f);
			}
			else if (((Joy & 32u) != 0 || PauseScript.BackHasBeenPressed) && !GameController.WantExit)
			{
				GameController.JoyRebond |= 32u;
				PauseScript.BackRebond = true;
				GameController.WantExit = true;
				GameController.SpeedFade = 1f;
			}
		}
		else if (TheJoyScript.CalibrationFrameCpt > 0)
		{
			// Blinks every 10 frames: a count of 25 gives 2, shown, and 15 gives 1, hidden.
			if (((TheJoyScript.CalibrationFrameCpt / 10) & 1) == 0)
				Sprite.Insert2DSprite(new Vector3(640f, 650f, 0f), spriteSize, Color.red, (int)OptionScript.OptionSprites.CalibrateInProgressEN + ja);
		}
		else
		{
			// Only on the first finished frame are the matrix stored and the sound played.
			if (FinishedCpt == 0)
			{
				GameController.DataOption.Calibration = TheJoyScript.CalibrationMatrix;
				GameController.PlayExtra2D(0, GameController.GCO.SOUND_get_bonus2, 2f, 1f);
			}
			Sprite.Insert2DSprite(new Vector3(640f, 650f, 0f), spriteSize, Color.green, (int)OptionScript.OptionSprites.CalibrateFinishedEN + ja);
			FinishedCpt++;
			if (FinishedCpt > 45 && !GameController.WantExit)
			{
				GameController.WantExit = true;
				GameController.SpeedFade = 1f;
			}
		}
		// Cleared each frame, so a Back press is acted on in at most one update.
		PauseScript.BackHasBeenPressed = false;
	}

	public static void free_calibration()
	{
		PauseScript.BackHasBeenPressed = false;
		Object.DestroyImmediate(Sprite);
		Sprite = null;
		stattex0 = stattex1 = stattex2 = null;
		tex0 = tex1 = tex2 = tex3 = tex4 = null;
		GameController.FreeAsync = Resources.UnloadUnusedAssets();
	}
}
