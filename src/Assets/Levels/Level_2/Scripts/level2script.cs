/// <summary>
/// Builds level 2's scene and then brings its placed objects to life as the hero advances. init
/// sets lighting, sky, snow, path data, enemy pools, snowballs, mines and fog, and calls
/// WarmUpStaticAndDynamicLevel to create a hidden instance for each table row it recognizes,
/// recording where each one sits in GameController.DynamicObject. WakeUpStaticLevel then walks that
/// table in order and activates rows whose starting point the progression has reached.
/// WakeUpGroundLevel activates rows tied to a given ground number instead. All state is shared
/// through GameController statics, so init must run before either wake-up method.
/// </summary>
public static class level2script {
    /// <summary>
    /// Creates an inactive instance for each table row except the last whose itemId maps to a
    /// prefab, and builds at most one debris generator per itemId. The last row is not counted, but
    /// WakeUpStaticLevel still reads its startingPercentage when the cursor reaches
    /// TotalStaticDynamic.
    /// </summary>
    private static void WarmUpStaticAndDynamicLevel() {
        int objectCount = GameController.CurrentStaticAndDynamic.GetLength(0);
        objectCount--;
        GameController.StaticAndDynamicReferenceIndex = new int[objectCount];
        // Indexed by itemId, so 256 slots cover any byte-sized id; -1 means no debris generator
        // has been built for that id yet.
        GameController.DebrisGeneratorIndex = new int[256];
        for (int i = 0; i < 256; i++) {
            GameController.DebrisGeneratorIndex[i] = -1;
        }
        GameController.TotalStaticDynamic = objectCount;
        for (int j = 0; j < objectCount; j++) {
            UnityEngine.GameObject gameObject = null;
            // Rows whose itemId matches no case keep -1, and WakeUpStaticLevel skips them by
            // testing for a non-negative index.
            GameController.StaticAndDynamicReferenceIndex[j] = -1;
            // A count of 0 means no debris generator; the itemIds 2, 3 and 13 leave it at 0.
            int debrisCount = 0;
            switch (GameController.CurrentStaticAndDynamic[j].itemId) {
            case 0:
                gameObject = (UnityEngine.GameObject) UnityEngine.Resources.Load("Antenna1Prefab");
                debrisCount = 3;
                break;
            case 1:
                gameObject = (UnityEngine.GameObject) UnityEngine.Resources.Load("Antenna2Prefab");
                debrisCount = 3;
                break;
            case 2:
                gameObject = (UnityEngine.GameObject) UnityEngine.Resources.Load("BarrelPrefab");
                break;
            case 3:
                gameObject = (UnityEngine.GameObject) UnityEngine.Resources.Load("BigAntennaPrefab");
                break;
            case 4:
                gameObject = (UnityEngine.GameObject) UnityEngine.Resources.Load("BunkerPrefab");
                debrisCount = 3;
                break;
            case 5:
                // Derrick and tanker use prefabs that init loads before this method runs, while
                // the other items load their prefab once per row.
                gameObject = GameController.L2Derrick;
                debrisCount = 4;
                break;
            case 6:
                gameObject = (UnityEngine.GameObject) UnityEngine.Resources.Load("MissleLanchPrefab");
                debrisCount = 2;
                break;
            case 7:
                gameObject = (UnityEngine.GameObject) UnityEngine.Resources.Load("Rocks01GPrefab");
                debrisCount = 3;
                break;
            case 8:
                gameObject = (UnityEngine.GameObject) UnityEngine.Resources.Load("Rocks02GPrefab");
                debrisCount = 3;
                break;
            case 9:
                gameObject = (UnityEngine.GameObject) UnityEngine.Resources.Load("Rocks06WPrefab");
                debrisCount = 3;
                break;
            case 10:
                gameObject = GameController.L2Tanker;
                debrisCount = 4;
                break;
            case 11:
                gameObject = (UnityEngine.GameObject) UnityEngine.Resources.Load("Tree01GPrefab");
                debrisCount = 6;
                break;
            case 12:
                gameObject = (UnityEngine.GameObject) UnityEngine.Resources.Load("Tree02GPrefab");
                debrisCount = 6;
                break;
            case 13:
                gameObject = (UnityEngine.GameObject) UnityEngine.Resources.Load("VillaPrefab");
                break;
            }
            if (gameObject != null) {
                // Post-increment hands this row the current free slot and moves the counter on, so
                // if NbDynamicObject is 5 this row gets slot 5 and the next matched row gets 6.
                GameController.StaticAndDynamicReferenceIndex[j] = GameController.NbDynamicObject++;
                GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[j]] = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(gameObject, GameController.CurrentStaticAndDynamic[j].position, GameController.CurrentStaticAndDynamic[j].rotation);
                GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[j]].transform.localScale = GameController.CurrentStaticAndDynamic[j].scaling;
                // Only the first instance of each itemId that has debris builds a generator from
                // its transform; later rows with the same itemId reuse the stored index.
                if (debrisCount > 0 && GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[j].itemId] < 0) {
                    GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[j].itemId] = GameController.TheDMG.GenerateDebris(GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[j]].transform, debrisCount, null);
                }
                // Stays hidden until one of the wake-up methods activates it.
                GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[j]].SetActiveRecursively(false);
            }
        }
    }
    /// <summary>
    /// Advances the shared cursor CurrentProgressionStaticDynamic while hero progression has
    /// reached the current row's startingPercentage times 1000; a row with 0.25 wakes once
    /// progression reaches 250. The loop stops at the first row not yet reached, so rows must be
    /// sorted by startingPercentage. Repeated calls resume where the last one stopped.
    /// </summary>
    public static void WakeUpStaticLevel() {
        while (GameController.Heros_Progression >= GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].startingPercentage*1000f) {
            // The cursor has passed every counted row; return without advancing so later calls
            // stop here too.
            if (GameController.CurrentProgressionStaticDynamic == GameController.TotalStaticDynamic) {
                return;
            }
            // Only rows with spawnGround 0 are driven by progression, and only rows that got an
            // instance; other rows are still consumed by the cursor.
            if (GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].spawnGround == 0 && GameController.StaticAndDynamicReferenceIndex[GameController.CurrentProgressionStaticDynamic] >= 0) {
                UnityEngine.GameObject gameObject = GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[GameController.CurrentProgressionStaticDynamic]];
                switch (GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId) {
                case 0:
                case 1:
                {
                    AntennaScript antenna = (AntennaScript) gameObject.GetComponent(typeof(AntennaScript));
                    gameObject.SetActiveRecursively(true);
                    // Each Init gets the row index and the debris generator index shared by that
                    // itemId, which is -1 when none was built.
                    antenna.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
                    break;
                    }
                case 6:
                {
                    MissileLauncherScript launcher = (MissileLauncherScript) gameObject.GetComponent(typeof(MissileLauncherScript));
                    gameObject.SetActiveRecursively(true);
                    launcher.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
                    break;
                    }
                // Barrels are left inactive on this path; WakeUpGroundLevel is the only method
                // here that activates itemId 2.
                case 2:
                break;
                case 11:
                case 12:
                {
                    TreesScript trees = (TreesScript) gameObject.GetComponent(typeof(TreesScript));
                    gameObject.SetActiveRecursively(true);
                    trees.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
                    break;
                    }
                case 3:
                case 13:
                {
                    StaticOBJOnlyScript staticObject = (StaticOBJOnlyScript) gameObject.GetComponent(typeof(StaticOBJOnlyScript));
                    gameObject.SetActiveRecursively(true);
                    staticObject.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
                    break;
                    }
                // Bunker, derrick, the three rock prefabs and the tanker share RockScript
                // behaviour.
                case 4:
                case 5:
                case 7:
                case 8:
                case 9:
                case 10:
                {
                    RockScript rock = (RockScript) gameObject.GetComponent(typeof(RockScript));
                    gameObject.SetActiveRecursively(true);
                    rock.Init(GameController.CurrentProgressionStaticDynamic, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[GameController.CurrentProgressionStaticDynamic].itemId]);
                    break;
                    }
                }
            }
            // Advances for skipped rows too, so each row is looked at exactly once.
            GameController.CurrentProgressionStaticDynamic++;
        }
    }

    /// <summary>
    /// Scans every counted row, ignoring the progression cursor, and activates those whose
    /// spawnGround equals ground. Only itemId 2 gets behaviour here; other matching rows are left
    /// as they are.
    /// </summary>
    public static void WakeUpGroundLevel(int ground) {
        for (int i = 0; i < GameController.TotalStaticDynamic; i++) {
            if (GameController.CurrentStaticAndDynamic[i].spawnGround == ground) {
                UnityEngine.GameObject gameObject = GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]];
                switch (GameController.CurrentStaticAndDynamic[i].itemId) {
                case 2:
                {
                    BidonScript component = (BidonScript) gameObject.GetComponent(typeof(BidonScript));
                    gameObject.SetActiveRecursively(true);
                    component.Init(i, GameController.DebrisGeneratorIndex[GameController.CurrentStaticAndDynamic[i].itemId]);
                    break;
                    }
                default:
                break;
                }
            }
        }
    }

    /// <summary>
    /// Order matters: the derrick and tanker prefabs and CurrentStaticAndDynamic must be set before
    /// WarmUpStaticAndDynamicLevel, and the objects inserted before it take the lower DynamicObject
    /// slots. The snowball and mine base indices are read from NbDynamicObject after all earlier
    /// insertions.
    /// </summary>
    public static void init() {
        UnityEngine.RenderSettings.ambientLight = GameController.OriginalAmbient;
        GameController.MainLightIntensity = GameController.MainLightIntensityTarget = 0.5f;
        // Both time fields start from the same value.
        GameController.Heros_TimeLeft = GameController.Heros_TimeLeftRom = 1500000;
        // A 16384-byte buffer is filled by the native call for level 2 and then handed to the path
        // manager.
        byte[] btab = new byte[16384];
        NativeCalls.InitHeroEnergyFcn(2, ref btab);
        GameController.pathManager = new LevelPathManager(btab, 1f);
        GameController.L2Derrick = (UnityEngine.GameObject) UnityEngine.Resources.Load("Derrick1Prefab");
        GameController.L2Tanker = (UnityEngine.GameObject) UnityEngine.Resources.Load("TankerPrefab");
        GameController.TheTerrain = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("LV2Geometry"), UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
        GameController.TheTerrainScript = (TerrainScript) GameController.TheTerrain.GetComponent(typeof(TerrainScript));
        GameController.InsertGroundGate();
        GameController.TheTerrainScript.SetDetailScale(24f, false);
        GameController.InsertDynamic((UnityEngine.GameObject) UnityEngine.Resources.Load("TunnelDoorSet"), UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, true);
        GameController.SkySphere = (UnityEngine.GameObject) UnityEngine.Object.Instantiate((UnityEngine.GameObject)UnityEngine.Resources.Load("SkySphereLevel2"), new UnityEngine.Vector3(0f, 0f, 0f), UnityEngine.Quaternion.Euler(0f, 80f, 0f));
        // Keeps the material's current _BlendTex offset and overrides only its x component.
        GameController.SkySphereUV = GameController.SkySphere.renderer.material.GetTextureOffset("_BlendTex");
        GameController.SkySphereUV.x = 0.55f;
        GameController.SkyColor = GameController.SkyColorDest = new UnityEngine.Color(1f, 1f, 1.5f, 1f);
        GameController.SnowSystem = (UnityEngine.GameObject) UnityEngine.Object.Instantiate((UnityEngine.GameObject) UnityEngine.Resources.Load("SnowPrefab"), UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
        // Changing sharedMaterial recolours every renderer that uses that material, not just this
        // instance.
        GameController.SnowSystem.renderer.sharedMaterial.color = new UnityEngine.Color(0f, 0f, 0f, 1f);
        GameController.CurrentStaticAndDynamic = level2StaticAndDynamicObjectInfo.taggedObjectInfo;
        WarmUpStaticAndDynamicLevel();
        GameController.InsertStargate(0.05f);
        // Each Add_EnemyPool call takes the index returned by the previous call, so the pools are
        // added one after another in this order.
        int poolIndex = 0;
        poolIndex = GameController.Add_EnemyPool(poolIndex, 3, 8, true);
        poolIndex = GameController.Add_EnemyPool(poolIndex, 4, 8, true);
        poolIndex = GameController.Add_EnemyPool(poolIndex, 5, 8, true);
        poolIndex = GameController.Add_EnemyPool(poolIndex, 6, 4, false);
        poolIndex = GameController.Add_EnemyPool(poolIndex, 7, 4, false);
        poolIndex = GameController.Add_EnemyPool(poolIndex, 8, 4, false);
        poolIndex = GameController.Add_EnemyPool(poolIndex, 9, 4, false);
        poolIndex = GameController.Add_EnemyPool(poolIndex, 10, 4, false);
        poolIndex = GameController.Add_EnemyPool(poolIndex, 11, 4, false);
        poolIndex = GameController.Add_EnemyPool(poolIndex, 12, 1, false);
        // Records the DynamicObject slot where the snowball objects start, so later code can find
        // them from this base.
        GameController.IndexSnowBall = GameController.NbDynamicObject;

        int i;
        for (i = 0; i < 4; i++) {
            GameController.InsertDynamic((UnityEngine.GameObject) UnityEngine.Resources.Load("SnowBallPrefab"), UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, false);
        }
        // The 16 mines take consecutive slots from IndexMine, because the loop increments
        // NbDynamicObject once per instance.
        GameController.IndexMine = GameController.NbDynamicObject;
        for (i = 0; i < 16; i++) {
            GameController.DynamicObject[GameController.NbDynamicObject] = (UnityEngine.GameObject) UnityEngine.Object.Instantiate((UnityEngine.GameObject) UnityEngine.Resources.Load("EnemyMinePrefab"), UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
            if (i == 0) {
                // Only the first mine builds a debris generator; MineDebris holds its index for
                // all 16 mines.
                GameController.MineDebris = GameController.TheDMG.GenerateDebris(GameController.DynamicObject[GameController.NbDynamicObject].transform, 3, null);
            }
            // Each mine starts hidden, and the post-increment moves the counter to the next free
            // slot.
            GameController.DynamicObject[GameController.NbDynamicObject++].SetActiveRecursively(false);
        }
        GameController.MainLight.light.color = new UnityEngine.Color(0.5019608f, 1f, 1f, 1f);
        GameController.MainLight.transform.rotation = UnityEngine.Quaternion.Euler(0f, 100f, 0f);
        // Rotates forward 10 degrees about up, giving about (0.174, 0, 0.985). Setting y to 0.3
        // and normalizing gives about (0.167, 0.287, 0.944), which is scaled to 10000 units; the
        // flare sits at 90% of that, near (1500, 2587, 8491).
        UnityEngine.Vector3 vector = UnityEngine.Quaternion.AngleAxis(10f, UnityEngine.Vector3.up) * UnityEngine.Vector3.forward;
        vector.y = 0.3f;
        vector.Normalize();
        vector *= 10000f;
        GameController.LensFlarePosition = vector*0.9f;
        // Unity's object truth test skips this block when no lens flare light is assigned.
        if (GameController.LensFlareLight) {
            GameController.LensFlareLight.active = true;
            GameController.LensFlareLight.light.enabled = true;
        }
        // The fog bands are registered in order, and the first two arguments of the calls together
        // span 0 to 999. The bands covering 365 to 406 and 733 to 781 use 2000 for both distances
        // and swap the last two values.
        GameController.RegisterFOG(0, 80, 0, 50000, 0, 18000, 175, 225, 255);
        GameController.RegisterFOG(81, 165, 0, 18000, 0, 30000, 175, 225, 255);
        GameController.RegisterFOG(166, 183, 0, 30000, 0, 50000, 175, 225, 255);
        GameController.RegisterFOG(184, 210, 0, 50000, 0, 18000, 175, 225, 255);
        GameController.RegisterFOG(211, 364, 0, 18000, 0, 19000, 175, 225, 255);
        GameController.RegisterFOG(365, 406, 0, 2000, 0, 2000, 175, 255, 225);
        GameController.RegisterFOG(407, 500, 0, 50000, 0, 5000, 175, 225, 255);
        GameController.RegisterFOG(501, 589, 0, 5000, 0, 50000, 175, 225, 255);
        GameController.RegisterFOG(590, 593, 0, 50000, 0, 50000, 175, 225, 255);
        GameController.RegisterFOG(593, 615, 0, 50000, 0, 50000, 175, 225, 255);
        GameController.RegisterFOG(616, 732, 0, 50000, 0, 19000, 175, 225, 255);
        GameController.RegisterFOG(733, 781, 0, 2000, 0, 2000, 175, 255, 225);
        GameController.RegisterFOG(782, 819, 0, 50000, 0, 4000, 175, 225, 255);
        GameController.RegisterFOG(820, 840, 0, 4000, 0, 18000, 175, 225, 255);
        GameController.RegisterFOG(841, 880, 0, 18000, 0, 50000, 175, 225, 255);
        GameController.RegisterFOG(881, 999, 0, 50000, 0, 50000, 175, 225, 255);
        // Fog is turned on only when TegraMode is set.
        GameController.EnableFog = GameController.TegraMode;
    }
}
