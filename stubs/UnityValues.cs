// Stand-in for the Unity engine (not a rebuild): only the members that the scripts, the example and the tests call.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Color {
		/// <summary>
		/// No alpha, unlike Unity's Color, so ToString prints RGB with three values where Unity
		/// prints RGBA with four.
		/// </summary>
		public float r, g, b;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGB({0:F3}, {1:F3}, {2:F3})", r, g, b); }
	}

	public struct GradientColorKey {
		public Color color;
		public float time;
		public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
	}

	public class Gradient {
		public GradientColorKey[] colorKeys;

		// Linear between the keys around time; the end keys' colours outside them.
		public Color Evaluate(float time) {
			GradientColorKey[] k = colorKeys;
			int i = 0;
			while (i < k.Length && k[i].time < time) i++;
			if (i == 0 || i == k.Length) return k[System.Math.Min(i, k.Length - 1)].color;
			Color a = k[i - 1].color, b = k[i].color;
			float f = (time - k[i - 1].time) / (k[i].time - k[i - 1].time);
			return new Color(a.r + (b.r - a.r) * f, a.g + (b.g - a.g) * f, a.b + (b.b - a.b) * f);
		}
	}

	public static class Mathf {
		public static int RoundToInt(float f) { return (int)System.Math.Round(f); }
	}

	public enum KeyCode { None, Escape }

	// State that the host sets for one frame.
	public static class Input {
		public static KeyCode keyUp;
		public static bool mouseDown, mouseUp;
		public static Vector3 mousePosition;
		public static bool GetKeyUp(KeyCode key) { return key == keyUp; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
	}

	public static class Screen { public static int width = 1280, height = 720; }
	public class WaitForSeconds { public WaitForSeconds(float seconds) { } }
	/// <summary>
	/// A writable field here, which the tests reassign; in Unity it is read-only.
	/// </summary>
	public static class Application { public static string persistentDataPath = Path.GetFullPath("PersistentData"); }

	// PNG pictures under the Resources folder beside the program.
	public static class Resources {
		public static Object Load(string path) {
			string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(file)) return null;
			Texture2D t = new Texture2D { name = path };
			t.LoadImage(File.ReadAllBytes(file));
			return t;
		}
	}

	// key=value lines in a file under Application.persistentDataPath.
	public static class PlayerPrefs {
		static string PrefsFile => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, string> Read() {
			if (!File.Exists(PrefsFile)) return new Dictionary<string, string>();
			return File.ReadAllLines(PrefsFile).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
		}

		public static bool HasKey(string key) { return Read().ContainsKey(key); }
		public static int GetInt(string key) { return Read().TryGetValue(key, out string v) && int.TryParse(v, out int n) ? n : 0; }

		/// <summary>
		/// Rewrites the whole file on each call; Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		public static void SetInt(string key, int value) {
			Dictionary<string, string> prefs = Read();
			prefs[key] = value.ToString(CultureInfo.InvariantCulture);
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(PrefsFile, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}
}
