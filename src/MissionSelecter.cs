/*
 * On Awake, loads the scene of the active campaign slot's mission, or the Title scene when its
 * number is -1 or out of range.
 */
using UnityEngine;

public class MissionSelecter : Common {

	// Use this for initialization
	void Awake () {

		// 現在のキャンペーンを取得
		int num = MyAccount.campaignList[MyAccount.usingCampaignNumber].campaignNumber;
		ScriptFunction.CurrentMissionID = num;

		if(num != -1 && num < MissionList.missionList.Length){
			string sceneName = MissionList.missionList[num].sceneName;
			Application.LoadLevel(sceneName) ;

		}else{
			num = MissionList.missionList.Length-1;
			Application.LoadLevel("Title") ;
		}

	}
}
