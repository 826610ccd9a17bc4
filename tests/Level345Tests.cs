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
		GameController.Heros_Energy = GameController.Heros_Energy_nb = GameController.Heros_Shield = GameController.Heros_Shield_nb = 160 + 35 * (level / 10 - 1);
		GameController.GameToSave(false);
		scene.Quit();
		scene = new Scene(scene.SaveFolder, 1, false, new StringWriter());
		scene.Input.Add("200", "touch", "640", "400");
		Assert.True(scene.RunUntilPhase("PHASE_title", 400));
		scene.Input.Add((scene.FrameNumber + 60).ToString(), "key", "Return");
		Assert.True(scene.RunUntilPhase("PHASE_totoisee", 600));
		scene.Input.Add((scene.FrameNumber + 20).ToString(), "key", "Right");
		scene.Input.Add((scene.FrameNumber + 40).ToString(), "key", "Return");
		scene.Input.Add((scene.FrameNumber + 120).ToString(), "down", "Return");
		Assert.True(scene.RunUntilPhase("PHASE_game", 200));
		Assert.Equal(level, GameController.J_Level);
		return scene;
	}

	// the level played to its stats, noting what the hero met on the way
	static bool Tourelle, Buggy, Skate, Wind, Boss;
	static bool PlayToTheStats(Scene scene, int boss)
	{
		Tourelle = Buggy = Skate = Wind = Boss = false;
		return scene.RunUntil(delegate
		{
			HeroScript h = GameController.TheHeroScript;
			if (h != null)
			{
				Tourelle |= h.OnTourelle;
				Buggy |= h.OnBuggy;
				Skate |= h.OnSkate;
				for (int i = 0; i < 64; i++)
					Boss |= GameController.PoolEnemyType[i] == boss && GameController.PoolEnemy[i].active;
			}
			Wind |= GameController.VentSpeed > 0;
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
		scene.Input.Add((scene.FrameNumber + 1).ToString(), "up", "Return");
		scene.Input.Add((scene.FrameNumber + 30).ToString(), "key", "Return");
		scene.Input.Add((scene.FrameNumber + 60).ToString(), "key", "Return");
		Assert.True(scene.RunUntilPhase("PHASE_epilogue", 300));
		Assert.Equal(100, GameController.J_Level);
		Assert.Equal(0, Engine.ScriptErrors);
	}
}
