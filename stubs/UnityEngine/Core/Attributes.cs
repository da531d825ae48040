// Stand-in for Unity's inspector and start-up attributes, written from the scripts' declarations.
using System;

namespace UnityEngine
{
	public abstract class PropertyAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : PropertyAttribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : PropertyAttribute
	{
		public RangeAttribute(float min, float max) { }
	}

	// AddComponent adds the named components first when they are missing.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_Type0;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class SelectionBaseAttribute : Attribute { }

	// FrameLoop.Start runs these static methods once, before the first scene.
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}
