// The start: does the host's part that Unity's player does on a device. It loads the first scene, steps frames
// at 1/60 s and carries out the commands given, printing the game's log and each scene load as they happen.
//   dotnet run --project Play -- [--fresh] [scene NAME] [tap NAME] [drag NAME DX DY] [press KEY] [hold KEY[+KEY] SECONDS]
//                                 [touch X Y SECONDS] [wait SECONDS] [answer yes|no] [tilt X] [screen] ...
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string prefsFile = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.prefs");
		List<string> a = new List<string>(args);
		if (a.Remove("--fresh") && File.Exists(prefsFile)) File.Delete(prefsFile);
		Host.Logged += Console.WriteLine;
		Host.SceneLoaded += name => Console.WriteLine("[scene] " + name);
		Driver.Start(prefsFile);
		Dictionary<string, object> before = new Dictionary<string, object>(Host.Prefs);

		int i = 0;
		if (a.Count >= 2 && a[0] == "scene") { Host.LoadScene(a[1]); i = 2; }
		else Host.LoadScene("Select");
		Driver.Wait(0.5f);

		for (; i < a.Count && !Host.QuitRequested; i++)
		{
			string cmd = a[i];
			Console.WriteLine("> " + cmd + (cmd == "screen" ? "" : " " + string.Join(" ", a.GetRange(i + 1, Math.Min(Arity(cmd), a.Count - i - 1)))));
			switch (cmd)
			{
				case "scene": Host.LoadScene(a[++i]); Driver.Wait(0.5f); break;
				case "tap": Driver.Tap(a[++i]); break;
				case "touch": Driver.Touch(F(a[i + 1]), F(a[i + 2]), F(a[i + 3])); i += 3; break;
				case "drag": Driver.Drag(a[i + 1], F(a[i + 2]), F(a[i + 3])); i += 3; break;
				case "press": Driver.Press(Key(a[++i])); break;
				case "hold": Driver.Hold(F(a[i + 2]), Array.ConvertAll(a[i + 1].Split('+'), Key)); i += 2; break;
				case "wait": Driver.Wait(F(a[++i])); break;
				case "answer": EtceteraAndroid.AlertChoice = a[++i] == "yes"; break;
				case "tilt": Host.Acceleration(new Vector3(F(a[++i]), 0, 0)); Host.Step(); break;
				case "screen": Console.Write(Driver.Screen()); break;
				default: Console.WriteLine("unknown command: " + cmd); return 2;
			}
		}
		Driver.Wait(0.1f);

		Host.SavePrefs(prefsFile);
		foreach (KeyValuePair<string, object> kv in Host.Prefs)
		{
			object old;
			if (!before.TryGetValue(kv.Key, out old) || !Equals(old, kv.Value))
				Console.WriteLine("[prefs] " + kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
		}
		return 0;
	}

	static int Arity(string cmd) { return cmd == "drag" || cmd == "touch" ? 3 : cmd == "hold" ? 2 : cmd == "screen" ? 0 : 1; }
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static KeyCode Key(string s) { return (KeyCode)Enum.Parse(typeof(KeyCode), s.Length == 1 ? s.ToUpperInvariant() : s, true); }
}
