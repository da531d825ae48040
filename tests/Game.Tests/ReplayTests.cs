using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class ReplayTests : GameTest
{
	// Notes the player unit's position after each physics step, by the number of input steps the replay has logged or read.
	class PathProbe : MonoBehaviour
	{
		public readonly Dictionary<int, Vector3> Path = new Dictionary<int, Vector3>();

		void Awake()
		{
			StartCoroutine(Watch());
		}

		IEnumerator Watch()
		{
			while (true)
			{
				yield return new WaitForFixedUpdate();
				ReplayManager replay = Common.replayManager;
				if ((replay.IsRecording || replay.IsPlaying) && ScriptFunction.PlayerUnitTrans != null && !Path.ContainsKey(replay.currentFrame))
				{
					Path[replay.currentFrame] = ScriptFunction.PlayerUnitTrans.position;
				}
			}
		}
	}

	static PathProbe Probe()
	{
		GameObject go = new GameObject("PathProbe");
		UnityEngine.Object.DontDestroyOnLoad(go);
		return go.AddComponent<PathProbe>();
	}

	static void Hold(KeyCode key, float seconds)
	{
		Input.SetKey(key, true);
		FrameLoop.RunSeconds(seconds);
		Input.SetKey(key, false);
	}

	// A replay as an older version wrote it: the header without the magic string, unit and weapons, then the data.
	static void WriteOlderFormatReplay(string fileName, int steps)
	{
		ReplayManager.ReplayData data = new ReplayManager.ReplayData
		{
			difficulty = 1,
			startScene = "Arcade",
			seed = 7,
			unitName = "SAF-22",
			clearTime = steps * 0.02f,
			score = 1200,
			clearStatus = true,
			date = new DateTime(2016, 5, 4, 3, 2, 1),
			log = new ReplayManager.ReplayData.OperationLog[steps + 1],
		};
		for (int i = 0; i < steps; i++)
		{
			data.log[i] = new ReplayManager.ReplayData.OperationLog { logThrottle = 1f, logPitch = 0.5f };
		}
		Directory.CreateDirectory("Replay");
		using (FileStream fs = new FileStream("Replay/" + fileName, FileMode.Create, FileAccess.Write))
		{
			foreach (int part in new[] { data.date.Year, data.date.Month, data.date.Day, data.date.Hour, data.date.Minute, data.date.Second, data.missionID, data.difficulty, data.seed })
			{
				ReplayManager.WriteBitData(fs, part);
			}
			ReplayManager.WriteBitData(fs, data.autoFlare);
			ReplayManager.WriteBitData(fs, data.autoRecovery);
			ReplayManager.WriteBitData(fs, (int)data.reticleMode);
			ReplayManager.WriteBitData(fs, data.aimAssist);
			ReplayManager.WriteBitData(fs, (int)data.targetSelectMode);
			ReplayManager.WriteBitData(fs, data.ciwsMode);
			ReplayManager.WriteBitData(fs, data.clearTime);
			ReplayManager.WriteBitData(fs, data.score);
			ReplayManager.WriteBitData(fs, data.rank);
			ReplayManager.WriteBitData(fs, data.allDestroyed);
			ReplayManager.WriteBitData(fs, data.clearStatus);
			new BinaryFormatter().Serialize(fs, data);
		}
	}

	[Fact]
	public void RecordedFlightIsSavedListedWithItsDetailsAndPlaysBackOnTheSamePath()
	{
		// Title ▸ Arcade mode ▸ anti-air ▸ Hangar ▸ Sortie: recording starts at take-off.
		Start("Title");
		Press(KeyCode.Return);
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
		FrameLoop.RunSeconds(1f);
		Press(KeyCode.DownArrow);
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
		FrameLoop.RunSeconds(7.5f);
		Assert.Equal("Arcade", Application.loadedLevelName);
		Assert.True(Common.replayManager.IsRecording);

		// A flight on the stick and throttle, then the unit is shot down: the run fails and recording stops.
		PathProbe live = Probe();
		Hold(KeyCode.UpArrow, 1f);
		Hold(KeyCode.LeftArrow, 0.7f);
		Hold(KeyCode.C, 0.5f);
		Hold(KeyCode.RightArrow, 1f);
		Dictionary<int, Vector3> flown = new Dictionary<int, Vector3>(live.Path);
		ScriptFunction.PlayerUnitTrans.GetComponent<DynamicObject>().Damage(1000f, new GameObject("Hit"));
		FrameLoop.Step();
		Assert.False(Common.replayManager.IsRecording);
		float clearTime = ScriptFunction.clearTime;
		Assert.Equal(clearTime, Common.replayManager.replayData.clearTime);
		Assert.False(Common.replayManager.replayData.clearStatus);

		// Saved as the replay menu's save row does; a file beside it that is not a replay.
		Common.replayManager.SaveReplay();
		string file = Common.replayManager.currentReplayData;
		Assert.Matches(@"^\d{12}_replay\.dat$", file);
		File.WriteAllText("Replay/notes_replay.dat", "not a replay, only some notes about one");

		// A new start in the viewer: the saved file is listed with its details, the other one is not.
		Restart();
		Start("ReplayViewer");
		Assert.Equal(">  " + file, Focused);
		Assert.DoesNotContain(GUIRecorder.Lines, l => l.Contains("notes"));
		Assert.Contains("   Back to title", GUIRecorder.Lines);
		Assert.Contains("  Normal", GUIRecorder.Lines);
		Assert.Contains("  SAF-22", GUIRecorder.Lines);
		Assert.Contains("  AAM-120/AAM-9", GUIRecorder.Lines);
		Assert.Contains("  " + TimeSpan.FromSeconds((int)clearTime), GUIRecorder.Lines);
		Assert.Contains("  Mission failed", GUIRecorder.Lines);

		// Played back: the mission is run again from the recorded seed and inputs, on the same path step by step.
		PathProbe replayed = Probe();
		Press(KeyCode.Return);
		FrameLoop.RunSeconds(1f);
		Assert.Equal("Arcade", Application.loadedLevelName);
		Assert.True(Common.replayManager.IsPlaying);
		FrameLoop.RunSeconds(clearTime);
		Assert.False(Common.replayManager.IsPlaying);
		// The step that reads the last entry of the log ends the playback before the probe notes it.
		int logged = Common.replayManager.replayData.log.Count(l => l != null);
		int[] steps = flown.Keys.Where(k => k < logged).OrderBy(k => k).ToArray();
		Assert.True(steps.Length > 150);
		Assert.Equal(steps.Select(k => flown[k]), steps.Select(k => replayed.Path.TryGetValue(k, out Vector3 p) ? p : Vector3.zero));
	}

	[Fact]
	public void OlderFormatReplayIsListedWithoutUnitAndPlays()
	{
		WriteOlderFormatReplay("160504030201_replay.dat", 200);
		Start("ReplayViewer");
		Assert.Equal(">  160504030201_replay.dat", Focused);
		Assert.DoesNotContain("  Aircraft", GUIRecorder.Lines);
		Assert.Contains("  00:00:04", GUIRecorder.Lines);
		Assert.Contains("  Mission succeeded", GUIRecorder.Lines);
		Assert.Contains("  1200", GUIRecorder.Lines);

		Press(KeyCode.Return);
		FrameLoop.RunSeconds(1f);
		Assert.Equal("Arcade", Application.loadedLevelName);
		Assert.True(Common.replayManager.IsPlaying);
		Assert.Equal("SAF-22(Clone)", ScriptFunction.PlayerUnitTrans.name);
		Assert.Equal(0.5f, ScriptFunction.PlayerUnitTrans.GetComponent<AirPlane>().inputPitch);
	}

	// The innermost open menu draws last, so its focused row is the last one marked.
	static string Innermost => GUIRecorder.Lines.Last(l => l.StartsWith("> "));

	// The replay's menu rows (and the explanation line), without the outlined info text drawn behind them.
	static string[] Menu => GUIRecorder.Lines.Where(l => l.StartsWith("   ") || l.StartsWith("> ")).ToArray();

	[Fact]
	public void ReplayMenuPausesChangesSpeedAndCameraAndLeavesToTheListOrTitle()
	{
		WriteOlderFormatReplay("160504030201_replay.dat", 1500);
		Start("ReplayViewer");
		Press(KeyCode.Return);
		FrameLoop.RunSeconds(1f);
		Assert.True(Common.replayManager.IsPlaying);

		// With the menu hidden the arrow keys are speed presets.
		Press(KeyCode.UpArrow);
		Assert.Equal(5f, Time.timeScale);
		Press(KeyCode.LeftArrow);
		Assert.Equal(1f, Time.timeScale);

		// The menu: pause and resume.
		Press(KeyCode.Return);
		Press(KeyCode.UpArrow);
		Press(KeyCode.UpArrow);
		Assert.Equal(">  Pause", Focused);
		Press(KeyCode.Return);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(new[] { ">  Resume", "   Speed: paused" }, Menu.Skip(7));
		Press(KeyCode.Return);
		Assert.Equal(1f, Time.timeScale);

		// Camera ▸ Select ▸ one of the camera groups.
		Press(KeyCode.UpArrow);
		Press(KeyCode.UpArrow);
		Press(KeyCode.UpArrow);
		Press(KeyCode.Return);
		Press(KeyCode.DownArrow);
		Press(KeyCode.DownArrow);
		Press(KeyCode.DownArrow);
		Assert.Equal(">  Select", Innermost);
		Press(KeyCode.Return);
		Press(KeyCode.DownArrow);
		Assert.Equal(new[] { ">  Orbit", "   Close", "   Fly-by", "   Target first", "   Chaser first", "   Cancel" }, Menu.TakeLast(6));
		Press(KeyCode.Return);
		Assert.Equal((int)ReplayManager.ReplayCameraModeEnum.AROUND, Common.replayManager.selectedReplayCameraMode.mode);
		Assert.StartsWith(">  Camera: orbit (", Menu[4]);

		// End replay ▸ Back to replay select: the list again, the replay's camera gone.
		Press(KeyCode.Backspace);
		Assert.Equal("> Back to replay select", Innermost);
		Assert.Contains("  Back to title", GUIRecorder.Lines);
		Press(KeyCode.Return);
		FrameLoop.RunSeconds(1f);
		Assert.Equal("ReplayViewer", Application.loadedLevelName);
		Assert.False(Common.replayManager.IsPlaying);
		Assert.True(Common.replayManager.replayCamera == null);
		Assert.Equal(">  160504030201_replay.dat", Focused);

		// Played again: Play from start runs it anew from its first step; End replay ▸ Back to title.
		Press(KeyCode.Return);
		FrameLoop.RunSeconds(3f);
		Press(KeyCode.Return);
		Press(KeyCode.UpArrow);
		Press(KeyCode.UpArrow);
		Press(KeyCode.UpArrow);
		Press(KeyCode.UpArrow);
		Assert.Equal(">  Play from start", Focused);
		Press(KeyCode.Return);
		FrameLoop.RunSeconds(1f);
		Assert.True(Common.replayManager.IsPlaying);
		Assert.InRange(Common.replayManager.currentTime, 0f, 0.5f);
		Assert.InRange(ScriptFunction.clearTime, 0f, 0.5f);
		Press(KeyCode.Backspace);
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
		FrameLoop.RunSeconds(1f);
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.False(Common.replayManager.IsPlaying);
	}
}
