// Stand-in for the iTween tweening plug-in, written from the calls that the game's scripts make: Hash, MoveTo,
// MoveBy, RotateBy, FadeTo and Stop. Each tween is a component on its object that moves, turns or fades it over
// scaled time, every ease curve linear, then sends its oncomplete message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	enum Kind { Move, Rotate, Fade }

	Kind kind;
	Hashtable args;
	Vector3 from, to;
	float duration, delay, elapsed = -1;

	// Keys are read without regard to case ("easeType" and "EaseType" are one key).
	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }

	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }

	// Amounts are whole turns; with a speed in degrees a second instead of a time.
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }

	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade); }

	public static void Stop(GameObject target) {
		foreach (Component c in target.components.ToArray()) if (c is iTween) Destroy(c);
	}

	static void Launch(GameObject target, Hashtable args, Kind kind) {
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.delay = Number("delay", args, 0);
	}

	static float Number(string key, Hashtable args, float otherwise) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	Vector3 Amount(float scale) {
		return new Vector3(Number("x", args, 0), Number("y", args, 0), Number("z", args, 0)) * scale;
	}

	void Begin () {
		Renderer r = GetComponent<Renderer>();
		if (kind == Kind.Move) {
			from = transform.position;
			to = args.ContainsKey("position") ? (Vector3)args["position"] : from + Amount(1);
		} else if (kind == Kind.Rotate) {
			from = transform.localEulerAngles;
			to = from + Amount(360);
		} else {
			from.x = r ? r.color.a : 0;
			to.x = Number("alpha", args, 0);
		}
		float speed = Number("speed", args, 0);
		duration = speed > 0 ? (to - from).magnitude / speed : Number("time", args, 1);
		elapsed = 0;
	}

	void Update () {
		if (delay > 0) {
			delay -= Time.deltaTime;
			return;
		}
		if (elapsed < 0) Begin();
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Mathf.Clamp(elapsed / duration, 0, 1) : 1;
		Vector3 now = Vector3.Lerp(from, to, t);
		Renderer r = GetComponent<Renderer>();
		if (kind == Kind.Move) transform.position = now;
		else if (kind == Kind.Rotate) transform.localEulerAngles = now;
		else if (r) r.color.a = now.x;
		if (t < 1) return;
		if ((args["loopType"] as string) == "loop") {
			Begin();
			return;
		}
		Destroy(this);
		if (args.ContainsKey("oncomplete"))
			(args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject).SendMessage((string)args["oncomplete"]);
	}
}
