// Stand-in for Unity's Instantiate, written from the scripts' calls.
// A deep copy of the hierarchy and its components. Game scripts copy their serialized fields (public or
// [SerializeField], not [NonSerialized]); other fields keep their initializers. Engine components copy all their
// instance fields. References to objects inside the copied hierarchy are pointed at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly s_Engine = typeof(Object).Assembly;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if (source == null && original is Component) source = ((Component)original).gameObject;
			if (source == null) return ClonePlain(original);

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> pairs = new List<Component>();
			GameObject copy = CopyTree(source, null, map, pairs);
			for (int i = 0; i < pairs.Count; i += 2) CopyComponent(pairs[i], pairs[i + 1], map);

			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			if (!copy.m_IsAsset && copy.activeInHierarchy) Engine.Activate(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> pairs)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.isStatic = source.isStatic;
			go.m_ActiveSelf = source.m_ActiveSelf;
			map[source] = go;
			Transform t = go.transform;
			if (parent != null)
			{
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}
			foreach (Component c in source.m_Components)
			{
				if (c.m_Destroyed) continue;
				Component n = c is Transform ? t : (Component)Activator.CreateInstance(c.GetType(), true);
				if (n != t)
				{
					n.m_GameObject = go;
					go.m_Components.Add(n);
					Engine.ComponentCloned(n);
				}
				map[c] = n;
				pairs.Add(c);
				pairs.Add(n);
			}
			foreach (Transform child in source.transform.m_Children)
				CopyTree(child.m_GameObject, t, map, pairs);
			return go;
		}

		static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
		{
			Transform st = src as Transform;
			if (st != null)
			{
				Transform dt = (Transform)dst;
				dt.localPosition = st.localPosition;
				dt.localRotation = st.localRotation;
				dt.localScale = st.localScale;
				return;
			}
			if (src is Behaviour) ((Behaviour)dst).m_Enabled = ((Behaviour)src).m_Enabled;
			CopyFields(src, dst, src.GetType(), map, 0);
		}

		static bool IsCoreBase(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
				|| t == typeof(ScriptableObject) || t == typeof(object) || t == typeof(ValueType);
		}

		static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
		{
			bool engine = type.Assembly == s_Engine;
			for (Type t = type; t != null && !IsCoreBase(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					if (!engine && !IsSerialized(f)) continue;
					object value;
					if (CopyValue(f.GetValue(src), engine, map, depth, out value)) f.SetValue(dst, value);
				}
			}
		}

		static bool IsFramework(Type t) { return t.Namespace != null && t.Namespace.StartsWith("System"); }

		// Fields the game's serialization would keep.
		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
			return IsSerializableType(f.FieldType, true);
		}

		static bool IsSerializableType(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return allowCollection && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), false);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return allowCollection && IsSerializableType(t.GetGenericArguments()[0], false);
			if (t.Assembly == s_Engine) return !t.IsInterface && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t);
			if (IsFramework(t) || t.IsAbstract || t.IsInterface || t.IsGenericType) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		// Returns false when the field is to keep what the new object's constructor gave it.
		static bool CopyValue(object v, bool engine, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = v;
			if (v == null) return true;
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				if (map.TryGetValue(o, out mapped)) result = mapped;
				return true;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return true;
			// Past nesting depth 8 the original instance is shared with the copy, whereas Unity's
			// serializer copies plain serializable classes by value and never shares them between
			// objects.
			if (depth > 8) return true;
			if (t.IsArray)
			{
				Array a = (Array)v;
				if (a.Rank != 1) { result = a.Clone(); return true; }
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object item;
					CopyValue(a.GetValue(i), engine, map, depth + 1, out item);
					n.SetValue(item, i);
				}
				result = n;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)v;
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in l)
				{
					object item;
					CopyValue(e, engine, map, depth + 1, out item);
					n.Add(item);
				}
				result = n;
				return true;
			}
			if (t.Assembly == s_Engine && t.IsValueType) return true;
			if (IsFramework(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.Assembly != s_Engine && !t.IsDefined(typeof(SerializableAttribute), false)) return false;
			object copy = t.IsValueType || t.GetConstructor(Type.EmptyTypes) == null
				? RuntimeHelpers.GetUninitializedObject(t)
				: Activator.CreateInstance(t, true);
			CopyFields(v, copy, t, map, depth + 1);
			result = copy;
			return true;
		}

		// Objects that are not part of a hierarchy (materials, ScriptableObjects ...): a field copy.
		static Object ClonePlain(Object original)
		{
			Type t = original.GetType();
			Object copy;
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				copy = (Object)Activator.CreateInstance(t, true);
			}
			else
			{
				copy = (Object)RuntimeHelpers.GetUninitializedObject(t);
				copy.AssignNewId();
				if (copy is ScriptableObject) Engine.RegisterScriptable((ScriptableObject)copy);
			}
			CopyFields(original, copy, t, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), 0);
			copy.name = original.name + "(Clone)";
			ScriptableObject so = copy as ScriptableObject;
			if (so != null) ScriptableObject.Wake(so);
			return copy;
		}
	}
}
