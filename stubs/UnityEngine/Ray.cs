// Stand-in for Unity's Ray and RaycastHit (engine not available here).
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 o;
		Vector3 d;

		public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }

		public Vector3 origin { get { return o; } set { o = value; } }
		public Vector3 direction { get { return d; } set { d = value.normalized; } }

		public Vector3 GetPoint(float distance) { return o + d * distance; }

		public override string ToString() { return string.Format("Origin: {0}, Dir: {1}", o, d); }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}
}
