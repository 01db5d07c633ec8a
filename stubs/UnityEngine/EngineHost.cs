// Stand-in for the Unity engine's player loop (namespace UnityEngine), not the engine: the frame loop that calls the
// scripts (Awake and OnEnable on activation, Start before the first Update, Update, coroutines, InvokeRepeating,
// OnGUI, delayed Destroy, OnDestroy), scene loading, copies of objects, and the few calls that the host (the
// example or a test) makes: register and load scenes, run frames with the player's input, send the app away.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class EngineHost {
		// Each frame advances time by this step, scaled by Time.timeScale.
		public const float FrameTime = 1f / 30f;

		public static readonly List<string> GuiLines = new List<string>();
		internal static string clickLabel, pendingLevel;
		internal static bool quitRequested;

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Repeat> repeats = new List<Repeat>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool loading;
		static int frame;
		// Scaled time, kept in double so that waits end on the frame they should.
		static double clock;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double wakeAt;
			public int frame;
		}

		class Repeat {
			public MonoBehaviour owner;
			public string method;
			public double next, rate;
		}

		public static string SceneName { get; private set; }

		public static bool HasQuit { get; private set; }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// Destroys the scene and builds the one registered under the name; Awake and OnEnable run once it stands.
		public static void LoadScene(string name) {
			if (!scenes.ContainsKey(name)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded");
				return;
			}
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			repeats.Clear();
			doomed.Clear();
			Time.timeSinceLevelLoad = 0;
			SceneName = name;
			loading = true;
			try { scenes[name](); } finally { loading = false; }
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null && go.activeSelf) Activate(go);
		}

		// Takes the object out of the scene: a prefab that only copies of it come from.
		public static void MakePrefab(GameObject prefab) {
			foreach (GameObject go in Tree(prefab)) {
				go.asset = true;
				objects.Remove(go);
				behaviours.RemoveAll(b => b.gameObject == go);
			}
		}

		// One frame with the finger (and mouse) where the host puts it, a key pressed or an OnGUI button clicked.
		public static void Frame(Touch? touch = null, KeyCode key = KeyCode.None, string click = null) {
			Input.touch = touch;
			Input.key = key;
			clickLabel = click;
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			clock += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			for (bool more = true; more;) {
				more = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (!b.started && Live(b)) {
						b.started = more = true;
						Call(b, "Start");
					}
			}
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.started && Live(b)) Call(b, "Update");
			foreach (Routine r in routines.ToArray()) {
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame < frame && clock >= r.wakeAt && !Advance(r)) routines.Remove(r);
			}
			foreach (Repeat r in repeats.ToArray())
				for (; !r.owner.destroyed && clock >= r.next; r.next += r.rate) Call(r.owner, r.method);
			repeats.RemoveAll(r => r.owner.destroyed);
			GuiLines.Clear();
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.started && Live(b)) Call(b, "OnGUI");
			foreach (KeyValuePair<Object, double> d in doomed.ToArray())
				if (clock >= d.Value) {
					doomed.Remove(d);
					DestroyNow(d.Key);
				}
			if (pendingLevel != null) {
				string next = pendingLevel;
				pendingLevel = null;
				LoadScene(next);
			}
			if (quitRequested) Quit();
			Input.touch = null;
			Input.key = KeyCode.None;
			clickLabel = null;
		}

		// The phone sends the app to the background (true) or brings it back (false).
		public static void ApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }

		public static void Quit() {
			quitRequested = false;
			Broadcast("OnApplicationQuit");
			HasQuit = true;
		}

		static void Broadcast(string method, params object[] args) {
			foreach (MonoBehaviour b in behaviours.ToArray()) if (Live(b)) Call(b, method, args);
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		// An exception in one callback is logged and the frame goes on, as in the engine.
		static void Call(MonoBehaviour b, string method, params object[] args) {
			MethodInfo m = Method(b.GetType(), method);
			if (m == null) return;
			try {
				m.Invoke(b, args.Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				LogException(e, b.GetType().Name + "." + method);
			}
		}

		static void LogException(Exception e, string where) {
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Debug.Lines.Add("Exception in " + where + ": " + e.GetType().Name + ": " + e.Message);
		}

		internal static MethodInfo Method(Type type, string name) {
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				methods[key] = m;
			}
			return m;
		}

		public static IEnumerable<GameObject> SceneObjects() {
			for (int i = 0; i < objects.Count; i++) yield return objects[i];
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Added(Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || c.gameObject.asset) return;
			behaviours.Add(b);
			if (!loading && c.gameObject.activeInHierarchy) Wake(b);
		}

		static void Wake(MonoBehaviour b) {
			if (!b.awoken) {
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void Activate(GameObject go) {
			if (loading || go.asset) return;
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour b && !b.destroyed) Wake(b);
			foreach (Transform child in go.transform.children.ToArray()) if (child.gameObject.activeSelf) Activate(child.gameObject);
		}

		static IEnumerable<GameObject> Tree(GameObject go) {
			yield return go;
			foreach (Transform child in go.transform.children.ToArray()) foreach (GameObject below in Tree(child.gameObject)) yield return below;
		}

		// A deep copy; the public fields of its components are copied, and those that point inside the copied
		// tree point at the copies.
		internal static GameObject Clone(GameObject original) {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			bool was = loading;
			loading = true;
			GameObject copy = CloneTree(original, null, copies);
			loading = was;
			foreach (KeyValuePair<Object, Object> pair in copies.ToArray()) {
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), copies));
			}
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> copies) {
			GameObject go = new GameObject(source.name) { tag = source.tag, active = source.active };
			copies[source] = go;
			copies[source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localEulerAngles = source.transform.localEulerAngles;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) if (!(c is Transform)) copies[c] = go.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, copies);
			return go;
		}

		static object Remap(object value, Dictionary<Object, Object> copies) {
			Object copy;
			if (value is Object o && copies.TryGetValue(o, out copy)) return copy;
			if (value is Object[] array) {
				Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) result.SetValue(Remap(array[i], copies), i);
				return result;
			}
			return value;
		}

		internal static void ScheduleDestroy(Object obj, float t) { doomed.Add(new KeyValuePair<Object, double>(obj, clock + t)); }

		static void DestroyNow(Object obj) {
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (GameObject part in Tree(go).ToArray()) {
				foreach (Component c in part.components.ToArray()) DestroyComponent(c);
				part.destroyed = true;
				objects.Remove(part);
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		static void DestroyComponent(Component c) {
			if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
			c.destroyed = true;
			behaviours.Remove(c as MonoBehaviour);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps) {
			Routine r = new Routine { owner = owner, steps = steps };
			if (Advance(r)) routines.Add(r);
			return new Coroutine();
		}

		// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds waits that much scaled time.
		static bool Advance(Routine r) {
			try {
				if (!r.steps.MoveNext()) return false;
			} catch (Exception e) {
				LogException(e, r.owner.GetType().Name + " coroutine");
				return false;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.frame = frame;
			r.wakeAt = clock + (wait == null ? 0 : wait.seconds);
			return true;
		}

		internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float rate) {
			repeats.Add(new Repeat { owner = owner, method = method, next = clock + time, rate = rate });
		}
	}
}
