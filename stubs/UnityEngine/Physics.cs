// Stand-in for Unity's physics, with no solver: rigidbodies gain gravity, lose drag and move by
// their velocity each fixed step, and turn by their angular velocity (torque over a solid box's
// inertia), losing angularDrag; box colliders answer Raycast, Linecast and OverlapSphere as
// axis-aligned boxes. Contacts are not detected: the host delivers them (Host.Contact).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, VelocityChange = 2 }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionY = 4, FreezeRotationX = 16, FreezeRotationZ = 64 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public Vector3 angularVelocity;
		public float angularDrag = 0.05f;
		public float mass = 1;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public Vector3 centerOfMass;

		/// <summary>VelocityChange adds to the velocity; Force adds force / mass over one fixed step.</summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (!isKinematic) velocity += mode == ForceMode.VelocityChange ? force : force / mass * Time.deltaTime;
		}

		public void AddRelativeForce(Vector3 force) { AddForce(transform.rotation * force); }

		/// <summary>Pushes the body away from the point, falling to zero at the radius; the push comes from below the point by the upward lift.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			float distance = Vector3.Distance(transform.position, explosionPosition);
			if (distance > explosionRadius) return;
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			AddForce((transform.position - from).normalized * explosionForce * (1 - distance / explosionRadius));
		}

		/// <summary>Adds the torque, turned into world space, over the inertia of the collider's solid box for one fixed step.</summary>
		public void AddRelativeTorque(Vector3 torque)
		{
			if (isKinematic) return;
			var box = GetComponent<BoxCollider>();
			Vector3 s = box != null ? box.size : Vector3.one, local = torque * Time.deltaTime * 12 / mass;
			local = new Vector3(local.x / (s.y * s.y + s.z * s.z), local.y / (s.x * s.x + s.z * s.z), local.z / (s.x * s.x + s.y * s.y));
			angularVelocity += transform.rotation * local;
		}

		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		static IEnumerable<BoxCollider> Boxes()
		{
			return Host.Live().SelectMany(go => go.components.OfType<BoxCollider>()).Where(b => !b.destroyed).ToArray();
		}

		/// <summary>The nearest box along the ray; boxes that hold the origin are passed over.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Cast(origin, direction.normalized, float.PositiveInfinity, out hitInfo);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			return Cast(start, (end - start).normalized, Vector3.Distance(start, end), out hitInfo);
		}

		static bool Cast(Vector3 origin, Vector3 dir, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			foreach (var box in Boxes())
			{
				Vector3 half = box.size * 0.5f, min = box.transform.position - half, max = box.transform.position + half;
				float near = 0, far = maxDistance;
				if (Inside(origin, min, max)) continue;
				if (Slab(origin.x, dir.x, min.x, max.x, ref near, ref far) && Slab(origin.y, dir.y, min.y, max.y, ref near, ref far)
					&& Slab(origin.z, dir.z, min.z, max.z, ref near, ref far))
				{
					maxDistance = near;
					hit = new RaycastHit { point = origin + dir * near, distance = near, collider = box };
				}
			}
			return hit.collider != null;
		}

		static bool Inside(Vector3 p, Vector3 min, Vector3 max)
		{
			return p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;
		}

		static bool Slab(float origin, float dir, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(dir) < 1e-9f) return origin >= min && origin <= max;
			float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Boxes().Where(box =>
			{
				Vector3 c = box.transform.position, half = box.size * 0.5f;
				var closest = new Vector3(Math.Clamp(position.x, c.x - half.x, c.x + half.x), Math.Clamp(position.y, c.y - half.y, c.y + half.y),
					Math.Clamp(position.z, c.z - half.z, c.z + half.z));
				return (closest - position).sqrMagnitude <= radius * radius;
			}).ToArray();
		}

		/// <summary>One fixed step; the gravity term is integrated exactly, so a thrown body follows its parabola.</summary>
		internal static void Step(float dt)
		{
			foreach (var body in Host.Live().SelectMany(go => go.components.OfType<Rigidbody>()).ToArray())
			{
				if (body.isKinematic || body.destroyed) continue;
				Vector3 accel = body.useGravity ? gravity : Vector3.zero, p = body.transform.position;
				Vector3 next = p + (body.velocity + accel * (dt * 0.5f)) * dt;
				body.velocity = (body.velocity + accel * dt) * Math.Max(0, 1 - body.drag * dt);
				if ((body.constraints & RigidbodyConstraints.FreezePositionY) != 0) { next.y = p.y; body.velocity.y = 0; }
				body.transform.position = next;
				if ((body.constraints & RigidbodyConstraints.FreezeRotationX) != 0) body.angularVelocity.x = 0;
				if ((body.constraints & RigidbodyConstraints.FreezeRotationZ) != 0) body.angularVelocity.z = 0;
				float speed = body.angularVelocity.magnitude;
				if (speed > 7) { body.angularVelocity *= 7 / speed; speed = 7; }
				if (speed > 1e-5f) body.transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, body.angularVelocity / speed) * body.transform.rotation;
				body.angularVelocity *= Math.Max(0, 1 - body.angularDrag * dt);
			}
		}
	}
}
