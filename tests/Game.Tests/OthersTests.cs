using System.IO;
using UnityEngine;
using Xunit;

public class OthersTests : GameTest
{
	[Fact]
	public void OpeningRunsThroughItsSlideThenSavesAndShowsTitle()
	{
		Start("Opening");
		FrameLoop.RunSeconds(4f);
		Assert.Equal("Opening", Application.loadedLevelName);

		// The slide's 3 s term, then 2 s of BGM fade-out.
		FrameLoop.RunSeconds(1f);
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.Equal("> Arcade mode", GUIRecorder.Lines[0]);
		Assert.True(File.Exists("Save/SaveData.dat"));
	}

	[Fact]
	public void MissileKeySkipsTheOpeningSlide()
	{
		Start("Opening");
		Press(KeyCode.Z);
		FrameLoop.RunSeconds(2f);
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void QuitFromTitleSavesTheWindowSizeForTheNextStart()
	{
		Start("Title");
		UnityEngine.Screen.SetResolution(1600, 900, false);
		Press(KeyCode.UpArrow);
		Assert.Equal("> Quit game", Focused);
		Press(KeyCode.Return);
		Assert.True(FrameLoop.QuitRequested);
		FrameLoop.Shutdown();

		// The next start reads the save and opens the window at that size.
		Restart();
		Start("Title");
		Assert.Equal((1600, 900), (UnityEngine.Screen.width, UnityEngine.Screen.height));
	}

	// A windowed screen narrower than 3:2 is widened to 3:2 at its height, or, past the monitor (1920x1080 here),
	// fitted to the monitor's width or height; a full screen is left as it is.
	[Fact]
	public void WindowIsKeptAtLeastThreeToTwo()
	{
		Start("Title");
		(int w, int h, int expectedW, int expectedH)[] cases =
		{
			(1280, 960, 1440, 960),
			(1280, 720, 1280, 720),
			(1000, 1300, 1920, 1280),
			(800, 1200, 1620, 1080),
			(1000, 721, 1082, 721),
		};
		foreach (var c in cases)
		{
			UnityEngine.Screen.SetResolution(c.w, c.h, false);
			FrameLoop.Step();
			Assert.Equal((c.expectedW, c.expectedH), (UnityEngine.Screen.width, UnityEngine.Screen.height));
		}
		UnityEngine.Screen.SetResolution(1280, 1024, true);
		FrameLoop.Step();
		Assert.Equal((1280, 1024), (UnityEngine.Screen.width, UnityEngine.Screen.height));
	}

	[Fact]
	public void SteamServerMissingSceneQuitsOnAnyKey()
	{
		Start("SteamServerMissing");
		Assert.False(FrameLoop.QuitRequested);
		Press(KeyCode.A);
		Assert.True(FrameLoop.QuitRequested);
	}
}
