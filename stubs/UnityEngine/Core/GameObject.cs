// Stand-in for Unity's GameObject (active flags, components, finding, messages), written from the scripts' calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroy;
		// A prefab loaded by Resources: no messages, not in the scene.
		internal bool m_IsAsset;
		Transform m_Transform;

		public string tag = "Untagged";
		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			m_Name = name;
			m_IsAsset = Engine.BuildingAsset > 0;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Engine.RegisterGameObject(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!m_ActiveSelf) return false;
				Transform p = m_Transform.m_Parent;
				return p == null || p.m_GameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || m_Destroyed) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			bool now = activeInHierarchy;
			if (was != now) Engine.ActiveChanged(this, now);
		}

		// ---- components ----

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && c.GetType().Name == type) return c;
			return null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return ToArray<T>(Collect(typeof(T), true, false, includeInactive));
		}

		public T GetComponentInParent<T>()
		{
			List<Component> all = Collect(typeof(T), false, true, false);
			return all.Count > 0 ? (T)(object)all[0] : default(T);
		}

		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }

		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			return ToArray<T>(Collect(typeof(T), false, true, includeInactive));
		}

		// Self first; then children depth first in sibling order, or the parents upwards.
		internal List<Component> Collect(Type type, bool children, bool parents, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInto(found, type, children, includeInactive);
			if (parents)
			{
				for (Transform p = m_Transform.m_Parent; p != null; p = p.m_Parent)
					p.m_GameObject.CollectInto(found, type, false, includeInactive);
			}
			return found;
		}

		void CollectInto(List<Component> found, Type type, bool children, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) found.Add(c);
			if (children)
				foreach (Transform child in m_Transform.m_Children)
					child.m_GameObject.CollectInto(found, type, true, includeInactive);
		}

		static T[] ToArray<T>(List<Component> list)
		{
			T[] arr = new T[list.Count];
			for (int i = 0; i < arr.Length; i++) arr[i] = (T)(object)list[i];
			return arr;
		}

		// ---- messages ----

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy) received = Messages.SendToObject(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			bool received = Broadcast(this, methodName, null);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		static bool Broadcast(GameObject go, string methodName, object parameter)
		{
			if (go.m_Destroyed || !go.activeInHierarchy) return false;
			bool received = Messages.SendToObject(go, methodName, parameter);
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				received |= Broadcast(child.m_GameObject, methodName, parameter);
			return received;
		}

		// ---- finding ----

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.m_Name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}
}
