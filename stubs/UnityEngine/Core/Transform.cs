// Stand-in for Unity's Transform (tree, local/world pose, Euler angles, directions), written from the scripts' calls.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}

	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition = Vector3.zero;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		internal Transform() { }

		// ---- local pose ----

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value.normalized; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); }
		}

		// ---- world pose ----

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = (m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value).normalized; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		// World scale as the product of the local scales (rotation skew ignored).
		public Vector3 lossyScale
		{
			get { return m_Parent == null ? m_LocalScale : Mul(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
			set { rotation = FromTo(Vector3.up, value); }
		}

		// ---- hierarchy ----

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == m_Parent) return;
			for (Transform p = parent; p != null; p = p.m_Parent)
				if (p == this) return;
			GameObject go = m_GameObject;
			bool was = go.activeInHierarchy;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = parent;
			if (parent != null) parent.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				m_LocalScale = parent == null ? scale : Div(scale, parent.lossyScale);
			}
			bool now = go.activeInHierarchy;
			// Beyond the active-state change, no message is sent when the parent changes, unlike
			// Unity, which sends OnTransformParentChanged to the moved object and
			// OnTransformChildrenChanged to the parents.
			if (was != now) Engine.ActiveChanged(go, now);
		}

		public int childCount { get { return m_Children.Count; } }

		/// <summary>
		/// An index outside 0 to childCount - 1 throws the list's ArgumentOutOfRangeException here,
		/// where Unity throws a UnityException for a child out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return m_Children[index]; }

		// Each path segment names a direct child.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.m_Children)
					if (c.m_GameObject.m_Name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		// ---- maths ----

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = m_LocalRotation * Mul(m_LocalScale, p) + m_LocalPosition;
			return m_Parent == null ? v : m_Parent.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(m_LocalRotation) * (v - m_LocalPosition), m_LocalScale);
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) localRotation = m_LocalRotation * q;
			else rotation = q * rotation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) { Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo); }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			if (relativeTo == Space.Self) position = position + TransformDirection(translation);
			else position = position + translation;
		}

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude < 1e-12f) return;
			rotation = Quaternion.LookRotation(dir, worldUp);
		}

		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		static Vector3 Div(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}

		// The shortest rotation taking one direction onto another.
		static Quaternion FromTo(Vector3 from, Vector3 to)
		{
			Vector3 axis = Vector3.Cross(from, to);
			float angle = Vector3.Angle(from, to);
			if (axis.sqrMagnitude < 1e-12f)
				return angle < 90f ? Quaternion.identity : Quaternion.AngleAxis(180f, Vector3.right);
			return Quaternion.AngleAxis(angle, axis.normalized);
		}
	}
}
