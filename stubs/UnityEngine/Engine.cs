// Engine stand-in (Unity is not on this machine): the player loop that Unity runs for the game's scripts:
// life cycle, messages, coroutines, Invoke, Destroy, Instantiate and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static bool s_BuildingAsset;
		internal static bool s_Loading;
		internal static string s_PendingLevel;
		internal static readonly List<AsyncOperation> s_PendingOps = new List<AsyncOperation>();

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<Component> s_Components = new List<Component>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<Timer> s_Timers = new List<Timer>();
		static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();

		class Timer { public MonoBehaviour owner; public string name; public float at; }

		internal static void Clear()
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.transform.parent == null) DestroyNow(go);
			s_Objects.Clear(); s_Components.Clear(); s_Seen.Clear(); s_Coroutines.Clear(); s_Timers.Clear(); s_DestroyQueue.Clear();
			s_PendingLevel = null; s_PendingOps.Clear(); s_Loading = false; s_BuildingAsset = false;
		}

		internal static void Register(GameObject go) { if (!go.m_Asset) s_Objects.Add(go); }
		internal static List<GameObject> SceneObjects() { return s_Objects.FindAll(g => !g.m_Destroyed); }

		internal static void Added(Component c)
		{
			if (c.gameObject.m_Asset) return;
			s_Components.Add(c);
			RefreshComponent(c);
		}

		// ---- life cycle -------------------------------------------------------------------------
		internal static void Refresh(GameObject go)
		{
			foreach (Transform t in go.transform.AllInTree())
				foreach (Component c in t.gameObject.m_Components.ToArray()) RefreshComponent(c);
		}
		internal static void Refresh(Behaviour b) { RefreshComponent(b); }

		static void RefreshComponent(Component c)
		{
			GameObject go = c.gameObject;
			if (s_Loading || go == null || go.m_Asset || c.m_Destroyed || go.m_Destroyed) return;
			bool active = go.activeInHierarchy;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && active && !mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Call(mb, "Awake", null, false);
				if (c.m_Destroyed) return;
				active = go.activeInHierarchy;
			}
			Behaviour b = c as Behaviour;
			if (b == null) return;
			bool on = active && b.m_Enabled;
			if (on == b.m_On) return;
			b.m_On = on;
			if (mb != null)
			{
				if (!active) StopCoroutines(mb);
				Call(mb, on ? "OnEnable" : "OnDisable", null, false);
			}
			else b.OnStateChanged(on);
		}

		/// <summary>One frame of the player loop.</summary>
		internal static void Frame()
		{
			foreach (Component c in s_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed || !mb.m_On || mb.m_Started) continue;
				mb.m_Started = true;
				object r = Call(mb, "Start", null, false);
				if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r);
			}
			ForEachOn("Update");
			RunTimers();
			RunCoroutines();
			foreach (Component c in s_Components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null && !(b is MonoBehaviour) && !b.m_Destroyed && b.m_On) b.Tick();
			}
			ForEachOn("LateUpdate");
			Visibility();
			GUI.BeginFrame();
			// OnGUI is sent once per frame here, while Unity calls it at least twice a frame (a
			// layout event and a repaint event) and again for input events.
			ForEachOn("OnGUI");
			GUI.EndFrame();
			EndOfFrame();
		}

		// OnBecameVisible/OnBecameInvisible: a renderer is seen while it is on and some camera's view holds it
		static readonly Dictionary<Renderer, bool> s_Seen = new Dictionary<Renderer, bool>();
		static void Visibility()
		{
			Camera[] cams = null;
			foreach (Component c in s_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed || !mb.gameObject.activeInHierarchy) continue;
				bool onVisible = Has(mb, "OnBecameVisible"), onInvisible = Has(mb, "OnBecameInvisible");
				Renderer r = mb.renderer;
				if (r == null || !onVisible && !onInvisible) continue;
				if (cams == null) cams = Camera.allCameras;
				bool seen = false;
				if (r.enabled)
					foreach (Camera cam in cams)
					{
						Vector3 p = cam.WorldToScreenPoint(r.transform.position);
						// Only the renderer's transform position is tested against the screen
						// rectangle, while Unity tests the renderer's bounds against each camera's
						// view, so a large object whose centre is off screen counts as unseen
						// here.
						if (p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height && (cam.orthographic || p.z > 0)) { seen = true; break; }
					}
				bool was;
				// A renderer's first check only records its state and sends nothing, while Unity
				// sends OnBecameVisible the first time a renderer comes into view.
				if (!s_Seen.TryGetValue(r, out was)) { s_Seen[r] = seen; continue; }
				if (was == seen) continue;
				s_Seen[r] = seen;
				Call(mb, seen ? "OnBecameVisible" : "OnBecameInvisible", null, false);
			}
		}

		static void ForEachOn(string method)
		{
			foreach (Component c in s_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed && mb.m_On && mb.m_Started) Call(mb, method, null, false);
			}
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> d in s_DestroyQueue.ToArray())
				if (d.Value <= Time.time) { s_DestroyQueue.Remove(d); DestroyNow(d.Key); }
			s_Components.RemoveAll(c => c.m_Destroyed);
			s_Objects.RemoveAll(g => g.m_Destroyed);
			if (s_PendingLevel != null) { string l = s_PendingLevel; s_PendingLevel = null; LoadLevelNow(l); }
		}

		// ---- scenes -----------------------------------------------------------------------------
		internal static void LoadLevelNow(string name)
		{
			name = Host.SceneName(name);
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.transform.parent == null && !go.m_DontDestroy) DestroyNow(go);
			s_Objects.RemoveAll(g => g.m_Destroyed);
			s_Components.RemoveAll(c => c.m_Destroyed);
			s_DestroyQueue.RemoveAll(d => !d.Key);
			int first = s_Objects.Count;
			s_Loading = true;
			try { Host.s_Scenes[name](); }
			finally { s_Loading = false; }
			Application.s_LoadedLevelName = name;
			Host.OnSceneLoaded(name);
			foreach (GameObject go in s_Objects.GetRange(first, s_Objects.Count - first))
				if (go.transform.parent == null) Refresh(go);
			foreach (GameObject go in s_Objects.GetRange(first, s_Objects.Count - first))
				foreach (Component c in go.m_Components)
					if (!s_Components.Contains(c)) s_Components.Add(c);
			foreach (AsyncOperation op in s_PendingOps) op.isDone = true;
			s_PendingOps.Clear();
		}

		// ---- Destroy ----------------------------------------------------------------------------
		internal static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<Transform> tree = new List<Transform>(go.transform.AllInTree());
				foreach (Transform t in tree)
					foreach (Component c in t.gameObject.m_Components.ToArray()) Dispose(c);
				foreach (Transform t in tree) t.gameObject.m_Destroyed = true;
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform) { DestroyNow(comp.gameObject); return; }
				Dispose(comp);
				comp.gameObject.m_Components.Remove(comp);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void Dispose(Component c)
		{
			if (c.m_Destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			Behaviour b = c as Behaviour;
			if (b != null && b.m_On)
			{
				b.m_On = false;
				if (mb != null) Call(mb, "OnDisable", null, false); else b.OnStateChanged(false);
			}
			if (mb != null)
			{
				StopCoroutines(mb);
				CancelInvoke(mb, null);
				if (mb.m_Awoken) Call(mb, "OnDestroy", null, false);
			}
			c.m_Destroyed = true;
		}

		// ---- Instantiate ------------------------------------------------------------------------
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The thing you want to instantiate is null.");
			Component comp = original as Component;
			GameObject src = original as GameObject ?? (comp != null ? comp.gameObject : null);
			if (src == null) return original.CloneAsset();

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> added = new List<Component>();
			GameObject root = null;
				foreach (Transform t in src.transform.AllInTree())
				{
					GameObject s = t.gameObject;
					GameObject d = new GameObject(s.name);
					if (root == null) { root = d; d.name = s.name + "(Clone)"; }
					d.tag = s.tag; d.layer = s.layer; d.m_ActiveSelf = s.m_ActiveSelf;
					d.m_Components.Clear();
					Transform dt = (Transform)t.CloneTo(d, null);
					d.m_Transform = dt;
					d.m_Components.Add(dt);
					map[s] = d; map[t] = dt;
					if (t != src.transform)
					{
						Transform p = (Transform)map[t.m_Parent];
						dt.m_Parent = p; p.m_Children.Add(dt);
					}
					foreach (Component c in s.m_Components)
					{
						if (c is Transform || c.m_Destroyed) continue;
						Component n = c.CloneTo(d, null);
						d.m_Components.Add(n);
						map[c] = n;
						added.Add(n);
					}
				}
				Func<object, object> mapper = v => MapValue(v, map);
				foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
					if (kv.Key is MonoBehaviour) CopySerializedFields((MonoBehaviour)kv.Key, (MonoBehaviour)kv.Value, mapper);
			if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
			if (!root.m_Asset)
			{
				s_Components.AddRange(added);
				Refresh(root);
			}
			return comp != null ? (Object)map[comp] : root;
		}

		static object MapValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			Array a = v as Array;
			if (a != null)
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(MapValue(n.GetValue(i), map), i);
				return n;
			}
			IList l = v as IList;
			if (l != null && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object o in l) n.Add(MapValue(o, map));
				return n;
			}
			// An instance of a [Serializable] class comes back as the same reference, so the clone
			// and the original share it, and arrays are copied one level deep only; Unity instead
			// copies such an instance field by field into the clone.
			return v;
		}

		/// <summary>What Unity serializes: public or [SerializeField] fields of value types, strings, engine objects and their arrays and lists.</summary>
		internal static void CopySerializedFields(MonoBehaviour src, MonoBehaviour dst, Func<object, object> map)
		{
			for (Type t = src.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!Serializable(f.FieldType)) continue;
					object v = f.GetValue(src);
					f.SetValue(dst, map == null ? v : map(v));
				}
		}
		static bool Serializable(Type t)
		{
			// Arrays recurse to any depth here, so a jagged or multidimensional array of a
			// serializable type is copied, while Unity serializes neither jagged nor
			// multidimensional arrays.
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			// Any value type passes, including a custom struct without [Serializable], while Unity
			// skips custom structs that lack that attribute.
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsSerializable && !typeof(IEnumerable).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);
		}

		// ---- Find -------------------------------------------------------------------------------
		internal static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				bool fromRoot = name.StartsWith("/");
				string[] parts = name.Trim('/').Split('/');
				foreach (GameObject go in s_Objects)
				{
					if (go.m_Destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
					Transform t = go.transform; bool ok = true;
					for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.gameObject.name == parts[i]; }
					if (ok && (!fromRoot || t.parent == null)) return go;
				}
				return null;
			}
			foreach (GameObject go in s_Objects)
				if (!go.m_Destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		internal static Type FindType(string name)
		{
			Type t;
			if (s_Types.TryGetValue(name, out t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type x in types)
					if (x != null && x.Name == name && typeof(Component).IsAssignableFrom(x)) { s_Types[name] = x; return x; }
			}
			return null;
		}

		// ---- messages ---------------------------------------------------------------------------
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> s_Methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

		/// <summary>The method of that name the object answers, most derived first, private ones of base classes included.</summary>
		static MethodInfo[] Methods(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo[] found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetParameters().Length == m.GetParameters().Length))
						list.Add(m);
			return s_Methods[key] = list.ToArray();
		}

		internal static bool Has(MonoBehaviour mb, string name) { return Methods(mb.GetType(), name).Length > 0; }

		/// <summary>Calls the named method as Unity's messages do; answers what it returned.</summary>
		internal static object Call(MonoBehaviour mb, string name, object[] args, bool report)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			if (ms.Length == 0) return null;
			MethodInfo m = Array.Find(ms, x => x.GetParameters().Length == (args == null ? 0 : 1)) ?? ms[0];
			ParameterInfo[] ps = m.GetParameters();
			object[] pass = null;
			if (ps.Length == 1)
			{
				if (args == null)
				{
					Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + "\nCalling function " + name + " with no parameters but the function requires 1.");
					return null;
				}
				object a = args[0];
				if (!Convert(ref a, ps[0].ParameterType))
				{
					Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + "\nCalling function " + name + " with a parameter of type " + args[0].GetType().Name);
					return null;
				}
				pass = new object[] { a };
			}
			try { return m.Invoke(mb, pass); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
		}

		static bool Convert(ref object a, Type to)
		{
			if (a == null) return !to.IsValueType;
			if (to.IsInstanceOfType(a)) return true;
			try
			{
				if (to.IsEnum && (a is int || a.GetType().IsEnum)) { a = Enum.ToObject(to, System.Convert.ToInt32(a)); return true; }
				if (to.IsPrimitive && a is IConvertible && (a.GetType().IsPrimitive || a.GetType().IsEnum))
				{
					if ((to == typeof(int) || to == typeof(long) || to == typeof(short)) && (a is float || a is double)) return false;
					a = System.Convert.ChangeType(a, to); return true;
				}
			}
			catch (Exception) { }
			return false;
		}

		internal static void Send(GameObject go, string name, object[] args, bool broadcast)
		{
			// an inactive object, or a prefab asset (not in the scene), gets no message
			if (go == null || go.m_Destroyed || !go.activeInHierarchy) return;
			bool any = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed || !Has(mb, name)) continue;
				any = true;
				object r = Call(mb, name, args, true);
				if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r);
			}
			if (!any && !broadcast) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Broadcast(GameObject go, string name, object[] args)
		{
			foreach (Transform t in go.transform.AllInTree())
				if (t.gameObject.activeInHierarchy) Send(t.gameObject, name, args, true);
		}

		// ---- coroutines -------------------------------------------------------------------------
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!mb.gameObject.activeInHierarchy && !mb.gameObject.m_Asset)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = mb };
			co.stack.Push(routine);
			Step(co);
			if (!co.done) s_Coroutines.Add(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.frame = Time.frameCount;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; return; }
				if (!moved) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				co.wait = y;
				if (y is WaitForSeconds) co.until = Time.time + ((WaitForSeconds)y).m_Seconds;
				return;
			}
			co.done = true;
		}

		static bool Ready(Coroutine co)
		{
			if (co.frame == Time.frameCount) return false;
			object w = co.wait;
			if (w is WaitForSeconds) return Time.time >= co.until;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.done || co.owner.m_Destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; s_Coroutines.Remove(co); continue; }
				if (Ready(co)) Step(co);
				if (co.done) s_Coroutines.Remove(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
				if (co.owner == mb) { co.done = true; s_Coroutines.Remove(co); }
		}

		// ---- Invoke -----------------------------------------------------------------------------
		internal static void Invoke(MonoBehaviour mb, string name, float time)
		{
			s_Timers.Add(new Timer { owner = mb, name = name, at = Time.time + time });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string name) { s_Timers.RemoveAll(t => t.owner == mb && (name == null || t.name == name)); }
		static void RunTimers()
		{
			foreach (Timer t in s_Timers.ToArray())
			{
				if (t.owner.m_Destroyed) { s_Timers.Remove(t); continue; }
				if (t.at > Time.time) continue;
				s_Timers.Remove(t);
				// A name that matches no method returns without any message here, because Call
				// answers null when it finds nothing, while Unity logs an error that the invoked
				// method couldn't be called.
				Call(t.owner, t.name, null, true);
			}
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress jumps straight from 0 to 1 when the load completes, while Unity reports
		/// fractional progress while a level is loading.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
	}
}
