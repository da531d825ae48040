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
	public class SpaceAttribute : PropertyAttribute
	{
		public readonly float height;

		public SpaceAttribute() { height = 8f; }
		public SpaceAttribute(float height) { this.height = height; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : PropertyAttribute
	{
		public readonly float min;
		public readonly float max;

		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}

	// AddComponent adds the named components first when they are missing.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_Type0, m_Type1, m_Type2;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
		{
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
			m_Type2 = requiredComponent3;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class SelectionBaseAttribute : Attribute { }

	// FrameLoop.Start runs these static methods once, before the first scene.
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}
