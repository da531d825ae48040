// Stand-in for Unity's Rigidbody and its enums, written from the scripts' calls.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Holds body state for the physics step: forces and moves queue up until Integrate applies
	/// them in one step, and a body sleeps only after Sleep(), where Unity also puts still bodies
	/// to sleep by itself.
	/// </summary>
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

	public class Rigidbody : Component
	{
		internal const float MaxAngularVelocity = 7f;

		public float mass = 1f;
		public float drag = 0f;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		/// <summary>
		/// Starts at the local origin, where Unity works it out from the colliders.
		/// </summary>
		public Vector3 centerOfMass;
		/// <summary>
		/// Held only: nothing here reads it, unlike Unity.
		/// </summary>
		public CollisionDetectionMode collisionDetectionMode;

		bool _isKinematic;
		Vector3 _velocity, _angularVelocity;
		bool _sleeping;

		// Accumulated since the last physics step: per-second rates (force/m and accelerations) and one-off changes.
		internal Vector3 linearRate, linearChange, angularRate, angularChange;
		internal bool hasPendingPosition, hasPendingRotation;
		internal Vector3 pendingPosition;
		internal Quaternion pendingRotation;

		public bool isKinematic
		{
			get { return _isKinematic; }
			set
			{
				_isKinematic = value;
				if (value) { _velocity = Vector3.zero; _angularVelocity = Vector3.zero; }
			}
		}

		public Vector3 velocity
		{
			get { return _isKinematic ? Vector3.zero : _velocity; }
			set { if (!_isKinematic) { _velocity = value; _sleeping = false; } }
		}

		public Vector3 angularVelocity
		{
			get { return _isKinematic ? Vector3.zero : _angularVelocity; }
			set { if (!_isKinematic) { _angularVelocity = value; _sleeping = false; } }
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			_sleeping = false;
			switch (mode)
			{
				case ForceMode.Force: linearRate += force / mass; break;
				case ForceMode.Acceleration: linearRate += force; break;
				case ForceMode.Impulse: linearChange += force / mass; break;
				case ForceMode.VelocityChange: linearChange += force; break;
			}
		}

		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
		{
			AddForce(new Vector3(x, y, z), mode);
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			AddForce(transform.rotation * force, mode);
		}

		public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
		{
			AddRelativeForce(new Vector3(x, y, z), mode);
		}

		// Torques in Force and Impulse mode take the inertia as mass times the identity (no inertia tensor).
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			_sleeping = false;
			switch (mode)
			{
				case ForceMode.Force: angularRate += torque / mass; break;
				case ForceMode.Acceleration: angularRate += torque; break;
				case ForceMode.Impulse: angularChange += torque / mass; break;
				case ForceMode.VelocityChange: angularChange += torque; break;
			}
		}

		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			AddTorque(transform.rotation * torque, mode);
		}

		public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force)
		{
			AddRelativeTorque(new Vector3(x, y, z), mode);
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - transform.TransformPoint(centerOfMass), force), mode);
		}

		public void MovePosition(Vector3 position)
		{
			hasPendingPosition = true;
			pendingPosition = position;
			_sleeping = false;
		}

		public void MoveRotation(Quaternion rot)
		{
			hasPendingRotation = true;
			pendingRotation = rot;
			_sleeping = false;
		}

		// A sleeping body keeps still (no gravity either) until a force, a velocity or a move wakes it.
		public void Sleep()
		{
			_sleeping = true;
			_velocity = Vector3.zero;
			_angularVelocity = Vector3.zero;
			ClearAccumulators();
		}

		internal void ClearAccumulators()
		{
			linearRate = linearChange = angularRate = angularChange = Vector3.zero;
		}

		/// <summary>
		/// Has no contact response, so bodies pass through colliders, unlike in Unity.
		/// </summary>
		internal void Integrate(float dt, Vector3 gravity)
		{
			Transform t = transform;
			if (hasPendingPosition) { t.position = pendingPosition; hasPendingPosition = false; }
			if (hasPendingRotation) { t.rotation = pendingRotation; hasPendingRotation = false; }
			if (_isKinematic || _sleeping)
			{
				ClearAccumulators();
				return;
			}
			Vector3 rate = linearRate;
			if (useGravity) rate += gravity;
			_velocity += rate * dt + linearChange;
			_velocity *= Math.Max(0f, 1f - drag * dt);
			_angularVelocity += angularRate * dt + angularChange;
			_angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
			float w = _angularVelocity.magnitude;
			if (w > MaxAngularVelocity)
			{
				_angularVelocity *= MaxAngularVelocity / w;
				w = MaxAngularVelocity;
			}
			ClearAccumulators();
			t.position = t.position + _velocity * dt;
			if (w > 0f) t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, _angularVelocity / w) * t.rotation;
		}
	}
}
