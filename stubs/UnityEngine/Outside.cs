// Stand-in for the outside scripts the game calls: Boo.Lang.Hash, UnityScript.Lang.Array, fastJSON.JsonParser,
// JSONParse (over System.Text.Json), iTween (ValueTo, Hash) and the touch Joystick (position -1..1 follows a touch
// on the left half of the screen).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Boo.Lang
{
	public class Hash : Hashtable { }
}

namespace UnityScript.Lang
{
	public class Array : ArrayList { }
}

namespace fastJSON
{
	public class JsonParser
	{
		public static object JsonDecode(string json, ref bool success)
		{
			try { object r = JSONParseBase.Convert(JsonDocument.Parse(json).RootElement, false); success = true; return r; }
			catch (Exception) { success = false; return null; }
		}
	}
}

public class JSONParseBase
{
	public static object JSONParse(string json) => Convert(JsonDocument.Parse(json).RootElement, true);

	internal static object Convert(JsonElement e, bool us)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				if (us) { var h = new Hashtable(); foreach (var p in e.EnumerateObject()) h[p.Name] = Convert(p.Value, us); return h; }
				return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value, us));
			case JsonValueKind.Array:
				if (us) { var a = new UnityScript.Lang.Array(); foreach (var x in e.EnumerateArray()) a.Add(Convert(x, us)); return a; }
				return e.EnumerateArray().Select(x => Convert(x, us)).ToList();
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}

public class JSONParse : JSONParseBase { }

public class iTween : MonoBehaviour
{
	Hashtable args;
	float from, to, time, delay, elapsed;
	bool begun;

	/// <summary>
	/// An odd number of arguments drops the last one silently in this stub, whereas iTween's Hash
	/// logs an error and returns null.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		var t = target.AddComponent<iTween>();
		t.args = args;
		t.from = F("from"); t.to = F("to"); t.time = args.ContainsKey("time") ? F("time") : 1; t.delay = F("delay");
		float F(string k) => args[k] is null ? 0 : System.Convert.ToSingle(args[k]);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) { begun = true; Call("onstart", null); }
		float p = time <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / time);
		Call("onupdate", from + (to - from) * Ease(args["easetype"] as string, p));
		if (p >= 1) { Call("oncomplete", null); Destroy(this); }
	}

	void Call(string key, object value) { if (args[key] is string m) gameObject.SendMessage(m, value); }

	/// <summary>
	/// Any easetype other than the three listed, or none at all, runs linearly in this stub, unlike
	/// iTween, whose default ease is easeOutExpo.
	/// </summary>
	static float Ease(string type, float p)
	{
		switch (type)
		{
			case "easeOutQuad": return 1 - (1 - p) * (1 - p);
			case "easeOutCubic": return 1 - (1 - p) * (1 - p) * (1 - p);
			case "easeOutElastic": return p <= 0 || p >= 1 ? p : (float)(Math.Pow(2, -10 * p) * Math.Sin((p * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
			default: return p;
		}
	}
}

public class Joystick : MonoBehaviour
{
	public Vector2 position;

	void Update()
	{
		float d = Screen.width * 0.24f, c = d * 0.75f, r = d / 2;
		position = new Vector2(0, 0);
		for (int i = 0; i < Input.touchCount; i++)
		{
			Vector2 t = Input.GetTouch(i).position;
			if (t.x >= Screen.width / 2f) continue;
			position = new Vector2(Mathf.Clamp((t.x - c) / r, -1, 1), Mathf.Clamp((t.y - c) / r, -1, 1));
			break;
		}
	}
}
