// Stand-in for the Unity engine: time, input, screen, immediate GUI, saved settings, scenes and random numbers.
using System;
using System.Collections.Generic;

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

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt (string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat (string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static string GetString (string key) { return values.TryGetValue(key, out object v) && v is string s ? s : string.Empty; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static void SetFloat (string key, float value) { values[key] = value; }
		public static void SetString (string key, string value) { values[key] = value; }
		public static void DeleteAll () { values.Clear(); }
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
