/*
 * Runs the space interludes and level 2 frame by frame through StartTests.LevelScene and checks
 * GameController's statics along the way. It checks the shoot-them-up camera and the moving
 * cruiser, and asteroids appearing ahead of the hero and going inactive while still ahead. It also
 * checks the enemy types an interlude's pool sends, and level 2's mines, ground zone, snowballs,
 * fog band and boss, down to the stats phase. Active scans a slice of the shared DynamicObject
 * array, so a test finds a live object of a kind by giving the index where that kind starts and
 * how many slots to look at.
 */
using Player;
using UnityEngine;
using Xunit;

public class Level02Tests
{
	/// <summary>
	/// Returns the first active object in the nb slots of DynamicObject from start on, or null when
	/// none is active.
	/// </summary>
	static GameObject Active(int start, int nb)
	{
		for (int k = start; k < start + nb; k++)
			if (GameController.DynamicObject[k].active)
				return GameController.DynamicObject[k];
		return null;
	}

	[Fact]
	public void InterludeFliesTheSpacePathPastTheCruiserShootingWavesAndAsteroidsToTheStats()
	{
		Scene scene = StartTests.LevelScene("space", 0, true);
		// The result is not asserted: this only runs to progression 20 or to 200 frames, and the
		// checks below catch a run that fell short.
		scene.RunUntil(delegate { return GameController.Heros_Progression >= 20; }, 200);
		Assert.True(GameController.Heros_Mode_ShootThemUp);
		Assert.Equal(1, GameController.TheCameraScript.CameraMode);
		Transform cruiser = GameController.DynamicObject[GameController.IndexCruiser].transform;
		Vector3 was = cruiser.position;
		Assert.True(cruiser.gameObject.active);
		scene.Frame();
		// One frame must move the cruiser between 3 and 10 units.
		Assert.InRange((cruiser.position - was).magnitude, 3, 10);
		// an asteroid in the hero's way, broken by its shots before it is reached
		GameObject rock = null;
		Assert.True(scene.RunUntil(delegate { rock = Active(GameController.IndexAsteroid, 32); return rock != null; }, 300));
		// In the hero's own frame, z is the distance ahead and x, y the offset from its line of
		// flight. The asteroid must appear 2000 to 3100 ahead and within 400 of that line.
		Vector3 ahead = GameController.TheHeros.transform.InverseTransformPoint(rock.transform.position);
		Assert.InRange(ahead.z, 2000, 3100);
		Assert.InRange(new Vector2(ahead.x, ahead.y).magnitude, 0, 400);
		Assert.True(scene.RunUntil(delegate { return rock.active == false; }, 300));
		// The asteroid is still in front of the hero when it goes inactive, so it was not flown
		// past.
		Assert.True(GameController.TheHeros.transform.InverseTransformPoint(rock.transform.position).z > 0);
		Assert.True(scene.RunUntilPhase("PHASE_statrank", 3500));
		string log = scene.Output.ToString();
		Assert.Contains("music MusicLevel0", log);
		Assert.Contains("voice SOUND_mission_complete", log);
		// An interlude has no boss, so the boss music must never start.
		Assert.DoesNotContain("music MusicBoss", log);
		Assert.True(GameController.Heros_stat_nmi_destroyed > 20);
		Assert.True(GameController.Heros_Energy > 0);
		Assert.Equal(0, Engine.ScriptErrors);
	}

	[Fact]
	public void EachInterludeSendsTheTypesOfItsOwnPool()
	{
		Scene scene = StartTests.LevelScene("space-0D", 3, true);
		bool[] seen = new bool[64];
		// The condition runs as the scene advances. It records the type of every active pool slot
		// and ends the run at progression 230, or after 1000 frames.
		scene.RunUntil(delegate
		{
			for (int i = 0; i < 64; i++)
				if (GameController.PoolEnemy[i] != null && GameController.PoolEnemy[i].active)
					seen[GameController.PoolEnemyType[i]] = true;
			return GameController.Heros_Progression >= 230;
		}, 1000);
		Assert.True(seen[1] && seen[5] && seen[14]);
		Assert.Equal(0, Engine.ScriptErrors);
	}

	[Fact]
	public void LevelTwoPlaysThroughMinesGroundZonesSnowballsAndItsFogToTheBossAndTheStats()
	{
		Scene scene = StartTests.LevelScene("level2", 20, true);
		Assert.True(scene.RunUntil(delegate { return Active(GameController.IndexMine, 16) != null; }, 300));
		Assert.True(RenderSettings.fog);
		// The level must reach ground zone number 1 within 1000 frames of a mine showing.
		Assert.True(scene.RunUntil(delegate { return GameController.MustBeOnGround; }, 1000));
		Assert.Equal(1, GameController.GroundNumero);
		Assert.True(scene.RunUntil(delegate { return Active(GameController.IndexSnowBall, 4) != null; }, 300));
		// the thick green fog of the registered progressions 365..406, then clear again
		Assert.True(scene.RunUntil(delegate { return GameController.Heros_Progression >= 370; }, 1000));
		Assert.True(GameController.CurrentProgressionStaticDynamic > 10);		// its objects woken so far
		// Inside the band the fog ends at 2000 with this colour; by progression 420 it ends beyond
		// 40000 again.
		Assert.Equal(2000, RenderSettings.fogEndDistance);
		Assert.Equal(new Color(175 / 255f, 1, 225 / 255f, 1), RenderSettings.fogColor);
		Assert.True(scene.RunUntil(delegate { return GameController.Heros_Progression >= 420; }, 300));
		Assert.True(RenderSettings.fogEndDistance > 40000);
		// Both level tests take BossSpr reaching 330 as the boss's arrival; level 2's boss has 800
		// energy where level 1's has 1200.
		Assert.True(scene.RunUntil(delegate { return GameController.BossSpr == 330; }, 3000));
		Assert.Equal(800, GameController.BossEnergieMax);
		Assert.True(scene.RunUntilPhase("PHASE_statrank", 2000));
		string log = scene.Output.ToString();
		Assert.Contains("music MusicLevel2", log);
		Assert.Contains("music MusicBoss", log);
		Assert.Contains("voice SOUND_mission_complete", log);
		Assert.True(GameController.Heros_stat_nmi_destroyed > 30);
		Assert.True(GameController.Heros_Energy > 0);
		Assert.Equal(0, Engine.ScriptErrors);
	}
}
