// Stand-in for Unity's engine (UnityEngine): colliders and scene queries without a simulation.
// Colliders are axis-aligned in world space; spheres are true spheres for rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Scene queries test each collider that is enabled, not destroyed, active in the hierarchy and
	/// on a masked layer, triggers included. A SphereCollider counts as a sphere; every other
	/// collider, CharacterController included, counts as an axis-aligned box, where Unity uses a
	/// capsule for the controller. The sphere or box is widened by the cast radius.
	/// </summary>
	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// World-space centre and half extents of the collider's box.
		internal abstract void Bounds(out Vector3 centre, out Vector3 extents);

		internal virtual bool Sphere(out Vector3 centre, out float radius)
		{
			centre = Vector3.zero;
			radius = 0;
			return false;
		}

		protected static Vector3 AbsScale(Transform t)
		{
			Vector3 s = t.lossyScale;
			return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void Bounds(out Vector3 centre, out Vector3 extents)
		{
			centre = transform.TransformPoint(center);
			extents = Vector3.Scale(size, AbsScale(transform)) * 0.5f;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override void Bounds(out Vector3 centre, out Vector3 extents)
		{
			float r;
			Sphere(out centre, out r);
			extents = new Vector3(r, r, r);
		}

		internal override bool Sphere(out Vector3 centre, out float r)
		{
			Vector3 s = AbsScale(transform);
			centre = transform.TransformPoint(center);
			r = radius * Math.Max(s.x, Math.Max(s.y, s.z));
			return true;
		}
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;

		/// <summary>
		/// Always true here, whereas Unity's reports whether the last Move touched ground below.
		/// </summary>
		public bool isGrounded { get { return true; } }

		/// <summary>
		/// Moves by the full motion with no collision, unlike Unity's Move, which is blocked by
		/// colliders.
		/// </summary>
		public void Move(Vector3 motion) { transform.position = transform.position + motion; }

		internal override void Bounds(out Vector3 centre, out Vector3 extents)
		{
			Vector3 s = AbsScale(transform);
			centre = transform.TransformPoint(center);
			extents = new Vector3(radius * s.x, Math.Max(height * 0.5f, radius) * s.y, radius * s.z);
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		public Vector3 angularVelocity;

		// One physics step of 0.02 s of a unit mass.
		public void AddForce(Vector3 force)
		{
			// Velocity changes at once and mass plays no part, whereas Unity applies the force at
			// the next physics step and divides by the body's mass.
			if (!isKinematic)
				velocity = velocity + force * 0.02f;
		}

		public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force)); }

		public void AddTorque(Vector3 torque)
		{
			if (!isKinematic)
				angularVelocity = angularVelocity + torque * 0.02f;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, maxDistance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			RaycastHit[] hits = Cast(origin, direction, 0, maxDistance, layerMask);
			hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
			return hits.Length > 0;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			return Cast(origin, direction, 0, maxDistance, layerMask);
		}

		/// <summary>Colliders the sphere touches along the way, those it overlaps at the start at distance 0.</summary>
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
		{
			return Cast(origin, direction, radius, maxDistance, layerMask);
		}

		static RaycastHit[] Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask)
		{
			Vector3 dir = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Engine.colliders.ToArray())
			{
				if (!c.enabled || c.destroyed || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				RaycastHit hit;
				if (Hit(c, origin, dir, radius, out hit) && hit.distance <= maxDistance)
					hits.Add(hit);
			}
			return hits.ToArray();
		}

		static bool Hit(Collider c, Vector3 origin, Vector3 dir, float radius, out RaycastHit hit)
		{
			hit = new RaycastHit { collider = c };
			Vector3 centre;
			float sphereRadius;
			if (c.Sphere(out centre, out sphereRadius))
			{
				float r = sphereRadius + radius;
				Vector3 m = origin - centre;
				float b = Vector3.Dot(m, dir);
				float cc = Vector3.Dot(m, m) - r * r;
				if (cc <= 0)
					return Inside(radius, origin, dir, centre, ref hit);
				float disc = b * b - cc;
				if (b > 0 || disc < 0)
					return false;
				hit.distance = -b - (float)Math.Sqrt(disc);
				Vector3 at = origin + dir * hit.distance;
				hit.normal = (at - centre).normalized;
				hit.point = at - hit.normal * radius;
				return true;
			}
			Vector3 extents;
			c.Bounds(out centre, out extents);
			extents = extents + new Vector3(radius, radius, radius);
			Vector3 min = centre - extents, max = centre + extents;
			float tEnter = float.NegativeInfinity, tExit = float.PositiveInfinity;
			Vector3 normal = Vector3.zero;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = Get(origin, axis), d = Get(dir, axis), lo = Get(min, axis), hi = Get(max, axis);
				if (Math.Abs(d) < 1e-8f)
				{
					if (o < lo || o > hi)
						return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
				if (near > tEnter)
				{
					tEnter = near;
					normal = Vector3.zero;
					Set(ref normal, axis, d > 0 ? -1 : 1);
				}
				tExit = Math.Min(tExit, far);
				if (tEnter > tExit)
					return false;
			}
			if (tExit < 0)
				return false;
			if (tEnter < 0)
				return Inside(radius, origin, dir, centre, ref hit);
			hit.distance = tEnter;
			hit.normal = normal;
			hit.point = origin + dir * tEnter - normal * radius;
			return true;
		}

		// A ray starting inside a collider does not hit it; a sphere cast reports it at distance 0.
		static bool Inside(float radius, Vector3 origin, Vector3 dir, Vector3 centre, ref RaycastHit hit)
		{
			if (radius <= 0)
				return false;
			hit.distance = 0;
			// Unity gives the zero vector as the point for colliders overlapped at the start of a
			// sphere cast; this stub gives the origin.
			hit.point = origin;
			hit.normal = -dir;
			return true;
		}

		internal static bool Overlap(Collider a, Collider b)
		{
			Vector3 ca, ea, cb, eb;
			a.Bounds(out ca, out ea);
			b.Bounds(out cb, out eb);
			return Math.Abs(ca.x - cb.x) <= ea.x + eb.x && Math.Abs(ca.y - cb.y) <= ea.y + eb.y && Math.Abs(ca.z - cb.z) <= ea.z + eb.z;
		}

		static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : (axis == 1 ? v.y : v.z); }

		static void Set(ref Vector3 v, int axis, float value)
		{
			if (axis == 0) v.x = value;
			else if (axis == 1) v.y = value;
			else v.z = value;
		}
	}
}
