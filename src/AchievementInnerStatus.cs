using UnityEngine;

/// <summary>
/// アチーブメントに関連付けられたステータスのクラス
/// </summary>
public class AchievementInnerStatus
{
}
