using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ArcadeTests : GameTest
{
	// Title ▸ Arcade mode ▸ anti-air start: the hangar shows the saved unit.
	static void ToHangar()
	{
		Start("Title");
		Press(KeyCode.Return);
		// Nothing is focused yet: a confirm now is dropped, not run by the next Down.
		Press(KeyCode.Return);
		Press(KeyCode.DownArrow);
		Assert.Equal("> Start arcade mode [anti-air]", Focused);
		Press(KeyCode.Return);
		FrameLoop.RunSeconds(1f);
		Assert.Equal("Hanger", Application.loadedLevelName);
	}

	// Hangar ▸ Sortie: the take-off (door 3 s, engines 3 s), the fade, then the mission scene.
	static void Sortie()
	{
		Press(KeyCode.DownArrow);
		Press(KeyCode.DownArrow);
		Assert.Equal(">  Sortie", Focused);
		Transform parked = Object.FindObjectOfType<HangerScript>().player.transform;
		float height = parked.position.y;
		Press(KeyCode.Return);
		// The unit rolls out at its parked height.
		FrameLoop.RunSeconds(5.5f);
		Assert.InRange(parked.position.y, height - 0.5f, height + 0.5f);
		FrameLoop.RunSeconds(2f);
		Assert.Equal("Arcade", Application.loadedLevelName);
	}

	// The innermost open menu draws last, so its focused row is the last one marked.
	static string Innermost => GUIRecorder.Lines.Last(l => l.StartsWith("> "));

	static string[] Mounted(GameObject unit)
	{
		return unit.GetComponent<FCS>().weapon.Select(w => w.usingWeaponID < 0 ? null : w.weaponData[w.usingWeaponID].name.name).ToArray();
	}

	[Fact]
	public void HangarWeaponChoiceIsSavedAndMountedOnTheSpawnedUnit()
	{
		ToHangar();
		Assert.Contains("  SAF-22", GUIRecorder.Lines);

		// Select weapons ▸ Sub: AAM-120 is on Main, so it is refused here; "Don't mount" empties the slot.
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
		Assert.Equal(">  AAM-9(mounted)", Innermost);
		Press(KeyCode.UpArrow);
		Assert.Equal(">  AAM-120(cannot mount)", Innermost);
		Press(KeyCode.Return);
		Assert.Equal(new[] { "AAM-120", "AAM-9" }, Common.MyAccount.usingWeaponName.Take(2));
		Press(KeyCode.UpArrow);
		Press(KeyCode.Return);
		Assert.Equal(new[] { "AAM-120", null }, Common.MyAccount.usingWeaponName.Take(2));

		// Main ▸ AAM-9, now free.
		Press(KeyCode.UpArrow);
		Press(KeyCode.Return);
		Press(KeyCode.DownArrow);
		Assert.Equal(">  AAM-9", Innermost);
		Press(KeyCode.Return);
		Press(KeyCode.Backspace);
		Press(KeyCode.UpArrow);
		Sortie();

		GameObject unit = ScriptFunction.PlayerUnitTrans.gameObject;
		Assert.Equal("SAF-22(Clone)", unit.name);
		Assert.Equal(new[] { "AAM-9", null }, Mounted(unit));
		Assert.Equal(2, unit.GetComponent<FCS>().weapon[0].usingWeaponInst.Count(w => w != null && w.transform.parent.name.StartsWith("pylon")));

		// The save file holds the choice: a new start loads it.
		Restart();
		Start("Title");
		Assert.Equal(new[] { "AAM-9", null }, Common.MyAccount.usingWeaponName.Take(2));
		Assert.Equal("SAF-22", Common.MyAccount.usingUnitName);
	}

	static int Hud(string label)
	{
		string[] lines = GUIRecorder.Lines;
		return int.Parse(lines[System.Array.IndexOf(lines, "  " + label) + 1].Trim());
	}

	// The default key config: C throttle up, Down arrow pitch up, Space pause.
	[Fact]
	public void UnitFliesUnderTheConfiguredKeysAndPauseStopsTheMission()
	{
		ToHangar();
		Sortie();
		Assert.Contains("  WAVE 1 !!", GUIRecorder.Lines);

		int speed = Hud("SPD");
		Input.SetKey(KeyCode.C, true);
		FrameLoop.RunSeconds(2f);
		Input.SetKey(KeyCode.C, false);
		FrameLoop.Step();
		Assert.True(Hud("SPD") > speed + 100, "SPD " + speed + " -> " + Hud("SPD"));

		int altitude = Hud("ALT");
		Input.SetKey(KeyCode.DownArrow, true);
		FrameLoop.RunSeconds(1.5f);
		Input.SetKey(KeyCode.DownArrow, false);
		FrameLoop.Step();
		Assert.True(Hud("ALT") > altitude + 50, "ALT " + altitude + " -> " + Hud("ALT"));

		Press(KeyCode.Space);
		Assert.Equal("> Resume mission", Innermost);
		Assert.Contains("  Back to title", GUIRecorder.Lines);
		Vector3 position = ScriptFunction.PlayerUnitTrans.position;
		float clock = ScriptFunction.clearTime;
		FrameLoop.RunSeconds(1f);
		Assert.Equal(position, ScriptFunction.PlayerUnitTrans.position);
		Assert.Equal(clock, ScriptFunction.clearTime);

		Press(KeyCode.Return);
		Assert.DoesNotContain("  Back to title", GUIRecorder.Lines);
		Assert.True(ScriptFunction.clearTime > clock);
	}

	[Fact]
	public void PlayerDeathEndsTheRunWithTheResultAndRetryReloadsTheMission()
	{
		ToHangar();
		Sortie();
		GameObject unit = ScriptFunction.PlayerUnitTrans.gameObject;

		// One missile fired (its cost is charged), then a lethal hit.
		Press(KeyCode.Z);
		FrameLoop.RunSeconds(3f);
		unit.GetComponent<DynamicObject>().Damage(1000f, new GameObject("Hit"));
		float endTime = ScriptFunction.clearTime;
		FrameLoop.Step();
		Assert.Contains("  Finish !!", GUIRecorder.Lines);
		FrameLoop.RunSeconds(2.5f);
		Assert.NotNull(Object.FindObjectOfType<ArcadeResultScript>());
		FrameLoop.RunSeconds(5f);

		// The run's score and cost, its time and the waves it got through (the first wave held no enemy).
		string result = GUIRecorder.Lines.Single(l => l.Contains("*** Result ***"));
		Assert.Contains("0 - 500 = -500", result);
		// The mission clock runs on after the death until the overlay reads it, 2 s later.
		double shown = System.TimeSpan.Parse(Regex.Match(result, @"CLEAR TIME  (\S+)").Groups[1].Value).TotalSeconds;
		Assert.InRange(shown, (int)endTime + 1, endTime + 2.5);
		Assert.Contains("WAVES CLEARED ...... 1", result);

		// The tweet row opens (here: logs) the intent address with the run's numbers.
		Assert.Equal("> Tweet result", Innermost);
		System.IO.TextWriter log = System.Console.Error;
		System.IO.StringWriter logged = new System.IO.StringWriter();
		System.Console.SetError(logged);
		Press(KeyCode.Return);
		System.Console.SetError(log);
		Assert.Contains("OpenURL: https://twitter.com/intent/tweet?text=", logged.ToString());
		Assert.Contains("WAVE+%221%22", logged.ToString());
		Assert.Contains("COST%3A500+RESULT%3A-500", logged.ToString());

		Press(KeyCode.DownArrow);
		Assert.Equal("> Retry", Innermost);
		Press(KeyCode.Return);
		FrameLoop.RunSeconds(1.5f);
		Assert.Equal("Arcade", Application.loadedLevelName);
		Assert.Null(Object.FindObjectOfType<ArcadeResultScript>());
		Assert.True(unit == null);
		Assert.Equal(100f, ScriptFunction.PlayerUnitTrans.GetComponent<DynamicObject>().hp);
		Assert.Equal(MissionMode.Mission, ScriptFunction.missionMode);
		Assert.Equal(0, ScriptFunction.cost);
		Assert.True(ScriptFunction.clearTime < 1f);
	}
}
