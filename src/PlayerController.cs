/*
 * Reads pilot input and passes it to the AirPlane flight model and the FCS fire-control component
 * on the same object. The input comes live from the Controller, or from a replay log during
 * playback. Update latches button edges into temp flags and refreshes sound volumes, alert sounds,
 * HUD messages and achievements. FixedUpdate then acts on those flags once (fire, change target,
 * change weapon, radar, flares) and clears the one-shot ones at its end. Target changes rank
 * Common.objectList.unitList into a candidate list, rotate through it with currentTarget,
 * beforeTarget and NextTarget, and fill fighterScript.targets. Lock-on markers then move toward
 * those targets each physics step until they lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Start fetches FCS with GetComponent, and firing, counter-measures and every lock test read
/// fcs.weapon, so the attribute keeps the component on the object.
/// </summary>
[RequireComponent(typeof(FCS))]
//  Checks for input from the user.
public class PlayerController:Common
{
	/// <summary>
	/// Start uses this flag to decide which of two player units stays in the scene. FixedUpdate
	/// never records or replays inputs for a unit that has it set.
	/// </summary>
	[NonSerialized]
	public bool testPlayerUnit=true;
	/// <summary>
	/// Length in seconds of the window after a long limiter-off run during which evading missiles
	/// unlocks the avoid-missile achievement.
	/// </summary>
	const float limiterOffDelayTimeLimit = 1f;

	public bool defaultUnit;
	//select move mode
	[NonSerialized]
	public ControllerModeEnum controllerMode;
	//select hud mode
	[NonSerialized]
	public HUDModeEnum hudMode=HUDModeEnum.METER;
	//mouse position
	[NonSerialized]
	public Vector3 inputMousePos=Vector3.zero;
	//physics inputs
	[NonSerialized]
	public float inputThrottle;
	/// <summary>
	/// The axis fields here are overwritten every physics step by FixedUpdateInputSemiRealtime or
	/// FixedUpdateInputFromLog, then copied into airPlane according to controllerMode.
	/// </summary>
	[NonSerialized]
	public float inputPitch;
	[NonSerialized]
	public float inputRoll;
	[NonSerialized]
	public float inputYaw;
	[NonSerialized]
	public float inputCamPitch;
	[NonSerialized]
	public float inputCamYaw;
	//fighter inputs
	[NonSerialized]
	public bool inputMissile;
	[NonSerialized]
	public bool inputGun;
	[NonSerialized]
	public bool inputTarget;
	[NonSerialized]
	public bool inputTargetReverse;
	[NonSerialized]
	public bool inputWeapon;
	[NonSerialized]
	public bool inputRadar;
	[NonSerialized]
	public bool inputPause;
	[NonSerialized]
	public bool inputFlare;
	/// <summary>
	/// Raw held state of the limiter key. FixedUpdate copies it into airPlane.inputLimiterOff,
	/// subject to limiterWaitTime.
	/// </summary>
	[NonSerialized]
	public bool inputLimiterOff;
	/// <summary>
	/// Set to 2 on every step the airplane's limiter is off, then reduced by deltaTime and clamped
	/// to 0..1, so it decays to 0 about a second after the limiter comes back on.
	/// </summary>
	float limiterWaitTime;
	//target chase margine
	float viewModeMargine = 0.5f;
	/// <summary>
	/// Seconds the target key must be held before a chase mode turns on. Each value restarts at 0.5
	/// when the keys are released; at a 0.02 s step that is 25 held steps.
	/// </summary>
	float instantViewModeMargine = 0.5f;
	[NonSerialized]
	public bool viewModeTargetChase;
	public bool instantViewModeTargetChase;
	//lockon maker position
	[NonSerialized]
	public Vector3[] lockOnMarkersWorldPos;
	//locked enemy
	[NonSerialized]
	public GameObject[] lockOnTarget;
	//states
	[NonSerialized]
	public LockOnState[] lockOnStates;
	/// <summary>
	/// Cycling cursor for target changes. currentTarget is the slot-0 target chosen by the last
	/// change. A forward change stores the old current in beforeTarget and slot 1 in NextTarget; a
	/// reverse change does the opposite, so the next press in either direction starts from the
	/// right neighbour.
	/// </summary>
	GameObject beforeTarget;
	GameObject currentTarget;
	GameObject NextTarget;
	//select pylon
	[NonSerialized]
	public int selectPylon=0;
	//my components
	FighterScript fighterScript;
	AirPlane airPlane;
	FCS fcs;
	/// <summary>
	/// Last step's airPlane.inputLimiterOff, kept so UpdateLimiterOffAchievement can see the
	/// limiter being switched on or off.
	/// </summary>
	bool limiterOldState = false;
    /// <summary>
    /// Seconds, summed from fixedDeltaTime, of the current limiter-off run. It is reset to 0
    /// whenever the limiter is on.
    /// </summary>
    float limiterOffTime = 0f;

	//private变数
	bool tempInputMissile;
	/// <summary>
	/// Edge flags (Down, Up, Weapon, Radar, Flare) are only set true in Update and cleared at the
	/// end of FixedUpdate. A press seen in any frame therefore survives until the next physics
	/// step, even if several frames pass first. Held flags are overwritten every frame instead.
	/// </summary>
	bool tempInputMissileDown;
	bool tempInputGun;
	bool tempInputTarget;
	bool tempInputTargetReverse;
	bool tempInputTargetUp;
	bool tempInputTargetReverseUp;
	bool tempInputWeapon;
	bool tempInputRadar;
	bool tempInputFlare;
	//audios
	AudioClip cautionSE;
	/// <summary>
	/// Each clip loaded in Awake gets a matching sound object built in InitializeSEMakers.
	/// Playback, volume and position always go through these objects' AudioSource.
	/// </summary>
	GameObject cautionSEMaker;
	AudioClip  warningSE;
	GameObject  warningSEMaker;
	/// <summary>
	/// Seconds until the next missile warning beep. CautionMessage only plays the caution sound
	/// while this is exactly 0, so the two sounds never overlap.
	/// </summary>
	float warningSEInterval;
	AudioClip  stallSE;
	GameObject  stallSEMaker;
	AudioClip  pullUpSE;
	GameObject  pullUpMaker;
	AudioClip  noWeaponSE;
	GameObject noWeaponMaker;
	AudioClip  damageSE;
	GameObject  damageSEMaker;
	AudioClip  destroyedSE;
	GameObject  destroyedSEMaker;
	AudioClip  changeWeapondSE;
	GameObject changeWeaponSEMaker;
	AudioClip  changeTargetSE;
	GameObject changeTargetSEMaker;
	AudioClip  targetTraceSE;
	GameObject targetTraceSEMaker;
	AudioClip  targetLockSE;
	GameObject targetLockSEMaker;
	//防ミサイル関連
	float damageWarningHp=10;
	/// <summary>
	/// Seconds before auto-flare may test for nearby missiles again. A flare fired by
	/// CheckCounterMeasure resets it to 0.5.
	/// </summary>
	float counterMeasureMargine=1.0f;
	/// <summary>
	/// True while the previous alert pass saw tracked missiles. missileAlertFlgDown is true for
	/// exactly one alert pass, the one on which the missile list became empty.
	/// </summary>
	bool missileAlertFlg=false;
	bool missileAlertFlgDown=false;
	//current dist to terrain in m
	float currentDist=0;
	//old dist to terrain in m
	float oldDist=0;
	//音の発するエアプレーンをソートする
	float sortAirPlaneSEmargine;

	// variables for missile camera
	const float missileCameraWaitTime = 1f;
	/// <summary>
	/// Counts down from 1 at two units per second while a missile is held, so the missile camera
	/// appears after 0.5 s of holding.
	/// </summary>
	float cameraCounter = missileCameraWaitTime;

	// variables for acievements
	bool damagedFlg = false;
	/// <summary>
	/// Filled by SendMessageDamaged and cleared at the end of every FixedUpdate, so the achievement
	/// check only sees damage reported since the last physics step.
	/// </summary>
	GameObject damageSource = null;
	/// <summary>
	/// While the flag is set, the count is reset to 1 and then loses one fixedDeltaTime in the same
	/// call, ending at 0.98 with a 0.02 s step. That value is below the one-second limit, which is
	/// what the avoid-missile check needs.
	/// </summary>
	bool limiterOffDelayCountFlg = false;
	float limiterOffDelayCount = limiterOffDelayTimeLimit;

	/// <summary>
	/// Clips are loaded before Start because InitializeSEMakers, called from Start, builds the
	/// sound objects from them. A missing resource gives null through the as cast.
	/// </summary>
	void Awake()
	{
		CommonSetting();
		damageSE=Resources.Load("System/SystemSound/Damage") as AudioClip;
		cautionSE=Resources.Load("System/SystemSound/Caution") as AudioClip;
		warningSE=Resources.Load("System/SystemSound/Warning") as AudioClip;
		stallSE=Resources.Load("System/SystemSound/Stall") as AudioClip;
		pullUpSE=Resources.Load("System/SystemSound/Stall") as AudioClip;
		noWeaponSE=Resources.Load("System/SystemSound/NoWeapon") as AudioClip;
		destroyedSE=Resources.Load("System/SystemSound/Destroyed") as AudioClip;
		changeWeapondSE=Resources.Load("System/SystemSound/ChangeWeapon") as AudioClip;
		changeTargetSE=Resources.Load("System/SystemSound/ChangeTarget") as AudioClip;
		targetTraceSE=Resources.Load("System/SystemSound/TargetTrace") as AudioClip;
		targetLockSE=Resources.Load("System/SystemSound/TargetLock") as AudioClip;
	}


	//  Use this for initialization
	void Start()
	{
		//  get target object if none has been assign
		fighterScript=GetComponent<FighterScript>();
		// The flight model and fighter data are looked up once. Every later method uses these
		// cached references without looking them up again.
		airPlane=GetComponent<AirPlane>();
		fcs=GetComponent<FCS>();
		// テストモードのプレイヤー機体を乗り換える
		var playerList=FindObjectsOfType(typeof(PlayerController)).Cast<PlayerController>().ToArray();
		bool selfDestroyed=false;
		foreach(PlayerController player in playerList){
			if(player==null) continue;
			// Units in event scenes, or on the event layer, take no part in the swap.
			if(EventSceneMode||player.gameObject.layer==EventLayerID||EventSceneMode&&player.gameObject.layer==EventLayerID) continue;
			// This is the test unit and another unit is not. The other unit takes this unit's
			// flight state, position, rotation and speed. Moving this unit down 10 and placing the
			// other 10 above it puts the other exactly at this unit's old spot, and then this one
			// is destroyed.
			if(testPlayerUnit){
				if(player!=this&&!player.testPlayerUnit){
					GameObject o=player.gameObject;
					o.GetComponent<AirPlane>().flightStates=airPlane.flightStates;
					o.GetComponent<AirPlane>().StallDeltaTimeEffect=0;
					transform.position-=Vector3.up*10f;
					o.transform.position=transform.position+Vector3.up*10f;
					o.transform.eulerAngles=transform.eulerAngles;
					// Speed is converted with KPHtoMPS and scaled by FieldScale to give a
					// Rigidbody velocity along the nose.
					o.GetComponent<Rigidbody>().velocity=transform.forward*airPlane.Speed*KPHtoMPS*FieldScale;
					Destroy(gameObject);
					selfDestroyed=true;
				}
			}else{
				// Mirror case: this unit is not a test unit, so it takes over the test unit's
				// state and spot, and the test unit is destroyed.
				if(player!=this&&player.testPlayerUnit){
					GameObject o=gameObject;
					o.GetComponent<AirPlane>().flightStates=player.GetComponent<AirPlane>().flightStates;
					o.GetComponent<AirPlane>().StallDeltaTimeEffect=0;
					player.transform.position-=Vector3.up*10f;
					o.transform.position=player.transform.position+Vector3.up*10f;
					o.transform.eulerAngles=player.transform.eulerAngles;
					o.GetComponent<Rigidbody>().velocity=player.transform.forward*player.GetComponent<AirPlane>().Speed*KPHtoMPS*FieldScale;
					Destroy(player.gameObject);
				}
			}
		}
		// The sound objects must exist before the first Update, because UpdateSEMaker and the
		// alert methods call GetComponent on most of them.
		InitializeSEMakers();
		// All three lock arrays have MaxLockOnTarget entries, and the same index refers to the
		// same slot in fighterScript.targets.
		lockOnTarget=new GameObject[MaxLockOnTarget];
		lockOnStates = new LockOnState[MaxLockOnTarget];
		lockOnMarkersWorldPos = new Vector3[MaxLockOnTarget];
	
		for (int i=0; i<MaxLockOnTarget;i++)
		{
			lockOnStates[i]=LockOnState.SLEEP;
			// Idle markers rest 1000 × FieldScale ahead of the nose. This is the same resting
			// point used when a slot goes back to SLEEP.
			lockOnMarkersWorldPos[i]=transform.position + transform.forward * 1000f * FieldScale;
		}
		// A unit that destroyed itself in the swap must not register as the player transform.
		if(!selfDestroyed) ScriptFunction.PlayerUnitTrans = this.transform;
	}

	/// <summary>
	/// Every source starts at the account volume times the master volume. Caution is scaled by 0.5
	/// and pull-up by 0.3, but UpdateSEMaker writes the plain product every frame, so those factors
	/// only last until the first Update.
	/// </summary>
	void InitializeSEMakers()
	{
		damageSEMaker=CreateSEMaker2D(damageSE);
		damageSEMaker.GetComponent<AudioSource>().volume=MyAccount.volumeSE*MasterVolumeSE;
		damageSEMaker.GetComponent<AudioSource>().priority=100;
		// Warning and caution are 3D sources with Doppler off. The alert methods move them toward
		// the threat so that their position gives its direction without any pitch shift.
		warningSEMaker=CreateSEMaker3D(warningSE,transform,SoundType.LINER,false);
		warningSEMaker.GetComponent<AudioSource>().volume=MyAccount.volumeSE*MasterVolumeSE;
		warningSEMaker.GetComponent<AudioSource>().dopplerLevel = 0;
		warningSEMaker.GetComponent<AudioSource>().priority=100;
		cautionSEMaker=CreateSEMaker3D(cautionSE,transform,SoundType.LINER,true);
		cautionSEMaker.GetComponent<AudioSource>().volume=MyAccount.volumeSE*MasterVolumeSE*0.5f;
		cautionSEMaker.GetComponent<AudioSource>().dopplerLevel = 0;
		cautionSEMaker.GetComponent<AudioSource>().priority=100;
		stallSEMaker=CreateSEMaker2D(stallSE,true);
		stallSEMaker.GetComponent<AudioSource>().volume=MyAccount.volumeSE*MasterVolumeSE;
		stallSEMaker.GetComponent<AudioSource>().priority=100;
		pullUpMaker=CreateSEMaker2D(pullUpSE,true);
		pullUpMaker.GetComponent<AudioSource>().volume=MyAccount.volumeSE*MasterVolumeSE*0.3f;
		pullUpMaker.GetComponent<AudioSource>().priority=100;
		noWeaponMaker=CreateSEMaker2D(noWeaponSE);
		noWeaponMaker.GetComponent<AudioSource>().volume=MyAccount.volumeSE*MasterVolumeSE;
		noWeaponMaker.GetComponent<AudioSource>().priority=100;
		destroyedSEMaker=CreateSEMaker2D(destroyedSE);
		destroyedSEMaker.GetComponent<AudioSource>().volume=MyAccount.volumeSE*MasterVolumeSE;
		destroyedSEMaker.GetComponent<AudioSource>().priority=100;
		changeWeaponSEMaker=CreateSEMaker2D(changeWeapondSE);
		changeWeaponSEMaker.GetComponent<AudioSource>().volume = MyAccount.volumeSE * MasterVolumeSE;
		changeWeaponSEMaker.GetComponent<AudioSource>().priority=100;
		changeTargetSEMaker=CreateSEMaker2D(changeTargetSE);
		changeTargetSEMaker.GetComponent<AudioSource>().volume=MyAccount.volumeSE*MasterVolumeSE;
		changeTargetSEMaker.GetComponent<AudioSource>().priority=100;
		targetTraceSEMaker=CreateSEMaker2D(targetTraceSE,true);
		targetTraceSEMaker.GetComponent<AudioSource>().volume=MyAccount.volumeSE*MasterVolumeSE;
		targetTraceSEMaker.GetComponent<AudioSource>().priority=100;
		targetLockSEMaker=CreateSEMaker2D(targetLockSE);
		targetLockSEMaker.GetComponent<AudioSource>().volume=MyAccount.volumeSE*MasterVolumeSE;
		targetLockSEMaker.GetComponent<AudioSource>().priority=100;
		// Parenting makes these sound objects follow the aircraft and be destroyed with it.
		warningSEMaker.transform.parent=this.transform;
		cautionSEMaker.transform.parent=this.transform;
		stallSEMaker.transform.parent=this.transform;
		pullUpMaker.transform.parent=this.transform;
		stallSEMaker.transform.parent=this.transform;
		noWeaponMaker.transform.parent=this.transform;
		destroyedSEMaker.transform.parent=this.transform;
		changeWeaponSEMaker.transform.parent=this.transform;
		changeTargetSEMaker.transform.parent=this.transform;
		targetTraceSEMaker.transform.parent=this.transform;
		targetLockSEMaker.transform.parent=this.transform;
	}

	/// <summary>
	/// Latches this frame's button state for FixedUpdate to use.
	/// </summary>
	void UpdateInputs()
	{
		// While paused, no input is latched, so nothing queued during the pause fires on resume.
		if(Time.timeScale==0) return;

		//  get Inputs manual aiming flight only for player
		if(!EventSceneMode&&gameObject.layer!=EventLayerID||EventSceneMode&&gameObject.layer==EventLayerID){
			if(Controller.MissileKeyDown()){
				tempInputMissileDown=true;
			}
			tempInputMissile  = Controller.MissileKey();
			tempInputGun  = Controller.GunKey();
			if(Controller.TargetKeyUp()){
				tempInputTargetUp=true;
			}
			if(Controller.TargetReverseKeyUp()){
				tempInputTargetReverseUp=true;
			}
			// Held target flags are cleared first, so they reflect only the current frame.
			tempInputTarget = false;
			tempInputTargetReverse = false;
			if(Controller.TargetKey()){
				tempInputTarget=true;
			}
			if(Controller.TargetReverseKey()){
				tempInputTargetReverse=true;
			}
			if(Controller.WeaponKeyDown()){
				tempInputWeapon=true;
			}
			if(Controller.RadarKeyDown()){
				tempInputRadar=true;
			}
			if(Controller.FlareKeyDown()){
				tempInputFlare=true;
			}

			UpdateViewMode();
			UpdateHudMode();
		}
	}

	/// <summary>
	/// Toggles between third-person and cockpit view on the key press. During replay playback it
	/// returns false and leaves the view alone. Any other stored value is reset to third person.
	/// </summary>
	bool UpdateViewMode()
	{
		if (replayManager.IsPlaying)
			return false;

		if(Controller.ViewModeKeyDown()){
			if(MyAccount.viewMode==SaveData.Account.ViewMode.ThirdPersonView){
				MyAccount.viewMode=SaveData.Account.ViewMode.CockpitView;
			}else if(MyAccount.viewMode==SaveData.Account.ViewMode.CockpitView){
				MyAccount.viewMode=SaveData.Account.ViewMode.ThirdPersonView;
			}else{
				Debug.LogWarning("ViewMode is wrong, Recover.. Mode ThirdPersonView.");
				MyAccount.viewMode=SaveData.Account.ViewMode.ThirdPersonView;
			}
		}
		return true;
	}

	/// <summary>
	/// Each press of the HUD key steps the account setting All → Meter → Non → All. Unknown values
	/// go back to All.
	/// </summary>
	bool UpdateHudMode()
	{
		if(Controller.HudModeKeyDown()){
			switch( MyAccount.hudMode )
			{
			case SaveData.Account.HUDMode.Non:
				MyAccount.hudMode = SaveData.Account.HUDMode.All;
				break;

			case SaveData.Account.HUDMode.Meter:
				MyAccount.hudMode = SaveData.Account.HUDMode.Non;
				break;
			
			case SaveData.Account.HUDMode.All:
				MyAccount.hudMode = SaveData.Account.HUDMode.Meter;
				break;

			default:
				Debug.LogWarning("HUDMode is wrong, Recover.. Mode All Display.");
				MyAccount.hudMode = SaveData.Account.HUDMode.All;
				break;
			}
		}
		return true;
	}

	/// <summary>
	/// Runs the caution, warning and state alerts, then the damage beep.
	/// </summary>
	void UpdateAlertMessages()
	{
		// Event scenes show no alerts and play no alert sounds.
		if(EventSceneMode) return;

		CautionMessage();
		WaringMessage();
		CheckStateAndAlert();
		// The threshold is a percentage of max HP lost and rises by 10 each time it is crossed.
		// For example, with maxHp 200 and hp 175, 12.5% is lost, so the beep plays and the
		// threshold becomes 20. A large hit crosses one step per frame.
		if(damageWarningHp<=(fighterScript.maxHp-fighterScript.hp)/fighterScript.maxHp*100){
			damageWarningHp+=10;
			if(!damageSEMaker.GetComponent<AudioSource>().isPlaying){
				damageSEMaker.GetComponent<AudioSource>().Play();
			}
		}
	}

	/// <summary>
	/// Volumes are refreshed before anything plays. Achievements run after the alerts because
	/// missileAlertFlgDown is set by UpdateAlertMissile within the same Update.
	/// </summary>
	void Update()
	{
		UpdateSEMaker();
		UpdateInputs();
		UpdateAlertMessages();
		UpdateAchievements();
	}

	/// <summary>
	/// Unlocks the achievement on the pass where the missile list empties, if a long limiter-off
	/// run was in progress.
	/// </summary>
	void UpdateAvoidMissileAchievement(){
		const string AchievementDataKey = "AvoidMissile";

		if (!missileAlertFlgDown)
			return;

		// No award when damage since the last physics step came from a missile that is still
		// tracked.
		if( damagedFlg && fighterScript.missileList.ContainsKey(damageSource))
			return;

		if (limiterOffDelayCountFlg && limiterOffDelayCount < limiterOffDelayTimeLimit)
		{
			achievementManager.UnlockAchievement(AchievementDataKey);
		}
	}

	void UpdateAchievements()
	{
		// Replays never unlock achievements.
		if (replayManager.IsPlaying)
			return;

		UpdateAvoidMissileAchievement();
	}

	/// <summary>
	/// Reapplies the account volume to every sound object each frame, so a settings change takes
	/// effect at once. Unity's destroyed-object check skips any maker that no longer exists.
	/// </summary>
	void UpdateSEMaker()
	{
		if(cautionSEMaker){
			cautionSEMaker.GetComponent<AudioSource>().volume=MyAccount.volumeSE*MasterVolumeSE;
		}
		if(warningSEMaker){
			warningSEMaker.GetComponent<AudioSource>().volume=MyAccount.volumeSE*MasterVolumeSE;
		}
		if(stallSEMaker){
			stallSEMaker.GetComponent<AudioSource>().volume=MyAccount.volumeSE*MasterVolumeSE;
		}
		if(pullUpMaker){
			pullUpMaker.GetComponent<AudioSource>().volume=MyAccount.volumeSE*MasterVolumeSE;
		}
		if(noWeaponMaker){
			noWeaponMaker.GetComponent<AudioSource>().volume=MyAccount.volumeSE*MasterVolumeSE;
		}
		if(damageSEMaker){
			damageSEMaker.GetComponent<AudioSource>().volume=MyAccount.volumeSE*MasterVolumeSE;
		}
		if(destroyedSEMaker){
			destroyedSEMaker.GetComponent<AudioSource>().volume=MyAccount.volumeSE*MasterVolumeSE;
		}
		if(changeWeaponSEMaker){
			changeWeaponSEMaker.GetComponent<AudioSource>().volume=MyAccount.volumeSE*MasterVolumeSE;
		}
		if(changeTargetSEMaker){
			changeTargetSEMaker.GetComponent<AudioSource>().volume=MyAccount.volumeSE*MasterVolumeSE;
		}
		if(targetTraceSEMaker){
			targetTraceSEMaker.GetComponent<AudioSource>().volume=MyAccount.volumeSE*MasterVolumeSE;
		}
		if(targetLockSEMaker){
			targetLockSEMaker.GetComponent<AudioSource>().volume=MyAccount.volumeSE*MasterVolumeSE;
		}
	}

	//選択された武器の弾薬不足メッセージを出す。
	void CheckHUDMessage()
	{
		// Tells the player the selected pylon is empty. It acts only when usingRemaining is 0 or
		// less, and labels pylon 0 main, pylon 1 sub and pylon n ≥ 2 option n − 1, so pylon 3
		// reads option 2.
		if (fighterScript.selectWeapon[selectPylon]==null){
			Debug.LogError("selectWepon is null");
			return;
		}
		if (fcs.weapon[selectPylon].usingRemaining>0) return;
		if(selectPylon==0){
			if(!noWeaponMaker.GetComponent<AudioSource>().isPlaying){
				noWeaponMaker.GetComponent<AudioSource>().Play();
			}
			ScriptFunction.UpdateLowerMessage(" "+Gettext.VS.Strings.T("NO MAIN WEAPON "),10,3);
		}
		if(selectPylon==1){
			if(!noWeaponMaker.GetComponent<AudioSource>().isPlaying){
				noWeaponMaker.GetComponent<AudioSource>().Play();
			}
			ScriptFunction.UpdateLowerMessage(" "+Gettext.VS.Strings.T("NO SUB WEAPON "),10,3);
		}
		if(selectPylon>=2){
			if(!noWeaponMaker.GetComponent<AudioSource>().isPlaying){
				noWeaponMaker.GetComponent<AudioSource>().Play();
			}
			ScriptFunction.UpdateLowerMessage(" "+Gettext.VS.Strings.T("NO OPTION")+(selectPylon-1)+" "+Gettext.VS.Strings.T("WEAPON "),10,3);
		}
	}

	/// <summary>
	/// Live reading of the axes, limiter key and mouse for this physics step.
	/// </summary>
	void FixedUpdateInputSemiRealtime()
	{
		inputThrottle=Controller.ThrottleValue();
		inputPitch = Controller.PitchValue();
		inputRoll = Controller.RollValue();
		inputYaw = Controller.YawValue();
		inputCamPitch = Controller.cameraVerticalValue();
		inputCamYaw = Controller.cameraHorizontalValue();
		inputLimiterOff = Controller.LimiterKey ();
		inputMousePos = Input.mousePosition;
	}

	/// <summary>
	/// Saves the exact values this step will use. The temp flags are recorded before FixedUpdate
	/// clears them, so playback sees the same presses at the same step.
	/// </summary>
	void LoggingInputs()
	{
		var data = new ReplayManager.ReplayData.OperationLog ();

	    data.logMode = controllerMode;
	    data.logMouse.Fill(inputMousePos);
	    data.logThrottle = inputThrottle;
	    data.logPitch = inputPitch;
	    data.logRoll = inputRoll;
	    data.logYaw = inputYaw;
	    data.logLimiterOff = inputLimiterOff;
	    data.logMissile = tempInputMissile;
	    data.logMissileDown = tempInputMissileDown;
	    data.logGun = tempInputGun;
	    data.logTarget = tempInputTarget;
	    data.logTargetReverse = tempInputTargetReverse;
	    data.logTargetUp = tempInputTargetUp;
	    data.logTargetReverseUp = tempInputTargetReverseUp;
	    data.logWeapon = tempInputWeapon;
	    data.logRadar = tempInputRadar;
	    data.logFlare = tempInputFlare;

	    replayManager.RecordLog (data);
	}
	/// <summary>
	/// Playback counterpart of the live read. It overwrites the same fields, so the rest of
	/// FixedUpdate runs unchanged on replayed data.
	/// </summary>
	void FixedUpdateInputFromLog()
	{
		var data = replayManager.GetLog ();
		// When no log entry is available, every input keeps the previous step's value.
		if (data == null)
			return;

	    controllerMode = data.logMode;
	    inputMousePos = data.logMouse.V3;

	    inputThrottle = data.logThrottle;
	    inputPitch = data.logPitch;
	    inputRoll = data.logRoll;
	    inputYaw = data.logYaw;
	    // Camera axes are still read live during playback, so the viewer can look around freely.
	    inputCamPitch = Controller.cameraVerticalValue();
	    inputCamYaw = Controller.cameraHorizontalValue();
	    inputLimiterOff = data.logLimiterOff;
	    
	    tempInputMissile = data.logMissile;
	    tempInputMissileDown = data.logMissileDown;
	    tempInputGun = data.logGun;
	    tempInputTarget = data.logTarget;
	    tempInputTargetReverse = data.logTargetReverse;
	    tempInputTargetUp = data.logTargetUp;
	    tempInputTargetReverseUp = data.logTargetReverseUp;
	    tempInputWeapon = data.logWeapon;
	    tempInputRadar = data.logRadar;
	    tempInputFlare = data.logFlare;
	}

	/// <summary>
	/// Consumes the latched input once per physics step. It aims or flies the airplane, changes
	/// targets, weapons and radar, fires, updates lock markers, then clears the one-shot flags.
	/// </summary>
	void FixedUpdate()
	{
		// Units in event scenes or on the event layer are never driven by the player.
		if(EventSceneMode||gameObject.layer==EventLayerID||EventSceneMode&&gameObject.layer==EventLayerID) return;

		// An empty target array is replaced with MaxLockOnTarget slots so the indexing below is
		// valid.
		if (fighterScript.targets.Length == 0) {
			fighterScript.targets = new GameObject[MaxLockOnTarget];
		}
		// With no primary target, a forward search picks one automatically every step until
		// something qualifies.
		if(fighterScript.targets[0]==null){
			ChangeTarget();
		}

		//Controller Inputs
		// A scene's test unit neither records nor reads the log, so playback keeps the recorded step order.
		if (replayManager.IsPlaying && !EventSceneMode && !testPlayerUnit) {
			FixedUpdateInputFromLog ();
		} else {
			FixedUpdateInputSemiRealtime ();

			if (replayManager.IsRecording && !EventSceneMode && !testPlayerUnit)
				LoggingInputs ();
		}

		//ターゲットチェイスモード管理
		bool tempBool = false;
		if (tempInputTarget || tempInputTargetReverse) {
			// Clamp01 stops the countdown at 0, and chase mode turns on at that point.
			viewModeMargine=Mathf.Clamp01(viewModeMargine-Time.deltaTime);
			if(viewModeMargine==0) viewModeTargetChase=true;
		}else{
			if(viewModeTargetChase) {
				tempBool = true;//ターゲットチェイスモードが解除されたときにターゲットチェンジ操作が同時押しされた時に
				//次のターゲットに移行させるためのフラグ
				viewModeTargetChase=false;
			}
			viewModeMargine=0.5f;
		}
		
		//ターゲットチェイスモード管理（高速版）
		if (replayManager.IsPlaying&&(Controller.TargetKey()||Controller.TargetReverseKey())) {//リプレイ中のみ有効
			instantViewModeMargine=Mathf.Clamp01(instantViewModeMargine-Time.deltaTime);
			if(instantViewModeMargine==0) instantViewModeTargetChase=true;
		}else{
			if(instantViewModeTargetChase) {
				//次のターゲットに移行させるためのフラグBはなし
				instantViewModeTargetChase=false;
			}
			instantViewModeMargine=0.5f;
		}

		//フライトモード自動変更
		if (!replayManager.IsPlaying && (Mathf.Abs(inputPitch) > 0.5f || Mathf.Abs(inputRoll) > 0.5f || Mathf.Abs(inputYaw) > 0.5f))
				controllerMode = ControllerModeEnum.DEFAULT;
			
		UpdateCameraMode ();
		
		// DEFAULT passes all axes straight to the flight model. NOVICE sets only throttle and
		// auto-heading. Any other mode steers toward the point under the mouse.
		if(controllerMode==ControllerModeEnum.DEFAULT)
		{
			//Rigidbody物理Modeだった場合
			airPlane.IsAutoHeading=false;
			airPlane.inputThrottle = inputThrottle;
			airPlane.inputPitch = inputPitch;
			airPlane.inputRoll = inputRoll;
			airPlane.inputYaw = inputYaw;
		}
		else if(controllerMode==ControllerModeEnum.NOVICE)
		{
			//MouseだったAim flight モード
			airPlane.inputThrottle=inputThrottle;
			airPlane.IsAutoHeading=true;
		}
		else
		{
			//MouseだったAim flight モード
			airPlane.inputThrottle=inputThrottle;
			airPlane.IsAutoHeading=true;
			if(Camera.main!=null)
			{
				// ScreenToWorldPoint uses the z component as distance from the camera, so the aim
				// point lies 1000 × FieldScale in front of the camera under the cursor.
				airPlane.TargetPos = Camera.main.ScreenToWorldPoint(inputMousePos+ Vector3.forward*1000f*FieldScale);
			}
			else
			{
				// Without a main camera, the aim point is placed straight ahead of the nose.
				airPlane.TargetPos = transform.position+transform.forward*1000f*FieldScale;
			}
		}

		// airPlane.inputLimiterOff is updated here. While it is on, limiterWaitTime is held at 2,
		// then clamped to at most 1 and decreased by deltaTime each step.
		if (limiterWaitTime >= 0 || !inputLimiterOff)
			airPlane.inputLimiterOff = inputLimiterOff;

		if( airPlane.inputLimiterOff )
			limiterWaitTime = 2;

		limiterWaitTime=Mathf.Clamp01(limiterWaitTime-Time.deltaTime);

		// Runs after the limiter update so it sees the value the airplane uses this step.
		UpdateLimiterOffAchievement ();

		// Pressing the target key after a chase may still change target when slot 0 is empty or
		// has no HP left.
		bool cursolChangeTarget=true;
		if(fighterScript.targets[0]!=null&&fighterScript.targets[0].GetComponent<DynamicObject>().hp>0) cursolChangeTarget=false;

		if(tempInputTargetUp){
			if(!tempBool||tempBool&&cursolChangeTarget){
				ChangeTarget();
			}
		}
		if(tempInputTargetReverseUp){
			if(!tempBool||tempBool&&cursolChangeTarget){
				ChangeTargetReverse();
			}
		}
		if(tempInputWeapon)
			ChangeWeapon();

		// Radar range is recalculated every step from the nearest threat before the toggle is
		// applied.
		ChangeRadarRange ();
		if (tempInputRadar) {
			if(RadarModeLongRange)
				RadarModeLongRange = false;
			else
				RadarModeLongRange = true;
		}
		
		// The fire-control component is given the array every step, so it follows any replacement
		// of fighterScript.targets.
		fcs.targets=fighterScript.targets;
		fcs.shooter=gameObject;
		
		// Only targets that currently hold a lock and do not have exactly 0 HP are passed to the
		// weapon.
		var tempTargets=lockOnTarget.Where(go => go != null).Where (go => go.GetComponent<DynamicObject> ().hp != 0).ToArray ();
		
		//射撃処理start
		//  機銃処理
		if(tempInputGun){
			// The gun fires whether or not slot 0 is locked. lockOnTarget[0] is null when nothing
			// is locked.
			CoroutineManager.Start(fcs.FireGun (gameObject, lockOnTarget [0], null));
		}
		
		//ミサイル、爆弾処理
		if(fighterScript.selectWeapon[selectPylon]!=null){//武器選択されてる時
			// Weapons flagged isUnitlTriggerDown fire for as long as the key is held. Other
			// weapons fire once per press.
			if(fighterScript.selectWeapon[selectPylon].GetComponent<WeaponObject>().isUnitlTriggerDown){
				//ミサイル、爆弾押しっぱなし処理
				if(tempInputMissile){
					DischargeWeapon(tempTargets);
				}
			}else{
				//ミサイル、爆弾１発ずつ押し処理
				if(tempInputMissileDown){
					DischargeWeapon(tempTargets);
				}
			}
		}
		//射撃処理end
		
		if (tempInputFlare) {
			CoroutineManager.Start (fcs.DischargeCounterMeasure ());
		}
		
		//ターゲットマーカー更新
		UpdateLockOnMaker ();
		//防ミサイル更新
		UpdateAutoFlare ();
		
		//inputフィールドのディスクリートなデータは１回処理したら落とす
		tempInputMissileDown=false;
		tempInputTargetUp=false;
		tempInputTargetReverseUp=false;
		tempInputWeapon=false;
		tempInputRadar=false;
		tempInputFlare=false;
		damagedFlg = false;
		damageSource = null;
	}

	/// <summary>
	/// Switches to the missile camera after the missile key has been held for 0.5 s with a selected
	/// weapon that has no WeaponPodObject. Any other case resets the counter and shows the main
	/// camera.
	/// </summary>
	void UpdateCameraMode()
	{
		if (replayManager.IsPlaying)
			return;

		if(fighterScript.selectWeapon[selectPylon]==null){
			cameraCounter = missileCameraWaitTime;
			HUDScript.cameraMode = HUDScript.CameraMode.Main;
		}
		else if(!tempInputMissile){
			cameraCounter = missileCameraWaitTime;
			HUDScript.cameraMode = HUDScript.CameraMode.Main;
		}
		else if (fighterScript.selectWeapon[selectPylon].GetComponent<WeaponPodObject>()){
			cameraCounter = missileCameraWaitTime;
			HUDScript.cameraMode = HUDScript.CameraMode.Main;
		}
		else{
			cameraCounter=Mathf.Clamp01(cameraCounter-Time.deltaTime*2);
			if(cameraCounter<= 0){
				HUDScript.cameraMode = HUDScript.CameraMode.Missile;
			}
			else{
				HUDScript.cameraMode = HUDScript.CameraMode.Main;	
			}
		}		
	}

	/// <summary>
	/// Fires only while rounds remain. The empty check comes after, so a press on an empty pylon
	/// plays the no-weapon sound and shows the message.
	/// </summary>
	void DischargeWeapon(GameObject[] tempTargets)
	{
		if(fcs.weapon[selectPylon].usingRemaining>0){
			fcs.DischargeWeapon(gameObject,tempTargets,selectPylon,false);
		}
		CheckHUDMessage();//弾薬がないときのHUDメッセージ表示を行う関数
	}
	
	/// <summary>
	/// With auto-flare on, the margin counts down by deltaTime. Once it reaches 0, every step
	/// checks for missiles until a flare fires and resets the margin to 0.5.
	/// </summary>
	bool UpdateAutoFlare()
	{
		if(ScriptFunction.autoFlare){
			if(counterMeasureMargine<=0){
				return CheckCounterMeasure();
			}
			else counterMeasureMargine-=Time.deltaTime;
		}
		return false;
	}
	
	/// <summary>
	/// Fires one counter-measure burst for the first tracked missile found within 200 units. That
	/// distance is not scaled by FieldScale, and the check only runs when the FCS reports it is
	/// ready.
	/// </summary>
	bool CheckCounterMeasure()
	{
		if(fcs==null){//他のPlayerコントローラユニットからトリガーされた時
			Debug.LogWarning("fcs is null.");
			return false;
		}
		if(fighterScript.missileList.Count>0){
			if(fcs.isReadyCounterMeasure){
				//近くにミサイルが来たらフレア発動
				Vector3 currentPos=transform.position;
				foreach(GameObject m in fighterScript.missileList.Keys){
					if(m==null){
					}else if(Vector3.Distance(currentPos,m.transform.position)<200f){
						counterMeasureMargine=0.5f;
						CoroutineManager.Start(fcs.DischargeCounterMeasure());
						return true;
					}
				}
			}
		}
		return false;
	}
	//ターゲットの変更。マーカーが飛ぶ前に行いたいので先に処理しておく。
	public void ChangeTarget()
	{
		ChangeTarget(false);
	}
	public void ChangeTargetReverse()
	{
		ChangeTarget(true);
	}
	/// <summary>
	/// Chooses the search by the account's target-select setting. Both searches reset every lock
	/// state and fill fighterScript.targets.
	/// </summary>
	public void ChangeTarget(bool reverseFlag)
	{
			// With no current target, both neighbours are cleared, so the search below starts at
			// the head of the new list.
			if(currentTarget==null){//ターゲットがなくなった時に次ターゲットを引き継がないために処理
				beforeTarget=null;
				NextTarget=null;
			}
			if(ScriptFunction.targetSelectMode==SaveData.Account.TargetSelectMode.RiskyUnitsOnly){
				LockModeImportantFront(reverseFlag);
			}else{
				LockModeAllSearch(reverseFlag);
			}
	}


	//dynamicObjectのリストから前方、距離を求めて前方かつ距離が一番少ないオブジェクトをtargetします
	void LockModeImportantFront(bool reverseFlag)
	{
		// Candidates are scored by squared distance × (angle off the nose + 30) / 30, lower
		// meaning preferred. A unit 1000 away dead ahead scores 1,000,000, while one 600 away at
		// 30° scores 360,000 × 2 = 720,000 and ranks first.
		Vector3 currentPos=transform.position;
		Vector3 currentForwaed=transform.forward;

		// Every slot goes back to SLEEP, so the markers must reacquire the new targets from
		// scratch.
		for (int i=0; i<lockOnStates.Length;i++)
		{
			lockOnStates[i]=LockOnState.SLEEP;
		}

		int cons;
		List<GameObject> targetsList;
		// Reverse search sorts in descending score order and puts the extra tiers in front of the
		// main list, so stepping forward through the list walks backwards by preference.
		if(reverseFlag){
			//機銃選択時、近距離武器選択時または残弾数0
			if(fighterScript.selectWeapon[selectPylon]==null){
				targetsList = Common.objectList.unitList
					.Where(go => go != null)
					.Where (t => IsInRangeArea1 (t))
					.Select(t => t.transform)
					.OrderByDescending(t=> (t.position - currentPos).sqrMagnitude*(Vector3.Angle(t.position - currentPos, currentForwaed)+30)/30)
					.Select (go => go.gameObject)
					.ToList ();

				if (targetsList.Count < 3) {
					var addList = Common.objectList.unitList
						.Where (go => go != null)
						.Where (t => !IsInRangeArea1 (t))
						.Where (t => IsInRangeArea2 (t))
						.Select (t => t.transform)
						.OrderByDescending (t => (t.position - currentPos).sqrMagnitude * (Vector3.Angle (t.position - currentPos, currentForwaed) + 30) / 30)
						.Select (go => go.gameObject)
						.ToList ();
					if (addList.Count > 3 && targetsList.Count != 0)
						addList.RemoveRange (3, addList.Count - 3);
					
					targetsList = addList.Concat (targetsList).ToList ();
				}

				if (targetsList.Count < 3) {
					var addList = Common.objectList.unitList
						.Where (go => go != null)
						.Where (t => !IsInRangeArea1 (t))
						.Where (t => IsInRangeArea3 (t))
						.Select (t => t.transform)
						.OrderByDescending (t => (t.position - currentPos).sqrMagnitude * (Vector3.Angle (t.position - currentPos, currentForwaed) + 30) / 30)
						.Select (go => go.gameObject)
						.ToList ();
					if (addList.Count > 3)
						addList.RemoveRange (3, addList.Count - 3);
					
					targetsList = addList.Concat (targetsList).ToList ();

				}
			}else if(fighterScript.selectWeapon[selectPylon].GetComponent<WeaponObject>().lockMode!=WeaponObject.LockModeEnum.MULTILOCK){
				targetsList = Common.objectList.unitList
					.Where(go => go != null)
						.Where (t => IsInRangeArea1 (t))
						.Select(t => t.transform)
						.OrderByDescending(t=> (t.position - currentPos).sqrMagnitude*(Vector3.Angle(t.position - currentPos, currentForwaed)+30)/30)
						.Select (go => go.gameObject)
						.ToList ();

				if (targetsList.Count < 3) {
					var addList = Common.objectList.unitList
						.Where (go => go != null)
						.Where (t => !IsInRangeArea1 (t))
						.Where (t => IsInRangeArea2 (t))
						.Select (t => t.transform)
						.OrderByDescending (t => (t.position - currentPos).sqrMagnitude * (Vector3.Angle (t.position - currentPos, currentForwaed) + 30) / 30)
						.Select (go => go.gameObject)
						.ToList ();
					if (addList.Count > 3 && targetsList.Count != 0)
						addList.RemoveRange (3, addList.Count - 3);
					
					targetsList = addList.Concat (targetsList).ToList ();
				}

				if (targetsList.Count < 3) {
					var addList = Common.objectList.unitList
						.Where (go => go != null)
						.Where (t => !IsInRangeArea1 (t))
						.Where (t => IsInRangeArea3 (t))
						.Select (t => t.transform)
						.OrderByDescending (t => (t.position - currentPos).sqrMagnitude * (Vector3.Angle (t.position - currentPos, currentForwaed) + 30) / 30)
						.Select (go => go.gameObject)
						.ToList ();
					if (addList.Count > 3)
						addList.RemoveRange (3, addList.Count - 3);
					
					targetsList = addList.Concat (targetsList).ToList ();
				}
			}else{
				targetsList = Common.objectList.unitList
					.Where(go => go != null)
					.Where (t => IsInRangeArea1 (t))
					.Select(t => t.transform)
					.OrderByDescending(t=> (t.position - currentPos).sqrMagnitude*(Vector3.Angle(t.position - currentPos, currentForwaed)+30)/30)
					.Select (go => go.gameObject)
					.ToList ();

				if (targetsList.Count < 3) {
					var addList = Common.objectList.unitList
						.Where (go => go != null)
						.Where (t => !IsInRangeArea1 (t))
						.Where (t => IsInRangeArea3 (t))
						.Select (t => t.transform)
						.OrderByDescending (t => (t.position - currentPos).sqrMagnitude * (Vector3.Angle (t.position - currentPos, currentForwaed) + 30) / 30)
						.Select (go => go.gameObject)
						.ToList ();
					if (addList.Count > 3 && targetsList.Count != 0)
						addList.RemoveRange (3, addList.Count - 3);
					
					targetsList = addList.Concat (targetsList).ToList ();
				}
			}
			
			// Areas 2 and 3 can both contain the same unit, so duplicates are removed, keeping
			// each unit's first position.
			targetsList = targetsList.Distinct ().ToList ();
			
			// Reverse presses resume at beforeTarget. If it is no longer in the list, the search
			// resumes one after currentTarget.
			cons=0;
			while(cons< targetsList.Count){
				if(beforeTarget==targetsList[cons]){
					break;
				}
				cons++;
			}
			
			//before targetがいなくなったら
			//マイナス方向へ
			if(cons==targetsList.Count){
				cons=0;
				while(cons< targetsList.Count){
					if(currentTarget==targetsList[cons]){
						cons++;
						break;
					}
					cons++;
				}
			}
			// Slot i takes list entry (cons + i) wrapped once. With 3 candidates and cons 2, slots
			// 0, 1 and 2 get entries 2, 0 and 1, and slots beyond the list length become null.
			// Markers more than 20° off the nose are moved back ahead of it.
			for (int i=0; i<fighterScript.targets.Length; i++) {
				if (Vector3.Angle (lockOnMarkersWorldPos [i] - currentPos, currentForwaed) > 20)
					lockOnMarkersWorldPos [i] = currentPos + currentForwaed * 1000f * FieldScale;
				
				if (i < targetsList.Count) {
					if (cons + i < targetsList.Count) {
						fighterScript.targets [i] = targetsList [cons + i];
					} else {
						fighterScript.targets [i] = targetsList [cons + i - targetsList.Count];
					}
				} else {
					fighterScript.targets [i] = null;
				}
			}
			// In the reverse direction, the old current becomes the forward neighbour and slot 1
			// becomes where the next reverse press starts.
			NextTarget = currentTarget;
			currentTarget = fighterScript.targets [0];
			beforeTarget = fighterScript.targets [1];
			// Keeps the array at MaxLockOnTarget entries, the length every slot loop indexes
			// against.
			Array.Resize (ref fighterScript.targets, MaxLockOnTarget);
			
		}else{//if(reverseFlag)//順方向
			// Forward search uses the same tiers with ascending order and appends the extra tiers
			// after the main list.
			if(fighterScript.selectWeapon[selectPylon]==null){
				targetsList = Common.objectList.unitList
					.Where(go => go != null)
						.Where (t => IsInRangeArea1 (t))
						.Select(t => t.transform)
						.OrderBy(t=> (t.position - currentPos).sqrMagnitude*(Vector3.Angle(t.position - currentPos, currentForwaed)+30)/30)
						.Select (go => go.gameObject)
						.ToList ();
				
				if (targetsList.Count < 3) {
					var addList = Common.objectList.unitList
						.Where (go => go != null)
						.Where (t => !IsInRangeArea1 (t))
						.Where (t => IsInRangeArea2 (t))
						.Select (t => t.transform)
						.OrderBy (t => (t.position - currentPos).sqrMagnitude * (Vector3.Angle (t.position - currentPos, currentForwaed) + 30) / 30)
						.Select (go => go.gameObject)
						.ToList ();
					if (addList.Count > 3 && targetsList.Count != 0)
						addList.RemoveRange (3, addList.Count - 3);
					
					targetsList = targetsList.Concat (addList).ToList ();
				}

				if (targetsList.Count < 3) {
					var addList = Common.objectList.unitList
						.Where (go => go != null)
						.Where (t => !IsInRangeArea1 (t))
						.Where (t => IsInRangeArea3 (t))
						.Select (t => t.transform)
						.OrderBy (t => (t.position - currentPos).sqrMagnitude * (Vector3.Angle (t.position - currentPos, currentForwaed) + 30) / 30)
						.Select (go => go.gameObject)
						.ToList ();
					if (addList.Count > 3)
						addList.RemoveRange (3, addList.Count - 3);
					
					targetsList = targetsList.Concat (addList).ToList ();
				}
			}else if(fighterScript.selectWeapon[selectPylon].GetComponent<WeaponObject>().lockMode!=WeaponObject.LockModeEnum.MULTILOCK){

				targetsList = Common.objectList.unitList
					.Where(go => go != null)
						.Where (t => IsInRangeArea1 (t))
						.Select(t => t.transform)
						.OrderBy(t=> (t.position - currentPos).sqrMagnitude*(Vector3.Angle(t.position - currentPos, currentForwaed)+30)/30)
						.Select (go => go.gameObject)
						.ToList ();
				
				if (targetsList.Count < 3) {
					var addList = Common.objectList.unitList
						.Where (go => go != null)
						.Where (t => !IsInRangeArea1 (t))
						.Where (t => IsInRangeArea2 (t))
						.Select (t => t.transform)
						.OrderBy (t => (t.position - currentPos).sqrMagnitude * (Vector3.Angle (t.position - currentPos, currentForwaed) + 30) / 30)
						.Select (go => go.gameObject)
						.ToList ();
					if (addList.Count > 3 && targetsList.Count != 0)
						addList.RemoveRange (3, addList.Count - 3);
					
					targetsList = targetsList.Concat (addList).ToList ();
				}
				
				if (targetsList.Count < 3) {
					var addList = Common.objectList.unitList
						.Where (go => go != null)
						.Where (t => !IsInRangeArea1 (t))
						.Where (t => IsInRangeArea3 (t))
						.Select (t => t.transform)
						.OrderBy (t => (t.position - currentPos).sqrMagnitude * (Vector3.Angle (t.position - currentPos, currentForwaed) + 30) / 30)
						.Select (go => go.gameObject)
						.ToList ();
					if (addList.Count > 3)
						addList.RemoveRange (3, addList.Count - 3);
					
					targetsList = targetsList.Concat (addList).ToList ();
				}
			}else{
				targetsList = Common.objectList.unitList
					.Where(go => go != null)
						.Where (t => IsInRangeArea1 (t))
						.Select(t => t.transform)
						.OrderBy(t=> (t.position - currentPos).sqrMagnitude*(Vector3.Angle(t.position - currentPos, currentForwaed)+30)/30)
						.Select (go => go.gameObject)
						.ToList ();

				if (targetsList.Count < 3) {
					var addList = Common.objectList.unitList
						.Where (go => go != null)
						.Where (t => !IsInRangeArea1 (t))
						.Where (t => IsInRangeArea3 (t))
						.Select (t => t.transform)
						.OrderBy (t => (t.position - currentPos).sqrMagnitude * (Vector3.Angle (t.position - currentPos, currentForwaed) + 30) / 30)
						.Select (go => go.gameObject)
						.ToList ();
					if (addList.Count > 3 && targetsList.Count != 0)
						addList.RemoveRange (3, addList.Count - 3);
					
					targetsList = targetsList.Concat (addList).ToList ();
				}
			}
			
			targetsList = targetsList.Distinct ().ToList ();

			cons=0;
			while(cons< targetsList.Count){
				// Forward presses resume at NextTarget. Otherwise they resume one after
				// currentTarget, wrapping to the head when currentTarget is last or missing.
				if(NextTarget==targetsList[cons]){
					break;
				}
				cons++;
			}
			//before targetがいなくなったら
			//プラス方向へ
			if(cons==targetsList.Count){
				cons=0;
				while(cons< targetsList.Count){
					if(currentTarget==targetsList[cons]){
						cons++;
						break;
					}
					cons++;
				}
			}

			for (int i=0; i<fighterScript.targets.Length; i++) {
				if (Vector3.Angle (lockOnMarkersWorldPos [i] - currentPos, currentForwaed) > 20)
					lockOnMarkersWorldPos [i] = currentPos + currentForwaed * 1000f * FieldScale;
				
				if (i < targetsList.Count) {
					if (cons + i < targetsList.Count) {
						fighterScript.targets [i] = targetsList [cons + i];
					} else {
						fighterScript.targets [i] = targetsList [cons + i - targetsList.Count];
					}
				} else {
					fighterScript.targets [i] = null;
				}
			}
			// Forward bookkeeping: the old current becomes the backward neighbour, and slot 1 is
			// where the next forward press starts.
			beforeTarget=currentTarget;
			currentTarget=fighterScript.targets[0];
			NextTarget=fighterScript.targets[1];
			Array.Resize(ref fighterScript.targets,MaxLockOnTarget);
		}
	}

	//ターゲットエリアにない敵もロックオンするモード
	void LockModeAllSearch(bool reverseFlag)
	{
		// Same rotation as the front-only search, but the main tier for non-multi-lock weapons is
		// every valid unit within HUD range in any direction (area 4). Area 3 is added only when
		// the main tier is completely empty, with no cap.
		Vector3 currentPos=transform.position;
		Vector3 currentForwaed=transform.forward;
		
		for (int i=0; i<lockOnStates.Length; i++) {
			lockOnStates[i]=LockOnState.SLEEP;
		}
		int cons;
		List<GameObject> targetsList;
		if(reverseFlag){
			if(fighterScript.selectWeapon[selectPylon]==null){
				targetsList = Common.objectList.unitList
						.Where(go => go != null)
						.Where (t => IsInRangeArea4 (t))
						.Select(t => t.transform)
						.OrderByDescending(t=> (t.position - currentPos).sqrMagnitude*(Vector3.Angle(t.position - currentPos, currentForwaed)+30)/30)
						.Select (go => go.gameObject)
						.ToList ();

				if (targetsList.Count == 0) {
					var addList = Common.objectList.unitList
						.Where (go => go != null)
						.Where (t => !IsInRangeArea4 (t))
						.Where (t => IsInRangeArea3 (t))
						.Select (t => t.transform)
						.OrderByDescending (t => (t.position - currentPos).sqrMagnitude * (Vector3.Angle (t.position - currentPos, currentForwaed) + 30) / 30)
						.Select (go => go.gameObject)
						.ToList ();
					
					targetsList = addList.Concat (targetsList).ToList ();
				}
			}else if(fighterScript.selectWeapon[selectPylon].GetComponent<WeaponObject>().lockMode!=WeaponObject.LockModeEnum.MULTILOCK){
				targetsList = Common.objectList.unitList
						.Where(go => go != null)
						.Where (t => IsInRangeArea4 (t))
						.Select(t => t.transform)
						.OrderByDescending(t=> (t.position - currentPos).sqrMagnitude*(Vector3.Angle(t.position - currentPos, currentForwaed)+30)/30)
						.Select (go => go.gameObject)
						.ToList ();

				if (targetsList.Count == 0) {
					var addList = Common.objectList.unitList
						.Where (go => go != null)
						.Where (t => !IsInRangeArea4 (t))
						.Where (t => IsInRangeArea3 (t))
						.Select (t => t.transform)
						.OrderByDescending (t => (t.position - currentPos).sqrMagnitude * (Vector3.Angle (t.position - currentPos, currentForwaed) + 30) / 30)
						.Select (go => go.gameObject)
						.ToList ();
					
					targetsList = addList.Concat (targetsList).ToList ();
				}
			}else{
				// Multi-lock weapons keep the forward-cone tier (area 1) even in this mode.
				targetsList = Common.objectList.unitList
						.Where(go => go != null)
						.Where (t => IsInRangeArea1 (t))
						.Select(t => t.transform)
						.OrderByDescending(t=> (t.position - currentPos).sqrMagnitude*(Vector3.Angle(t.position - currentPos, currentForwaed)+30)/30)
						.Select (go => go.gameObject)
						.ToList ();

				if (targetsList.Count == 0) {
					var addList = Common.objectList.unitList
						.Where (go => go != null)
						.Where (t => !IsInRangeArea1 (t))
						.Where (t => IsInRangeArea3 (t))
						.Select (t => t.transform)
						.OrderByDescending (t => (t.position - currentPos).sqrMagnitude * (Vector3.Angle (t.position - currentPos, currentForwaed) + 30) / 30)
						.Select (go => go.gameObject)
						.ToList ();
					
					targetsList = addList.Concat (targetsList).ToList ();
				}
			}
			
			targetsList = targetsList.Distinct ().ToList ();
			
			cons=0;
			while(cons< targetsList.Count){
				if(beforeTarget==targetsList[cons]){
					break;
				}
				cons++;
			}
			
			//before targetがいなくなったら
			//マイナス方向へ
			if(cons==targetsList.Count){
				cons=0;
				while(cons< targetsList.Count){
					if(currentTarget==targetsList[cons]){
						cons++;
						break;
					}
					cons++;
				}
			}

			for (int i=0; i<fighterScript.targets.Length; i++) {
				if (Vector3.Angle (lockOnMarkersWorldPos [i] - currentPos, currentForwaed) > 20)
					lockOnMarkersWorldPos [i] = currentPos + currentForwaed * 1000f * FieldScale;
				
				if (i < targetsList.Count) {
					if (cons + i < targetsList.Count) {
						fighterScript.targets [i] = targetsList [cons + i];
					} else {
						fighterScript.targets [i] = targetsList [cons + i - targetsList.Count];
					}
				} else {
					fighterScript.targets [i] = null;
				}
			}

			NextTarget=currentTarget;
			currentTarget=fighterScript.targets[0];
			beforeTarget=fighterScript.targets[1];
			Array.Resize(ref fighterScript.targets,MaxLockOnTarget);
		}else{//if(reverseFlag)
			if(fighterScript.selectWeapon[selectPylon]==null){
				targetsList = Common.objectList.unitList
						.Where(go => go != null)
						.Where (t => IsInRangeArea4 (t))
						.Select(t => t.transform)
						.OrderBy(t=> (t.position - currentPos).sqrMagnitude*(Vector3.Angle(t.position - currentPos, currentForwaed)+30)/30)
						.Select (go => go.gameObject)
						.ToList ();
				
				if (targetsList.Count == 0) {
					var addList = Common.objectList.unitList
						.Where (go => go != null)
						.Where (t => !IsInRangeArea4 (t))
						.Where (t => IsInRangeArea3 (t))
						.Select (t => t.transform)
						.OrderBy (t => (t.position - currentPos).sqrMagnitude * (Vector3.Angle (t.position - currentPos, currentForwaed) + 30) / 30)
						.Select (go => go.gameObject)
						.ToList ();
					
					targetsList = targetsList.Concat (addList).ToList ();
				}
			}else if(fighterScript.selectWeapon[selectPylon].GetComponent<WeaponObject>().lockMode!=WeaponObject.LockModeEnum.MULTILOCK){
				targetsList = Common.objectList.unitList
						.Where(go => go != null)
						.Where (t => IsInRangeArea4 (t))
						.Select(t => t.transform)
						.OrderBy(t=> (t.position - currentPos).sqrMagnitude*(Vector3.Angle(t.position - currentPos, currentForwaed)+30)/30)
						.Select (go => go.gameObject)
						.ToList ();
				
				if (targetsList.Count == 0) {
					var addList = Common.objectList.unitList
						.Where (go => go != null)
						.Where (t => !IsInRangeArea4 (t))
						.Where (t => IsInRangeArea3 (t))
						.Select (t => t.transform)
						.OrderBy (t => (t.position - currentPos).sqrMagnitude * (Vector3.Angle (t.position - currentPos, currentForwaed) + 30) / 30)
						.Select (go => go.gameObject)
						.ToList ();
					
					targetsList = targetsList.Concat (addList).ToList ();
				}

			}else{
				targetsList = Common.objectList.unitList
						.Where(go => go != null)
						.Where (t => IsInRangeArea1 (t))
						.Select(t => t.transform)
						.OrderBy(t=> (t.position - currentPos).sqrMagnitude*(Vector3.Angle(t.position - currentPos, currentForwaed)+30)/30)
						.Select (go => go.gameObject)
						.ToList ();
				
				if (targetsList.Count == 0) {
					var addList = Common.objectList.unitList
						.Where (go => go != null)
						.Where (t => !IsInRangeArea1 (t))
						.Where (t => IsInRangeArea3 (t))
						.Select (t => t.transform)
						.OrderBy (t => (t.position - currentPos).sqrMagnitude * (Vector3.Angle (t.position - currentPos, currentForwaed) + 30) / 30)
						.Select (go => go.gameObject)
						.ToList ();
					
					targetsList = targetsList.Concat (addList).ToList ();
				}
			}
			
			targetsList = targetsList.Distinct ().ToList ();

			cons=0;
			while(cons< targetsList.Count){
				if(NextTarget==targetsList[cons]){
					break;
				}
				cons++;
			}
			//before targetがいなくなったら
			//プラス方向へ
			if(cons==targetsList.Count){
				cons=0;
				while(cons< targetsList.Count){
					if(currentTarget==targetsList[cons]){
						cons++;
						break;
					}
					cons++;
				}
			}
			for (int i=0; i<fighterScript.targets.Length; i++) {
				if (Vector3.Angle (lockOnMarkersWorldPos [i] - currentPos, currentForwaed) > 20)
					lockOnMarkersWorldPos [i] = currentPos + currentForwaed * 1000f * FieldScale;
				
				if (i < targetsList.Count) {
					if (cons + i < targetsList.Count) {
						fighterScript.targets [i] = targetsList [cons + i];
					} else {
						fighterScript.targets [i] = targetsList [cons + i - targetsList.Count];
					}
				} else {
					fighterScript.targets [i] = null;
				}
			}

			beforeTarget=currentTarget;
			currentTarget=fighterScript.targets[0];
			NextTarget=fighterScript.targets[1];
			Array.Resize(ref fighterScript.targets,MaxLockOnTarget);

		}
	}

	/// <summary>
	/// The real lock test: a living, unlockable non-friendly unit within HUD range and 20° of the
	/// nose, and within the current weapon's lock range for its unit type. It fails when the
	/// selected pylon has no usable weapon (id −1).
	/// </summary>
	bool IsLockOnable(DynamicObject t){
		Vector3 currentPos=transform.position;

		if (t.hp <= 0)
			return false;

		if (t.unitTeam == UnitTeamEnum.FRIEND)
			return false;

		if (t.isUnLock)
			return false;

		if (t.unitType == UnitTypeEnum.WEAPON && !EnableAntiMissile)
			return false;

		if(t.GetComponent<WeaponObject>() && t.GetComponent<WeaponObject>().IsSleeping)
			return false;

		float dis = Vector3.Distance (t.transform.position, currentPos);
		if(!(dis < MaxHUDIconRange * FieldScale))
			return false;

		if(!(Vector3.Angle(t.transform.position - currentPos, transform.forward) < 20))
			return false;

		// Ranges here are the weapon's exact values. IsInRangeArea1 adds 4000 to them, so a unit
		// can become a target before its marker is allowed to lock. A range of 0 never passes
		// here.
		UnitTypeEnum type=t.unitType;
		int id=fcs.weapon[selectPylon].usingWeaponID;
		if(id==-1) return false;

		WeaponObject weaponScript=fcs.weapon[selectPylon].weaponData[id].name.GetComponent<WeaponObject>();
	
		//射程距離判定
		//weaponScriptのLockonRange他に制限を構成したスクリプトを配置すれば制限可能
		if(type==UnitTypeEnum.AIR){
			if(weaponScript.LockonRangeAir*FieldScale>dis){
				return true;
			}
		}else if(type==UnitTypeEnum.GROUND){
			if(weaponScript.LockonRangeGround*FieldScale>dis){
				return true;
			}
		}else if(type==UnitTypeEnum.SEA){
			if(weaponScript.LockonRangeSea*FieldScale>dis){
				return true;
			}
		}else if(type==UnitTypeEnum.WEAPON){
			if(!EnableAntiMissile) return false;
			if(weaponScript.LockonRangeAir*FieldScale>dis){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Main candidate test for targeting. It applies the same unit filters as the lock test and the
	/// HUD-range limit. Inside 5° of the nose it accepts without checking weapon range; inside 20°
	/// it needs the weapon's lock range plus 4000. With LockonRangeAir 3000 and FieldScale 1, an
	/// air unit 6500 away at 10° passes here, although IsLockOnable rejects it.
	/// </summary>
	bool IsInRangeArea1(DynamicObject t){
		Vector3 currentPos=transform.position;

		if (t.hp <= 0)
			return false;

		if (t.unitTeam == UnitTeamEnum.FRIEND)
			return false;

		if (t.isUnLock)
			return false;

		if (t.unitType == UnitTypeEnum.WEAPON && !EnableAntiMissile)
			return false;

		if(t.GetComponent<WeaponObject>() && t.GetComponent<WeaponObject>().IsSleeping)
			return false;

		float dis = Vector3.Distance (t.transform.position, currentPos);
		if(!(dis < MaxHUDIconRange * FieldScale))
			return false;

		if(Vector3.Angle (t.transform.position - currentPos, transform.forward) < 5)
			return true;

		if(!(Vector3.Angle(t.transform.position - currentPos, transform.forward) < 20))
			return false;

		UnitTypeEnum type=t.unitType;
		int id=fcs.weapon[selectPylon].usingWeaponID;
		if(id==-1) return false;

		WeaponObject weaponScript=fcs.weapon[selectPylon].weaponData[id].name.GetComponent<WeaponObject>();
	
		//射程距離判定
		//weaponScriptのLockonRange他に制限を構成したスクリプトを配置すれば制限可能
		if(type==UnitTypeEnum.AIR){
			// A lock range of 0 for this unit type means the weapon cannot engage it, so the unit
			// is rejected even with the 4000 padding.
			if(weaponScript.LockonRangeAir!=0){
				if((weaponScript.LockonRangeAir+4000f)*FieldScale>dis){
					return true;
				}
			}else{
				return false;
			}
		}else if(type==UnitTypeEnum.GROUND){
			if(weaponScript.LockonRangeGround!=0){
				if((weaponScript.LockonRangeGround+4000f)*FieldScale>dis){
					return true;
				}
			}else{
				return false;
			}
		}else if(type==UnitTypeEnum.SEA){
			if(weaponScript.LockonRangeSea!=0){
				if((weaponScript.LockonRangeSea+4000f)*FieldScale>dis){
					return true;
				}
			}else{
				return false;
			}
		}else if(type==UnitTypeEnum.WEAPON){
			if(weaponScript.LockonRangeAir!=0){
				if((weaponScript.LockonRangeAir+4000f)*FieldScale>dis){
					return true;
				}
			}else{
				return false;
			}
		}
		return false;
	}

	/// <summary>
	/// Any unit that passes the shared filters and is inside HUD range, whatever its direction. It
	/// is the main tier for the all-search mode.
	/// </summary>
	bool IsInRangeArea4(DynamicObject t){
		Vector3 currentPos=transform.position;

		if (t.hp <= 0)
			return false;

		if (t.unitTeam == UnitTeamEnum.FRIEND)
			return false;

		if (t.isUnLock)
			return false;

		if (t.unitType == UnitTypeEnum.WEAPON && !EnableAntiMissile)
			return false;

		if(t.GetComponent<WeaponObject>() && t.GetComponent<WeaponObject>().IsSleeping)
			return false;
			
		float dis = Vector3.Distance (t.transform.position, currentPos);

		if (dis < MaxHUDIconRange * FieldScale)
			return true;

		return false;
	}
	/// <summary>
	/// Close off-axis units: more than 5° from the nose and within 200 units, unscaled, with no
	/// HUD-range or weapon check.
	/// </summary>
	bool IsInRangeArea2(DynamicObject t){
		Vector3 currentPos=transform.position;

		if (t.hp <= 0)
			return false;

		if (t.unitTeam == UnitTeamEnum.FRIEND)
			return false;

		if (t.isUnLock)
			return false;

		if (t.unitType == UnitTypeEnum.WEAPON && !EnableAntiMissile)
			return false;

		if(t.GetComponent<WeaponObject>() && t.GetComponent<WeaponObject>().IsSleeping)
			return false;
			
		float dis = Vector3.Distance (t.transform.position, currentPos);
		float ang = Vector3.Angle (t.transform.position - currentPos, transform.forward);


		if (ang > 5&&dis<200)//機銃ターゲットで1時箇所有効なら
			return true;

		return false;

	}
	
	/// <summary>
	/// Every valid unit at least 5° off the nose, at any distance. It is the widest fallback tier.
	/// </summary>
	bool IsInRangeArea3(DynamicObject t){
		Vector3 currentPos=transform.position;

		if (t.hp <= 0)
			return false;

		if (t.unitTeam == UnitTeamEnum.FRIEND)
			return false;

		if (t.isUnLock)
			return false;

		if (t.unitType == UnitTypeEnum.WEAPON && !EnableAntiMissile)
			return false;

		if(t.GetComponent<WeaponObject>() && t.GetComponent<WeaponObject>().IsSleeping)
			return false;
			
		float ang = Vector3.Angle (t.transform.position - currentPos, transform.forward);

		if (ang >= 5)
			return true;

		return false;

	}
	//ミサイル切り替え操作
	public void ChangeWeapon()
	{
		// Clearing the cursor means the next target change starts from the head of the ranked list
		// for the new weapon.
		currentTarget=null;
		beforeTarget=null;
		NextTarget=null;
		changeWeaponSEMaker.GetComponent<AudioSource>().Play();

		// Finds the next non-empty pylon after the current one, wrapping once. With 4 pylons,
		// pylon 2 selected and pylon 3 empty, add 2 gives index 0. If no other pylon is filled,
		// the selection stays the same.
		for(int add=1;add<fighterScript.selectWeapon.Length;add++){
			if(selectPylon+add<fighterScript.selectWeapon.Length){
				if(fighterScript.selectWeapon[selectPylon+add]!=null){
					selectPylon+=add;
					break;
				}
			}else{
				if(fighterScript.selectWeapon[selectPylon+add-fighterScript.selectWeapon.Length]!=null){
					selectPylon=selectPylon+add-fighterScript.selectWeapon.Length;
					break;
				}
			}
		}
		CheckHUDMessage();
	}
	//レーダー切り替え操作
	void ChangeRadarRange()
	{
		// Sets RadarRange from the nearest tracked missile, or the current target if there are no
		// missiles, or 6000 if there is neither. Distances under 200 give 2000 and under 400 give
		// 4000; for example, a missile 350 away gives 4000. Thresholds are not scaled by
		// FieldScale.
		Vector3 currentPos=transform.position;
		Transform[] sortedMissileTrans=fighterScript.missileList.Keys.Where(go => go != null).Select(go => go.transform).OrderBy(go => (go.transform.position - currentPos).sqrMagnitude).ToArray();
		float dist=0;
		if(sortedMissileTrans.Length > 0)
		{
			dist=Vector3.Distance(sortedMissileTrans[0].position,currentPos);
		}
		else if(currentTarget != null)
		{
			dist=Vector3.Distance(currentTarget.transform.position,currentPos);
		}
		else
		{
			dist=6000;
		}

		//レーダー範囲で近距離ターゲットが存在しなければ短距離
		if(dist<200){
			RadarRange=2000;
		}else if(dist<400){
			RadarRange=4000;
		}else{
			RadarRange=6000;
		}
	}

	/// <summary>
	/// Moves each slot's marker toward its target and reports the combined state through states.
	/// statesLockStart is set when any slot newly reaches LOCK.
	/// </summary>
	void LockOnMakerApproachTarget(ref LockOnState states ,ref bool statesLockStart){
		float lockSpeed = 100;
		Vector3 currentPos=transform.position;
		Vector3 currentForwaed=transform.forward;

		for (int i=0; i<MaxLockOnTarget;i++)
		{
			// Slots are cleared every step and refilled only while locked, so a lost lock drops
			// the target from firing at once.
			lockOnTarget[i]=null;

			if(fighterScript.targets.Length>0){
				// continue skips the parking and state merge below, so an empty slot or unarmed
				// pylon keeps its previous state and marker.
				if(fighterScript.targets[i]==null) continue;
				if(fcs.weapon[selectPylon].usingWeaponID==-1) continue;
				WeaponData weapon=fcs.weapon[selectPylon].weaponData[fcs.weapon[selectPylon].usingWeaponID];
				//右下表示のみする
				if(i==0||i<weapon.spotNumber.Length&&weapon.name.GetComponent<WeaponObject>().lockMode==WeaponObject.LockModeEnum.MULTILOCK){
					Vector3 targetPos = fighterScript.targets[i].transform.position;
					float targetDistance = Vector3.Distance (targetPos, currentPos);
					
					float markerDistance = Vector3.Distance (targetPos, lockOnMarkersWorldPos [i]);
					
					DynamicObject targetScript = fighterScript.targets [i].GetComponent<DynamicObject> ();
					
					if (IsLockOnable (targetScript)) {
								
						// A marker within 2 units of the target locks immediately. While a slot
						// stays locked, the target's RadarWarningReceiver is called every step.
						if (markerDistance < 2) {//stateがLOCK以外ならstatesLockStartをtrueにする
							if(lockOnStates[i]!=LockOnState.LOCK){
								lockOnStates[i]=LockOnState.LOCK;
								statesLockStart=true;
							}
							lockOnMarkersWorldPos [i] = targetPos;
							lockOnTarget [i] = fighterScript.targets[i];
							targetScript.RadarWarningReceiver (gameObject);
						} else {

							// The marker is re-projected along its current bearing to the target's
							// range before moving, so approach speed does not depend on how far
							// out the idle marker was.
							Vector3 temp = currentPos + (lockOnMarkersWorldPos [i]-currentPos).normalized * (targetDistance);
							// Distant targets pull the marker faster: at 1000 units u is 5.5, and
							// at 0 units it is 0.5.
							float uPositionMagnitude = targetDistance / (200) + 0.5f; // --- "u" = distance / 200 + 0.5
							
							float markerMoveOrder = 0;

							float fcsFactor=1;
							if (targetScript.unitType==UnitTypeEnum.AIR) {//　targetScriptのFCSを別に作って敵がかく乱したときにNotLock状態に戻せる様にする
								fcsFactor = this.fcs.fcsAir;
							}
							if (targetScript.unitType==UnitTypeEnum.GROUND) {
								fcsFactor = this.fcs.fcsGround;
							}
							if (targetScript.unitType==UnitTypeEnum.SEA) {
								fcsFactor = this.fcs.fcsSea;
							}
							if (targetScript.unitType==UnitTypeEnum.WEAPON) {
								fcsFactor = this.fcs.fcsAir;
							}
							
							//値が小さいほどロックオン射程距離が伸びる
							markerMoveOrder = (fcsFactor) * (targetScript.stealth // Stealth値によって数値変動
							                           * 0.75f + 0.25f)
								* lockSpeed // --- 基準値となるロック目盛りの移動速度
								*FieldScale;
							
							Vector3 universe3 = temp;
							// If a step would cover at least 99% of the remaining gap, the marker
							// snaps to the target and locks. Otherwise it moves and the slot is
							// ACTIVE.
							if (markerMoveOrder * uPositionMagnitude * Time.deltaTime < markerDistance*FieldScale*0.99f)	//  um_100の基準値が100f,Time.deltaの基準値が0.02sec
							{
								lockOnStates [i] = LockOnState.ACTIVE;
								lockOnMarkersWorldPos [i] = universe3 +
									((targetPos - universe3).normalized * markerMoveOrder
										* uPositionMagnitude * Time.deltaTime);
							} else {
								if(lockOnStates[i]!=LockOnState.LOCK){//stateがLOCK以外ならstatesLockStartをtrueにする
									lockOnStates[i]=LockOnState.LOCK;
									statesLockStart=true;
								}
								lockOnMarkersWorldPos [i] = targetPos;
								lockOnTarget [i] =fighterScript.targets[i];
								targetScript.RadarWarningReceiver (gameObject);
							}
						}
							
					} else {
						lockOnStates [i] = LockOnState.SLEEP;
							
					}
				
				}else{
					lockOnStates [i] = LockOnState.SLEEP;
				}
			}
			// Checked slot by slot, so the reported state comes from the highest slot that is LOCK
			// or ACTIVE.
			if(lockOnStates[i]==LockOnState.SLEEP){
				lockOnMarkersWorldPos [i] = currentPos+currentForwaed*1000f*FieldScale;
			}
			if(lockOnStates[i]==LockOnState.LOCK){
				states=LockOnState.LOCK;
			}
			if(lockOnStates[i]==LockOnState.ACTIVE){
				states=LockOnState.ACTIVE;
			}
		}
	}


	//GUI targeting lock display and control
	public void UpdateLockOnMaker()
	{
		// Starts from SLEEP so a step with no tracked slots silences both lock sounds.
		LockOnState states = LockOnState.SLEEP;
		bool statesLockStart = false;
		LockOnMakerApproachTarget (ref states, ref statesLockStart);
		UpdateLockOnSE (states, statesLockStart);
	}

	/// <summary>
	/// Plays the lock chime on a new lock, loops nothing itself, and chooses the trace tone only
	/// while the merged state is ACTIVE. A LOCK state stops the trace tone, and SLEEP stops both
	/// sounds.
	/// </summary>
	void UpdateLockOnSE(LockOnState states, bool statesLockStart)
	{
		if (statesLockStart && !targetLockSEMaker.GetComponent<AudioSource> ().isPlaying) {
			targetLockSEMaker.GetComponent<AudioSource> ().Play ();
		}
		
		if(states==LockOnState.LOCK)
		{
			if (targetTraceSEMaker.GetComponent<AudioSource> ().isPlaying) {
				targetTraceSEMaker.GetComponent<AudioSource> ().Stop ();
			}
		}else if(states==LockOnState.ACTIVE)
		{
			if (targetLockSEMaker.GetComponent<AudioSource> ().isPlaying) {
				targetLockSEMaker.GetComponent<AudioSource> ().Stop ();
			}
			if (!targetTraceSEMaker.GetComponent<AudioSource> ().isPlaying) {
				targetTraceSEMaker.GetComponent<AudioSource> ().Play ();
			}
		}
		else
		{
			if (targetLockSEMaker.GetComponent<AudioSource> ().isPlaying) {
				targetLockSEMaker.GetComponent<AudioSource> ().Stop ();
			}
			if (targetTraceSEMaker.GetComponent<AudioSource> ().isPlaying) {
				targetTraceSEMaker.GetComponent<AudioSource> ().Stop ();
			}
		}
	}

	public void CautionMessage()
	{
		// Caution plays only when enemies are tracked, no missiles are tracked, and the warning
		// interval is at 0. The sound source is placed 200 × FieldScale toward the nearest enemy
		// so its direction can be heard.
		GameObject[] tempArray = fighterScript.enemyList.Keys.Where(go => go != null).ToArray();

		if (tempArray.Count()>0 && fighterScript.missileList.Count() == 0 &&
		    warningSEInterval == 0) {
			Vector3 currentPos = transform.position;
			// Aggregate keeps the nearer of each pair, ending with the closest enemy by squared
			// distance.
			Transform nearest = tempArray
				.Where (go => go != null)
				.Select (go => new ObjectAndPosition<GameObject,Vector3> (go.gameObject, go.transform.position))
				.Aggregate ((current, next) => (current.position - currentPos).sqrMagnitude < (next.position - currentPos).sqrMagnitude ? current : next)
				.go.transform;
			cautionSEMaker.transform.position = currentPos + (nearest.position - currentPos).normalized * 200 * FieldScale;
			if (!cautionSEMaker.GetComponent<AudioSource> ().isPlaying) {
				cautionSEMaker.GetComponent<AudioSource> ().Play ();
			}
		} else {
			if(cautionSEMaker.GetComponent<AudioSource>().isPlaying){
				cautionSEMaker.GetComponent<AudioSource>().Stop();
			}
		}
	}

	/// <summary>
	/// Runs after CautionMessage, so caution always sees the interval left from the previous frame.
	/// </summary>
	public void WaringMessage()
	{
		// The interval counts down to exactly 0 and never goes below it.
		warningSEInterval = Mathf.Clamp (warningSEInterval - Time.deltaTime, 0, Mathf.Infinity);

		if (warningSEInterval <= 0){
			GameObject[] tempArray = fighterScript.missileList.Keys.Where(go => go != null).ToArray();

			if(tempArray.Count() > 0)
			{
				Vector3 currentPos = transform.position;
				Transform nearest = tempArray
					.Where (go => go != null)
					.Select (go => new ObjectAndPosition<GameObject,Vector3> (go.gameObject, go.transform.position))
					.Aggregate ((current, next) => (current.position - currentPos).sqrMagnitude < (next.position - currentPos).sqrMagnitude ? current : next)
					.go.transform;
				// Each beep comes from 200 × FieldScale toward the nearest missile. The next
				// interval is Clamp01(distance / 600 − FieldScale) × 2 + 0.2. With FieldScale 1,
				// that gives 2.2 s at 1200, 1.2 s at 900, and 0.2 s at 600 or closer.
				warningSEMaker.transform.position=currentPos+(nearest.position-currentPos).normalized*200*FieldScale;
				warningSEMaker.GetComponent<AudioSource>().Play();
				//ミサイルが近いほど鳴る速度が速くなる
				warningSEInterval=Mathf.Clamp01(Vector3.Distance(currentPos,nearest.position)/600-FieldScale)*2f+0.2f;

			}
		}
		// The HUD stays in the warning color, keeping the default alpha, while missiles are
		// tracked or a beep interval is still running.
		if(fighterScript.missileList.Count>0||warningSEInterval>0){
			if(warningSEInterval<0.05f){
				Common.HUDColor=Common.HudWarningColor;
			}else{
				Common.HUDColor=Common.HudWarningColor;
			}
			Common.HUDColor.a=Common.HUDDefaultColor.a;
		}
		else{
			Common.HUDColor=Common.HUDDefaultColor;
		}
	}
	//失速とか地面近づいたときに警報を発する処理
	public void  CheckStateAndAlert()
	{
		// All five checks run on every call, and their return values are ignored.
		UpdateAlertStall ();
		UpdateAlertEnemy ();
		UpdateAlertMissile ();
		UpdateAlertCourseOut ();
		UpdateAlertPullUp ();
	}

	bool UpdateAlertStall()
	{
		if(airPlane.IsStall){
			if(!stallSEMaker.GetComponent<AudioSource>().isPlaying){
				stallSEMaker.GetComponent<AudioSource>().Play();
			}
			ScriptFunction.UpdateMiddleMessage(Gettext.VS.Strings.T("STALL !!"),10,FieldScale);
			return true;
		}
		else{
			if(stallSEMaker.GetComponent<AudioSource>().isPlaying){
				stallSEMaker.GetComponent<AudioSource>().Stop();
			}
		}
		return false;
	}

	bool UpdateAlertEnemy()
	{
		if(fighterScript.enemyList.Count>0){
			ScriptFunction.UpdateUpperMessage(Gettext.VS.Strings.T("CAUTION !!"),5,FieldScale);
		}
		return false;
	}

	bool UpdateAlertMissile()
	{
		// Cleared first so the missile-gone edge lasts exactly one alert pass.
		missileAlertFlgDown = false;

		if(fighterScript.missileList.Count>0){
			ScriptFunction.UpdateUpperMessage(Gettext.VS.Strings.T("WARNING !!"),10,FieldScale);
			missileAlertFlg=true;
			return true;
		}
		else{
			if(missileAlertFlg){
				missileAlertFlgDown=true;
			}
			missileAlertFlg=false;
		}
		return false;
	}

	bool UpdateAlertCourseOut()
	{
		if(!fighterScript.IsStayMissionArea())
		{
			ScriptFunction.UpdateMiddleMessage(Gettext.VS.Strings.T("OFF COURSE !!"),11,FieldScale);
			return true;
		}
		return false;
	}

	//Pullup警報
	bool UpdateAlertPullUp()
	{
		// Ground proximity is not checked while taxiing.
		if(airPlane.flightStates != Common.FlightStatesEnum.Taxiing) {
			// Ray normalizes its direction and RaycastAll is called without a distance, so any
			// StaticObject hit anywhere below counts. A hit closer than 15 units raises the alert.
			Ray ray = new Ray( transform.position, Vector3.down*100*FieldScale );
			bool pullUpFlag = false;
		//地面に近くなるとPullUpアラート
			foreach (var target in Physics.RaycastAll ( ray ) )
			{
				if( target.collider.GetComponent<StaticObject>() ) {
	                currentDist = target.distance;
	                if (currentDist<15){
	                    pullUpFlag=true;
	                }
	                oldDist = currentDist;
				}
			}

	        if (pullUpFlag == true){
	            ScriptFunction.UpdateMiddleMessage(Gettext.VS.Strings.T("PULL UP !!"), 0, FieldScale);
	            if (!pullUpMaker.GetComponent<AudioSource>().isPlaying)  {                
	            	pullUpMaker.GetComponent<AudioSource>().Play();
	            }
	            return true;
		}
		else{
			if(pullUpMaker.GetComponent<AudioSource>().isPlaying){
				pullUpMaker.GetComponent<AudioSource>().Stop();
			}
		}
        }
		return false;
	}


	//飛行機の音が発生する飛行機を近い順に並べる
	void SortAirPlaneSE()
	{
		// Once more than 0.5 s has accumulated, sorts the other AirPlane units by distance. The
		// four nearest get fly-past sound factors 1, 1/2, 1/3 and 1/4, and the rest get 0.
		Vector3 currentPos=transform.position;
		sortAirPlaneSEmargine+=Time.deltaTime;

		// --- 音の発生は　マイフレームで試行しない ---
		if( sortAirPlaneSEmargine > 0.5f )
		{
			// --- 自身を飛ぶ航空機リストから削除 ---
			AirPlane[] sortedList =Common.objectList.unitList
				.Where(go => go != null)
				.Where(go => go.gameObject != gameObject)
				.Select(go => go.GetComponent<AirPlane>())
				.Where(go => go != null)
				.OrderBy(t => (t.transform.position - currentPos).sqrMagnitude).ToArray(); // 距離でソート

			// --- リストの上位4つの目標SEを調整 ---
			for(int i=0; i < sortedList.Length; i++)
			{
				if( i < 4 )		sortedList[i].targetFlyPassSEFactor = Mathf.Clamp01(1.0f / (i + 1));
				else			sortedList[i].targetFlyPassSEFactor = 0;
			}
		}
	}

	public void SendMessageDamaged(GameObject _damageSource)
	{
		// Stores the damage for this physics step. FixedUpdate clears it at its end.
		damageSource = _damageSource;
		damagedFlg = true;
	}

	/// <summary>
	/// Tracks limiter-off runs for achievements. It uses fixedDeltaTime because it runs inside
	/// FixedUpdate.
	/// </summary>
	bool UpdateLimiterOffAchievement()
	{
		if (airPlane.inputLimiterOff) {
			//State: limitOff
			limiterOffTime += Time.fixedDeltaTime;
			// Switching the limiter off, compared with the previous step, unlocks the limiter
			// achievement.
			if ( limiterOldState != airPlane.inputLimiterOff) {
				//通常状態から始まれば"limitOff"実績解除
				const string AchievementDataKey="UseLimitterOff";
				achievementManager.UnlockAchievement(AchievementDataKey);
			}
			float currentTemp = FieldScale;

			// The run counts for the avoid-missile window only after it has lasted longer than
			// FieldScale seconds; with FieldScale 1, that is more than one second.
			limiterOffDelayCountFlg = limiterOffTime > currentTemp;
			if( limiterOffDelayCountFlg )
				limiterOffDelayCount = limiterOffDelayTimeLimit;
		}else{
			//リミットOFFが落とされた場合は滞空時間を記録する。再度押されたときは加算される
			if ( limiterOldState != airPlane.inputLimiterOff) {
				var limitorTimeAchiv=0f;
				const string AchievementDataKey="T_LimOffTime";
				if( achievementManager.StatusGetFloat( AchievementDataKey, ref limitorTimeAchiv ) )
				{
					achievementManager.StatusSetFloat(AchievementDataKey, limitorTimeAchiv + limiterOffTime);
				}
			}
			limiterOffTime = 0;
			limiterOffDelayCountFlg = false;
		}
		// After the limiter comes back on, the window value counts down from its last level and
		// never goes below 0.
		limiterOffDelayCount -= Time.fixedDeltaTime;
		limiterOffDelayCount = Mathf.Clamp (limiterOffDelayCount, 0, Mathf.Infinity);

		// Updated last so the next step compares against this step's state.
		limiterOldState = airPlane.inputLimiterOff;
		return true;
	}
}
