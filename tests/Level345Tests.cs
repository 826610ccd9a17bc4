/*
 * Plays levels 30, 40 and 50 through to the stats screen from a saved game. Along the way it
 * records whether the hero rode a turret, a buggy or a skate, met the wind, or saw the boss enemy
 * type. SavedGameAt writes the save in one Scene and reopens its folder in a new one, so each run
 * goes through saving and loading. The other tests jump straight into a level with LevelScene to
 * check the turret, buggy and wind frame by frame. PlayToTheStats and the tests that read the
 * results share the static flags Tourelle to Boss.
 */
using System.IO;
using Player;
using UnityEngine;
using Xunit;

public class Level345Tests
{
	// a game saved at that level, with the longer energy and shield bars the shops sold on the way there (a step a level);
	// the game started again, Continue on the title, past the purchase screen, fire held
	static Scene SavedGameAt(string name, int level)
	{
		Scene scene = StartTests.NewScene(name);
		scene.Input.Add("200", "touch", "640", "400");
		Assert.True(scene.RunUntilPhase("PHASE_title", 400));
		GameController.Init_Debut_Game(false);
		GameController.J_Level = level;
		// Both bars grow by 35 a level. Level 30 gives 160 + 35 * (3 - 1) = 230, and level 50
		// gives 300.
		GameController.Heros_Energy = GameController.Heros_Energy_nb = GameController.Heros_Shield = GameController.Heros_Shield_nb = 160 + 35 * (level / 10 - 1);
		GameController.GameToSave(false);
		scene.Quit();
		// A new Scene on the same save folder starts with what GameToSave wrote, so Continue has
		// to bring J_Level back.
		scene = new Scene(scene.SaveFolder, 1, false, new StringWriter());
		StartTests.IntoTheGame(scene, true);
		Assert.Equal(level, GameController.J_Level);
		return scene;
	}

	// the level played to its stats, noting what the hero met on the way
	static bool Tourelle, Buggy, Skate, Wind, Boss;
	static bool PlayToTheStats(Scene scene, int boss)
	{
		// The flags are static, so without this reset they would keep values from the previous
		// theory case.
		Tourelle = Buggy = Skate = Wind = Boss = false;
		return scene.RunUntil(delegate
		{
			HeroScript h = GameController.TheHeroScript;
			if (h != null)
			{
				Tourelle |= h.OnTourelle;
				Buggy |= h.OnBuggy;
				Skate |= h.OnSkate;
				// Every one of the 64 enemy pool slots is checked. The boss counts only while its
				// slot is active.
				for (int i = 0; i < 64; i++)
					Boss |= GameController.PoolEnemyType[i] == boss && GameController.PoolEnemy[i].active;
			}
			// The wind is sampled on every frame, including frames with no hero script.
			Wind |= GameController.VentSpeed > 0;
			// The wait ends at the stats phase. If that phase does not come within 12000 frames,
			// the run counts as a failure.
			return scene.Phase == "PHASE_statrank";
		}, 12000);
	}

	[Theory]
	[InlineData(30, "MusicLevel3", 26)]
	[InlineData(40, "MusicLevel4", 20)]
	public void SavedGameAtLevelThreeOrFourPlaysThroughItsBossToTheStats(int level, string music, int boss)
	{
		Scene scene = SavedGameAt("level" + level, level);
		Assert.True(PlayToTheStats(scene, boss));
		string log = scene.Output.ToString();
		Assert.Contains("music " + music, log);
		Assert.Contains("music MusicBoss", log);
		Assert.Contains("voice SOUND_mission_complete", log);
		Assert.True(Boss);
		// Only level 40 is expected to put the hero on a turret, and only level 30 to raise the
		// wind.
		Assert.Equal(level == 40, Tourelle);
		Assert.Equal(level == 30, Wind);
		Assert.True(GameController.Heros_Energy > 0);
		Assert.Equal(0, Engine.ScriptErrors);
	}

	[Fact]
	public void SavedGameAtLevelFivePlaysToTheKnightThenTheShopLeadsToTheEpilogue()
	{
		Scene scene = SavedGameAt("level50", 50);
		Assert.True(PlayToTheStats(scene, 27));
		string log = scene.Output.ToString();
		Assert.Contains("music MusicLevel5", log);
		Assert.Contains("voice SOUND_mission_complete", log);
		Assert.True(Boss && Tourelle && Buggy && Skate);
		Assert.True(GameController.Heros_Energy > 0);
		// The 'up' releases the fire key held since the reload. The three Return presses then lead
		// from the stats into the epilogue.
		StartTests.At(scene, 1, "up", "Return");
		StartTests.At(scene, 30, "key", "Return");
		StartTests.At(scene, 60, "key", "Return");
		Assert.True(scene.RunUntilPhase("PHASE_epilogue", 300));
		// Reaching the epilogue leaves J_Level at 100.
		Assert.Equal(100, GameController.J_Level);
		Assert.Equal(0, Engine.ScriptErrors);
	}

	static void Frames(Scene scene, int n)
	{
		// The predicate never holds, so exactly n frames run.
		scene.RunUntil(delegate { return false; }, n);
	}

	[Fact]
	public void OnATurretTheHeroStaysUntilTheEnemiesAroundAreDownAndTheTurretFiresNoMore()
	{
		Scene scene = StartTests.LevelScene("turret", 40, true);
		HeroScript h = GameController.TheHeroScript;
		// The hero has up to 1500 frames to get onto a turret. While riding, MustBeOnGround is
		// set.
		Assert.True(scene.RunUntil(delegate { return h.OnTourelle; }, 1500));
		Assert.True(GameController.MustBeOnGround);
		BigTourelleScript ridden = null;
		for (int i = 0; i < GameController.TotalStaticDynamic; i++)
			if (GameController.CurrentStaticAndDynamic[i].itemId == 4)
			{
				// Of the item 4 turrets, the one being ridden is the one whose script is disabled.
				BigTourelleScript t = GameController.DynamicObject[GameController.StaticAndDynamicReferenceIndex[i]].GetComponent<BigTourelleScript>();
				if (t.enabled == false)
					ridden = t;
			}
		Assert.NotNull(ridden);
		int prog = GameController.Heros_Progression;
		Assert.True(scene.RunUntil(delegate { return h.OnTourelle == false; }, 1500));
		// While the hero rides, progression moves by at most 5.
		Assert.InRange(GameController.Heros_Progression, prog, prog + 5);
		// The hero gets off only once these three enemy counters add up to 0.
		Assert.Equal(0, GameController.Global_Nb_Enemy + GameController.Global_Nb_Enenmy_Ground + GameController.Maximum_Nb_Enemy);
		Assert.True(Vector3.Distance(h.transform.position, ridden.transform.position) < 400);
		// After 90 more frames, progression has moved past prog + 5 and the ridden turret's script
		// stays disabled.
		Frames(scene, 90);
		Assert.True(GameController.Heros_Progression > prog + 5);
		Assert.False(ridden.enabled);
		Assert.Equal(0, Engine.ScriptErrors);
	}

	[Fact]
	public void TheBuggyBacksWithDownHeldAndAfterTwoSecondsTheHudTellsTheWrongWay()
	{
		Scene scene = StartTests.LevelScene("buggy", 50, false);
		// After the ground zone is set, 120 frames are given for the hero to get onto the buggy.
		GameController.SetGroundZone(0, 940, 920, 3);
		Frames(scene, 120);
		HeroScript h = GameController.TheHeroScript;
		GameObject buggy = GameController.DynamicObject[GameController.IndexBuggy];
		Assert.True(h.OnBuggy && h.OnSkate == false && buggy.active);
		Assert.True(buggy.transform.position.y < h.transform.position.y);
		StartTests.At(scene, 1, "down", "Down");
		Frames(scene, 60);
		int prog = GameController.Heros_Progression;
		Assert.True(h.Speed.z < 0);
		// WrongWay_Cpt grows while the hero backs. After 60 frames it is above 0 but not above 2,
		// so the warning is not yet due.
		Assert.InRange(GameController.WrongWay_Cpt, 0.01f, 2f);
		Frames(scene, 60);
		Assert.True(GameController.WrongWay_Cpt > 2f);
		Assert.True(GameController.Heros_Progression < prog);
		StartTests.At(scene, 1, "up", "Down");
		Frames(scene, 60);
		Assert.True(h.Speed.z > 0);
		// Going forward again resets the counter to exactly 0.
		Assert.Equal(0f, GameController.WrongWay_Cpt);
		GameController.MustBeOnGround = false;		// the zone over: off the machine
		scene.Frame();
		Assert.False(h.OnBuggy || buggy.active);
		Assert.Equal(0, Engine.ScriptErrors);
	}

	[Fact]
	public void TheDesertWindBlowsOnlyOverItsStretchesAndPushesTheHeroAside()
	{
		Scene scene = StartTests.LevelScene("wind", 30, false);
		HeroScript h = GameController.TheHeroScript;
		// The result of this wait is not asserted. It only brings the hero to progression 50,
		// where the wind must still be still.
		scene.RunUntil(delegate { return GameController.Heros_Progression >= 50; }, 600);
		Assert.False(GameController.VentFlag);
		Assert.Equal(0f, GameController.VentSpeed);
		// The wind rises only once progression has reached 60.
		Assert.True(scene.RunUntil(delegate { return GameController.VentSpeed > 0.5f; }, 900));
		Assert.True(GameController.Heros_Progression >= 60);
		float x = h.Offset.x;
		Frames(scene, 20);
		// Over 20 frames, the wind pushes the hero's x offset by more than 20.
		Assert.True(h.Offset.x > x + 20);
		Assert.Contains("sound SOUND_wind", scene.Output.ToString());
		Assert.Equal(0, Engine.ScriptErrors);
	}
}
