// Stand-in for the engine's IMGUI enums (TextAnchor, FontStyle, ScaleMode, EventType), written from the scripts' calls.
namespace UnityEngine
{
public enum TextAnchor
{
	UpperLeft,
	UpperCenter,
	UpperRight,
	MiddleLeft,
	MiddleCenter,
	MiddleRight,
	LowerRight
}

public enum FontStyle
{
	Normal,
	Bold
}

public enum ScaleMode
{
	StretchToFill
}

public enum EventType
{
	Repaint
}
}
