/*
 * Asset listing achievement entries, built from Steam data or loaded as a resource.
 */
using UnityEngine;

using System.Collections.Generic;

public class AchievementInfoList : ScriptableObject
{
    public List<AchievementInfo> inner;
}
