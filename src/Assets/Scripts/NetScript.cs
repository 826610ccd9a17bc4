using UnityEngine;

// PHASE_boot_net, PHASE_net_net, PHASE_score_net: the online high-score table (GameController.DataHighscore) asked from
// the high-score server through NativeCalls, and the player's entry sent to it after the name entry.
public static class NetScript
{
	private static SpriteRenderer SpriteTitle;
	private static Texture2D ictex0;
	private static int AJ;

	private static bool SkipMe;
	private static int Task;
	private static int PhaseMode;		// 0 wait for the server, 1 no connection, 2 done
	private static float MyDelay;
	private static byte[] Answer = new byte[2048];

	// The server's byte layout, all little-endian. One entry is 16 bytes:
	//   0 uint32 Score, 4 Name (6 ASCII, space-padded), 10 Country, 11 Level (J_Level), 12 EvolutionRobot, 13 Nvidia (0/1), 14..15 zero.
	// TASK_SEND_SCORE's parameters: one entry. HighscoreTaskResult's answer: int32 count, int32 rank (0-based place of the entry
	// sent, -1 if none), then count entries sorted by score (count <= 100).
	static void EntryToBytes(GameController.HighScore_s h, byte[] b, int at)
	{
		System.Array.Copy(System.BitConverter.GetBytes(h.Score), 0, b, at, 4);
		System.Array.Copy(h.Name, 0, b, at + 4, 6);
		b[at + 10] = h.Country;
		b[at + 11] = h.Level;
		b[at + 12] = h.EvolutionRobot;
		b[at + 13] = (byte)(h.Nvidia ? 1 : 0);
	}

	static void BytesToEntry(byte[] b, int at, GameController.HighScore_s h)
	{
		h.Score = System.BitConverter.ToUInt32(b, at);
		System.Array.Copy(b, at + 4, h.Name, 0, 6);
		h.Country = b[at + 10];
		h.Level = b[at + 11];
		h.EvolutionRobot = b[at + 12];
		h.Nvidia = (b[at + 13] != 0);
		h.Ranking = 0;
	}

	public static void init_boot_net()
	{
		init_net(NativeCalls.TaskNetwork.TASK_GET_TABLE, false);
	}

	public static void init_net_net()
	{
		init_net(NativeCalls.TaskNetwork.TASK_GET_TABLE, false);
	}

	public static void init_score_net()
	{
		init_net(NativeCalls.TaskNetwork.TASK_SEND_SCORE, NameScript.HeroMadeScore == false);
	}

	static void init_net(int task, bool skip)
	{
		PauseScript.BackHasBeenPressed = false;
		GameController.InitPhaseGameDone = true;

		Task = task;
		SkipMe = (GameController.DataOption.LocalPlay || skip);
		if (SkipMe)
			return;

		GameController.VblCounter_Display = 0;
		GameController.SpeedFade = -0.8f;

		ictex0 = (Texture2D)Resources.Load("icTexture0", typeof(Texture2D));
		AJ = (GameController.DataOption.Language == 0 ? 0 : 15);

		SpriteRenderer.RenderingParameters[] RP = new SpriteRenderer.RenderingParameters[1];
		RP[0].blending = SpriteRenderer.Blending.Alpha;
		RP[0].renderQueue = 3002;
		RP[0].autoResetList = true;

		SpriteTitle = GameController.TheCamera2D.AddComponent<SpriteRenderer>();
		SpriteTitle.Initialize(SpriteRenderer.CameraType.CameraType2D, 16, RP, 2);
		SpriteTitle.AddInfo(icSpriteInfo.spriteInfo, new Texture2D[] { ictex0 });

		if (task == NativeCalls.TaskNetwork.TASK_SEND_SCORE)
		{
			byte[] Entry = new byte[16];
			EntryToBytes(GameController.DataHighscore[NameScript.HeroMadeThisPosition], Entry, 0);
			NativeCalls.SetNetworkParamFcn(Entry);
		}
		NativeCalls.SetNetworkTaskFcn(task);

		PhaseMode = 0;
		MyDelay = 0;
	}

	public static void update_net()
	{
		if (SkipMe)
		{
			Exit();
			return;
		}

		switch (PhaseMode)
		{
			case 0:
				int q = NativeCalls.HighscoreTaskFcn(0);
				if (q == -1) { PhaseMode = 1; MyDelay = 0; }
				if (q == 1) { ReadTable(); PhaseMode = 2; Exit(); }
				if (q == 0 && (GameController.VblCounter_Display & 127) > 32)
					SpriteTitle.Insert2DSprite(new Vector3(640, 400, 0), 11 + AJ);	// wait
				break;

			case 1:	// not connected: say so, then go on
				SpriteTitle.Insert2DSprite(new Vector3(640, 400, 0), 13 + AJ);
				if (PauseScript.BackHasBeenPressed == true)
				{
					PauseScript.BackHasBeenPressed = false;
					PauseScript.BackRebond = true;
					MyDelay += 5f;
				}
				MyDelay += GameController.DeltaTimeFloat;
				if (MyDelay > 4)
					Exit();
				break;
		}
	}

	static void Exit()
	{
		if (GameController.WantExit == false)
		{
			GameController.WantExit = true;
			GameController.SpeedFade = 1f;
		}
	}

	// the server's table becomes the online table; after TASK_SEND_SCORE its rank is the player's place in it
	static void ReadTable()
	{
		int count = NativeCalls.HighscoreTaskResultFcn(ref Answer);
		int rank = System.BitConverter.ToInt32(Answer, 4);

		for (int i = 0; i < 100; i++)
		{
			GameController.HighScore_s h = GameController.DataHighscore[i];
			if (i < count)
				BytesToEntry(Answer, 8 + i * 16, h);
			else
			{
				h.Score = 0;
				for (int q = 0; q < 6; q++) h.Name[q] = 32;
				h.Country = h.Level = h.EvolutionRobot = h.Ranking = 0;
				h.Nvidia = false;
			}
		}

		if (Task == NativeCalls.TaskNetwork.TASK_SEND_SCORE)
		{
			NameScript.HeroMadeScore = (rank >= 0);
			if (rank >= 0)
				NameScript.HeroMadeThisPosition = rank;
		}
	}

	public static void free_net()
	{
		PauseScript.BackHasBeenPressed = false;
		if (SkipMe)
			return;

		Object.Destroy(SpriteTitle);
		SpriteTitle = null;
		ictex0 = null;
	}
}
