// Stand-in for iTween (not to be had here): MoveTo, MoveFrom, ScaleTo, ValueTo and ColorTo run as a
// component on the tweened object over scaled time, along the named ease curves; onupdate gets each
// value and oncomplete is sent when the tween ends.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeOutExpo, linear, spring, easeInSine, easeOutSine, easeInOutSine, easeOutBounce }

	enum Kind { Move, Scale, Value, Color }

	Kind kind;
	Hashtable args;
	Vector3 from, to;
	Color fromColor, toColor;
	float time, delay, elapsed;
	bool begun;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		// An odd count drops the last argument here, while real iTween logs an error and returns
		// null.
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }

	/// <summary>Jumps to the given place and moves back to where the object was.</summary>
	public static void MoveFrom(GameObject target, Hashtable args) {
		iTween tween = Launch(target, Kind.Move, args);
		tween.begun = true;
		tween.to = target.transform.position;
		tween.from = tween.Target(tween.to);
		target.transform.position = tween.from;
	}

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }

	public static void ColorTo(GameObject target, Color color, float time) {
		Launch(target, Kind.Color, Hash("time", time)).toColor = color;
	}

	public static void Stop(GameObject target) {
		foreach (iTween tween in target.GetComponentsInChildren<iTween>(true)) {
			if (tween.gameObject != target) continue;
			tween.enabled = false;
			Destroy(tween);
		}
	}

	static iTween Launch(GameObject target, Kind kind, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.time = tween.Number("time", 1);
		tween.delay = tween.Number("delay", 0);
		return tween;
	}

	float Number(string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }

	/// <summary>
	/// Only x and y are read and z keeps its start value; real iTween also takes a z key.
	/// </summary>
	Vector3 Target(Vector3 start) { return new Vector3(Number("x", start.x), Number("y", start.y), start.z); }

	void Begin() {
		begun = true;
		switch (kind) {
		case Kind.Move:
			from = transform.position;
			to = Target(from);
			break;
		case Kind.Scale:
			from = transform.localScale;
			to = Target(from);
			break;
		case Kind.Value:
			from = new Vector3(Number("from", 0), 0, 0);
			to = new Vector3(Number("to", 0), 0, 0);
			break;
		case Kind.Color:
			fromColor = renderer.material.color;
			break;
		}
	}

	void Update() {
		delay -= Time.deltaTime;
		if (delay > 0) return;
		if (!begun) Begin();
		elapsed += Time.deltaTime;
		float t = time > 0 ? Math.Min(1, elapsed / time) : 1;
		float e = Ease(args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo, t);
		Vector3 v = from + (to - from) * e;
		switch (kind) {
		case Kind.Move:
			transform.position = v;
			break;
		case Kind.Scale:
			transform.localScale = v;
			break;
		case Kind.Value:
			Send("onupdate", v.x);
			break;
		case Kind.Color:
			renderer.material.color = new Color(Mathf.Lerp(fromColor.r, toColor.r, e), Mathf.Lerp(fromColor.g, toColor.g, e), Mathf.Lerp(fromColor.b, toColor.b, e), Mathf.Lerp(fromColor.a, toColor.a, e));
			break;
		}
		if (t < 1) return;
		enabled = false;
		Destroy(this);
		Send("oncomplete", null);
	}

	void Send(string key, object value) {
		if (!args.ContainsKey(key)) return;
		GameObject target = args.ContainsKey(key + "target") ? (GameObject)args[key + "target"] : gameObject;
		target.Send((string)args[key], value);
	}

	static float Ease(EaseType type, float t) {
		switch (type) {
		case EaseType.linear: return t;
		case EaseType.easeInSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
		case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
		case EaseType.easeInOutSine: return (1 - (float)Math.Cos(t * Math.PI)) / 2;
		case EaseType.spring: return 1 - (1 - t) * (1 - t) * (float)Math.Cos(t * Math.PI * 2.5);
		case EaseType.easeOutBounce:
			if (t < 1 / 2.75f) return 7.5625f * t * t;
			if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
			if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
			return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
		default: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
		}
	}
}
