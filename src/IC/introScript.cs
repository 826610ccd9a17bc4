/*
 * Plays a five-page intro, each page a picture and a caption with narration, driven by init_intro,
 * update_intro and free_intro in that order. On each page the picture brightens over a second and
 * narration starts. The caption then fades in as the picture dims to 0.8; when the narration ends
 * both fade out and the next page begins, and after the fifth page the screen exits. The picture
 * zooms slowly with time on the page, and a tap, the validation button or back skips the intro
 * after 90 display frames. The time scale is forced to 1 and restored on exit.
 */
using UnityEngine;




public static class IntroScript
{
	private static Texture2D Intro1Scr=null;
	private static Texture2D Intro2Scr=null;
	private static Texture2D Intro3Scr=null;
	private static Texture2D Intro4Scr=null;
	private static Texture2D Intro5Scr=null;

	private static Texture2D Txt1Scr=null;
	private static Texture2D Txt2Scr=null;
	private static Texture2D Txt3Scr=null;
	private static Texture2D Txt4Scr=null;
	private static Texture2D Txt5Scr=null;


	private static SpriteRenderer SpriteTitle = null;			//Text Renderer
	/// <summary>
	/// True until the screen is seen untouched, so a touch held from the previous screen cannot
	/// skip the intro.
	/// </summary>
	private static bool MyRebond;
	/// <summary>
	/// Current page, 0 to 4.
	/// </summary>
	private static int NumeroPage;
	/// <summary>
	/// VarF[0] is picture brightness, VarF[1] caption opacity and VarF[2] seconds on the page;
	/// values above 1 are clamped when drawn.
	/// </summary>
	private static float[] VarF = new float[4];

	private static float Delay;
	private static int Phase;

	/// <summary>
	/// Page sub-step: 0 picture fading in, 1 narration started, 2 music started as well.
	/// </summary>
	private static int Cpt;

	/// <summary>
	/// TimeSpeed saved by init_intro and restored by free_intro.
	/// </summary>
	private static float CopySpeed;

	/// <summary>
	/// Draws an opaque black band 96 units high, from x -16 to 1280, starting at y, with the
	/// untextured render setup 3.
	/// </summary>
	private static void affiche_cinema(float y){

		Vector3[] V = new Vector3[4];
		Color[] Coul = new Color[4];


		V[2].x = -16;
		V[2].y = y;
		V[2].z = 0 ;
		
		V[3].x = 1280;
		V[3].y = y;
		V[3].z = 0 ;
		
		V[0].x = -16;
		V[0].y = y+96;
		V[0].z = 0 ;
		
		V[1].x = 1280;
		V[1].y = y+96;
		V[1].z = 0 ;

		Coul[0].r = 0;
		Coul[0].g = 0;
		Coul[0].b = 0;
		Coul[0].a = 1;

		Coul[1] = Coul[0];
		Coul[2] = Coul[0];
		Coul[3] = Coul[0];
		
		SpriteTitle.SetRenderingParametersIndex(3);		
		SpriteTitle.Insert2DBox( V, Coul );

	}

	public static void init_intro()
	{
		PauseScript.BackHasBeenPressed = false;
		
		GameController.InitPhaseGameDone = true;	//Init Phase Has Been Done
		GameController.VblCounter_Display = 0;	//Start Counter
	
		GameController.SpeedFade = -0.8f;				//0.8; 1/0.8 =1.25 sec for the fade
		
		MaterialManager.ResetMaterialManager();    /* Remove loaded materials to avoid conflict with common resources */

		GameController.TheCamera.transform.position = new Vector3(0,0,0);
		GameController.TheCamera.transform.rotation = Quaternion.Euler(0,50,0);

		// Only the depth buffer is cleared while the intro runs; free_intro sets it back to
		// SolidColor.
		GameController.TheCamera.camera.clearFlags = CameraClearFlags.Depth;

		Intro1Scr = (Texture2D)Resources.Load("intro1", typeof(Texture2D) );
		Intro2Scr = (Texture2D)Resources.Load("intro2", typeof(Texture2D) );
		Intro3Scr = (Texture2D)Resources.Load("intro3", typeof(Texture2D) );
		Intro4Scr = (Texture2D)Resources.Load("intro4", typeof(Texture2D) );
		Intro5Scr = (Texture2D)Resources.Load("intro5", typeof(Texture2D) );

		// Captions come from the j-suffixed textures when Language is not 0.
		if(GameController.DataOption.Language==0){
			Txt1Scr = (Texture2D)Resources.Load("txt1", typeof(Texture2D) );
			Txt2Scr = (Texture2D)Resources.Load("txt2", typeof(Texture2D) );
			Txt3Scr = (Texture2D)Resources.Load("txt3", typeof(Texture2D) );
			Txt4Scr = (Texture2D)Resources.Load("txt4", typeof(Texture2D) );
			Txt5Scr = (Texture2D)Resources.Load("txt5", typeof(Texture2D) );
		}
		else
		{
			Txt1Scr = (Texture2D)Resources.Load("txt1j", typeof(Texture2D) );
			Txt2Scr = (Texture2D)Resources.Load("txt2j", typeof(Texture2D) );
			Txt3Scr = (Texture2D)Resources.Load("txt3j", typeof(Texture2D) );
			Txt4Scr = (Texture2D)Resources.Load("txt4j", typeof(Texture2D) );
			Txt5Scr = (Texture2D)Resources.Load("txt5j", typeof(Texture2D) );
		}


		SpriteRenderer.RenderingParameters[] RP = new SpriteRenderer.RenderingParameters[4];
		
		RP[0].blending = SpriteRenderer.Blending.Alpha;			//_MainTex.a
		RP[0].renderQueue = 3000;	
		RP[0].autoResetList = true;
		
		RP[1].blending = SpriteRenderer.Blending.Alpha;			//_MainTex.a
		RP[1].renderQueue = 3001;	
		RP[1].autoResetList = true;	
		
		RP[2].blending = SpriteRenderer.Blending.Alpha;			//_MainTex.a
		RP[2].renderQueue = 3002;	
		RP[2].autoResetList = true;	
		
		RP[3].blending = SpriteRenderer.Blending.NoTextureAlpha;		//No text
		RP[3].renderQueue = 3002;
		RP[3].autoResetList = true;	
		
		SpriteTitle = GameController.TheCamera2D.AddComponent<SpriteRenderer>();
		SpriteTitle.Initialize(SpriteRenderer.CameraType.CameraType2D, 128, RP, 2);		//2 sprites

		// Pictures are registered first, then captions; update_intro draws index NumeroPage for
		// the picture and NumeroPage+5 for the caption.
		SpriteTitle.AddInfo(intro1TextureInfo.textureInfo, new Texture2D[]{Intro1Scr});
		SpriteTitle.AddInfo(intro2TextureInfo.textureInfo, new Texture2D[]{Intro2Scr});
		SpriteTitle.AddInfo(intro3TextureInfo.textureInfo, new Texture2D[]{Intro3Scr});
		SpriteTitle.AddInfo(intro4TextureInfo.textureInfo, new Texture2D[]{Intro4Scr});
		SpriteTitle.AddInfo(intro5TextureInfo.textureInfo, new Texture2D[]{Intro5Scr});	
		SpriteTitle.AddInfo(txt1TextureInfo.textureInfo, new Texture2D[]{Txt1Scr});
		SpriteTitle.AddInfo(txt2TextureInfo.textureInfo, new Texture2D[]{Txt2Scr});
		SpriteTitle.AddInfo(txt3TextureInfo.textureInfo, new Texture2D[]{Txt3Scr});
		SpriteTitle.AddInfo(txt4TextureInfo.textureInfo, new Texture2D[]{Txt4Scr});
		SpriteTitle.AddInfo(txt5TextureInfo.textureInfo, new Texture2D[]{Txt5Scr});			


		MyRebond = true;	

		GameController.Joy=0;
		GameController.JoyRebond=0xFFFFFFFF;

		NumeroPage=0;

		Phase=0;
		VarF[0] = 0;
		VarF[1] = 0;
		VarF[2] = 0;

		Cpt = 0;

		CopySpeed = GameController.TimeSpeed;

		// Runs the intro at normal speed whatever the game speed was; the previous value is kept
		// in CopySpeed.
		float f = 1;
        Time.timeScale = f;     
        GameController.TimeSpeed = f;
        GameController.TimeScaleHasChanged = true;
	}

	public static void update_intro(){

		float delta = GameController.DeltaTimeFloat;
		
		uint Joy = GameController.runjoy();			

		switch(Phase){
		
		case 0:		//Wait Texte

			// Time on the page, used for the zoom and the music start.
			VarF[2]+= delta;

			if(Cpt == 0){
				// The picture brightens over 1 second; at 1 the narration for this page starts
				// once, its voice and delay chosen by language.
				VarF[0]+= delta;
				if(VarF[0] > 1){
					Cpt = 1;
					VarF[0] = 1;	

					if(!GameController.WantExit)
					{
						if(GameController.DataOption.Language == 0)
						{
							if(NumeroPage == 0){
								GameController.PlayComment(GameController.GCO.IntroVoice1, 1.5f);
							}
							if(NumeroPage == 1){
								GameController.PlayComment(GameController.GCO.IntroVoice2, 1.5f);
							}
							if(NumeroPage == 2){
								GameController.PlayComment(GameController.GCO.IntroVoice3, 1.5f);
							}
							if(NumeroPage == 3){
								GameController.PlayComment(GameController.GCO.IntroVoice4, 1.5f);
							}
							if(NumeroPage == 4){
								GameController.PlayComment(GameController.GCO.IntroVoice5, 1.5f);
							}							
						}
						else
						{
							if(NumeroPage == 0){
								GameController.PlayComment(GameController.GCO.IntroVoice1j, 2f);
							}
							if(NumeroPage == 1){
								GameController.PlayComment(GameController.GCO.IntroVoice2j, 2f);
							}
							if(NumeroPage == 2){
								GameController.PlayComment(GameController.GCO.IntroVoice3j, 2f);
							}
							if(NumeroPage == 3){
								GameController.PlayComment(GameController.GCO.IntroVoice4j, 2f);
							}
							if(NumeroPage == 4){
								GameController.PlayComment(GameController.GCO.IntroVoice5j, 2f);
							}

						}

					}
				}
			}

			if(Cpt == 1){
				// The caption reaches full opacity after 2 seconds while the picture dims at the
				// same rate to a floor of 0.8, reached after 0.4 seconds.
				VarF[1]+= delta *0.5f;
				VarF[0]-= delta *0.5f;

				if(VarF[0]<0.8f) VarF[0] = 0.8f;

				
			}

			// Music starts once, on page 0 after 8 seconds in language 0 and otherwise on page 1
			// after 14 seconds; Cpt 2 also stops the fade updates above.
			if(GameController.DataOption.Language == 0){
				if(NumeroPage == 0 && Cpt == 1 && VarF[2] > 8 && GameController.WantExit==false ){					
					GameController.PlayMusic(GameController.MUSIC.MUSIC_intro,false);
					Cpt = 2;
				}
			}else{
				if(NumeroPage == 1 && Cpt == 1 && VarF[2] > 14 && GameController.WantExit==false ){					
					GameController.PlayMusic(GameController.MUSIC.MUSIC_introj,false);
					Cpt = 2;
				}

			}
			
			// The page ends as soon as no narration is playing, and the fade-out starts from 0.8
			// and 1.
			if( Cpt > 0 )
			{
				if(!GameController.IsPlayingComment())			
				{
					Phase =1;		
					VarF[0] = 0.8f;
					VarF[1] = 1f;	
				}
			}
			
			break;

		case 1:	//Disolve

			// Both fade out at 1 per second, so the caption takes 1 second and the picture 0.8.
			VarF[0]-= delta;
			VarF[1]-= delta;

			if(VarF[0]<0) VarF[0] = 0;
			if(VarF[1]<0) VarF[1] = 0;

			if(VarF[0]<= 0 && VarF[1] <= 0 )
			{
				// After the fifth page the screen requests exit instead of advancing.
				if(NumeroPage<4){
					NumeroPage++;
					VarF[0] = 0;
					VarF[1] = 0;
					VarF[2] = 0;
					Phase = 0;
					Cpt = 0;
				}
				else
				{
					if( GameController.WantExit==false )
					{
						GameController.WantExit = true;	
						GameController.SpeedFade = 1;	
					}
				}
			}	

			break;
		}

		float f0 = VarF[0];
		if(f0 > 1) f0 = 1;
		
		float ax,ay;
		// Zoom grows 0.005 per second up to 0.25 at 50 seconds; the offsets keep it centred on
		// 1280 by 800, and the picture is shifted a further ff*500 left. At 10 seconds: ff 0.05,
		// scale 1.05, caption at (-32,-20), picture at x -57.
		float ff = VarF[2]*0.005f ;
		if(ff > 0.25f) ff = 0.25f;

		ax = 0 - 640*ff;
		ay = 0 - 400*ff;

		SpriteTitle.SetRenderingParametersIndex(0);     
		SpriteTitle.InsertSCRFullScreenZoomRGB( ax-ff*500, ay, NumeroPage, 1+ff, new Color(f0,f0,f0,1) );
		
		
		
		f0 = VarF[1];
		if(f0 > 1) f0 = 1;
		SpriteTitle.SetRenderingParametersIndex(1);		
		// The caption is drawn twice: a black shadow offset by 4 at half opacity, then the white
		// caption.
		SpriteTitle.InsertSCRFullScreenZoomRGB( ax+4, ay+4, NumeroPage+5, 1+ff, new Color(0,0,0,f0*0.5f) );
		SpriteTitle.InsertSCRFullScreenZoomRGB( ax, ay, NumeroPage+5, 1+ff, new Color(1,1,1,f0) );



		// Skipping is allowed only after 90 display frames.
		if( GameController.VblCounter_Display > 90 )
		{
			if( MyRebond == true )
			{
				if( TheJoyScript.TouchZone( 0, 0, 1280, 800 ) == false )
				{
					MyRebond = false;
				}
			}
			else
			{
				if( TheJoyScript.TouchZone( 0, 0, 1280, 800 ) == true || (Joy&16) != 0 || PauseScript.BackHasBeenPressed == true)
				{
					PauseScript.BackRebond = true;

					if( GameController.WantExit==false )
					{						
						GameController.WantExit = true;	
						GameController.SpeedFade = 1;	
						
						// Music and narration are stopped so they do not play on through the
						// fade-out.
						GameController.StopMusicNow();
						GameController.StopComment();
					}
				}
			}
		}		
	}	

	
	/// <summary>
	/// Releases the renderer and textures and restores the clear flags and time scale.
	/// </summary>
	public static void free_intro(){			

		PauseScript.BackHasBeenPressed = false;

		GameObject.DestroyImmediate(SpriteTitle);
		SpriteTitle = null;

		GameController.TheCamera.camera.clearFlags = CameraClearFlags.SolidColor;
				
		float f = CopySpeed;
		Time.timeScale = f;      
		GameController.TimeSpeed = f;
		GameController.TimeScaleHasChanged = true;

		if(PauseScript.BackHasBeenPressed == true)
		{
			PauseScript.BackHasBeenPressed = false;
		}

		Intro1Scr = null;
		Intro2Scr = null;
		Intro3Scr = null;
		Intro4Scr = null;
		Intro5Scr = null;

		Txt1Scr = null;
		Txt2Scr = null;
		Txt3Scr = null;
		Txt4Scr = null;
		Txt5Scr = null;

		// The references cleared above let UnloadUnusedAssets unload the textures; its operation
		// is kept in FreeAsync.
		GameController.FreeAsync = Resources.UnloadUnusedAssets();
		
	}
}
