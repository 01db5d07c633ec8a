// Stand-in for the Unity engine's services (namespace UnityEngine): time, the application, input fed by the host,
// saved preferences, the log, the screen, random numbers and the immediate-mode GUI, only as the game's scripts
// use them; and the components that only carry state: sound, animation, particles, text and colour.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime, timeSinceLevelLoad;
	}

	public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void LoadLevel(string name) { EngineHost.pendingLevel = name; }

		public static void Quit() { EngineHost.quitRequested = true; }

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public enum KeyCode { None, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch {
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	// What the host fed for this frame: one finger at most, which is also the mouse, as on a phone.
	public static class Input {
		internal static Touch? touch;
		internal static KeyCode key;

		public static int touchCount { get { return touch.HasValue ? 1 : 0; } }

		public static Touch GetTouch(int index) { return touch.Value; }

		public static Vector3 mousePosition { get { return touch.HasValue ? touch.Value.position : new Vector2(); } }

		public static bool GetMouseButtonDown(int button) { return button == 0 && touch.HasValue && touch.Value.phase == TouchPhase.Began; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && touch.HasValue && touch.Value.phase == TouchPhase.Ended; }

		public static bool GetKeyDown(KeyCode k) { return k != KeyCode.None && k == key; }
	}

	// Kept in memory; written to a file after each change once the host names one.
	public static class PlayerPrefs {
		static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();
		static string file;

		public static IReadOnlyDictionary<string, int> All { get { return values; } }

		public static void UseFile(string path) {
			file = path;
			values.Clear();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path)) {
					int eq = line.LastIndexOf('=');
					if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
				}
		}

		public static int GetInt(string key) { int v; return values.TryGetValue(key, out v) ? v : 0; }

		public static void SetInt(string key, int value) { values[key] = value; Save(); }

		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static void Save() { if (file != null) File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value)); }
	}

	// Collects the lines for the host to print.
	public static class Debug {
		public static readonly List<string> Lines = new List<string>();

		public static void Log(object message) { Lines.Add(message == null ? "Null" : message.ToString()); }

		public static void LogError(object message) { Lines.Add("Error: " + message); }

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Screen {
		public static int width = 1280, height = 720;
	}

	public static class Random {
		static System.Random source = new System.Random(1);

		public static void InitState(int seed) { source = new System.Random(seed); }

		public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }
	}

	// OnGUI draws into the host's list of lines; a button is pressed when the host clicks its label this frame.
	public static class GUILayout {
		public static void Label(string text) { EngineHost.GuiLines.Add(text); }

		public static bool Button(string text) {
			EngineHost.GuiLines.Add("[" + text + "]");
			return text == EngineHost.clickLabel;
		}

		public static void BeginHorizontal() { }

		public static void EndHorizontal() { }
	}

	public class YieldInstruction {
	}

	public class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction {
	}

	public class AudioClip : Object {
	}

	public class AnimationClip : Object {
	}

	public class Font : Object {
	}

	public class Texture2D : Object {
	}

	// The speaker: remembers what plays and logs it, so the host can hear it.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
			Debug.Log("audio: " + name + " plays " + (clip ? clip.name : ""));
		}

		public void Stop() {
			isPlaying = false;
			Debug.Log("audio: " + name + " stops");
		}

		public void PlayOneShot(AudioClip shot) { Debug.Log("audio: " + name + " plays " + shot.name + " once"); }
	}

	public class Animation : Behaviour {
		public string playing;

		public void CrossFade(string animation, float fadeLength) { playing = animation; }
	}

	public class ParticleSystem : Component {
		public bool isPlaying;

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class Renderer : Component {
		public Color color = Color.white;
	}
}
