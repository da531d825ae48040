/*
 * Runs the first campaign mission as a coroutine script. After an intro cutscene, skipped during
 * replay playback, it plays two scripted dialogue sequences. It then polls each fixed step to
 * spawn two difficulty-dependent reinforcement groups, react to player damage and finish the
 * mission. The local flags in main record which one-shot events have fired, and because each event
 * coroutine is awaited, polling pauses while a sequence runs. Clear grants the stage achievements
 * and hands the next campaign number, or -1 after the last mission, to MissionFinish.
 */
using System.Collections;

using UnityEngine;

public class M01_MissionScript : ScriptFunction
{
	public AudioClip bgmIntro;

	public AudioClip bgmLoop;

	public FighterScript erissScript;

	public Group[] groupBeginer, groupEasy, groupNoraml, groupHard;

	public VoiceMessagePool voiceData;
	
	public override IEnumerator main ()
	{
		IsTimeModeProgress = false;
		// One-shot flags: each is set once and never cleared.
		bool add1Flag = false;
		bool add2Flag = false;
		bool damage1Flag = false;
		bool damage2Flag = false;
		bool damage3Flag = false;
		
		Common.LongRadarRange = 30000;
		
		MissionStart ();
		yield return StartCoroutine (Common.WaitTime (0.05f));
		//リプレイ再生中はイベントシーンを飛ばす
		if (!(Common.replayManager.IsPlaying)) {
			yield return StartCoroutine (EnterEventScene ("M01_event1"));
			FadeIn (0.5f);
		}
		
		//BGM再生
		SystemManager.PlayBGM(bgmLoop, true);
		yield return StartCoroutine(Common.WaitTime(1.0f));

		yield return StartCoroutine (StartEvent ());
		
		//本編開始
	
		yield return StartCoroutine (Common.WaitTime (0.0f));
		yield return StartCoroutine (Event1 ());

		yield return StartCoroutine (Common.WaitTime (1.0f));

		yield return StartCoroutine (Event2 ());
	
		while (true) {
			yield return new WaitForFixedUpdate ();
		
			if (!(Common.EventSceneMode)) {

				//増援を全滅させたらクリア
				if (add1Flag && add2Flag && CountEnemy () == 0) {
					// Clear ends with a 1000 s wait, so this loop stays held there after
					// MissionFinish.
					yield return StartCoroutine (Clear ());
				}
				
				//敵残機1以下になったら
				if (add1Flag && !add2Flag && CountEnemy () <= 1) {
					// The Add2 test comes before the Add1 test, so the pass that starts Add1
					// cannot also start Add2; Add2 waits for a later pass with at most one enemy
					// left.
					add2Flag = true;
					yield return StartCoroutine (Add2 ());
				}
		
				//敵残機1以下かつまだADD1になってなかったら
				if (!add1Flag && !add2Flag && CountEnemy () <= 1) {
					add1Flag = true;
					yield return StartCoroutine (Add1 ());
				}
		
				//プレイヤー被弾時イベント
				if (PlayerUnitTrans) {
					DynamicObject script = PlayerUnitTrans.GetComponent<DynamicObject>();
					
					// Worked case: with maxHp 1000, a drop to 150 hp in one step plays Damage1,
					// then Damage2 and Damage3 in the same pass, since each flag is set before the
					// next test.
					if (script && script.hp > 0) {
						//メッセージ　被弾１
						if (script.hp / script.maxHp < 0.8f
							&& !damage1Flag) {
						
							yield return StartCoroutine (Damage1 ());
							damage1Flag = true;
						}
				
						//メッセージ　被弾２
						if (script.hp / script.maxHp < 0.5f
							&& damage1Flag && !damage2Flag) {
						
							yield return StartCoroutine (Damage2 ());
							damage2Flag = true;
						}
				
						//メッセージ　被弾３
						if (script.hp / script.maxHp < 0.2f
							&& damage1Flag && damage2Flag&& !damage3Flag) {
						
							yield return StartCoroutine (Damage3 ());
							damage3Flag = true;
						}	
					}
				}
			}
		}
	}
	
	IEnumerator StartEvent ()
	{
		float waitTime = 0.0f;
		yield return StartCoroutine (Common.WaitTime (0.0f));
	}
	
	IEnumerator Event1 ()
	{
		//指示
		yield return StartCoroutine (Common.WaitTime (1.5f));
		
		//エリス：プレイヤー逃げたら加速する
		IEnumerator erissThrotthle = ErissThrottle ();
		// The enumerator is kept so that StopCoroutine below stops this exact instance.
		StartCoroutine (erissThrotthle);
		
		float waitTime = 0.0f;
		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (3));
		yield return StartCoroutine (Common.WaitTime (waitTime));
		
		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (4));
		yield return StartCoroutine (Common.WaitTime (waitTime + 1.0f));
		
		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (5));
		yield return StartCoroutine (Common.WaitTime (waitTime));
		
		//エリス加速制御解除 && 
		//エリス：回避のため距離を取り、その後攻撃を仕掛ける
		StopCoroutine (erissThrotthle);
		// After the dialogue Eriss discharges a weapon; 4 s later isRunAway is cleared, followed
		// by a further 3 s pause.
		erissScript.GetComponent<FCS>().DischargeWeapon (erissScript.gameObject, null, 0, false);
		yield return StartCoroutine (Common.WaitTime (4.0f));
		erissScript.settingAI.isRunAway = false;
		yield return StartCoroutine (Common.WaitTime (3.0f));
	}
	
	IEnumerator ErissThrottle ()
	{
		while (true) {
			yield return new WaitForFixedUpdate ();
			// Holds Eriss near 1500 each fixed step: throttle 0.9 below that speed, 0 at or above
			// it.
			if (erissScript.GetComponent<AirPlane>().Speed < 1500) {
				erissScript.GetComponent<AirPlane>().inputThrottle = 0.9f;
			} else {
				erissScript.GetComponent<AirPlane>().inputThrottle = 0.0f;
			}
		}
	}
	
	IEnumerator Event2 ()
	{
		//指示(次の敵)
		yield return StartCoroutine (Common.WaitTime (1.5f));
		
		float waitTime = 0.0f;
		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (6));
		yield return StartCoroutine (Common.WaitTime (waitTime));
		
		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (7));
		yield return StartCoroutine (Common.WaitTime (waitTime + 1.0f));
		
		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (8));
		yield return StartCoroutine (Common.WaitTime (waitTime));
		
		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (9));
		yield return StartCoroutine (Common.WaitTime (waitTime));
		
		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (10));
		yield return StartCoroutine (Common.WaitTime (waitTime));
		
		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (11));
		yield return StartCoroutine (Common.WaitTime (waitTime));
	}
	
	IEnumerator Add1 ()
	{
		//指示
		yield return StartCoroutine (Common.WaitTime (1.5f));
		
		//エリス：後続を確認し、蹴散らしておいてくれ (登場後すぐに指示）
		//敵Add → Completeイベント
		if (CurrentDifficulty == 0) {
			// CurrentDifficulty 0 to 3 selects the beginner, easy, normal or hard array; index 0
			// is the first reinforcement, index 1 in Add2 the second. Any other value activates
			// nothing.
			groupBeginer[0].Active ();
		}
		if (CurrentDifficulty == 1) {
			groupEasy[0].Active ();
		}
		if (CurrentDifficulty == 2) {
			groupNoraml[0].Active ();
		}
		if (CurrentDifficulty == 3) {
			groupHard[0].Active ();
		}
		
		float waitTime = 0.0f;
		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (12));
		yield return StartCoroutine (Common.WaitTime (waitTime));
		
		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (13));
		yield return StartCoroutine (Common.WaitTime (waitTime));
		
		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (14));
		yield return StartCoroutine (Common.WaitTime (waitTime));
	}
	
	IEnumerator Add2 ()
	{
		//指示
		yield return StartCoroutine (Common.WaitTime (1.5f));
		//敵Add → Completeイベント
		if (CurrentDifficulty == 0) {
			groupBeginer[1].Active ();
		}
		if (CurrentDifficulty == 1) {
			groupEasy[1].Active ();
		}
		if (CurrentDifficulty == 2) {
			groupNoraml[1].Active ();
		}
		if (CurrentDifficulty == 3) {
			groupHard[1].Active ();
		}
		
		float waitTime = 0.0f;
		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (15));
		yield return StartCoroutine (Common.WaitTime (waitTime));
	}
	
	IEnumerator Damage1 ()
	{
		//被弾
		//次の被弾までに時間を空ける
		yield return StartCoroutine (Common.WaitTime (1.0f));
		float waitTime = 0.0f;
		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (16));
		yield return StartCoroutine (Common.WaitTime (waitTime));
	}
	
	IEnumerator Damage2 ()
	{
		//次の被弾までに時間を空ける
		yield return StartCoroutine (Common.WaitTime (1.0f));
		float waitTime = 0.0f;
		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (17));
		yield return StartCoroutine (Common.WaitTime (waitTime));
	}
	
	IEnumerator Damage3 ()
	{
		//次の被弾までに時間を空ける
		yield return StartCoroutine (Common.WaitTime (1.0f));
		float waitTime = 0.0f;
		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (18));
		yield return StartCoroutine (Common.WaitTime (waitTime));
	}
	
	bool ClearAchievementUnique ()
	{
		// Unlocks the clear-time achievements for limits of 600, 300 and 180 seconds, then the
		// clear achievement and the clear-count stat.
		if (Common.replayManager.IsPlaying)
		{
			return false;
		}
		
		//レベル１専用
		string csvKey;
		float totalTime;

		#region スコアタイムアタック
		csvKey = "ST01_CLEAR_10MIN";
		totalTime = 600;
		UnlockClearTimeAchievement(csvKey, totalTime);

		csvKey = "ST01_CLEAR_5MIN";
		totalTime = 300;
		UnlockClearTimeAchievement(csvKey, totalTime);

		csvKey = "ST01_CLEAR_3MIN";
		totalTime = 180;
		UnlockClearTimeAchievement(csvKey, totalTime);
		#endregion

		#region ステージクリア
		csvKey = "ST01_CLEAR";
		Common.achievementManager.UnlockAchievement(csvKey);

		//ステージクリアカウント
		string key = "ST01ClearCnt";
		Common.achievementManager.StatusIncrementInt(key);
		#endregion

		#region オールキル
		// The all-kill achievement is unlocked only if no enemies remain when Clear reaches this
		// point.
		if (CountEnemy() <= 0)
		{
			csvKey = "ST01_ALL_KILL";
			Common.achievementManager.UnlockAchievement(csvKey);
		}
		#endregion

		return true;
	}

	IEnumerator Clear ()
	{
		yield return StartCoroutine (Common.WaitTime (1.0f));
		float waitTime = 0.0f;
		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (19));
		yield return StartCoroutine (Common.WaitTime (waitTime));
		

		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (20));
		yield return StartCoroutine (Common.WaitTime (waitTime + 1.5f));

		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (21));
		yield return StartCoroutine (Common.WaitTime (waitTime));

		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (22));
		yield return StartCoroutine (Common.WaitTime (waitTime + 0.5f));

		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (23));
		yield return StartCoroutine (Common.WaitTime (waitTime));

		MissionAccomplished ();

		//クリアを伴った実績処理
		ClearAchievementUnique();
		
		// 最終ミッションの場合は campaignNumber = -1 としてゲームクリアと判定させる

		if (Common.MyAccount.campaignList [Common.MyAccount.usingCampaignNumber].campaignNumber != Common.MissionList.missionList.Length - 1)
		{
			// Example: with 10 missions listed, campaign number 3 hands 4 to MissionFinish, while
			// 9, the last index, hands -1.
			MissionFinish (Common.MyAccount.campaignList [Common.MyAccount.usingCampaignNumber].campaignNumber + 1);
		} else {
			MissionFinish(-1);
		}

		yield return StartCoroutine (Common.WaitTime (1000.0f));
	}
}
