// Stand-in for Unity's Graphics and Gizmos, written from the scripts' calls: nothing is drawn here, so the draw calls do nothing.
namespace UnityEngine
{
	public static class Graphics
	{
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer)
		{
		}

		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color)
		{
		}
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawIcon(Vector3 center, string name, bool allowScaling)
		{
		}
	}
}
