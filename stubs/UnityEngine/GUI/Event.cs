// Stand-in for the engine's Event, written from the scripts' calls: the frame loop runs OnGUI once per frame, as a repaint.
namespace UnityEngine
{
public class Event
{
	public EventType type;

	// Set by GUIRecorder for the OnGUI pass; null outside it.
	public static Event current { get; internal set; }
}
}
