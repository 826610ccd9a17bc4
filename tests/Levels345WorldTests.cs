/*
 * For levels 30, 40 and 50, checks that the wake-up routine activates the tagged objects as
 * progression rises in steps of 100 up to 1000. It also checks that a level 40 turret aims ahead
 * of a moving hero. WakeUpTo sets the progression before calling the wake-up routine of the
 * matching level, so the routine sees the new value. Scenes come from WorldTests.Level, which
 * switches off the hero and camera scripts so the tests can place them by hand.
 */
using Player;
using UnityEngine;
using Xunit;

public class Levels345WorldTests
{
	static void WakeUpTo(int level, int progression)
	{
		GameController.Heros_Progression = progression;
		if (level == 30) level3script.WakeUpStaticLevel();
		if (level == 40) level4script.WakeUpStaticLevel();
		if (level == 50) level5script.WakeUpStaticLevel();
	}

	[Theory]
	[InlineData(30)]
	[InlineData(40)]
	[InlineData(50)]
	public void EachLevelsObjectsWakeAlongItsPathAndItsWorldRuns(int level)
	{
		Scene scene = WorldTests.Level("world345-" + level, level);
		for (int p = 0; p <= 1000; p += 100)
		{
			WakeUpTo(level, p);
			scene.Frame();
			for (int i = 0; i < GameController.TotalStaticDynamic; i++)
			{
				TaggedObjectInfo info = GameController.CurrentStaticAndDynamic[i];
				// Only objects due within the latest step are checked. For example, at p 300 these
				// are objects with a starting percentage above 0.2 and at most 0.3. Objects from
				// earlier steps are not checked again.
				if (info.spawnGround == 0 && info.startingPercentage * 1000 <= p && info.startingPercentage * 1000 > p - 100)
					Assert.True(GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]].active, "item " + info.itemId);
			}
		}
		// By progression 1000, the wake-up counter has gone through every tagged object.
		Assert.Equal(GameController.TotalStaticDynamic, GameController.CurrentProgressionStaticDynamic);
		if (level == 30)	// the wind rises over the ground and the rocks
			Assert.True(scene.RunUntil(delegate { return GameController.L3Rock1.renderer.sharedMaterial.GetFloat("_Mul") > 0 && GameController.TheTerrainScript.material[0].GetFloat("_Mul") > 0; }, 300));
		Assert.Equal(0, Engine.ScriptErrors);
	}

	[Fact]
	public void ADefenceTurretFiresAheadOfTheMovingHero()
	{
		Scene scene = WorldTests.Level("world345-turret", 40);
		WakeUpTo(40, 120);
		GameObject turret = null;
		for (int i = 0; i < GameController.TotalStaticDynamic && turret == null; i++)
			if (GameController.CurrentStaticAndDynamic[i].itemId == 4)
				turret = GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]];
		Assert.True(turret.active);
		// The hero is set 600 to the left of the turret, 300 above it and 1500 ahead. The camera
		// is 1000 behind the turret in z.
		GameController.TheHeros.transform.position = turret.transform.position + new Vector3(-600, 300, 1500);
		GameController.TheCamera.transform.position = turret.transform.position - new Vector3(0, 0, 1000);
		int k = GameController.IndexRedBullet;
		// The hero moves 10 along x each frame, for up to 240 frames, until the red bullet slot
		// becomes active.
		for (int f = 0; f < 240 && !GameController.DynamicObject[k].active; f++)
		{
			GameController.TheHeros.transform.position += new Vector3(10, 0, 0);		// crossing its line of fire
			scene.Frame();
		}
		Assert.True(GameController.DynamicObject[k].active);
		Vector3 straight = (GameController.TheHeros.transform.position - turret.collider.bounds.center).normalized;
		// Aiming ahead means the shot's x direction exceeds the straight line to the hero's
		// current position by more than 0.01, since the hero moves toward +x.
		Assert.True(GameScript.ShotSpeed[k].normalized.x > straight.x + 0.01f);
		Assert.Equal(0, Engine.ScriptErrors);
	}
}
