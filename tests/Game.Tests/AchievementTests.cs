using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
	// A mission scene's root (its script makes the mission's kill counters at Start); then the player downs three
	// enemy planes within a minute, each kill counted as DynamicObject counts the player's kill of a plane.
	static void DownThreePlanesInAMinute()
	{
		FrameLoop.Scenes["AchievementMission"] = () => new GameObject("Mission").AddComponent<TempRoot>();
		FrameLoop.Start("AchievementMission");
		for (int i = 0; i < 3; i++)
		{
			FrameLoop.RunSeconds(1f);
			ScriptFunction.AddKillAirplaneCount();
		}
	}

	// Title ▸ Achievements.
	static void OpenViewer()
	{
		Start("Title");
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
	}

	static void BackToTitle()
	{
		Press(KeyCode.DownArrow);
		Assert.Equal("> Back to title", Focused);
		Press(KeyCode.Return);
		Assert.Equal("> Arcade mode", GUIRecorder.Lines[0]);
	}

	[Fact]
	public void ViewerListsTheUnlockedAchievementsAlsoAfterARestart()
	{
		OpenViewer();
		Assert.Equal(new[] { "> No achievements unlocked", "  Back to title", "  No achievements unlocked" }, GUIRecorder.Lines);
		BackToTitle();

		DownThreePlanesInAMinute();
		OpenViewer();
		Assert.Equal(new[] { "> Lightning Speed:  unlocked", "  Back to title" }, GUIRecorder.Lines.Take(2));
		BackToTitle();

		// Back saved the account's achievement table: it loads back from the file with its flags.
		SaveLoad.Load();
		Common.MyAccount.achievementTable.Apply();
		Dictionary<string, bool> table = Common.MyAccount.achievementTable.GetTable();
		Assert.Equal(97, table.Count);
		Assert.True(table["1Min3Plane"]);
		Assert.False(table["TODAY_ACE"]);

		Restart();
		OpenViewer();
		Assert.Equal("> Lightning Speed:  unlocked", GUIRecorder.Lines[0]);
	}

	[Fact]
	public void KillsUnlockAndCountAndBothLastToTheNextStart()
	{
		Start("Title");
		DownThreePlanesInAMinute();
		Assert.True(Common.achievementManager.GetAchievementState("1Min3Plane"));

		Restart();
		Start("Title");
		int planes = 0;
		Assert.True(Common.achievementManager.GetAchievementState("1Min3Plane"));
		Assert.True(Common.achievementManager.StatusGetInt("T_KillPlaneCnt", ref planes));
		Assert.Equal(3, planes);
	}

	[Fact]
	public void CompletionIsUnlockedWithTheLastOfTheOthersAndTheFullListScrollsToBack()
	{
		Start("Title");
		AchievementManager manager = Common.achievementManager;
		List<string> others = manager.GetTable().Keys.Where(id => id != "CompleteAllAch").ToList();
		foreach (string id in others.Skip(1))
		{
			manager.UnlockAchievement(id);
		}
		Assert.False(manager.GetAchievementState("CompleteAllAch"));
		manager.UnlockAchievement(others[0]);
		Assert.True(manager.GetAchievementState("CompleteAllAch"));

		// All 97 listed, the completion (number 1) first; Up wraps to the last row, Back to title, and it works.
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
		Assert.Equal("> “All Clear”:  unlocked", GUIRecorder.Lines[0]);
		Assert.Equal("  Back to title", GUIRecorder.Lines[97]);
		Press(KeyCode.UpArrow);
		Assert.Equal("> Back to title", Focused);
		Press(KeyCode.Return);
		Assert.Equal("Title", Application.loadedLevelName);
	}
}
