// Engine stand-in (Unity is not on this machine): time, input, screen, application, logging,
// PlayerPrefs, Resources and GUI as the game's scripts read them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Holds static frame, input and device state that the engine and host write through the
	/// internal members and that game scripts read through the public ones. Input.EndFrame clears
	/// presses and drops ended touches. GUI.BeginFrame moves a pending click into the current
	/// frame, and GUI.EndFrame drops it. Presses, clicks and ended touches therefore last a single
	/// frame only when these calls run once per frame.
	/// </summary>
	public static class Time
	{
		internal static float s_Scale = 1;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad { get { return time - Application.s_LevelLoadTime; } }
		public static int frameCount { get; internal set; }
		public static float timeScale
		{
			get { return s_Scale; }
			set { if (value < 0) throw new ArgumentException("Time.timeScale is out of range"); s_Scale = value; }
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Menu = 319, Mouse0 = 323, Mouse1, Mouse2,
	}

	public static class Input
	{
		internal static readonly List<Touch> s_Touches = new List<Touch>();
		internal static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
		internal static Vector3 s_Mouse;
		internal static bool s_MouseHeld, s_MouseDown, s_MouseUp;

		public static int touchCount { get { return s_Touches.Count; } }
		public static Touch[] touches { get { return s_Touches.ToArray(); } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
		public static Vector3 mousePosition { get { return s_Mouse; } }
		/// <summary>
		/// Only the left button (0) is ever reported, whereas Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && s_MouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_MouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_MouseUp; }
		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
		public static Vector3 acceleration { get; internal set; }

		/// <summary>After a frame: presses and releases are over, a touch that began or moved stands still, an ended one is gone.</summary>
		internal static void EndFrame()
		{
			s_Down.Clear(); s_Up.Clear(); s_MouseDown = false; s_MouseUp = false;
			for (int i = s_Touches.Count - 1; i >= 0; i--)
			{
				Touch t = s_Touches[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) { s_Touches.RemoveAt(i); continue; }
				t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero;
				s_Touches[i] = t;
			}
		}
	}

	/// <summary>Obsolete Unity 3 names the game still calls.</summary>
	public static class iPhoneInput { public static Vector3 acceleration { get { return Input.acceleration; } } }
	public enum iPhoneGeneration { Unknown, iPhone, iPhone3G, iPhone3GS, iPodTouch1Gen, iPodTouch2Gen, iPodTouch3Gen, iPad1Gen, iPhone4, iPodTouch4Gen, iPad2Gen, iPhone4S, iPad3Gen, iPhone5, iPodTouch5Gen, iPadMini1Gen, iPad4Gen }
	/// <summary>
	/// This always returns Unknown, whereas Unity reports the actual device model.
	/// </summary>
	public static class iPhoneSettings { public static iPhoneGeneration generation { get { return iPhoneGeneration.Unknown; } } }
	/// <summary>
	/// This only counts the call in Host.Vibrations and nothing vibrates, unlike Unity, which
	/// vibrates the device.
	/// </summary>
	public static class iPhoneUtils { public static void Vibrate() { Host.Vibrations++; } }

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WP8Player = 20,
	}

	public static class Application
	{
		internal static string s_LoadedLevelName = "";
		internal static float s_LevelLoadTime;
		/// <summary>The stand-in is an Android device; nothing changes that.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// This is fixed at true, whereas Unity gives false in the editor outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static string loadedLevelName { get { return s_LoadedLevelName; } }
		public static void LoadLevel(string name)
		{
			if (!Host.s_Scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Engine.s_PendingLevel = name;
		}
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			LoadLevel(name);
			if (Engine.s_PendingLevel == name) Engine.s_PendingOps.Add(op);
			return op;
		}
		public static void Quit() { Host.QuitRequested = true; Debug.Log("Application.Quit"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Write("Log", message); }
		public static void LogError(object message) { Host.Write("Error", message); }
		public static void LogException(Exception e) { Host.Write("Exception", e); }
	}

	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> s_Store = new SortedDictionary<string, object>(StringComparer.Ordinal);

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return s_Store.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { object v; return s_Store.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return s_Store.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { s_Store[key] = value; }
		public static void SetFloat(string key, float value) { s_Store[key] = value; }
		public static void SetString(string key, string value) { s_Store[key] = value ?? ""; }
		public static bool HasKey(string key) { return s_Store.ContainsKey(key); }
		public static void DeleteAll() { s_Store.Clear(); }
		public static void Save() { if (Host.PrefsFile != null) Host.SavePrefs(Host.PrefsFile); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		internal static void Clear() { s_Cache.Clear(); }

		/// <summary>Data files from the game's Resources folder; prefabs from the scene stand-ins; art as a blank placeholder; else null.</summary>
		public static Object Load(string path)
		{
			Object o;
			if (s_Cache.TryGetValue(path, out o) && o) return o;
			foreach (string ext in new[] { ".xml", ".txt", ".bytes" })
			{
				string file = Path.Combine(Host.ResourcesPath, path + ext);
				if (File.Exists(file)) return s_Cache[path] = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			Func<GameObject> build;
			if (Host.s_Prefabs.TryGetValue(path, out build))
			{
				bool was = Engine.s_BuildingAsset;
				Engine.s_BuildingAsset = true;
				try { o = build(); } finally { Engine.s_BuildingAsset = was; }
				return s_Cache[path] = o;
			}
			if (Host.IsArt(path)) return s_Cache[path] = new Texture2D(4, 4) { name = Path.GetFileName(path) };
			return null;
		}
	}

	public static class GUI
	{
		internal static readonly List<KeyValuePair<string, Rect>> s_Controls = new List<KeyValuePair<string, Rect>>();
		internal static List<KeyValuePair<string, Rect>> s_LastControls = new List<KeyValuePair<string, Rect>>();
		internal static Vector2? s_Click, s_ClickThisFrame;
		internal static void BeginFrame() { s_Controls.Clear(); s_ClickThisFrame = s_Click; s_Click = null; }
		internal static void EndFrame() { s_LastControls = new List<KeyValuePair<string, Rect>>(s_Controls); s_ClickThisFrame = null; }

		public static bool Button(Rect position, string text)
		{
			s_Controls.Add(new KeyValuePair<string, Rect>(text, position));
			return s_ClickThisFrame.HasValue && position.Contains(s_ClickThisFrame.Value);
		}
		/// <summary>
		/// This only records the rect and text in s_Controls and draws nothing, unlike Unity's
		/// GUI.Box.
		/// </summary>
		public static void Box(Rect position, string text) { s_Controls.Add(new KeyValuePair<string, Rect>(text, position)); }
	}
}
