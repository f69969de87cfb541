// Stand-in for iTween: MoveTo and RotateTo move or turn the object to the target over "time" after "delay" (linear), then remove themselves.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutExpo, easeInExpo, easeInSine }

	Hashtable args;
	bool rotate, begun;
	float elapsed, delay, time;
	Vector3 start, target;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, true); }

	static void Launch(GameObject target, Hashtable args, bool rotate)
	{
		iTween t = target.AddComponent<iTween>();
		t.args = args;
		t.rotate = rotate;
		t.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0;
		t.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
	}

	bool IsLocal { get { return args.ContainsKey("islocal") && (bool)args["islocal"]; } }

	Vector3 Current
	{
		get { return rotate ? transform.eulerAngles : IsLocal ? transform.localPosition : transform.position; }
		set { if (rotate) transform.eulerAngles = value; else if (IsLocal) transform.localPosition = value; else transform.position = value; }
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun)
		{
			begun = true;
			start = Current;
			target = args.ContainsKey("position") ? (Vector3)args["position"] : start;
			if (args.ContainsKey("y")) target.y = Convert.ToSingle(args["y"]);
		}
		// Keys such as easetype or oncomplete are never read here, while iTween applies the easing
		// and sends the completion callbacks.
		Current = Vector3.Lerp(start, target, time > 0 ? (elapsed - delay) / time : 1);
		if (elapsed - delay >= time) Destroy(this);
	}
}
