// Stand-in for the engine's GUISkin, written from the scripts' calls: a set of mutable styles.
namespace UnityEngine
{
public class GUISkin : ScriptableObject
{
	public GUIStyle box { get; } = new GUIStyle();
	public GUIStyle label { get; } = new GUIStyle();
	public GUIStyle button { get; } = new GUIStyle();
	public GUIStyle horizontalSlider { get; } = new GUIStyle();
	public GUIStyle horizontalSliderThumb { get; } = new GUIStyle();
	public GUIStyle verticalScrollbar { get; } = new GUIStyle();
	public GUIStyle verticalScrollbarThumb { get; } = new GUIStyle();
}
}
