/*
 * Loads level 20 with the hero and camera scripts off, wakes its static objects at progression
 * 370, and checks that exactly the objects due by then are active. It then raises progression to
 * 450 and checks the fog, the effect of two hits and a ground zone. Obj returns the pooled
 * GameObject of the first tagged object with a given itemId, or null if there is none.
 */
using Player;
using UnityEngine;
using Xunit;

public class Level2WorldTests
{
	static GameObject Obj(int itemId)
	{
		for (int i = 0; i < GameController.TotalStaticDynamic; i++)
			if (GameController.CurrentStaticAndDynamic[i].itemId == itemId)
				return GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]];
		return null;
	}

	[Fact]
	public void Level2WakesItsObjectsAndItsFogAsTheProgressionRises()
	{
		Scene scene = WorldTests.Level("world-level2", 20);
		GameController.Heros_Progression = 370;
		level2script.WakeUpStaticLevel();
		for (int i = 0; i < GameController.TotalStaticDynamic; i++)
		{
			TaggedObjectInfo info = GameController.CurrentStaticAndDynamic[i];
			// An object is due when its spawnGround is 0 and its starting percentage is at most
			// 0.37, which is progression 370 on the 0–1000 scale.
			Assert.Equal(info.spawnGround == 0 && info.startingPercentage <= 0.37f, GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]].active);
		}
		GameController.Heros_Progression = 450;
		scene.Frame();
		// One frame at progression 450 is enough for the fog to take these values.
		Assert.Equal(29000, RenderSettings.fogEndDistance);
		Assert.Equal(new Color(175 / 255f, 225 / 255f, 1, 1), RenderSettings.fogColor);

		GameObject villa = Obj(13);
		GameObject tree = Obj(11);
		villa.SendMessage("Hit", new ColInfo(1000, villa.transform.position, null, false), SendMessageOptions.DontRequireReceiver);
		tree.SendMessage("Hit", new ColInfo(1000, tree.transform.position, null, false), SendMessageOptions.DontRequireReceiver);
		// The same 1000-strong hit leaves item 13 active but switches item 11 off.
		Assert.True(villa.active);
		Assert.False(tree.active);
		// Objects of item 2 wake only through the ground zone, not through the progression.
		GameController.SetGroundZone(250, 330, 300, 1);
		Assert.True(Obj(2).active);
		Assert.Equal(0, Engine.ScriptErrors);
	}
}
