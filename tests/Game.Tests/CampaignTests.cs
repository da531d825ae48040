/*
 * Drives the campaign and free mission menus with key presses, then plays story missions frame by
 * frame and reads the results back from the save file. Tests that need enemies replace a level's
 * builder in FrameLoop.Scenes, mostly by calling the stored builder and then placing fighters or a
 * tank under the mission's roots, so the mission script finds them when the level loads.
 * FromHangarInCampaign sets up what a hangar sortie leaves behind, RunUntil steps frames until a
 * condition holds, and ShootDown kills a unit outright. Saved reloads the file, so its asserts
 * check what was written rather than only the in-memory account.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The campaign and free mission menus, and the story missions played in the small scenes they need: the scene table's
// roots and units (Scenes.Missions.cs) with the few enemy units each job needs, placed as the scene would hold them.
public class CampaignTests : GameTest
{
	const Common.UnitTeamEnum Enemy = Common.UnitTeamEnum.ENEMY;

	// The account as the save file holds it.
	static SaveData.Account Saved()
	{
		SaveLoad.Load();
		return Common.MyAccount;
	}

	[Fact]
	public void CampaignNewGameSavesTheSlotAndGoesToItsFirstMission()
	{
		Start("Campaign");
		// On a fresh save, four slot rows show the empty mission line, and the focus opens on slot
		// 0.
		Assert.Equal(4, GUIRecorder.Lines.Count(l => l == "  Mission--   --------------"));
		Assert.Equal("> 0", Focused);

		// Return on a slot opens its submenu with Continue focused. The entry below Continue opens
		// the difficulty list at Beginner.
		Press(KeyCode.Return);
		Assert.Equal("> Continue", Focused);
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
		Assert.Equal("> Beginner", Focused);
		// Two steps down from Beginner pick difficulty index 2, which the slot stores as
		// campaignDifficulty.
		Press(KeyCode.DownArrow);
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);

		// The new game loads the first mission's briefing and writes the slot at once: mission 0,
		// difficulty 2 and a non-empty last-played time.
		Assert.Equal("M01_briefing", Application.loadedLevelName);
		SaveData.Account.CampaignList slot = Saved().campaignList[0];
		Assert.Equal(2, slot.campaignDifficulty);
		Assert.Equal(0, slot.campaignNumber);
		Assert.NotEqual(string.Empty, slot.campaignLastTime);
		// After a second of frames, the briefing has set M01 as the next scene.
		FrameLoop.RunSeconds(1f);
		Assert.Equal("M01", ScriptFunction.NextSceneName);
	}

	[Fact]
	public void ContinueResumesOnlyAStartedSlotAtItsMissionAndDifficulty()
	{
		Start("Title");
		SaveData.Account account = Common.MyAccount;
		// Slot 1 is started by hand with mission index 1, difficulty 3 and a score. It is written
		// to disk, and Restart makes the campaign menu read it back from the file.
		account.campaignList[1].campaignNumber = 1;
		account.campaignList[1].campaignDifficulty = 3;
		account.campaignList[1].campaignScore = 1234;
		account.campaignList[1].campaignLastTime = "2026/12/01 10:00:00";
		SaveLoad.Save();
		Restart();

		Start("Campaign");
		// Slot 1's row shows difficulty 3 as Hard and mission index 1 as Mission02.
		Assert.Contains("  Hard", GUIRecorder.Lines);
		Assert.Contains("  Mission02  対空戦", GUIRecorder.Lines);
		Assert.Contains("  Score     1234", GUIRecorder.Lines);

		// Slot 0 was never started: Continue only sounds an error.
		Press(KeyCode.Return);
		Press(KeyCode.Return);
		Assert.Equal("> Continue", Focused);
		Assert.Equal("Campaign", Application.loadedLevelName);

		// Escape returns from the submenu to the slot list, and one Down focuses slot 1.
		Press(KeyCode.Escape);
		Press(KeyCode.DownArrow);
		Assert.Equal("> 1", Focused);
		// Continue on slot 1 loads the scene for mission index 1 at the saved difficulty and saves
		// slot 1 as the slot in use.
		Press(KeyCode.Return);
		Press(KeyCode.Return);
		Assert.Equal("AntiAirScript", Application.loadedLevelName);
		Assert.Equal(3, ScriptFunction.CurrentDifficulty);
		Assert.Equal(1, ScriptFunction.CurrentMissionID);
		Assert.Equal(1, Saved().usingCampaignNumber);
	}

	[Fact]
	public void FreeMissionShowsEachMissionsBestResultsAndStartsItAtTheChosenDifficulty()
	{
		Start("Title");
		SaveData.Account account = Common.MyAccount;
		// Only mission 1 is cleared, so only it is unlocked, and the focus starts on it.
		account.clearData[1].clearStatus[1] = true;
		// 125.7 s is shown with the fraction dropped: 125 s gives 00:02:05.
		account.clearData[1].clearTime[1] = 125.7f;
		account.clearData[1].score[1] = 31000;
		SaveLoad.Save();
		Restart();

		Start("FreeMission");
		// The first five rows are four missions, with locked ones shown as question marks, and
		// then Back to title.
		Assert.Equal(new[] { "  ??????", ">  対空戦", "  ??????", "  ??????", "  Back to title" }, GUIRecorder.Lines.Take(5));
		Assert.Contains("  00:02:05", GUIRecorder.Lines);
		Assert.Contains("  31000", GUIRecorder.Lines);
		// Up reaches the locked mission 0. Return keeps the focus there and shows the notice
		// instead of opening the difficulty list.
		Press(KeyCode.UpArrow);
		Press(KeyCode.Return);
		Assert.Equal("> ??????", Focused);
		Assert.Contains("  The mission is not unlocked", GUIRecorder.Lines);

		// Back on mission 1, one Down in the difficulty list picks index 1, so the mission starts
		// at difficulty 1 outside campaign mode.
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
		Assert.Equal("> Beginner", Focused);
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
		Assert.Equal("AntiAirScript", Application.loadedLevelName);
		Assert.Equal(1, ScriptFunction.CurrentDifficulty);
		Assert.Equal(1, ScriptFunction.CurrentMissionID);
		Assert.False(ScriptFunction.IsCampaignMode);
	}

	// Runs frames until the condition holds (at most the given game seconds).
	static bool RunUntil(System.Func<bool> condition, float seconds)
	{
		// The condition is checked once more after the loop, so a result reached on the last
		// stepped frame still returns true. The method returns false only when the deadline passes
		// first.
		float end = Time.time + seconds;
		while (Time.time < end && !condition()) FrameLoop.Step();
		return condition();
	}

	static FighterScript Fighter(Transform parent, Vector3 position)
	{
		// Builds a unit named Enemy on the enemy team under the given parent, so it belongs to
		// that formation or mission root.
		return Scenes.Unit("Enemy", parent, position, Enemy, false).GetComponent<FighterScript>();
	}

	static void ShootDown(DynamicObject unit)
	{
		// Damage equal to the unit's whole hp, with the player's unit passed as the source.
		unit.Damage(unit.hp, ScriptFunction.PlayerUnitTrans.gameObject);
	}

	// A campaign slot played from the hangar: the state the Hangar leaves for the mission scene it loads.
	static void FromHangarInCampaign(int difficulty)
	{
		Start("Title");
		// Campaign mode is on, slot 0 is marked as played and the difficulty is set. testMode is
		// off, and a player unit and two weapons are chosen.
		ScriptFunction.IsCampaignMode = true;
		Common.MyAccount.campaignList[0].campaignLastTime = "2026/12/01 10:00:00";
		ScriptFunction.SetDifficulty(difficulty);
		Common.testMode = false;
		ScriptFunction.PlayerUnitName = "SAF-22";
		ScriptFunction.PlayerWeaponName = new[] { "AAM-120", "AAM-9" };
	}

	[Fact]
	public void M01ClearedAfterItsWavesSavesScoreAndCampaignProgressAndGoesToTheNextMission()
	{
		FromHangarInCampaign(1);
		FighterScript[] first = null;
		FighterScript add1 = null, add2 = null;
		// Wraps the M01 builder. Two fighters go under the mission root as the first wave, and one
		// fighter goes under each of the first two groupEasy formations, which stay inactive until
		// the mission brings them in.
		System.Action table = FrameLoop.Scenes["M01"];
		FrameLoop.Scenes["M01"] = () =>
		{
			table();
			M01_MissionScript m = Object.FindObjectOfType<M01_MissionScript>();
			first = new[] { Fighter(m.transform, new Vector3(0, 1000, 6000)), Fighter(m.transform, new Vector3(200, 1000, 6000)) };
			add1 = Fighter(m.groupEasy[0].transform, new Vector3(0, 1000, -6000));
			add2 = Fighter(m.groupEasy[1].transform, new Vector3(6000, 1000, 0));
		};
		Start("M01");
		// Ten frames per game second, so each FrameLoop.Step advances time by 0.1 s.
		Time.captureFramerate = 10;
		M01_MissionScript mission = Object.FindObjectOfType<M01_MissionScript>();

		// The cutscene plays first; the missile key skips it.
		Assert.True(Common.EventSceneMode);
		Assert.NotNull(Object.FindObjectOfType<M01_EventScript>());
		Press(KeyCode.Z);
		Assert.True(RunUntil(() => !Common.EventSceneMode, 2f));
		// Only the two first-wave fighters are counted, because the groupEasy ones are not active
		// yet.
		Assert.Equal(2, mission.CountEnemy());

		// The radio line comes from the mission's VoiceMessagePool.
		Assert.True(RunUntil(() => GUIRecorder.Lines.Contains("  << AWACS >>"), 5f));
		Assert.Contains("   敵編隊が接近中。交戦を許可する ", GUIRecorder.Lines);

		// Downing one first-wave fighter brings in the first groupEasy fighter while the second
		// stays out. The second comes only after the other first-wave fighter falls.
		ShootDown(first[0]);
		Assert.True(RunUntil(() => add1.gameObject.activeInHierarchy, 60f));
		Assert.False(add2.gameObject.activeInHierarchy);
		ShootDown(first[1]);
		Assert.True(RunUntil(() => add2.gameObject.activeInHierarchy, 20f));
		ShootDown(add1);
		ShootDown(add2);

		// Clear: the last lines, then MissionSelecter, which loads the campaign's next mission.
		Assert.True(RunUntil(() => Application.loadedLevelName == "AntiAirScript", 40f));
		// Campaign progress is already mission 1 in memory. The save holds a score over 20000 on
		// the slot, the same score as difficulty 1's best for mission 0, and a clear time of 30 to
		// 120 s.
		Assert.Equal(1, Common.MyAccount.campaignList[0].campaignNumber);
		SaveData.Account saved = Saved();
		Assert.True(saved.campaignList[0].campaignScore > 20000);
		Assert.True(saved.clearData[0].clearStatus[1]);
		Assert.Equal(saved.campaignList[0].campaignScore, saved.clearData[0].score[1]);
		Assert.InRange(saved.clearData[0].clearTime[1], 30f, 120f);
	}

	[Fact]
	public void AntiAirSendsAFormationsReinforcementForTheDifficultyWhenItIsDownToTwo()
	{
		Start("FreeMission");
		ScriptFunction.SetDifficulty(2);
		FighterScript[] center = null;
		AntiAirScript mission = null;
		// The builder is replaced rather than wrapped. The scene holds only the root from
		// Scenes.AntiAir, three fighters in waveCenter and one fighter in groupNoraml[0], and the
		// root is activated only after they are placed.
		FrameLoop.Scenes["AntiAirScript"] = () =>
		{
			// Three in the centre formation; the other three formations are already down to none.
			mission = Scenes.AntiAir();
			center = new FighterScript[3];
			for (int i = 0; i < 3; i++) center[i] = Fighter(mission.waveCenter.transform, new Vector3(i * 200, 1000, 6000));
			Fighter(mission.groupNoraml[0].transform, new Vector3(0, 1000, -6000));
			mission.gameObject.SetActive(true);
		};
		Start("AntiAirScript");
		Time.captureFramerate = 10;

		// The briefing lines play, then the formations are watched.
		Assert.True(RunUntil(() => GUIRecorder.Lines.Contains("   交戦を開始せよ "), 60f));
		// After the briefing, groupNoraml 1 to 3 become active though they hold no units, and 0
		// stays inactive. That leaves 3 targets, all in the centre.
		Assert.True(RunUntil(() => mission.groupNoraml[3].gameObject.activeSelf, 10f));
		Assert.True(mission.groupNoraml[1].gameObject.activeSelf && mission.groupNoraml[2].gameObject.activeSelf);
		Assert.False(mission.groupNoraml[0].gameObject.activeSelf);
		Assert.Equal(3, mission.CountTarget());

		// With fewer than 10 and 5 targets left, the two call-outs come first.
		ShootDown(center[0]);
		// The centre drops from 3 to 2, and groupNoraml[0]'s single fighter comes in, so the count
		// is 3 again (2 + 1). The easy and hard groups at index 0 stay inactive at difficulty 2.
		Assert.True(RunUntil(() => mission.groupNoraml[0].gameObject.activeSelf, 25f));
		Assert.Equal(3, mission.CountTarget());
		Assert.False(mission.groupEasy[0].gameObject.activeSelf);
		Assert.False(mission.groupHard[0].gameObject.activeSelf);
	}

	[Fact]
	public void AFreeMissionClearKeepsTheResultForItsDifficultyOnlyAndGoesBackToFreeMission()
	{
		Start("Title");
		// A clear of this mission on Beginner, which unlocks it, and a slower one on Hard from before.
		Common.MyAccount.clearData[2].clearStatus[0] = true;
		Common.MyAccount.clearData[2].clearTime[3] = 9999f;
		SaveLoad.Save();
		Start("FreeMission");
		// A sortie earlier in the session left the Hangar's state.
		Common.testMode = false;
		ScriptFunction.PlayerUnitName = "SAF-22";
		ScriptFunction.PlayerWeaponName = new[] { "AAM-120", "AAM-9" };
		TankScript tank = null;
		System.Action table = FrameLoop.Scenes["AntiGroundScript"];
		// Wraps the AntiGround builder to add one stopped, kinematic tank flagged as a target,
		// 6000 ahead under the mission root.
		FrameLoop.Scenes["AntiGroundScript"] = () =>
		{
			table();
			GameObject go = new GameObject("Tank");
			go.transform.parent = Object.FindObjectOfType<AntiGroundScript>().transform;
			go.transform.position = new Vector3(0, 0, 6000);
			go.AddComponent<SphereCollider>().radius = 2f;
			go.AddComponent<Rigidbody>().isKinematic = true;
			tank = go.AddComponent<TankScript>();
			tank.targetFlag = true;
			tank.CarStates = TankScript.CarStatesEnum.STOP;
		};
		// Return opens the focused mission, and three Down steps in the difficulty list pick index
		// 3, Hard.
		Press(KeyCode.Return);
		Press(KeyCode.DownArrow);
		Press(KeyCode.DownArrow);
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
		Assert.Equal("AntiGroundScript", Application.loadedLevelName);
		Time.captureFramerate = 10;

		Assert.True(RunUntil(() => GUIRecorder.Lines.Contains("  << AWACS >>"), 5f));
		// With the tank alive for eight more seconds, the mission does not end on its own.
		FrameLoop.RunSeconds(8f);
		Assert.Equal("AntiGroundScript", Application.loadedLevelName);
		ShootDown(tank);
		Assert.True(RunUntil(() => Application.loadedLevelName == "FreeMission", 15f));

		SaveData.Account saved = Saved();
		// Only Hard takes the new result: cleared, a score over 20000 and a time of 8 to 30 s in
		// place of 9999. Difficulty 2 stays uncleared, and campaign slot 0 keeps no score or
		// last-played time.
		Assert.True(saved.clearData[2].clearStatus[3]);
		Assert.True(saved.clearData[2].score[3] > 20000);
		Assert.InRange(saved.clearData[2].clearTime[3], 8f, 30f);
		Assert.False(saved.clearData[2].clearStatus[2]);
		Assert.Equal(0, saved.campaignList[0].campaignScore);
		Assert.Equal(string.Empty, saved.campaignList[0].campaignLastTime);
	}

	[Fact]
	public void AFailedCampaignMissionCountsARebirthAndGoesToFreeMission()
	{
		FromHangarInCampaign(0);
		System.Action table = FrameLoop.Scenes["AntiGroundScript"];
		FrameLoop.Scenes["AntiGroundScript"] = () =>
		{
			table();
			// A Beginner campaign sortie in AntiGround, with one enemy fighter added under the
			// mission root.
			Fighter(Object.FindObjectOfType<AntiGroundScript>().transform, new Vector3(0, 1000, 6000));
		};
		Start("AntiGroundScript");
		Time.captureFramerate = 10;

		DynamicObject player = ScriptFunction.PlayerUnitTrans.GetComponent<DynamicObject>();
		// Four times the player's hp, with the player itself as the source, destroys the unit at
		// once.
		player.Damage(player.hp * 4, player.gameObject);
		Assert.True(RunUntil(() => GUIRecorder.Lines.Contains("  Mission Failed"), 1f));
		// The failure is counted as one rebirth on campaign slot 0 before any scene change. The
		// level stays for six seconds, then moves to FreeMission within two more.
		Assert.Equal(1, Common.MyAccount.campaignList[0].campaignReborn);
		FrameLoop.RunSeconds(6f);
		Assert.Equal("AntiGroundScript", Application.loadedLevelName);
		Assert.True(RunUntil(() => Application.loadedLevelName == "FreeMission", 2f));
	}
}
