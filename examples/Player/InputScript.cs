using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Player
{
	// What the player's fingers, keys and hands do, one action a line at a frame number:
	//   <frame> key <Key> [frames]        hold a key (UpArrow, DownArrow, LeftArrow, RightArrow, Return, Space, Escape, P...; Up/Down/Left/Right/Enter too), 2 frames by default
	//   <frame> down <Key> / up <Key>     press / release a key
	//   <frame> touch <x> <y> [frames]    a finger at x y of the 1280x800 screen (y down), 2 frames by default
	//   <frame> tilt <x> <y> <z>          the device's acceleration
	// '#' starts a comment.
	public class InputScript
	{
		class Action
		{
			public int Frame;
			public string Verb;
			public KeyCode Key;
			public Vector3 Value;
			public int Frames;
		}

		List<Action> Actions = new List<Action>();
		List<KeyValuePair<int, KeyCode>> KeyReleases = new List<KeyValuePair<int, KeyCode>>();
		List<KeyValuePair<int, int>> TouchReleases = new List<KeyValuePair<int, int>>();
		int NextFinger;

		public static InputScript Load(string path)
		{
			return Parse(File.ReadAllText(path));
		}

		public static InputScript Parse(string text)
		{
			InputScript s = new InputScript();
			foreach (string raw in text.Split('\n'))
			{
				string line = raw;
				int hash = line.IndexOf('#');
				if (hash >= 0)
					line = line.Substring(0, hash);
				string[] w = line.Split(new char[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length < 2)
					continue;
				s.Add(w);
			}
			return s;
		}

		// one action, as its words: frame verb arguments...
		public void Add(params string[] w)
		{
			Action a = new Action();
			a.Frame = int.Parse(w[0]);
			a.Verb = w[1];
			a.Frames = 2;
			switch (a.Verb)
			{
				case "key":
				case "down":
				case "up":
					a.Key = ParseKey(w[2]);
					if (w.Length > 3) a.Frames = int.Parse(w[3]);
					break;
				case "touch":
					a.Value = new Vector3(Number(w[2]), Number(w[3]), 0f);
					if (w.Length > 4) a.Frames = int.Parse(w[4]);
					break;
				case "tilt":
					a.Value = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
					break;
				default:
					throw new FormatException("unknown input action: " + a.Verb);
			}
			Actions.Add(a);
		}

		static float Number(string s)
		{
			return float.Parse(s, CultureInfo.InvariantCulture);
		}

		static KeyCode ParseKey(string name)
		{
			switch (name)
			{
				case "Up": return KeyCode.UpArrow;
				case "Down": return KeyCode.DownArrow;
				case "Left": return KeyCode.LeftArrow;
				case "Right": return KeyCode.RightArrow;
				case "Enter": return KeyCode.Return;
			}
			return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
		}

		// sets the engine's input for this frame
		public void Apply(int frame)
		{
			for (int i = KeyReleases.Count - 1; i >= 0; i--)
				if (KeyReleases[i].Key <= frame)
				{
					UnityEngine.Input.SetKey(KeyReleases[i].Value, false);
					KeyReleases.RemoveAt(i);
				}
			for (int i = TouchReleases.Count - 1; i >= 0; i--)
				if (TouchReleases[i].Key <= frame)
				{
					UnityEngine.Input.ReleaseTouch(TouchReleases[i].Value);
					TouchReleases.RemoveAt(i);
				}
			foreach (Action a in Actions)
			{
				if (a.Frame != frame)
					continue;
				switch (a.Verb)
				{
					case "key":
						UnityEngine.Input.SetKey(a.Key, true);
						KeyReleases.Add(new KeyValuePair<int, KeyCode>(frame + a.Frames, a.Key));
						break;
					case "down":
						UnityEngine.Input.SetKey(a.Key, true);
						break;
					case "up":
						UnityEngine.Input.SetKey(a.Key, false);
						break;
					case "touch":
						int finger = NextFinger++;
						UnityEngine.Input.SetTouch(finger, new Vector2(a.Value.x * Screen.width / 1280f, (800f - a.Value.y) * Screen.height / 800f));
						TouchReleases.Add(new KeyValuePair<int, int>(frame + a.Frames, finger));
						break;
					case "tilt":
						UnityEngine.Input.SetAcceleration(a.Value);
						break;
				}
			}
		}
	}
}
