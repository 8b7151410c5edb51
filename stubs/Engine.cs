// Stand-in for the Unity engine (UnityEngine): the loop (Engine, the stand-in's own: scene, frames, lifecycle, SendMessage, Instantiate, Destroy), Time, Screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float frameTime = 0.02f;
		public static List<GameObject> sceneObjects = new List<GameObject>();
		internal static bool loading;
		internal static double now;
		internal static int frame;
		internal static long serial;
		internal static List<Due> invokes = new List<Due>();
		static List<Due> destroys = new List<Due>();
		static List<Coroutine> routines = new List<Coroutine>();
		static List<GameObject> prefabs = new List<GameObject>();
		static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static Dictionary<string, Type> types = new Dictionary<string, Type>();
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal class Due { public MonoBehaviour b; public string m; public Object o; public double t; }

		public static void Load(Action build) {
			loading = true;
			try { build(); }
			finally { loading = false; }
			var all = Live();
			all.Sort((a, b) => a.serial.CompareTo(b.serial));
			foreach (var c in all)
				if (c.go.inScene && c.go.activeInHierarchy) Enable(c);
		}

		public static void Run(float seconds) {
			for (int i = Math.Max(1, (int)Math.Round(seconds / frameTime)); i > 0; i--) Frame();
		}

		public static void MakePrefab(GameObject go) {
			foreach (var g in Tree(go)) { g.inScene = false; sceneObjects.Remove(g); }
			go.transform.parent = null;
			prefabs.Add(go);
		}

		public static void Reset() {
			foreach (var g in sceneObjects.ToArray())
				if (g.tr.parentT is null) Kill(g);
			prefabs.ForEach(Kill);
			sceneObjects.Clear(); prefabs.Clear(); invokes.Clear(); routines.Clear(); destroys.Clear();
			now = frame = 0;
			loading = false;
			Input.next.Clear(); Input.cur.Clear();
			PlayerPrefs.Clear();
			Screen.width = 800; Screen.height = 480;
		}

		static void Frame() {
			frame++;
			Input.cur = Input.next;
			Input.next = new List<Touch>();
			now += frameTime;
			var live = Live();
			// Each frame here calls only Start and Update on scripts; Unity also calls FixedUpdate
			// and LateUpdate, which never run in this loop.
			foreach (var c in live)
				if (c.on && !c.started && c is Behaviour) { c.started = true; Call0(c, "Start"); }
			foreach (var c in live)
				if (c.on && c.started) Call0(c, "Update");
			foreach (var d in invokes.FindAll(d => d.t <= now + 1e-6)) {
				invokes.Remove(d);
				if (d.b && !Call0(d.b, d.m)) Debug.LogError("Trying to Invoke method: " + d.b.GetType().Name + "." + d.m + " couldn't be called.");
			}
			foreach (var r in routines.ToArray())
				if (!r.stopped && r.frame < frame && r.until <= now + 1e-6) Step(r);
			foreach (var c in Live())
				if (c is NavMeshAgent a && a.on) a.Move(frameTime);
			// Rigidbodies step once per frame by frameTime, after Update; Unity simulates physics
			// in fixed steps before Update.
			foreach (var c in Live())
				if (c is Rigidbody b && !b.destroyed) b.Step(frameTime);
			foreach (var d in destroys.FindAll(d => d.t <= now + 1e-6)) { destroys.Remove(d); Kill(d.o); }
			Input.cur.Clear();
		}

		static List<Component> Live() {
			var l = new List<Component>();
			foreach (var g in sceneObjects)
				if (g.activeInHierarchy) l.AddRange(g.comps);
			return l;
		}

		internal static List<GameObject> Tree(GameObject g, List<GameObject> l = null) {
			(l = l ?? new List<GameObject>()).Add(g);
			foreach (var t in g.tr.children) Tree(t.go, l);
			return l;
		}

		// Lifecycle: Awake once, then OnEnable whenever it becomes enabled and active in hierarchy; OnDisable when it stops being so.
		internal static void Enable(Component c) {
			if (c.destroyed) return;
			if (!c.awoken) { c.awoken = true; Call0(c, "Awake"); }
			if (!c.on && c.IsOn && !c.destroyed && c.go.activeInHierarchy) { c.on = true; Call0(c, "OnEnable"); }
		}

		internal static void Disable(Component c, bool stopRoutines) {
			if (c.on) { c.on = false; Call0(c, "OnDisable"); }
			if (stopRoutines) StopRoutines(r => ReferenceEquals(r.owner, c));
		}

		internal static void ChangeActive(GameObject root, Action change) {
			var sub = Tree(root);
			var was = sub.ConvertAll(g => g.activeInHierarchy);
			change();
			for (int i = 0; i < sub.Count; i++) {
				bool n = sub[i].activeInHierarchy;
				if (n != was[i] && sub[i].inScene)
					foreach (var c in sub[i].comps.ToArray())
						if (!n) Disable(c, true);
						else if (!loading) Enable(c);
			}
		}

		// Coroutines: run at once to the first yield; null resumes next frame, WaitForSeconds when its time has passed.
		internal static Coroutine StartRoutine(MonoBehaviour b, IEnumerator e, string name) {
			if (!b.go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			var r = new Coroutine { owner = b, name = name, e = e };
			routines.Add(r);
			Step(r);
			return r;
		}

		internal static void StopRoutines(Predicate<Coroutine> which) => routines.RemoveAll(r => which(r) && (r.stopped = true));

		static void Step(Coroutine r) {
			bool more = false;
			if (r.owner && r.owner.go.activeInHierarchy)
				try { more = r.e.MoveNext(); }
				catch (Exception x) { Report(x); }
			if (!more || r.stopped) { r.stopped = true; routines.Remove(r); return; }
			r.frame = frame;
			// Any yielded value other than WaitForSeconds, including a Coroutine, resumes on the
			// next frame; Unity waits for a yielded Coroutine to finish.
			r.until = r.e.Current is WaitForSeconds w ? now + w.seconds : 0;
		}

		// Script methods by name (private and inherited too); an exception in a script is printed and the game goes on.
		internal static MethodInfo[] Methods(Type t, string name) {
			if (methods.TryGetValue((t, name), out var r)) return r;
			var l = new List<MethodInfo>();
			for (var k = t; k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component); k = k.BaseType)
				l.AddRange(Array.FindAll(k.GetMethods(Declared), m => m.Name == name && !m.IsGenericMethodDefinition));
			return methods[(t, name)] = l.ToArray();
		}

		internal static object Call(object target, MethodInfo m, object[] args) {
			try { return m.Invoke(target, args); }
			catch (Exception x) { Report(x); return null; }
		}

		internal static bool Call0(Component c, string name) {
			var m = Array.Find(Methods(c.GetType(), name), k => k.GetParameters().Length == 0);
			if (m != null) Call(c, m, null);
			return m != null;
		}

		static void Report(Exception x) {
			while (x is TargetInvocationException && x.InnerException != null) x = x.InnerException;
			Console.WriteLine("[exception] " + x.GetType().Name + ": " + x.Message);
		}

		// To every script of an active object: a method taking the value, else one taking nothing (a null value is no value).
		internal static void Send(GameObject g, string name, object value, SendMessageOptions options) {
			bool got = false;
			if (g && g.activeInHierarchy)
				foreach (var c in g.comps.ToArray())
					if (c is MonoBehaviour) got |= SendTo(c, name, value);
			if (!got && options == SendMessageOptions.RequireReceiver) Console.WriteLine("[error] SendMessage " + name + " has no receiver!");
		}

		static bool SendTo(Component c, string name, object value) {
			var ms = Methods(c.GetType(), name);
			foreach (var m in ms)
				if (value != null && m.GetParameters().Length == 1 && Fit(m.GetParameters()[0].ParameterType, value, out var arg)) { Call(c, m, new[] { arg }); return true; }
			if (Call0(c, name)) return true;
			var one = Array.Find(ms, m => m.GetParameters().Length == 1);
			if (value != null || one == null) return false;
			if (!one.GetParameters()[0].ParameterType.IsValueType) Call(c, one, new object[] { null });
			else Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + ": calling function " + name + " with no parameters but the function requires 1.");
			return true;
		}

		static bool Fit(Type t, object v, out object arg) {
			arg = v;
			if (t.IsInstanceOfType(v)) return true;
			if (!t.IsPrimitive || t == typeof(bool) || v is bool || !(v is IConvertible)) return false;
			try { arg = Convert.ChangeType(v, t, CultureInfo.InvariantCulture); return true; }
			catch (Exception) { return false; }
		}

		internal static Type FindType(string name) {
			if (types.TryGetValue(name, out var r)) return r;
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type[] ts;
				try { ts = a.GetTypes(); }
				catch (ReflectionTypeLoadException x) { ts = x.Types; }
				foreach (var t in ts)
					if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) return types[name] = t;
			}
			return null;
		}

		// Destroy: at the end of the frame (or t seconds later); a destroyed component leaves its object.
		internal static void Destroy(Object o, float t) { if (o) destroys.Add(new Due { o = o, t = now + t }); }

		static void Kill(Object o) {
			if (!o) return;
			if (o is GameObject g) {
				var sub = Tree(g);
				foreach (var x in sub)
					foreach (var c in x.comps.ToArray()) Disable(c, true);
				g.tr.parentT?.children.Remove(g.tr);
				foreach (var x in sub) {
					if (x.inScene) sceneObjects.Remove(x);
					x.destroyed = true;
					x.inScene = false;
					x.comps.ForEach(c => c.destroyed = true);
				}
			} else if (o is Component c) {
				// A Transform is silently kept here; Unity logs an error when asked to destroy
				// one.
				if (c is Transform) return;
				Disable(c, true);
				c.go.comps.Remove(c);
				c.destroyed = true;
			} else o.destroyed = true;
		}

		// Instantiate: a deep copy put into the scene; references into the original point to the copy's own parts.
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation) {
			var src = original as GameObject ?? (original as Component)?.go;
			if (!src) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var root = CloneTree(src, null, map);
			root.name = src.name + "(Clone)";
			root.tr.lp = position ?? src.tr.position;
			root.tr.lr = position.HasValue ? rotation : src.tr.rotation;
			foreach (var v in map.Values)
				if (v is Component c && !(c is Transform)) Repoint(c, map);
			var sub = Tree(root);
			foreach (var g in sub) { g.inScene = true; sceneObjects.Add(g); }
			foreach (var g in sub)
				if (!loading && g.activeInHierarchy) new List<Component>(g.comps).ForEach(Enable);
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<object, object> map) {
			var g = s.Copy();
			map[s] = g;
			g.comps = new List<Component>();
			g.destroyed = g.inScene = false;
			foreach (var c in s.comps) {
				var k = c.Copy();
				k.go = g;
				k.serial = ++serial;
				k.awoken = k.on = k.started = k.destroyed = false;
				map[c] = k;
				g.comps.Add(k);
				if (k is Transform t) {
					g.tr = t;
					t.parentT = parent;
					t.children = new List<Transform>();
					parent?.children.Add(t);
				}
			}
			foreach (var ch in s.tr.children) CloneTree(ch.go, g.tr, map);
			return g;
		}

		// Every field (private and inherited too) and array element pointing into the original, pointed at the copy; arrays are copied.
		static void Repoint(Component c, Dictionary<object, object> map) {
			for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(Declared)) {
					var v = f.GetValue(c);
					if (v is Array a && a.Rank == 1) {
						f.SetValue(c, a = (Array)a.Clone());
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) is Object e && map.TryGetValue(e, out var r)) a.SetValue(r, i);
					} else if (v is Object o && map.TryGetValue(o, out var r)) f.SetValue(c, r);
				}
		}
	}

	public static class Time
	{
		/// <summary>
		/// Time here is the sum of fixed frameTime steps and deltaTime is always frameTime, 0.02 by
		/// default; Unity's deltaTime is the measured length of the last frame.
		/// </summary>
		public static float time => (float)Engine.now;
		public static float deltaTime => Engine.frameTime;
	}

	public static class Screen
	{
		/// <summary>
		/// Plain settable fields, 800 by 480 until changed; Unity's Screen.width and Screen.height
		/// are read-only and report the actual screen.
		/// </summary>
		public static int width = 800, height = 480;
	}
}
