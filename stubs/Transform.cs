// Stand-in for the Unity engine (UnityEngine): Transform, a local pose in a parent-child hierarchy (no scale); children follow their parent.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 lp;
		internal Quaternion lr = Quaternion.identity;

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public void Rotate(float xAngle, float yAngle, float zAngle) => lr = lr * Quaternion.Euler(xAngle, yAngle, zAngle);
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		public Vector3 position {
			get => parentT is null ? lp : parentT.rotation * lp + parentT.position;
			set => lp = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
		}

		public Quaternion rotation {
			get => parentT is null ? lr : parentT.rotation * lr;
			set => lr = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}

		// Keeps the world pose; the object may become active or inactive in hierarchy.
		public Transform parent {
			get => parentT;
			set {
				if (ReferenceEquals(value, parentT)) return;
				Vector3 p = position;
				Quaternion r = rotation;
				Engine.ChangeActive(go, () => {
					parentT?.children.Remove(this);
					(parentT = value)?.children.Add(this);
					position = p;
					rotation = r;
				});
			}
		}
	}
}
