// Engine stand-in (Unity is not on this machine): renderers, materials, textures, text, animation, audio
// and particles. Nothing is drawn or heard; values are held, and clips and sounds take their time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material m_Shared;
		bool m_Instanced;
		public bool enabled = true;
		public Material sharedMaterial { get { return m_Shared; } set { m_Shared = value; m_Instanced = false; } }
		/// <summary>As in Unity: the first read makes this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (!m_Instanced) { m_Shared = m_Shared == null ? new Material() : new Material(m_Shared); m_Instanced = true; }
				return m_Shared;
			}
			set { m_Shared = value; m_Instanced = true; }
		}
		internal override Component CloneTo(GameObject go, Func<object, object> map)
		{
			Renderer r = (Renderer)base.CloneTo(go, map);
			r.m_Instanced = false;
			return r;
		}
	}
	public class MeshRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		public Texture mainTexture;
		public int renderQueue = 2000;
		public Material() { name = "Default-Material"; }
		public Material(Material source)
		{
			name = source.name + " (Instance)"; mainTexture = source.mainTexture; renderQueue = source.renderQueue;
			foreach (KeyValuePair<string, Color> kv in source.m_Colors) m_Colors[kv.Key] = kv.Value;
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string propertyName) { Color c; return m_Colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetColor(string propertyName, Color c) { m_Colors[propertyName] = c; }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] m_Pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, false) { }
		/// <summary>
		/// Format and mipmap are ignored here: every texture holds one level of width × height
		/// Color values, where Unity keeps the given format and mip levels.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			base.width = width; base.height = height;
			m_Pixels = new Color[width * height];
		}
		public Color GetPixel(int x, int y)
		{
			// Coordinates out of range are always clamped here, where Unity clamps or repeats them
			// by the texture's wrap mode.
			x = Mathf.Clamp(x, 0, width - 1); y = Mathf.Clamp(y, 0, height - 1);
			return m_Pixels[y * width + x];
		}
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) m_Pixels[y * width + x] = c; }
		public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
		public void SetPixels(Color[] colors)
		{
			if (colors.Length != m_Pixels.Length) throw new ArgumentException("Texture2D.SetPixels: array size does not match the texture");
			m_Pixels = (Color[])colors.Clone();
		}
		/// <summary>
		/// Apply and Compress do nothing here; in Unity, Apply uploads the pixels to the GPU and
		/// Compress changes the texture's format.
		/// </summary>
		public void Apply() { }
		public void Compress(bool highQuality) { }
		internal override Object CloneAsset() { Texture2D t = (Texture2D)base.CloneAsset(); t.m_Pixels = (Color[])m_Pixels.Clone(); return t; }
	}

	public class Font : Object { public Material material; }

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public Color color = Color.white;
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
		public float floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
	}

	public class AnimationClip : Object
	{
		internal float m_Length = Animation.s_BlankLength;
		internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
		public float length { get { return m_Length; } }
		public WrapMode wrapMode;
		public AnimationClip() { }
		/// <summary>A blank clip of the given length (the art is not here).</summary>
		public AnimationClip(string name, float length) { this.name = name; m_Length = length; }
		public void AddEvent(AnimationEvent e) { m_Events.Add(e); }
	}

	public sealed class AnimationState
	{
		internal Animation m_Owner;
		internal bool m_Playing;
		internal float m_LastTime = -1;
		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
		public float speed = 1;
		public float time;
		public bool enabled { get { return m_Playing; } set { m_Playing = value; } }
		public WrapMode wrapMode = WrapMode.Default;
		public float length { get { return clip.length; } }
	}

	/// <summary>The legacy Animation component: clips play by name and run their length in scaled time.
	/// A clip the scene did not give is a blank one of BlankLength seconds.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		internal static float s_BlankLength = 0.5f;
		List<AnimationState> m_States = new List<AnimationState>();
		AnimationClip m_Clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode = WrapMode.Default;

		public AnimationClip clip { get { return m_Clip; } set { m_Clip = value; if (value != null && State(value.name) == null) AddClip(value, value.name); } }
		/// <summary>
		/// A name with no clip makes a blank state here, where Unity's indexer gives null.
		/// </summary>
		public AnimationState this[string name] { get { return State(name) ?? Add(new AnimationClip(name, s_BlankLength), name); } }

		AnimationState State(string name) { return m_States.Find(s => s.name == name); }
		AnimationState Add(AnimationClip c, string name)
		{
			AnimationState s = new AnimationState { clip = c, name = name, m_Owner = this, wrapMode = c.wrapMode };
			m_States.Add(s);
			return s;
		}
		public void AddClip(AnimationClip c, string name) { AnimationState old = State(name); if (old != null) m_States.Remove(old); Add(c, name); }
		public AnimationClip GetClip(string name) { AnimationState s = State(name); return s == null ? null : s.clip; }

		public bool Play() { return m_Clip != null && Play(m_Clip.name); }
		/// <summary>
		/// Returns true for any name here, making a blank state if needed; Unity's Play gives false
		/// when the clip can't be played.
		/// </summary>
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			foreach (AnimationState o in m_States) if (o != s) { o.m_Playing = false; o.time = 0; }
			s.m_Playing = true; s.time = 0; s.m_LastTime = -1;
			return true;
		}
		public void Stop() { foreach (AnimationState s in m_States) { s.m_Playing = false; s.time = 0; } }
		public void Stop(string name) { AnimationState s = State(name); if (s != null) { s.m_Playing = false; s.time = 0; } }
		public bool IsPlaying(string name) { AnimationState s = State(name); return s != null && s.m_Playing; }
		public bool isPlaying { get { return m_States.Exists(s => s.m_Playing); } }
		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

		internal override void OnStateChanged(bool on) { if (on && playAutomatically && m_Clip != null) Play(); }
		internal override void Tick()
		{
			foreach (AnimationState s in m_States.ToArray())
			{
				if (!s.m_Playing) continue;
				float from = s.time;
				s.time += Time.deltaTime * s.speed;
				float len = s.length;
				foreach (AnimationEvent e in s.clip.m_Events)
					if ((e.time > from || s.m_LastTime < 0 && e.time >= from) && e.time <= s.time) Fire(e);
				s.m_LastTime = s.time;
				WrapMode w = s.wrapMode == WrapMode.Default ? (wrapMode == WrapMode.Default ? s.clip.wrapMode : wrapMode) : s.wrapMode;
				if (s.time < len) continue;
				if (w == WrapMode.Loop || w == WrapMode.PingPong) s.time = len > 0 ? s.time % len : 0;
				else if (w == WrapMode.ClampForever) s.time = len;
				else { s.m_Playing = false; s.time = 0; }
			}
		}
		// the event's parameter goes with the message; a function without one is called without it
		void Fire(AnimationEvent e)
		{
			object arg = e.objectReferenceParameter != null ? e.objectReferenceParameter : e.stringParameter != null ? e.stringParameter
				: e.floatParameter != 0 ? (object)e.floatParameter : e.intParameter;
			gameObject.SendMessage(e.functionName, arg);
		}
		internal override Component CloneTo(GameObject go, Func<object, object> map)
		{
			Animation a = (Animation)base.CloneTo(go, map);
			a.m_States = new List<AnimationState>();
			foreach (AnimationState s in m_States) a.Add(s.clip, s.name).speed = s.speed;
			return a;
		}
	}

	public class AudioClip : Object
	{
		internal float m_Length = 1;
		public float length { get { return m_Length; } }
		public AudioClip() { }
		/// <summary>A blank clip of the given length (the sound is not here).</summary>
		public AudioClip(string name, float length) { this.name = name; m_Length = length; }
	}

	/// <summary>Plays nothing; a clip plays for its length in real time, as sound does.</summary>
	public class AudioSource : Behaviour
	{
		float m_Left;
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float volume = 1;
		public bool isPlaying { get { return m_Left > 0; } }
		public void Play() { m_Left = clip != null ? (loop ? float.MaxValue : clip.length) : 0; }
		public void Stop() { m_Left = 0; }
		/// <summary>
		/// PlayOneShot and PlayClipAtPoint play nothing and add nothing to the scene, where Unity's
		/// PlayClipAtPoint makes a temporary object to play the clip.
		/// </summary>
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		internal override void OnStateChanged(bool on) { if (on && playOnAwake && clip != null) Play(); else if (!on) Stop(); }
		internal override void Tick() { if (m_Left > 0) m_Left -= Time.unscaledDeltaTime; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class ParticleEmitter : Component
	{
		public bool enabled = true, emit = true;
	}

	public class ParticleAnimator : Component
	{
		public bool autodestruct;
	}
}
