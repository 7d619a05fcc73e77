// Stand-in for iTween: each tween is a component on the tweened object that moves, scales,
// rotates or shakes it over time, frame by frame, then sends its oncomplete message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutBack }
	public enum LoopType { none, pingPong }

	string type, tweenName;
	Hashtable args;
	float delay, time, elapsed;
	bool running;
	Vector3 from, to;

	/// <summary>Keys are matched in any case.</summary>
	public static Hashtable Hash(params object[] pairs) {
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args); }
	/// <summary>
	/// An empty body here; iTween's Init runs a zero move on the target to warm it up.
	/// </summary>
	public static void Init(GameObject target) { }

	public static void Stop(GameObject target) { StopByName(target, null); }
	public static void StopByName(GameObject target, string name) {
		foreach (iTween t in target.GetComponents<iTween>()) {
			if (name == null || t.tweenName == name) { t.enabled = false; Destroy(t); }
		}
	}

	static void Launch(GameObject target, string type, Hashtable args) {
		iTween t = target.AddComponent<iTween>();
		t.type = type;
		t.args = args;
		t.tweenName = args["name"] as string;
		t.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0;
		t.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1;
	}

	bool local { get { return args.Contains("islocal") && (bool)args["islocal"]; } }

	Vector3 Current {
		get {
			if (type == "scale") return transform.localScale;
			if (type == "rotate") return transform.eulerAngles;
			return local ? transform.localPosition : transform.position;
		}
		set {
			if (type == "scale") transform.localScale = value;
			else if (type == "rotate") transform.eulerAngles = value;
			else if (local) transform.localPosition = value;
			else transform.position = value;
		}
	}

	/// <summary>Taken when the delay has run out: axes not given stay where they are then.</summary>
	void Begin() {
		from = Current;
		to = args[type == "scale" ? "scale" : "position"] is Vector3 v ? v : from;
		if (type == "shake") to = Vector3.zero;
		if (args.Contains("x")) to.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) to.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) to.z = Convert.ToSingle(args["z"]);
		if (type == "rotate") to = new Vector3(Near(from.x, to.x), Near(from.y, to.y), Near(from.z, to.z));
	}

	/// <summary>An angle within one turn is reached the short way; a larger one spins there.</summary>
	static float Near(float from, float to) {
		if (Math.Abs(to) > 360) return to;
		float d = ((to - from) % 360 + 540) % 360 - 180;
		return from + d;
	}

	/// <summary>
	/// Any ease type other than easeOutBack, or none at all, runs linear here. iTween supports many
	/// more ease types and defaults to easeOutExpo.
	/// </summary>
	float Ease(float p) {
		if (!Equals(args["easetype"], EaseType.easeOutBack)) return p;
		float q = p - 1;
		return 1 + q * q * (2.70158f * q + 1.70158f);
	}

	void Update() {
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!running) { running = true; Begin(); }
		float p = time <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / time);
		if (type == "shake") {
			Func<float> r = () => UnityEngine.Random.Range(-1f, 1f);
			Current = from + new Vector3(to.x * r(), to.y * r(), to.z * r()) * (1 - p);
		} else {
			Current = p < 1 ? from + (to - from) * Ease(p) : to;
		}
		if (args["looktarget"] is GameObject look) transform.LookAt(look.transform);
		if (p < 1) return;
		if (Equals(args["looptype"], LoopType.pingPong)) {
			Vector3 back = from;
			from = to;
			to = back;
			elapsed = delay;
			return;
		}
		enabled = false;
		Destroy(this);
		if (args["oncomplete"] is string message) gameObject.SendMessage(message);
	}
}
