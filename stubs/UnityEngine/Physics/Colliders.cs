// Stand-in for Unity's colliders and physic material, written from the scripts' calls.
using System;

namespace UnityEngine
{
	public enum PhysicMaterialCombine { Average, Minimum }

	public class PhysicMaterial : Object
	{
		public float bounciness;
		public float dynamicFriction = 0.6f;
		public float staticFriction = 0.6f;
		public PhysicMaterialCombine frictionCombine;
		public PhysicMaterialCombine bounceCombine;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;

		// The body the collider belongs to: on its own object or the nearest one up the parents.
		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		// The world shape, or null for a collider with no shape of its own.
		internal virtual PhysicsShape GetShape() { return null; }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override PhysicsShape GetShape()
		{
			Vector3 s = transform.lossyScale;
			float scale = Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			return PhysicsShape.Sphere(transform.TransformPoint(center), Math.Abs(radius) * scale);
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		// The axis of the capsule: 0 x, 1 y, 2 z.
		public int direction = 1;

		internal override PhysicsShape GetShape()
		{
			Vector3 s = transform.lossyScale;
			float ax = Math.Abs(s.x), ay = Math.Abs(s.y), az = Math.Abs(s.z);
			Vector3 axis;
			float axisScale, radiusScale;
			if (direction == 0) { axis = Vector3.right; axisScale = ax; radiusScale = Math.Max(ay, az); }
			else if (direction == 2) { axis = Vector3.forward; axisScale = az; radiusScale = Math.Max(ax, ay); }
			else { axis = Vector3.up; axisScale = ay; radiusScale = Math.Max(ax, az); }
			float r = Math.Abs(radius) * radiusScale;
			float half = Math.Max(0f, Math.Abs(height) * axisScale * 0.5f - r);
			Vector3 c = transform.TransformPoint(center);
			Vector3 dir = (transform.rotation * axis) * half;
			return PhysicsShape.Capsule(c - dir, c + dir, r);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override PhysicsShape GetShape()
		{
			Vector3 s = transform.lossyScale;
			Quaternion rot = transform.rotation;
			return PhysicsShape.Box(transform.TransformPoint(center), rot * Vector3.right, rot * Vector3.up, rot * Vector3.forward,
				Math.Abs(size.x * s.x) * 0.5f, Math.Abs(size.y * s.y) * 0.5f, Math.Abs(size.z * s.z) * 0.5f);
		}
	}

	// Holds its values only: there is no wheel simulation here.
	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
	}
}
