/*
 * Builds the per-level setup and the 2D overlay of the game controller. RegisterFOG fills two
 * shared 1000-entry progression tables of packed fog colour and near/far values. Init_Level resets
 * render settings, runs the script for the current level, spawns the hero and starts a fade-in.
 * Pool getters hand out inactive GameObjects that callers then activate. A hit-combo state machine
 * (record_hit_bonus and reset_hit_bonus as events, gere_hit_bonus per frame) drives the combo
 * banner, the score popup and the spoken comments, and the affiche_* methods draw HUD quads
 * through SpriteOverlay using shared four-vertex scratch arrays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class GameController : MonoBehaviour
{
	/// <summary>
	/// Writes entries start..end (inclusive) of both progression tables, interpolating near and far
	/// linearly from their START to their END values across the range. The step is range*i/nb with
	/// i below nb, so the last entry stops one step short of the END value.
	/// </summary>
	public static void RegisterFOG(int start, int end, int nearSTART, int farSTART, int nearEND, int farEND, int r,int g, int b)
	{
		int i;	
		int nb = 1 + (end - start);
		int rangenear;
		int rangefar;
		
		// Ranges may be negative, which makes the fog values shrink along the progression.
		rangenear = nearEND - nearSTART;
		rangefar  = farEND - farSTART;
		
		for(i=0;i<nb;i++)
		{
			// The colour is packed as 0xRRGGBB, so each of r, g and b must be 0..255 or it spills
			// into the neighbouring channel.
			ProgressionFogColor[start + i] = (r<<16)|(g<<8)|b;
			
			// Example: start 0, end 9 gives nb 10; with nearSTART 1000 and nearEND 6000, rangenear
			// is 5000, and i 5 gives near = 1000 + 25000/10 = 3500.
			int near = nearSTART +  (rangenear*i)/nb;
			int far  = farSTART  +  (rangefar*i)/nb;
			
			// Dividing by 500 turns 3500 into 7; far must stay below 128000 so the quotient fits
			// the low 8 bits it is packed into.
			near /= 500;
			far  /= 500;
			
			// Near goes in bits 8 and up and far in the low byte, so entry 5 of the example with
			// far 64000 stores (7<<8)|128.
			ProgressionFogNearFar[start + i] = (near<<8) | far;
			
			
		}
		
		// Registering the range that ends at 999 closes the table: every entry still negative is
		// treated as unset and copies the last set entry before it, and entries before any set
		// entry become 0.
		if (end == 999)
		{
			int deffar = 0;
			int defcol = 0;
			
			// Both tables are filled in the same pass, each carrying its own last seen value
			// forward.
			for(i=0;i<1000;i++)
			{
				if (ProgressionFogColor[i] < 0)
				{
					ProgressionFogColor[i] = defcol;
				}
				else
				{
					defcol = ProgressionFogColor[i];
				}
				
				if (ProgressionFogNearFar[i] < 0)
				{
					ProgressionFogNearFar[i] = deffar;
				}
				else
				{
					deffar = ProgressionFogNearFar[i];
				}
			}
			
		}
		
	}
	
	
	/// <summary>
	/// Sets up a level from J_Level and the saved option fields, and finishes by flagging
	/// InitPhaseGameDone.
	/// </summary>
	void Init_Level()
	{
		// Restores the stored ambient and fog colours with fog off, so settings left by a previous
		// level do not carry over.
		RenderSettings.ambientLight = OriginalAmbient;
		RenderSettings.fogColor = OriginalFog;
		RenderSettings.fog = false;
	
		NbDynamicObject = 0;
		
		Init_level_Common();
		
			
		// Any value below 10 goes to the shared level0 script with its own number; 10, 20, 30, 40
		// and 50 each select a dedicated script, and other values run none.
		if (J_Level < 10)
		{
			level0script.init(J_Level);			
		}
		if (J_Level == 10) level1script.init();
		if (J_Level == 20) level2script.init();
		if (J_Level == 30) level3script.init();
		if (J_Level == 40) level4script.init();
		if (J_Level == 50) level5script.init();
	
		
		// Init Global Var
		
		TheHeros = null;
		TheHeroScript = null;
		// The skin index picks one of four hero prefabs created at the origin; only values 0 to 3
		// create a hero.
		switch (Heros_Skin_Defense)
		{
			case 0: TheHeros = (GameObject)Instantiate(Resources.Load("Robot0Prefab"), new Vector3(0,0,0), Quaternion.identity);	break;
			case 1: TheHeros = (GameObject)Instantiate(Resources.Load("Robot1Prefab"), new Vector3(0,0,0), Quaternion.identity);	break;
			case 2: TheHeros = (GameObject)Instantiate(Resources.Load("Robot2Prefab"), new Vector3(0,0,0), Quaternion.identity);	break;
			case 3: TheHeros = (GameObject)Instantiate(Resources.Load("Robot3Prefab"), new Vector3(0,0,0), Quaternion.identity);	break;
		}
		TheHeroScript = TheHeros.GetComponent<HeroScript>();
		if (TheHeroScript) TheHeroScript.local_init_debut_level(J_Level);
		
		
		// The sky sphere starts on the hero; a continued game moves it to the auto-saved position
		// instead.
		if (SkySphere != null)
		{	
			SkySphere.transform.position = TheHeros.transform.position;
			if (GameIsAContinueGame)
			{
				SkySphere.transform.position = DataOption.AutoSavePosSky;
			}
			
			SkySphereMAT = SkySphere.renderer.material;
			
		}
		
		if (TheDMG != null)
		{
			// DoGeneration is called until it returns false, so all of its generation work
			// finishes inside this frame before play starts.
			while (TheDMG.DoGeneration())
			{
			}
		}
		
		// Alpha 1 with a negative speed starts the level fully covered and fades in.
		TheCamera.camera.clearFlags = CameraClearFlags.Depth;
		ColorFade.a = 1.0f;
		SpeedFade = -0.4f;
		InitPhaseGameDone = true;
	}



	/// <summary>
	/// Scans nb consecutive slots of DynamicObject from start and returns the first inactive one,
	/// or null when all are active. It does not activate or reserve the slot, so two calls without
	/// activating in between return the same object.
	/// </summary>
	public static GameObject FromDynamic(int start, int nb)
	{	int loop;

		for(loop = nb;loop>0;loop--)
		{
			if(!DynamicObject[start].active)
			{
				return DynamicObject[start];
			}
			start++;
		}
		return null;
	}
	
	/// <summary>
	/// Treats the 64 pool entries as a ring: the search starts at the shared cursor, tries at most
	/// 64 slots, and leaves the cursor one past the slot it returns so the next call starts there.
	/// </summary>
	public static GameObject GetVirtualCollisionFromPool()
	{	int m;

		for(m=0;m<64;m++)
		{
			if(!PoolVirtualCollision[IndexVirtualCollision].active)
			{
				int old = IndexVirtualCollision;
				IndexVirtualCollision++;
				// The mask wraps 63 back to 0, which relies on the pool holding exactly 64
				// entries.
				IndexVirtualCollision &= 63;
				
				return PoolVirtualCollision[old];
			} 
			IndexVirtualCollision++;
			IndexVirtualCollision &= 63;
		}
		return null;
	}
	
	public static GameObject GetMissileFromPool()
	{	
		// Each getter below is a fixed window of DynamicObject: a start index field plus the
		// number of slots in that pool.
		return FromDynamic(IndexMissile, 16);
	}	 
	
	
	public static GameObject GetLightFromPool()
	{	
		return FromDynamic(IndexLight, 8);
	}	 
	
	public static GameObject GetMissileEnemyFromPool()
	{	
		return FromDynamic(IndexMissileEnnemy, 16);
	}
	
	public static GameObject GetMissileBoss1FromPool()
	{	
		return FromDynamic(IndexBoss1Missile, 4);
	}
	
	
	public static GameObject GetFatMamaFromPool()
	{	
		return FromDynamic(IndexFatMama, 4);
	}	
	
	public static GameObject GetGreenBulletFromPool()
	{	
		return FromDynamic(IndexGreenBullet, 32);
	}	
	
	public static GameObject GetRedBulletFromPool()
	{	
		return FromDynamic(IndexRedBullet, 32);
	}	
	
	public static GameObject GetAsteroidFromPool()
	{	
		return FromDynamic(IndexAsteroid, 32);
	}	
	
	public static GameObject GetLavaBallFromPool()
	{	
		return FromDynamic(IndexAsteroid, 16);
	}
	
	
	public static GameObject GetBonusGOLDFromPool()
	{	
		return FromDynamic(IndexBonusGOLD, 64);
	}	
	
	public static GameObject GetBonusLIFEFromPool()
	{	
		return FromDynamic(IndexBonusLIFE, 64);
	}	
	
	public static GameObject GetBonusLOCKFromPool()
	{	
		return FromDynamic(IndexBonusLOCK, 64);
	}	
	
		
	public static GameObject GetBonusPOWERFromPool()
	{	
		return FromDynamic(IndexBonusPOWER, 64);
	}	
	
	public static GameObject GetBonusSHIELDFromPool()
	{	
		return FromDynamic(IndexBonusSHIELD, 64);
	}	
	
	public static GameObject GetShieldEnemy()
	{	
		return FromDynamic(IndexShieldEnemy, 16);
	}	
	
	public static GameObject GetShieldEnemyGround()
	{	
		return FromDynamic(IndexShieldEnemyGround, 16);
	}	
	
	/// <summary>
	/// Enemies share one 64-slot pool tagged per slot by PoolEnemyType; the first inactive slot
	/// whose tag equals type is returned, or null if none.
	/// </summary>
	public static GameObject GetEnemyFromPool( short type )
	{	int n;

		for (n = 0; n < 64; n++)
		{		
			if (PoolEnemyType[n] == type)
			{
				if (!PoolEnemy[n].active)
				{
					return PoolEnemy[n];
				}
			}
		}
		return null;
	}
	

	// Insert element in Pool
	
	public static void InsertSnowBall()
	{

		// The snowball is initialised before activation, so its script state is ready when the
		// object comes alive; when all four slots are busy the request is dropped.
		GameObject sb = FromDynamic(IndexSnowBall, 4 );
		if (sb != null)
		{		
		
			sb.GetComponent<SnowBallScript>().Init();
			sb.SetActiveRecursively(true); 
		}		
	}
	
	
	/// <summary>
	/// As with the snowball, a full pool of 16 mines makes the call do nothing.
	/// </summary>
	public static void InsertMine( int progression, float active )
	{
		GameObject mine = FromDynamic(IndexMine, 16 );
		if (mine != null)
		{		
			mine.GetComponent<MineScript>().Init( progression, MineDebris, active);
			
			mine.SetActiveRecursively(true);
		}		
		
	
	}

	/// <summary>
	/// Writes the decimal digits of v into dest from index, one digit per entry, starting at the
	/// place value div (a power of ten such as 1000), and returns the next free index.
	/// </summary>
	public static ushort conv_number(ref int [] dest, ushort index, int v, int div, bool pad0)
	{
		for(;div>0;div/=10)
		{
			int q = v / div;
			v -= q * div;
			
			// Leading zeros are skipped unless pad0 is set; the first written digit sets pad0 so
			// inner zeros are kept. Example: v 305, div 1000 writes 3, 0, 5 and returns index+3; v
			// 0 with pad0 false writes nothing.
			if ((q > 0) || (pad0))
			{			
				dest[index++] = q;
				pad0 = true;
			}
		}
		
		return(index);

	
	}
	

	// HIT!
	
	public static void record_hit_bonus()
	{	const int WAIT = 0;
		const int HIT = 1;
		const int SHOW = 2;
	
		// A hit while idle starts a new combo of one in the HIT state.
		if (Hit_Flag == WAIT)
		{
			Hit_Flag = HIT;
			Hit_Cpt = 0;
			Hit_Nb = 1;
			return;
		}

		// The count stops at 9; further hits then leave both flag and counter unchanged.
		if (Hit_Nb < 9)
		{
			Hit_Nb++;
		
			if (Hit_Flag == HIT)
			{	// Slow special case
				Hit_Flag = SHOW;
				Hit_Cpt = 0;
				return;
			}
			
			// From any state other than WAIT and HIT, including the outros, a new hit restarts the
			// shake state 3 with the counter cleared.
			Hit_Flag = 3;
			Hit_Cpt = 0;
		}
		
		return;		
	}
	
	/// <summary>
	/// Forces the banner into the forced outro, state 6, which slides out without a verdict; it
	/// does nothing when idle or already in the normal outro 5.
	/// </summary>
	public static void reset_hit_bonus()
	{	const int OFF = 0;
		const int ARROT = 6;
		
		const int END = 5;
		
		if ((Hit_Flag != OFF) && (Hit_Flag != END))
		{
			Hit_Flag = ARROT;
			Hit_Cpt = 128;
		}
	}
	
	/// <summary>
	/// Converts the finished combo into a tube rank and, if no comment is on screen, starts the
	/// matching spoken and written comment.
	/// </summary>
	void verdicte_hit()
	{
		int tube = 0;

		
		// Save number of TUBE
		
		if (Hit_Nb >= 5) tube = 1;
		if (Hit_Nb >= 6) tube = 2;
		if (Hit_Nb >= 7) tube = 3;
		// From 8 hits the rank alternates between 4 and 5 on successive calls; the cycle advances
		// even when a comment is already showing and none is started.
		if (Hit_Nb >= 8) 
		{
			tube = 4 + Hit_Bonus_Cycle;
			Hit_Bonus_Cycle++;
			
			if (Hit_Bonus_Cycle == 2)
			{
				Hit_Bonus_Cycle = 0;
			}
		}
		
		// Launch comment ?
		
		if (Commentaire_Flag == 0)
		{
			if (tube != 0)
			{
				Commentaire_Flag = 1;
				// Tubes 1 to 4 give phrase sprites 27 to 30, and tube 5 gives 32.
				if (tube != 5)
				{
					Commentaire_Phrase = 27 + tube - 1;
				}
				else
				{
					Commentaire_Phrase = 27 + tube - 1 + 1; // Skip DECADENCE HERE !!!!
				}
				Commentaire_Cpt = 0;	

				switch (tube)
				{
					case 1:
						PlayComment(SOUND_good);
						break;
					case 2:
						PlayComment(SOUND_fantastic);
						break;
					case 3:
						PlayComment(SOUND_awesome);
						break;
					case 4:
						PlayComment(SOUND_terrific);
						break;
					case 5:
						PlayComment(SOUND_rockin);
						break;
					
				}	
			}

			
			return;
		}
	}
	
	/// <summary>
	/// Draws sprite 50 at (x, y) and, 200 units to its right, sprite 51 + Hit_Nb - 1, so counts 1
	/// to 9 use sprites 51 to 59.
	/// </summary>
	void affiche_info_hit( float x, float y)
	{	Vector3 pos;
	
		pos.x = x;
		pos.y = y;
		pos.z = 1.0f;
	
		SpriteOverlay.Insert2DSprite(pos, 50);	
		pos.x += 200.0f;
		SpriteOverlay.Insert2DSprite(pos, 51+Hit_Nb-1);	
	}	
	
	/// <summary>
	/// Runs once per frame and advances the banner: HIT waits, SHOW slides in, 3 shakes, 4 holds
	/// and scores, 5 slides out with a verdict, 6 slides out without one.
	/// </summary>
	void gere_hit_bonus()
	{	float	Fpos_y = 232.0f;
	
		const int WAIT = 0;
		const int HIT = 1;
		const int SHOW = 2;

		
		switch (Hit_Flag)
		{
			case WAIT:
				break;
			case HIT:
				if (Hit_Cpt == 30)
				{
					Hit_Flag = WAIT;
					Hit_Cpt = 0;
				}
				break;
			case SHOW:
				// The x steps -113 then -49 as Hit_Cpt goes 0 to 64 to 128; then the banner moves
				// to hold state 4 at x 15.
				affiche_info_hit(-113+Hit_Cpt, Fpos_y);
				
				Hit_Cpt += 64;
				if (Hit_Cpt == 128)
				{
					Hit_Flag = 4;	
					Hit_Cpt = 0;
				}
				break;
			case 3:
				
				// The y offset swaps sign on odd and even display frames and shrinks by 2 per
				// frame, from 16 to 2 over eight frames, before state 4.
				if ((VblCounter_Display & 1) != 0)
				{
					Fpos_y += 16-Hit_Cpt;
				}
				else
				{
					Fpos_y -= 16-Hit_Cpt;
				}
				
				affiche_info_hit(15, Fpos_y);
				
				Hit_Cpt += 2;
				if (Hit_Cpt == 16)
				{
					Hit_Flag++;
					Hit_Cpt = 0;
				}
				
				break;
			case 4:
				affiche_info_hit(15, Fpos_y);
				Hit_Cpt += 2;
				if (Hit_Cpt == 30)
				{
					Hit_Flag++;	
					Hit_Cpt = 128;
					
					// An idle score popup (Hit_Bonus_Cpt 0) starts a new total; a running one
					// keeps accumulating, and only an idle popup has its timer restarted to 68.
					if (Hit_Bonus_Cpt == 0)
					{
						Hit_Bonus = 0;
					}
					
					// A combo of one adds no bonus; the table grows from 100 for two hits to 2900
					// for nine.
					if (Hit_Nb == 2)  Hit_Bonus += CompenseScore(100);
					if (Hit_Nb == 3)  Hit_Bonus += CompenseScore(200);
					if (Hit_Nb == 4)  Hit_Bonus += CompenseScore(400);
					if (Hit_Nb == 5)  Hit_Bonus += CompenseScore(700);
					if (Hit_Nb == 6)  Hit_Bonus += CompenseScore(1100);
					if (Hit_Nb == 7)  Hit_Bonus += CompenseScore(1600);
					if (Hit_Nb == 8)  Hit_Bonus += CompenseScore(2200);
					if (Hit_Nb == 9)  Hit_Bonus += CompenseScore(2900);		
	
					if (Hit_Bonus_Cpt == 0)
					{
						Hit_Bonus_Cpt = 68;
					}	
				}
				break;
				
			case 5:								// Outro
				// Hit_Cpt counts 128, 64, 0, mirroring the slide-in; at 0 the state returns to
				// WAIT and verdicte_hit rates the combo.
				affiche_info_hit(-113+Hit_Cpt, Fpos_y);
				
				Hit_Cpt -= 64;
				if (Hit_Cpt == 0)
				{
					Hit_Flag = WAIT;	
					Hit_Cpt = 0;
					verdicte_hit();							// Final End
				}
				break;			
			case 6:
				affiche_info_hit(-113+Hit_Cpt, Fpos_y);			// Outro forcee
				
				Hit_Cpt -= 64;
				if (Hit_Cpt == 0)
				{
					Hit_Flag = WAIT;	
					Hit_Cpt = 0;
				}
				break;
								
		}
	}
	
	
	
	
	/// <summary>
	/// Counts the score popup timer down by 2, credits the bonus once and draws the total as a row
	/// of fading green sprites.
	/// </summary>
	void affiche_onscreen_hit_bonus()
	{	int n = 0;
	
		int q;
		Vector3 pos;
		int rest;
		
		bool pad0 = false;

		Hit_Bonus_Cpt -= 2;
		
		// From 68 in steps of 2 the timer passes 8 exactly once, so the bonus is added to the
		// score a single time.
		if (Hit_Bonus_Cpt == 8)
		{
			Add_Score_Compensed(Hit_Bonus);
		}
		
		// The alpha runs from 1 at 68 down to 0, clamped to 0 once the counter goes negative.
		float alpha_f = (Hit_Bonus_Cpt) / 68.0f;

		if (alpha_f < 0.0f) alpha_f = 0.0f;
		if (alpha_f > 1.0f) alpha_f = 1.0f;

		rest = Hit_Bonus;
		// Sprite 60 leads the row and digit d uses sprite 61 + d, with leading zeros dropped down
		// to the millions.
		on_c[n++] = 60;

		q = rest / 1000000;
		if (q != 0)
		{
			on_c[n++] = 61 + q;	
			rest -= q*1000000;
			pad0 = true;
		}	
		q = rest / 100000;
		if ((q != 0)||(pad0))
		{
			on_c[n++] = 61 + q;	
			rest -= q*100000;
			pad0 = true;
		}		
		q = rest / 10000;
		if ((q != 0)||(pad0))
		{
			on_c[n++] = 61 + q;	
			rest -= q*10000;
			pad0 = true;
		}	
		q = rest / 1000;
		if ((q != 0)||(pad0))
		{
			on_c[n++] = 61 + q;	
			rest -= q*1000;
			pad0 = true;
		}	
		q = rest / 100;
		if ((q != 0)||(pad0))
		{
			on_c[n++] = 61 + q;	
			rest -= q*100;
			pad0 = true;
		}
		q = rest / 10;
		if ((q != 0)||(pad0))
		{
			on_c[n++] = 61 + q;	
			rest -= q*10;
			pad0 = true;
		}	
		
		// The units digit is always written, so a bonus of 0 still shows as one digit.
		on_c[n++] = 61 + rest;
			

		
		// The row is centred on x 1100 at 48 units per sprite: 2900 gives n 5 and a start of 980,
		// and it rises as the timer falls.
		pos.x = 1100 - (48*n)*0.5f;
		pos.y = 60.0f+Hit_Bonus_Cpt;
		pos.z = 0.0f;
		
		Color color;
		color.r = 0.0f;
		color.g = 1.0f;
		color.b = 0.0f;
		color.a = alpha_f;
		
		for(int m=0; m < n; m++)
		{
			SpriteOverlay.Insert2DSprite(pos, color, on_c[m]);	
			pos.x += 48.0f;		
		}
	}

	/// <summary>
	/// Moves the comment sprite with the same slide-in, hold, slide-out steps as the hit banner, at
	/// y 244.
	/// </summary>
	void gere_commentaire_bonus()
	{	float	Fpos_y = 244.0f;
		Vector3	pos;
		
		switch (Commentaire_Flag)
		{
			case 0:
				break;
			
			// Drawn at x -113 and -49, then state 2 holds it at 15.
			case 1:
				pos.y = Fpos_y;
				pos.x = -113+Commentaire_Cpt;
				pos.z = 1.0f;
				SpriteOverlay.Insert2DSprite(pos, Commentaire_Phrase);		
			
				Commentaire_Cpt += 64;
				if (Commentaire_Cpt == 128)
				{
					Commentaire_Flag = 2;
					Commentaire_Cpt = 0;
				}
				break;	
			// The hold lasts 20 frames, Commentaire_Cpt going 0 to 40 by 2.
			case 2:
				pos.y = Fpos_y;
				pos.x = 15;
				pos.z = 1.0f;
				
				SpriteOverlay.Insert2DSprite(pos, Commentaire_Phrase);	
				Commentaire_Cpt += 2;
				if (Commentaire_Cpt == 40)
				{
					Commentaire_Flag = 3;	
					Commentaire_Cpt = 128;
				}
				break;	
			// Slides out through 15 and -49; clearing the flag lets verdicte_hit start another
			// comment.
			case 3:
				pos.y = Fpos_y;
				pos.x = -113+Commentaire_Cpt;
				pos.z = 1.0f;
				SpriteOverlay.Insert2DSprite(pos, Commentaire_Phrase);		
			
				Commentaire_Cpt -= 64;
				if (Commentaire_Cpt == 0)
				{
					Commentaire_Flag = 0;	
					Commentaire_Cpt = 0;
				}
				break;					
		}
	}


	
	
	/// <summary>
	/// Draws a horizontal gauge at (x, y): a faint track max units long and a fill nb units long,
	/// both 16 high, with nb and max in screen units.
	/// </summary>
	void affiche_barre( int nb, int max, float x, float y, float r, float g, float b)
	{
		
		// Affichage Background Barre
		
		affiche_barre_p[2].x = x;
		affiche_barre_p[2].y = y;
		affiche_barre_p[2].z = 0;
	
		// In the scratch quad p[2] and p[3] are the top corners and p[0] and p[1] the bottom ones;
		// the top right sits 8 units further out, slanting the right edge.
		affiche_barre_p[3].x = x+max+8;
		affiche_barre_p[3].y = y;
		affiche_barre_p[3].z = 0;
	
		affiche_barre_p[0].x = x;
		affiche_barre_p[0].y = y+16;
		affiche_barre_p[0].z = 0;
	
		affiche_barre_p[1].x = x+max;
		affiche_barre_p[1].y = y+16;
		affiche_barre_p[1].z = 0;
				
		affiche_barre_col[0].r = r*1.0f;
		affiche_barre_col[0].g = g*1.0f;
		affiche_barre_col[0].b = b*1.0f;
		affiche_barre_col[0].a = 0.25f;
		
		affiche_barre_col[1] = affiche_barre_col[0];	
		affiche_barre_col[2] = affiche_barre_col[0];	
		affiche_barre_col[3] = affiche_barre_col[0];	

		SpriteOverlay.SetRenderingParametersIndex(4);
		SpriteOverlay.Insert2DBox(affiche_barre_p, affiche_barre_col);
	
		// Affichage content barre
		
		Color BorderBarCol;
		
		BorderBarCol.a = 0.5f;

		// The strongest channel is doubled for the top-left corner; on a tie for largest the blue
		// branch is taken.
		if ((r > g)&&(r > b))
		{
			BorderBarCol.r = r * 2.0f;
			BorderBarCol.g = g;
			BorderBarCol.b = b;
		}
		else if ((g > r)&&(g > b))
		{
			BorderBarCol.r = r;
			BorderBarCol.g = g * 2.0f;
			BorderBarCol.b = b;
		}
		else
		{
			BorderBarCol.r = r;
			BorderBarCol.g = g;
			BorderBarCol.b = b * 2.0f;
		}




		
		// An empty or negative nb draws the track only.
		if (nb > 0)
		{
			affiche_barre_p[2].x = x;
			affiche_barre_p[2].y = y;
			affiche_barre_p[2].z = 0;
		
			affiche_barre_p[3].x = x+nb+8;
			affiche_barre_p[3].y = y;
			affiche_barre_p[3].z = 0;
		
			affiche_barre_p[0].x = x;
			affiche_barre_p[0].y = y+16;
			affiche_barre_p[0].z = 0;
		
			affiche_barre_p[1].x = x+nb;
			affiche_barre_p[1].y = y+16;
			affiche_barre_p[1].z = 0;
		

		
			affiche_barre_col[2] = BorderBarCol;
	
			affiche_barre_col[3].r = r;
			affiche_barre_col[3].g = g;
			affiche_barre_col[3].b = b;
			affiche_barre_col[3].a = 1.0f;
	
			affiche_barre_col[0].r = r*0.30f;
			affiche_barre_col[0].g = g*0.30f;
			affiche_barre_col[0].b = b*0.30f;
			affiche_barre_col[0].a = 1.0f;
	
			affiche_barre_col[1].r = r*0.30f;
			affiche_barre_col[1].g = g*0.30f;
			affiche_barre_col[1].b = b*0.30f;
			affiche_barre_col[1].a = 1.0f;
			SpriteOverlay.SetRenderingParametersIndex(4);
			SpriteOverlay.Insert2DBox(affiche_barre_p, affiche_barre_col);
			// The highlight strip is drawn with parameter index 8, which stays set after return.
			SpriteOverlay.SetRenderingParametersIndex(8);
			
		
			// A thin strip from y+4 to y+8, 4 units shorter at the right, runs from grey to black
			// over the fill.
			affiche_barre_p[2].x = x;
			affiche_barre_p[2].y = y+4;
			affiche_barre_p[2].z = 0;
		
			affiche_barre_p[3].x = x+nb+8-4;
			affiche_barre_p[3].y = y+4;
			affiche_barre_p[3].z = 0;
		
			affiche_barre_p[0].x = x;
			affiche_barre_p[0].y = y+4+4;
			affiche_barre_p[0].z = 0;
		
			affiche_barre_p[1].x = x+nb-4;
			affiche_barre_p[1].y = y+4+4;
			affiche_barre_p[1].z = 0;
	
	
			affiche_barre_col[2] = new Color(0.5f, 0.5f, 0.5f, 1);	
			affiche_barre_col[3] = new Color(0.1f, 0.1f, 0.1f, 1);	
			affiche_barre_col[0] = new Color(0.2f, 0.2f, 0.2f, 1);	
			affiche_barre_col[1] = new Color(0.0f, 0.0f, 0.0f, 1);	

			SpriteOverlay.Insert2DBox(affiche_barre_p, affiche_barre_col);
		}
	}
	
	
	
	
	
	/// <summary>
	/// Draws a vertical boss gauge whose bottom centre is (x, y); l is the energy fraction of the
	/// inner height, filled from the bottom.
	/// </summary>
	void affiche_boss_barre(float x, float y, float tx, float totaly, float l)
	{
		// Draw Black Silhouette

		
		y -= totaly;
		// After these shifts (x, y) is the top-left corner of a tx by totaly black silhouette at
		// 50% alpha.
		x -= tx*0.5f;
		
		affiche_barre_p[2].x = x;
		affiche_barre_p[2].y = y;
		affiche_barre_p[2].z = 0;
	
		affiche_barre_p[3].x = x+tx;
		affiche_barre_p[3].y = y;
		affiche_barre_p[3].z = 0;
	
		affiche_barre_p[0].x = x;
		affiche_barre_p[0].y = y+totaly;
		affiche_barre_p[0].z =0;
	
		affiche_barre_p[1].x = x+tx;
		affiche_barre_p[1].y = y+totaly;
		affiche_barre_p[1].z = 0;
						
		affiche_barre_col[0] = affiche_barre_col[1] = affiche_barre_col[2] = affiche_barre_col[3] = new Color(0,0,0,0.5f);

		SpriteOverlay.SetRenderingParametersIndex(4);
		SpriteOverlay.Insert2DBox(affiche_barre_p, affiche_barre_col);
		// Affichage Background Barre

		tx -= 8;
		// The inner area is inset by 4 units on each side.
		totaly -= 8;
		x += 4;
		y += 4;
		
		l *= totaly;
		
		// Any positive energy is at least 2 units tall: an inner height of 200 with l 0.005 gives
		// 1, raised to 2.
		if (l > 0.0f)
		{
			if (l < 2.0f)
			{
				l = 2.0f;
			}
		}
		
	
		// The empty part fills the top of the inner area and the energy part starts right below
		// it.
		totaly = totaly - l;
		
		if (totaly > 0)
			
		{
			affiche_barre_p[2].x = x;
			affiche_barre_p[2].y = y;
			affiche_barre_p[2].z = 0;
		
			affiche_barre_p[3].x = x+tx;
			affiche_barre_p[3].y = y;
			affiche_barre_p[3].z = 0;
		
			affiche_barre_p[0].x = x;
			affiche_barre_p[0].y = y+totaly;
			affiche_barre_p[0].z =0;
		
			affiche_barre_p[1].x = x+tx;
			affiche_barre_p[1].y = y+totaly;
			affiche_barre_p[1].z = 0;
										
			affiche_barre_col[0] = affiche_barre_col[1] = affiche_barre_col[2] = affiche_barre_col[3] = new Color(0,0,0,0.5f);
			
			SpriteOverlay.Insert2DBox(affiche_barre_p, affiche_barre_col);
			
			y += totaly;
		}
		
		
		
		if (l > 0.0f)
		{
	
			affiche_barre_p[2].x = x;
			affiche_barre_p[2].y = y;
			affiche_barre_p[2].z = 0;
		
			affiche_barre_p[3].x = x+tx;
			affiche_barre_p[3].y = y;
			affiche_barre_p[3].z = 0;
		
			affiche_barre_p[0].x = x;
			affiche_barre_p[0].y = y+l;
			affiche_barre_p[0].z = 0;
		
			affiche_barre_p[1].x = x+tx;
			affiche_barre_p[1].y = y+l;
			affiche_barre_p[1].z = 0;
			
			float b;
			float a;
			
			
			
			
			// While BossEnergieDisplayImpact is positive the fill turns white on every other
			// display frame.
			if (BossEnergieDisplayImpact > 0)
			{	int battement;
			
				battement = VblCounter_Display & 1;
				if (battement == 0)
				{
					a = 1.0f;
					b = 1.0f;
				}
				else
				{
					a = 0.8f;
					b = 0.0f;
				}
			}
			else
			{
				a = 0.8f;
				b = 0.0f;				
			}

				
			// Without a flash b is 0, giving magenta top corners fading to blue at the bottom at
			// 0.8 alpha.
			affiche_barre_col[2] = affiche_barre_col[3] = new Color(1,b,1,a);	
			affiche_barre_col[0] = affiche_barre_col[1] = new Color(b,b,1,a);	
			
			SpriteOverlay.Insert2DBox(affiche_barre_p, affiche_barre_col);
		}
	}
	
	
	/// <summary>
	/// Draws an opaque black band 96 units tall from y across the whole width, from -16 to 1280.
	/// </summary>
	void affiche_cinema(float y)
	{
		affiche_barre_p[2].x = -16;
		affiche_barre_p[2].y = y;
		affiche_barre_p[2].z = 0;
	
		affiche_barre_p[3].x = 1280;
		affiche_barre_p[3].y = y;
		affiche_barre_p[3].z = 0;
	
		affiche_barre_p[0].x = -16;
		affiche_barre_p[0].y = y+96;
		affiche_barre_p[0].z = 0;
	
		affiche_barre_p[1].x = 1280;
		affiche_barre_p[1].y = y+96;
		affiche_barre_p[1].z = 0;
				
		affiche_barre_col[0].r = 0;
		affiche_barre_col[0].g = 0;
		affiche_barre_col[0].b = 0;
		affiche_barre_col[0].a = 1.0f;
		
		affiche_barre_col[1] = affiche_barre_col[0];	
		affiche_barre_col[2] = affiche_barre_col[0];	
		affiche_barre_col[3] = affiche_barre_col[0];	

		SpriteOverlay.SetRenderingParametersIndex(4);
		SpriteOverlay.Insert2DBox(affiche_barre_p, affiche_barre_col);		
	}

	/// <summary>
	/// Covers the screen, -16..1280 by -16..816, with a blue tint, dark scanlines and black bands
	/// at the top and bottom edges.
	/// </summary>
	void Affiche_BackgroundSuperWeapon()
	{
		affiche_barre_p[2].x = -16;
		affiche_barre_p[2].y = -16;
		affiche_barre_p[2].z = 0;
	
		affiche_barre_p[3].x = 1280;
		affiche_barre_p[3].y = -16;
		affiche_barre_p[3].z = 0;
	
		affiche_barre_p[0].x = -16;
		affiche_barre_p[0].y = 800+16;
		affiche_barre_p[0].z = 0;
	
		affiche_barre_p[1].x = 1280;
		affiche_barre_p[1].y = 800+16;
		affiche_barre_p[1].z = 0;

		float rdm = UnityEngine.Random.value*0.1f;
				
		affiche_barre_col[0].r = 0.0f;
		affiche_barre_col[0].g = 0.5f;
		affiche_barre_col[0].b = 0.8f;
		affiche_barre_col[0].a = 0.6f;
		
		affiche_barre_col[1] = affiche_barre_col[0];	
		affiche_barre_col[2] = affiche_barre_col[0];	
		affiche_barre_col[3] = affiche_barre_col[0];	

				
		SpriteOverlay.SetRenderingParametersIndex(3);
		SpriteOverlay.Insert2DBox(affiche_barre_p, affiche_barre_col);
		
		
		// Second Layer
	
		affiche_barre_col[0].r = 0.0f;
		affiche_barre_col[0].g = 0.0f;
		affiche_barre_col[0].b = 0.0f;
		affiche_barre_col[0].a = 0.2f;
		
		affiche_barre_col[1] = affiche_barre_col[0];	
		affiche_barre_col[2] = affiche_barre_col[0];	
		affiche_barre_col[3] = affiche_barre_col[0];	
		
		// Bottom corners at 0.1 and top corners at 0.2 alpha shade each scanline.
		affiche_barre_col[0].a = 0.1f;
		affiche_barre_col[1].a = 0.2f;
		
		// One 4-unit line every 10 units down to y 790.
		for(int i=0;i<800;i+=10)
		{
			affiche_barre_p[2].x = -16;
			affiche_barre_p[2].y = i;
			affiche_barre_p[2].z = 0;
	
			affiche_barre_p[3].x = 1280;
			affiche_barre_p[3].y = i;
			affiche_barre_p[3].z = 0;
	
			affiche_barre_p[0].x = -16;
			affiche_barre_p[0].y = i+4;
			affiche_barre_p[0].z = 0;
	
			affiche_barre_p[1].x = 1280;
			affiche_barre_p[1].y = i+4;
			affiche_barre_p[1].z = 0;
			SpriteOverlay.Insert2DBox(affiche_barre_p, affiche_barre_col);	
		}
		
		// Most TOP
		affiche_barre_p[2].x = -16;
		affiche_barre_p[2].y = -16;
		affiche_barre_p[2].z = 0;
	
		affiche_barre_p[3].x = 1280;
		affiche_barre_p[3].y = -16;
		affiche_barre_p[3].z = 0;
	
		affiche_barre_p[0].x = -16;
		affiche_barre_p[0].y = 0+80;
		affiche_barre_p[0].z = 0;
	
		affiche_barre_p[1].x = 1280;
		affiche_barre_p[1].y = 0+80;
		affiche_barre_p[1].z = 0;
				
		affiche_barre_col[0].r = 0.0f;
		affiche_barre_col[0].g = 0.0f;
		affiche_barre_col[0].b = 0.0f;
		affiche_barre_col[0].a = 1.0f;
		
		affiche_barre_col[1] = affiche_barre_col[0];	
		affiche_barre_col[2] = affiche_barre_col[0];	
		affiche_barre_col[3] = affiche_barre_col[0];	

		// The top band is opaque at its top edge and transparent at y 80.
		affiche_barre_col[0].a = 0.0f;
		affiche_barre_col[1].a = 0.0f;
		
		SpriteOverlay.SetRenderingParametersIndex(4);
		SpriteOverlay.Insert2DBox(affiche_barre_p, affiche_barre_col);
		
		// Most List Bottom
		
		affiche_barre_p[2].x = -16;
		affiche_barre_p[2].y = 0+704;
		affiche_barre_p[2].z = 0;
	
		affiche_barre_p[3].x = 1280;
		affiche_barre_p[3].y = 0+704;
		affiche_barre_p[3].z = 0;
	
		affiche_barre_p[0].x = -16;
		affiche_barre_p[0].y = 800+16;
		affiche_barre_p[0].z = 0;
	
		affiche_barre_p[1].x = 1280;
		affiche_barre_p[1].y = 800+16;
		affiche_barre_p[1].z = 0;
				
		affiche_barre_col[0].r = 0.0f;
		affiche_barre_col[0].g = 0.0f;
		affiche_barre_col[0].b = 0.0f;
		affiche_barre_col[0].a = 1.0f;
		
		affiche_barre_col[1] = affiche_barre_col[0];	
		affiche_barre_col[2] = affiche_barre_col[0];	
		affiche_barre_col[3] = affiche_barre_col[0];	
	
		// The bottom band is transparent at y 704 and opaque at its bottom edge.
		affiche_barre_col[2].a = 0.0f;
		affiche_barre_col[3].a = 0.0f;
		
		SpriteOverlay.Insert2DBox(affiche_barre_p, affiche_barre_col);	
		
		
		
		
	}

}
