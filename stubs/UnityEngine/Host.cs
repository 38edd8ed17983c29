// Engine stand-in (Unity is not on this machine): the host's side, what Unity's player does for the game
// and what the start (Play) and the tests call: scenes and prefabs to build by name, frames to step,
// touches, keys and clicks to feed, the log, and the PlayerPrefs file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Scenes by name: a name is found as the code spells it either way (the player loads "Mission" and
		/// "mission" alike); the name registered first is the scene's name.</summary>
		internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		internal static readonly Dictionary<string, Func<GameObject>> s_Prefabs = new Dictionary<string, Func<GameObject>>();

		/// <summary>One frame's time, as the host steps frames.</summary>
		public static float FrameTime = 1f / 60f;
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");
		/// <summary>Where PlayerPrefs.Save writes, if anywhere.</summary>
		public static string PrefsFile;
		public static bool QuitRequested;
		public static int Vibrations;
		/// <summary>Every line written through Debug, and the errors and exceptions among them.</summary>
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static event Action<string> Logged;
		public static event Action<string> SceneLoaded;
		/// <summary>Resources paths that are art (textures and the like): they load as a blank placeholder.</summary>
		public static Func<string, bool> IsArt = path => path.StartsWith("Textures/");

		/// <summary>A scene: the action makes its objects; they wake once it is done.</summary>
		public static void Scene(string name, Action build) { s_Scenes[name] = build; }
		/// <summary>A prefab for Resources.Load: the function makes the asset once, on first load.</summary>
		public static void Prefab(string path, Func<GameObject> build) { s_Prefabs[path] = build; }
		/// <summary>Within build: objects made are assets (not in the scene, no life cycle).</summary>
		public static GameObject Asset(Func<GameObject> build)
		{
			bool was = Engine.s_BuildingAsset;
			Engine.s_BuildingAsset = true;
			try { return build(); } finally { Engine.s_BuildingAsset = was; }
		}

		/// <summary>A fresh world: no objects, no time passed, empty input; PlayerPrefs are kept unless cleared.</summary>
		public static void Reset(bool clearPrefs)
		{
			Engine.Clear();
			Resources.Clear();
			if (clearPrefs) PlayerPrefs.s_Store.Clear();
			Time.time = 0; Time.realtimeSinceStartup = 0; Time.frameCount = 0; Time.s_Scale = 1; Time.deltaTime = 0;
			Application.s_LoadedLevelName = ""; Application.s_LevelLoadTime = 0;
			Input.s_Touches.Clear(); Input.s_Held.Clear(); Input.s_Down.Clear(); Input.s_Up.Clear();
			Input.s_MouseHeld = Input.s_MouseDown = Input.s_MouseUp = false; Input.acceleration = Vector3.zero;
			Screen.width = 960; Screen.height = 640;
			AudioListener.volume = 1;
			QuitRequested = false; Vibrations = 0;
			Log.Clear(); Errors.Clear();
			GUI.s_Click = null;
		}

		/// <summary>Loads a scene at once, as the player does for the first one.</summary>
		public static void LoadScene(string name)
		{
			if (!s_Scenes.ContainsKey(name)) throw new ArgumentException("no scene " + name);
			Engine.LoadLevelNow(name);
		}
		public static bool HasScene(string name) { return s_Scenes.ContainsKey(name); }
		internal static string SceneName(string name)
		{
			foreach (string registered in s_Scenes.Keys)
				if (string.Equals(registered, name, StringComparison.OrdinalIgnoreCase)) return registered;
			return name;
		}
		/// <summary>Every object of the scene (and kept ones), active or not, in the order made.</summary>
		public static List<GameObject> Objects() { return Engine.SceneObjects(); }
		internal static void OnSceneLoaded(string name)
		{
			Application.s_LevelLoadTime = Time.time;
			if (SceneLoaded != null) SceneLoaded(name);
		}

		/// <summary>One frame.</summary>
		public static void Step()
		{
			Time.unscaledDeltaTime = FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += FrameTime;
			Time.frameCount++;
			Engine.Frame();
			Input.EndFrame();
		}
		/// <summary>Frames for that many seconds of real time.</summary>
		public static void Run(float seconds)
		{
			int n = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < n && !QuitRequested; i++) Step();
		}
		/// <summary>Steps frames until the condition holds or the seconds are over; answers whether it held.</summary>
		public static bool RunUntil(Func<bool> done, float seconds)
		{
			for (float t = 0; t < seconds && !QuitRequested; t += FrameTime) { if (done()) return true; Step(); }
			return done();
		}

		// ---- input ----
		/// <summary>A touch of one finger at a screen point; the mouse follows the first finger, as Unity does on a device.</summary>
		public static void Touch(int fingerId, Vector2 position, TouchPhase phase)
		{
			int i = Input.s_Touches.FindIndex(t => t.fingerId == fingerId);
			Touch old = i >= 0 ? Input.s_Touches[i] : new Touch { fingerId = fingerId, position = position };
			Touch n = new Touch { fingerId = fingerId, position = position, deltaPosition = position - old.position, phase = phase, deltaTime = FrameTime };
			if (i >= 0) Input.s_Touches[i] = n; else Input.s_Touches.Add(n);
			if (Input.s_Touches[0].fingerId != fingerId) return;
			Input.s_Mouse = position;
			if (phase == TouchPhase.Began) { Input.s_MouseDown = true; Input.s_MouseHeld = true; }
			if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled) { Input.s_MouseUp = true; Input.s_MouseHeld = false; }
		}
		public static void KeyDown(KeyCode key) { if (Input.s_Held.Add(key)) Input.s_Down.Add(key); }
		public static void KeyUp(KeyCode key) { if (Input.s_Held.Remove(key)) Input.s_Up.Add(key); }
		public static void Acceleration(Vector3 value) { Input.acceleration = value; }
		/// <summary>A click at a GUI point (top-left origin) in the next frame's OnGUI.</summary>
		public static void ClickGui(Vector2 point) { GUI.s_Click = point; }
		/// <summary>The GUI controls drawn in the last frame: label and rect.</summary>
		public static List<KeyValuePair<string, Rect>> GuiControls { get { return GUI.s_LastControls; } }

		// ---- log ----
		internal static void Write(string kind, object message)
		{
			string line = kind == "Log" ? Convert.ToString(message, CultureInfo.InvariantCulture) : kind + ": " + message;
			Log.Add(line);
			if (kind == "Error" || kind == "Exception") Errors.Add(line);
			if (Logged != null) Logged(line);
		}

		// ---- PlayerPrefs file ----
		public static IDictionary<string, object> Prefs { get { return PlayerPrefs.s_Store; } }
		public static void LoadPrefs(string file)
		{
			PlayerPrefs.s_Store.Clear();
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
				if (p[0] == "i") PlayerPrefs.s_Store[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[0] == "f") PlayerPrefs.s_Store[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else PlayerPrefs.s_Store[key] = v;
			}
		}
		public static void SavePrefs(string file)
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in PlayerPrefs.s_Store)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				lines.Add(type + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
			}
			File.WriteAllLines(file, lines);
		}
	}
}
