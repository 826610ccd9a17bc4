/*
 * Sets up level 4. init builds the lighting, terrain, sky, background planets, enemy pools and
 * pooled projectiles, and all of these live in GameController's shared state.
 * WarmUpStaticAndDynamicLevel then creates one inactive instance for each tagged level object and
 * records which DynamicObject slot each entry owns. WakeUpStaticLevel is called repeatedly as the
 * hero progresses and activates those instances in array order. init must load L4Crystal and
 * DefTurret before the warm-up reads them, and both wake-up methods depend on the index tables the
 * warm-up fills.
 */
using UnityEngine;

public static class level4script
	{
	
		//-------------------------------------------------------------------------------------------------------
		private static void WarmUpStaticAndDynamicLevel()
		{
		GameObject	NewObject;
		
		int Debrisnumber;
		int i;
			int NbStaticAndDynamicTagged;

			// The last entry is left out of the count. With 101 entries, 100 are instantiated, and
			// the extra one is only read by the loop condition in WakeUpStaticLevel.
			NbStaticAndDynamicTagged = GameController.CurrentStaticAndDynamic.GetLength(0);NbStaticAndDynamicTagged--;

			// table containing references & indexes
			GameController.StaticAndDynamicReferenceIndex = new int[NbStaticAndDynamicTagged];

			// Indexed by itemId with 256 slots, and -1 means no debris generator has been created
			// yet for that item type.
			GameController.DebrisGeneratorIndex = new int[256];
			for(i=0;i<256;i++) GameController.DebrisGeneratorIndex[i] = -1;
			GameController.TotalStaticDynamic = NbStaticAndDynamicTagged;
			for(i=0;i<NbStaticAndDynamicTagged;i++)
				{
				NewObject = null;

				// An entry stays at -1 when its itemId has no case below, and both wake-up paths
				// then see it as having no instance.
				GameController.StaticAndDynamicReferenceIndex[i] = -1;
				Debrisnumber = 0;
				// Items 1, 2, 7, 11, 12 and 13 get 3 debris pieces. Cases 2 and 4 use prefabs that
				// init loads beforehand, so they are null if that ordering breaks.
				switch(GameController.CurrentStaticAndDynamic[i].itemId)
					{
					case(0):
						NewObject = (GameObject)Resources.Load("BigAntennaPrefab");
						break;

					case(1):
						NewObject = (GameObject)Resources.Load("Crystal2Prefab");
						Debrisnumber = 3;
						break;
					case(2):
						NewObject = GameController.L4Crystal;
						Debrisnumber = 3;
						break;
					case(3):
						NewObject = (GameObject)Resources.Load("DefTowerPrefab");
						break;
					case(4):
						NewObject = GameController.DefTurret;
						break;
					case(5):
						NewObject =  (GameObject)Resources.Load("Geyser1Prefab");
						break;
					case(6):
						NewObject =  (GameObject)Resources.Load("Geyser2Prefab");
						break;
					case(7):
						NewObject =  (GameObject)Resources.Load("LaserTurretPrefab");
						Debrisnumber = 3;
						break;
					case(8):
						NewObject =  (GameObject)Resources.Load("LavaRock1Prefab");
						break;
					case(9):
						NewObject =  (GameObject)Resources.Load("LavaRock2Prefab");
						break;
					case(10):
						NewObject =  (GameObject)Resources.Load("LavaRock6Prefab");
						break;
					case(11):
						NewObject =  (GameObject)Resources.Load("PowerPlantPrefab");
						Debrisnumber = 3;
						break;
					case(12):
						NewObject =  (GameObject)Resources.Load("SmallTowerGrPrefab");
						Debrisnumber = 3;
						break;
					case(13):
						NewObject =  (GameObject)Resources.Load("ThunderDomePrefab");
						Debrisnumber = 3;
						break;

					case(14):
						NewObject =  (GameObject)Resources.Load("CavelightPrefab");
						break;

					}
				if(NewObject != null)
				 	{
					// Post-increment takes the next free slot of the shared DynamicObject array,
					// so later allocations in init continue after these objects.
					GameController.StaticAndDynamicReferenceIndex[i] = GameController.NbDynamicObject++;
					GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]] = 
						(GameObject)Object.Instantiate(NewObject,GameController.CurrentStaticAndDynamic[i].position, GameController.CurrentStaticAndDynamic[i].rotation);
					GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]].transform.localScale = GameController.CurrentStaticAndDynamic[i].scaling;

					// Only the first instance of each debris-capable itemId creates a generator.
					// Later instances of the same type reuse its index through
					// DebrisGeneratorIndex.
					if(Debrisnumber > 0 && GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[i].itemId] < 0)
						{
						GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[i].itemId] = GameController.TheDMG.GenerateDebris(GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]].transform, Debrisnumber, null);
						}
											
					// Instances stay inactive until WakeUpStaticLevel reaches their entry.
					GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]].SetActiveRecursively(false);
					}
				}
			}
	//-------------------------------------------------------------------------------------------------------
		public static void WakeUpStaticLevel( )
		{
			// Each entry's threshold is startingPercentage*1000, so 0.25 fires at progression 250.
			// The loop stops at the first entry whose threshold is not yet met, which makes later
			// entries wait even if their own thresholds are lower.
			for(; GameController.Heros_Progression >= GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].startingPercentage*1000; GameController.CurrentProgressionStaticDynamic++)
			{
				GameObject NewObject;
				// When the counter equals TotalStaticDynamic, the condition above has already read
				// that extra final entry. Returning here keeps the reference-index lookup inside
				// its array.
				if(GameController.CurrentProgressionStaticDynamic == GameController.TotalStaticDynamic){return;}

				// Entries with a nonzero spawnGround are skipped, but the counter still moves past
				// them, so this method never activates them.
				if(GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].spawnGround == 0)
				{
				if(GameController.StaticAndDynamicReferenceIndex[GameController.CurrentProgressionStaticDynamic] >= 0)
				{
					NewObject = GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[GameController.CurrentProgressionStaticDynamic]];
					// Every case activates the object before calling Init. Init gets the entry
					// index and the shared debris generator index for the item type, which is -1
					// for types without debris.
					switch(GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId)
						{
						case(0):
						case(3):
							StaticOBJOnlyScript mStaticOBJOnlyScript = NewObject.GetComponent<StaticOBJOnlyScript>();
							NewObject.SetActiveRecursively(true);
							mStaticOBJOnlyScript.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);

							break;
						
						case(4):
							BigTourelleScript mBigTourelleScript = NewObject.GetComponent<BigTourelleScript>();
							NewObject.SetActiveRecursively(true);
							mBigTourelleScript.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
							break;
						
						case(5):
						case(6):
							GeyserScript mGeyserScript = NewObject.GetComponent<GeyserScript>();
							NewObject.SetActiveRecursively(true);
							mGeyserScript.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
							break;
						
						case(14):
							CaveLightScript mCaveLightScript = NewObject.GetComponent<CaveLightScript>();
							NewObject.SetActiveRecursively(true);
							mCaveLightScript.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
							break;

						case(7):

							LaserLauncherScript mLaserLauncherScript = NewObject.GetComponent<LaserLauncherScript>();
							NewObject.SetActiveRecursively(true);
							mLaserLauncherScript.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
							break;
						
						case(1):
						case(2):
						case(8):
						case(9):
						case(10):
						case(11):
						case(12):
						case(13):
							RockScript mRockScript = NewObject.GetComponent<RockScript>();
							NewObject.SetActiveRecursively(true);
							mRockScript.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
							break;
						}
					}
				}
			}
		}

		//-------------------------------------------------------------------------------------------------------
		public static void WakeUpGroundLevel(int ground)
		{
			// Scans every warmed-up entry regardless of progression and selects by spawnGround
			// only.
			for(int i = 0; i < GameController.TotalStaticDynamic; i++)
			{
				if(GameController.CurrentStaticAndDynamic[i].spawnGround == ground)
				{
					GameObject NewObject;
					NewObject = GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]];
					switch(GameController.CurrentStaticAndDynamic[i].itemId)
						{
						case(2):

						break;
						}
				}
			}

		}

	
//-------------------------------------------------------------------------------------------------------
		public static void init()
			{
			RenderSettings.ambientLight = new Color(0.32f,0.19f,0.19f,1f);
			// Sets the current value and the stored reset value to the same amount.
			GameController.Heros_TimeLeft = GameController.Heros_TimeLeftRom = 1500000;
		

			// A 256*64 byte buffer is filled by the native call for level 4 and then handed to the
			// path manager.
			byte[] btab  = new byte[256*64];
			NativeCalls.InitHeroEnergyFcn(4,ref btab);
			GameController.pathManager = new LevelPathManager(btab, 1.0f);

			// Both prefabs must be assigned before WarmUpStaticAndDynamicLevel below, because
			// cases 2 and 4 there read them.
			GameController.L4Crystal = 	(GameObject)Resources.Load("CrystalPrefab");
			GameController.DefTurret = 	(GameObject)Resources.Load("DefTurretPrefab");

			GameController.TheTerrain = (GameObject)Object.Instantiate(Resources.Load("LV4Geometry"),Vector3.zero, Quaternion.identity);
			GameController.TheTerrainScript = GameController.TheTerrain.GetComponent<TerrainScript>();

			GameController.InsertGroundGate();
			GameController.TheTerrainScript.SetDetailScale( 24, false );

			GameController.InsertDynamic( (GameObject)Resources.Load("CaveDoorSet"), Vector3.zero, Quaternion.identity, true );


			GameController.SkySphere = (GameObject)Object.Instantiate(Resources.Load("SkySphereLevel4"),new Vector3(0,0,0), Quaternion.Euler(0,80,0));
			// Reads the current blend-texture offset so its y is kept and only x is overridden.
			GameController.SkySphereUV  = GameController.SkySphere.renderer.material.GetTextureOffset("_BlendTex");
			GameController.SkySphereUV.x = 0.55f;
			GameController.SkyColor = GameController.SkyColorDest = new Color(0.0f,0.66f,0.885f,1);

			// Warm-up needs the data table in place, and it must run before the enemy and
			// projectile pools so its objects take the first free DynamicObject slots after
			// anything inserted earlier.
			GameController.CurrentStaticAndDynamic = level4StaticAndDynamicObjectInfo.taggedObjectInfo;
			WarmUpStaticAndDynamicLevel();

			float Ca;
			// Ca takes the values 5, 25, 45, 65 and 85, which gives five stargates at 0.05, 0.25,
			// 0.45, 0.65 and 0.85.
			for(Ca = 5.0f; Ca < 90.0f; Ca+=20.0f)
				{
				GameController.InsertStargate(Ca/100.0f);
				}


			// ************************************SpritePlanet**********************************

			SpriteRenderer.RenderingParameters[]  sprPlanetRenderingParameters = new SpriteRenderer.RenderingParameters[1];
			sprPlanetRenderingParameters[0].blending = SpriteRenderer.Blending.Alpha;
			sprPlanetRenderingParameters[0].renderQueue = 2002;
			sprPlanetRenderingParameters[0].autoResetList = false;
			
			GameController.SpritePlanet = GameController.TheCamera.AddComponent<SpriteRenderer>();
			GameController.SpritePlanet.Initialize(SpriteRenderer.CameraType.CameraType3DCameraSpace, 4, sprPlanetRenderingParameters, 2);

			GameController.SpritePlanet.AddInfo(planets0SpriteInfo.spriteInfo,new Texture2D[1]{GameController.GCO.planetlevel0});
			GameController.SpritePlanet.SetRenderingParametersIndex(0);

			//y needs to be 5% of total vector

			Ca = 30;
			Quaternion Qu;
	
			Vector3 VectI;
			// Four planets are placed around the vertical axis starting at 30 degrees. Each one's
			// y is 0.05 to 0.25 before normalizing, then the direction is scaled to a distance of
			// 7500 to 15000.
			for(int i = 0; i < 4; i++)
				{
				Qu = Quaternion.AngleAxis ( Ca ,Vector3.up);
				VectI = Qu * Vector3.forward;
				VectI.y = Random.value*0.2f;
				VectI.y += 0.05f;
				VectI.Normalize();

				//distance de la camera
				float dist = Random.value;dist = 0.5f + dist*0.5f;dist *= 15000;
				VectI *= dist;
				// Each step advances the angle by 40 to 80 degrees, so the four planets spread
				// over at most about 240 degrees past the start.
				Ca = Ca + (20.0f + 20.0f * Random.value) * 2;

				// The sprite index cycles 1, 2, 3, 1 across the four planets.
				GameController.SpritePlanet.Insert3DSpriteCameraSpace(VectI,new Vector3(8,8,1),new Color(0.5f,1,1,0.5f),1+i%3);
				}
			
			//***************************************************

			int poolIndex = 0;
			// Each call returns the next pool index, which is passed on to the following call.
			// Reordering these calls shifts every later pool's index.
			poolIndex = GameController.Add_EnemyPool(poolIndex,0,8,true);

			poolIndex = GameController.Add_EnemyPool(poolIndex,1,8,true);

			poolIndex = GameController.Add_EnemyPool(poolIndex,2,8,true);

			// helicopter
			poolIndex = GameController.Add_EnemyPool(poolIndex,6,4,false);
			
			// Karma Bot
			poolIndex = GameController.Add_EnemyPool(poolIndex,18,4,false);

			// CaveBot
			poolIndex = GameController.Add_EnemyPool(poolIndex,8,4,false);

			// CaveBot2
			poolIndex = GameController.Add_EnemyPool(poolIndex,19,4,false);

			// TowerBot
			poolIndex = GameController.Add_EnemyPool(poolIndex,10,4,false);

			// boss monitor1
			poolIndex = GameController.Add_EnemyPool(poolIndex,20,1,false);


			// Marks the first of 16 consecutive lava-ball slots, so other code can reach them from
			// this base index.
			GameController.IndexAsteroid = GameController.NbDynamicObject;
			for(int i = 0; i < 16; i++)
			{
				GameController.DynamicObject[GameController.NbDynamicObject] = (GameObject)Object.Instantiate((GameObject)Resources.Load("LavaBall"), new Vector3(0,0,0), Quaternion.identity);
				if(i == 0)
					{
					// Only the first lava ball creates a debris generator, and its index is shared
					// through AsteroidDebris.
					GameController.AsteroidDebris = GameController.TheDMG.GenerateDebris(GameController.DynamicObject[GameController.NbDynamicObject].transform, 3, null);
					}
										
				GameController.DynamicObject[GameController.NbDynamicObject++].SetActiveRecursively(false);}

			// Eight boss missiles occupy the slots right after the lava balls, starting at this
			// index.
			GameController.IndexBoss1Missile = GameController.NbDynamicObject;
			for(int i = 0; i < 8; i++)
			{
				GameController.DynamicObject[GameController.NbDynamicObject] = (GameObject)Object.Instantiate(Resources.Load("BossMissilePrefab"), new Vector3(0,0,0), Quaternion.identity);
				GameController.DynamicObject[GameController.NbDynamicObject++].SetActiveRecursively(false);
			}

			GameController.MainLight.light.color = new Color(0.627451f, 0.3372549f, 0.27058825f, 1.0f);		
			GameController.MainLight.transform.rotation = Quaternion.Euler(0, 100, 0);
			GameController.MainLightIntensity = GameController.MainLightIntensityTarget = 1.0f;


			GameController.CendreSystem = (GameObject)Object.Instantiate(Resources.Load("CendrePrefab"), Vector3.zero, Quaternion.identity);
			GameController.CendreSystem.renderer.sharedMaterial.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f);
			// Fog parameters are registered here, but fog itself starts disabled.
			GameController.RegisterFOG( 0, 999, 0, 30000, 0, 30000, 16, 16, 64);
			GameController.EnableFog = false;
		}

	}
