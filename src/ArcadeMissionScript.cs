/*
 * Runs an endless wave-based arcade mission as a coroutine. main sets up music and radar and plays
 * the opening banner, then polls every fixed step; whenever no enemies remain it raises waveCount
 * and calls AddGroup to spawn the next group. Scripted groups from waves are used first. After
 * they run out, copies of wavesLoop groups are spawned, with a supply and normal music every
 * supplyPeriod waves and an ace wave with alternate music just before each supply. Spawned groups
 * are centred on the player and lifted above terrain with GetRelativeAltitude, and MissionFaild
 * ends the loop by setting Standby and loading the result scene.
 */
using Gettext.VS;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class ArcadeMissionScript : ArcadeScriptBase
{
  public AudioClip updteSE;
    	public Group[] waves;
    	public Group[] wavesLoop;
    	public AudioClip bgmLoop;
    	public AudioClip bgmLoop2;
    	/// <summary>
    	/// Last clearTime seen by UpdateAchievementsUnique, so each call posts only the time
    	/// elapsed since the previous call.
    	/// </summary>
    	private float oldtime = 0;

    	public override IEnumerator main()
    	{
        		ScriptFunction.IsTimeModeProgress = true;
        		supplyPeriod = 5;
        		uiscript = gameObject.GetComponent<ArcadeUI>();
        	    	LongRadarRange = 30000f;
        		SystemManager.PlayBGM(bgmLoop, true);
        		MissionStart();
        		FadeIn(1f);
        		// No wave clear is checked until the wave 1 banner has run, because the polling
        		// loop starts only after this returns.
        		yield return StartCoroutine(StartEvent());
        		while (true) {
            			yield return new WaitForFixedUpdate();
            			// While an event scene runs, achievements, wave checks and end checks are
            			// all skipped for that step.
            			if (Common.EventSceneMode) {
                				continue;
            			}
            			UpdateAchievementsArcadeCommon();
            			UpdateAchievementsUnique();
            			if (CountEnemy() == 0) {
                				yield return StartCoroutine(Common.WaitTime(0.2f));
                				// waveCount is raised before AddGroup, so AddGroup indexes with
                				// the new count and the banner shows count plus one: after the
                				// first clear, waveCount 1 selects waves[1] and the banner reads
                				// WAVE 2.
                				waveCount++;
                				UpdateAchievementsWaveClearUnique();
                				AudioSource.PlayClipAtPoint(updteSE, ScriptFunction.PlayerUnitTrans.position);
                				yield return StartCoroutine(AddGroup());
                				ScriptFunction.UpdateImportantMessage(Gettext.VS.Strings.T("WAVE ") + (waveCount + 1) + Gettext.VS.Strings.T(" !!"), 20, 2f);
                				yield return StartCoroutine(Common.WaitTime(2f));
                				ScriptFunction.UpdateImportantMessage(Gettext.VS.Strings.T("Start !!"), 20, 1f);
            			}
            			// MissionFaild sets Standby, so this is how the loop ends after a failure.
            			if (ScriptFunction.missionMode == MissionMode.Standby) {
                				yield break;
            			}
            			// In shop trial mode the run is ended once clearTime reaches 180 seconds.
            			if (ScriptFunction.clearTime >= 180f && Common.isShopTrialMode) {
                				MissionFaild();
            			}
        		}
    	}

    	private IEnumerator StartEvent()
    	{
        		UpdateStartAchievementUnique();
        		yield return StartCoroutine(Common.WaitTime(0.2f));
        		ScriptFunction.UpdateImportantMessage(Gettext.VS.Strings.T("WAVE ") + "1" + Gettext.VS.Strings.T(" !!"), 20, 2f);
        		yield return StartCoroutine(Common.WaitTime(2f));
        		ScriptFunction.UpdateImportantMessage(Gettext.VS.Strings.T("Start !!"), 20, 1f);
    	}

    	/// <summary>
    	/// Chooses and activates the next group; without a player transform nothing is spawned. In
    	/// the scripted phase with supplyPeriod 5, waveCount 4 plays the ace music and waveCount 5
    	/// supplies the player with normal music before the group at that index starts; waveCount 0
    	/// is excluded from supply.
    	/// </summary>
    	private IEnumerator AddGroup()
    	{
        		if (ScriptFunction.PlayerUnitTrans == null) {
            			yield break;
        		}
        		Group group = null;
        		if (waves.Length > waveCount) {
            			if (waveCount % supplyPeriod == 0 && waveCount != 0) {
                				yield return StartCoroutine(PlayBGMNormal());
                				Supply();
            			}
            			if (waveCount % supplyPeriod == supplyPeriod - 1) {
                				yield return StartCoroutine(PlayBGMAce());
            			}
            			group = waves[waveCount];
            			SetGroupPosition(group.transform);
            			group.Active();
        		} else {
            			if ((waveCount - waves.Length) % supplyPeriod == 0) {
                				yield return StartCoroutine(PlayBGMNormal());
                				Supply();
            			}
            			if ((waveCount - waves.Length) % supplyPeriod != supplyPeriod - 1) {
                				// Random.Range with ints excludes the upper bound, so one of
                				// wavesLoop[0] to wavesLoop[4] is copied; index 5 is reserved for
                				// the ace group, so wavesLoop needs at least six entries.
                				group = wavesLoop[Random.Range(0, 5)].CopyGroup();
                				SetGroupPosition(group.transform);
                				group.Active();
            			} else {
                				yield return StartCoroutine(PlayBGMAce());
                				// aceCount grows by one per looped ace wave and is clamped to
                				// 1..8; from the starting value 2 the first looped ace wave spawns
                				// 3 groups, and no ace wave spawns more than 8.
                				aceCount = Mathf.Clamp(aceCount + 1, 1, 8);
                				for (int i = 0; i < aceCount; i++) {
                    					group = wavesLoop[5].CopyGroup();
                    					SetGroupPosition(group.transform);
                    					// Each copy is shifted 5 units further along its own right
                    					// axis so the groups do not overlap: copy 0 stays at the
                    					// player and copy 2 sits 10 units to the side.
                    					group.transform.position += group.transform.right * 5f * (float)i;
                    					group.Active();
                				}
            			}
        		}
    	}

    	/// <summary>
    	/// Moves the group onto the player, then raises any child whose altitude is negative,
    	/// meaning it lies below the first static ground hit beneath it.
    	/// </summary>
    	private void SetGroupPosition(Transform group)
    	{
        		group.position = ScriptFunction.PlayerUnitTrans.position;
		for (int a = 0; a < group.transform.childCount; a++) {
            			Transform b = group.transform.GetChild(a);
            			float num = GetRelativeAltitude(b);
            			if (num < 0f) {
                				// num is y minus ground, so 200 - num equals ground + 200 - y, and
                				// the new y is ground + 200. For ground 300 and y 250, num is -50
                				// and the child moves to 500.
                				b.position += Vector3.up * (200f - num);
            			}
            			Debug.Log(num + " : " + b.position.y);
        		}
    	}

    	/// <summary>
    	/// Casts a ray down from 10000 times FieldScale above the point through the Default and
    	/// Mission layers, keeps hits on objects with a StaticObject component, and returns the
    	/// height above the first such hit. With no such hit the raw y is returned, so the ground
    	/// is taken as 0.
    	/// </summary>
    	private float GetRelativeAltitude(Transform group)
    	{
        		Ray ray = new Ray(group.position + Vector3.up * 10000f * FieldScale, Vector3.down);
        		int mask = LayerMask.GetMask("Default", "Mission");
        		IEnumerable<RaycastHit> source = Physics.RaycastAll(ray, Mathf.Infinity, mask);
    	System.Func<RaycastHit, bool> func;
    	func = (RaycastHit hit) => {
        				return hit.transform.GetComponent<StaticObject>() != null;
        	};
        		RaycastHit[] array = source.Where(func).ToArray();
        		if (array.Length == 0) {
            			return group.position.y;
        		}
        		return group.position.y - array[0].point.y;
    	}

    	private IEnumerator PlayBGMNormal()
    	{
        		SystemManager.FadeOutBGM();
        		yield return StartCoroutine(Common.WaitTime(1.5f));
        		SystemManager.PlayBGM(bgmLoop, true);
    	}

    	/// <summary>
    	/// Starts the warning banner without waiting for it, switches to the second track after 1.5
    	/// s and waits 1.5 s more, so AddGroup spawns the ace wave about 3 s after this starts.
    	/// </summary>
    	private IEnumerator PlayBGMAce()
    	{
        		SystemManager.FadeOutBGM();
        		StartCoroutine(uiscript.ShowWarningMessage(2.6f));
        		yield return StartCoroutine(Common.WaitTime(1.5f));
        		SystemManager.PlayBGM(bgmLoop2, true);
        		yield return StartCoroutine(Common.WaitTime(1.5f));
    	}

    	/// <summary>
    	/// Restores 25 percent of max hp, clamped so it never exceeds maxHp: at 80 of 100 hp the
    	/// result is 100, not 105. It then refills guns and, for each weapon slot with a selected
    	/// weapon, resupplies that slot's pylon.
    	/// </summary>
    	private void Supply()
    	{
        		DynamicObject component = ScriptFunction.PlayerUnitTrans.GetComponent<DynamicObject>();
        		component.hp = Mathf.Clamp(component.hp + component.maxHp * 0.25f, 0f, component.maxHp);
        		FCS component2 = ScriptFunction.PlayerUnitTrans.GetComponent<FCS>();
        		component2.SuppulyGun(2000);
        		for (int i = 0; i < component2.weapon.Length; i++) {
            			// Negative IDs are skipped because they cannot index weaponData.
            			if (component2.weapon[i].usingWeaponID >= 0) {
                				GameObject name = component2.weapon[i].weaponData[component2.weapon[i].usingWeaponID].name;
                				if (!(name == null)) {
                    					component2.SupplyPylon(i, name, 0.5f);
                				}
            			}
        		}
    	}
 
    	/// <summary>
    	/// Stops the music, switches mission mode and camera, stops replay recording unless a
    	/// replay is playing, and loads the result scene 2 s later; the Standby mode also makes
    	/// main exit on its next step.
    	/// </summary>
    	public override void MissionFaild()
    	{
        		SystemManager.FadeOutBGM();
        		ScriptFunction.missionMode = MissionMode.Standby;
        		HUDScript.cameraMode = HUDScript.CameraMode.Failed;
        		if (!Common.replayManager.IsPlaying) {
            			Common.replayManager.StopRecording();
        		}
        		ScriptFunction.UpdateImportantMessage(Gettext.VS.Strings.T("Finish !!"), 20, 6f);
        		StartCoroutine(ResultScene());
    	}

    	private IEnumerator ResultScene()
    	{
        		yield return StartCoroutine(Common.WaitTime(2f));
        		// Loaded additively, so this mission object stays alive for the result screen,
        		// which reads waveCount from it.
        		Application.LoadLevelAdditive("ArcadeResult");
    	}

    	/// <summary>
    	/// Runs on every polled step. It unlocks wave-count and time achievements, then adds the
    	/// clearTime delta to the AliveTimeAir stat: at clearTime 10.00 and then 10.02, 0.02 is
    	/// added. Returns false while a replay plays or when the achievement mode is not supported.
    	/// </summary>
    	private bool UpdateAchievementsUnique()
    	{
        		if (Common.replayManager.IsPlaying) {
            			return false;
        		}
        		ACHIEVEMENT_SYSTEM_MODE mode = Common.achievementManager.Mode;
        		if (mode != 0 && mode != ACHIEVEMENT_SYSTEM_MODE.SteamOffline) {
            			return false;
        		}
        		UpdateAchievementAcheivedWave(1, "ANTI_AIR_WAVE1");
        		UpdateAchievementAcheivedWave(5, "ANTI_AIR_WAVE5");
        		UpdateAchievementAcheivedWave(10, "ANTI_AIR_WAVE10");
        		UpdateAchievementAcheivedWave(15, "ANTI_AIR_WAVE15");
        		UpdateAchievementAcheivedWave(20, "ANTI_AIR_WAVE20");
        		UnlockAliveTimeAchievement("AntiAirAlive15", 900f);
        		UnlockAliveTimeAchievement("AntiAirAlive30", 1800f);
        		UnlockWaveClearTimeAchievement(5, 300f, "Air5Wave5Min");
        		UnlockWaveClearTimeAchievement(10, 900f, "Air10Wave15Min");
        		string api_name = "AliveTimeAir";
        		float value = ScriptFunction.clearTime - oldtime;
        		oldtime = ScriptFunction.clearTime;
        		Common.achievementManager.StatusAddFloat(api_name, value);
        		return true;
    	}

    	/// <summary>
    	/// Runs once at start. It recovers a missing manager from its singleton, unlocks the
    	/// first-play achievement, and increments ArcadeAirCount only if the stat could be read, so
    	/// a failed read leaves the stat unchanged.
    	/// </summary>
    	private bool UpdateStartAchievementUnique()
    	{
        		if (Common.replayManager.IsPlaying) {
            			return false;
        		}
        		if (Common.achievementManager == null) {
            			Debug.LogError("ArcadeMissionScript::UpdateStartAchievementUnique");
            			Debug.LogError("achievementManager is null.");
            			Debug.LogError("achievementManager get instacne");
            			Common.achievementManager = AchievementManager.Instance;
        		}
        		ACHIEVEMENT_SYSTEM_MODE mode = Common.achievementManager.Mode;
        		if (mode != 0 && mode != ACHIEVEMENT_SYSTEM_MODE.SteamOffline) {
            			Debug.LogError("SteamClient is missing");
            			return false;
        		}
        		if (!Common.achievementManager.IsReady) {
            			Debug.LogError(base.name + "UpdateStartAchievementUnique");
            			Debug.LogError("achievementManager is not ready.");
            			return false;
        		}
        		string id = "ANTI_AIR_FIRST";
        		Common.achievementManager.UnlockAchievement(id);
        		int num = 0;
        		string api_name = "ArcadeAirCount";
        		Debug.Log("UpdateStartAchievementUnique()...SteamGetInt");
        		if (Common.achievementManager.StatusGetInt(api_name, ref num)) {
            			Debug.Log("---------" + num);
            			Common.achievementManager.StatusSetInt(api_name, num + 1);
        		}
        		return true;
    	}

    	/// <summary>
    	/// Adds one to the air wave stat for each cleared wave; UpdateTotalWaveAchievement reads
    	/// this stat back.
    	/// </summary>
    	private bool UpdateAchievementsWaveClearUnique()
    	{
        		if (Common.replayManager.IsPlaying) {
            			return false;
        		}
        		string api_name = "TotalWaveCntAir";
        		Common.achievementManager.StatusIncrementInt(api_name);
        		return true;
    	}
}
