/*
 * Runs the game's top-level loop as a phase state machine: Awake caches scene objects and builds
 * pools, and Start records the screen size and then runs Init_Debut, which writes default options
 * and high-score tables before loading saved options. Each Update derives the frame's time steps
 * and slow-motion factor, and then moves the current phase through three stages held in
 * TypePhaseGame: init (0), waiting for InitPhaseGameDone (1) and per-frame update (2). A phase
 * ends when it sets WantExit and the fade alpha reaches 1. Its free routine then runs, and a chain
 * of rules picks the next phase, by default the next enum value. LateUpdate and the back, pause
 * and joystick handling share the same static state.
 */
using UnityEngine;

public partial class GameController : MonoBehaviour {

    void Init_Debut()
    {
        // settings par défaut
        DataOption.DifficultyLevel = 1;
        DataOption.LocalPlay = true;
        DataOption.SkipSplashScreen = false;
        DataOption.MusicVolume = 1.0f;
        DataOption.SfxVolume = 1.0f;
        DataOption.ReverseYAxis = false;
        DataOption.ControlType = 0;
        DataOption.Calibration = TheJoyScript.CalibrationMatrix;

        DataOption.TiltSensivity = 0.5f;

        // The system language picks the initial Language and Country indices. Any language other
        // than Japanese takes the second pair.
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            DataOption.Language = 1;
            DataOption.Country = 26;
        }
        else
        {
            DataOption.Language = 0;
            DataOption.Country = 59;
        }


        DataOption.ScreenResolution = 0;

            // The cold-start stocks and skins are what a new run begins with. The shop exit branch
            // in Update overwrites them once J_Level reaches 100.
            DataOption.ColdStart_Heros_Energy_nb = 160;
            DataOption.ColdStart_Heros_Shield_nb = 160;
            DataOption.ColdStart_Heros_Lock_nb = 160;

            DataOption.ColdStart_Heros_Skin_Defense = 0;
            DataOption.ColdStart_Heros_Skin_Speed = 0;
            DataOption.ColdStart_Heros_Skin_Weapon = 0;

            DataOption.J_Level = -1;  // Arrivée niveau 00

            DataOption.AutoSaveChanged = false;
            // An index of -1 is the value written here when nothing has been autosaved yet.
            DataOption.AutoSaveIndex = -1;

            // RAZ les highscore
            char[] TextEnter = "ENTER.".ToCharArray();

            // Fills all 100 online slots with placeholder entries whose scores fall in steps of
            // 100. Slot 0 gets 11000 and slot 99 gets 11000 - 99*100 = 1100, so the table starts
            // sorted from highest to lowest.
            for (int i = 0; i < 100; i++)
            {
                DataHighscore[i] = new HighScore_s();

                // Copies the six characters of "ENTER." into name bytes 0 to 5, one byte per
                // character.
                DataHighscore[i].Name[0] = (byte)TextEnter[0];
                DataHighscore[i].Name[1] = (byte)TextEnter[1];
                DataHighscore[i].Name[2] = (byte)TextEnter[2];
                DataHighscore[i].Name[3] = (byte)TextEnter[3];
                DataHighscore[i].Name[4] = (byte)TextEnter[4];
                DataHighscore[i].Name[5] = (byte)TextEnter[5];

                DataHighscore[i].Ranking = 0;                                              
                DataHighscore[i].Score = (uint)(11000 - i * 100);

                // i % 60 cycles the placeholder countries through 0 to 59. For example, slot 61
                // gets country 1.
                DataHighscore[i].Country = (byte)(i % 60);

                // The two modes give different spreads. i & 3 cycles 0, 1, 2, 3, while i % 3
                // cycles 0, 1, 2, so slot 7 gets 3 in TegraMode and 1 otherwise.
                if (TegraMode)
                    DataHighscore[i].EvolutionRobot = (byte)(i & 3);
                else
                    DataHighscore[i].EvolutionRobot = (byte)(i % 3);

                DataHighscore[i].Level = 10;
                DataHighscore[i].Nvidia = false;
            }

            // The 10 local slots use steps of 1000, from 11000 in slot 0 down to 2000 in slot 9,
            // with the same name, country and robot rules as the online table.
            for (int i = 0; i < 10; i++)
            {
                DataHighscoreLocal[i] = new HighScore_s();

                DataHighscoreLocal[i].Name[0] = (byte)TextEnter[0];
                DataHighscoreLocal[i].Name[1] = (byte)TextEnter[1];
                DataHighscoreLocal[i].Name[2] = (byte)TextEnter[2];
                DataHighscoreLocal[i].Name[3] = (byte)TextEnter[3];
                DataHighscoreLocal[i].Name[4] = (byte)TextEnter[4];
                DataHighscoreLocal[i].Name[5] = (byte)TextEnter[5];

                DataHighscoreLocal[i].Ranking = 0;                                               
                DataHighscoreLocal[i].Score = (uint)(11000 - i * 1000);

                DataHighscoreLocal[i].Country = (byte)(i % 60);
                if (TegraMode)
                    DataHighscoreLocal[i].EvolutionRobot = (byte)(i & 3);
                else
                    DataHighscoreLocal[i].EvolutionRobot = (byte)(i % 3);

                DataHighscoreLocal[i].Level = 10;
                DataHighscoreLocal[i].Nvidia = false;
            }

            DataOption.Heros_Ranking = 0;		// Ensign

        // Paramétrage geppad PC usb->adb
            DataOption.UsbControllerRemap[0] = 0;
            // The remap table is filled entry by entry. Entries 4 to 7 hold large encoded values
            // for the directional pad, and they are kept exactly as given.
            DataOption.UsbControllerRemap[1] = 1;

            DataOption.UsbControllerRemap[2] = 3;
            DataOption.UsbControllerRemap[3] = 11;

            // DPAD PC a la main
            DataOption.UsbControllerRemap[4] = 1048576;
            DataOption.UsbControllerRemap[5] = 1572864;
            DataOption.UsbControllerRemap[6] = 1048577;
            DataOption.UsbControllerRemap[7] = 1572865;

        //Cadeau
            DataOption.TotalSecondPlayed = 0;
            DataOption.HasRated = false;
            // The first play-time target is 30 * 60 = 1800 seconds of play.
            DataOption.NextTargetPlayed = 30.0f * 60.0f;
            // The rate prompt's play-time clock starts from the real time since startup, which
            // timeScale does not affect, so slow motion does not stretch it.
            RateScript.LastTotalSecondPlayed = Time.realtimeSinceStartup;

                
            // The IcError flag starts out cleared with the other defaults.
            DataOption.IcError = false;

        // Charger les options opérateur
        OptionScript.load_operator_options();

        // Clean des saves
        ContinueScript.Init();

        // restart attempt at J_Level 100 crash
        if (DataOption.J_Level == 100)
            DataOption.J_Level = -1;

        // Update les vrais var
        Heros_Ranking = DataOption.Heros_Ranking;

        // Ramener les matrices physiques
        TheJoyScript.CalibrationMatrix = DataOption.Calibration;
        
        // The resolution is applied after the saved options have been loaded, so the saved
        // ScreenResolution index is the one used. The false argument is passed unchanged to
        // ApplyScreenResolution.
        ApplyScreenResolution(false);
    }

    
    /// <summary>
    /// Unity calls Start after Awake, so the cameras, pools and phase fields set in Awake already
    /// exist when Init_Debut runs.
    /// </summary>
    void Start()
    {
        // pour changement de résolution
        OriginalScreenX = Screen.width;
        // The starting width and height are captured before Init_Debut applies a saved resolution,
        // so the original size can still be used after the screen changes.
        OriginalScreenY = Screen.height;

        Init_Debut();

        // An index of -1 is passed here. init_game later passes the current J_Level, so the
        // overlay is first set up with no level.
        PreInstallSpriteOverlay(-1);
    }

    /// <summary>
    /// Sets up all scene references, pools and phase state. Later code reaches it through the
    /// static GCO and TheCameraScript fields, so Awake must run before any of it is used.
    /// </summary>
    void Awake()
    {
        GCO = this;

        // pour changement de résolution
        ScreenResolutionChanged = 0;
        CurrentScreenResolution = 0;

        FreeAsync = null;

        // The material manager is reset here once, and reset again at boot and at game init.
        MaterialManager.ResetMaterialManager();

        myStructManager = new StructManager();

        // Fade screen
        ColorFade.r = 0;
        ColorFade.g = 0;
        ColorFade.b = 0;
        // The fade starts fully opaque (alpha 1) and at rest, so the first phase starts out
        // covered by the fade box that Update draws whenever alpha is above 0.
        ColorFade.a = 1;
        SpeedFade = 0;

        // Atmosphere
        OriginalAmbient = RenderSettings.ambientLight;
        OriginalFog = RenderSettings.fogColor;

        // These lookups by exact name need the named objects in the scene. GameObject.Find returns
        // null otherwise, and the following member access would throw.
        TheCamera = GameObject.Find("Main Camera");
        TheCameraScript = TheCamera.camera.GetComponent<CameraScript>();

        TheCameraPostEffect = GameObject.Find("Main CameraPostEffect");
		TheCameraPostEffect.camera.enabled = false;
		
        TheCamera2D = GameObject.Find("Main Camera2D");

        // An eventMask of 0 turns off Unity's mouse-event delivery for all three cameras.
        TheCamera.camera.eventMask = 0;
        TheCameraPostEffect.camera.eventMask = 0;
        TheCamera2D.camera.eventMask = 0;
		
		
		
		LensFlareLight = GameObject.Find("LensFlareLight");
		MainLight = GameObject.Find("MainLight");
		
		// The main light's current colour and rotation are stored as the starting targets for
		// later atmosphere updates.
		MainLightColorTarget = MainLight.light.color;
		MainLightRotationTarget = MainLight.transform.rotation;
		
		LensFlareLight.light.enabled = false;
		// The lens-flare light is switched off both as a light and as a GameObject.
		LensFlareLight.active = false;
		
		
		
  
        TheJoyScript.Init();

        // Pool audiosource pour stacker les sons dans un même point de l'espace
        int j;
        // Sixteen pooled audio sources are spawned at the origin, each starting unlocked and not
        // paused. The lock and pause arrays are indexed in parallel with PoolAudioSource.
        for (j = 0; j < 16; j++)
        {
            PoolAudioSource[j] = Instantiate(AudioSourcePrefab, Vector3.zero, Quaternion.identity) as GameObject;
            PoolAudioSourceLocked[j] = false;
            PoolAudioSourcePaused[j] = false;
        }

        // VSync hackage
        QualitySettings.vSyncCount = 0;
        // vSyncCount must be 0, because Unity ignores targetFrameRate while vsync is on.
        Application.targetFrameRate = RefreshRate;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // audiosource
        AudioSource[] r = GetComponents<AudioSource>();

        // The three roles are taken by component order, so the object needs at least three
        // AudioSource components in the order music, comment, bonus.
        AudioSourceMusic = r[0];
        AudioSourceComment = r[1];
        AudioSourceBonus = r[2];

        AudioSourceMusicPaused = false;

        CurrentAudioSource = 0;

        VblCounter_Display = 0;
        VblCounterFloat = 0.0f;
		
		OptimLightCpt = 0;
		
		TheCameraScript.SetCameraFree(36.0f);

        // The state machine starts at the boot phase in stage 0, so the first Update runs
        // init_boot.
        ThePhaseGame = PHASE_GAME.PHASE_boot;
        TypePhaseGame = 0;

        // LogoScript
        TableProgression[0] = 10;
        TableProgression[1] = 0;

        TableProgression[2] = 20;
        TableProgression[3] = 1;

        TableProgression[4] = 30;
        TableProgression[5] = 2;

        TableProgression[6] = 40;
        TableProgression[7] = 3;

        TableProgression[8] = 50;
        TableProgression[9] = 100;
    }

    /// <summary>
    /// Returns the game-time step. During a camera jump or SlowMotion, Time.timeScale already
    /// carries DeltaTimeMultiplicateur, so deltaTime is returned as is. Otherwise the multiplier is
    /// applied by hand.
    /// </summary>
    public static float GetCurrentTF()
    {
        if (TheCameraScript.JumpInProgress || SlowMotion)
            return Time.deltaTime;
        else
            return Time.deltaTime * DeltaTimeMultiplicateur;
    }

    /// <summary>
    /// Returns an unslowed step, the reverse of GetCurrentTF. While timeScale carries the
    /// multiplier, dividing by it undoes that scaling. For example, at 60 fps with a multiplier of
    /// 0.05 and a TimeSpeed of 1, deltaTime is about 0.000833, and 0.000833 / 0.05 gives about
    /// 0.0167.
    /// </summary>
    public static float GetCurrentTR()
    {
        if (TheCameraScript.JumpInProgress || SlowMotion)
            return Time.deltaTime / DeltaTimeMultiplicateur;
        else
            return Time.deltaTime;
    }

    // **************************
    // Update Method
    // **************************
    void Update()
    {
		
		
        // Vitesse de jeux système dépendante du framerate pour gérer le low effect
        if (TheCameraScript.JumpInProgress || SlowMotion)
        {
            // The division uses the multiplier that scaled timeScale on the previous frame, which
            // is the scaling present in this frame's deltaTime.
            DeltaTimeFloatReal = Time.deltaTime / DeltaTimeMultiplicateur;
		}
        else
        {
            DeltaTimeFloatReal = Time.deltaTime;
        }
		
        // Pouvoir ralentir le temps avec une anim smooth
        if (TheCameraScript.JumpInProgress || SlowMotion)
        {
            // Lerping by 0.5 halves the gap to the target each frame, so the game step eases into
            // and out of slow motion instead of jumping.
            DeltaTimeFloat = Mathf.Lerp(DeltaTimeFloat, Time.deltaTime, 0.5f);
        }
        else
        {
            DeltaTimeFloat = Mathf.Lerp(DeltaTimeFloat, Time.deltaTime * DeltaTimeMultiplicateur, 0.5f);
        }
		
		
		
        // Display steath count
        VblCounterFloat += DeltaTimeFloatReal;

        // HalfSlowMotion also drops the multiplier, but unlike the other two flags it does not
        // change timeScale below. It only shrinks DeltaTimeFloat's target.
        if( TheCameraScript.JumpInProgress || SlowMotion || HalfSlowMotion )
        {
            DeltaTimeMultiplicateur = 0.05f;
        }
        else
        {
            // Outside slow motion, the multiplier climbs by four times the real step. From 0.05 it
            // passes 0.95 after about (0.95 - 0.05) / 4 = 0.225 seconds of real time, and is then
            // snapped to 1.
            DeltaTimeMultiplicateur += DeltaTimeFloatReal * 4;
        }

        if (DeltaTimeMultiplicateur > 0.95f)
        {
            DeltaTimeMultiplicateur = 1.0f;
        }

        // timeScale is rewritten every slowed frame. On the first normal frame afterwards it is
        // restored to TimeSpeed just once, which TimeScaleHasChanged tracks so that it is not
        // rewritten every frame.
        if (TheCameraScript.JumpInProgress || SlowMotion)
        {
            Time.timeScale = TimeSpeed * DeltaTimeMultiplicateur;
            TimeScaleHasChanged = true;
        }
        else
        {
            if (TimeScaleHasChanged)
            {
                Time.timeScale = TimeSpeed;
                TimeScaleHasChanged = false;
            }
        }

        // Input and music run before the early return below, so they keep updating while an asset
        // unload is pending.
        TheJoyScript.Run();

        MusicManager();

        // Attente que le thread d'info soit terminé
        if(FreeAsync != null)
        {
            // While free_boot's UnloadUnusedAssets operation is unfinished, the rest of Update is
            // skipped. This pauses phase init, update, fade and back-key handling.
            if(FreeAsync.isDone == true)
            {
                FreeAsync = null;
            }
            else
                return;
        }

        // **************************
        // Setup des phases
        // **************************
        if(TypePhaseGame == 0)
        {
            // Stage 0 clears the ready flag, and the phase's init routine may set it. Phases not
            // listed in the switch run no init.
            InitPhaseGameDone = false;
            WantExit = false;
            
            switch(ThePhaseGame)
            {
                case PHASE_GAME.PHASE_boot:     init_boot();    break;

                case PHASE_GAME.PHASE_intro:    IntroScript.init_intro();   break;

            // Rate it ? A mettre avant BUY
                case PHASE_GAME.PHASE_rate:     RateScript.init_rate();    break;

                case PHASE_GAME.PHASE_buy_ic:   ICscript.init_ic(false);   break;
                case PHASE_GAME.PHASE_check_ic: ICscript.init_ic(true);   break;
                case PHASE_GAME.PHASE_totoisee: TotoIseeScript.init_ic();   break;

                case PHASE_GAME.PHASE_logo: 		HyperLogoScript.init_logo( "LogoAndroid.mp4", 1 );    	break;
                case PHASE_GAME.PHASE_logo_nvidia: 	HyperLogoScript.init_logo( "LogoNvidia.mp4", 1 );    	break;

                case PHASE_GAME.PHASE_game:     init_game();    break;

                case PHASE_GAME.PHASE_title:        TitleScript.init_title();           break;
                case PHASE_GAME.PHASE_name:         NameScript.init_name();             break;
                case PHASE_GAME.PHASE_entry:        EntryScript.init_entry();           break;
                case PHASE_GAME.PHASE_highscore:    HighscoreScript.init_highscore();   break;
                case PHASE_GAME.PHASE_credit:       CreditScript.init_credit();         break;
                case PHASE_GAME.PHASE_shop:         ShopScript.init_shop();             break;
                case PHASE_GAME.PHASE_epilogue:     EpilogScript.init_epilog();         break;
                case PHASE_GAME.PHASE_option:       OptionScript.init_option();         break;
                case PHASE_GAME.PHASE_calibration:  CalibrationScript.init_calibration(); break;
			
                case PHASE_GAME.PHASE_tutorial0:    HyperLogoScript.init_logo( "exzeus2tuto.mp4", 2 ); break;
                case PHASE_GAME.PHASE_tutorial1:    WarningScript.init_warning( 100 );  break;
                case PHASE_GAME.PHASE_tutorial2:    WarningScript.init_warning( 101 );  break;
                case PHASE_GAME.PHASE_tutorial3:    WarningScript.init_warning( 102 );  break;
                case PHASE_GAME.PHASE_tutorial4:    WarningScript.init_warning( 103 );  break;
			
                case PHASE_GAME.PHASE_show_level:   WarningScript.init_show_level( J_Level );   break;
			
                case PHASE_GAME.PHASE_statrank:     StatRankScript.init_statrank( ); break;

                case PHASE_GAME.PHASE_boot_net:     NetScript.init_boot_net(); break;
                case PHASE_GAME.PHASE_net_net:      NetScript.init_net_net();  break;
                case PHASE_GAME.PHASE_score_net:    NetScript.init_score_net();  break;
            
                case PHASE_GAME.PHASE_shader:       WarmShaderScript.init_shader(); break;
            }

            // WantExit is cleared again after init, so the phase never leaves on a request made
            // during its own init.
            TypePhaseGame++;
            WantExit = false;
        }

        // **************************
        // forcage d'un tour complet pour allumer les pixels + charge des donnees par le moteur
        // **************************
        if(TypePhaseGame == 1 && InitPhaseGameDone == true)
        {
            // This check follows the init switch in the same Update, so a phase whose init sets
            // InitPhaseGameDone at once reaches stage 2 and runs its first update in that frame.
            // Otherwise stage 1 waits until the flag is set.
            TypePhaseGame++;
        }

        // **************************
        // Update phase
        // **************************
        if(TypePhaseGame == 2)
        {
            // Only stage 2 runs the per-phase update. Several phases share one routine, such as
            // update_logo for both logo phases and tutorial0, or update_warning for tutorials 1 to
            // 4 and show_level.
            switch(ThePhaseGame)
            {
                case PHASE_GAME.PHASE_game:         Update_game();              break;
                case PHASE_GAME.PHASE_boot:         Update_boot();              break;
                case PHASE_GAME.PHASE_intro:        IntroScript.update_intro(); break;
                case PHASE_GAME.PHASE_rate:         RateScript.update_rate();   break;
                case PHASE_GAME.PHASE_buy_ic:       ICscript.update_ic();       break;
                case PHASE_GAME.PHASE_check_ic:     ICscript.update_ic();       break;
                case PHASE_GAME.PHASE_totoisee:     TotoIseeScript.update_ic(); break;
                case PHASE_GAME.PHASE_logo:         HyperLogoScript.update_logo();   break;
                case PHASE_GAME.PHASE_logo_nvidia:  HyperLogoScript.update_logo();   break;
                case PHASE_GAME.PHASE_tutorial0:    HyperLogoScript.update_logo();   break;
                case PHASE_GAME.PHASE_title:        TitleScript.update_title();         break;
                case PHASE_GAME.PHASE_name:         NameScript.update_name();           break;
                case PHASE_GAME.PHASE_entry:        EntryScript.update_entry();         break;
                case PHASE_GAME.PHASE_highscore:    HighscoreScript.update_highscore(); break;
                case PHASE_GAME.PHASE_credit:       CreditScript.update_credit();       break;
                case PHASE_GAME.PHASE_shop:         ShopScript.update_shop();           break;
                case PHASE_GAME.PHASE_epilogue:     EpilogScript.update_epilog();       break;
                case PHASE_GAME.PHASE_option:       OptionScript.update_option();       break;
                case PHASE_GAME.PHASE_calibration:  CalibrationScript.update_calibration(); break;
                case PHASE_GAME.PHASE_tutorial1:
                case PHASE_GAME.PHASE_tutorial2:
                case PHASE_GAME.PHASE_tutorial3:
                case PHASE_GAME.PHASE_tutorial4:    WarningScript.update_warning();      break;

                case PHASE_GAME.PHASE_show_level:   WarningScript.update_warning();      break;

                case PHASE_GAME.PHASE_statrank :    StatRankScript.update_statrank();   break;

                case PHASE_GAME.PHASE_boot_net:
                case PHASE_GAME.PHASE_net_net:
                case PHASE_GAME.PHASE_score_net:    NetScript.update_net();      break;
                
                case PHASE_GAME.PHASE_shader:       WarmShaderScript.update_shader();      break;
            }
        }

        // **************************
        // Fin de phase
        // **************************
        if(Mathf.Abs(SpeedFade) > 0)
        {
            // A positive SpeedFade fades toward opaque and a negative one toward clear. The alpha
            // is clamped to 0..1, and the fade stops at either end. With SpeedFade 1, a full fade
            // takes about one second of real time.
            ColorFade.a += SpeedFade * DeltaTimeFloatReal;
            if(ColorFade.a > 1)
            {
                ColorFade.a = 1;
                SpeedFade = 0;
            }

            if(ColorFade.a < 0)
            {
                ColorFade.a = 0;
                SpeedFade = 0;
            }
        }
        
        // While any fade alpha remains, a box of that colour is drawn from (-10, -10) with size
        // 1300 by 820, using overlay rendering parameter set 7.
        if(ColorFade.a > 0)
        {
            SpriteOverlay.SetRenderingParametersIndex( 7 );
            SpriteOverlay.Insert2DBox( new Vector3(-10,-10,0), 1300, 820, ColorFade );
        }

        // A phase is torn down only when it has asked to exit, is in stage 2 and the screen is
        // fully faded. The free routine therefore always runs behind a fully covered screen.
        if(ColorFade.a >= 1 && WantExit == true && TypePhaseGame == 2)
        {
            // Test snif de manque
            bool ForceChoix = false;
            // ChoixForce starts as the current phase and is used only when a free branch sets
            // ForceChoix.
            PHASE_GAME ChoixForce = ThePhaseGame;

            // Each phase's free routine runs here, and some branches also choose a forced next
            // phase. Pressing back in buy_ic leads to totoisee. Pressing back in a tutorial leads
            // to the tutorial before it, so mode 101 returns to tutorial1 and mode 100 returns to
            // tutorial0.
            switch(ThePhaseGame)
            {
                case PHASE_GAME.PHASE_boot:         free_boot();         break;
                case PHASE_GAME.PHASE_logo:         HyperLogoScript.free_logo();		break;
                case PHASE_GAME.PHASE_logo_nvidia:  HyperLogoScript.free_logo();		break;
                case PHASE_GAME.PHASE_intro:        IntroScript.free_intro();           break;
                case PHASE_GAME.PHASE_tutorial0:    HyperLogoScript.free_logo();   break;
                case PHASE_GAME.PHASE_rate:         RateScript.free_rate();             break;
                case PHASE_GAME.PHASE_buy_ic:       
                                                    ICscript.free_ic();                 
                                                    if(ICscript.UserPressedBack == true )
                                                    {
                                                        ICscript.UserPressedBack = false;
                                                        ForceChoix = true;
                                                        ChoixForce = PHASE_GAME.PHASE_totoisee;
                                                    }
                                                    break;

                case PHASE_GAME.PHASE_check_ic:     ICscript.free_ic();                 break;
                case PHASE_GAME.PHASE_totoisee:     TotoIseeScript.free_ic();           break;

                case PHASE_GAME.PHASE_game:         free_game();  RateScript.HasPlayed = true;      break;

                case PHASE_GAME.PHASE_title:        TitleScript.free_title();           break;
                case PHASE_GAME.PHASE_name:         NameScript.free_name();             break;
                case PHASE_GAME.PHASE_entry:        EntryScript.free_entry();           break;
                case PHASE_GAME.PHASE_highscore:    HighscoreScript.free_highscore();   break;
                case PHASE_GAME.PHASE_credit:       CreditScript.free_credit();         break;
                case PHASE_GAME.PHASE_shop:         ShopScript.free_shop();             break;
                case PHASE_GAME.PHASE_epilogue:     EpilogScript.free_epilog();         break;
                case PHASE_GAME.PHASE_option:       OptionScript.free_option();         break;
                case PHASE_GAME.PHASE_calibration:  CalibrationScript.free_calibration();break;

                case PHASE_GAME.PHASE_tutorial1:
                case PHASE_GAME.PHASE_tutorial2:
                case PHASE_GAME.PHASE_tutorial3:
                case PHASE_GAME.PHASE_tutorial4:    WarningScript.free_warning();       
                                                    if(WarningScript.UserPressedBack == true)
                                                    {
                                                        ForceChoix = true;
                                                        WarningScript.UserPressedBack = false;

                                                        if(WarningScript.CurrentMode == 100)    ChoixForce = PHASE_GAME.PHASE_tutorial0;
                                                        if(WarningScript.CurrentMode == 101)    ChoixForce = PHASE_GAME.PHASE_tutorial1;
                                                        if(WarningScript.CurrentMode == 102)    ChoixForce = PHASE_GAME.PHASE_tutorial2;
                                                        if(WarningScript.CurrentMode == 103)    ChoixForce = PHASE_GAME.PHASE_tutorial3;
                                                    }
                                                    
                                                    break;

                case PHASE_GAME.PHASE_show_level:   WarningScript.free_warning();       break;
			
                case PHASE_GAME.PHASE_statrank :    StatRankScript.free_statrank();  break;
                
                case PHASE_GAME.PHASE_boot_net:
                case PHASE_GAME.PHASE_net_net:
                case PHASE_GAME.PHASE_score_net:    NetScript.free_net();            break;

                case PHASE_GAME.PHASE_shader:       WarmShaderScript.free_shader();  break;
            }

            // By default the next phase is the next enum value, so the declaration order of
            // PHASE_GAME defines the normal flow. The checks below can override it, and the first
            // one that matches returns.
            TypePhaseGame = 0;
            if(ForceChoix == true)
                ThePhaseGame = ChoixForce;
            else
                ThePhaseGame++;

            // ***** QUITTER ******
			if( QuittedGame )
			{
                // A quit request overrides every other rule and sends the game to the rate phase.
                ThePhaseGame = PHASE_GAME.PHASE_rate;
				QuittedGame = false;
				return ;
			}

            // if ic = 0 GOTO TITLE
            if (ThePhaseGame == PHASE_GAME.PHASE_game && ICscript.ComingFrom == 0 )
            {
				// Entering the game phase with ICscript.ComingFrom equal to 0 goes to the title
				// instead.
				ThePhaseGame = PHASE_GAME.PHASE_title;
				return ;
			}

            // *** Si calibration on retourne sur le rate ou le titre en fonction du titre ***
            if (ThePhaseGame == PHASE_GAME.PHASE_calibration)
            {
                // After calibration, the game goes to rate if a game has been played this session,
                // and to the title otherwise.
                if (RateScript.HasPlayed == true)
                    ThePhaseGame = PHASE_GAME.PHASE_rate;
                else
                    ThePhaseGame = PHASE_GAME.PHASE_title;

                return;
            }

            // ** Credit sauci si highscore break ***
            if (ThePhaseGame == PHASE_GAME.PHASE_credit)
            {
                // Credits are skipped while a level between 0 and 99 is set, or when no level is
                // set and a high score was entered. J_Level 100 with no such break falls through
                // and plays the credits.
                if (J_Level >= 0 && J_Level != 100)
                {
                    if (RateScript.HasPlayed == true)
                        ThePhaseGame = PHASE_GAME.PHASE_rate;
                    else
                        ThePhaseGame = PHASE_GAME.PHASE_title;

                    return;
                }
                else if (J_Level < 0 && HighscoreScript.HighScoreBreak == true)
                {
                    ThePhaseGame = PHASE_GAME.PHASE_title;
                    return;
                }
            }

            // skip entry name si mode panique
            if(ThePhaseGame == PHASE_GAME.PHASE_statrank && GameController.Heros_Energy <= 0 )
            {
                // If the statrank phase comes up while the hero's energy is zero or less, the game
                // goes straight to the name phase instead.
                ThePhaseGame = PHASE_GAME.PHASE_name;
                return ;
            }

            // sauvegarde les upgrade dans les options du shop
            if (ThePhaseGame == PHASE_GAME.PHASE_shop)
            {
                // On reaching the shop, NexLevel runs first, so the J_Level checks below see the
                // level after it.
                NexLevel();

                if (J_Level == 100)
                {
                    // At level 100, the current stocks become the new cold-start values, so the
                    // next new run starts with them.
                    DataOption.ColdStart_Heros_Energy_nb = Heros_Energy_nb;
                    DataOption.ColdStart_Heros_Shield_nb = Heros_Shield_nb;

                    DataOption.ColdStart_Heros_Lock_nb = Heros_Lock_nb;

                    // The stored value keeps its bits 8 to 23 and takes its low byte from the
                    // current skin, while bits above 23 are cleared. For example, a stored
                    // 0x000300 and a current 0x05 give 0x000305.
                    DataOption.ColdStart_Heros_Skin_Defense = (DataOption.ColdStart_Heros_Skin_Defense & 0xffff00) | (Heros_Skin_Defense & 0xff);
                    DataOption.ColdStart_Heros_Skin_Speed = (DataOption.ColdStart_Heros_Skin_Speed & 0xffff00) | (Heros_Skin_Speed & 0xff);
                    DataOption.ColdStart_Heros_Skin_Weapon = Heros_Skin_Weapon;
                }

                // The run is saved on every shop entry. At level 100 it then goes to the epilogue
                // instead of the shop.
                GameToSave(false);

                // Si j'ai detruit Xezy
                if (J_Level == 100)
                {
                    // Returning here skips the shop at level 100.
                    ThePhaseGame = PHASE_GAME.PHASE_epilogue;
                    return;
                }

            }

            // Entering the epilogue saves the game and is replaced by show_level.
            if (ThePhaseGame == PHASE_GAME.PHASE_epilogue)
            {
                GameToSave(false);
                ThePhaseGame = PHASE_GAME.PHASE_show_level;
                return;
            }

            // Passage en changemnet language
            if (ThePhaseGame == PHASE_GAME.PHASE_option)
            {
                // This branch runs when the flow reaches the option phase, and routes on the title
                // menu choice. A negative choice clears the level and shows high scores, and 0 or
                // 1 starts a game through calibration with gyro control (ControlType 0) or through
                // the net phase otherwise.
                if (TitleScript.TitleChoix < 0)
                {
                    J_Level = -1;
                    ThePhaseGame = PHASE_GAME.PHASE_highscore; return;
                }
                else if (TitleScript.TitleChoix < 2)		// new et chance
                {
					// Both ComingFrom flags are set to 1 so that the game phase check above lets
					// play begin.
					TotoIseeScript.ComingFrom = 1;
                    ICscript.ComingFrom = 1;

                    // Calibration or Netgame !
                    if (DataOption.ControlType == 0) // If gyro
                        ThePhaseGame = PHASE_GAME.PHASE_calibration;
                    else
                        ThePhaseGame = PHASE_GAME.PHASE_net_net;

                    return;
                }
                else if (TitleScript.TitleChoix == 2)
                {
                    // Choice 2 is the only one that actually opens the option phase.
                    ThePhaseGame = PHASE_GAME.PHASE_option; return;
                }
                else if (TitleScript.TitleChoix == 16)
                {
                    // Tricolor
                    TotoIseeScript.ComingFrom = 0;
                    // Choice 16 clears both ComingFrom flags and goes to check_ic. After that,
                    // entering the game phase is sent to the title by the ComingFrom rule above.
                    ICscript.ComingFrom = 0;
                    ThePhaseGame = PHASE_GAME.PHASE_check_ic;
                    return;
                }
                else
                {
                    // Any other choice, such as 3 to 15 or above 16, plays tutorial0.
                    ThePhaseGame = PHASE_GAME.PHASE_tutorial0;
                    return;
                }
            }

            // skip quit histoire si back is pressed
            if( ThePhaseGame == PHASE_GAME.PHASE_tutorial0 && ForceChoix != true )
            {
                // tutorial0 plays through here only when a back press in tutorial1 forced it.
                // Reached in order, it is replaced by the title.
                ThePhaseGame = PHASE_GAME.PHASE_title ;
                return ;
            }

            // On sort ou on boucle sur l'intro en fonction du script
            if( ThePhaseGame == PHASE_GAME.PHASE_end && ForceChoix != true )
            {
                // Reaching the end phase at level 100 marks the run as finished and disables the
                // save.
                bool FinEpilogue = false;
                if (J_Level == 100)
                {
                    FinEpilogue = true;
                    DisableSaveGame();	// j'ai fini
                }

                // After a finished epilogue or broken-off credits, the game returns to rate or
                // title, just as after calibration.
                if (CreditScript.BreakCredit == true || FinEpilogue == true)
                {
                    if (RateScript.HasPlayed == true)
                        ThePhaseGame = PHASE_GAME.PHASE_rate;
                    else
                        ThePhaseGame = PHASE_GAME.PHASE_title;

                    return;
                }

                // Otherwise the end phase loops back to the intro.
                ThePhaseGame = PHASE_GAME.PHASE_intro;	// lance le synopsis
                return ;
            }

        }

        // Escape is polled as held, not pressed, so it acts every frame until BackRebond is true.
        // BackRebond is cleared only on frames without Escape.
        if (Input.GetKey(KeyCode.Escape)) // Back PC
        {
            // A pause starts only when pausing is allowed, no pause is active, no exit is pending
            // and no continue screen is showing.
            if (PauseScript.BackRebond == false)
            {
                PauseScript.BackHasBeenPressed = true;

                if (PauseScript.BackIsExit == true)
                {
                    // With BackIsExit set, back quits the application instead of pausing.
                    Application.Quit();
                }
                else
                {
                    if (PauseScript.CanPause == true)
                    {
                        if (PauseScript.PauseStatus == 0 && WantExit == false && ContinueScript.ContinueStatus == 0)
                            PauseScript.StartPause();
                    }
                }
            }
        }
        else
        {
            // Releasing Escape re-arms the back key.
            PauseScript.BackRebond = false;

            // AutomaticPause counts down only on frames without Escape. When it reaches 0 it tries
            // to pause under the same conditions as the back key, so a value of 2 pauses two such
            // frames later.
            if (AutomaticPause > 0) 
            {
                // The decrement stops at zero, because the check above requires a positive value.
                AutomaticPause--;

                // The pause fires only on the step that reaches exactly zero, so each countdown
                // can trigger it once.
                if (AutomaticPause == 0)
                {
                    if (PauseScript.CanPause == true)
                    {
                        if (PauseScript.PauseStatus == 0 && WantExit == false && ContinueScript.ContinueStatus == 0)
                            PauseScript.StartPause();
                    }
                }
            }
        }

        // Joystick bit 0x80 requests a pause under the same conditions, on every frame it is set.
        if ((TheJoyScript.JoyButton & 0x80) != 0)	// bandeau
        {
            if (PauseScript.CanPause == true)
            {
                if (PauseScript.PauseStatus == 0 && WantExit == false && ContinueScript.ContinueStatus == 0)
                    PauseScript.StartPause();
            }
        }
    }
	
	/// <summary>
	/// Unity calls this with false when the application resumes. Instead of pausing at once, it
	/// sets a two-frame countdown that Update consumes.
	/// </summary>
	void OnApplicationPause( bool mode )
    {
        // The countdown is set only when a pause is possible and no exit is pending, and the
        // continue-screen check is left to Update.
        if (mode == false)	// app re focused
        {
            if (PauseScript.CanPause == true)
            {
                if (PauseScript.PauseStatus == 0 && WantExit == false)
                    AutomaticPause = 2;
            }
        }
    }

    /// <summary>
    /// Runs after every Update. The struct manager and frame counter advance in every phase and
    /// stage.
    /// </summary>
    void LateUpdate()
    {
        // The struct manager is processed even while Update is waiting for an asset unload.
        myStructManager.Process();
        
        VblCounter_Display++;
        // Phase late updates run only in stage 2, and only the game phase has one.
        if (TypePhaseGame != 2)
            return;

        // Any phase other than game does nothing further in LateUpdate.
        switch (ThePhaseGame)
        {
            case PHASE_GAME.PHASE_game: LateUpdate_game(); break;
        }
    }

    // **************************
    // init boot
    // **************************
    void init_boot()
    {
        // Boot is ready at once, so it moves to stage 2 and runs Update_boot in the same frame.
        InitPhaseGameDone = true;
        VblCounter_Display = 0;
        
		MaterialManager.ResetMaterialManager();
    }

    // **************************
    // update boot
    // **************************
    void Update_boot()
    {
        // On its first update, boot asks to exit and starts a fade to opaque. The phase is freed
        // when alpha reaches 1.
        if (WantExit == false)
        {
            WantExit = true;
            SpeedFade = 1;
        }
    }

    // **************************
    // free boot
    // **************************
    void free_boot()
    {
        // Nettoyage de la memoire des assets non implementes dans la scene
        FreeAsync = Resources.UnloadUnusedAssets();
    }
	
    // **************************
    // RUNJOY
    // **************************
    public static uint runjoy()
    {
        // Lecture de la manette
        Joy = TheJoyScript.JoyButton;

        // The raw button state is kept so the debounce mask can be trimmed after the filter.
        uint retour = Joy;

        // Buttons whose bits are set in JoyRebond are masked out. This reports a held button once,
        // until it is released.
        Joy &= (~JoyRebond);

        //Mise a jour de joy rebond
        JoyRebond &= retour;

        // Only the filtered bits are returned. For example, with JoyRebond 0b11 and buttons 0b01,
        // Joy is 0 and JoyRebond becomes 0b01, so button 1 stays masked until it is released.
        return Joy;
    }

    // **************************
    // init jeu level 1
    // **************************
    void init_game()
    {
        // Clears any countdown left over from a resume, so a new level does not pause itself.
        AutomaticPause = 0;
        GBCScript.DisplayMemory("init game");

        UpdateAtmosphere = true;
        UpdateAtmosphereSpeed = 0.8f;

        VblCounter_Display = 0;
        MaterialManager.ResetMaterialManager();

        // The render texture is set up before the level loads, and after the material manager
        // reset.
        TheCameraScript.InitRenderTexture();

        // Unlike Start, this call passes the current level index to the overlay setup.
        PreInstallSpriteOverlay(J_Level);

        // The level is built after the materials, render texture and overlay are prepared.
        Init_Level();

        PauseScript.BackHasBeenPressed = false;
        PauseScript.CanPause = true;

        // The continue state and the quit flag are reset for the new level, so the first
        // exit-routing rule does not fire from an earlier run.
        ContinueScript.Init();
		
		QuittedGame = false;
    }



}
