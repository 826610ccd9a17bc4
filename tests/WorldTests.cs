/*
 * Tests the level world with the hero and camera scripts switched off, so each test moves them by
 * hand and steps frames. Level builds such a scene for any level. Level1 also gives the hero a
 * 50-wide box collider and a HeroProbe, so hits and bumps on it can be seen. Obj finds level
 * objects by item id, ActiveIn finds pooled objects by slot range in GameController.DynamicObject,
 * and Shoot delivers a Hit message as a shot would.
 */
using Player;
using UnityEngine;
using Xunit;

// What the hero receives: bumps from virtual collisions and hits.
public class HeroProbe : MonoBehaviour
{
	public int Bumps;

	/// <summary>
	/// Reached by message name. Every call adds one bump.
	/// </summary>
	void FrontOBJCollisionProcess(float y) { Bumps++; }
}

public class WorldTests
{
	// a level in the game, with its hero and camera held where a test puts them
	public static Scene Level(string name, int level)
	{
		Scene scene = StartTests.LevelScene(name, level, false);
		GameController.TheHeroScript.enabled = false;
		GameController.TheCameraScript.enabled = false;
		return scene;
	}

	static Scene Level1(string name)
	{
		Scene scene = Level(name, 10);
		GameController.TheHeros.AddComponent<BoxCollider>().size = new Vector3(50, 50, 50);
		GameController.TheHeros.AddComponent<HeroProbe>();
		return scene;
	}

	static void WakeUpTo(int progression)
	{
		GameController.Heros_Progression = progression;
		level1script.WakeUpStaticLevel();
	}

	// the nth level object of that kind
	static GameObject Obj(int itemId, int nth)
	{
		// nth-- == 0 counts down on each match, so nth 0 returns the first match and 1 the second.
		for (int i = 0; i < GameController.TotalStaticDynamic; i++)
			if (GameController.CurrentStaticAndDynamic[i].itemId == itemId && nth-- == 0)
				return GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]];
		return null;
	}

	static GameObject ActiveIn(int start, int nb)
	{
		// Returns the first active object in slots start to start + nb - 1, or null if none is
		// active.
		for (int i = start; i < start + nb; i++)
			if (GameController.DynamicObject[i].active)
				return GameController.DynamicObject[i];
		return null;
	}

	static void Shoot(GameObject target, int force)
	{
		// With DontRequireReceiver, an object that has no Hit method ignores the message instead
		// of raising an error.
		target.SendMessage("Hit", new ColInfo(force, target.transform.position, null, false), SendMessageOptions.DontRequireReceiver);
	}

	[Fact]
	public void Level1ObjectsWakeAtTheirProgressionAndOneBlownUpScoresAndThrowsDebris()
	{
		Scene scene = Level1("world-wake");
		WakeUpTo(100);
		for (int i = 0; i < GameController.TotalStaticDynamic; i++)
		{
			TaggedObjectInfo info = GameController.CurrentStaticAndDynamic[i];
			// An object is due when its spawnGround is 0 and its starting percentage, read on the
			// 0–1000 scale, is at most 100.
			bool due = info.spawnGround == 0 && info.startingPercentage * 1000 <= 100;
			Assert.Equal(due, GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]].active);
		}
		GameObject jeep = Obj(18, 0);
		int score = GameController.Heros_Score;
		// A shot of force 10 leaves the jeep standing. The second one switches it off.
		Shoot(jeep, 10);
		Assert.True(jeep.active);
		Shoot(jeep, 10);
		Assert.False(jeep.active);
		// Destroying the jeep adds 300, passed through CompenseScore.
		Assert.Equal(score + GameController.CompenseScore(300), GameController.Heros_Score);
		GameObject explosion = ActiveIn(GameController.IndexExplo2, 8);
		Assert.NotNull(explosion);
		scene.Frame();
		// On the next frame, the main camera draws at least 12 quads.
		Assert.True(scene.DrawnQuads().FindAll(delegate(string q) { return q.StartsWith("quad Main Camera"); }).Count >= 12);
		Assert.True(scene.RunUntil(delegate { return !explosion.active; }, 60));
		Assert.Equal(0, Engine.ScriptErrors);
	}

	[Fact]
	public void GroundZoneWakesItsBarrelsAndOneShotBlowsOneUp()
	{
		Level1("world-ground");
		GameController.SetGroundZone(250, 350, 300, 1);
		// The zone wakes the first two barrels but not the third.
		Assert.True(Obj(1, 0).active && Obj(1, 1).active);
		Assert.False(Obj(1, 2).active);
		int score = GameController.Heros_Score;
		// A shot of force 1 is enough for a barrel, unlike the jeep.
		Shoot(Obj(1, 0), 1);
		Assert.False(Obj(1, 0).active);
		Assert.Equal(score + GameController.CompenseScore(100), GameController.Heros_Score);
	}

	[Fact]
	public void AWokenObjectBumpsTheHeroThroughItsVirtualCollisionAndSwitchesOffOncePassed()
	{
		Scene scene = Level1("world-bump");
		WakeUpTo(100);
		GameObject building = Obj(4, 0);
		HeroProbe hero = GameController.TheHeros.GetComponent<HeroProbe>();
		// The hero is placed at the centre of the building's collider, with the camera 1000 back
		// in z. Three frames are run for the bump to be sent.
		GameController.TheHeros.transform.position = building.collider.bounds.center;
		GameController.TheCamera.transform.position = building.transform.position - new Vector3(0, 0, 1000);
		scene.Frame();
		scene.Frame();
		scene.Frame();
		Assert.True(hero.Bumps > 0);
		// Moving the camera 1000 past the building in z counts it as passed, and one frame
		// switches it off.
		GameController.TheCamera.transform.position = building.transform.position + new Vector3(0, 0, 1000);
		scene.Frame();
		Assert.False(building.active);
		int objects = 0;
		int collisions = 0;
		for (int i = 0; i < GameController.TotalStaticDynamic; i++)
			if (GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]].active)
				objects++;
		for (int i = 0; i < 64; i++)
			if (GameController.PoolVirtualCollision[i].active)
				collisions++;
		// The number of active level objects must equal the number of active slots among the 64
		// virtual collisions.
		Assert.Equal(objects, collisions);
	}

	[Fact]
	public void MissileLauncherFiresAMissileThatStrikesTheHero()
	{
		Scene scene = Level1("world-missile");
		WakeUpTo(150);
		GameObject launcher = Obj(20, 0);
		Assert.True(launcher.active);
		// The hero is set 300 above the launcher and 2000 before it in z, with the camera 300
		// behind the hero.
		GameController.TheHeros.transform.position = launcher.transform.position + new Vector3(0, 300, -2000);
		GameController.TheCamera.transform.position = GameController.TheHeros.transform.position - new Vector3(0, 0, 300);
		Assert.True(scene.RunUntil(delegate { return ActiveIn(GameController.IndexMissileEnnemy, 16) != null; }, 120));
		GameObject missile = ActiveIn(GameController.IndexMissileEnnemy, 16);
		Assert.True(GameController.WarningMissile > 0);
		// The missile has struck once the shield drops below 160.
		Assert.True(scene.RunUntil(delegate { return GameController.Heros_Shield < 160; }, 120));
		// Once it has struck, the missile is back in its pool.
		Assert.False(missile.active);
	}

	[Fact]
	public void LockOnTakesShootableTargetsNearTheAimWhileTheSecondButtonIsHeld()
	{
		Scene scene = Level1("world-lock");
		WakeUpTo(100);
		GameObject jeep = Obj(18, 0);
		GameObject building = Obj(4, 0);
		// The building is moved to z 1500 on the axis, near the aim, so its absence from the locks
		// shows that only shootable targets are taken.
		building.transform.position = new Vector3(0, 0, 1500);
		scene.Frame();
		Assert.Equal(0, GameController.MissileLockSystem.NbLock);
		// Space is the second button, held for 8 frames.
		Input.SetKey(KeyCode.Space, true);
		for (int i = 0; i < 8; i++)
			scene.Frame();
		LockSystem locks = GameController.MissileLockSystem;
		Assert.Contains(jeep, locks.Target);
		Assert.DoesNotContain(building, locks.Target);
		// Each lock takes 10 from a lock bar of 160.
		Assert.Equal(160 - 10 * locks.NbLock, GameController.Heros_Lock);
		Shoot(jeep, 100);
		scene.Frame();
		// A destroyed target leaves the lock list within a frame.
		Assert.DoesNotContain(jeep, locks.Target);
		Input.SetKey(KeyCode.Space, false);
	}

	[Fact]
	public void PooledEffectsGoBackToTheirPoolAfterTheirTime()
	{
		Scene scene = Level1("world-effects");
		// Each insert takes a slot in its pool of 8, which ActiveIn finds.
		GameController.InsertNewExplo(new Vector3(0, 300, 2000), 0, 1);
		GameObject explosion = ActiveIn(GameController.IndexExplo1, 8);
		GameController.InsertHeatWave(new Vector3(0, 300, 2000), Quaternion.identity, 0, 2, 20, 400, Vector3.up * 100);
		GameObject wave = ActiveIn(GameController.IndexHeatWave, 8);
		GameController.InsertStargate(0.2f);
		GameObject gate = ActiveIn(GameController.IndexStargate, 8);
		// The heat wave ends first, within 30 frames, after rising above its start height while
		// the explosion is still active.
		Assert.True(scene.RunUntil(delegate { return !wave.active; }, 30));
		Assert.True(explosion.active);
		Assert.True(wave.transform.position.y > 300);
		Assert.True(scene.RunUntil(delegate { return !explosion.active; }, 30));
		Assert.True(gate.active);
		// The gate does not time out. Raising progression to 250 switches it off within one frame.
		GameController.Heros_Progression = 250;
		scene.Frame();
		Assert.False(gate.active);
	}

	[Fact]
	public void TheChopperFallsToTheGroundThenBlinksInFlatColour()
	{
		Scene scene = Level1("world-chopper");
		GameObject chopper = GameController.DynamicObject[GameController.IndexChopper];
		ChopperScript script = chopper.GetComponent<ChopperScript>();
		chopper.SetActiveRecursively(true);
		script.Init(200);
		Material own = chopper.renderer.sharedMaterial;
		// Etat 1 is taken as the chopper having reached the ground, within 300 frames.
		Assert.True(scene.RunUntil(delegate { return script.Etat == 1; }, 300));
		// The blink swaps in a material with the flat colour shader.
		Assert.True(scene.RunUntil(delegate { return chopper.renderer.sharedMaterial.shader == GameController.GCO.FlatColor_shader; }, 20));
		scene.Frame();
		// The next frame puts the chopper's own material back.
		Assert.Equal(own, chopper.renderer.sharedMaterial);
	}

	[Fact]
	public void DebrisGeneratorsAreMadeOneAtATimeAndAFreedOneIsReused()
	{
		Engine.Reset();
		DebrisMeshGenerator dmg = new DebrisMeshGenerator(100, 3);
		// With 3 slots, the first three requests get indices 0, 1 and 2, and the fourth gets -1.
		for (int i = 0; i < 3; i++)
			Assert.Equal(i, dmg.GenerateDebris(new GameObject().transform, 2, null));
		Assert.Equal(-1, dmg.GenerateDebris(new GameObject().transform, 2, null));
		// After two calls return true, a third returns false.
		Assert.True(dmg.DoGeneration());
		Assert.True(dmg.DoGeneration());
		Assert.False(dmg.DoGeneration());
		dmg.DoneWithDebris(1);
		// The freed slot 1 is handed out again, and DoGeneration still returns false afterwards.
		Assert.Equal(1, dmg.GenerateDebris(new GameObject().transform, 2, null));
		Assert.False(dmg.DoGeneration());
	}

	// the level's objects that break share one generator a kind: every generator made is held by its kind
	[Theory]
	[InlineData(10)]
	[InlineData(30)]
	public void ALevelMakesOneDebrisGeneratorForEachKindThatBreaks(int level)
	{
		Level("world-debris-" + level, level);
		System.Collections.Generic.List<int> held = new System.Collections.Generic.List<int>();
		// Collects each distinct index held in either table, skipping negative entries.
		foreach (int[] kinds in new int[][] { GameController.DebrisGeneratorIndex, GameController.EnemyTypeDebris })
			foreach (int k in kinds)
				if (k >= 0 && !held.Contains(k))
					held.Add(k);
		// The next free index must equal the number of distinct indices held, so each generator
		// taken belongs to some kind.
		Assert.Equal(held.Count, GameController.TheDMG.GenerateDebris(new GameObject().transform, 1, null));
	}
}
