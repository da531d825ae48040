/*
 * Runs an endless wave-survival arcade mission as a coroutine: main waits for each fixed update,
 * and whenever no enemies remain it raises waveCount and calls AddGroup to spawn the next wave
 * around the player. Waves come first from the ordered waves array. Once that array is used up,
 * waves are drawn from the loop pools, with every supplyPeriod-th wave restoring the player
 * through Supply and the wave just before it spawning an ace formation under different music.
 * usedList and the seeded RandLoacl are shared by the loop spawners so a pool entry is not
 * repeated within one supply period. The unique achievement and stat updates are skipped during
 * replays.
 */
using Gettext.VS;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ArcadeAllMissionScript : ArcadeScriptBase
{
    public AudioClip updteSE;

    /// <summary>
    /// Scripted waves indexed by waveCount; if left empty, main fills it from loaded Group objects
    /// named Wave followed by a number.
    /// </summary>
    public Group[] waves;
    /// <summary>
    /// Loop-phase pools: PutGroupLoop picks from groupLoop5 for the first 30 loop waves, groupLoop6
    /// for the next 20, then groupLoop7 for the rest.
    /// </summary>
    public Group[] groupLoop5, groupLoop6, groupLoop7;
    public Group groupLoopAir, groupLoopShipL, groupLoopShipS;
    public Group groupFriendAdd;
    /// <summary>
    /// Counts Supply calls, rising no further than 11; reinforcements spawn only on even counts.
    /// </summary>
    int friendCount;

    public AudioClip bgmLoop;
    public AudioClip bgmLoop2;

    /// <summary>
    /// 新マップシード乱数。null防止付き
    /// </summary>
    System.Random _randLocal;
    /// <summary>
    /// Created lazily with the fixed seed 224, so each fresh instance yields the same sequence of
    /// draws and the same spawn choices in the same order.
    /// </summary>
    public System.Random RandLoacl
    {
        get
        {
            if (_randLocal == null)
            {
                _randLocal = new System.Random(224);
            }
            return _randLocal;
        }
    }

    public override IEnumerator main()
    {
        // An empty array triggers discovery: every loaded Group whose name, with each "Wave"
        // removed, parses as an integer is kept and sorted by that number, so Wave2 precedes
        // Wave10; the TryParse filter keeps int.Parse in OrderBy from throwing.
        if (waves.Length == 0)
        {
            int tmp;
            waves =
            Resources.FindObjectsOfTypeAll<Group>()
            .Where(g => int.TryParse(g.name.Replace("Wave", string.Empty), out tmp))
            .OrderBy(g => int.Parse(g.name.Replace("Wave", string.Empty)))
            .ToArray();
        }

        // With 5, every fifth wave is a supply wave and the wave before it an ace wave; see
        // AddGroup.
        supplyPeriod = 5;
        IsTimeModeProgress = true;
        uiscript = GetComponent<ArcadeUI>();

        Common.LongRadarRange = 30000;

        SystemManager.PlayBGM(bgmLoop, true);
        MissionStart();
        FadeIn(1.0f);

        // StartEvent records the start-of-run achievements and shows the WAVE1 banner before
        // polling begins.
        yield return StartCoroutine(StartEvent());

        while (true)
        {
            yield return new WaitForFixedUpdate();

            if (!Common.EventSceneMode)
            {
                UpdateAchievementsArcadeCommon();
                UpdateAchievementsUnique();

                // On an empty field: pause 0.2 s, raise waveCount, spawn the next wave, then show
                // a banner numbered waveCount + 1.
                if (CountEnemy() == 0)
                {
                    yield return StartCoroutine(Common.WaitTime(0.2f));
                    ++waveCount;

                    UpdateAchievementsWaveClearUnique();

                    AudioSource.PlayClipAtPoint(updteSE, PlayerUnitTrans.position);
                    yield return StartCoroutine(AddGroup());

                    UpdateImportantMessage(Gettext.VS.Strings.T("WAVE ") + (waveCount + 1) + Gettext.VS.Strings.T(" !!"), 20, 2.0f);
                    yield return StartCoroutine(Common.WaitTime(2.0f));
                    UpdateImportantMessage(Gettext.VS.Strings.T("Start !!"), 20, 1.0f);
                }

                // MissionFaild sets Standby, which ends this coroutine on the next check.
                if (missionMode == MissionMode.Standby)
                {
                    yield break;
                }

                // In shop trial mode the run ends as failed once clearTime reaches 180 seconds.
                if (clearTime >= 180 && Common.isShopTrialMode)
                {
                    MissionFaild();
                }
            }
        }
    }

    IEnumerator StartEvent()
    {
        //基礎実績解除
        UpdateStartAchievementUnique();

        float waitTime = 0.0f;

        yield return StartCoroutine(Common.WaitTime(0.2f));
        UpdateImportantMessage(Gettext.VS.Strings.T("WAVE") + "1" + Gettext.VS.Strings.T(" !!"), 20, 2.0f);
        yield return StartCoroutine(Common.WaitTime(2.0f));
        UpdateImportantMessage(Gettext.VS.Strings.T("Start !!"), 20, 1.0f);
    }

    /// <summary>
    /// Nothing spawns without a player transform. Example with supplyPeriod 5: waveCount 4 plays
    /// the ace music and then activates waves[4]; waveCount 5 switches back to normal music and
    /// calls Supply before activating waves[5]. Each group is moved to the player's position
    /// dropped to y = 0.
    /// </summary>
    IEnumerator AddGroup()
    {
        if (PlayerUnitTrans == null)
        {
            yield break;
        }
        if (waves.Length > waveCount)
        {
            Group g = null;
            if (waveCount % supplyPeriod == 0 && waveCount != 0)
            {
                yield return StartCoroutine(PlayBGMNormal());
                Supply();
            }
            if (waveCount % supplyPeriod == supplyPeriod - 1)
            {
                yield return StartCoroutine(PlayBGMAce());
            }
            g = waves[waveCount];
            g.transform.position = PlayerUnitTrans.position;
            g.transform.position -= Vector3.up * g.transform.position.y;
            g.Active();
        }
        else
        {
            // In the loop phase the cycle counts from waves.Length: with 10 scripted waves,
            // waveCount 10 and 15 supply and clear usedList, 14 and 19 are ace waves, and the
            // others use PutGroupLoop.
            if ((waveCount - waves.Length) % supplyPeriod == 0)
            {
                yield return StartCoroutine(PlayBGMNormal());
                Supply();
                // Clearing usedList lets each pool entry be picked again in the new supply period.
                usedList = new List<int>();
            }
            if ((waveCount - waves.Length) % supplyPeriod != supplyPeriod - 1)
            {
                PutGroupLoop();
            }
            else
            {
                yield return StartCoroutine(PlayBGMAce());
                PutGroupLoopAce();
            }
        }
    }

    List<int> usedList = new List<int>();

    public void PutGroupLoop()
    {
        Group g = null;
        // The wave two before the ace wave (loop offset 3, 8, 13, ...) adds a carrier-air group on
        // top of the normal pick.
        if ((waveCount - waves.Length) % supplyPeriod == supplyPeriod - 2)
        {
            g = groupLoopAir.CopyGroup();
            g.transform.position = PlayerUnitTrans.position;
            g.transform.position -= Vector3.up * g.transform.position.y;
            // Each group is turned by (waveCount - 1) * 110 degrees about the vertical axis, so
            // successive waves come from different bearings; e.g. waveCount 12 gives 1210 degrees,
            // the same as 130.
            g.transform.Rotate(Vector3.up * (waveCount - 1) * 110);
            g.Active();
        }

        if ((waveCount - waves.Length) / 10 < 3)
        {
            Debug.Log("Wave " + waveCount + ", loop5");
            g = groupLoop5[GetRandomGroupID(groupLoop5.Length)].CopyGroup();
        }
        else if ((waveCount - waves.Length) / 10 < 5)
        {
            Debug.Log("Wave " + waveCount + ", loop6");
            g = groupLoop6[GetRandomGroupID(groupLoop6.Length)].CopyGroup();
        }
        else
        {
            Debug.Log("Wave " + waveCount + ", loop7");
            g = groupLoop7[GetRandomGroupID(groupLoop7.Length)].CopyGroup();
        }
        g.transform.position = PlayerUnitTrans.position;
        g.transform.position -= Vector3.up * g.transform.position.y;
        g.transform.Rotate(Vector3.up * (waveCount - 1) * 110);
        g.Active();
    }
    public void PutGroupLoopAce()
    {
        Group g = null;
        if (RandLoacl.Next(1) == 0)
        {
            // 艦載機
            for (int i = 0; i < RandLoacl.Next(3); ++i)
            {
                g = groupLoopAir.CopyGroup();
                g.transform.position = PlayerUnitTrans.position;
                g.transform.position -= Vector3.up * g.transform.position.y;
                g.transform.Rotate(Vector3.up * (waveCount - 1) * (110 + i * 2));
                g.Active();
            }
        }
        // wave is the loop offset plus 55, clamped to 0..80; for loop offset 4 it is 59, and from
        // offset 25 on it stays at 80.
        int wave = Mathf.Clamp(waveCount - waves.Length + 55, 0, 80);
        if (RandLoacl.Next(1) == 0)
        {
            // リング状に配置
            int numShipS = (wave - 20) / 10;
            g = groupLoopShipL.CopyGroup();
            g.transform.position = PlayerUnitTrans.position;
            g.transform.position -= Vector3.up * g.transform.position.y;
            g.transform.Rotate(Vector3.up * (waveCount - 1) * 110);
            g.Active();
            // With wave 59, numShipS is (59 - 20) / 10 = 3 small groups at 0, 120 and 240 degrees
            // on a ring of radius 200 + 20 * 3 = 260 around the large group; at wave 80 it is 6
            // groups at radius 320.
            for (int i = 0; i < numShipS; ++i)
            {
                g = groupLoopShipS.CopyGroup();
                g.transform.position = PlayerUnitTrans.position;
                g.transform.position -= Vector3.up * g.transform.position.y;
                g.transform.Rotate(Vector3.up * (waveCount - 1) * 110);
                g.Active();
                float r = i * (360.0f / numShipS) * Mathf.Deg2Rad;
                float length = 200 + 20.0f * numShipS;
                // Translate in Space.Self moves along the group's already rotated axes, so the
                // ring turns with the wave's bearing.
                g.transform.Translate((Vector3.right * Mathf.Sin(r) + Vector3.forward * Mathf.Cos(r)) * length, Space.Self);
            }
        }
        else
        {
            // 直線状に適当配置
            int numShipL = 1 + RandLoacl.Next((wave - 20) / 20);
            // dir chooses the line: 0 along local right, 1 along local forward, anything else
            // diagonally. numShipL is 1 plus a draw below (wave - 20) / 20, so wave 59 gives 1
            // group and wave 80 gives 1 to 3.
            int dir = RandLoacl.Next(3);
            for (int i = 0; i < numShipL; ++i)
            {
                g = groupLoopShipL.CopyGroup();
                g.transform.position = PlayerUnitTrans.position;
                g.transform.position -= Vector3.up * g.transform.position.y;
                g.transform.Rotate(Vector3.up * (waveCount - 1) * (110 + i * 2));
                g.Active();
                switch (dir)
                {
                    // Groups are spaced 100 units per index, the first at the player's ground
                    // point.
                    case 0: g.transform.Translate(Vector3.right * 100 * i, Space.Self); break;
                    case 1: g.transform.Translate(Vector3.forward * 100 * i, Space.Self); break;
                    default: g.transform.Translate((Vector3.right + Vector3.forward) * 100 * i, Space.Self); break;
                }
            }
        }
    }

    /// <summary>
    /// Collects indices 0..max-1 not yet in usedList, draws one with RandLoacl and records it, so
    /// picks within a supply period do not repeat. At least one index must still be free, or
    /// indexing the empty list throws.
    /// </summary>
    public int GetRandomGroupID(int max)
    {
        int tmp = 0;
        List<int> numbers = new List<int>();
        for (int i = 0; i < max; i++)
        {
            if (!usedList.Contains(i))
            {
                numbers.Add(i);
            }
        }
        tmp = numbers[RandLoacl.Next(numbers.Count)];
        usedList.Add(tmp);
        return tmp;
    }

    /// <summary>
    /// Holds the caller 1.5 s while the current track fades, then restarts bgmLoop.
    /// </summary>
    IEnumerator PlayBGMNormal()
    {
        SystemManager.FadeOutBGM();
        yield return StartCoroutine(Common.WaitTime(1.5f));
        SystemManager.PlayBGM(bgmLoop, true);
    }
    /// <summary>
    /// Shows a 2.6 s warning alongside, and holds the caller 3 s in total: 1.5 s of fade before
    /// bgmLoop2 starts and 1.5 s after, so the ace group appears once the new track is playing.
    /// </summary>
    IEnumerator PlayBGMAce()
    {
        SystemManager.FadeOutBGM();
        StartCoroutine(uiscript.ShowWarningMessage(2.6f));
        yield return StartCoroutine(Common.WaitTime(1.5f));
        SystemManager.PlayBGM(bgmLoop2, true);
        yield return StartCoroutine(Common.WaitTime(1.5f));
    }
    void Supply()
    {
        var dyni = PlayerUnitTrans.GetComponent<DynamicObject>();
        // Restores half of maxHp, clamped; with maxHp 1000, hp 300 becomes 800 and hp 700 becomes
        // 1000.
        dyni.hp = Mathf.Clamp(dyni.hp + dyni.maxHp * 0.5f, 0, dyni.maxHp);

        var fcs = PlayerUnitTrans.GetComponent<FCS>();

        fcs.SuppulyGun(2000);

        for (int wID = 0; wID < fcs.weapon.Length; wID++)
        {
            // Slots with no selected weapon (negative index) or no prefab are skipped; each other
            // slot is refilled through SupplyPylon with 0.5.
            if (fcs.weapon[wID].usingWeaponID < 0)
            {
                continue;
            }
            GameObject tmp = fcs.weapon[wID].weaponData[fcs.weapon[wID].usingWeaponID].name;
            if (tmp == null)
            {
                continue;
            }
            fcs.SupplyPylon(wID, tmp, 0.5f);
        }

        // Counts 2, 4, 6, 8 and 10 each spawn groupFriendAdd; the call that raises 10 to 11 is odd
        // and returns, and later calls skip this block, so at most five reinforcements arrive.
        if (friendCount <= 10)
        {
            friendCount++;
            //毎週ではなく2週ごとに増援を行う
            if (friendCount % 2 == 1)
            {
                return;
            }
            Group g = groupFriendAdd.CopyGroup();
            g.Active();
        }
    }

    public override void MissionFaild()
    {
        SystemManager.FadeOutBGM();
        // Standby makes main's loop exit on its next pass.
        missionMode = MissionMode.Standby;

        HUDScript.cameraMode = HUDScript.CameraMode.Failed;

        // リプレイ中のミッション失敗を許容する
        if (!(Common.replayManager.IsPlaying))
        {
            Common.replayManager.StopRecording();
        }

        UpdateImportantMessage(Gettext.VS.Strings.T("Finish !!"), 20, 6.0f);
        StartCoroutine(ResultScene());
    }
    IEnumerator ResultScene()
    {
        yield return StartCoroutine(Common.WaitTime(2.0f));
        // Loads the result scene on top of the current one after 2 s, so the Finish message shows
        // first.
        Application.LoadLevelAdditive("ArcadeAllResult");
    }

    float oldtime;

    /// <summary>
    /// Called every fixed step outside event scenes; returns false and changes nothing outside the
    /// two Steam modes or during replay.
    /// </summary>
    bool UpdateAchievementsUnique()
    {
        ACHIEVEMENT_SYSTEM_MODE mode = Common.achievementManager.Mode;
        if (mode != ACHIEVEMENT_SYSTEM_MODE.SteamOnline &&
            mode != ACHIEVEMENT_SYSTEM_MODE.SteamOffline)
        {
            //何もしない。
            //STEAM以外の実績処理を作る際はここは固有のメソッドへの分岐に修正して下さい。
            return false;
        }

        if (Common.replayManager.IsPlaying)
        {
            return false;
        }

        #region ウェーブチャレンジ
        string csvKey;
        int wave;

        csvKey = "ANTI_SEA_WAVE1";
        wave = 1;
        UpdateAchievementAcheivedWave(wave, csvKey);

        csvKey = "ANTI_SEA_WAVE5";
        wave = 5;
        UpdateAchievementAcheivedWave(wave, csvKey);

        csvKey = "ANTI_SEA_WAVE10";
        wave = 10;
        UpdateAchievementAcheivedWave(wave, csvKey);

        csvKey = "ANTI_SEA_WAVE15";
        wave = 15;
        UpdateAchievementAcheivedWave(wave, csvKey);

        csvKey = "ANTI_SEA_WAVE20";
        wave = 20;
        UpdateAchievementAcheivedWave(wave, csvKey);
        #endregion

        #region 生存時間
        csvKey = "AntiSeaAlive15";
        float time = 900;
        UnlockAliveTimeAchievement(csvKey, time);

        csvKey = "AntiSeaAlive30";
        time = 1800;
        UnlockAliveTimeAchievement(csvKey, time);
        #endregion

        #region 五波タイムアタック
        csvKey = "Sea5Wave5Min";
        time = 300;
        int WaveCount = 5;
        UnlockWaveClearTimeAchievement(WaveCount, time, csvKey);

        csvKey = "Sea10Wave15Min";
        time = 900;
        WaveCount = 10;
        UnlockWaveClearTimeAchievement(WaveCount, time, csvKey);
        #endregion

        #region 累積生存時間
        string key = "AliveTimeSea";
        // Adds only the clearTime elapsed since the last call that reached here; e.g. 60.00 then
        // 60.02 adds 0.02. oldtime starts at 0, so the first such call adds all of clearTime so
        // far.
        float now = clearTime - oldtime;
        oldtime = clearTime;
        Common.achievementManager.StatusAddFloat(key, now);
        #endregion

        return true;
    }
    /// <summary>
    /// Falls back to AchievementManager.Instance when Common has no manager. It unlocks the
    /// first-play achievement and raises the play-count stat by one, writing the stat only if its
    /// current value could be read.
    /// </summary>
    bool UpdateStartAchievementUnique()
    {
        if (Common.achievementManager == null)
        {
            Debug.LogError("ArcadeMissionScript::UpdateStartAchievementUnique");
            Debug.LogError("achievementManager is null.");
            Debug.LogError("achievementManager get instacne");
            Common.achievementManager = AchievementManager.Instance;
        }

        ACHIEVEMENT_SYSTEM_MODE mode = Common.achievementManager.Mode;
        if (mode != ACHIEVEMENT_SYSTEM_MODE.SteamOnline &&
            mode != ACHIEVEMENT_SYSTEM_MODE.SteamOffline)
        {
            //何もしない。
            //STEAM以外の実績処理を作る際はここは固有のメソッドへの分岐に修正して下さい。
            Debug.LogError("SteamClient is missing");
            return false;
        }

        if (!Common.achievementManager.IsReady)
        {
            Debug.LogError(this.name + "UpdateStartAchievementUnique");
            Debug.LogError("achievementManager is not ready.");
            return false;
        }

        if (Common.replayManager.IsPlaying)
        {
            return false;
        }

        //初参戦
        string key = "ANTI_SEA_FIRST";
        Common.achievementManager.UnlockAchievement(key);

        //回数
        int ArcadeSeaCount = 0;
        key = "ArcadeSeaCount";
        Debug.Log("UpdateStartAchievementUnique()...SteamGetInt");
        if (Common.achievementManager.StatusGetInt(key, ref ArcadeSeaCount))
        {
            Debug.Log("---------" + ArcadeSeaCount);
            Common.achievementManager.StatusSetInt(key, ArcadeSeaCount + 1);
        }
        return true;
    }
    /// <summary>
    /// Adds one to the total-wave stat for each cleared wave, except during replays.
    /// </summary>
    bool UpdateAchievementsWaveClearUnique()
    {
        if (Common.replayManager.IsPlaying)
        {
            return false;
        }
        //総ウェーブ数
        string key = "TotalWaveCntSea";
        Common.achievementManager.StatusIncrementInt(key);
        return true;
    }
}
