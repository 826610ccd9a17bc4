/*
 * Holds the screen setup used between levels and the statistics screen built on it. init_screen
 * saves the time speed, loads a sky sphere and three textures, and makes a six-layer sprite
 * renderer plus the overlay renderer. update_screen turns the sky and draws dark bars at the top
 * and bottom. free_screen restores the time speed and frees all of this, so each init_screen needs
 * one free_screen. draw_number, ManageButton and leave serve any screen that holds the setup.
 * init_statrank computes the percentages, rank and time bonus once; update_statrank reveals seven
 * lines over time, fills the bars and leaves on the button, fire, back or the end of the music.
 */
using UnityEngine;

// After a level: its statistics, the time bonus and the rank they earn (the screen setup is shared with the shop and the epilogue)
public static class StatRankScript
{
	static	GameObject		SkySphere;
	static	Vector2			SkySphereUV;
	static	Texture2D		stattex0, stattex1, stattex2;
	static	float			CopySpeed;

	public	static	SpriteRenderer	Sprite = null;
	public	static	SpriteRenderer	SpriteUI = null;

	static	float	ButtonAlpha;
	static	bool	ButtonRebond;

	static	float	Counter;
	static	int		LinesShown;
	static	int		ScoreBefore;
	static	int		TimeBonus;
	static	int		Rank;
	public	static	int[]	Percent = new int[4];
	static	int[]	Done = new int[4];
	static	int[]	Total = new int[4];

	//------------------------------------------- shared by the screens between levels

	public	static	void	init_screen()
	{
		PauseScript.BackHasBeenPressed = false;
		PauseScript.CanPause = false;
		GameController.VblCounter_Display = 0;
		GameController.VblCounterFloat = 0.0f;
		GameController.SpeedFade = -0.8f;
		MaterialManager.ResetMaterialManager();

		GameController.TheCamera.transform.position = Vector3.zero;
		GameController.TheCamera.transform.rotation = Quaternion.Euler(0.0f,50.0f,0.0f);
		GameController.TheCamera.camera.clearFlags = CameraClearFlags.Color;

		SkySphere = (GameObject) Object.Instantiate((GameObject) Resources.Load("SkySphereLevel0"),Vector3.zero,Quaternion.identity);
		SkySphereUV = SkySphere.renderer.material.GetTextureOffset("_BlendTex");
		SkySphere.renderer.material.color = new Color(0.38039215686275f,0.59607843137255f,0.96078431372549f,1.0f);

		stattex0 = Resources.Load("StatTexture0",typeof(Texture2D)) as Texture2D;
		stattex1 = Resources.Load("StatTexture1",typeof(Texture2D)) as Texture2D;
		stattex2 = Resources.Load("StatTexture2",typeof(Texture2D)) as Texture2D;

	// Layers 0..3 blend with alpha and layers 4..5 without texture alpha; queues run 3996..4000
	// for layers 0..4, then layer 5 moves to 3995 so the gouraud bars lie under everything else.
	SpriteRenderer.RenderingParameters[]	RenderParam = new SpriteRenderer.RenderingParameters[6];

		for (int i=0;i<6;i++)
		{
			RenderParam[i].blending = (i < 4) ? SpriteRenderer.Blending.Alpha : SpriteRenderer.Blending.NoTextureAlpha;
			RenderParam[i].renderQueue = 3996 + i;
			RenderParam[i].autoResetList = true;
		}
		RenderParam[5].renderQueue = 3995;

		Sprite = GameController.TheCamera2D.AddComponent<SpriteRenderer>();
		Sprite.Initialize(SpriteRenderer.CameraType.CameraType2D,256,RenderParam,2);
		Sprite.AddInfo(statSpriteInfo.spriteInfo,new Texture2D[] {stattex0,stattex1,stattex2});

		GameController.GCO.PreInstallSpriteOverlay(1000);
		SpriteUI = GameController.SpriteOverlay;

		GameController.Joy = 0;
		GameController.JoyRebond = 0xffffffff;
		ButtonAlpha = 0.0f;
		ButtonRebond = true;

		// CopySpeed keeps the game's time speed for free_screen to restore, while these screens
		// run at normal speed.
		CopySpeed = GameController.TimeSpeed;
		Time.timeScale = 1.0f;
		GameController.TimeSpeed = 1.0f;
		GameController.TimeScaleHasChanged = true;
		GameController.InitPhaseGameDone = true;
	}

	public	static	void	update_screen(float tf)
	{
		SkySphere.transform.RotateAround(Vector3.up,0.02f * tf);
		SkySphere.renderer.material.SetTextureOffset("_BlendTex",SkySphereUV);
		// The offset wraps into (-1, 0], e.g. -1.002 becomes -0.002, so it cannot grow without
		// bound.
		SkySphereUV.x -= tf * 0.003f;
		while (SkySphereUV.x <= -1.0f)
			SkySphereUV.x += 1.0f;

		// Each bar is opaque black at its outer screen edge and clear toward the middle.
		gouraud_bar(-10.0f,-10.0f,1300.0f,90.0f,1.0f,0.0f);
		gouraud_bar(-10.0f,720.0f,1300.0f,90.0f,0.0f,1.0f);
		// Resets both renderers to their usual layers, since gouraud_bar left Sprite on layer 5.
		SpriteUI.SetRenderingParametersIndex(1);
		Sprite.SetRenderingParametersIndex(0);
	}

	public	static	void	free_screen()
	{
		PauseScript.BackHasBeenPressed = false;
		GameController.TheCamera.camera.clearFlags = CameraClearFlags.Color;
		// Puts back the speed saved by init_screen; without it the game would keep running at 1.
		Time.timeScale = CopySpeed;
		GameController.TimeSpeed = CopySpeed;
		GameController.TimeScaleHasChanged = true;
		Object.Destroy(SkySphere);
		SkySphere = null;
		GameController.StopMusicNow();
		Object.Destroy(Sprite);
		Sprite = null;
		SpriteUI = null;
		stattex2 = stattex1 = stattex0 = null;
		GameController.GCO.PreInstallSpriteOverlay(-1);
		GameController.StopAllSFX();
		GameController.FreeAsync = Resources.UnloadUnusedAssets();
	}

	static	void	gouraud_bar(float x,float y,float tx,float ty,float c1,float c2)
	{
	// Corners 2 and 3 form the edge at y with alpha c1; corners 0 and 1 form the edge at y + ty
	// with alpha c2.
	Vector3[]	v = new Vector3[4];
	Color[]		c = new Color[4];

		v[2] = new Vector3(x,y,0.0f);
		v[3] = new Vector3(x + tx,y,0.0f);
		v[0] = new Vector3(x,y + ty,0.0f);
		v[1] = new Vector3(x + tx,y + ty,0.0f);
		c[2] = c[3] = new Color(0.0f,0.0f,0.0f,c1);
		c[0] = c[1] = new Color(0.0f,0.0f,0.0f,c2);
		Sprite.SetRenderingParametersIndex(5);
		Sprite.Insert2DBox(v,c);
	}

	// the blinking "next" button bottom right
	public	static	bool	ManageButton(float tf)
	{
	bool	rc = false;

		// Lerping toward 1.1 instead of 1 lets the alpha actually cross 1 and clamp there, rather
		// than only approach it.
		ButtonAlpha = Mathf.Lerp(ButtonAlpha,1.1f,tf * 2.0f);
		if (ButtonAlpha >= 1.0f)
			ButtonAlpha = 1.0f;
	// f is a triangle wave over 64 display frames: 0..31 rises and 32..63 falls back (e.g. 40
	// gives 23); it then maps to 0.5..0.98 as the blink factor.
	float	f = (GameController.VblCounter_Display) & 63;

		if (f > 31.0f)
			f = 63.0f - f;
		f = 0.5f + 0.5f * f / 32.0f;

		// Touches count only once the button is half visible, and only after its zone has been
		// free of fingers once.
		if (ButtonAlpha >= 0.5f)
		if (ButtonRebond)
		{
			if (TheJoyScript.TouchZone(1190 - 48,710 - 48,96,96) == false)
				ButtonRebond = false;
		}
		else if (TheJoyScript.TouchZone(1190 - 48,710 - 48,96,96))
			rc = true;
		Sprite.SetRenderingParametersIndex(3);
		Sprite.Insert2DSprite(new Vector3(1190.0f,710.0f,1.0f),new Color(1.0f,1.0f,1.0f,ButtonAlpha * f),52);
		return(rc);
	}

	// a number in the interface's big digits, its last digit ending at x
	public	static	void	draw_number(float x,float y,int v,Color col)
	{
	Vector3	scale = new Vector3(1.25f,1.25f,1.0f);

		do
		{
			// Digits are drawn from right to left, 29 apart, and the do-while draws 0 as a single
			// digit; e.g. 305 puts 5 at x-29, 0 at x-58 and 3 at x-87.
			x -= 29.0f;
			SpriteUI.Insert2DSprite(new Vector3(x,y,0.0f),scale,col,172 + v % 10);
			v /= 10;
		} while (v > 0);
	}

	public	static	void	leave()
	{
		// Further calls during the fade do nothing.
		if (GameController.WantExit == false)
		{
			GameController.WantExit = true;
			GameController.SpeedFade = 1.0f;
		}
	}

	//------------------------------------------- the stats screen

	public	static	void	init_statrank()
	{
		init_screen();

		Done[0] = GameController.Heros_stat_nmi_destroyed;		Total[0] = GameController.Heros_stat_nmi_total;
		Done[1] = GameController.Heros_stat_bonus_collected;	Total[1] = GameController.Heros_stat_bonus_total;
		Done[2] = GameController.Heros_stat_shoot_hit;			Total[2] = GameController.Heros_stat_shoot_total;
		Done[3] = GameController.Heros_stat_dodge_ok;			Total[3] = GameController.Heros_stat_dodge_total;

	int	sum = 0;

		for (int i=0;i<4;i++)
		{
			// A category with nothing to do counts as 100%; otherwise it is the integer ratio
			// capped at 100, e.g. 7 of 9 gives 77.
			Percent[i] = 100;
			if (Total[i] > 0)
				Percent[i] = Mathf.Min(100,Done[i] * 100 / Total[i]);
			sum += Percent[i];
		}
		// a flawless stage is worth 1/9 of the top rank (five levels and four interludes)
		GameController.Heros_Ranking += sum * 167;
		// The rank divides the running total by 50 × 631 = 31550 and clamps it to 0..19; e.g. one
		// perfect stage adds 400 × 167 = 66800, which gives rank 2, and nine perfect stages give
		// 601200, which reaches 19.
		Rank = Mathf.Clamp(GameController.Heros_Ranking / 50 / 631,0,19);

		// 10 points a second left
		ScoreBefore = GameController.Heros_Score;
		// Heros_TimeLeft is in milliseconds and only whole seconds count, e.g. 45300 gives 450
		// before CompenseScore.
		TimeBonus = GameController.CompenseScore(GameController.Heros_TimeLeft / 1000 * 10);
		GameController.Heros_Score += TimeBonus;

		Counter = 0.0f;
		LinesShown = 0;
		GameController.PlayMusic(GameController.MUSIC.MUSIC_stat,false);
	}

	public	static	void	update_statrank()
	{
	float	tf = GameController.DeltaTimeFloat;
	uint	joystk = GameController.runjoy();

		update_screen(tf);
		Sprite.Insert2DSprite(new Vector3(640.0f,80.0f,0.0f),0);

		Counter += tf;
		// Fire in the first four seconds skips the reveal: Counter jumps to 4 and joystk is
		// cleared, so the same press cannot also leave below.
		if ((joystk & 16) != 0 && Counter < 4.0f)
		{
			GameController.JoyRebond |= 16;
			joystk = 0;
			Counter = 4.0f;
		}
	// A new line appears every half second, up to 7 at Counter 3.5; each plays a button sound, and
	// the last plays the bonus sound.
	int	shown = Mathf.Min(7,(int)(Counter * 2.0f));

		if (shown > LinesShown)
		{
			LinesShown = shown;
			GameController.PlayUISound(LinesShown == 7 ? GameController.GCO.SOUND_get_bonus2 : GameController.GCO.SOUND_button,0.5f,1.0f);
		}
	Color	grey = new Color(0.6f,0.6f,0.6f,1.0f);
	// Bars and counting numbers fill during the third second: 0 until Counter 2 and full from 3;
	// e.g. at 2.5 an 80% bar is 96 of 240 pixels.
	float	fill = Mathf.Clamp01(Counter - 2.0f);

		for (int i=0;i<4 && i < LinesShown;i++)
		{
		float	y = 180.0f + 80.0f * i;

			Sprite.Insert2DSprite(new Vector3(300.0f,y,0.0f),22 + i);
			draw_number(640.0f,y,Done[i],Color.white);
			draw_number(800.0f,y,Total[i],grey);
			Sprite.SetRenderingParametersIndex(4);
			Sprite.Insert2DBox(850.0f,y - 12.0f,0.0f,240.0f,24.0f,new Color(0.0f,0.0f,0.0f,0.5f));
			Sprite.Insert2DBox(850.0f,y - 12.0f,0.0f,2.4f * Percent[i] * fill,24.0f,new Color(0.2f,0.6f,1.0f,1.0f));
			Sprite.SetRenderingParametersIndex(0);
			draw_number(1200.0f,y,(int)(Percent[i] * fill),Color.white);
		}
		if (LinesShown > 4)
		{
			Sprite.Insert2DSprite(new Vector3(300.0f,500.0f,0.0f),26);
			draw_number(640.0f,500.0f,GameController.Heros_TimeLeft / 1000,Color.white);
			draw_number(1200.0f,500.0f,TimeBonus,Color.yellow);
		}
		if (LinesShown > 5)
		{
			Sprite.Insert2DSprite(new Vector3(300.0f,580.0f,0.0f),27);
			draw_number(1200.0f,580.0f,ScoreBefore + (int)(TimeBonus * fill),Color.white);
			Sprite.Insert2DSprite(new Vector3(300.0f,640.0f,0.0f),28);
			draw_number(640.0f,640.0f,GameController.Heros_Gold,new Color(1.0f,0.8f,0.0f,1.0f));
		}
		if (LinesShown > 6)
		{
			Sprite.SetRenderingParametersIndex(2);
			Sprite.Insert2DSprite(new Vector3(900.0f,680.0f,0.0f),2 + Rank);
			if (ManageButton(tf) || (joystk & 16) != 0 || PauseScript.BackHasBeenPressed)
				leave();
		}
		// When the music stops, the screen leaves by itself, even before every line is shown.
		if (GameController.IsMusicPlaying() == false)
			leave();
	}

	public	static	void	free_statrank()
	{
		free_screen();
	}
}
