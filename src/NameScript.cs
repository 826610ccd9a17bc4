/*
 * Runs a high-score name entry screen. init_name first checks whether the player's score earns a
 * place in the table; if it does, it builds a sky sphere, a ring of 39 letter meshes on a wheel,
 * six placeholder slots and the sprite renderers. update_name is called each frame: it eases the
 * wheel toward the chosen letter, pulses colours, reads touch and joystick input through
 * TestTouchInput, and draws the header, buttons and fade bars. A confirmed letter goes through
 * AddLetterToStream and DEL goes through DeleteLetterFromStream; END or a sixth letter calls
 * EndSceneSuccessful, which writes the entry into the table. All state lives in static fields, so
 * init_name must run before update_name and free_name, and free_name undoes the setup.
 */
using System;
using UnityEngine;

public static class NameScript {
    /// <summary>
    /// Instantiated in init_name, spun and texture-scrolled every update, destroyed in free_name.
    /// </summary>
    static GameObject SkySphere;
    /// <summary>
    /// Offset of the sky's _BlendTex texture; update_name lowers x each frame and wraps it so it
    /// stays above -1.
    /// </summary>
    static Vector2 SkySphereUV;
    /// <summary>
    /// Sky tint set once in init_name and reapplied to the sky material on every update.
    /// </summary>
    static Color SkySphereAjoutColor;
    static Color SkyColor;
    static Color SkyColorDest;
    /// <summary>
    /// Parent of the 39 letter meshes; its Y rotation decides which letter faces the player.
    /// </summary>
    static GameObject TheWheel;

    /// <summary>
    /// Holds GameController.TimeSpeed from before init_name forces it to 1, so free_name can put it
    /// back.
    /// </summary>
    static float CopySpeed;

    private static bool Rebond;

    /// <summary>
    /// ButtonX and ButtonY are the centre of the 96x96 touch square that ManageButton tests and
    /// draws at.
    /// </summary>
    static int ButtonX;
    static int ButtonY;
    /// <summary>
    /// ButtonAlpha fades the button in; ButtonEnable gates the whole exit-button path in
    /// update_name; ButtonRebond makes a finger already in the zone leave it before a touch counts.
    /// </summary>
    static private float ButtonAlpha;
    static private bool ButtonEnable;
    static private bool ButtonRebond;

    /// <summary>
    /// Cleared by CheckHeroMadeScore when the score misses the table; update_name and free_name
    /// read it to skip all scene work.
    /// </summary>
    public static bool HeroMadeScore = false;
    /// <summary>
    /// Table index the new entry goes into, or -1 when the score ranks nowhere.
    /// </summary>
    public static int HeroMadeThisPosition = 0;

    #region CONSTANTS
    /// <summary>
    /// The order here is load-bearing: it matches the fontGameObjects indices, the wheel angle
    /// (index times 360/39 degrees) and the character codes built in AddLetterToStream, which rely
    /// on A-Z being 0..25 and digits 26..35.
    /// </summary>
    public enum FontWheelLetters {
        FontA,
        FontB,
        FontC,
        FontD,
        FontE,
        FontF,
        FontG,
        FontH,
        FontI,
        FontJ,
        FontK,
        FontL,
        FontM,
        FontN,
        FontO,
        FontP,
        FontQ,
        FontR,
        FontS,
        FontT,
        FontU,
        FontV,
        FontW,
        FontX,
        FontY,
        FontZ,
        Font0,
        Font1,
        Font2,
        Font3,
        Font4,
        Font5,
        Font6,
        Font7,
        Font8,
        Font9,
        SPC,
        DEL,
        END,
    };
    #endregion

    #region GAMEOBJECT DECLARATIONS
    /// <summary>
    /// The wheel's letter meshes, looked up by child name in the same order as FontWheelLetters.
    /// </summary>
    private static GameObject[] fontGameObjects = null;
    /// <summary>
    /// Character codes of the six name slots; 32 (ASCII space) marks an empty slot.
    /// </summary>
    private static byte[] endedLetters = null;
    /// <summary>
    /// moveToLetter is the target the wheel eases toward, while currLetter is the letter nearest
    /// the wheel's actual rotation, the one highlighted and entered on confirm.
    /// </summary>
    private static FontWheelLetters moveToLetter = FontWheelLetters.FontA;
    private static FontWheelLetters currLetter = FontWheelLetters.FontA;
    /// <summary>
    /// One object per name slot, holding either a flattened bar for an empty slot or a clone of the
    /// chosen letter mesh.
    /// </summary>
    private static GameObject[] endedLettersGameObjects = null;
    private static MeshRenderer[] endedLettersMeshRenders = null;
    /// <summary>
    /// Original colour of the highlighted letter, written back when the highlight moves so the
    /// pulse does not stay on it.
    /// </summary>
    private static Color currentLetterColor = new Color();
    /// <summary>
    /// Ping-pong value between 0 and 1 that blends the highlighted letter toward
    /// currentLetterFadeToColor at one unit per second.
    /// </summary>
    private static float currentLetterColorFadeValue = 0.0f;
    private static float currentLetterColorFadeIncrement = 0.0f;
    private static MeshRenderer currentLetterMeshRenderer = null;
    private static Color currentLetterFadeToColor = new Color();
    private static Color currentEndedLetterColor = new Color();
    private static Color currentEndedLetterFadeToColor = new Color();
    /// <summary>
    /// Entered letters rock between 180 and 170 degrees about Y, driven by
    /// topCharactersRotationValue.
    /// </summary>
    private static Quaternion topCharactersMaxRotation = Quaternion.Euler(0, 170, 0);
    private static Quaternion topCharactersMinRotation = Quaternion.Euler(0, 180, 0);
    private static float currentEndedLetterColorFadeValue = 0.0f;
    private static float currentEndedLetterColorFadeIncrement = 0.0f;
    private static float topCharactersRotationValue = 0.0f;
    /// <summary>
    /// Stays 0 until the first letter is added, so the entered letters do not rock before then.
    /// </summary>
    private static float topCharactersRotationIncrement = 0.0f;

    /// <summary>
    /// Counts consecutive calls with the right button held; from 30 onward each call moves the
    /// target again.
    /// </summary>
    private static int rightPressedRepeatCount = 0;
    private static bool rightWasPressed = false;
    private static int leftPressedRepeatCount = 0;
    private static bool leftWasPressed = false;
    private static bool confirmWasPressed = false;

    /// <summary>
    /// Number of letters entered, 0..6; while below 6 it is also the slot that blinks as the next
    /// to fill.
    /// </summary>
    private static int currentEditingIndex = 0;
    private static Vector3 workEulerAngle;
    private static Quaternion workQuaternion;

    /// <summary>
    /// Light colour and rotation saved before init_name overwrites them, restored in free_name.
    /// </summary>
    private static Color preSceneLightColor;
    private static Quaternion preSceneLightRotatation;

    /// <summary>
    /// Uses the local table when LocalPlay is set and the online table otherwise, scanning from the
    /// top for the first entry the score matches or beats. With scores 500, 300, 100 and a player
    /// score of 300, the loop stops at index 1, so a tie ranks above the existing entry. It can
    /// only clear HeroMadeScore, never set it, so the caller sets it to true first.
    /// </summary>
    public static void CheckHeroMadeScore() {
        GameController.HighScore_s[] DataScore = GameController.DataHighscoreLocal;
        if (!GameController.DataOption.LocalPlay) DataScore = GameController.DataHighscore;
        int PlayerScore = GameController.Heros_Score;
        HeroMadeThisPosition = -1;
        for (int i = 0; i < DataScore.Length && HeroMadeThisPosition == -1; i++) {
            if (PlayerScore >= DataScore[i].Score) {
                HeroMadeThisPosition = i;
            }
        }
        if (HeroMadeThisPosition == -1) HeroMadeScore = false;
    }

    static int indexToInsertInto = 0;

    #region TOP CHARACTERS
    /// <summary>
    /// Three textures handed to Sprite.AddInfo together with statSpriteInfo.spriteInfo.
    /// </summary>
    static Texture2D stattex0, stattex1, stattex2;
    #endregion
    #endregion

    #region INIT
    /// <summary>
    /// Sprite is a SpriteRenderer added to the 2D camera and destroyed in free_name; SpriteUI is
    /// the shared overlay taken from GameController.
    /// </summary>
    static SpriteRenderer Sprite = null;
    static SpriteRenderer SpriteUI = null;

    public static void init_name() {
        PauseScript.BackHasBeenPressed = false;
        GameController.InitPhaseGameDone = true;
        // Set before the check because CheckHeroMadeScore can only clear the flag.
        HeroMadeScore = true;
        HeroMadeThisPosition = 0;
        CheckHeroMadeScore();
        // Without a ranking nothing below is built, which is why update_name and free_name test
        // the same flag.
        if (!HeroMadeScore) return;
        GameController.VblCounter_Display = 0;
        GameController.VblCounterFloat = 0;
        GameController.SpeedFade = -0.8f;
        // Saved before the overrides so free_name can restore the scene light.
        preSceneLightColor = GameController.MainLight.light.color;
        preSceneLightRotatation = GameController.MainLight.transform.rotation;
        GameController.MainLight.light.color = Color.white;
        GameController.MainLight.transform.rotation = Quaternion.Euler(new Vector3(0, 70, 0));
        MaterialManager.ResetMaterialManager();
        GameController.TheCamera.transform.position = Vector3.zero;
        GameController.TheCamera.transform.rotation = Quaternion.Euler(0, 0, 0);
        GameController.TheCamera.camera.clearFlags = CameraClearFlags.SolidColor;
        GameController.MainLight.light.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        // The ring radius is 40, and the wheel centre sits at z = 2*40 + 16.5 = 96.5 in front of
        // the camera at the origin.
        float Radius = 40.0f;
        float deltaY = 16.5f;
        SkySphere = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("SkySphereLevel0"), new Vector3(0, 0, 0), Quaternion.identity);
        SkySphereUV = SkySphere.renderer.material.GetTextureOffset("_BlendTex");

        stattex0 = (Texture2D)Resources.Load("StatTexture0", typeof(Texture2D));
        stattex1 = (Texture2D)Resources.Load("StatTexture1", typeof(Texture2D));
        stattex2 = (Texture2D)Resources.Load("StatTexture2", typeof(Texture2D));

        TheWheel = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Font3DPrefab"), new Vector3(0, 0, 2 * Radius + deltaY), Quaternion.identity);
        // Must hold as many entries as FontWheelLetters (39), since angles and the nearest-letter
        // search divide 360 by this length.
        fontGameObjects = new GameObject[39];
        fontGameObjects[0] = GameController.GetChild(TheWheel, "FontA");
        fontGameObjects[1] = GameController.GetChild(TheWheel, "FontB");
        fontGameObjects[2] = GameController.GetChild(TheWheel, "FontC");
        fontGameObjects[3] = GameController.GetChild(TheWheel, "FontD");
        fontGameObjects[4] = GameController.GetChild(TheWheel, "FontE");
        fontGameObjects[5] = GameController.GetChild(TheWheel, "FontF");
        fontGameObjects[6] = GameController.GetChild(TheWheel, "FontG");
        fontGameObjects[7] = GameController.GetChild(TheWheel, "FontH");
        fontGameObjects[8] = GameController.GetChild(TheWheel, "FontI");
        fontGameObjects[9] = GameController.GetChild(TheWheel, "FontJ");
        fontGameObjects[10] = GameController.GetChild(TheWheel, "FontK");
        fontGameObjects[11] = GameController.GetChild(TheWheel, "FontL");
        fontGameObjects[12] = GameController.GetChild(TheWheel, "FontM");
        fontGameObjects[13] = GameController.GetChild(TheWheel, "FontN");
        fontGameObjects[14] = GameController.GetChild(TheWheel, "FontO");
        fontGameObjects[15] = GameController.GetChild(TheWheel, "FontP");
        fontGameObjects[16] = GameController.GetChild(TheWheel, "FontQ");
        fontGameObjects[17] = GameController.GetChild(TheWheel, "FontR");
        fontGameObjects[18] = GameController.GetChild(TheWheel, "FontS");
        fontGameObjects[19] = GameController.GetChild(TheWheel, "FontT");
        fontGameObjects[20] = GameController.GetChild(TheWheel, "FontU");
        fontGameObjects[21] = GameController.GetChild(TheWheel, "FontV");
        fontGameObjects[22] = GameController.GetChild(TheWheel, "FontW");
        fontGameObjects[23] = GameController.GetChild(TheWheel, "FontX");
        fontGameObjects[24] = GameController.GetChild(TheWheel, "FontY");
        fontGameObjects[25] = GameController.GetChild(TheWheel, "FontZ");
        fontGameObjects[26] = GameController.GetChild(TheWheel, "Font0");
        fontGameObjects[27] = GameController.GetChild(TheWheel, "Font1");
        fontGameObjects[28] = GameController.GetChild(TheWheel, "Font2");
        fontGameObjects[29] = GameController.GetChild(TheWheel, "Font3");
        fontGameObjects[30] = GameController.GetChild(TheWheel, "Font4");
        fontGameObjects[31] = GameController.GetChild(TheWheel, "Font5");
        fontGameObjects[32] = GameController.GetChild(TheWheel, "Font6");
        fontGameObjects[33] = GameController.GetChild(TheWheel, "Font7");
        fontGameObjects[34] = GameController.GetChild(TheWheel, "Font8");
        fontGameObjects[35] = GameController.GetChild(TheWheel, "Font9");
        fontGameObjects[36] = GameController.GetChild(TheWheel, "SPC");
        fontGameObjects[37] = GameController.GetChild(TheWheel, "DEL");
        fontGameObjects[38] = GameController.GetChild(TheWheel, "END");

        endedLettersGameObjects = new GameObject[6];
        endedLettersMeshRenders = new MeshRenderer[6];
        endedLetters = new byte[6];
        float xOffset = -20;
        float letterSpacing = 8;
        for (int i = 0; i < 6; i++) {
            endedLettersGameObjects[i] = (GameObject)UnityEngine.Object.Instantiate(fontGameObjects[(int)FontWheelLetters.FontI]);
            endedLettersMeshRenders[i] = (MeshRenderer)endedLettersGameObjects[i].GetComponent(typeof(MeshRenderer));
            endedLettersMeshRenders[i].material.color = Color.black;
            endedLettersGameObjects[i].transform.localScale = new Vector3(5, 0.1f, 1);
            endedLettersGameObjects[i].transform.position = new Vector3(xOffset, 4.5f, 50);
            endedLettersGameObjects[i].transform.localRotation = Quaternion.Euler(0, 180, 0);
            endedLetters[i] = 32;
            xOffset += letterSpacing;
        }
        currentEndedLetterColor = Color.white;
        currentEndedLetterFadeToColor = Color.black;
        currentEndedLetterColorFadeValue = 0.0f;
        // With the value at 0 and a step of -1, the first update clamps at 0 and flips the step to
        // +1, so the empty slot first fades from white toward black.
        currentEndedLetterColorFadeIncrement = -1.0f;
        topCharactersRotationValue = 0.0f;
        topCharactersRotationIncrement = 0.0f;
        moveToLetter = FontWheelLetters.FontA;
        currLetter = FontWheelLetters.FontA;

        float radian = (-Mathf.PI / 2);
        float degrees = 0;
        float helper = (2 * Mathf.PI / fontGameObjects.Length);
        float degreesHelper = (360f / fontGameObjects.Length);
        float pX = 0, pY = 0;
        float areaCount = fontGameObjects.Length;
        Vector3 euler = new Vector3(0, 0, 0);
        Quaternion worker;
        Vector3 temp = new Vector3(0, 0, 0);
        // Each letter sits at (360/39)*i - 90 degrees: the vector (40,0,0) is rotated about Z, and
        // its x and y become the local x and z, giving a flat ring at height -5. For i = 0 the
        // angle is -90, the vector becomes (0,-40,0), and the letter lands at (0,-5,-40).
        for (int i = 0; i < fontGameObjects.Length; i++) {
            radian = ((2 * Mathf.PI) / areaCount) * i - (Mathf.PI / 2);
            degrees = (360 / areaCount) * i - 90;
            euler.z = degrees;
            worker = Quaternion.Euler(euler);
            temp.x = Radius;
            temp.y = temp.z = 0;
            temp = worker * temp;
            pX = temp.x;
            pY = temp.y;

            MeshRenderer mr = (MeshRenderer)fontGameObjects[i].GetComponent(typeof(MeshRenderer));
            mr.material.color = new Color(0, 0, 0.6f, 1);
            fontGameObjects[i].transform.localPosition = new Vector3(pX, -5, pY);
            // The wheel still has identity rotation here, so each letter turns to face outward
            // from the centre along the line from the wheel to its own position.
            fontGameObjects[i].transform.localRotation = Quaternion.LookRotation(fontGameObjects[i].transform.position - TheWheel.transform.position);
        }
        // Non-letter keys get their own colours: DEL red, END green, the rest dark blue as set in
        // the loop.
        MeshRenderer mr2 = (MeshRenderer)fontGameObjects[(int)FontWheelLetters.DEL].GetComponent(typeof(MeshRenderer));
        mr2.material.color = new Color(0.6f, 0, 0, 1);
        MeshRenderer mr3 = (MeshRenderer)fontGameObjects[(int)FontWheelLetters.END].GetComponent(typeof(MeshRenderer));
        mr3.material.color = new Color(0, 0.6f, 0, 1);
        // The wheel is placed at FontU's angle, 360/39*20 ≈ 184.6 degrees, and the target is then
        // set to FontA, so in the first frames the wheel turns toward A.
        moveToLetter = FontWheelLetters.FontU;
        currLetter = FontWheelLetters.FontU;
        float dest = getAngleForCurrentLetter();
        SetMoveToFontLetter(FontWheelLetters.FontA);
        workEulerAngle = new Vector3(0, dest, 0);
        workQuaternion = Quaternion.Euler(workEulerAngle);
        TheWheel.transform.rotation = workQuaternion;
        Color skycol = new Color(0.38039216f, 0.59607846f, 0.9607843f, 1f);
        SkySphere.renderer.material.color = skycol;
        SkySphereAjoutColor = skycol;



        // Layer 5 (untextured, queue 3996) is used by gouraud_bar, layer 0 by the header and layer
        // 3 by ManageButton; queue order decides which draws over which.
        SpriteRenderer.RenderingParameters[] RenderingParameters = new SpriteRenderer.RenderingParameters[6];
        RenderingParameters[0].blending = SpriteRenderer.Blending.Alpha;
        RenderingParameters[0].renderQueue = 3997;
        RenderingParameters[0].autoResetList = true;

        RenderingParameters[1].blending = SpriteRenderer.Blending.Alpha;
        RenderingParameters[1].renderQueue = 3998;
        RenderingParameters[1].autoResetList = true;

        RenderingParameters[2].blending = SpriteRenderer.Blending.Alpha;
        RenderingParameters[2].renderQueue = 3999;
        RenderingParameters[2].autoResetList = true;

        RenderingParameters[3].blending = SpriteRenderer.Blending.Alpha;
        RenderingParameters[3].renderQueue = 4000;
        RenderingParameters[3].autoResetList = true;

        RenderingParameters[4].blending = SpriteRenderer.Blending.NoTextureAlpha;
        RenderingParameters[4].renderQueue = 4001;
        RenderingParameters[4].autoResetList = true;
        RenderingParameters[5].blending = SpriteRenderer.Blending.NoTextureAlpha;
        RenderingParameters[5].renderQueue = 3996;
        RenderingParameters[5].autoResetList = true;

        Sprite = GameController.TheCamera2D.AddComponent<SpriteRenderer>();
        Sprite.Initialize(SpriteRenderer.CameraType.CameraType2D, 256, RenderingParameters, 2);
        Sprite.AddInfo(statSpriteInfo.spriteInfo, new Texture2D[3] { stattex0, stattex1, stattex2 });

        // Overlay set up with 1000 here and released with -1 in free_name.
        GameController.GCO.PreInstallSpriteOverlay(1000);
        SpriteUI = GameController.SpriteOverlay;

        Rebond = true;

        GameController.Joy = 0;
        GameController.JoyRebond = uint.MaxValue;

        ButtonEnable = false;
        ButtonAlpha = 0;
        ButtonRebond = true;

        ButtonX = 1190;
        ButtonY = 710;
        currentEditingIndex = 0;
        currentLetterFadeToColor = new Color(0.8f, 0.8f, 0.8f, 1f);
        rightPressedRepeatCount = 0;
        rightWasPressed = false;
        leftPressedRepeatCount = 0;
        leftWasPressed = false;
        confirmWasPressed = false;
        // slideIndex -1 means no finger is being tracked on the slider strip.
        slideIndex = -1;
        midSlideAction = false;
        leftButtonSpriteAlphaValue = 0.5f;
        leftButtonSpriteAlphaIncrement = 0.0f;
        rightButtonSpriteAlphaValue = 0.5f;
        rightButtonSpriteAlphaIncrement = 0.0f;
        confirmButtonSpriteAlphaValue = 0.5f;
        confirmButtonSpriteAlphaIncrement = 0.0f;
        leftButtonSpriteScaleValue = 1.0f;
        leftButtonSpriteScaleIncrement = 0.0f;
        rightButtonSpriteScaleValue = 1.0f;
        rightButtonSpriteScaleIncrement = 0.0f;
        confirmButtonSpriteScaleValue = 1.0f;
        confirmButtonSpriteScaleIncrement = 0.0f;
        GameController.PlayMusic(GameController.MUSIC.MUSIC_victory, false);

        // Saves the current game speed and forces normal speed for this screen; free_name puts
        // CopySpeed back.
        CopySpeed = GameController.TimeSpeed;
        float sp = 1.0f;
        Time.timeScale = sp;
        GameController.TimeSpeed = sp;
        GameController.TimeScaleHasChanged = true;
    }
    #endregion

    /// <summary>
    /// Draws a black quad from (x,y) to (x+tx,y+ty) whose alpha is c1 along the y edge and c2 along
    /// the y+ty edge. The call (-10,-10,1300,90,1,0) gives a band that is opaque at y=-10 and
    /// transparent at y=80.
    /// </summary>
    static void gouraud_bar(float x, float y, float tx, float ty, float c1, float c2) {
        Vector3[] TabPoints = new Vector3[4];
        Color[] TabCol = new Color[4];
        TabPoints[2].x = x; TabPoints[2].y = y; TabPoints[2].z = 0;
        TabPoints[3].x = x + tx; TabPoints[3].y = y; TabPoints[3].z = 0;
        TabPoints[0].x = x; TabPoints[0].y = y + ty; TabPoints[0].z = 0;
        TabPoints[1].x = x + tx; TabPoints[1].y = y + ty; TabPoints[1].z = 0;
        TabCol[2].r = TabCol[2].g = TabCol[2].b = 0; TabCol[2].a = c1;
        TabCol[3] = TabCol[2]; TabCol[0] = TabCol[2]; TabCol[0].a = c2; TabCol[1] = TabCol[0];
        Sprite.SetRenderingParametersIndex(5);
        Sprite.Insert2DBox(TabPoints, TabCol);
    }

    private static void SetMoveToFontLetter(FontWheelLetters letter) {
        moveToLetter = letter;
    }

    /// <summary>
    /// Returns early if the letter is already highlighted, so the pulse is not restarted every
    /// frame. Otherwise it restores the old letter's original colour before switching, then starts
    /// the new pulse at 1, the fade-to grey, moving back down.
    /// </summary>
    private static void SetCurrentFontLetter(FontWheelLetters letter) {
        if (letter == currLetter) return;
        if (currentLetterMeshRenderer != null) {
            currentLetterMeshRenderer.material.color = currentLetterColor;
        }
        currLetter = letter;
        currentLetterMeshRenderer = (MeshRenderer)fontGameObjects[(int)currLetter].GetComponent(typeof(MeshRenderer));
        currentLetterColor = currentLetterMeshRenderer.material.color;
        currentLetterColorFadeValue = 1.0f;
        currentLetterColorFadeIncrement = -1.0f;
    }

    /// <summary>
    /// Each letter takes 360/39 ≈ 9.23 degrees, so FontU (20) gives about 184.6.
    /// </summary>
    private static float getAngleForCurrentLetter() {
        float singleAngle = 360f / fontGameObjects.Length;
        return singleAngle * ((int)(moveToLetter));
    }

    /// <summary>
    /// Slider state: the finger being tracked, where it started, and the wheel yaw when the drag
    /// began.
    /// </summary>
    static int slideIndex = -1;
    static float slideStartPosX = 0, slideCurrentPosX = 0;
    private static bool midSlideAction = false;
    static float slideDifference = 0;
    static float slideAngleAtStart = 0;

    /// <summary>
    /// A drag of 640 pixels turns the wheel 50 degrees. Because slideDifference is start minus
    /// current, dragging from x=900 to x=580 gives +320, which adds 25 degrees to the starting yaw.
    /// </summary>
    private static float getAngleForSlide() {
        return slideAngleAtStart + (slideDifference / 640.0f) * 50;
    }


    /// <summary>
    /// Screen positions of the header and the three on-screen buttons; TestTouchInput derives its
    /// touch rectangles from the button positions.
    /// </summary>
    private static Vector3 headerSpritePosition = new Vector3(640, 80, 0);
    private static Vector3 leftButonSpritePosition = new Vector3(560, 675, 0);
    private static Vector3 confirmButonSpritePosition = new Vector3(640, 675, 0);
    private static Vector3 rightButonSpritePosition = new Vector3(720, 675, 0);
    private static Color leftButtonSpriteColor = new Color(1, 1, 1, 0.5f);
    private static Color rightButtonSpriteColor = new Color(1, 1, 1, 0.5f);
    private static Color confirmButtonSpriteColor = new Color(1, 1, 1, 0.5f);
    private static Vector3 leftButtonSpriteScale = new Vector3(1, 1, 1);
    private static Vector3 rightButtonSpriteScale = new Vector3(1, 1, 1);
    private static Vector3 confirmButtonSpriteScale = new Vector3(1, 1, 1);

    /// <summary>
    /// Each button has an alpha and a scale animation value with a per-second rate; a press sets
    /// them and update_name runs them up to a peak and back to rest.
    /// </summary>
    private static float leftButtonSpriteAlphaValue = 0.0f, leftButtonSpriteAlphaIncrement = 0.0f;
    private static float rightButtonSpriteAlphaValue = 0.0f, rightButtonSpriteAlphaIncrement = 0.0f;
    private static float confirmButtonSpriteAlphaValue = 0.0f, confirmButtonSpriteAlphaIncrement = 0.0f;
    private static float leftButtonSpriteScaleValue = 0.0f, leftButtonSpriteScaleIncrement = 0.0f;
    private static float rightButtonSpriteScaleValue = 0.0f, rightButtonSpriteScaleIncrement = 0.0f;
    private static float confirmButtonSpriteScaleValue = 0.0f, confirmButtonSpriteScaleIncrement = 0.0f;

    /// <summary>
    /// ButtonAlpha eases toward 1.1 and is clamped at 1, so it reaches full opacity in finite time
    /// rather than only approaching it. Touches count only once the alpha is at least 0.5, and only
    /// after ButtonRebond sees the finger leave the zone. The method returns true on every frame
    /// the zone is touched after that.
    /// </summary>
    public static bool ManageButton(SpriteRenderer S, int layer, int spr, float tf) {
        bool ret = false;

        ButtonAlpha = Mathf.Lerp(ButtonAlpha, 1.1f, tf * 2f);

        // Triangle pulse from the frame counter: the low six bits climb 0..31 and mirror back
        // down, giving 0.5..~0.98. A counter of 40 folds to 23, then 0.71875, then 0.859.
        float alpha = ((GameController.VblCounter_Display) & 63);
        if (alpha > 31.0f) alpha = 63 - alpha;
        alpha /= 32.0f;
        alpha = 0.5f + 0.5f * alpha;

        if (ButtonAlpha >= 1f) ButtonAlpha = 1;
        if (ButtonAlpha >= 0.5f) {
            if (ButtonRebond) {
                if (!TheJoyScript.TouchZone(ButtonX - 48, ButtonY - 48, 96, 96))
                    ButtonRebond = false;
            } else if (TheJoyScript.TouchZone(ButtonX - 48, ButtonY - 48, 96, 96)) ret = true;
        }
        S.SetRenderingParametersIndex(layer);
        S.Insert2DSprite(new Vector3(ButtonX, ButtonY, 1), new Color(1, 1, 1, ButtonAlpha * alpha), spr);
        return ret;
    }

    private static void TestTouchInput(uint Joy) {
        // The right zone is a 100x150 rectangle at (770,600), to the right of its sprite, and
        // joystick bit 0x8 counts as the same press.
        bool rightButtonPressed = TheJoyScript.TouchZone((int)(rightButonSpritePosition.x + 50), (int)(rightButonSpritePosition.y - 75), 100, 150);
        if (!rightButtonPressed) rightButtonPressed = ((Joy & 0x8) != 0);
        bool wantSingleRightPress = false;
        // Auto-repeat counts calls, not time. A press gives one step; holding keeps counting, and
        // from the 30th held call on every call steps. Holding for 35 calls steps on call 1 and on
        // calls 31-35, six steps in all.
        if (rightButtonPressed) {
            if (rightButtonPressed && rightWasPressed) {
                rightPressedRepeatCount++;
                if (rightPressedRepeatCount >= 30) {
                    wantSingleRightPress = true;
                }
            } else {
                rightPressedRepeatCount = 0;
                wantSingleRightPress = true;
            }
            rightWasPressed = rightButtonPressed;
        } else {
            rightWasPressed = false;
            rightPressedRepeatCount = 0;
        }
        // The left zone is at (410,600), to the left of its sprite; joystick bit 0x4 counts as the
        // same press.
        bool leftButtonPressed = TheJoyScript.TouchZone((int)(leftButonSpritePosition.x - 150), (int)(leftButonSpritePosition.y - 75), 100, 150);
        if (!leftButtonPressed) leftButtonPressed = ((Joy & 0x4) != 0);
        bool wantSingleLeftPress = false;
        if (leftButtonPressed) {
            if (leftButtonPressed && leftWasPressed) {
                leftPressedRepeatCount++;
                if (leftPressedRepeatCount >= 30) {
                    wantSingleLeftPress = true;
                }
            } else {
                leftPressedRepeatCount = 0;
                wantSingleLeftPress = true;
            }
            leftWasPressed = leftButtonPressed;
        } else {
            leftWasPressed = false;
            leftPressedRepeatCount = 0;
        }

        // Confirm fires only on the frame the press begins, with no repeat; the zone is centred
        // under its sprite, and joystick bit 0x10 also counts.
        bool confirmButtonPressed = TheJoyScript.TouchZone((int)(confirmButonSpritePosition.x - 50), (int)(confirmButonSpritePosition.y - 75), 100, 150);
        if (!confirmButtonPressed) confirmButtonPressed = ((Joy & 0x10) != 0);
        bool wantSingleConfirmPress = false;
        if (confirmButtonPressed) {
            if (!confirmWasPressed) {
                wantSingleConfirmPress = true;
            }
            confirmWasPressed = confirmButtonPressed;
        } else {
            confirmWasPressed = false;
        }

        // Any touch in the strip from y 400 to 600 across the full width drives the slider. The
        // first frame only records the start x and the current wheel yaw. Later frames compute the
        // drag distance and set midSlide.
        int fingerIndex = TheJoyScript.TouchZoneIndex(0, 400, 1280, 200);
        bool midSlide = false;
        bool endSlide = false;
        if (fingerIndex != -1) { // got a touch on the slider
            if (slideIndex == -1) { // first time
                slideIndex = fingerIndex;
                slideStartPosX = TheJoyScript.ListTouchFinger[slideIndex].x;
                slideAngleAtStart = TheWheel.transform.rotation.eulerAngles.y;
            } else {
                midSlide = true;
                slideCurrentPosX = TheJoyScript.ListTouchFinger[fingerIndex].x;
                slideDifference = slideStartPosX - slideCurrentPosX;
            }
        } else {
            // A lift after tracking ends the slide, and the target letter is snapped below.
            if (slideIndex != -1) {
                endSlide = true;
            }

            slideIndex = -1;
        }

        if (wantSingleRightPress) {
            FontWheelLetters wantedStart = moveToLetter;
            // The target wraps past END to FontA, and the left branch wraps the other way.
            if (moveToLetter == FontWheelLetters.END) {
                wantedStart = FontWheelLetters.FontA;
            } else {
                wantedStart = wantedStart + 1;
            }
            SetMoveToFontLetter(wantedStart);
            // A normal press starts the button flash from rest. A repeat step starts it at the
            // peak (alpha 1, scale 1.25), so it only fades back down, a shorter flash.
            if (rightPressedRepeatCount < 30) {
                rightButtonSpriteAlphaValue = 0.5f;
                rightButtonSpriteAlphaIncrement = 2.0f;
                rightButtonSpriteScaleValue = 1.0f;
                rightButtonSpriteScaleIncrement = 2.0f;
            } else {
                rightButtonSpriteAlphaValue = 1.0f;
                rightButtonSpriteAlphaIncrement = 2.0f;
                rightButtonSpriteScaleValue = 1.25f;
                rightButtonSpriteScaleIncrement = 2.0f;
            }
        }
        if (wantSingleLeftPress) {
            FontWheelLetters wantedStart = moveToLetter;
            if (moveToLetter == FontWheelLetters.FontA) {
                wantedStart = FontWheelLetters.END;
            } else {
                wantedStart = wantedStart - 1;
            }
            SetMoveToFontLetter(wantedStart);
            if (leftPressedRepeatCount < 30) {
                leftButtonSpriteAlphaValue = 0.5f;
                leftButtonSpriteAlphaIncrement = 2.0f;
                leftButtonSpriteScaleValue = 1.0f;
                leftButtonSpriteScaleIncrement = 2.0f;
            } else {
                leftButtonSpriteAlphaValue = 1.0f;
                leftButtonSpriteAlphaIncrement = 2.0f;
                leftButtonSpriteScaleValue = 1.25f;
                leftButtonSpriteScaleIncrement = 2.0f;
            }
        }
        if (wantSingleConfirmPress) {
            confirmButtonSpriteAlphaValue = 0.5f;
            confirmButtonSpriteAlphaIncrement = 2.0f;
            confirmButtonSpriteScaleValue = 1.0f;
            confirmButtonSpriteScaleIncrement = 2.0f;
            // Confirm acts on currLetter, the letter nearest the wheel's actual rotation, which
            // may still differ from moveToLetter while the wheel turns. DEL removes a letter and
            // never ends the scene; END ends it directly; any other letter ends it only when it
            // fills the sixth slot.
            bool wasEnd = (currLetter == FontWheelLetters.END);
            bool wasDel = (currLetter == FontWheelLetters.DEL);
            if (wasDel) {
                DeleteLetterFromStream();
                wasEnd = false;
            } else {
                if (!wasEnd) {
                    wasEnd = AddLetterToStream(currLetter);
                }
            }
            if (wasEnd) {
                EndSceneSuccessful();
            } else {
                GameController.PlayExtra2D(0, GameController.GCO.SOUND_button, 0.5f, 1f);
            }
        }

        // midSlideAction makes update_name follow the drag angle instead of the target letter
        // until the finger lifts.
        if (midSlide) {
            midSlideAction = true;
        }

        if (endSlide) {
            SetClosestCharacterToCurrentRotation();
            midSlideAction = false;
        }

    }

    /// <summary>
    /// Maps the dragged angle to the nearest letter by circular distance and makes it the wheel's
    /// target. The angle gets a 0.75 degree nudge and is wrapped into (0,360]. At wr=355 the
    /// distance to letter 0 is |0-355| = 355, folded to 5. The starting distance of 720 makes sure
    /// the first letter is always taken, and the strict &lt; keeps the lower index on a tie.
    /// </summary>
    public static void SetClosestCharacterToCurrentRotation() {
        float wr = getAngleForSlide() + 0.75f;
        while (wr > 360.0f) wr -= 360.0f;
        while (wr <= 0.0f) wr += 360.0f;
        int letter = -1;
        float dist = 360 * 2.0f;
        for (int i = 0; i < fontGameObjects.Length; i++) {
            float singleAngle = 360f / fontGameObjects.Length;
            float a = singleAngle * i;
            a = Mathf.Abs(a - wr);
            if (a > 180.0f) a = 360.0f - a;
            if (a < dist) {
                dist = a;
                letter = i;
            }
        }
        SetMoveToFontLetter((FontWheelLetters)letter);
    }

    /// <summary>
    /// Same nearest-letter search, but on the wheel's actual yaw, and it sets the highlighted
    /// letter rather than the target. update_name calls it every frame.
    /// </summary>
    public static void SetClosestCharacterToCurrentRotationALT() {
        float wr = TheWheel.transform.rotation.eulerAngles.y + 0.75f;
        while (wr > 360.0f) wr -= 360.0f;
        while (wr <= 0.0f) wr += 360.0f;
        int letter = -1;
        float dist = 360 * 2.0f;
        for (int i = 0; i < fontGameObjects.Length; i++) {
            float singleAngle = 360f / fontGameObjects.Length;
            float a = singleAngle * i;
            a = Mathf.Abs(a - wr);
            if (a > 180.0f) a = 360.0f - a;
            if (a < dist) {
                dist = a;
                letter = i;
            }
        }
        SetCurrentFontLetter((FontWheelLetters)letter);
    }

    public static void DeleteLetterFromStream() {
        // Does nothing when no letter has been entered.
        if (currentEditingIndex > 0) {
            // The blinking next slot is reset to black first, so it does not keep a half-faded
            // colour; at index 6 there is no such slot.
            if (currentEditingIndex < 6) endedLettersMeshRenders[currentEditingIndex].material.color = Color.black;
            --currentEditingIndex;
            float xOffset = -20;
            float letterSpacing = 8;
            xOffset += letterSpacing * currentEditingIndex;

            // The slot is rebuilt from scratch as a blank bar, because its object is a clone of a
            // particular letter mesh. From index 3, slot 3 is blackened and slot 2 becomes a bar
            // at x = -20 + 8*2 = -4.
            GameObject.DestroyObject(endedLettersGameObjects[currentEditingIndex]);
            endedLettersGameObjects[currentEditingIndex] = (GameObject)UnityEngine.Object.Instantiate(fontGameObjects[(int)FontWheelLetters.FontI]);
            endedLettersMeshRenders[currentEditingIndex] = (MeshRenderer)endedLettersGameObjects[currentEditingIndex].GetComponent(typeof(MeshRenderer));
            endedLettersMeshRenders[currentEditingIndex].material.color = Color.black;
            endedLettersGameObjects[currentEditingIndex].transform.localScale = new Vector3(5, 0.1f, 1);
            endedLettersGameObjects[currentEditingIndex].transform.position = new Vector3(xOffset, 4.5f, 50);
            endedLettersGameObjects[currentEditingIndex].transform.localRotation = Quaternion.Euler(0, 180, 0);
            endedLetters[currentEditingIndex] = 32;
            currentEndedLetterColorFadeValue = 0.0f;
            currentEndedLetterColorFadeIncrement = -1.0f;
        }
    }

    public static bool AddLetterToStream(FontWheelLetters letter) {
        // A full name is reported as finished without changing anything.
        if (currentEditingIndex == 6) {
            return true;
        }
        // Letters map to ASCII by adding 65 and digits by their offset from Font0 plus 48: FontK
        // (10) gives 75, 'K', and Font7 (33) gives 33-26+48 = 55, '7'. TestTouchInput never passes
        // DEL or END here.
        int addon = (int)letter + 65;
        if ((int)letter >= (int)(FontWheelLetters.Font0) && (int)letter <= (int)(FontWheelLetters.Font9)) {
            addon = ((int)letter - (int)(FontWheelLetters.Font0)) + 48;
        }
        if (letter == FontWheelLetters.SPC) endedLetters[currentEditingIndex] = 32;
        else endedLetters[currentEditingIndex] = (byte)(addon);
        float xOffset = -20;
        float letterSpacing = 8;
        xOffset += letterSpacing * currentEditingIndex;

        GameObject.DestroyObject(endedLettersGameObjects[currentEditingIndex]);
        // A space keeps the flat bar look of an empty slot; any other letter clones that letter's
        // mesh at full scale.
        if (letter == FontWheelLetters.SPC) {
            endedLettersGameObjects[currentEditingIndex] = (GameObject)UnityEngine.Object.Instantiate(fontGameObjects[(int)FontWheelLetters.FontI]);
            endedLettersGameObjects[currentEditingIndex].transform.localScale = new Vector3(5, 0.1f, 1);
        } else {
            endedLettersGameObjects[currentEditingIndex] = (GameObject)UnityEngine.Object.Instantiate(fontGameObjects[(int)letter]);
            endedLettersGameObjects[currentEditingIndex].transform.localScale = new Vector3(1, 1, 1);
        }
        endedLettersMeshRenders[currentEditingIndex] = (MeshRenderer)endedLettersGameObjects[currentEditingIndex].GetComponent(typeof(MeshRenderer));
        // Entered letters turn yellow, standing out from the blinking slot.
        endedLettersMeshRenders[currentEditingIndex].material.color = Color.yellow;
        endedLettersGameObjects[currentEditingIndex].transform.position = new Vector3(xOffset, 4.5f, 50);
        endedLettersGameObjects[currentEditingIndex].transform.localRotation = Quaternion.Euler(0, 180, 0);

        currentEndedLetterColorFadeValue = 0.0f;
        currentEndedLetterColorFadeIncrement = -1.0f;

        // The rocking of entered letters starts only with the first letter, and later letters join
        // the motion already running.
        if (topCharactersRotationIncrement == 0.0f) {
            topCharactersRotationValue = 0.0f;
            topCharactersRotationIncrement = 0.5f;
        }
        currentEditingIndex++;
        // Returns true when this letter filled the sixth slot, which makes the caller end the
        // scene.
        return (currentEditingIndex == 6);
    }


    #region UPDATE
    public static void update_name() {
        float dt = GameController.DeltaTimeFloat;
        uint Joy = GameController.runjoy();
        // With no ranking, exit is requested at once and the rest of the frame is skipped.
        if (!HeroMadeScore) {
            GameController.WantExit = true;
            GameController.SpeedFade = 1f;
            return;
        }

        #region ANGLE FOR CURRENT LETTER
        // The wheel aims at the target letter, or at the dragged angle while a slide is in
        // progress.
        float dest = getAngleForCurrentLetter();
        if (midSlideAction) {
            dest = getAngleForSlide();
        }
        workEulerAngle.y = dest;
        workQuaternion = Quaternion.Euler(workEulerAngle);

        // Moves 10% of the way each frame, so the speed of settling depends on frame rate. The
        // highlight then follows the actual rotation.
        TheWheel.transform.rotation = Quaternion.Lerp(TheWheel.transform.rotation, workQuaternion, 0.1f);
        SetClosestCharacterToCurrentRotationALT();
        TheWheel.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        #endregion

        #region MANAGE COLORS
        // The highlighted letter pulses between its own colour and light grey, taking one second
        // each way.
        currentLetterColorFadeValue += currentLetterColorFadeIncrement * dt;
        if (currentLetterColorFadeValue >= 1.0f) {
            currentLetterColorFadeValue = 1.0f;
            currentLetterColorFadeIncrement = -currentLetterColorFadeIncrement;
        }
        if (currentLetterColorFadeValue <= 0.0f) {
            currentLetterColorFadeValue = 0.0f;
            currentLetterColorFadeIncrement = -currentLetterColorFadeIncrement;
        }
        currentLetterMeshRenderer.material.color = Color.Lerp(currentLetterColor, currentLetterFadeToColor, currentLetterColorFadeValue);

        // Guarded because endedLettersMeshRenders has six entries and currentEditingIndex reaches
        // 6 once the name is full.
        if (currentEditingIndex < 6) {
            topCharactersRotationValue += dt * topCharactersRotationIncrement;
            if (topCharactersRotationValue >= 1) {
                topCharactersRotationValue = 1.0f;
                topCharactersRotationIncrement = -topCharactersRotationIncrement;
            }
            if (topCharactersRotationValue <= 0.0f) {
                topCharactersRotationValue = 0.0f;
                topCharactersRotationIncrement = -topCharactersRotationIncrement;
            }
            currentEndedLetterColorFadeValue += currentEndedLetterColorFadeIncrement * dt;
            if (currentEndedLetterColorFadeValue >= 1.0f) {
                currentEndedLetterColorFadeValue = 1.0f;
                currentEndedLetterColorFadeIncrement = -currentEndedLetterColorFadeIncrement;
            }
            if (currentEndedLetterColorFadeValue <= 0.0f) {
                currentEndedLetterColorFadeValue = 0.0f;
                currentEndedLetterColorFadeIncrement = -currentEndedLetterColorFadeIncrement;
            }
            // Every entered letter gets the same rocking rotation, while the next empty slot
            // blinks between white and black.
            for (int i = 0; i < currentEditingIndex; i++) {
                endedLettersMeshRenders[i].transform.rotation = Quaternion.Lerp(topCharactersMinRotation, topCharactersMaxRotation, topCharactersRotationValue);
            }
            endedLettersMeshRenders[currentEditingIndex].material.color = Color.Lerp(currentEndedLetterColor, currentEndedLetterFadeToColor, currentEndedLetterColorFadeValue);
        }
        #endregion

        #region MANAGE BUTTONS TOUCH

        // Input is read after the wheel update, so a confirm acts on the highlight chosen in this
        // same frame.
        TestTouchInput(Joy);
        #endregion


        // The sky sphere turns slowly and its blend texture scrolls at 0.003 per second; the loop
        // keeps the offset within (-1, 0].
        SkySphere.transform.RotateAround(new Vector3(0, 1, 0), 0.02f * dt);

        SkySphere.renderer.material.SetTextureOffset("_BlendTex", SkySphereUV);
        SkySphere.renderer.material.color = SkySphereAjoutColor;
        SkySphereUV.x -= dt * 0.003f;
        while (SkySphereUV.x <= -1f) SkySphereUV.x += 1f;

        SpriteUI.SetRenderingParametersIndex(0);
        Sprite.SetRenderingParametersIndex(0);
        Sprite.Insert2DSprite(headerSpritePosition, 66);

        // A press flash rises at 2 per second to 1, then falls back to 0.5 and stops there because
        // the rate is zeroed. From 0.5 that takes 0.25 s up and 0.25 s down.
        leftButtonSpriteAlphaValue += dt * leftButtonSpriteAlphaIncrement;
        if (leftButtonSpriteAlphaValue >= 1.0f) {
            leftButtonSpriteAlphaValue = 1.0f;
            leftButtonSpriteAlphaIncrement = -leftButtonSpriteAlphaIncrement;
        }
        if (leftButtonSpriteAlphaValue <= 0.5f) {
            leftButtonSpriteAlphaValue = 0.5f;
            leftButtonSpriteAlphaIncrement = 0.0f;
        }
        rightButtonSpriteAlphaValue += dt * rightButtonSpriteAlphaIncrement;
        if (rightButtonSpriteAlphaValue >= 1.0f) {
            rightButtonSpriteAlphaValue = 1.0f;
            rightButtonSpriteAlphaIncrement = -rightButtonSpriteAlphaIncrement;
        }
        if (rightButtonSpriteAlphaValue <= 0.5f) {
            rightButtonSpriteAlphaValue = 0.5f;
            rightButtonSpriteAlphaIncrement = 0.0f;
        }
        confirmButtonSpriteAlphaValue += dt * confirmButtonSpriteAlphaIncrement;
        if (confirmButtonSpriteAlphaValue >= 1.0f) {
            confirmButtonSpriteAlphaValue = 1.0f;
            confirmButtonSpriteAlphaIncrement = -confirmButtonSpriteAlphaIncrement;
        }
        if (confirmButtonSpriteAlphaValue <= 0.5f) {
            confirmButtonSpriteAlphaValue = 0.5f;
            confirmButtonSpriteAlphaIncrement = 0.0f;
        }
        leftButtonSpriteColor.a = leftButtonSpriteAlphaValue;
        rightButtonSpriteColor.a = rightButtonSpriteAlphaValue;
        confirmButtonSpriteColor.a = confirmButtonSpriteAlphaValue;
        // Scale pulses the same way between 1 and 1.25, about 0.125 s each way.
        leftButtonSpriteScaleValue += dt * leftButtonSpriteScaleIncrement;
        if (leftButtonSpriteScaleValue >= 1.25f) {
            leftButtonSpriteScaleValue = 1.25f;
            leftButtonSpriteScaleIncrement = -leftButtonSpriteScaleIncrement;
        }
        if (leftButtonSpriteScaleValue <= 1.0f) {
            leftButtonSpriteScaleValue = 1.0f;
            leftButtonSpriteScaleIncrement = 0.0f;
        }
        rightButtonSpriteScaleValue += dt * rightButtonSpriteScaleIncrement;
        if (rightButtonSpriteScaleValue >= 1.25f) {
            rightButtonSpriteScaleValue = 1.25f;
            rightButtonSpriteScaleIncrement = -rightButtonSpriteScaleIncrement;
        }
        if (rightButtonSpriteScaleValue <= 1.0f) {
            rightButtonSpriteScaleValue = 1.0f;
            rightButtonSpriteScaleIncrement = 0.0f;
        }
        confirmButtonSpriteScaleValue += dt * confirmButtonSpriteScaleIncrement;
        if (confirmButtonSpriteScaleValue >= 1.25f) {
            confirmButtonSpriteScaleValue = 1.25f;
            confirmButtonSpriteScaleIncrement = -confirmButtonSpriteScaleIncrement;
        }
        if (confirmButtonSpriteScaleValue <= 1.0f) {
            confirmButtonSpriteScaleValue = 1.0f;
            confirmButtonSpriteScaleIncrement = 0.0f;
        }
        leftButtonSpriteScale.x = leftButtonSpriteScale.y = leftButtonSpriteScaleValue;
        rightButtonSpriteScale.x = rightButtonSpriteScale.y = rightButtonSpriteScaleValue;
        confirmButtonSpriteScale.x = confirmButtonSpriteScale.y = confirmButtonSpriteScaleValue;

        SpriteUI.Insert2DSprite(leftButonSpritePosition, leftButtonSpriteScale, leftButtonSpriteColor, 106);
        SpriteUI.Insert2DSprite(confirmButonSpritePosition, confirmButtonSpriteScale, confirmButtonSpriteColor, 96);
        SpriteUI.Insert2DSprite(rightButonSpritePosition, rightButtonSpriteScale, rightButtonSpriteColor, 180f, 106);

        // Dark gradient bands fade in from the top and bottom screen edges.
        gouraud_bar(-10, -10, 1300, 90, 1, 0);
        gouraud_bar(-10, 720, 1300, 90, 0, 1);


        // ButtonEnable is false from init_name; when set, the exit button or joystick bit 0x10
        // requests exit once, guarded by WantExit.
        if (ButtonEnable) {
            if (ManageButton(Sprite, 3, 52, dt) || ((Joy & 0x10) != 0)) {
                if (!GameController.WantExit) {
                    GameController.PlayMusic(GameController.MUSIC.MUSIC_none, false);
                    GameController.WantExit = true;
                    GameController.SpeedFade = 1f;
                    ButtonEnable = false;
                    GameController.PlayMusic(GameController.MUSIC.MUSIC_none, false);
                }
            }
        }
    }
    #endregion

    #region "END NAME UPDATE"
    /// <summary>
    /// The WantExit guard makes the table update happen only once, even if confirm fires again
    /// during the fade.
    /// </summary>
    public static void EndSceneSuccessful() {
        if (GameController.WantExit) return;

        // Picks the same table CheckHeroMadeScore searched, so HeroMadeThisPosition indexes the
        // right array.
        GameController.HighScore_s[] DataScore = GameController.DataHighscoreLocal;
        if (!GameController.DataOption.LocalPlay) DataScore = GameController.DataHighscore;

        // Shifts entries down from the bottom, dropping the last one. With 10 entries and position
        // 3, entries 9..4 take the values of 8..3, and slot 3 is then overwritten.
        for (int i = DataScore.Length - 1; i > HeroMadeThisPosition; i--) {
            DataScore[i].Score = DataScore[i - 1].Score;
            // The six name bytes are copied element by element into each entry's existing Name
            // storage.
            for (int q = 0; q < 6; q++) DataScore[i].Name[q] = DataScore[i - 1].Name[q];
            DataScore[i].Country = DataScore[i - 1].Country;
            DataScore[i].Level = DataScore[i - 1].Level;
            DataScore[i].Nvidia = DataScore[i - 1].Nvidia;
            DataScore[i].EvolutionRobot = DataScore[i - 1].EvolutionRobot;
            DataScore[i].Ranking = DataScore[i - 1].Ranking;
        }
        DataScore[HeroMadeThisPosition].Score = (uint)GameController.Heros_Score;
        for (int i = 0; i < 6; i++) DataScore[HeroMadeThisPosition].Name[i] = endedLetters[i];
        DataScore[HeroMadeThisPosition].Country = GameController.DataOption.Country;
        DataScore[HeroMadeThisPosition].Level = (byte)GameController.J_Level;
        DataScore[HeroMadeThisPosition].Nvidia = false;
        DataScore[HeroMadeThisPosition].EvolutionRobot = GameController.DataOption.DifficultyLevel;
        // Heros_Ranking is divided by 50 and by 631, then clamped to 0..19 so it fits the byte
        // field.
        DataScore[HeroMadeThisPosition].Ranking = (byte)Mathf.Clamp(GameController.Heros_Ranking / 50 / 631, 0, 19);

        GameController.PlayExtra2D(0, GameController.GCO.SOUND_get_bonus2, 0.5f, 1f);
        GameController.WantExit = true;
        GameController.SpeedFade = 1f;
        // After the table is written, exit is requested and save_operator_options is called.
        OptionScript.save_operator_options();
    }
    #endregion

    #region FREE
    public static void free_name() {
        PauseScript.BackHasBeenPressed = false;
        // The camera clear flags are set even when nothing was built.
        GameController.TheCamera.camera.clearFlags = CameraClearFlags.SolidColor;
        // Nothing was created when there was no ranking, so teardown stops here.
        if (!HeroMadeScore) return;

        // Restores the game speed saved in init_name.
        float sp = CopySpeed;
        Time.timeScale = sp;
        GameController.TimeSpeed = sp;
        GameController.TimeScaleHasChanged = true;
        UnityEngine.Object.Destroy(SkySphere);
        SkySphere = null;

        UnityEngine.Object.Destroy(TheWheel);
        TheWheel = null;
        GameController.StopMusicNow();
        UnityEngine.Object.Destroy(Sprite);
        Sprite = null;
        SpriteUI = null;
        stattex2 = null;
        stattex1 = null;
        stattex0 = null;

        // Restores the light saved before init_name changed it.
        GameController.MainLight.light.color = preSceneLightColor;
        GameController.MainLight.transform.rotation = preSceneLightRotatation;

        GameController.GCO.PreInstallSpriteOverlay(-1);

        fontGameObjects = null;
        // The six slot objects were instantiated separately rather than under TheWheel, so each is
        // destroyed by hand.
        for (int i = 0; i < endedLettersGameObjects.Length; i++) {
            UnityEngine.Object.DestroyObject(endedLettersGameObjects[i]);
            endedLettersGameObjects[i] = null;
        }
        endedLettersGameObjects = null;
        endedLettersMeshRenders = null;
        endedLetters = null;
        currentLetterMeshRenderer = null;

        GameController.StopAllSFX();
        // The asynchronous unload request is stored in GameController.FreeAsync.
        GameController.FreeAsync = Resources.UnloadUnusedAssets();
    }
    #endregion
}
