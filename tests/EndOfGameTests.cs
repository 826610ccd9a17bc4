/*
 * Tests the end of a game. A score from a game over either ranks in the local high score table,
 * goes through name entry by keys or by touches, is saved, and is still there under a new scene
 * over the same save folder, or it does not rank and goes straight to the high scores. A theory
 * checks both answers of the rate prompt. The tests build scenes through StartTests, queue input
 * as frame-stamped lines on scene.Input, run frames until a phase is reached, and then read the
 * statics on GameController.
 */
using System.IO;
using System.Text;
using Player;
using UnityEngine;
using Xunit;

public class EndOfGameTests
{
	// a scene past its first frame, as a game over of level 1 with that score leaves it, entering the name entry
	static Scene GameOver(string name, int score)
	{
		Scene scene = StartTests.NewScene(name);
		scene.Frame();
		// 10 is the J_Level of a new game's first level, as Level1Tests' NewGame asserts; the
		// country set here is read back with the entry below.
		GameController.J_Level = 10;
		GameController.Heros_Score = score;
		GameController.DataOption.Country = 12;
		scene.GoToPhase("PHASE_name");
		return scene;
	}

	/// <summary>
	/// Decodes the entry's name bytes as ASCII. Names come back padded with spaces to six
	/// characters, so the asserts compare padded text.
	/// </summary>
	static string Name(int rank)
	{
		return Encoding.ASCII.GetString(GameController.DataHighscoreLocal[rank].Name);
	}

	[Fact]
	public void RankedScoreNameEnteredByKeysIsInsertedSavedAndThereNextRun()
	{
		Scene scene = GameOver("name-keys", 7500);
		// Each line splits into a frame, the kind of input and its key. Return takes the letter
		// under the cursor (A), Right moves to B, Return takes it, two Lefts pass A to END, and
		// Return ends the name: AB.
		string[] lines = { "100 key Return", "130 key Right", "170 key Return", "200 key Left", "240 key Left", "280 key Return" };
		foreach (string l in lines)
			scene.Input.Add(l.Split(' '));
		Assert.True(scene.RunUntilPhase("PHASE_entry", 400));
		Assert.Contains("saved opC1.bin", scene.Output.ToString());
		Assert.Equal("AB    ", Name(4));
		Assert.Equal(7500u, GameController.DataHighscoreLocal[4].Score);
		Assert.Equal(12, GameController.DataHighscoreLocal[4].Country);
		// 7500 falls between 8000 and 7000, so it takes rank 4 and every lower entry moves down
		// one. 3000 reaches the last rank, pushing out the 2000 that the skip test finds there.
		Assert.Equal(8000u, GameController.DataHighscoreLocal[3].Score);
		Assert.Equal(7000u, GameController.DataHighscoreLocal[5].Score);
		Assert.Equal(3000u, GameController.DataHighscoreLocal[9].Score);
		Assert.Equal(0, Engine.ScriptErrors);

		// A second scene over the same save folder; after its first frame the inserted entry must
		// still be in the table.
		Scene next = new Scene(scene.SaveFolder, 1, false, new StringWriter());
		next.Frame();
		Assert.Equal("AB    ", Name(4));
		Assert.Equal(7500u, GameController.DataHighscoreLocal[4].Score);
	}

	[Fact]
	public void TouchesEnterDeleteAndEndTheNameOfATopScore()
	{
		Scene scene = GameOver("name-touch", 20000);
		// A, right, B, left x3 (B A END DEL), DEL, right (END), END
		string[] lines = { "100 640 675", "130 820 675", "170 640 675", "200 460 675", "240 460 675", "280 460 675", "320 640 675", "360 820 675", "400 640 675" };
		foreach (string l in lines)
		{
			string[] p = l.Split(' ');
			scene.Input.Add(p[0], "touch", p[1], p[2]);
		}
		Assert.True(scene.RunUntilPhase("PHASE_entry", 500));
		Assert.Equal("A     ", Name(0));
		// 20000 beats the top score, so it takes rank 0 and the old top, 11000, moves to rank 1.
		Assert.Equal(20000u, GameController.DataHighscoreLocal[0].Score);
		Assert.Equal(11000u, GameController.DataHighscoreLocal[1].Score);
		Assert.Equal(3000u, GameController.DataHighscoreLocal[9].Score);
	}

	[Fact]
	public void ScoreThatDoesNotRankSkipsNameEntry()
	{
		Scene scene = GameOver("name-skip", 1500);
		// 1500 does not beat the 2000 at the last rank, so the high score screen comes within 10
		// frames and no save is written.
		Assert.True(scene.RunUntilPhase("PHASE_highscore", 10));
		Assert.False(NameScript.HeroMadeScore);
		Assert.DoesNotContain("saved", scene.Output.ToString());
		Assert.Equal(2000u, GameController.DataHighscoreLocal[9].Score);
		Assert.Equal("ENTER.", Name(9));
	}

	[Theory]
	[InlineData("key Return", true)]
	[InlineData("touch 840 530", false)]
	public void RatePromptYesRatesLaterAsksHalfAnHourOn(string answer, bool yes)
	{
		Scene scene = StartTests.NewScene("rate");
		scene.Frame();
		RateScript.HasPlayed = true;
		GameController.DataOption.TotalSecondPlayed = 1800f;
		scene.GoToPhase("PHASE_rate");
		scene.Input.Add(("80 " + answer).Split(' '));
		// The answer is queued for frame 80, so the title cannot come before it and must come by
		// frame 100.
		Assert.False(scene.RunUntilPhase("PHASE_title", 79));
		Assert.True(scene.RunUntilPhase("PHASE_title", 100));
		Assert.Equal(yes, GameController.DataOption.HasRated);
		// With yes the next target is 1800. With later it is half an hour, 1800 seconds, past the
		// seconds played as they stand when checked. The values are compared to three decimal
		// places.
		Assert.Equal(yes ? 1800f : GameController.DataOption.TotalSecondPlayed + 1800f, GameController.DataOption.NextTargetPlayed, 3);
		Assert.Contains("saved opC1.bin", scene.Output.ToString());
	}
}
