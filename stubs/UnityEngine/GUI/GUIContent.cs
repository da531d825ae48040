// Stand-in for the engine's GUIContent, written from the scripts' calls.
namespace UnityEngine
{
public class GUIContent
{
	public string text = "";
	public Texture image;
	public string tooltip = "";

	public GUIContent(string text, string tooltip)
	{
		this.text = text;
		this.tooltip = tooltip;
	}

	public GUIContent(string text, Texture image, string tooltip)
	{
		this.text = text;
		this.image = image;
		this.tooltip = tooltip;
	}
}
}
