// Scene stand-ins (the Unity scenes and prefabs are not here): helpers that make the blank objects a scene's
// scripts look up: names, tags, layers, colliders, texts, clips and the components the scripts read.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Build
{
	public static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>An object that shows something: it has a renderer.</summary>
	public static GameObject Shown(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<MeshRenderer>();
		return go;
	}

	/// <summary>A text: TextMesh with its renderer and the game's ExText; one with a language key (strAddress) is
	/// tagged "Local", so that a language switch redraws it.</summary>
	public static GameObject Text(string name, GameObject parent, string key = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = Shown(name, parent, x, y, z);
		if (key != null) go.tag = "Local";
		go.AddComponent<TextMesh>();
		go.AddComponent<ExText>().strAddress = key;
		return go;
	}

	/// <summary>Something to tap: a renderer and a box collider of the given size in its parent's units.</summary>
	public static GameObject Button(string name, GameObject parent, float x, float y, float z = 0, float w = 60, float h = 40)
	{
		GameObject go = Shown(name, parent, x, y, z);
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = new Vector3(w, h, 1);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	/// <summary>A camera: orthographic (size = half the screen height in its units) or perspective.</summary>
	public static Camera Cam(string name, GameObject parent, bool ortho, float size, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = Obj(name, parent, x, y, z);
		Camera c = go.AddComponent<Camera>();
		c.orthographic = ortho;
		c.orthographicSize = size;
		c.nearClipPlane = ortho ? -1000 : 0.3f;
		go.AddComponent<AudioSource>();
		return c;
	}

	/// <summary>A menu scene's camera: orthographic, tagged MainCamera, with the screen fade its scripts use.</summary>
	public static GameObject MainCamera(float size, float x, float y)
	{
		Camera cam = Cam("Main Camera", null, true, size, x, y, -100);
		cam.gameObject.tag = "MainCamera";
		cam.gameObject.AddComponent<CameraFade>();
		return cam.gameObject;
	}

	/// <summary>A blank sound of that length.</summary>
	public static AudioClip Sound(string name, float length = 0.5f) { return new AudioClip(name, length); }
	public static AudioClip[] Sounds(string name, int count)
	{
		AudioClip[] a = new AudioClip[count];
		for (int i = 0; i < count; i++) a[i] = Sound(name + (i + 1));
		return a;
	}

	/// <summary>An Animation with blank clips of the given lengths; the first one is its default clip.</summary>
	public static Animation Anim(GameObject go, params object[] nameLength)
	{
		Animation a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		a.playAutomatically = false;
		for (int i = 0; i + 1 < nameLength.Length; i += 2)
		{
			AnimationClip c = new AnimationClip((string)nameLength[i], Convert.ToSingle(nameLength[i + 1]));
			a.AddClip(c, c.name);
			if (i == 0) a.clip = c;
		}
		return a;
	}

	/// <summary>An animation event: the clip sends that message when it reaches the time.</summary>
	public static void Event(Animation a, string clip, float time, string function, object parameter = null)
	{
		AnimationEvent e = new AnimationEvent { time = time, functionName = function };
		if (parameter is int) e.intParameter = (int)parameter;
		if (parameter is float) e.floatParameter = (float)parameter;
		a.GetClip(clip).AddEvent(e);
	}

	public static Material Mat(string name) { Material m = new Material(); m.name = name; return m; }
}
