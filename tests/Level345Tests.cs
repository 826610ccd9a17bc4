using System.IO;
using Player;
using UnityEngine;
using Xunit;

public class Level345Tests
{
	// a game saved at that level; the game started again, Continue on the title, past the purchase screen, fire held
	static Scene SavedGameAt(string name, int level)
	{
		Scene scene = StartTests.NewScene(name);
		scene.Input.Add("200", "touch", "640", "400");
		Assert.True(scene.RunUntilPhase("PHASE_title", 400));
		GameController.Init_Debut_Game(false);
		GameController.J_Level = level;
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

	[Fact]
	public void SavedGameAtLevelFourPlaysThroughItsTurretAndDragonToTheStats()
	{
		Scene scene = SavedGameAt("level4", 40);
		Assert.True(scene.RunUntil(delegate { return GameController.BossSpr == 330; }, 8000));
		Assert.True(scene.RunUntilPhase("PHASE_statrank", 3000));
		string log = scene.Output.ToString();
		System.Console.WriteLine(log);
		Assert.Contains("music MusicLevel4", log);
		Assert.Equal(0, Engine.ScriptErrors);
	}

	[Fact]
	public void SavedGameAtLevelFivePlaysToTheKnightThenTheShopLeadsToTheEpilogue()
	{
		Scene scene = SavedGameAt("level5", 50);
		Assert.True(scene.RunUntil(delegate { return GameController.BossSpr == 330; }, 9000));
		Assert.True(scene.RunUntilPhase("PHASE_statrank", 3000));
		string log = scene.Output.ToString();
		System.Console.WriteLine(log);
		Assert.Contains("music MusicLevel5", log);
		Assert.Equal(0, Engine.ScriptErrors);
		scene.Input.Add((scene.FrameNumber + 1).ToString(), "up", "Return");
		scene.Input.Add((scene.FrameNumber + 30).ToString(), "key", "Return");
		scene.Input.Add((scene.FrameNumber + 60).ToString(), "key", "Return");
		Assert.True(scene.RunUntilPhase("PHASE_epilogue", 300));
		Assert.Equal(100, GameController.J_Level);
	}
}
