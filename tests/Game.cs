using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays commands in the player with a fresh preferences file and gives back what it printed.</summary>
public static class Game {
	public static string Prefs(params string[] lines) {
		string file = Path.GetTempFileName();
		File.WriteAllLines(file, lines);
		return file;
	}

	public static string Play(string prefsFile, params string[] commands) {
		StringWriter output = new StringWriter();
		Engine.Out = output;
		Program.Run(new StringReader(string.Join("\n", commands)), prefsFile);
		return output.ToString();
	}

	/// <summary>Runs the engine on with no input, where a test has set something up by hand.</summary>
	public static void Frames(float seconds) {
		for (int i = 0; i < seconds / Time.deltaTime; i++) {
			Engine.Frame(new Touch[0]);
		}
	}

	public static Dictionary<string, string> Saved(string prefsFile) {
		return File.ReadAllLines(prefsFile).Select(l => l.Split('\t')).ToDictionary(f => f[0], f => f[2]);
	}
}
