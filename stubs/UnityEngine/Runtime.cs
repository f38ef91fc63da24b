// Stand-in for the Unity engine (not Unity itself): time, input, screen, application, saved
// preferences, logging, coroutines and the immediate-mode GUI, which records each call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	/// <summary>Every frame is 0.02 s of simulated time; no clock is read.</summary>
	public static class Time {
		public static float time { get { return Engine.frame * deltaTime; } }
		public static float deltaTime { get { return 0.02f; } }
		public static float realtimeSinceStartup { get { return time; } }
		public static float timeSinceLevelLoad { get { return time - Engine.levelLoadTime; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape, F1 }

	/// <summary>Positions are screen pixels from the bottom-left corner, as in Unity.</summary>
	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	public static class Input {
		internal static Touch[] touches = new Touch[0];
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static Dictionary<int, Vector2> began = new Dictionary<int, Vector2>();

		public static bool multiTouchEnabled { get; set; }
		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) {
			return touches[index];
		}

		public static bool GetKey(KeyCode key) {
			return keys.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key) {
			return keysDown.Contains(key);
		}
	}

	public static class Screen {
		/// <summary>
		/// The size is fixed at 1280×720; Unity reports the real display.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum RuntimePlatform { Android }

	public enum SystemLanguage { English, German }

	public static class Application {
		/// <summary>The stand-in is the phone the game was made for.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static SystemLanguage systemLanguage {
			// Only German or English can result, chosen from the UI culture; Unity's
			// systemLanguage also reports many other languages.
			get { return System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "de" ? SystemLanguage.German : SystemLanguage.English; }
		}

		public static void LoadLevel(string name) {
			Engine.loads.Add(new KeyValuePair<string, bool>(name, false));
		}

		public static void LoadLevelAdditive(string name) {
			Engine.loads.Add(new KeyValuePair<string, bool>(name, true));
		}

		public static void Quit() {
			Engine.quit = true;
		}
	}

	/// <summary>Kept in a plain text file (key, type, value a line), written at each change.</summary>
	public static class PlayerPrefs {
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		internal static string file;

		internal static void Open(string path) {
			file = path;
			values.Clear();
			if (File.Exists(path)) {
				foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3)) {
					values[f[0]] = f[1] == "int" ? int.Parse(f[2]) : f[2];
				}
			}
		}

		private static void Save() {
			File.WriteAllLines(file, values.Select(v => v.Key + "\t" + (v.Value is int ? "int" : "string") + "\t" + v.Value));
		}

		public static int GetInt(string key, int defaultValue = 0) {
			return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "") {
			return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
			Save();
		}

		public static void SetString(string key, string value) {
			values[key] = value;
			Save();
		}

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static void DeleteAll() {
			values.Clear();
			Save();
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Engine.Print("log " + message);
		}

		public static void LogError(object message) {
			// Errors print with the same "log" prefix as Log; Unity records them as errors.
			Log(message);
		}
	}

	public class YieldInstruction {
	}

	public class WaitForSeconds : YieldInstruction {
		internal float until;

		public WaitForSeconds(float seconds) {
			// The deadline is fixed when the object is built, so a cached instance does not wait
			// again; Unity counts from each yield.
			until = Time.time + seconds;
		}
	}

	public class Coroutine : YieldInstruction {
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public RequireComponent(Type type) {
		}
	}

	/// <summary>Records each call of this frame (kind, text or texture, rect in screen pixels after group offsets).</summary>
	public static class GUI {
		internal static List<string> records = new List<string>();
		internal static bool layout;
		private static Stack<Vector2> groups = new Stack<Vector2>();

		public static GUISkin skin { get; set; }

		private static Rect Record(string kind, string content, Rect r) {
			foreach (Vector2 g in groups) {
				r.x += g.x;
				r.y += g.y;
			}
			records.Add(kind + " " + content + " " + r);
			return r;
		}

		private static string Quote(string text) {
			return "\"" + (text ?? "").Replace("\n", "\\n") + "\"";
		}

		private static string Name(Texture t) {
			return t == null ? "none" : t.name;
		}

		public static void Label(Rect r, string text) {
			Record("label", Quote(text), r);
		}

		public static void Box(Rect r, string text) {
			Record("box", Quote(text), r);
		}

		public static void DrawTexture(Rect r, Texture t) {
			Record("texture", Name(t), r);
		}

		public static bool Button(Rect r, string text) {
			return Clicked(Record("button", Quote(text), r));
		}

		public static bool Button(Rect r, Texture t) {
			return Clicked(Record("button", Name(t), r));
		}

		/// <summary>True in the frame in which a touch that began inside the rect ends inside it (not in the layout pass).</summary>
		private static bool Clicked(Rect r) {
			return !layout && Input.touches.Any(t => t.phase == TouchPhase.Ended && r.Contains(Engine.Flip(t.position))
				&& Input.began.TryGetValue(t.fingerId, out Vector2 b) && r.Contains(Engine.Flip(b)));
		}

		public static void BeginGroup(Rect r) {
			groups.Push(new Vector2(r.x, r.y));
		}

		public static void EndGroup() {
			groups.Pop();
		}
	}
}
