/*
 * Maps string keys to AchievementInnerStatus objects in a private dictionary.
 */
using UnityEngine;

using System.Collections.Generic;
/// <summary>
/// ステータス格納用テーブル
/// アチーブメントに関連付けられた統計情報を格納するクラス
/// </summary>

public class AchievementInnerStatusManager
{
    private Dictionary<string, AchievementInnerStatus> statDictionary;
}
