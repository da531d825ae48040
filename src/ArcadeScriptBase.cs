/*
 * Shared base for arcade missions. It holds the wave counter that the UI and result screen read,
 * plus the achievement checks that a mission calls on each step. Every check returns early while a
 * replay plays, and the total checks combine air and sea stats. arcadeMainTargetKillCount is
 * static, so it is shared by every instance and survives scene loads.
 */
using Gettext.VS;
using UnityEngine;


public abstract class ArcadeScriptBase : ScriptFunction
{
  public int waveCount;
    	public ArcadeUI uiscript;
    	/// <summary>
    	/// Number of ace groups spawned last time; each looped ace wave raises it before spawning.
    	/// </summary>
    	public int aceCount = 2;
    	protected int supplyPeriod = 5;
    	private static int arcadeMainTargetKillCount = 0;

    	public bool AddArcadeMainTargetKill()
    	{
        		Debug.Log("AddArcadeMainTargetKill()");
        		if (Common.replayManager.IsPlaying) {
            			return false;
        		}
        		arcadeMainTargetKillCount++;
        		return true;
    	}

    	private int GetArcadeMainTargetKillCount()
    	{
        		return arcadeMainTargetKillCount;
    	}

    	/// <summary>
    	/// Unlocks id once waveCount reaches achievedWave: with achievedWave 5, waveCount 5 unlocks
    	/// and waveCount 4 does not.
    	/// </summary>
    	protected void UpdateAchievementAcheivedWave(int achievedWave, string id)
    	{
        		if (Common.replayManager.IsPlaying) {
            			return;
        		}
        		ACHIEVEMENT_SYSTEM_MODE mode = Common.achievementManager.Mode;
        		if (mode != 0 && mode != ACHIEVEMENT_SYSTEM_MODE.SteamOffline) {
            			return;
        		}
        		if (!Common.achievementManager.IsReady) {
            			return;
        		}
        		if (waveCount > achievedWave - 1 && Common.achievementManager != null) {
            			Common.achievementManager.UnlockAchievement(id);
        		}
    	}

    	/// <summary>
    	/// Unlocks when at least waveUnlock waves are cleared within timelimit seconds, and returns
    	/// true only if the unlock call reports success.
    	/// </summary>
    	protected bool UnlockWaveClearTimeAchievement(int waveUnlock, float timelimit, string id)
    	{
        		if (Common.replayManager.IsPlaying) {
            			return false;
        		}
        		if (ScriptFunction.clearTime > timelimit) {
            			return false;
        		}
        		if (waveCount < waveUnlock) {
            			return false;
        		}
        		if (id == null) {
            			return false;
        		}
        		return Common.achievementManager.UnlockAchievement(id);
    	}

    	/// <summary>
    	/// Needs at least one air wave and one sea wave, with a sum of at least count: air 20 and
    	/// sea 15 give 35, which unlocks for count 30 but not for 50.
    	/// </summary>
    	protected bool UpdateTotalWaveAchievement(string id, int count)
    	{
        		if (Common.replayManager.IsPlaying) {
            			return false;
        		}
        		string api_name = "TotalWaveCntAir";
        		int num = 0;
        		int num2 = 1;
        		Common.achievementManager.StatusGetInt(api_name, ref num);
        		if (num < num2) {
            			return false;
        		}
        		int num3 = 0;
        		api_name = "TotalWaveCntSea";
        		Common.achievementManager.StatusGetInt(api_name, ref num3);
        		if (num3 < num2) {
            			return false;
        		}
        		int num4 = num + num3;
        		if (num4 < count) {
            			return false;
        		}
        		Common.achievementManager.UnlockAchievement(id);
        		return true;
    	}

    	/// <summary>
    	/// Each mode needs at least 900 s of alive time, and their sum must be at least time. For
    	/// 5400, air 3000 with sea 2400 unlocks, but air 5000 with sea 400 does not.
    	/// </summary>
    	protected bool UpdateTotalAliveTimeAchievement(string id, float time)
    	{
        		if (Common.replayManager.IsPlaying) {
            			return false;
        		}
        		string api_name = "AliveTimeAir";
        		float num = 0f;
        		Common.achievementManager.StatusGetFloat(api_name, ref num);
        		if (num < 900f) {
            			return false;
        		}
        		float num2 = 0f;
        		api_name = "AliveTimeSea";
        		Common.achievementManager.StatusGetFloat(api_name, ref num2);
        		if (num2 < 900f) {
            			return false;
        		}
        		float num3 = num + num2;
        		if (num3 < time) {
            			return false;
        		}
        		Common.achievementManager.UnlockAchievement(id);
        		return true;
    	}

    	protected void UpdateAchievementsArcadeCommon()
    	{
        		if (Common.replayManager.IsPlaying) {
            			return;
        		}
        		ACHIEVEMENT_SYSTEM_MODE mode = Common.achievementManager.Mode;
        		if (mode != 0 && mode != ACHIEVEMENT_SYSTEM_MODE.SteamOffline) {
            			return;
        		}
        		if (!Common.achievementManager.IsReady) {
            			return;
        		}
        		if (Common.replayManager.IsPlaying) {
            			return;
        		}
        		string id = string.Empty;
        		id = "WaveAirSea30";
        		UpdateTotalWaveAchievement(id, 30);
        		id = "WaveAirSea50";
        		UpdateTotalWaveAchievement(id, 50);
        		id = "WaveAirSea128";
        		UpdateTotalWaveAchievement(id, 128);
        		id = "T_AliveAirSea90";
        		UpdateTotalAliveTimeAchievement(id, 5400f);
    	}
}
