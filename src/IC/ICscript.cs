/*
 * Runs a purchase screen as a per-frame state machine through init_ic, update_ic and free_ic,
 * called in that order, with the static fields carrying state between frames. In interactive mode
 * it shows five menu entries. Picking one of the first four checks the network, runs the
 * NativeCalls highscore task, then starts a GooglePlayDownloader purchase for the matching item
 * and polls it until it succeeds, fails or is cancelled. In silent mode it skips the menu and
 * starts a purchase with item -1 directly. When a purchase reported success, free_ic calls
 * OptionScript.Get_RobotEnergie and clears IcError before saving options.
 */
using UnityEngine;


public static class ICscript
{
	private static Texture2D ICScr;
	private static Texture2D ictex0;

	private static SpriteRenderer SpriteTitle;			//Text Renderer

	/// <summary>
	/// Index of the confirmed menu entry, 0 to 3, or -1 when the fifth entry or back was taken;
	/// init_ic sets it to -1.
	/// </summary>
	public static int UserChoice;

	public static int ComingFrom;

	private static int NetChoice;                            /* Current Touched Item */
	/// <summary>
	/// While true, touch choices are ignored; update_ic clears it once no touch lies anywhere in
	/// the 1280x800 screen, so each press is accepted at most once.
	/// </summary>
	private static bool NetRebond;                           /* Rebond Button */

	/// <summary>
	/// Sprite index offset for the language: 0 when Language is 0, otherwise 15, added to the menu,
	/// wait and error sprite indexes.
	/// </summary>
	private static int AJ;

	/// <summary>
	/// Set by init_ic when the screen has nothing to do; update_ic then requests exit at once and
	/// free_ic returns without releasing anything, since nothing was loaded.
	/// </summary>
	private static bool SkipMe;

	/// <summary>
	/// Step of update_ic's state machine: in silent mode 0 to 2; otherwise 0 is the menu, 1 to 5
	/// the network and purchase steps, and 6 to 8 timed message screens.
	/// </summary>
	private static int PhaseMode;
	/// <summary>
	/// Item passed to GooglePlayDownloader.StartBuy, set from the confirmed entry: 3, 5, 7 or 10.
	/// </summary>
	private static int Item;

	/// <summary>
	/// Seconds spent on a message screen in phases 6 to 8; a back press adds 5 so the 4-second
	/// limit is passed at once.
	/// </summary>
	private static float MyDelay;

	/// <summary>
	/// Set when ManageBuy returns 1; read by free_ic to apply the purchase.
	/// </summary>
	private static bool mycounter;

	private static bool SilentMode;

	public static bool UserPressedBack;

	
	/// <summary>
	/// sm selects silent mode. Non-silent mode is skipped when TotoIseeScript.UserChoice is 1,
	/// silent mode when DataOption.IcError is false; a skip still marks InitPhaseGameDone and
	/// returns before any texture or renderer is created.
	/// </summary>
	public static void init_ic(bool sm){

		UserPressedBack = false;

		if(sm == false){
			if(TotoIseeScript.UserChoice==1){
				GameController.InitPhaseGameDone = true;
				SkipMe = true;        
				return;
			}
		}
		else
		{
			if( GameController.DataOption.IcError == false ){
				GameController.InitPhaseGameDone = true;
				SkipMe = true;        
				return;
				
			}
		}


		SkipMe = false;
		SilentMode = sm;

		// Clears a back press left over from the previous screen so it cannot confirm the fifth
		// entry on the first frame.
		PauseScript.BackHasBeenPressed = false;	

		GameController.InitPhaseGameDone = true;	//Init Phase Has Been Done
		GameController.VblCounter_Display = 0;	//Start Counter
	
		GameController.SpeedFade = -0.8f;				//0.8; 1/0.8 =1.25 sec for the fade
		
		MaterialManager.ResetMaterialManager();    /* Remove loaded materials to avoid conflict with common resources */

		ictex0 = (Texture2D)Resources.Load("icTexture0", typeof(Texture2D) );

		if(GameController.DataOption.Language==0){
			ICScr = (Texture2D)Resources.Load("IC", typeof(Texture2D) );
			AJ = 0;
		}
		else
		{
			ICScr = (Texture2D)Resources.Load("ICJ", typeof(Texture2D) );
			AJ = 15;
		
		}



		// Render setups chosen later by index: 0 for the full-screen background, 2 for entries and
		// messages, 3 for the untextured highlight boxes; queue 3001 for 3 places the glow behind
		// the entries in queue 3002.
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
		RP[3].renderQueue = 3001;	
		RP[3].autoResetList = true;	

		SpriteTitle = GameController.TheCamera2D.AddComponent<SpriteRenderer>();
        SpriteTitle.Initialize(SpriteRenderer.CameraType.CameraType2D, 128, RP, 2);		//2 sprites

		SpriteTitle.AddInfo(icSpriteInfo.spriteInfo, new Texture2D[]{ictex0});		
		SpriteTitle.AddInfo(ICTextureInfo.textureInfo, new Texture2D[]{ICScr});	

		GameController.Joy=0;
		GameController.JoyRebond=0xFFFFFFFF;

		UserChoice = -1;

		// Starts true so a touch still down when the screen opens cannot pick an entry until it is
		// released.
		NetRebond = true;
		NetChoice = 0;

		PhaseMode = 0;

		// Called before any purchase; free_ic calls OptionScript.Get_RobotEnergie only when
		// mycounter is set.
		OptionScript.Set_RobotEnergie();

		// Paired with StopListening in free_ic.
		GooglePlayDownloader.StartListening();

		mycounter = false;

	}

	/* Draw CHOICE */
	static bool drawCHOICE(float x, float y, int spr, int v, float tx, float ty)
	{
		// Draws entry v with sprite spr centred at (x,y) and returns whether the rectangle of
		// half-size tx by ty around it is touched; the selected entry is drawn at full brightness
		// over a pulsing red glow, the others at half brightness.
		Vector3[] V = new Vector3[4];
		Color[] Coul = new Color[4];
		bool b;
		float fader, f;

		/* Draw hilight if any */
		if(v == NetChoice)
		{
			fader = 1;
			// Triangle wave over 32 frames: counter & 31 gives 0 to 31, values above 15 mirror to
			// 31-f, and /15 maps to 0..1. At counter 20: 20 mirrors to 11, alpha about 0.73.
			f = GameController.VblCounter_Display & 31;

			if(f>15) f = 31-f;

			if(f>15) f = 15;

			f/=15;
			
			// Left half: alpha 0 at the left edge rising to f at the centre, where vertices 1 and
			// 3 lie.
			V[2].x = x-tx;
			V[2].y = y-ty;
			V[2].z = 0;
			
			V[3].x = x;
			V[3].y = y-ty;
			V[3].z = 0;
			
			V[0].x = x-tx;
			V[0].y = y+ty;
			V[0].z = 0;
			
			V[1].x = x;
			V[1].y = y+ty;
			V[1].z = 0;
			
			Coul[2].r = 1;
			Coul[2].g = 0;
			Coul[2].b = 0;
			Coul[2].a = 0;
			
			Coul[3] = Coul[2];
			Coul[0] = Coul[2];
			Coul[1] = Coul[2];
			Coul[3].a = f;
			Coul[1].a = f;
			
			SpriteTitle.SetRenderingParametersIndex(3);
			SpriteTitle.Insert2DBox( V, Coul );
			
			// Right half mirrors it, f at the centre falling to 0 at the right edge, so the glow
			// peaks in the middle.
			V[2].x = x;
			V[2].y = y-ty;
			V[2].z = 0;
			
			V[3].x = x+tx;
			V[3].y = y-ty;
			V[3].z = 0;
			
			V[0].x = x;
			V[0].y = y+ty;
			V[0].z = 0;
			
			V[1].x = x+tx;
			V[1].y = y+ty;
			V[1].z = 0;
			
			Coul[2].r = 1;
			Coul[2].g = 0;
			Coul[2].b = 0;
			Coul[2].a = f;
			
			Coul[3] = Coul[2];
			Coul[0] = Coul[2];
			Coul[1] = Coul[2];
			Coul[3].a = 0;
			Coul[1].a = 0;
			
			SpriteTitle.Insert2DBox( V, Coul );
		}
		else
		{
			fader = 0.5f;
		}

		/* Draw the character */
		SpriteTitle.SetRenderingParametersIndex(2);
		SpriteTitle.Insert2DSprite( new Vector3(x,y,0), new Color(fader,fader,fader,1.0f), spr);

		// The touch rectangle runs from x-tx to x+tx and y-ty to y+ty; with the 128 by 32 used
		// here it is 256 by 64.
		b = TheJoyScript.TouchZone((int)(x-tx), (int)(y-ty), (int)(tx*2), (int)(ty*2));

		return b;
	}

	/// <summary>
	/// Draws all five entries, applies touch, back and joystick input to NetChoice, plays one sound
	/// and returns true when the choice is confirmed. Later inputs in the same frame overwrite
	/// SomethingToPlay, so a joystick move after a touch confirm plays the move sound yet still
	/// confirms, with the moved NetChoice.
	/// </summary>
	static bool ManageNetChoice( int spr_base, uint Joy)
	{
		bool b1;

		bool OutCode;
		// 0 no sound, 1 confirm sound, 2 move sound.
		int SomethingToPlay;

		int jj,x, y;
		
		OutCode = false;
		
		SomethingToPlay = 0;

		/* Cursor Displace */
		for(jj=0;jj<4;jj++)
		{			

			x=0;
			y=0;
			// Two by two grid: entries 0 and 1 at y 546, entries 2 and 3 at y 658, left column at
			// x 430, right column at x 788.
			switch(jj)
			{
				case 0:
				x = 430;
				y = 546;
				break;
				
				case 1:
				x = 788;
				y = 546;
				break;
				
				case 2:
				x = 430;
				y = 658;
				break;
				
				case 3:
				x = 788;
				y = 658;
				break;
			}


			b1 = drawCHOICE(x, y, spr_base+jj, jj, 128, 32);
			if(b1)
			{
				if(!NetRebond)
				{
					NetRebond = true;
					
					// A touch on the selected entry confirms it, a touch on another entry only
					// selects it, so a new choice by touch needs two taps.
					if(NetChoice == jj) { SomethingToPlay = 1; OutCode = true; }
					else
					if(NetChoice != jj) { SomethingToPlay = 2; NetChoice = jj;}
				}
			}
		}

		// Fifth entry, index 4; confirming it makes update_ic exit with UserChoice -1.
		b1 = drawCHOICE(1103, 727, spr_base+4, 4, 128, 32);
		if(b1)
		{
			if(!NetRebond)
			{
				NetRebond = true;
				
				if(NetChoice == 4) { SomethingToPlay = 1; OutCode = true; }
				else
				if(NetChoice != 4) { SomethingToPlay = 2; NetChoice = 4;}
			}
		}

		// Back counts as confirming entry 4, whatever was selected.
		if(PauseScript.BackHasBeenPressed == true)
		{
			PauseScript.BackHasBeenPressed = false;
			PauseScript.BackRebond = true;

			UserPressedBack = true;

			NetChoice = 4;
			SomethingToPlay = 1;
			OutCode = true;
		}


		/* Evolve Choice */
		if((Joy&4) != 0)			//Navigate 
		{
			// Bit 4 moves the selection one index lower, stopping at 0; bit 8 moves it one higher,
			// stopping at 4.
			GameController.JoyRebond|=4;
			
			if(NetChoice>0){
				SomethingToPlay = 2;
				NetChoice--;
				}
		}
		
		if((Joy&8) != 0)			//Navigate 
		{
			GameController.JoyRebond|=8;
			
			if(NetChoice<4){
				SomethingToPlay = 2;
				NetChoice++;
				}
		}
		
		if((Joy&16) != 0)				//Validation 
		{
			// Bit 16 confirms the current selection.
			SomethingToPlay = 1;
			GameController.JoyRebond|=16;
			OutCode = true;
		}
		
		switch(SomethingToPlay){
			case 0:
			break;
			
			case 1:
			GameController.PlayExtra2D(0, GameController.GCO.SOUND_get_bonus2, 0.5f, 1);	
			break;
			
			case 2:
			GameController.PlayExtra2D(0, GameController.GCO.SOUND_button, 0.5f, 1);	
			break;			
		}		
		return OutCode;
	}

	static void DrawWait()
	{
		// Blinks: drawn when counter & 127 is 33 to 127, so visible on 95 of every 128 frames.
		if((GameController.VblCounter_Display & 127) > 32 )
		{
			SpriteTitle.SetRenderingParametersIndex(2);
			SpriteTitle.Insert2DSprite( new Vector3(640,400,0), 11+AJ );
		}
	}

	
	/// <summary>
	/// Per-frame step. The skip flag requests exit at once; silent mode checks the network, starts
	/// a purchase with item -1 and polls it; otherwise the menu and purchase phases run. Exit is
	/// always requested by setting WantExit and a positive SpeedFade.
	/// </summary>
	public static void update_ic(){

		float delta = GameController.DeltaTimeFloat;

		uint Joy = GameController.runjoy();			

		if( SkipMe ){
			GameController.WantExit = true;	
			GameController.SpeedFade = 1;		
		}
		else if(SilentMode == true)
		{
			if(GameController.WantExit == false){

				switch(PhaseMode){
					
					case 0:
						if( GooglePlayDownloader.CheckNetworkAvailable() == true )
						{
							PhaseMode = 1;
						}
						else
						{
							GameController.WantExit = true;	
							GameController.SpeedFade = 1;	
						}
						
						break;			
					
					case 1:
						GooglePlayDownloader.StartBuy(-1);
						PhaseMode++;	
						break;		
					
					case 2:
					// Any nonzero result ends the silent screen: 1 marks success for free_ic and 3
					// clears IcError; while it is 0 the blinking wait sprite is drawn.
					int vv = GooglePlayDownloader.ManageBuy();
					if(vv!=0)
					{
						GameController.WantExit = true;	
						GameController.SpeedFade = 1;	    
						
						if(vv==1) mycounter = true;
						if(vv==3) GameController.DataOption.IcError = false;
					}


					if(vv==0) DrawWait(); 
					break;
				}
			}		
		}

		else
		{
			
			// A touch held since the last accepted one must be released before ManageNetChoice
			// accepts another.
			if( NetRebond )
			{
				if( !TheJoyScript.TouchZone( 0, 0, 1280, 800 ) )
				{
					NetRebond = false;
				}
			}
			
			if(PhaseMode==0)
			{
				SpriteTitle.SetRenderingParametersIndex(0);
				SpriteTitle.InsertSCRFullScreen( 29 );

				// Menu input is ignored once exit has been requested.
				if( GameController.WantExit==false && ManageNetChoice( 3+AJ, Joy) == true )
				{
					switch(NetChoice){
						
						case 0: UserChoice = 0;			
							MyDelay=0;
							// Each of the first four entries sets UserChoice and Item, then goes
							// to phase 1, or to phase 8 when no network is available.
							if( GooglePlayDownloader.CheckNetworkAvailable() ==true ){ PhaseMode = 1; } else { PhaseMode = 8; }
							Item = 3;
						break; 

						case 1: UserChoice = 1;			
							MyDelay=0;
							if( GooglePlayDownloader.CheckNetworkAvailable() ==true ){ PhaseMode = 1; } else { PhaseMode = 8; }
							Item = 5;
						break;					

						case 2: UserChoice = 2;			
							MyDelay=0;
							if( GooglePlayDownloader.CheckNetworkAvailable() ==true ){ PhaseMode = 1; } else { PhaseMode = 8; }
							Item = 7;
						break;	

						case 3: UserChoice = 3;			
							MyDelay=0;
							if( GooglePlayDownloader.CheckNetworkAvailable() ==true ){ PhaseMode = 1; } else { PhaseMode = 8; }
							Item = 10;
						break;	


						case 4: UserChoice = -1;		
							GameController.WantExit = true;	
							GameController.SpeedFade = 1;	
						break;
					}
				}
				
			}
			else
			{
			

				switch(PhaseMode)
				{
					case 1:
					// Phases 1 to 3 run the highscore network task; each poll returns -1 on
					// failure, which leads to phase 7, 1 when its step is done, and 0 while
					// waiting.
					NativeCalls.SetNetworkTaskFcn(NativeCalls.TaskNetwork.TASK_HIGH_PLUGIN);	//Monitor HighScore Connexion
					PhaseMode++;
					break;			
									
					case 2:	//CheckServerTimeStamp
						int q1 = NativeCalls.HighscoreTaskFcn(0);    
						if( q1 == -1) { PhaseMode = 7; MyDelay = 0; }
						if( q1 ==  1) { NetRebond = true; NativeCalls.SetNetworkTaskFcn(NativeCalls.TaskNetwork.TASK_NONE); PhaseMode ++; }
						if( q1 ==  0) DrawWait(); 
						break;

					case 3: //DownloadServerTimeStamp
						int q2 = NativeCalls.HighscoreTaskFcn(0);    
						if( q2 == -1) { PhaseMode = 7; MyDelay = 0; }
						if( q2 ==  1) PhaseMode ++;
						if( q2 ==  0) DrawWait(); 
						break;

					case 4:
						GooglePlayDownloader.StartBuy(Item);
						PhaseMode++;	
						break;		

					case 5:
						// -1 is failure and sets IcError; 1 is success and shows a confirmation
						// for up to 4 seconds; 2 returns to the menu and restarts the fade from
						// black; 0 is still waiting.
						int vv = GooglePlayDownloader.ManageBuy();
                        
                        if(vv == -1)
						{
                            PhaseMode = 7;
                            MyDelay = 0;
                            GameController.DataOption.IcError = true;
                        }
						
                        if(vv == 1)
						{
                            PhaseMode = 6;
                            MyDelay = 0f;
                            mycounter = true;
                        }
						
						if(vv == 2)
						{ 
                            GameController.SpeedFade = -0.8f;
                            GameController.ColorFade = new Color(0,0,0,1);
							
                            NetRebond = true;
                            PhaseMode = 0;
                        }
						
                        if(vv == 0) DrawWait();
						
					break;

					case 6: //Met a jour les credits si achetes
						// Exits once MyDelay passes 4 seconds, or at once after back; the WantExit
						// check keeps the exit from being triggered twice.
						SpriteTitle.SetRenderingParametersIndex(2);
						SpriteTitle.Insert2DSprite( new Vector3(640,400,0), 14);

						if( PauseScript.BackHasBeenPressed == true )          
						{
							PauseScript.BackHasBeenPressed = false;            
							PauseScript.BackRebond = true;  
							MyDelay += 5f;                      
						}

						MyDelay+=delta;

						if(MyDelay > 4 && GameController.WantExit==false )
						{
							GameController.WantExit = true;	
							GameController.SpeedFade = 1;	
						}

						break;

					case 7: //Erreur Sur Achat des credits
						SpriteTitle.SetRenderingParametersIndex(2);
						SpriteTitle.Insert2DSprite( new Vector3(640,400,0), 12+AJ);		

						if( PauseScript.BackHasBeenPressed == true )          
						{
							PauseScript.BackHasBeenPressed = false;            
							PauseScript.BackRebond = true;  
							MyDelay += 5f;                      
						}

						MyDelay+=delta;

						// Unlike phase 6, phases 7 and 8 return to the menu after the same 4
						// seconds instead of exiting.
						if(MyDelay > 4)
						{
							GameController.SpeedFade = -0.8f;
							GameController.ColorFade = new Color(0,0,0,1);

							NetRebond = true;
							PhaseMode = 0;
						}
						break;

					case 8: //Not connected
						SpriteTitle.SetRenderingParametersIndex(2);
						SpriteTitle.Insert2DSprite( new Vector3(640,400,0), 13+AJ);		

						if( PauseScript.BackHasBeenPressed == true )          
						{
							PauseScript.BackHasBeenPressed = false;            
							PauseScript.BackRebond = true;  
							MyDelay += 5f;                      
						}

						MyDelay+=delta;

						if(MyDelay > 4)
						{
							GameController.SpeedFade = -0.8f;
							GameController.ColorFade = new Color(0,0,0,1);
							
							NetRebond = true;
							PhaseMode = 0;
						}
						break;
				}
			}
		}
	}	



	
	/// <summary>
	/// Releases what init_ic created; returns at once after a skip, since init_ic created nothing
	/// then.
	/// </summary>
	public static void free_ic()
	{			

		if( SkipMe==true) return;

		//Pour eviter que un des pauseback reste a true
		PauseScript.BackHasBeenPressed = false;
		PauseScript.BackIsExit = false;

        GameController.TheCamera.camera.clearFlags = CameraClearFlags.SolidColor;

		// The renderer component is destroyed at once and the texture references are dropped
		// before UnloadUnusedAssets, so they can be unloaded.
		GameObject.DestroyImmediate(SpriteTitle);
		SpriteTitle = null;		

		ICScr = null;
		ictex0 = null;

		GooglePlayDownloader.StopListening();

		if(mycounter == true)
		{
			OptionScript.Get_RobotEnergie();
			GameController.DataOption.IcError = false;

		}
		
		// Options are saved on every non-skipped exit, whether or not a purchase succeeded.
		OptionScript.save_operator_options();

		// The unload runs asynchronously; its operation is kept in FreeAsync.
		GameController.FreeAsync = Resources.UnloadUnusedAssets();
	}
}
