/*
 * Runs the high-score screen through static routines called in order: init_highscore once,
 * update_highscore every frame, and free_highscore on exit, all sharing the static fields below.
 * Setup builds a drifting sky sphere, an eight-layer sprite renderer and a list of row positions
 * 140 units apart, with 10 local or 100 online entries. Each update moves a virtual scroll
 * position by touch drag, joystick steps or an automatic roll toward row 0. It then draws only the
 * rows within 500 units of that position, fading and sliding them near the edges. The on-screen
 * button, back, joystick bit 16 or a long idle at row 0 sets GameController.WantExit.
 */
using UnityEngine;

public static class HighscoreScript
{
    /// <summary>
    /// Main renderer, added to the 2D camera in init_highscore and destroyed in free_highscore; it
    /// draws the header, row strips, level and rank sprites, the button and the edge bands.
    /// </summary>
    private static SpriteRenderer Sprite = null;
    /// <summary>
    /// Overlay renderer taken from GameController.SpriteOverlay after
    /// PreInstallSpriteOverlay(1000); it draws name letters, score digits, flags and sprite 155,
    /// and free_highscore only drops this reference.
    /// </summary>
    private static SpriteRenderer SpriteUI = null;

    private static GameObject SkySphere;
    /// <summary>
    /// Starts at the material's _BlendTex offset; update_highscore lowers x by 0.003 per second and
    /// adds 1 whenever it reaches -1, so the texture keeps scrolling.
    /// </summary>
    private static Vector2 SkySphereUV;
    private static Color SkySphereAjoutColor;

    private static Color  SkyColor;
    private static Color  SkyColorDest;
    /// <summary>
    /// TimeSpeed saved before this screen forces speed 1, restored by free_highscore.
    /// </summary>
    private static float  CopySpeed;

    private static bool Rebond;

    private static Texture2D stattex0;
    private static Texture2D stattex1;
    private static Texture2D stattex2;

    public static int   ButtonX;
    public static int   ButtonY;
    public static float ButtonAlpha;
    public static bool  ButtonEnable;
    /// <summary>
    /// While true, touches on the button are ignored until its zone has been seen untouched once,
    /// so a finger already down when the screen opens does not trigger it.
    /// </summary>
    public static bool  ButtonRebond;

    /// <summary>
    /// Row count used by drawing and snapping: 10 for local play, 100 otherwise; highScoreTable
    /// must hold at least this many entries.
    /// </summary>
    private static int numToDraw                 = 0;

    public static Vector3 headerSpritePosition      = new Vector3(640f, 73f, 0f);
    public static Vector3 tableHeaderSpritePosition = new Vector3(0f, 183f, 0f);
    private static Vector3 startingHighScorePosition = new Vector3(0f, 283f, 0f);
    private static Vector3 startTouchPos              = Vector3.zero;
    /// <summary>
    /// Virtual y of each row, 140 * index; allocated with 100 slots even when only 10 are filled.
    /// </summary>
    private static Vector3[] scorePosition;

    private static GameController.HighScore_s[] highScoreTable;
    private static Color scoreColor = Color.blue;
    private static int HighScoreDelay;

    private static int touchIndex;
    private static bool previousJoyUsed;
    /// <summary>
    /// Set to 100 by any touch or joystick scroll and lowered by one on each idle frame; once
    /// negative, update_highscore auto-scrolls toward row 0.
    /// </summary>
    private static int noTouchCounter;
    /// <summary>
    /// Scroll position. A row is drawn at screen y = 140 * index - currentYPos + 683, so the lower
    /// bound 400 puts row 0 at y 283.
    /// </summary>
    private static float currentYPos;
    /// <summary>
    /// Target that currentYPos eases toward while noTouchCounter is not negative.
    /// </summary>
    private static float lerpToYPos;
    /// <summary>
    /// Largest scroll position, 140 * rows + 500: 1900 for 10 rows, 14500 for 100.
    /// </summary>
    private static float maxYPos;
    /// <summary>
    /// Horizontal start of the fade zone: even rows slide from x -1280, odd rows from 1280.
    /// </summary>
    private static float[] anchorPoints;
    /// <summary>
    /// Fraction of the remaining distance covered per frame: 0.15 after input, halved once to 0.075
    /// within 50 units while lerpToRateReset is set.
    /// </summary>
    private static float lerpToRate;
    private static bool lerpToRateReset;
    private static bool roundLerpToValue;
    /// <summary>
    /// True when the last drag moved the finger toward lower y; picks the 20-unit rather than the
    /// 38-unit offset when snapping on release.
    /// </summary>
    private static bool strokeIsDownward                    = false;
    private static float yPositionAtStart;

    /// <summary>
    /// Set only when the user leaves by button, back or joystick bit 16; the idle timeout sets
    /// WantExit without it.
    /// </summary>
    public static bool HighScoreBreak;

    /// <summary>
    /// Must run before update_highscore, which relies on every field set here.
    /// </summary>
    public static void init_highscore()
    {
        // Drops a back press left from an earlier screen so the first update does not exit at
        // once.
        PauseScript.BackHasBeenPressed = false;

        // Variables
        HighScoreBreak = false;
        GameController.VblCounter_Display = 0;
        GameController.VblCounterFloat = 0.0f;
        GameController.SpeedFade = -0.8f;
        
        MaterialManager.ResetMaterialManager();

        // Camera
        GameController.TheCamera.transform.position = Vector3.zero;
        GameController.TheCamera.transform.rotation = Quaternion.Euler(0.0f, 50.0f, 0.0f);
        GameController.TheCamera.camera.clearFlags = CameraClearFlags.SolidColor;

        // Sky Sphere
        SkySphere = (GameObject)Object.Instantiate(Resources.Load("SkySphereLevel0"), new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
        SkySphereUV = SkySphere.renderer.material.GetTextureOffset("_BlendTex");

        // Rajout couleur ciel
        Color    AjoutColor = new Color(0.38039216f, 0.59607846f, 0.96078431f, 1.0f);
     
        SkySphere.renderer.material.color = AjoutColor;
        // Kept so update_highscore can reapply the same tint every frame.
        SkySphereAjoutColor = AjoutColor;

        //  Healthbar
        stattex0 = (Texture2D)Resources.Load("StatTexture0", typeof(Texture2D));
        stattex1 = (Texture2D)Resources.Load("StatTexture1", typeof(Texture2D));
        stattex2 = (Texture2D)Resources.Load("StatTexture2", typeof(Texture2D));

        // Layers chosen by SetRenderingParametersIndex: 0 to 3 alpha-blended at queues 3996 to
        // 3999, 4 untextured at 4000, 5 untextured at 3995 for the edge bands, and 6 and 7 at 4003
        // and 4004 for the header background and column titles.
        SpriteRenderer.RenderingParameters[] renderingParameters = new SpriteRenderer.RenderingParameters[8];
		renderingParameters[0].blending = SpriteRenderer.Blending.Alpha;
		renderingParameters[0].renderQueue = 3996;
		renderingParameters[0].autoResetList = true;
		renderingParameters[1].blending = SpriteRenderer.Blending.Alpha;
		renderingParameters[1].renderQueue = 3997;
		renderingParameters[1].autoResetList = true;
		renderingParameters[2].blending = SpriteRenderer.Blending.Alpha;
		renderingParameters[2].renderQueue = 3998;
		renderingParameters[2].autoResetList = true;
		renderingParameters[3].blending = SpriteRenderer.Blending.Alpha;
		renderingParameters[3].renderQueue = 3999;
		renderingParameters[3].autoResetList = true;
		renderingParameters[4].blending = SpriteRenderer.Blending.NoTextureAlpha; 
		renderingParameters[4].renderQueue = 4000;
		renderingParameters[4].autoResetList = true;
		renderingParameters[5].blending = SpriteRenderer.Blending.NoTextureAlpha; 
		renderingParameters[5].renderQueue = 3995;
		renderingParameters[5].autoResetList = true;
		renderingParameters[6].blending = SpriteRenderer.Blending.Alpha; 
		renderingParameters[6].renderQueue = 4003;
		renderingParameters[6].autoResetList = true;
		renderingParameters[7].blending = SpriteRenderer.Blending.Alpha; 
		renderingParameters[7].renderQueue = 4004;
		renderingParameters[7].autoResetList = true;

        Sprite = GameController.TheCamera2D.AddComponent<SpriteRenderer>();
        Sprite.Initialize(SpriteRenderer.CameraType.CameraType2D, 256, renderingParameters, 2);

        Sprite.AddInfo(statSpriteInfo.spriteInfo,
                       new[] { stattex0, stattex1, stattex2 });

        // POSÌÔ SCORE
        scorePosition = new Vector3[100];
        // Two anchors only; rows alternate sides by index parity.
        anchorPoints = new float[2];
        anchorPoints[0] = -1280;
        anchorPoints[1] = 1280;

        // Paired with PreInstallSpriteOverlay(-1) in free_highscore; SpriteOverlay is read only
        // after this call.
        GameController.GCO.PreInstallSpriteOverlay(1000);
        SpriteUI = GameController.SpriteOverlay;
        Rebond = true;

        GameController.Joy = 0;
        // Clears joystick state and sets every bit of JoyRebond before this screen first calls
        // runjoy.
        GameController.JoyRebond = 0xffffffff;

        // maxYPos is one 140 step past the last row: row 9 sits at 1260, maxYPos 1400.
        if (GameController.DataOption.LocalPlay == true)
        {
            numToDraw = 10;
            for (int i = 0; i < 10; i++)
            {
                scorePosition[i].x = 0f;
                scorePosition[i].y = 140 * i;
                scorePosition[i].z = 1f;
            }

            maxYPos = 1400;
            highScoreTable = GameController.DataHighscoreLocal;
        }
        else
        {
            numToDraw = 100;
            for (int i = 0; i < 100; i++)
            {
                scorePosition[i].x = 0f;
                scorePosition[i].y = 140 * i;
                scorePosition[i].z = 1f;
            }

            maxYPos = 14000;
            highScoreTable = GameController.DataHighscore;
        }
        // The extra 500 lets scrolling start past the last row: at 1900, local row 9 has dy -640
        // and is not drawn.
        maxYPos += 500;

        HighScoreDelay  = 0;

        ButtonEnable    = true;
        ButtonAlpha     = 0.0f;
        ButtonRebond    = true;
        // Button centre (1190, 740); ManageButton tests a 96 x 96 zone around it.
        ButtonX         = 1200 - 10;
        ButtonY         = 800 - 60;

        touchIndex = -1;
        previousJoyUsed = false;
        noTouchCounter = 0;
        // Starts at the far end; with noTouchCounter at 0 the first idle frame turns it negative,
        // and the list rolls toward row 0 at 175 units per second, e.g. (1900 - 400) / 175, about
        // 8.6 s, for local play.
        currentYPos = maxYPos;
        lerpToYPos = currentYPos;
        roundLerpToValue = false;

        GameController.PlayMusic(GameController.MUSIC.MUSIC_victory,false);

        CopySpeed = GameController.TimeSpeed;
        float speed = 1.0f;
        Time.timeScale = speed;
        GameController.TimeSpeed = speed;
        GameController.TimeScaleHasChanged = true;

        GameController.InitPhaseGameDone = true;
    }

    /// <summary>
    /// Queues a black quad from (x, y) to (x + tx, y + ty) on layer 5, with alpha c1 at the two
    /// corners at y and c2 at the two at y + ty, giving a vertical fade.
    /// </summary>
    private static void gouraud_bar(float x, float y, float tx, float ty, float c1, float c2)
    {
        Vector3[] vertices                      = new Vector3[4];
        Color[] colors                          = new Color[4];

        vertices[2].x = x;
        vertices[2].y = y;
        vertices[2].z = 0.0f;

        vertices[3].x = x + tx;
        vertices[3].y = y;
        vertices[3].z = 0.0f;

        vertices[0].x = x;
        vertices[0].y = y + ty;
        vertices[0].z = 0.0f;

        vertices[1].x = x + tx;
        vertices[1].y = y + ty;
        vertices[1].z = 0.0f;


        colors[2].r = 0.0f;
        colors[2].g = 0.0f;
        colors[2].b = 0.0f;
        colors[2].a = c1;

        colors[3] = colors[2];
        colors[0] = colors[2];
        colors[0].a = c2;
        colors[1] = colors[0];

        Sprite.SetRenderingParametersIndex(5);
        Sprite.Insert2DBox(vertices, colors);
    }

    /// <summary>
    /// Fades the button in, draws it with a pulsing alpha, and returns true on each frame its zone
    /// is touched, but only once ButtonAlpha reaches 0.5 and ButtonRebond has cleared; tf is the
    /// frame time driving the fade.
    /// </summary>
    public static bool ManageButton(SpriteRenderer S, int layer, int spr, float tf)
    {
        bool retourne = false;
        Vector3 P;

        // Eases toward 1.1 so it passes 1.0 in finite time; the clamp below then holds it at 1.
        ButtonAlpha = Mathf.Lerp(ButtonAlpha, 1.1f, tf * 2.0f);

        // Triangle pulse: the low six bits of VblCounter_Display rise 0 to 31 and then fold back,
        // giving a factor from 0.5 to about 0.98; e.g. counter 40 gives 63 - 40 = 23, 23 / 32 =
        // 0.72, factor 0.86.
        float pp = GameController.VblCounter_Display & 63;
        if (pp > 31.0f) pp = 63 - pp;
        pp /= 32.0f;
        pp = 0.5f + 0.5f * pp;

        if (ButtonAlpha >= 1.0f) ButtonAlpha = 1.0f;

        if (ButtonAlpha >= 0.5f)
        {
            if (ButtonRebond == true)
            {
                if (TheJoyScript.TouchZone(ButtonX - 48, ButtonY - 48, 96, 96) == false)
                {
                    ButtonRebond = false;
                }
            }
            else
            {
                if (TheJoyScript.TouchZone(ButtonX - 48, ButtonY - 48, 96, 96) == true)
                {
                    retourne = true;
                }
            }
        }

        P.x = ButtonX;
        P.y = ButtonY;
        P.z = 1.0f;
        S.SetRenderingParametersIndex(layer);
        S.Insert2DSprite(P, new Color(1, 1, 1, ButtonAlpha * pp), spr);

        return retourne;
    }

    /// <summary>
    /// Per frame it animates the sky, draws the header and visible rows, handles exit input,
    /// updates scrolling, draws the edge bands and checks the idle timeout.
    /// </summary>
    public static void update_highscore()
    {
        float dt = GameController.DeltaTimeFloat;

        int SS;
        float dy;

        // Read once per frame: bit 16 exits, bit 2 scrolls by +120, bit 1 alone by -120.
        uint patjoy = GameController.runjoy();

        SkySphere.transform.RotateAround(Vector3.up, 0.02f * dt);
        SkySphere.renderer.material.SetTextureOffset("_BlendTex", SkySphereUV);
        SkySphere.renderer.material.color = SkySphereAjoutColor;
        SkySphereUV.x -= dt * 0.003f;
        while (SkySphereUV.x <= -1) SkySphereUV.x += 1;

        SpriteUI.SetRenderingParametersIndex(0);
        Sprite.SetRenderingParametersIndex(0);

        // Header sprite 57 for local play, 58 otherwise.
        int BGSprite = (GameController.DataOption.LocalPlay ? 57 : 58);

        Sprite.Insert2DSprite(headerSpritePosition, BGSprite);

        DrawHighScoreTableHeader(Sprite, tableHeaderSpritePosition);

        Vector3 P2 = startingHighScorePosition;

        // Rows with dy between -500 and 500 are drawn at screen y dy + 683; others are skipped.
        for (int i = 0; i < numToDraw; i++)
        {
            dy = (scorePosition[i].y - currentYPos);
            if (dy > -500 && dy < 500)
            {
                // Fade zone dy -500 to -400: op runs 0 to 1, and x slides from the anchor to 0.
                // Colour goes from clear to opaque black at op 0.5, then to white at op 1. E.g. dy
                // -450 gives op 0.5, x -640 for an even row, opaque black.
                if (dy < -400)
                {
                    SS = (i & 1);
                    float op = 1.0f + ((dy + 400) / 100.0f);
                    P2.x = Mathf.Lerp(anchorPoints[SS], 0, op);
                    P2.y = dy + 400 + 283;

                    if (op < 0.5)
                    {
                        scoreColor.a = op * 2;
                        scoreColor.r = scoreColor.g = scoreColor.b = 0;
                    }
                    else
                    {
                        scoreColor.a = 1.0f;
                        scoreColor.r = scoreColor.g = scoreColor.b = (op - 0.5f) * 2.0f;
                    }
                }
                else
                {
                    // Past dy 50 the row darkens by rgb = 1 - (dy - 50) / 100, reaching 0 at dy
                    // 150; dy 100 gives 0.5.
                    if (dy > 50)
                    {
                        float xp = (dy - 50) / 100;
                        scoreColor.r = scoreColor.g = scoreColor.b = 1.0f - xp;
                        scoreColor.a = 1.0f;
                        P2.x = 0;
                        P2.y = dy + 400 + 283;
                    }
                    else
                    {
                        scoreColor.r = scoreColor.g = scoreColor.b = scoreColor.a = 1;
                        P2.x = 0;
                        P2.y = dy + 400 + 283;
                    }
                }

                // Rank passed as i + 1, so row 0 shows 1.
                DrawHighScoreAtPosition(Sprite, SpriteUI, P2, highScoreTable[i], i + 1, scoreColor);
            }
        }

        #region General Logic Stuff

        bool pressed = false;
        if (ButtonEnable == true)
        {
            bool touchedBack = false;
            // Consumes the pending back press and sets BackRebond, so one press counts as one exit
            // request.
            if (PauseScript.BackHasBeenPressed)
            {
                PauseScript.BackHasBeenPressed = false;
                PauseScript.BackRebond = true;

                touchedBack = true;
            }

            pressed = ManageButton(Sprite, 6, 52, dt);

            if (pressed == true || (patjoy & 16) != 0 || touchedBack == true)
            {
                // WantExit keeps the exit from repeating once the fade has begun.
                if (GameController.WantExit == false)
                {
                    GameController.WantExit = true;
                    GameController.PlayMusic((GameController.MUSIC.MUSIC_none), false);
                    GameController.SpeedFade = 1.0f;
                    ButtonEnable = false;
                    HighScoreBreak = true;
                    GameController.PlayMusic(GameController.MUSIC.MUSIC_none, false);
                }
            }
        }

        // Scrolling is skipped on a frame the button reports a press, unless a joystick scroll bit
        // is also set.
        if ((pressed == false) || ((patjoy & 3) != 0))
        {
            if ((patjoy & 3) != 0)
            {
                // One joystick step moves the target 120 units and keeps input active for 100
                // frames; previousJoyUsed makes the next idle frame snap to a row.
                if ((patjoy & 2) != 0) lerpToYPos = currentYPos + 120;
                else lerpToYPos = currentYPos - 120;

                lerpToYPos = Mathf.Clamp(lerpToYPos, 400f, maxYPos);
                lerpToRate = 0.15f;
                lerpToRateReset = true;
                noTouchCounter = 100;
                previousJoyUsed = true;
            }
            else
            {
                // A finger anywhere on the 1280 x 800 screen drags the list.
                int fingerIndex = TheJoyScript.TouchZoneIndex(0, 0, 1280, 800);
                if (fingerIndex != -1)
                {
                    previousJoyUsed = false;
                    HighScoreDelay = 0;

                    // The first frame of a drag only records the finger; movement applies from the
                    // next frame.
                    if (touchIndex == -1)
                    {
                        startTouchPos.x = TheJoyScript.ListTouchFinger[fingerIndex].x;
                        startTouchPos.y = TheJoyScript.ListTouchFinger[fingerIndex].y;
                        touchIndex = fingerIndex;
                        noTouchCounter = 100;
                        yPositionAtStart = currentYPos;
                    }
                    else
                    {
                        float th = TheJoyScript.ListTouchFinger[fingerIndex].y;

                        // Per-frame finger movement, since startTouchPos takes the new y every
                        // frame. Both branches scale by 3.5 and then by 2, so a 10-pixel move sets
                        // the target 70 units from currentYPos.
                        float valueDelta = startTouchPos.y - th;
                        startTouchPos.y = th;
                        lerpToRate = 0.15f;
                        lerpToRateReset = true;
                        noTouchCounter = 100;
                        yPositionAtStart = currentYPos;

                        float absDelta = Mathf.Abs(valueDelta);
                        strokeIsDownward = valueDelta > 0 ? true : false;

                        if (absDelta > 50)
                        {
                            valueDelta *= 3.5f;
                            lerpToRate = 0.15f;
                            lerpToRateReset = true;
                            noTouchCounter = 100;
                        }
                        else
                        {
                            valueDelta *= 3.5f;
                            roundLerpToValue = false;
                        }

                        lerpToYPos = yPositionAtStart + (valueDelta * 2.0f);

                        if (roundLerpToValue == true)
                        {
                            float minValue = 99999999;
                            int index = -1;
                            for (int i = 0; i < numToDraw; i++)
                            {
                                float distance = Mathf.Abs(scorePosition[i].y - lerpToYPos);
                                if (distance < minValue)
                                {
                                    minValue = distance;
                                    index = i;
                                }
                            }
                            lerpToYPos = scorePosition[index].y - 38.0f;
                        }

                        // Beyond maxYPos - 675 the full range to maxYPos is allowed; otherwise a
                        // drag stops at maxYPos - 675, which is 1225 for local play.
                        if (currentYPos > maxYPos - 675)
                        {
                            lerpToYPos = Mathf.Clamp(lerpToYPos, 400f, maxYPos);
                        }
                        else
                        {
                            lerpToYPos = Mathf.Clamp(lerpToYPos, 400f, maxYPos - 675f);
                        }
                    }
                }
                else
                {
                    // On release after a drag or a joystick step, the target snaps to the nearest
                    // row's y less 20 after a downward stroke, or less 38 otherwise. It is then
                    // clamped as during a drag. E.g. target 705 picks row 5 at 700 and, without a
                    // downward stroke, gives 662.
                    if (touchIndex != -1 || previousJoyUsed == true)
                    {
                        float minValue = 99999999;
                        int index = -1;
                        for (int i = 0; i < numToDraw; i++)
                        {
                            float distance = Mathf.Abs(scorePosition[i].y - lerpToYPos);
                            if (distance < minValue)
                            {
                                minValue = distance;
                                index = i;
                            }
                        }

                        if (strokeIsDownward == true)
                        {
                            lerpToYPos = scorePosition[index].y - 20.0f;
                        }
                        else
                        {
                            lerpToYPos = scorePosition[index].y - 38.0f;
                        }

                        if (currentYPos > maxYPos - 675)
                        {
                            lerpToYPos = Mathf.Clamp(lerpToYPos, 400f, maxYPos);
                        }
                        else
                        {
                            lerpToYPos = Mathf.Clamp(lerpToYPos, 400f, maxYPos - 675f);
                        }
                    }
                    previousJoyUsed = false;
                    // Counts idle frames down from 100; auto-scroll resumes after 101 of them.
                    noTouchCounter--;

                    touchIndex = -1;
                }
            }
        }
        else
        {
            // While the button reports a press, the frame counts as idle and any drag ends.
            noTouchCounter--;
            touchIndex = -1;
        }

        if (noTouchCounter < -100) noTouchCounter = -100;
        // Auto-scroll moves toward row 0 at 175 units per second with the target kept equal, so no
        // lerp pull remains; at 400 it counts HighScoreDelay frames instead.
        if (noTouchCounter < 0)
        {
            if (currentYPos > 400f)
            {
                currentYPos -= 175f * dt;
                lerpToYPos = currentYPos;
            }
            else
            {
                currentYPos = 400f;
                HighScoreDelay++;
            }
        }
        else
        {
            // Covers lerpToRate of the remaining gap per frame and snaps within 0.1. E.g. 200 away
            // at 0.15 moves 30, and once inside 50 the rate halves for the rest of the move.
            currentYPos = Mathf.Lerp(currentYPos, lerpToYPos, lerpToRate);
            float a = Mathf.Abs(currentYPos - lerpToYPos);
            if (a < 0.1) currentYPos = lerpToYPos;
            if (a < 50 && lerpToRateReset == true)
            {
                lerpToRateReset = false;
                lerpToRate /= 2;
            }

            if (currentYPos < 400f)
            {
                currentYPos = 400f;
            }
        }

        // Finalizing things

        gouraud_bar(-10.0f, -10.0f, 1300.0f, 90.0f, 1.0f, 0.0f);
        // Dark edge bands: the first fades from alpha 1 at y -10 to 0 at y 80, the second from 0
        // at y 720 to 1 at y 810, over the zones where rows fade.
        gouraud_bar(-10.0f, 720.0f, 1300.0f, 90.0f, 0.0f, 1.0f);

        // Idle timeout: more than 240 frames resting at 400 exits; only a touch resets the count.
        if (GameController.WantExit == false && HighScoreDelay > 240)
        {
            GameController.WantExit = true;
            GameController.SpeedFade = 1.0f;
        }

        #endregion
    }

    /// <summary>
    /// Queues background sprite 63 stretched 1.273 wide on layer 6, then column titles 59 to 62 on
    /// layer 7 at x offsets 270, 483, 745 and 1086. position is a Vector3 copy, and each offset is
    /// undone before the next.
    /// </summary>
    public static void DrawHighScoreTableHeader(SpriteRenderer spriteRender, Vector3 position)
    {
        #region Table Header

        Vector3 temporaryScale;
        temporaryScale.x = 1.273f;
        temporaryScale.y = 1.000f;
        temporaryScale.z = 1.000f;

        spriteRender.SetRenderingParametersIndex(6);
        position.x += 639;
        spriteRender.Insert2DSprite(position, temporaryScale, 63);
        position.x -= 639;

        // HighScoreTable_Column
        spriteRender.SetRenderingParametersIndex(7);

        // HighScoreTable_Score
        position.x += 270;
        spriteRender.Insert2DSprite(position, 59);
        position.x -= 270;

        // HighScoreTable_Name
        position.x += 483;
        spriteRender.Insert2DSprite(position, 60);
        position.x -= 483;

        // HighScoreTable_Level
        position.x += 745;
        spriteRender.Insert2DSprite(position, 61);
        position.x -= 745;

        // HighScoreTable_Time
        position.x += 1086;
        temporaryScale.x = temporaryScale.y = 0.9f;
        spriteRender.Insert2DSprite(position, 62);
        position.x -= 1086;

        #endregion
    }

    /// <summary>
    /// Queues one row at position, tinted by withColor, across both renderers; each element adds an
    /// x/y offset and subtracts it again, so all offsets are measured from the row origin.
    /// tablePosition is the 1-based rank shown, and Name must hold at least six characters.
    /// </summary>
    public static void DrawHighScoreAtPosition(SpriteRenderer spriteRender, SpriteRenderer uiRenderer, Vector3 position, GameController.HighScore_s highScoreData, int tablePosition, Color withColor)
    {
        #region Table Entry

        Vector3 temporaryScale;
        temporaryScale.x = 1f;
        temporaryScale.y = 1f;
        temporaryScale.z = 1f;

        Color shadowColor;
        shadowColor.r = 0.0f;
        shadowColor.g = 0.0f;
        shadowColor.b = 0.0f;
        shadowColor.a = 1.0f;

        spriteRender.SetRenderingParametersIndex(0); // HighScoreTable_Strip
        position.x += 73;
        spriteRender.Insert2DSprite(position, withColor, 64);
        position.x -= 73;

        position.x += 712;
        temporaryScale.x = 1.125f;
        spriteRender.Insert2DSprite(position, temporaryScale, withColor, 65);
        position.x -= 712;

        // Numéro de rang
        spriteRender.SetRenderingParametersIndex(1);
        position.x += 270;
        spriteRender.Insert2DSprite(position, withColor, 67);
        position.x -= 270;

        spriteRender.SetRenderingParametersIndex(1);
        uiRenderer.SetRenderingParametersIndex(2);

        // Name Letters
        position.x += 195;
        position.y += 17;
        temporaryScale.x = temporaryScale.y = 1.250f;

        // Draw the name of the player
        for (int letterIndex = 0; letterIndex < 6; letterIndex++)
        {
            // Letter k sits 31 * k right of the name start; the offset is removed again each pass.
            position.x += 31 * letterIndex;

            // Convert the name into a sprite index
            int letter = (33 + (highScoreData.Name[letterIndex] - 65));
            if (highScoreData.Name[letterIndex] >= 48 && highScoreData.Name[letterIndex] <= 57)
            {
                letter = 16 + (highScoreData.Name[letterIndex] - 48);
            }

            if (highScoreData.Name[letterIndex] != 32)
                // Draw the sprite
                uiRenderer.Insert2DSprite(position, temporaryScale, withColor, (156 + letter));

            position.x -= 31 * letterIndex;
        }

        position.x -= 195;
        position.y -= 17;

        uiRenderer.SetRenderingParametersIndex(1);

        // Print Level
        int stageIndexForLevelId = getStageIdForLevelId(highScoreData.Level);

        position.x += 483;
        spriteRender.Insert2DSprite(position, withColor, 73 + stageIndexForLevelId);
        position.x -= 483;

        // Rank digits: one-digit ranks shift left 33, two-digit ranks 17. E.g. rank 42 puts tens
        // sprite 44 at x 57 and ones sprite 42 at x 91; rank 7 draws sprite 47 at x 75.
        int n = tablePosition;
        int n1 = tablePosition % 10;
        int n2 = n / 10 % 10;
        int n3 = n / 100 % 10;

        spriteRender.SetRenderingParametersIndex(1);
        if (n3 == 0)
        {
            if (n2 == 0)
                position.x -= 33;
            else
                position.x -= 17;
        }

        if (n3 != 0)
        {
            position.x += 40;
            position.y += 1;
            temporaryScale.x = temporaryScale.y = 1.11f;
            spriteRender.Insert2DSprite(position, temporaryScale, withColor, 40 + n3);
            position.x -= 40;
            position.y -= 1;
        }

        if ((n3 == 0 && n2 != 0) || (n3 != 0))
        {
            position.x += 74;
            position.y += 1;
            temporaryScale.x = temporaryScale.y = 1.11f;
            spriteRender.Insert2DSprite(position, temporaryScale, withColor, 40 + n2);
            position.x -= 74;
            position.y -= 1;
        }

        position.x += 108;
        position.y += 1;
        temporaryScale.x = temporaryScale.y = 1.11f;
        spriteRender.Insert2DSprite(position, temporaryScale, withColor, 40 + n1);
        position.x -= 108;
        position.y -= 1;

        // Undoes the shift so later offsets start from the row origin again.
        if (n3 == 0)
        {
            if (n2 == 0)
                position.x += 33;
            else
                position.x += 17;
        }

        uiRenderer.SetRenderingParametersIndex(0);
        position.x += 617;
        spriteRender.Insert2DSprite(position, withColor, 56);
        position.x -= 617;

        uiRenderer.SetRenderingParametersIndex(1);
        position.x += 617;
        uiRenderer.Insert2DSprite(position, withColor, 155);
        position.x -= 617;

        uiRenderer.SetRenderingParametersIndex(2);
        position.x += 592;
        position.y += -26;
        temporaryScale.x = temporaryScale.y = 2;
        shadowColor.r = 1;
        shadowColor.g = 1;
        shadowColor.b = 1;
        shadowColor.a = 0.9f;
        // Flag tint is withColor with alpha scaled by 0.9.
        shadowColor = withColor * shadowColor;
        uiRenderer.Insert2DSprite(position, temporaryScale, shadowColor, 252 + highScoreData.Country);
        position.x -= 592;
        position.y -= -26;

        position.x += 1086;
        spriteRender.Insert2DSprite(position, withColor, 72);
        position.x -= 1086;

        uiRenderer.SetRenderingParametersIndex(2);
        // Score digits run from the 10^9 place down to units, each at x offset 1175 - 29 * d with
        // d from 8 down to -1, so 10^9 sits at 943 and units at 1204. Leading zeros are skipped,
        // but units always draw, so a score of 0 shows 0.
        uint place = 1000000000;
        int number;
        int digits = 8;
        bool printZero = false;
        position.x += 1175;
        position.y += 17;
        temporaryScale.x = temporaryScale.y = 1.25f;
        while (place >= 1)
        {
            position.x -= 29 * digits;
            number = (int)(highScoreData.Score / place) % 10;
            if (number > 0 || printZero || place == 1)
            {
                uiRenderer.Insert2DSprite(position, temporaryScale, withColor, (172) + number);
                printZero = true;
            }
            position.x += 29 * digits;
            place /= 10;
            digits--;
        }
        position.x -= 1175;
        position.y -= 17;

        uiRenderer.SetRenderingParametersIndex(1);
        position.x += 749;
        position.y -= 1;
        temporaryScale.x = temporaryScale.y = 0.7f;
        // Ranking sprite 2 + Ranking is drawn twice: first a black copy on layer 1 at (+749, -1),
        // then the tinted copy on layer 2 (queue 3998 after 3997) at (+744, -3), forming a drop
        // shadow.
        shadowColor.r = shadowColor.g = shadowColor.b = 0;
        shadowColor.a = 1.0f;
        shadowColor *= withColor;
        spriteRender.Insert2DSprite(position, temporaryScale, shadowColor,
                                    (2 + highScoreData.Ranking));
        position.x -= 749;
        position.y += 1;

        spriteRender.SetRenderingParametersIndex(2);
        position.x += 744;
        position.y -= 3;
        temporaryScale.x = temporaryScale.y = 0.7f;
        spriteRender.Insert2DSprite(position, temporaryScale, withColor,
                                    (2 + highScoreData.Ranking));
        position.x -= 744;
        position.y += 3;

        spriteRender.SetRenderingParametersIndex(1);
        position.x += 874;
        spriteRender.Insert2DSprite(position, withColor, 68 + highScoreData.EvolutionRobot);
        position.x -= 874;

        #endregion
    }

    /// <summary>
    /// Maps level codes 10, 0, 20, 1, 30, 2, 40, 3, 50 and 100 to stage ids 0 to 9 in that order;
    /// any other code gives -1, which DrawHighScoreAtPosition turns into sprite 72.
    /// </summary>
    public static int getStageIdForLevelId(byte level)
    {
        int retourne = 0;

        switch(level)
        {
            case 10:
                retourne = 0;
                break;
            case 0:
                retourne = 1;
                break;
            case 20:
                retourne = 2;
                break;
            case 1:
                retourne = 3;
                break;
            case 30:
                retourne = 4;
                break;
            case 2:
                retourne = 5;
                break;
            case 40:
                retourne = 6;
                break;
            case 3:
                retourne = 7;
                break;
            case 50:
                retourne = 8;
                break;
            case 100:
                retourne = 9;
                break;
            default:
                retourne = -1;
                break;
        }

        return retourne;
    }

    /// <summary>
    /// Undoes init_highscore; update_highscore must not run afterwards, since it uses the fields
    /// nulled here.
    /// </summary>
    public static void free_highscore()
    {
        PauseScript.BackHasBeenPressed = false;

        // Remise camera
        GameController.TheCamera.camera.clearFlags = CameraClearFlags.SolidColor;

        //   vitesse jeu
        float speed = CopySpeed;
        Time.timeScale = speed;
        GameController.TimeSpeed = speed;
        GameController.TimeScaleHasChanged = true;

        //  Kill sphere
        Object.Destroy(SkySphere);
        SkySphere = null;

        GameController.StopMusicNow();

        // KILL TOUT LES SPRITES

        Object.Destroy(Sprite);
        Sprite = null;
        SpriteUI = null;

        highScoreTable = null;
        scorePosition = null;
        anchorPoints = null;

        // tex Lifeguage
        stattex2 = null;
        stattex1 = null;
        stattex0 = null;

        GameController.GCO.PreInstallSpriteOverlay(-1);

        GameController.StopAllSFX();
        // The AsyncOperation from UnloadUnusedAssets is kept in GameController.FreeAsync.
        GameController.FreeAsync = Resources.UnloadUnusedAssets();
    }
}
