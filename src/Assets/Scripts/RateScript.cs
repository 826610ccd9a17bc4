/*
 * Runs a rating prompt in three calls: init_rate, then update_rate every frame, then free_rate.
 * init_rate adds the real time since the last mark to the stored play total and decides once
 * whether to ask. When it asks, it builds a two-layer sprite renderer on the 2D camera.
 * update_rate then draws the frame and two buttons, reads the pad and touches, stores the answer
 * in DataOption and starts the fade out. When it does not ask, update_rate only requests the exit.
 * free_rate saves the options after a game and frees the renderer only when one was made.
 */
using UnityEngine;

// After a game, once the time played passes the next target and the player has not rated yet,
// asks to rate the game: yes (the store's page) or later (asks again after another half hour).
public static class RateScript
{
	public static bool HasPlayed;
	public static float LastTotalSecondPlayed;

	static bool Asking;
	static int Choix;
	static bool Rebond;
	static SpriteRenderer Sprite;

	public static void init_rate()
	{
		PauseScript.BackHasBeenPressed = false;
		GameController.InitPhaseGameDone = true;

		// Compte du temps de jeu
		GameController.DataOption.TotalSecondPlayed += Time.realtimeSinceStartup - LastTotalSecondPlayed;
		// Moving the mark means each init counts only the seconds since the previous mark, e.g.
		// marks at 100 s and 400 s add 300.
		LastTotalSecondPlayed = Time.realtimeSinceStartup;

		// Asking is fixed here for the whole screen: update_rate and free_rate both branch on it,
		// so it must not change in between.
		Asking = HasPlayed && !GameController.DataOption.HasRated && GameController.DataOption.TotalSecondPlayed >= GameController.DataOption.NextTargetPlayed;
		if (!Asking)
			return;

		GameController.SpeedFade = -0.8f;

		// Layer 0 holds the untextured boxes; layer 1 has the higher queue, so the pointer sprite
		// lies over them.
		SpriteRenderer.RenderingParameters[] RenderParam = new SpriteRenderer.RenderingParameters[2];
		RenderParam[0].blending = SpriteRenderer.Blending.NoTextureAlpha;
		RenderParam[0].renderQueue = 3998;
		RenderParam[0].autoResetList = true;
		RenderParam[1].blending = SpriteRenderer.Blending.Alpha;
		RenderParam[1].renderQueue = 3999;
		RenderParam[1].autoResetList = true;

		Sprite = GameController.TheCamera2D.AddComponent<SpriteRenderer>();
		Sprite.Initialize(SpriteRenderer.CameraType.CameraType2D, 16, RenderParam, 2);
		Sprite.AddInfo(statSpriteInfo.spriteInfo, new Texture2D[] {
			Resources.Load("StatTexture0", typeof(Texture2D)) as Texture2D,
			Resources.Load("StatTexture1", typeof(Texture2D)) as Texture2D,
			Resources.Load("StatTexture2", typeof(Texture2D)) as Texture2D });

		Choix = 0;
		// Rebond ignores touches until no finger is on the screen, so a finger still down from the
		// game cannot answer.
		Rebond = true;
		GameController.Joy = 0;
		GameController.JoyRebond = 0xffffffff;
	}

	public static void update_rate()
	{
		uint Joy = GameController.runjoy();
		if (!Asking)
		{
			GameController.WantExit = true;
			GameController.SpeedFade = 1f;
			return;
		}

		if (Rebond && !TheJoyScript.TouchZone(0, 0, 1280, 800))
			Rebond = false;

		// Cadre, oui a gauche, plus tard a droite
		int Touche = -1;
		Sprite.SetRenderingParametersIndex(0);
		Sprite.Insert2DBox(new Vector3(160, 160, 0), 960, 480, new Color(0, 0, 0.3f, 0.8f));
		for (int i = 0; i < 2; i++)
		{
			float b = (i == Choix) ? 1f : 0.4f;
			// Box i starts at x = 280 + 400 i: yes covers 280..600 and later covers 680..1000,
			// both at y 480..580; the chosen box is bright (1) and the other dim (0.4).
			Sprite.Insert2DBox(new Vector3(280 + 400 * i, 480, 0), 320, 100, new Color(b, b, b, 0.8f));
			if (!Rebond && TheJoyScript.TouchZone(280 + 400 * i, 480, 320, 100))
				Touche = i;
		}
		Sprite.SetRenderingParametersIndex(1);
		// The pointer sits at the middle of the chosen box: 440 for yes, 840 for later.
		Sprite.Insert2DSprite(new Vector3(440 + 400 * Choix, 530, 1), 52);

		if ((Joy & 4) != 0)
		{
			GameController.JoyRebond |= 4;
			Choix = 0;
		}
		if ((Joy & 8) != 0)
		{
			GameController.JoyRebond |= 8;
			Choix = 1;
		}
		if ((Joy & 16) != 0)
		{
			GameController.JoyRebond |= 16;
			Touche = Choix;
		}
		// Back counts as later.
		if (PauseScript.BackHasBeenPressed)
		{
			PauseScript.BackHasBeenPressed = false;
			PauseScript.BackRebond = true;
			Touche = 1;
		}

		// WantExit stays set during the fade, so only one answer is taken.
		if (Touche >= 0 && GameController.WantExit == false)
		{
			Choix = Touche;
			// Yes opens the rating page and stops all further asks; later sets the target 1800 s
			// past the total, e.g. at 3600 s played it asks again from 5400 s.
			if (Choix == 0)
			{
				GooglePlayDownloader.RateUs();
				GameController.DataOption.HasRated = true;
			}
			else
				GameController.DataOption.NextTargetPlayed = GameController.DataOption.TotalSecondPlayed + 30.0f * 60.0f;
			GameController.PlayExtra2D(0, GameController.GCO.SOUND_get_bonus2, 0.5f, 1f);
			GameController.WantExit = true;
			GameController.SpeedFade = 1f;
		}
	}

	public static void free_rate()
	{
		PauseScript.BackHasBeenPressed = false;
		// The options are saved after any game, whether or not it asked.
		if (HasPlayed)
			OptionScript.save_operator_options();
		if (!Asking)
			return;
		// Only an asking init made this renderer.
		Object.Destroy(Sprite);
		Sprite = null;
		GameController.FreeAsync = Resources.UnloadUnusedAssets();
	}
}
