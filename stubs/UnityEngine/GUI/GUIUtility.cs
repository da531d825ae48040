// Stand-in for the engine's GUIUtility, written from the scripts' calls.
namespace UnityEngine
{
public static class GUIUtility
{
	// Rotates what is drawn after it; nothing is drawn here, so there is nothing to turn.
	public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
	{
	}
}
}
