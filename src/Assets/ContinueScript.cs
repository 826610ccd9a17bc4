/*
 * Runs the full-screen continue prompt as a static state machine in ContinueStatus. StartContinue
 * pauses sound and records the camera; then ManageContinue, called each frame with the frame time,
 * bobs the camera, draws an overlay, counts down by spoken digits and takes a choice between two
 * buttons by touch or joystick bits. The result goes into UneFois: 1 when the prompt ends on
 * choice 0 while MaMereEstGrosse is true, which spends 0x100 from ColdStart_Heros_Skin_Defense and
 * saves the options, otherwise 2 plus the continue type. Init and Init2 compute MaMereEstGrosse
 * from the two saved skin values. All drawing goes through GameController.SpriteOverlay, held in
 * sp from StartContinue on.
 */
using UnityEngine;

public static class ContinueScript
{
    /// <summary>
    /// 0 while the prompt runs; afterwards 1, or 2 plus ContinueType, as set when ManageContinue
    /// closes the prompt.
    /// </summary>
    public static int UneFois = 0;
    /// <summary>
    /// 0 idle, 1 just started, 2 showing the prompt.
    /// </summary>
    public static int ContinueStatus = 0;

    public static bool MaMereEstGrosse = true;	// global var to joker operator options continue

    private static int ContinueType;
    private static uint Joy;
    private static Vector3 OriginalPosCam;
    private static Vector3 DestPosCam;
    private static Vector3 PreviousPosCam;
    private static float Mover;
    private static int Ajl;
    /// <summary>
    /// While true, touch choices are ignored until a frame with no touch anywhere on screen, so one
    /// press counts once.
    /// </summary>
    private static bool NetRebond;
    /// <summary>
    /// Highlighted button, 0 or 1; reset to 0 by each StartContinue.
    /// </summary>
    public static int NetChoice;
    /// <summary>
    /// Counter is seconds since the prompt started; LocalCounter is the time since the last
    /// countdown step.
    /// </summary>
    private static float Counter, LocalCounter;
    /// <summary>
    /// 10 before the first step, then 9 down to 0, where the prompt closes.
    /// </summary>
    private static int CounterDigit;
    private static bool ContinueSound;
    private static SpriteRenderer sp = null;
    /// <summary>
    /// Twelve channels that ManageContinue moves by BackAjout each frame, bouncing between 0 and 1.
    /// </summary>
    private static float[] BackColor = new float[12];
    private static float[] BackAjout = new float[12];

    /// <summary>
    /// Derives MaMereEstGrosse from the saved skins and resets the prompt state; Init2 repeats the
    /// first part without the reset.
    /// </summary>
    public static void Init()
    {
		MaMereEstGrosse = false;
		// fix unlock issue : operator skin must be equals or greater than all the others
		if ((GameController.DataOption.ColdStart_Heros_Skin_Defense>>8)<(GameController.DataOption.ColdStart_Heros_Skin_Speed>>8)) {
			GameController.DataOption.ColdStart_Heros_Skin_Speed = (GameController.DataOption.ColdStart_Heros_Skin_Defense&0xffff00) | (GameController.DataOption.ColdStart_Heros_Skin_Speed&0xFF);
		}
		// fix unlock issue : operator skin must be elite if all the others are elite
		if (((GameController.DataOption.ColdStart_Heros_Skin_Speed>>8)==(GameController.DataOption.ColdStart_Heros_Skin_Defense>>8)) && GameController.DataOption.ColdStart_Heros_Skin_Speed>=256) {
			MaMereEstGrosse = true;
		}
		UneFois = 0;
		ContinueStatus = 0;	
    }
	/// <summary>
	/// Runs after a continue is paid, so the lowered Defense value is checked again and may pull
	/// Speed down with it.
	/// </summary>
	private static void Init2()
    {
		MaMereEstGrosse = false;
		// fix unlock issue : operator skin must be equals or greater than all the others
		if ((GameController.DataOption.ColdStart_Heros_Skin_Defense>>8)<(GameController.DataOption.ColdStart_Heros_Skin_Speed>>8)) {
			GameController.DataOption.ColdStart_Heros_Skin_Speed = (GameController.DataOption.ColdStart_Heros_Skin_Defense&0xffff00) | (GameController.DataOption.ColdStart_Heros_Skin_Speed&0xFF);
		}
		// fix unlock issue : operator skin must be elite if all the others are elite
		if (((GameController.DataOption.ColdStart_Heros_Skin_Speed>>8)==(GameController.DataOption.ColdStart_Heros_Skin_Defense>>8)) && GameController.DataOption.ColdStart_Heros_Skin_Speed>=256) {
			MaMereEstGrosse = true;
		}
    }

    public static void StartContinue(int type)
    {
        // A second call while a prompt is running is ignored.
        if (ContinueStatus != 0)
            return;

        ContinueStatus = 1;
        ContinueType = type;
        UneFois = 0;

        sp = GameController.SpriteOverlay;

        BackColor[0] = 0.0f;
        BackColor[1] = 0.2f;
        BackColor[2] = 0.4f;

        BackColor[3] = 0.2f;
        BackColor[4] = 0.4f;
        BackColor[5] = 0.8f;

        BackColor[6] = 0.4f;
        BackColor[7] = 0.8f;
        BackColor[8] = 0.0f;

        BackColor[9] = 0.8f;
        BackColor[10] = 0.0f;
        BackColor[11] = 0.2f;

        // ManageContinue adds each step times tfr times 15, so 0.030 moves its channel by 0.45 per
        // second.
        BackAjout[0] = 0.010f;
        BackAjout[1] = -0.013f;
        BackAjout[2] = 0.030f;

        BackAjout[3] = -0.015f;
        BackAjout[4] = 0.010f;
        BackAjout[5] = -0.013f;

        BackAjout[6] = 0.030f;
        BackAjout[7] = -0.015f;
        BackAjout[8] = 0.010f;

        BackAjout[9] = -0.013f;
        BackAjout[10] = 0.030f;
        BackAjout[11] = -0.015f;

        GameController.Joy = 0;
        // Every bit is set here and again when the prompt closes; ManageNetChoice ORs in the bits
        // it consumes.
        GameController.JoyRebond = 0xFFFFFFFF;
        GameController.StopComment();

        // Both stay paused until ManageContinue closes the prompt and unpauses them.
        GameController.PauseUnpauseSFX(true);
        GameController.PauseUnpauseMUSIC(true);

        // Base for the camera bob and the position restored on exit.
        OriginalPosCam = PreviousPosCam = GameController.TheCamera.transform.position;
        Mover = 0;

        // Lets the screen sleep during the prompt; the exit path sets NeverSleep again.
        Screen.sleepTimeout = SleepTimeout.SystemSetting;

        // Each language has three consecutive sprites: 148 and 149 plus Ajl for the buttons, and
        // 150 plus Ajl for the title.
        Ajl = GameController.DataOption.Language * 3;

        NetRebond = true;
        NetChoice = 0;
        Counter = 0;
        // Starting at 1 makes the first countdown step come 0.5 seconds after the countdown
        // appears.
        LocalCounter = 1;
        CounterDigit = 10;
        ContinueSound = false;

        // Red at 0.8 alpha, cleared to transparent when the prompt closes.
        GameController.ColorFade = new Color(1.0f, 0, 0, 0.8f);
        GameController.SpeedFade = -1;
    }

    /// <summary>
    /// Draws the backdrop in four layers over a 1296 by 832 area from (-16,-16): a half-transparent
    /// blue fill, thin horizontal stripes, and black gradients at the top and bottom.
    /// </summary>
    private static void affiche_background()
    {
        Vector3[] vertices = new Vector3[4];
        Color[] colors = new Color[4];

        vertices[2].x = -16;
        vertices[2].y = -16;
        vertices[2].z = 0;

        vertices[3].x = 1280;
        vertices[3].y = -16;
        vertices[3].z = 0;

        vertices[0].x = -16;
        vertices[0].y = 816;
        vertices[0].z = 0;

        vertices[1].x = 1280;
        vertices[1].y = 816;
        vertices[1].z = 0;

        int q = 0;
        // Four passes with q from 0 to 3; i only counts the passes.
        for (int i = 0; i < 12; i += 3)
        {
            colors[q].r = 0;
            colors[q].g = 0;
            colors[q++].b = 0.75f;
        }

		colors[0].a = 0.5f;
		colors[1].a = 0.5f;
		colors[2].a = 0.5f;
		colors[3].a = 0.5f;
		sp.SetRenderingParametersIndex(3);
		sp.Insert2DBox(vertices, colors);

        colors[0].r = 0;
        colors[0].g = 0;
        colors[0].b = 0;
        colors[0].a = 0.1f;
        colors[1] = colors[0];
        colors[2] = colors[0];
        colors[3] = colors[0];

        colors[0].a = 0.1f;
        colors[1].a = 0.1f;

        // A 4-unit stripe every 30 units, with alpha peaking mid-screen: f = (1 - |400 - i| / 400)
        // * 0.05, so i = 390 gives 0.04875 and i = 0 gives 0.
        for (int i = 0; i < 800; i += 30)
        {
            float f = Mathf.Abs(400 - i);
            f /= 400;
            if (f > 1) f = 1;
            f = 1 - f;
            f *= 0.05f;

            colors[0].a = colors[1].a = colors[2].a = colors[3].a = f;

            vertices[2].x = -16;
            vertices[2].y = i;
            vertices[2].z = 0;

            vertices[3].x = 1280;
            vertices[3].y = i;
            vertices[3].z = 0;

            vertices[0].x = -16;
            vertices[0].y = i + 4;
            vertices[0].z = 0;

            vertices[1].x = 1280;
            vertices[1].y = i + 4;
            vertices[1].z = 0;

            sp.Insert2DBox(vertices, colors);
        }

        vertices[2].x = -16;
        vertices[2].y = -16;
        vertices[2].z = 0;

        vertices[3].x = 1280;
        vertices[3].y = -16;
        vertices[3].z = 0;

        vertices[0].x = -16;
        vertices[0].y = 112;
        vertices[0].z = 0;

        vertices[1].x = 1280;
        vertices[1].y = 112;
        vertices[1].z = 0;

        colors[0].r = 0;
        colors[0].g = 0;
        colors[0].b = 0;
        colors[0].a = 1;
        colors[1] = colors[0];
        colors[2] = colors[0];
        colors[3] = colors[0];
        // Vertices 0 and 1 form the y = 112 edge, so the band is opaque black at y = -16 and fades
        // out toward 112.
        colors[0].a = 0;
        colors[1].a = 0;

        sp.Insert2DBox(vertices, colors);

        vertices[2].x = -16;
        vertices[2].y = 672;
        vertices[2].z = 0;

        vertices[3].x = 1280;
        vertices[3].y = 672;
        vertices[3].z = 0;

        vertices[0].x = -16;
        vertices[0].y = 816;
        vertices[0].z = 0;

        vertices[1].x = 1280;
        vertices[1].y = 816;
        vertices[1].z = 0;

        colors[0].r = 0;
        colors[0].g = 0;
        colors[0].b = 0;
        colors[0].a = 1;
        colors[1] = colors[0];
        colors[2] = colors[0];
        colors[3] = colors[0];
        // Here vertices 2 and 3 form the y = 672 edge, so the band fades in from 672 to opaque at
        // 816.
        colors[2].a = 0;
        colors[3].a = 0;

        sp.Insert2DBox(vertices, colors);

    }
    /// <summary>
    /// Colour 1 goes to (x,y), 2 to (x,y+ty), 3 to (x+tx,y) and 4 to (x+tx,y+ty), following the
    /// vertex order the other boxes use.
    /// </summary>
    private static void insert_boxg_real(float x, float y, float z, float tx, float ty,
            float r1, float g1, float b1, float a1,
            float r2, float g2, float b2, float a2,
            float r3, float g3, float b3, float a3,
            float r4, float g4, float b4, float a4)
    {
        Vector3[] vertices = new Vector3[4];
        Color[] colors = new Color[4];

		sp.SetRenderingParametersIndex(3);
        vertices[2].x = x;
        vertices[2].y = y;
        vertices[2].z = z;

        vertices[3].x = x + tx;
        vertices[3].y = y;
        vertices[3].z = z;

        vertices[0].x = x;
        vertices[0].y = y + ty;
        vertices[0].z = z;
        
        vertices[1].x = x + tx;
        vertices[1].y = y + ty;
        vertices[1].z = z;

        colors[2].r = r1;
        colors[2].g = g1;
        colors[2].b = b1;
        colors[2].a = a1;

        colors[0].r = r2;
        colors[0].g = g2;
        colors[0].b = b2;
        colors[0].a = a2;

        colors[3].r = r3;
        colors[3].g = g3;
        colors[3].b = b3;
        colors[3].a = a3;

        colors[1].r = r4;
        colors[1].g = g4;
        colors[1].b = b4;
        colors[1].a = a4;

        sp.Insert2DBox(vertices, colors);
    }

    /// <summary>
    /// Draws the button sprite at (x,y), at full brightness when v is NetChoice and at half
    /// otherwise, and returns whether a touch lies in the box of half-size tx by ty around that
    /// point.
    /// </summary>
    private static bool drawCHOICE(float x, float y, int spr, int v, float tx, float ty)
    {
        Vector3[] vertices = new Vector3[4];
        Color[] colors = new Color[4];

        float c, frac;
        if (v == NetChoice)
        {
            c = 1;
            // Folds the display counter into a triangle wave: 20 folds to 11, giving frac 11/15 =
            // 0.73; 0 and 31 give 0, while 15 and 16 give 1.
            frac = GameController.VblCounter_Display & 31;
            if (frac > 15)
                frac = 31 - frac;
            if (frac > 15)
                frac = 15;
            frac /= 15;

            // Left half of the glow: red with alpha 0 at x - tx, rising to frac at x.
            vertices[2].x = x - tx;
            vertices[2].y = y - ty;
            vertices[2].z = 0;

            vertices[3].x = x;
            vertices[3].y = y - ty;
            vertices[3].z = 0;

            vertices[0].x = x - tx;
            vertices[0].y = y + ty;
            vertices[0].z = 0;

            vertices[1].x = x;
            vertices[1].y = y + ty;
            vertices[1].z = 0;
        
            colors[2].r = 1;
            colors[2].g = 0;
            colors[2].b = 0;
            colors[2].a = 0;
            colors[0] = colors[1] = colors[3] = colors[2];
            colors[3].a = frac;
            colors[1].a = frac;

			sp.SetRenderingParametersIndex(3);
			sp.Insert2DBox(vertices, colors);

            // The right half mirrors it, from frac at x down to 0 at x + tx.
            vertices[2].x = x;
            vertices[2].y = y - ty;
            vertices[2].z = 0;

            vertices[3].x = x + tx;
            vertices[3].y = y - ty;
            vertices[3].z = 0;

            vertices[0].x = x;
            vertices[0].y = y + ty;
            vertices[0].z = 0;
            
            vertices[1].x = x + tx;
            vertices[1].y = y + ty;
            vertices[1].z = 0;

            colors[2].r = 1;
            colors[2].g = 0;
            colors[2].b = 0;
            colors[2].a = frac;
            colors[0] = colors[1] = colors[3] = colors[2];
            colors[3].a = 0;
            colors[1].a = 0;

            sp.Insert2DBox(vertices, colors);
        }
        else c = 0.5f;

		sp.SetRenderingParametersIndex(2);
        sp.Insert2DSprite(new Vector3(x, y, 0), new Color(c, c, c, 1), spr);

        bool btn;
        btn = TheJoyScript.TouchZone((int)(x - tx), (int)(y - ty), (int)(tx*2), (int)(ty*2));

        return btn;
    }
    /// <summary>
    /// Draws both buttons and returns true when a choice is confirmed, playing a select or move
    /// sound.
    /// </summary>
    private static bool ManageNetChoice(int spr_base, uint Joy)
    {
        bool valide = false;
        bool btn;
        int who = 0;

        for(int i = 0; i < 2; i++)
        {
            float x = 0, y = 0;
            if (i == 0) {
                x = 366; y = 642;
            }
            if (i == 1) {
                x = 852; y = 642;
            }
            // Each button is a 256 by 64 touch box centred on the point above.
            btn = drawCHOICE(x, y, spr_base + i, i, 128, 32);

            if (btn && NetRebond == false)
            {
                NetRebond = true;
                // Touching the highlighted button confirms it; touching the other one only moves
                // the highlight.
                if (NetChoice == i) {
                    who = 1;
                    valide = true;
                }
                else if (NetChoice != i) {
                    who = 2;
                    NetChoice = i;
                }
            }
        }

        // Bit 4 moves the highlight to 0 and bit 8 moves it to 1, each also setting its bit in
        // JoyRebond; bit 16 confirms whatever is highlighted.
        if ((Joy & 4u) != 0)
        {
            GameController.JoyRebond |= 4u;
            if (NetChoice > 0) {
                   who = 2;
                   NetChoice--;
            }
        }
        if ((Joy & 8u) != 0)
        {
            GameController.JoyRebond |= 8u;
            if (NetChoice < 1) {
                   who = 2;
                 NetChoice++;
            }
        }
        if ((Joy & 16u) != 0)
        {
            // Because it is assigned last, a confirm overrides a move when choosing this frame's
            // sound.
            who = 1;
            GameController.JoyRebond |= 16u;
            valide = true;
        }


		// jokernet operatorskin hack if nope, reject choice
        if (valide && NetChoice == 0 && MaMereEstGrosse==false) {
        	valide = false;
        	who = 0;
        }
        
        switch (who)
        {
            case 0:	// no action, nothing to play
                break;
            case 1:	// select, play select sound
                GameController.PlayUISound(GameController.GCO.SOUND_get_bonus2, 0.5f, 1);
                break;
            case 2:	// move right/left, play move sound
                GameController.PlayUISound(GameController.GCO.SOUND_button, 0.5f, 1);
                break;
        }
        return valide;
    }
    /// <summary>
    /// Writes v as digit sprites basespr plus digit, from the 10000s place down, skipping leading
    /// zeros: 305 gives 3, 0, 5, and 0 gives a single 0.
    /// </summary>
    private static void draw_number(Vector3 pos, int v, Color col, int basespr, float size_font, short justification)
    {
        int[] digit = new int[5];
        int indexdigit = 0;

        int sousmodule = 10000;

        for (int d = 0; d < 5; d++)
        {
            int dig = v / sousmodule;
            if ((dig > 0) || (indexdigit>0))
            {
                digit[indexdigit++] = dig+basespr;
            }
            v -= dig * sousmodule;
            sousmodule /= 10;
        }
        if (indexdigit == 0) {
            digit[indexdigit++] = 0 + basespr;
        }

        // Justification 0 centres on pos.x and 1 ends at pos.x; any other value starts at pos.x.
        // Each digit advances by size_font.
        if (justification == 0) {
            pos.x = pos.x - ((float)indexdigit) * size_font * 0.5f;
        }
        if (justification == 1) {
            pos.x = pos.x - ((float)indexdigit) * size_font ;
        }
        for (int d = 0; d < indexdigit; d++)
        {
            sp.Insert2DSprite(pos, new Vector3(0.75f, 1.0f, 1.0f), col, digit[d]);
            pos.x += size_font;
        }
    }


    /// <summary>
    /// Called once per frame with frame time tfr; bobs the camera and advances ContinueStatus.
    /// </summary>
    public static void ManageContinue(float tfr)
    {
        Joy = GameController.runjoy();

        Mover += tfr * 0.5f;
        // The camera moves 2 units up and down on a sine whose phase grows by half of tfr.
        DestPosCam = OriginalPosCam + new Vector3(0, 2*Mathf.Sin(Mover), 0);
        GameController.TheCamera.transform.position = DestPosCam;

        switch (ContinueStatus)
        {
            case 0: // nothing to do
                break;
            case 1: // start continue, init
                ContinueStatus = 2;
                break;
            case 2: // init ok, display background and ask you
                // Touch is accepted again only after a frame with no touch anywhere on the 1280 by
                // 800 screen.
                if ((NetRebond == true) && TheJoyScript.TouchZone(0, 0, 1280, 800) == false)
                {
                    NetRebond = false;
                }
                for (int i = 0; i < 12; i++)
                {
                    BackColor[i] += BackAjout[i] * tfr * 15.0f;
                    if (BackColor[i] < 0)
                    {
                        BackColor[i] = 0;
                        BackAjout[i] = -BackAjout[i];
                    }
                    if (BackColor[i] > 1)
                    {
                        BackColor[i] = 1;
                        BackAjout[i] = -BackAjout[i];
                    }

                }
                affiche_background();

				sp.SetRenderingParametersIndex(2);
                // The title slides from y -132 to 132 and fades in over the first 0.25 seconds;
                // the continue sound plays once when that ends.
                float t = Counter * 4;
                if (t > 1) t = 1;
                sp.Insert2DSprite(new Vector3(640, -132 + 264*t, 0), new Color(1, 1, 1, t), 150 + Ajl);
                Counter += tfr;

                if ((Counter>0.25f)&&(ContinueSound==false))
                {
                    ContinueSound = true;
                    GameController.PlayUISound(GameController.GCO.SOUND_continue, 3, 1);
                }
                if (Counter > 2)
                {
                    // Shows the Defense value from bit 8 up next to sprite 154, starting at x 672,
                    // since justification 2 does no shifting.
                    int cscore = GameController.DataOption.ColdStart_Heros_Skin_Defense >> 8;

                    sp.Insert2DSprite(new Vector3(608,450,1), 154);
					draw_number(new Vector3(672,465,1), cscore, Color.white, 61, 32, 2);


                    LocalCounter += tfr;
                    // Every 1.5 seconds the digit drops by one and its spoken sound plays; from 10
                    // it reaches 0 at the tenth step, 0.5 + 9 × 1.5 = 14 seconds after the
                    // countdown appears.
                    if (LocalCounter >= 1.5f)
                    {
                        LocalCounter = 0;

                        if (CounterDigit > 0) CounterDigit--;
                        switch (CounterDigit)
                        {
                            case 9: GameController.PlayBonus(GameController.GCO.SOUND_9, 3, 1); break;
                            case 8: GameController.PlayBonus(GameController.GCO.SOUND_8, 3, 1); break;
                            case 7: GameController.PlayBonus(GameController.GCO.SOUND_7, 3, 1); break;
                            case 6: GameController.PlayBonus(GameController.GCO.SOUND_6, 3, 1); break;
                            case 5: GameController.PlayBonus(GameController.GCO.SOUND_5, 3, 1); break;
                            case 4: GameController.PlayBonus(GameController.GCO.SOUND_4, 3, 1); break;
                            case 3: GameController.PlayBonus(GameController.GCO.SOUND_3, 3, 1); break;
                            case 2: GameController.PlayBonus(GameController.GCO.SOUND_2, 3, 1); break;
                            case 1: GameController.PlayBonus(GameController.GCO.SOUND_1, 3, 1); break;
                        }
                    }
                    if ((CounterDigit > 0) && (CounterDigit < 10))
                    {
                        // For half a second after a step only the new digit shows; over the next
                        // second it crossfades to the digit below, so at LocalCounter 1.0 both sit
                        // at half alpha.
                        float t0 = LocalCounter - 0.5f;
                        if (t0 > 1) t0 = 1;
                        if (t0 < 0) t0 = 0;
                        float t1 = 1 - t0;

                        sp.Insert2DSprite(new Vector3(640, 340, 0), new Vector3(1,1.5f,1), new Color(1, 1, 1, t1), 13 + CounterDigit);
                        if (CounterDigit > 1)
                            sp.Insert2DSprite(new Vector3(640, 340, 0), new Vector3(1, 1.5f,1), new Color(1, 1, 1, t0), 13 + CounterDigit - 1);
                    }

                    // The prompt closes on a confirmed choice, or when the countdown reaches 0,
                    // which takes the same branch with whatever is highlighted, 0 unless it was
                    // moved.
                    if (ManageNetChoice(148 + Ajl, Joy) || (CounterDigit==0))
                    {
                        GameController.ColorFade = new Color(0, 0, 0, 0);
                        GameController.SpeedFade = 0;
                        GameController.TheCamera.transform.position = OriginalPosCam;
                        ContinueStatus = 0;
                        // Choice 1, or any close while MaMereEstGrosse is false, gives 2 plus
                        // ContinueType without spending.
                        if ((NetChoice == 1) || (MaMereEstGrosse==false)) {
                            UneFois = 2 + ContinueType;
                        }
                        else 
                        {
                            UneFois = 1;
                            GameController.PlayUISound(GameController.GCO.SOUND_payforthis, 3, 1);
                            // Spends one step of Defense counted from bit 8 upward, checks
                            // MaMereEstGrosse again and saves the options.
                            GameController.DataOption.ColdStart_Heros_Skin_Defense -= 0x100;
                            Init2();

                            OptionScript.save_operator_options();
                        }
                        GameController.JoyRebond = 0xFFFFFFFF;
                        GameController.PauseUnpauseSFX(false);
                        GameController.PauseUnpauseMUSIC(false);
                        Screen.sleepTimeout = SleepTimeout.NeverSleep;
                    }
                }
                else
                {
                    // Until the countdown appears, input is held off: touch must be released again
                    // and every JoyRebond bit is set.
                    NetRebond = true;
                    GameController.JoyRebond = 0xFFFFFFFF;
                }
                break;
        }
    }


}
