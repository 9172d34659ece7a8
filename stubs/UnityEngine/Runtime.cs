// Stand-in for Unity's runtime services: Time, Screen, Input (what the host sets), Application,
// Resources (files beside the built game), PlayerPrefs (saved to the file that the host names),
// Debug (the log, on standard error by default) and coroutine waits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27, B = 98, F = 102, V = 118 }

	public static class Time
	{
		public static float timeScale = 1;
		public static float time { get; internal set; }
		/// <summary>One fixed frame of 0.02 s, scaled.</summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public static class Input
	{
		public static float GetAxis(string axisName) { return Host.axes.TryGetValue(axisName, out var v) ? v : 0; }
		public static bool GetKey(KeyCode key) { return Host.heldKeys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Host.downKeys.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && Host.mouseHeld; }
		/// <summary>Pixels from the bottom left.</summary>
		public static Vector3 mousePosition { get { return new Vector3(Host.mouse.x, Screen.height - Host.mouse.y, 0); } }
		public static Vector3 acceleration { get { return Host.acceleration; } }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		/// <summary>The scene is built at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.Load(name); }
		public static void LoadLevel(int index) { Host.Load(index); }
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url + " (no browser here)"); }
		public static void Quit() { Host.QuitRequested = true; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>The file Resources/&lt;path&gt;.&lt;any ending&gt; beside the built game: a Font for a font file, else a Texture2D; null when there is none.</summary>
		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out var found)) return found;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			string ending = Path.GetExtension(file ?? "").ToLowerInvariant();
			Object asset = file == null ? null : ending == ".ttf" || ending == ".otf" ? new Font { name = path } : new Texture2D(1, 1) { name = path };
			return loaded[path] = asset;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }

		/// <summary>Writes a line a key: name, kind, value.</summary>
		public static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "int" : "float") + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		}

		internal static void Load(string path)
		{
			values.Clear();
			file = path;
			if (path == null || !File.Exists(path)) return;
			foreach (var parts in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
				values[parts[0]] = parts[1] == "int" ? (object)int.Parse(parts[2], CultureInfo.InvariantCulture) : float.Parse(parts[2], CultureInfo.InvariantCulture);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Log.WriteLine(message); }
		public static void LogWarning(object message) { Host.Log.WriteLine("Warning: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
