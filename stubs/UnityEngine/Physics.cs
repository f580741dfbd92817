// Stand-in for Unity's Physics (engine not available here): no collision detection; shape queries test colliders as boxes or spheres.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		// Enabled colliders on active scene objects, in the layers of the mask.
		static List<Collider> Colliders(int layerMask)
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in Host.SceneObjects)
			{
				if (go == null || !go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0) continue;
				foreach (Collider c in go.GetComponents<Collider>())
					if (c != null && c.enabled) found.Add(c);
			}
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			List<Collider> hits = new List<Collider>();
			foreach (Collider c in Colliders(layerMask))
			{
				Vector3 center, ext;
				Quaternion rot;
				c.Shape(out center, out ext, out rot);
				float sr = c.SphereRadius();
				float dist;
				if (sr >= 0f) dist = Math.Max(0f, Vector3.Distance(center, position) - sr);
				else
				{
					Vector3 p = Quaternion.Inverse(rot) * (position - center);
					Vector3 q = new Vector3(Mathf.Clamp(p.x, -ext.x, ext.x), Mathf.Clamp(p.y, -ext.y, ext.y), Mathf.Clamp(p.z, -ext.z, ext.z));
					dist = (p - q).magnitude;
				}
				if (dist <= radius) hits.Add(c);
			}
			return hits.ToArray();
		}

		// Where the ray enters the collider (a ray starting inside misses it, as in Unity).
		static bool Hit(Collider c, Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 center, ext;
			Quaternion rot;
			c.Shape(out center, out ext, out rot);
			float sr = c.SphereRadius();
			float t;
			Vector3 normal;
			if (sr >= 0f)
			{
				Vector3 oc = ray.origin - center;
				float b = Vector3.Dot(oc, ray.direction), cc = oc.sqrMagnitude - sr * sr;
				if (cc <= 0f) return false;
				float disc = b * b - cc;
				if (disc < 0f) return false;
				t = -b - (float)Math.Sqrt(disc);
				if (t < 0f) return false;
				normal = (ray.GetPoint(t) - center).normalized;
			}
			else
			{
				Quaternion inv = Quaternion.Inverse(rot);
				Vector3 o = inv * (ray.origin - center), d = inv * ray.direction;
				Bounds box = new Bounds(Vector3.zero, ext * 2f);
				if (box.Contains(o) || !box.IntersectRay(new Ray(o, d), out t)) return false;
				Vector3 p = o + d * t;
				int axis = 0;
				float best = -1f;
				for (int i = 0; i < 3; i++)
				{
					float f = ext[i] > 0f ? Math.Abs(p[i]) / ext[i] : 1f;
					if (f > best) { best = f; axis = i; }
				}
				Vector3 n = Vector3.zero;
				n[axis] = p[axis] >= 0f ? 1f : -1f;
				normal = rot * n;
			}
			if (t > maxDistance) return false;
			hit.collider = c;
			hit.distance = t;
			hit.point = ray.GetPoint(t);
			hit.normal = normal;
			return true;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders(layerMask))
			{
				RaycastHit h;
				if (Hit(c, ray, distance, out h)) hits.Add(h);
			}
			// Sorted nearest first, whereas Unity leaves the order of RaycastAll's results
			// undefined.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return RaycastAll(new Ray(origin, direction), distance, layerMask);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		// Back to Unity's default gravity (engine reset).
		internal static void Reset() { gravity = new Vector3(0f, -9.81f, 0f); }

		// The fixed step: the spring joints pull, then every non-kinematic Rigidbody on an active scene object moves.
		internal static void Step(float dt)
		{
			List<Rigidbody> bodies = new List<Rigidbody>();
			List<SpringJoint> springs = new List<SpringJoint>();
			foreach (GameObject go in Host.SceneObjects)
				if (go != null && go.activeInHierarchy)
				{
					bodies.AddRange(go.GetComponents<Rigidbody>());
					springs.AddRange(go.GetComponents<SpringJoint>());
				}
			foreach (SpringJoint j in springs)
				if (j != null) j.Pull();
			foreach (Rigidbody rb in bodies)
				if (rb != null) rb.Integrate(dt);
		}

		// What self's scripts are told about touching other: the other's objects, one contact at the midpoint
		// (normal from other towards self) and relativeVelocity = self's velocity - other's velocity.
		internal static Collision MakeCollision(GameObject self, GameObject other)
		{
			Collision c = new Collision();
			c.gameObject = other;
			c.transform = other.transform;
			c.collider = other.GetComponent<Collider>();
			c.rigidbody = c.collider != null ? c.collider.attachedRigidbody : other.GetComponent<Rigidbody>();
			Collider own = self.GetComponent<Collider>();
			Rigidbody mine = own != null ? own.attachedRigidbody : self.GetComponent<Rigidbody>();
			Vector3 v1 = mine != null ? mine.velocity : Vector3.zero;
			Vector3 v2 = c.rigidbody != null ? c.rigidbody.velocity : Vector3.zero;
			c.relativeVelocity = v1 - v2;
			Vector3 a = self.transform.position, b = other.transform.position;
			ContactPoint p = new ContactPoint();
			p.point = (a + b) * 0.5f;
			p.normal = (a - b).sqrMagnitude > 1e-12f ? (a - b).normalized : Vector3.up;
			p.thisCollider = own;
			p.otherCollider = c.collider;
			c.contacts = new ContactPoint[] { p };
			return c;
		}
	}
}
