/*
 * Builds level 3 at load and wakes its objects as the hero moves along the path. init sets light,
 * sky, terrain and path, then calls WarmUpStaticAndDynamicLevel, which creates one inactive object
 * per entry of the level's object table. From then on, WakeUpStaticLevel and WakeUpGroundLevel
 * switch those objects on. The table index, the DynamicObject slot and the debris generator of
 * each entry are shared through GameController arrays.
 */
using UnityEngine;

public static class level3script
{
	static void WarmUpStaticAndDynamicLevel()
	{
		GameObject sceneObjectForStatic;
		int debrisGeneratorType;

		// Every entry but the last is built, so TotalStaticDynamic is one less than the table's
		// length.
		int StaticAndDynamicLength = GameController.CurrentStaticAndDynamic.GetLength(0) - 1;

		GameController.StaticAndDynamicReferenceIndex = new int[StaticAndDynamicLength];
		GameController.DebrisGeneratorIndex = new int[StaticAndDynamicLength];

		// -1 marks an item type that has no debris generator yet.
		for(int i=0; i < StaticAndDynamicLength; i++) { GameController.DebrisGeneratorIndex[i] = -1; }

		GameController.TotalStaticDynamic = StaticAndDynamicLength;

		for(int i=0; i < StaticAndDynamicLength; i++)
		{
			sceneObjectForStatic = null;
			GameController.StaticAndDynamicReferenceIndex[i] = -1;
			debrisGeneratorType = 0;

			switch(GameController.CurrentStaticAndDynamic[i].itemId)
			{
			case 0 :	sceneObjectForStatic = GameController.L3Rock1;break;
			case 1 :	sceneObjectForStatic = (GameObject) Resources.Load("L3Rock2Prefab");break;
			case 2 :	sceneObjectForStatic = (GameObject) Resources.Load("L3Rock3Prefab");break;
			case 3 :	sceneObjectForStatic = (GameObject) Resources.Load("L3HangarPrefab");break;
			case 4 :	sceneObjectForStatic = (GameObject) Resources.Load("L3TowerPrefab");break;
			case 5 :	sceneObjectForStatic = (GameObject) Resources.Load("L3RadarPrefab");debrisGeneratorType = 3;break;
			case 6 :	sceneObjectForStatic = (GameObject) Resources.Load("L3FuelTankPrefab");debrisGeneratorType = 3;break;
			case 7 :	sceneObjectForStatic = (GameObject) Resources.Load("MissleLanchPrefab");debrisGeneratorType = 2;break;
			case 8 :	sceneObjectForStatic = (GameObject) Resources.Load("JeepPrefab");debrisGeneratorType = 3;break;
			case 9 :	sceneObjectForStatic = (GameObject) Resources.Load("TankVillePrefab");debrisGeneratorType = 3;break;
			case 10 :	sceneObjectForStatic = (GameObject) Resources.Load("BarrelPrefab");break;
			}
			if(sceneObjectForStatic != null)
			{
				GameController.StaticAndDynamicReferenceIndex[i] = GameController.NbDynamicObject++;
				GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]] = (GameObject) GameObject.Instantiate(sceneObjectForStatic,GameController.CurrentStaticAndDynamic[i].position , GameController.CurrentStaticAndDynamic[i].rotation);
				GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]].transform.localScale = GameController.CurrentStaticAndDynamic[i].scaling;

				// Only the first object of each item type with a debris type gets a generator;
				// later objects of that type share its index.
				if((debrisGeneratorType > 0) && (GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[i].itemId] < 0))
				{
					GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[i].itemId] = GameController.TheDMG.GenerateDebris(GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]].transform, debrisGeneratorType, null);
				}
				// Every object waits inactive until a wake-up call reaches its entry.
				GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]].SetActiveRecursively(false);
			}
		}
	}


	/// <summary>
	/// Walks the table in order from where the last call stopped, with no going back. For example,
	/// a startingPercentage of 0.25 wakes when Heros_Progression reaches 250. An entry with a lower
	/// percentage placed after a higher one therefore wakes only when the higher one does.
	/// </summary>
	public static void WakeUpStaticLevel()
	{
		// When the counter equals TotalStaticDynamic, the condition still reads that entry, which
		// exists because the table holds one more entry than TotalStaticDynamic.
		for(; GameController.Heros_Progression >=((GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].startingPercentage) * 1000); GameController.CurrentProgressionStaticDynamic++)
		{
			if(GameController.CurrentProgressionStaticDynamic == GameController.TotalStaticDynamic) { return; }

			// Entries tied to a ground zone, and entries that built no object, are passed over
			// here; item 10 matches no case and is passed over too.
			if((GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].spawnGround == 0)  && (GameController.StaticAndDynamicReferenceIndex[GameController.CurrentProgressionStaticDynamic] >=0))
			{
				GameObject obj = GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[GameController.CurrentProgressionStaticDynamic]];
				int debris = GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId];

				switch(GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId)
				{
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
					BuildingScript building = obj.GetComponent<BuildingScript>();
					obj.SetActiveRecursively(true);
					building.Init(GameController.CurrentProgressionStaticDynamic, debris);
					break;

				case 5:
				case 6:
				case 8:
				case 9:
					RockScript rock = obj.GetComponent<RockScript>();
					obj.SetActiveRecursively(true);
					rock.Init(GameController.CurrentProgressionStaticDynamic, debris);
					break;

				case 7:
					MissileLauncherScript launcher = obj.GetComponent<MissileLauncherScript>();
					obj.SetActiveRecursively(true);
					launcher.Init(GameController.CurrentProgressionStaticDynamic, debris);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Checks the whole table each call, and of the entries of this zone it wakes only item 10, the
	/// barrels.
	/// </summary>
	public static void WakeUpGroundLevel(int ground)
	{
		for(int i=0; i < GameController.TotalStaticDynamic; i++)
		{
			if(GameController.CurrentStaticAndDynamic[i].spawnGround == ground)
			{
				GameObject obj = GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]];
				switch(GameController.CurrentStaticAndDynamic[i].itemId)
				{
				case 10 :
					BidonScript bidon = obj.GetComponent<BidonScript>();
					obj.SetActiveRecursively(true);
					bidon.Init(i, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[i].itemId]);
					break;
				}
			}
		}
	}


	public static void init()
	{
		RenderSettings.ambientLight = new Color(0.35f, 0.3f, 0.22f, 1.0f);
		GameController.MainLightIntensity = GameController.MainLightIntensityTarget = 0.8f;
		// Heros_TimeLeftRom keeps the starting value next to the live count.
		GameController.Heros_TimeLeft = GameController.Heros_TimeLeftRom = 1500000;

		// NativeCalls fills this 16384-byte table for level 3, and the path manager is built from
		// it, so it must come before anything placed along the path.
		byte[] btab = new byte[16384];
		NativeCalls.InitHeroEnergyFcn(3, ref btab);
		GameController.pathManager = new LevelPathManager(btab, 1.0f);

		// Must be loaded before WarmUpStaticAndDynamicLevel, whose item 0 instantiates this
		// prefab.
		GameController.L3Rock1 = (GameObject)Resources.Load("L3Rock1Prefab");

		GameController.TheTerrain = (GameObject)GameObject.Instantiate(Resources.Load("LV3Geometry"), Vector3.zero, Quaternion.identity);
		GameController.TheTerrainScript = GameController.TheTerrain.GetComponent<TerrainScript>();
		GameController.InsertGroundGate();
		GameController.TheTerrainScript.SetDetailScale(24.0f, false);

		GameController.SkySphere = (GameObject)GameObject.Instantiate(Resources.Load("SkySphereLevel3"), new Vector3(0, 0, 0), Quaternion.Euler(0, 80, 0));
		GameController.SkySphereUV = GameController.SkySphere.renderer.material.GetTextureOffset("_BlendTex");
		GameController.SkySphereUV.x = 0.55f;
		GameController.SkyColor = GameController.SkyColorDest = new Color(1.0f, 0.9f, 0.75f, 1.0f);

		GameController.CurrentStaticAndDynamic = level3StaticAndDynamicObjectInfo.taggedObjectInfo;
		WarmUpStaticAndDynamicLevel();

		// Gives five gates, at 0.05, 0.25, 0.45, 0.65 and 0.85 of the path. The first one, at
		// progression 50, switches off once the progression passes 60.
		for(float Ca = 5.0f; Ca < 90.0f; Ca += 20.0f)
			GameController.InsertStargate(Ca/100.0f);

		// Each Add_EnemyPool call gets the index where the previous pool ended and returns the
		// next one, so the calls follow each other in this order.
		int poolIndex=0;
		poolIndex = GameController.Add_EnemyPool(poolIndex, 3, 8,true);
		poolIndex = GameController.Add_EnemyPool(poolIndex, 4, 8,true);
		poolIndex = GameController.Add_EnemyPool(poolIndex, 5, 8,true);
		// fighters and bombers
		poolIndex = GameController.Add_EnemyPool(poolIndex,21, 8,true);
		poolIndex = GameController.Add_EnemyPool(poolIndex,22, 4,false);

		poolIndex = GameController.Add_EnemyPool(poolIndex,18, 4,false);
		poolIndex = GameController.Add_EnemyPool(poolIndex,19, 4,false);
		poolIndex = GameController.Add_EnemyPool(poolIndex,10, 4,false);
		// boss
		poolIndex = GameController.Add_EnemyPool(poolIndex,26, 1,false);

		// The boss missiles take four consecutive DynamicObject slots starting at this index, each
		// one created inactive.
		GameController.IndexBoss1Missile = GameController.NbDynamicObject;
		for(int i = 0; i < 4; i++)
		{
			GameController.DynamicObject[GameController.NbDynamicObject] = (GameObject) GameObject.Instantiate(Resources.Load("BossMissilePrefab"), Vector3.zero, Quaternion.identity);
			GameController.DynamicObject[GameController.NbDynamicObject++].SetActiveRecursively(false);
		}

		GameController.MainLight.light.color = new Color(1.0f, 0.85f, 0.6f, 1.0f);
		GameController.MainLight.transform.rotation = Quaternion.Euler(30.0f, 120.0f, 0.0f);

		//Lens Flare
		Vector3 lfPos = Quaternion.AngleAxis(30, Vector3.up) * Vector3.forward;
		lfPos.y = 0.4f;
		lfPos.Normalize();
		GameController.LensFlarePosition = lfPos*9000.0f;
		if(GameController.LensFlareLight)
		{
			GameController.LensFlareLight.active = true;
			GameController.LensFlareLight.light.enabled = true;
		}

		GameController.RegisterFOG(0,  999, 0,  30000, 0,  30000, 224,190,140);
		// Fog is drawn only when TegraMode is set.
		GameController.EnableFog = GameController.TegraMode;

		// the desert wind comes and goes all through the level
		GameController.VentFlag = true;
	}
}
