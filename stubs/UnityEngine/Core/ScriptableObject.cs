// Stand-in for Unity's ScriptableObject, written from the scripts' calls: CreateInstance runs Awake and OnEnable.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public ScriptableObject()
		{
			Engine.RegisterScriptable(this);
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			Wake(so);
			return so;
		}

		internal static void Wake(ScriptableObject so)
		{
			Messages.Call(so, Messages.Of(so.GetType()).Awake, null);
			Messages.Call(so, Messages.Of(so.GetType()).OnEnable, null);
		}
	}
}
