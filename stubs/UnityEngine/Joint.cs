// Stand-in for Unity's Joint, FixedJoint, HingeJoint, SpringJoint, ConfigurableJoint and SoftJointLimit (engine not available here): they keep their fields;
// a SpringJoint pulls its connected body (the drag), nothing else is simulated.
namespace UnityEngine
{
	public struct SoftJointLimit
	{
		public float limit;
		public float spring;
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor;
		public float breakForce = float.PositiveInfinity;
	}

	public class FixedJoint : Joint
	{
	}

	public class HingeJoint : Joint
	{
	}

	public class SpringJoint : Joint
	{
		public float spring = 2f;
		public float damper = 0.2f;
		public float maxDistance;

		// Each fixed step: a force pulling the connected non-kinematic body's centre of mass toward the anchor (spring), against its velocity (damper).
		internal void Pull()
		{
			Rigidbody body = connectedBody;
			if (body == null || body.isKinematic) return;
			Vector3 stretch = transform.TransformPoint(anchor) - (body.position + body.rotation * body.centerOfMass);
			body.AddForce(stretch * spring - body.velocity * damper);
		}
	}

	public class ConfigurableJoint : Joint
	{
		public SoftJointLimit linearLimit;
		public SoftJointLimit angularZLimit;
	}
}
