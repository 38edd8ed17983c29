// Replacement for the M2H Localization package (Language, LanguageCode), written from the game's calls:
// Get(key) answers the text of the current language from Resources/Languages/<CODE> ("key=text" lines);
// a key the file lacks answers the key itself. The language chosen is kept in PlayerPrefs.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LanguageCode { N, EN, KO }

public static class Language
{
	const string PREFS_KEY = "M2H_lastLanguage";
	static LanguageCode s_Loaded = LanguageCode.N;
	static readonly Dictionary<string, string> s_Texts = new Dictionary<string, string>();

	public static LanguageCode CurrentLanguage()
	{
		string code = PlayerPrefs.GetString(PREFS_KEY, "EN");
		return Enum.IsDefined(typeof(LanguageCode), code) ? (LanguageCode)Enum.Parse(typeof(LanguageCode), code) : LanguageCode.EN;
	}

	public static void SwitchLanguage(LanguageCode code)
	{
		PlayerPrefs.SetString(PREFS_KEY, code.ToString());
	}

	public static string Get(string key)
	{
		LanguageCode code = CurrentLanguage();
		if (code != s_Loaded)
		{
			s_Texts.Clear();
			TextAsset file = Resources.Load("Languages/" + code) as TextAsset;
			if (file != null)
				foreach (string line in file.text.Split('\n'))
				{
					int eq = line.IndexOf('=');
					if (eq > 0) s_Texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).TrimEnd('\r').Replace("\\n", "\n");
				}
			s_Loaded = code;
		}
		string text;
		return key != null && s_Texts.TryGetValue(key, out text) ? text : key;
	}
}
