/*
 * Follows the in-app purchase screens, where each purchase in these tests is refused or cannot
 * reach the server. It checks that the credits, kept above the low byte of
 * ColdStart_Heros_Skin_Defense, do not change. Screens are recognised by the quads they draw.
 * Centred rebuilds the quad string of a sprite drawn with its hot spot at the screen's centre
 * (640, 400), and Draws searches the frame's quads for that string. IcStatic reads private static
 * bool fields of ICscript through reflection.
 */
using System.Reflection;
using Player;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
	// the quad of icSpriteInfo[spr] as ICscript draws it at the screen's centre
	static string Centred(int spr)
	{
		SPRSpriteInfo i = icSpriteInfo.spriteInfo[spr];
		// For example, a sprite 100 wide with hot spot x 50 spans x 590 to 690.
		float x = 640 - i.hotSpot.x, y = 400 - i.hotSpot.y;
		return "icTexture0 (" + x + "," + y + ")-(" + (x + i.width) + "," + (y + i.height) + ")";
	}

	static bool Draws(Scene s, string what)
	{
		foreach (string q in s.DrawnQuads())
			if (q.Contains(what)) return true;
		return false;
	}

	static bool IcStatic(string name)
	{
		// If no such field exists, GetField returns null and the call throws.
		return (bool)typeof(ICscript).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}

	static int Credits()
	{
		// Shifting by 8 drops the low byte, so (7 << 8) | 3 gives 7.
		return GameController.DataOption.ColdStart_Heros_Skin_Defense >> 8;
	}

	// bought from the title's icon: wait, refusal, the choices again, Back to the credits, Back to the title; the next check is silent
	[Fact]
	public void IconPurchaseIsRefusedAndTheNextCheckIsSilent()
	{
		Scene scene = StartTests.NewScene("purchase-icon");
		scene.Input.Add("200", "touch", "640", "400");
		Assert.True(scene.RunUntilPhase("PHASE_title", 400));
		StartTests.At(scene, 90, "touch", "1200", "700");
		Assert.True(scene.RunUntilPhase("PHASE_check_ic", 200));
		Assert.True(scene.RunUntilPhase("PHASE_totoisee", 5));
		int credits = Credits();
		StartTests.At(scene, 60, "touch", "366", "642");
		Assert.True(scene.RunUntilPhase("PHASE_buy_ic", 200));
		StartTests.At(scene, 60, "touch", "430", "546");
		// For any language other than 0, the sprite indices are offset by 15.
		int aj = GameController.DataOption.Language == 0 ? 0 : 15;
		// Sprite 11 is drawn first and sprite 12 within the next 10 frames, both plus the language
		// offset.
		Assert.True(scene.RunUntil(delegate { return Draws(scene, Centred(11 + aj)); }, 100));
		Assert.True(scene.RunUntil(delegate { return Draws(scene, Centred(12 + aj)); }, 10));
		Assert.True(GameController.DataOption.IcError);
		Assert.True(scene.RunUntil(delegate { return Draws(scene, "q3000 IC "); }, 250));
		Assert.Equal("PHASE_buy_ic", scene.Phase);
		StartTests.At(scene, 5, "key", "Escape");
		Assert.True(scene.RunUntilPhase("PHASE_totoisee", 100));
		StartTests.At(scene, 60, "key", "Escape");
		Assert.True(scene.RunUntilPhase("PHASE_title", 200));
		// The refusal leaves the credits unchanged.
		Assert.Equal(credits, Credits());
		StartTests.At(scene, 90, "key", "Space");
		Assert.True(scene.RunUntilPhase("PHASE_check_ic", 200));
		scene.Frame();
		// On the next check, ICscript is not skipped but runs silently, and it still ends with
		// IcError set.
		Assert.False(IcStatic("SkipMe"));
		Assert.True(IcStatic("SilentMode"));
		Assert.True(scene.RunUntilPhase("PHASE_totoisee", 100));
		Assert.True(GameController.DataOption.IcError);
		Assert.Equal(credits, Credits());
		Assert.Equal(0, Engine.ScriptErrors);
	}

	// from a new game (as the title's routing enters it), by keys: the refusal keeps the credits and the game goes on
	[Fact]
	public void RefusedPurchaseSetsIcErrorKeepsCreditsAndGoesOnToTheGame()
	{
		Scene scene = StartTests.NewScene("purchase-new");
		scene.Frame();
		// 7 credits sit in the upper bits and 3 in the low byte, so the whole value can be
		// compared unchanged at the end.
		GameController.DataOption.ColdStart_Heros_Skin_Defense = (7 << 8) | 3;
		ICscript.ComingFrom = 1;
		TotoIseeScript.ComingFrom = 1;
		scene.GoToPhase("PHASE_check_ic");
		Assert.True(scene.RunUntilPhase("PHASE_totoisee", 100));
		StartTests.At(scene, 60, "key", "Return");
		Assert.True(scene.RunUntilPhase("PHASE_buy_ic", 200));
		StartTests.At(scene, 60, "key", "Right");
		StartTests.At(scene, 70, "key", "Return");
		Assert.True(scene.RunUntil(delegate { return GameController.DataOption.IcError; }, 200));
		// One Right before Return selects choice 1.
		Assert.Equal(1, ICscript.UserChoice);
		for (int i = 0; i < 4; i++) StartTests.At(scene, 250 + i * 10, "key", "Right");
		StartTests.At(scene, 300, "key", "Return");
		Assert.True(scene.RunUntil(delegate { return scene.Phase != "PHASE_buy_ic"; }, 400));
		// After the refusal, the new game goes on to PHASE_game.
		Assert.Equal("PHASE_game", scene.Phase);
		Assert.Equal((7 << 8) | 3, GameController.DataOption.ColdStart_Heros_Skin_Defense);
	}

	// no connection to the server: the error screen, no IcError, then the choices again
	[Fact]
	public void NoConnectionShowsTheErrorWithoutIcError()
	{
		Scene scene = StartTests.NewScene("purchase-offline", true);
		scene.Frame();
		scene.GoToPhase("PHASE_buy_ic");
		StartTests.At(scene, 60, "key", "Return");
		int aj = GameController.DataOption.Language == 0 ? 0 : 15;
		Assert.True(scene.RunUntil(delegate { return Draws(scene, Centred(12 + aj)); }, 100));
		Assert.True(scene.RunUntil(delegate { return Draws(scene, "q3000 IC "); }, 250));
		// Without a connection, IcError stays false, unlike after a refusal.
		Assert.False(GameController.DataOption.IcError);
		Assert.Equal("PHASE_buy_ic", scene.Phase);
	}
}
