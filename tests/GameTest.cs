using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test: a fresh world, the game's statics as at a new start, the example's scene, driven as its commands do.
public abstract class GameTest : IDisposable
{
	// The game's statics as the process started, put back before each test.
	static readonly List<KeyValuePair<FieldInfo, object>> statics = Statics();
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	protected GameTest ()
	{
		Console.SetOut(output);
		Engine.Reset();
		foreach (KeyValuePair<FieldInfo, object> f in statics)
		{
			f.Key.SetValue(null, f.Value is Array ? ((Array)f.Value).Clone() : f.Value);
		}
		Scene.Build();
		Engine.Run(Engine.frameTime);
	}

	static List<KeyValuePair<FieldInfo, object>> Statics ()
	{
		List<KeyValuePair<FieldInfo, object>> l = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Type t in typeof(GameData).Assembly.GetTypes())
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!f.IsLiteral && !f.IsInitOnly)
				{
					object v = f.GetValue(null);
					l.Add(new KeyValuePair<FieldInfo, object>(f, v is Array ? ((Array)v).Clone() : v));
				}
			}
		}
		return l;
	}

	public void Dispose ()
	{
		Console.SetOut(console);
	}

	protected static void Do (params string[] lines)
	{
		foreach (string line in lines)
		{
			Commands.Execute(line);
		}
	}

	protected static GameObject Obj (string name)
	{
		return Commands.Find(name);
	}

	protected static string Label (string name)
	{
		return Obj(name).GetComponent<UILabel>().text;
	}

	// What was printed since the last call (sounds, Android calls, ads, logs).
	protected string Output ()
	{
		string s = output.ToString();
		output.GetStringBuilder().Clear();
		return s;
	}

	protected static void StartRound ()
	{
		Do("send Store ResponseStoreBtn MapBtn", "send Store ResponseStoreBtn Map1", "send Store ResponseStoreBtn PlayBtn");
	}
}
