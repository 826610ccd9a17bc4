using UnityEngine;
using System;

public static class TitleScript {
	private static GameObject SkySphere;
	private static Vector2 SkySphereUV;
	private static Color SkySphereAjoutColor;
	private static Color SkyColor;
	private static Color SkyColorDest;
	private static float TitleAlpha;
	private static float TitleShake;
	private static float TitleWordAlpha;
	private static int TitleLine;
    private static bool TitleRebond;
	public static int TitleChoix;
	private static int TitleChoixCpt;
	private static float TitleAlphaIC;
	private static float TitleRotIC;
	private static SpriteRenderer SpritePlanet;
	private static SpriteRenderer SpriteTitle;
	private static bool HaveContinue;
	private static Texture2D titletex0;
	private static bool GameByJoystick;

	/// <summary>
	/// Draws a black quad from (x,y) to (x+tx,y+ty) whose alpha goes from c1 on the y edge to c2 on
	/// the y+ty edge. Vertices 2 and 3 lie on the y edge and vertices 0 and 1 on the far edge, the
	/// same order title_option_bar uses.
	/// </summary>
	static private void title_gouraud_bar(float x,float y,float tx,float ty,float c1,float c2) {
		Vector3[] Lpos = new Vector3[4];
		Color[] Lcol = new Color[4];
		Lpos[2].x=x;
		Lpos[2].y=y;
		Lpos[2].z=0f;
		Lpos[3].x=x+tx;
		Lpos[3].y=y;
		Lpos[3].z=0f;
		Lpos[0].x=x;
		Lpos[0].y=y+ty;
		Lpos[0].z=0f;
		Lpos[1].x=x+tx;
		Lpos[1].y=y+ty;
		Lpos[1].z=0f;
		Lcol[2].r=0f;
		Lcol[2].g=0f;
		Lcol[2].b=0f;
		Lcol[2].a=c1;
		Lcol[3]=Lcol[2];
		Lcol[0]=Lcol[2];
		Lcol[0].a=c2;
		Lcol[1]=Lcol[0];
		SpriteTitle.SetRenderingParametersIndex(2);
		SpriteTitle.Insert2DBox(Lpos,Lcol);
	}
	/// <summary>
	/// Draws the red highlight behind a menu line as two quads that meet at x=640. Each is
	/// transparent at its outer edge and reaches alpha c1 at the centre. For example, y=480, tx=200
	/// and ty=30 cover x 440..840 and y 450..510.
	/// </summary>
	static private void title_option_bar(float y,float tx,float ty,float c1) {
		Vector3[] Lpos = new Vector3[4];
		Color[] Lcol = new Color[4];
		Lpos[2].x=640f-tx;
		Lpos[2].y=y-ty;
		Lpos[2].z=0f;
		Lpos[3].x=640f;
		Lpos[3].y=y-ty;
		Lpos[3].z=0f;
		Lpos[0].x=640f-tx;
		Lpos[0].y=y+ty;
		Lpos[0].z=0f;
		Lpos[1].x=640f;
		Lpos[1].y=y+ty;
		Lpos[1].z=0f;
		Lcol[2].r=1f;
		Lcol[2].g=0f;
		Lcol[2].b=0f;
		Lcol[2].a=0f;
		Lcol[3]=Lcol[2];
		Lcol[0]=Lcol[2];
		Lcol[1]=Lcol[2];
		Lcol[3].a=c1;
		Lcol[1].a=c1;
		SpriteTitle.SetRenderingParametersIndex(2);
		SpriteTitle.Insert2DBox(Lpos,Lcol);
		Lpos[2].x=640f;
		Lpos[2].y=y-ty;
		Lpos[2].z=0f;
		Lpos[3].x=640f+tx;
		Lpos[3].y=y-ty;
		Lpos[3].z=0f;
		Lpos[0].x=640f;
		Lpos[0].y=y+ty;
		Lpos[0].z=0f;
		Lpos[1].x=640f+tx;
		Lpos[1].y=y+ty;
		Lpos[1].z=0f;
		Lcol[2].r=1f;
		Lcol[2].g=0f;
		Lcol[2].b=0f;
		Lcol[2].a=c1;
		Lcol[3]=Lcol[2];
		Lcol[0]=Lcol[2];
		Lcol[1]=Lcol[2];
		Lcol[3].a=0f;
		Lcol[1].a=0f;
		SpriteTitle.Insert2DBox(Lpos,Lcol);
	}
	static public void init_title() {
		PauseScript.BackHasBeenPressed=false;
		PauseScript.BackIsExit=true;
		GameController.VblCounter_Display=0;
		GameController.VblCounterFloat = 0f;
		GameController.SpeedFade=-0.8f;
		MaterialManager.ResetMaterialManager();
		GameController.TheCamera.transform.position=Vector3.zero;
		GameController.TheCamera.transform.rotation=Quaternion.Euler(0,50f,0);
		GameController.TheCamera.camera.clearFlags=CameraClearFlags.Depth;
		titletex0 = (Texture2D)Resources.Load("titleTexture0",typeof(Texture2D));
		SkySphere=(GameObject)GameObject.Instantiate(Resources.Load("SkySphereLevel0") as GameObject,new Vector3(0,0,0),Quaternion.identity);
		SkySphereUV=SkySphere.renderer.material.GetTextureOffset("_BlendTex");
		Color LSkyColor=new Color(96f/255f,152f/255f,245f/255f,1f);
		SkySphere.renderer.material.color=LSkyColor;
		SkySphereAjoutColor=LSkyColor;
		// Bank 0 holds textured sprites at queue 4000. Banks 1 and 2 are untextured boxes, and
		// bank 2 sits at 3999 so the gradient bars draw behind the sprites.
		SpriteRenderer.RenderingParameters[] LBank0 = new SpriteRenderer.RenderingParameters[3];
		LBank0[0].blending=SpriteRenderer.Blending.Alpha;
		LBank0[0].renderQueue=4000;
		LBank0[0].autoResetList=true;
		LBank0[1].blending=SpriteRenderer.Blending.NoTextureAlpha;
		LBank0[1].renderQueue=4001;
		LBank0[1].autoResetList=true;
		LBank0[2].blending=SpriteRenderer.Blending.NoTextureAlpha;
		LBank0[2].renderQueue=3999;
		LBank0[2].autoResetList=true;
		SpriteTitle=GameController.TheCamera2D.AddComponent<SpriteRenderer>();
		SpriteTitle.Initialize(SpriteRenderer.CameraType.CameraType2D, 128, LBank0, 2);
		SpriteTitle.AddInfo(titleSpriteInfo.spriteInfo, new Texture2D[] { titletex0 });
		GameController.LensFlareLight.light.enabled=true;
		GameController.LensFlareLight.active=true;
		SpriteRenderer.RenderingParameters[] LBank1 = new SpriteRenderer.RenderingParameters[1];
		LBank1[0].blending=SpriteRenderer.Blending.Alpha;
		LBank1[0].renderQueue=2002;
		LBank1[0].autoResetList=false;
		SpritePlanet = GameController.TheCamera.AddComponent<SpriteRenderer>();
		SpritePlanet.Initialize(SpriteRenderer.CameraType.CameraType3DCameraSpace, 8, LBank1, 2);
		SpritePlanet.AddInfo(planets0SpriteInfo.spriteInfo, new Texture2D[] { GameController.GCO.planetlevel0 });
		SpritePlanet.SetRenderingParametersIndex(0);
		float PlanAngle = 30f;
		// Places seven planet sprites around the camera. Each starts 20 to 40 degrees further
		// round than the last, beginning at 30 degrees. Each lies 7500 to 15000 units away, and
		// its height is pushed 0.2 further from zero before normalising. The frame is 1+(i&2), so
		// i=0,1 give 1, i=2,3 give 3, and so on.
		for (int i = 0; i<7; i++ ) {
			Quaternion Q = Quaternion.AngleAxis(PlanAngle, Vector3.up);
			Vector3 P = Q * Vector3.forward;
			P.y=(UnityEngine.Random.value-0.5f);
			if (P.y>0f) P.y=P.y+0.2f;
			if (P.y<0f) P.y=P.y-0.2f;
			P.Normalize();
			float r = UnityEngine.Random.value;
			r = 0.5f+r*0.5f;
			r *= 15000f;
			P *= r;
			PlanAngle += 20f+20f*UnityEngine.Random.value;
			SpritePlanet.Insert3DSpriteCameraSpace(P,new Vector3(8f,8f,1f),1+(i&2));
		}
		// Adds one more sprite at 10 degrees, slightly below the horizon, 12000 units out, and
		// puts the lens flare at 90% of that direction.
		PlanAngle = 10f;
		Quaternion Q2 = Quaternion.AngleAxis(PlanAngle, Vector3.up);
		Vector3 P2 = Q2 * Vector3.forward;
		P2.y=-UnityEngine.Random.value*0.2f;
		P2.Normalize();
		P2 *= 12000f;
		SpritePlanet.Insert3DSpriteCameraSpace(P2,new Vector3(8f,8f,1f),0);
		GameController.LensFlarePosition=P2*0.9f;
		if ( GameController.LensFlareLight ) {
			GameController.LensFlareLight.light.enabled=true;
			GameController.LensFlareLight.active=true;
		}
		GameController.PlayMusic(GameController.MUSIC.MUSIC_title,false);
		TitleAlpha=0f;
		TitleShake=0f;
		TitleWordAlpha=0f;
		TitleLine=0;
        TitleRebond = true;
		TitleChoixCpt=0;
		TitleAlphaIC=0f;
		TitleRotIC=0f;
		if ( GameController.DataOption.J_Level<0 ) { 
			TitleLine=1; 
			HaveContinue=false;
		} 
		else {
			HaveContinue=true;
		}
		TitleChoix=-1;
		GameController.PlayExtra2D(0, GameController.GCO.SOUND_missile, 0.5f, 1);
		// Game
		GameController.Joy=0;
		GameController.JoyRebond=0xffffffff;
		GameController.InitPhaseGameDone = true;
		GameController.J_Level=-1;
		GameByJoystick=false;
	}
	static private void draw_ic(float x,float y,float s) {
		SpriteTitle.SetRenderingParametersIndex(0);
		SpriteTitle.Insert2DSprite(new Vector3(x,y-14f,0f),new Vector3(s,s,1f),new Color(1f,1f,1f,TitleAlphaIC*0.8f),TitleRotIC,14);
		if ( (GameController.VblCounter_Display&63)>32 ) SpriteTitle.Insert2DSprite(new Vector3(x,y-24f,0f),new Vector3(s,s,1f),new Color(1f,1f,1f,TitleAlphaIC),15);			
		SpriteTitle.Insert2DSprite(new Vector3(x,y+16f,0f),new Vector3(s,s,1f),new Color(1f,1f,1f,TitleAlphaIC),16);			
	}
	static public void update_title() {
		float DTF=GameController.DeltaTimeFloat;
		UInt32 Joy=GameController.runjoy();
		GameController.TheCamera.transform.RotateAround(Vector3.up,-0.015f*DTF);
		SkySphere.transform.RotateAround(Vector3.up,0.007f*DTF);
		SkySphereAjoutColor=Color.Lerp(SkySphereAjoutColor,new Color(96f/255f,152f/255f,245f/255f,1f),DTF*2.5f);
		SkySphere.renderer.material.SetTextureOffset("_BlendTex",SkySphereUV);
		SkySphere.renderer.material.color=SkySphereAjoutColor;
		SkySphereUV.x-=DTF*0.003f;
		while ( SkySphereUV.x<=-1f ) SkySphereUV.x+=1f;
		// As TitleAlpha rises from 0 to 1, the logo scale r shrinks from 5 to 1 and the shadow
		// offset r1 shrinks from 320 to 0. rs flips sign every frame to shake the logo by up to 8
		// pixels.
		float r = 1f+(1f-TitleAlpha)*4f;
		float r1 = 1f-TitleAlpha;
		float rs;
		if ( (GameController.VblCounter_Display&1)>0 ) rs = TitleShake*8f;
		else rs=-TitleShake*8f;
		title_gouraud_bar(-10f,-10f,1300f,90f,1f,0f); // U 
		title_gouraud_bar(-10f,720f,1300f,90f,0f,1f); // D
		SpriteTitle.SetRenderingParametersIndex(0);
		SpriteTitle.Insert2DSprite(new Vector3(656f+r1*320f,200f+rs+16+r1*320f,0f),new Vector3(r,r,1f),new Color(0f,0f,0f,0.5f*TitleAlpha),0);
		SpriteTitle.Insert2DSprite(new Vector3(640f,200f+rs,0f),new Vector3(r,r,1f),new Color(1f,1f,1f,TitleAlpha),0);
		if ( TitleAlpha<1f ) {
			TitleAlpha+=1.2f*DTF;
			if ( TitleAlpha>=1f ) {
				TitleAlpha=1f;
				TitleShake=1f;
				SkySphereAjoutColor=Color.white*4f;
				GameController.PlayExtra2D(0, GameController.GCO.SOUND_explo, 0.5f, 1);
			}
		}
		if ( TitleShake>0f ) {
			TitleShake-=DTF*2f;
			if ( TitleShake<=0f ) TitleShake=0f;
		}
		// The menu appears only once the shake has decayed, which takes 0.5 seconds at a rate of 2
		// per second.
		if ( TitleAlpha>=1f && TitleShake<=0f ) {
			SpriteTitle.SetRenderingParametersIndex(0);
			SpriteTitle.Insert2DSprite(new Vector3(640f,750f,0f),new Color(1f,1f,1f,TitleWordAlpha),9);
			TitleWordAlpha+=DTF*1f;
			if ( TitleWordAlpha>1f ) TitleWordAlpha=1f;
			// blink is a triangle wave with a 1.4 second period that goes 0 to 1 to 0. Setting
			// VblCounterFloat to 0.7 when the line changes restarts it at 1.
			float blink = GameController.VblCounterFloat%1.4f;
			if ( blink>0.7f ) blink=1.4f-blink;
			blink/=0.7f;
            if (TitleRebond)
            {
                if (!TheJoyScript.TouchZone(0, 0, 1280, 800))
                {
                    TitleRebond = false;
                }
            }
			for ( int i=0; i<4; i++ ) {
				SpriteTitle.SetRenderingParametersIndex(0);
				float brightness = 1f;
				if ( (i==0)&&(!HaveContinue) ) brightness=0.5f;
				// Before a choice, all four lines are drawn, with the sprite chosen from the line
				// and the language. After a choice, only the chosen line is drawn, on odd frames,
				// for its first 30 frames.
				if ( (TitleChoix<0) || (
					(i==TitleChoix)
					&&((GameController.VblCounter_Display&1)>0)
					&&(TitleChoixCpt<30)
				) ) {
					SpriteTitle.Insert2DSprite(new Vector3(640f+8f,(float)(400+80*i+8),0f),new Color(0f,0f,0f,TitleWordAlpha*0.5f),(i*2+GameController.DataOption.Language+1));
					SpriteTitle.Insert2DSprite(new Vector3(640f,(float)(400+80*i),0f),new Color(brightness,brightness,brightness,TitleWordAlpha),(i*2+GameController.DataOption.Language+1));
				}
				if ( i==TitleLine && TitleChoix<0 ) title_option_bar(400f+80f*i,200f,30f,blink);
			}
			// Ic 
			TitleAlphaIC+=DTF*0.5f;
			if ( TitleAlphaIC>1f ) TitleAlphaIC=1f;
			TitleRotIC += DTF*5f;
			if ( TitleChoix<0 ) draw_ic(1184f,704f,0.8f);
			int pickedLine = -1;
			float nearestTouch=4000f;
			if ( TitleChoix <0 ) {
				// Bit 2 moves to the next line and bit 1 to the previous one. If both bits are
				// set, bit 1 wins because it is checked last.
				if ( (Joy&2u)!=0 ) {
					GameController.JoyRebond |= 2u;
					if ( TitleLine<3 ) pickedLine=TitleLine+1;
				}
				if ( (Joy&1u)!=0 ) { 
					GameController.JoyRebond |= 1u;
					if ( TitleLine>0 ) pickedLine=TitleLine-1;
				}
				// Bit 16 picks the current line. Confirming a playable line this way sets
				// GameByJoystick, which makes free_title switch ControlType to 2.
				if ( (Joy&16u)!=0 ) { 
					GameController.JoyRebond |= 16u;
					pickedLine=TitleLine; 
					if ( (TitleLine==0)&&(HaveContinue) || (TitleLine==1)||(TitleLine==2)) GameByJoystick=true;
				}

                // Bit 32, like a tap on the 128x128 bottom-right corner where draw_ic draws, sets
                // TitleChoix to 16. free_title starts no game for that value.
                if ((Joy & 32u) != 0)
                {
                    GameController.JoyRebond |= 32u;
                    TitleChoix = 16;
                    GameController.PlayExtra2D(0, GameController.GCO.SOUND_get_bonus2, 2f, 1f);
                    GameController.PlayExtra2D(1, GameController.GCO.SOUND_get_bonus2, 2f, 0.7f);
                    GameController.PlayMusic(GameController.MUSIC.MUSIC_none, false);
                }

                if (!TitleRebond)
                {
                    if (TheJoyScript.TouchZone(1152, 672, 128, 128))
                    {
                        TitleRebond = true;
                        TitleChoix = 16;
                        GameController.PlayExtra2D(0, GameController.GCO.SOUND_get_bonus2, 2f, 1f);
                        GameController.PlayExtra2D(1, GameController.GCO.SOUND_get_bonus2, 2f, 0.7f);
                        GameController.PlayMusic(GameController.MUSIC.MUSIC_none, false);
                    }
                }

			}
			if ( !TitleRebond && TitleChoix<0 ) {
				// lecture des touchs de l'écran ?
				for ( int i=0; i<4; i++ ) {
					float touchDistance = TheJoyScript.TouchZoneY(440,400+80*i-40,400,80);
					if ( touchDistance>=0f && touchDistance<nearestTouch ) { 
						nearestTouch=touchDistance; 
						pickedLine=i;
					}
				}
			}
			if ( pickedLine>=0 ) {
                TitleRebond = true;
				if ( pickedLine!=TitleLine ) {
					TitleLine=pickedLine; 
					GameController.PlayExtra2D(0, GameController.GCO.SOUND_button, 1, 1);
					GameController.VblCounterFloat=0.7f;
				}
				else {
					if ( (TitleLine>=1) || ((TitleLine==0)&&(HaveContinue)) ) {
						GameController.PlayExtra2D(0, GameController.GCO.SOUND_get_bonus2, 2f, 1f);
						GameController.PlayExtra2D(1, GameController.GCO.SOUND_get_bonus2, 2f, 0.7f);
						TitleChoix=TitleLine;
						GameController.PlayMusic(GameController.MUSIC.MUSIC_none,false);
					}
				}
			}
		}
		if ( GameController.LensFlareLight!=null ) {
			GameController.LensFlareLight.transform.position=GameController.TheCamera.camera.transform.position+GameController.LensFlarePosition+SpritePlanet.RelCameraPosOffset;
		}
		if ( TitleChoix>=0 ) TitleChoixCpt++;
		// An exit with fade-out is requested once. That happens whenever the music is not playing,
		// or on the 46th frame after a choice, whichever comes first.
		if ( (!GameController.IsMusicPlaying())&&(!GameController.WantExit) ) {
			GameController.WantExit=true;
			GameController.SpeedFade = 1f;
		}
		if( (TitleChoixCpt>45)&&(!GameController.WantExit) ) {
			GameController.WantExit=true;
			GameController.SpeedFade = 1f;
		}
	}
	static public void free_title() {
		PauseScript.BackHasBeenPressed=false;
		PauseScript.BackIsExit=false;
		GameController.TheCamera.camera.clearFlags=CameraClearFlags.SolidColor;
		GameObject.DestroyImmediate(SkySphere);
		SkySphere=null;
		GameController.StopMusicNow();
		GameObject.DestroyImmediate(SpriteTitle);
		SpriteTitle=null;
		GameObject.DestroyImmediate(SpritePlanet);
		SpritePlanet=null;
		GameController.LensFlareLight.light.enabled=false;
		GameController.LensFlareLight.active=false;
		// A game chosen with the joystick switches the saved control type to 2.
		if ( GameByJoystick ) {
			GameByJoystick=false;
			GameController.DataOption.ControlType=2;
		}
		if ( TitleChoix==0 ) GameController.Init_Debut_Game(true);
		if ( TitleChoix==1 ) GameController.Init_Debut_Game(false);
		titletex0 = null;
		GameController.FreeAsync = Resources.UnloadUnusedAssets();
	}
}
