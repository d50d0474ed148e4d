// Stand-in for the Unity engine (UnityEngine): time, input, logs, saved data, resources, scenes and GUI labels.
// Not Unity: a plain replacement written from the game's calls; the host sets what a device would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)Engine.time; } }
		public static float timeScale { get; set; } = 1;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		internal static readonly HashSet<string> buttons = new HashSet<string>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static bool pointerOverUI;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetButton(string buttonName)
		{
			return buttons.Contains(buttonName);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("error: " + message);
		}
	}

	/// <summary>
	/// Saved values, kept in memory and in a plain text file of "KEY = VALUE" lines.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string path;

		internal static void Use(string file)
		{
			path = file;
			values.Clear();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file).Where(l => l.Contains(" = ")))
				{
					int at = line.IndexOf(" = ", StringComparison.Ordinal);
					values[line.Substring(0, at)] = line.Substring(at + 3);
				}
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static string GetString(string key) { return values.TryGetValue(key, out string v) ? v : ""; }
		public static int GetInt(string key) { return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0; }
		public static float GetFloat(string key, float defaultValue = 0) { return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }

		public static void Save()
		{
			if (path != null)
				File.WriteAllLines(path, EngineHost.Prefs.Select(p => p.Key + " = " + p.Value));
		}
	}

	public static class Resources
	{
		// An asset of that name when a file of that name lies in the Resources folder beside the build.
		public static T Load<T>(string path) where T : Object
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (string.IsNullOrEmpty(path) || !Directory.Exists(folder) || Directory.GetFiles(folder, path + ".*").Length == 0)
				return null;
			var asset = (T)Activator.CreateInstance(typeof(T), true);
			asset.name = path;
			return asset;
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			int index = Engine.scenes.FindIndex(s => s.name == name);
			if (index < 0)
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else
				Engine.loads.Add((index, false, null));
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			var op = new AsyncOperation();
			if (InBuild(index))
				Engine.loads.Add((index, false, op));
			return op;
		}

		public static void LoadLevelAdditive(int index)
		{
			if (InBuild(index))
				Engine.loads.Add((index, true, null));
		}

		static bool InBuild(int index)
		{
			if (index >= 0 && index < Engine.scenes.Count)
				return true;
			Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
			return false;
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480 here whatever the host does; Unity reports the size of the real
		/// screen or window.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public enum TextAnchor { UpperLeft }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		/// <summary>
		/// Only the text is recorded, for the host to print; position and style are ignored, where
		/// Unity draws the label.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			Engine.labels.Add(text);
		}
	}
}
