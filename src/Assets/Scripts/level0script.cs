/*
 * Builds level 0 in one call from the sublevel number. It sets the lighting, shoot-them-up mode
 * and a four-minute timer, and loads a native-filled path table into a new LevelPathManager. It
 * then fills the scene with a sky sphere, a starfield, junk, stargates, a cruiser, 32 random
 * asteroids and a row of track segments. Last, it adds the enemy pools chosen by the sublevel and
 * sets the main light. Everything it creates is kept in static GameController fields.
 */
using System;
using UnityEngine;

public static class level0script
{
	public static void init(int sublevel)
	{

		RenderSettings.ambientLight = GameController.OriginalAmbient;
		GameController.MainLightIntensity = GameController.MainLightIntensityTarget =  0.5f;
		GameController.Heros_Mode_ShootThemUp = true;
		// Time is kept in milliseconds: 4 * 60 * 1000 = 240000, four minutes, written to both the
		// running counter and Heros_TimeLeftRom.
		GameController.Heros_TimeLeft = GameController.Heros_TimeLeftRom = 4 * 60 * 1000;

		var btab = new byte[4096];
		// The native call fills the 4096-byte buffer for level 0, and the path manager is built
		// from that buffer, so the call has to come first.
		NativeCalls.InitHeroEnergyFcn(0, ref btab);
		GameController.pathManager = new LevelPathManager(btab, 1.0f);
		

		GameController.SkySphere = (GameObject)GameObject.Instantiate(Resources.Load("SkySphereLevel0"), new Vector3(0, 0, 0), Quaternion.Euler(0, 80, 0));
		// Reads the current _BlendTex offset of the newly created sky sphere's material into
		// SkySphereUV.
		GameController.SkySphereUV = GameController.SkySphere.renderer.material.GetTextureOffset("_BlendTex");
		GameController.SkyColor = GameController.SkyColorDest = new Color(0.7f, 0.7f, 0.7f, 1.0f);

		GameController.myStructManager.insert_starfield_streched(40);

		// Inserts junk at radii 0.1 to 0.8 in steps of 0.1, eight inserts in all.
		for(float radius=10; radius<90; radius+=10)
		if((radius!=5) && (radius!=25) && (radius!=45) && (radius!=65) && (radius!=85))
			GameController.InsertJunk(radius/100);


		// Stargates go at 0.05, 0.25, 0.45, 0.65 and 0.85, five in all, each lying between two
		// junk radii.
		for(float radius=5;radius<90;radius+=20)
			GameController.InsertStargate(radius/100);

		GameController.IndexCruiser = GameController.InsertDynamic((GameObject)Resources.Load("Cruiser01Prefab"), Vector3.zero, Quaternion.identity, false);


		// Taken before the loop, this count marks where the block of 32 asteroids starts, so later
		// code can reach them from IndexAsteroid.
		GameController.IndexAsteroid = GameController.NbDynamicObject;
		for(int i=0; i < 32; i++)
		{
			GameObject obj = null;
			// Random.Range with int arguments excludes the upper bound, so the result is 0 to 3
			// and each case loads a prefab; obj is never left null.
			switch(UnityEngine.Random.Range (0, 4))
			{
			case 0 :	obj = (GameObject) Resources.Load("Asteroid1Prefab");break;
			case 1 :	obj = (GameObject) Resources.Load("Asteroid2Prefab");break;
			case 2 :	obj = (GameObject) Resources.Load("Asteroid3Prefab");break;
			case 3 :	obj = (GameObject) Resources.Load("Asteroid4Prefab");break;
			}
			GameController.InsertDynamic(obj, Vector3.zero, Quaternion.identity, false);
		}

		GameObject sgm1=(GameObject) Resources.Load("Segment01C1Prefab");
		GameObject sgm3=(GameObject) Resources.Load("Segment01C3Prefab");
		GameObject sg43=(GameObject) Resources.Load("Segment04C3Prefab");
		GameObject sg53=(GameObject) Resources.Load("Segment05C3Prefab");
		GameObject sg54=(GameObject) Resources.Load("Segment05C4Prefab");
		GameObject sg55=(GameObject) Resources.Load("Segment05C5Prefab");
		GameObject sg65=(GameObject) Resources.Load("Segment06C5Prefab");
		GameObject sg84=(GameObject) Resources.Load("Segment08C4Prefab");
		GameObject sg124=(GameObject) Resources.Load("Segment12C4Prefab");
		GameObject sg151=(GameObject) Resources.Load("Segment15C1Prefab");
		GameObject sg157=(GameObject) Resources.Load("Segment15C7Prefab");
		GameObject sg191=(GameObject) Resources.Load("Segment19C1Prefab");
		GameObject sg193=(GameObject) Resources.Load("Segment19C3Prefab");
		GameObject sg194=(GameObject) Resources.Load("Segment19C4Prefab");


		// Segments are laid one after another along the z axis at y = -400, from z = 1860 to z =
		// 33970, fifteen inserts in all; the Segment12C4 prefab is used twice, at 12910 and 25320.
		GameController.InsertDynamic(sg193, new Vector3(0                ,-400,1860),Quaternion.identity,true);
		GameController.InsertDynamic(sgm3, new Vector3(0                 ,-400,3900),	 Quaternion.identity, true);

		GameController.InsertDynamic(sg55, new Vector3(0			     ,-400,5730 ),	 Quaternion.identity, true);
		GameController.InsertDynamic(sg65, new Vector3(0				 ,-400,7810 ),	 Quaternion.identity, true);
		GameController.InsertDynamic(sg84, new Vector3(0				 ,-400,10320 ),	 Quaternion.identity, true);
		GameController.InsertDynamic(sg124, new Vector3(0				,-400,12910 ),	 Quaternion.identity, true);
		GameController.InsertDynamic(sg157, new Vector3(0				,-400,15660 ),	 Quaternion.identity, true);
		GameController.InsertDynamic(sg53, new Vector3(0				 ,-400,19700 ),	 Quaternion.identity, true);
		GameController.InsertDynamic(sg43, new Vector3(0				 ,-400,21230 ),	 Quaternion.identity, true);
		GameController.InsertDynamic(sg194, new Vector3(0				 ,-400,22940 ),	 Quaternion.identity, true);
		GameController.InsertDynamic(sg124, new Vector3(0				,-400,25320 ),	 Quaternion.identity, true);
		GameController.InsertDynamic(sg54, new Vector3(0				,-400,27480 ),	 Quaternion.identity, true);
		GameController.InsertDynamic(sgm1, new Vector3(0				,-400,29300 ),	 Quaternion.identity, true);
		GameController.InsertDynamic(sg151, new Vector3(0		 	     ,-400,31720 ),	 Quaternion.identity, true);
		GameController.InsertDynamic(sg191, new Vector3(0			     ,-400,33970 ),	 Quaternion.identity, true);


		int poolIndex;
		// Each sublevel adds three pools of 8 enemies, starting from index 0 and passing the index
		// returned by one Add_EnemyPool call into the next. A sublevel outside 0 to 3 adds no
		// pools.
		switch(sublevel)
		{
		case 0:
			poolIndex = GameController.Add_EnemyPool(0, 0, 8,true);
			poolIndex = GameController.Add_EnemyPool(poolIndex, 1, 8,true);
			poolIndex = GameController.Add_EnemyPool(poolIndex, 2, 8,true);
			break;
			
		case 1:
			poolIndex = GameController.Add_EnemyPool(0, 3, 8,true);
			poolIndex = GameController.Add_EnemyPool(poolIndex, 4, 8,true);
			poolIndex = GameController.Add_EnemyPool(poolIndex, 2, 8,true);
			break;
			
		case 2:
			poolIndex = GameController.Add_EnemyPool(0, 5, 8,true);
			poolIndex = GameController.Add_EnemyPool(poolIndex, 4, 8,true);
			poolIndex = GameController.Add_EnemyPool(poolIndex, 0, 8,true);
			break;
			
		case 3:
			poolIndex = GameController.Add_EnemyPool(0, 1, 8,true);
			poolIndex = GameController.Add_EnemyPool(poolIndex, 5, 8,true);
			poolIndex = GameController.Add_EnemyPool(poolIndex,14, 8,true);
			
			break;
				
		}

		// Gives the main light an orange tint and turns it 100 degrees about the vertical axis.
		GameController.MainLight.light.color = new Color (1.0f, 0.68235296f, 0.22352941f, 1.0f);
		GameController.MainLight.transform.rotation = Quaternion.Euler(0.0f, 100.0f, 0.0f);

	}
}
