// Stand-in for the Unity engine: Physics, colliders, Rigidbody, RaycastHit, Collision, ContactPoint.
// No contact solver: casts test the world bounds of active, enabled colliders; Step() (called by Host once a
// frame after FixedUpdate) moves awake non-kinematic rigidbodies by their velocity. OnCollision*/OnTrigger*
// messages are sent by the host or a test with Collision/ContactPoint values it builds.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		/// <summary>
		/// Nothing in this stub reads these pairs, so IgnoreCollision changes no behaviour here; in
		/// Unity it stops contacts between the two colliders.
		/// </summary>
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Ray ray, float distance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(ray, out hit, distance, layerMask);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return cast(ray, 0f, out hitInfo, distance, layerMask);
		}

		public static bool SphereCast(Ray ray, float radius, float distance, int layerMask)
		{
			RaycastHit hit;
			return cast(ray, radius, out hit, distance, layerMask);
		}

		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return cast(ray, radius, out hitInfo, distance, layerMask);
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			if (ignore) { ignored.Add((collider1, collider2)); ignored.Add((collider2, collider1)); }
			else { ignored.Remove((collider1, collider2)); ignored.Remove((collider2, collider1)); }
		}

		// nearest hit among the active, enabled colliders on the mask's layers
		static bool cast(Ray ray, float radius, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
			{
				RaycastHit h;
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.cast(ray, radius, out h, found ? hitInfo.distance : distance)) { hitInfo = h; found = true; }
			}
			return found;
		}

		internal static void Step()
		{
			float dt = Time.fixedDeltaTime;
			foreach (Rigidbody r in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				if (r.isKinematic || r.sleeping) continue;
				if (r.useGravity) r.vel += gravity * dt;
				r.vel *= Mathf.Clamp01(1f - r.drag * dt);
				// Only the position moves. angularVelocity never turns the body, and no body falls
				// asleep on its own, unlike in Unity.
				r.transform.position += r.vel * dt;
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Bounds bounds { get { return worldBounds(); } }

		internal virtual Bounds worldBounds() { return new Bounds(transform.position, Vector3.zero); }

		// world box of a local box: rotated and scaled, then made axis-aligned again
		internal Bounds boxToWorld(Vector3 center, Vector3 size)
		{
			Vector3 e = Vector3.Scale(size * 0.5f, transform.lossyScale);
			Vector3 ax = transform.right * e.x, ay = transform.up * e.y, az = transform.forward * e.z;
			Vector3 ext = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
				Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
			return new Bounds(transform.TransformPoint(center), ext * 2f);
		}

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return cast(ray, 0f, out hitInfo, distance);
		}

		// how far out along one axis a point of the box surface lies (1 = on that axis' face)
		static float ratio(float d, float extent) { return extent > 0f ? Mathf.Abs(d / extent) : d == 0f ? 0f : float.PositiveInfinity; }

		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			Bounds b = bounds;
			Vector3 lo = b.min, hi = b.max;
			return new Vector3(Mathf.Clamp(position.x, lo.x, hi.x), Mathf.Clamp(position.y, lo.y, hi.y), Mathf.Clamp(position.z, lo.z, hi.z));
		}

		// rays starting inside the (radius-grown) bounds miss, as Unity's do
		internal bool cast(Ray ray, float radius, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			if (!enabled || !gameObject.activeInHierarchy) return false;
			Bounds b = bounds;
			b.extents += Vector3.one * radius;
			float t;
			// Unity tests the collider's real shape, but this stub finds the hit on its
			// axis-aligned world box, so a sphere or a rotated box is hit on a box face with an
			// axis-aligned normal.
			if (b.Contains(ray.origin) || !b.IntersectRay(ray, out t) || t > distance) return false;
			Vector3 p = ray.GetPoint(t), d = p - b.center;
			float rx = ratio(d.x, b.extents.x), ry = ratio(d.y, b.extents.y), rz = ratio(d.z, b.extents.z);
			Vector3 n = rx >= ry && rx >= rz ? new Vector3(Mathf.Sign(d.x), 0f, 0f) : ry >= rz ? new Vector3(0f, Mathf.Sign(d.y), 0f) : new Vector3(0f, 0f, Mathf.Sign(d.z));
			hitInfo.point = p;
			hitInfo.normal = n;
			hitInfo.distance = t;
			hitInfo.collider = this;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Bounds worldBounds() { return boxToWorld(center, size); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Bounds worldBounds()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
		}
	}

	public class Rigidbody : Component
	{
		internal Vector3 vel;
		internal bool sleeping;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float drag;

		public Vector3 velocity { get { return vel; } set { vel = value; sleeping = false; } }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		/// <summary>
		/// Moves the transform at once, while Unity's MovePosition takes effect at the next physics
		/// step.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }
		public void Sleep() { sleeping = true; vel = Vector3.zero; angularVelocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public Vector3 relativeVelocity;

		public Collision(Collider collider, params ContactPoint[] contacts)
		{
			this.collider = collider;
			this.contacts = contacts;
		}

		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
		public Collider thisCollider;
		public Collider otherCollider;

		public ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider)
		{
			this.point = point;
			this.normal = normal;
			this.thisCollider = thisCollider;
			this.otherCollider = otherCollider;
		}
	}
}
