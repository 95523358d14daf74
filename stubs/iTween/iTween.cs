// Stand-in for iTween: MoveTo/MoveFrom/RotateTo/LookTo add a component that eases the object over
// time (or at a speed), then sends "oncomplete" to "oncompletetarget" (or the object) with
// "oncompleteparams".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutExpo, easeInOutExpo, easeInOutSine }

	Hashtable args;
	string kind;
	bool local, running, done;
	Vector3 from, to;
	float delay, duration, percent, lastRealTime;

	/// <summary>
	/// A trailing key without a value is dropped here, whereas iTween itself rejects an odd number
	/// of arguments with an error.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }

	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate"); }

	public static void LookTo(GameObject target, Hashtable args) { Launch(target, args, "look"); }

	// Puts the object at "position" now and moves it back to where it was.
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		Hashtable a = Clean(args);
		bool isLocal = a.ContainsKey("islocal") && (bool)a["islocal"];
		Transform t = target.transform;
		Vector3 now = isLocal ? t.localPosition : t.position;
		Vector3 start = PositionArg(a["position"], isLocal);
		if (isLocal) t.localPosition = start; else t.position = start;
		a["position"] = now;
		Launch(target, a, "move");
	}

	static Hashtable Clean(Hashtable args)
	{
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in args)
			a[e.Key.ToString().ToLower()] = e.Value;
		return a;
	}

	static Vector3 PositionArg(object value, bool isLocal)
	{
		Transform t = value as Transform;
		if (t == null)
			return (Vector3)value;
		return isLocal ? t.localPosition : t.position;
	}

	static void Launch(GameObject target, Hashtable args, string kind)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = Clean(args);
		tween.kind = kind;
		tween.local = tween.args.ContainsKey("islocal") && (bool)tween.args["islocal"];
		tween.delay = tween.args.ContainsKey("delay") ? Convert.ToSingle(tween.args["delay"]) : 0;
		tween.lastRealTime = Time.realtimeSinceStartup;
	}

	Vector3 Current
	{
		get
		{
			if (kind == "move")
				return local ? transform.localPosition : transform.position;
			return local ? transform.localEulerAngles : transform.eulerAngles;
		}
		set
		{
			if (kind == "move")
			{
				Vector3 old = transform.position;
				if (local) transform.localPosition = value; else transform.position = value;
				if (args.ContainsKey("orienttopath") && (bool)args["orienttopath"] && transform.position != old)
					transform.LookAt(transform.position + (transform.position - old));
			}
			else if (local)
				transform.localEulerAngles = value;
			else
				transform.eulerAngles = value;
		}
	}

	void Begin()
	{
		running = true;
		foreach (iTween other in GetComponents<iTween>())
			if (other != this && other.running && other.kind == kind)
				other.Finish(false);
		from = Current;
		if (kind == "move")
			to = PositionArg(args["position"], local);
		else if (kind == "rotate")
			to = args["rotation"] is Transform ? ((Transform)args["rotation"]).eulerAngles : (Vector3)args["rotation"];
		else
		{
			Quaternion saved = transform.rotation;
			object target = args["looktarget"];
			transform.LookAt(target is Transform ? ((Transform)target).position : (Vector3)target);
			to = Current;
			transform.rotation = saved;
		}
		if (kind != "move")
			to = new Vector3(from.x + Mathf.DeltaAngle(from.x, to.x), from.y + Mathf.DeltaAngle(from.y, to.y), from.z + Mathf.DeltaAngle(from.z, to.z));
		if (args.ContainsKey("speed"))
			duration = Vector3.Distance(from, to) / Convert.ToSingle(args["speed"]);
		else
			duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
	}

	void Update()
	{
		if (done)
			return;
		float dt = Time.deltaTime;
		if (args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"])
		{
			dt = Time.realtimeSinceStartup - lastRealTime;
			lastRealTime = Time.realtimeSinceStartup;
		}
		if (!running)
		{
			delay -= dt;
			if (delay > 0)
				return;
			Begin();
			dt = 0;
		}
		percent = duration <= 0 ? 1 : Mathf.Clamp01(percent + dt / duration);
		Current = Vector3.Lerp(from, to, Ease(percent));
		if (percent >= 1)
			Finish(true);
	}

	float Ease(float t)
	{
		EaseType ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		if (ease == EaseType.easeInOutSine)
			return (float)(1 - Math.Cos(t * Math.PI)) / 2;
		if (t <= 0 || t >= 1)
			return t;
		if (ease == EaseType.easeInOutExpo)
			return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, -20 * t + 10)) / 2;
		return 1 - (float)Math.Pow(2, -10 * t);
	}

	void Finish(bool complete)
	{
		done = true;
		Destroy(this);
		if (complete && args.ContainsKey("oncomplete"))
		{
			GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			target.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}
}
