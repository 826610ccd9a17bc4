/*
 * Shows a screen with two options over the same drifting sky sphere as the title. init_ic loads
 * the textures and builds two 2D sprite renderers: SpriteTitle for the screen's art and buttons,
 * and SpriteUI for the digit sprites. Each frame, update_ic draws the headings and a shield value,
 * then lets ManageNetChoice handle the two buttons. Once a button is confirmed, update_ic requests
 * a fade-out and stores 0 or 1 in UserChoice. free_ic destroys what init_ic created. When SkipMe
 * is true, update_ic requests an exit at once and free_ic returns without freeing anything.
 */
using UnityEngine;
using System;

// ic : icarus

public static class TotoIseeScript {
	
	private static GameObject SkySphere;
	private static Vector2 SkySphereUV;
	private static Color SkySphereAjoutColor;
	private static Color SkyColor;
	private static Color SkyColorDest;
	private static Texture2D ictex0;
	private static Texture2D stattex0;
	private static Texture2D stattex1;
	private static Texture2D stattex2;
	private static SpriteRenderer SpriteTitle;
	private static SpriteRenderer SpriteUI;

	public static int UserChoice;
	public static int ComingFrom;

	private static int NetChoice;
	private static bool NetRebond;
	private static int AJ;
	private static bool SkipMe;
	
	static public void init_ic() {
		PauseScript.BackHasBeenPressed = false;
		GameController.InitPhaseGameDone = true;
		GameController.VblCounter_Display=0;
		GameController.SpeedFade=-0.8f;
		MaterialManager.ResetMaterialManager();
		GameController.TheCamera.transform.position=Vector3.zero;
		GameController.TheCamera.transform.rotation=Quaternion.Euler(0,50f,0);
		GameController.TheCamera.camera.clearFlags=CameraClearFlags.Depth;
		SkySphere=(GameObject)GameObject.Instantiate(Resources.Load("SkySphereLevel0") as GameObject,new Vector3(0,0,0),Quaternion.identity);
		SkySphereUV=SkySphere.renderer.material.GetTextureOffset("_BlendTex");
		Color LSkyColor=new Color(96f/255f,152f/255f,245f/255f,1f);
		SkySphere.renderer.material.color=LSkyColor;
		SkySphereAjoutColor=LSkyColor;
		ictex0 = (Texture2D)Resources.Load("icTexture0",typeof(Texture2D));
		stattex0 = (Texture2D)Resources.Load("StatTexture0",typeof(Texture2D));
		stattex1 = (Texture2D)Resources.Load("StatTexture1",typeof(Texture2D));
		stattex2 = (Texture2D)Resources.Load("StatTexture2",typeof(Texture2D));
		// AJ shifts every language-dependent sprite index by 15, so the same calls draw the other
		// language's art.
		if ( GameController.DataOption.Language==0 ) AJ=0;
		else AJ=15;
		// Banks 0 to 2 are textured layers at queues 3000 to 3002. Bank 3 draws untextured
		// highlight boxes at 3001.
		SpriteRenderer.RenderingParameters[] LBank0 = new SpriteRenderer.RenderingParameters[4];
		LBank0[0].blending=SpriteRenderer.Blending.Alpha;
		LBank0[0].renderQueue=3000;
		LBank0[0].autoResetList=true;
		LBank0[1].blending=SpriteRenderer.Blending.Alpha;
		LBank0[1].renderQueue=3001;
		LBank0[1].autoResetList=true;
		LBank0[2].blending=SpriteRenderer.Blending.Alpha;
		LBank0[2].renderQueue=3002;
		LBank0[2].autoResetList=true;
		LBank0[3].blending=SpriteRenderer.Blending.NoTextureAlpha;
		LBank0[3].renderQueue=3001;
		LBank0[3].autoResetList=true;
		SpriteTitle=GameController.TheCamera2D.AddComponent<SpriteRenderer>();
		SpriteTitle.Initialize(SpriteRenderer.CameraType.CameraType2D, 128, LBank0, 2);
		SpriteTitle.AddInfo(icSpriteInfo.spriteInfo, new Texture2D[] { ictex0 });
		SpriteRenderer.RenderingParameters[] LBank1 = new SpriteRenderer.RenderingParameters[4];
		LBank1[0].blending=SpriteRenderer.Blending.Alpha;
		LBank1[0].renderQueue=3000;
		LBank1[0].autoResetList=true;
		LBank1[1].blending=SpriteRenderer.Blending.Alpha;
		LBank1[1].renderQueue=3001;
		LBank1[1].autoResetList=true;
		LBank1[2].blending=SpriteRenderer.Blending.Alpha;
		LBank1[2].renderQueue=3002;
		LBank1[2].autoResetList=true;
		LBank1[3].blending=SpriteRenderer.Blending.NoTextureAlpha;
		LBank1[3].renderQueue=3001;
		LBank1[3].autoResetList=true;
		SpriteUI=GameController.TheCamera2D.AddComponent<SpriteRenderer>();
		SpriteUI.Initialize(SpriteRenderer.CameraType.CameraType2D, 128, LBank1, 2);
		SpriteUI.AddInfo(statSpriteInfo.spriteInfo, new Texture2D[] { stattex0, stattex1, stattex2 });
		// Game
		GameController.Joy=0;
		GameController.JoyRebond=0xffffffff;
		UserChoice=-1;
		NetRebond=true;
		NetChoice=0;
	}
	/// <summary>
	/// Draws button spr centred at (x,y), at full brightness if v is NetChoice and half brightness
	/// otherwise. The selected button also gets a red bar pulsing over 32 frames: the counter 0..31
	/// folds to 0..15..0 and is divided by 15, so a count of 20 gives 11/15, about 0.73. Returns
	/// whether the 2tx-by-2ty rectangle around (x,y) is touched.
	/// </summary>
	static private bool drawCHOICE(float x,float y,int spr,int v,float tx, float ty) {
	Vector3[] Lpos = new Vector3[4];
	Color[] Lcol = new Color[4];
		float Lbri;
		if ( v==NetChoice ) {
			Lbri=1f;
			float r=(float)(GameController.VblCounter_Display&31);
			if ( r>15f ) r=31f-r;
			if ( r>15f ) r=15f;
			r/=15f;
			Lpos[2].x=x-tx;
			Lpos[2].y=y-ty;
			Lpos[2].z=0f;
			Lpos[3].x=x;
			Lpos[3].y=y-ty;
			Lpos[3].z=0f;
			Lpos[0].x=x-tx;
			Lpos[0].y=y+ty;
			Lpos[0].z=0f;
			Lpos[1].x=x;
			Lpos[1].y=y+ty;
			Lpos[1].z=0f;
			Lcol[2].r=1f;
			Lcol[2].g=0f;
			Lcol[2].b=0f;
			Lcol[2].a=0f;
			Lcol[3]=Lcol[2];
			Lcol[0]=Lcol[2];
			Lcol[1]=Lcol[2];
			Lcol[3].a=r;
			Lcol[1].a=r;
			SpriteTitle.SetRenderingParametersIndex(3);
			SpriteTitle.Insert2DBox(Lpos,Lcol);
			Lpos[2].x=x;
			Lpos[2].y=y-ty;
			Lpos[2].z=0f;
			Lpos[3].x=x+tx;
			Lpos[3].y=y-ty;
			Lpos[3].z=0f;
			Lpos[0].x=x;
			Lpos[0].y=y+ty;
			Lpos[0].z=0f;
			Lpos[1].x=x+tx;
			Lpos[1].y=y+ty;
			Lpos[1].z=0f;
			Lcol[2].r=1f;
			Lcol[2].g=0f;
			Lcol[2].b=0f;
			Lcol[2].a=r;
			Lcol[3]=Lcol[2];
			Lcol[0]=Lcol[2];
			Lcol[1]=Lcol[2];
			Lcol[3].a=0f;
			Lcol[1].a=0f;
			SpriteTitle.Insert2DBox(Lpos,Lcol);
		}
		else Lbri=0.5f;
		SpriteTitle.SetRenderingParametersIndex(2);
		SpriteTitle.Insert2DSprite(new Vector3(x,y,0f),new Color(Lbri,Lbri,Lbri,1),spr);
		bool Lret = TheJoyScript.TouchZone((int)(x-tx),(int)(y-ty),(int)(tx*2f),(int)(ty*2f));
		return ( Lret );
	}
	/// <summary>
	/// Splits v into at most five decimal digits from 10000 down, skips leading zeros and draws
	/// sprite basespr+digit for each. For example, 307 gives digits 3, 0, 7 and 0 gives a single 0.
	/// Justification 0 centres the digits on pos.x, 1 right-aligns them there, and any other value
	/// starts them at pos.x.
	/// </summary>
	static private void draw_number(Vector3 pos,int v,Color col,int basespr, float size_font,short justification) {
	int[] tcpr = new int[5];
	int LIdx=0;
	int LBase=10000;
		int i;
		for ( int Lcpt=0; Lcpt<5; Lcpt++ ) {
			i=v/LBase;
			if ( i>0 || LIdx>0 ) tcpr[LIdx++]=i+basespr; // premier 0 : pas de zéro
			v-=i*LBase;
			LBase/=10;
		}
		if ( LIdx==0 ) tcpr[LIdx++]=0+basespr; // pour avoir au moins un zéro !
		if ( justification==0 ) pos.x -= (float)LIdx*size_font*0.5f;
		if ( justification==1 ) pos.x -= (float)LIdx*size_font;
		for ( int Lcpt2=0; Lcpt2<LIdx; Lcpt2++) {
			SpriteUI.Insert2DSprite(pos,col,tcpr[Lcpt2]);
			pos.x+=size_font;
		}
	}
	/// <summary>
	/// Handles the two 256x64 buttons at y=642. Touching the unselected button selects it, and
	/// touching the selected one confirms it. NetRebond blocks further touches until update_ic sees
	/// the screen released.
	/// </summary>
	static private bool ManageNetChoice(int spr_base,UInt32 Joy) {
		bool Lretour=false;
		bool r;
		int r2=0;
		float Lx,Ly;
		for ( int i=0; i<2; i++ ) { // Deux choix verticaux
			Lx=0f; Ly=0f;
			if ( i==0 ) { Lx=366f; Ly=642f; }
			if ( i==1 ) { Lx=852f; Ly=642f; }
			r = drawCHOICE(Lx,Ly,spr_base+i,i,128f,32f);
			if ( r && !NetRebond ) {
				NetRebond=true;
				if ( NetChoice==i ) {
					r2=1;
					Lretour=true;
				}
				else if ( NetChoice!=i ) {
					r2=2;
					NetChoice=i;
				}
			}
		}
		// Bit 4 moves left and bit 8 moves right, clamped to buttons 0 and 1. Bit 16 confirms the
		// current button.
		if ( (Joy&4u)!=0 ) {
			GameController.JoyRebond |= 4u;
			if ( NetChoice>0 ) {
				r2=2;
				NetChoice--;
			}
		}
		if ( (Joy&8u)!=0 ) {
			GameController.JoyRebond |= 8u;
			if ( NetChoice<1 ) {
				r2=2;
				NetChoice++;
			}
		}
		if ( (Joy&16u)!=0 ) {
			r2=1;
			GameController.JoyRebond |= 16u;
			Lretour=true;
		}
		// Back forces button 1 and confirms it.
		if ( PauseScript.BackHasBeenPressed ) {
			PauseScript.BackHasBeenPressed=false;
			PauseScript.BackRebond=true;
			NetChoice=1;
			r2=1;
			Lretour=true;
		}
		// r2 picks the sound: 1 plays the confirm sound and 2 the move sound. A later event in the
		// same frame overwrites an earlier one.
		switch( r2 ) {
			case 0:
			default:
				break;
			case 1:
				GameController.PlayExtra2D(0, GameController.GCO.SOUND_get_bonus2, 0.5f, 1);
				break;
			case 2:
				GameController.PlayExtra2D(0, GameController.GCO.SOUND_button, 0.5f, 1);
				break;
		}
		return ( Lretour );
	}
	static public void update_ic() {
		float DTF=GameController.DeltaTimeFloat;
		UInt32 Joy=GameController.runjoy();
		if ( SkipMe ) {
			GameController.WantExit=true;
			GameController.SpeedFade=1f;
			return;
		}
		SkySphere.transform.RotateAround(Vector3.up,0.020f*DTF);
		SkySphere.renderer.material.SetTextureOffset("_BlendTex",SkySphereUV);
		SkySphereUV.x-=DTF*0.003f;
		while ( SkySphereUV.x<=-1f ) SkySphereUV.x+=1f;
		if ( NetRebond ) {
			if ( !TheJoyScript.TouchZone(0,0,1280,800) ) NetRebond=false;
		}
		SpriteTitle.SetRenderingParametersIndex(0);
		SpriteTitle.Insert2DSprite(new Vector3(640f,96f,1f),0+AJ);
		SpriteTitle.Insert2DSprite(new Vector3(640f,144f,1f),1+AJ);
		// Shows the upper bits of the packed value, so 0x0305 would show 3. The number is
		// left-aligned at x=672 next to the shield sprite.
		int r0 = (GameController.DataOption.ColdStart_Heros_Skin_Defense>>8);
		SpriteTitle.Insert2DSprite(new Vector3(608f,298f,1f),8); // shield
		draw_number(new Vector3(672f,313f,1f),r0,new Color(1f,1f,1f,1f),40,32f,2);
		SpriteTitle.Insert2DSprite(new Vector3(640f,500f,1f),2+AJ);
		// A choice is taken only while no exit is pending, so only the first confirmation sets
		// UserChoice.
		if ( !GameController.WantExit ) {
			if ( ManageNetChoice(9+AJ,Joy) ) { 
				GameController.WantExit=true;
				GameController.SpeedFade=1f;
				switch ( NetChoice ) {
					case 0:	
						UserChoice=0;
						break;
					case 1:	
						UserChoice=1;
						break;
					default:
						break;
				}
			}
		}
	}
	static public void free_ic() {
		if ( SkipMe ) {
			return;
		}
		PauseScript.BackHasBeenPressed=false;
		PauseScript.BackIsExit=false;
		GameController.TheCamera.camera.clearFlags=CameraClearFlags.SolidColor;
		GameObject.DestroyImmediate(SkySphere);
		SkySphere=null;
		GameObject.DestroyImmediate(SpriteTitle);
		SpriteTitle=null;
		GameObject.DestroyImmediate(SpriteUI);
		SpriteUI=null;
		ictex0 = null;
		stattex2 = null;
		stattex1 = null;
		stattex0 = null;
		// Releases the texture references, then starts an asynchronous unload of unused assets and
		// keeps it in FreeAsync.
		GameController.FreeAsync = Resources.UnloadUnusedAssets();
	}
}
