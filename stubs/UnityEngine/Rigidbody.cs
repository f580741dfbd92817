// Stand-in for Unity's Rigidbody, ForceMode and RigidbodyConstraints (engine not available here): plain bookkeeping, no solver.
using System;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
		Acceleration = 5
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezePosition = 14,
		FreezeRotation = 112
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public float drag;
		public float angularDrag = 0.05f;
		public Vector3 centerOfMass;
		public Vector3 inertiaTensor = Vector3.one;
		public Quaternion inertiaTensorRotation = Quaternion.identity;
		public float maxAngularVelocity = 7f;
		bool sleeping;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		// The change in velocity that a force gives in one fixed step, by mode.
		Vector3 Change(Vector3 force, ForceMode mode)
		{
			float m = mass > 0f ? mass : 1f;
			switch (mode)
			{
				case ForceMode.Force: return force / m * Time.fixedDeltaTime;
				case ForceMode.Acceleration: return force * Time.fixedDeltaTime;
				case ForceMode.Impulse: return force / m;
				default: return force;
			}
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			velocity += Change(force, mode);
			sleeping = false;
		}

		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }

		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.rotation * force, mode); }
		public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddRelativeForce(new Vector3(x, y, z), mode); }

		// Torque is divided by the inertia tensor axis by axis (taken in world axes; a zero axis takes none).
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			Vector3 t = mode == ForceMode.Force || mode == ForceMode.Acceleration ? torque * Time.fixedDeltaTime : torque;
			if (mode == ForceMode.Force || mode == ForceMode.Impulse) t = new Vector3(Div(t.x, inertiaTensor.x), Div(t.y, inertiaTensor.y), Div(t.z, inertiaTensor.z));
			angularVelocity = Vector3.ClampMagnitude(angularVelocity + t, maxAngularVelocity);
			sleeping = false;
		}

		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(new Vector3(x, y, z), mode); }

		static float Div(float a, float b) { return b > 1e-6f ? a / b : 0f; }

		// Full force at the centre falling to none at the radius (radius 0: full force anywhere);
		// the explosion point is moved down by upwardsModifier, as Unity does.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 from = explosionPosition - new Vector3(0f, upwardsModifier, 0f);
			Vector3 d = position - from;
			float dist = d.magnitude;
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float f = explosionRadius > 0f ? explosionForce * (1f - dist / explosionRadius) : explosionForce;
			AddForce((dist > 1e-6f ? d / dist : Vector3.up) * f, mode);
		}

		// The plainest collision response: the body stops and rests, without gravity, until a force or a new velocity moves it.
		internal void Stop()
		{
			velocity = Vector3.zero;
			angularVelocity = Vector3.zero;
			sleeping = true;
		}

		// One fixed step of motion: gravity, drag, velocity and spin, honouring the freeze constraints.
		internal void Integrate(float dt)
		{
			if (isKinematic || (sleeping && velocity.sqrMagnitude == 0f && angularVelocity.sqrMagnitude == 0f)) return;
			sleeping = false;
			if (useGravity) velocity += Physics.gravity * dt;
			if (drag > 0f) velocity *= Mathf.Clamp01(1f - drag * dt);
			if (angularDrag > 0f) angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0f;
			if (velocity.sqrMagnitude > 0f) transform.position = transform.position + velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 1e-6f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}
}
