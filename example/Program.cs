// The start: plays Unity's part. Builds the scene (Scene.Build), runs one frame, then runs the commands typed
// on standard input, one a line (Commands). Optional argument: the PlayerPrefs file, kept between starts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args)
	{
		// The PlayerPrefs file is loaded before Scene.Build, so the GameData.readData call made
		// from GameSniper's Awake reads the stored values rather than its defaults.
		if (args.Length > 0)
		{
			PlayerPrefs.Load(args[0]);
		}
		Scene.Build();
		Engine.Run(Engine.frameTime);
		string line;
		// ReadLine returns null at the end of input, which ends the program; each line is handled
		// alone, and any error in it is printed without stopping the loop.
		while ((line = Console.ReadLine()) != null)
		{
			Commands.Execute(line);
		}
	}
}

// send OBJECT METHOD [ARG] | wait SECONDS | touch X Y PHASE [FINGER] | show OBJECT | data; # starts a comment
public static class Commands
{
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;
	/// <summary>
	/// Last position seen for each finger id, kept across commands; AddTouch subtracts it from the
	/// same finger's next position to get deltaPosition.
	/// </summary>
	static readonly Dictionary<int, Vector2> lastTouch = new Dictionary<int, Vector2>();

	public static void Execute (string line)
	{
		// Everything from the first '#' is dropped, so no object name, argument or label text
		// given here can contain '#'.
		int hash = line.IndexOf('#');
		line = (hash >= 0 ? line.Substring(0, hash) : line).Trim();
		if (line.Length == 0)
		{
			return;
		}
		Console.WriteLine("> " + line);
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			float f;
			// A command runs only when its keyword and word count both fit, and for wait the
			// number must parse too; "wait x" or "data now" fall through to the unknown-command
			// error.
			if (w[0] == "send" && w.Length >= 3)
			{
				Send(w);
			}
			else if (w[0] == "wait" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, inv, out f))
			{
				Engine.Run(f);
			}
			else if (w[0] == "touch" && (w.Length == 4 || w.Length == 5))
			{
				AddTouch(w);
			}
			else if (w[0] == "show" && w.Length >= 2)
			{
				// The line is trimmed and begins with "show", so the text after its first four
				// characters is the object name with its inner spaces kept: "show Main Camera"
				// looks up "Main Camera".
				Show(line.Substring(4).Trim());
			}
			else if (w[0] == "data" && w.Length == 1)
			{
				Data();
			}
			else
			{
				Console.WriteLine("[error] unknown command or arguments: " + line);
			}
		}
		catch (Exception e)
		{
			// Calls made through reflection report the called code's exception wrapped in a
			// TargetInvocationException; printing the inner one names the script's own error.
			if (e is TargetInvocationException && e.InnerException != null)
			{
				e = e.InnerException;
			}
			Console.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message);
		}
	}

	// the scene object of that name: the first active one not lying dead, else the first active one, else the first inactive one
	public static GameObject Find (string name)
	{
		GameObject found = null;
		foreach (GameObject go in Engine.sceneObjects)
		{
			if (go && go.name == name)
			{
				if (go.activeInHierarchy && go.tag != "GangstersDeath")
				{
					return go;
				}
				// Among matches that are inactive or tagged GangstersDeath, the first is kept
				// unless a later active one turns up while the kept one is inactive: an inactive X
				// followed by an active dead X yields the dead one.
				if (!found || go.activeInHierarchy && !found.activeInHierarchy)
				{
					found = go;
				}
			}
		}
		return found;
	}

	static GameObject FindOrSay (string name)
	{
		GameObject go = Find(name);
		if (!go)
		{
			Console.WriteLine("[error] no object named " + name);
		}
		return go;
	}

	// the object's name may have spaces ("Main Camera"): the shortest run of words that names an object
	static void Send (string[] w)
	{
		int n = 1;
		// Tries names of 1, 2, ... words, but never more than w.Length - 3, so a method word
		// remains: for "send Main Camera Zoom 5" it tests "Main", then "Main Camera".
		while (n < w.Length - 2 && !Find(string.Join(" ", w, 1, n)))
		{
			n++;
		}
		GameObject go = Find(string.Join(" ", w, 1, n));
		if (!go)
		{
			Console.WriteLine("[error] no object named " + w[1]);
			return;
		}
		string method = w[n + 1];
		if (!go.activeInHierarchy)
		{
			Console.WriteLine("[host] " + go.name + " is inactive: " + method + " not sent");
		}
		// With no words after the method the message carries no argument; otherwise the remaining
		// words, rejoined with single spaces, become one argument.
		if (w.Length == n + 2)
		{
			go.SendMessage(method);
		}
		else
		{
			go.SendMessage(method, ForReceiver(go, method, Arg(string.Join(" ", w, n + 2, w.Length - n - 2))));
		}
	}

	/// <summary>
	/// Tries int first, then float, then the exact lowercase words true and false, else keeps the
	/// string: "30" gives int 30, "0.5" float 0.5, "True" the string "True".
	/// </summary>
	static object Arg (string s)
	{
		int i;
		float f;
		if (int.TryParse(s, NumberStyles.Integer, inv, out i))
		{
			return i;
		}
		if (float.TryParse(s, NumberStyles.Float, inv, out f))
		{
			return f;
		}
		if (s == "true" || s == "false")
		{
			return s == "true";
		}
		return s;
	}

	// a number goes in as the receiving method's number type: "send _Player ApplyDamage 30" reaches ApplyDamage(float)
	static object ForReceiver (GameObject go, string method, object v)
	{
		if (!(v is int || v is float))
		{
			return v;
		}
		// Only component types from these two assemblies are searched; the first attached
		// MonoBehaviour type with a matching method, inherited or non-public included, decides the
		// number type.
		foreach (Assembly a in new Assembly[] { typeof(GameSniper).Assembly, typeof(UISlider).Assembly })
		{
			foreach (Type t in a.GetTypes())
			{
				if (!t.IsSubclassOf(typeof(MonoBehaviour)) || !go.GetComponent(t))
				{
					continue;
				}
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (m.Name == method && ps.Length == 1 && (ps[0].ParameterType == typeof(float) || ps[0].ParameterType == typeof(int)))
					{
						// Convert.ChangeType rounds a float going to an int, halves to the even
						// number: 2.5 arrives as 2, 3.5 as 4.
						return Convert.ChangeType(v, ps[0].ParameterType, inv);
					}
				}
			}
		}
		return v;
	}

	static void AddTouch (string[] w)
	{
		float x, y;
		int finger = 0;
		TouchPhase phase;
		if (!float.TryParse(w[1], NumberStyles.Float, inv, out x) || !float.TryParse(w[2], NumberStyles.Float, inv, out y)
			|| !Enum.TryParse(w[3], out phase) || (w.Length == 5 && !int.TryParse(w[4], out finger)))
		{
			Console.WriteLine("[error] touch X Y Began|Moved|Stationary|Ended|Canceled [FINGER]");
			return;
		}
		Vector2 pos = new Vector2(x, y);
		Vector2 prev;
		// Began, or a finger with no earlier position, gets a zero delta; otherwise it is the move
		// since that finger's last touch: 100 100 Began then 130 90 Moved gives (30,-10).
		Vector2 delta = phase != TouchPhase.Began && lastTouch.TryGetValue(finger, out prev) ? pos - prev : new Vector2(0, 0);
		// The position is stored for every phase, Ended included, so a later Moved without a new
		// Began measures from where the finger ended.
		lastTouch[finger] = pos;
		Touch t = new Touch();
		t.position = pos;
		t.deltaPosition = delta;
		t.fingerId = finger;
		t.phase = phase;
		Input.AddTouch(t);
	}

	// the object, then every object under it (indented, in hierarchy order), each with its NGUI widgets' values,
	// a GUI texture's inset, a camera's fov and rotation, a body's (CharacterController) place and rotation
	static void Show (string name)
	{
		GameObject root = FindOrSay(name);
		if (!root)
		{
			return;
		}
		// One pass maps each parent transform to its children in Engine.sceneObjects order,
		// leaving out destroyed entries and root objects; ShowTree then walks down from the found
		// object.
		Dictionary<Transform, List<GameObject>> children = new Dictionary<Transform, List<GameObject>>();
		foreach (GameObject go in Engine.sceneObjects)
		{
			Transform parent = go ? go.transform.parent : null;
			if (parent != null)
			{
				if (!children.ContainsKey(parent))
				{
					children[parent] = new List<GameObject>();
				}
				children[parent].Add(go);
			}
		}
		ShowTree(root, 0, children);
	}

	static void ShowTree (GameObject go, int depth, Dictionary<Transform, List<GameObject>> children)
	{
		Console.WriteLine(new string(' ', 2 * depth) + go.name + " " + State(go) + Values(go));
		List<GameObject> list;
		if (children.TryGetValue(go.transform, out list))
		{
			foreach (GameObject child in list)
			{
				ShowTree(child, depth + 1, children);
			}
		}
	}

	static string State (GameObject go)
	{
		return go.activeInHierarchy ? "active" : "inactive";
	}

	static string Values (GameObject go)
	{
		string s = "";
		Camera camera = go.GetComponent<Camera>();
		if (camera)
		{
			s += " camera fov " + Fmt(camera.fov) + " rot " + Fmt(go.transform.eulerAngles);
		}
		GUITexture gui = go.GetComponent<GUITexture>();
		if (gui)
		{
			Rect r = gui.pixelInset;
			s += " gui inset (" + Fmt(r.x) + "," + Fmt(r.y) + "," + Fmt(r.width) + "," + Fmt(r.height) + ")";
		}
		if (go.GetComponent<CharacterController>())
		{
			s += " body at " + Fmt(go.transform.position) + " rot " + Fmt(go.transform.eulerAngles);
		}
		UILabel label = go.GetComponent<UILabel>();
		if (label)
		{
			s += " label \"" + label.text + "\"";
		}
		UISlider slider = go.GetComponent<UISlider>();
		if (slider)
		{
			s += " slider " + Fmt(slider.sliderValue);
		}
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite)
		{
			s += " sprite " + sprite.spriteName + " " + Fmt(sprite.color);
		}
		return s;
	}

	// GameData's and Player's public static fields
	static void Data ()
	{
		foreach (Type t in new Type[] { typeof(GameData), typeof(Player) })
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				Console.WriteLine(t.Name + "." + f.Name + " = " + Fmt(f.GetValue(null)));
			}
		}
	}

	static string Fmt (object v)
	{
		if (v == null)
		{
			return "null";
		}
		if (v is bool)
		{
			return (bool)v ? "true" : "false";
		}
		if (v is float)
		{
			// Rounds to 3 places and drops trailing zeros: 1.23456 gives "1.235", 2.5 gives "2.5",
			// 3 gives "3".
			return (Math.Round((float)v, 3) + 0).ToString("0.###", inv); // + 0: no "-0"
		}
		if (v is Vector3)
		{
			Vector3 p = (Vector3)v;
			return "(" + Fmt(p.x) + "," + Fmt(p.y) + "," + Fmt(p.z) + ")";
		}
		if (v is Color)
		{
			Color c = (Color)v;
			// Only exact white and red get names; any other colour, even a near one, prints its
			// four channels.
			return c == Color.white ? "white" : c == Color.red ? "red" : "rgba(" + Fmt(c.r) + "," + Fmt(c.g) + "," + Fmt(c.b) + "," + Fmt(c.a) + ")";
		}
		if (v is Array)
		{
			List<string> items = new List<string>();
			foreach (object o in (Array)v)
			{
				items.Add(Fmt(o));
			}
			// Items are joined with commas and no brackets, so an empty array prints as empty
			// text.
			return string.Join(",", items);
		}
		if (v is UnityEngine.Object)
		{
			UnityEngine.Object o = (UnityEngine.Object)v;
			return o ? o.name : "null";
		}
		return Convert.ToString(v, inv);
	}
}
