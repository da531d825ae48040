/*
 * Drives a mission or event scene: each scene's script subclasses this class and supplies main(),
 * which Awake starts as a coroutine. Mostly static state carries the current mission, score, kill
 * counts, HUD messages and options between scripts and across the swap into and out of an event
 * scene. Update watches for player death, leaving the mission area and the pause key, while
 * FixedUpdate advances clearTime and counts down the message timers that OnGUI reads when drawing
 * subtitles and HUD text. Results flow from MissionAccomplished, MissionOver or MissionFaild
 * through SaveScore into the account data and then, after timed fades, into a scene load.
 * ExitEventScene undoes what EnterEventScene stashed, so it relies on that earlier call.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public abstract class ScriptFunction : Common
{
	// 共通Static変数
	public static new int CurrentMissionID              = 0;
	public static new int CurrentDifficulty             = 0;
	public static new string PlayerUnitName;
	public static new string[] PlayerWeaponName;
	
	// アップグレードフラグ
	private WeaponUseFlgs weaponUseFlgs;
	
	// シーン名
	public static string BeforeSceneName;
	/// <summary>
	/// Set by LoadSceneHanger before it loads the Hanger scene; Continue and Retry also pass
	/// NextSceneName to replayManager.StartRecording.
	/// </summary>
	public static string NextSceneName;
	
	// メニュー
	Contents[] pauseMenu;
	
	Contents[] faildMenu;
	
	// HUD用
	public static GUISkin UpperWindowSkin               = null;
	public static GUISkin skinHUD                       = null;
	public static Transform PlayerUnitTrans             = null;
	public static Transform EventPlayerUnitTrans        = null;		// イベントシーン開始前のプレイヤー情報を保持しています
	public static bool autoFlare                        = false;
	public static bool autoRecovery                     = false;
	public static SaveData.Account.ReticleMode reticleMode;
	public static bool aimAssist                        = false;
	public static SaveData.Account.TargetSelectMode targetSelectMode;
	public static bool ciwsMode                         = false;
	/// <summary>
	/// Recreated in every Start and handed the current clearTime on each plane or ship kill outside
	/// replay playback.
	/// </summary>
	public static KillPeriodCounter killPeriodCounterPlane;
	public static KillPeriodCounter killPeriodCounterShip;

	// TimeMode用変数
	public static bool IsTimeModeProgress               = false;
	private System.Diagnostics.Stopwatch stopWatch      = new System.Diagnostics.Stopwatch();
	
	/// <summary>
	/// Seconds of mission time, advanced in FixedUpdate outside event scenes and zeroed by
	/// MissionStart; it drives the time bonus, the stored best time, the flight-time status and the
	/// time-based achievements.
	/// </summary>
	public static float clearTime                       = 0f;
	/// <summary>
	/// Inputs to the SaveScore formula; as public instance fields they can differ per mission
	/// script.
	/// </summary>
	public new int ClearBonus                           = 20000;
	public new float TimeBonus                          = 20000f;
	public new float TargetTime                         = 600f;      // モンハン風
	/// <summary>
	/// A clear at or under this many seconds earns the full TimeBonus.
	/// </summary>
	public new int MaxBonusTime                         = 120;	// 最大ボーナスは120s
	public static int score                             = 0;
	public static bool clearStatus                      = false;
	public static int cost                              = 0;
	private static int playerKillCount                  = 0;
	private static int playerKillAceCount               = 0;
	private static int playerKillAirplaneCount          = 0;
	private static int playerKillShipCount              = 0;
	public static int rank                              = 0;
	public static int destFighter                       = 0;		// 撃墜戦闘機
	public static int destAir                           = 0;		// 撃墜航空機
	public static int destGround                        = 0;		// 撃墜地上目標
	public static int destSea                           = 0;		// 撃墜海上目標
	public static bool allDestroyed                     = false;		// 全滅フラグ
	public static bool IsCampaignMode                   = false;
	
	public static MissionMode missionMode               = MissionMode.Mission;
	public static string MissionStartSceneName          = string.Empty;
	public static string ContinuePointSceneName         = string.Empty;
	/// <summary>
	/// Pause clears this, and Restart, Continue, Retry and ExitToTitle set it; while it is true the
	/// pause key does not resume from Pause mode.
	/// </summary>
	public static bool isPauseStateLocked               = false;
	
	// 箱庭→ミッション開始までの制限時間
	public static float TimeUp                          = 90 * 60;
	
	public static string CaptionWord						                         = string.Empty;
	/// <summary>
	/// Seconds spent continuously outside the mission area; Update restarts it whenever the player
	/// is back inside.
	/// </summary>
	private float courseOutTime					                             = 0;

	// Messagebox
	public static float VoiceMessageTimeLengthFactor                 = 0.15f;
	public static float VoiceMessageTimeMargine						             = 1;

	// HUDに表示させる文字
	private Color UpperWindowColor;
	private string UpperWindowSpeaker;
	private string UpperWindowMessage;
	/// <summary>
	/// Remaining display time of the subtitle window, counted down in FixedUpdate; DefaultGUI draws
	/// the window only while it is above zero.
	/// </summary>
	private float UpperWindowTime                       = 0;
	
	public static Font UpperWindowFont					= null;
	public static Texture UpperWindowTexture			= null;

	public static string ImportantMessage               = string.Empty;
	public static string UpperMessage                   = string.Empty;
	public static string MiddleMessage                  = string.Empty;
	public static string LowerMessage                   = string.Empty;
	
	public static float ImportantMessageTime            = 0f;
	public static float UpperMessageTime                = 0f;
	public static float MiddleMessageTime               = 0f;
	public static float LowerMessageTime                = 0f;
	
	/// <summary>
	/// A priority stays after its timer runs out, but the Update...Message methods then accept any
	/// priority because the timer is zero.
	/// </summary>
	public static int ImportantMessagePriority          = 0;
	public static int UpperMessagePriority              = 0;
	public static int MiddleMessagePriority             = 0;
	public static int LowerMessagePriority              = 0;
	private SpriteList[] spriteList;

	/// <summary>
	/// Pixels of button width per character for the upper, middle and lower HUD lines.
	/// </summary>
	private float messageLengthFactor                   = 22f;
	/// <summary>
	/// Saved by EnterEventScene and written back by ExitEventScene so the mission resumes with the
	/// random seed and alternate instance counter it had.
	/// </summary>
	private static int EventRandSeed                    = 0;
	private static int EventAltInstanceID               = 0;
	/// <summary>
	/// Mission-root children that EnterEventScene deactivated, and the looping sources that were
	/// playing; ExitEventScene reactivates and replays exactly these.
	/// </summary>
	private static List<GameObject> activeList          = new List<GameObject>();
	private static List<AudioSource> playList           = new List<AudioSource>();
	private float oldtimeUpdated                        = 0.0f;
	
	protected class WeaponUseFlgs{
		private bool usedFlare  = false;
		private bool usedGun    = false;
	}
	
	private class SpriteList{
		private string spriteMessage;
		private Texture spriteTexture;
		private Rect spriteRect;
		private Color spriteColor;
		private int spriteDepth;
		private float spriteTime;
	}
	
	
	/// <summary>
	/// The layer decides the role: on EventLayerID the object becomes EventRoot and switches the
	/// shared EventSceneMode on, otherwise it becomes MissionRoot. The AudioSource is added because
	/// VoiceMessage plays clips through GetComponent&lt;AudioSource&gt;(), and main() starts only
	/// after the skins are loaded and the message timers cleared.
	/// </summary>
	void Awake()
	{
		// 階層を与えて、子オブジェクトになる仕組み
		if(gameObject.layer == EventLayerID){
			if(EventSceneMode == false){
				EventSceneMode = true;
			}
			EventRoot  = this.transform;
		}else{
			MissionRoot = this.transform;
		}
		
		CommonSetting();
		
		if(UpperWindowSkin == null){
			UpperWindowSkin = Resources.Load("System/HUDSystem/Message") as GUISkin;
		}
		
		if(skinHUD == null){
			skinHUD = Resources.Load("System/HUDSystem/hud") as GUISkin;
		}
		
		ImportantMessageTime = 0;
		LowerMessageTime = 0;
		MiddleMessageTime = 0;
		UpperMessageTime = 0;
		
		gameObject.AddComponent<AudioSource>();
		GetComponent<AudioSource>().priority=1;
		
		StartCoroutine(main());
	}

	public abstract IEnumerator main();
	
	void Start()
	{
		// Moves every object still on the default layer onto the event or mission layer, matching
		// the mode Awake set for this scene.
		foreach(GameObject obj in (GameObject[])Component.FindObjectsOfType(typeof(GameObject))){
			if(obj != null && obj.layer == DefaultLayerID){
				if(EventSceneMode){
					obj.layer = EventLayerID;
				}
				if(EventSceneMode == false){
					obj.layer = MissionLayerID;
				}
			}
		}
		
		// Both counters are rebuilt with fresh state on each Start; only their arguments differ.
		killPeriodCounterPlane = new KillPeriodCounter(60.0f, 3, "1Min3Plane", achievementManager);
		killPeriodCounterShip = new KillPeriodCounter(180.0f, 2, "3Min2Ship", achievementManager);
	}
	
	void Update()
	{
		// 死んでないか？ｗ
		if(missionMode == MissionMode.Mission && EventSceneMode == false){
			if(PlayerUnitTrans != null){
				if(PlayerUnitTrans.GetComponent<DynamicObject>().hp == 0){
					MissionFaild();
				}
				
				if((PlayerUnitTrans.GetComponent<DynamicObject>().IsStayMissionArea()) == false){
					courseOutTime += Time.deltaTime;
					
					if(courseOutTime > 10){
						MissionFaild();
						courseOutTime = 0;
					}
				}else{
					courseOutTime = 0;
				}
			}
		}

		// ポーズ機能
		if(!replayManager.IsPlaying && Controller.PauseKeyUp()){
			switch(missionMode){
			case MissionMode.Pause:
				// 長押しを防ぐため、いろいろするまで押せないようになる。
				if(isPauseStateLocked == false){
					Restart();
				}
				break;
			case MissionMode.Mission:
				Pause();
				break;
			}
		}
		
		// 実績クエリ送信
		if(!replayManager.IsPlaying && missionMode == MissionMode.Mission && !EventSceneMode){
			// Runs every frame of live play; the flight-time status grows by the time since the
			// previous call.
			UpdateAchievementMissionCommonUpdate();			
		}
	}
	
	/// <summary>
	/// Unity does not call FixedUpdate while Time.timeScale is 0, so clearTime and all message
	/// timers freeze during Pause. Each timer is clamped at 0, which the Update...Message methods
	/// test for to detect an expired message.
	/// </summary>
	void FixedUpdate()
	{
		if(EventSceneMode == false){
			clearTime += Time.deltaTime;
		}
		UpperWindowTime                 = Mathf.Clamp(UpperWindowTime - Time.deltaTime, 0 , float.PositiveInfinity);
		ImportantMessageTime            = Mathf.Clamp(ImportantMessageTime - Time.deltaTime, 0 , float.PositiveInfinity);
		UpperMessageTime                = Mathf.Clamp(UpperMessageTime - Time.deltaTime, 0 , float.PositiveInfinity);
		MiddleMessageTime               = Mathf.Clamp(MiddleMessageTime - Time.deltaTime, 0 , float.PositiveInfinity);
		LowerMessageTime                = Mathf.Clamp(LowerMessageTime - Time.deltaTime, 0 , float.PositiveInfinity);
	}
	
	void OnGUI()
	{
		DefaultGUI();
	}
	
	public void DefaultGUI()
	{
		// 箱庭シーンで使われているGUIを移動
		GUI.skin = UpperWindowSkin;
		GUI.depth = 1;
		
		// A null color given to VoiceMessage becomes Color.clear, so such a message plays its
		// voice without any subtitle.
		if(UpperWindowTime > 0 && UpperWindowColor != Color.clear && MyAccount.enableSubtitle){
			GUI.skin.label.font      = UpperWindowFont;
			// Font size scales from a 1080-pixel reference: on a 720-pixel-high screen 35 * 720 /
			// 1080 gives 23.
			GUI.skin.label.fontSize  = (int)(35f * Screen.height / 1080f);
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			GUI.skin.label.fontStyle = FontStyle.Normal;
			// The text is drawn twice: first in half-transparent black offset 2 pixels right and
			// down as a shadow, then in the speaker color on top.
			GUI.skin.label.normal.textColor = new Color(0f, 0f, 0f, 0.5f);
			
			if(UpperWindowSpeaker != string.Empty){
				GUI.Label (RectCenter (-198, -508, 400, 50), "<< " + UpperWindowSpeaker + " >>");
			}
			if(UpperWindowMessage != string.Empty){
				GUI.Label (RectCenter (-598, -458, 1200, 120), " " + UpperWindowMessage + " ");
			}
			
			// Subtracting Color.black scaled by FieldScale lowers only the alpha, because
			// Color.black has zero RGB and an alpha of 1.
			GUI.skin.label.normal.textColor = UpperWindowColor - Color.black * FieldScale;

			if(UpperWindowSpeaker != string.Empty){
				GUI.Label (RectCenter (-200, -510, 400, 50), "<< " + UpperWindowSpeaker + " >>");
			}
			if(UpperWindowMessage != string.Empty){
				GUI.Label (RectCenter (-600, -460, 1200, 120), " " + UpperWindowMessage + " ");
			}
		}
		
		// HUD messages are not drawn when the HUD mode is Non, though their timers still run down
		// in FixedUpdate.
		if(MyAccount.hudMode != SaveData.Account.HUDMode.Non)
			HUDMessageBuffer();
	}

	// ポーズ
	public void Pause()
	{
		// Event scenes cannot be paused. A timeScale of 0 stops FixedUpdate and scaled-time waits,
		// and MenuPause is added as a component so Restart, Continue and Retry can find and remove
		// it.
		if(EventSceneMode){ return; }
		
		missionMode = MissionMode.Pause;
		isPauseStateLocked = false;
		
		gameObject.AddComponent<MenuPause>();
		
		Time.timeScale = 0.0f;
	}
	
	// ポーズ解除
	public void Restart()
	{
		if(missionMode == MissionMode.Pause){
			Destroy(GetComponent<MenuPause>());
		}
		// Restoring timeScale to 1 restarts FixedUpdate and with it clearTime.
		missionMode = MissionMode.Mission;
		isPauseStateLocked = true;
		Time.timeScale = 1.0f;
	}
	
	// ミッションから箱庭へ戻る
	public void Continue()
	{
		// Unlike Retry, which reloads the current level, this loads ContinuePointSceneName; both
		// stop the current recording and start a new one under NextSceneName, and clear persistent
		// objects with RemoveDontDestroyObject before loading.
		if(missionMode == MissionMode.Pause){
			Destroy(GetComponent<MenuPause>());
		}
		isPauseStateLocked = true;
		missionMode = MissionMode.Mission;
		Time.timeScale = 1.0f;
		SystemManager.FadeOutBGM();
		RemoveDontDestroyObject();
		replayManager.StopRecording();
		replayManager.StartRecording(NextSceneName);

		Application.LoadLevel(ContinuePointSceneName);
	}
	
	// やり直す
	public void Retry()
	{
		if(missionMode == MissionMode.Pause){
			Destroy(GetComponent<MenuPause>());
		}
		isPauseStateLocked = true;
		missionMode = MissionMode.Mission;
		Time.timeScale = 1.0f;
		SystemManager.FadeOutBGM();
		RemoveDontDestroyObject();
		replayManager.StopRecording();
		replayManager.StartRecording(NextSceneName);
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	// タイトルに戻る
	public void ExitToTitle()
	{
		// Destroys MenuPause without checking the mode and leaves the replay recording untouched.
		Time.timeScale = 1.0f;
		isPauseStateLocked = true;
		Destroy(GetComponent<MenuPause>());
		SystemManager.FadeOutBGM();
		RemoveDontDestroyObject();
		Application.LoadLevel("Title");
	}
	
	public static void AddScore(int score)
	{
		// The parameter hides the static field, so the total is reached through
		// ScriptFunction.score. Integer arithmetic divides first, then doubles: with a divisor of
		// 4, 1003 becomes 250, then 500. CurrentDifficulty must stay below DifficultyMaxNumber,
		// since equal values divide by zero.
		score = score / (DifficultyMaxNumber - CurrentDifficulty) * 2;
		ScriptFunction.score += score;
	}
	
	public static void AddCost(int cost)
	{
		// Same divisor as AddScore without the doubling, e.g. 1000 with a divisor of 4 adds 250;
		// SaveScore later subtracts the total.
		cost /= (DifficultyMaxNumber - CurrentDifficulty);
		ScriptFunction.cost += cost;
	}
	
	public static void AddKillCount()
	{
		// Kills during replay playback are not counted. The persistent total is raised only when
		// reading it succeeds, so a failed read leaves it unchanged.
		if(replayManager.IsPlaying){
			return;
		}		
		playerKillCount++;
		
		int killCount = 0;
		string id = "TotalKillCnt";
		if(achievementManager.StatusGetInt(id, ref killCount)){
			Debug.Log("---------" + killCount);
			achievementManager.StatusSetInt(id, killCount + 1);
		}
	}
	
	public static void AddKillAirplaneCount()
	{
		if(replayManager.IsPlaying){
			return;
		}		
		// The period counter receives mission time, which stops while paused.
		float killTime = clearTime;
		playerKillAirplaneCount++;
		killPeriodCounterPlane.UpdateKillPeriodAchievement(killTime);
		
		// ステータスにも書き込む
		int achievementKillAirplaneCount = 0;
		string id = "T_KillPlaneCnt";
		if(achievementManager.StatusGetInt(id, ref achievementKillAirplaneCount)){
			achievementManager.StatusSetInt(id, achievementKillAirplaneCount + 1);
		}
		
	}
	
	public static void AddKillShipCount()
	{
		if(replayManager.IsPlaying){
			return;
		}		
		playerKillShipCount++;
		
		float killTime = clearTime;
		killPeriodCounterShip.UpdateKillPeriodAchievement(killTime);
		
		// ステータスにも書き込む
		int achievementKillAirplaneCount = 0;
		string id = "T_KillShipCnt";
		if(achievementManager.StatusGetInt(id, ref achievementKillAirplaneCount)){
			achievementManager.StatusSetInt(id, achievementKillAirplaneCount + 1);
		}
	}
	
	public static void AddKillAceCount()
	{
		// This counter is also incremented during replay playback and is reset by MissionStart.
		Debug.Log("you killed an Ace.");
		
		playerKillAceCount++;
		Debug.Log("Kill Ace Count" + ":" +  playerKillAceCount);
	}
	
	public static int GetKillAirplaneCount()
	{
		return ScriptFunction.playerKillAirplaneCount;
	}
	
	public static int GetKillCount()
	{
		return ScriptFunction.playerKillCount;
	}
	
	public static int GetKillAceCount()
	{
		return ScriptFunction.playerKillAceCount;
	}
	
	public void MissionStart()
	{
		// Resets per-mission state, so it must run before the new mission's kills and scoring:
		// every counter, score, cost and clearTime is zeroed here.
		RadarModeLongRange = false;
		
		objectList.ResetUnitList();
		
		if(testMode == false){
			// Outside testMode the unit is spawned from the chosen name and weapons; in testMode
			// the scene must already hold an object tagged Player, or reading transform from the
			// null result throws.
			PlayerUnitTrans = ReloadPlayerUnit(PlayerUnitName, PlayerWeaponName).transform;			
		}else{
			PlayerUnitTrans = GameObject.FindWithTag("Player").transform;
		}

		missionMode = MissionMode.Mission;
		
		destAir = 0;
		destFighter = 0;
		destGround = 0;
		destSea = 0;
		score = 0;
		cost = 0;
		playerKillCount = 0;
		playerKillAceCount = 0;
		playerKillAirplaneCount = 0;
		playerKillShipCount = 0;
		clearTime = 0;
		clearStatus = false;
		// During replay playback the static option flags keep their current values instead of
		// being copied from the account.
		if(!replayManager.IsPlaying){
			autoFlare = MyAccount.autoFlare;
			autoRecovery = MyAccount.autoRecovery;
			reticleMode = MyAccount.reticleMode;
			aimAssist = MyAccount.aimAssist;
			ciwsMode = MyAccount.ciwsMode;
		}

		// This comes after autoFlare is set so the FlareManual check that follows reads this
		// mission's setting.
		Time.timeScale = 1.0f;

		// 実績クエリ初期化		
		UpdateAchievementMissionCommonStart();			
	}
	
	public void MissionUpdate()
	{
		// Priority 5 cannot displace a higher-priority important message, such as the 20 used for
		// mission results, while that one is still showing.
		UpdateImportantMessage(Gettext.VS.Strings.T("Mission Update"), 5, 3.0f);
		missionMode = MissionMode.Mission;
	}
	
	public void MissionOver()
	{
		// Scores the mission as cleared and stops recording; no scene is loaded here, which is
		// left to MissionFinish.
		clearStatus = true;
		SaveScore();
		if(replayManager.IsRecording){
			replayManager.StopRecording();
		}
		UpdateImportantMessage(Gettext.VS.Strings.T("Mission Over"), 20, 3.0f);
		
	}
	
	public void MissionAccomplished()
	{
		// Same as MissionOver apart from the message text.
		clearStatus = true;
		SaveScore();
		if(replayManager.IsRecording){
			replayManager.StopRecording();
		}
		UpdateImportantMessage(Gettext.VS.Strings.T("Mission Accomplished"), 20, 3.0f);
	}
	
	public void MissionFinish(int nextCampaignNumber)
	{
		MissionFinish(nextCampaignNumber, string.Empty);
	}
	
	public void MissionFinish(int nextCampaignNumber, string nextSceneName)
	{
		// During replay playback nothing is advanced or loaded here and only the music fades. In a
		// campaign the account's campaign number is set to nextCampaignNumber; outside one an
		// empty target defaults to FreeMission.
		if(!replayManager.IsPlaying){
			if(IsCampaignMode){
				MyAccount.campaignList[MyAccount.usingCampaignNumber].campaignNumber = nextCampaignNumber;	// キャンペーンを進める
				if(string.IsNullOrEmpty(nextSceneName)){
					// In a campaign, an empty target goes to MissionSelecter, which loads the next mission or Title.
					nextSceneName = "MissionSelecter";
				}
			}else{
				if(string.IsNullOrEmpty(nextSceneName)){
					nextSceneName = "FreeMission";
				}
			}
			StartCoroutine (StartReplaySceneClear(nextSceneName));
		}
		SystemManager.FadeOutBGM();
	}
	
	public virtual void MissionFaild()
	{
		// Standby ends Update's death and area checks and the pause key, since only Mission and
		// Pause react to it. In a campaign each failure raises campaignReborn and stamps the local
		// time; SaveScore is not called, so no score or clear is stored.
		missionMode = MissionMode.Standby;
		HUDScript.cameraMode = HUDScript.CameraMode.Failed;
		if(!replayManager.IsPlaying){
			replayManager.StopRecording();
		}
		print("Mission Faild");		
		UpdateImportantMessage(Gettext.VS.Strings.T("Mission Failed"), 20, 4.0f);
		
		UpdateAchievementMissionCommonMissionFailed();
		if(!replayManager.IsPlaying){
			if(IsCampaignMode){
				MyAccount.campaignList[MyAccount.usingCampaignNumber].campaignReborn++;
				MyAccount.campaignList[MyAccount.usingCampaignNumber].campaignLastTime = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
			}
			StartCoroutine (StartReplaySceneFaild());
		}
	}

	public void SaveScore()
	{
		// With the defaults the time bonus is 20000 * Clamp01((600 - t) / 480): t = 360 gives
		// 10000, any t up to 120 the full 20000, and t from 600 on gives 0. Cost is then
		// subtracted and a negative total floored at 0. score is changed in place, so each call
		// adds the bonuses again.
		score += ClearBonus;
		score += (int)((float)TimeBonus * Mathf.Clamp01((TargetTime - clearTime) / (TargetTime - MaxBonusTime)));
		score -= cost;
		
		Debug.Log("ClearBonus " + ClearBonus + " Cost " + cost + " TimeBonus " + (score - ClearBonus - cost));
		
		if(score < 0){
			score = 0;
		}
		
		
		// Account data is updated only in live play, while SaveLoad.Save runs in both cases.
		if(!replayManager.IsPlaying){
			// Xmlに書き込む
			if(IsCampaignMode){
				MyAccount.campaignList[MyAccount.usingCampaignNumber].campaignScore += score;
				MyAccount.campaignList[MyAccount.usingCampaignNumber].campaignLastTime = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
			}
			// Score and rank keep the highest value ever stored; clearTime keeps the fastest clear,
			// with 0 meaning no time stored yet. clearStatus is ORed so a clear is never taken back.
			if(MyAccount.clearData[CurrentMissionID].clearTime[CurrentDifficulty] <= 0 || MyAccount.clearData[CurrentMissionID].clearTime[CurrentDifficulty] > clearTime){
				MyAccount.clearData[CurrentMissionID].clearTime[CurrentDifficulty] = clearTime;
			}
			if(MyAccount.clearData[CurrentMissionID].score[CurrentDifficulty] < score){
				MyAccount.clearData[CurrentMissionID].score[CurrentDifficulty] = score;
			}
			if(MyAccount.clearData[CurrentMissionID].rank[CurrentDifficulty] < rank){
				MyAccount.clearData[CurrentMissionID].rank[CurrentDifficulty] = rank;
			}
			MyAccount.clearData[CurrentMissionID].clearStatus[CurrentDifficulty] |= clearStatus;
		}
		SaveLoad.Save();
	}

	IEnumerator StartReplaySceneClear(string nextSceneName)
	{
		// Waits 2 s, starts a 1 s fade, then waits 1.1 s so the fade has finished before
		// RemoveDontDestroyObject and the load. The viewer mode becomes CLEAR only in live play
		// and when it is not already VIEWER.
		yield return StartCoroutine (WaitTime(2.0f));
		FadeOut(1.0f);
		SystemManager.FadeOutBGM();
		
		yield return StartCoroutine (WaitTime(1.1f));
		if(!replayManager.IsPlaying && replayManager.replayViewerMode != ReplayManager.ViewerModeEnum.VIEWER){
			replayManager.replayViewerMode = ReplayManager.ViewerModeEnum.CLEAR;//クリアはわかるのに終了はわがらないことを解消する？
		}
		RemoveDontDestroyObject();
		
		if(!testMode){
			replayManager.FadeIn(0.5f);
			Application.LoadLevel(nextSceneName);
		}else{
			Application.LoadLevel("Title");
		}
	}
	
	IEnumerator StartReplaySceneFaild()
	{
		// Waits 6 s of scaled time before the same fade sequence; outside testMode the next scene
		// is FreeMission whatever the campaign state.
		yield return new WaitForSeconds(6.0f);
		
		FadeOut(1.0f);
		SystemManager.FadeOutBGM();

		yield return StartCoroutine (WaitTime(1.1f));
		if(!replayManager.IsPlaying && replayManager.replayViewerMode != ReplayManager.ViewerModeEnum.VIEWER){
			replayManager.replayViewerMode = ReplayManager.ViewerModeEnum.FAILD;
		}
		RemoveDontDestroyObject();
		
		if(!testMode){
			replayManager.FadeIn(0.5f);
			Application.LoadLevel("FreeMission");
			
		}else{
			Application.LoadLevel("Title");
		}
	}
	
	// UnitList数
	public int CountUnit()
	{
		// Each Count method returns the size of the matching list in the shared objectList, which
		// MissionStart, EnterEventScene and ExitEventScene reset through ResetUnitList.
		return objectList.unitList.Count;
	}

	public int CountEnemy()
	{
		return objectList.enemyList.Count;
	}
	
	public int CountNonTarget()
	{
		return objectList.nonTargetList.Count;
	}
	
	public int CountTarget()
	{
		return objectList.targetList.Count;
	}
	
	public int CountFriend()
	{
		return objectList.friendList.Count;
	}
		
	public int CountEscort()
	{
		return objectList.escortList.Count;
	}
	
	public int CountThirdForce()
	{
		return objectList.thirdForceList.Count;
	}
	
	public int CountNeutrality()
	{
		return objectList.neutralityList.Count;
	}

	public int CountWeapon()
	{
		return objectList.weaponList.Count;
	}

	public float VoiceMessage(VoiceMessagePool.VoiceMessageData data)
	{
		// Passes the pooled entry's color, speaker, message and voice with no explicit window
		// time.
		return VoiceMessage(data.color, data.speaker, data.message, data.voice);
	}

	public float VoiceMessage(Color? color, string Speaker, string message)
	{
		return VoiceMessage(color, Speaker, message, null, null);
	}

	public float VoiceMessage(Color? color, string Speaker, string message, float? windowTime)
	{
		return VoiceMessage(color, Speaker, message, null, windowTime);
	}
	
	public float VoiceMessage(Color? color, string Speaker, string message, AudioClip voiceFile)
	{
		return VoiceMessage(color, Speaker, message, voiceFile, null);
	}
	
	public float VoiceMessage(Color? color, string Speaker, string message, AudioClip voiceFile, float? windowTime)
	{
		// Window time precedence: an explicit windowTime wins, then the clip length, then message
		// length times VoiceMessageTimeLengthFactor, e.g. 40 characters give 6 s. Callers must
		// pass a time when giving neither clip nor message: the error is logged, windowTime stays
		// null and the cast below throws InvalidOperationException.
		if(color == null){
			color = Color.clear;
		}
		// Windowの表示時間を設定
		if(voiceFile == null && message != null && windowTime == null){
			windowTime = message.Length * VoiceMessageTimeLengthFactor;
		}else if(voiceFile == null && message == null && windowTime == null){
			Debug.LogError("Please Input \"windowTime\"");
		}else if(voiceFile != null && windowTime == null){
			windowTime = voiceFile.length;
		}
		
		// 音声の再生
		if(voiceFile != null){
			// Volume is the account voice volume scaled by MasterVolumeVoice; PlayOneShot lets a
			// new line overlap one still playing.
			GetComponent<AudioSource>().PlayOneShot(voiceFile, MyAccount.volumeVoice * MasterVolumeVoice);
		}
		
		// 改行コードを改行に置き換える "\n"
		if(message != null && message.IndexOf ("\\n") != -1)
		{
			// Only the first literal backslash-n pair becomes a real line break; a message with
			// two such pairs keeps the second as typed.
			message = message.Substring(0, message.IndexOf ("\\n")) + '\n' + message.Substring(message.IndexOf ("\\n")+2);			
		}
		
		UpperWindowColor = (Color)color;
		UpperWindowSpeaker = Speaker;
		UpperWindowMessage = message;
		// Display lasts the window time plus the 1 s margin, while the caller gets window time
		// plus 0.2 s: a 6 s message shows for 7 s and returns 6.2.
		UpperWindowTime = (float)windowTime + VoiceMessageTimeMargine;
		
		return (float)windowTime + 0.2f;
	}
	
	public void HUDMessageBuffer()
	{	
		// The important message is a button 35 pixels wide per character, shifted left by half its
		// width; its font is 60 at a 1080-pixel-high screen and scales in proportion.
		GUI.skin = skinHUD;
		GUI.color = HUDColor;
		GUI.skin.button.alignment = TextAnchor.MiddleCenter;
		GUI.skin.button.fontSize = (int)(60f * (Screen.height / 1080f));
		if(ImportantMessageTime > 0){
			GUI.Button(RectCenter(-ImportantMessage.Length * 35 * 0.5f, -250, ImportantMessage.Length * 35, 70), ImportantMessage);
		}
		
		if(HUDScript.cameraMode == HUDScript.CameraMode.Main){
			// The other three lines blink: the sine term lowers alpha by up to 1 on its positive
			// half and not at all on its negative half, one cycle every 2π/20, about 0.31 s. They
			// appear only in the main camera mode, at vertical offsets -150, -70 and 10.
			GUI.color = HUDColor - Color.black * Mathf.Clamp01(Mathf.Sin( Time.timeSinceLevelLoad * 20));
			GUI.skin.button.fontSize = (int)(35f * (Screen.height / 1080f));
			if(UpperMessageTime > 0){
				GUI.Button(RectCenter(-UpperMessage.Length * messageLengthFactor * 0.5f, -150, UpperMessage.Length * messageLengthFactor, 45), UpperMessage);
			}
			if(MiddleMessageTime > 0){
				GUI.Button(RectCenter(-MiddleMessage.Length * messageLengthFactor * 0.5f, -70, MiddleMessage.Length * messageLengthFactor, 45), MiddleMessage);
			}
			if(LowerMessageTime > 0){
				GUI.Button(RectCenter(-LowerMessage.Length * messageLengthFactor * 0.5f, 10, LowerMessage.Length * messageLengthFactor, 45), LowerMessage);
			}
		}
	}
	
	public static void UpdateImportantMessage(string message, int priority, float messageTime)
	{	
		// A new message replaces the current one if its priority is at least as high or the timer
		// has reached 0; while a priority-20 result shows for 3 s, a priority-5 update is dropped,
		// not queued. The three methods below keep the same rule for their own line.
		if(priority >= ImportantMessagePriority || ImportantMessageTime == 0){
			ImportantMessage                = message;
			ImportantMessagePriority        = priority;
			ImportantMessageTime            = messageTime;
		}
	}
	
	public static void UpdateUpperMessage(string message, int priority, float messageTime)
	{	
		if(priority >= UpperMessagePriority || UpperMessageTime == 0){
			UpperMessage                    = message;
			UpperMessagePriority            = priority;
			UpperMessageTime                = messageTime;
		}

	}
	
	public static void UpdateMiddleMessage(string message, int priority, float messageTime)
	{	
		if(priority >= MiddleMessagePriority || MiddleMessageTime == 0){
			MiddleMessage                   = message;
			MiddleMessagePriority           = priority;
			MiddleMessageTime               = messageTime;
		}
	}
	
	public static void UpdateLowerMessage(string message, int priority, float messageTime)
	{	
		if(priority >= LowerMessagePriority || LowerMessageTime == 0){
			LowerMessage                    = message;
			LowerMessagePriority            = priority;
			LowerMessageTime                = messageTime;
		}
	}
	
	public static IEnumerator EnterEventScene(string evectSceneName)
	{
		// Must be run as a coroutine by a MonoBehaviour, as a static method cannot start one
		// itself. It stores the random seed, the alternate instance counter and the looping
		// sources now playing, then deactivates and records each active child of MissionRoot.
		EventSceneMode = true;
		
		//各種AudioSourceの情報を不求の実装に任せよう
		EventRandSeed = UnityEngine.Random.seed;
		EventAltInstanceID = _AltInstanceCount;
		playList = UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.loop && s.isPlaying).ToList();
		
		for(int i = 0; i < MissionRoot.transform.childCount; i++){
			GameObject gm = MissionRoot.transform.GetChild(i).gameObject;
			if(gm.activeSelf){
				gm.SetActive(false);
				activeList.Add(gm);
			}	 		
		}

		// The skip path below needs EventRoot, which is set by the Awake of a ScriptFunction on
		// EventLayerID; the unit list is reset when the event scene is loaded.
		Application.LoadLevelAdditive(evectSceneName);
		objectList.ResetUnitList();

		// Loops until EventSceneMode turns false; a pause or missile key release fades the event
		// out over 1 s and then exits through ExitEventScene.
		while(EventSceneMode){
			yield return new WaitForFixedUpdate();
			
			if(Controller.PauseKeyUp() || Controller.MissileKeyUp()){
				EventRoot.GetComponent<Common>().FadeOut(1.0f);
				yield return EventRoot.GetComponent<Common>().StartCoroutine (WaitTime(1.0f));
				ExitEventScene();
			}
		}
	}
	
	public static void ExitEventScene()
	{
		// Reactivates only the recorded children that are still inactive, then restarts the saved
		// looping sources that still exist.
		for(int i = 0; i < MissionRoot.transform.childCount; i++){
			GameObject gm = MissionRoot.transform.GetChild(i).gameObject;
			if (activeList.Contains(gm) && !gm.activeSelf){
				gm.SetActive(true);
			}
		}
		activeList = new List<GameObject>();
		foreach(AudioSource play in playList){
			if(play != null){
				play.Play();
			}
		}
		// ResetAltInstanceCount runs first and the saved count is written afterwards, so the
		// stored value is what remains; the seed saved on entry is set back as well.
		ResetAltInstanceCount();
		//AltInstanceCount再割り当てにより、SE不備を解決
		UnityEngine.Random.seed = EventRandSeed;
		_AltInstanceCount = EventAltInstanceID;
		
		EventSceneMode = false;
		objectList.ResetUnitList();
		// The unit list is reset before EventRoot's object is destroyed, which removes the event
		// scene's script.
		Destroy(EventRoot.gameObject);
	}
	
	public IEnumerator LoadSceneHanger(string beforeSceneName, string nextSceneName)
	{
		// FadeOut(0) is called, and after 1 s of scaled time both scene names go into static
		// fields so they survive the load of Hanger.
		FadeOut(0);
		yield return new WaitForSeconds(1.0f);
		BeforeSceneName = beforeSceneName;
		NextSceneName = nextSceneName;
		Application.LoadLevel("Hanger");
	}

	public static void SetDifficulty(int diddicultyID)
	{
		// Difficulties 0 to 3 set chase and lock-on limits of 2/1, 4/1, 7/2 and 10/3; any other
		// value changes CurrentDifficulty but keeps the previous limits.
		CurrentDifficulty = diddicultyID;
		
		if(CurrentDifficulty == 0){
			MaxChaseTogetherEnemy = 2;
			MaxLockOnTogetherEnemy = 1;
		}
		if(CurrentDifficulty == 1){
			MaxChaseTogetherEnemy = 4;
			MaxLockOnTogetherEnemy = 1;
		}
		if(CurrentDifficulty == 2){
			MaxChaseTogetherEnemy = 7;
			MaxLockOnTogetherEnemy = 2;
		}
		if(CurrentDifficulty == 3){
			MaxChaseTogetherEnemy = 10;
			MaxLockOnTogetherEnemy = 3;
		}
	}
		

	protected bool UpdateAchievementMissionCommonStart()
	{
		// Returns false without touching achievements during replay playback, true otherwise;
		// FlareManual unlocks when the mission starts with auto flare off.
		if(replayManager.IsPlaying){
			return false;
		}
		
		string id;
		
		// フレア手動OFF
		id = "FlareManual";
		if(autoFlare == false){
			achievementManager.UnlockAchievement(id);		
		}

		return true;
	}
	
	protected bool UpdateAchievementMissionCommonMissionFailed()
	{
		// Raises the MissionOverCnt status only when the read succeeds.
		if(replayManager.IsPlaying){
			return false;
		}
		
		int i=0;
		
		// クリアせず終了
		string id = "MissionOverCnt";
		Debug.Log("ScriptFunction::UnlockAchievementMissionCommonMissionFailed()...SteamGetInt");
		if(achievementManager.StatusGetInt(id, ref i)){
			Debug.Log("---------" + i);
			achievementManager.StatusSetInt(id, i+1);
		}

		return true;
	}

	protected bool UpdateAchievementMissionCommonUpdate()
	{
		if(replayManager.IsPlaying){
			return false;
		}

		// 5機撃墜
		string id;
		int AchievedKillCount;
		// Checked every frame, so each achievement unlocks as soon as this mission's airplane
		// kills reach 5 or 10.
		id = "TODAY_ACE";
		AchievedKillCount =5;
		UnlockKilledAirplaneAchievement(AchievedKillCount, id);

		// 10機撃墜
		id = "KILL_10_OVER";
		AchievedKillCount = 10;
		UnlockKilledAirplaneAchievement(AchievedKillCount, id);
		
		// 飛行時間伸ばす
		string statusId = "T_FlightTime";
		
		// Only the time since the last call is added: clearTime going from 12.0 to 12.5 adds 0.5,
		// so the status grows by elapsed mission time rather than by repeated totals.
		float addFlightTime = clearTime - oldtimeUpdated;
		oldtimeUpdated = clearTime;
		achievementManager.StatusAddFloat(statusId, addFlightTime);
		return true;
	}

	// 一定時間以上生存で実績解除
	protected bool UnlockAliveTimeAchievement(string id, float achievementTime)
	{
		// Unlocks once clearTime has reached achievementTime.
		if ( clearTime >= achievementTime ) {
			achievementManager.UnlockAchievement(id);			
			return true;
		}
		return true;
	}

	// 一定時間以内で実績解除
	protected bool UnlockClearTimeAchievement(string id, float achievementTime)
	{
		// Unlocks and returns true when mission time is within the limit, e.g. a limit of 300 with
		// clearTime 280; otherwise returns false.
		if ( clearTime <= achievementTime ) {
			achievementManager.UnlockAchievement(id);			
			return true;
		}
		return false;
	}

	// 撃墜システム
	protected bool UnlockKilledAirplaneAchievement(int achievedKillCount, string id)
	{
		// Compares this mission's airplane count, which MissionStart zeroes, and returns
		// UnlockAchievement's own result.
		if ( GetKillAirplaneCount () >= achievedKillCount ) {
			return achievementManager.UnlockAchievement(id);			
		}
		
		return false;	
	}
	
	protected bool UnlockKilledEnemyAchievement(int achievedKillCount, string id)
	{
		// Same check against the count of all kills recorded by AddKillCount.
		if ( GetKillCount () >= achievedKillCount ) {
			return achievementManager.UnlockAchievement(id);			
		}
		
		return false;	
	}
}
