/*
 * Builds level 1 and brings its placed objects to life as play goes on. init sets the lighting, a
 * 25-minute timer, the path table, terrain and sky. It then hands the level's object table to
 * WarmUpStaticAndDynamicLevel, which creates every entry up front and leaves it inactive, and
 * after that sets up enemy pools, boss missiles, a chopper, lens flare and fog. WakeUpStaticLevel
 * compares the hero's progression with each entry's starting percentage and activates entries in
 * table order. WakeUpGroundLevel activates barrels tied to a given ground number. The three
 * methods share their state through static GameController fields.
 */
using System;
using UnityEngine;

public static class level1script
{
	/// <summary>
	/// Creates one GameObject per table entry before play, so waking an entry later only needs
	/// activation and Init. The last table entry is not processed: the table length minus one
	/// becomes TotalStaticDynamic, and WakeUpStaticLevel relies on that extra entry being readable.
	/// CurrentStaticAndDynamic must be set before this runs.
	/// </summary>
	static void WarmUpStaticAndDynamicLevel()
	{
		GameObject sceneObjectForStatic;
		int debrisGeneratorType;
		
		int StaticAndDynamicLength = GameController.CurrentStaticAndDynamic.GetLength(0) - 1;
		
		// Both arrays have one slot per processed entry. DebrisGeneratorIndex is indexed by item
		// id, not by entry, so the processed entry count must exceed every item id found in the
		// table.
		GameController.StaticAndDynamicReferenceIndex = new int[StaticAndDynamicLength];
		GameController.DebrisGeneratorIndex = new int[StaticAndDynamicLength];
		
		// -1 marks an item id that has no debris generator yet.
		for(int i=0; i < StaticAndDynamicLength; i++) { GameController.DebrisGeneratorIndex[i] = -1; }
		
		GameController.TotalStaticDynamic = StaticAndDynamicLength;
		
		for(int i=0; i < StaticAndDynamicLength; i++)
		{
			sceneObjectForStatic = null;
			// An entry keeps -1 when its item id matches no case, and WakeUpStaticLevel then skips
			// it.
			GameController.StaticAndDynamicReferenceIndex[i] = -1;
			// Item ids 18, 26, 29, 30 and 31 get debris type 3 and id 20 gets type 2; 0 means no
			// generator is made.
			debrisGeneratorType = 0;
			
			switch(GameController.CurrentStaticAndDynamic[i].itemId)
			{
			case 0 :	sceneObjectForStatic = (GameObject) Resources.Load("ArcdetriomphePrefab");break;
			case 1 :	sceneObjectForStatic = (GameObject) Resources.Load("BarrelPrefab");break;
			case 2 :	sceneObjectForStatic = (GameObject) Resources.Load("BorderPrefab");break;
			case 3 :	sceneObjectForStatic = (GameObject) Resources.Load("BuildWareHouse");break;
			case 4 :	sceneObjectForStatic = (GameObject) Resources.Load("Building1a");break;
			case 5 :	sceneObjectForStatic = (GameObject) Resources.Load("Building2a");break;
			case 6 :	sceneObjectForStatic = (GameObject) Resources.Load("Building3a");break;
			case 7 :	sceneObjectForStatic = (GameObject) Resources.Load("Building4a");break;
			case 8 :	sceneObjectForStatic = (GameObject) Resources.Load("Building5a");break;
			case 9 :	sceneObjectForStatic = (GameObject) Resources.Load("Building6a");break;
			case 10 :	sceneObjectForStatic = (GameObject) Resources.Load("CableAPrefab");break;
			case 11 :	sceneObjectForStatic = (GameObject) Resources.Load("CableASPrefab");break;
			case 12 :	sceneObjectForStatic = (GameObject) Resources.Load("CableBPrefab");break;
			case 13 :	sceneObjectForStatic = (GameObject) Resources.Load("CableBSPrefab");break;
			case 14 :	sceneObjectForStatic = (GameObject) Resources.Load("DomePrefab");break;
			case 15 :	sceneObjectForStatic = (GameObject) Resources.Load("EboxPrefab");break;
			case 16 :	sceneObjectForStatic = (GameObject) Resources.Load("FountainAPrefab");break;
			case 17 :	sceneObjectForStatic = (GameObject) Resources.Load("HighwayPrefab");break;
			case 18 :	sceneObjectForStatic = (GameObject) Resources.Load("JeepPrefab");debrisGeneratorType = 3;break;
			case 19 :	sceneObjectForStatic = (GameObject) Resources.Load("ManHolePrefab");break;
			case 20 :	sceneObjectForStatic = (GameObject) Resources.Load("MissleLanchPrefab");debrisGeneratorType = 2;break;
			case 21 :	sceneObjectForStatic = (GameObject) Resources.Load("MonumentPrefab");break;
			case 22 :	sceneObjectForStatic = (GameObject) Resources.Load("PancarteHPrefab");break;
			case 23 :	sceneObjectForStatic = (GameObject) Resources.Load("PancarteVPrefab");break;
			case 24 :	sceneObjectForStatic = (GameObject) Resources.Load("PedBridgePrefab");break;
			case 25 :	sceneObjectForStatic = (GameObject) Resources.Load("RoofFencePrefab");break;
			case 26 :	sceneObjectForStatic = (GameObject) Resources.Load("TankVillePrefab");debrisGeneratorType = 3;break;
			case 27 :	sceneObjectForStatic = (GameObject) Resources.Load("TrafficLightPrefab");break;
			case 28 :	sceneObjectForStatic = (GameObject) Resources.Load("aerationPrefab");break;
			case 29 :	sceneObjectForStatic = (GameObject) Resources.Load("barrierPrefab");debrisGeneratorType = 3;break;
			case 30 :	sceneObjectForStatic = (GameObject) Resources.Load("camionPrefab");debrisGeneratorType = 3;break;
			case 31 :	sceneObjectForStatic = (GameObject) Resources.Load("carPrefab");debrisGeneratorType = 3;break;
			case 32 :	sceneObjectForStatic = (GameObject) Resources.Load("cranePrefab");break;
			case 33 :	sceneObjectForStatic = (GameObject) Resources.Load("fencePrefab");break;
			case 34 :	sceneObjectForStatic = (GameObject) Resources.Load("guardRailPrefab");break;
			case 35 :	sceneObjectForStatic = (GameObject) Resources.Load("guardRailSPrefab");break;
			case 36 :	sceneObjectForStatic = (GameObject) Resources.Load("pipelinePrefab");break;
			}
			if(sceneObjectForStatic != null)
			{
				// Claims the next DynamicObject slot and records it for this entry, which maps the
				// entry index to its scene object.
				GameController.StaticAndDynamicReferenceIndex[i] = GameController.NbDynamicObject++;
				GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]] = (GameObject) GameObject.Instantiate(sceneObjectForStatic,GameController.CurrentStaticAndDynamic[i].position , GameController.CurrentStaticAndDynamic[i].rotation);
				GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]].transform.localScale = GameController.CurrentStaticAndDynamic[i].scaling;
				
				//Create a debris generator if needed
				if((debrisGeneratorType > 0) && (GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[i].itemId] < 0))
				{
					// Only the first instance of an item id builds a generator, from its
					// transform; later entries with the same id reuse that generator index.
					GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[i].itemId] = GameController.TheDMG.GenerateDebris(GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]].transform, debrisGeneratorType, null);
				}
				// The object stays inactive until a wake-up method activates it.
				GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]].SetActiveRecursively(false);
			}
		}
	}


	/// <summary>
	/// Moves the shared cursor CurrentProgressionStaticDynamic forward while Heros_Progression has
	/// reached the current entry's startingPercentage times 1000. For example, an entry at 0.25
	/// wakes once progression is 250 or more. Entries are handled strictly in table order, so an
	/// entry whose threshold is not yet met holds back all the entries after it until a later call.
	/// The cursor lives in GameController, so across calls each entry is visited once.
	/// </summary>
	public static void WakeUpStaticLevel()
	{
		// The condition reads the entry at the cursor before the end check below. When the cursor
		// equals TotalStaticDynamic it reads the unprocessed last entry, which exists because the
		// warm-up stopped one short. The method then returns before the increment, so the cursor
		// stays at TotalStaticDynamic.
		for(; GameController.Heros_Progression >=((GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].startingPercentage) * 1000); GameController.CurrentProgressionStaticDynamic++)
		{
			if(GameController.CurrentProgressionStaticDynamic == GameController.TotalStaticDynamic) { return; }
			
			// Only entries with spawnGround 0 that got an object are woken here; the cursor still
			// moves past the others, so this method never revisits them.
			if((GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].spawnGround == 0)  && (GameController.StaticAndDynamicReferenceIndex[GameController.CurrentProgressionStaticDynamic] >=0))
			{
				GameObject obj = GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[GameController.CurrentProgressionStaticDynamic]];
				BuildingScript building;
				RockScript rock;
				MissileLauncherScript launcher;
				PannelScript pannel;

				// Each branch gets the component for its item group and activates the object
				// before calling Init. It passes the entry index and the debris generator index
				// for the item id, which is -1 when none was made.
				switch(GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId)
				{
				case 0:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 21:
				case 24:
				case 25:
				case 27:
				case 28:
				case 32:
				case 33:
				case 34:
				case 35:
				case 36:
					building = obj.GetComponent<BuildingScript>();
					obj.SetActiveRecursively(true);
					building.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
					break;

				case 18 :
					case 26 :
					case 29 :
					case 30 :
					case 31 :
						rock = obj.GetComponent<RockScript>();
						obj.SetActiveRecursively(true);
						rock.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
						break;
						case 20 :
							launcher = obj.GetComponent<MissileLauncherScript>();
							obj.SetActiveRecursively(true);
							launcher.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
							break;
							case 22 :	
								case 23 :
									pannel = obj.GetComponent<PannelScript>();
									obj.SetActiveRecursively(true);
									pannel.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
									break;
									case 19 :
										ManHoleScript manHole = obj.GetComponent<ManHoleScript>();
										obj.SetActiveRecursively(true);
										manHole.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
										break;
				}
			}
		}	
	}
	
	/// <summary>
	/// Scans every processed entry for those tied to the given ground number; only item id 1 is
	/// handled, through BidonScript. It keeps no cursor, so each call checks the whole table and
	/// passes the entry index i to Init.
	/// </summary>
	public static void WakeUpGroundLevel(int ground)
	{
		for(int i=0; i < GameController.TotalStaticDynamic; i++)
		{
			if(GameController.CurrentStaticAndDynamic[i].spawnGround == ground)
			{
				GameObject obj = GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]];
				BidonScript bidon;
				switch(GameController.CurrentStaticAndDynamic[i].itemId)
				{
				case 1 :
					bidon = obj.GetComponent<BidonScript>();
					obj.SetActiveRecursively(true);
					bidon.Init(i, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[i].itemId]);
					break;
				}
			}
		}
	}


	/// <summary>
	/// The order of steps matters where one step reads another's result: the path manager needs the
	/// native-filled buffer, and WarmUpStaticAndDynamicLevel needs CurrentStaticAndDynamic assigned
	/// first.
	/// </summary>
	public static void init()
	{

		RenderSettings.ambientLight = new Color(0.1254902f, 0.2509804f, 0.5019608f, 1.0f);
		GameController.MainLightIntensity = GameController.MainLightIntensityTarget = 0.6f;
		// 25 * 60 * 1000 = 1500000 milliseconds, twenty-five minutes.
		GameController.Heros_TimeLeft = GameController.Heros_TimeLeftRom = 25 * 60 * 1000;

		var btab = new byte[16384];
		// Level 1 uses a 16384-byte buffer, filled by the native call before the path manager
		// reads it.
		NativeCalls.InitHeroEnergyFcn(1, ref btab);
		GameController.pathManager = new LevelPathManager(btab, 1.0f);


		GameController.TheTerrain = (GameObject)GameObject.Instantiate(Resources.Load("LV1Geometry"), Vector3.zero, Quaternion.identity);
		GameController.TheTerrainScript = GameController.TheTerrain.GetComponent<TerrainScript>();
		GameController.InsertGroundGate();
		GameController.TheTerrainScript.SetDetailScale(24.0f, false);


		GameController.SkySphere = (GameObject)GameObject.Instantiate(Resources.Load("SkySphereLevel1"), new Vector3(0, 0, 0), Quaternion.Euler(0, 80, 0));
		GameController.SkySphereUV = GameController.SkySphere.renderer.material.GetTextureOffset("_BlendTex");
		// Overrides only the x part of the offset just read from the material; y keeps the
		// material's value.
		GameController.SkySphereUV.x = 0.55f;
		GameController.SkyColor = GameController.SkyColorDest = new Color(1.0f, 1.0f, 1.0f, 1.0f);


		GameController.CurrentStaticAndDynamic = Level1StaticAndDynamicObjectInfo.taggedObjectInfo;
		WarmUpStaticAndDynamicLevel();

		// Add_EnemyPool returns the index where the next pool starts, so each call feeds the next.
		// Four pools of 8 are added with the last argument true, then seven pools of 4 and one of
		// 1 with false.
		int poolIndex=0;
		poolIndex = GameController.Add_EnemyPool(poolIndex, 3, 8,true);
		poolIndex = GameController.Add_EnemyPool(poolIndex, 4, 8,true);
		poolIndex = GameController.Add_EnemyPool(poolIndex, 5, 8,true);
		poolIndex = GameController.Add_EnemyPool(poolIndex,14, 8,true);
		
		poolIndex = GameController.Add_EnemyPool(poolIndex, 6, 4,false);
		poolIndex = GameController.Add_EnemyPool(poolIndex, 7, 4,false);
		poolIndex = GameController.Add_EnemyPool(poolIndex, 8, 4,false);
		poolIndex = GameController.Add_EnemyPool(poolIndex,16, 4,false);
				
		poolIndex = GameController.Add_EnemyPool(poolIndex,10, 4,false);
		poolIndex = GameController.Add_EnemyPool(poolIndex,11, 4,false);
		
		poolIndex = GameController.Add_EnemyPool(poolIndex, 15, 4,false);
		
		poolIndex = GameController.Add_EnemyPool(poolIndex, 17, 1,false);


		// IndexBoss1Missile marks the first of four consecutive DynamicObject slots.
		// NbDynamicObject is incremented only on the second line, so both lines address the same
		// slot, and each missile is left inactive.
		GameController.IndexBoss1Missile = GameController.NbDynamicObject;
		for(int i = 0; i < 4; i++)	{	GameController.DynamicObject[GameController.NbDynamicObject] = (GameObject) GameObject.Instantiate(Resources.Load("BossMissilePrefab"), Vector3.zero, Quaternion.identity);
			GameController.DynamicObject[GameController.NbDynamicObject++].SetActiveRecursively(false);}

		// One chopper follows in the next slot, created and deactivated the same way.
		GameController.IndexChopper = GameController.NbDynamicObject;
			GameController.DynamicObject[GameController.NbDynamicObject] = (GameObject) GameObject.Instantiate(Resources.Load("ChopperPrefab"), Vector3.zero, Quaternion.identity);
			GameController.DynamicObject[GameController.NbDynamicObject++].SetActiveRecursively(false);



		GameController.MainLight.light.color = new Color (0.5019608f, 1.0f, 1.0f, 1.0f);
		GameController.MainLight.transform.rotation = Quaternion.Euler(0.0f, 100.0f, 0.0f);
		
		//Lens Flare
		Vector3 lfPos = Quaternion.AngleAxis(10, Vector3.up) * Vector3.forward;
		// Starts from the forward direction turned 10 degrees about the vertical, about (0.174, 0,
		// 0.985), lifts y to 0.3, normalises to about (0.166, 0.287, 0.943) and scales the result
		// to 10000 units.
		lfPos.y = 0.3f;
		lfPos.Normalize();
		lfPos *= 10000.0f;
		
		// The stored position sits at 0.9 of that distance, roughly (1497, 2586, 8490).
		GameController.LensFlarePosition = lfPos*0.9f;
		
		// Uses Unity's object check, so the flare light is only switched on when one exists.
		if(GameController.LensFlareLight)
		{
			GameController.LensFlareLight.active = true;
			GameController.LensFlareLight.light.enabled = true;
		}



		GameController.RegisterFOG(0,  999, 0,  30000, 0,  30000, 107,99,224);
		// Fog is registered for the level but only enabled when TegraMode is set.
		GameController.EnableFog = GameController.TegraMode;
	}

}
