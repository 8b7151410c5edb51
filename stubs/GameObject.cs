// Stand-in for the Unity engine (UnityEngine): GameObject, a named, tagged, activatable holder of components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool self = true, inScene = true;
		internal List<Component> comps = new List<Component>();
		internal Transform tr;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) {
			this.name = name;
			Engine.sceneObjects.Add(this);
			AddComponent(typeof(Transform));
		}

		public GameObject gameObject => this;
		public Transform transform => tr;
		public bool activeSelf => self;
		public bool activeInHierarchy => self && (tr.parentT is null || tr.parentT.go.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();
		internal GameObject Copy() => (GameObject)MemberwiseClone();

		public void SetActive(bool value) { if (self != value) Engine.ChangeActive(this, () => self = value); }
		public void SetActiveRecursively(bool state) => Engine.ChangeActive(this, () => Engine.Tree(this).ForEach(g => g.self = state));

		public Component AddComponent(string className) {
			var t = Engine.FindType(className);
			if (t != null) return AddComponent(t);
			Debug.LogError("AddComponent: class '" + className + "' not found");
			return null;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType) {
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			c.serial = ++Engine.serial;
			comps.Add(c);
			if (c is Transform t) tr = t;
			else if (!Engine.loading && inScene && activeInHierarchy) Engine.Enable(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type) => comps.Find(c => type.IsInstanceOfType(c));

		public Component GetComponent(string type) {
			foreach (var c in comps)
				for (var t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type) return c;
			return null;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Engine.Send(this, methodName, value, options);
		public void SendMessage(string methodName, SendMessageOptions options) => Engine.Send(this, methodName, null, options);
		/// <summary>
		/// Matches the whole name only; Unity's GameObject.Find also treats a name containing '/'
		/// as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.sceneObjects.Find(g => g.name == name && g.activeInHierarchy);
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.sceneObjects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}
}
