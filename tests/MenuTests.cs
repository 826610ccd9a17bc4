/*
 * Drives the title, options, tutorial and calibration pages with timed input and checks what they
 * save and where they lead. SceneAt runs one frame, jumps to a phase and runs one more frame
 * before any input arrives. Several tests save in one Scene and then open a new Scene on the same
 * folder, which stands for the next run. The operator-option tests call OptionScript's save and
 * load directly. They check that the file turns over and that a checksum mismatch leaves the
 * current values in place.
 */
using System.IO;
using Player;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static Scene SceneAt(string name, string phase)
	{
		Scene scene = StartTests.NewScene(name);
		scene.Frame();
		scene.GoToPhase(phase);
		scene.Frame();
		return scene;
	}

	[Fact]
	public void OptionsChangedAreSavedAndStartTheNextRun()
	{
		Scene scene = SceneAt("options", "PHASE_option");
		// Six Left presses, 6 frames apart, take the volume from 1 to 0.7, a step of 0.05 each.
		for (int i = 0; i < 6; i++)
			StartTests.At(scene, 40 + 6 * i, "key", "Left");	// music volume 1 -> 0.7
		StartTests.At(scene, 100, "key", "Return");			// controls
		StartTests.At(scene, 150, "key", "Return");			// online
		StartTests.At(scene, 200, "key", "Down");
		StartTests.At(scene, 210, "key", "Down");
		StartTests.At(scene, 220, "touch", "850", "450");		// country: the next one
		StartTests.At(scene, 260, "key", "Return");			// game options
		StartTests.At(scene, 310, "key", "Right");				// difficulty 1 -> 2
		for (int i = 0; i < 4; i++)
			StartTests.At(scene, 350 + 40 * i, "key", "Escape");	// back to the sound page, then out
		Assert.True(scene.RunUntilPhase("PHASE_title", 700));
		// Leaving the options writes opC1.bin.
		Assert.Contains("saved opC1.bin", scene.Output.ToString());
		Assert.Equal(0, Engine.ScriptErrors);

		// The new Scene reads the options saved by the first one.
		Scene again = new Scene(scene.SaveFolder, 1, false, new StringWriter());
		again.Frame();
		// The comparison uses 3 decimal places, because 0.7 reached by repeated float steps need
		// not be exact.
		Assert.Equal(0.7f, GameController.DataOption.MusicVolume, 3);
		Assert.Equal(2, GameController.DataOption.DifficultyLevel);
		Assert.Equal(75, GameController.DataOption.Country);	// after UNITED STATES, URUGUAY
		again.GoToPhase("PHASE_option");
		again.RunUntil(delegate { return false; }, 10);
		Assert.Contains(again.DrawnQuads(), delegate(string q) { return q.Contains("(505,259)-(918,295)"); });	// the music bar at 0.7
		// The loaded volume is also applied to the music source, not only stored.
		Assert.Equal(0.7f, GameController.AudioSourceMusic.volume, 3);
	}

	[Fact]
	public void OperatorOptionsAndHighScoresReadBackWhatWasSaved()
	{
		StartTests.NewScene("operator").Frame();
		GameController.DataOption.SfxVolume = 0.25f;
		GameController.DataOption.Country = 16;
		GameController.DataOption.Calibration = Quaternion.Euler(30f, 0f, 10f);
		GameController.DataHighscoreLocal[3].Score = 123456;
		GameController.DataHighscore[99].Name[0] = (byte)'Z';
		OptionScript.save_operator_options();
		OptionScript.save_operator_options();	// the file turns: opC2 replaces opC1
		// After the second save, scrv reads 2, matching opC2.
		Assert.Equal(2, PlayerPrefs.GetInt("scrv", 0));
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "opC1.bin")));

		// Every saved value is overwritten here, so the load has to bring each one back.
		GameController.DataOption.SfxVolume = 1f;
		GameController.DataOption.Country = 59;
		GameController.DataOption.Calibration = Quaternion.identity;
		GameController.DataHighscoreLocal[3].Score = 0;
		GameController.DataHighscore[99].Name[0] = (byte)'E';
		OptionScript.load_operator_options();
		Assert.Equal(0.25f, GameController.DataOption.SfxVolume);
		Assert.Equal(16, GameController.DataOption.Country);
		Assert.Equal(Quaternion.Euler(30f, 0f, 10f).z, GameController.DataOption.Calibration.z, 5);
		// The score is unsigned, so the expected value carries the u suffix.
		Assert.Equal(123456u, GameController.DataHighscoreLocal[3].Score);
		Assert.Equal((byte)'Z', GameController.DataHighscore[99].Name[0]);
	}

	[Fact]
	public void FileWhoseChecksumDoesNotMatchIsIgnored()
	{
		StartTests.NewScene("checksum").Frame();
		GameController.DataOption.Country = 16;
		OptionScript.save_operator_options();
		GameController.DataOption.Country = 59;
		// the checksum weighs in all 48 bytes of the user id, the key only the first 32: the file still deciphers
		GooglePlayDownloader.UserID[47]++;
		OptionScript.load_operator_options();
		// With the changed id, the load leaves Country at the current 59 instead of the saved 16.
		Assert.Equal(59, GameController.DataOption.Country);
		GooglePlayDownloader.UserID[47]--;
		// With the byte restored, the same file loads again.
		OptionScript.load_operator_options();
		Assert.Equal(16, GameController.DataOption.Country);
	}

	// title lines: 0 continue, 1 new game, 2 options, 3 tutorial
	[Theory]
	[InlineData("touch", 1, "PHASE_calibration")]
	[InlineData("keys", 1, "PHASE_net_net")]
	[InlineData("keys", 2, "PHASE_option")]
	[InlineData("touch", 3, "PHASE_tutorial0")]
	[InlineData("Space", 0, "PHASE_check_ic")]
	[InlineData("Escape", 0, "quit")]
	public void TitleRoutesEachChoice(string by, int line, string phase)
	{
		Scene scene = StartTests.NewScene("title");
		scene.Frame();
		GameController.DataOption.J_Level = 10;	// a saved game to continue
		scene.GoToPhase("PHASE_title");
		if (by == "touch")
		{
			StartTests.At(scene, 100, "touch", "640", (400 + 80 * line).ToString());
			StartTests.At(scene, 110, "touch", "640", (400 + 80 * line).ToString());
		}
		else if (by == "keys")
		{
			for (int i = 0; i < line; i++)
				StartTests.At(scene, 100 + 6 * i, "key", "Down");
			StartTests.At(scene, 130, "key", "Return");
		}
		else
			StartTests.At(scene, 100, "key", by);
		scene.RunUntil(delegate { return scene.Phase != "PHASE_title"; }, 400);
		// A quit shows in Engine.QuitRequested, not in the phase, so it is mapped to "quit" for
		// the comparison.
		Assert.Equal(phase, Engine.QuitRequested ? "quit" : scene.Phase);
		// Choosing by keys sets ControlType to 2. Touch and the single keys leave it at 0.
		Assert.Equal(by == "keys" ? 2 : 0, GameController.DataOption.ControlType);
		Assert.Equal(0, Engine.ScriptErrors);
	}

	[Fact]
	public void TutorialPagesGoOnAndBackAndEndOnTheTitle()
	{
		Scene scene = SceneAt("tutorial", "PHASE_tutorial1");
		StartTests.At(scene, 30, "key", "Return");		// page 2
		StartTests.At(scene, 100, "key", "Escape");	// page 1
		StartTests.At(scene, 170, "key", "Space");		// the movie again, then page 1
		for (int i = 0; i < 4; i++)
			StartTests.At(scene, 300 + 70 * i, "touch", "640", "300");
		Assert.True(scene.RunUntilPhase("PHASE_title", 700));
		string log = scene.Output.ToString();
		int at = 0;
		// Each search starts where the previous match was found, so the log must hold these
		// entries in this order. The surrounding space and newline stop one phase name from
		// matching as a prefix of another.
		foreach (string p in new string[] { "PHASE_tutorial2", "PHASE_tutorial1", "PHASE_tutorial0", "movie exzeus2tuto.mp4", "PHASE_tutorial1",
			"PHASE_tutorial2", "PHASE_tutorial3", "PHASE_tutorial4", "PHASE_title" })
		{
			at = log.IndexOf(" " + p + "\n", at);
			Assert.True(at >= 0, p);
		}
		Assert.Equal(0, Engine.ScriptErrors);
	}

	[Fact]
	public void CalibrationTakesTheTiltHeldAsRestThenGoesOnline()
	{
		Scene scene = SceneAt("calibration", "PHASE_calibration");
		// The tilt is fed at frame 10 and confirmed by a touch at frame 40.
		Vector3 tilt = new Vector3(0.3f, -0.5f, -0.81f);
		StartTests.At(scene, 10, "tilt", "0.3", "-0.5", "-0.81");
		StartTests.At(scene, 40, "touch", "640", "400");
		Assert.True(scene.RunUntilPhase("PHASE_net_net", 300));
		// Applying the calibration to (0, 0, -1) must give the held tilt's direction, normalised.
		Vector3 rest = GameController.DataOption.Calibration * new Vector3(0f, 0f, -1f);
		Assert.Equal(0f, Vector3.Distance(rest, tilt.normalized), 3);
		// With the device held at the new rest position, the analog direction reads 0.
		Assert.Equal(0f, TheJoyScript.AnalogDir.magnitude, 3);
		Assert.Equal(0, Engine.ScriptErrors);
	}

	[Fact]
	public void BackOnTheCalibrationKeepsTheOldOne()
	{
		Scene scene = SceneAt("calibration-back", "PHASE_calibration");
		StartTests.At(scene, 10, "tilt", "0.3", "-0.5", "-0.81");
		StartTests.At(scene, 40, "key", "Escape");
		Assert.True(scene.RunUntilPhase("PHASE_net_net", 300));
		// Escape leaves the calibration at identity, so the tilt fed at frame 10 is not kept.
		Assert.Equal(Quaternion.identity, GameController.DataOption.Calibration);
	}

	[Fact]
	public void JoypadButtonsGiveTheirRemappedBitsAndScanSeesOnlyNewPresses()
	{
		StartTests.NewScene("joypad").Frame();
		GameController.DataOption.UsbControllerRemap[0] = 5;	// fire
		GameController.DataOption.UsbControllerRemap[6] = 2;	// up
		Input.SetKey(KeyCode.JoystickButton5, true);
		Input.SetKey(KeyCode.JoystickButton2, true);
		Engine.Step();
		TheJoyScript.Run();
		// Button 5, remapped to fire, gives bit 16. Button 2, remapped to up, gives bit 1 and also
		// sets AnalogDir.y to 1.
		Assert.Equal(16u | 1u, TheJoyScript.JoyButton);
		Assert.Equal(1f, TheJoyScript.AnalogDir.y);
		// ScanKeys reports a new press on the first step. On the next step the keys are still
		// held, and it returns -1.
		Assert.Equal(2, TheJoyScript.ScanKeys());
		Engine.Step();
		Assert.Equal(-1, TheJoyScript.ScanKeys());
	}

	[Fact]
	public void BackWhileRemappingTheJoypadCancelsItAndStaysOnThePage()
	{
		Scene scene = SceneAt("remap", "PHASE_option");
		GameController.DataOption.ControlType = 2;
		StartTests.At(scene, 40, "key", "Return");		// controls
		StartTests.At(scene, 100, "key", "Down");
		StartTests.At(scene, 110, "key", "Down");
		StartTests.At(scene, 120, "key", "Down");		// from the tilt sensitivity line: remap the joypad
		StartTests.At(scene, 180, "key", "JoystickButton9");
		StartTests.At(scene, 300, "key", "Escape", "4");
		scene.RunUntil(delegate { return false; }, 400);
		// Slot 0 stays at 0, so the button pressed during remapping is not kept after Escape.
		Assert.Equal(0, GameController.DataOption.UsbControllerRemap[0]);
		string log = scene.Output.ToString();
		Assert.Equal(1, log.Split("sound SOUND_flip").Length - 1);	// only the page turn to the controls
		Assert.Equal("PHASE_option", scene.Phase);
	}
}
