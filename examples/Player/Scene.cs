using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Player
{
	// The game's one scene, built as the scene file would build it, and the frames the Unity player runs.
	// Prints one line for each phase entered, music, sound, voice and movie started, and file saved.
	public class Scene
	{
		[DllImport("libc", EntryPoint = "setenv")]
		static extern int setenv(string name, string value, int overwrite);

		static readonly FieldInfo PhaseField = typeof(GameController).GetField("ThePhaseGame", BindingFlags.NonPublic | BindingFlags.Static);

		public GameController Game;
		public TextWriter Output;
		public InputScript Input = new InputScript();
		public string SaveFolder;
		string LastPhase;
		Dictionary<string, DateTime> SavedFiles = new Dictionary<string, DateTime>();

		public Scene(string saveFolder, int seed, bool offline, TextWriter output)
		{
			Output = output;
			SaveFolder = Path.GetFullPath(saveFolder);
			Directory.CreateDirectory(SaveFolder);
			setenv("EXZEUS2_SAVE", SaveFolder, 1);
			setenv("EXZEUS2_OFFLINE", offline ? "1" : "0", 1);
			Engine.Reset();
			Engine.SaveFolder = SaveFolder;
			UnityEngine.Random.seed = seed;
			ResetGameStatics();
			foreach (string f in Directory.GetFiles(SaveFolder))
				SavedFiles[Path.GetFileName(f)] = File.GetLastWriteTimeUtc(f);
			Engine.SoundStarted += OnSound;
			Engine.MovieStarted += OnMovie;

			GameObject camera = new GameObject("Main Camera");
			camera.AddComponent<Camera>();
			camera.AddComponent<CameraScript>();
			new GameObject("Main CameraPostEffect").AddComponent<Camera>();
			new GameObject("Main Camera2D").AddComponent<Camera>();
			new GameObject("LensFlareLight").AddComponent<Light>();
			new GameObject("MainLight").AddComponent<Light>();

			GameObject controller = new GameObject("GameController");
			controller.active = false;
			controller.AddComponent<AudioSource>();
			controller.AddComponent<AudioSource>();
			controller.AddComponent<AudioSource>();
			Game = controller.AddComponent<GameController>();
			foreach (FieldInfo f in typeof(GameController).GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.FieldType == typeof(GameObject) || f.FieldType == typeof(AudioClip) || f.FieldType == typeof(Texture2D) || f.FieldType == typeof(Shader))
					f.SetValue(Game, Resources.Load(f.Name, f.FieldType));
			}
			controller.active = true;
			LastPhase = Phase;
			Print(LastPhase);
		}

		// the game keeps its state in statics: a new scene in the same process starts them as a new process would
		static void ResetGameStatics()
		{
			foreach (Type t in typeof(GameController).Assembly.GetTypes())
			{
				if (t.IsGenericTypeDefinition)
					continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (t.TypeInitializer != null)
				{
					// reflection will not run a type initializer twice; a call from IL does
					DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, t.Module, true);
					ILGenerator il = rerun.GetILGenerator();
					il.Emit(OpCodes.Call, t.TypeInitializer);
					il.Emit(OpCodes.Ret);
					rerun.Invoke(null, null);
				}
			}
		}

		public string Phase
		{
			get { return PhaseField.GetValue(null).ToString(); }
		}

		// straight into a phase, as the game's own routing would enter it (for tests that start past the title)
		public void GoToPhase(string phase)
		{
			PhaseField.SetValue(null, Enum.Parse(typeof(GameController.PHASE_GAME), phase));
			GameController.TypePhaseGame = 0;
		}

		public int FrameNumber
		{
			get { return Engine.FrameCount; }
		}

		void Print(string what)
		{
			Output.WriteLine(Engine.FrameCount + " " + what);
		}

		void OnSound(AudioSource source)
		{
			string kind = "sound";
			if (source == GameController.AudioSourceMusic) kind = "music";
			if (source == GameController.AudioSourceComment) kind = "voice";
			Print(kind + " " + source.clip.name);
		}

		void OnMovie(string path)
		{
			Print("movie " + path);
		}

		// one frame: the input script's actions for it, the engine's frame, then what changed
		public void Frame()
		{
			Input.Apply(Engine.FrameCount + 1);
			Engine.Step();
			string phase = Phase;
			if (phase != LastPhase)
			{
				LastPhase = phase;
				Print(phase);
			}
			foreach (string f in Directory.GetFiles(SaveFolder))
			{
				string name = Path.GetFileName(f);
				DateTime t = File.GetLastWriteTimeUtc(f);
				DateTime old;
				if (!SavedFiles.TryGetValue(name, out old) || old != t)
				{
					SavedFiles[name] = t;
					Print("saved " + name);
				}
			}
		}

		// runs frames until the condition holds, the game quits or maxFrames have passed; true if the condition held
		public bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames && !Engine.QuitRequested; i++)
			{
				Frame();
				if (condition())
					return true;
			}
			return false;
		}

		public bool RunUntilPhase(string phase, int maxFrames)
		{
			return RunUntil(delegate { return Phase == phase; }, maxFrames);
		}

		public void Quit()
		{
			Game.gameObject.SendMessage("OnApplicationQuit", null, SendMessageOptions.DontRequireReceiver);
			Engine.SoundStarted -= OnSound;
			Engine.MovieStarted -= OnMovie;
		}

		// the quads the last frame drew, one line each
		public List<string> DrawnQuads()
		{
			List<string> lines = new List<string>();
			foreach (DrawCall d in Engine.Drawn)
			{
				string head = d.camera.name + " q" + d.material.renderQueue + " " + (d.material.mainTexture != null ? d.material.mainTexture.name : "-");
				for (int i = 0; i + 3 < d.vertices.Length; i += 4)
				{
					Vector3 a = d.vertices[i + 2];
					Vector3 b = d.vertices[i + 1];
					Color c = d.colors != null && d.colors.Length > i ? d.colors[i + 2] : Color.white;
					lines.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture,
						"quad {0} ({1:0.#},{2:0.#})-({3:0.#},{4:0.#}) rgba({5:0.##},{6:0.##},{7:0.##},{8:0.##})",
						head, a.x, a.y, b.x, b.y, c.r, c.g, c.b, c.a));
				}
			}
			return lines;
		}
	}
}
