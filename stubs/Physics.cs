// Stand-in for the Unity engine (UnityEngine): axis-aligned box colliders, Linecast, a falling Rigidbody with OnCollisionEnter, a straight-line NavMeshAgent.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		// The world box; rotation is ignored.
		internal virtual void Box(out Vector3 min, out Vector3 max) => min = max = transform.position;

		internal bool Overlaps(Collider o) {
			Box(out var a0, out var a1);
			o.Box(out var b0, out var b1);
			return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override void Box(out Vector3 min, out Vector3 max) { var c = transform.position + center; min = c - size * 0.5f; max = c + size * 0.5f; }
	}

	public sealed class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		internal override void Box(out Vector3 min, out Vector3 max) { var c = transform.position + center; var h = new Vector3(radius, height / 2, radius); min = c - h; max = c + h; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		// The nearest collider the segment enters; colliders holding the start point are not hit.
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) {
			hitInfo = default;
			float best = 2;
			var d = end - start;
			foreach (var g in Engine.sceneObjects)
				if (g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
					foreach (var c in g.comps)
						if (c is Collider k && Enter(start, d, k, out float t) && t < best) {
							best = t;
							hitInfo = new RaycastHit { collider = k, point = start + d * t, distance = d.magnitude * t };
						}
			return best < 2;
		}

		static bool Enter(Vector3 o, Vector3 d, Collider k, out float t) {
			k.Box(out var mn, out var mx);
			float t1 = 1;
			bool inside = true;
			t = 0;
			for (int i = 0; i < 3; i++) {
				inside &= o[i] >= mn[i] && o[i] <= mx[i];
				if (Math.Abs(d[i]) < 1e-9f) {
					if (o[i] < mn[i] || o[i] > mx[i]) return false;
					continue;
				}
				float a = (mn[i] - o[i]) / d[i], b = (mx[i] - o[i]) / d[i];
				t = Math.Max(t, Math.Min(a, b));
				t1 = Math.Min(t1, Math.Max(a, b));
			}
			return !inside && t <= t1;
		}
	}

	public sealed class Collision
	{
		public Collider collider { get; private set; }
		public GameObject gameObject => collider.gameObject;
		internal Collision(Collider c) { collider = c; }
	}

	// Gravity and velocity move it; a new overlap of its collider with another object's sends OnCollisionEnter to both and stops it.
	public sealed class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity;
		public bool useGravity = true;
		List<Collider> touching;
		bool resting;

		public void AddForce(Vector3 force) { velocity += force / mass * Engine.frameTime; resting = false; }

		// Falls and moves; a new contact stops it (landing on top of what it falls on), and it rests there (or where it lay still when added) until a force moves it again.
		internal void Step(float dt) {
			if (touching == null) {
				touching = Touching();
				resting = touching.Count > 0 && velocity == Vector3.zero;
			}
			if (resting) return;
			if (useGravity) velocity.y -= 9.81f * dt;
			transform.position += velocity * dt;
			var now = Touching();
			foreach (var o in now)
				if (!touching.Contains(o)) {
					if (velocity.y < 0) { o.Box(out _, out var top); go.GetComponent<Collider>().Box(out var low, out _); transform.position += new Vector3(0, Math.Max(0, top.y - low.y), 0); }
					velocity = Vector3.zero;
					resting = true;
					Engine.Send(go, "OnCollisionEnter", new Collision(o), SendMessageOptions.DontRequireReceiver);
					Engine.Send(o.go, "OnCollisionEnter", new Collision(go.GetComponent<Collider>()), SendMessageOptions.DontRequireReceiver);
				}
			touching = now;
		}

		List<Collider> Touching() {
			var l = new List<Collider>();
			foreach (var g in Engine.sceneObjects)
				if (g != go && g.activeInHierarchy)
					foreach (var c in g.comps)
						if (c is Collider b && go.comps.Exists(a => a is Collider k && k.Overlaps(b))) l.Add(b);
			return l;
		}

		internal override Component Copy() { var r = (Rigidbody)base.Copy(); r.touching = null; return r; }
	}

	// Goes straight across the ground to its destination at its speed, keeping its height, turned (yaw) to where it goes.
	public sealed class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3 dest;
		bool going;

		public Vector3 destination { get => dest; set => SetDestination(value); }
		public bool SetDestination(Vector3 target) { dest = new Vector3(target.x, transform.position.y, target.z); return going = true; }
		public void Stop() => going = false;

		internal void Move(float dt) {
			var p = transform.position;
			var d = new Vector3(dest.x - p.x, 0, dest.z - p.z);
			float m = d.magnitude, step = speed * dt;
			if (!going || m < 1e-5f) return;
			transform.position = step >= m ? new Vector3(dest.x, p.y, dest.z) : p + d * (step / m);
			if (d.x * d.x + d.z * d.z > 1e-10f) transform.rotation = Quaternion.LookRotation(new Vector3(d.x, 0, d.z));
		}
	}
}
