/*
 * Sets up level five and then brings its placed objects to life as the hero moves forward. init
 * lights the scene and sets the hero timer. It fills a 128 by 128 byte grid through a native call
 * and hands it to a new path manager. It then loads the terrain, the sky and the distant planet
 * sprites, creates pools of prefab instances and registers fog bands. WarmUpStaticAndDynamicLevel
 * walks the level's placement table once, creating one inactive object for each recognised entry
 * and recording its DynamicObject slot. During play, WakeUpStaticLevel moves a cursor through that
 * same table and activates each preloaded object once the hero's progression reaches it. All
 * shared state sits in static GameController fields, so init must have run before
 * WakeUpStaticLevel reads the slot map.
 */
using UnityEngine;

public static class level5script
{	
	
	/// <summary>
	/// Builds the whole level in one pass. The steps that append to GameController.DynamicObject
	/// run in a fixed order, so each block gets its slots from the current NbDynamicObject counter:
	/// first the WarmUp objects, then the raylights, hero ice, boss missiles, mines and buggy.
	/// </summary>
	public static void init() 
	{	

			// The RGB channels are divided by 256, giving a dim blue-grey ambient of about 0.0625,
			// 0.076 and 0.086.
			RenderSettings.ambientLight = new Color(16.0f/256.0f, 19.5f/256.0f, 22.0f/256.0f, 1);

				
		// Both the running value and the value kept in Heros_TimeLeftRom start at 1500*1000 =
		// 1,500,000.
		GameController.Heros_TimeLeft = GameController.Heros_TimeLeftRom = 1500*1000;
		
		// The native call fills this 128*128 = 16384 byte buffer for level 5 through the ref
		// parameter. The path manager is then built from that filled buffer, so the call has to
		// happen first.
		byte[] temp = new byte[128*128] ;	
		NativeCalls.InitHeroEnergyFcn(5, ref temp) ;	
		GameController.pathManager = new LevelPathManager(temp, 1.0f) ;	

	
		GameController.DefTurret			= (GameObject)Resources.Load("DefTurretPrefab"	);		
		
		
	
		GameController.L5AlienDeco01 			= (GameObject)Resources.Load("AlienDeco01Prefab"			);
		
		GameController.L5BlueStone				= (GameObject)Resources.Load("BlueStonePrefab"				);
		GameController.L5Base01					= (GameObject)Resources.Load("L5Base01Prefab"				);
		GameController.L5Base05					= (GameObject)Resources.Load("L5Base05Prefab"				);
		GameController.L5Base07					= (GameObject)Resources.Load("L5Base07Prefab"				);		
		GameController.L5Base08					= (GameObject)Resources.Load("L5Base08Prefab"				);
		GameController.L5Castle					= (GameObject)Resources.Load("L5CastlePrefab"				);
		GameController.L5SkateBlock				= (GameObject)Resources.Load("SkateBlockPrefab"				);
		GameController.L5SkateRing				= (GameObject)Resources.Load("SkateRingPrefab"				);
		
		
		
		// The terrain is instantiated at the origin. Its TerrainScript is cached because
		// SetDetailScale below calls it.
		GameController.TheTerrain = (GameObject)GameObject.Instantiate(Resources.Load("LV5Geometry"),Vector3.zero, Quaternion.identity);
		GameController.TheTerrainScript = GameController.TheTerrain.GetComponent<TerrainScript>();


		GameController.InsertDynamic(	(GameObject)Resources.Load("HPipeDoorSet1Prefab")			, new Vector3 (0.0f, 0.0f, 0.0f),Quaternion.identity, true ); // 0
		
		GameController.InsertGroundGate();
		
		// set the terrain details scale
		GameController.TheTerrainScript.SetDetailScale(24.0f, false);


		// The sky sphere is turned 80 degrees about Y.
		GameController.SkySphere = (GameObject)Object.Instantiate(Resources.Load("SkySphereLevel5"), new Vector3 (0.0f, 0.0f, 0.0f), Quaternion.Euler(0.0f, 80.0f, 0.0f));
		// The current _BlendTex offset is read and its x is replaced with 0.55, while y keeps the
		// material's value. The result is only stored in SkySphereUV and is not written back to
		// the material here.
		GameController.SkySphereUV   = GameController.SkySphere.renderer.material.GetTextureOffset("_BlendTex");
		GameController.SkySphereUV.x = 0.55f;

		GameController.SkyColor = GameController.SkyColorDest = new Color(1.0f,1.0f,1.0f,1.0f);
		
		
		// There is a single rendering parameter set with alpha blending, render queue 2002 and
		// autoResetList off. It is selected below with SetRenderingParametersIndex(0).
		SpriteRenderer.RenderingParameters[] pp = new SpriteRenderer.RenderingParameters[1];

		pp[0].blending 		= SpriteRenderer.Blending.Alpha;
		pp[0].renderQueue 	= 2000+2;
		pp[0].autoResetList = false;		
				
		// The planet sprite renderer is a component added to the camera and set up for
		// camera-space 3D sprites. Its sprite info comes from planets0SpriteInfo and the
		// planetlevel0 asset.
		GameController.SpritePlanet = GameController.TheCamera.AddComponent<SpriteRenderer>();
		GameController.SpritePlanet.Initialize(SpriteRenderer.CameraType.CameraType3DCameraSpace, 4, pp, 2);
		
		GameController.SpritePlanet.AddInfo(planets0SpriteInfo.spriteInfo, GameController.GCO.planetlevel0);

		GameController.SpritePlanet.SetRenderingParametersIndex(0);
		
		// Places four planet sprites on a rough arc around the camera. Each one starts from
		// forward turned angleOffset degrees about up and gets a random height. After that, each
		// next angle moves on by a random 40 to 80 degrees.
		float angleOffset =  30f;
		Quaternion ba;
		Vector3 pos;
		int k;
		float dd;
		for(k = 0 ; k < 4 ; k++)
		{
			ba = Quaternion.AngleAxis(angleOffset, Vector3.up);	
			pos = ba * Vector3.forward;
			// Before normalising, y lies in the range [0.05, 0.25). Take k=0 and random 0.5: the
			// direction (0.5, 0, 0.866) at 30 degrees becomes (0.5, 0.15, 0.866), which is then
			// normalised.
			pos.y =  Random.value * 0.2f;
			pos.y += 0.05f;
			pos.Normalize();
			
			// The distance is scaled into [7500, 15000). A random value of 0.5 gives (0.5 + 0.25)
			// * 15000 = 11250 units.
			dd = Random.value;
			dd = 0.5f+ dd * 0.5f;
			dd *= 15000.0f;
			pos *= dd;
	
			angleOffset += (20.0f + 20.0f*Random.value)*2.0f;
			
			// The last argument of Insert3DSpriteCameraSpace is 3 for even k (planets 0 and 2) and
			// 1 for odd k (planets 1 and 3).
			int odd = k & 1;
			if(odd == 0)
				odd = 3;
			else
				odd = 1;
			// normal 
			GameController.SpritePlanet.Insert3DSpriteCameraSpace( pos,new Vector3(8, 8, 1), new Color(0.6f,0.6f,1.0f,1.0f),odd);		
			
			
		}
				
				
		
		// The table has to be assigned before WarmUp, which sizes its arrays from it.
		// WakeUpStaticLevel later walks the same table.
		GameController.CurrentStaticAndDynamic	= level5StaticAndDynamicObjectInfo.taggedObjectInfo ;
		WarmUpStaticAndDynamicLevel() ;
		
		float start;
		bool pass;
		// start takes the values 5, 25, 45, 65 and 85. Values from 53 to 100 are skipped, so
		// stargates are inserted only at 0.05, 0.25 and 0.45.
		for(start = 5.0f ; start < 90.0f ; start += 20.0f)
		{
			
			// spawn stargate , ..
			pass = false;
			if( (start >= 53.0f)&&(start <= 100.0f))
				pass = true;
				
			if(pass == false)
				GameController.InsertStargate(start/100.0f);
		}

		

		// Each Add_EnemyPool call takes the index returned by the one before it. Reordering or
		// removing a call therefore shifts the start index of every pool after it.
		int start_index=0 ;

		start_index = GameController.Add_EnemyPool(start_index, 3, 8	, true );
		start_index = GameController.Add_EnemyPool(start_index, 4, 8	, true );
		start_index = GameController.Add_EnemyPool(start_index, 5, 8	, true );
		start_index = GameController.Add_EnemyPool(start_index, 7, 4	, false );
		start_index = GameController.Add_EnemyPool(start_index, 11, 4	, false );
		start_index = GameController.Add_EnemyPool(start_index, 23, 4	, false );		
		start_index = GameController.Add_EnemyPool(start_index, 24, 4	, false );
		start_index = GameController.Add_EnemyPool(start_index, 25, 4	, false );
		start_index = GameController.Add_EnemyPool(start_index, 10, 4	, false );
		start_index = GameController.Add_EnemyPool(start_index, 13, 4	, true );
		start_index = GameController.Add_EnemyPool(start_index, 27, 1	, false );
		
		

		
		// Each Index field records where its block starts before the block is appended. Code that
		// uses IndexRaylight can rely on 8 contiguous raylight slots starting there. Each instance
		// is created and then deactivated at once.
		GameController.IndexRaylight = GameController.NbDynamicObject ;
		int i;
		// 8 Raylight
		for( i = 0 ; i < 8 ; i++)
		{
			GameController.DynamicObject[GameController.NbDynamicObject] = (GameObject)Object.Instantiate(GameController.GCO.RaylightPrefab, Vector3.zero, Quaternion.identity);
			GameController.DynamicObject[GameController.NbDynamicObject++].SetActiveRecursively(false);
		}
		
		GameController.IndexHeroIce = GameController.NbDynamicObject ;
		// 1 HeroIce
		for( i = 0 ; i < 1 ; i++)
		{
			GameController.DynamicObject[GameController.NbDynamicObject] = (GameObject)Object.Instantiate(((GameObject)Resources.Load("HeroIcePrefab")), Vector3.zero, Quaternion.identity);
			if(i == 0)
			{
				// Debris is generated only from the first instance, with value 5, and the result
				// is kept in HeroIceDebris.
				GameController.HeroIceDebris	= GameController.TheDMG.GenerateDebris(GameController.DynamicObject[GameController.NbDynamicObject].transform, 5 , null); 
			}
			GameController.DynamicObject[GameController.NbDynamicObject++].SetActiveRecursively(false);
		}
		
		GameController.IndexBoss1Missile = GameController.NbDynamicObject ;
		//  8 Boss1Missile
		for( i = 0 ; i < 8 ; i++)
		{
			GameController.DynamicObject[GameController.NbDynamicObject] = (GameObject)Object.Instantiate(Resources.Load("BossMissilePrefab"), Vector3.zero, Quaternion.identity);
			GameController.DynamicObject[GameController.NbDynamicObject++].SetActiveRecursively(false);
		}
		
		GameController.IndexMine = GameController.NbDynamicObject ;
		// x mines
		for( i = 0 ; i < 16 ; i++)
		{
			GameController.DynamicObject[GameController.NbDynamicObject] = (GameObject)Object.Instantiate(((GameObject)Resources.Load("EnemyMinePrefab")), Vector3.zero, Quaternion.identity);
			if(i == 0)
			{
				// Of the 16 mines, only the first one generates debris, with value 3, and that
				// result is shared through MineDebris.
				GameController.MineDebris		= GameController.TheDMG.GenerateDebris(GameController.DynamicObject[GameController.NbDynamicObject].transform, 3 , null);
			}
			GameController.DynamicObject[GameController.NbDynamicObject++].SetActiveRecursively(false);
		}	
		
		// The buggy takes exactly one slot, created from SkatePrefab.
		GameController.IndexBuggy = GameController.NbDynamicObject ;
		//  buggy
		GameController.DynamicObject[GameController.NbDynamicObject] = (GameObject)Object.Instantiate(Resources.Load("SkatePrefab"), Vector3.zero, Quaternion.identity);
		GameController.DynamicObject[GameController.NbDynamicObject++].SetActiveRecursively(false);
		
			

		// light settings.
		GameController.MainLight.light.color = new Color(1.0f,1.0f,1.0f,1.0f); 			
		GameController.MainLight.transform.rotation = Quaternion.Euler(45.0f,300.0f,190.0f);	
		GameController.MainLightIntensity = GameController.MainLightIntensityTarget = 0.8f;							
		
		// set the fog...		
		GameController.RegisterFOG(0     ,535   , 2000,8000 , 2000,8000 , 18,27,46);
		// The five ranges 0-535, 536-537, 538-939, 940-990 and 991-999 join end to end with no
		// gaps. The middle bands shorten the second far distance to 6000 and switch the colour to
		// black, and the last two return to 18, 27, 46.
		GameController.RegisterFOG(536	,537   , 2000,8000 , 2000,6000 ,  0, 0, 0);
		GameController.RegisterFOG(538  ,939   , 2000,6000 , 2000,6000 ,  0, 0, 0);
		GameController.RegisterFOG(940	,990   , 2000,6000 , 2000,8000 , 18,27,46);	
		GameController.RegisterFOG(991	,999   , 2000,8000 , 2000,8000 , 18,27,46);	
		
		// Fog is enabled only when TegraMode is set. Otherwise the bands above are registered but
		// fog stays off.
		GameController.EnableFog = GameController.TegraMode;
		
		GameController.SkateBlocUV = Vector2.zero;		

	}


	/// <summary>
	/// Turns each entry of CurrentStaticAndDynamic into an inactive instance.
	/// StaticAndDynamicReferenceIndex maps each entry index to its DynamicObject slot and stays -1
	/// for unrecognised item ids. DebrisGeneratorIndex is keyed by item id.
	/// </summary>
	private static void WarmUpStaticAndDynamicLevel()
	{
		
		GameObject go;
		int flags;

		int length		= GameController.CurrentStaticAndDynamic.Length;
		// The last table entry is left out and gets no instance. WakeUpStaticLevel still reads
		// that entry's startingPercentage when its cursor equals TotalStaticDynamic, before it
		// returns.
		length --;
		
		GameController.StaticAndDynamicReferenceIndex = new int[length];
		// The 400 slots all start at -1, which means no debris generator has been made yet for
		// that item id.
		GameController.DebrisGeneratorIndex = new int[400];
		int i ;
		for(i = 0 ; i < 400 ; i ++)
			GameController.DebrisGeneratorIndex[i] = -1;
		
		GameController.TotalStaticDynamic	= length;

		for(i = 0 ; i < length ; i ++)
		{
			go = null;
			GameController.StaticAndDynamicReferenceIndex[i] = -1;
			// flags stays 0 for item ids that produce no debris. The values 5 and 3 are passed
			// straight to GenerateDebris.
			flags = 0;
			switch( GameController.CurrentStaticAndDynamic[i].itemId)
			{
				case 0 	: go 								= GameController.L5AlienDeco01; 					flags = 5;				break;
				case 1 	: go 								= (GameObject)Resources.Load("AlienDeco02Prefab"			); 	flags = 5;				break;
				case 2	: go 								= GameController.L5BlueStone; 						flags = 5;				break;
				case 3	: go  								= (GameObject)Resources.Load("CannonPolePrefab"				); 								break;
				case 4 	: go  								= (GameObject)Resources.Load("Curve01Prefab"				);								break;
				case 5 	: go  								= (GameObject)Resources.Load("Curve02Prefab"				);								break;
				case 6 	: go  								= (GameObject)Resources.Load("Curve03Prefab"				);								break;
				case 7 	: go  								= (GameObject)Resources.Load("Curve04Prefab"				);								break;
				case 8	: go  								= (GameObject)Resources.Load("Curve05Prefab"				);								break;
				case 9 	: go  								= (GameObject)Resources.Load("Curve06Prefab"				);								break;
				case 10	: go  								= (GameObject)Resources.Load("Curve07Prefab"				);								break;
				case 11	: go  								= GameController.DefTurret; 																break;
				case 12	: go  								= GameController.L5Base01; 							flags = 5;				break;
				case 13	: go  								= (GameObject)Resources.Load("L5Base03Prefab"				); 	flags = 3;				break;
				case 14	: go  								= GameController.L5Base05; 							flags = 3;				break;
				case 15	: go  								= (GameObject)Resources.Load("L5Base06Prefab"				); 								break;
				case 16	: go  								= GameController.L5Base07; 							flags = 5;				break;
				case 17	: go  								= GameController.L5Base08; 							flags = 3;				break;
				case 18	: go  								= (GameObject)Resources.Load("L5CTower01Prefab"				);	flags = 3;				break;
				case 19	: go  								= (GameObject)Resources.Load("L5CTower03Prefab"				);	flags = 3;				break;
				case 20	: go  								= (GameObject)Resources.Load("L5CastleDecoPrefab"			); 								break;
				case 21	: go  								= GameController.L5Castle; 																break;
				case 22	: go  								= (GameObject)Resources.Load("L5CastleRingPrefab"			); 								break;
				case 23	: go  								= (GameObject)Resources.Load("L5FThrower01Prefab"			); 	flags = 3;				break;
				case 24	: go  								= (GameObject)Resources.Load("L5Rock1Prefab"				); 								break;
				case 25	: go  								= (GameObject)Resources.Load("L5Rock2Prefab"				);								break;
				case 26	: go  								= (GameObject)Resources.Load("L5Rock3Prefab"				);								break;
				case 27	: go  								= (GameObject)Resources.Load("L5Rock4Prefab"				); 								break;
				case 28	: go  								= (GameObject)Resources.Load("L5Rock5Prefab"				); 								break;
				case 29	: go  								= (GameObject)Resources.Load("L5Rock6Prefab"				); 								break;
				case 30	: go  								= (GameObject)Resources.Load("L5Tower01Prefab"				); 	flags = 5;				break;
				case 31	: go  								= (GameObject)Resources.Load("L5Tower02Prefab"				); 	flags = 5;				break;
				case 32	: go  								= (GameObject)Resources.Load("L5Tower03Prefab"				); 	flags = 5;				break;
				case 33	: go  								= (GameObject)Resources.Load("L5Turret04Prefab"				);	flags = 3;				break;
				case 34	: go  								= (GameObject)Resources.Load("L5Turret08Prefab"				);	flags = 3;				break;
				case 35	: go  								= (GameObject)Resources.Load("LightPolePrefab"				); 								break;
				case 36	: go  								= GameController.L5SkateBlock; 																break;
				case 37	: go  								= (GameObject)Resources.Load("SkateEnterPrefab"				);								break;
				case 38	: go  								= GameController.L5SkateRing; 																break;
			}
			
			// Item ids outside 0 to 38 leave go null. Such entries keep slot -1 and use up no
			// DynamicObject slot.
			if(go != null)
			{

				// The slot number is taken from NbDynamicObject, which is then incremented. The
				// instance uses the entry's own position, rotation and scaling.
				GameController.StaticAndDynamicReferenceIndex[i] = GameController.NbDynamicObject++;
				GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]] = (GameObject)Object.Instantiate(	go, GameController.CurrentStaticAndDynamic[i].position , GameController.CurrentStaticAndDynamic[i].rotation);		
				GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]].transform.localScale = GameController.CurrentStaticAndDynamic[i].scaling;

				
				// Only the first instance of each item id that has flags set builds a debris
				// generator. Later instances with the same id share it through
				// DebrisGeneratorIndex.
				if(	(flags > 0)&& (GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[i].itemId] < 0))
				{
					GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[i].itemId]		= GameController.TheDMG.GenerateDebris(GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]].transform, flags , null); 					
				}
				
				// The instance is left inactive until WakeUpStaticLevel activates it.
				GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]].SetActiveRecursively(false);
			}
		}

	}
	
	// wake up all static
	public static void WakeUpStaticLevel()
	{
		// Goes on activating entries while the hero's progression has reached the current entry's
		// startingPercentage times 1000. For example, an entry at 12.5 wakes once
		// Heros_Progression reaches 12500. Because it is a while loop, one call can wake several
		// entries that crossed together. The cursor CurrentProgressionStaticDynamic keeps its
		// place between calls.
		while(GameController.Heros_Progression >= GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].startingPercentage * 1000.0f)
		{
			
			// spawn enemy, pickup, static obj
			if(GameController.CurrentProgressionStaticDynamic == GameController.TotalStaticDynamic)
				return; // finish
				
			// spawn static
			if(GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].spawnGround == 0)
			{
				// Entries with a nonzero spawnGround, or with no instance (slot -1), are passed
				// over. The cursor still moves past them at the end of the loop.
				if(GameController.StaticAndDynamicReferenceIndex[GameController.CurrentProgressionStaticDynamic] >=0 )
				{
					
					bool isActive;
					GameObject NewObject;
					NewObject = GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[GameController.CurrentProgressionStaticDynamic]];
					isActive = false;
					// The item id picks which behaviour script to start. Every id from 0 to 38 is
					// covered by one of the cases. Each case activates the object and then calls
					// Init with the entry index and the id's debris generator index, which may be
					// -1 when no generator was built.
					switch(GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId)
					{
					
						// Item ids 3 to 10, 15, 20 to 22 and 36 to 38 use StaticOBJOnlyScript.
						// None of these produces debris in WarmUp, so they receive -1.
						case 3  :
						case 4  :
						case 5  :
						case 6  :
						case 7  :
						case 8  :
						case 9  :
						case 10  :
						case 15 :
						case 20 :
						case 21 :
						case 22 :
						case 36 :						
						case 37 :						
						case 38 :
						{
							StaticOBJOnlyScript StaticOBJOnlyScriptRef = NewObject.GetComponent<StaticOBJOnlyScript>();
							NewObject.SetActiveRecursively(true);
							StaticOBJOnlyScriptRef.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
						}
						break ;
						
						// The decorations, bases 01, 07 and 08, rocks and towers all share
						// RockScript.
						case 0  :
						case 1  :
						case 2  :
						case 12 :
						case 16 :
						case 17 :
						case 24 :
						case 25 :
						case 26 :
						case 27 :
						case 28 :
						case 29 :
						case 30 :
						case 31 :
						case 32 :
						{
							RockScript RockScriptRef = NewObject.GetComponent<RockScript>();
							NewObject.SetActiveRecursively(true);
							RockScriptRef.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
						}
						break;
						
						case 35 : // 1des.lights
						{
							L5LightPoleScript L5LightPoleScriptRef = NewObject.GetComponent<L5LightPoleScript>();
							NewObject.SetActiveRecursively(true);

							L5LightPoleScriptRef.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
							
						}
						break;

						
						case 18 : // 2_descender.antenna
						case 19 : // 2_descender.antenna
						{
							AntennaScript AntennaScriptRef = NewObject.GetComponent<AntennaScript>();
							NewObject.SetActiveRecursively(true);
							AntennaScriptRef.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
						}
						break;
						
						case 14 : // 2_descender.builds
						{
							BuildingScript BuildingScriptRef = NewObject.GetComponent<BuildingScript>();
							NewObject.SetActiveRecursively(true);
							BuildingScriptRef.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
						}
						break;


						case 33 : // 3.L5Shooter
						{
							L5ShooterScript L5ShooterScriptRef = NewObject.GetComponent<L5ShooterScript>();
							NewObject.SetActiveRecursively(true);
							L5ShooterScriptRef.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
						}
						break;
						
						case 34 : // 3.L5ShooterRocket
						{
							LaserLauncherScript LaserLauncherScriptRef = NewObject.GetComponent<LaserLauncherScript>();
							NewObject.SetActiveRecursively(true);
							LaserLauncherScriptRef.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
						}
						break;
						
						case 23  : // 4_scamander.L3Flamethrower
						{
							L5TunnelShooterScript L5TunnelShooterScriptRef = NewObject.GetComponent<L5TunnelShooterScript>();
							NewObject.SetActiveRecursively(true);
							L5TunnelShooterScriptRef.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
						}
						break;
						
						case 13  : // 3.BigTower
						{
							ToweLaserScript ToweLaserScriptRef = NewObject.GetComponent<ToweLaserScript>();
							NewObject.SetActiveRecursively(true);
							ToweLaserScriptRef.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
						}
						break;
						
		

						case 11 : // defTurret
						{
							BigTourelleScript BigTourelleScriptRef = NewObject.GetComponent<BigTourelleScript>();
							NewObject.SetActiveRecursively(true);
							BigTourelleScriptRef.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
						}
						break;
									
					}
				}
			}
			
			// The cursor moves on after every entry, whether or not it was activated. This stops
			// the same entry from being handled twice.
			GameController.CurrentProgressionStaticDynamic++;
		}
	}
	
	public static void WakeUpGroundLevel(int ground)
	{
   
 
	}
	
}
