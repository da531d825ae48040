// Stand-in for Unity's Texture and Texture2D, written from the scripts' calls: named images with a size and no pixels (the art is not here).
namespace UnityEngine
{
	public class Texture : Object
	{
		protected Texture()
		{
		}
	}

	public class Texture2D : Texture
	{
		readonly int textureWidth;
		readonly int textureHeight;

		public Texture2D(int width, int height)
		{
			textureWidth = width;
			textureHeight = height;
		}

		public int width { get { return textureWidth; } }

		public int height { get { return textureHeight; } }
	}
}
