/*
 * Unlocks an achievement when a set number of kills falls within a time span, keeping kill times
 * in a queue that slides forward by one each time it reaches the required count.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

//連続killカウンター
public class KillPeriodCounter 
{
    private AchievementManager achievementManager;
    Queue<float> killedTimes;
    private int thresholdKillNum;
    private float thresholdPeriod;
    private string id;
    //先頭から指定したキル数分間をみて，期間内のキルとしてカウントをとることで
    public KillPeriodCounter(float thresholdPeriod_in, int thresholdKillNum_in, string id_in, AchievementManager manager_in)
    {
        killedTimes = new Queue<float>(64);
        achievementManager = manager_in;
        thresholdPeriod = thresholdPeriod_in;
        thresholdKillNum = thresholdKillNum_in;
        id = id_in;
    }

    public bool DisplayTimes()
    {
        return true;
    }
   
    public bool UpdateKillPeriodAchievement(float nowtime)
    {
        // Negative times are rejected before being queued.
        if (nowtime < 0)
        {
            return false;
        }

        killedTimes.Enqueue(nowtime);
        // At least two times are needed even when the threshold is one.
        if (killedTimes.Count < 2)
        {
            return false;
        }


        if (killedTimes.Count < thresholdKillNum)
        {
            return false;
        }

        //　必要キル数分みて，その中で分解してる時間
        float timePeriod;
        // Removing the oldest time keeps the window at the threshold size: for 3 kills within 5
        // seconds, kills at 1, 2 and 4 give a period of 3 and unlock.
        float firstTime = killedTimes.Dequeue();

        timePeriod = nowtime - firstTime;
        

        //キューから抜き出して，回数満たしてて，
        //タイムが期間に収まれば実績解除
       
        
        Debug.LogWarning("killCount: " + killedTimes.Count);
        Debug.LogWarning("first:" + firstTime + "last:" + nowtime);
        Debug.LogWarning("period:" + timePeriod);
        if (timePeriod < thresholdPeriod)
        {
            achievementManager.UnlockAchievement(id);
            return true;
        }

        return false;
    }


}
