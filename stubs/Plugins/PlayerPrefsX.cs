// Stand-in for the community PlayerPrefsX helper, written from its callers: each value is kept in
// PlayerPrefs as one string and read back whole; a missing key reads as false or an empty array.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool GetBool (string key) { return PlayerPrefs.GetString(key) == bool.TrueString; }
	public static void SetBool (string key, bool value) { PlayerPrefs.SetString(key, value.ToString()); }
	public static bool[] GetBoolArray (string key) { return Get(key, bool.Parse); }
	public static void SetBoolArray (string key, bool[] values) { Set(key, values); }
	public static float[] GetFloatArray (string key) { return Get(key, s => float.Parse(s, CultureInfo.InvariantCulture)); }
	public static void SetFloatArray (string key, float[] values) { Set(key, values); }
	public static int[] GetIntArray (string key) { return Get(key, int.Parse); }
	public static void SetIntArray (string key, int[] values) { Set(key, values); }

	static void Set<T> (string key, T[] values)
	{
		PlayerPrefs.SetString(key, string.Join("|", values.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture))));
	}

	static T[] Get<T> (string key, Func<string, T> parse)
	{
		string saved = PlayerPrefs.GetString(key);
		return saved.Length == 0 ? new T[0] : saved.Split('|').Select(parse).ToArray();
	}
}
