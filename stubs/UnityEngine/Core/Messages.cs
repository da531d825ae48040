// Stand-in for Unity's script messages (Awake, Update, SendMessage ...), written from the scripts' calls.
// One method per name and component: the most-derived declaration of any access, found once per type.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		internal sealed class TypeMessages
		{
			public MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable, OnDestroy, OnApplicationQuit;
		}

		static readonly Dictionary<Type, TypeMessages> s_Types = new Dictionary<Type, TypeMessages>();
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly Dictionary<MethodInfo, bool> s_TakesValue = new Dictionary<MethodInfo, bool>();

		internal static TypeMessages Of(Type type)
		{
			TypeMessages tm;
			if (s_Types.TryGetValue(type, out tm)) return tm;
			tm = new TypeMessages
			{
				Awake = Life(type, "Awake"),
				OnEnable = Life(type, "OnEnable"),
				Start = Life(type, "Start"),
				FixedUpdate = Life(type, "FixedUpdate"),
				Update = Life(type, "Update"),
				LateUpdate = Life(type, "LateUpdate"),
				OnGUI = Life(type, "OnGUI"),
				OnDisable = Life(type, "OnDisable"),
				OnDestroy = Life(type, "OnDestroy"),
				OnApplicationQuit = Life(type, "OnApplicationQuit"),
			};
			s_Types[type] = tm;
			return tm;
		}

		static bool IsCoreBase(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
				|| t == typeof(ScriptableObject) || t == typeof(object);
		}

		// The methods of that name (at most one parameter) declared by the most-derived type that declares any.
		static MethodInfo[] Declared(Type type, string name)
		{
			MethodInfo[] found;
			if (s_Methods.TryGetValue((type, name), out found)) return found;
			found = new MethodInfo[0];
			for (Type t = type; t != null && !IsCoreBase(t); t = t.BaseType)
			{
				List<MethodInfo> list = new List<MethodInfo>();
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
				if (list.Count > 0)
				{
					list.Sort((a, b) => a.GetParameters().Length - b.GetParameters().Length);
					found = list.ToArray();
					break;
				}
			}
			s_Methods[(type, name)] = found;
			return found;
		}

		// A life-cycle message takes no parameters.
		static MethodInfo Life(Type type, string name)
		{
			MethodInfo m = Find(type, name, false);
			return m != null && m.GetParameters().Length == 0 ? m : null;
		}

		internal static MethodInfo Find(Type type, string name, bool withValue)
		{
			MethodInfo[] ms = Declared(type, name);
			if (ms.Length == 0) return null;
			if (withValue) return ms[ms.Length - 1];
			return ms[0];
		}

		// Calls the method; an exception is logged and ends only this call.
		internal static void Call(Object target, MethodInfo method, object value)
		{
			if (method == null) return;
			bool takesValue;
			if (!s_TakesValue.TryGetValue(method, out takesValue))
				s_TakesValue[method] = takesValue = method.GetParameters().Length == 1;
			object[] args = takesValue ? new object[] { value } : null;
			try
			{
				method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		// SendMessage: every component of the object that has the method gets it.
		internal static bool SendToObject(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c.m_Destroyed) continue;
				MethodInfo m = Find(c.GetType(), name, value != null);
				if (m == null) continue;
				received = true;
				Call(c, m, value);
			}
			return received;
		}
	}
}
