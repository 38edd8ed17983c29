// The host's part of a run (what Unity's player and a person's fingers do), shared by the start (Play) and the
// tests: it steps frames and turns "tap this", "hold that key", "drag" into touches, keys and clicks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Driver
{
	/// <summary>A fresh world with every scene and prefab stand-in registered; prefs from the file if given.</summary>
	public static void Start(string prefsFile)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Host.Reset(prefsFile == null);
		UnityEngine.Random.seed = 1;
		Host.PrefsFile = prefsFile;
		if (prefsFile != null) Host.LoadPrefs(prefsFile);
		Scenes.Install();
	}

	public static void Wait(float seconds) { Host.Run(seconds); }

	/// <summary>The screen point where a camera shows this object's collider, if a touch there reaches it.</summary>
	public static bool ScreenPoint(GameObject go, out Camera camera, out Vector3 point)
	{
		camera = null; point = Vector3.zero;
		Collider c = go.collider;
		if (!go.activeInHierarchy) return false;
		if (c == null || !c.enabled) return false;
		Vector3 center = c is BoxCollider ? go.transform.TransformPoint(((BoxCollider)c).center) : go.transform.position;
		List<Camera> cams = new List<Camera>(Camera.allCameras);
		cams.Sort((a, b) => b.depth.CompareTo(a.depth));
		foreach (Camera cam in cams)
		{
			Vector3 p = cam.WorldToScreenPoint(center);
			if (p.x < 0 || p.y < 0 || p.x > UnityEngine.Screen.width || p.y > UnityEngine.Screen.height || (!cam.orthographic && p.z <= 0)) continue;
			RaycastHit hit;
			if (Physics.Raycast(cam.ScreenPointToRay(p), out hit) && hit.collider == c) { camera = cam; point = p; return true; }
		}
		return false;
	}

	// where a camera shows a point (for a drag that starts on something without a collider)
	static bool Seen(Vector3 world, out Camera camera, out Vector3 point)
	{
		camera = null; point = Vector3.zero;
		foreach (Camera cam in Camera.allCameras)
		{
			Vector3 p = cam.WorldToScreenPoint(world);
			if (p.x < 0 || p.y < 0 || p.x > UnityEngine.Screen.width || p.y > UnityEngine.Screen.height || (!cam.orthographic && p.z <= 0)) continue;
			camera = cam; point = new Vector3(p.x, p.y, 0); return true;
		}
		return false;
	}

	/// <summary>A touch that begins and ends on the named object, or a click on a GUI button with that label.</summary>
	public static bool Tap(string name)
	{
		Vector3 p;
		if (Find(name, out p))
		{
			Host.Touch(0, p, TouchPhase.Began); Host.Step();
			Host.Touch(0, p, TouchPhase.Ended); Host.Step();
			Host.Step();
			return true;
		}
		foreach (KeyValuePair<string, Rect> kv in Host.GuiControls)
			if (kv.Key == name) { Host.ClickGui(kv.Value.center); Host.Step(); return true; }
		Debug.Log("[host] nothing to tap named " + name);
		return false;
	}

	/// <summary>A touch that begins on the named object and moves by (dx, dy) screen points before it ends.</summary>
	public static bool Drag(string name, float dx, float dy)
	{
		Vector3 p;
		if (!Find(name, out p)) { Debug.Log("[host] nothing to drag named " + name); return false; }
		Host.Touch(0, p, TouchPhase.Began); Host.Step();
		const int steps = 10;
		for (int i = 1; i <= steps; i++) { Host.Touch(0, p + new Vector3(dx * i / steps, dy * i / steps), TouchPhase.Moved); Host.Step(); }
		Host.Touch(0, p + new Vector3(dx, dy), TouchPhase.Ended); Host.Step();
		Host.Step();
		return true;
	}

	static bool Find(string name, out Vector3 point)
	{
		point = Vector3.zero;
		Camera cam;
		foreach (GameObject go in FindAll(name))
			if (ScreenPoint(go, out cam, out point)) return true;
		foreach (GameObject go in FindAll(name))
			if (Seen(go.transform.position, out cam, out point)) return true;
		return false;
	}

	static IEnumerable<GameObject> FindAll(string name)
	{
		foreach (GameObject go in Host.Objects())
			if (go.name == name && go.activeInHierarchy) yield return go;
	}

	/// <summary>A touch held at a screen point for that long (bottom-left origin, in screen points).</summary>
	public static void Touch(float x, float y, float seconds)
	{
		Vector2 p = new Vector2(x, y);
		Host.Touch(0, p, TouchPhase.Began); Host.Step();
		for (float t = 0; t < seconds; t += Host.FrameTime) { Host.Touch(0, p, TouchPhase.Stationary); Host.Step(); }
		Host.Touch(0, p, TouchPhase.Ended); Host.Step();
		Host.Step();
	}

	public static void Press(KeyCode key) { Host.KeyDown(key); Host.Step(); Host.KeyUp(key); Host.Step(); }
	/// <summary>Keys held down together for that long (the keyboard path: K fires while WASD aims).</summary>
	public static void Hold(float seconds, params KeyCode[] keys)
	{
		foreach (KeyCode k in keys) Host.KeyDown(k);
		Host.Run(seconds);
		foreach (KeyCode k in keys) Host.KeyUp(k);
		Host.Step();
	}

	/// <summary>The active scene's name and every visible text: TextMesh (ExText) and GUI labels.</summary>
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder("[screen] " + Application.loadedLevelName + "\n");
		foreach (GameObject go in Host.Objects())
			if (go.activeInHierarchy) Texts(go, sb);
		foreach (KeyValuePair<string, Rect> kv in Host.GuiControls) sb.Append("  [gui] " + kv.Key + "\n");
		return sb.ToString();
	}

	static void Texts(GameObject go, StringBuilder sb)
	{
		TextMesh t = go.GetComponent<TextMesh>();
		if (t == null || string.IsNullOrEmpty(t.text)) return;
		if (go.renderer != null && !go.renderer.enabled) return;
		bool seen = false;
		foreach (Camera cam in Camera.allCameras)
		{
			Vector3 p = cam.WorldToScreenPoint(go.transform.position);
			if (p.x >= 0 && p.y >= 0 && p.x <= UnityEngine.Screen.width && p.y <= UnityEngine.Screen.height && (cam.orthographic || p.z > 0)) seen = true;
		}
		if (!seen) return;
		sb.Append("  " + go.name + ": " + t.text.Replace("\n", " / ") + "\n");
	}
}
