// Stand-in for the Unity engine (namespace UnityEngine), not the engine itself: the object model that the game's
// scripts use. Game objects with names, tags, active state, a parent and components; components and behaviours
// with the engine's old shortcuts (audio, animation, particleSystem); transforms whose children follow by
// translation and whose rotation is Euler angles added down the tree.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null and tests false, as in the engine.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object o) { return o is Object other ? this == other : o == null && this == null; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Casts to GameObject, so only a game object can be cloned here; Unity also clones a
			// component, returning the copy of that component.
			GameObject copy = EngineHost.Clone((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeSelf) EngineHost.Activate(copy);
			return copy;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t) { if (obj) EngineHost.ScheduleDestroy(obj, t); }
	}

	public sealed class GameObject : Object {
		/// <summary>
		/// Any string is accepted here; Unity rejects a tag that is not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		internal bool active = true;
		internal bool asset;
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			EngineHost.Register(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) EngineHost.Activate(this);
		}

		public T GetComponent<T>() {
			foreach (Component c in components) if (c is T found && !c.destroyed) return found;
			return default(T);
		}

		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			EngineHost.Added(c);
			return c;
		}

		// Calls the named method, private ones too, on every component that has it.
		public void SendMessage(string methodName) {
			bool received = false;
			foreach (Component c in components.ToArray()) {
				System.Reflection.MethodInfo m = EngineHost.Method(c.GetType(), methodName);
				if (m == null) continue;
				received = true;
				m.Invoke(c, null);
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public static GameObject Find(string name) {
			foreach (GameObject go in EngineHost.SceneObjects()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject go in EngineHost.SceneObjects()) if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine((IEnumerator)EngineHost.Method(GetType(), methodName).Invoke(this, null));
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			EngineHost.InvokeRepeating(this, methodName, time, repeatRate);
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// Keeps the world position, as the engine does.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position, e = eulerAngles;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				eulerAngles = e;
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles {
			get { return parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
		}

		public Quaternion rotation {
			get { return Quaternion.Euler(eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			if (d.magnitude == 0) return;
			float flat = MathF.Sqrt(d.x * d.x + d.z * d.z);
			eulerAngles = new Vector3(-MathF.Atan2(d.y, flat) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			// Adds the angles straight to the local Euler angles; Unity instead composes the turn
			// with the current rotation about the object's own axes, which can give other angles.
			localEulerAngles += new Vector3(xAngle, yAngle, zAngle);
		}

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		// Along the object's own axes.
		public void Translate(Vector3 translation) { position += rotation * translation; }
	}
}
