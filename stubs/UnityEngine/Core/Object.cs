// Stand-in for Unity's Object (null rules, Instantiate, Destroy, finding), written from the scripts' calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags
	{
		DontSave = 52
	}

	public class Object
	{
		static int s_NextId;

		internal string m_Name = "";
		internal bool m_Destroyed;
		// Set while its OnDisable/OnDestroy messages run, so a second Destroy does nothing.
		internal bool m_Dying;
		int m_InstanceId;

		public HideFlags hideFlags { get; set; }

		public Object()
		{
			m_InstanceId = ++s_NextId;
		}

		internal static void ResetIds() { s_NextId = 0; }

		// For a copy made without running a constructor.
		internal void AssignNewId() { m_InstanceId = ++s_NextId; }

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value; }

		// A destroyed object, or a component whose GameObject is destroyed.
		internal virtual bool IsDead { get { return m_Destroyed; } }

		public int GetInstanceID() { return m_InstanceId; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.IsDead; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other)
		{
			if (other == null) return IsDead;
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() { return m_InstanceId; }

		public override string ToString() { return GetName() + " (" + GetType().FullName + ")"; }

		// ---- Destroy ----

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (IsNull(obj)) return;
			Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (IsNull(target)) return;
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go != null) go.m_DontDestroy = true;
		}

		// ---- Instantiate ----

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original, null, null);
		}

		// ---- Finding (scene objects active in the hierarchy only) ----

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = Engine.FindObjects(type, false);
			Array arr = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return (T[])FindObjectsOfType(typeof(T));
		}
	}
}
