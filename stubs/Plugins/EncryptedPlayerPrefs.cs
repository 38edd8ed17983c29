// Replacement for EncryptedPlayerPrefs (the Unify community wrapper over PlayerPrefs), written from the game's calls:
// values are kept in PlayerPrefs under the game's own keys, so PlayerPrefs.HasKey sees them too.
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
	public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }
	/// <summary>
	/// Stores plain values; the Unify wrapper encrypts them.
	/// </summary>
	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
	public static float GetFloat(string key, float defaultValue) { return PlayerPrefs.GetFloat(key, defaultValue); }
	public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
}
