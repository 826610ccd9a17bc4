/*
 * Drives the options screen and stores the saved options and high scores. init_option builds the
 * scene and resets all static state: the sky sphere, the planet and sun sprites, the lens flare,
 * two sprite renderers and the shared overlay. update_option then runs once per frame. It draws
 * the current page, or two sliding pages during a transition state, passes input to that page's
 * CheckInput method, and then handles the arrows and back key in DoPageChangeButtonInput. All
 * pages share selectedLine, lineFadeColor, the colors scratch array and statePositions, so only
 * one page reads input in a frame. save_operator_options and load_operator_options pack DataOption
 * and both high score tables into MyTotoBuf, check them with a header value and a checksum, and
 * keep them Rijndael-encrypted in a rotating opC file; free_option tears the scene down and saves.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;


//-----------------------------------------------------------------
public static class OptionScript {
		// CONSTANTS
	enum OptionState { Sound, SoundControls, Controls, ControlsOnline, Online, OnlineGameOptions, GameOptions, GameOptionsMisc, Misc };
	/// <summary>
	/// Multiplied by the frame delta to form the Lerp factor for showingCalibrationDirection. At 60
	/// frames per second (tf about 0.0167) the shown direction closes about 1.7% of its gap to
	/// TheJoyScript.AnalogDir each frame, which smooths the phone sprite's rotation.
	/// </summary>
	const float CALIBRATE_LERP_PERCENTAGE=1.0f;
	
	/// <summary>
	/// Sprite indices into the option sprite info that init_option adds to Sprite. Each label has
	/// an EN and a JA entry, picked from DataOption.Language. Some runs are used by arithmetic
	/// rather than by name, so their values must stay consecutive: EasyEN + DifficultyLevel,
	/// EnglishEN + Language, FullEN + ScreenResolution, and the matching JA runs. Digital, Analog
	/// and AlreadyMapped are declared out of numeric order but hold 93 to 98.
	/// </summary>
	public enum OptionSprites
	{
		CalibrationHeaderEN = 83,
		CalibrateNowEN = 84,
		/// <summary>
		/// CalibrateInProgress and CalibrateFinished are drawn where the GyroCalibrate button
		/// normally sits. The first is red and blinks while TheJoyScript.CalibrationFrameCpt is
		/// positive; the second is green during the countdown held in drawFinishedFrameCount.
		/// </summary>
		CalibrateInProgressEN = 85,
		CalibrateFinishedEN = 86,
		CalibrateHeaderJA = 87,
		CalibrateNowJA = 88,
		CalibrateInProgressJA = 89,
		CalibrateFinishedJA = 90,
		/// <summary>
		/// CalibrateHalfCircle and CalibratePhone make the tilt preview on the Controls page when
		/// ControlType is 0. The phone sprite is rotated by showingCalibrationDirection.z * 90
		/// degrees.
		/// </summary>
		CalibrateHalfCircle = 91,
		CalibratePhone = 92,
		ControlsHeaderEN = 99,
		ControlModeEN = 100,
		InvertYAxisEN = 101,
		GyroAndVPadEN = 102,
		VPadOnlyEN = 103,
		ExternalControllerEN = 104,
		TiltSensitivityEN = 105,
		GyroCalibrateEN = 106,
		ConfigureKeysEN = 107,
		ControlsHeaderJA = 108,
		ControlModeJA = 109,
		InvertYAxisJA = 110,
		GyroAndVPadJA = 111,
		VPadOnlyJA = 112,
		ExternalControllerJA = 113,
		TiltSensitivityJA = 114,
		GyroCalibrateJA = 115,
		ConfigureKeysJA = 116,
		GameOptionsHeaderEN = 117,
		DifficultyEN = 118,
		/// <summary>
		/// DrawGameOptionsPage draws the difficulty value as EasyEN + DifficultyLevel.
		/// CheckInputGameOptionsPage keeps the level at 1 or 2, which shows NormalEN (120) or
		/// HardEN (121), or 130 and 131 in the JA run.
		/// </summary>
		EasyEN = 119,
		NormalEN = 120,
		HardEN = 121,
		FuryEN = 122,
		LanguageEN = 123,
		/// <summary>
		/// The language value is drawn as EnglishEN + Language: 124 for Language 0 and 125
		/// (JapaneseEN) for Language 1. The Game Options page uses this EN run in both languages
		/// and only scales it for Japanese.
		/// </summary>
		EnglishEN = 124,
		JapaneseEN = 125,
		ResetToDefaultsEN = 126,
		GameOptionsHeaderJA = 127,
		DifficultyJA = 128,
		EasyJA = 129,
		NormalJA = 130,
		HardJA = 131,
		FuryJA = 132,
		LanguageJA = 133,
		ResetToDefaultsJA = 134,
		MiscHeaderEN = 135,
		ScreenResolutionEN = 136,
		/// <summary>
		/// FullEN + ScreenResolution, with ScreenResolution 0 to 2, gives 137, 138 or 139; the JA
		/// page adds to FullJA the same way.
		/// </summary>
		FullEN = 137,
		MiddleEN = 138,
		SmallEN = 139,
		MiscHeaderJA = 140,
		ScreenResolutionJA = 141,
		FullJA = 142,
		MiddleJA = 143,
		SmallJA = 144,
		OnlineHeaderEN = 145,
		SplashScreenEN = 146,
		OnlineScoreEN = 147,
		CountryEN = 148,
		OnlineHeaderJA = 149,
		SplashScreenJA = 150,
		OnlineScoreJA = 151,
		CountryJA = 152,
		SoundHeaderEN = 153,
		MusicVolumeEN = 154,
		SFXVolumeEN = 155,
		TutorialSoundEN = 156,
		SoundHeaderJA = 157,
		MusicVolumeJA = 158,
		SFXVolumeJA = 159,
		TutorialSoundJA = 160,
		/// <summary>
		/// Remapping labels. Digital or Analog flashes after a key is accepted, chosen from a bit
		/// of lastKeyId, and AlreadyMapped shows while alreadyMappedTimer is positive.
		/// </summary>
		DigitalEN = 93,
		DigitalJA = 94,
		AnalogEN = 95,
		AnalogJA = 96,
		AlreadyMappedEN = 97,
		AlreadyMappedJA = 98,
		OnlineNetworkHeaderEN = 161,
		YesEN = 162,
		NoEN = 163,
		/// <summary>
		/// OnEN/OffEN and OnJA/OffJA are the value sprites for the Invert Y, splash screen and
		/// online score toggles.
		/// </summary>
		OnEN = 164,
		OffEN = 165,
		SyncingEN = 166,
		CannotConnectEN = 167,
		RetryEN = 168,
		CancelEN = 169,
		CheckingNewServersEN = 170,
		ValidatingEN = 171,
		NoRankingEN = 172,
		CongratsEN = 173,
		PlayLocalOnlyQuestionEN = 174,
		PendingResultsEN = 175,
		ActivateEN = 176,
		OnlineNetworkHeaderJA = 177,
		YesJA = 178,
		NoJA = 179,
		OnJA = 180,
		OffJA = 181,
		SyncingJA = 182,
		CannotConnectJA = 183,
		RetryJA = 184,
		CancelJA = 185,
		CheckingNewServersJA = 186,
		ValidatingJA = 187,
		NoRankingJA = 188,
		CongratsJA = 189,
		PlayLocalOnlyQuestionJA = 190,
		PendingResultsJA = 191,
		ActivateJA = 192,
	}
	
		// ATTRIBUTES
	static GameObject		SkySphere;
	/// <summary>
	/// Offset of the sky material's _BlendTex texture, read in init_option. update_option scrolls
	/// its x every frame and wraps it back inside (-1, 1) with the two while loops.
	/// </summary>
	static Vector2			SkySphereUV;
	/// <summary>
	/// Colour written to the sky material each frame, eased toward the fixed blue that init_option
	/// first assigns.
	/// </summary>
	static Color			SkySphereAjoutColor;
	static Color			SkyColor,
							SkyColorDest;
	/// <summary>
	/// Loaded by name in init_option, handed to Sprite through AddInfo, and set to null in
	/// free_option before Resources.UnloadUnusedAssets.
	/// </summary>
	static Texture2D		tex0,tex1,tex2,tex3,tex4;
	static Texture2D		stattex0,stattex1,stattex2;
	static bool				Rebond;
	/// <summary>
	/// Per-arrow state used by ManageButton and DoPageChangeButtonInput. Enable hides or shows an
	/// arrow; Rebound requires the finger to leave the arrow's touch zone before it can fire again;
	/// Alpha fades the arrow in from 0.
	/// </summary>
	public static bool		ButtonLeftEnable;
	public static bool		ButtonRightEnable;
	public static bool		ButtonLeftRebound;
	public static bool		ButtonRightRebound;
	public static float		ButtonLeftAlpha;
	public static float		ButtonRightAlpha;
    /// <summary>
    /// +1 while moving forward a page and -1 while moving back. It picks the slide direction, the
    /// next state index (±1) and the sign of the sky scroll during a transition.
    /// </summary>
    public static float     PageMovement;
   	/// <summary>
   	/// Camera rotations captured when a page change starts; the transition interpolates between
   	/// them by PageLerpValue, 30 degrees of yaw either way.
   	/// </summary>
   	public static Quaternion LerpFromSkyRotation, LerpToSkyRotation;
	/// <summary>
	/// Progress of the current page slide, from 0 to 1. It grows by 2 * tf per frame, so a slide
	/// takes about half a second, and it stays at 1 until the next change resets it.
	/// </summary>
	public static float		PageLerpValue;
	/// <summary>
	/// Index, 0 to 7, of the UsbControllerRemap entry being assigned during remapping; it also
	/// picks the key sprite and its slot in buttonCurrentPositions.
	/// </summary>
	public static int		currentMappingKey;
	/// <summary>
	/// Key index last accepted by remapping, or -1 after StartJoypadRemapping; its 1048576 bit
	/// picks the Digital or Analog label.
	/// </summary>
	static int				lastKeyId;
	/// <summary>
	/// Seconds left to show the AlreadyMapped label. It is set to 1.5 on a duplicate key, lowered
	/// by tf each frame and clamped at 0; key scanning pauses while it is positive.
	/// </summary>
	static float			alreadyMappedTimer;
	/// <summary>
	/// Set to 1 second when a remapped key is accepted. Animation state 2 waits for it to reach 0
	/// before sliding the key sprite out.
	/// </summary>
	static float			flashTimer;
	
	/// <summary>
	/// Smoothed copy of TheJoyScript.AnalogDir; only its z is used, as the phone sprite's angle.
	/// </summary>
	static Vector3			showingCalibrationDirection = Vector3.zero;
	
	/// <summary>
	/// Screen position of each of the 8 key sprites during remapping, one per UsbControllerRemap
	/// entry; allocated in init_option and filled by StartJoypadRemapping.
	/// </summary>
	static Vector3[]		buttonCurrentPositions;
	/// <summary>
	/// Remapping animation step for the current key: 0 slides the key sprite in, 1 waits for a key
	/// press, 2 flashes, 3 slides it out and moves on to the next key.
	/// </summary>
	static int				buttonAnimationState;
	/// <summary>
	/// Current screen state. Even values (Sound, Controls, Online, GameOptions, Misc) are pages
	/// that take input; odd values are transitions that draw two pages. The arrows step the index
	/// by one into a transition, and the transition steps it once more in the same direction to
	/// land on a page, so the enum order must alternate this way.
	/// </summary>
	static OptionState		currentOptionState;
	/// <summary>
	/// Offset of each page, indexed 0 Sound, 1 Controls, 2 Online, 3 GameOptions, 4 Misc. Draw and
	/// input methods add their element offsets to these, so a page's hit zones slide with it.
	/// </summary>
	static Vector3[]      	statePositions;
	/// <summary>
	/// Four scratch colours shared by every draw helper. Any call can overwrite all of them, so a
	/// value must be used before the next draw call.
	/// </summary>
	static Color[]			colors;
	/// <summary>
	/// Selected row on the current page, shared by all pages and reset to 0 whenever the page
	/// changes.
	/// </summary>
	static int				selectedLine;
	/// <summary>
	/// Pulsing tint for the selected row. Its r, g and b move together between 0.5 and 1 at
	/// lineFadeColorIncrement per second, with the sign flipping at each end.
	/// </summary>
	static Color			lineFadeColor;
	static float			lineFadeColorIncrement;
	/// <summary>
	/// Sprite is added as a component in init_option and destroyed in free_option. SpriteUI is
	/// GameController.SpriteOverlay and is only set to null here. SpritePlanet holds the planets
	/// and sun on the 3D camera.
	/// </summary>
	static SpriteRenderer	Sprite = null;
	static SpriteRenderer	SpriteUI = null;
	static SpriteRenderer	SpritePlanet = null;
	/// <summary>
	/// Copy of UsbControllerRemap made in init_option; it is restored if back is pressed during
	/// remapping.
	/// </summary>
	static int[]			UsbControllerRemapBackup = new int[8];
	/// <summary>
	/// Set by CheckInputControlsPage when a key is accepted; it moves the remapping animation from
	/// state 1 to 2.
	/// </summary>
	static bool				buttonWasPressedForRemapping = false;
	static bool				remappingButtons;
	/// <summary>
	/// Touch latch shared by all tap checks. A tap acts only while it is false and sets it true;
	/// update_option clears it only once no finger touches the 1280x800 screen, so one touch
	/// triggers at most one tap action.
	/// </summary>
	static bool				touchRebound;
	/// <summary>
	/// Frames left to show CalibrateFinished. It is held at 45 while calibration runs and counts
	/// down to 0 afterwards.
	/// </summary>
	static int				drawFinishedFrameCount;
	
	/// <summary>
	/// Layout assumes a 1280-wide virtual screen. Key sprites enter from 150 beyond the right edge
	/// and leave 150 beyond the left; pages slide a full 1280 either way.
	/// </summary>
	static Vector3			buttonOffScreenRightPosition = new Vector3( 1280f+150f, 540f, 1f );
	static Vector3			buttonOffScreenLeftPosition = new Vector3( 0f-150f, 540f, 1f );
	/// <summary>
	/// Japanese label sprites are drawn at 75% size.
	/// </summary>
	static Vector3			scaleJapaneseSprites = new Vector3( 0.75f, 0.75f, 1f );
	static Vector3			pageOffScreenLeftPosition = new Vector3( 0f-1280f, 0f, 1f );
	static Vector3			pageOffScreenRightPosition = new Vector3( 1280f, 0f, 1f );
	static Vector3			pageOnScreenPosition = new Vector3( 0f, 0f, 1f );
	
	/// <summary>
	/// Countdown for the sound preview. While it is positive, CheckInputSoundPage does not restart
	/// the music or replay the effect.
	/// </summary>
	static float			timeReplay=0f;
	static Color UnselectedLineColor = new Color(0.5f, 0.5f, 0.5f, 1f);
	
	
	// BUFFER FOR OPTIONS ENCRYPTION => MyToto
	static byte		[]			MyTotoBuf = new byte[16384];
	/// <summary>
	/// Read and write cursor into MyTotoBuf; every writerWrite and Read helper advances it, and
	/// ResetVtoto sets it back to 0. The buffer has a fixed 16384 bytes, and a write past that
	/// throws IndexOutOfRangeException into the surrounding try block.
	/// </summary>
	static int					Vtoto;

	/// <summary>
	/// Draws a black quad with a vertical alpha ramp: corners 2 and 3 on the row at y get alpha c1,
	/// and corners 0 and 1 on the row at y + ty get c2. update_option draws one bar from alpha 1 to
	/// 0 at the top of the screen and one from 0 to 1 at the bottom.
	/// </summary>
	private static void gouraud_bar(float x,float y,float tx,float ty,float c1,float c2) {
		Vector3[] P=new Vector3[4];
		Color[] coul=new Color[4];

		P[2].x = x;
		P[2].y = y;
		P[2].z = 0f;

		P[3].x = x+tx;
		P[3].y = y;
		P[3].z = 0f;
	
		P[0].x = x;
		P[0].y = y+ty;
		P[0].z = 0f;

		P[1].x = x+tx;
		P[1].y = y+ty;
		P[1].z = 0f;

		coul[2].r = 0f; coul[2].g = 0f; coul[2].b = 0f; coul[2].a = c1;
		coul[3] = coul[2];
		coul[0] = coul[2]; coul[0].a = c2;
		coul[1] = coul[0];
		// Layer 5 is untextured alpha at queue 3995, below the sprite layers.
		Sprite.SetRenderingParametersIndex(5);
		Sprite.Insert2DBox(P, coul);
	}


	/// <summary>
	/// Builds the options scene and resets every static the other methods read. It must run before
	/// update_option, because the renderers, colors, statePositions and buttonCurrentPositions are
	/// created only here. Sky colour, planets and renderers are set up before the state variables
	/// that start the screen on the Sound page with both arrows faded out.
	/// </summary>
	static public void init_option()
	{
		int i;
		PauseScript.BackHasBeenPressed = false;
		GameController.VblCounter_Display = 0;
		GameController.VblCounterFloat = 0;
		GameController.SpeedFade = -0.8f;


		// The remap table is backed up before any page can change it, so a back press during
		// remapping restores the values from entry to the screen.
		for( i = 0 ; i < 8 ; i++ )
		{
			UsbControllerRemapBackup[ i ] = GameController.DataOption.UsbControllerRemap[ i ];
		}

		MaterialManager.ResetMaterialManager();
		
		
		// The camera starts at the origin with 50 degrees of yaw and clears only depth, so the sky
		// sphere forms the background.
		GameController.TheCamera.transform.position = Vector3.zero;
		GameController.TheCamera.transform.rotation = Quaternion.Euler( 0, 50f, 0 );
		GameController.TheCamera.camera.clearFlags = CameraClearFlags.Depth;
		tex0 = (Texture2D)Resources.Load("OptionsTexture0", typeof(Texture2D));
		tex1 = (Texture2D)Resources.Load("OptionsTexture1", typeof(Texture2D));
		tex2 = (Texture2D)Resources.Load("OptionsTexture2", typeof(Texture2D));
		tex3 = (Texture2D)Resources.Load("OptionsTexture3", typeof(Texture2D));
		tex4 = (Texture2D)Resources.Load("OptionsTexture4", typeof(Texture2D));
		stattex0 = (Texture2D)Resources.Load("StatTexture0", typeof(Texture2D));
		stattex1 = (Texture2D)Resources.Load("StatTexture1", typeof(Texture2D));
		stattex2 = (Texture2D)Resources.Load("StatTexture2", typeof(Texture2D));
		SkySphere = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("SkySphereLevel0"), new Vector3(0f, 0f, 0f), Quaternion.identity);
		// The current offset is kept so scrolling continues from the material's own value.
		SkySphereUV = SkySphere.renderer.material.GetTextureOffset("_BlendTex");
		
		// The same blue is the Lerp target in update_option, so the sky settles on it after any
		// colour change.
		Color skycol = new Color( 0.38039216f, 0.59607846f, 0.9607843f, 1f);
		SkySphere.renderer.material.color = skycol;
		SkySphereAjoutColor = skycol;

		
		// Ten layers; SetRenderingParametersIndex(n) picks entry n. Layers 0 to 3 are textured
		// alpha at queues 3996 to 3999, and layer 4 is the untextured progress fill at 4000.
		// Layers 5 to 7 are untextured at 3995 to 3997 for bars, highlights and progress frames.
		// Layers 8 and 9 are textured at 4003 and 4004; the page arrows use 8 so they draw on top.
		SpriteRenderer.RenderingParameters[] Param = new SpriteRenderer.RenderingParameters[10];
		Param[0].blending = SpriteRenderer.Blending.Alpha;
		Param[0].renderQueue = 3000 + 996;
		Param[0].autoResetList = true;
		Param[1].blending = SpriteRenderer.Blending.Alpha;
		Param[1].renderQueue = 3000 + 997;
		Param[1].autoResetList = true;
		Param[2].blending = SpriteRenderer.Blending.Alpha;
		Param[2].renderQueue = 3000 + 998;
		Param[2].autoResetList = true;
		Param[3].blending = SpriteRenderer.Blending.Alpha;
		Param[3].renderQueue = 3000 + 999;
		Param[3].autoResetList = true;
		Param[4].blending = SpriteRenderer.Blending.NoTextureAlpha;
		Param[4].renderQueue = 3000 + 1000;
		Param[4].autoResetList = true;
		Param[5].blending = SpriteRenderer.Blending.NoTextureAlpha;
		Param[5].renderQueue = 3000 + 995;
		Param[5].autoResetList = true;
		Param[6].blending = SpriteRenderer.Blending.NoTextureAlpha;
		Param[6].renderQueue = 3000 + 996;
		Param[6].autoResetList = true;
		Param[7].blending = SpriteRenderer.Blending.NoTextureAlpha;
		Param[7].renderQueue = 3000 + 997;
		Param[7].autoResetList = true;
		Param[8].blending = SpriteRenderer.Blending.Alpha;
		Param[8].renderQueue = 3000 + 1003;
		Param[8].autoResetList = true;
		Param[9].blending = SpriteRenderer.Blending.Alpha;
		Param[9].renderQueue = 3000 + 1004;
		Param[9].autoResetList = true;

		// Eight slots, one per UsbControllerRemap entry.
		buttonCurrentPositions = new Vector3[ 8 ];
		
		
		// Capacity of 256 sprites. The stat sprite info is added before the options sprite info,
		// and all page labels draw through this renderer.
		Sprite = GameController.TheCamera2D.AddComponent<SpriteRenderer>();
		Sprite.Initialize(SpriteRenderer.CameraType.CameraType2D, 256, Param, 2);
		Sprite.AddInfo(statSpriteInfo.spriteInfo, new Texture2D[]{stattex0, stattex1, stattex2});
		Sprite.AddInfo(OptionsSpriteInfo.spriteInfo, new Texture2D[]{tex0, tex1, tex2, tex3, tex4});
		GameController.LensFlareLight.light.enabled = true;
		GameController.LensFlareLight.active = true;
		
		// Planets and the sun are inserted only once, here, with autoResetList false, while every
		// Sprite layer is filled again by each update_option call.
		SpriteRenderer.RenderingParameters[] Param2 = new SpriteRenderer.RenderingParameters[1];
		Param2[0].blending = SpriteRenderer.Blending.Alpha;
		Param2[0].renderQueue = 2002;
		Param2[0].autoResetList = false;
		SpritePlanet = GameController.TheCamera.AddComponent<SpriteRenderer>();
		SpritePlanet.Initialize(SpriteRenderer.CameraType.CameraType3DCameraSpace, 8, Param2, 2);
		SpritePlanet.AddInfo(planets0SpriteInfo.spriteInfo, new Texture2D[]{GameController.GCO.planetlevel0});
		SpritePlanet.SetRenderingParametersIndex(0);
		
		int ia;
		float ya = 30f;
		Quaternion Qa;
		Vector3 Pa;
		float taille;
		// Seven planets. Yaw starts at 30 degrees and advances 20 to 40 degrees each time. Height
		// is random in [-0.5, 0.5) and is pushed 0.2 further from zero before normalising, and
		// distance is 7500 to 15000. The sprite index 1 + (ia & 2) gives 1, 1, 3, 3, 1, 1, 3 for
		// ia 0 to 6.
		for(ia=0;ia<7;ia++) {
			Qa = Quaternion.AngleAxis( ya, Vector3.up );
			Pa = Qa * Vector3.forward;
			Pa.y = UnityEngine.Random.value - 0.5f;
			if(Pa.y>0) Pa.y+= 0.2f;
			if(Pa.y<0) Pa.y-=0.2f;
			Pa.Normalize();
			
			taille = UnityEngine.Random.value;
			taille = 0.5f+taille*0.5f;
			taille*=15000f;
			
			Pa *= taille;
			
			ya += 20f + 20f * UnityEngine.Random.value;
			Vector3 dimsi=new Vector3(8f, 8f, 1f);
			SpritePlanet.Insert3DSpriteCameraSpace(Pa, dimsi, 1+(ia&2));
		}
		
		// Sun at 10 degrees of yaw, at or slightly below the horizon (y in (-0.2, 0]), 12000 away,
		// using planet sprite 0. The lens flare is placed at 90% of that vector.
		ya = 10f;
		Qa = Quaternion.AngleAxis( ya, Vector3.up );
		Pa = Qa * Vector3.forward;
		Pa.y = -UnityEngine.Random.value*0.2f;
		Pa.Normalize();
			
		Pa *= 12000f;
		Vector3 sunSize=new Vector3(8f, 8f, 1f);
		SpritePlanet.Insert3DSpriteCameraSpace(Pa, sunSize, 0);
		
		GameController.LensFlarePosition = Pa*0.9f;
		if(GameController.LensFlareLight) {
			GameController.LensFlareLight.light.enabled = true;
			GameController.LensFlareLight.active = true;
		}
		
		// Sets up the shared overlay before it is read into SpriteUI; free_option releases it with
		// -1.
		GameController.GCO.PreInstallSpriteOverlay( 1000 );
		
		SpriteUI = GameController.SpriteOverlay;

		Rebond = true;
        touchRebound = false;
		// JoyRebond starts with every bit set, the same latch the CheckInput methods set with |=
		// after acting on a direction bit.
		GameController.Joy = 0;
		GameController.JoyRebond = 0xffffffff;
		GameController.InitPhaseGameDone = true;
        
        currentOptionState = OptionState.Sound;
        selectedLine = 0;
        lineFadeColor = Color.white;
        lineFadeColorIncrement = -1f;
        remappingButtons = false;
        
        currentMappingKey = 0;
        // Vector3.one makes the phone sprite start at 90 degrees and ease toward the live tilt.
        showingCalibrationDirection = Vector3.one;
        
        
        // Sound starts on screen and the four other pages wait off the right edge.
        statePositions = new Vector3[ 5 ];
        for( i = 0 ; i < 5 ; i++ ) statePositions[ i ] = pageOffScreenRightPosition;
        statePositions[ 0 ] = pageOnScreenPosition;
        colors = new Color[ 4 ];
        colors[ 0 ] = Color.white;
        colors[ 1 ] = Color.white;
        colors[ 2 ] = Color.white;
        colors[ 3 ] = Color.white;
        
        // Arrows start enabled at alpha 0, so ManageButton fades them in and ignores touches until
        // alpha reaches 0.5.
        ButtonRightEnable = true;
        ButtonLeftEnable = true;
        ButtonRightRebound = true;
        ButtonLeftRebound = true;
        ButtonLeftAlpha = 0f;
        ButtonRightAlpha = 0f;
        PageMovement = 1f;
        PageLerpValue = 0f;
        
        timeReplay=0f;
        alreadyMappedTimer = 0f;
        flashTimer = 0f;
		
	}

	/// <summary>
	/// Draws one arrow and reports a tap on it, at most once per touch. Alpha eases toward 1.1 by
	/// tf * 2 and is clamped at 1, so it reaches 1 in finite time. Touches count only once alpha is
	/// at least 0.5. When buttonRebound is false, a touch in the 96x96 zone centred on position
	/// returns true and sets the latch; the latch clears when the finger leaves the zone.
	/// </summary>
	static public bool ManageButton(SpriteRenderer S, Vector3 position, ref float alpha, ref bool buttonRebound, int layer, int spr, float tf) {
		bool pressed = false;
		
		alpha = Mathf.Lerp(alpha, 1.1f, tf*2f);
		
		// Triangle wave over 64 frames. The counter masked to 0..63 is folded to 0..31..0, divided
		// by 32 and mapped to 0.5..0.98. Example: a counter of 40 folds to 23, gives 0.719, and
		// the multiplier is 0.859.
		float blink = ((GameController.VblCounter_Display)&63);
		if(blink>31f) blink=63f-blink;
		blink/=32f;
		blink = 0.5f + 0.5f*blink;
		
		if(alpha>=1f)
			alpha=1f;

        if(alpha >= 0.5f) {
			if(buttonRebound) {
				if( TheJoyScript.TouchZone( (int)position.x - 48, (int)position.y - 48, 96, 96 ) == false )
				{
					buttonRebound = false;
				}
			} else {
				if( TheJoyScript.TouchZone( (int)position.x - 48, (int)position.y - 48, 96, 96 ) == true )
				{
					pressed = true;
					buttonRebound = true;
				}
			}		
		}
		
		S.SetRenderingParametersIndex(layer);
		S.Insert2DSprite(position, new Color(1f, 1f, 1f, alpha*blink), spr);
		
		return pressed;
	}
  
	/// <summary>
	/// Runs once per frame between init_option and free_option. It reads input, draws the header
	/// bars and the current page or transition, and lets that page take input. Then it ages the
	/// timers and the touch latch, advances the slide or the idle sky motion, updates the
	/// selected-row pulse and click sound, handles the arrows, and clears the back flag last.
	/// </summary>
	static public void update_option()
	{
		float tf = GameController.DeltaTimeFloat;
		
		uint Joy=GameController.runjoy();

		// Jump to next Option  
		bool doJump=false;

		// Set when the current page kept its selected line
		bool lineUnchanged=false;

		// Called every frame, so it sees any ScreenResolution value the Misc page has just
		// changed.
		GameController.ApplyScreenResolution( true );
		
		if(GameController.LensFlareLight!=null) {
			// The flare light follows the camera, offset by the stored flare vector and the planet
			// renderer's camera offset, so it stays on the sun sprite.
			GameController.LensFlareLight.transform.position=GameController.TheCamera.camera.transform.position+GameController.LensFlarePosition+SpritePlanet.RelCameraPosOffset;
		}
		
		gouraud_bar (-10f, -10f, 1300f, 90f, 1f, 0f);
		gouraud_bar (-10f, 720f, 1300f, 90f, 0f, 1f);

		Sprite.SetRenderingParametersIndex(0);

		// Lerp factor is CALIBRATE_LERP_PERCENTAGE * tf.
		showingCalibrationDirection = Vector3.Lerp( showingCalibrationDirection, TheJoyScript.AnalogDir, CALIBRATE_LERP_PERCENTAGE * tf );
		
		// Page input is blocked while keys are being remapped, and below also while calibration
		// runs and during a page slide.
		bool allowInput = true && remappingButtons == false;
		bool calibrationIsRunning = false;
		int indexPageFadeOut = 0;
		int indexPageFadeIn = 0;
		
		// A positive CalibrationFrameCpt means calibration is running. The matrix is copied into
		// DataOption every frame it runs, and drawFinishedFrameCount is held at 45.
		if( TheJoyScript.CalibrationFrameCpt > 0 )
		{
			allowInput = false;
			calibrationIsRunning = true;
			drawFinishedFrameCount = 45;
			GameController.DataOption.Calibration = TheJoyScript.CalibrationMatrix;
		}
		
		// Decremented after the hold, so the finished label shows for 44 frames once calibration
		// stops; the clamp keeps it at 0 afterwards.
		drawFinishedFrameCount -= 1;
		
		if( drawFinishedFrameCount < 0 )
		{
			drawFinishedFrameCount = 0;
		} 
		
		
		// Counts down every frame, whichever page is shown.
		timeReplay-=tf;

		// Page states draw with the highlight and read input. Transition states draw the outgoing
		// and incoming pages without highlight, leave lineUnchanged false, and record which
		// statePositions entries to slide.
		switch( currentOptionState )
		{
		case OptionState.Sound:
			DrawSoundPage( statePositions[ 0 ], lineFadeColor, UnselectedLineColor, allowInput );
			lineUnchanged = CheckInputSoundPage( statePositions[ 0 ], Joy, ref GameController.JoyRebond, ref touchRebound );
			break;
			
		case OptionState.SoundControls:
			DrawSoundPage( statePositions[ 0 ], lineFadeColor, UnselectedLineColor, false );
			DrawControlsPage( statePositions[ 1 ], lineFadeColor, UnselectedLineColor, false, calibrationIsRunning, false );
			indexPageFadeIn = 1;
			indexPageFadeOut = 0;
			doJump = true;
			break;

		case OptionState.Controls:
			DrawControlsPage( statePositions[ 1 ], lineFadeColor, UnselectedLineColor, allowInput, calibrationIsRunning, buttonWasPressedForRemapping );
			lineUnchanged = CheckInputControlsPage( statePositions[ 1 ], Joy, ref GameController.JoyRebond, ref touchRebound );
			break;
			
		case OptionState.ControlsOnline:
			DrawControlsPage( statePositions[ 1 ], lineFadeColor, UnselectedLineColor, false, calibrationIsRunning, false );
			DrawOnlinePage( statePositions[ 2 ], lineFadeColor, UnselectedLineColor, false );
			indexPageFadeIn = 2;
			indexPageFadeOut = 1;
			doJump = true;
			break;
			
		case OptionState.Online:
			DrawOnlinePage( statePositions[ 2 ], lineFadeColor, UnselectedLineColor, allowInput );
			lineUnchanged = CheckInputOnlinePage( statePositions[ 2 ], Joy, ref GameController.JoyRebond, ref touchRebound );
			break;
			
		case OptionState.OnlineGameOptions:
			DrawOnlinePage( statePositions[ 2 ], lineFadeColor, UnselectedLineColor, false );
			DrawGameOptionsPage( statePositions[ 3 ], lineFadeColor, UnselectedLineColor, false );
			indexPageFadeIn = 3;
			indexPageFadeOut = 2;
			doJump = true;
			break;

		case OptionState.GameOptions:
			DrawGameOptionsPage( statePositions[ 3 ], lineFadeColor, UnselectedLineColor, allowInput );
			lineUnchanged = CheckInputGameOptionsPage( statePositions[ 3 ], Joy, ref GameController.JoyRebond, ref touchRebound );
			break;
			
		case OptionState.GameOptionsMisc:
			DrawGameOptionsPage( statePositions[ 3 ], lineFadeColor, UnselectedLineColor, false );
			DrawMiscPage( statePositions[ 4 ], lineFadeColor, UnselectedLineColor, false );
			indexPageFadeIn = 4;
			indexPageFadeOut = 3;
			doJump = true;
			break;
			
		case OptionState.Misc:
			DrawMiscPage( statePositions[ 4 ], lineFadeColor, UnselectedLineColor, allowInput );
			lineUnchanged = CheckInputMiscPage( statePositions[ 4 ], Joy, ref GameController.JoyRebond, ref touchRebound );
			break;
		}
		

		// Both timers are lowered by tf and clamped at 0, so a check of less than or equal to 0
		// means expired.
		alreadyMappedTimer -= tf;
		if( alreadyMappedTimer <= 0f )
		{
			alreadyMappedTimer = 0f;
		}
		
		flashTimer -= tf;
		if( flashTimer <= 0f )
		{
			flashTimer = 0f;
		}
		

		// The touch latch is released only when no touch lands anywhere on the 1280x800 area.
		if( touchRebound == true )
		{
			if( TheJoyScript.TouchZone( 0, 0, 1280, 800 ) == false ) touchRebound = false;
		}

		// During a transition, PageLerpValue reaches 1 after about 0.5 s, and the state then steps
		// once more in the PageMovement direction. Forward from Sound: the arrow sets
		// SoundControls (1), and 1 + 1 lands on Controls (2). Backward from Controls: the arrow
		// sets SoundControls with PageMovement -1, and 1 - 1 lands on Sound.
		if( doJump == true )
		{
			allowInput = false;
		
			PageLerpValue += 2f * tf;
			if( PageLerpValue >= 1f )
			{
				PageLerpValue = 1f;
				
				int index = (int)currentOptionState;
				
				if( PageMovement == 1 )
				{
					currentOptionState = (OptionState)(index+1);
				}
				else
				{
					currentOptionState = (OptionState)(index-1);
				}
			}
			
			if( PageMovement == 1 )
			{
				// Forward, the outgoing page moves from 0 to -1280 and the incoming page from 1280
				// to 0. Backward swaps the roles, because indexPageFadeIn then names the page that
				// is leaving to the right.
				statePositions[ indexPageFadeOut ] = Vector3.Lerp( pageOnScreenPosition, pageOffScreenLeftPosition, PageLerpValue );
				statePositions[ indexPageFadeIn ] = Vector3.Lerp( pageOffScreenRightPosition, pageOnScreenPosition, PageLerpValue );
			}
			else
			{
				statePositions[ indexPageFadeIn ] = Vector3.Lerp( pageOnScreenPosition, pageOffScreenRightPosition, PageLerpValue );
				statePositions[ indexPageFadeOut ] = Vector3.Lerp( pageOffScreenLeftPosition, pageOnScreenPosition, PageLerpValue );
			}
			
			
			// Camera yaw eases across the 30 degrees set up by DoPageChangeButtonInput.
			GameController.TheCamera.transform.rotation = Quaternion.Lerp( LerpFromSkyRotation, LerpToSkyRotation, PageLerpValue );

			
			// Color.Lerp clamps its factor, so while PageMovement is +1 (a negative factor) the
			// colour stays as it is, and while it is -1 it eases toward the blue at 2.5 * tf.
			SkySphereAjoutColor = Color.Lerp( SkySphereAjoutColor, new Color( 0.38039216f, 0.59607846f, 0.9607843f, 1f ), tf * 2.5f * -PageMovement );
            SkySphere.renderer.material.SetTextureOffset("_BlendTex", SkySphereUV);
			SkySphere.renderer.material.color = SkySphereAjoutColor;
            // During a slide the blend texture scrolls at 0.03 per second, forward or back with
            // PageMovement, and the loops keep x inside (-1, 1).
            SkySphereUV.x -= tf * -PageMovement * 0.03f;
            while (SkySphereUV.x <= -1.0f) SkySphereUV.x += 1.0f;
            while (SkySphereUV.x >= 1.0f) SkySphereUV.x -= 1.0f;
		}
		else
		{
			// When no slide is running, the camera turns slowly about the up axis and the sky
			// scrolls at a tenth of the slide speed.
			GameController.TheCamera.transform.RotateAround( Vector3.up, -0.02f * tf);
			
			SkySphereAjoutColor = Color.Lerp( SkySphereAjoutColor, new Color( 0.38039216f, 0.59607846f, 0.9607843f, 1f ), tf * 2.5f );
            SkySphere.renderer.material.SetTextureOffset("_BlendTex", SkySphereUV);
			SkySphere.renderer.material.color = SkySphereAjoutColor;
            SkySphereUV.x -= tf * 0.003f;
            while (SkySphereUV.x <= -1.0f) SkySphereUV.x += 1.0f;
            while (SkySphereUV.x >= 1.0f) SkySphereUV.x -= 1.0f;
		}
		
		// While the row stays the same, the tint pulses. At -1 per second it falls from 1 to 0.5
		// in half a second, flips, and rises back, a one-second cycle. The chained assignment adds
		// to b and copies the result into g and r.
		if( lineUnchanged == true )
		{
			lineFadeColor.r = lineFadeColor.g = lineFadeColor.b += lineFadeColorIncrement * tf;
			if( lineFadeColor.r >= 1f )
			{
				lineFadeColor.r = lineFadeColor.g = lineFadeColor.b = 1f;
				lineFadeColorIncrement = -lineFadeColorIncrement;
			}
			if( lineFadeColor.r <= 0.5f )
			{
				lineFadeColor.r = lineFadeColor.g = lineFadeColor.b = 0.5f;
				lineFadeColorIncrement = -lineFadeColorIncrement;
			}
		}
		else
		{
			// Was just pressed ?
			if( allowInput )
			{
				// Click sound only for a real row change; during a slide allowInput is false, so
				// the reset below is silent.
				GameController.PlayExtra2D( 0, GameController.GCO.SOUND_button, 0.5f, 1f );
			}
			lineFadeColor.r = lineFadeColor.g = lineFadeColor.b = 1f;
			lineFadeColorIncrement = -1f;
		}
		
		// Arrows and back are handled only when no slide, remapping or calibration is in progress.
		if( allowInput == true )
		{
			DoPageChangeButtonInput( tf, Joy );
		}
		

		// Cleared at the end of every frame, so a back press counts only in the frame it arrives.
		PauseScript.BackHasBeenPressed = false;
	}

	// Draw a page for the main options ( sound )
	static public void DrawSoundPage( Vector3 atPosition, Color selectedLineColor, Color unselectedLineColor, bool withSelectedLine )
	{
		// Sound page: header, then Music (row 0) and SFX (row 1) labels with volume bars. Each
		// element offset is added to atPosition and subtracted after drawing, so the next element
		// starts again from the page origin. The bar offsets here must match those in
		// CheckInputSoundPage, or the touch zones drift from the bars.
		Sprite.SetRenderingParametersIndex(0);
		SpriteUI.SetRenderingParametersIndex(0);
		
		atPosition.x += 1280f / 2f;
		atPosition.y += 120 / 2f;
		
		if( GameController.DataOption.Language == 0 )
		{
			// Headers are centred horizontally at y 60; JA headers use the 0.75 scale.
			Sprite.Insert2DSprite( atPosition, (int)OptionSprites.SoundHeaderEN );
		}
		else
		{
			Sprite.Insert2DSprite( atPosition, scaleJapaneseSprites, (int)OptionSprites.SoundHeaderJA );
		}
		
		atPosition.x -= 1280f / 2f;
		atPosition.y -= 120 / 2f;
		
		
		atPosition.x += 250f;
		atPosition.y += 300f;
		int spriteId = (int)OptionSprites.MusicVolumeEN;
		if( GameController.DataOption.Language == 1 )
		{
			spriteId = (int)OptionSprites.MusicVolumeJA;
		}
		// A row is highlighted only when the page takes input and selectedLine names it; 550 / 2
		// is the half-width of the highlight.
		DrawSpriteBoxWrapped( atPosition, selectedLineColor, unselectedLineColor, withSelectedLine && selectedLine == 0, 550f / 2f, spriteId );
		atPosition.x -= 250f;
		atPosition.y -= 300f;
		

		atPosition.x += 265f;
		atPosition.y += 500f;
		spriteId = (int)OptionSprites.SFXVolumeEN;
		if( GameController.DataOption.Language == 1 )
		{
			spriteId = (int)OptionSprites.SFXVolumeJA;
		}
		DrawSpriteBoxWrapped( atPosition, selectedLineColor, unselectedLineColor, withSelectedLine && selectedLine == 1, 500f / 2f, spriteId );
		atPosition.x -= 265f;
		atPosition.y -= 500f;

		atPosition.x += 500f;
		atPosition.y += 254f;
		// Bars take DataOption volumes from 0 to 1; DrawProgressBar fills 590 * volume pixels.
		DrawProgressBar( atPosition, selectedLineColor, unselectedLineColor, withSelectedLine && selectedLine == 0, GameController.DataOption.MusicVolume );
		atPosition.x -= 500f;
		atPosition.y -= 254f;
		Sprite.SetRenderingParametersIndex(5);
		

		atPosition.x += 500f;
		atPosition.y += 454f;
		DrawProgressBar( atPosition, selectedLineColor, unselectedLineColor, withSelectedLine && selectedLine == 1, GameController.DataOption.SfxVolume );
		atPosition.x -= 505f;
		atPosition.y -= 459f;
	}
	
	/// <summary>
	/// Controls page: control mode (row 0), invert Y (row 1), tilt sensitivity bar (row 2), and a
	/// row 3 that depends on ControlType. Type 0 shows the calibrate button and the phone tilt
	/// preview, type 2 shows Configure Keys or the remapping animation, and type 1 shows nothing.
	/// During remapping this method also advances buttonAnimationState, so drawing and key scanning
	/// in CheckInputControlsPage work together every frame.
	/// </summary>
	static public void DrawControlsPage( Vector3 atPosition, Color selectedLineColor, Color unselectedLineColor, bool withSelectedLine, bool calibrationRunning, bool buttonWasPressed )
	{
		Sprite.SetRenderingParametersIndex(0);
		SpriteUI.SetRenderingParametersIndex(0);
		
		atPosition.x += 1280f / 2f;
		atPosition.y += 120 / 2f;
		
		if( GameController.DataOption.Language == 0 )
		{
			Sprite.Insert2DSprite( atPosition, (int)OptionSprites.ControlsHeaderEN );
		}
		else
		{
			Sprite.Insert2DSprite( atPosition, scaleJapaneseSprites, (int)OptionSprites.ControlsHeaderJA );
		}
		
		atPosition.x -= 1280f / 2f;
		atPosition.y -= 120 / 2f;

		

		atPosition.x += 275f;
		atPosition.y += 240f;
		int spriteId = (int)OptionSprites.ControlModeEN;
		if( GameController.DataOption.Language == 1 )
		{
			spriteId = (int)OptionSprites.ControlModeJA;
		}
		DrawSpriteBoxWrapped( atPosition, selectedLineColor, unselectedLineColor, withSelectedLine && selectedLine == 0, 550f / 2f, spriteId );
		atPosition.x -= 275f;
		atPosition.y -= 240f;
		

		// Stays -1 if ControlType is outside 0 to 2.
		spriteId = -1;
		if( GameController.DataOption.ControlType == 0 )
		{
			spriteId = (int)OptionSprites.GyroAndVPadEN;
			if( GameController.DataOption.Language == 1 )
			{
				spriteId = (int)OptionSprites.GyroAndVPadJA;
			}
		}
		if( GameController.DataOption.ControlType == 1 )
		{
			spriteId = (int)OptionSprites.VPadOnlyEN;
			if( GameController.DataOption.Language == 1 )
			{
				spriteId = (int)OptionSprites.VPadOnlyJA;
			}
		}
		if( GameController.DataOption.ControlType == 2 )
		{
			spriteId = (int)OptionSprites.ExternalControllerEN;
			if( GameController.DataOption.Language == 1 )
			{
				spriteId = (int)OptionSprites.ExternalControllerJA;
			}
		}
		
		atPosition.x += 900f;
		atPosition.y += 240f;
		// colors[0] is reset to white and then tinted, so each value sprite pulses with its row's
		// label.
		colors[ 0 ].r = colors[ 0 ].g = colors[ 0 ].b = colors[ 0 ].a = 1f;
		if( withSelectedLine == true && selectedLine == 0 )
		{
			colors[ 0 ] *= selectedLineColor;
		}
		else
		{
			colors[ 0 ] *= unselectedLineColor;
		}
		if( GameController.DataOption.Language == 1 )
		{
			Sprite.Insert2DSprite( atPosition, scaleJapaneseSprites, colors[ 0 ], spriteId );
		}
		else
		{
			Sprite.Insert2DSprite( atPosition, colors[ 0 ], spriteId );
		}
		atPosition.x -= 900f;
		atPosition.y -= 240f;




		int onId = 0;
		int offId = 0;
		
		if( GameController.DataOption.Language == 0 )
		{
			onId = (int)OptionSprites.OnEN;
			offId = (int)OptionSprites.OffEN;
		}
		else
		{
			onId = (int)OptionSprites.OnJA;
			offId = (int)OptionSprites.OffJA;
		}

		atPosition.x += 275f;
		atPosition.y += 350f;
		spriteId = (int)OptionSprites.InvertYAxisEN;
		if( GameController.DataOption.Language == 1 )
		{
			spriteId = (int)OptionSprites.InvertYAxisJA;
		}
		DrawSpriteBoxWrapped( atPosition, selectedLineColor, unselectedLineColor, withSelectedLine && selectedLine == 1, 550f / 2f, spriteId );
		atPosition.x -= 275f;
		atPosition.y -= 350f;
		

		// The sprite shows On when ReverseYAxis is true and Off otherwise.
		spriteId = ( GameController.DataOption.ReverseYAxis == false ? offId : onId );
		atPosition.x += 900f;
		atPosition.y += 330f;
		colors[ 0 ].r = colors[ 0 ].g = colors[ 0 ].b = colors[ 0 ].a = 1f;
		if( withSelectedLine == true && selectedLine == 1 )
		{
			colors[ 0 ] *= selectedLineColor;
		}
		else
		{
			colors[ 0 ] *= unselectedLineColor;
		}
		if( GameController.DataOption.Language == 1 )
		{
			Sprite.Insert2DSprite( atPosition, scaleJapaneseSprites, colors[ 0 ], spriteId );
		}
		else
		{
			Sprite.Insert2DSprite( atPosition, colors[ 0 ], spriteId );
		}
		atPosition.x -= 900f;
		atPosition.y -= 330f;
		


		atPosition.x += 255f;
		atPosition.y += 450f;
		spriteId = (int)OptionSprites.TiltSensitivityEN;
		if( GameController.DataOption.Language == 1 )
		{
			spriteId = (int)OptionSprites.TiltSensitivityJA;
		}
		DrawSpriteBoxWrapped( atPosition, selectedLineColor, unselectedLineColor, withSelectedLine && selectedLine == 2, 550f / 2f, spriteId );
		atPosition.x -= 255f;
		atPosition.y -= 450f;
		

		atPosition.x += 575f;
		atPosition.y += 405f;
		DrawProgressBar( atPosition, selectedLineColor, unselectedLineColor, withSelectedLine && selectedLine == 2, GameController.DataOption.TiltSensivity );
		atPosition.x -= 575f;
		atPosition.y -= 405f;
		

		Vector3 spriteSize;
		if( GameController.DataOption.ControlType == 0 )
		{
			// The calibrate button is hidden while calibration runs and while the finished label
			// counts down; the status labels take its place.
			if( calibrationRunning == false && drawFinishedFrameCount == 0 )
			{
				atPosition.x += 1280f / 2f;
				atPosition.y += 550f;
				spriteId = (int)OptionSprites.GyroCalibrateEN;
				if( GameController.DataOption.Language == 1 )
				{
					spriteId = (int)OptionSprites.GyroCalibrateJA;
				}
				
				colors[ 0 ].r = colors[ 0 ].g = colors[ 0 ].b = colors[ 0 ].a = 1f;
				if( withSelectedLine == true && selectedLine == 3 )
				{
					colors[ 0 ] *= selectedLineColor;
				}
				else if( calibrationRunning == false )
				{
					colors[ 0 ] *= unselectedLineColor;
				}
				DrawSpriteBoxWrapped( atPosition, selectedLineColor, colors[ 0 ], withSelectedLine && selectedLine == 3, 550f / 2f, spriteId );
				
				atPosition.x -= 1280f / 2f;
				atPosition.y -= 550f;
			}
			
			// z from -1 to 1 maps to -90 to 90 degrees; for example z = -0.5 gives -45.
			float calibrationAngle = showingCalibrationDirection.z * 90f;
			spriteSize.x = spriteSize.y = 0.65f;
			spriteSize.z = 1f;


			atPosition.x += ( 1280f / 2f ) + 40;
			atPosition.y += 680f;
			colors[ 0 ].r = colors[ 0 ].g = colors[ 0 ].b = colors[ 0 ].a = 1f;
			if( withSelectedLine == true && selectedLine == 3 )
			{
				colors[ 0 ] *= selectedLineColor;
			}
			else if( calibrationRunning == false )
			{
				colors[ 0 ] *= unselectedLineColor;
			}
			Sprite.SetRenderingParametersIndex(0);
			Sprite.Insert2DSprite( atPosition, spriteSize, colors[ 0 ], calibrationAngle, (int)OptionSprites.CalibratePhone );
			
			atPosition.x -= ( 1280f / 2f ) + 40;
			atPosition.y -= 680f;
		
			atPosition.x += 555f;
			atPosition.y += 680f;
			
			Sprite.Insert2DSprite( atPosition, spriteSize, colors[ 0 ], (int)OptionSprites.CalibrateHalfCircle );
			
			atPosition.x -= 555f;
			atPosition.y -= 680f;		
		

		
			// The in-progress label blinks in 10-frame steps: counts 1 to 9 show it, 10 to 19 hide
			// it, 20 to 29 show it, and so on.
			if( calibrationRunning == true && ( ( TheJoyScript.CalibrationFrameCpt / 10 ) & 1 ) == 0 )
			{
				atPosition.x += 1280f / 2f;
				atPosition.y += 550f;
				spriteId = (int)OptionSprites.CalibrateInProgressEN;
				if( GameController.DataOption.Language == 1 )
				{
					spriteId = (int)OptionSprites.CalibrateInProgressJA;
				}
				
				colors[ 0 ].r = 1f;
				colors[ 0 ].g = colors[ 0 ].b = 0f;
				colors[ 0 ].a = 1f;
				Sprite.Insert2DSprite( atPosition, spriteSize, colors[ 0 ], spriteId );
				
				atPosition.x -= 1280f / 2f;
				atPosition.y -= 550f;
			}
			
			if( calibrationRunning == false && drawFinishedFrameCount > 0 )
			{
				atPosition.x += 1280f / 2f;
				atPosition.y += 550f;
				spriteId = (int)OptionSprites.CalibrateFinishedEN;
				if( GameController.DataOption.Language == 1 )
				{
					spriteId = (int)OptionSprites.CalibrateFinishedJA;
				}
				
				colors[ 0 ].r = colors[ 0 ].b = 0f;
				colors[ 0 ].g = 1f;
				colors[ 0 ].a = 1f;
				Sprite.Insert2DSprite( atPosition, spriteSize, colors[ 0 ], spriteId );
				
				atPosition.x -= 1280f / 2f;
				atPosition.y -= 550f;
			}
		}

		if( GameController.DataOption.ControlType == 2 )
		{
			if( remappingButtons == false )
			{
				atPosition.x += 1280f / 2f;
				atPosition.y += 550f;
				spriteId = (int)OptionSprites.ConfigureKeysEN;
				if( GameController.DataOption.Language == 1 )
				{
					spriteId = (int)OptionSprites.ConfigureKeysJA;
				}
				
				colors[ 0 ].r = colors[ 0 ].g = colors[ 0 ].b = colors[ 0 ].a = 1f;
				DrawSpriteBoxWrapped( atPosition, selectedLineColor, colors[ 0 ], withSelectedLine && selectedLine == 3, 550f / 2f, spriteId );
				
				atPosition.x -= 1280f / 2f;
				atPosition.y -= 550f;
			}
			
			// Remapping view. The bit label flashes every other frame during animation state 2,
			// and AlreadyMapped shows while its timer runs. The current key sprite is then moved
			// by the animation state machine and drawn on SpriteUI.
			if( remappingButtons == true )
			{
				bool halfDone = false;
				
				if( buttonAnimationState == 2 )
				{
					halfDone = true;
				}
				
				if( halfDone == true && ( ( GameController.VblCounter_Display & 1 ) == 0 ) )
				{
					spriteSize.x = spriteSize.y = 1f;
					spriteSize.z = 1f;
					if( GameController.DataOption.Language == 1 ) spriteSize = scaleJapaneseSprites;
					colors[ 0 ].r = colors[ 0 ].g = colors[ 0 ].b = colors[ 0 ].a = 1f;
					
					// With the 1048576 bit of lastKeyId clear, buttonIsAnalog is true and the
					// Digital label is drawn; with the bit set, the Analog label is drawn.
					bool buttonIsAnalog = ( ( lastKeyId & 1048576 ) == 0 );
					
					spriteId = (int)OptionSprites.AnalogEN;
					if( GameController.DataOption.Language == 1 )
					{
						spriteId = (int)OptionSprites.AnalogJA;
					}
					
					if( buttonIsAnalog )
					{
						spriteId = (int)OptionSprites.DigitalEN;
						if( GameController.DataOption.Language == 1 )
						{
							spriteId = (int)OptionSprites.DigitalJA;
						}
					}
					
					Sprite.SetRenderingParametersIndex(0);
					atPosition.x += 1280f / 2f;
					atPosition.y += 645f;
					Sprite.Insert2DSprite( atPosition, spriteSize, colors[ 0 ], spriteId );
					atPosition.x -= 1280f / 2f;
					atPosition.y -= 645f;
				}
				
				if( alreadyMappedTimer > 0.0 )
				{
					spriteSize.x = spriteSize.y = 1f;
					spriteSize.z = 1f;
					if( GameController.DataOption.Language == 1 ) spriteSize = scaleJapaneseSprites;
					colors[ 0 ].r = colors[ 0 ].g = colors[ 0 ].b = colors[ 0 ].a = 1f;

					spriteId = (int)OptionSprites.AlreadyMappedEN;
					if( GameController.DataOption.Language == 1 )
					{
						spriteId = (int)OptionSprites.AlreadyMappedJA;
					}
					
					Sprite.SetRenderingParametersIndex(0);
					atPosition.x += 1280f / 2f;
					atPosition.y += 645f;
					Sprite.Insert2DSprite( atPosition, spriteSize, colors[ 0 ], spriteId );
					atPosition.x -= 1280f / 2f;
					atPosition.y -= 645f;
				}

				spriteSize.x = spriteSize.y = 0.75f;
				spriteSize.z = 1f;
				atPosition.x += 1280f / 2f;
				atPosition.y += 545f;
				colors[ 0 ].r = colors[ 0 ].g = colors[ 0 ].b = colors[ 0 ].a = 1f;
				if( withSelectedLine == true && selectedLine == 3 )
				{
					colors[ 0 ] *= selectedLineColor;
				}
				else
				{
					colors[ 0 ] *= unselectedLineColor;
				}
				
				// Key sprite per remap slot. Slots 4 to 7 reuse sprite 106 rotated by 0, 180, 90
				// and 270 degrees, and slots 6 and 7 sit 50 below or above the others. yOffset is
				// undone when atPosition is restored at the end.
				int spriteKeyId = 96;
				float spriteAngle = 0f;
				float yOffset = 0f;
		
				switch( currentMappingKey )
				{
				case 0:
					spriteKeyId = 96;
					break;
				case 1:
					spriteKeyId = 95;
					break;
				case 2:
					spriteKeyId = 108;
					break;
				case 3:
					spriteKeyId = 97;
					break;
				case 4:
					spriteKeyId = 106;
					break;
				case 5:
					spriteKeyId = 106;
					spriteAngle = 180f;
					break;
				case 6:
					spriteKeyId = 106;
					spriteAngle = 90f;
					yOffset = 50f;
					atPosition.y += 50f;
					break;
				case 7:
					spriteKeyId = 106;
					spriteAngle = 270f;
					yOffset = -50f;
					atPosition.y += -50f;
					break;
				}

				// Case 0 moves 20% of the remaining distance per frame and snaps once within 1
				// pixel in x. Case 1 waits for buttonWasPressed. Case 2 waits for flashTimer. Case
				// 3 slides out at 40% per frame; then it either ends remapping after slot 7 or
				// moves to the next slot and restarts at case 0.
				switch( buttonAnimationState )
				{
				case 0:
					buttonCurrentPositions[ currentMappingKey ] = Vector3.Lerp( buttonCurrentPositions[ currentMappingKey ], atPosition, 0.2f );
					if( Mathf.Abs( buttonCurrentPositions[ currentMappingKey ].x - atPosition.x ) <= 1.0f )
					{
						buttonCurrentPositions[ currentMappingKey ] = atPosition;
						buttonAnimationState += 1;
					}
					break;
				case 1:
					if( buttonWasPressed == true )
					{
						buttonAnimationState += 1;
						flashTimer = 1f;
					}
					break;
				case 2:
					if( flashTimer <= 0.0 )
					{
						buttonAnimationState += 1;
					}
					break;
				case 3:
					// The shared off-screen target is moved by yOffset only for this Lerp and put
					// back at once, so the static field keeps its value across frames.
					buttonOffScreenLeftPosition.y += yOffset;
					buttonCurrentPositions[ currentMappingKey ] = Vector3.Lerp( buttonCurrentPositions[ currentMappingKey ], buttonOffScreenLeftPosition, 0.4f );
					buttonOffScreenLeftPosition.y -= yOffset;
					if( Mathf.Abs( buttonCurrentPositions[ currentMappingKey ].x - buttonOffScreenLeftPosition.x ) <= 1.0f )
					{
						if( currentMappingKey >= 7 )
						{
							remappingButtons = false;
						}
						else
						{
							currentMappingKey += 1;
							buttonAnimationState = 0;
							buttonWasPressedForRemapping = false;
						}
					}
					break;
				}
				SpriteUI.Insert2DSprite( buttonCurrentPositions[ currentMappingKey ], spriteSize, colors[ 0 ], spriteAngle, spriteKeyId );
				

				atPosition.x -= 1280f / 2f;
				atPosition.y -= 545f + yOffset;
			}
		}
	}
	
	/// <summary>
	/// Online page: splash screen toggle (row 0), online score toggle (row 1), and country (row 2).
	/// The country row shows sprite 252 + Country, a half-transparent sprite 155 behind the name,
	/// and the name drawn letter by letter from CountryName.
	/// </summary>
	static public void DrawOnlinePage( Vector3 atPosition, Color selectedLineColor, Color unselectedLineColor, bool withSelectedLine )
	{
		Sprite.SetRenderingParametersIndex(0);
		SpriteUI.SetRenderingParametersIndex(0);
		
		atPosition.x += 1280f / 2f;
		atPosition.y += 120 / 2f;
		
		if( GameController.DataOption.Language == 0 )
		{
			Sprite.Insert2DSprite( atPosition, (int)OptionSprites.OnlineHeaderEN );
		}
		else
		{
			Sprite.Insert2DSprite( atPosition, scaleJapaneseSprites, (int)OptionSprites.OnlineHeaderJA );
		}
		
		atPosition.x -= 1280f / 2f;
		atPosition.y -= 120 / 2f;
		
		
		
		
		int onId = 0;
		int offId = 0;
		
		
		if( GameController.DataOption.Language == 0 )
		{
			onId = (int)OptionSprites.OnEN;
			offId = (int)OptionSprites.OffEN;
		}
		else
		{
			onId = (int)OptionSprites.OnJA;
			offId = (int)OptionSprites.OffJA;
		}
		
		
		int spriteId;


		//splash
		atPosition.x += 285f;
		atPosition.y += 240f;
		spriteId = (int)OptionSprites.SplashScreenEN;
		if( GameController.DataOption.Language == 1 )
		{
			spriteId = (int)OptionSprites.SplashScreenJA;
		}
		DrawSpriteBoxWrapped( atPosition, selectedLineColor, unselectedLineColor, withSelectedLine && selectedLine == 0, 550f / 2f, spriteId );
		atPosition.x -= 285f;
		atPosition.y -= 240f;
		
		
		// Shows On when SkipSplashScreen is false; the toggle displays the opposite of the stored
		// flag.
		spriteId = ( GameController.DataOption.SkipSplashScreen == false ? onId : offId );
		atPosition.x += 900f;
		atPosition.y += 220f;
		colors[ 0 ].r = colors[ 0 ].g = colors[ 0 ].b = colors[ 0 ].a = 1f;
		if( withSelectedLine == true && selectedLine == 0 )
		{
			colors[ 0 ] *= selectedLineColor;
		}
		else
		{
			colors[ 0 ] *= unselectedLineColor;
		}
		if( GameController.DataOption.Language == 1 )
		{
			Sprite.Insert2DSprite( atPosition, scaleJapaneseSprites, colors[ 0 ], spriteId );
		}
		else
		{
			Sprite.Insert2DSprite( atPosition, colors[ 0 ], spriteId );
		}
		atPosition.x -= 900;
		atPosition.y -= 220;

		
		//score
		atPosition.x += 285f;
		atPosition.y += 375f;
		spriteId = (int)OptionSprites.OnlineScoreEN;
		if( GameController.DataOption.Language == 1 )
		{
			spriteId = (int)OptionSprites.OnlineScoreJA;
		}
		DrawSpriteBoxWrapped( atPosition, selectedLineColor, unselectedLineColor, withSelectedLine && selectedLine == 1, 530f / 2f, spriteId );

		atPosition.x -= 285f;
		atPosition.y -= 375f;
		
		// Shows On when LocalPlay is false.
		spriteId = ( GameController.DataOption.LocalPlay == false ? onId : offId );
		atPosition.x += 900f;
		atPosition.y += 355f;
		colors[ 0 ].r = colors[ 0 ].g = colors[ 0 ].b = colors[ 0 ].a = 1f;
		if( withSelectedLine == true && selectedLine == 1 )
		{
			colors[ 0 ] *= selectedLineColor;
		}
		else
		{
			colors[ 0 ] *= unselectedLineColor;
		}
		if( GameController.DataOption.Language == 1 )
		{
			Sprite.Insert2DSprite( atPosition, scaleJapaneseSprites, colors[ 0 ], spriteId );
		}
		else
		{
			Sprite.Insert2DSprite( atPosition, colors[ 0 ], spriteId );
		}
		atPosition.x -= 900;
		atPosition.y -= 355;

	
		
		//country
		atPosition.x += 360f;
		atPosition.y += 500f;
		spriteId = (int)OptionSprites.CountryEN;
		if( GameController.DataOption.Language == 1 )
		{
			spriteId = (int)OptionSprites.CountryJA;
		}
		DrawSpriteBoxWrapped( atPosition, selectedLineColor, unselectedLineColor, withSelectedLine && selectedLine == 2, 350f / 2f, spriteId );
		atPosition.x -= 360f;
		atPosition.y -= 500f;
		
		SpriteUI.SetRenderingParametersIndex(0);
		Vector3 spriteSize;
		spriteSize.x = spriteSize.y = 2f;
		spriteSize.z = 1f;
		atPosition.x += 625f;
		atPosition.y += 450f;
		colors[ 0 ].r = colors[ 0 ].g = colors[ 0 ].b = colors[ 0 ].a = 1f;
		if( withSelectedLine == true && selectedLine == 2 )
		{
			colors[ 0 ] *= selectedLineColor;
		}
		else
		{
			colors[ 0 ] *= unselectedLineColor;
		}
		// Country holds a sprIdx from CountryName, not an array position.
		SpriteUI.Insert2DSprite( atPosition, spriteSize, colors[ 0 ], 252 + GameController.DataOption.Country );
		atPosition.x -= 625f;
		atPosition.y -= 450f;
		
		atPosition.x += 651f;
		atPosition.y += 475f;
		// Layer 1 sorts after layer 0, at queue 3997 instead of 3996.
		SpriteUI.SetRenderingParametersIndex(1);
		colors[ 0 ].r = colors[ 0 ].g = colors[ 0 ].b = 1f;
		colors[ 0 ].a = 0.5f;
		if( withSelectedLine == true && selectedLine == 2 )
		{
			colors[ 0 ] *= selectedLineColor;
		}
		else
		{
			colors[ 0 ] *= unselectedLineColor;
		}
		SpriteUI.Insert2DSprite( atPosition, colors[ 0 ], 155 );
		SpriteUI.SetRenderingParametersIndex(0);
		atPosition.x -= 651f;
		atPosition.y -= 475f;

		atPosition.x += 710f;
		atPosition.y += 485f;
		int c, l, localL, localA;


		// Letters are placed 28 pixels apart. Sprite 156 + 33 + (char - 'A') gives 189 for 'A' and
		// 191 for 'C'; a space gives 156 and '/' gives 171. If Country is not in CountryName, the
		// lookup returns -1 and CountryName[-1] throws IndexOutOfRangeException.
		for( l = GetNameListIdxForSpriteId( GameController.DataOption.Country ), localL = 0; localL < CountryName[ l ].name.Length; localL++ )
		{
			atPosition.x += 28 * localL;
			localA = (int)CountryName[ l ].name[ localL ];
			c = 33 + ( localA - (int)'A' );
			SpriteUI.Insert2DSprite( atPosition, colors[ 0 ], 156 + c );
			atPosition.x -= 28 * localL;
		}
		
		atPosition.x -= 710f;
		atPosition.y -= 485f;
	}
	
	/// <summary>
	/// Game Options page: difficulty (row 0) and language (row 1). Values are drawn by adding the
	/// stored setting to the first sprite of a consecutive run in OptionSprites.
	/// </summary>
	static public void DrawGameOptionsPage( Vector3 atPosition, Color selectedLineColor, Color unselectedLineColor, bool withSelectedLine )
	{
		Sprite.SetRenderingParametersIndex(0);
		SpriteUI.SetRenderingParametersIndex(0);
		
		atPosition.x += 1280f / 2f;
		atPosition.y += 120 / 2f;
		
		if( GameController.DataOption.Language == 0 )
		{
			Sprite.Insert2DSprite( atPosition, (int)OptionSprites.GameOptionsHeaderEN );
		}
		else
		{
			Sprite.Insert2DSprite( atPosition, scaleJapaneseSprites, (int)OptionSprites.GameOptionsHeaderJA );
		}
		
		atPosition.x -= 1280f / 2f;
		atPosition.y -= 120 / 2f;
		
		
		atPosition.x += 250f;
		atPosition.y += 300f;
		int spriteId = (int)OptionSprites.DifficultyEN;
		if( GameController.DataOption.Language == 1 )
		{
			spriteId = (int)OptionSprites.DifficultyJA;
		}
		DrawSpriteBoxWrapped( atPosition, selectedLineColor, unselectedLineColor, withSelectedLine && selectedLine == 0, 550f / 2f, spriteId );
		atPosition.x -= 250f;
		atPosition.y -= 300f;
		
		
		atPosition.x += 900f;
		atPosition.y += 294f;
		colors[ 0 ].r = colors[ 0 ].g = colors[ 0 ].b = colors[ 0 ].a = 1f;
		if( withSelectedLine == true && selectedLine == 0 )
		{
			colors[ 0 ] *= selectedLineColor;
		}
		else
		{
			colors[ 0 ] *= unselectedLineColor;
		}
		// DifficultyLevel 1 or 2 selects NormalEN or HardEN, or the JA equivalents.
		spriteId = (int)OptionSprites.EasyEN;
		if( GameController.DataOption.Language == 1 )
		{
			spriteId = (int)OptionSprites.EasyJA;
		}
		if( GameController.DataOption.Language == 1 )
		{
			Sprite.Insert2DSprite( atPosition, scaleJapaneseSprites, colors[ 0 ], spriteId + GameController.DataOption.DifficultyLevel );
		}
		else
		{
			Sprite.Insert2DSprite( atPosition, colors[ 0 ], spriteId + GameController.DataOption.DifficultyLevel );
		}
		atPosition.x -= 900f;
		atPosition.y -= 294f;



		atPosition.x += 265f;
		atPosition.y += 525f;
		spriteId = (int)OptionSprites.LanguageEN;
		if( GameController.DataOption.Language == 1 )
		{
			spriteId = (int)OptionSprites.LanguageJA;
		}
		DrawSpriteBoxWrapped( atPosition, selectedLineColor, unselectedLineColor, withSelectedLine && selectedLine == 1, 550f / 2f, spriteId );
		atPosition.x -= 265f;
		atPosition.y -= 525f;
		

		atPosition.x += 900f;
		atPosition.y += 519f;
		colors[ 0 ].r = colors[ 0 ].g = colors[ 0 ].b = colors[ 0 ].a = 1f;
		if( withSelectedLine == true && selectedLine == 1 )
		{
			colors[ 0 ] *= selectedLineColor;
		}
		else
		{
			colors[ 0 ] *= unselectedLineColor;
		}
		// Language 0 gives EnglishEN (124) and Language 1 gives JapaneseEN (125); only the scale
		// changes with the language.
		spriteId = (int)OptionSprites.EnglishEN;
		if( GameController.DataOption.Language == 1 )
		{
			Sprite.Insert2DSprite( atPosition, scaleJapaneseSprites, colors[ 0 ], spriteId + GameController.DataOption.Language );
		}
		else
		{
			Sprite.Insert2DSprite( atPosition, colors[ 0 ], spriteId + GameController.DataOption.Language );
		}
		atPosition.x -= 900f;
		atPosition.y -= 519f;
	}
	
	/// <summary>
	/// Misc page: one row, screen resolution, whose value is FullEN or FullJA + ScreenResolution.
	/// </summary>
	static public void DrawMiscPage( Vector3 atPosition, Color selectedLineColor, Color unselectedLineColor, bool withSelectedLine )
	{
		Sprite.SetRenderingParametersIndex(0);
		SpriteUI.SetRenderingParametersIndex(0);
		
		atPosition.x += 1280f / 2f;
		atPosition.y += 120 / 2f;
		
		if( GameController.DataOption.Language == 0 )
		{
			Sprite.Insert2DSprite( atPosition, (int)OptionSprites.MiscHeaderEN );
		}
		else
		{
			Sprite.Insert2DSprite( atPosition, scaleJapaneseSprites, (int)OptionSprites.MiscHeaderJA );
		}
		
		atPosition.x -= 1280f / 2f;
		atPosition.y -= 120 / 2f;
		
		
		
		atPosition.x += 350f;
		atPosition.y += 300f;
		int spriteId = (int)OptionSprites.ScreenResolutionEN;
		if( GameController.DataOption.Language == 1 )
		{
			spriteId = (int)OptionSprites.ScreenResolutionJA;
		}
		DrawSpriteBoxWrapped( atPosition, selectedLineColor, unselectedLineColor, withSelectedLine && selectedLine == 0, 550f / 2f, spriteId );
		atPosition.x -= 350f;
		atPosition.y -= 300f;
		
		
		atPosition.x += 900f;
		atPosition.y += 284f;
		colors[ 0 ].r = colors[ 0 ].g = colors[ 0 ].b = colors[ 0 ].a = 1f;
		if( withSelectedLine == true && selectedLine == 0 )
		{
			colors[ 0 ] *= selectedLineColor;
		}
		else
		{
			colors[ 0 ] *= unselectedLineColor;
		}
		spriteId = (int)OptionSprites.FullEN;
		if( GameController.DataOption.Language == 1 )
		{
			spriteId = (int)OptionSprites.FullJA;
		}
		if( GameController.DataOption.Language == 1 )
		{
			Sprite.Insert2DSprite( atPosition, scaleJapaneseSprites, colors[ 0 ], spriteId + GameController.DataOption.ScreenResolution );
		}
		else
		{
			Sprite.Insert2DSprite( atPosition, colors[ 0 ], spriteId + GameController.DataOption.ScreenResolution );
		}
		atPosition.x -= 900f;
		atPosition.y -= 284f;
	}
	
	/// <summary>
	/// Returns true when the selected row stayed the same this frame. The selected row's bar
	/// follows touch and direction bits 4 and 8. Tapping the other row's label or pressing bit 2 or
	/// bit 1 selects row 1 or row 0. Row 0 previews the music at the chosen volume; row 1 stops the
	/// music and replays an effect.
	/// </summary>
	static public bool CheckInputSoundPage( Vector3 atPosition, uint Joy, ref uint rebound, ref bool touchRebound )
	{
		bool lineChanged = false;
		
		// Music volume
		if( selectedLine == 0 )
		{
			// The bar offset matches DrawSoundPage, so the touch zone covers the drawn bar.
			atPosition.x += 500f;
			atPosition.y += 254f;
			GameController.DataOption.MusicVolume = CheckInputProgressBar( atPosition, Joy, ref rebound, GameController.DataOption.MusicVolume );
			atPosition.x -= 500f;
			atPosition.y -= 254f;
			

			atPosition.x += 265f;
			atPosition.y += 500f;
			CheckInputButtonBoxWrapped( atPosition, 1, ref lineChanged, ref touchRebound );
			atPosition.x -= 265f;
			atPosition.y -= 500f;
		}
		
		// Sfx volume
		if( selectedLine == 1 )
		{
			atPosition.x += 500f;
			atPosition.y += 454f;
			GameController.DataOption.SfxVolume = CheckInputProgressBar( atPosition, Joy, ref rebound, GameController.DataOption.SfxVolume );
			atPosition.x -= 500f;
			atPosition.y -= 454f;

			atPosition.x += 250f;
			atPosition.y += 300f;
			CheckInputButtonBoxWrapped( atPosition, 0, ref lineChanged, ref touchRebound );
			atPosition.x -= 250f;
			atPosition.y -= 300f;
		}
		
			
		// In case we need to change the line	
		if( ( Joy & 2u ) != 0 )
		{
			if( selectedLine != 1 )
			{
				selectedLine = 1;
				lineChanged = true;
				rebound |= 2u;
			}
		}
		
		if( ( Joy & 1u ) != 0 && selectedLine != 0 )
		{
			selectedLine = 0;
			lineChanged = true;
			rebound |= 1u;
		}
		// Zeroing the countdown on a row change makes the preview for the new row start in the
		// same frame.
		if( lineChanged ) timeReplay = 0f;
		if( selectedLine == 0 )
		{
			if( timeReplay <= 0f )
			{
				// Boss music starts only if it is not already current, so it is not restarted
				// every frame; its volume is refreshed while it plays.
				if( GameController.CurrentMusic != GameController.MUSIC.MUSIC_boss ) GameController.PlayMusic( GameController.MUSIC.MUSIC_boss, false );
			}
			
			if( GameController.IsMusicPlaying() )
            {
				GameController.UpdateMusicVolume();
			}
		}
		
		if( selectedLine == 1 )
		{
			// Row 1 silences the music so only the effect is heard.
			if( GameController.CurrentMusic != GameController.MUSIC.MUSIC_none ) GameController.PlayMusic( GameController.MUSIC.MUSIC_none, false );
			if( timeReplay <= 0f )
			{
				// The effect is replayed once the previous copy's clip length has elapsed.
				GameController.PlayExtra2D( GameController.GCO.SOUND_get_bonus, 0.5f, 1.5f );
				timeReplay = GameController.GCO.SOUND_get_bonus.length;
			}
		}

		return ( lineChanged == false );
	}
	
	/// <summary>
	/// Returns true when the selected row stayed the same. Outside remapping, tapping a row label
	/// selects that row and the selected row's value reacts to taps or direction bits; the
	/// lineChanged checks let only one change happen per frame. During remapping, back restores the
	/// saved table. Otherwise, in animation state 1 it scans for a new key and accepts it only if
	/// no earlier slot already holds it.
	/// </summary>
	static public bool CheckInputControlsPage( Vector3 atPosition, uint Joy, ref uint rebound, ref bool touchRebound )
	{
		bool lineChanged = false;
		
		if( remappingButtons == false )
		{
			if( selectedLine != 0 && lineChanged == false )
			{
				atPosition.x += 275f;
				atPosition.y += 240f;
				CheckInputButtonBoxWrapped( atPosition, 0, ref lineChanged, ref touchRebound );
				atPosition.x -= 275f;
				atPosition.y -= 240f;
			}

			if( selectedLine == 0 && lineChanged == false )
			{
				atPosition.x += 900f;
				atPosition.y += 240f;
				// Control mode cycles 0, 1, 2, 0 on a tap of the 600-wide zone or on bit 8, and in
				// reverse on bit 4; rebound is set for the bit that acted.
				bool controlModeChange = CheckInputButtonSpriteCentered( atPosition, ref touchRebound, 600 );
				if( controlModeChange == true || ( Joy & 12u ) != 0 )
				{
					if( controlModeChange == true )
					{
						GameController.DataOption.ControlType += 1;
						if( GameController.DataOption.ControlType >= 3 )
						{
							GameController.DataOption.ControlType = 0;
						}
					}
					if( ( Joy & 8u ) != 0 )
					{
						if( GameController.DataOption.ControlType == 2 ) GameController.DataOption.ControlType = 0;
						else GameController.DataOption.ControlType += 1;
						rebound |= 8u;
					}
					if( ( Joy & 4u ) != 0 )
					{
						if( GameController.DataOption.ControlType == 0 ) GameController.DataOption.ControlType = 2;
						else GameController.DataOption.ControlType -= 1;
						rebound |= 4u;
					}
				}
				atPosition.x -= 900f;
				atPosition.y -= 240f;
			}

			if( selectedLine != 1 && lineChanged == false )
			{
				atPosition.x += 275f;
				atPosition.y += 350f;
				CheckInputButtonBoxWrapped( atPosition, 1, ref lineChanged, ref touchRebound );
				atPosition.x -= 275f;
				atPosition.y -= 350f;
			}
			
			if( selectedLine == 1 && lineChanged == false )
			{
                atPosition.x += 900f;
                atPosition.y += 330f;
                // Either direction bit or a tap toggles the flag; both bits go into rebound.
                bool invertYChange = CheckInputButtonSpriteCentered( atPosition, ref touchRebound, 150 );
				if( invertYChange == true || ( Joy & 12u ) != 0 )
				{
					GameController.DataOption.ReverseYAxis = ( GameController.DataOption.ReverseYAxis == false );
					if( ( Joy & 12u ) != 0 )
					{
						rebound |= 12u;
					}
				}
				atPosition.x -= 900f;
				atPosition.y -= 330f;
			}
			
			if( selectedLine != 2 && lineChanged == false )
			{
				atPosition.x += 255f;
				atPosition.y += 450f;
				CheckInputButtonBoxWrapped( atPosition, 2, ref lineChanged, ref touchRebound );
				atPosition.x -= 255f;
				atPosition.y -= 450f;
			}
			
			if( selectedLine == 2 && lineChanged == false && remappingButtons == false )
			{
				atPosition.x += 575f;
				atPosition.y += 405f;
				GameController.DataOption.TiltSensivity = CheckInputProgressBar( atPosition, Joy, ref rebound, GameController.DataOption.TiltSensivity );
				atPosition.x -= 575f;
				atPosition.y -= 405f;
			}
			
			// Row 3 exists unless ControlType is 1. The label check is given selectedLine as the
			// target row, so a tap leaves the selection as it is but sets lineChanged, and that
			// starts calibration (type 0) or remapping (type 2).
			if( GameController.DataOption.ControlType != 1 )
			{
				if( selectedLine != 3 && lineChanged == false )
				{
					atPosition.x += 1280f / 2f;
					atPosition.y += 550f;
					CheckInputButtonBoxWrapped( atPosition, selectedLine, ref lineChanged, ref touchRebound );
					if( lineChanged == true && GameController.DataOption.ControlType == 0 )
					{
						TheJoyScript.CalibrateStart();
					}
					else if( lineChanged == true )
					{
						StartJoypadRemapping();
					}
					atPosition.x -= 1280f / 2f;
					atPosition.y -= 550f;
				}
			}
			

			// Keyboard row movement. The last row is 3, or 2 for ControlType 1. On row 2 with
			// ControlType 0 or 2, bit 2 starts the row-3 action instead of moving the selection;
			// otherwise bit 2 moves down one row and bit 1 moves up one, each stopping at the
			// ends.
			if( lineChanged == false )
			{
				int maximumLine = 3;
				
				if( GameController.DataOption.ControlType == 1 ) maximumLine -= 1;
				
				
				if( ( Joy & 2u ) != 0 )
				{
					if( GameController.DataOption.ControlType != 1 && selectedLine == 2 )
					{
						if( GameController.DataOption.ControlType == 0 )
						{
							TheJoyScript.CalibrateStart();
						}
						else
						{
							StartJoypadRemapping();
						}
						
						lineChanged = true;
						rebound |= 2u;
					}
				
					if( selectedLine < maximumLine && lineChanged == false )
					{
						selectedLine += 1;
						lineChanged = true;
						rebound |= 2u;
					}
				}

				if( ( Joy & 1u ) != 0 && selectedLine > 0 )
				{
					selectedLine -= 1;
					lineChanged = true;
					rebound |= 1u;
				}
			}
		}
		else
		{
			// Back during remapping ends it, returns to row 0 and copies UsbControllerRemapBackup
			// over the edited table. Clearing BackHasBeenPressed here keeps the same press from
			// also acting on the page arrows.
			if( PauseScript.BackHasBeenPressed )
			{
				PauseScript.BackHasBeenPressed = false;
				PauseScript.BackRebond = true;
				selectedLine = 0;
				remappingButtons = false;
				for( int i = 0 ; i < 8 ; i++ )
				{
					GameController.DataOption.UsbControllerRemap[ i ] = UsbControllerRemapBackup[ i ];
				}
			}

			// Keys are scanned only while the sprite waits (state 1) and no AlreadyMapped message
			// is showing. A key already stored in any slot below currentMappingKey is refused with
			// a 1.5 s message, and the slot stays open; an accepted key is stored, sounded and
			// flagged for the animation.
			if( buttonAnimationState == 1 && alreadyMappedTimer <= 0f )
			{
				int index;

				// Check for apperance of new key !
				index = TheJoyScript.ScanKeys();
				bool canReassign = true;
				
				if( index != -1 )
				{
					for( int i = 0 ; i < currentMappingKey && canReassign != false ; i++ )
					{
						if( GameController.DataOption.UsbControllerRemap[ i ] == index )
						{
							canReassign = false;
						}
					}
					if( canReassign == true )
					{
						GameController.PlayExtra2D( 0, GameController.GCO.SOUND_get_bonus2, 0.5f, 1f );
						
						lastKeyId = index;
						GameController.DataOption.UsbControllerRemap[ currentMappingKey ] = index;
						buttonWasPressedForRemapping = true;
					}
					else
					{
						alreadyMappedTimer = 1.5f;
					}
				}
			}
		}
		
		return ( lineChanged == false );
	}
	
	/// <summary>
	/// Returns true when the selected row stayed the same. Rows 0 and 1 toggle SkipSplashScreen and
	/// LocalPlay on a tap or either direction bit. Row 2 steps Country through CountryName order: a
	/// tap or bit 8 moves to the next entry, bit 4 to the previous. Bits 2 and 1 move between the
	/// three rows.
	/// </summary>
	static public bool CheckInputOnlinePage( Vector3 atPosition, uint Joy, ref uint rebound, ref bool touchRebound )
	{
		bool lineChanged = false;

		//splash
		if( selectedLine != 0 && lineChanged == false )
		{
			atPosition.x += 285f;
			atPosition.y += 240f;
			CheckInputButtonBoxWrapped( atPosition, 0, ref lineChanged, ref touchRebound );
			atPosition.x -= 285f;
			atPosition.y -= 240f;
		}
		
		if( selectedLine == 0 && lineChanged == false )
		{
			atPosition.x += 900f;
			atPosition.y += 220f;
			bool skipSplashChange = CheckInputButtonSpriteCentered( atPosition, ref touchRebound, 150 );
            if (skipSplashChange == true || (Joy & 12u) != 0)
            {
                GameController.DataOption.SkipSplashScreen = (GameController.DataOption.SkipSplashScreen == false);
				if( ( Joy & 12u ) != 0 )
				{
					rebound |= 12u;
				}
			}
			atPosition.x -= 900;
			atPosition.y -= 220;
		}
		
		//score
		if( selectedLine != 1 && lineChanged == false )
		{
			atPosition.x += 285f;
			atPosition.y += 375f;
			CheckInputButtonBoxWrapped( atPosition, 1, ref lineChanged, ref touchRebound );
			atPosition.x -= 285f;
			atPosition.y -= 375f;
		}
		
		if( selectedLine == 1 && lineChanged == false )
		{
			atPosition.x += 900f;
			atPosition.y += 355f;
			bool invertScoreChange = CheckInputButtonSpriteCentered( atPosition, ref touchRebound, 150 );
			if( invertScoreChange == true || ( Joy & 12u ) != 0 )
			{
				GameController.DataOption.LocalPlay = ( GameController.DataOption.LocalPlay == false );

				if( ( Joy & 12u ) != 0 )
				{
					rebound |= 12u;
				}
			}
			atPosition.x -= 900f;
			atPosition.y -= 355f;
		}
		
		if( selectedLine != 2 && lineChanged == false )
		{
			atPosition.x += 360f;
			atPosition.y += 500f;
			CheckInputButtonBoxWrapped( atPosition, 2, ref lineChanged, ref touchRebound );
			atPosition.x -= 360f;
			atPosition.y -= 500f;
		}
		
		if( selectedLine == 2 && lineChanged == false )
		{
			atPosition.x += 850f;
			atPosition.y += 485f;
			// The country zone is 400 wide, centred at x 850 over the name.
			bool countryChange = CheckInputButtonSpriteCentered( atPosition, ref touchRebound, 400 );
			if( countryChange == true || ( Joy & 12u ) != 0 )
			{
				if( countryChange == true )
				{
					GameController.DataOption.Country = ( byte )GetNextCountryForSpriteId( GameController.DataOption.Country );
				}
				if( ( Joy & 8u ) != 0 )
				{
					GameController.DataOption.Country = ( byte )GetNextCountryForSpriteId( GameController.DataOption.Country );
					rebound |= 8u;
				}
				if( ( Joy & 4u ) != 0 )
				{
					GameController.DataOption.Country = ( byte )GetPrevCountryForSpriteId( GameController.DataOption.Country );
					rebound |= 4u;
				}
			}
			atPosition.x -= 850f;
			atPosition.y -= 485f;
		}
		
        // In case we need to change the line	
        if (lineChanged == false) 
        {
            if( ( Joy & 2u ) != 0 )
            {
                // 3 - 1 is the last of the three row indices.
                if (selectedLine < 3 - 1)
                {
                    selectedLine += 1;
                    lineChanged = true;
                    rebound |= 2u;
                }
            }

            if ((Joy & 1u) != 0 && selectedLine > 0)
            {
                selectedLine -= 1;
                lineChanged = true;
                rebound |= 1u;
            }
        }
		
		return ( lineChanged == false );
	}

	/// <summary>
	/// Returns true when the selected row stayed the same. Difficulty cycles between 1 and
	/// maximumDifficulty: a tap or bit 8 goes up, wrapping to 1, and bit 4 goes down, wrapping to
	/// the maximum. Example: 2 plus a tap gives 3, which is over 2, so it becomes 1. Language flips
	/// between 0 and 1, and any other stored value becomes 0.
	/// </summary>
	static public bool CheckInputGameOptionsPage( Vector3 atPosition, uint Joy, ref uint rebound, ref bool touchRebound )
	{
		bool lineChanged = false;

		// Difficulty
		if( selectedLine != 0 && lineChanged == false )
		{
			atPosition.x += 250f;
			atPosition.y += 300f;
			CheckInputButtonBoxWrapped( atPosition, 0, ref lineChanged, ref touchRebound );
			atPosition.x -= 250f;
			atPosition.y -= 300f;
		}
		
		if( selectedLine == 0 && lineChanged == false )
		{
			atPosition.x += 900f;
			atPosition.y += 294f;
			bool difficultyChange = CheckInputButtonSpriteCentered( atPosition, ref touchRebound, 150 );
			if( difficultyChange == true || ( Joy & 12u ) != 0 )
			{
				int maximumDifficulty = 2;
				if( GameController.TegraMode == false )
				{
					maximumDifficulty = 2;
				}
				if( difficultyChange == true )
				{
					GameController.DataOption.DifficultyLevel += 1;
					if( GameController.DataOption.DifficultyLevel > maximumDifficulty )
					{
						GameController.DataOption.DifficultyLevel = 1;
					}
				}
				if( ( Joy & 8u ) != 0 )
				{
					if( GameController.DataOption.DifficultyLevel == maximumDifficulty ) GameController.DataOption.DifficultyLevel = 1;
					else GameController.DataOption.DifficultyLevel += 1;
					rebound |= 8u;
				}
				if( ( Joy & 4u ) != 0 )
				{
					if( GameController.DataOption.DifficultyLevel == 1 ) GameController.DataOption.DifficultyLevel = (byte)maximumDifficulty;
					else GameController.DataOption.DifficultyLevel -= 1;
					rebound |= 4u;
				}
			}
			atPosition.x -= 900f;
			atPosition.y -= 294f;
		}

		
		// Language
		if( selectedLine != 1 && lineChanged == false )
		{
			atPosition.x += 265f;
			atPosition.y += 525f;
			CheckInputButtonBoxWrapped( atPosition, 1, ref lineChanged, ref touchRebound );
			atPosition.x -= 265f;
			atPosition.y -= 525f;
		}
		
		if( selectedLine == 1 && lineChanged == false )
		{
			atPosition.x += 900f;
			atPosition.y += 519f;
			bool languageChange = CheckInputButtonSpriteCentered( atPosition, ref touchRebound, 250 );
			if( languageChange == true || ( Joy & 12u ) != 0 )
			{
				if( GameController.DataOption.Language == 0 )
				{
					GameController.DataOption.Language = 1;
				}
				else
				{
					GameController.DataOption.Language = 0;
				}
				if( ( Joy & 12u ) != 0 )
				{
					rebound |= 12u;
				}
			}
			atPosition.x -= 900f;
			atPosition.y -= 519f;
		}
		
        // In case we need to change the line	
        if (lineChanged == false)
        {
            if( ( Joy & 2u ) != 0 )
            {
                // 2 - 1 is the last of the two row indices.
                if (selectedLine < 2 - 1)
                {
                    selectedLine += 1;
                    lineChanged = true;
                    rebound |= 2u;
                }
            }

            if ((Joy & 1u) != 0 && selectedLine > 0)
            {
                selectedLine -= 1;
                lineChanged = true;
                rebound |= 1u;
            }
        }
		
		return ( lineChanged == false );	
	}
	
	/// <summary>
	/// Only one row, so the selection never changes and the method always returns true, keeping the
	/// pulse running. A tap on the 250-wide zone or bit 8 cycles ScreenResolution 0, 1, 2, 0, and
	/// bit 4 cycles the other way; for example, 2 with bit 8 gives 0 and 0 with bit 4 gives 2.
	/// </summary>
	static public bool CheckInputMiscPage( Vector3 atPosition, uint Joy, ref uint rebound, ref bool touchRebound )
	{
		bool lineChanged = false;
		
		atPosition.x += 900f;
		atPosition.y += 284f;
		if( selectedLine == 0 && lineChanged == false )
		{
			bool screenresolutionChange = CheckInputButtonSpriteCentered( atPosition, ref touchRebound, 250 );
			if( screenresolutionChange == true || ( Joy & 12u ) != 0 )
			{
				if( screenresolutionChange == true )
				{
					GameController.DataOption.ScreenResolution += 1;
					if( GameController.DataOption.ScreenResolution > 2 )
					{
						GameController.DataOption.ScreenResolution = 0;
					}
				}
				if( ( Joy & 8u ) != 0 )
				{
					if( GameController.DataOption.ScreenResolution == 2 ) GameController.DataOption.ScreenResolution = 0;
					else GameController.DataOption.ScreenResolution += 1;
					rebound |= 8u;
				}
				if( ( Joy & 4u ) != 0 )
				{
					if( GameController.DataOption.ScreenResolution == 0 ) GameController.DataOption.ScreenResolution = 2;
					else GameController.DataOption.ScreenResolution -= 1;
					rebound |= 4u;
				}
			}
		}
		atPosition.x -= 900f;
		atPosition.y -= 284f;
		
		return ( lineChanged == false );
		
	}
	
	/// <summary>
	/// Starts remapping from slot 0. All 8 key sprites are placed off the right edge (slot 6 at 50
	/// lower, slot 7 at 25 higher) and the animation restarts at slide-in. buttonCurrentPositions
	/// must already exist, so init_option must have run.
	/// </summary>
	static public void StartJoypadRemapping()
	{
		lastKeyId = -1;
		currentMappingKey = 0;
		buttonWasPressedForRemapping = false;
		remappingButtons = true;
		for( int i = 0 ; i < buttonCurrentPositions.Length ; i++ )
		{
			buttonCurrentPositions[ i ] = buttonOffScreenRightPosition;
			if( i == 6 ) buttonCurrentPositions[ i ].y += 50f;
			if( i == 7 ) buttonCurrentPositions[ i ].y -= 25f;
		}
		buttonAnimationState = 0;
	}
		
	/// <summary>
	/// Returns the updated 0..1 value. A touch in the zone from x to x + 620 and from y - 20 to y +
	/// 80 sets the value to (finger x - x - 10) / 590, clamped; a finger left of x + 10 leaves it
	/// as it was. Example: a bar at x 500 touched at 805 gives 295 / 590 = 0.5. Bits 4 and 8 step
	/// it by 0.05 and set both rebound bits, which are cleared when neither is held.
	/// </summary>
	static public float CheckInputProgressBar( Vector3 atPosition, uint Joy, ref uint rebound, float defVal )
	{
		int touchId = TheJoyScript.TouchZoneIndex( ( int )atPosition.x, ( int )atPosition.y - 20, 620, 100 );
		if( touchId != -1 )
		{
			float sliderValue = TheJoyScript.ListTouchFinger[ touchId ].x - atPosition.x - 10f;
			if( sliderValue >= 0f )
			{
				sliderValue /= 590f;
				defVal = Mathf.Clamp( sliderValue, 0f, 1f );
			}
		}

		if( ( Joy & 12u ) != 0 )
		{
			if( ( Joy & 4u ) != 0 ) {defVal-=0.05f;}
			if( ( Joy & 8u ) != 0 ) {defVal+=0.05f;}
			defVal=Mathf.Clamp(defVal, 0f, 1f);
			rebound |= 12u;
		}
		else
		{
			rebound &= ~12u;
		}
		
		return defVal;
	}

	/// <summary>
	/// Selects becomeThisLine when a new touch lands in a 425x75 zone reaching from 200 left of the
	/// label to 225 right of it, and from 60 above to 15 below it. Setting touchRebound makes a
	/// held finger fire only once.
	/// </summary>
	static public void CheckInputButtonBoxWrapped( Vector3 atPosition, int becomeThisLine, ref bool lineChanged, ref bool touchRebound )
	{
		bool inBound = TheJoyScript.TouchZone( ( int )atPosition.x - 200, ( int )atPosition.y - 60, 425, 75 );
		if( inBound == true && touchRebound == false )
		{
			touchRebound = true;
			selectedLine = becomeThisLine;
			lineChanged = true;
		}
	}
	
	/// <summary>
	/// True on a new touch inside a zone buttonWidth wide, centred on atPosition.x, from 60 above
	/// to 15 below. Example: width 150 at x 900 covers 825 to 975. The half-width uses integer
	/// division.
	/// </summary>
	static public bool CheckInputButtonSpriteCentered( Vector3 atPosition, ref bool touchRebound, int buttonWidth )
	{
		bool inBound = TheJoyScript.TouchZone( ( int )atPosition.x - ( buttonWidth / 2 ), ( int )atPosition.y - 60, buttonWidth, 75 );
		bool topReturn = false;
		if( inBound == true && touchRebound == false )
		{
			touchRebound = true;
			topReturn = true;
		}
		
		return topReturn;
	}
	
	// Draw functions
	static public void DrawProgressBar( Vector3 atPosition, Color selectedLineColor, Color unselectedLineColor, bool withSelectedLine, float perc )
	{
		// Four layered boxes: a black shadow 600x46 offset by 3 on layer 5, a grey frame 600x46 on
		// layer 6, a black inner box 590x36 inset by 5 on layer 7, and the fill on layer 4 above
		// them all. Shadow and frame are dimmed only when the row is not selected. The method
		// overwrites colors[0] to colors[3].
		Sprite.SetRenderingParametersIndex(5);
		atPosition.x += 3f;
		atPosition.y += 3f;
		colors[ 0 ].r = colors[ 0 ].g = colors[ 0 ].b = 0f;
		colors[ 0 ].a = 1f;
		if( withSelectedLine == false )
		{
			colors[ 0 ] *= unselectedLineColor;
		}
		Sprite.Insert2DBox( atPosition.x, atPosition.y, atPosition.z, 600f, 46f, colors[ 0 ] );
		atPosition.x -= 3f;
		atPosition.y -= 3f;
		
		Sprite.SetRenderingParametersIndex(6);
		colors[ 0 ].r = colors[ 0 ].g = colors[ 0 ].b = 160f / 255f;
		colors[ 0 ].a = 1f;
		if( withSelectedLine == false )
		{
			colors[ 0 ] *= unselectedLineColor;
		}
		Sprite.Insert2DBox( atPosition.x, atPosition.y, atPosition.z, 600f, 46f, colors[ 0 ] );

		Sprite.SetRenderingParametersIndex(7);
		atPosition.x += 5f;
		atPosition.y += 5f;
		colors[ 0 ].r = colors[ 0 ].g = colors[ 0 ].b = 0f;
		colors[ 0 ].a = 1f;
		if( withSelectedLine == false )
		{
			colors[ 0 ] *= unselectedLineColor;
		}
		Sprite.Insert2DBox( atPosition.x, atPosition.y, atPosition.z, 590f, 36f, colors[ 0 ] );
		atPosition.x -= 5f;
		atPosition.y -= 5f;
		
		Sprite.SetRenderingParametersIndex(4);
		atPosition.x += 5f;
		atPosition.y += 5f;   
		// The fill is w * perc wide with w = 590. Corners 0 and 2 are red, and corners 1 and 3 are
		// (perc, perc, 0), so a full bar grades from red to yellow. Example: perc 0.25 gives a
		// width of 147.5 and (0.25, 0.25, 0). At perc 0 nothing is drawn.
		float w = 592f - 2f;
		float size = w * perc;
		if( size > 0f )
		{
			colors[ 0 ].r = 1f;
			colors[ 0 ].g = 0f;
			colors[ 0 ].b = 0f;
			colors[ 0 ].a = 1f;
			colors[ 1 ].r = 1f * size / w;
			colors[ 1 ].g = 1f * size / w;
			colors[ 1 ].b = 0f;
			colors[ 1 ].a = 1f;
			colors[ 2 ].r = 1f;
			colors[ 2 ].g = 0f;
			colors[ 2 ].b = 0f;
			colors[ 2 ].a = 1f;
			colors[ 3 ].r = 1f * size / w;
			colors[ 3 ].g = 1f * size / w;
			colors[ 3 ].b = 0f;
			colors[ 3 ].a = 1f;
			if( withSelectedLine == true )
			{
				colors[ 0 ] *= selectedLineColor;
				colors[ 1 ] *= selectedLineColor;
				colors[ 2 ] *= selectedLineColor;
				colors[ 3 ] *= selectedLineColor;
			}
			else
			{
				colors[ 0 ] *= unselectedLineColor;
				colors[ 1 ] *= unselectedLineColor;
				colors[ 2 ] *= unselectedLineColor;
				colors[ 3 ] *= unselectedLineColor;
			}
			Sprite.Insert2DBox( atPosition.x, atPosition.y, atPosition.z, size, 36f, colors );
		}
		atPosition.x -= 5f;
		atPosition.y -= 5f;
	}

	/// <summary>
	/// Draws a row label, with a red highlight behind it when the row is selected. The highlight is
	/// two boxes 70 high, each width wide, raised 61 above the label. The first starts at x with
	/// alpha 1 on corners 0 and 2 and 0 on 1 and 3; the second starts at x - width with the pattern
	/// reversed. Both take the pulse tint. The label itself is dimmed when the row is not selected.
	/// </summary>
	static public void DrawSpriteBoxWrapped( Vector3 atPosition, Color selectedLineColor, Color unselectedLineColor, bool withSelectedLine, float width, int sprId)
	{
		if( withSelectedLine == true )
		{
			Sprite.SetRenderingParametersIndex(5);
			atPosition.y -= 61f;
			colors[ 0 ].r = 1f;
			colors[ 0 ].g = 0f;
			colors[ 0 ].b = 0f;
			colors[ 0 ].a = 1f;
			colors[ 1 ].r = 1f;
			colors[ 1 ].g = 0f;
			colors[ 1 ].b = 0f;
			colors[ 1 ].a = 0f;
			colors[ 2 ].r = 1f;
			colors[ 2 ].g = 0f;
			colors[ 2 ].b = 0f;
			colors[ 2 ].a = 1f;
			colors[ 3 ].r = 1f;
			colors[ 3 ].g = 0f;
			colors[ 3 ].b = 0f;
			colors[ 3 ].a = 0f;
			if( withSelectedLine == true )
			{
				colors[ 0 ] *= selectedLineColor;
				colors[ 1 ] *= selectedLineColor;
				colors[ 2 ] *= selectedLineColor;
				colors[ 3 ] *= selectedLineColor;
			}
			Sprite.Insert2DBox( atPosition.x, atPosition.y, atPosition.z, width, 70f, colors );
			colors[ 0 ].r = 1f;
			colors[ 0 ].g = 0f;
			colors[ 0 ].b = 0f;
			colors[ 0 ].a = 0f;
			colors[ 1 ].r = 1f;
			colors[ 1 ].g = 0f;
			colors[ 1 ].b = 0f;
			colors[ 1 ].a = 1f;
			colors[ 2 ].r = 1f;
			colors[ 2 ].g = 0f;
			colors[ 2 ].b = 0f;
			colors[ 2 ].a = 0f;
			colors[ 3 ].r = 1f;
			colors[ 3 ].g = 0f;
			colors[ 3 ].b = 0f;
			colors[ 3 ].a = 1f;
			if( withSelectedLine == true )
			{
				colors[ 0 ] *= selectedLineColor;
				colors[ 1 ] *= selectedLineColor;
				colors[ 2 ] *= selectedLineColor;
				colors[ 3 ] *= selectedLineColor;
			}
			Sprite.Insert2DBox( atPosition.x - width, atPosition.y, atPosition.z, width, 70f, colors );
			atPosition.y += 61f;
		}

		// Color is a struct, so a caller that passes colors[0] as unselectedLineColor keeps its
		// value even though colors[0] is overwritten here.
		Sprite.SetRenderingParametersIndex(0);
		colors[ 0 ].r = colors[ 0 ].g = colors[ 0 ].b = colors[ 0 ].a = 1f;
		if( withSelectedLine == false )
		{
			colors[ 0 ] *= unselectedLineColor;
		}
		if( GameController.DataOption.Language == 1 )
		{
			Sprite.Insert2DSprite( atPosition, scaleJapaneseSprites, colors[ 0 ], sprId );
		}
		else
		{
			Sprite.Insert2DSprite( atPosition, colors[ 0 ], sprId );
		}
	}
	
	// Next / previous page buttons, also driven by the joypad and the back key
	static private void DoPageChangeButtonInput( float tf, uint Joy )
	{
		// The arrows are hidden and ignored during transition states and remapping. Right is
		// sprite 52, and left is 53; both move 2 higher when ControlType is 2. Right fires on a
		// tap or Joy bits 16 or 512 and starts a forward slide. Left fires on a tap, bits 32 or
		// 256, or back: on Sound it starts the exit fade, elsewhere it starts a backward slide.
		// Nothing happens once WantExit is set.
		bool buttonsActive = true;
		
		if( currentOptionState == OptionState.SoundControls || currentOptionState == OptionState.ControlsOnline || currentOptionState == OptionState.OnlineGameOptions || currentOptionState == OptionState.GameOptionsMisc || remappingButtons )
		{
			buttonsActive = false;
		}
		
		if( buttonsActive )
		{
			if( ButtonRightEnable )
			{
				Vector3 rightPosition;
				rightPosition.x = 1190f;
				rightPosition.y = 710f;
				rightPosition.z = 1f;
				int spriteOffset = 0;
				if( GameController.DataOption.ControlType == 2 )
				{
					spriteOffset = 2;
				}
				if( ManageButton( Sprite, rightPosition, ref ButtonRightAlpha, ref ButtonRightRebound, 8, 52 + spriteOffset, tf ) || ( Joy & 16u ) != 0 || ( Joy & 512u ) != 0 )
				{
					if( GameController.WantExit == false )
					{
						int nextState = (int)currentOptionState;
						nextState += 1;
						GameController.PlayExtra2D( 0, GameController.GCO.SOUND_flip, 2f, 1f );
						currentOptionState = (OptionState)nextState;
						// Entering the last transition disables the right arrow, so Misc has no
						// forward arrow; any left press enables it again.
						if( currentOptionState == OptionState.GameOptionsMisc )
						{
							ButtonRightEnable = false;
						}
						// The rotation target is 30 degrees of yaw past the current camera
						// rotation; update_option eases between the two by PageLerpValue.
						LerpFromSkyRotation = GameController.TheCamera.transform.rotation;
						LerpToSkyRotation = GameController.TheCamera.transform.rotation;
						LerpToSkyRotation *= Quaternion.Euler( new Vector3( 0f, 30f, 0f ) );
						PageMovement = 1f;
						PageLerpValue = 0f;
						selectedLine = 0;
						currentMappingKey = 0;
						lineFadeColor.r = lineFadeColor.g = lineFadeColor.b = 1f;
						lineFadeColorIncrement = -1f;
						GameController.PlayMusic( GameController.MUSIC.MUSIC_none, false );
					}
				}
			}
			
			if( ButtonLeftEnable )
			{
				Vector3 leftPosition;
				leftPosition.x = 90f;
				leftPosition.y = 710f;
				leftPosition.z = 1f;
				int spriteOffset = 0;
				if( GameController.DataOption.ControlType == 2 )
				{
					spriteOffset = 2;
				}
				bool backPressed = false;
				// Back is consumed here only while the left arrow is enabled, and BackRebond is
				// set alongside the clear.
				if( PauseScript.BackHasBeenPressed )
				{
					PauseScript.BackHasBeenPressed = false;
					PauseScript.BackRebond = true;
					backPressed = true;
				}
				if( ManageButton( Sprite, leftPosition, ref ButtonLeftAlpha, ref ButtonLeftRebound, 8, 53 + spriteOffset, tf ) || ( Joy & 32u ) != 0 || ( Joy & 256u ) != 0 || backPressed )
				{
					if( GameController.WantExit == false )
					{
						if( currentOptionState == OptionState.Sound )
						{
							// Leaving from the first page sets WantExit and SpeedFade 1 and
							// disables both arrows, so no further page change can start.
							GameController.PlayExtra2D( 0, GameController.GCO.SOUND_get_bonus2, 2f, 1f );
							GameController.WantExit = true;
							GameController.SpeedFade = 1f;
							ButtonRightEnable = false;
							ButtonLeftEnable = false;
						}
						else
						{
							selectedLine = 0;
							int previousState = (int)currentOptionState;
							previousState -= 1;
							GameController.PlayExtra2D( 0, GameController.GCO.SOUND_flip, 2f, 1f );
							currentOptionState = (OptionState)previousState;
							PageMovement = -1f;
							LerpFromSkyRotation = GameController.TheCamera.transform.rotation;
							LerpToSkyRotation = GameController.TheCamera.transform.rotation;
							LerpToSkyRotation *= Quaternion.Euler( new Vector3( 0f, -30f, 0f ) );
							PageLerpValue = 0f;
						}
						ButtonRightEnable = true;
						lineFadeColor.r = lineFadeColor.g = lineFadeColor.b = 1f;
						lineFadeColorIncrement = -1f;
						currentMappingKey = 0;
						GameController.PlayMusic( GameController.MUSIC.MUSIC_none, false );
					}
				}
			}
		}
	}
	
	/// <summary>
	/// One country entry: sprIdx is the value stored in DataOption.Country and the sprite offset
	/// from 252; name is drawn with letter sprites that cover A to Z, space and '/'.
	/// </summary>
	public struct CountryListStruct
	{
		public int sprIdx;
		public string name;
		public CountryListStruct( int id, string n )
		{
			sprIdx = id;
			name = n;
		}
	};
	
	/// <summary>
	/// Next and previous follow array order, which is alphabetical by name, not sprIdx order; for
	/// example, DEUTSCHLAND (12) is followed by 63. Each sprIdx must appear only once, because
	/// lookups stop at the first match.
	/// </summary>
	public static CountryListStruct[] CountryName =
	{
		new CountryListStruct( 0, "ARGENTINA" ),
		new CountryListStruct( 1, "AUSTRALIA" ),
		new CountryListStruct( 2, "BELGIE/BELGIQUE" ),
		new CountryListStruct( 3, "BRAZIL" ),
		new CountryListStruct( 4, "CANADA" ),
		new CountryListStruct( 5, "CHILE" ),
		new CountryListStruct( 6, "CHINA" ),
		new CountryListStruct( 7, "COLOMBIA" ),
		new CountryListStruct( 8, "COSTA RICA" ),
		new CountryListStruct( 9, "CROATIA" ),
		new CountryListStruct( 10, "CZECH REPUBLIC" ),
		new CountryListStruct( 11, "DENMARK" ),
		new CountryListStruct( 12, "DEUTSCHLAND" ),
		new CountryListStruct( 63, "DOMINICAN REPUBLIC" ),
		new CountryListStruct( 64, "ECUADOR" ),
		new CountryListStruct( 62, "EGYPT" ),
		new CountryListStruct( 13, "EL SALVADOR" ),
		new CountryListStruct( 14, "ESPANA" ),
		new CountryListStruct( 65, "ESTONIA" ),
		new CountryListStruct( 15, "FINLAND" ),
		new CountryListStruct( 16, "FRANCE" ),
		new CountryListStruct( 17, "GREECE" ),
		new CountryListStruct( 18, "GUATEMALA" ),
		new CountryListStruct( 66, "HONDURAS" ),
		new CountryListStruct( 19, "HONG KONG" ),
		new CountryListStruct( 20, "HUNGARY" ),
		new CountryListStruct( 21, "INDIA" ),
		new CountryListStruct( 22, "INDONESIA" ),
		new CountryListStruct( 23, "IRELAND" ),
		new CountryListStruct( 24, "ISRAEL" ),
		new CountryListStruct( 25, "ITALIA" ),
		new CountryListStruct( 67, "JAMAICA" ),
		new CountryListStruct( 26, "JAPAN" ),
		new CountryListStruct( 68, "KAZAKHSTAN" ),
		new CountryListStruct( 27, "KOREA" ),
		new CountryListStruct( 28, "KUWAIT" ),
		new CountryListStruct( 69, "LATVIA" ),
		new CountryListStruct( 29, "LEBANON" ),
		new CountryListStruct( 70, "LITHUANIA" ),
		new CountryListStruct( 30, "LUXEMBOURG" ),
		new CountryListStruct( 31, "MALAYSIA" ),
		new CountryListStruct( 32, "MEXICO" ),
		new CountryListStruct( 33, "NEDERLAND" ),
		new CountryListStruct( 34, "NEW ZEALAND" ),
		new CountryListStruct( 71, "NICARAGUA" ),
		new CountryListStruct( 35, "NORWAY" ),
		new CountryListStruct( 36, "OSTERREICH" ),
		new CountryListStruct( 37, "PAKISTAN" ),
		new CountryListStruct( 38, "PANAMA" ),
		new CountryListStruct( 72, "PARAGUAY" ),
		new CountryListStruct( 39, "PERU" ),
		new CountryListStruct( 40, "PHILIPPINES" ),
		new CountryListStruct( 41, "POLAND" ),
		new CountryListStruct( 42, "PORTUGAL" ),
		new CountryListStruct( 43, "QATAR" ),
		new CountryListStruct( 73, "REPUBLIC OF MALTA" ),
		new CountryListStruct( 74, "REPUBLIC OF MOLDOVA" ),
		new CountryListStruct( 44, "ROMANIA" ),
		new CountryListStruct( 45, "RUSSIA" ),
		new CountryListStruct( 46, "SAUDI ARABIA" ),
		new CountryListStruct( 47, "SINGAPORE" ),
		new CountryListStruct( 48, "SLOVAKIA" ),
		new CountryListStruct( 49, "SLOVENIA" ),
		new CountryListStruct( 50, "SOUTH AFRICA" ),
		new CountryListStruct( 51, "SRI LANKA" ),
		new CountryListStruct( 52, "SCHWEIZ/SUISSE" ),
		new CountryListStruct( 53, "SWEDEN" ),
		new CountryListStruct( 54, "TAIWAN" ),
		new CountryListStruct( 55, "THAILAND" ),
		new CountryListStruct( 56, "TURKEY" ),
		new CountryListStruct( 57, "UNITED ARAB EMIRATES" ),
		new CountryListStruct( 58, "UNITED KINGDOM" ),
		new CountryListStruct( 59, "UNITED STATES" ),
		new CountryListStruct( 75, "URUGUAY" ),
		new CountryListStruct( 60, "VENEZUELA" ),
		new CountryListStruct( 61, "VIETNAM" )
	};
	

	
	/// <summary>
	/// Appends the 4 bytes of a in BitConverter's machine byte order at Vtoto and advances the
	/// cursor. The Read helpers use the same BitConverter, so a file reads back on a machine with
	/// the same byte order.
	/// </summary>
	static private void writerWrite( int a )
	{
		byte [] b = System.BitConverter.GetBytes(a);
		for( int i = 0 ; i < b.Length ; i++ )
			MyTotoBuf[Vtoto++]=b[i];
	}
	
	/// <summary>
	/// Appends the 4 bytes of an unsigned value; ReadUInt32 reverses it.
	/// </summary>
	static private void writerWriteU32( uint a )
	{
		byte [] b = System.BitConverter.GetBytes(a);
		for( int i = 0 ; i < b.Length ; i++ )
			MyTotoBuf[Vtoto++]=b[i];
	}

	/// <summary>
	/// Appends the 8 bytes of a double; ReadDouble reverses it.
	/// </summary>
	static private void writerWrite( double a )
	{
		byte [] b = System.BitConverter.GetBytes(a);
		for( int i = 0 ; i < b.Length ; i++ )
			MyTotoBuf[Vtoto++]=b[i];
	}
	
	/// <summary>
	/// A float is widened to double and stored as 8 bytes, so every float field takes 8 bytes and
	/// must be read back with ReadFloat.
	/// </summary>
	static private void writerWrite( float a )
	{
		double dbl = a;
		byte [] b = System.BitConverter.GetBytes(dbl);
		for( int i = 0 ; i < b.Length ; i++ )
			MyTotoBuf[Vtoto++] = b[i];
	}
	
	/// <summary>
	/// Copies nb bytes of a starting at start, with no length prefix; the reader must know nb.
	/// </summary>
	static private void writerWrite( byte[] a, int start, int nb )
	{
		for( int i = 0 ; i < nb ; i++ )
			MyTotoBuf[Vtoto++] = a[ i + start ];
	}

	/// <summary>
	/// Reads 4 bytes at Vtoto and advances the cursor; each Read must match the type and order of
	/// the writerWrite call that stored the field.
	/// </summary>
	static private int ReadInt32()
	{
		int a = System.BitConverter.ToInt32( MyTotoBuf, Vtoto );
		Vtoto += 4;
		
		return( a );
	}
	
	static private uint ReadUInt32()
	{
		uint a = System.BitConverter.ToUInt32( MyTotoBuf, Vtoto );
		Vtoto += 4;
		
		return( a );
	}

	static private double ReadDouble()
	{
		double a = System.BitConverter.ToDouble( MyTotoBuf, Vtoto );
		Vtoto += 8;
		
		return( a );
	}
	
	/// <summary>
	/// Reads the 8-byte double written by writerWrite(float) and narrows it back to float.
	/// </summary>
	static private float ReadFloat()
	{
		double a = System.BitConverter.ToDouble( MyTotoBuf, Vtoto );
		Vtoto += 8;
		
		return( (float)a );
	}
	
	/// <summary>
	/// Fills the first nb entries of a, which must already have at least nb bytes.
	/// </summary>
	static private void ReadBytes( ref byte[] a, int nb )
	{
		for( int i = 0 ; i < nb ; i++ )
		{
			a[ i ] = MyTotoBuf[Vtoto++];
		}
	}
	
	/// <summary>
	/// Zeroes the whole buffer as well as the cursor, so bytes past the last record are 0 when a
	/// checksum or a fixed-size copy reads them.
	/// </summary>
	static void ResetVtoto()
	{
		Vtoto = 0;
		for( int i = 0 ; i < 16384 ; i++ )
		{
			MyTotoBuf[i] = 0;
		}
	}
	
	

	/// <summary>
	/// Packs six ColdStart values and the 8 remap entries into the first 56 bytes of the buffer. It
	/// passes 64 bytes to NativeCalls.SetRobotEnergy; the last 8 are 0 after ResetVtoto.
	/// Get_RobotEnergie reads the same layout, so the write order here and there must match.
	/// </summary>
	static public void Set_RobotEnergie()
    {
        ResetVtoto();

        writerWrite(GameController.DataOption.ColdStart_Heros_Skin_Defense);
        writerWrite(GameController.DataOption.ColdStart_Heros_Skin_Speed);
        writerWrite(GameController.DataOption.ColdStart_Heros_Skin_Weapon);
        writerWrite(GameController.DataOption.ColdStart_Heros_Shield_nb);
        writerWrite(GameController.DataOption.ColdStart_Heros_Energy_nb);
        writerWrite(GameController.DataOption.ColdStart_Heros_Lock_nb);
        int i;
        for (i = 0; i < 8; i++)
            writerWrite(GameController.DataOption.UsbControllerRemap[i]);

        byte[] Buf = new byte[64];
        for (i = 0; i < 64; i++)
        {
            Buf[i] = MyTotoBuf[i];
        }

        NativeCalls.SetRobotEnergy(Buf);
    }

	/// <summary>
	/// Reads 64 bytes back through NativeCalls.GetRobotEnergy and decodes them in the order
	/// Set_RobotEnergie wrote them: six ColdStart ints, then 8 remap entries.
	/// </summary>
	static public void Get_RobotEnergie() {
		byte[] Buf=new byte[64];
		int i;
		NativeCalls.GetRobotEnergy(ref Buf);
		ResetVtoto();
		for(i=0;i<64;i++) {
			MyTotoBuf[i] = Buf[i];
		}
		
		GameController.DataOption.ColdStart_Heros_Skin_Defense=ReadInt32();
		GameController.DataOption.ColdStart_Heros_Skin_Speed=ReadInt32();
		GameController.DataOption.ColdStart_Heros_Skin_Weapon=ReadInt32();
		GameController.DataOption.ColdStart_Heros_Shield_nb=ReadInt32();
		GameController.DataOption.ColdStart_Heros_Energy_nb=ReadInt32();
		GameController.DataOption.ColdStart_Heros_Lock_nb=ReadInt32();

		for(i=0;i<8;i++) GameController.DataOption.UsbControllerRemap[i]=ReadInt32();
	}
	
	/// <summary>
	/// Writes all options and high scores to a new file and removes the old one. The suffix from
	/// PlayerPrefs "scrv" is raised by one, and the new opC&lt;suffix&gt;.bin is written in full
	/// before the previous file is deleted and before scrv is stored. If anything throws before
	/// that, scrv still names the previous file. Errors are logged and not rethrown.
	/// </summary>
	static public void save_operator_options()
	{
		int i;
		
		double CheckSum;
		int CheckSumNbBytes;

		try
		{
			// Faire tourner le nom des fichiers opC
			FileStream fs;
			int Suffixe = PlayerPrefs.GetInt( "scrv", 0 );
			
			Suffixe++;
			
			string path=Application.persistentDataPath+Path.DirectorySeparatorChar+"opC"+Suffixe+".bin"; 
			
			// A leftover file with the new suffix is replaced.
			if(File.Exists(path)) File.Delete(path);
			fs=File.Create(path);

			BinaryWriter w = new BinaryWriter(fs);
			
			ResetVtoto();
			
			
			// Header value checked by load_operator_options; bytes 4 to 11 are held at 0 while the
			// checksum is summed.
			writerWrite(51914);
			// checksum provisoire
			writerWrite(0);
			writerWrite(0);
			
			// Option fields first and high scores second; load_operator_options reads them in the
			// same order, starting at byte 12.
			WriteVersion0OperatorFile();
			WriteHighScores();


			// On termine la checksum
			CheckSumNbBytes=Vtoto;
			// Sum over every written byte plus the UserID byte at i % 48. Byte sums stay far below
			// 2^53, so the double holds them exactly and load can compare with ==. UserID needs at
			// least 48 bytes here and 32 for the key.
			CheckSum=0f;

			for(i=0;i<Vtoto;i++)
			{
				CheckSum+=MyTotoBuf[i];
				CheckSum+=GooglePlayDownloader.UserID[i%48];
			}
		
			// Rewinds to byte 4 so the checksum double fills bytes 4 to 11. CheckSumNbBytes keeps
			// the full length for the write below.
			Vtoto=4;
			writerWrite((double)CheckSum); // 4 - 11
			
			MemoryStream memSt=new MemoryStream();
			
            Rijndael r = Rijndael.Create();
            // PKCS7 padding makes the output a multiple of 16 bytes, and load_operator_options
            // sets the same padding to strip it.
            r.Padding = PaddingMode.PKCS7;

			byte[] sKey=new byte[32];
			for(i=0;i<32;i++) sKey[i]=GooglePlayDownloader.UserID[i];

			r.Key=sKey;

			byte[] sIV = System.Text.Encoding.ASCII.GetBytes("*DALSADEX**EXZ2*");

			// The IV is the fixed 16-byte string with each byte raised by a digit of the suffix,
			// taken in turn. For suffix 12, bytes 0, 2, 4 and so on gain '1', and bytes 1, 3, 5
			// and so on gain '2'; byte addition wraps past 255. A file decrypts only with the
			// suffix it was written under.
			byte [] Xusi = System.Text.Encoding.ASCII.GetBytes(Suffixe.ToString());
		
			int RandValue = Xusi.Length;
		
			for(i=0;i<16;i++) {
				sIV[i]+=Xusi[i%RandValue];
			}
			
			r.IV=sIV;

			// FlushFinalBlock writes the final padded block before the stream is closed and memSt
			// is read.
			CryptoStream st = new CryptoStream(memSt, r.CreateEncryptor(), CryptoStreamMode.Write);
					
			// c. place un tableau de bytes crypte dans la memoire
			st.Write(MyTotoBuf,0,CheckSumNbBytes);
			
			st.FlushFinalBlock();
			st.Close();
			
			// sortie du crypte
			byte []EncrytedProto = memSt.ToArray();
			memSt.Close();

			w.Write(EncrytedProto);
			
			w.Flush();
			w.Close();

			fs.Close();
			
			// On detruit le precedent !
			path=Application.persistentDataPath+Path.DirectorySeparatorChar+"opC"+(Suffixe-1)+".bin"; 
			
			if(File.Exists(path)) File.Delete(path);
			
			// Update le suffixe
			PlayerPrefs.SetInt( "scrv", Suffixe );
		}
		catch(Exception e)
		{
			Debug.Log(e);

		}
	}
	
	/// <summary>
	/// Loads the file named by the current scrv suffix, if present; a missing file returns with
	/// DataOption unchanged. It decrypts with the same key and IV derivation as
	/// save_operator_options. Fields are applied only when the header value and the checksum both
	/// match, so a failed check also leaves DataOption unchanged. Exceptions from reading,
	/// decryption or padding are logged and swallowed.
	/// </summary>
	static public void load_operator_options()
	{
		int i;

		try
		{
			int Suffixe = PlayerPrefs.GetInt( "scrv", 0 );
			string path=Application.persistentDataPath+Path.DirectorySeparatorChar+"opC"+Suffixe+".bin"; 
			if(File.Exists(path)==false) return;
			FileStream fs=File.OpenRead(path);
			BinaryReader r = new BinaryReader(fs);
			// Reads at most 65536 bytes, enough for the file save_operator_options writes from the
			// 16384-byte buffer.
			byte[] EncryptedBuf = r.ReadBytes(65536);
			r.Close();
			fs.Close();
			
			// Decypher the block
			MemoryStream memSt=new MemoryStream();
			
            Rijndael rr = Rijndael.Create();
            rr.Padding = PaddingMode.PKCS7;

			byte [] sIV = System.Text.Encoding.ASCII.GetBytes("*DALSADEX**EXZ2*");

			byte [] Xusi = System.Text.Encoding.ASCII.GetBytes(Suffixe.ToString());
		
			int RandValue = Xusi.Length;
		
			for(i=0;i<16;i++) {
				sIV[i]+=Xusi[i%RandValue];
			}
			rr.IV=sIV;

			byte[] sKey=new byte[32];
			for(i=0;i<32;i++) sKey[i]=GooglePlayDownloader.UserID[i];
	
			rr.Key=sKey;
		
			CryptoStream st = new CryptoStream(memSt, rr.CreateDecryptor(), CryptoStreamMode.Write);
			
			// c. place un tableau de bytes crypte dans la memoire
			st.Write(EncryptedBuf,0,EncryptedBuf.Length);
			
			st.FlushFinalBlock();
			st.Close();
			
			// sortie du crypte
			byte []TotoProto = memSt.ToArray();
			memSt.Close();

			// On verifie le checksum !
			int TotoProtoLength=TotoProto.Length;

			// The decrypted data is copied into the zeroed buffer; data longer than 16384 bytes
			// would throw here and be caught below.
			ResetVtoto();
			for(i=0;i<TotoProtoLength;i++)
			{
				MyTotoBuf[i]=TotoProto[i];
			}

			int headerv0=ReadInt32();

			double checksum=ReadDouble();

			// Bytes 4 to 11 are zeroed to match the buffer as it stood when save summed it,
			// because the checksum was written into them afterwards.
			MyTotoBuf[4]=MyTotoBuf[5]=MyTotoBuf[6]=MyTotoBuf[7]=0;
			MyTotoBuf[8]=MyTotoBuf[9]=MyTotoBuf[10]=MyTotoBuf[11]=0;

			if(headerv0==51914)
			{
				double myChecksum=0.0;
				// Sums over the whole decrypted length. With the padding stripped this is the same
				// byte count save_operator_options summed.
				for(i=0;i<TotoProtoLength;i++)
				{
					myChecksum+=MyTotoBuf[i];
					myChecksum+=GooglePlayDownloader.UserID[i%48];
				}
				
				if(myChecksum==checksum)
				{
					// Vtoto is 12 after the header and checksum reads, the offset where the option
					// records start.
					ReadVersion0OperatorFile();
					ReadHighScores();
				}
			}
		}
		catch(Exception e)
		{
			Debug.Log(e);

		}
	}
	
	//-------------------------------------
	static public bool ReadVersion0OperatorFile()
	{
		// Reads the option record in exactly the order WriteVersion0OperatorFile writes it. Flags
		// come back from ints compared with 1, byte fields are cast from ints, and floats take 8
		// bytes each. An exception returns false, leaving the fields read before it already
		// assigned.
		try {
			GameController.DataOption.LocalPlay=(ReadInt32() == 1);
			
			GameController.DataOption.Country=(byte)ReadInt32();
			GameController.DataOption.SkipSplashScreen=(ReadInt32() == 1);
			GameController.DataOption.DifficultyLevel=(byte)ReadInt32();
			GameController.DataOption.MusicVolume=(float)ReadFloat();
			GameController.DataOption.SfxVolume=(float)ReadFloat();
			GameController.DataOption.ReverseYAxis=(ReadInt32() == 1);
			GameController.DataOption.ControlType=(byte)ReadInt32();
			
			GameController.DataOption.Calibration.x=(float)ReadFloat();
			GameController.DataOption.Calibration.y=(float)ReadFloat();
			GameController.DataOption.Calibration.z=(float)ReadFloat();
			GameController.DataOption.Calibration.w=(float)ReadFloat();
		
			GameController.DataOption.TiltSensivity=(float)ReadFloat();
			GameController.DataOption.Language=(byte)ReadInt32();
			GameController.DataOption.ScreenResolution=(byte)ReadInt32();
			
			// Hero score, inventory and statistics, then the three skin values, all 4-byte ints.
			GameController.DataOption.Heros_Score=ReadInt32();
			GameController.DataOption.Heros_Ranking=ReadInt32();
			GameController.DataOption.Heros_Gold=ReadInt32();
			GameController.DataOption.Heros_Shield=ReadInt32();
			GameController.DataOption.Heros_Shield_nb=ReadInt32();
			GameController.DataOption.Heros_Energy=ReadInt32();
			GameController.DataOption.Heros_Energy_nb=ReadInt32();
			GameController.DataOption.Heros_Lock=ReadInt32();
			GameController.DataOption.Heros_Lock_nb=ReadInt32();
			GameController.DataOption.Heros_stat_nmi_total=ReadInt32();
			GameController.DataOption.Heros_stat_nmi_destroyed=ReadInt32();
			GameController.DataOption.Heros_stat_bonus_total=ReadInt32();
			GameController.DataOption.Heros_stat_bonus_collected=ReadInt32();
			GameController.DataOption.Heros_stat_shoot_total=ReadInt32();
			GameController.DataOption.Heros_stat_shoot_hit=ReadInt32();
			GameController.DataOption.Heros_stat_dodge_total=ReadInt32();
			GameController.DataOption.Heros_stat_dodge_ok=ReadInt32();
			GameController.DataOption.Heros_Skin_Defense=ReadInt32();
			GameController.DataOption.Heros_Skin_Speed=ReadInt32();
			GameController.DataOption.Heros_Skin_Weapon=ReadInt32();
			
			// 32 presentation flags and 3 super weapon values.
			for(int i=0;i < 32;i++) GameController.DataOption.NmiPresentation[i]=(ReadInt32() == 1);
			for(int i=0;i < 3;i++) GameController.DataOption.Heros_Super_Weapon[i]=ReadInt32();
			
			GameController.DataOption.J_Level=ReadInt32();

			// Auto-save block: difficulty, flags, indices, then the sky position, attack, light
			// and ambient floats in fixed component order.
			GameController.DataOption.SaveDifficultyLevel=(byte)ReadInt32();
			GameController.DataOption.AutoSaveChanged=(ReadInt32() == 1);
			GameController.DataOption.AutoSaveIndex=ReadInt32();
			GameController.DataOption.AutoSaveProgression=ReadInt32();
			
			GameController.DataOption.AutoSavePosSky.x=(float)ReadFloat();
			GameController.DataOption.AutoSavePosSky.y=(float)ReadFloat();
			GameController.DataOption.AutoSavePosSky.z=(float)ReadFloat();

			GameController.DataOption.AutoSaveAttackGround=(float)ReadFloat();
			GameController.DataOption.AutoSaveAttackFly=(float)ReadFloat();
			GameController.DataOption.AutoSaveAttackLaserFly=(float)ReadFloat();
			
			
			GameController.DataOption.AutoSaveMainLightIntensityTarget=(float)ReadFloat();
			
			GameController.DataOption.AutoSaveMainLightRotationTarget.x=(float)ReadFloat();
			GameController.DataOption.AutoSaveMainLightRotationTarget.y=(float)ReadFloat();
			GameController.DataOption.AutoSaveMainLightRotationTarget.z=(float)ReadFloat();
			GameController.DataOption.AutoSaveMainLightRotationTarget.w=(float)ReadFloat();

			GameController.DataOption.AutoSaveMainLightColorTarget.r=(float)ReadFloat();
			GameController.DataOption.AutoSaveMainLightColorTarget.g=(float)ReadFloat();
			GameController.DataOption.AutoSaveMainLightColorTarget.b=(float)ReadFloat();
			GameController.DataOption.AutoSaveMainLightColorTarget.a=(float)ReadFloat();
			
			GameController.DataOption.AutoSaveTheHeroScriptCurrentMaxSpeedZ=(float)ReadFloat();

			GameController.DataOption.AutoSaveMaximum_Nb_Enemy_Ground=ReadInt32();
			GameController.DataOption.AutoSaveMaximum_Nb_Enemy=ReadInt32();
			GameController.DataOption.AutoSavegroundMAXtoCome=ReadInt32();
			
			GameController.DataOption.AutoSaveSnowAjout=(float)ReadFloat();
			GameController.DataOption.AutoSaveVentFlag=(ReadInt32() == 1);
			GameController.DataOption.AutoSaveThunderFlag=(ReadInt32() == 1);
			GameController.DataOption.AutoSaveambientLight.r=(float)ReadFloat();
			GameController.DataOption.AutoSaveambientLight.g=(float)ReadFloat();
			GameController.DataOption.AutoSaveambientLight.b=(float)ReadFloat();
			GameController.DataOption.AutoSaveambientLight.a=(float)ReadFloat();
		
			// Three values per slot, interleaved enemy, pattern, ground enemy, for 32 slots; the
			// enemy tables are stored as ints and narrowed to short.
			for(int i=0;i < 32;i++)
			{
				GameController.DataOption.AutoSave_table_enemy[i]=(short)ReadInt32();
				GameController.DataOption.AutoSave_table_pattern[i]=ReadInt32();
				GameController.DataOption.AutoSave_table_enemy_ground[i]=(short)ReadInt32();
			}
			
			GameController.DataOption.AutoSaveindexBag=ReadInt32();
			GameController.DataOption.AutoSavebagNB=ReadInt32();
			GameController.DataOption.AutoSaveindexBagGround=ReadInt32();
			GameController.DataOption.AutoSavebagNBGround=ReadInt32();
			
			GameController.DataOption.AutoSaveSkyMaxToCome=ReadInt32();
		
			GameController.DataOption.AutoSaveHerosTimeLeft=ReadInt32();

			// Same ColdStart and remap values Set_RobotEnergie packs, read here as part of the
			// file.
			GameController.DataOption.ColdStart_Heros_Skin_Defense=ReadInt32();
			GameController.DataOption.ColdStart_Heros_Skin_Speed=ReadInt32();
			GameController.DataOption.ColdStart_Heros_Skin_Weapon=ReadInt32();
			GameController.DataOption.ColdStart_Heros_Shield_nb=ReadInt32();
			GameController.DataOption.ColdStart_Heros_Energy_nb=ReadInt32();
			GameController.DataOption.ColdStart_Heros_Lock_nb=ReadInt32();
			
			for(int i=0;i<8;i++) GameController.DataOption.UsbControllerRemap[i]=ReadInt32();

			// Play time, rating flag and next play target, then the final IcError flag as the last
			// field of the record.
			GameController.DataOption.TotalSecondPlayed=(float)ReadFloat();
			GameController.DataOption.HasRated=(ReadInt32() == 1);
			GameController.DataOption.NextTargetPlayed=(float)ReadFloat();

			GameController.DataOption.IcError=(ReadInt32() == 1);
		}
		catch(Exception e)
		{
			return false;
		}
		
		return true;
	}

	static public void WriteVersion0OperatorFile() {
		// Writes the option record that ReadVersion0OperatorFile reads; any field added, removed
		// or moved here must change there in the same place. An exception stops writing at that
		// point, and save_operator_options carries on with what was written.
		try {
			// Flags are stored as 4-byte ints, 1 for true and 0 for false.
			writerWrite((!GameController.DataOption.LocalPlay ? 0 : 1));
	
			writerWrite((int)GameController.DataOption.Country);
			writerWrite((!GameController.DataOption.SkipSplashScreen ? 0 : 1));
			writerWrite((int)GameController.DataOption.DifficultyLevel);
			// Floats go through writerWrite(float), 8 bytes each.
			writerWrite((float)GameController.DataOption.MusicVolume);
			writerWrite((float)GameController.DataOption.SfxVolume);
			writerWrite((!GameController.DataOption.ReverseYAxis ? 0 : 1));
			writerWrite((int)GameController.DataOption.ControlType);
			
			writerWrite((float)GameController.DataOption.Calibration.x);
			writerWrite((float)GameController.DataOption.Calibration.y);
			writerWrite((float)GameController.DataOption.Calibration.z);
			writerWrite((float)GameController.DataOption.Calibration.w);
			
			writerWrite((float)GameController.DataOption.TiltSensivity);
			writerWrite((int)GameController.DataOption.Language);
			writerWrite((int)GameController.DataOption.ScreenResolution);
			
			writerWrite(GameController.DataOption.Heros_Score);
			writerWrite(GameController.DataOption.Heros_Ranking);
			writerWrite(GameController.DataOption.Heros_Gold);
			writerWrite(GameController.DataOption.Heros_Shield);
			
			writerWrite(GameController.DataOption.Heros_Shield_nb);
			writerWrite(GameController.DataOption.Heros_Energy);
			writerWrite(GameController.DataOption.Heros_Energy_nb);
			writerWrite(GameController.DataOption.Heros_Lock);
			writerWrite(GameController.DataOption.Heros_Lock_nb);
			writerWrite(GameController.DataOption.Heros_stat_nmi_total);
			writerWrite(GameController.DataOption.Heros_stat_nmi_destroyed);
			writerWrite(GameController.DataOption.Heros_stat_bonus_total);
			writerWrite(GameController.DataOption.Heros_stat_bonus_collected);
			writerWrite(GameController.DataOption.Heros_stat_shoot_total);
			writerWrite(GameController.DataOption.Heros_stat_shoot_hit);
			writerWrite(GameController.DataOption.Heros_stat_dodge_total);
			writerWrite(GameController.DataOption.Heros_stat_dodge_ok);
			writerWrite(GameController.DataOption.Heros_Skin_Defense);
			writerWrite(GameController.DataOption.Heros_Skin_Speed);
			writerWrite(GameController.DataOption.Heros_Skin_Weapon);
			
			// Counts of 32 and 3 must match the loops in ReadVersion0OperatorFile.
			for(int i=0;i < 32;i++)
				writerWrite((!GameController.DataOption.NmiPresentation[i] ? 0 : 1));
			
			for(int i=0;i < 3;i++)
				writerWrite(GameController.DataOption.Heros_Super_Weapon[i]);
			
			writerWrite(GameController.DataOption.J_Level);
			
			// level progress
			writerWrite((int)GameController.DataOption.SaveDifficultyLevel);
			writerWrite((!GameController.DataOption.AutoSaveChanged ? 0 : 1));
			writerWrite(GameController.DataOption.AutoSaveIndex);
			writerWrite(GameController.DataOption.AutoSaveProgression);
			
			writerWrite((float)GameController.DataOption.AutoSavePosSky.x);
			writerWrite((float)GameController.DataOption.AutoSavePosSky.y);
			writerWrite((float)GameController.DataOption.AutoSavePosSky.z);

			writerWrite((float)GameController.DataOption.AutoSaveAttackGround);
			writerWrite((float)GameController.DataOption.AutoSaveAttackFly);
			writerWrite((float)GameController.DataOption.AutoSaveAttackLaserFly);
			
			writerWrite((float)GameController.DataOption.AutoSaveMainLightIntensityTarget);
			
			writerWrite((float)GameController.DataOption.AutoSaveMainLightRotationTarget.x);
			writerWrite((float)GameController.DataOption.AutoSaveMainLightRotationTarget.y);
			writerWrite((float)GameController.DataOption.AutoSaveMainLightRotationTarget.z);
			writerWrite((float)GameController.DataOption.AutoSaveMainLightRotationTarget.w);

			writerWrite((float)GameController.DataOption.AutoSaveMainLightColorTarget.r);
			writerWrite((float)GameController.DataOption.AutoSaveMainLightColorTarget.g);
			writerWrite((float)GameController.DataOption.AutoSaveMainLightColorTarget.b);
			writerWrite((float)GameController.DataOption.AutoSaveMainLightColorTarget.a);
			
			writerWrite((float)GameController.DataOption.AutoSaveTheHeroScriptCurrentMaxSpeedZ);

			writerWrite(GameController.DataOption.AutoSaveMaximum_Nb_Enemy_Ground);
			writerWrite(GameController.DataOption.AutoSaveMaximum_Nb_Enemy);
			writerWrite(GameController.DataOption.AutoSavegroundMAXtoCome);
			
			writerWrite((float)GameController.DataOption.AutoSaveSnowAjout);
			writerWrite((!GameController.DataOption.AutoSaveVentFlag ? 0 : 1));
			writerWrite((!GameController.DataOption.AutoSaveThunderFlag ? 0 : 1));
			writerWrite((float)GameController.DataOption.AutoSaveambientLight.r);
			writerWrite((float)GameController.DataOption.AutoSaveambientLight.g);
			writerWrite((float)GameController.DataOption.AutoSaveambientLight.b);
			writerWrite((float)GameController.DataOption.AutoSaveambientLight.a);
			
			// Three values per slot, in the order the reader expects.
			for(int i=0;i < 32;i++)
			{
				writerWrite((int)GameController.DataOption.AutoSave_table_enemy[i]);
				writerWrite(GameController.DataOption.AutoSave_table_pattern[i]);
				writerWrite((int)GameController.DataOption.AutoSave_table_enemy_ground[i]);
			}
			
			writerWrite(GameController.DataOption.AutoSaveindexBag);
			writerWrite(GameController.DataOption.AutoSavebagNB);
			writerWrite(GameController.DataOption.AutoSaveindexBagGround);
			writerWrite(GameController.DataOption.AutoSavebagNBGround);
			writerWrite(GameController.DataOption.AutoSaveSkyMaxToCome);
			
			writerWrite(GameController.DataOption.AutoSaveHerosTimeLeft);

			writerWrite(GameController.DataOption.ColdStart_Heros_Skin_Defense);
			writerWrite(GameController.DataOption.ColdStart_Heros_Skin_Speed);
			writerWrite(GameController.DataOption.ColdStart_Heros_Skin_Weapon);
			writerWrite(GameController.DataOption.ColdStart_Heros_Shield_nb);
			writerWrite(GameController.DataOption.ColdStart_Heros_Energy_nb);
			writerWrite(GameController.DataOption.ColdStart_Heros_Lock_nb);
			
			for(int i=0;i<8;i++) writerWrite(GameController.DataOption.UsbControllerRemap[i]);
			
			writerWrite((float)GameController.DataOption.TotalSecondPlayed);
 			writerWrite((!GameController.DataOption.HasRated ? 0 : 1));
			writerWrite((float)GameController.DataOption.NextTargetPlayed);

			writerWrite((!GameController.DataOption.IcError ? 0 : 1));
		}
		catch(Exception e)
		{
			
		}
	}
	
	//-------------------------------------
	static public void ReadHighScores()
	{
		// Reads the local table first and then the worldwide table, each using the current array
		// length. The file must have been written with the same lengths, or the records shift.
		try
		{
			// Expected order :
			// a) Local scores
			// b) Worldwide scores
			for( int i = 0 ; i < GameController.DataHighscoreLocal.Length ; ++i )
			{
				ReadHighScore( ref GameController.DataHighscoreLocal[ i ] );
			}
			for( int i = 0 ; i < GameController.DataHighscore.Length ; ++i )
			{
				ReadHighScore( ref GameController.DataHighscore[ i ] );
			}
		}
		catch(Exception e)
		{
			
		}
	}
	
	/// <summary>
	/// Reads one 30-byte record: a 4-byte score, 6 raw name bytes into the existing Name array
	/// (which needs at least 6 entries), then five 4-byte ints cast to byte or bool. Exceptions are
	/// swallowed.
	/// </summary>
	static public void ReadHighScore( ref GameController.HighScore_s score )
	{
		try
		{
			score.Score = ReadUInt32();
			
			for( int i = 0 ; i < 6 ; ++i )
			{
				score.Name[ i ] = MyTotoBuf[ Vtoto++ ];
			}
			
			score.Country = (byte)ReadInt32();
			score.Level = (byte)ReadInt32();
			score.Nvidia = ( ReadInt32() == 1 );
			score.EvolutionRobot = (byte)ReadInt32();
			score.Ranking = (byte)ReadInt32();
		}
		catch(Exception e)
		{
			
		}
	}

	/// <summary>
	/// Writes the local table, then the worldwide table, matching ReadHighScores. foreach gives a
	/// copy of each struct, which is enough here because the records are only read.
	/// </summary>
	static public void WriteHighScores() {
		try {
			// Expected order :
			// a) Local scores
			// b) Worldwide scores
			foreach( var score in GameController.DataHighscoreLocal )
			{
				WriteHighScore( score );
			}
			foreach( var score in GameController.DataHighscore )
			{
				WriteHighScore( score );
			}

		}
		catch(Exception e)
		{
			
		}
	}
	
	/// <summary>
	/// Writes one 30-byte record: a 4-byte score, exactly 6 name bytes, and five ints. Name needs
	/// at least 6 bytes.
	/// </summary>
	static public void WriteHighScore(GameController.HighScore_s score)
	{
		try
		{
			writerWriteU32( score.Score );
			writerWrite( score.Name, 0, 6 );
			writerWrite( (int)score.Country );
			writerWrite( (int)score.Level );
			writerWrite( score.Nvidia == false ? 0 : 1 );
			writerWrite( (int)score.EvolutionRobot );
			writerWrite( (int)score.Ranking );
		}
		catch(Exception e)
		{
			
		}
	}

	//======================================================== 
	static public void free_option()
	{
		// Tears down what init_option built, then saves. The camera goes back to clearing with a
		// solid colour, and the sky sphere and both owned renderers are destroyed. SpriteUI is
		// only set to null because the overlay belongs to GameController. The flare is turned off,
		// the overlay released, sound stopped and the textures dropped. update_option must not run
		// again until init_option has.
		PauseScript.BackHasBeenPressed = false;
		GameController.TheCamera.camera.clearFlags = CameraClearFlags.SolidColor;
		UnityEngine.Object.DestroyImmediate(SkySphere);
		SkySphere = null;
		GameController.StopMusicNow();
		UnityEngine.Object.DestroyImmediate(Sprite);
		Sprite = null;
		UnityEngine.Object.DestroyImmediate(SpritePlanet);
		SpritePlanet = null;
		SpriteUI = null;
		statePositions = null;
		buttonCurrentPositions = null;
		GameController.LensFlareLight.light.enabled = false;
		GameController.LensFlareLight.active = false;
		// -1 releases the overlay that init_option set up with 1000.
		GameController.GCO.PreInstallSpriteOverlay( -1 );
		//----------------------------------------
		GameController.StopAllSFX();

		tex4 = null;
		tex3 = null;
		tex2 = null;
		tex1 = null;
		tex0 = null;
		stattex2 = null;
		stattex1 = null;
		stattex0 = null;

		// Saving here writes any option changed on this screen to a new opC file.
		save_operator_options();
		
		// The unload runs asynchronously; its operation is kept in GameController.FreeAsync.
		GameController.FreeAsync = Resources.UnloadUnusedAssets();
	}


	/// <summary>
	/// Linear search returning the first CountryName index whose sprIdx equals sprId, or -1 if none
	/// does.
	/// </summary>
	static public int GetNameListIdxForSpriteId( int sprId )
	{
		int res = -1;
		for( int i = 0 ; i < CountryName.Length && res == -1 ; i++ )
		{
			if( CountryName[ i ].sprIdx == sprId )
			{
				res = i;
			} 
		}
		
		return res;
	}

	/// <summary>
	/// Returns the sprIdx of the following entry, wrapping from the last entry to the first. If
	/// sprId is not found, idx stays -1 and idx + 1 gives entry 0. Example: 12 (DEUTSCHLAND) gives
	/// 63.
	/// </summary>
	static public int GetNextCountryForSpriteId( int sprId )
	{
		int idx = -1;
		for( int i = 0 ; i < CountryName.Length && idx == -1 ; i++ )
		{
			if( CountryName[ i ].sprIdx == sprId )
			{
				idx = i;
			} 
		}
		
		if( idx == CountryName.Length - 1 ) return CountryName[ 0 ].sprIdx;
		
		return CountryName[ idx + 1 ].sprIdx;
	}

	/// <summary>
	/// Returns the sprIdx of the preceding entry, wrapping from the first entry to the last (61).
	/// If sprId is not found, idx stays -1 and CountryName[-2] throws IndexOutOfRangeException.
	/// </summary>
	static public int GetPrevCountryForSpriteId( int sprId )
	{
		int idx = -1;
		for( int i = 0 ; i < CountryName.Length && idx == -1 ; i++ )
		{
			if( CountryName[ i ].sprIdx == sprId )
			{
				idx = i;
			} 
		}
		
		if( idx == 0 ) return CountryName[ CountryName.Length - 1 ].sprIdx;
		
		return CountryName[ idx - 1 ].sprIdx;
	}
}
