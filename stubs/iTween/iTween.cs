// Stand-in for the iTween tweening library: the overloads and keys the game's scripts use. A tween
// is a behaviour on its target that moves, scales, rotates, fades, punches, shakes or counts a
// value over its time, then sends its oncomplete.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInOutSine,
		easeOutExpo, easeOutBounce, easeInElastic, easeOutElastic, easeInOutElastic, linear
	}

	string type;
	Hashtable args;
	bool isFrom, stopped, begun, pingPong, forward = true;
	float duration, delay, elapsed, lastRealtime;
	EaseType ease = EaseType.easeOutExpo;
	Vector3 from, to, origin;
	float fromValue, toValue;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable();
		// An unpaired last argument is dropped here. iTween's Hash logs an error and returns null
		// when it gets an odd number of arguments.
		for (int i = 0; i + 1 < args.Length; i += 2) table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args) { Launch(target, "move", args, false); }
	public static void MoveFrom (GameObject target, Hashtable args) { Launch(target, "move", args, true); }
	public static void ScaleTo (GameObject target, Hashtable args) { Launch(target, "scale", args, false); }
	public static void ScaleTo (GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleFrom (GameObject target, Hashtable args) { Launch(target, "scale", args, true); }
	public static void ScaleFrom (GameObject target, Vector3 scale, float time) { ScaleFrom(target, Hash("scale", scale, "time", time)); }
	public static void ScaleBy (GameObject target, Hashtable args) { Launch(target, "scaleby", args, false); }
	public static void ScaleBy (GameObject target, Vector3 amount, float time) { ScaleBy(target, Hash("amount", amount, "time", time)); }
	public static void RotateTo (GameObject target, Hashtable args) { Launch(target, "rotate", args, false); }
	public static void RotateBy (GameObject target, Hashtable args) { Launch(target, "rotateby", args, false); }
	public static void FadeTo (GameObject target, Hashtable args) { Launch(target, "color", args, false); }
	public static void ValueTo (GameObject target, Hashtable args) { Launch(target, "value", args, false); }
	public static void PunchScale (GameObject target, Hashtable args) { Launch(target, "punchscale", args, false); }
	public static void PunchScale (GameObject target, Vector3 amount, float time) { PunchScale(target, Hash("amount", amount, "time", time)); }
	public static void ShakePosition (GameObject target, Hashtable args) { Launch(target, "shakeposition", args, false); }
	public static void ShakeScale (GameObject target, Vector3 amount, float time) { Launch(target, "shakescale", Hash("amount", amount, "time", time), false); }
	public static void AudioTo (GameObject target, float volume, float pitch, float time)
	{
		// The pitch argument is unused, so only the volume is tweened, whereas iTween's AudioTo
		// tweens the pitch as well.
		Launch(target, "audio", Hash("volume", volume, "time", time), false);
	}

	/// <summary>Ends every tween on the object at once.</summary>
	public static void Stop (GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) tween.Dispose();
	}

	static void Launch (GameObject target, string type, Hashtable args, bool isFrom)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = args;
		tween.isFrom = isFrom;
		tween.duration = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		// Only pingpong loops here, and a looptype of loop is treated as none. iTween restarts
		// such a tween from its start each time.
		tween.pingPong = args.Contains("looptype") && args["looptype"].ToString().ToLowerInvariant() == "pingpong";
		if (args.Contains("easetype")) {
			object e = args["easetype"];
			tween.ease = e is EaseType ? (EaseType)e : (EaseType)Enum.Parse(typeof(EaseType), e.ToString());
		}
		tween.lastRealtime = Time.realtimeSinceStartup;
		// A "from" tween puts its target at the start at once, even while its delay runs.
		if (isFrom) tween.Begin();
	}

	bool TimeIgnored { get { return args.Contains("ignoretimescale") && (bool)args["ignoretimescale"]; } }

	Vector3 Current
	{
		get
		{
			switch (type) {
			case "move": case "shakeposition": return transform.position;
			case "rotate": case "rotateby": return transform.eulerAngles;
			default: return transform.localScale;
			}
		}
	}

	/// <summary>The target values from "position"/"scale"/"rotation"/"amount" or single axes.</summary>
	Vector3 Target (Vector3 start, string key)
	{
		if (args.Contains(key)) return (Vector3)args[key];
		Vector3 v = start;
		if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	void Begin ()
	{
		begun = true;
		foreach (iTween other in gameObject.GetComponents<iTween>()) {
			if (other != this && other.begun && !other.stopped && other.type == type && type != "value" && !type.StartsWith("punch") && !type.StartsWith("shake")) other.Dispose();
		}
		origin = Current;
		switch (type) {
		case "move":
			from = origin;
			to = Target(origin, "position");
			break;
		case "scale":
			from = origin;
			to = Target(origin, "scale");
			break;
		case "scaleby":
			from = origin;
			to = Vector3.Scale(origin, Target(Vector3.one, "amount"));
			break;
		case "rotate":
			from = origin;
			to = Target(origin, "rotation");
			// The shortest way round on each axis, as iTween turns.
			to = new Vector3(Shortest(from.x, to.x), Shortest(from.y, to.y), Shortest(from.z, to.z));
			break;
		case "rotateby":
			from = origin;
			to = origin + Target(Vector3.zero, "amount") * 360f;
			break;
		case "color":
			fromValue = renderer != null ? renderer.material.color.a : 1f;
			toValue = Convert.ToSingle(args["amount"]);
			break;
		case "value":
			// ValueTo takes only numbers here, converted to float. iTween's ValueTo also tweens
			// Vector2, Vector3, Color and Rect values.
			fromValue = Convert.ToSingle(args["from"]);
			toValue = Convert.ToSingle(args["to"]);
			break;
		case "audio":
			fromValue = audio.volume;
			toValue = Convert.ToSingle(args["volume"]);
			break;
		default:
			to = Target(Vector3.zero, "amount");
			break;
		}
		if (isFrom) {
			Vector3 swap = from;
			from = to;
			to = swap;
			Apply(0);
		}
		if (args.Contains("speed")) {
			float distance = Vector3.Distance(from, to);
			duration = distance / Convert.ToSingle(args["speed"]);
		}
	}

	static float Shortest (float from, float to)
	{
		float d = (to - from) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return from + d;
	}

	void Update ()
	{
		if (stopped) return;
		float now = Time.realtimeSinceStartup;
		float dt = TimeIgnored ? now - lastRealtime : Time.deltaTime;
		lastRealtime = now;
		if (delay > 0) {
			delay -= dt;
			if (delay > 0) return;
			dt = -delay;
		}
		if (!begun) Begin();
		elapsed += dt;
		if (elapsed < duration) {
			float t = elapsed / duration;
			Apply(forward ? t : 1 - t);
			return;
		}
		if (pingPong) {
			Apply(forward ? 1 : 0);
			forward = !forward;
			elapsed = 0;
			return;
		}
		Apply(1);
		Dispose();
		if (args.Contains("oncomplete")) {
			GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			// The message always carries null because oncompleteparams is not read, whereas iTween
			// passes that value to the receiver.
			if (target) target.SendMessage((string)args["oncomplete"], null, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Apply (float t)
	{
		float e = Ease(t);
		switch (type) {
		case "move":
			transform.position = from + (to - from) * e;
			break;
		case "scale": case "scaleby":
			transform.localScale = from + (to - from) * e;
			break;
		case "rotate": case "rotateby":
			transform.eulerAngles = from + (to - from) * e;
			break;
		case "color":
			foreach (Renderer r in Renderers()) {
				Color c = r.material.color;
				c.a = fromValue + (toValue - fromValue) * e;
				r.material.color = c;
			}
			break;
		case "value":
			GameObject receiver = args.Contains("onupdatetarget") ? (GameObject)args["onupdatetarget"] : gameObject;
			// Only value tweens send onupdate here, with the current value. iTween sends onupdate
			// on each update of any tween type.
			if (args.Contains("onupdate") && receiver) receiver.SendMessage((string)args["onupdate"], fromValue + (toValue - fromValue) * e, SendMessageOptions.DontRequireReceiver);
			break;
		case "audio":
			audio.volume = fromValue + (toValue - fromValue) * e;
			break;
		case "punchscale":
			// Swings about the start and settles back on it.
			transform.localScale = origin + to * (t >= 1 ? 0 : (float)(Math.Pow(2, -10 * t) * Math.Sin(t * 2 * Math.PI / 0.3)));
			break;
		default:
			Vector3 swing = t >= 1 ? Vector3.zero : Vector3.Scale(to, new Vector3(Jitter(), Jitter(), Jitter())) * (1 - t);
			if (type == "shakeposition") transform.position = origin + swing;
			else transform.localScale = origin + swing;
			break;
		}
	}

	static float Jitter () { return UnityEngine.Random.Range(-1f, 1f); }

	List<Renderer> Renderers ()
	{
		List<Renderer> found = new List<Renderer>();
		Collect(transform, found);
		return found;
	}

	static void Collect (Transform t, List<Renderer> found)
	{
		Renderer r = t.gameObject.renderer;
		if (r != null && r.material != null) found.Add(r);
		foreach (Transform child in t) Collect(child, found);
	}

	float Ease (float t)
	{
		const float p = 0.3f;
		switch (ease) {
		case EaseType.linear: return t;
		case EaseType.easeInQuad: return t * t;
		case EaseType.easeOutQuad: return -t * (t - 2);
		case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : -2 * t * t + 4 * t - 1;
		case EaseType.easeInCubic: return t * t * t;
		case EaseType.easeOutCubic: return (t - 1) * (t - 1) * (t - 1) + 1;
		case EaseType.easeInOutCubic: return t < 0.5f ? 4 * t * t * t : (t - 1) * (2 * t - 2) * (2 * t - 2) + 1;
		case EaseType.easeInOutSine: return (float)(-(Math.Cos(Math.PI * t) - 1) / 2);
		case EaseType.easeOutExpo: return t >= 1 ? 1 : (float)(1 - Math.Pow(2, -10 * t));
		case EaseType.easeOutBounce: return Bounce(t);
		case EaseType.easeInElastic: return t <= 0 || t >= 1 ? t : (float)(-Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1 - p / 4) * 2 * Math.PI / p));
		case EaseType.easeOutElastic: return t <= 0 || t >= 1 ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t - p / 4) * 2 * Math.PI / p) + 1);
		default:
			if (t <= 0 || t >= 1) return t;
			double s = t * 2 - 1, q = p * 1.5;
			return (float)(s < 0 ? -0.5 * Math.Pow(2, 10 * s) * Math.Sin((s - q / 4) * 2 * Math.PI / q)
				: Math.Pow(2, -10 * s) * Math.Sin((s - q / 4) * 2 * Math.PI / q) * 0.5 + 1);
		}
	}

	static float Bounce (float t)
	{
		if (t < 1 / 2.75f) return 7.5625f * t * t;
		if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}

	void Dispose ()
	{
		stopped = true;
		Destroy(this);
	}
}
