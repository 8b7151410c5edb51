// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour (Invoke, coroutines by name), SendMessageOptions.
using System.Collections;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, on, started;
		internal long serial;

		/// <summary>
		/// gameObject, transform, name and tag read through go even after the component is
		/// destroyed, where Unity throws a MissingReferenceException instead.
		/// </summary>
		public GameObject gameObject => go;
		public Transform transform => go.tr;
		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		public Animation animation => go.animation;
		public Rigidbody rigidbody => go.rigidbody;
		public Renderer renderer => go.renderer;
		public T GetComponent<T>() where T : Component => go.GetComponent<T>();
		public Component GetComponent(string type) => go.GetComponent(type);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
		internal virtual bool IsOn => true;
		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		bool en = true;
		internal override bool IsOn => en;

		public bool enabled {
			get => en;
			set {
				if (en == value) return;
				en = value;
				if (!awoken || !go.inScene || !go.activeInHierarchy) return;
				if (value) Engine.Enable(this);
				else Engine.Disable(this, false);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Due { b = this, m = methodName, t = Engine.now + time });
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);

		public Coroutine StartCoroutine(string methodName) {
			foreach (var m in Engine.Methods(GetType(), methodName))
				if (m.GetParameters().Length == 0 && Engine.Call(this, m, null) is IEnumerator e) return Engine.StartRoutine(this, e, methodName);
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}

		public void StopCoroutine(string methodName) => Engine.StopRoutines(r => ReferenceEquals(r.owner, this) && r.name == methodName);
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator e;
		internal int frame;
		internal double until;
		internal bool stopped;
	}
}
