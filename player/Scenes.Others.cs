// The start's scene table, other scenes: the opening (SlideManager), Account, Records and SteamServerMissing.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterOthers()
	{
		// The slides themselves are scene content (not written): one empty slide, with the default term and fades,
		// is the least the SlideManager needs to run through to Title; the missile key skips it.
		FrameLoop.Scenes["Opening"] = () =>
		{
			SlideManager slides = Root("Opening", typeof(SlideManager)).GetComponent<SlideManager>();
			slides.pageSkipByInput = true;
			slides.slideList = new List<SlideManager.Slide> { new SlideManager.Slide { slideContentsList = new List<SlideManager.SlideContent>() } };
		};
		FrameLoop.Scenes["Account"] = () => Root("Account", typeof(AccountScript));
		FrameLoop.Scenes["Records"] = () => Root("Records", typeof(RecordScript));
		FrameLoop.Scenes["SteamServerMissing"] = () => Root("SteamServerMissing", typeof(SteamServerMissingScene));
	}
}
