using System.IO;
using Player;
using UnityEngine;
using Xunit;

public class BetweenLevelsTests
{
	// a game at the end of a level, entering the stats screen as the level's end would
	static void EndOfLevel(Scene scene, int level, int gold)
	{
		// One frame first, so the scene has started before the end-of-level values are set over
		// it.
		scene.Frame();
		GameController.J_Level = level;
		GameController.Heros_Energy = 100;
		GameController.Heros_Energy_nb = GameController.Heros_Shield_nb = GameController.Heros_Lock_nb = 160;
		GameController.Heros_Gold = gold;
		GameController.Heros_Score = 1000;
		// Time left is in milliseconds: 60000 is the 60 s that the stats screen turns into 600
		// points.
		GameController.Heros_TimeLeft = 60000;
		GameController.Heros_stat_nmi_total = 10;
		// 8 of 10 destroyed is the 80 percent checked on the stats screen.
		GameController.Heros_stat_nmi_destroyed = 8;
		scene.GoToPhase("PHASE_statrank");
	}

	[Fact]
	public void StatsThenShopBuysAndRefusesThenSavedGameContinuesAtTheNextLevel()
	{
		Scene scene = StartTests.NewScene("between");
		EndOfLevel(scene, 10, 350);
		Assert.True(scene.RunUntilPhase("PHASE_statrank", 5));
		scene.Frame();
		Assert.Equal(1000 + 600, GameController.Heros_Score);		// 60 s left, 10 points each
		Assert.Equal(80, StatRankScript.Percent[0]);
		StartTests.At(scene, 30, "key", "Return");		// the counters shown at once
		StartTests.At(scene, 60, "key", "Return");		// next
		Assert.True(scene.RunUntilPhase("PHASE_shop", 200));
		Assert.Equal(0, GameController.J_Level);		// level 1 leads to the interlude 0A

		StartTests.At(scene, 40, "key", "Return");		// defense, 300 of the 350
		StartTests.At(scene, 50, "key", "Return");		// again: 50 left, refused
		StartTests.At(scene, 60, "key", "Escape");
		Assert.True(scene.RunUntilPhase("PHASE_show_level", 200));
		string log = scene.Output.ToString();
		Assert.Contains("music MusicStat", log);
		Assert.Contains("sound SOUND_coin", log);
		Assert.Contains("sound SOUND_choc", log);
		Assert.Contains("saved opC", log);
		// 350 less the 300 paid once; the refused second purchase took nothing.
		Assert.Equal(50, GameController.Heros_Gold);
		Assert.Equal(1, GameController.Heros_Skin_Defense);
		Assert.Equal(0, Engine.ScriptErrors);
		scene.Quit();

		// started again: Continue on the title takes the game back where the save left it
		scene = new Scene(scene.SaveFolder, 1, false, new StringWriter());
		scene.Input.Add("200", "touch", "640", "400");
		Assert.True(scene.RunUntilPhase("PHASE_title", 400));
		StartTests.At(scene, 60, "key", "Return");
		Assert.True(scene.RunUntil(delegate { return scene.Phase != "PHASE_title"; }, 300));
		Assert.Equal(0, GameController.J_Level);
		Assert.Equal(50, GameController.Heros_Gold);
		Assert.Equal(1, GameController.Heros_Skin_Defense);
		// 1600 includes the 600 of the stats bonus, so the save came after the stats screen
		// counted it.
		Assert.Equal(1600, GameController.Heros_Score);
		Assert.Equal(0, Engine.ScriptErrors);
	}

	[Fact]
	public void ShopSellsOnlyWhatTheGoldCoversUpToEachTop()
	{
		Scene scene = StartTests.NewScene("shop");
		scene.Frame();
		GameController.Heros_Gold = 250;
		// Energy is 35 under the 335 top; shield is already at it.
		GameController.Heros_Energy_nb = 300;
		GameController.Heros_Shield_nb = 335;
		Assert.False(ShopScript.Buy(0));			// 300 asked
		Assert.True(ShopScript.Buy(3));				// the energy bar grows a step, to the HUD's top
		Assert.Equal(335, GameController.Heros_Energy_nb);
		Assert.False(ShopScript.Buy(3));			// no step past it
		Assert.False(ShopScript.Buy(4));
		// 250 less 100 for the one energy step; the refused purchases took nothing.
		Assert.Equal(150, GameController.Heros_Gold);
		Assert.True(ShopScript.Buy(7));
		Assert.Equal(1, GameController.Heros_Super_Weapon[1]);
		// 150 spent to the last coin: a purchase that costs exactly the gold left goes through.
		Assert.Equal(0, GameController.Heros_Gold);
	}

	[Fact]
	public void AfterTheLastLevelTheEpilogueLeadsToNameEntry()
	{
		Scene scene = StartTests.NewScene("epilogue");
		// Level 50 ends the game: its stats lead to the epilogue instead of the shop, with J_Level
		// at 100.
		EndOfLevel(scene, 50, 0);
		GameController.Heros_Skin_Weapon = 2;
		StartTests.At(scene, 30, "key", "Return");
		StartTests.At(scene, 60, "key", "Return");
		Assert.True(scene.RunUntilPhase("PHASE_epilogue", 200));
		Assert.Equal(100, GameController.J_Level);
		Assert.Equal(2, GameController.DataOption.ColdStart_Heros_Skin_Weapon);	// the upgrades kept for the next new game
		for (int i = 1; i <= 3; i++)
			StartTests.At(scene, 100 * i, "key", "Return");		// three pages
		Assert.True(scene.RunUntilPhase("PHASE_name", 500));
		string log = scene.Output.ToString();
		Assert.DoesNotContain("PHASE_shop", log);
		Assert.Contains("music MusicIntro", log);
		Assert.Equal(0, Engine.ScriptErrors);
	}
}
