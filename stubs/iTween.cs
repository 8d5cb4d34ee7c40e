// Stand-in for the iTween animation library: Hash builds the argument table; MoveTo and FadeTo put the object
// at once where the tween would end (an axis not given stays), since timing and easing show only on a screen.
using System;
using System.Collections;
using UnityEngine;

public class iTween {
	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Vector3 p = target.transform.position;
		target.transform.position = new Vector3(Value(args, "x", p.x), Value(args, "y", p.y), Value(args, "z", p.z));
	}

	public static void FadeTo(GameObject target, Hashtable args) {
		Color c = target.guiTexture.color;
		target.guiTexture.color = new Color(c.r, c.g, c.b, Value(args, "alpha", c.a));
	}

	static float Value(Hashtable args, string key, float current) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current;
	}
}
