using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static MissionScene;

public class AchievementTests : GameTest
{
	// An enemy ship as a scene holds it: ShipScript with its collider and the splashes it stops and starts when it sinks.
	static ShipScript Ship(string name, Vector3 position)
	{
		ShipScript ship = Unit<ShipScript>(name, Common.UnitTeamEnum.ENEMY, position, 3f);
		ship.maxSpeed = 0f;
		ship.hp = 10f;
		ship.sideSplashL = Place("SplashL", position, ship.transform).AddComponent<ParticleEmitter>();
		ship.sideSplashR = Place("SplashR", position, ship.transform).AddComponent<ParticleEmitter>();
		ship.surfaceSplash = Place("Surface", position, ship.transform).AddComponent<ParticleSystem>();
		ship.sinkSplash = Place("Sink", position, ship.transform).AddComponent<ParticleSystem>();
		return ship;
	}

	// A mission with the player and two enemy ships side by side in the line of fire: the player's gun sinks both.
	static void SinkTwoShipsWithTheGun()
	{
		ShipScript[] ships = null;
		Load(() =>
		{
			PlayerMission(new Vector3(0f, 100f, 0f));
			ships = new[] { Ship("ShipA", new Vector3(-1.5f, 100f, 70f)), Ship("ShipB", new Vector3(2.1f, 100f, 70f)) };
		});
		Input.SetKey(KeyCode.X, true);
		FrameLoop.RunSeconds(2.5f);
		Input.SetKey(KeyCode.X, false);
		Assert.All(ships, ship => Assert.True(ship.IsDestroyed));
	}

	// Title ▸ Achievements.
	static void OpenViewer()
	{
		Start("Title");
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
	}

	// Up from the first row wraps to the last, Back to title.
	static void BackToTitle()
	{
		Press(KeyCode.UpArrow);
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

		SinkTwoShipsWithTheGun();
		OpenViewer();
		Assert.Contains("  Speed Star:  unlocked", GUIRecorder.Lines);
		BackToTitle();

		// Back saved the account's achievement table: it loads back from the file with its flags.
		SaveLoad.Load();
		Common.MyAccount.achievementTable.Apply();
		Dictionary<string, bool> table = Common.MyAccount.achievementTable.GetTable();
		Assert.Equal(97, table.Count);
		Assert.True(table["3Min2Ship"]);
		Assert.False(table["TODAY_ACE"]);

		Restart();
		OpenViewer();
		Assert.Contains("  Speed Star:  unlocked", GUIRecorder.Lines);
	}

	[Fact]
	public void TwoShipsSunkWithinThreeMinutesUnlockAndCountAndBothLastToTheNextStart()
	{
		Start("Title");
		SinkTwoShipsWithTheGun();
		Assert.True(Common.achievementManager.GetAchievementState("3Min2Ship"));

		Restart();
		Start("Title");
		int ships = 0;
		Assert.True(Common.achievementManager.GetAchievementState("3Min2Ship"));
		Assert.True(Common.achievementManager.StatusGetInt("T_KillShipCnt", ref ships));
		Assert.Equal(2, ships);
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

		// All 97 listed, the completion (number 1) first, and the list scrolls down to its last row, which works.
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
		Assert.Equal("> “All Clear”:  unlocked", GUIRecorder.Lines[0]);
		Assert.Equal("  Back to title", GUIRecorder.Lines[97]);
		BackToTitle();
	}
}
