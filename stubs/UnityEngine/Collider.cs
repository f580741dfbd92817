// Stand-in for Unity's Collider, BoxCollider, SphereCollider, CapsuleCollider and PhysicMaterial (engine not available here).
using System;

namespace UnityEngine
{
	public class PhysicMaterial : Object
	{
	}

	// A blank Collider is tested as a 1-unit box at its transform.
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}

		// World-space axis-aligned bounds of the shape.
		public Bounds bounds
		{
			// Computed even for a disabled collider, where Unity gives empty bounds.
			get
			{
				Vector3 c, e;
				Quaternion r;
				Shape(out c, out e, out r);
				Vector3 ax = r * new Vector3(e.x, 0f, 0f), ay = r * new Vector3(0f, e.y, 0f), az = r * new Vector3(0f, 0f, e.z);
				Vector3 ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
				return new Bounds(c, ext * 2f);
			}
		}

		// The shape as an oriented box: world centre, half extents, rotation.
		internal virtual void Shape(out Vector3 center, out Vector3 extents, out Quaternion rotation)
		{
			Box(Vector3.zero, Vector3.one, out center, out extents, out rotation);
		}

		internal void Box(Vector3 localCenter, Vector3 localSize, out Vector3 center, out Vector3 extents, out Quaternion rotation)
		{
			Vector3 s = transform.lossyScale;
			rotation = transform.rotation;
			center = transform.position + rotation * Vector3.Scale(localCenter, s);
			extents = Abs(Vector3.Scale(localSize, s)) * 0.5f;
		}

		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

		// Spheres answer with their radius; other shapes with -1 (tested as boxes).
		internal virtual float SphereRadius() { return -1f; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void Shape(out Vector3 c, out Vector3 e, out Quaternion r) { Box(center, size, out c, out e, out r); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override void Shape(out Vector3 c, out Vector3 e, out Quaternion r)
		{
			Box(center, Vector3.zero, out c, out e, out r);
			float rad = SphereRadius();
			e = new Vector3(rad, rad, rad);
		}

		internal override float SphereRadius()
		{
			Vector3 s = Abs(transform.lossyScale);
			return radius * Math.Max(s.x, Math.Max(s.y, s.z));
		}
	}

	// Tested as a box of radius × radius around its axis and height along it.
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		internal override void Shape(out Vector3 c, out Vector3 e, out Quaternion r)
		{
			Vector3 size = new Vector3(radius * 2f, radius * 2f, radius * 2f);
			size[Mathf.Clamp(direction, 0, 2)] = Math.Max(height, radius * 2f);
			Box(center, size, out c, out e, out r);
		}
	}
}
