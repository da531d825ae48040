using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;

// Second copy of ACHIEVEMENT_SYSTEM_MODE; the one in AchievementConditionData.cs is built.
#if ACHIEVEMENT_SYSTEM_MODE_SECOND_COPY
public enum ACHIEVEMENT_SYSTEM_MODE
{
    Non = 0,//not initialized
    SteamMissing = 1,
    SteamOnline = 2,
    FileMode = 3
};
#endif

public class AchievementDictionary : Dictionary<string, AchievementInfo>
{

}

//実績解除フラグのステータス管理（今は使用しない）
public class WeaponUseStatus : Dictionary<string, bool>
{

}

public class AchievementManager : Common
{
    private bool isCreated = false;
    protected bool isReady = false;   //ok if you can  to be used.

    [SerializeField]
    protected static AchievementManager instance;

    [SerializeField]
    private static AchievementDictionary table;
    private ACHIEVEMENT_SYSTEM_MODE mode = ACHIEVEMENT_SYSTEM_MODE.Non;

    public bool IsReady
    {
        get
        {
            return isReady;
        }
    }
    public ACHIEVEMENT_SYSTEM_MODE Mode { get { return mode; } }

    /// <summary>
    /// If already ready, this reports SteamOnline without calling Steam again. On failure the mode
    /// becomes SteamMissing, which makes every later Steam call return early.
    /// </summary>
    private bool SteamInit()
    {
        mode = ACHIEVEMENT_SYSTEM_MODE.Non;
        //Steamワークの対応
        if (isReady == true)
        {
            Debug.LogWarning("AchievementManager::SteamInit() isReady");
            mode = ACHIEVEMENT_SYSTEM_MODE.SteamOnline;
            return true;
        }

        Debug.Log("SteamInit start...");
        if (SteamUtil.SteamInit(0) == true)
        {
            Debug.Log("SteamInit Success");
            mode = ACHIEVEMENT_SYSTEM_MODE.SteamOnline;
            isReady = true;
            return true;
        }

        else
        {
            Debug.LogError("AchievementManager::SteamInit Failed");
            mode = ACHIEVEMENT_SYSTEM_MODE.SteamMissing;
            isReady = false;
            return false;
        }
    }

    /// <summary>
    /// Skips shutdown only when init failed; a Non mode still calls shutdown.
    /// </summary>
    private bool SteamFinalize()
    {
        if (mode == ACHIEVEMENT_SYSTEM_MODE.SteamMissing)
        {
            return false;
        }

        bool result = SteamUtil.SteamShutDown();

        if (result == false)
        {
            Debug.LogError("Error:SteamUtil.SteamShutDown");
        }
        else
        {
            Debug.Log("SteamShutDown");
        }
        return result;
    }

    //Steamのアチーブメントが展開済みと仮定した　拡張情報つきを返す Null or inner.Count == 0 ならError
    private AchievementInfoList SteamLoadStatAndAchievementContents()
    {
        Debug.Log("SteamLoadStatAndAchievementContents");
        if (isReady == false)
        {
            return null;
        }

        AchievementInfoList retInfoList = ScriptableObject.CreateInstance<AchievementInfoList>();
        retInfoList.inner = new List<AchievementInfo>();

        if (mode == ACHIEVEMENT_SYSTEM_MODE.SteamMissing)
        {
            Debug.LogWarning("steam server is missing.");
            return retInfoList;
        }
        int numAchievement = SteamUtil.SteamGetNumAchievements();
        for (int i = 0; i < numAchievement; i++)
        {
            AchievementInfo info = ScriptableObject.CreateInstance<AchievementInfo>();

            System.Text.StringBuilder output = new System.Text.StringBuilder();
            SteamUtil.SteamGetAchievementNameByIndex(i, output);
            info.id = output.ToString();

            // Any language other than "jp" gets the English info. The info built above is
            // replaced, keeping only its id.
            if (Common.MyAccount.language == "jp")
            {
                info = MyAchievementDictionary.CreateAchievementInfo(info.id, "japanese");
            }
            else if (Common.MyAccount.language == "en")
            {
                info = MyAchievementDictionary.CreateAchievementInfo(info.id, "english");
            }
            else
            {
                info = MyAchievementDictionary.CreateAchievementInfo(info.id, "english");
            }
            retInfoList.inner.Add(info);
        }
        return retInfoList;
    }

    /// <summary>
    /// Stores stats right after unlocking so the unlock is sent without waiting for a later save.
    /// </summary>
    private void SteamUnlockAchievement(string id)
    {
        if (mode == ACHIEVEMENT_SYSTEM_MODE.SteamMissing)
        {
            return;
        }
        Debug.Log("Unlockking Achievement " + id);
        SteamUtil.SteamUnlockAchievement(id);
        SteamUtil.SteamStoreStats();
        if (SteamUtil.SteamGetAchievement(id))
        {
            Debug.Log("...unlocked.");
        }
    }

    private void SteamDisplayAchievement(string ACH)
    {
        if (mode == ACHIEVEMENT_SYSTEM_MODE.SteamMissing)
        {
            return;
        }
        if (SteamUtil.SteamGetAchievement(ACH) == false)
        {
            Debug.Log(ACH + ":Locked");
        }
        else
        {
            Debug.Log(ACH + ":Unlocked");    
        }
    }
    /// <summary>
    /// アチーブメントのフラグをロードする
    /// steamの場合はgetAchievementで取得することが可能．
    /// サーバー非対応の場合はfalseを返す
    /// </summary>
    /// <returns></returns>
    private bool LoadAchievementFlagsSteam(string key)
    {
        if (mode == ACHIEVEMENT_SYSTEM_MODE.SteamMissing)
        {
            return false;
        }
        var unlocked = SteamUtil.SteamGetAchievement(key);
        return unlocked;
    }

    //ローカルモード
    protected bool LocalInit()
    {
        mode = ACHIEVEMENT_SYSTEM_MODE.Non;
        isReady = true;
        return isReady;
    }

    /// <summary>
    /// The duplicate check uses an instance field, which starts false on every new component, so it
    /// only catches a second Awake on the same object. Initialization continues even after Destroy
    /// is called.
    /// </summary>
    protected void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if (isCreated == true)
        {
            Debug.LogError("This script has been created");
            Destroy(this);
        }
        else
        {
            isCreated = true;
        }
        //try init with steam
        if (SteamInit() == false)
        {
            Debug.LogError("error:Steam Init.AchievementMnagger.mode=" + mode);
        }

        UpdateAchievementsFromSteamServer();
    }

    ///サーバよりアチーブメントデータを更新する。
    public bool UpdateAchievementsFromSteamServer()
    {
        //Load AchievementInfo From Steam
        if (LoadAchievementContentsAll() == false)
        {
            Debug.LogError("Error:AchivementManager.Start() LoadAchievementContentsAll");
        }

        UpdateAllUnlockStateTable(true);

        return true;
    }

    protected void Start()
    {
    }

    /// <summary>
    /// Pumps Steam callbacks every frame; results such as stat loads arrive through this.
    /// </summary>
    private void Update()
    {
        SteamUtil.SteamUpdate();
    }

    private void OnApplicationQuit()
    {
        Debug.Log("AchievementManager.OnApplicationQuit");
        SteamFinalize();
    }

    /// <summary>
    /// Falls back to a scene search when the cached instance is null and caches the result, which
    /// may still be null.
    /// </summary>
    public static AchievementManager Instance
    {
        get
        {
            if (Common.IsNull(instance))
            {
                Debug.LogWarning("Get AchievementManager instance ");
                instance = FindObjectOfType(typeof(AchievementManager)) as AchievementManager;
            }
            Debug.Log("AchievementManager.Instance");
            return instance;
        }
    }

    public bool SaveFlags()
    {
        SteamUtil.SteamStoreStats();
        return true;
    }

    //実績の中身のままになっている
    public bool UpdateAllUnlockStateTable(bool saveExcuteNow)
    {
        Debug.Log("SaveUnlockState");
        if (isReady == false)
        {
            return false;
        }
        if (Mode == ACHIEVEMENT_SYSTEM_MODE.SteamMissing)
        {
            return false;
        }
        foreach (KeyValuePair<string, AchievementInfo> kvp in table)
        {
            Common.MyAccount.achievementTable.SetValue(kvp.Key, kvp.Value.unlocked);

        }

        if (saveExcuteNow)
        {
            SaveFlags();
        }
        return true;
    }

    private AchievementInfoList LoadAchievementContentsLocalAsset()
    {
        string resourcePath = "System/Script/Achievements/AchievementDatabase/AchievementList";
        AchievementInfoList infoList = (AchievementInfoList)Resources.Load(resourcePath, typeof(AchievementInfoList));

        //infoListがnullの場合はそいつを作るだけ
        if (Common.IsNull(infoList))
        {
            Debug.LogError("LoadAchievementContentsLocalAsset() AchievementList is missing. ");
            infoList = ScriptableObject.CreateInstance<AchievementInfoList>();
        }
        return infoList;
    }

    /// <summary>
    /// Rebuilds the static table from scratch. Steam data is preferred and the bundled asset is
    /// used only when Steam returns null. A duplicate id makes Add throw.
    /// </summary>
    private bool LoadAchievementContentsAll()
    {
        Debug.Log("AchievementManager.LoadAchievementContentsLocalAssetAll()");
        string id_string = string.Empty;

        table = new AchievementDictionary();

        AchievementInfoList infoList = SteamLoadStatAndAchievementContents();
        if (Common.IsNull(infoList))
        {
            Debug.LogWarning("infoList is null(load from steam)");
            infoList = LoadAchievementContentsLocalAsset();
        }

        if (Common.IsNull(infoList.inner))
        {
            Debug.LogError("infoList.inner is null.");
            return false;
        }
        AchievementInfo achievement;
        for (int i = 0; i < infoList.inner.Count; i++)
        {
            achievement = infoList.inner[i];
            id_string = achievement.id;//添字ではなIDであることに気をつけること

            achievement.unlocked = LoadAchievementFlagsSteam(id_string);//サーバ非対応ならfalseが入る

            table.Add(id_string, achievement);
        }
        return true;
    }

    public AchievementDictionary GetTable()
    {
        return table;
    }

    public AchievementInfo GetInfo(string id_in)
    {
        if (Common.IsNull(table))
        {
            return null;
        }

        if (table.Keys.Contains(id_in) == false)
        {
            return null;
        }
        else
        {
            return table[id_in];
        }
    }

    /// <summary>
    /// Returns the new state, so false also means an unknown id or Steam missing. Changes only the
    /// local table.
    /// </summary>
    private bool ChangeState(string id, bool state)
    {
        if (mode == ACHIEVEMENT_SYSTEM_MODE.SteamMissing)
        {
            return false;
        }

        AchievementInfo info = null;
        info = GetInfo(id);
        if (Common.IsNull(info)) { return false; }
        info.unlocked = state;
        return info.unlocked;
    }

    public bool GetAchievementState(string id)
    {
        if (isReady == false)
        {
            return false;
        }
        AchievementInfo info = null;
        info = GetInfo(id);
        if (Common.IsNull(info)) { return false; }
        return info.unlocked;
    }

    /// <summary>
    /// Returns early if the achievement is already unlocked, which stops the recursion through
    /// UpdateAchievementAllUnlocked. Unknown ids return false without calling Steam.
    /// </summary>
    public bool UnlockAchievement(string _id)
    {
        if (isReady == false)
        {
            return false;
        }
        if (GetAchievementState(_id))
        {
            return true;
        }

        if (Common.IsNull(GetInfo(_id)))
        {
            return false;
        }

        Debug.Log("UnLockking:" + _id);
        bool state = ChangeState(_id, true);
        SteamUnlockAchievement(_id);
        //実績のテーブルも更新する
        UpdateAchievementAllUnlocked();
        return state;
    }

    /// <summary>
    /// Counts the completion achievement itself in the total. With 97 entries and 96 unlocked, the
    /// remaining one is taken to be the completion achievement, and it gets unlocked.
    /// </summary>
    public bool UpdateAchievementAllUnlocked()
    {
        //アチーブメントの解除状態を返す
        int unlockedNum = 0;
        int achievementNum = 0;
        foreach (KeyValuePair<String, AchievementInfo> kvp in table)
        {
            if (kvp.Value.unlocked == true)
            {
                unlockedNum++;
            }
            achievementNum++;
        }

        Debug.Log("[UpdateAchievementAllUnlocked]unlockedAchievement:" + unlockedNum + " / achievementNum:" + achievementNum);

        // Empty table or nothing unlocked: nothing to complete.
        if (achievementNum < 1) { return false; }
        if (unlockedNum < 1) { return false; }

        //残り1つになったら，すべてのアチーブメント取得を解除
        if (unlockedNum == achievementNum - 1)
        {
            // Re-enters UnlockAchievement; after this the count is 97/97, so the nested check
            // returns false and the recursion stops.
            UnlockAchievement("CompleteAllAch");
            return true;
        }

        return false;
    }

    public bool DisplayUnlockedAcheivementAll()
    {
        foreach (KeyValuePair<String, AchievementInfo> kvp in table)
        {
            if (kvp.Value.unlocked == true)
            {
                Debug.Log("Key:" + kvp.Key + ",Value" + kvp.Value.name);
            }
        }
        return true;
    }

    public bool StatusGetFloat(string id, ref float ret_value)
    {
        if (!IsReady)
        {
            return false;
        }
        return SteamUtil.SteamGetFloat(id, ref ret_value);
    }

    /// <summary>
    /// Unlike the other stat accessors, this also requires isCreated.
    /// </summary>
    public bool StatusGetInt(string id, ref int ret_value)
    {
        if (!IsReady)
        {
            return false;
        }
        if (!isCreated)
        {
            return false;
        }
        return SteamUtil.SteamGetInt(id, ref ret_value);
    }

    public bool StatusSetFloat(string id, float in_value)
    {
        if (!IsReady)
        {
            return false;
        }
        var result_set = SteamUtil.SteamSetFloat(id, in_value);
        var result_store = SteamUtil.SteamStoreStats();
        return result_set && result_store;
    }

    public bool StatusSetInt(string id, int in_value)
    {
        if (!IsReady)
        {
            return false;
        }
        // Writes the value and then stores it. Both must succeed for true.
        var result_set = SteamUtil.SteamSetInt(id, in_value);
        var result_store = SteamUtil.SteamStoreStats();
        return result_set && result_store;
    }

    //平均レートを更新する
    public bool StatusUpdateAvgRateStat(string id, float flCountThisSession, double dSessionLength)
    {
        if (!IsReady)
        {
            return false;
        }
        return SteamUtil.SteamUpdateAvgRateStat(id, flCountThisSession, dSessionLength);
    }


    /// <summary>
    /// Reads and writes through the shared Common instance, not this one. An unknown stat returns
    /// false before any write.
    /// </summary>
    public bool StatusIncrementInt(string statID)
    {
        int statVar = 0;

        if (!Common.achievementManager.StatusGetInt(statID, ref statVar))
        {
            Debug.LogError("存在しないStatus Nameです");
            return false;
        }
        Common.achievementManager.StatusSetInt(statID, statVar + 1);
        return true;
    }

    /// <summary>
    /// Returns true even when the stat can't be read and nothing is added.
    /// </summary>
    public bool StatusAddFloat(string statID, float add)
    {
        float statVar = 0.0f;

        if (Common.achievementManager.StatusGetFloat(statID, ref statVar))
        {
            Common.achievementManager.StatusSetFloat(statID, statVar + add);
        }
        return true;
    }

    /// <summary>
    /// Each unlock also re-runs the completion check, so the completion achievement can be unlocked
    /// partway through the loop.
    /// </summary>
    public void UnlockAllAchievements()
    {
        foreach (KeyValuePair<string, AchievementInfo> kvp in table)
        {
            UnlockAchievement(kvp.Value.id);
        }
    }

    public string SteamGetCurrentLanguage()
    {
        string language = "";
        language = SteamUtil.SteamGetCurrentGameLanguage();
        return language;
    }
}
