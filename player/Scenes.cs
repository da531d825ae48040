// The start's scene table: for each scene name the game loads, the root objects with the scripts that drive it and
// the inspector values the code needs to move on. Nothing else of a scene (terrain, models, art) is written.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		FrameLoop.Scenes["Title"] = () => Root("Title", typeof(LogoScript), typeof(TitleScript));
		RegisterMenus();
		RegisterAchievements();
		RegisterArcade();
		RegisterMissions();
		RegisterReplay();
		RegisterOthers();
	}

	static partial void RegisterMenus();
	static partial void RegisterAchievements();
	static partial void RegisterArcade();
	static partial void RegisterMissions();
	static partial void RegisterReplay();
	static partial void RegisterOthers();

	static GameObject Root(string name, params System.Type[] scripts)
	{
		GameObject root = new GameObject(name);
		foreach (System.Type script in scripts) root.AddComponent(script);
		return root;
	}
}
