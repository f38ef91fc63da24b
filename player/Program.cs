// The host's part of the game: starts the engine stand-in with scene Menu and plays it from one
// command a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program {
	private static Dictionary<int, Vector2> last = new Dictionary<int, Vector2>();

	public static void Main(string[] args) {
		Run(Console.In, args.Length > 0 ? args[0] : "playerprefs.txt");
	}

	/// <summary>Plays the commands until their end or Application.Quit.</summary>
	public static void Run(TextReader input, string prefsFile) {
		Scenes.Register();
		Engine.Start(prefsFile, "Menu");
		Engine.Frame(new Touch[0]);
		string line;
		while (!Engine.quitting && (line = input.ReadLine()) != null) {
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length > 0 && !w[0].StartsWith("#")) {
				Command(w);
			}
		}
	}

	private static void Command(string[] w) {
		switch (w[0]) {
		case "tap":
			Frames(1, i => new[] { Finger(0, TouchPhase.Began, N(w[1]), N(w[2])) });
			Frames(1, i => new[] { Finger(0, TouchPhase.Ended, N(w[1]), N(w[2])) });
			break;
		case "drag":
			Drag(N(w[1]), N(w[2]), N(w[3]), N(w[4]), w.Length > 5 ? N(w[5]) : 0.5f);
			break;
		case "touch":
			Frames(1, i => Enumerable.Range(0, (w.Length - 1) / 3).Select(f => Finger(f,
				Enum.Parse<TouchPhase>(w[1 + f * 3], true), N(w[2 + f * 3]), N(w[3 + f * 3]))).ToArray());
			break;
		case "key":
			KeyCode key = Enum.Parse<KeyCode>(w[1], true);
			Frames(Count(w.Length > 2 ? N(w[2]) : 0), i => new Touch[0], key);
			Frames(1, i => new Touch[0]);
			break;
		case "wait":
			Frames(Count(N(w[1])), i => new Touch[0]);
			break;
		case "screen":
			Engine.ScreenLines().ForEach(Engine.Print);
			break;
		case "scene":
			Engine.SceneLines().ForEach(Engine.Print);
			break;
		default:
			Engine.Print("unknown command " + w[0]);
			break;
		}
	}

	/// <summary>A finger goes down at 1, moves straight to 2 over the given seconds, and lifts.</summary>
	private static void Drag(float x1, float y1, float x2, float y2, float seconds) {
		int n = Count(seconds);
		Frames(1, i => new[] { Finger(0, TouchPhase.Began, x1, y1) });
		Frames(n, i => new[] { Finger(0, TouchPhase.Moved, x1 + (x2 - x1) * (i + 1) / n, y1 + (y2 - y1) * (i + 1) / n) });
		Frames(1, i => new[] { Finger(0, TouchPhase.Ended, x2, y2) });
	}

	private static void Frames(int count, Func<int, Touch[]> touches, params KeyCode[] keys) {
		for (int i = 0; i < count && !Engine.quitting; i++) {
			Engine.Frame(touches(i), keys);
		}
	}

	private static int Count(float seconds) {
		return Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
	}

	/// <summary>A touch at top-left pixels, handed on as Unity's bottom-left ones; it has moved by the change since the finger's last frame.</summary>
	private static Touch Finger(int id, TouchPhase phase, float x, float y) {
		Vector2 p = Engine.Flip(new Vector2(x, y));
		Vector2 delta = phase == TouchPhase.Began || !last.ContainsKey(id) ? Vector2.zero : p - last[id];
		last[id] = p;
		return new Touch { fingerId = id, phase = phase, position = p, deltaPosition = delta, deltaTime = Time.deltaTime };
	}

	private static float N(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}
