/*
 * Checks the online score exchange. Send fills a high-score slot as the name entry would and
 * enters PHASE_score_net, and each test follows it to PHASE_entry. A new Scene on the same save
 * folder stands for the next run and reads the table back through PHASE_net_net. Online runs a
 * frame and then clears LocalPlay. The tests check that offline scenes and local play go on
 * without writing netscores.bin.
 */
using System.IO;
using System.Text;
using Player;
using UnityEngine;
using Xunit;

public class NetTests
{
	static Scene Online(Scene scene)
	{
		scene.Frame();
		GameController.DataOption.LocalPlay = false;
		return scene;
	}

	// the player's entry as the name entry leaves it in the online table, then PHASE_score_net
	static void Send(Scene scene, int place, string name, uint score)
	{
		GameController.HighScore_s h = GameController.DataHighscore[place];
		h.Score = score;
		h.Name = Encoding.ASCII.GetBytes(name);
		// Fixed country, level and robot values let the round trip be compared field by field.
		h.Country = 26;
		h.Level = 30;
		h.EvolutionRobot = 2;
		NameScript.HeroMadeScore = true;
		NameScript.HeroMadeThisPosition = place;
		scene.GoToPhase("PHASE_score_net");
	}

	static string Name(int i)
	{
		return Encoding.ASCII.GetString(GameController.DataHighscore[i].Name);
	}

	[Fact]
	public void ScoreSentAfterNameEntryComesBackInTheNextRunsTable()
	{
		Scene scene = Online(StartTests.NewScene("net-send"));
		Send(scene, 0, "ZEUS 1", 4321);
		Assert.True(scene.RunUntilPhase("PHASE_entry", 60));
		Assert.Contains("saved netscores.bin", scene.Output.ToString());
		Assert.Equal(0, Engine.ScriptErrors);

		scene = Online(new Scene(scene.SaveFolder, 1, false, new StringWriter()));
		scene.GoToPhase("PHASE_net_net");
		Assert.True(scene.RunUntilPhase("PHASE_show_level", 60));
		GameController.HighScore_s h = GameController.DataHighscore[0];
		Assert.Equal("ZEUS 1", Name(0));
		// Comparing arrays checks all four fields in one assertion.
		Assert.Equal(new uint[] { 4321, 26, 30, 2 }, new uint[] { h.Score, h.Country, h.Level, h.EvolutionRobot });
		// Slot 1 stays empty, since only one score was sent.
		Assert.Equal(0u, GameController.DataHighscore[1].Score);
		Assert.Equal(0, Engine.ScriptErrors);
	}

	[Fact]
	public void TheServersRankIsTheEntryScreensPlace()
	{
		Scene scene = Online(StartTests.NewScene("net-rank"));
		Send(scene, 0, "FIRST ", 5000);
		Assert.True(scene.RunUntilPhase("PHASE_entry", 60));
		scene = Online(new Scene(scene.SaveFolder, 1, false, new StringWriter()));
		Send(scene, 0, "LATER ", 3000);
		Assert.True(scene.RunUntilPhase("PHASE_entry", 60));
		// The lower score was sent for place 0 but ends at place 1, so the position comes back
		// from the server's table.
		Assert.Equal(1, NameScript.HeroMadeThisPosition);
		// Joining the two names checks both the contents and the order of the table.
		Assert.Equal("FIRST LATER ", Name(0) + Name(1));
	}

	[Fact]
	public void WithNoConnectionItSaysSoAndGoesOn()
	{
		Scene scene = Online(StartTests.NewScene("net-off", true));
		Send(scene, 0, "ZEUS 1", 4321);
		// The wait runs exactly to frame 60.
		scene.RunUntil(delegate { return scene.FrameNumber == 60; }, 60);
		Assert.Contains(scene.DrawnQuads(), delegate (string q) { return q.Contains("icTexture0 (395,370)-(886,431)"); });
		Assert.True(scene.RunUntilPhase("PHASE_entry", 300));
		// PHASE_entry comes only after frame 180, so the no-connection message stays on screen for
		// a while.
		Assert.True(scene.FrameNumber > 4 * 45);
		// The score stays in the table even though it was never sent.
		Assert.Equal(4321u, GameController.DataHighscore[0].Score);
		Assert.DoesNotContain("netscores.bin", scene.Output.ToString());
		Assert.Equal(0, Engine.ScriptErrors);
	}

	[Fact]
	public void LocalPlayLetsThePhasesPass()
	{
		Scene scene = StartTests.NewScene("net-local");
		scene.Frame();
		Send(scene, 0, "ZEUS 1", 4321);
		// With LocalPlay left as it is, the entry phase comes within 2 frames.
		Assert.True(scene.RunUntilPhase("PHASE_entry", 2));
		Assert.DoesNotContain("netscores.bin", scene.Output.ToString());
	}
}
