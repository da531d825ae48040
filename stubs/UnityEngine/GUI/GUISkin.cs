// Stand-in for the engine's GUISkin, written from the scripts' calls: a set of mutable styles (a skin asset may be loaded as JSON).
namespace UnityEngine
{
public class GUISkin : ScriptableObject
{
	public GUIStyle box { get; set; } = new GUIStyle();
	public GUIStyle label { get; set; } = new GUIStyle();
	public GUIStyle textField { get; set; } = new GUIStyle();
	public GUIStyle button { get; set; } = new GUIStyle();
	public GUIStyle horizontalSlider { get; set; } = new GUIStyle();
	public GUIStyle horizontalSliderThumb { get; set; } = new GUIStyle();
	public GUIStyle verticalScrollbar { get; set; } = new GUIStyle();
	public GUIStyle verticalScrollbarThumb { get; set; } = new GUIStyle();
}
}
