// Stand-in for iTween (a tweening add-on). Each tween is a component on its target, so it stops
// when the target is destroyed or inactive. A value goes from where it is when the tween begins to
// the target over "time" seconds of game time, after "delay"; every ease is a straight line.
// "loop" starts over, "pingPong" goes back and forth, and a new tween of the same kind on the
// same object replaces the old one. Keys are case-insensitive.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeInOutSine, easeInOutBack, easeOutBounce }

	public enum LoopType { none, loop, pingPong }

	enum Kind { Move, Scale, Rotate, Shake }

	Kind kind;
	bool spin;
	Hashtable args;
	float duration;
	float delay;
	float elapsed;
	bool local;
	bool begun;
	bool backwards;
	bool stopped;
	LoopType loopType;
	Vector3 from;
	Vector3 to;
	Vector3[] path;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		}
		return table;
	}

	/// <summary>Keys: position or x, y, z; or path; islocal.</summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, false, args); }

	/// <summary>Keys: scale or x, y, z.</summary>
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, false, args); }

	/// <summary>Keys: x, y, z in degrees; turns the short way.</summary>
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, false, args); }

	/// <summary>Keys: x, y, z in whole turns.</summary>
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, true, args); }

	/// <summary>Keys: amount in degrees; shakes less and less and ends where it began.</summary>
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, Kind.Shake, false, args); }

	/// <summary>Stops every tween on target where it stands.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in Tweens(target)) {
			tween.Finish();
		}
	}

	static iTween[] Tweens(GameObject target)
	{
		return Array.FindAll(target.GetComponentsInChildren<iTween>(), t => t.gameObject == target && !t.stopped);
	}

	static void Launch(GameObject target, Kind kind, bool spin, Hashtable args)
	{
		foreach (iTween old in Tweens(target)) {
			if (old.kind == kind) {
				old.Finish();
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.spin = spin;
		tween.args = args;
		tween.duration = Number(args, "time", 1);
		tween.delay = Number(args, "delay", 0);
		tween.local = args["islocal"] is bool && (bool)args["islocal"];
		tween.loopType = args["looptype"] is LoopType ? (LoopType)args["looptype"] : LoopType.none;
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	void Finish()
	{
		stopped = true;
		Destroy(this);
	}

	void Update()
	{
		if (stopped) {
			return;
		}
		if (!begun) {
			delay -= Time.deltaTime;
			if (delay > 0) {
				return;
			}
			Begin();
		}
		elapsed += Time.deltaTime;
		bool end = elapsed >= duration - 1e-4f;
		float t = end ? 1 : elapsed / duration;
		Apply(backwards ? 1 - t : t);
		if (!end) {
			return;
		}
		elapsed = 0;
		if (loopType == LoopType.none) {
			Finish();
		} else if (loopType == LoopType.pingPong) {
			backwards = !backwards;
		}
	}

	void Begin()
	{
		begun = true;
		if (kind == Kind.Move) {
			from = local ? transform.localPosition : transform.position;
			Vector3[] nodes = args["path"] as Vector3[];
			if (nodes != null) {
				path = new Vector3[nodes.Length + 1];
				path[0] = from;
				nodes.CopyTo(path, 1);
			}
			to = Target("position", from);
		} else if (kind == Kind.Scale) {
			from = transform.localScale;
			to = Target("scale", from);
		} else if (kind == Kind.Rotate) {
			from = local ? transform.localEulerAngles : transform.eulerAngles;
			if (spin) {
				to = from + Target("amount", Vector3.zero) * 360f;
			} else {
				Vector3 aim = Target("rotation", from);
				to = new Vector3(from.x + Turn(from.x, aim.x), from.y + Turn(from.y, aim.y), from.z + Turn(from.z, aim.z));
			}
		} else {
			from = transform.localEulerAngles;
			to = Target("amount", Vector3.zero);
		}
	}

	/// <summary>The whole target under key, else start with the x, y and z keys given.</summary>
	Vector3 Target(string key, Vector3 start)
	{
		if (args[key] is Vector3) {
			return (Vector3)args[key];
		}
		return new Vector3(Number(args, "x", start.x), Number(args, "y", start.y), Number(args, "z", start.z));
	}

	static float Turn(float from, float to)
	{
		float delta = ((to - from) % 360f + 540f) % 360f - 180f;
		return delta;
	}

	void Apply(float t)
	{
		if (kind == Kind.Move) {
			Vector3 place = path != null ? AlongPath(t) : Vector3.Lerp(from, to, t);
			if (local) {
				transform.localPosition = place;
			} else {
				transform.position = place;
			}
		} else if (kind == Kind.Scale) {
			transform.localScale = Vector3.Lerp(from, to, t);
		} else if (kind == Kind.Rotate) {
			if (local) {
				transform.localEulerAngles = Vector3.Lerp(from, to, t);
			} else {
				transform.eulerAngles = Vector3.Lerp(from, to, t);
			}
		} else {
			float fade = 1 - t;
			transform.localEulerAngles = from + new Vector3(
				UnityEngine.Random.Range(-to.x, to.x) * fade,
				UnityEngine.Random.Range(-to.y, to.y) * fade,
				UnityEngine.Random.Range(-to.z, to.z) * fade);
		}
	}

	/// <summary>The point at fraction t of the path's length.</summary>
	Vector3 AlongPath(float t)
	{
		float total = 0;
		for (int i = 1; i < path.Length; i++) {
			total += (path[i] - path[i - 1]).magnitude;
		}
		float left = total * t;
		for (int i = 1; i < path.Length; i++) {
			float leg = (path[i] - path[i - 1]).magnitude;
			if (left <= leg && leg > 0) {
				return Vector3.Lerp(path[i - 1], path[i], left / leg);
			}
			left -= leg;
		}
		return path[path.Length - 1];
	}
}
