// Stand-in for the iTween tween library: a small working replacement written from the game's calls.
// Each tween is a component on its target that eases its value each frame (scaled time, or unscaled with
// ignoretimescale) and sends its onupdate / oncomplete callbacks by name.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInCubic, easeOutCubic, easeInExpo, easeOutExpo, easeOutSine, easeOutCirc, easeOutBack, easeOutElastic }

	string kind;
	Hashtable args;
	float elapsed, delay, duration;
	bool running, local, stopped;
	EaseType ease = EaseType.easeOutExpo;
	Vector3 from, to, startPosition;
	Quaternion startRotation;
	float valueFrom, valueTo;

	public static Hashtable Hash(params object[] pairs)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, "moveadd", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, "rotateadd", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { ShakePosition(target, Hash("amount", amount, "time", time)); }

	/// <summary>Stops every tween on the target where it stands.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) { t.stopped = true; Destroy(t); }
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		if (target == null) return;
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.delay = Number(args, "delay", 0);
		t.duration = Number(args, "time", 1);
		t.local = args["islocal"] is bool b && b;
		// An ease given as a string is ignored here, where real iTween also accepts the ease
		// type's name.
		if (args["easetype"] is EaseType e) t.ease = e;
		if (t.delay <= 0) t.Begin();
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	/// <summary>Takes the starting values and stops a running tween of the same kind on this object.</summary>
	void Begin()
	{
		foreach (iTween other in GetComponents<iTween>())
			if (other != this && other.running && other.kind == kind) { other.stopped = true; Destroy(other); }
		running = true;
		startPosition = local ? transform.localPosition : transform.position;
		startRotation = transform.localRotation;
		switch (kind)
		{
			case "value": valueFrom = Number(args, "from", 0); valueTo = Number(args, "to", 0); break;
			case "move": from = startPosition; to = args.ContainsKey("position") ? (Vector3)args["position"] : Axes(startPosition); break;
			case "moveadd": from = startPosition; to = startPosition + Amount(); break;
			case "scale": from = transform.localScale; to = args.ContainsKey("scale") ? (Vector3)args["scale"] : Axes(from); break;
			case "rotateadd": to = Amount(); break;
			case "rotate": from = transform.localEulerAngles; to = Axes(from); break;
			case "shake": to = Amount(); break;
		}
	}

	Vector3 Amount()
	{
		return args.ContainsKey("amount") ? (Vector3)args["amount"] : new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
	}

	Vector3 Axes(Vector3 start)
	{
		return new Vector3(Number(args, "x", start.x), Number(args, "y", start.y), Number(args, "z", start.z));
	}

	void Update()
	{
		if (stopped) return;
		float dt = args["ignoretimescale"] is bool b && b ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!running)
		{
			delay -= dt;
			if (delay > 0) return;
			Begin();
		}
		elapsed += dt;
		float p = duration <= 0 ? 1 : Mathf.Clamp(elapsed / duration, 0, 1);
		Apply(p);
		if (p < 1) return;
		stopped = true;
		Destroy(this);
		// The callback gets no argument and oncompleteparams is never read, unlike real iTween,
		// which passes it along.
		Send("oncomplete", null);
	}

	void Apply(float p)
	{
		float e = Ease(p);
		switch (kind)
		{
			case "value":
				// Only value tweens send onupdate in this stub; real iTween sends it every frame
				// for any kind of tween.
				Send("onupdate", valueFrom + (valueTo - valueFrom) * e);
				break;
			case "move":
			case "moveadd":
				SetPosition(Vector3.Lerp(from, to, e));
				// Only a Vector3 look target takes effect here; real iTween also accepts a
				// Transform.
				if (args["looktarget"] is Vector3 look) transform.LookAt(look);
				break;
			case "scale": transform.localScale = Vector3.Lerp(from, to, e); break;
			case "rotateadd": transform.localRotation = startRotation * Quaternion.Euler(to * e); break;
			case "rotate":
				transform.localEulerAngles = new Vector3(from.x + Mathf.DeltaAngle(from.x, to.x) * e, from.y + Mathf.DeltaAngle(from.y, to.y) * e, from.z + Mathf.DeltaAngle(from.z, to.z) * e);
				break;
			case "shake":
				float left = 1 - p;
				SetPosition(p >= 1 ? startPosition : startPosition + new Vector3(UnityEngine.Random.Range(-to.x, to.x), UnityEngine.Random.Range(-to.y, to.y), UnityEngine.Random.Range(-to.z, to.z)) * left);
				break;
		}
	}

	void SetPosition(Vector3 v)
	{
		if (local) transform.localPosition = v; else transform.position = v;
	}

	void Send(string key, object value)
	{
		if (!(args[key] is string method) || method == "") return;
		GameObject target = args[key + "target"] as GameObject ?? gameObject;
		if (target) target.SendMessage(method, value);
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.linear: return t;
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
			case EaseType.easeInExpo: return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
			case EaseType.easeOutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
			case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
			case EaseType.easeOutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
			case EaseType.easeOutBack: return 1 + 2.70158f * (t - 1) * (t - 1) * (t - 1) + 1.70158f * (t - 1) * (t - 1);
			default: return t >= 1 ? 1 : (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
		}
	}
}
