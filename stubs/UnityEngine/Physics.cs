// Engine stand-in (Unity is not on this machine): cameras, colliders and the raycast that decides
// what a tap or a shot hits.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Camera, box colliders and Physics.Raycast done as plain math over Engine.SceneObjects(): the
	/// camera maps screen pixels to points on its near plane and back, and Raycast carries the ray
	/// into each enabled collider's local space, tests it against a box there, and keeps the hit
	/// nearest in world distance.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f, farClipPlane = 1000;
		public float depth;
		public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1; } }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}
		/// <summary>Obsolete name of Camera.main.</summary>
		public static Camera mainCamera { get { return main; } }
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (GameObject go in Engine.SceneObjects())
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.activeInHierarchy) list.Add(c);
				}
				return list.ToArray();
			}
		}

		// the point on the camera's own axes that a screen point maps to, at depth z
		Vector3 Local(Vector3 screen, float z)
		{
			float nx = screen.x / Screen.width * 2 - 1, ny = screen.y / Screen.height * 2 - 1;
			if (orthographic) return new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, z);
			float t = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(nx * t * aspect * z, ny * t * z, z);
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = transform.position + transform.rotation * Local(position, nearClipPlane);
			Vector3 dir = orthographic ? transform.forward : near - transform.position;
			return new Ray(near, dir);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + transform.rotation * Local(position, position.z); }
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float nx, ny;
			if (orthographic) { nx = l.x / (orthographicSize * aspect); ny = l.y / orthographicSize; }
			else
			{
				float t = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				nx = l.x / (t * aspect * l.z); ny = l.y / (t * l.z);
			}
			return new Vector3((nx + 1) / 2 * Screen.width, (ny + 1) / 2 * Screen.height, l.z);
		}
	}

	/// <summary>A collider; this plain one is the unit box of its transform.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		// the ray in the collider's local space meets its shape at distance t along the local ray
		internal virtual bool Intersect(Vector3 o, Vector3 d, out float t) { return Box(o, d, Vector3.zero, Vector3.one, out t); }

		internal static bool Box(Vector3 o, Vector3 d, Vector3 center, Vector3 size, out float t)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				float lo = center[i] - Math.Abs(size[i]) / 2, hi = center[i] + Math.Abs(size[i]) / 2;
				if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < lo || o[i] > hi) return false; continue; }
				float a = (lo - o[i]) / d[i], b = (hi - o[i]) / d[i];
				if (a > b) { float x = a; a = b; b = x; }
				tmin = Math.Max(tmin, a); tmax = Math.Min(tmax, b);
				if (tmin > tmax) return false;
			}
			if (tmax < 0) return false;
			// When the ray starts inside the box, tmin is negative and the far face at tmax counts
			// as the hit, so a ray cast from inside a collider hits that collider; Unity's raycast
			// does not detect colliders that contain its origin.
			t = tmin >= 0 ? tmin : tmax;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override bool Intersect(Vector3 o, Vector3 d, out float t) { return Box(o, d, center, size, out t); }
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 2;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
		/// <summary>The nearest enabled collider of an active object the ray meets, layer 2 (Ignore Raycast) left out.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			bool any = false;
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.layer == IgnoreRaycastLayer || !go.activeInHierarchy) continue;
				foreach (Collider c in go.GetComponents<Collider>())
				{
					if (!c.enabled) continue;
					Transform tr = go.transform;
					Vector3 o = tr.InverseTransformPoint(ray.origin);
					Vector3 d = tr.InverseTransformPoint(ray.origin + ray.direction) - o;
					float t;
					if (!c.Intersect(o, d, out t)) continue;
					Vector3 p = tr.TransformPoint(o + d * t);
					float dist = Vector3.Distance(ray.origin, p);
					if (dist > best) continue;
					best = dist; any = true;
					// Only collider, point and distance are set here, and normal and the other
					// fields stay at their defaults, whereas Unity also fills in the surface
					// normal.
					hitInfo = new RaycastHit { collider = c, point = p, distance = dist };
				}
			}
			return any;
		}
	}
}
