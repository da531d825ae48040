/*
 * Runs an air-combat mission as a coroutine. It caches the air units under four wave roots and
 * plays the opening radio lines, then polls every fixed step. During that poll, a wave that drops
 * to two or fewer live air units activates one reinforcement group for the current difficulty, and
 * falling target counts or player damage trigger one-time voice lines. Clearing every target after
 * all four reinforcements ends the mission. Local flags make each event fire once, and each event
 * coroutine is awaited, so polling pauses while it runs.
 */
using Gettext.VS;
using System.Collections;
using UnityEngine;

public class AntiAirScript : ScriptFunction {

	public AudioClip bgmIntro;
	public AudioClip bgmLoop;

	public GameObject waveCenter;
	public GameObject waveUp;
	public GameObject waveLeft;
	public GameObject waveRight;
	/// <summary>
	/// Filled once in main with GetComponentsInChildren, which skips inactive children, so units
	/// activated later are never counted by CountWave.
	/// </summary>
	public DynamicObject[] scriptListCenter;
	public DynamicObject[] scriptListUp;
	public DynamicObject[] scriptListLeft;
	public DynamicObject[] scriptListRight;

	/// <summary>
	/// Indexed 0 to 3 by Add1 to Add4, so each difficulty array needs four groups.
	/// </summary>
	public Group[] groupBeginer;
	public Group[] groupEasy;
	public Group[] groupNoraml;
	public Group[] groupHard;

    public VoiceMessagePool voiceData;

	private enum WavePosName{
		Center,
		Up,
		Left,
		Right,
	}

	public override IEnumerator main () {
		//Bool
		bool event1Flag = false;
		bool event2Flag = false;
		bool add1Flag = false;
		bool add2Flag = false;
		bool add3Flag = false;
		bool add4Flag = false;

		bool damage1Flag = false;
		bool damage2Flag = false;

		//get scripts
		scriptListCenter = waveCenter.GetComponentsInChildren<DynamicObject> ();
		scriptListUp = waveUp.GetComponentsInChildren<DynamicObject> ();
		scriptListLeft = waveLeft.GetComponentsInChildren<DynamicObject> ();
		scriptListRight = waveRight.GetComponentsInChildren<DynamicObject> ();

		Common.LongRadarRange = 25000;

		MissionStart ();

		//bgm
		if (bgmIntro != null) {
			SystemManager.PlayBGM (bgmIntro, bgmLoop);
		}
		if (bgmIntro == null) {
			SystemManager.PlayBGM (bgmLoop, true);
		}
		yield return StartCoroutine (Common.WaitTime (2.0f));

		yield return StartCoroutine (StartEvent ());

		while (true) {
			yield return new WaitForFixedUpdate ();
			// All checks are skipped while an event scene runs, so nothing fires during it.
			if (Common.EventSceneMode) {
				continue;
			}

			// Center maps to group 0, Left to 1, Right to 2 and Up to 3. The flag is set even when
			// the difficulty is outside 0 to 3 and no group is activated.
			if(CountWave((int)WavePosName.Center) <= 2 && !add1Flag){
				yield return StartCoroutine (Add1 ());
				add1Flag = true;
			}
			if(CountWave((int)WavePosName.Left) <= 2 && !add2Flag){
				yield return StartCoroutine (Add2 ());
				add2Flag = true;
			}
			if(CountWave((int)WavePosName.Right) <= 2 && !add3Flag){
				yield return StartCoroutine (Add3 ());
				add3Flag = true;
			}
			if(CountWave((int)WavePosName.Up) <= 2 && !add4Flag){
				yield return StartCoroutine (Add4 ());
				add4Flag = true;
			}

			if (CountTarget() < 10 && !event1Flag) {
				yield return StartCoroutine (Event1 ());
				event1Flag = true;
			}
			// Requires Event1 first. If the count drops from 12 to 4 in one step, Event1 plays,
			// then Event2 plays in the same pass if the count is still below 5.
			if (CountTarget() < 5 && event1Flag && !event2Flag) {
				yield return StartCoroutine (Event2 ());
				event2Flag = true;
			}

			// All four reinforcements must have been triggered, so a zero count before then does
			// not end the mission.
			if (CountTarget () == 0 && add1Flag && add2Flag && add3Flag && add4Flag) {
				yield return StartCoroutine (Clear ());
			}

			if (PlayerUnitTrans) {
				DynamicObject script = PlayerUnitTrans.GetComponent<DynamicObject>();
				// With maxHp 100 and hp dropping to 25 in one step, Damage1 plays, then Damage2
				// follows in the same pass, because damage1Flag is already set and hp is still
				// below 30.
				if (script && script.hp > 0f) {
					if (script.hp / script.maxHp < 0.7f && !damage1Flag) {
						yield return StartCoroutine (Damage1 ());
						damage1Flag = true;
					}
					if (script.hp / script.maxHp < 0.3f && damage1Flag && !damage2Flag) {
						yield return StartCoroutine (Damage2 ());
						damage2Flag = true;
					}
				}
			}
		}
	}


	/// <summary>
	/// Counts units in the chosen wave that exist, are active in the hierarchy, are of AIR type and
	/// have hp above zero. id must be one of the four WavePosName values.
	/// </summary>
	private int CountWave(int id){
		DynamicObject[] tmpScriptList = null;

		if(id == (int)WavePosName.Center){
			tmpScriptList = scriptListCenter;
		}else if(id == (int)WavePosName.Left){
			tmpScriptList = scriptListLeft;
		}else if(id == (int)WavePosName.Right){
			tmpScriptList = scriptListRight;
		}else if(id == (int)WavePosName.Up){
			tmpScriptList = scriptListUp;
		}

		int enemyCount = 0;

		//count active enemy unit
		for (int i = 0; i < tmpScriptList.Length; i++) {
			if(tmpScriptList[i] != null && tmpScriptList[i].gameObject.activeInHierarchy){ 
				if(tmpScriptList[i].unitType == Common.UnitTypeEnum.AIR && tmpScriptList[i].hp > 0.0f){
					enemyCount++;
				}
			}
		}
		return enemyCount;
	}


	private IEnumerator StartEvent(){
		var waitTime = 0f;
		// Plays messages 0 through 8, nine in all, waiting for the duration each VoiceMessage call
		// returns.
		for (int i = 0; i <= 8; i++) {
			waitTime = VoiceMessage(voiceData.GetVoiceMessageAtIndex(i));
			yield return StartCoroutine(Common.WaitTime (waitTime));
		}
	}
	private IEnumerator Event1(){
		yield return StartCoroutine(Common.WaitTime (1.5f));

		var waitTime = 0.0f;
        waitTime = VoiceMessage(voiceData.GetVoiceMessageAtIndex(9));
		yield return StartCoroutine(Common.WaitTime (waitTime));
        waitTime = VoiceMessage(voiceData.GetVoiceMessageAtIndex(10));
		yield return StartCoroutine(Common.WaitTime (waitTime + 1f));
        waitTime = VoiceMessage(voiceData.GetVoiceMessageAtIndex(11));
		yield return StartCoroutine(Common.WaitTime (waitTime));
	}
	private IEnumerator Event2(){
		yield return StartCoroutine(Common.WaitTime (1.5f));

		var waitTime = 0.0f;
        waitTime = VoiceMessage(voiceData.GetVoiceMessageAtIndex(12));
		yield return StartCoroutine(Common.WaitTime (waitTime));
	}

	private IEnumerator Add1(){
		yield return StartCoroutine(Common.WaitTime (1.5f));

		// CurrentDifficulty 0 to 3 selects groupBeginer, groupEasy, groupNoraml or groupHard; any
		// other value activates nothing.
		if (CurrentDifficulty == 0) {
			groupBeginer [0].Active ();
		} else if (CurrentDifficulty == 1) {
			groupEasy [0].Active ();
		} else if (CurrentDifficulty == 2) {
			groupNoraml [0].Active ();
		} else if (CurrentDifficulty == 3) {
			groupHard [0].Active ();
		}
	}
	private IEnumerator Add2(){
		yield return StartCoroutine(Common.WaitTime (1.5f));

		if (CurrentDifficulty == 0) {
			groupBeginer [1].Active ();
		} else if (CurrentDifficulty == 1) {
			groupEasy [1].Active ();
		} else if (CurrentDifficulty == 2) {
			groupNoraml [1].Active ();
		} else if (CurrentDifficulty == 3) {
			groupHard [1].Active ();
		}
	}

	private IEnumerator Add3(){
		yield return StartCoroutine(Common.WaitTime (1.5f));

		if (CurrentDifficulty == 0) {
			groupBeginer [2].Active ();
		} else if (CurrentDifficulty == 1) {
			groupEasy [2].Active ();
		} else if (CurrentDifficulty == 2) {
			groupNoraml [2].Active ();
		} else if (CurrentDifficulty == 3) {
			groupHard [2].Active ();
		}
	}
	private IEnumerator Add4(){
		yield return StartCoroutine(Common.WaitTime (1.5f));

		if (CurrentDifficulty == 0) {
			groupBeginer [3].Active ();
		} else if (CurrentDifficulty == 1) {
			groupEasy [3].Active ();
		} else if (CurrentDifficulty == 2) {
			groupNoraml [3].Active ();
		} else if (CurrentDifficulty == 3) {
			groupHard [3].Active ();
		}
	}

	private IEnumerator Damage1(){
		yield return StartCoroutine(Common.WaitTime (1f));

		var waitTime = 0.0f;
        waitTime = VoiceMessage(voiceData.GetVoiceMessageAtIndex(13));
		yield return StartCoroutine(Common.WaitTime (waitTime));
	}
	private IEnumerator Damage2(){
		yield return StartCoroutine(Common.WaitTime (1f));

		var waitTime = 0.0f;
        waitTime = VoiceMessage(voiceData.GetVoiceMessageAtIndex(14));
		yield return StartCoroutine(Common.WaitTime (waitTime));
	}

	private IEnumerator Clear(){
		yield return StartCoroutine(Common.WaitTime (1f));

		var waitTime = 0.0f;
        waitTime = VoiceMessage(voiceData.GetVoiceMessageAtIndex(15));
		yield return StartCoroutine(Common.WaitTime (waitTime));

		MissionAccomplished ();
		// With five missions, campaign number 2 passes 3 and number 4, the last index, passes -1.
		if(Common.MyAccount.campaignList[Common.MyAccount.usingCampaignNumber].campaignNumber != Common.MissionList.missionList.Length - 1){
			MissionFinish (Common.MyAccount.campaignList[Common.MyAccount.usingCampaignNumber].campaignNumber + 1);		//campaign
		}else{
		MissionFinish (-1);
		}
		// Keeps Clear from returning to main's loop, where a zero target count would start Clear
		// again on the next step.
		yield return StartCoroutine (Common.WaitTime (1000f));
	}
}
