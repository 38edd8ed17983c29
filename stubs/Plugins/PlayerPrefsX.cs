// Replacement for PlayerPrefsX (ArrayPrefs2, a Unify community script), written from the game's calls:
// a bool array or a Vector3 is kept in PlayerPrefs as one string under the plain key.
using System;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetBoolArray(string key, bool[] values)
	{
		PlayerPrefs.SetString(key, string.Join(",", Array.ConvertAll(values, b => b ? "1" : "0")));
	}

	public static bool[] GetBoolArray(string key)
	{
		string s = PlayerPrefs.GetString(key, "");
		return s.Length == 0 ? new bool[0] : Array.ConvertAll(s.Split(','), v => v == "1");
	}

	public static void SetVector3(string key, Vector3 v)
	{
		// Plain text, unlike ArrayPrefs2's base64 bytes, so their saves don't mix.
		PlayerPrefs.SetString(key, string.Format(CultureInfo.InvariantCulture, "{0}|{1}|{2}", v.x, v.y, v.z));
	}

	public static Vector3 GetVector3(string key)
	{
		string[] p = PlayerPrefs.GetString(key, "").Split('|');
		if (p.Length != 3) return Vector3.zero;
		return new Vector3(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture));
	}
}
