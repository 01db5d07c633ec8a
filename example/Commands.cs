using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's fingers: each command becomes frames of touches, keys and waits, and answers with the lines that
/// the game logged meanwhile, repeats folded into one line with a count.
/// </summary>
public static class Commands {

	public const string Help = "commands: tap NAME | hold NAME SECONDS | drag DX DY | aim NAME | key escape | wait SECONDS | scene NAME | click LABEL | app-pause | app-resume | show | quit\n";

	// Drags start here, on the right of the screen, away from the buttons.
	static readonly Vector2 dragFrom = new Vector2(Screen.width * 0.6f, Screen.height * 0.75f);

	public static string Start() {
		Application.platform = RuntimePlatform.Android;
		Scenes.Register();
		EngineHost.LoadScene("MainMenuScene");
		EngineHost.Frame();
		return Help + Output();
	}

	public static string Run(string line) {
		string[] words = line.Trim().Split(' ');
		string rest = line.Trim().Substring(words[0].Length).Trim();
		string last = words[words.Length - 1], name = words.Length > 2 ? string.Join(" ", words, 1, words.Length - 2) : rest;
		string missing = null;
		switch (words[0]) {
			case "tap": missing = Hold(rest, 0); break;
			case "hold": missing = Hold(name, Number(last)); break;
			case "drag": Drag(new Vector2(Number(words[1]), Number(last))); break;
			case "aim": missing = Aim(rest); break;
			case "key": EngineHost.Frame(key: rest == "escape" ? KeyCode.Escape : KeyCode.None); break;
			case "wait": Wait(Number(rest)); break;
			case "scene": EngineHost.LoadScene(rest); break;
			case "click": EngineHost.Frame(click: rest); break;
			case "app-pause": EngineHost.ApplicationPause(true); break;
			case "app-resume": EngineHost.ApplicationPause(false); break;
			case "quit": EngineHost.Quit(); break;
			case "show": return Output() + Show();
			default: return Help;
		}
		// A scene that has just loaded gets its first frame, as it would before it shows.
		if (Time.timeSinceLevelLoad == 0) EngineHost.Frame();
		return missing ?? Output();
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static void Wait(float seconds) {
		for (int i = 0; i < Math.Round(seconds / EngineHost.FrameTime); i++) EngineHost.Frame();
	}

	// A finger put on the named object where the camera that shows it puts it, kept there, then lifted.
	static string Hold(string name, float seconds) {
		Vector2? at = OnScreen(name);
		if (at == null) return "no " + name + " on screen\n";
		EngineHost.Frame(new Touch { position = at.Value, phase = TouchPhase.Began });
		for (int i = 1; i < Math.Round(seconds / EngineHost.FrameTime); i++) EngineHost.Frame(new Touch { position = at.Value, phase = TouchPhase.Stationary });
		EngineHost.Frame(new Touch { position = at.Value, phase = TouchPhase.Ended });
		return null;
	}

	static void Drag(Vector2 by) {
		EngineHost.Frame(new Touch { position = dragFrom, phase = TouchPhase.Began });
		EngineHost.Frame(new Touch { position = dragFrom + by, deltaPosition = by, phase = TouchPhase.Moved });
		EngineHost.Frame(new Touch { position = dragFrom + by, phase = TouchPhase.Ended });
	}

	static Vector2? OnScreen(string name) {
		GameObject target = GameObject.Find(name);
		if (target == null) return null;
		Camera main = Camera.main;
		IEnumerable<Camera> cameras = EngineHost.SceneObjects().Select(go => go.activeInHierarchy ? go.GetComponent<Camera>() : null)
			.Where(c => c != null && c.enabled && c != main).Concat(new[] { main }).Where(c => c != null);
		foreach (Camera camera in cameras) {
			Vector3 p = camera.WorldToViewportPoint(Centre(target));
			RaycastHit hit;
			Vector2 screen = new Vector2(p.x * Screen.width, p.y * Screen.height);
			if (p.z > 0 && p.x > 0 && p.x < 1 && p.y > 0 && p.y < 1 && (target.GetComponent<BoxCollider>() == null
				|| Physics.Raycast(camera.ScreenPointToRay(screen), out hit) && hit.collider.gameObject == target)) return screen;
		}
		return null;
	}

	static Vector3 Centre(GameObject target) {
		BoxCollider box = target.GetComponent<BoxCollider>();
		return target.transform.position + (box == null ? Vector3.zero : box.center);
	}

	// The drags that turn the player (sideways) and the camera (up and down) to face the named object.
	static string Aim(string name) {
		GameObject target = GameObject.Find(name), view = GameObject.Find("Main Camera");
		if (target == null || view == null) return "no " + name + " to aim at\n";
		Vector3 d = Centre(target) - view.transform.position, now = view.transform.eulerAngles;
		float yaw = MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, pitch = -MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
		float turn = ((yaw - now.y) % 360 + 540) % 360 - 180;
		Drag(new Vector2(turn / GameObject.Find("Player").GetComponent<FPSTouchRotation>().sensitivityX,
			-(pitch - now.x) / view.GetComponent<FPSGunRotation>().sensitivityY));
		return null;
	}

	static string Output() {
		List<string> lines = Debug.Lines.ToList();
		Debug.Lines.Clear();
		return string.Concat(lines.Distinct().Select(l => {
			int n = lines.Count(x => x == l);
			return n > 1 ? l + " (x" + n + ")\n" : l + "\n";
		}));
	}

	// The active objects with their texts, what OnGUI drew, the saved prefs, and the player's state.
	static string Show() {
		List<GameObject> active = EngineHost.SceneObjects().Where(go => go.activeInHierarchy).ToList();
		string names = string.Join(", ", active.Select(go => go.name).Distinct().Select(n => {
			int count = active.Count(go => go.name == n);
			return count > 1 ? n + " x" + count : n;
		}));
		string texts = string.Join(", ", active.Where(go => go.GetComponent<TextMesh>() != null).Select(go => go.name + " \"" + go.GetComponent<TextMesh>().text + "\""));
		return "scene " + EngineHost.SceneName + "\nobjects: " + names + "\ntexts: " + texts
			+ (EngineHost.GuiLines.Count > 0 ? "\ngui: " + string.Join(" | ", EngineHost.GuiLines) : "")
			+ "\nprefs: " + string.Join(", ", PlayerPrefs.All.Select(kv => kv.Key + "=" + kv.Value))
			+ "\nhealth " + Constants.PlayerHealth + ", currency " + Constants.Currency + ", gun " + Constants.CurrentGunType + "\n";
	}
}
