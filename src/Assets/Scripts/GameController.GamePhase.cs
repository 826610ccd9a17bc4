/*
 * Holds the in-game part of GameController, along with the enums and data records that other parts
 * of the class share. Update_game runs one frame of play. If a continue or pause screen is active,
 * it hands off to that screen and stops. Otherwise it decays the frame timers, runs the flicker
 * effect and calls the level script chosen by J_Level. It then animates the weather particles, the
 * sky sphere, the per-level glowing materials and the wind, and eases the atmosphere. After that
 * it handles thunder, overlay drawing and the progression-driven fog. LateUpdate_game runs the
 * missile lock and eases the displayed score, and OnApplicationQuit saves options when the
 * autosave flag is set.
 */
using UnityEngine;

public partial class GameController : MonoBehaviour
{
	// global info
	public enum PHASE_GAME {PHASE_boot, 
		/// <summary>
		/// Members number from PHASE_boot = 0 in declaration order, so PHASE_logo is 1; inserting a
		/// member renumbers every later one.
		/// </summary>
		PHASE_logo, PHASE_logo_nvidia, PHASE_shader, 
		PHASE_boot_net, 
		PHASE_intro, 
		PHASE_rate,
		PHASE_title, 
		PHASE_option,
		PHASE_tutorial0, PHASE_tutorial1, PHASE_tutorial2, PHASE_tutorial3,
		PHASE_tutorial4,
		PHASE_calibration,
		PHASE_net_net,
		PHASE_show_level,
		PHASE_check_ic, PHASE_totoisee,
		PHASE_buy_ic,
		PHASE_game, 
		PHASE_statrank,
		PHASE_shop, 
		PHASE_epilogue, PHASE_name, PHASE_score_net, PHASE_entry, PHASE_highscore,
		PHASE_credit, PHASE_end,
	};
	
	/// <summary>
	/// MUSIC_none is 0 and the rest follow in declaration order, so reordering changes the stored
	/// integer of each track.
	/// </summary>
	public enum MUSIC {MUSIC_none, 
		MUSIC_level0,
		MUSIC_title, 
		MUSIC_level1, 
		MUSIC_level2, 
		MUSIC_level3, MUSIC_level2_battle,
		MUSIC_level4, 
		MUSIC_level5, MUSIC_boss,
		MUSIC_intro, MUSIC_introj,
		MUSIC_gameover, MUSIC_stat,
		MUSIC_credit, 
		MUSIC_victory,
	};

	/// <summary>
	/// Unity layer indices; each LAYERMASK member below equals 1 shifted left by the matching LAYER
	/// value, e.g. ENEMY 10 gives 1 &lt;&lt; 10 = 1024.
	/// </summary>
	public enum LAYER {
		WATER = 4,// Unity
		SPRITE2D = 8, // Unity
		SPRITE3D = 9,
		ENEMY = 10, // used for all type of enemy: nmi, nmi ground, missile
		HEROS = 11,
		ENEMY_OFFENSIF = 12,// used for all type of enemy shoot
		HEROS_OFFENSIF = 13,
		LEVEL_OBJ = 14,
		ENEMY_AND_ENENY_OFFENSIF = 15,
		SKYBOX = 16,
		ENEMY_GROUND = 17,
		OFFSENSIVE_ALL = 18,
		LEVEL_OBJNoLight = 19,
		NOBOSSDAMAGE = 20
	};
	
	/// <summary>
	/// Single-bit masks that can be combined with |; ALL is int.MaxValue, which sets bits 0 to 30
	/// and leaves bit 31 clear.
	/// </summary>
	public enum LAYERMASK {
		WATER = 16,// Unity
		SPRITE2D = 256, // Unity
		SPRITE3D = 512,
		ENEMY = 1024, // used for all type of enemy: nmi, nmi ground, missile
		HEROS = 2048,
		ENEMY_OFFENSIF = 4096,// used for all type of enemy shoot
		HEROS_OFFENSIF = 8192,
		LEVEL_OBJ = 16384,
		ENEMY_AND_ENENY_OFFENSIF = 32768,
		SKYBOX = 65536,
		ENEMY_GROUND = 131072,	
		OFFSENSIVE_ALL = 262144,
		LEVEL_OBJNoLight = 524288,
		NOBOSSDAMAGE = 1048576,		
		ALL = 2147483647,
	};
	
	public class HighScore_s
	{
		public uint Score;
		public byte[] Name;
		public byte Country;
		public byte Level;
		public bool Nvidia;
		public byte EvolutionRobot;
		public byte Ranking;
		
		public HighScore_s()
		{
			// Name is a fixed 6-byte buffer of raw bytes rather than a string.
			this.Name = new byte[6];
		}
	}
	
	/// <summary>
	/// One record holding the settings, the player's progress and the autosave snapshot; its arrays
	/// are created at fixed lengths (8 remaps, 32 presentation flags, 32-entry autosave tables).
	/// </summary>
	public class Option_s
	{
		public bool LocalPlay;
		public byte Country;
		public bool SkipSplashScreen;
		public byte DifficultyLevel;
		public float MusicVolume;
		public float SfxVolume;
		public bool ReverseYAxis;
		public byte ControlType;
		public Quaternion Calibration;
		public float TiltSensivity;
		public byte Language;
		public int[] UsbControllerRemap = new int[8];
		public byte ScreenResolution;
		public bool[] NmiPresentation = new bool[32];
		
		// real game - part1
		public int Heros_Score, Heros_Ranking, Heros_Gold, Heros_Shield, Heros_Shield_nb, Heros_Energy, Heros_Energy_nb, Heros_Lock, Heros_Lock_nb;
		public int Heros_stat_nmi_total, Heros_stat_nmi_destroyed, Heros_stat_bonus_total, Heros_stat_bonus_collected, Heros_stat_shoot_total,  Heros_stat_shoot_hit, Heros_stat_dodge_total, Heros_stat_dodge_ok;
		public int Heros_Skin_Defense, Heros_Skin_Speed, Heros_Skin_Weapon;
		public int[] Heros_Super_Weapon = new int[3];
		public int J_Level;
		// part 2
		public byte SaveDifficultyLevel;
		// autosave - part1
		public bool AutoSaveChanged;
		public int AutoSaveIndex;
		public int AutoSaveProgression;
		public Vector3 AutoSavePosSky;
		public float AutoSaveAttackGround;
		public float AutoSaveAttackFly;
		public float AutoSaveAttackLaserFly;
		public float AutoSaveMainLightIntensityTarget;
		public Quaternion AutoSaveMainLightRotationTarget;
		public Color AutoSaveMainLightColorTarget;
		public float AutoSaveTheHeroScriptCurrentMaxSpeedZ;
		public int AutoSaveMaximum_Nb_Enemy_Ground;
		public int AutoSaveMaximum_Nb_Enemy;
		public int AutoSavegroundMAXtoCome;
		// snow
		public float AutoSaveSnowAjout;
		public bool AutoSaveVentFlag;
		public bool AutoSaveThunderFlag;
		public Color AutoSaveambientLight;
		public int AutoSaveindexBag;
		public int AutoSavebagNB;
		public int AutoSaveindexBagGround;
		public int AutoSavebagNBGround;
		public int AutoSaveSkyMaxToCome;
		public short[] AutoSave_table_enemy = new short[32];
		public int[] AutoSave_table_pattern = new int[32];
		public short[] AutoSave_table_enemy_ground = new short[32];
		public int AutoSaveHerosTimeLeft;		
		public int ColdStart_Heros_Shield_nb;
		public int ColdStart_Heros_Energy_nb;
		public int ColdStart_Heros_Lock_nb;
		public int ColdStart_Heros_Skin_Defense;
		public int ColdStart_Heros_Skin_Speed;
		public int ColdStart_Heros_Skin_Weapon;
		public float TotalSecondPlayed;
		public float NextTargetPlayed;
		public bool HasRated;
		
		public bool IcError;
	};
	
    void Update_game()
    {
		// Continue is checked before pause, so it wins if both are active; game delta is forced to
		// zero for anything reading DeltaTimeFloat, the screen runs on the real delta, and the
		// rest of the frame is skipped.
		if (ContinueScript.ContinueStatus > 0)
		{
			DeltaTimeFloat = 0;			
			ContinueScript.ManageContinue(DeltaTimeFloatReal);
			return;
		}
		if (PauseScript.PauseStatus > 0)
		{
			DeltaTimeFloat = 0;			
			PauseScript.ManagePause(DeltaTimeFloatReal);
			return;
		}
		
		// The three countdowns below are clamped at zero, so once expired they read as 0 instead
		// of drifting negative.
		float DeltaTimeF = DeltaTimeFloat;
		float DeltaTimeFReal = DeltaTimeFloatReal;
		AttackGroundInProgress-=DeltaTimeF;
		if (AttackGroundInProgress<0)
			AttackGroundInProgress = 0;		
		GameController.Heros_stat_shoot_in_progress -=DeltaTimeF;
		if (GameController.Heros_stat_shoot_in_progress<0)
			GameController.Heros_stat_shoot_in_progress = 0;		
		GameController.Heros_stat_dodge_bullet_in_progress -=DeltaTimeF;
		if (GameController.Heros_stat_dodge_bullet_in_progress<0)
			GameController.Heros_stat_dodge_bullet_in_progress = 0;	
			
	    Vector3 v3_facing = new Vector3(0, 0, 1f);	
	int J;	
			
	    // light discotheque
		if (ModeClignoteLight)
		{
			// Index 0 starts a cycle: an 8-entry table of frame counts, first a long phase of 20
			// to 119 frames, then seven of 1 or 2 frames (the int Random.Range excludes its max).
			if (IndexClignote==0)
			{
				IndexClignote =1;
				StatusClignoteLight = true;
				TableClignote[0] = (short)Random.Range(20, 120);
				for (J=1; J<8; J++)
				TableClignote[J] = (short)Random.Range(1, 3);
				CompteurClignote = 0;
			}				
			// Each time the frame counter reaches the current entry the light toggles and the
			// index advances; the electric sound plays only at the end of the long first phase.
			// Index 9 resets to 0, so a new table is built next frame. Timing is counted in
			// frames, so it speeds up at higher frame rates.
			if (CompteurClignote >= TableClignote[IndexClignote-1])
			{
				if (StatusClignoteLight == true)
				{
					StatusClignoteLight = false;
				}
				else
				{
					StatusClignoteLight = true;
				}
				if (IndexClignote==1)
				{
					PlayExtra3D(TheCamera.camera.transform.position+ Random.onUnitSphere*10, SOUND_electro,0.5f, 1f);
				}					
				IndexClignote++;
				CompteurClignote=0;
				if (IndexClignote == 9)
				{
					IndexClignote = 0;						
				}
			}
			else
				CompteurClignote++;
		}
		// J_Level 0 to 3 selects the Level0 variants and 10 to 50 in steps of 10 the later levels;
		// any other value runs no level script this frame.
		switch (J_Level)
		{						
			case 0: GameScript.Level0A();break;
			case 1: GameScript.Level0B();break;
			case 2: GameScript.Level0C();break;
			case 3: GameScript.Level0D();break;
			case 10: GameScript.Level1();break;
			case 20: GameScript.Level2();break;
			case 30: GameScript.Level3();break;
			case 40: GameScript.Level4();break;
			case 50: GameScript.Level5();break;
        		
		}
		Vector3 v3_cam;

		// snow !
		if (SnowSystem != null)
		{											
			// Snow sits 80 up and 250 ahead in camera space and copies the camera rotation, but
			// stays put while a camera jump is in progress.
			v3_cam = TheCamera.camera.transform.TransformPoint(new Vector3(0, 80, 250));
			if (TheCameraScript.JumpInProgress == false)
			{
				SnowSystem.transform.position = v3_cam;
                SnowSystem.transform.rotation = TheCamera.camera.transform.rotation;
			}
			// SnowAjout is a signed rate per second; intensity moves until it reaches 0.5294118 or
			// 0, where the rate is zeroed and the material color is written. Between those limits
			// the color is not updated here.
			if (Mathf.Abs(SnowAjout) > 0)
			{
				SnowIntensity+=SnowAjout*DeltaTimeF;
				if (SnowIntensity > 0.5294118f)
				{
						SnowIntensity = 0.5294118f;
						SnowAjout = 0;
						SnowSystem.renderer.sharedMaterial.color = new Color(SnowIntensity,SnowIntensity,SnowIntensity,1);
				}
				if (SnowIntensity < 0)
				{
						SnowIntensity = 0;
						SnowAjout = 0;
						SnowSystem.renderer.sharedMaterial.color = new Color(SnowIntensity,SnowIntensity,SnowIntensity,1);
				}
			}
		}
		
		// volcan ash/cendre
		if (CendreSystem != null)
		{
            // Ash is placed 1000 ahead while the hero is airborne and at the camera when on the
            // ground, then forced to world height 200.
            if (TheHeroScript.OnGround == false)
                v3_cam = TheCamera.camera.transform.TransformPoint(new Vector3(0, 80, 1000));
            else
                v3_cam = TheCamera.camera.transform.TransformPoint(new Vector3(0, 80, 0));
            v3_cam.y = 200;
            
			if (!TheCameraScript.JumpInProgress)
			{
				CendreSystem.transform.position = v3_cam;
				CendreSystem.transform.rotation = TheCamera.camera.transform.rotation;
			}
			// Same fade rule as the snow: the color is written only when the intensity clamps at
			// 0.5294118 or 0.
			if (Mathf.Abs(CendreAjout) > 0)
			{
				CendreIntensity+=CendreAjout * DeltaTimeF;
				if (CendreIntensity > 0.5294118f)
				{
						CendreIntensity = 0.5294118f;
						CendreAjout = 0;
						CendreSystem.renderer.sharedMaterial.color = new Color(CendreIntensity,CendreIntensity,CendreIntensity,1);
				}
				if (CendreIntensity < 0)
				{
						CendreIntensity = 0;
						CendreAjout = 0;
						CendreSystem.renderer.sharedMaterial.color = new Color(CendreIntensity,CendreIntensity,CendreIntensity,1);
				}
			}
		}
		
        if (SkySphere!=null)
        {
		    // The target is normally the camera, but for the first 8 display frames it is the
		    // sphere's own position, so it stays still; levels 10 to 50 pin the target height at
		    // -600.
		    v3_cam = TheCamera.camera.transform.position;
		    if (VblCounter_Display < 8)
				    v3_cam = SkySphere.transform.position;
			if (J_Level == 50)
                v3_cam.y = -600;
            if (J_Level == 40)
                v3_cam.y = -600;
            if (J_Level == 20)
                v3_cam.y = -600;
            if (J_Level == 30)
                v3_cam.y = -600;
             if (J_Level == 10)
                v3_cam.y = -600;
            // Eases toward the target at 2 per real second (about 3% of the gap per frame at 60
            // fps), offset opposite the camera shake ActualChoc times 5.
            SkySphere.transform.position = -TheCameraScript.ActualChoc*5 + Vector3.Lerp(SkySphere.transform.position, v3_cam, 2*DeltaTimeFReal);
		    SkySphereMAT.SetTextureOffset ("_BlendTex", SkySphereUV);	    
            // Below level 10 the sky mixes the flash color with 0.7 of (20% light color plus sky
            // color). In camera mode 1 it pitches with progression (0.1 gives 50 degrees). In
            // TegraMode the blend texture scrolls with forward speed minus a constant drift.
            if (J_Level < 10)
            {
                 SkySphereMAT.color =  SkySphereAjoutColor+(MainLight.light.color*0.2f+SkyColor)*0.7f;
                if (TheCameraScript.CameraMode == 1)
                    SkySphere.transform.rotation = Quaternion.Euler(new Vector3(TheHeroScript.Percent_Progression*500, 0, 90));
                else
                    SkySphere.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                  if (TegraMode==true)
                    {
                        SkySphereUV.x+=DeltaTimeF*0.00003f*TheHeroScript.Speed.z;
					    SkySphereUV.x-=DeltaTimeF*0.003f;
                    }
            }

            if (J_Level == 10)
            {
                SkySphereMAT.color =  SkySphereAjoutColor*0.25f+SkyColor;            
            }
            if (J_Level == 40)
            {
				SkySphere.transform.RotateAround(Vector3.up, -0.01f*DeltaTimeF);
                Color AjoutColor = SkySphereAjoutColor;
                // The flash color is used without its red channel and tripled.
                AjoutColor.r = 0;// remove red
                SkySphereMAT.color = AjoutColor*3.0f+SkyColor;
				
				
                // LocalGlowCpt wraps over 0 to 128 at 100 per second and folds into a triangle: 32
                // gives 0.5, 64 gives 1, 96 gives 0.5. With +0.8 the glow pulses between 0.8 and
                // 1.8 every 1.28 seconds.
                LocalGlowCpt+=DeltaTimeF*100;
                if (LocalGlowCpt >= 128)
		                    LocalGlowCpt-=128;
	            float ValueGlow = LocalGlowCpt;
		        if (ValueGlow>64)
			        ValueGlow = 128-ValueGlow;
                ValueGlow/=64.0f;
                ValueGlow+=0.8f;
                
                // Every 0.1 seconds a new lantern target of 0.2 to 1 is picked, and the intensity
                // eases toward it at 4 per second.
                LocalLanterneCpt+=DeltaTimeF;
                if (LocalLanterneCpt>0.1f)
                {
					LocalLanterneCpt-=0.1f;
                    LocalLanterneIntensityDest = Random.Range(0.2f, 1f);
                }
                LocalLanterneIntensity = Mathf.Lerp(LocalLanterneIntensity, LocalLanterneIntensityDest, 4*DeltaTimeF);
  
                L4Crystal.renderer.sharedMaterial.color = new Color(ValueGlow,ValueGlow,ValueGlow,1);
                
                // On the turret, the turret pulses red with the same glow value.
                if (TheHeroScript.OnTourelle == true)
                    DefTurret.renderer.sharedMaterial.color = new Color(ValueGlow,0,0,1);  
            }
            if (J_Level == 50)
            {
				SkySphere.transform.RotateAround(Vector3.up, -0.01f*DeltaTimeF);
                SkySphereMAT.color = SkySphereAjoutColor*0.25f+SkyColor;
				
                LocalGlowCpt+=DeltaTimeF*100;
                if (LocalGlowCpt >= 128)
		                    LocalGlowCpt-=128;
	            float ValueGlow = LocalGlowCpt;
		        if (ValueGlow>64)
			        ValueGlow = 128-ValueGlow;
                ValueGlow/=64.0f;
                ValueGlow+=0.8f;
  
					
    
                L5BlueStone.renderer.sharedMaterial.color = new Color(ValueGlow,ValueGlow,ValueGlow,1);
                Color GlowColor;
                GlowColor = new Color(ValueGlow,ValueGlow,ValueGlow,1);
                L5Castle.renderer.sharedMaterial.color = GlowColor;
                L5AlienDeco01.renderer.sharedMaterial.color = GlowColor;
                
                L5Base01.renderer.sharedMaterial.color = GlowColor;
                L5Base05.renderer.sharedMaterial.color = GlowColor;                
                L5Base07.renderer.sharedMaterial.color = GlowColor;                
                L5Base08.renderer.sharedMaterial.color = GlowColor;                
				
									           
				// While skating forward, the skate block glows and its texture scrolls back 0.25
				// per second. Once x reaches -1 it wraps by x minus floor(x), so -1.1 becomes 0.9.
				// Otherwise the block is dimmed to a quarter.
				if ((TheHeroScript.OnSkate==true)&&(TheHeroScript.Speed.z>=0))
				{
					L5SkateBlock.renderer.sharedMaterial.color = GlowColor;
					SkateBlocUV.x-=DeltaTimeF*0.25f;
					if (SkateBlocUV.x <= -1)
					{
						SkateBlocUV.x-=Mathf.Floor(SkateBlocUV.x);
					}
				}
				else
				{
	                L5SkateBlock.renderer.sharedMaterial.color = GlowColor*0.25f;
				}
                L5SkateRing.renderer.sharedMaterial.color = GlowColor;
				
				
                L5SkateBlock.renderer.sharedMaterial.SetTextureOffset ("_MainTex", SkateBlocUV);
                
                if (TheHeroScript.OnTourelle == true)
                    DefTurret.renderer.sharedMaterial.color = new Color(ValueGlow,0,0,1);  
            }

            if (J_Level == 20)
            {
                SkySphereMAT.color = SkySphereAjoutColor*0.25f+SkyColor;

                LocalGlowCpt+=DeltaTimeF*100;
                if (LocalGlowCpt >= 128)
		                    LocalGlowCpt-=128;
	            // Unlike levels 40 and 50, no 0.8 is added here, so the derrick and tanker pulse
	            // between 0 and 1.
	            float ValueGlow = LocalGlowCpt;
		        if (ValueGlow>64)
			        ValueGlow = 128-ValueGlow;
                ValueGlow/=64.0f;
  
                L2Derrick.renderer.sharedMaterial.color = new Color(ValueGlow,ValueGlow,ValueGlow,1);
                L2Tanker.renderer.sharedMaterial.color = new Color(ValueGlow,ValueGlow,ValueGlow,1);
            }

            if (J_Level == 30)
            {
                SkySphereMAT.color = SkySphereAjoutColor*0.25f+SkyColor;

				// While the wind is on, a gust eases toward its target at 0.5 per second. It can
				// only end once the delay of 6 to 9 seconds set at its start has run out. Its end
				// sets a calm delay of 8 or 9 seconds, which must pass before the next gust.
				if (VentFlag == true)
				{
					VentDelay-=DeltaTimeF;
					if (VentDelay < 0)
						VentDelay = 0;
					
					if (VentSpeedDest>0)
					{
                        VentSpeed = Mathf.Lerp(VentSpeed, VentSpeedDest, DeltaTimeF*0.5f);
						if ((VentSpeed >= VentSpeedDest-0.1f) && (VentDelay==0))
						{
							VentSpeedDest = 0;
							VentDelay = UnityEngine.Random.Range(8, 10);
						}
					}
					else
					{
                        VentSpeed = Mathf.Lerp(VentSpeed, VentSpeedDest, DeltaTimeF*0.5f);
						// Below 0.1 the speed snaps to 0 and the shader blur multiplier is cleared
						// on terrain and rock, because the block below that updates them is
						// skipped at zero.
						if (VentSpeed < VentSpeedDest+0.1f)
						{
							VentSpeed = 0;
							TheTerrainScript.material[0].SetFloat("_Mul", 0);
							L3Rock1.renderer.sharedMaterial.SetFloat("_Mul", 0);							
							if (VentDelay==0)
							{
								VentSpeedDest = UnityEngine.Random.Range(1f, 1.1f);
								VentDelay = UnityEngine.Random.Range(6, 10);
							}
						}
					}
				}
				else
				{
					// With the wind off, speed fades at 1 per second, and delay 1 means a
					// re-enabled wind waits a second before its first gust.
					VentDelay = 1;
					VentSpeedDest = 0.0f;
					VentSpeed = Mathf.Lerp(VentSpeed, VentSpeedDest, DeltaTimeF);
					if (VentSpeed < VentSpeedDest+0.1f)
					{
						VentSpeed = 0;
					}
				}

				if (VentSpeed > 0)
				{		
					TheTerrainScript.material[0].SetTextureOffset ("_MainTexBlur", VentUV);
					// The blur strength is 400 times speed, so speed 1 gives 400; both UVs advance
					// equally, so they are wrapped together when x reaches 1.
					TheTerrainScript.material[0].SetFloat("_Mul", 400*VentSpeed);	

					L3Rock1.renderer.sharedMaterial.SetTextureOffset ("_MainTexBlur", VentUV);
					L3Rock1.renderer.sharedMaterial.SetFloat("_Mul", 400*VentSpeed);	
					
					VentUV.x+=VentSpeed*DeltaTimeF*0.05f;
					VentUV.y+=VentSpeed*DeltaTimeF*0.05f;
					if (VentUV.x>=1)
					{
						VentUV.x-=1;
						VentUV.y-=1;
					}
					// -1 means no channel; if none is free the value stays negative and the
					// request repeats next frame.
					if (VentChannel<0) // init wind
					{
						VentChannel = GetAudioChannelLocked();
						if (VentChannel>=0)
						{
							PoolAudioSource[VentChannel].audio.clip = GCO.SOUND_wind;
							PoolAudioSource[VentChannel].audio.pitch = 1;
							PoolAudioSource[VentChannel].audio.volume = 0;
							PoolAudioSource[VentChannel].audio.loop = true;
							PoolAudioSource[VentChannel].transform.position = TheCamera.transform.position;
							PoolAudioSource[VentChannel].audio.Play();
						}
					}
					if (VentChannel>=0)
					{
						// Volume and pitch follow speed: speed 1 gives volume 1 and pitch 1.5.
						PoolAudioSource[VentChannel].audio.volume = VentSpeed*1;
						PoolAudioSource[VentChannel].audio.pitch = 1+VentSpeed*0.5f;
					}
				}
				else
				{
					// At zero speed the looping channel is stopped, its lock flag cleared so the
					// pool can reuse it, and the index reset to -1.
					if (VentChannel>=0)
					{
						PoolAudioSource[VentChannel].audio.Stop();
						PoolAudioSource[VentChannel].audio.loop = false;
						PoolAudioSourceLocked[VentChannel] = false;
						VentChannel = -1;
					}


				}



			}
			// The flash color decays toward black at rate 5 per second, so a thunder flash of 4 is
			// near 0.03 after one second; the UV offsets are then wrapped into (-1, 1).
			SkySphereAjoutColor = Color.Lerp(SkySphereAjoutColor, Color.black, DeltaTimeF*5);
			while (SkySphereUV.x >=1)
				SkySphereUV.x-=1;
			while (SkySphereUV.y >=1)
				SkySphereUV.y-=1;
			while (SkySphereUV.x <=-1)
				SkySphereUV.x+=1;
			while (SkySphereUV.y <=-1)
				SkySphereUV.y+=1;
				                
            if (LensFlareLight!=null)
            {
                LensFlareLight.transform.position = TheCamera.camera.transform.position + LensFlarePosition;
            }
            SkySphere.renderer.material = SkySphereMAT;
        }
        if (UpdateAtmosphere == true)
        {
            // Rotation, intensity and sky color ease toward their targets at UpdateAtmosphereSpeed
            // per second; MainLightIntensity keeps the eased value that the light also gets.
            MainLight.transform.rotation = Quaternion.Lerp(MainLight.transform.rotation, MainLightRotationTarget, DeltaTimeF* UpdateAtmosphereSpeed);
            MainLight.light.intensity = MainLightIntensity = Mathf.Lerp(MainLightIntensity, MainLightIntensityTarget, DeltaTimeF* UpdateAtmosphereSpeed);
            SkyColor = Color.Lerp(SkyColor, SkyColorDest, DeltaTimeF* UpdateAtmosphereSpeed);
        }
        
		if (ModeClignoteLight)
		{
		   // Flicker mode overrides the light color with 30% of the target while off and the full
		   // target while on; otherwise the color eases like the other atmosphere values.
		   if (StatusClignoteLight != true)
		   {
		        MainLight.light.color = MainLightColorTarget*0.3f;
		   }
		   else
		        MainLight.light.color = MainLightColorTarget;
		}
        else if (UpdateAtmosphere == true)
        {
		    MainLight.light.color = Color.Lerp(MainLight.light.color, MainLightColorTarget, DeltaTimeF* UpdateAtmosphereSpeed);
        }
		// When the delay runs out, a new one of 8 to 19 seconds is drawn, and a coin flip decides
		// whether a strike happens. A strike sets the sky flash to 4, plays an explosion and sets
		// the light color to 3. With thunder off the delay is reset to 5.
		if (ThunderFlag)
		{
			ThunderDelay-=DeltaTimeF;
			if (ThunderDelay<0)
			{
				ThunderDelay = UnityEngine.Random.Range(8, 20);
				if (UnityEngine.Random.value>0.5f)
				{
                    SkySphereAjoutColor.r = SkySphereAjoutColor.g = SkySphereAjoutColor.b = 4;
				    PlayExtra2D(GCO.SOUND_explo, 2f , 0.25f);
                    MainLight.light.color = new Color(3, 3, 3, 1);
				}
			}
		}
        else
            ThunderDelay = 5;

		PowerUp_Delay++;
		// During a camera jump the cinema flag is forced on only for the overlay choice below,
		// then restored, so the stored flag is unchanged.
		bool SavedDrawCinema = Heros_Draw_Cinema;
		if (TheCameraScript.JumpInProgress == true)
		    Heros_Draw_Cinema = true;
		// The normal overlay needs no cinema, weapon or boss view; otherwise the super-weapon
		// background comes first, then the cinema overlay unless a boss is shown.
		if ((Heros_Draw_Overlay == true)&&(Heros_Draw_Cinema == false)&&(Heros_Draw_Weapon == false)&&(Heros_Draw_Boss == false))
        {
		    Affiche_Overlay(DeltaTimeF);
		}
        else
        {
            if (Heros_Draw_Weapon == true)
            {
                Affiche_BackgroundSuperWeapon();
            }
            else
                if (Heros_Draw_Boss == false)
                    Affiche_Overlay_Cinema( DeltaTimeF);
        }
		Heros_Draw_Cinema = SavedDrawCinema;
		SpriteOverlay.SetRenderingParametersIndex(0);
		
		if (GameController.EnableFog == true)
		{
			// Progression is clamped to 0 to 999 to index the fog tables, and fog changes only
			// when it passes the highest index reached, so moving back keeps the later setting.
			int FogProgression = Heros_Progression;
			if (FogProgression > 999)
				FogProgression = 999;
			if (FogProgression < 0)
				FogProgression = 0;
			
			if (FogProgression>ProgressionFogIndex)
			{
				ProgressionFogIndex = FogProgression;	

				// Color is packed as 0xRRGGBB, e.g. 0x336699 gives red 0x33/255 = 0.2.
				GameController.CurrentColorFog.r = ((ProgressionFogColor[ProgressionFogIndex]>>16) & 0xff)/255.0f;
				GameController.CurrentColorFog.g = ((ProgressionFogColor[ProgressionFogIndex]>>8) & 0xff)/255.0f;
				GameController.CurrentColorFog.b = ((ProgressionFogColor[ProgressionFogIndex]) & 0xff)/255.0f;
				
				// Near is everything above the low byte, and far is the low byte, each times 500:
				// 0x0A14 gives near 5000 and far 10000.
				float NearValue = (ProgressionFogNearFar[ProgressionFogIndex]>>8)*500.0f;
				float FarValue = (ProgressionFogNearFar[ProgressionFogIndex]&0xff)*500.0f;
				GameController.CurrentColorFog.a = 1;
				RenderSettings.fogColor = GameController.CurrentColorFog;
				RenderSettings.fogStartDistance = NearValue;
				RenderSettings.fogEndDistance = FarValue;
				if (TheTerrainScript!=null)
				{
					// Terrain depth follows the fog end but is capped at 16000, so a far value of
					// 20000 gives 16000.
					float FarValue2 = FarValue;
					if (FarValue2 > 16000)
						FarValue2 = 16000;
					TheTerrainScript.MaximumZ = FarValue2;
				}
			}
			RenderSettings.fog = true;
		}
		else
		{
			RenderSettings.fog = false;
		}
    }

    void LateUpdate_game()
    {
		MissileLockSystem.ManageLock();
		
		// The displayed score closes a quarter of the gap per call, at least 1 point, so it never
		// overshoots: a gap of 100 adds 25, and a gap of 3 adds 1 because 3 >> 2 is 0. A lower
		// real score is not followed.
		int DiffScore = Heros_Score-Heros_Score_Display;
		if (DiffScore>0)
		{
			DiffScore>>=2;
			if (DiffScore == 0)
				DiffScore = 1;
			Heros_Score_Display+=DiffScore;
		}
    }
    
    void OnApplicationQuit()
    {
        if (DataOption.AutoSaveChanged == true) // changed not saved!
        {
            // The flag is cleared before the options are written.
            DataOption.AutoSaveChanged = false;

            OptionScript.save_operator_options();
        }
    }
}
