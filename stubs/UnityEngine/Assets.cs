// Stand-in for the Unity engine (not Unity itself): assets and Resources.Load, which reads the
// files under Resources/ beside the build. Art and sounds are not decoded: a texture or clip is
// only its name.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public class Texture : Object {
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
		}
	}

	public class AudioClip : Object {
		public float length;
	}

	public class TextAsset : Object {
		public string text;
	}

	public class Mesh : Object {
	}

	public class RectOffset {
		public int left, right, top, bottom;

		public RectOffset(int left, int right, int top, int bottom) {
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyle {
		public int fontSize;
		public TextAnchor alignment;
		public RectOffset padding = new RectOffset(0, 0, 0, 0);
	}

	public class GUISkin : Object {
		public GUIStyle box = new GUIStyle();
		public GUIStyle label = new GUIStyle();
		public GUIStyle button = new GUIStyle();
	}

	public static class Resources {
		private static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) {
			return Load(path, typeof(Object));
		}

		/// <summary>The same asset comes back on every call, as in Unity; null when no file has that path.</summary>
		public static Object Load(string path, Type type) {
			if (!loaded.TryGetValue(path, out Object asset)) {
				asset = Read(path);
				loaded[path] = asset;
			}
			return asset != null && type.IsInstanceOfType(asset) ? asset : null;
		}

		private static Object Read(string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			Object asset;
			if (File.Exists(file + ".txt")) {
				asset = new TextAsset { text = File.ReadAllText(file + ".txt") };
			} else if (File.Exists(file + ".png")) {
				asset = new Texture2D(1, 1);
			} else if (File.Exists(file + ".wav")) {
				asset = new AudioClip();
			} else if (File.Exists(file + ".guiskin")) {
				asset = new GUISkin();
			} else {
				return null;
			}
			asset.name = Path.GetFileName(path);
			return asset;
		}
	}
}
