/*
 * Holds the game's shared state, most of it as static fields: hero score and resources, play
 * statistics, boss and enemy counters, atmosphere values, object pools, prefabs, audio clips and
 * the saved-option record `DataOption`. `NexLevel` moves `J_Level` to the entry that follows it in
 * `TableProgression`. `PreInstallSpriteOverlay` rebuilds the 2D overlay renderer on `TheCamera2D`
 * with the texture set chosen by a mode number, and skips the rebuild when that mode is already
 * installed. `GameToSave` and `SaveToGame` copy the same set of hero fields, `J_Level` and
 * difficulty in opposite directions between the statics and `DataOption`. `DisableSaveGame` clears
 * the level through that save path, and `ApplyScreenResolution` switches the screen size from the
 * option value.
 */
using UnityEngine;
using System.Runtime;
using System.Runtime.CompilerServices;

public partial class GameController : MonoBehaviour
{
	/// <summary>
	/// Static score shared by every user of the class; `GameToSave` copies it into `DataOption` and
	/// `SaveToGame` copies it back.
	/// </summary>
	public static int Heros_Score;
	private int Heros_Score_Display;
	public static int Heros_Gold;
	/// <summary>
	/// Not part of the `GameToSave` / `SaveToGame` copy, so a restore leaves its current value in
	/// place.
	/// </summary>
	public static int Heros_PowerUp;
	public static int Heros_Shield;
	/// <summary>
	/// Saved and restored together with `Heros_Shield`, as are the Energy and Lock pairs below.
	/// </summary>
	public static int Heros_Shield_nb;
	public static int Heros_Energy;
	public static int Heros_Energy_nb;
	public static int Heros_Lock;
	public static int Heros_Lock_nb;
	public static bool Heros_CanProcessBonus;
	public static bool Heros_CanShoot;
	public static bool Heros_Mode_ShootThemUp;
	public static int LiveRankingPos;
	public static int Heros_TimeLeft;
	public static int Heros_TimeLeftRom;
	public static bool Heros_Time_Is_On;
	public static bool Heros_Draw_Overlay;
	public static bool Heros_Draw_Cinema;
	public static bool Heros_Draw_Weapon;
	public static bool Heros_Draw_Boss;
	public static int Heros_stat_nmi_total;
	public static int Heros_stat_nmi_destroyed;
	public static int Heros_stat_bonus_total;
	public static int Heros_stat_bonus_collected;
	public static int Heros_stat_shoot_total;
	public static float Heros_stat_shoot_in_progress;
	public static int Heros_stat_shoot_hit;
	public static int Heros_stat_dodge_total;
	public static int Heros_stat_dodge_ok;
	public static float Heros_stat_dodge_bullet_in_progress;
	public static bool Heros_stat_dodge_collision;
	public static short Heros_stat_dodge_last_direction;
	public static int Heros_Progression;
	public static int Heros_Skin_Defense;
	public static int Heros_Skin_Speed;
	public static int Heros_Skin_Weapon;
	/// <summary>
	/// Width and height restored by `ApplyScreenResolution` for option 0, and the thresholds that
	/// decide which reduced size options 1 and 2 pick.
	/// </summary>
	public static int OriginalScreenX;
	public static int OriginalScreenY;
	/// <summary>
	/// `ApplyScreenResolution` sets this to 30 after each change, including when no resolution call
	/// was actually made.
	/// </summary>
	public static int ScreenResolutionChanged;
	/// <summary>
	/// Compared with `DataOption.ScreenResolution` to skip redundant changes. It starts at 0, so a
	/// first call with option 0 returns without touching the screen.
	/// </summary>
	public static int CurrentScreenResolution;
	/// <summary>
	/// Set to 2 by an autosave in `GameToSave`.
	/// </summary>
	public static float DisplayCheckpointCpt;
	public static bool GameIsAContinueGame;
	public static int Heros_Arrow;
	public static float Heros_Arrow_Cpt;
	public static float WrongWay_Cpt;
	public static int PowerUp_Delay;
	public static int BossEnergieMax;
	public static int BossEnergieCurrent;
	public static int BossSpr;
	public static float BossEnergieDisplay;
	public static int BossEnergieDisplayImpact;
	public static ushort Hit_Flag;
	public static short Hit_Cpt;
	public static ushort Hit_Nb;
	public static int Hit_Bonus;
	public static int Hit_Bonus_Cpt;
	public static int Hit_Bonus_Cycle;
	public static int Commentaire_Flag;
	public static int Commentaire_Phrase;
	public static int Commentaire_Cpt;
	public static int Global_Nb_Enemy;
	public static int Maximum_Nb_Enemy;
	public static int Enemy_Extern_Only;
	public static int Maximum_Nb_Enemy_Ground;
	public static int EnemyCounted;
	public static int EnemyCountedGround;
	/// <summary>
	/// Declared volatile, so the compiler and runtime may not cache or reorder reads and writes of
	/// this counter, unlike its neighbours.
	/// </summary>
	public static volatile int Global_Nb_Enenmy_Ground;
	public static int PresentationSpriteText;
	public static float PresentationSlider;
	public static bool KillBonus;
	public static int VblCounter_Display;
	public static float VblCounterFloat;
	public static int OptimLightCpt;
	public static Color ColorFade;
	public static float SpeedFade;
	public static bool WantExit;
	public static int GroundZoneStart;
	public static int GroundZoneCheckPoint;
	public static int GroundZoneEnd;
	public static int GroundNumero;
	public static bool MustBeOnGround;
	public static CameraScript TheCameraScript;
	public float BloomThresh = 0f;
	public float BloomIntensity;
	public float CurrentBloomThresh = 0f;
	public float CurrentBloomIntensity = 0f;
	public static TerrainScript TheTerrainScript;
	public static GameObject TheTerrain;
	public static GameObject TheCamera2D;
	public static GameObject TheCamera;
	public static GameObject TheCameraPostEffect;
	public static GameObject TheHeros;
	public static GameObject SkySphere;
	public static Vector2 SkySphereUV;
	public static Color SkySphereAjoutColor;
	public static Color SkyColor;
	public static Color SkyColorDest;
	public Color SkyColorTest;
	public static GameObject SnowSystem;
	public static GameObject CendreSystem;
	public static float SnowAjout;
	public static float SnowIntensity;
	public static float CendreAjout;
	public static float CendreIntensity;

	/// <summary>
	/// Eight entries, indexed together with `CompteurClignote` and `IndexClignote`.
	/// </summary>
	private short[] TableClignote = new short[8];
	private short CompteurClignote;
	private short IndexClignote;
	public static Color OriginalAmbient;
	public static Color OriginalFog;
	private static int ProgressionFogIndex;
	public static bool EnableFog;

	public static Vector2 VentUV;
	public static float VentSpeed;
	public static float VentSpeedDest;
	public static float VentDelay;
	public static int VentChannel;
	public static Vector2 SkateBlocUV;

	public static int WarningMissile;
	public static float CptGO;
	private static bool GoSoundFlag;
	public static int IndexCruiser;
	public static LevelPathManager pathManager;
	public static StructManager myStructManager;
	public static LockSystem MissileLockSystem;

	public Shader DiffuseColor_shader;
	public Shader DiffuseColorAdd_shader;
	public Shader FlatColor_shader;
	public Shader FlatColorAdd_shader;
	public Shader LitedBumped_shader;
	public Shader LitedBumpedSpecular_shader;
	public Shader LitedBumpedSpecularReflect_shader;
	public Shader LitedDiffuse_shader;
	public Shader LitedDiffuseColor_shader;
	public Shader LitedDiffuseColorBlend_shader;
	public Shader SkyBox_shader;
	public Shader BlendingNone_shader;
	public Shader BlendingAdditive_shader;
	public Shader BlendingSubstractive_shader;
	public Shader BlendingAlpha_shader;
	public Shader BlendingNoTextureAdditive_shader;
	public Shader BlendingNoTextureAlpha_shader;
	public Shader BossBSRImpact_shader;
	public Shader BossBSImpact_shader;
	public Shader BossLDImpact_shader;
	public Shader LitedDiffuseReflect_shader;
	public Shader LitedDiffuseReflectColor_shader;
	public Shader LitedDiffuseGlow_shader;
	public Shader LitedDiffuseSpecular_shader;
	public Shader CopyOnly_shader;

	/// <summary>
	/// Starts at 45; static, so any change persists across scenes for the process lifetime.
	/// </summary>
	public static int RefreshRate = 45;
	private static int AutomaticPause = 0;
	/// <summary>
	/// Ordered list of level numbers that `NexLevel` walks. Holds 16 entries.
	/// </summary>
	public static short[] TableProgression = new short[16];
	public static AsyncOperation FreeAsync = null;
	public static int Heros_Ranking = 0;
	/// <summary>
	/// Three slots, matching the loop bound used when saving and restoring.
	/// </summary>
	public static int[] Heros_Super_Weapon = new int[3];
	/// <summary>
	/// Fixed capacity of 100 global and 10 local entries.
	/// </summary>
	public static GameController.HighScore_s[] DataHighscore = new GameController.HighScore_s[100];
	public static GameController.HighScore_s[] DataHighscoreLocal = new GameController.HighScore_s[10];
	/// <summary>
	/// Record that `GameToSave` writes hero state into and `SaveToGame` reads it back from. It is
	/// also the source of the resolution option.
	/// </summary>
	public static GameController.Option_s DataOption = new GameController.Option_s();
	public static float AttackGroundInProgress = 0f;
	public static float AttackGround = 2f;
	public static float AttackFly = 1f;
	public static float AttackLaserFly = 4f;
	public static bool SlowMotion = false;
	public static bool HalfSlowMotion = false;
	public static bool UpdateAtmosphere = false;
	public static float UpdateAtmosphereSpeed = 0.8f;
	public static bool ThunderFlag = false;
	public static float ThunderDelay = 0f;
	/// <summary>
	/// Opaque grey at 70 percent on each colour channel.
	/// </summary>
	public static Color CurrentLevelTintExploded = new Color(0.7f, 0.7f, 0.7f, 1f);
	public static int J_Level = 0;
	/// <summary>
	/// 32 entries. `NmiPresentation` has the same length, and the save loops copy exactly 32 flags.
	/// </summary>
	public static ushort[] List_Enemy_ID = new ushort[32];
	public static bool[] NmiPresentation = new bool[32];
	public static int OptimEnemy = 0;
	public static bool QuittedGame = false;
	public static float DeltaTimeFloat = 0f;
	public static float DeltaTimeFloatReal = 0f;
	public static float DeltaTimeMultiplicateur = 1f;
	public static float TimeSpeed = 1.15f;
	public static bool TimeScaleHasChanged = true;
	public static bool TegraMode = true;
	public static bool Tegra2Mode = false;
	public static int MultiOptimCpt = 0;
	public static HeroScript TheHeroScript = null;
	public static bool ModeClignoteLight = false;
	public static bool StatusClignoteLight = false;
	public static Color CurrentColorFog = Color.white;
	/// <summary>
	/// Two 1000-entry tables, each allocated once for the class.
	/// </summary>
	private static int[] ProgressionFogColor = new int[1000];
	private static int[] ProgressionFogNearFar = new int[1000];
	public static bool VentFlag = false;
	public static SpriteRenderer SpriteOverlay = null;
	public static SpriteRenderer SpriteOverlay2 = null;
	public static SpriteRenderer SpriteEffect = null;
	public static SpriteRenderer SpritePlanet = null;
	public static SpriteRenderer SpriteTitle = null;
	/// <summary>
	/// Starts at -1000, which matches none of the modes `PreInstallSpriteOverlay` handles, so the
	/// first call with a real mode builds the renderer.
	/// </summary>
	public static int SpriteOverlayMode = -1000;
	/// <summary>
	/// Advances `J_Level` by a linear search of `TableProgression` for the current level, then
	/// takes the next entry. For example, with a table starting 3, 7, 9 and `J_Level` 7, the search
	/// stops at index 1 and `J_Level` becomes 9. The current level must appear at an index below
	/// 15; otherwise the search or the `i + 1` read goes past the 16 entries and throws
	/// `IndexOutOfRangeException`.
	/// </summary>
	private void NexLevel()
	{
		// Level 100 is left unchanged, and no table lookup happens for it.
		if (GameController.J_Level == 100)
		{
			return;
		}
		int i = 0;
		while (GameController.TableProgression[i] != (short)GameController.J_Level)
		{
			i++;
		}
		GameController.J_Level = (int)GameController.TableProgression[i + 1];
	}

	/// <summary>
	/// Replaces the overlay `SpriteRenderer` on `TheCamera2D` with one loaded for `mode`. Mode -1
	/// calls `AddInfo` without arguments. Mode 1000 adds only the three interface textures. Any
	/// other mode adds the interface, radar and minos sets. Modes 10, 20, 30, 40 and 50 each also
	/// load one boss texture. Calling again with the installed mode does nothing.
	/// </summary>
	public void PreInstallSpriteOverlay(int mode)
	{
		// The old renderer is released and destroyed immediately, not at frame end. This way the
		// new `AddComponent` below is not sharing the camera with a component still pending
		// destruction.
		if (mode != GameController.SpriteOverlayMode)
		{
			if (GameController.SpriteOverlay)
			{
				GameController.SpriteOverlay.Release();
				UnityEngine.Object.DestroyImmediate(GameController.SpriteOverlay);
				GameController.SpriteOverlay = null;
			}
		}
		else
		{
			return;
		}
		// Cleared before every rebuild, so after modes -1 or 1000 neither texture reference
		// remains. `BossScr` stays null for modes without a boss branch.
		GameController.MinosScr = null;
		GameController.BossScr = null;
		// Nine rendering slots. Slots 0–2 use Alpha blending and slots 3–5 use NoTextureAlpha,
		// each trio on queues 4000–4002. Slot 6 is Additive on 4003. Slot 8 is NoTextureAdditive
		// on 4004, a lower queue than slot 7's 4005. Every slot sets `autoResetList`.
		SpriteRenderer.RenderingParameters[] array = new SpriteRenderer.RenderingParameters[9];
		array[0].blending = SpriteRenderer.Blending.Alpha;
		array[0].renderQueue = 4000;
		array[0].autoResetList = true;
		array[1].blending = SpriteRenderer.Blending.Alpha;
		array[1].renderQueue = 4001;
		array[1].autoResetList = true;
		array[2].blending = SpriteRenderer.Blending.Alpha;
		array[2].renderQueue = 4002;
		array[2].autoResetList = true;
		array[3].blending = SpriteRenderer.Blending.NoTextureAlpha;
		array[3].renderQueue = 4000;
		array[3].autoResetList = true;
		array[4].blending = SpriteRenderer.Blending.NoTextureAlpha;
		array[4].renderQueue = 4001;
		array[4].autoResetList = true;
		array[5].blending = SpriteRenderer.Blending.NoTextureAlpha;
		array[5].renderQueue = 4002;
		array[5].autoResetList = true;
		array[6].blending = SpriteRenderer.Blending.Additive;
		array[6].renderQueue = 4003;
		array[6].autoResetList = true;
		array[7].blending = SpriteRenderer.Blending.NoTextureAlpha;
		array[7].renderQueue = 4005;
		array[7].autoResetList = true;
		array[8].blending = SpriteRenderer.Blending.NoTextureAdditive;
		array[8].renderQueue = 4004;
		array[8].autoResetList = true;
		// `TheCamera2D` must already be assigned here, since the component is added to it with no
		// null check.
		GameController.SpriteOverlay = GameController.TheCamera2D.AddComponent<SpriteRenderer>();
		GameController.SpriteOverlay.Initialize(SpriteRenderer.CameraType.CameraType2D, 128, array, 2);
		if (mode == -1)
		{
			GameController.SpriteOverlay.AddInfo();
		}
		else if (mode == 1000)
		{
			GameController.SpriteOverlay.AddInfo(global::interfaceSpriteInfo.spriteInfo, new Texture2D[]
			{
				this.interfacetex0,
				this.interfacetex1,
				this.interfacetex2
			});
		}
		else
		{
			// Every mode other than -1 and 1000 reaches this branch. A mode such as 0 gets
			// interface, radar and minos but no boss texture.
			GameController.SpriteOverlay.AddInfo(global::interfaceSpriteInfo.spriteInfo, new Texture2D[]
			{
				this.interfacetex0,
				this.interfacetex1,
				this.interfacetex2
			});
			GameController.SpriteOverlay.AddInfo(global::radarTextureInfo.textureInfo, new Texture2D[]
			{
				this.RadarScr
			});
			// `Resources.Load` returns null when no asset has that name, and the cast then passes
			// null on to `AddInfo`.
			GameController.MinosScr = (Texture2D)Resources.Load("minos", typeof(Texture2D));
			GameController.SpriteOverlay.AddInfo(global::minosTextureInfo.textureInfo, new Texture2D[]
			{
				GameController.MinosScr
			});
			// The boss checks are separate ifs on distinct values, so at most one of them loads.
			if (mode == 10)
			{
				GameController.BossScr = (Texture2D)Resources.Load("orbis", typeof(Texture2D));
				GameController.SpriteOverlay.AddInfo(global::orbisTextureInfo.textureInfo, new Texture2D[]
				{
					GameController.BossScr
				});
			}
			if (mode == 20)
			{
				GameController.BossScr = (Texture2D)Resources.Load("almas", typeof(Texture2D));
				GameController.SpriteOverlay.AddInfo(global::almasTextureInfo.textureInfo, new Texture2D[]
				{
					GameController.BossScr
				});
			}
			if (mode == 30)
			{
				GameController.BossScr = (Texture2D)Resources.Load("kaliya", typeof(Texture2D));
				GameController.SpriteOverlay.AddInfo(global::kaliyaTextureInfo.textureInfo, new Texture2D[]
				{
					GameController.BossScr
				});
			}
			if (mode == 40)
			{
				GameController.BossScr = (Texture2D)Resources.Load("drakein", typeof(Texture2D));
				GameController.SpriteOverlay.AddInfo(global::drakeinTextureInfo.textureInfo, new Texture2D[]
				{
					GameController.BossScr
				});
			}
			if (mode == 50)
			{
				GameController.BossScr = (Texture2D)Resources.Load("exteros", typeof(Texture2D));
				GameController.SpriteOverlay.AddInfo(global::exterosTextureInfo.textureInfo, new Texture2D[]
				{
					GameController.BossScr
				});
			}
		}
		// Stored only after the build succeeds, which makes the next call with the same mode
		// return early.
		GameController.SpriteOverlayMode = mode;
	}

	/// <summary>
	/// Copies the hero's score, ranking, gold, the shield, energy and lock pairs, skins,
	/// presentation flags, super weapons and `J_Level` into `DataOption`. It also snapshots the
	/// current difficulty into `SaveDifficultyLevel`. The loops assume the `DataOption` arrays hold
	/// at least 32 and 3 entries.
	/// </summary>
	public static void GameToSave(bool isAutoSave)
	{
		GameController.DataOption.Heros_Score = GameController.Heros_Score;
		GameController.DataOption.Heros_Ranking = GameController.Heros_Ranking;
		GameController.DataOption.Heros_Gold = GameController.Heros_Gold;
		GameController.DataOption.Heros_Shield = GameController.Heros_Shield;
		GameController.DataOption.Heros_Shield_nb = GameController.Heros_Shield_nb;
		GameController.DataOption.Heros_Energy = GameController.Heros_Energy;
		GameController.DataOption.Heros_Energy_nb = GameController.Heros_Energy_nb;
		GameController.DataOption.Heros_Lock = GameController.Heros_Lock;
		GameController.DataOption.Heros_Lock_nb = GameController.Heros_Lock_nb;
		GameController.DataOption.Heros_Skin_Defense = GameController.Heros_Skin_Defense;
		GameController.DataOption.Heros_Skin_Speed = GameController.Heros_Skin_Speed;
		GameController.DataOption.Heros_Skin_Weapon = GameController.Heros_Skin_Weapon;
		for (int i = 0; i < 32; i++)
		{
			GameController.DataOption.NmiPresentation[i] = GameController.NmiPresentation[i];
		}
		for (int j = 0; j < 3; j++)
		{
			GameController.DataOption.Heros_Super_Weapon[j] = GameController.Heros_Super_Weapon[j];
		}
		GameController.DataOption.J_Level = GameController.J_Level;
		GameController.DataOption.SaveDifficultyLevel = GameController.DataOption.DifficultyLevel;
		// An autosave only marks the record changed and starts the checkpoint display.
		// `OptionScript.save_operator_options` is called only on the manual branch, which also
		// sets `AutoSaveIndex` to -1.
		if (isAutoSave)
		{
			GameController.DataOption.AutoSaveChanged = true;
			GameController.DisplayCheckpointCpt = 2f;
		}
		else
		{
			GameController.DataOption.AutoSaveChanged = false;
			GameController.DataOption.AutoSaveIndex = -1;
			OptionScript.save_operator_options();
		}
	}

	/// <summary>
	/// Reverse of `GameToSave` over the same fields. It also sets the live `DifficultyLevel` back
	/// to the value captured at save time, so a difficulty chosen since then is replaced. The
	/// `AutoSave` fields are left untouched.
	/// </summary>
	public static void SaveToGame()
	{
		GameController.Heros_Score = GameController.DataOption.Heros_Score;
		GameController.Heros_Ranking = GameController.DataOption.Heros_Ranking;
		GameController.Heros_Gold = GameController.DataOption.Heros_Gold;
		GameController.Heros_Shield = GameController.DataOption.Heros_Shield;
		GameController.Heros_Shield_nb = GameController.DataOption.Heros_Shield_nb;
		GameController.Heros_Energy = GameController.DataOption.Heros_Energy;
		GameController.Heros_Energy_nb = GameController.DataOption.Heros_Energy_nb;
		GameController.Heros_Lock = GameController.DataOption.Heros_Lock;
		GameController.Heros_Lock_nb = GameController.DataOption.Heros_Lock_nb;
		GameController.Heros_Skin_Defense = GameController.DataOption.Heros_Skin_Defense;
		GameController.Heros_Skin_Speed = GameController.DataOption.Heros_Skin_Speed;
		GameController.Heros_Skin_Weapon = GameController.DataOption.Heros_Skin_Weapon;
		for (int i = 0; i < 32; i++)
		{
			GameController.NmiPresentation[i] = GameController.DataOption.NmiPresentation[i];
		}
		for (int j = 0; j < 3; j++)
		{
			GameController.Heros_Super_Weapon[j] = GameController.DataOption.Heros_Super_Weapon[j];
		}
		GameController.J_Level = GameController.DataOption.J_Level;
		GameController.DataOption.DifficultyLevel = GameController.DataOption.SaveDifficultyLevel;
	}

	/// <summary>
	/// Writes -1 to the live `J_Level` before the manual save. Both the game state and `DataOption`
	/// then hold -1, and `save_operator_options` runs. A later `NexLevel` call would search the
	/// table for -1.
	/// </summary>
	public static void DisableSaveGame()
	{
		GameController.J_Level = -1;
		GameController.GameToSave(false);
	}

	/// <summary>
	/// Applies `DataOption.ScreenResolution` when it differs from the current one, always in
	/// fullscreen. Option 0 restores the original size. Option 1 picks 1280x720 above 1280 px wide
	/// and 1024x600 above 1024 px. Option 2 picks 1024x600 above 1280 px and 800x468 above 800 px.
	/// For example, an original width of 1024 with option 1 meets neither test, so the size stays
	/// and only the counter is set. Values outside 0–2 change nothing but the counter.
	/// </summary>
	public static void ApplyScreenResolution(bool fade)
	{
		if (GameController.DataOption.ScreenResolution == GameController.CurrentScreenResolution)
		{
			return;
		}
		// Updated before any screen call, so a repeat request with the same option returns early
		// even if no size change happened.
		GameController.CurrentScreenResolution = GameController.DataOption.ScreenResolution;
		if (fade)
		{
			// Starts the fade from opaque black with a negative speed.
			GameController.SpeedFade = -0.8f;
			GameController.ColorFade = new Color(0f, 0f, 0f, 1f);
		}
		if (GameController.CurrentScreenResolution == 0)
		{
			Screen.SetResolution(GameController.OriginalScreenX, GameController.OriginalScreenY, true);
		}
		if (GameController.CurrentScreenResolution == 1)
		{
			if (GameController.OriginalScreenX > 1280)
			{
				Screen.SetResolution(1280, 720, true);
			}
			else if (GameController.OriginalScreenX > 1024)
			{
				Screen.SetResolution(1024, 600, true);
			}
		}
		if (GameController.CurrentScreenResolution == 2)
		{
			if (GameController.OriginalScreenX > 1280)
			{
				Screen.SetResolution(1024, 600, true);
			}
			else if (GameController.OriginalScreenX > 800)
			{
				Screen.SetResolution(800, 468, true);
			}
		}
		GameController.ScreenResolutionChanged = 30;
	}

	/// <summary>
	/// Interface textures used by every overlay mode except -1.
	/// </summary>
	public Texture2D interfacetex0;
	public Texture2D interfacetex1;
	public Texture2D interfacetex2;
	public Texture2D effectstex0;
	public Texture2D planetlevel0;
	/// <summary>
	/// Added by every overlay mode except -1 and 1000.
	/// </summary>
	public Texture2D RadarScr;
	/// <summary>
	/// Assigned only inside `PreInstallSpriteOverlay`, which clears both before each rebuild.
	/// </summary>
	private static Texture2D MinosScr = null;
	private static Texture2D BossScr = null;
	public static AudioSource AudioSourceMusic;
	public static bool AudioSourceMusicPaused;
	public static AudioSource AudioSourceComment;
	public static AudioSource AudioSourceBonus;
	public static TaggedObjectInfo[] CurrentStaticAndDynamic;
	public static TaggedSpawnPointInfo[] CurrentSpawnPoint;
	public static int[] StaticAndDynamicReferenceIndex;
	public static int[] DebrisGeneratorIndex;
	public static int CurrentProgressionStaticDynamic;
	public static int TotalStaticDynamic;
	/// <summary>
	/// Starts in the boot phase.
	/// </summary>
	private static GameController.PHASE_GAME ThePhaseGame = GameController.PHASE_GAME.PHASE_boot;

	public static ushort TypePhaseGame = 0;

	public static DebrisMeshGenerator TheDMG = null;
	public GameObject BulletRedPrefab;
	public GameObject BulletWeapon0Prefab;
	public GameObject HeroCannonPrefab;
	public GameObject PlasmaGunPrefab;
	public GameObject BonusPlasmaGunPrefab;
	public GameObject ShieldherosPrefab;
	public GameObject ShieldEnemyPrefab;
	public GameObject ShieldEnemyGroundPrefab;
	public GameObject MissilePrefab;
	public GameObject MissileEnemyPrefab;
	public GameObject BonusGoldPrefab;
	public GameObject BonusLifePrefab;
	public GameObject BonusLockPrefab;
	public GameObject BonusPowerPrefab;
	public GameObject BonusShieldPrefab;
	public GameObject StargatePrefab;
	public GameObject AudioSourcePrefab;
	public GameObject DynLightPrefab;
	public GameObject Explosion1Prefab;
	public GameObject Explosion2Prefab;
	public GameObject Explosion3Prefab;
	public GameObject Explosion2BigPrefab;
	public GameObject Explosion4Prefab;
	public GameObject HeatWavePrefab;
	public GameObject RaylightPrefab;
	public GameObject GroundVortexPrefab;
	public GameObject RayStrikePrefab;
	public GameObject VirtualCollisionPrefab;
	public GameObject GroundGatePrefab;
	public static GroundGateScript TheGroundGateScript;
	public static uint Joy;
	public static uint JoyRebond;
	public static int IndexVirtualCollision;
	public static int NbDynamicObject;
	public static int IndexBonusGOLD;
	public static int IndexBonusLOCK;
	public static int IndexBonusLIFE;
	public static int IndexBonusSHIELD;
	public static int IndexBonusPOWER;
	public static int IndexPlasmaGun;
	public static int IndexBonusPlasmaGun;
	public static int AsteroidDebris;
	public static int IndexAsteroid;
	public static int IndexMissile;
	public static int IndexMissileEnnemy;
	public static int IndexRedBullet;
	public static int IndexGreenBullet;
	public static int IndexShieldEnemyGround;
	public static int IndexShieldEnemy;
	public static int IndexSnowBall;
	public static int IndexLight;
	public static int IndexExplo1;
	public static int IndexExplo2;
	public static int IndexExplo3;
	public static int IndexExplo4;
	public static int IndexExplo5;
	public static int IndexHeatWave;
	public static int IndexStargate;
	public static int IndexRaylight;
	public static int IndexFatMama;
	public static int IndexRayStrike;
	public static int MineDebris;
	public static int IndexMine;
	public static int IndexChopper;
	public static int IndexBuggy;
	public static int IndexBoss1Missile;
	public static int IndexHeroIce;
	public static int HeroIceDebris;
	public static GameObject LensFlareLight;
	public static Vector3 LensFlarePosition;
	public static GameObject MainLight;
	public static Quaternion MainLightRotationTarget;
	public static Color MainLightColorTarget;
	public static float MainLightIntensity;
	public static float MainLightIntensityTarget;
	public static int CurrentAudioSource;
	public static bool InitPhaseGameDone;
	public static GameObject L2Derrick = null;
	public static GameObject L2Tanker = null;
	public static GameObject L3Rock1 = null;
	public static GameObject L4Crystal = null;
	public static GameObject DefTurret = null;
	public static GameObject L5AlienDeco01 = null;
	public static GameObject L5BlueStone = null;
	public static GameObject L5Base01 = null;
	public static GameObject L5Base05 = null;
	public static GameObject L5Base07 = null;
	public static GameObject L5Base08 = null;
	public static GameObject L5Castle = null;
	public static GameObject L5SkateBlock = null;
	public static GameObject L5SkateRing = null;
	/// <summary>
	/// Three 16-entry arrays of equal length, along with the 64-entry virtual-collision and enemy
	/// pools below.
	/// </summary>
	public static GameObject[] PoolAudioSource = new GameObject[16];
	public static bool[] PoolAudioSourceLocked = new bool[16];
	public static bool[] PoolAudioSourcePaused = new bool[16];
	public static GameObject[] PoolVirtualCollision = new GameObject[64];
	public static GameObject[] PoolEnemy = new GameObject[64];
	public static short[] PoolEnemyType = new short[64];
	/// <summary>
	/// Same 64-entry length as `PoolEnemy` and `PoolEnemyType`.
	/// </summary>
	public static int[] EnemyTypeDebris = new int[64];
	/// <summary>
	/// Fixed capacity of 2000 dynamic objects.
	/// </summary>
	public static GameObject[] DynamicObject = new GameObject[2000];
	private static float LocalGlowCpt = 0f;
	private static float LocalLanterneCpt = 0f;
	private static float LocalLanterneIntensityDest = 1f;
	public static float LocalLanterneIntensity = 1f;
	public AudioClip MusicLevel0;
	public AudioClip MusicLevel1;
	public AudioClip MusicLevel2;
	public AudioClip MusicLevel3;
	public AudioClip MusicLevel4;
	public AudioClip MusicLevel5;
	public AudioClip MusicLevel2Battle;
	public AudioClip MusicTitle;
	public AudioClip MusicGameOver;
	public AudioClip MusicBoss;
	public AudioClip MusicStat;
	public AudioClip MusicCredit;
	public AudioClip MusicVictory;
	public AudioClip MusicIntro;
	public AudioClip IntroVoice1;
	public AudioClip IntroVoice2;
	public AudioClip IntroVoice3;
	public AudioClip IntroVoice4;
	public AudioClip IntroVoice5;
	public AudioClip IntroVoice1j;
	public AudioClip IntroVoice2j;
	public AudioClip IntroVoice3j;
	public AudioClip IntroVoice4j;
	public AudioClip IntroVoice5j;
	public AudioClip SOUND_getready;
	public AudioClip SOUND_syscheck;
	public AudioClip SOUND_fight;
	public AudioClip SOUND_booster;
	public AudioClip SOUND_almostdone;
	public AudioClip SOUND_awesome;
	public AudioClip SOUND_good;
	public AudioClip SOUND_terrific;
	public AudioClip SOUND_rockin;
	public AudioClip SOUND_fantastic;
	public AudioClip SOUND_gameover;
	public AudioClip SOUND_good_shot;
	public AudioClip SOUND_hurry_up;
	public AudioClip SOUND_mission_complete;
	public AudioClip SOUND_ohno;
	public AudioClip SOUND_payforthis;
	public AudioClip SOUND_watch_out;
	public AudioClip SOUND_bullet;
	public AudioClip SOUND_bullet_enemy;
	public AudioClip SOUND_lock;
	public AudioClip SOUND_missile;
	public AudioClip SOUND_shield_enemy;
	public AudioClip SOUND_shield_hero;
	public AudioClip SOUND_powerup;
	public AudioClip SOUND_get_bonus;
	public AudioClip SOUND_choc;
	public AudioClip SOUND_flip;
	public AudioClip SOUND_explo;
	public AudioClip SOUND_get_bonus2;
	public AudioClip SOUND_button;
	public AudioClip SOUND_go;
	public AudioClip SOUND_fouit;
	public AudioClip SOUND_choc1;
	public AudioClip SOUND_choc2;
	public AudioClip SOUND_choc3;
	public AudioClip SOUND_choc4;
	public AudioClip SOUND_hu1;
	public AudioClip SOUND_hu2;
	public AudioClip SOUND_hu3;
	public AudioClip SOUND_glass;
	public AudioClip SOUND_humandead;
	public AudioClip SOUND_monsterdead;
	public AudioClip SOUND_monsterdead2;
	public AudioClip SOUND_laser_shoot;
	public AudioClip SOUND_warningmissile;
	public AudioClip SOUND_passing;
	public AudioClip SOUND_door;
	public AudioClip SOUND_electro;
	public AudioClip SOUND_minosVSalmas;
	public AudioClip SOUND_minosVSorbis;
	public AudioClip SOUND_minosVSdrakein;
	public AudioClip SOUND_minosVSkaliya;
	public AudioClip SOUND_minosVSexteros;
	public AudioClip SOUND_loop20;
	public AudioClip SOUND_engine;
	public AudioClip SOUND_turbine;
	public AudioClip SOUND_slide;
	public AudioClip SOUND_helico;
	public AudioClip SOUND_monsterpresence;
	public AudioClip SOUND_robotpresence;
	public AudioClip SOUND_fouit2;
	public AudioClip SOUND_gotcha;
	public AudioClip SOUND_wind;
	public AudioClip SOUND_rlaunch;
	public AudioClip SOUND_coin;
	public AudioClip SOUND_continue;
	public AudioClip SOUND_9;
	public AudioClip SOUND_8;
	public AudioClip SOUND_7;
	public AudioClip SOUND_6;
	public AudioClip SOUND_5;
	public AudioClip SOUND_4;
	public AudioClip SOUND_3;
	public AudioClip SOUND_2;
	public AudioClip SOUND_1;
	/// <summary>
	/// Starts with no music selected. `MusicTime` holds 32 float slots.
	/// </summary>
	public static GameController.MUSIC CurrentMusic = GameController.MUSIC.MUSIC_none;
	public static float[] MusicTime = new float[32];
	public static bool MusicFadeOut = false;
	public static bool MusicShouldContinue = false;
	public static bool MusicHalfVolume = false;
	public static bool MusicNormalVolume = false;
	private static float CopyMusicVolume;
	private static float OriginalVolume;
	/// <summary>
	/// Static reference to a `GameController` instance, shared across the class.
	/// </summary>
	public static GameController GCO;
	private Material SkySphereMAT;
	public int debugx;
	public int debugy;
	public float debugsize = 160f;
	public Vector2 debugscale;
	/// <summary>
	/// Small per-instance scratch arrays of fixed sizes 10, 4, 4 and 8.
	/// </summary>
	private int[] on_c = new int[10];
	private Vector3[] affiche_barre_p = new Vector3[4];
	private Color[] affiche_barre_col = new Color[4];
	private int[] a_sc = new int[8];
}
