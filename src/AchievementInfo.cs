using UnityEngine;

[System.Serializable]
//外に出す共通情報、　実績値以外の実績に関する 静的データ

public class AchievementInfo : ScriptableObject
{
    /// <summary>
    /// Used as the dictionary key in the manager and passed to Steam when unlocking, so it must
    /// match the Steam achievement API name exactly.
    /// </summary>
    public string id;		// realtime and exported ID for steamworks
    public string name;		// achievement name
    public int number;		// achievement number
    public string condition;// achievement condition
    public bool isSteam;
    /// <summary>
    /// Not serialized as a field, so the unlocked state is lost between sessions and reloaded from
    /// Steam.
    /// </summary>
    public bool unlocked {get;set;}

    /// <summary>
    /// The last two parameters default to false, so a call without them gives a non-Steam, locked
    /// entry.
    /// </summary>
    public void SetParam(string id_in, string name_in, int number_in, string condition_in,  bool isSteam_in=false, bool state_in=false)
    {
        id = id_in;
        name = name_in;
        number = number_in;
        condition = condition_in;
        isSteam = isSteam_in;
        unlocked = state_in;
    }
}
