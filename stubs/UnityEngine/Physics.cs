// Stand-in for the Unity engine: plain physics. Rigidbodies move by their velocity (no gravity: there
// is no ground), colliders are boxes, a new overlap sends OnCollisionEnter or OnTriggerEnter, and rays
// find the nearest collider they enter.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezePosition = 14,
		FreezeRotation = 112,
		FreezeAll = 126,
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		/// <summary>
		/// useGravity is never read in this stub, so a body keeps its velocity; in Unity such a
		/// body would speed up downward each physics step.
		/// </summary>
		public bool useGravity = true;
		public RigidbodyConstraints constraints;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		/// <summary>A continuous force over this frame: velocity changes by force / mass * deltaTime.</summary>
		public void AddForce(Vector3 force) { velocity = velocity + force * (Time.deltaTime / mass); }

		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }

		/// <summary>Moves to position, save along the frozen axes.</summary>
		public void MovePosition(Vector3 target) { position = Constrain(position, target); }

		internal Vector3 Constrain(Vector3 from, Vector3 to)
		{
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) to.x = from.x;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) to.y = from.y;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) to.z = from.z;
			return to;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center;

		internal virtual Vector3 Size { get { return Vector3.one; } }

		/// <summary>The world-space box that holds this collider, as min and max corners.</summary>
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 half = Size / 2f;
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z);
				Vector3 p = transform.TransformPoint(corner);
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.rigidbody != null) return t.gameObject.rigidbody;
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Size { get { return size; } }
	}

	/// <summary>A capsule, taken as the box around it: radius across, height along direction (0 x, 1 y, 2 z).</summary>
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		internal override Vector3 Size
		{
			get
			{
				float d = 2f * radius, h = Math.Max(height, d);
				return new Vector3(direction == 0 ? h : d, direction == 1 ? h : d, direction == 2 ? h : d);
			}
		}
	}

	public class Collision
	{
		/// <summary>
		/// Collision carries only the other collider here; Unity's also holds contact points,
		/// relative velocity and more.
		/// </summary>
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			if (ignore) { ignored.Add((collider1, collider2)); ignored.Add((collider2, collider1)); }
			else { ignored.Remove((collider1, collider2)); ignored.Remove((collider2, collider1)); }
		}

		/// <summary>The nearest collider that the ray enters (not one it starts inside), at any distance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (Collider c in Colliders())
			{
				c.Bounds(out Vector3 min, out Vector3 max);
				float enter = 0f, exit = float.MaxValue;
				int axis = -1;
				bool missed = false;
				for (int i = 0; i < 3 && !missed; i++)
				{
					float o = Get(origin, i), v = Get(d, i), lo = Get(min, i), hi = Get(max, i);
					if (Math.Abs(v) < 1e-8f) { missed = o < lo || o > hi; continue; }
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					if (t1 > t2) (t1, t2) = (t2, t1);
					if (t1 > enter) { enter = t1; axis = i; }
					exit = Math.Min(exit, t2);
					missed = enter > exit;
				}
				if (missed || axis < 0 || enter >= hitInfo.distance) continue;
				Vector3 normal = Vector3.zero;
				if (axis == 0) normal.x = -Math.Sign(d.x); else if (axis == 1) normal.y = -Math.Sign(d.y); else normal.z = -Math.Sign(d.z);
				hitInfo = new RaycastHit { point = origin + d * enter, normal = normal, distance = enter, collider = c };
			}
			return hitInfo.collider != null;
		}

		static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		internal static List<Collider> Colliders()
		{
			var all = new List<Collider>();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider col && col.IsAlive) all.Add(col);
			return all;
		}

		static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
		{
			return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
		}

		/// <summary>
		/// One physics step: bodies move by their velocity in sub-steps short enough not to pass through
		/// a collider, and each pair that begins to overlap is told so once, after the moves.
		/// </summary>
		internal static void Step(float dt)
		{
			var bodies = new List<Rigidbody>();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy && go.rigidbody != null) bodies.Add(go.rigidbody);
			float longest = 0f;
			foreach (Rigidbody rb in bodies) longest = Math.Max(longest, rb.velocity.magnitude * dt);
			int steps = Math.Min(50, Math.Max(1, (int)Math.Ceiling(longest / 0.25f)));
			var entered = new List<(Collider, Collider)>();
			var now = touching;
			for (int s = 0; s < steps; s++)
			{
				foreach (Rigidbody rb in bodies)
					rb.position = rb.Constrain(rb.position, rb.position + rb.velocity * (dt / steps));
				now = Contacts(now, entered);
			}
			touching = now;
			// Only the Enter messages are sent: there is no OnCollisionStay, OnCollisionExit,
			// OnTriggerStay or OnTriggerExit, which Unity sends.
			foreach ((Collider a, Collider b) in entered)
			{
				if (!a.IsAlive || !b.IsAlive) continue;
				if (a.isTrigger || b.isTrigger)
				{
					Engine.SendAll(a.gameObject, "OnTriggerEnter", b);
					Engine.SendAll(b.gameObject, "OnTriggerEnter", a);
				}
				else
				{
					Engine.SendAll(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
					Engine.SendAll(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
				}
			}
		}

		static HashSet<(Collider, Collider)> Contacts(HashSet<(Collider, Collider)> before, List<(Collider, Collider)> entered)
		{
			var now = new HashSet<(Collider, Collider)>();
			List<Collider> all = Colliders();
			var bodies = new Rigidbody[all.Count];
			var mins = new Vector3[all.Count];
			var maxs = new Vector3[all.Count];
			for (int i = 0; i < all.Count; i++)
			{
				bodies[i] = all[i].attachedRigidbody;
				all[i].Bounds(out mins[i], out maxs[i]);
			}
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if ((bodies[i] == null && bodies[j] == null) || ReferenceEquals(bodies[i], bodies[j]) || ignored.Contains((a, b))
						|| !Overlap(mins[i], maxs[i], mins[j], maxs[j])) continue;
					now.Add((a, b));
					if (!before.Contains((a, b)) && !entered.Contains((a, b))) entered.Add((a, b));
				}
			return now;
		}
	}

	public class TrailRenderer : Component
	{
		public float time = 5f;
	}
}
