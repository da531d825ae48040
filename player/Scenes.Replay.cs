// The start's scene table, replay side: the replay viewer (ReplayViewerManager), which lists the saved replays and plays
// the chosen one in its recorded mission scene.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterReplay()
	{
		FrameLoop.Scenes["ReplayViewer"] = () => Root("ReplayViewer", typeof(ReplayViewerManager));
	}
}
