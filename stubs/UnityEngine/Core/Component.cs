// Stand-in for Unity's Component, Behaviour and MonoBehaviour, written from the scripts' calls.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		// Life-cycle state kept by the frame loop.
		internal bool m_Awoken, m_Started, m_OnEnabled;
		internal Messages.TypeMessages m_Messages;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject == null ? null : m_GameObject.transform; } }

		internal override string GetName() { return m_GameObject == null ? m_Name : m_GameObject.name; }
		internal override void SetName(string value) { if (m_GameObject == null) m_Name = value; else m_GameObject.name = value; }

		internal override bool IsDead { get { return m_Destroyed || (m_GameObject != null && m_GameObject.m_Destroyed); } }

		// Enabled and on an object active in the hierarchy.
		internal bool IsRunning
		{
			get
			{
				if (m_Destroyed || m_GameObject == null || !m_GameObject.activeInHierarchy) return false;
				Behaviour b = this as Behaviour;
				return b == null || b.m_Enabled;
			}
		}

		/// <summary>
		/// These forward even after the component is destroyed, where Unity throws
		/// MissingReferenceException for a destroyed component.
		/// </summary>
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
		public T[] GetComponentsInParent<T>() { return m_GameObject.GetComponentsInParent<T>(); }

		public void BroadcastMessage(string methodName, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, options); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }

		public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, routine); }

		public static void print(object message) { Debug.Log(message); }
	}
}
