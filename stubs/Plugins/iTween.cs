// Stand-in for the iTween tweening plug-in: ValueTo tweens a float or a Vector3 and sends the
// value to a method on the target every frame. Keys and their string values ignore case.
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class iTween : MonoBehaviour
{
	static List<iTween> tweens = new List<iTween>();

	object from;//a float or a Vector3, and so is to
	object to;
	float time;
	string easeType;
	string loopType;
	string onUpdate;
	string onComplete;
	float elapsed;
	bool backwards;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	// easetype: linear (the default), easeOutQuad or easeInOutQuad. looptype: none (the default),
	// loop or pingPong. oncomplete is sent at the end of each run.
	public static void ValueTo(GameObject target, Hashtable args)
	{
		args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		iTween tween = target.AddComponent<iTween>();
		tween.from = args["from"];
		tween.to = args["to"];
		tween.time = Convert.ToSingle(args["time"]);
		tween.easeType = ((string)args["easetype"] ?? "linear").ToLowerInvariant();
		tween.loopType = ((string)args["looptype"] ?? "none").ToLowerInvariant();
		tween.onUpdate = (string)args["onupdate"];
		tween.onComplete = (string)args["oncomplete"];
		tweens.Add(tween);
	}

	// Stops every tween in the scene.
	public static void Stop()
	{
		for (int i = tweens.Count - 1; i >= 0; i--)
		{
			Destroy(tweens[i]);
		}
		tweens.Clear();
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp01(elapsed / time);
		if (onUpdate != null)
		{
			gameObject.SendMessage(onUpdate, Value(Ease(backwards ? 1f - t : t)), SendMessageOptions.DontRequireReceiver);
		}
		if (t < 1f)
		{
			return;
		}
		if (onComplete != null)
		{
			gameObject.SendMessage(onComplete, null, SendMessageOptions.DontRequireReceiver);
		}
		if (loopType == "none")
		{
			tweens.Remove(this);
			Destroy(this);
			return;
		}
		elapsed -= time;
		if (loopType == "pingpong")
		{
			backwards = !backwards;
		}
	}

	void OnDestroy()
	{
		tweens.Remove(this);
	}

	float Ease(float t)
	{
		switch (easeType)
		{
			case "easeoutquad":
				return 1f - (1f - t) * (1f - t);
			case "easeinoutquad":
				return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			default:
				return t;
		}
	}

	object Value(float p)
	{
		if (from is Vector3)
		{
			return Vector3.Lerp((Vector3)from, (Vector3)to, p);
		}
		float a = Convert.ToSingle(from);
		return a + (Convert.ToSingle(to) - a) * p;
	}
}
