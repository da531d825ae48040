/*
 * Runs a ship-attack mission without a fade-in. It starts the music, plays one radio order, then
 * polls every fixed step outside event scenes and, once no targets remain, plays the clear line
 * and finishes.
 */
using Gettext.VS;
using System.Collections;
using UnityEngine;

/// <summary>
/// 対艦戦ミッション
/// </summary>
public class AntiSeaScript : ScriptFunction {
	public AudioClip bgmIntro;
	public AudioClip bgmLoop;

	public override IEnumerator main () {
		MissionStart();
		
		Common.LongRadarRange = 25000f;

		if (bgmIntro != null) {
			SystemManager.PlayBGM (bgmIntro, bgmLoop);
		}
		if (bgmIntro == null) {
			SystemManager.PlayBGM (bgmLoop, true);
		}

		yield return StartCoroutine(Common.WaitTime (2.0f));
			
		yield return StartCoroutine(StartEvent ());

		while (true) {
			yield return new WaitForFixedUpdate ();
			if (Common.EventSceneMode) {
				continue;
			}
			
			if (CountTarget() == 0) {
				yield return StartCoroutine (Clear ());
			}
		}
	}
	/// <summary>
	/// スタートイベント
	/// </summary>
	/// <returns></returns>
	private IEnumerator StartEvent(){
		var waitTime = VoiceMessage(Common.VoiceBlueColor, Strings.T("AWACS"), Strings.T("すべての敵船舶を破壊せよ"), 5f);
		yield return StartCoroutine(Common.WaitTime (waitTime));
	}
	/// <summary>
	/// クリアイベント
	/// </summary>
	/// <returns></returns>
	private IEnumerator Clear(){
		yield return StartCoroutine(Common.WaitTime (1f));

		var waitTime = VoiceMessage(Common.VoiceBlueColor, Strings.T("AWACS"), Strings.T("すべての目標の破壊を確認") +" \n"+ Strings.T("帰投せよ"), 5f);
		yield return StartCoroutine(Common.WaitTime (waitTime));

		MissionAccomplished ();
		// Campaign number 2 of five missions passes 3; the last index, 4, passes -1 instead.
		if(Common.MyAccount.campaignList[Common.MyAccount.usingCampaignNumber].campaignNumber != Common.MissionList.missionList.Length - 1){
			MissionFinish (Common.MyAccount.campaignList[Common.MyAccount.usingCampaignNumber].campaignNumber + 1);		//campaign
		}else{
		MissionFinish (-1);
		}
		// Holds Clear here so the polling loop cannot resume and call Clear a second time.
		yield return StartCoroutine (Common.WaitTime (1000f));
	}
}
