/*
 * Runs the end-credits screen. It shows an animated model under a main light that warms up and
 * then fades out, and four full-screen credit pages that scroll between two black gradient bars.
 * The screen exits when the credit music ends or, if the button is enabled, on a button tap or
 * joystick press. init_credit saves the light and time-speed settings it overrides and builds the
 * sprite renderer, update_credit advances timers and draws each frame, and free_credit restores
 * what init saved and releases objects. All state is static, so the three must run in that order;
 * when the level value is not 100, update only requests exit and free does nothing.
 */
using UnityEngine;

public static class	CreditScript
{
	/// <summary>
	/// Height the model is spawned at, and the height it eases back to during phase 2.
	/// </summary>
	const	float	BaseY = -16.0f;
	const	string	ANIME_dance = "dancing";
	const	string	ANIME_gameover = "end";

	static	bool		Rebond;

	static	SpriteRenderer		Sprite = null;
	static	SpriteRenderer		SpriteUI = null;

	/// <summary>
	/// TimeSpeed saved by init_credit and restored by free_credit, because init forces speed 1.
	/// </summary>
	static	float	CopySpeed;

	static	int		ButtonX;
	static	int		ButtonY;
	/// <summary>
	/// Fade-in level of the exit button, from 0 to 1; taps are ignored until it reaches 0.5.
	/// </summary>
	static	float	ButtonAlpha;
	static	bool	ButtonEnable;
	/// <summary>
	/// Stays true until the button area has been seen untouched once, so a touch still held on
	/// entry does not count as a press.
	/// </summary>
	static	bool	ButtonRebond;

	static	GameObject	RobotDancing;

	//------------------------------------------- Original profile for credit (restore after)

	static	Color		CopyLightColor;
	/// <summary>
	/// Light settings saved by init_credit so free_credit can put them back after the credits
	/// change them.
	/// </summary>
	static	Quaternion	CopyLightDir;
	static	float		CopyLightIntensity;

	//-------------------------------------------

	static	Animation	Anime;
	/// <summary>
	/// Seconds since the dance started, accumulated from DeltaTimeFloat; it drives SyncPhase.
	/// </summary>
	static	float		SyncTime;
	/// <summary>
	/// 0 before 8 s, 1 from 8 s while the light warms, 2 from 82.5 s while the end animation plays
	/// and the light fades.
	/// </summary>
	static	byte		SyncPhase;
	static	Vector3		lastPosDancing;
	/// <summary>
	/// Depth the model drifts to in phase 2: its z at the phase change plus 20.
	/// </summary>
	static	float		FinalZ;
	static	float		YScroll;

	//-------------------------------------------

	static	void	gouraud_bar(float x,float y,float tx,float ty,float c1,float c2)
	{
	// Draws a solid black quad from (x,y) of size tx by ty, whose alpha is c1 along the y edge and
	// c2 along the y+ty edge.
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

	public	static void	init_credit()
	{
		PauseScript.BackHasBeenPressed = false;
		GameController.InitPhaseGameDone = true;
		// Credits only play for level value 100; any other value sets SkipMe, so update exits at
		// once and free has nothing to undo.
		if (GameController.J_Level != 100)
		{
			SkipMe = true;
			return;
		}
		SkipMe = false;
		GameController.VblCounter_Display = 0;
		GameController.VblCounterFloat = 0.0f;
		GameController.SpeedFade = -0.8f;
		MaterialManager.ResetMaterialManager();

		GameController.TheCamera.transform.position = Vector3.zero;
		GameController.TheCamera.transform.rotation = Quaternion.Euler(0.0f,0.0f,0.0f);
		GameController.TheCamera.camera.clearFlags = CameraClearFlags.Color;

		CopyLightColor = GameController.MainLight.light.color;
		CopyLightDir = GameController.MainLight.light.transform.rotation;
		CopyLightIntensity = GameController.MainLight.light.intensity;

		// The light starts black; update_credit warms it during phase 1.
		GameController.MainLight.light.color = Color.black;
		GameController.MainLight.light.transform.rotation = Quaternion.Euler(17.0f,96.0f,10.0f);
		GameController.MainLight.light.intensity = 2.0f;
		RenderSettings.ambientLight = Color.black;

		RenderSettings.fogColor = Color.black;
		RenderSettings.fogStartDistance = 0.0f;
		RenderSettings.fogEndDistance = 300.0f;
		RenderSettings.fog = true;

		GBCScript.DisplayMemory("credit A");

		RobotDancing = Object.Instantiate(Resources.Load("DancingRobotPrefab"),new Vector3(-19.0f,BaseY,60.0f),Quaternion.Euler(0.0f,180.0f,0.0f)) as GameObject;

		Credit1Scr		= Resources.Load("credit1",					typeof(Texture2D))	as Texture2D;
		Credit2Scr		= Resources.Load("credit2",					typeof(Texture2D))	as Texture2D;
		Credit3Scr		= Resources.Load("credit3",					typeof(Texture2D))	as Texture2D;
		Credit4Scr		= Resources.Load("credit4",					typeof(Texture2D))	as Texture2D;
		
		stattex0		= Resources.Load("StatTexture0",			typeof(Texture2D))	as Texture2D;
		stattex1		= Resources.Load("StatTexture1",			typeof(Texture2D))	as Texture2D;
		stattex2		= Resources.Load("StatTexture2",			typeof(Texture2D))	as Texture2D;

		GBCScript.DisplayMemory("credit B");
		Anime = RobotDancing.GetComponent<Animation>();
		{
		// The dance loops until the phase change; the end animation plays once.
		AnimationState	st = Anime[ANIME_dance];
	
			st.wrapMode = WrapMode.Loop;
			st.speed = 1.0f;
			//--
			st = Anime[ANIME_gameover];
			st.wrapMode = WrapMode.Once;
			st.speed = 1.0f;
		}

	// Layers 0–3 are textured alpha with rising render queues, so higher layers draw on top.
	// Layers 4 and 5 are untextured, and layer 5 carries the gradient bars.
	SpriteRenderer.RenderingParameters[]	RenderParam = new SpriteRenderer.RenderingParameters[6];

		RenderParam[0].blending = SpriteRenderer.Blending.Alpha;
		RenderParam[0].renderQueue = 3997;
		RenderParam[0].autoResetList = true;
		RenderParam[1].blending = SpriteRenderer.Blending.Alpha;
		RenderParam[1].renderQueue = 3998;
		RenderParam[1].autoResetList = true;
		RenderParam[2].blending = SpriteRenderer.Blending.Alpha;
		RenderParam[2].renderQueue = 3999;
		RenderParam[2].autoResetList = true;
		RenderParam[3].blending = SpriteRenderer.Blending.Alpha;
		RenderParam[3].renderQueue = 4000;
		RenderParam[3].autoResetList = true;
		//--
		RenderParam[4].blending = SpriteRenderer.Blending.NoTextureAlpha;
		RenderParam[4].renderQueue = 4001;
		RenderParam[4].autoResetList = true;
		RenderParam[5].blending = SpriteRenderer.Blending.NoTextureAlpha;
		RenderParam[5].renderQueue = 3999;
		RenderParam[5].autoResetList = true;

		Sprite = GameController.TheCamera2D.AddComponent<SpriteRenderer>();
		Sprite.Initialize(SpriteRenderer.CameraType.CameraType2D,256,RenderParam,2);

		Sprite.AddInfo(statSpriteInfo.spriteInfo,new Texture2D[] {stattex0,stattex1,stattex2});

		Sprite.AddInfo(credit1TextureInfo.textureInfo,new Texture2D[] {Credit1Scr});
		Sprite.AddInfo(credit2TextureInfo.textureInfo,new Texture2D[] {Credit2Scr});
		Sprite.AddInfo(credit3TextureInfo.textureInfo,new Texture2D[] {Credit3Scr});
		Sprite.AddInfo(credit4TextureInfo.textureInfo,new Texture2D[] {Credit4Scr});

		GameController.GCO.PreInstallSpriteOverlay(1000);

		SpriteUI = GameController.SpriteOverlay;
		//---

		Rebond = true;
		GameController.Joy = 0;
		GameController.JoyRebond = 0xffffffff;

		if (GameController.J_Level != 100)
			ButtonEnable = true;
		else
			ButtonEnable = false;
		ButtonAlpha = 0.0f;
		ButtonRebond = true;
		ButtonX = 1190;
		ButtonY = 710;

		GameController.PlayMusic(GameController.MUSIC.MUSIC_credit,false);

		//-------------------
		CopySpeed = GameController.TimeSpeed;

		// Forces normal speed for the credits; the previous value is held in CopySpeed.
		float	s = 1.0f;

		Time.timeScale = s;
		GameController.TimeSpeed = s;
		GameController.TimeScaleHasChanged = true;
		//---

		Anime.Play(ANIME_dance);
		SyncTime = 0.0f;
		SyncPhase = 0;
		YScroll = 0.0f;
		BreakCredit = false;
		GBCScript.DisplayMemory("credit C");
	}

	static	bool	ManageButton(SpriteRenderer S,int layer,int spr,float tf)
	{
	// Fades the button in, draws it with a pulse and returns true on a tap once the release rule
	// is met.
	bool	rc = false;

		// The target of 1.1 lies above the clamp at 1, so the fade reaches full alpha in finite
		// time instead of only approaching it.
		ButtonAlpha = Mathf.Lerp(ButtonAlpha,1.1f,tf * 2.0f);
	// The low 6 bits of the frame counter form a triangle wave 0..31..0, which is mapped to
	// brightness 0.5 to about 0.98. For example, counter 40 gives 23, then 0.719, then 0.859.
	float	f = (GameController.VblCounter_Display) & 63;

		if (f > 31.0f)
			f = 63.0f - f;
		f /= 32.0f;
		f = 0.5f + 0.5f * f;

		if (ButtonAlpha >= 1.0f)
			ButtonAlpha = 1.0f;

		// The else belongs to the inner if, so both touch checks wait for alpha 0.5; the 96 by 96
		// zone is centered on ButtonX, ButtonY.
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
	
	/// <summary>
	/// Set only when the player leaves early; reset by init_credit.
	/// </summary>
	public	static	bool		BreakCredit;
	static	Texture2D	Credit1Scr;
	static	Texture2D	Credit2Scr;
	static	Texture2D	Credit3Scr;
	static	Texture2D	Credit4Scr;

	static	Texture2D	stattex0;
	static	Texture2D	stattex1;
	static	Texture2D	stattex2;

	/// <summary>
	/// Set by init_credit when the credits are skipped; it guards update and free.
	/// </summary>
	static	bool		SkipMe = false;

	public	static	void	update_credit()
	{
	float	tf = GameController.DeltaTimeFloat;
	uint	joystk = GameController.runjoy();

		if (SkipMe)
		{
			GameController.WantExit = true;
			GameController.SpeedFade = 1.0f;
			return;
		}

		// Nested ifs make each phase change happen only once, here from 0 to 1 after 8 seconds.
		SyncTime += tf;
		if (SyncTime >= 8.0f)
		if (SyncPhase == 0)
			SyncPhase = 1;

		// At 82.5 s (74.5 s after phase 1 starts), this records the model position, sets a target
		// 20 units further in z and cross-fades to the end animation over 0.5 s.
		if (SyncTime >= 74.5f + 8.0f)
		if (SyncPhase == 1)
		{
		GameObject	obj = GameController.GetChild(RobotDancing,"mixamorig:Hips");

			lastPosDancing = obj.transform.position;
			lastPosDancing.y = RobotDancing.transform.position.y;

			lastPosDancing = RobotDancing.transform.position;
			FinalZ = lastPosDancing.z + 20.0f;

			SyncPhase = 2;
			Anime.CrossFade(ANIME_gameover,0.5f);
		}

		if (SyncPhase == 2)
		{
			// The stored position is reapplied every frame and then eased: y and z each move a
			// fraction tf of the remaining gap, about 1/60 per frame at 60 fps.
			RobotDancing.transform.position = lastPosDancing;

			lastPosDancing.y = Mathf.Lerp(lastPosDancing.y,BaseY,tf);
			lastPosDancing.z = Mathf.Lerp(lastPosDancing.z,FinalZ,tf);
		}

		if (SyncPhase == 1)
		{
		Color	ActualLightColor = GameController.MainLight.light.color;

			// Eases the light toward a warm color by fraction tf per frame. Ambient stays at one
			// tenth of the light's red channel, so it brightens with the light.
			ActualLightColor = Color.Lerp(ActualLightColor,new Color32(225,174,57,255),tf);
			GameController.MainLight.light.color = ActualLightColor;

		float	f = ActualLightColor.r * 0.1f;

			RenderSettings.ambientLight = new Color(f,f,f,1.0f);
		}

		if (SyncPhase == 2)
		{

		Color	ActualLightColor = GameController.MainLight.light.color;

			// Phase 2 eases the light back to black, and the ambient follows it down.
			ActualLightColor = Color.Lerp(ActualLightColor,Color.black,tf);
			GameController.MainLight.light.color = ActualLightColor;

		float	f = ActualLightColor.r * 0.1f;

			RenderSettings.ambientLight = new Color(f,f,f,1.0f);
		}

		// The top bar is opaque at y -4 and clear by y 86; the bottom bar is clear at y 720 and
		// opaque at y 804.
		gouraud_bar(-10.0f,-4.0f	,1300.0f,90.0f,1.0f,0.0f);
		gouraud_bar(-10.0f,720.0f	,1300.0f,84.0f,0.0f,1.0f);
		Sprite.SetRenderingParametersIndex(0);
	// Four pages are stacked 800 apart from 800 and shifted by YScroll; a page is drawn only while
	// its position lies between -800 and 800. For example, with YScroll 1000, page 0 at -200 and
	// page 1 at 600 are drawn, but page 2 at 1400 is not.
	float	yfirst = 800.0f;
		for (int i=0;i<4;i++)
		{
		float	ypos = yfirst - YScroll;

			if (ypos < 800.0f)
			if (ypos + 800.0f > 0.0f)
				Sprite.InsertSCRFullScreenZoomRGB(-100.0f,ypos,83 + i,1.0f,1.0f,new Color(1.0f,1.0f,1.0f,1.0f));
			yfirst += 800.0f;
		}
		// Scrolls at 40 units per second, so page 3 (starting at 3200) passes -800 once YScroll
		// reaches 4000, after 100 s.
		YScroll += tf * 40.0f;

		if (ButtonEnable)
		if (ManageButton(Sprite,3,52,tf) || ((joystk & (1 << 4)) != 0))
		{
			if (GameController.WantExit == false)
			{
				GameController.WantExit = true;
				GameController.SpeedFade = 1.0f;
				ButtonEnable = false;
				GameController.PlayMusic(GameController.MUSIC.MUSIC_none,false);
				BreakCredit = true;
			}
		}
		// When the music ends the screen exits on its own, leaving BreakCredit false.
		if (GameController.IsMusicPlaying() == false)
		{
			ButtonEnable = false;
			if (GameController.WantExit == false)
			{
				GameController.WantExit = true;
				GameController.SpeedFade = 1.0f;
				ButtonEnable = false;
			}
		}
	}

	public	static void	free_credit()
	{
		if (SkipMe)
			return;

		PauseScript.BackHasBeenPressed = false;
		GameController.TheCamera.camera.clearFlags = CameraClearFlags.Color;

		//-------------------

	float	s = CopySpeed;

		// Restores the time speed saved by init_credit.
		Time.timeScale = s;
		GameController.TimeSpeed = s;
		GameController.TimeScaleHasChanged = true;
		GameController.StopMusicNow();
		// DestroyImmediate removes the renderer and the model at once, not at the end of the
		// frame.
		Object.DestroyImmediate(Sprite);
		Sprite = null;
		SpriteUI = null;
		//---
		Object.DestroyImmediate(RobotDancing);
		RobotDancing = null;
		//--
		Credit1Scr = null;
		Credit2Scr = null;										
		Credit3Scr = null;										
		Credit4Scr = null;										

		stattex2 =
		stattex1 =
		stattex0 = null;
		//---------------
		Anime = null;

		GameController.MainLight.light.color = CopyLightColor;
		GameController.MainLight.light.transform.rotation = CopyLightDir;
		GameController.MainLight.light.intensity = CopyLightIntensity;

		RenderSettings.ambientLight = GameController.OriginalAmbient;
		RenderSettings.fog = false;
		RenderSettings.fogColor = GameController.OriginalFog;
		//---
		GameController.GCO.PreInstallSpriteOverlay(-1);
		//---

		GameController.StopAllSFX();
		// The unload runs asynchronously; its operation is kept in FreeAsync.
		GameController.FreeAsync = Resources.UnloadUnusedAssets();
	}
}
