// Replaces the iTween add-on: MoveTo, RotateTo, RotateAdd and ScaleTo tweens with easing, delay, loops
// and oncomplete messages. A tween is a script on its target, so it runs in the engine's frame step and
// stands still while Time.timeScale is 0.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutBack, easeOutBack, easeOutExpo, easeOutElastic }

	public enum LoopType { none, loop, pingPong }

	string kind;
	Vector3 from, to;
	float duration, elapsed;
	EaseType ease;
	LoopType loop;
	string oncomplete;
	GameObject oncompletetarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Add(target, "move", args);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Add(target, "rotate", args);
	}

	public static void RotateAdd(GameObject target, Hashtable args)
	{
		Add(target, "rotate", args, true);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Add(target, "scale", args);
	}

	/// <summary>
	/// Starts a tween from the target's present value; it replaces the target's tween of the same
	/// kind. Axes not given keep their value; speed gives the time from the distance. RotateTo turns
	/// the shortest way to the angles; RotateAdd turns by them.
	/// </summary>
	static void Add(GameObject target, string kind, Hashtable args, bool add = false)
	{
		args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		iTween tween = target.components.Find(c => c is iTween && ((iTween)c).kind == kind) as iTween ?? target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = tween.to = tween.Value;
		tween.to.x = args.ContainsKey("x") ? tween.To(tween.from.x, Convert.ToSingle(args["x"]), add) : tween.to.x;
		tween.to.y = args.ContainsKey("y") ? tween.To(tween.from.y, Convert.ToSingle(args["y"]), add) : tween.to.y;
		tween.to.z = args.ContainsKey("z") ? tween.To(tween.from.z, Convert.ToSingle(args["z"]), add) : tween.to.z;
		float dx = tween.to.x - tween.from.x, dy = tween.to.y - tween.from.y, dz = tween.to.z - tween.from.z;
		tween.duration = args.ContainsKey("speed") ? (float)Math.Sqrt(dx * dx + dy * dy + dz * dz) / Convert.ToSingle(args["speed"]) : Convert.ToSingle(args["time"] ?? 1f);
		tween.elapsed = -Convert.ToSingle(args["delay"] ?? 0f);
		tween.ease = (EaseType)(args["easetype"] ?? EaseType.linear);
		tween.loop = (LoopType)(args["looptype"] ?? LoopType.none);
		tween.oncomplete = (string)args["oncomplete"];
		tween.oncompletetarget = (GameObject)args["oncompletetarget"] ?? target;
		tween.enabled = true;
	}

	float To(float from, float value, bool add)
	{
		return add ? from + value : kind == "rotate" ? from + ((value - from) % 360 + 540) % 360 - 180 : value;
	}

	Vector3 Value
	{
		get { return kind == "move" ? transform.position : kind == "rotate" ? transform.eulerAngles : transform.localScale; }
		set
		{
			if (kind == "move")
			{
				transform.position = value;
			}
			else if (kind == "rotate")
			{
				transform.eulerAngles = value;
			}
			else
			{
				transform.localScale = value;
			}
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < 0)
		{
			return;
		}
		bool passEnds = elapsed >= duration - 0.0001f;
		float e = Ease(passEnds ? 1f : elapsed / duration);
		Value = new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e);
		if (!passEnds)
		{
			return;
		}
		elapsed = 0;
		if (loop == LoopType.pingPong)
		{
			Vector3 back = from;
			from = to;
			to = back;
		}
		else if (loop == LoopType.none)
		{
			enabled = false;
		}
		if (oncomplete != null)
		{
			oncompletetarget.SendMessage(oncomplete);
		}
	}

	float Ease(float t)
	{
		const float back = 1.70158f;
		switch (ease)
		{
			case EaseType.easeOutBack:
				return 1 + (back + 1) * (t - 1) * (t - 1) * (t - 1) + back * (t - 1) * (t - 1);
			case EaseType.easeInOutBack:
				const float s = back * 1.525f;
				return t < 0.5f
					? 2 * t * 2 * t * ((s + 1) * 2 * t - s) / 2
					: ((2 * t - 2) * (2 * t - 2) * ((s + 1) * (2 * t - 2) + s) + 2) / 2;
			case EaseType.easeOutExpo:
				return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
			case EaseType.easeOutElastic:
				return t <= 0 || t >= 1 ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((10 * t - 0.75) * 2 * Math.PI / 3)) + 1;
			default:
				return t;
		}
	}
}
