// Stand-in for the iTween engine plug-in: ValueTo tweens a float or a Rect from/to over time, after
// an optional delay, with the ease types the game uses, calling onupdate on the target object each
// frame and oncomplete at the end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	private Hashtable args;
	private float elapsed;

	public static Hashtable Hash(params object[] pairs) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args) { target.AddComponent<iTween>().args = args; }

	private float Get(string key) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0; }

	private static float Ease(string type, float t) {
		switch (type) {
			case "easeOutQuad": return 1 - (1 - t) * (1 - t);
			case "easeInQuad": return t * t;
			case "easeOutCubic": return 1 - (1 - t) * (1 - t) * (1 - t);
			case "easeInQuint": return t * t * t * t * t;
			default: return t;
		}
	}

	private static object Between(object from, object to, float e) {
		if (from is Rect) {
			Rect a = (Rect)from, b = (Rect)to;
			return new Rect(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.width + (b.width - a.width) * e, a.height + (b.height - a.height) * e);
		}
		float f = Convert.ToSingle(from);
		return f + (Convert.ToSingle(to) - f) * e;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float run = elapsed - Get("delay"), time = Get("time");
		if (run < 0) return;
		float t = time <= 0 ? 1 : Math.Min(1, run / time);
		if (args.ContainsKey("onupdate")) gameObject.SendMessage((string)args["onupdate"], Between(args["from"], args["to"], Ease(args["easetype"] as string, t)));
		if (t < 1) return;
		gameObject.components.Remove(this);
		if (args.ContainsKey("oncomplete")) gameObject.SendMessage((string)args["oncomplete"]);
	}
}
