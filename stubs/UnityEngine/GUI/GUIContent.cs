// Stand-in for the engine's GUIContent, written from the scripts' calls.
namespace UnityEngine
{
public class GUIContent
{
	public string text = "";

	public GUIContent(string text, string tooltip)
	{
		this.text = text;
	}

	public GUIContent(string text, Texture image, string tooltip)
	{
		this.text = text;
	}
}
}
