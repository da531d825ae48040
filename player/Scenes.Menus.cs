// The Option scene: OptionScript drives it and adds every settings sub-menu itself.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterMenus()
	{
		FrameLoop.Scenes["Option"] = () => Root("Option", typeof(OptionScript));
	}
}
