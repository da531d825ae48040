// Stand-in for Unity's Light and LightShadows, written from the scripts' calls: a light that holds its values.
namespace UnityEngine
{
	public enum LightShadows
	{
		None = 0,
	}

	public class Light : Behaviour
	{
		public LightShadows shadows = LightShadows.None;
		public float intensity = 1f;
		public float range = 10f;
	}
}
