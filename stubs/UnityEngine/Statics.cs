// Stand-in for the Unity engine: time, input, screen, immediate GUI, saved settings, scenes and random numbers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum TouchPhase { Began, Stationary }

	public enum KeyCode { Escape }

	public struct Touch
	{
		public Vector2 position;
		public int tapCount;
		public TouchPhase phase;
	}

	/// <summary>The host sets the touches, the tilt and the keys pressed this frame.</summary>
	public static class Input
	{
		public static List<Touch> touches = new List<Touch>();
		public static Vector3 acceleration;
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch (int index) { return touches[index]; }
		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains(key); }

		internal static void EndFrame ()
		{
			for (int i = 0; i < touches.Count; i++) touches[i] = new Touch { position = touches[i].position, tapCount = touches[i].tapCount, phase = TouchPhase.Stationary };
			keysDown.Clear();
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public static class GUI
	{
		public static Color backgroundColor = Color.white;

		/// <summary>True on the frame a touch begins inside it; GUI y runs from the top.</summary>
		public static bool Button (Rect position, string text)
		{
			foreach (Touch t in Input.touches)
				if (t.phase == TouchPhase.Began && position.Contains(new Vector2(t.position.x, Screen.height - t.position.y))) return true;
			return false;
		}
	}

	/// <summary>
	/// Kept as the player keeps them on a device, from one launch to the next: in one file in the
	/// user's application-data folder, read at first use and written whenever a value is set.
	/// Deleting the file makes a new install.
	/// </summary>
	public static class PlayerPrefs
	{
		static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "racing-game", "PlayerPrefs.json");
		static Dictionary<string, string> values;

		/// <summary>Engine.Reset points them at a file of its own.</summary>
		internal static void Open (string path) { file = path; values = null; }

		public static int GetInt (string key) { return Get(key, 'i') is string v ? int.Parse(v, CultureInfo.InvariantCulture) : 0; }
		public static float GetFloat (string key) { return Get(key, 'f') is string v ? float.Parse(v, CultureInfo.InvariantCulture) : 0; }
		public static string GetString (string key) { return Get(key, 's') ?? string.Empty; }
		public static void SetInt (string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat (string key, float value) { Set(key, 'f', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetString (string key, string value) { Set(key, 's', value); }

		/// <summary>Each value is kept behind its type's letter; one of another type reads as missing.</summary>
		static string Get (string key, char type)
		{
			return Load().TryGetValue(key, out string v) && v[0] == type ? v.Substring(1) : null;
		}

		static void Set (string key, char type, string value)
		{
			Load()[key] = type + value;
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, JsonSerializer.Serialize(values));
		}

		static Dictionary<string, string> Load ()
		{
			if (values != null) return values;
			string saved = File.Exists(file) ? File.ReadAllText(file) : string.Empty;
			return values = saved.Length > 0 ? JsonSerializer.Deserialize<Dictionary<string, string>>(saved) : new Dictionary<string, string>();
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>The level is built at the end of the frame.</summary>
		public static void LoadLevel (int index) { Engine.levelToLoad = index; }
		public static void OpenURL (string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit () { Console.WriteLine("Quit"); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random(0);

		public static int seed { set { generator = new System.Random(value); } }
		public static float value { get { return (float)generator.NextDouble(); } }
		public static int Range (int min, int max) { return max > min ? min + generator.Next(max - min) : min; }
		public static float Range (float min, float max) { return min + (max - min) * value; }
	}

	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

	public static class RenderSettings
	{
		public static bool fog;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static float fogDensity;
		public static float fogStartDistance;
		public static float fogEndDistance;
		public static Color fogColor;
	}
}
