/*
 * Holds the helpers that start scenes and feed them timed input, along with tests of the start-up
 * sequence, sprite quads, touch zones and the title music. NewScene gives each test name its own
 * folder under the temp path. At schedules input relative to the current frame. IntoTheGame and
 * LevelScene build on these two to reach play either through the menus or by jumping straight to
 * PHASE_game.
 */
using System.IO;
using Player;
using UnityEngine;
using Xunit;

public class StartTests
{
	public static Scene NewScene(string name, bool offline = false)
	{
		string save = Path.Combine(Path.GetTempPath(), "exzeus2-tests", name);
		// The folder left by an earlier run of the same test name is deleted recursively, so the
		// scene starts with no save.
		if (Directory.Exists(save))
			Directory.Delete(save, true);
		return new Scene(save, 1, offline, new StringWriter());
	}

	// input at frames counted from now
	internal static void At(Scene scene, int frames, params string[] action)
	{
		string[] w = new string[action.Length + 1];
		// The scene's input takes an absolute frame. Called at frame 50 with frames 10, this
		// schedules the action for frame 60.
		w[0] = (scene.FrameNumber + frames).ToString();
		action.CopyTo(w, 1);
		scene.Input.Add(w);
	}

	// past the intro to the title, its first line by keys (New game, or Continue with a save), past the purchase screen
	// as a player goes on playing, into the game
	internal static void IntoTheGame(Scene scene, bool fire)
	{
		// This first entry uses absolute frame 200, unlike the relative At calls that follow.
		scene.Input.Add("200", "touch", "640", "400");
		Assert.True(scene.RunUntilPhase("PHASE_title", 400));
		At(scene, 80, "key", "Return");
		Assert.True(scene.RunUntilPhase("PHASE_totoisee", 600));
		At(scene, 20, "key", "Right");
		At(scene, 40, "key", "Return");
		if (fire)
			At(scene, 120, "down", "Return");
		Assert.True(scene.RunUntilPhase("PHASE_game", 200));
	}

	// a level entered straight (as a saved game continues it), fire held or not
	public static Scene LevelScene(string name, int level, bool fire)
	{
		Scene scene = NewScene(name);
		scene.Frame();
		// The game state is initialised before the level is chosen and the phase is entered.
		GameController.Init_Debut_Game(false);
		GameController.J_Level = level;
		scene.GoToPhase("PHASE_game");
		if (fire)
			At(scene, 2, "down", "Return");
		scene.Frame();
		return scene;
	}

	[Fact]
	public void StartsThroughLogosAndIntroToTheTitle()
	{
		Scene scene = NewScene("start");
		scene.Input.Add("200", "touch", "640", "400");
		Assert.True(scene.RunUntilPhase("PHASE_title", 400));
		string log = scene.Output.ToString();
		Assert.Contains("movie LogoAndroid.mp4", log);
		Assert.Contains("movie LogoNvidia.mp4", log);
		Assert.Contains("voice IntroVoice1", log);
		Assert.Contains("PHASE_rate", log);
		scene.Frame();
		Assert.Contains("music MusicTitle", scene.Output.ToString());
		Assert.Equal(0, Engine.ScriptErrors);
	}

	[Fact]
	public void SpriteQuadSitsOnItsHotSpotWithItsSize()
	{
		Engine.Reset();
		GameObject cam = new GameObject("cam");
		SpriteRenderer.RenderingParameters[] rp = new SpriteRenderer.RenderingParameters[1];
		rp[0].autoResetList = true;
		rp[0].renderQueue = 4000;
		SpriteRenderer s = cam.AddComponent<SpriteRenderer>();
		s.Initialize(SpriteRenderer.CameraType.CameraType2D, 8, rp, 2);
		Texture2D tex = new Texture2D(64, 64);
		s.AddInfo(new SPRSpriteInfo[] { new SPRSpriteInfo(0, 0, new Vector2(0.25f, 0.75f), new Vector2(0.5f, 0.5f), 40, 20, new Vector2(10, 20)) }, tex);
		s.Insert2DSprite(new Vector3(100, 200, 0), new Vector3(2, 1, 1), Color.red, 0);
		Engine.Step();
		DrawCall d = Assert.Single(Engine.Drawn);
		Assert.Equal(tex, d.material.mainTexture);
		// The sprite is 40 by 20 with hot spot (10, 20), scaled by (2, 1). One corner is (100 - 10
		// * 2, 200 - 20 * 1) = (80, 180), and the other is (80 + 40 * 2, 180 + 20) = (160, 200).
		Assert.Equal(new Vector3(80, 180, 0), d.vertices[2]);
		Assert.Equal(new Vector3(160, 200, 0), d.vertices[1]);
		Assert.Equal(new Vector2(0.25f, 0.75f), d.uv[2]);
		Assert.Equal(Color.red, d.colors[0]);
		// With autoResetList set, the list is emptied after each step, so nothing is drawn without
		// a new insert.
		Engine.Step();
		Assert.Empty(Engine.Drawn);
		// two textures in one list: one mesh each, each with its own quad
		s.AddInfo(new SPRSpriteInfo[] { new SPRSpriteInfo(0, 0, new Vector2(0.25f, 0.75f), new Vector2(0.5f, 0.5f), 40, 20, new Vector2(10, 20)) }, new Texture2D(64, 64));
		s.Insert2DSprite(new Vector3(100, 200, 0), new Vector3(2, 1, 1), Color.red, 0);
		// The second sprite index refers to the info added with the second texture, so each
		// texture gets its own draw call.
		s.Insert2DSprite(new Vector3(300, 200, 0), new Vector3(2, 1, 1), Color.red, 1);
		Engine.Step();
		Assert.Equal(2, Engine.Drawn.Count);
		Assert.Equal(new Vector3(80, 180, 0), Engine.Drawn[0].vertices[2]);
		Assert.Equal(new Vector3(280, 180, 0), Engine.Drawn[1].vertices[2]);
	}

	[Fact]
	public void TouchZoneSeesOnlyFingersInsideIt()
	{
		Engine.Reset();
		// The finger at x 100 and input y 800 - 300 must fall inside a zone spanning y 250 to 350
		// and outside one starting at x 200.
		Input.SetTouch(0, new Vector2(100, 800 - 300));
		Engine.Step();
		TheJoyScript.Run();
		// The zone (50, 250, 100, 100) spans x 50 to 150 and y 250 to 350, so it holds the finger
		// at (100, 300).
		Assert.True(TheJoyScript.TouchZone(50, 250, 100, 100));
		Assert.False(TheJoyScript.TouchZone(200, 250, 100, 100));
		Assert.Equal(10f, TheJoyScript.TouchZoneY(0, 200, 200, 180));
		Input.ReleaseTouch(0);
		Engine.Step();
		TheJoyScript.Run();
		// Once the touch is released and read, the zone sees nothing.
		Assert.False(TheJoyScript.TouchZone(50, 250, 100, 100));
	}

	[Fact]
	public void TitleMusicEndsWithItsClipAndTheTitleLeaves()
	{
		Scene scene = NewScene("music");
		scene.Input.Add("200", "touch", "640", "400");
		Assert.True(scene.RunUntilPhase("PHASE_title", 400));
		scene.Frame();
		// The title waits for the music clip to end, then moves on to the high-score page within
		// 100 frames.
		Assert.True(scene.RunUntil(delegate { return !GameController.IsMusicPlaying(); }, 1000));
		Assert.True(scene.RunUntilPhase("PHASE_highscore", 100));
	}
}
