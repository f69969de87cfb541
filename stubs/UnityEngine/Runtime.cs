// Stand-in for Unity's Time, Input, Screen, Application and PlayerPrefs; the host sets the input of one frame and names the prefs file.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, unscaledDeltaTime, time, realtimeSinceStartup;
		public static float timeScale = 1, fixedDeltaTime = 0.02f;
		public static int frameCount;

		internal static void Advance(float seconds)
		{
			unscaledDeltaTime = seconds;
			deltaTime = seconds * timeScale;
			time += deltaTime;
			realtimeSinceStartup += seconds;
			frameCount++;
		}
	}

	public enum KeyCode { None, Escape, Tab, Space, Mouse0 }

	public static class Input
	{
		static KeyCode down;
		public static Vector3 mousePosition;
		public static bool anyKeyDown { get { return down != KeyCode.None; } }
		public static bool GetKeyDown(KeyCode key) { return key == down; }

		// The host presses a key, or touches the screen with Mouse0, for the next frame.
		public static void Press(KeyCode key, Vector3 position) { down = key; mousePosition = position; }
		internal static void Clear() { down = KeyCode.None; }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		public static int width = 720, height = 1280, sleepTimeout;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static bool HasQuit;
		public static void Quit() { HasQuit = true; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		// The host names a plain text file: what it holds is loaded, and each change is written back to it.
		public static void UseFile(string path)
		{
			file = path;
			values = new Dictionary<string, string>();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
		}

		public static int GetInt(string key) { string v; int i; return values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : 0; }
		public static string GetString(string key) { string v; return values.TryGetValue(key, out v) ? v : string.Empty; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void SetString(string key, string value)
		{
			values[key] = value;
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in values) lines.Add(p.Key + "\t" + p.Value);
			File.WriteAllLines(file, lines);
		}
	}
}
