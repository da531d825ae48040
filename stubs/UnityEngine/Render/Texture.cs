// Stand-in for Unity's Texture and Texture2D, written from the scripts' calls: named images with no pixels (the art is not here).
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
	}
}
