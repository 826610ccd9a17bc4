/*
 * Drives level 1 from a new game started on the title. The tests cover a full play-through to the
 * boss and the stats, the path manager's plane lookup, losing all energy into the continue and
 * game over screens, a paid continue followed by the clock running out, and pausing, resuming and
 * quitting. NewGame enters the game through StartTests.IntoTheGame with a fire flag and checks
 * that level 1 was reached. Several tests call RunUntil with a condition that is never true, to
 * run a set number of frames. They then read the static fields of GameController, ContinueScript
 * and PauseScript that the game updates as it runs.
 */
using Player;
using UnityEngine;
using Xunit;

public class Level1Tests
{
	// New game on the title (keys), past the purchase screen as a player goes on playing, into level 1
	static Scene NewGame(string name, bool fire)
	{
		Scene scene = StartTests.NewScene(name);
		// The fire flag is passed on to IntoTheGame; 10 is the J_Level of level 1.
		StartTests.IntoTheGame(scene, fire);
		Assert.Equal(10, GameController.J_Level);
		return scene;
	}

	[Fact]
	public void NewGamePlaysLevelOneThroughItsBossToTheStats()
	{
		Scene scene = NewGame("level1", true);
		// Runs to progression 100 or 600 frames without asserting. By then the score must have
		// grown and the time left must be below Heros_TimeLeftRom.
		scene.RunUntil(delegate { return GameController.Heros_Progression >= 100; }, 600);
		Assert.True(GameController.Heros_Score > 0);
		Assert.True(GameController.Heros_TimeLeft < GameController.Heros_TimeLeftRom);
		Assert.True(scene.RunUntil(delegate { return GameController.BossSpr == 330; }, 5000));
		Assert.Equal(1200, GameController.BossEnergieMax);
		Assert.True(scene.RunUntilPhase("PHASE_statrank", 3000));
		string log = scene.Output.ToString();
		Assert.Contains("music MusicLevel1", log);
		Assert.Contains("music MusicBoss", log);
		Assert.Contains("voice SOUND_mission_complete", log);
		Assert.True(GameController.Heros_stat_nmi_destroyed > 20);
		// Some shots hit and some missed: the hit count must lie strictly between 0 and the total
		// fired.
		Assert.True(GameController.Heros_stat_shoot_hit > 0 && GameController.Heros_stat_shoot_hit < GameController.Heros_stat_shoot_total);
		Assert.True(GameController.Heros_Energy > 0);
		// Once the stats phase is reached, the hero is gone and no dynamic object is left.
		Assert.Null(GameController.TheHeros);
		Assert.Equal(0, GameController.NbDynamicObject);
		Assert.Equal(0, Engine.ScriptErrors);
	}

	[Fact]
	public void PathPlaneAtAPercentageLiesThatFarAlongThePath()
	{
		Scene scene = StartTests.NewScene("path");
		// A 16384-byte buffer, filled by InitHeroEnergyFcn for 1, is the path data handed to
		// LevelPathManager.
		byte[] data = new byte[16384];
		NativeCalls.InitHeroEnergyFcn(1, ref data);
		LevelPathManager path = new LevelPathManager(data, 1f);
		MovementPathData a = new MovementPathData();
		MovementPathData b = new MovementPathData();
		path.CalculatePathPlaneAtPathPercentage(ref a, 0f, 0);
		// At fraction 0 the plane sits at the path's start, (0, 300, 0).
		Assert.Equal(new Vector3(0, 300, 0), a.pathPlane.planeCenter);
		path.CalculatePathPlaneAtPathPercentage(ref a, 0.5f, 0);
		// b lies 100 units further on: 100 / PathLength is added to the fraction, and a's left
		// plane index is passed as the place to start searching. The straight distance is at most
		// the 100 along the path, and shorter where the path bends, hence the range 98 to 100.01.
		path.CalculatePathPlaneAtPathPercentage(ref b, 0.5f + 100f / path.PathLength, a.indexToLeftPathPlane);
		Assert.InRange((b.pathPlane.planeCenter - a.pathPlane.planeCenter).magnitude, 98f, 100.01f);
		Assert.InRange(a.pathPlane.radiusX, 700f, 900f);
		Assert.InRange(a.pathPlane.radiusY, 300f, 400f);
		// the plane faces the way the path goes
		Vector3 way = (b.pathPlane.planeCenter - a.pathPlane.planeCenter).normalized;
		// A dot product above 0.99 keeps the plane's forward within about 8 degrees of the
		// direction from a to b.
		Assert.True(Vector3.Dot(a.pathPlane.localToWorldRotation * Vector3.forward, way) > 0.99f);
		// a point behind the search start is found from the path's beginning
		int left = b.indexToLeftPathPlane;
		path.CalculatePathPlaneAtPathPercentage(ref b, 0.1f, left);
		Assert.True(b.indexToLeftPathPlane < left);
		path.CalculatePathPlaneAtPathPercentage(ref b, 1f, 0);
		// At fraction 1 the left plane is index 98 for this data.
		Assert.Equal(98, b.indexToLeftPathPlane);
	}

	[Fact]
	public void LosingAllEnergyShowsTheContinueScreenAndWithoutCreditsTheGameEndsAtTheName()
	{
		Scene scene = NewGame("death", false);
		// A ContinueStatus above 0 means the continue screen is up; the energy is then 0.
		Assert.True(scene.RunUntil(delegate { return ContinueScript.ContinueStatus > 0; }, 4000));
		Assert.Equal(0, GameController.Heros_Energy);
		int progression = GameController.Heros_Progression;
		Assert.True(scene.RunUntil(delegate { return scene.Output.ToString().Contains("sound SOUND_continue"); }, 100));
		Assert.True(scene.RunUntilPhase("PHASE_name", 1000));
		// The progression stays where the hero died through the continue and game over screens.
		Assert.Equal(progression, GameController.Heros_Progression);
		string log = scene.Output.ToString();
		Assert.Contains("music MusicGameOver", log);
		Assert.DoesNotContain("PHASE_statrank", log);
		Assert.Equal(0, Engine.ScriptErrors);
	}

	[Fact]
	public void ContinuedTheLevelGoesOnAndTheClockRunningOutAsksAgain()
	{
		Scene scene = NewGame("continued", false);
		scene.RunUntil(delegate { return false; }, 30);
		GameController.Heros_Shield = 10;
		GameController.Heros_Energy = 100;
		// A hit of 30 against a shield of 10: the shield takes 10 and drops to 0, and the other 20
		// come off energy, so 100 becomes 80. The hit of 100 then takes the 80 left and brings up
		// the continue screen.
		GameController.TheHeroScript.Hit(new ColInfo(30, Vector3.zero, null));
		Assert.Equal(0, GameController.Heros_Shield);
		Assert.Equal(80, GameController.Heros_Energy);
		GameController.TheHeroScript.Hit(new ColInfo(100, Vector3.zero, null));
		Assert.Equal(1, ContinueScript.ContinueStatus);
		// the continue screen's answer when a credit pays
		ContinueScript.ContinueStatus = 0;
		ContinueScript.UneFois = 1;
		int progression = GameController.Heros_Progression;
		scene.RunUntil(delegate { return false; }, 45);
		// Within 45 frames, energy and shield are back to Heros_Energy_nb and Heros_Shield_nb, the
		// game has not exited, and the level moves on from where it stopped.
		Assert.Equal(GameController.Heros_Energy_nb, GameController.Heros_Energy);
		Assert.Equal(GameController.Heros_Shield_nb, GameController.Heros_Shield);
		Assert.False(GameController.WantExit);
		Assert.True(GameController.Heros_Progression > progression);
		// With the clock at 0, a single frame brings the continue screen back and empties the
		// energy.
		GameController.Heros_TimeLeft = 0;
		scene.Frame();
		Assert.Equal(1, ContinueScript.ContinueStatus);
		Assert.Equal(0, GameController.Heros_Energy);
	}

	[Fact]
	public void EscapePausesThePauseScreenResumesOrQuits()
	{
		Scene scene = NewGame("pause", false);
		scene.RunUntil(delegate { return false; }, 30);
		StartTests.At(scene, 1, "key", "Escape");
		scene.RunUntil(delegate { return false; }, 10);
		// While paused, the status is 1, the music is stopped, and 60 more frames leave
		// progression and time unchanged.
		Assert.Equal(1, PauseScript.PauseStatus);
		Assert.False(GameController.AudioSourceMusic.isPlaying);
		int progression = GameController.Heros_Progression;
		int time = GameController.Heros_TimeLeft;
		scene.RunUntil(delegate { return false; }, 60);
		Assert.Equal(progression, GameController.Heros_Progression);
		Assert.Equal(time, GameController.Heros_TimeLeft);
		StartTests.At(scene, 1, "key", "Escape");
		scene.RunUntil(delegate { return false; }, 10);
		// Escape again resumes the game: the status goes back to 0, the music plays, and the level
		// moves on within 20 frames.
		Assert.Equal(0, PauseScript.PauseStatus);
		Assert.True(GameController.AudioSourceMusic.isPlaying);
		scene.RunUntil(delegate { return false; }, 20);
		Assert.True(GameController.Heros_Progression > progression);
		// the pause key, then "yes" to quitting: back to the title through the rate screen
		StartTests.At(scene, 1, "key", "P");
		StartTests.At(scene, 10, "key", "Left");
		StartTests.At(scene, 20, "key", "Return");
		Assert.True(scene.RunUntilPhase("PHASE_rate", 200));
		// After quitting, the hero is destroyed and pausing is no longer allowed.
		Assert.Null(GameController.TheHeros);
		Assert.False(PauseScript.CanPause);
		Assert.Equal(0, Engine.ScriptErrors);
	}
}
