// The achievements viewer's scene: its root with the viewer script (SteamAchievement, an AchievementViewer) and the
// row height its scrolling counts in (0 would keep a long list from scrolling to its last rows).
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterAchievements()
	{
		FrameLoop.Scenes["SteamAchievement"] = () => new GameObject("SteamAchievement").AddComponent<SteamAchievement>().buttonSize = 40;
	}
}
