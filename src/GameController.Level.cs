/*
 * Sets up per-level state and spawns effects, pickups and enemies for the game controller.
 * Init_level_Common resets level variables, builds the sprite layers and pre-creates inactive
 * objects in DynamicObject, storing where each group starts in an Index field. The Insert methods
 * later pass that start index and a count of 8 to FromDynamic, then activate and initialise
 * whatever object comes back. Enemies have their own 64-slot pool: Add_EnemyPool fills it,
 * Delete_AllEnemyPoolBut empties it, and each enemy type can own one debris mesh in TheDMG.
 * SetGroundZone raises MustBeOnGround, which changes which explosions also emit a heat wave, so
 * Init_level_Common must run before any Insert call.
 */
using UnityEngine;

public partial class GameController : MonoBehaviour
{

/// <summary>
/// Spawns explosion style n from one of four pools set up by Init_level_Common. n=3 uses the
/// Explosion2Big pool, and any n outside 0..3 spawns nothing.
/// </summary>
public static void InsertNewExplo(Vector3 pos, int n, float time)
{
// Stays null when n has no case or when FromDynamic returns no object, and the null check below
// then skips all the work.
GameObject t=null;

switch(n)
	{
	case 0: t = GameController.FromDynamic(IndexExplo1,8); break;
	case 1: t = GameController.FromDynamic(IndexExplo2,8); break;
	case 2: t = GameController.FromDynamic(IndexExplo3,8); break;
	case 3: t = GameController.FromDynamic(IndexExplo4,8); break;
	}

if(t!=null)
	{
	NewExplosionScript TheNewScript;
	TheNewScript = t.GetComponent<NewExplosionScript>();
	// The object is activated before Init receives the position and duration.
	t.SetActiveRecursively(true);
	TheNewScript.Init(pos,time);
	
	// In Tegra mode some explosions also get a heat wave. When MustBeOnGround is set, every style
	// gets one: scale1 is 20 for n=0..2 and 200 for the big style n=3. When airborne, only n=3
	// gets one.
	if (GameController.TegraMode)
		{
		if (GameController.MustBeOnGround)
			{
			if(n!=3)
				{GameController.InsertHeatWave(pos, Quaternion.identity , 0, 1.6f, 20.0f, 400.0f, Vector3.zero);}
			else
				{GameController.InsertHeatWave(pos, Quaternion.identity , 0, 1.6f, 200.0f, 400.0f, Vector3.zero);}
			}
		else
			{
			if(n==3)
				{	
				// InsertHeatWave returns at once in shoot-them-up mode, so no heat wave appears
				// there even on this path.
				GameController.InsertHeatWave(pos, Quaternion.identity , 0, 1.6f, 200.0f, 400.0f, Vector3.zero);
				}
			}

		}
	}
}


// -------------------------------------------------------------
public static void InsertNewExploDebris(Vector3 pos, float time)
{
GameObject t=null;

// Always uses the IndexExplo5 pool, which Init_level_Common fills with Explosion4Prefab instances.
t = GameController.FromDynamic(IndexExplo5,8);

if(t!=null)
	{
	NewExplosionScript TheNewScript;
	TheNewScript = t.GetComponent<NewExplosionScript>();
	t.SetActiveRecursively(true);
	TheNewScript.Init(pos,time);
	}

}


// -------------------------------------------------------------
public static void InsertRayStrike(bool fake)
{
GameObject t=null;

// fake goes straight to RayStrickScript.Init. The strike has no position argument here.
t = GameController.FromDynamic(IndexRayStrike,8);

if(t!=null)
	{
	RayStrickScript TheScript;
	TheScript = t.GetComponent<RayStrickScript>();
	t.SetActiveRecursively(true);
	TheScript.Init(fake);
	}

}


// -------------------------------------------------------------
public static void InsertHeatWave(Vector3 pos, Quaternion q, int type,float speed,float scale1, float scale2, Vector3 slide)
{
// Shoot-them-up mode disables every heat wave, including the ones InsertNewExplo asks for.
if(Heros_Mode_ShootThemUp) return;

GameObject t=null;

t = GameController.FromDynamic(IndexHeatWave,8);
if(t!=null)
	{
	HeatWaveScript TheScript;
	TheScript = t.GetComponent<HeatWaveScript>();
	t.SetActiveRecursively(true);
	// The argument order differs from this method's own signature: the scales come before type and
	// speed.
	TheScript.Init(pos, q, scale1, scale2,type,speed, slide);
	}

}


// -------------------------------------------------------------
public static void InsertJunk(float percentage)
{
// A fresh MovementPathData is built for each call. Its left plane index is reset to 0 so the path
// lookup starts from the first plane.
MovementPathData PMD = new MovementPathData();

PMD.indexToLeftPathPlane = 0;
// Unlike InsertRaylight, the percentage is passed on without scaling.
pathManager.CalculatePathPlaneAtPathPercentage(ref PMD,percentage,0);
 // position 3d
  
 int type = Random.Range(0, 512)%3;

 // The point lands in a random spot within 70% of the plane radii around the centre. For example,
 // with radiusX 10 and Random.value 0.25: x = cx - 7 + 3.5 = cx - 3.5.
 Vector3 loc=PMD.pathPlane.planeCenter;
 loc.x -= PMD.pathPlane.radiusX*0.7f;
 loc.y -= PMD.pathPlane.radiusY*0.7f;
 loc.x += Random.value*PMD.pathPlane.radiusX*1.4f; 
 loc.y += Random.value*PMD.pathPlane.radiusY*1.4f;
 
 // Junk is not pooled: each call creates a new object and appends it to DynamicObject, so
 // NbDynamicObject grows by one per call.
 if(type==0) DynamicObject[NbDynamicObject++] = (GameObject)Instantiate(Resources.Load("Junk1Prefab"),loc,Quaternion.identity);
 if(type==1) DynamicObject[NbDynamicObject++] = (GameObject)Instantiate(Resources.Load("Junk2Prefab"),loc,Quaternion.identity);
 if(type==2) DynamicObject[NbDynamicObject++] = (GameObject)Instantiate(Resources.Load("Junk3Prefab"),loc,Quaternion.identity);
 
}


// -------------------------------------------------------------
public static void InsertStargate(float percentage)
{
// Init runs before activation here, the reverse of the order used by the explosion and heat-wave
// helpers.
GameObject t=GameController.FromDynamic(IndexStargate,8);

if(t!=null)
	{
	t.GetComponent<StargateScript>().Init(percentage);
	t.SetActiveRecursively(true);
	}
}

 
// -------------------------------------------------------------
public static void InsertRaylight(float percentage, int end, 
									float hauteur_from_ground,
									float light_hauteur_from_ground,
									float light_range,
									float zx,
									float zy, int intensity)
{
// The light is placed on the path and then dropped onto the terrain. It needs TheTerrainScript,
// which Init_level_Common sets to null, so the level must assign it before calling this.
GameObject t=GameController.FromDynamic(IndexRaylight,8);

if(t!=null)
	{
	MovementPathData PMD = new MovementPathData();

	PMD.indexToLeftPathPlane = 0;
	// percentage is divided by 1000 before the path lookup, so 500 reaches
	// CalculatePathPlaneAtPathPercentage as 0.5.
	pathManager.CalculatePathPlaneAtPathPercentage(ref PMD,percentage/1000.0f,0);

	 // position 3d  
	 Vector3 loc=PMD.pathPlane.planeCenter;
	 // Both heights are measured from the terrain base under the path centre. loc is the object
	 // position and loc2 is the light position.
	 loc.y=TheTerrainScript.GetBaseY(ref loc);
	 Vector3 loc2=loc;
	  
	 loc.y += hauteur_from_ground;
	 loc2.y += light_hauteur_from_ground;
	 
	// zx is passed twice, followed by zy. The first colour is pale yellow, and the next two are
	// that colour multiplied by 0.5.
	t.GetComponent<RaylightScript>().Init(loc, loc2, light_range,PMD.pathPlane.localToWorldRotation,end,
						zx,zx,zy,
						new Color(1.0f,1.0f,0.8f,1.0f),
						new Color(1.0f,1.0f,0.8f,1.0f)*0.5f,new Color(1.0f,1.0f,0.8f,1.0f)*0.5f
						,intensity,false);
	t.SetActiveRecursively(true);
	}
}


// ----------------------------------------------------------
public static void InsertGroundGate()
{
    // The gate goes into the next free DynamicObject slot. Its script is kept in
    // TheGroundGateScript, which Init_level_Common clears back to null.
    DynamicObject[NbDynamicObject] = (GameObject)Instantiate(GCO.GroundGatePrefab, Vector3.zero,Quaternion.identity);
    TheGroundGateScript = DynamicObject[NbDynamicObject++].GetComponent<GroundGateScript>();
}


// ----------------------------------------------------------
public void AddOverlay2()
{
// Builds one additive sprite layer on the 2D camera at render queue 4002. It is kept separate from
// the 3D SpriteEffect layers so RemoveOverlay2 can remove it alone.
SpriteRenderer.RenderingParameters[] RP;
RP = new SpriteRenderer.RenderingParameters[1];

RP[0].blending = SpriteRenderer.Blending.Additive;
RP[0].renderQueue = 4002;
RP[0].autoResetList = true;

SpriteOverlay2 =TheCamera2D.AddComponent<SpriteRenderer>();
SpriteOverlay2.Initialize(SpriteRenderer.CameraType.CameraType2D, 128, RP, 2);
// The layer uses the same sprite info and effects texture as SpriteEffect in Init_level_Common.
SpriteOverlay2.AddInfo(effectsSpriteInfo.spriteInfo,new Texture2D[] { effectstex0 });
}


// ----------------------------------------------------------
public void RemoveOverlay2()
{
// The Unity object truth test is false for a missing or destroyed component, so calling this twice
// does not destroy anything twice.
if (SpriteOverlay2)
	{
	GameObject.DestroyImmediate (SpriteOverlay2);
	}
// Cleared even when nothing was destroyed, so a later AddOverlay2 begins from null.
SpriteOverlay2=null;
}


// ----------------------------------------------------------
private void Init_level_Common()
{
// Resets all per-level state, builds the sprite layers and fills the object pools. Each pool's
// start index is recorded just before its loop, so each group takes the contiguous range from
// Index to Index plus its count. NbDynamicObject is not reset here, so the slots follow whatever
// is already stored.
ThunderFlag=false;
ThunderDelay=5.0f;
CurrentLevelTintExploded=new Color(0.7f,0.7f,0.7f,1.0f);
// A new debris generator is created for each level, which is why every EnemyTypeDebris handle is
// set back to -1 just below.
TheDMG=new DebrisMeshGenerator(500,64);
TheGroundGateScript=null;

// ENEMY TYPE DEBRIS INIT
for(int I=0;I<64;I++)
	EnemyTypeDebris[I]=-1;

// DYNAMIC LIGHT
ModeClignoteLight=false;
// Blinking-light state is cleared so a new level never starts halfway through a blink.
StatusClignoteLight=false;
CompteurClignote=0;

// VENTILATOR TEXTURE CLIP ANIMATOR
VentFlag = false;
VentUV = Vector2.zero;
VentSpeed = 0.0f;
VentSpeedDest = 0.0f;
VentDelay = 3.0f;
// -1 marks that no ventilator sound channel is held.
VentChannel = -1;
WarningMissile = 0;

// INTRO STILL
CptGO = 2.0f;
GoSoundFlag = false;
// Sprite handles set to -1 mean the intro text and the boss bar have not been created yet.
PresentationSpriteText = -1;

// BOSS LIFE BAR
BossSpr = -1;
BossEnergieDisplay = 0.0f;
BossEnergieDisplayImpact = 0;

// DISPLAY CHECKPOINT
DisplayCheckpointCpt = 0.0f;


// SPRITE SYSTEM
{ 
// Four 3D layers are set up. Unity draws lower render queues first, so subtractive (2100) draws
// before additive (2101), while alpha (2003) and the second additive layer (2004) draw earlier
// still.
SpriteRenderer.RenderingParameters[] RP;
RP = new SpriteRenderer.RenderingParameters[4];

RP[0].blending = SpriteRenderer.Blending.Alpha; 
RP[0].renderQueue = 2003;
RP[0].autoResetList = true;

RP[1].blending = SpriteRenderer.Blending.Additive; 
RP[1].renderQueue = 2101;
RP[1].autoResetList = true;

RP[2].blending = SpriteRenderer.Blending.Subtractive; 
RP[2].renderQueue = 2100;
RP[2].autoResetList = true;

RP[3].blending = SpriteRenderer.Blending.Additive;
RP[3].renderQueue = 2004;
RP[3].autoResetList = true;

SpriteEffect=TheCamera.AddComponent<SpriteRenderer>();
SpriteEffect.Initialize(SpriteRenderer.CameraType.CameraType3DUniverseSpace, 256, RP, 2);
SpriteEffect.AddInfo(effectsSpriteInfo.spriteInfo,new Texture2D[] { effectstex0 });



}

// SECOND OVERLAY
AddOverlay2();



// INIT DYNAMIC OBJECT


// INSERT MISSILE
IndexMissile=NbDynamicObject;
// Missile pools: 16 for the player and 16 for enemies. All pooled objects are created at the
// origin and then deactivated until an Insert call takes them.
for(int I=0;I<16;I++)
	{
	DynamicObject[NbDynamicObject] = (GameObject)Instantiate(MissilePrefab, Vector3.zero,Quaternion.identity);
	DynamicObject[NbDynamicObject++].SetActiveRecursively(false);
	}

// INSERT MISSILE ENEMY
IndexMissileEnnemy=NbDynamicObject;
for(int I=0;I<16;I++)
	{
	DynamicObject[NbDynamicObject] = (GameObject)Instantiate(MissileEnemyPrefab, Vector3.zero,Quaternion.identity);
	DynamicObject[NbDynamicObject++].SetActiveRecursively(false);
	}

	
// INSERT GREEN BULLET
IndexGreenBullet=NbDynamicObject;
// Bullet pools: 32 green and 32 red.
for(int I=0;I<32;I++)
	{
	DynamicObject[NbDynamicObject] = (GameObject)Instantiate(BulletWeapon0Prefab, Vector3.zero,Quaternion.identity);
	DynamicObject[NbDynamicObject++].SetActiveRecursively(false);
	}

// INSERT RED BULLET
IndexRedBullet=NbDynamicObject;
for(int I=0;I<32;I++)
	{
	DynamicObject[NbDynamicObject] = (GameObject)Instantiate(BulletRedPrefab, Vector3.zero,Quaternion.identity);
	DynamicObject[NbDynamicObject++].SetActiveRecursively(false);
	}

	
// INSERT BONUS GOLD
IndexBonusGOLD=NbDynamicObject;
// Five bonus pools of 64 objects each: gold, life, lock, shield and power.
for(int I=0;I<64;I++)
	{
	DynamicObject[NbDynamicObject] = (GameObject)Instantiate(BonusGoldPrefab, Vector3.zero,Quaternion.identity);
	DynamicObject[NbDynamicObject++].SetActiveRecursively(false);
	}	
	
// INSERT BONUS LIFE
IndexBonusLIFE=NbDynamicObject;
for(int I=0;I<64;I++)
	{
	DynamicObject[NbDynamicObject] = (GameObject)Instantiate(BonusLifePrefab, Vector3.zero,Quaternion.identity);
	DynamicObject[NbDynamicObject++].SetActiveRecursively(false);
	}	

// INSERT BONUS LOCK
IndexBonusLOCK=NbDynamicObject;
for(int I=0;I<64;I++)
	{
	DynamicObject[NbDynamicObject] = (GameObject)Instantiate(BonusLockPrefab, Vector3.zero,Quaternion.identity);
	DynamicObject[NbDynamicObject++].SetActiveRecursively(false);
	}	

// INSERT BONUS SHIELD
IndexBonusSHIELD=NbDynamicObject;
for(int I=0;I<64;I++)
	{
	DynamicObject[NbDynamicObject] = (GameObject)Instantiate(BonusShieldPrefab, Vector3.zero,Quaternion.identity);
	DynamicObject[NbDynamicObject++].SetActiveRecursively(false);
	}	

// INSERT BONUS POWER
IndexBonusPOWER=NbDynamicObject;
for(int I=0;I<64;I++)
	{
	DynamicObject[NbDynamicObject] = (GameObject)Instantiate(BonusPowerPrefab, Vector3.zero,Quaternion.identity);
	DynamicObject[NbDynamicObject++].SetActiveRecursively(false);
	}
	


// INSERT PLASMA GUN
IndexPlasmaGun=NbDynamicObject;
// The plasma gun and its bonus pickup each get only one pooled slot.
DynamicObject[NbDynamicObject] = (GameObject)Instantiate(PlasmaGunPrefab, Vector3.zero,Quaternion.identity);
DynamicObject[NbDynamicObject++].SetActiveRecursively(false);

// INSERT BONUS PLASMA GUN
IndexBonusPlasmaGun=NbDynamicObject;
DynamicObject[NbDynamicObject] = (GameObject)Instantiate(BonusPlasmaGunPrefab, Vector3.zero,Quaternion.identity);
DynamicObject[NbDynamicObject++].SetActiveRecursively(false);

// INSERT VIRTUAL COLLISION
for(int I=0;I<64;I++)
	{
	// Virtual collision objects go into their own 64-entry array, so NbDynamicObject does not move
	// and this pool has no Index field. IndexVirtualCollision is reset to 0 further down.
	PoolVirtualCollision[I] = (GameObject)Instantiate(VirtualCollisionPrefab, Vector3.zero,Quaternion.identity);
	PoolVirtualCollision[I].SetActiveRecursively(false);
	}	
	
	
// INSERT SHIELD ENEMY	
IndexShieldEnemy=NbDynamicObject;
// Enemy shields get 16 air and 16 ground instances.
for(int I=0;I<16;I++)
	{
	DynamicObject[NbDynamicObject] = (GameObject)Instantiate(ShieldEnemyPrefab, Vector3.zero,Quaternion.identity);
	DynamicObject[NbDynamicObject++].SetActiveRecursively(false);
	}	

// INSERT SHIELD ENEMY GROUND
IndexShieldEnemyGround=NbDynamicObject;
for(int I=0;I<16;I++)
	{
	DynamicObject[NbDynamicObject] = (GameObject)Instantiate(ShieldEnemyGroundPrefab, Vector3.zero,Quaternion.identity);
	DynamicObject[NbDynamicObject++].SetActiveRecursively(false);
	}	

// INSERT LIGHT
	
IndexLight=NbDynamicObject;
// From here on every pool holds 8 objects, which matches the count of 8 that the Insert helpers
// pass to FromDynamic.
for(int I=0;I<8;I++)
	{
	DynamicObject[NbDynamicObject] = (GameObject)Instantiate(DynLightPrefab, Vector3.zero,Quaternion.identity);
	DynamicObject[NbDynamicObject++].SetActiveRecursively(false);
	}		

// INSERT EXPLOSION
IndexExplo1=NbDynamicObject;
for(int I=0;I<8;I++)
	{
	DynamicObject[NbDynamicObject] = (GameObject)Instantiate(Explosion1Prefab, Vector3.zero,Quaternion.identity);
	DynamicObject[NbDynamicObject++].SetActiveRecursively(false);
	}	

IndexExplo2=NbDynamicObject;
for(int I=0;I<8;I++)
	{
	DynamicObject[NbDynamicObject] = (GameObject)Instantiate(Explosion2Prefab, Vector3.zero,Quaternion.identity);
	DynamicObject[NbDynamicObject++].SetActiveRecursively(false);
	}	

IndexExplo3=NbDynamicObject;
for(int I=0;I<8;I++)
	{
	DynamicObject[NbDynamicObject] = (GameObject)Instantiate(Explosion3Prefab, Vector3.zero,Quaternion.identity);
	DynamicObject[NbDynamicObject++].SetActiveRecursively(false);
	}		

IndexExplo4=NbDynamicObject;
for(int I=0;I<8;I++)
	{
	DynamicObject[NbDynamicObject] = (GameObject)Instantiate(Explosion2BigPrefab, Vector3.zero,Quaternion.identity);
	DynamicObject[NbDynamicObject++].SetActiveRecursively(false);
	}		

// IndexExplo5 holds Explosion4Prefab instances. InsertNewExploDebris is the only caller.
IndexExplo5=NbDynamicObject;
for(int I=0;I<8;I++)
	{
	DynamicObject[NbDynamicObject] = (GameObject)Instantiate(Explosion4Prefab, Vector3.zero,Quaternion.identity);
	DynamicObject[NbDynamicObject++].SetActiveRecursively(false);
	}		

	
// INSERT HEAT WAVE
IndexHeatWave=NbDynamicObject;
for(int I=0;I<8;I++)
	{
	DynamicObject[NbDynamicObject] = (GameObject)Instantiate(HeatWavePrefab, Vector3.zero,Quaternion.identity);
	DynamicObject[NbDynamicObject++].SetActiveRecursively(false);
	}
	
// INSERT STARGATE
IndexStargate=NbDynamicObject;
for(int I=0;I<8;I++)
	{
	DynamicObject[NbDynamicObject] = (GameObject)Instantiate(StargatePrefab, Vector3.zero,Quaternion.identity);
	DynamicObject[NbDynamicObject++].SetActiveRecursively(false);
	}

	// INSERT RAY STRIKE
IndexRayStrike=NbDynamicObject;
// This is the last pool. Together the DynamicObject pools add 522 slots:
// 16+16+32+32+5×64+1+1+16+16+8+5×8+8+8+8.
for(int I=0;I<8;I++)
	{
	DynamicObject[NbDynamicObject] = (GameObject)Instantiate(RayStrikePrefab, Vector3.zero,Quaternion.identity);
	DynamicObject[NbDynamicObject++].SetActiveRecursively(false);
	}
	
// *********************************************************
// CLEAR MISSILE LOCK SYSTEM
// *********************************************************
MissileLockSystem=new LockSystem();
// A new lock system is created and cleared so no target lock carries over from the previous level.
MissileLockSystem.ClearAllLock();

// ****************************************************************
// LIST OF ENEMY ID
// ****************************************************************
for(int I=0;I<32;I++)
	{List_Enemy_ID[I]=0;}
	
	
// ENEMY POOL
for(int I=0;I<64;I++)
	{PoolEnemyType[I]=-1; PoolEnemy[I]=null;}

// ENEMY MANAGER VARIABLE
Global_Nb_Enemy=0;
// All enemy counters and limits are set back to 0 for the new level.
Global_Nb_Enenmy_Ground=0;
Maximum_Nb_Enemy=0;
Maximum_Nb_Enemy_Ground=0;
Enemy_Extern_Only=0;
EnemyCounted=0;
EnemyCountedGround=0;
KillBonus=false;

// ****************************************************************
// VARIABLE GLOBAL
// ****************************************************************
Heros_Arrow=-1;
Heros_Time_Is_On=false;
Heros_Draw_Overlay=false;
Heros_Draw_Cinema=false;
Heros_Draw_Weapon=false;
Heros_Draw_Boss=false;

// SHOOT THEM UP variable
Heros_Mode_ShootThemUp=false;
Heros_Progression=0;
Heros_PowerUp=0;

// The displayed score starts at the real score, so nothing counts up when the level begins.
Heros_Score_Display=Heros_Score;
GameScript.ResetIndex();

Hit_Flag=0;
Commentaire_Flag=0;
Commentaire_Cpt=0;
Hit_Bonus_Cpt=0;
Hit_Bonus_Cycle=0;
PowerUp_Delay=0;
WantExit=false;
// The terrain and the snow and ash systems are cleared here. Anything that uses them, such as
// InsertRaylight, must wait until the level assigns them again.
TheTerrainScript=null;
TheTerrain=null;
SnowSystem=null;
CendreSystem=null;
SnowAjout=0.0f;
SnowIntensity=0.0f;
CendreAjout=0.0f;
CendreIntensity=0.0f;
// Control types other than 0..2 leave the current controller unchanged.
switch(DataOption.ControlType)
	{case 0: TheJoyScript.ChangeController(0); break;// PORTRAIT
	 case 1: TheJoyScript.ChangeController(1);break;// JOYSTICK
	 case 2: TheJoyScript.ChangeController(2);break;// FLOW
	}
// The spawn and static/dynamic object tables are cleared, to be filled again by the level that
// loads.
CurrentStaticAndDynamic=null;
CurrentSpawnPoint=null;
StaticAndDynamicReferenceIndex=null;
CurrentProgressionStaticDynamic=0;
TotalStaticDynamic=0;

// -1 means no ground zone is active. SetGroundZone sets these values and turns MustBeOnGround back
// on.
GroundZoneStart=-1;
GroundZoneCheckPoint=-1;
GroundZoneEnd=-1;
GroundNumero=-1;
MustBeOnGround=false;
AttackGroundInProgress=0.0f;

EnableFog=false;
ProgressionFogIndex=-1;
// Both 1000-entry fog tables are filled with -1, meaning no fog change at that progression step.
for(int I=0;I<1000;I++) ProgressionFogColor[I]=-1;
for(int I=0;I<1000;I++) ProgressionFogNearFar[I]=-1;
IndexVirtualCollision=0;

// The statistics counters start from zero for each level.
Heros_stat_nmi_total=0;
Heros_stat_nmi_destroyed=0;
Heros_stat_bonus_total=0;
Heros_stat_bonus_collected=0;
Heros_stat_shoot_total=0;
Heros_stat_shoot_hit=0;
Heros_stat_shoot_in_progress=0.0f;
Heros_stat_dodge_total=0;
Heros_stat_dodge_ok=0;
Heros_stat_dodge_bullet_in_progress=0.0f;
Heros_stat_dodge_last_direction=0;

SlowMotion=false;
HalfSlowMotion=false;
// LiveRankingPos starts at 100.
LiveRankingPos=100;
}


// ---------------------------------------------
public static void Delete_AllEnemyPoolBut(short type)
{

// Frees enemy pool slots of any type except the given one. Only inactive instances are destroyed,
// so enemies still in play survive.
GBCScript.DisplayMemory("all but A");

for(int I=0;I<64;I++)
	{
	if(GameController.PoolEnemy[I]!=null)
	{
	if(GameController.PoolEnemyType[I]!=type &&
		!GameController.PoolEnemy[I].active)
		{
		
		// The type is still read after the destroy and cleared only at the end, because the debris
		// lookup below needs it.
		UnityEngine.Object.DestroyImmediate(GameController.PoolEnemy[I]);
		GameController.PoolEnemy[I]=null;	
		
		// Releasing a debris mesh sets its handle to -1, so later slots of the same type skip the
		// release. For example, with three inactive sharks, DoneWithDebris runs only for the first
		// one.
		if(GameController.EnemyTypeDebris[GameController.PoolEnemyType[I]]>=0)
			{
			GameController.TheDMG.DoneWithDebris(GameController.EnemyTypeDebris[GameController.PoolEnemyType[I]]);
			GameController.EnemyTypeDebris[GameController.PoolEnemyType[I]]=-1;
			}			
		GameController.PoolEnemyType[I]=-1;
		}
	}}	

// The cleanup runs once, after the loop, between the two memory reports.
GBCScript.GBC();

GBCScript.DisplayMemory("all but B");	
}

// ---------------------------------------------
// ---------------------------------------------
// ---------------------------------------------
// INSERTION ENEMY INSIDE THE POOL
public static int Add_EnemyPool(int index, short type, int nb, bool withdebris)
{	
// Fills nb consecutive pool slots from index with the given type and returns the next free index,
// so calls can be chained. For example, index 0 and nb 3 fill slots 0, 1 and 2 and return 3. If nb
// is 0 or less, nothing changes and index comes back unchanged.
for(;nb>0;nb--)
	{
	// The type is stored before the instance exists, and Delete_AllEnemyPoolBut reads it to decide
	// what to remove.
	GameController.PoolEnemyType[index]=type;
	switch(type)
		{
		case 0: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("SharkPrefab"),
								Vector3.zero,Quaternion.identity); break;
		case 1: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("MantaPrefab"),
								Vector3.zero,Quaternion.identity); break;
		case 2: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("CrabPrefab"),
								Vector3.zero,Quaternion.identity); break;
		case 3: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("SfBigShip"),
								Vector3.zero,Quaternion.identity); break;
		case 4: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("SfHover"),
								Vector3.zero,Quaternion.identity); break;
		case 5: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("SfShip1"),
								Vector3.zero,Quaternion.identity); break;
		case 6: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("RaptorPrefab"),
								Vector3.zero,Quaternion.identity); break;
		case 7: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("TrooperPrefab"),
								Vector3.zero,Quaternion.identity); break;								
		case 8: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("CrawlerPrefab"),
								Vector3.zero,Quaternion.identity); break;
		case 9: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("MechPrefab"),
								Vector3.zero,Quaternion.identity); break;
		case 10: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("RaptorPrefab2"),
								Vector3.zero,Quaternion.identity); break;
		case 11: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("Trooper2Prefab"),
								Vector3.zero,Quaternion.identity); break;

		case 12: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("Boss02Prefab"),
								Vector3.zero,Quaternion.identity); break;
		
		case 13: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("EnemyBallPrefab"),
								Vector3.zero,Quaternion.identity); break;
		
		case 14: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("HelicoPrefab"),
								Vector3.zero,Quaternion.identity); break;

		case 15: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("DogPrefab"),
								Vector3.zero,Quaternion.identity); break;

		case 16: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("MechCityPrefab"),
								Vector3.zero,Quaternion.identity); break;

		case 17: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("Boss01Prefab"),
								Vector3.zero,Quaternion.identity); break;

		case 18: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("MonsterTrollPrefab"),
		Vector3.zero,Quaternion.identity); break;

		case 19: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("GargoylePrefab"),
		Vector3.zero,Quaternion.identity); break;

		case 20: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("DragonPrefab"),
		Vector3.zero,Quaternion.identity); break;

		case 21: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("L3Fighter12Prefab"),
		Vector3.zero,Quaternion.identity); break;

		case 22: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("L3Bomber02Prefab"),
		Vector3.zero,Quaternion.identity); break;

		case 23: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("Chimera2_Jungle_Prefab"),
		Vector3.zero,Quaternion.identity); break;

		case 24: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("WurmPrefab"),
		Vector3.zero,Quaternion.identity); break;

		case 25: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("Wurm2Prefab"),
		Vector3.zero,Quaternion.identity); break;

		case 26: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("Boss3Prefab"),
		Vector3.zero,Quaternion.identity); break;

		case 27: GameController.PoolEnemy[index]=(GameObject)GameObject.Instantiate(Resources.Load("KnightPrefab"),
		Vector3.zero,Quaternion.identity); break;
		}
		
		
	// Each type gets at most one debris mesh, built from its first instance's transform. If
	// withdebris is false, the handle stays -1, and a later call with withdebris true can still
	// build it.
	if(GameController.EnemyTypeDebris[type]<0)
		{		
		if(withdebris)
			{
			GameController.EnemyTypeDebris[type]=GameController.TheDMG.GenerateDebris(GameController.PoolEnemy[index].transform,3,null);			
			}
		}
		
	// Enemies sit inactive in the pool until the level activates them.
	GameController.PoolEnemy[index].SetActiveRecursively(false);
	index++;
	}
	
return index;
}

// ---------------------------------------------
public static void SetGroundZone(int start,int end,int checkpoint, int numero)
{
// MustBeOnGround changes which explosions emit heat waves in InsertNewExplo.
MustBeOnGround=true;

GroundZoneStart=start;
GroundZoneEnd=end;
GroundZoneCheckPoint=checkpoint;
GroundNumero=numero;

// Only J_Level values 10 to 50 in steps of 10 wake a level script's ground section. Any other
// level just stores the zone.
if(GameController.J_Level==10) level1script.WakeUpGroundLevel(numero);
if(GameController.J_Level==20) level2script.WakeUpGroundLevel(numero);
if(GameController.J_Level==30) level3script.WakeUpGroundLevel(numero);
if(GameController.J_Level==40) level4script.WakeUpGroundLevel(numero);
if(GameController.J_Level==50) level5script.WakeUpGroundLevel(numero);

}


// ---------------------------------------------
public static void UpdateGroundZone(int start,int end,int checkpoint)
{
// Moves the zone bounds without touching MustBeOnGround or waking a level script, so it only makes
// sense after SetGroundZone.
GroundZoneStart=start;
GroundZoneEnd=end;
GroundZoneCheckPoint=checkpoint;
}

}
