/*
 * Parses the command-line flags, with an unknown flag printing usage and returning 2. It then
 * builds a Scene that writes to standard output, loads an input script if one is given, and steps
 * frames until the frame limit or a quit request. It prints the drawn quads of each listed frame,
 * then calls Quit and returns 0.
 */
using System;
using UnityEngine;

namespace Player
{
	// dotnet run --project examples/Player -- [--frames N] [--seed S] [--save DIR] [--offline] [--input FILE] [--list FRAME]...
	public static class Program
	{
		public static int Main(string[] args)
		{
			int frames = 3000;
			int seed = 1;
			string save = "save";
			bool offline = false;
			string input = null;
			System.Collections.Generic.List<int> lists = new System.Collections.Generic.List<int>();
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--frames": frames = int.Parse(args[++i]); break;
					case "--seed": seed = int.Parse(args[++i]); break;
					case "--save": save = args[++i]; break;
					case "--offline": offline = true; break;
					case "--input": input = args[++i]; break;
					case "--list": lists.Add(int.Parse(args[++i])); break;
					default:
						Console.Error.WriteLine("usage: Player [--frames N] [--seed S] [--save DIR] [--offline] [--input FILE] [--list FRAME]...");
						return 2;
				}
			}
			Scene scene = new Scene(save, seed, offline, Console.Out);
			if (input != null)
				scene.Input = InputScript.Load(input);
			while (scene.FrameNumber < frames && !Engine.QuitRequested)
			{
				scene.Frame();
				// The list is checked after the step, so --list 10 prints the quads of the frame
				// that brought FrameNumber to 10, each line prefixed with 10.
				if (lists.Contains(scene.FrameNumber))
					foreach (string line in scene.DrawnQuads())
						Console.WriteLine(scene.FrameNumber + " " + line);
			}
			if (Engine.QuitRequested)
				Console.WriteLine(scene.FrameNumber + " quit");
			scene.Quit();
			return 0;
		}
	}
}
