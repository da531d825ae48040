// The achievements viewer's scene: its root with the viewer script (SteamAchievement, an AchievementViewer).
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterAchievements()
	{
		FrameLoop.Scenes["SteamAchievement"] = () => Root("SteamAchievement", typeof(SteamAchievement));
	}
}
