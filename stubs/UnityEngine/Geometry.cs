// Stand-in for the Unity engine's maths, cameras and ray casts (namespace UnityEngine), kept plain: vectors, Euler
// rotations of yaw and pitch, perspective cameras whose ScreenPointToRay and WorldToViewportPoint agree, and
// Physics.Raycast finding the nearest active box collider that a ray crosses. No physics beyond that.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }

		/// <summary>
		/// Only an exact zero length gives zero here; Unity also returns zero for lengths below
		/// 1e-5.
		/// </summary>
		public Vector3 normalized { get { float m = magnitude; return m == 0 ? zero : this / m; } }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp(t, 0, 1); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	// Euler angles in degrees: x pitches (positive looks down), y yaws; z, the roll, turns nothing here.
	public struct Quaternion {
		/// <summary>
		/// Unlike Unity's Quaternion, which stores x, y, z and w, this one keeps only the Euler
		/// angles and has no operator to combine two rotations.
		/// </summary>
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			float p = q.eulerAngles.x * Mathf.Deg2Rad, w = q.eulerAngles.y * Mathf.Deg2Rad;
			float y = v.y * MathF.Cos(p) - v.z * MathF.Sin(p), z = v.y * MathF.Sin(p) + v.z * MathF.Cos(p);
			return new Vector3(v.x * MathF.Cos(w) + z * MathF.Sin(w), y, -v.x * MathF.Sin(w) + z * MathF.Cos(w));
		}

		// The turn back: yaw undone first, then pitch.
		internal static Vector3 Undo(Quaternion q, Vector3 v) {
			float p = -q.eulerAngles.x * Mathf.Deg2Rad, w = -q.eulerAngles.y * Mathf.Deg2Rad;
			float x = v.x * MathF.Cos(w) + v.z * MathF.Sin(w), z = -v.x * MathF.Sin(w) + v.z * MathF.Cos(w);
			return new Vector3(x, v.y * MathF.Cos(p) - z * MathF.Sin(p), v.y * MathF.Sin(p) + z * MathF.Cos(p));
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
	}

	/// <summary>
	/// Empty here; Unity's Rect carries x, y, width and height.
	/// </summary>
	public struct Rect {
	}

	public static class Mathf {
		public const float Deg2Rad = MathF.PI / 180f;
		public const float Rad2Deg = 180f / MathF.PI;

		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }

		public static int Max(int a, int b) { return Math.Max(a, b); }
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }

		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;

		public Transform transform { get { return collider.transform; } }
	}

	/// <summary>
	/// Unlike Unity's Collider, this one has no enabled flag, so only an inactive object keeps its
	/// box out of Physics.Raycast.
	/// </summary>
	public class Collider : Component {
	}

	// An axis-aligned box around the object's position plus center; neither rotation nor scale turns or grows it.
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Crosses(Ray ray, out float distance) {
			Vector3 c = transform.position + center, o = ray.origin, d = ray.direction;
			float near = 0, far = float.PositiveInfinity;
			distance = 0;
			float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { c.x - size.x / 2, c.y - size.y / 2, c.z - size.z / 2 }, hi = { c.x + size.x / 2, c.y + size.y / 2, c.z + size.z / 2 };
			for (int i = 0; i < 3; i++) {
				if (dd[i] == 0) {
					if (oo[i] < lo[i] || oo[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - oo[i]) / dd[i], t2 = (hi[i] - oo[i]) / dd[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far && near > 0;
		}
	}

	public static class Physics {
		/// <summary>
		/// Takes no maximum distance or layer mask, unlike Unity's overloads, so every active box
		/// in the scene is tested.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity, d;
			foreach (GameObject go in EngineHost.SceneObjects()) {
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null || !go.activeInHierarchy || !box.Crosses(ray, out d) || d >= best) continue;
				best = d;
				hitInfo = new RaycastHit { collider = box, point = ray.GetPoint(d) };
			}
			return hitInfo.collider != null;
		}
	}

	// A perspective camera; its aspect is the screen's.
	public class Camera : Behaviour {
		public float fieldOfView = 60f;

		public static Camera main {
			get {
				foreach (GameObject go in EngineHost.SceneObjects()) {
					Camera c = go.tag == "MainCamera" && go.activeInHierarchy ? go.GetComponent<Camera>() : null;
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float Spread { get { return MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 d = new Vector3((position.x / Screen.width * 2 - 1) * Spread * Aspect, (position.y / Screen.height * 2 - 1) * Spread, 1);
			return new Ray(transform.position, transform.rotation * d);
		}

		public Vector3 WorldToViewportPoint(Vector3 position) {
			Vector3 d = Quaternion.Undo(transform.rotation, position - transform.position);
			return new Vector3((d.x / (d.z * Spread * Aspect) + 1) / 2, (d.y / (d.z * Spread) + 1) / 2, d.z);
		}
	}
}
