// Stand-in for Unity's Collision and ContactPoint (engine not available here).
namespace UnityEngine
{
	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
		public Collider thisCollider;
		public Collider otherCollider;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform;
		public Collider collider;
		public Rigidbody rigidbody;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Vector3 relativeVelocity;
	}
}
