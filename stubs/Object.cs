// Stand-in for the Unity engine (UnityEngine): Object, the base of scene objects and assets; a destroyed one counts as null.
namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName;

		/// <summary>
		/// A destroyed object's name can still be read and set here, while Unity throws a
		/// MissingReferenceException for that access.
		/// </summary>
		public virtual string name { get => objName; set => objName = value; }
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) { bool x = a, y = b; return !x || !y ? x == y : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object b ? this == b : o == null && !this;
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
		public static void DestroyObject(Object obj, float t = 0f) => Engine.Destroy(obj, t);
		public static Object Instantiate(Object original) => Engine.Clone(original, null, Quaternion.identity);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
	}
}
