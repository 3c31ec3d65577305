// Stand-in for the Unity engine: world-axis box colliders, raycasts, rigidbodies and fixed joints. No part of the game.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Clamping near to 0 lets a ray that starts inside a box hit it at distance 0, while Unity's
	/// Raycast does not report colliders that contain the ray's origin.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		internal virtual Vector3 min
		{
			get { return transform.position; }
		}

		internal virtual Vector3 max
		{
			get { return transform.position; }
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 a0 = min, a1 = max, b0 = other.min, b1 = other.max;
			return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
		}
	}

	/// <summary>
	/// A box along the world axes around its object's position, sized by size times localScale.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);
		public Vector3 center = Vector3.zero;

		Vector3 halfSize
		{
			get
			{
				// Only this object's localScale sizes the box here; Unity's BoxCollider is also
				// scaled by its parents' scales.
				Vector3 scale = transform.localScale;
				return new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), Mathf.Abs(size.z * scale.z)) / 2f;
			}
		}

		internal override Vector3 min
		{
			get { return transform.position + center - halfSize; }
		}

		internal override Vector3 max
		{
			get { return transform.position + center + halfSize; }
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>
		/// Hits the nearest enabled collider of an active object along the ray.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			hitInfo.distance = float.MaxValue;
			Vector3 dir = direction.normalized;
			foreach (Object found in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)found;
				float near, far;
				if (c.enabled && Slab(origin.x, dir.x, c.min.x, c.max.x, out near, out far))
				{
					float n, f;
					if (!Slab(origin.y, dir.y, c.min.y, c.max.y, out n, out f))
						continue;
					near = Math.Max(near, n);
					far = Math.Min(far, f);
					if (!Slab(origin.z, dir.z, c.min.z, c.max.z, out n, out f))
						continue;
					near = Math.Max(Math.Max(near, n), 0f);
					far = Math.Min(far, f);
					if (near <= far && near <= distance && near < hitInfo.distance)
					{
						hitInfo.collider = c;
						hitInfo.distance = near;
					}
				}
			}
			return hitInfo.collider != null;
		}

		static bool Slab(float origin, float dir, float min, float max, out float near, out float far)
		{
			near = float.NegativeInfinity;
			far = float.PositiveInfinity;
			if (dir == 0f)
				return origin >= min && origin <= max;
			float t0 = (min - origin) / dir, t1 = (max - origin) / dir;
			near = Math.Min(t0, t1);
			far = Math.Max(t0, t1);
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public float mass = 1f;

		public void AddForce(Vector3 force)
		{
			velocity = velocity + force * (Host.FrameTime / mass);
		}
	}

	[RequireComponent(typeof(Rigidbody))]
	public class FixedJoint : Component
	{
		public Rigidbody connectedBody;
	}
}
