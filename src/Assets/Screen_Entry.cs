/*
 * Shows the player's new entry in the high-score table as four consecutive rows around the
 * player's rank. The rows appear over a slowly turning, scrolling sky sphere, with the player's
 * row pulsing in brightness between black gradient bars. init_entry builds the sky, the sprite
 * renderer and the table choice and forces normal time speed, update_entry animates and draws each
 * frame, and free_entry restores the time speed and releases what init created. When NameScript
 * reports no score, init builds nothing, update only requests exit and free returns early. A
 * button tap or joystick bit 4 requests exit.
 */
using UnityEngine;

public	static class EntryScript
{
	static	GameObject				SkySphere;
	static	Vector2					SkySphereUV;
	/// <summary>
	/// Tint reapplied to the sky material each frame; it is set once from the init color.
	/// </summary>
	static	Color					SkySphereAjoutColor;
	static	Color					SkyColor;
	static	Color					SkyColorDest;

	static	SpriteRenderer		Sprite = null;
	static	SpriteRenderer		SpriteUI = null;

	static	bool		Rebond;
	static	float		CopySpeed;

	static	Color	drawWithColor	= Color.white;
	static	Vector3	drawPos			= Vector3.zero;
	/// <summary>
	/// The local or the shared table, chosen at init by DataOption.LocalPlay.
	/// </summary>
	static	GameController.HighScore_s[]	highScoreTable;

	static	int		ButtonX;
	static	int		ButtonY;
	static	float	ButtonAlpha;
	static	bool	ButtonEnable;
	static	bool	ButtonRebond;
	/// <summary>
	/// Brightness of the player's row, bouncing between 0.8 and 1.0.
	/// </summary>
	static	float	EntryAlphaValue;
	static	float	EntryAlphaIncrement;

//=======================================

	static	Texture2D	stattex0;
	static	Texture2D	stattex1;
	static	Texture2D	stattex2;

	public	static	void	init_entry()
	{
		PauseScript.BackHasBeenPressed = false;
		GameController.InitPhaseGameDone = true;
		// Without a new score nothing is built, so update and free check the same flag.
		if (!NameScript.HeroMadeScore)
			return;
		//---

		GameController.VblCounter_Display = 0;
		GameController.VblCounterFloat = 0.0f;
		GameController.SpeedFade = -0.8f;
		MaterialManager.ResetMaterialManager();

		GameController.TheCamera.transform.position = Vector3.zero;
		GameController.TheCamera.transform.rotation = Quaternion.Euler(0.0f,50.0f,0.0f);
		GameController.TheCamera.camera.clearFlags = CameraClearFlags.Color;


		Color	c = new Color(0.38039215686275f,0.59607843137255f,0.96078431372549f,1.0f);


		SkySphere = (GameObject) Object.Instantiate( (GameObject) Resources.Load("SkySphereLevel0"),
															new Vector3(0,0,0),
															Quaternion.identity);
		// Starting offset of the blend texture, scrolled each frame by update_entry.
		SkySphereUV = SkySphere.renderer.material.GetTextureOffset("_BlendTex");

		SkySphere.renderer.material.color = c;
		SkySphereAjoutColor = c;

		//---

		stattex0		= Resources.Load("StatTexture0",			typeof(Texture2D))	as Texture2D;
		stattex1		= Resources.Load("StatTexture1",			typeof(Texture2D))	as Texture2D;
		stattex2		= Resources.Load("StatTexture2",			typeof(Texture2D))	as Texture2D;

		SpriteRenderer.RenderingParameters[]	RenderParam = null;

		// Layers 0–3 are textured alpha at queues 3996–3999 and layer 4 is untextured. Layer 5 is
		// untextured at 3995, behind the others, and carries the bars. Layers 6 and 7 are textured
		// on top, and the button uses 6.
		RenderParam = new SpriteRenderer.RenderingParameters[8];

		RenderParam[0].blending = SpriteRenderer.Blending.Alpha;
		RenderParam[0].renderQueue = 3996;
		RenderParam[0].autoResetList = true;

		RenderParam[1].blending = SpriteRenderer.Blending.Alpha;
		RenderParam[1].renderQueue = 3997;
		RenderParam[1].autoResetList = true;

		RenderParam[2].blending = SpriteRenderer.Blending.Alpha;
		RenderParam[2].renderQueue = 3998;
		RenderParam[2].autoResetList = true;

		RenderParam[3].blending = SpriteRenderer.Blending.Alpha;
		RenderParam[3].renderQueue = 3999;
		RenderParam[3].autoResetList = true;

		RenderParam[4].blending = SpriteRenderer.Blending.NoTextureAlpha;
		RenderParam[4].renderQueue = 4000;
		RenderParam[4].autoResetList = true;

		RenderParam[5].blending = SpriteRenderer.Blending.NoTextureAlpha;
		RenderParam[5].renderQueue = 3995;
		RenderParam[5].autoResetList = true;

		RenderParam[6].blending = SpriteRenderer.Blending.Alpha;
		RenderParam[6].renderQueue = 4003;
		RenderParam[6].autoResetList = true;
		
		RenderParam[7].blending = SpriteRenderer.Blending.Alpha;
		RenderParam[7].renderQueue = 4004;
		RenderParam[7].autoResetList = true;
		
		Sprite = GameController.TheCamera2D.AddComponent<SpriteRenderer>();

		Sprite.Initialize(SpriteRenderer.CameraType.CameraType2D,256,RenderParam,2);

		Sprite.AddInfo(statSpriteInfo.spriteInfo,new Texture2D[] {stattex0,stattex1,stattex2});

		GameController.GCO.PreInstallSpriteOverlay(1000);

		SpriteUI = GameController.SpriteOverlay;
		//---

		Rebond = true;
		GameController.Joy = 0;
		GameController.JoyRebond = 0xffffffff;

		{
			highScoreTable = GameController.DataOption.LocalPlay ? GameController.DataHighscoreLocal : GameController.DataHighscore;
		}
		ButtonEnable = true;
		ButtonAlpha = 0.0f;
		ButtonRebond = true;
		ButtonX = 1190;
		ButtonY = 710;

		EntryAlphaValue = 1.0f;
		EntryAlphaIncrement = 0.7f;

		//-------------------
		CopySpeed = GameController.TimeSpeed;

		// Forces normal speed for this screen; the previous value is held in CopySpeed.
		float	s = 1.0f;

		Time.timeScale = s;
		GameController.TimeSpeed = s;
		GameController.TimeScaleHasChanged = true;
		//---
	}

	public static bool ManageButton(SpriteRenderer S,int layer,int spr,float tf)
	{
	// Uses the same fade, pulse and release-then-tap logic as the credits screen's button.
	bool	rc = false;

		ButtonAlpha = Mathf.Lerp(ButtonAlpha,1.1f,tf * 2.0f);
	float	f = (GameController.VblCounter_Display) & 63;

		if (f > 31.0f)
			f = 63.0f - f;
		f /= 32.0f;
		f = 0.5f + 0.5f * f;

		if (ButtonAlpha >= 1.0f)
			ButtonAlpha = 1.0f;

		if (ButtonAlpha >= 0.5f)
		if (ButtonRebond)
		{
			if (TheJoyScript.TouchZone(ButtonX - 48,ButtonY - 48,96,96) == false)
				ButtonRebond = false;
		}
		else
		{
			if (TheJoyScript.TouchZone(ButtonX - 48,ButtonY - 48,96,96))
				rc = true;
		}
		S.SetRenderingParametersIndex(layer);

		S.Insert2DSprite(new Vector3(ButtonX,ButtonY,1.0f),new Color(1.0f,1.0f,1.0f,ButtonAlpha * f),spr);

		return(rc);
	}

	public	static	void	update_entry()
	{
	float		tf = GameController.DeltaTimeFloat;
	uint		joystk = GameController.runjoy();

		if (!NameScript.HeroMadeScore)
		{
			GameController.WantExit = true;
			GameController.SpeedFade = 1.0f;
			return;
		}
		//--
		SkySphere.transform.RotateAround(Vector3.up, 0.02f * tf);
		SkySphere.renderer.material.SetTextureOffset("_BlendTex",SkySphereUV);
		SkySphere.renderer.material.color = SkySphereAjoutColor;
		SkySphereUV.x -= tf * 0.003f;
		while (SkySphereUV.x <= -1.0f)
			SkySphereUV.x += 1.0f;

		//---
		SpriteUI.SetRenderingParametersIndex(0);
		Sprite.SetRenderingParametersIndex(0);

	System.Int32	c;
	
		// The header sprite differs between the local and shared tables.
		c = 57;
		if (GameController.DataOption.LocalPlay == false)
			c = 58;
		Sprite.Insert2DSprite(HighscoreScript.headerSpritePosition,c);
		HighscoreScript.DrawHighScoreTableHeader(Sprite, HighscoreScript.tableHeaderSpritePosition);

		// Picks four rows starting one above the player's zero-based position and shifts the
		// window to fit the table. For example, with 10 rows and position 9 the start goes from 8
		// to 6, showing rows 6–9; position 0 starts at 0.
		int	hisc = NameScript.HeroMadeThisPosition;
		hisc--;
		if (hisc < 0)
			hisc = 0;
		while (hisc + 4 > highScoreTable.Length)
			hisc--;
		int	dy = 0;
		for (int i = hisc; i < hisc + 4; i++)
		{
			if (i == NameScript.HeroMadeThisPosition)
			{
				drawWithColor.r = drawWithColor.g = drawWithColor.b = EntryAlphaValue;
				drawWithColor.a = 1.0f;
			}
			else
			{
				drawWithColor.r = drawWithColor.g = drawWithColor.b = 0.5f;
				drawWithColor.a = 1.0f;
			}
			drawPos.x = 0;
			drawPos.y = 283 + 140 * dy;
			// Rank is shown one-based; rows are 140 apart from y 283.
			HighscoreScript.DrawHighScoreAtPosition(Sprite,SpriteUI,drawPos,highScoreTable[i],i + 1,drawWithColor);
			dy++;
		}

		// Ping-pongs at 0.7 per second. Starting at 1.0, the first frame clamps to 1.0 and
		// reverses, and a swing from 1.0 to 0.8 takes about 0.29 s.
		EntryAlphaValue += EntryAlphaIncrement * tf;
		if (EntryAlphaValue <= 0.8f)
		{
			EntryAlphaValue = 0.8f;
			EntryAlphaIncrement = -EntryAlphaIncrement;
		}
		if (EntryAlphaValue > 1.0f)
		{
			EntryAlphaValue = 1.0f;
			EntryAlphaIncrement = -EntryAlphaIncrement;
		}
		
		gouraud_bar(-10.0f,-10.0f	,1300.0f,90.0f,1.0f,0.0f);
		gouraud_bar(-10.0f,720.0f	,1300.0f,90.0f,0.0f,1.0f);

		if (ButtonEnable)
		if (ManageButton(Sprite,6,52,tf) || ((joystk & (1 << 4)) != 0))
		{
			if (GameController.WantExit == false)
			{
				GameController.WantExit = true;
				GameController.PlayMusic(GameController.MUSIC.MUSIC_none,false);
				GameController.SpeedFade = 1.0f;
				ButtonEnable = false;
				GameController.PlayMusic(GameController.MUSIC.MUSIC_none,false);
			}
		}
	}



	public	static	void	free_entry()
	{
		// The back flag and clear flags are reset even when nothing was built.
		PauseScript.BackHasBeenPressed = false;
		GameController.TheCamera.camera.clearFlags = CameraClearFlags.Color;
		if (!NameScript.HeroMadeScore)
			return;

		//-------------------

	float	s = CopySpeed;

		Time.timeScale = s;
		GameController.TimeSpeed = s;
		GameController.TimeScaleHasChanged = true;
		// Object.Destroy defers removal to the end of the frame.
		Object.Destroy(SkySphere);
		SkySphere = null;
		GameController.StopMusicNow();
		Object.Destroy(Sprite);
		Sprite = null;
		SpriteUI = null;
		highScoreTable = null;
		// Dropping the texture references lets UnloadUnusedAssets free them.
		stattex2 =
		stattex1 =
		stattex0 = null;
		GameController.GCO.PreInstallSpriteOverlay(-1);
		GameController.StopAllSFX();
		GameController.FreeAsync = Resources.UnloadUnusedAssets();
	}

/////////////////////////	BOX ///////////////////

	static	void	gouraud_bar(float x,float y,float tx,float ty,float c1,float c2)
	{
	// Draws the same black gradient quad as the credits screen: alpha c1 on the y edge and c2 on
	// the y+ty edge, on layer 5.
	Vector3[]	v = new Vector3[4];
	Color[]		c = new Color[4];

		v[2].x = x;
		v[2].y = y;
		v[2].z = 0.0f;
		v[3].x = x + tx;
		v[3].y = y;
		v[3].z = 0.0f;
		v[0].x = x;
		v[0].y = y + ty;
		v[0].z = 0.0f;
		v[1].x = x + tx;
		v[1].y = y + ty;
		v[1].z = 0.0f;
		//v--
		c[2].r = 0.0f;
		c[2].g = 0.0f;
		c[2].b = 0.0f;
		c[2].a = c1;
		c[3] = c[2];
		//v--
		c[0] = c[2];
		c[0].a = c2;
		c[1] = c[0];
		//---

		Sprite.SetRenderingParametersIndex(5);
		Sprite.Insert2DBox(v,c);
	}
}
