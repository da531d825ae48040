// Stand-in for Unity's physics queries (Physics, Ray, RaycastHit, LayerMask) and collision records, written from the scripts' calls.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Each query tests a probe shape against what PhysicsWorld.LiveShapes yields for the mask; the
	/// casts sweep a zero-radius sphere, a sphere or a capsule along the normalized direction,
	/// giving at most one hit per yielded shape, and a zero direction gives none.
	/// </summary>
	public static class Physics
	{
		internal const int IgnoreRaycastLayer = 1 << 2;
		internal const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		internal static readonly Vector3 DefaultGravity = new Vector3(0f, -0.981f, 0f);

		// The world is at a tenth of real size, so gravity is a tenth of 9.81.
		public static Vector3 gravity = DefaultGravity;

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers)
		{
			PhysicsShape probe = PhysicsShape.Sphere(position, radius);
			List<Collider> result = new List<Collider>();
			foreach (KeyValuePair<Collider, PhysicsShape> c in PhysicsWorld.LiveShapes(layerMask))
			{
				if (PhysicsShape.Overlap(probe, c.Value)) result.Add(c.Key);
			}
			return result.ToArray();
		}

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Sweep(PhysicsShape.Sphere(ray.origin, 0f), ray.direction, maxDistance, layerMask);
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Sweep(PhysicsShape.Sphere(origin, 0f), direction, maxDistance, layerMask);
		}

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Sweep(PhysicsShape.Sphere(origin, radius), direction, maxDistance, layerMask);
		}

		public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Sweep(PhysicsShape.Capsule(point1, point2, radius), direction, maxDistance, layerMask);
		}

		static RaycastHit[] Sweep(PhysicsShape moving, Vector3 direction, float maxDistance, int layerMask)
		{
			List<RaycastHit> result = new List<RaycastHit>();
			D3 dir = new D3(direction);
			double len = dir.Length;
			if (len <= 0) return result.ToArray();
			dir = dir * (1 / len);
			foreach (KeyValuePair<Collider, PhysicsShape> c in PhysicsWorld.LiveShapes(layerMask))
			{
				double distance;
				D3 point, normal;
				bool startOverlap;
				if (!PhysicsShape.Sweep(moving, dir, maxDistance, c.Value, out distance, out point, out normal, out startOverlap)) continue;
				RaycastHit hit = new RaycastHit();
				hit.m_Collider = c.Key;
				hit.m_Distance = (float)distance;
				hit.m_Point = startOverlap ? Vector3.zero : point.ToVector3();
				result.Add(hit);
			}
			return result.ToArray();
		}
	}

	public struct Ray
	{
		Vector3 m_Origin, m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get { return m_Origin; } }
		public Vector3 direction { get { return m_Direction; } }
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal Vector3 m_Point;
		internal float m_Distance;

		public Collider collider { get { return m_Collider; } }
		/// <summary>
		/// Always the collider's own transform, whereas Unity gives the transform of the collider's
		/// attached Rigidbody when there is one.
		/// </summary>
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
		public Vector3 point { get { return m_Point; } }
		public float distance { get { return m_Distance; } }
	}

	public struct LayerMask
	{
		/// <summary>
		/// Layer names come from this fixed table, whereas Unity reads them from the project's
		/// layer settings.
		/// </summary>
		static readonly string[] names = new string[32];

		static LayerMask()
		{
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
			names[8] = "Radar";
			names[9] = "HUD";
			names[10] = "Player";
			names[11] = "Ghost";
			names[12] = "Mission";
			names[13] = "Event";
		}

		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < names.Length; i++)
			{
				if (names[i] != null && names[i] == layerName) return i;
			}
			return -1;
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string name in layerNames)
			{
				int layer = NameToLayer(name);
				if (layer != -1) mask |= 1 << layer;
			}
			return mask;
		}
	}

	public struct ContactPoint
	{
		public Vector3 normal { get; }
	}

	// Only declared by the scripts' collision handlers: nothing here makes contacts.
	public class Collision
	{
		public Collider collider { get; }
		public Vector3 relativeVelocity { get; }
		public ContactPoint[] contacts { get; } = new ContactPoint[0];

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}
}
