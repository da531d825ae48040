using System.IO;
using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
	[Fact]
	public void Explore()
	{
		Start("Title");
		FrameLoop.Scenes["AchievementArcade"] = () =>
		{
			GameObject root = new GameObject("Arcade");
			root.AddComponent<ArcadeMissionScript>();
			root.AddComponent<ArcadeUI>();
			new GameObject("Player").tag = "Player";
		};
		FrameLoop.Start("AchievementArcade");
		FrameLoop.RunSeconds(1f);
		Assert.True(Common.achievementManager.GetAchievementState("ANTI_AIR_FIRST"));
	}
}
