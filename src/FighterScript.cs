/*
 * Flies one aircraft, either as a computer pilot or under a PlayerController, and handles its
 * crashes, runway contact and destruction. Start loads the selectWeapon prefabs onto the FCS
 * pylons, sizes the lock-on arrays and, for AI planes, resolves the level settings before starting
 * the UpdateAI coroutine. Each fixed step that coroutine runs StateChange on a random timer, which
 * ranks targets through TargetChange and GetTargetCost and rolls a weighted dice for the state. It
 * then runs one routine for that state, and these write airPlane.TargetPos and the throttle. Timed
 * checks for flares, open directions, obstacle avoidance and FCS lock-on follow, all reading the
 * currentPos and currentForward snapshot. The collision callbacks apply impact damage and move the
 * plane between Approaching and Taxiing, and DestroyAction turns it into a burning wreck that
 * spins as it falls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// 戦闘機の制御を行うスクリプト
/// AirPlaneをパワードリフト型や飛行船に書き換えればヘリ等になる
/// </summary>
[RequireComponent (typeof (AirPlane))]
[SelectionBaseAttribute]
[RequireComponent (typeof (AirPlaneAnime))]
public class FighterScript : AirObject {

	//飛行機のAIのレベル設定
	[System.Serializable]
	public class SettingAI {

		//性格
		public enum Character : int{
			SMART,
			BRAVE,
			CHICKEN,
			TRICKY
		}

		/// <summary>
		/// Personality read only by StateChange. When an enemy is within 2000 and more than 90
		/// degrees off the nose, CHICKEN multiplies chaseEvalu by FieldScale, SMART multiplies it
		/// by 0.6, and BRAVE and TRICKY change nothing.
		/// </summary>
		public Character character;

		//プレイヤー護衛有効化
		public  bool isChasePlayer;

		/// <summary>
		/// Set by StateChange while the plane is more than chasePlayerLength from the player unit.
		/// CautionRoutine then picks the player's position as its new target.
		/// </summary>
		[HideInInspector]
		public bool chasePlayerNow;

		/// <summary>
		/// Set by StateChange while the plane is more than defenceAreaLength from defenceAreaPos.
		/// CautionRoutine then picks random points around that centre.
		/// </summary>
		[HideInInspector]
		public bool stayDefenceAreaNow;
		
		//離脱有効化
		public bool isRunAway;

		//優先攻撃目標候補
		public List<GameObject> priorityTarget;

		//護衛目標候補
		public List<GameObject> escortTarget;

		//飛行隊設定
		[System.Serializable]
		public class SQNSetting{

			//小隊長設定
			public bool isLeader;

			//小隊員登録
			public List<GameObject> sqnMember;
		}
		
		/// <summary>
		/// GetTargetCost gives any unit found in a listed member's enemyList the fixed cost
		/// FieldScale. A null member is skipped, but each non-null member must carry a
		/// DynamicObject.
		/// </summary>
		public SQNSetting sqnSetting;

		//飛行ルート設定
		[System.Serializable]
		public class RouteSetting {
			/// <summary>
			/// WayPointFlight and SplineFlight read element 0 without checking, so the list needs
			/// at least one entry. When isLoop is set, ChangeSpline also reads index 1 on the last
			/// waypoint.
			/// </summary>
			public WayPointsManager wayPointsData;

			//ウエイポイント追跡有効化
			public enum UseWayTermsEnum : int{
				DISABLE,
				ALWAYS,
				CAUTION
			}

			/// <summary>
			/// With DISABLE the plane is never put in ROUTE. With ALWAYS, StateChange returns early
			/// while in ROUTE, so the plane never fights. With CAUTION, the plane goes back to
			/// ROUTE whenever the dice picks CAUTION in WAYPOINT mode.
			/// </summary>
			public UseWayTermsEnum useWayPointTerms;

			/// <summary>
			/// A value of -1 means no segment is chosen yet. WayPointFlight turns it into 0, and
			/// ChangeSpline increments it and wraps to 0 at the list length. StartSettingAI and
			/// StateChange both reset it to -1.
			/// </summary>
			[HideInInspector]
			//ウエイポイント番号
			public int wayPointID = -1;

			//ウエイポイントモード
			public enum WayModeEnum : int{
				WAYPOINT,
				SPLINE
			}
			/// <summary>
			/// WAYPOINT only steers toward the current waypoint. SPLINE moves the rigidbody itself
			/// along Hermite-style segments between consecutive waypoints, using each waypoint's
			/// forward scaled by vectorIn/OutLength.
			/// </summary>
			public WayModeEnum wayMode;

			//スプライン用係数
			[Range(0, 10)]
			public float rollFactor = 2f;
			/// <summary>
			/// lengthFactor times FieldScale is how far SplineFlight looks ahead along the curve,
			/// and also the distance beyond which the first waypoint logs a warning. rollFactor
			/// scales the local x and z of that look-ahead offset.
			/// </summary>
			public float lengthFactor = 100f;

			//巡回
			public bool isLoop;
		}

		public RouteSetting routeSetting;

		//戦闘オプション設定
		[System.Serializable]
		public class Option {
			/// <summary>
			/// StartSettingAI replaces APPLYLEVEL with ENABLE or DISABLE according to the level. A
			/// value set explicitly to ENABLE or DISABLE is kept.
			/// </summary>
			public enum ModeEnum : int{
				APPLYLEVEL,
				ENABLE,
				DISABLE
			}

			//アフターバーナー使用
			public ModeEnum useAB;

			//フレア使用
			public ModeEnum useFlare;
			/// <summary>
			/// When ENABLE, SelectWeapon tries the other pylons only on a RandLocal() roll above
			/// 0.9. Otherwise it uses weapon 0.
			/// </summary>
			public ModeEnum useOnlyMainMiso;
			/// <summary>
			/// Cruise speed. Chase, Defense and Caution hold Speed within 50 of it, and
			/// SplineFlight converts it with KPHtoMPS to set the rigidbody speed directly.
			/// </summary>
			public float targetSpeed = 800f;

			[System.Serializable]
			public class AttackManeuver{

				//攻撃マニューバ
				public ModeEnum useHighYoYo;
				public ModeEnum useLowYoYo;
				public ModeEnum useLimiterOff;
			}

			public AttackManeuver attackManeuver;

			[System.Serializable]
			public class DefenseManeuver{
				//防御マニューバ
				public ModeEnum useBarrelRoll;
				public ModeEnum useScissors;
				public ModeEnum useCobra;

				//マッチロック状態でのみ使用
				public ModeEnum useKulbit;
			}

			public DefenseManeuver defenseManeuver;
		}

		public Option option;

		/// <summary>
		/// The eight neighbours in the plane's local up/right frame, clockwise from Up. The index
		/// of each value is also its position in directionFactor and openDirections. End only marks
		/// the count.
		/// </summary>
		public enum Direction : int{
			Up,
			RifhtUp,
			Right,
			RifhtDown,
			Down,
			LeftDown,
			Left,
			LeftUp,
			End
		}
		/// <summary>
		/// One weight per Direction, used by DefenseRoutine to choose an evasion direction.
		/// StartSettingAI always replaces it with eight entries, weighting Right and Left most: 4
		/// for ACE, 6 for VETERAN, 8 for NORMAL, 12 for ROOKIE and 16 for NEWBIE.
		/// </summary>
		public float[] directionFactor;

		[HideInInspector]
		public float targetSpeed = 800f;
		
		//AI レベル:
		//Ace
		//Veteran
		//Normal
		//Rookie
		//Newbie
		public enum Level : byte{
			/// <summary>
			/// The numeric value 1 to 5 enters formulas directly. Examples are the limiter scale
			/// 1.2 - 0.2 * level (ACE 1.0, NEWBIE 0.2), the state and flare intervals, the lock-on
			/// speed and the delays after firing.
			/// </summary>
			ACE = 1,
			VETERAN = 2,
			NORMAL = 3,
			ROOKIE = 4,
			NEWBIE = 5,
		}

		//AI ステート:
		//追跡
		//防御
		//注意
		//飛行
		//離脱
		public enum State : int{
			CHASE,//攻撃・追撃行動
			DEFENSE,//回避行動
			CAUTION,//行動パターン再考
			ROUTE,//与えられたコースの飛行
			RUNAWAY,//撤退ポイントまで離脱
			Taxiing,//飛行不可能状態の、地上移動
		}

		/// <summary>
		/// Starts in CAUTION. StartSettingAI switches to ROUTE when waypoint use is not DISABLE.
		/// </summary>
		public State state = State.CAUTION;
		public Level level = Level.NORMAL;

		/// <summary>
		/// The altitudes are multiplied by FieldScale and clamp the y of TargetPos in every combat
		/// routine. They also mark targets more than 1000 outside the band as costly.
		/// </summary>
		public float minimumAltitude = 1500;
		public float maximumAltitude = 8000;
		/// <summary>
		/// Radius for TargetChange, compared as a squared distance after FieldScale scaling.
		/// </summary>
		public float combatRange = 5000;

		//敵優先度
		[Range(0, 10)]
		public int priorityLevelAir = 5;
		/// <summary>
		/// A priority of 0 removes that unit type from the target list. Otherwise GetTargetCost
		/// multiplies the cost by 11 - priority, so 10 gives x1 and 1 gives x10.
		/// </summary>
		[Range(0, 10)]
		public int priorityLevelGround = 5;
		[Range(0, 10)]
		public int priorityLevelSea = 5;

		//プレイヤー護衛設定
		public float chasePlayerLength = 10000;

		//行動自粛半径設定
		public bool isStayDefenceArea = true;
		/// <summary>
		/// Distances beyond this, measured from defenceAreaPos after dividing by FieldScale, lower
		/// chaseEvalu in StateChange. A zero defenceAreaPos is replaced by the spawn position in
		/// StartSettingAI.
		/// </summary>
		public float defenceAreaLength = 10000;
		public Vector3 defenceAreaPos = Vector3.zero;

		//撤退ポイント
		public Vector3 RunAwayPos = Vector3.zero;

		//AIが生存に適した空域ベクトル
		[HideInInspector]
		public List<int> openDirections = new List<int>();
	};

	/// <summary>
	/// Weapon prefabs loaded onto FCS pylons by index in Start. IsLockOnable reads the entry at
	/// selectWeaponID for lock-on ranges, so it needs an entry for every weapon index that
	/// SelectWeapon can choose.
	/// </summary>
	public GameObject[] selectWeapon;
	/// <summary>
	/// Start forces this false when a PlayerController is present, and DestroyAction clears it.
	/// UpdateAI skips every routine while it is false.
	/// </summary>
	public bool isActiveAI = true;

	//AIが目標に選択するUnit
	private GameObject[] lockOnTargets = new GameObject[Common.MaxLockOnTarget];

	/// <summary>
	/// FixedUpdate counts this down, and runway contact in OnCollisionStay resets it to 1. A
	/// taxiing plane that loses runway contact for about a second returns to Approaching.
	/// </summary>
	private float landingWaitTime = 1f;
	/// <summary>
	/// Reset to 3 by OnCollisionExit. OnCollisionStay passes it through Clamp01, so the first
	/// contact step drops it to 1, and after about one more second of continuous runway contact an
	/// Approaching plane becomes Taxiing.
	/// </summary>
	private float ChangeTaxingWaitTime = 3f;
	
	//ミサイル対策評価間隔
	private float counterMeasureMargine = 1;
	
	//衝突回避評価間隔
	private float checkCollisionMargine = 0.1f;
	
	//安全方向ベクトル評価間隔
	private float checkSafeDirectionMargine = 0.1f;
	
	//発砲評価間隔
	private float checkFireMargine = 1;
	
	public SettingAI settingAI;
	/// <summary>
	/// Index into both fcs.weapon and selectWeapon. SelectWeapon chooses it, and IsLockOnable and
	/// CheckFire use it.
	/// </summary>
	private int selectWeaponID = 0;
	private GameObject selectWeaponData;
	
	//ロックオン進行状況
	public float[] lockOnStates;
	
	/// <summary>
	/// The level-scaled limiter worked out once in StartSettingAI. Chase and Defense restore it
	/// after CheckCollision has set the limiter to 1, and CautionRoutine uses 0.3 instead.
	/// </summary>
	private float baseLimiter;
	
	private AirPlane airPlane;
	private FCS fcs;
	/// <summary>
	/// Snapshot of position and forward taken at the start of each UpdateAI step. The routines,
	/// GetLoaclDirection and GetTargetCost read it rather than the live transform.
	/// </summary>
	private Vector3 currentPos;
	private Vector3 currentForward;
	
	//ステート更新間隔
	private float stateUpdateInterval = 0;
	
	//回避継続時間
	private float avoidCollisionTime = 0;
	
	//防御評価間隔
	private float defenseCheckMargine = 0;
	/// <summary>
	/// Offsets along the local right, up and forward axes, chosen by the DefenseRoutine roll. They
	/// are kept until defenseCheckMargine runs out, so the evasion point moves with the plane
	/// between rolls.
	/// </summary>
	private float defenseDirectionRight = 0;
	private float defenseDirectionUp = 0;
	private float defenseDirectionForward = 0;
	
	//注意状態
	private float cautionCheckMargine = 0;
	
	//ウエイポイントフライト
	private float wayPointStartPathLength;
	/// <summary>
	/// Cached spline data filled by ChangeSpline. Start to End is the current segment and End to
	/// Next is the following one, which SplineFlight uses when its look-ahead passes the segment
	/// end.
	/// </summary>
	private Vector3 wayPointStartPosition;
	private Vector3 wayPointStartDirectionIn;
	private Vector3 wayPointStartDirectionOut;
	private Vector3 wayPointEndPosition;
	private Vector3 wayPointEndDirectionIn;
	private Vector3 wayPointEndDirectionOut;
	private float wayPointNextPathLength;
	private Vector3 wayPointNextPosition;
	private Vector3 wayPointNextDirectionIn;
	private Vector3 wayPointNextDirectionOut;
	
	/// <summary>
	/// q is the curve parameter on the current segment, kept in 0 to 1 by carrying any excess into
	/// the next segment. dq and normq hold the last step and the tangent length from SplineFlight.
	/// </summary>
	private float q;
	private float dq;
	private float normq;

	// Use this for initialization
	void Start () {
		airPlane = GetComponent<AirPlane>();
		fcs = GetComponent<FCS>();

		//Weapon
		if (fcs != null){
			// Pylons are filled only when selectWeapon has between 1 and fcs.weapon.Length
			// entries. An empty or longer array logs an error and loads nothing.
			if (selectWeapon.Length != 0 && selectWeapon.Length <= fcs.weapon.Length){
				for (int i = 0; i < selectWeapon.Length; i++){
					fcs.SupplyPylon(i, selectWeapon[i], 1f);
				}
			}
			else{
				Debug.LogError("selectWeapon.Length is too Long fcs.weapon.Length  " + gameObject.name);
			}
		}
		
		// All three arrays have Common.MaxLockOnTarget slots. UpdateFCS loops over exactly that
		// count, and TargetChange resizes its result back to it.
		targets = new GameObject[Common.MaxLockOnTarget];
		lockOnTargets = new GameObject[Common.MaxLockOnTarget];
		lockOnStates = new float[Common.MaxLockOnTarget];
		
		// A player-controlled plane never runs the AI coroutine. FixedUpdate instead keeps it
		// flying straight with auto heading off.
		if ((GetComponent<PlayerController>())){
			isActiveAI = false;
		}
		
		// StartSettingAI has to run before UpdateAI, because the loop reads baseLimiter, the
		// resolved options and directionFactor.
		if (isActiveAI){
			StartSettingAI();
			CoroutineManager.Start(UpdateAI());
		}
	}

	void FixedUpdate () {
		// Work happens only when the event-scene flag and the event layer agree: normal objects
		// outside event scenes, event-layer objects inside them. flatSpin and UpdateAI use the
		// same test.
		if ((!Common.EventSceneMode && gameObject.layer != Common.EventLayerID) || 
		(Common.EventSceneMode && gameObject.layer == Common.EventLayerID)){
			if (!isActiveAI){
				airPlane.IsAutoHeading = false;
				airPlane.TargetPos = transform.position + transform.forward * 100;
			}
			//着陸ペナルティ
			landingWaitTime = Mathf.Clamp01(landingWaitTime - Time.deltaTime);
			// Reaching 0 means about a second has passed with no runway contact resetting the
			// timer.
			if (landingWaitTime == 0 && airPlane.flightStates == Common.FlightStatesEnum.Taxiing){
				airPlane.flightStates = Common.FlightStatesEnum.Approaching;
				landingWaitTime = 1;
			}
		}
	}
	
	void OnCollisionExit (Collision c){
		// Leaving any contact restarts the taxi countdown, so the next runway touch needs the full
		// settle time again.
		ChangeTaxingWaitTime = 3;
	}
	
	//接触のダメージ
	void OnCollisionEnter (Collision c) {
		//回転を打ち消す
		if (airPlane.flightStates != Common.FlightStatesEnum.Taxiing){
			// Cancels spin from the impact, except while taxiing, where ground contact is
			// continuous.
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		}

		ObjectBehaviour target = Common.GetUnitScript(c.transform);
		if (target == null){
			return;
		}
		// Only contact with real units counts, so effects and weapons do no collision damage here.
		if (target.unitType != Common.UnitTypeEnum.EFFECT && target.unitType != Common.UnitTypeEnum.WEAPON){

			float missileAttackAngle = 0;
			if (airPlane.flightStates == Common.FlightStatesEnum.Flight){
				Vector3 contactNormal = Vector3.zero;
				// Keeps the normal of the last contact point only.
				foreach (ContactPoint conP in c.contacts){
					contactNormal = conP.normal;
				}

				// Vector3.Angle lies in 0 to 180, so the result lies in -90 to 90. For example, an
				// angle of 40 degrees between relative velocity and normal gives 50, which is
				// above 30 and destroys the plane outright.
				missileAttackAngle = 90 - Vector3.Angle(c.relativeVelocity.normalized * 10, contactNormal);
				// Relative speed in km/h divided by FieldScale, checked against 2000 below.
				float speed = Vector3.Magnitude(c.relativeVelocity) * MPStoKPH / FieldScale;

				// Pushes the plane 5 * FieldScale along the normal and turns it 20 degrees about
				// the axis normal x forward, so it does not stay embedded.
				transform.position += contactNormal.normalized * 5 * FieldScale;
				transform.Rotate(-Vector3.Cross(contactNormal , transform.forward).normalized * 20, Space.World);

				// AI planes on team 0 stop after the push-back and take no collision damage.
				if (GetComponent<PlayerController>() == null && unitTeam == 0){
					return;
				}
				Debug.LogWarning("OnCollisionEnter : " + name);

				// Example at speed 1000: the kill threshold is 20 + 1000/500 = 22, so an hp of 22
				// or less destroys the plane. A plane with more hp takes 20 + 1000/50 = 40 damage
				// instead.
				if (missileAttackAngle > 30 || speed > 2000){
					destroyTime = FieldScale;
					DestroyAction();
					Destroy(gameObject, FieldScale);
				}
				else if (20 + speed / 500 > hp){
					destroyTime = FieldScale;
					DestroyAction();
					Destroy(gameObject, FieldScale);
				}
				else{
					Damage(20 + speed / 50, gameObject);
				}
				// Damage may have destroyed the plane through the base class. The extra explosion
				// plays only in that case.
				if (_isDestroyed){
					CoroutineManager.Start(EmitExplosion(transform.position, 30, 3));
				}
			}
			else if (airPlane.flightStates == Common.FlightStatesEnum.Destoryed && _isDestroyed){
				CoroutineManager.Start(EmitExplosion(transform.position, 30, 3));
				Destroy(gameObject, FieldScale);
			}
		}
	}
	
	void OnCollisionStay (Collision c) {
		ObjectBehaviour target = Common.GetUnitScript(c.transform);
		if (target != null){
			if (target.unitType != Common.UnitTypeEnum.EFFECT && target.unitType != Common.UnitTypeEnum.WEAPON){

				float missileAttackAngle = 0;
				// Runway handling applies only while Approaching or Taxiing, and only against a
				// unit flagged isRunWay.
				if (airPlane.flightStates == Common.FlightStatesEnum.Approaching || airPlane.flightStates == Common.FlightStatesEnum.Taxiing){
					if (target.isRunWay){
						Vector3 normalVel = c.relativeVelocity;

						// Touching down faster than stallSpeed + 200 (times FieldScale, in km/h)
						// costs 1 hp per contact step and skips the rest of the landing logic.
						if (Vector3.Magnitude(normalVel) * MPStoKPH > (airPlane.stallSpeed + 200) * FieldScale){
							Damage(1f, gameObject);
							return;
						}

						// A vertical relative speed above 5 km/h counts as a hard touchdown. The
						// damage is the raw vertical velocity divided by FieldScale.
						if (normalVel.y * MPStoKPH > 5f){
							print(normalVel.y);
							Damage(c.relativeVelocity.y / FieldScale, gameObject);
						}

						if (c.contacts.Length > 0){
							// This is the angle between the first contact normal and the plane's
							// up. Above 35 degrees the plane is destroyed; between 20 and 35 it
							// loses 1 hp per step.
							missileAttackAngle = Vector3.Angle(c.contacts[0].normal , transform.up);
							if (missileAttackAngle > 35f){
								// The state is set to Approaching before DestroyAction runs. That
								// skips its flat-spin branch, which needs Flight, and
								// DestroyAction then sets Destoryed.
								airPlane.flightStates = Common.FlightStatesEnum.Approaching;
								DestroyAction();
							}
							else if (missileAttackAngle > 20f){
								print(missileAttackAngle);
								Damage(1f, gameObject);
							}
						}

						// Runway contact keeps FixedUpdate from pushing a taxiing plane back to
						// Approaching.
						landingWaitTime = 1;
						ChangeTaxingWaitTime = Mathf.Clamp01(ChangeTaxingWaitTime - Time.deltaTime);

						if (airPlane.flightStates == Common.FlightStatesEnum.Approaching){
							// eulerAngles.x lies in 0 to 360, so any pitch other than exactly zero
							// adds this pitch torque.
							if (transform.eulerAngles.x > 0){
								GetComponent<Rigidbody>().AddRelativeTorque(2, 0, 0, ForceMode.Acceleration);
							}
							// The plane becomes Taxiing only after ChangeTaxingWaitTime has
							// reached 0 through continuous runway contact.
							if (ChangeTaxingWaitTime == 0){
								airPlane.flightStates = Common.FlightStatesEnum.Taxiing;
							}
						}
					}
				}
			}
		}
	}

	public override void DestroyAction () {
		//破壊
		if (!_isDestroyed){
			_isDestroyed = true;
			hp = 0f;
			
			//感知解除
			if (Common.objectList){
				// Removing the plane from the shared unit list stops other units' TargetChange
				// from picking it.
				Common.objectList.RemoveUnitList(this);
			}

			GetComponent<Rigidbody>().angularDrag = 0;
			if (GetComponent<PlayerController>() != null){
				Destroy(GetComponent<PlayerController>());
			}
			
			GetComponent<AirPlaneAnime>().enabled = false;
			isActiveAI = false;
			// Engine cut and, below, limiter off, so the wreck falls under physics and the forced
			// inputs.
			airPlane.inputThrottle = -1;
			
			//水平スピンで落下
			if (airPlane.flightStates == Common.FlightStatesEnum.Flight){
				airPlane.inputPitch = 0;
				airPlane.inputRoll = RandLocal() * 0.2f;
				airPlane.inputYaw = RandLocal();
				CoroutineManager.Start(flatSpin(destroyTime));
			}

			airPlane.inputLimiterOff = true;
			airPlane.flightStates = Common.FlightStatesEnum.Destoryed;

			// The effects are timed to destroyTime. The final explosion and dust start FieldScale
			// before the object is removed.
			Destroy(radarIconInst);
			CoroutineManager.Start(EmitExplosion(transform.position, 10, 2));
			CoroutineManager.Start(EmitFire(transform.position, transform, 15, 0, destroyTime));
			CoroutineManager.Start(EmitSmoke(transform.position, transform, 60, 0, destroyTime));
			CoroutineManager.Start(EmitExplosionHere(transform, 40, 3, destroyTime - FieldScale));

			CoroutineManager.Start(EmitDustLoop(destroyTime - FieldScale));

			Destroy(gameObject, destroyTime);
			// Lets child components with a DestroyAction react. DontRequireReceiver avoids errors
			// where none exist.
			BroadcastMessage("DestroyAction", SendMessageOptions.DontRequireReceiver);
		}
	}

	//水平方向スピン
	public IEnumerator flatSpin (float spinTime) {
		// Each counted fixed step adds torque equal to 5% of the current angular velocity, so an
		// existing spin keeps growing. Time advances only while the layer test passes.
		float progressTime = 0;
		while (progressTime < spinTime) {
			yield return new WaitForFixedUpdate();
			// Stops once the component has been destroyed, since the coroutine runs through
			// CoroutineManager.
			if (this == null){
				yield break;
			}
			if ((!Common.EventSceneMode && gameObject.layer != Common.EventLayerID) || 
			(Common.EventSceneMode && gameObject.layer == Common.EventLayerID)){
				GetComponent<Rigidbody>().AddRelativeTorque(GetComponent<Rigidbody>().angularVelocity * 0.05f);
				progressTime += Time.deltaTime;
			}
		}
	}

//Setting AI

	
	void StartSettingAI () {
		//先にリミッターを設定
		baseLimiter = airPlane.option._limiter * (1.2f - 0.2f * (byte)settingAI.level);
		airPlane.option._limiter = baseLimiter;
		
		if (settingAI.routeSetting.useWayPointTerms != SettingAI.RouteSetting.UseWayTermsEnum.DISABLE){
			settingAI.state = SettingAI.State.ROUTE;
		}
		
		// A zero vector is taken as unset, so the spawn point becomes the centre of the defence
		// area.
		if (settingAI.defenceAreaPos == Vector3.zero){
			settingAI.defenceAreaPos = transform.position;
		}
		settingAI.routeSetting.wayPointID = -1;

		//ACE
		if (settingAI.level == SettingAI.Level.ACE){
			if (settingAI.option.useAB == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.useAB = SettingAI.Option.ModeEnum.ENABLE;
			}
			if (settingAI.option.useFlare == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.useFlare = SettingAI.Option.ModeEnum.ENABLE;
			}
			if (settingAI.option.useOnlyMainMiso == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.useOnlyMainMiso = SettingAI.Option.ModeEnum.ENABLE;
			}
			if (settingAI.option.attackManeuver.useHighYoYo == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.attackManeuver.useHighYoYo = SettingAI.Option.ModeEnum.ENABLE;
			}
			if (settingAI.option.attackManeuver.useLowYoYo == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.attackManeuver.useLowYoYo = SettingAI.Option.ModeEnum.ENABLE;
			}
			if (settingAI.option.attackManeuver.useLimiterOff == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.attackManeuver.useLimiterOff = SettingAI.Option.ModeEnum.ENABLE;
			}
			if (settingAI.option.defenseManeuver.useBarrelRoll == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.defenseManeuver.useBarrelRoll = SettingAI.Option.ModeEnum.ENABLE;
			}
			if (settingAI.option.defenseManeuver.useCobra == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.defenseManeuver.useCobra = SettingAI.Option.ModeEnum.ENABLE;
			}
			if (settingAI.option.defenseManeuver.useKulbit == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.defenseManeuver.useKulbit = SettingAI.Option.ModeEnum.ENABLE;
			}
			if (settingAI.option.defenseManeuver.useScissors == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.defenseManeuver.useScissors = SettingAI.Option.ModeEnum.ENABLE;
			}
			// Side weights of 4 against 1 for the others, so an ACE with all eight directions open
			// picks Right or Left 8 times in 16.
			settingAI.directionFactor = new float[]{1,1,4,1,1,1,4,1};
		}

		//Veteran
		if (settingAI.level == SettingAI.Level.VETERAN){
			if (settingAI.option.useAB == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.useAB = SettingAI.Option.ModeEnum.ENABLE;
			}
			if (settingAI.option.useFlare == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.useFlare = SettingAI.Option.ModeEnum.ENABLE;
			}
			if (settingAI.option.useOnlyMainMiso == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.useOnlyMainMiso = SettingAI.Option.ModeEnum.ENABLE;
			}
			if (settingAI.option.attackManeuver.useHighYoYo == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.attackManeuver.useHighYoYo = SettingAI.Option.ModeEnum.ENABLE;
			}
			if (settingAI.option.attackManeuver.useLowYoYo == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.attackManeuver.useLowYoYo = SettingAI.Option.ModeEnum.ENABLE;
			}
			if (settingAI.option.attackManeuver.useLimiterOff == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.attackManeuver.useLimiterOff = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.defenseManeuver.useBarrelRoll == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.defenseManeuver.useBarrelRoll = SettingAI.Option.ModeEnum.ENABLE;
			}
			if (settingAI.option.defenseManeuver.useCobra == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.defenseManeuver.useCobra = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.defenseManeuver.useKulbit == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.defenseManeuver.useKulbit = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.defenseManeuver.useScissors == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.defenseManeuver.useScissors = SettingAI.Option.ModeEnum.ENABLE;
			}
			// Side weights rise to 6 at VETERAN, so evasions turn sideways more often.
			settingAI.directionFactor = new float[]{1,1,6,1,1,1,6,1};
		}
		
		//NORMAL
		if (settingAI.level == SettingAI.Level.NORMAL){
			if (settingAI.option.useAB == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.useAB = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.useFlare == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.useFlare = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.useOnlyMainMiso == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.useOnlyMainMiso = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.attackManeuver.useHighYoYo == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.attackManeuver.useHighYoYo = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.attackManeuver.useLowYoYo == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.attackManeuver.useLowYoYo = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.attackManeuver.useLimiterOff == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.attackManeuver.useLimiterOff = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.defenseManeuver.useBarrelRoll == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.defenseManeuver.useBarrelRoll = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.defenseManeuver.useCobra == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.defenseManeuver.useCobra = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.defenseManeuver.useKulbit == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.defenseManeuver.useKulbit = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.defenseManeuver.useScissors == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.defenseManeuver.useScissors = SettingAI.Option.ModeEnum.ENABLE;
			}
			// NORMAL weights the sides by 8.
			settingAI.directionFactor = new float[]{1,1,8,1,1,1,8,1};
		}
		
		//Rookie
		if (settingAI.level == SettingAI.Level.ROOKIE){
			if (settingAI.option.useAB == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.useAB = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.useFlare == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.useFlare = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.useOnlyMainMiso == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.useOnlyMainMiso = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.attackManeuver.useHighYoYo == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.attackManeuver.useHighYoYo = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.attackManeuver.useLowYoYo == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.attackManeuver.useLowYoYo = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.attackManeuver.useLimiterOff == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.attackManeuver.useLimiterOff = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.defenseManeuver.useBarrelRoll == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.defenseManeuver.useBarrelRoll = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.defenseManeuver.useCobra == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.defenseManeuver.useCobra = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.defenseManeuver.useKulbit == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.defenseManeuver.useKulbit = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.defenseManeuver.useScissors == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.defenseManeuver.useScissors = SettingAI.Option.ModeEnum.ENABLE;
			}
			// ROOKIE also halves the Up and Down weights, so climbs and dives are rarer still.
			settingAI.directionFactor = new float[]{0.5f,1,12,1,0.5f,1,12,1};
		}
		
		//NEWBIE
		if (settingAI.level == SettingAI.Level.NEWBIE){
			if (settingAI.option.useAB == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.useAB = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.useFlare == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.useFlare = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.useOnlyMainMiso == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.useOnlyMainMiso = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.attackManeuver.useHighYoYo == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.attackManeuver.useHighYoYo = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.attackManeuver.useLowYoYo == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.attackManeuver.useLowYoYo = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.attackManeuver.useLimiterOff == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.attackManeuver.useLimiterOff = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.defenseManeuver.useBarrelRoll == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.defenseManeuver.useBarrelRoll = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.defenseManeuver.useCobra == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.defenseManeuver.useCobra = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.defenseManeuver.useKulbit == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.defenseManeuver.useKulbit = SettingAI.Option.ModeEnum.DISABLE;
			}
			if (settingAI.option.defenseManeuver.useScissors == SettingAI.Option.ModeEnum.APPLYLEVEL){
				settingAI.option.defenseManeuver.useScissors = SettingAI.Option.ModeEnum.DISABLE;
			}
			// NEWBIE has the most lopsided weights: 16 for each side against 0.5 for Up and Down.
			settingAI.directionFactor = new float[]{0.5f,1,16,1,0.5f,1,16,1};
		}
	}
	
	IEnumerator UpdateAI () {
		// The one-step wait lets other components finish Start before the first AI decision.
		yield return new WaitForFixedUpdate ();
		if (this == null){
			yield break;
		}
		
		// DestroyAction sets hp to 0, which ends the loop after the current step.
		while (hp > 0){
			yield return new WaitForFixedUpdate ();
			if (this == null){
				yield break;
			}
			
			currentPos = transform.position;
			currentForward = transform.forward;
			if ((!Common.EventSceneMode && gameObject.layer != Common.EventLayerID) || 
			(Common.EventSceneMode && gameObject.layer == Common.EventLayerID)){
				if (isActiveAI){
					
					//ステータスを更新するか、
					stateUpdateInterval -= Time.deltaTime;
					if (stateUpdateInterval <= 0){
						StateChange();
						// Example for NORMAL (3) with RandLocal() of 0.5: 0.5 * 5 + 2 = 4.5
						// seconds to the next re-evaluation. Lower-skill levels reconsider less
						// often.
						stateUpdateInterval = RandLocal() * ((byte)settingAI.level + 2) + 2;
					}
					
					//地上移動
					if (settingAI.state == SettingAI.State.Taxiing){
						TaxiingRoutine();
					}
					//飛行
					else if (settingAI.state == SettingAI.State.ROUTE){
						// Auto heading makes AirPlane steer toward TargetPos. The ROUTE and combat
						// routines only move that point; TaxiingRoutine sets the inputs itself.
						airPlane.IsAutoHeading = true;
						RouteRoutine();
					}
					else{
						//空中飛行
						airPlane.IsAutoHeading = true;
						
						//目標に向かう
						if (settingAI.state == SettingAI.State.CHASE){
							ChaseRoutine();
						}
						
						//目標から逃げる
						if (settingAI.state == SettingAI.State.DEFENSE){
							DefenseRoutine();
						}
						
						//様子見飛行
						if (settingAI.state == SettingAI.State.CAUTION){
							CautionRoutine();
						}
						
						//離脱
						if (settingAI.state == SettingAI.State.RUNAWAY){
							RunawayRoutine();
						}

						//ミサイル対策使用評価
						counterMeasureMargine -= Time.deltaTime;
						// Example for ACE (1): 0.5 to 1.5 times 1 second between flare checks.
						// NEWBIE waits five times longer, but by default NEWBIE has flares off
						// anyway.
						if (counterMeasureMargine <= 0 && settingAI.option.useFlare == SettingAI.Option.ModeEnum.ENABLE){
							CheckCounterMeasure();
							counterMeasureMargine = (RandLocal() + 0.5f) * (byte)settingAI.level;
						}
						
						//安全方向ベクトル評価
						checkSafeDirectionMargine -= Time.deltaTime;
						if (checkSafeDirectionMargine <= 0){
							// The open directions are re-probed every 0.05 to 0.1 seconds, for
							// DefenseRoutine's next roll.
							checkSafeDirectionMargine = RandLocal() * 0.05f + 0.05f;
							UpdateSafeDirection();
						}
						
						//衝突回避飛行
						avoidCollisionTime -= Time.deltaTime;
						checkCollisionMargine -= Time.deltaTime;
						if (checkCollisionMargine <= 0){
							// The margin is reset before CheckCollision runs because
							// CheckCollision copies it into avoidCollisionTime. An avoidance
							// therefore lasts until the next check.
							checkCollisionMargine = RandLocal() * 0.2f + 0.5f;
							CheckCollision();
						}
						
						if (fcs != null){
							// Runs after the state routine, so lock-on uses the targets
							// TargetChange produced on its last call.
							UpdateFCS();
						}
					}
				}
			}
		}
	}
	
	//飛行AIステータス評価
	void StateChange (){
		// Each behaviour starts at equal weight 0.5. The checks below only scale or zero these
		// weights before the dice roll.
		float chaseEvalu = 0.5f;
		float defenseEvalu = 0.5f;
		float cautionEvalu = 0.5f;
		
		//地上移動
		if (settingAI.state == SettingAI.State.Taxiing){
			return;
		}
		
		//常時ルート飛行では戦闘しない
		if (settingAI.routeSetting.useWayPointTerms == SettingAI.RouteSetting.UseWayTermsEnum.ALWAYS && settingAI.state == SettingAI.State.ROUTE){
			// In ALWAYS mode a routing plane skips target selection entirely, so lockOnTargets
			// keeps its previous contents.
			return;
		}
		
		// Refreshes lockOnTargets first, so the chase weight below sees the current best target.
		TargetChange();
		
		if (settingAI.routeSetting.useWayPointTerms == SettingAI.RouteSetting.UseWayTermsEnum.DISABLE && settingAI.state == SettingAI.State.ROUTE){
			settingAI.state = SettingAI.State.CAUTION;
		}
		
		// isRunAway overrides every weight. RunawayRoutine clears it on arrival, and the next call
		// decides normally.
		if (settingAI.isRunAway){
			settingAI.state = SettingAI.State.RUNAWAY;
			return;
		}
		
		if (settingAI.state == SettingAI.State.CHASE){
			defenseEvalu *= FieldScale;
		}
		if (settingAI.state == SettingAI.State.DEFENSE){
			defenseEvalu *= FieldScale;
		}

		//ターゲットがいなければ追跡しない
		if (lockOnTargets[0] == null){
			chaseEvalu = 0;
		}
		if (enemyList.Count == 0 && missileList.Count == 0){
			cautionEvalu = 0;
		}

		//プレイヤー護衛距離の評価
		if (settingAI.isChasePlayer && ScriptFunction.PlayerUnitTrans != null){
			// Example: 500 beyond chasePlayerLength gives chaseEvalu * 0.5 * 0.5, and 1000 or more
			// beyond gives 0. The flag makes CautionRoutine head for the player.
			float dist = Vector3.Distance(ScriptFunction.PlayerUnitTrans.position, currentPos) / FieldScale - settingAI.chasePlayerLength;
			if (dist > 0){
				chaseEvalu = Mathf.Clamp01(chaseEvalu * 0.5f * Mathf.Clamp01((1000 - dist) / 1000));
				settingAI.chasePlayerNow = true;
			}
			else{
				settingAI.chasePlayerNow = false;
			}
		}

		//地域の外に出ないように再考
		if (settingAI.isStayDefenceArea){
			// Uses the same falloff as the player leash, with a factor that depends on character:
			// BRAVE 0.5, SMART and TRICKY 0.2, CHICKEN FieldScale.
			float dist = Vector3.Distance(settingAI.defenceAreaPos, currentPos) / FieldScale - settingAI.defenceAreaLength;
			if (dist > 0){
				//勇敢
				if (settingAI.character == SettingAI.Character.BRAVE){
					chaseEvalu = Mathf.Clamp01(chaseEvalu * 0.5f * Mathf.Clamp01((1000 - dist) / 1000));
				}
				//臆病
				if (settingAI.character == SettingAI.Character.CHICKEN){
					chaseEvalu = Mathf.Clamp01(chaseEvalu * FieldScale * Mathf.Clamp01((1000 - dist) / 1000));
				}
				//賢い
				if (settingAI.character == SettingAI.Character.SMART){
					chaseEvalu = Mathf.Clamp01(chaseEvalu * 0.2f * Mathf.Clamp01((1000 - dist) / 1000));
				}
				//狡猾な
				if (settingAI.character == SettingAI.Character.TRICKY){
					chaseEvalu = Mathf.Clamp01(chaseEvalu * 0.2f * Mathf.Clamp01((1000 - dist) / 1000));
				}
				settingAI.stayDefenceAreaNow = true;
			}
			else{
				settingAI.stayDefenceAreaNow = false;
			}
		}

		//ミッションエリア外にいるときは追跡しない
		if (!IsStayMissionArea()){
			chaseEvalu = 0;
			cautionEvalu = 0;
		}

		//性格による行動ステータス補正
		foreach (GameObject enemy in enemyList.Keys){
			if (enemy != null){

				float targetDist = Vector3.Distance(enemy.transform.position, currentPos);
				float targetAngleOff = Vector3.Angle(enemy.transform.position - currentPos, currentForward);

				// Counts enemies within 2000 that are more than 90 degrees off the nose, which are
				// behind the plane.
				if (targetDist < 2000 && targetAngleOff > 90){

					//勇敢
					if (settingAI.character == SettingAI.Character.BRAVE){

					}
					//臆病
					if (settingAI.character == SettingAI.Character.CHICKEN){
						chaseEvalu = Mathf.Clamp01(chaseEvalu * FieldScale);
					}
					//賢い
					if (settingAI.character == SettingAI.Character.SMART){
						chaseEvalu = Mathf.Clamp01(chaseEvalu * 0.6f);
					}
					//狡猾な
					if (settingAI.character == SettingAI.Character.TRICKY){

					}
				}
			}
		}

		//ミサイル接近時の性格による補正
		if (missileList.Count > 0){

			//勇敢
			if (settingAI.character == SettingAI.Character.BRAVE){
				defenseEvalu = Mathf.Clamp01(defenseEvalu * FieldScale);
			}
			//臆病
			if (settingAI.character == SettingAI.Character.CHICKEN){
				chaseEvalu = Mathf.Clamp01(chaseEvalu * FieldScale);
				defenseEvalu = Mathf.Clamp01(defenseEvalu * 0.5f);
			}
			//賢い
			if (settingAI.character == SettingAI.Character.SMART){
				chaseEvalu = Mathf.Clamp01(chaseEvalu * 0.5f);
				defenseEvalu = Mathf.Clamp01(defenseEvalu * 0.5f);
			}
			//狡猾な
			if (settingAI.character == SettingAI.Character.TRICKY){
				chaseEvalu = Mathf.Clamp01(chaseEvalu * 0.5f);
				defenseEvalu = Mathf.Clamp01(defenseEvalu * 0.5f);
			}
			cautionEvalu = 1;
		}

		//ダイスを転がして状態を決定
		float diceNum = RandLocal() * (chaseEvalu + defenseEvalu + cautionEvalu);
		if (diceNum < chaseEvalu){
			settingAI.state = SettingAI.State.CHASE;
		}
		else if (diceNum < chaseEvalu + defenseEvalu){
			settingAI.state = SettingAI.State.CAUTION;
		}
		else{
			settingAI.state = SettingAI.State.DEFENSE;
		}
		
		//注意時のみウエイポイント追随に戻る
		if (settingAI.routeSetting.useWayPointTerms == SettingAI.RouteSetting.UseWayTermsEnum.CAUTION && settingAI.state == SettingAI.State.CAUTION){
			if (settingAI.routeSetting.wayMode == SettingAI.RouteSetting.WayModeEnum.WAYPOINT){
				settingAI.state = SettingAI.State.ROUTE;
			}
			settingAI.routeSetting.wayPointID = -1;
		}
		
		if (fcs != null){
			SelectWeapon();
		}
	}
	
	//ミサイルを対処する
	void CheckCounterMeasure () {
		if (missileList.Count <= 0){
			return;
		}
		if (fcs == null){
			return;
		}
		if (!fcs.isReadyCounterMeasure){
			return;
		}
		
		foreach (GameObject missile in missileList.Keys){
			// Only a missile within 300 counts. The roll must beat (6 - level) / 10, which is 0.5
			// for ACE and 0.1 for NEWBIE.
			if (missile != null && Vector3.Distance(currentPos, missile.transform.position) < 300 && RandLocal() > (6 - (byte)settingAI.level) / 10f){
				// At most one countermeasure burst per check, whatever the number of missiles.
				CoroutineManager.Start(fcs.DischargeCounterMeasure());
				break;
			}
		}
	}

	void Update () {
		Debug.DrawLine(currentPos, airPlane.TargetPos, Color.red);
	}
	
	//障害物判定
	void CheckCollision () {

		//衝突軌道ならば最適コースを決める
		float rayLength = Mathf.Clamp(300 + airPlane.Speed, 0, 2000) * FieldScale;
		RaycastHit hit;
		if (!GetRaycastHitObstacle(currentPos, GetComponent<Rigidbody>().velocity, rayLength, out hit)){
			return;
		}

		//逃避行動 リミッターを1にして逃げる
		airPlane.option._limiter = 1;
		// Hard avoidance: limiter 1 and the avoidance hold time, so the combat routines don't
		// overwrite the escape point.
		avoidCollisionTime = checkCollisionMargine;

		Vector3 vecUp = Vector3.zero;
		Vector3 vecRight = Vector3.zero;

		GetLoaclDirection(out vecUp, out vecRight);
		
		// The order sets the preference: up first, then up-right, up-left, right, left, then the
		// downward ones with plain down last.
		Vector3[] directions = new Vector3[]{vecUp, vecUp + vecRight, vecUp - vecRight, 
											vecRight, -vecRight, -vecUp + vecRight, -vecUp - vecRight, -vecUp};

		// Vector3.zero marks "nothing found yet" for the three passes below. If every probe is
		// blocked, TargetPos stays at the world origin.
		airPlane.TargetPos = Vector3.zero;
		foreach (Vector3 dir in directions){
			// The escape probes use rayLength * FieldScale, which already contains FieldScale
			// once. They are cast along forward bent by each offset.
			if (GetRaycastHitObstacle(currentPos, currentForward + dir, rayLength * FieldScale, out hit))continue;
			airPlane.TargetPos = currentPos + (currentForward + dir) * 500 * FieldScale;
			break;
		}
		//救済措置 もし、TargetPosに入らなかったら前方成分なしの方向を試す
		if (airPlane.TargetPos != Vector3.zero)return;
		// Second pass: offsets alone, without the forward component, for sharper turns.
		foreach (Vector3 dir in directions){
			if (GetRaycastHitObstacle(currentPos, dir, rayLength * FieldScale, out hit))continue;
			airPlane.TargetPos = currentPos + dir * 500 * FieldScale;
			break;
		}
		
		//最終手段、後方へ向かう
		if (airPlane.TargetPos != Vector3.zero)return;
		airPlane.TargetPos = Vector3.zero;
		// Last pass: backward-bent directions.
		foreach (Vector3 dir in directions){
			if (GetRaycastHitObstacle(currentPos, -currentForward + dir, rayLength * FieldScale, out hit))continue;
			airPlane.TargetPos = currentPos + (-currentForward + dir) * 500 * FieldScale;
			break;
		}
	}

	//Forwardベクトルから上方向ベクトル、右方向ベクトルを求める
	void GetLoaclDirection(out Vector3 upVec, out Vector3 rightVec){
		// Right is built from world up, so the frame stays level regardless of bank. The cross
		// product is zero only when forward is exactly vertical.
		rightVec = Vector3.Cross(Vector3.up, currentForward).normalized;

		//もしも、真上や真下を見ていたら、強制的に元に戻す
		if (rightVec == Vector3.zero){
			// When facing straight up or down, the transform's own axes stand in.
			rightVec = transform.right;
			upVec = transform.up;
		}
		else{
			upVec = Vector3.Cross(currentForward, rightVec).normalized;
		}
	}
	
	//安全進行方向
	void UpdateSafeDirection () {
		settingAI.openDirections.Clear();
		// A new list is built on every call, so DefenseRoutine only sees the result of the latest
		// probe.
		settingAI.openDirections = new List<int>();
		
		// A fixed 100-unit probe, not scaled by FieldScale or speed.
		float rayLength = 100;
		
		var vecUp = Vector3.zero;
		var vecRight = Vector3.zero;
	
		GetLoaclDirection(out vecUp, out vecRight);
		
		// This order matches SettingAI.Direction, so each index added below is that Direction's
		// value and its directionFactor slot.
		Vector3[] directions = new Vector3[]{vecUp, vecUp + vecRight, vecRight, 
												-vecUp + vecRight, -vecUp, -vecUp - vecRight, -vecRight, vecUp - vecRight};

		RaycastHit hit;
		for (int i = 0; i < directions.Length; i++) {
			// A direction counts as open only if both a shallow probe (half forward) and a steep
			// one (full forward) are clear.
			if (!GetRaycastHitObstacle(currentPos, currentForward * 0.5f + directions[i], rayLength, out hit) && 
			!GetRaycastHitObstacle(currentPos, currentForward + directions[i], rayLength, out hit)){
				settingAI.openDirections.Add(i);
			}
		}
	}
	
	bool GetRaycastHitObstacle (Vector3 origine, Vector3 direction, float length, out RaycastHit hitOut) {
		RaycastHit? nearestHit = null;
		// RaycastAll returns hits in no set order, so the loop keeps the smallest distance itself.
		// Non-units, units not flagged large, effects and trigger colliders are ignored.
		foreach (var raycastHit in Physics.RaycastAll(origine, direction, length)) {
			ObjectBehaviour target = Common.GetUnitScript(raycastHit.collider.transform);
			
			//何ものでもなければ、衝突しない
			if (target == null){
				continue;
			}
			
			//小さすぎるものはマトモに取り合わない
			if (!target.isLargeUnit){
				continue;
			}
			
			if (target.unitType == Common.UnitTypeEnum.EFFECT || raycastHit.collider.isTrigger){
				continue;
			}
			
			if (nearestHit != null && nearestHit.Value.distance < raycastHit.distance) {
				continue;
			}

			nearestHit = raycastHit;
		}

		if (nearestHit != null) {
			hitOut = nearestHit.Value;
			return true;
		}
		// With no qualifying hit, hitOut is a default RaycastHit and the result is false.
		hitOut = new RaycastHit();
		return false;
	}
	
	//地上走行
	void TaxiingRoutine () {
		// A parked plane gets no inputs from this routine.
		if (airPlane.flightStates == Common.FlightStatesEnum.Parking){
			return;
		}
		airPlane.IsAutoHeading = false;
		airPlane.inputYaw = 0f;
		airPlane.inputRoll = 0f;
		if (airPlane.Speed > 300){
			//地面から突き飛ばす
			if (transform.eulerAngles.x > 350f || transform.eulerAngles.x < 90f){
				// Above 300 the pitch input scales with excess speed: 400 gives -0.5 and 500 gives
				// -1. This applies only while eulerAngles.x is above 350 or below 90; other
				// attitudes get -0.1.
				airPlane.inputPitch = -(airPlane.Speed - 300) / 200;
			}
			else{
				airPlane.inputPitch = -0.1f;
			}
			airPlane.inputThrottle = 0.5f;
		}
		else{
			// Below 300, pitch and throttle are both set to FieldScale.
			airPlane.inputPitch = FieldScale;
			airPlane.inputThrottle = FieldScale;
		}
		//降着状態を解除
		if (airPlane.flightStates == Common.FlightStatesEnum.Approaching && GetRelativeAltitude() > 10 && airPlane.Speed > 600){
			airPlane.flightStates = Common.FlightStatesEnum.Flight;
			settingAI.state = SettingAI.State.CAUTION;
		}
	}
	
	//追跡飛行
	void ChaseRoutine () {
		// During an avoidance only the fire timer below runs, so steering stays with
		// CheckCollision.
		if (avoidCollisionTime <= 0){
			//リミッターをエンジン出力も含めて復旧
			airPlane.option._limiter = baseLimiter;
			
			if (lockOnTargets[0] != null){
				
				Vector3 missileVec = GetComponent<Rigidbody>().velocity;
				Vector3 targetVel = Common.GetWorldVelocity(lockOnTargets[0].transform);
				Vector3 targetPos = lockOnTargets[0].transform.position;
				float dist = Vector3.Distance(currentPos, targetPos) / FieldScale;
			
				//相手が静止状態であれば適当に方向を決定
				if (targetVel.magnitude * MPStoKPH < 30){
					if (Vector3.Distance(targetPos, currentPos) < 200 && Vector3.Angle(targetPos - currentPos, currentForward) > 30){
						targetPos = currentPos + currentForward * 3000 * FieldScale;
						airPlane.inputThrottle = Mathf.Lerp(airPlane.inputThrottle, 0.8f, 0.2f);
					}
					airPlane.TargetPos = targetPos;
				}
				else{
					airPlane.TargetPos = targetPos;
				}
				
				//見失った場合は……
				if (Vector3.Dot((targetPos - currentPos).normalized, currentForward) < 0){
					float relativAltitude = GetRelativeAltitude();
					float threshold = 200f;
					//地上高度が低いならばその高度に合わせて上昇
					if (relativAltitude < threshold){
						airPlane.TargetPos += Vector3.up * (currentPos.y - airPlane.TargetPos.y + 50);
					}

					airPlane.TargetPos = currentPos + Vector3.ProjectOnPlane(airPlane.TargetPos - currentPos, currentForward);
				}
				
				//ターゲットの後方とスロットル速度
				if (airPlane.Speed < airPlane.stallSpeed + 200){
					airPlane.inputThrottle = Mathf.Lerp(airPlane.inputThrottle, 1, 0.05f);
				}
				else if (Vector3.Angle(targetPos - currentPos, currentForward) < 60){
					// A negative dot means the plane's velocity relative to the target points
					// behind its nose, so the target is pulling away. Throttle then follows
					// distance: 150 gives 0.5, or 0.45 without afterburner.
					if (Vector3.Dot(transform.forward, (missileVec - targetVel).normalized) < 0){
						if (settingAI.option.useAB == SettingAI.Option.ModeEnum.ENABLE){
							airPlane.inputThrottle = Mathf.Lerp(airPlane.inputThrottle, Mathf.Clamp01(dist / 300), 0.05f);
						}
						if (settingAI.option.useAB == SettingAI.Option.ModeEnum.DISABLE){
							airPlane.inputThrottle = Mathf.Lerp(airPlane.inputThrottle, Mathf.Clamp01(dist / 300) * 0.9f, 0.05f);
						}
					}
					else{
						// The plane is gaining on the target, so it brakes: at a distance of 300
						// or less the goal is -1, at 550 it is -0.5, and at 800 or more it is 0.
						airPlane.inputThrottle = Mathf.Lerp(airPlane.inputThrottle, -Mathf.Clamp01((800 - dist) / 500), 0.05f);
					}
				}
				else{
					// Target well off the nose: the plane just holds targetSpeed within 50.
					if (airPlane.Speed < settingAI.option.targetSpeed - 50){
						airPlane.inputThrottle = Mathf.Lerp(airPlane.inputThrottle, 0.9f, 0.05f);
					}
					if (airPlane.Speed > settingAI.option.targetSpeed + 50){
						airPlane.inputThrottle = Mathf.Lerp(airPlane.inputThrottle, -1, 0.05f);
					}
				}
			}
			else{
				// With no target the plane flies straight, 10 ahead.
				airPlane.TargetPos = transform.position + transform.forward * 10;
			}

			//高度制限
			if (airPlane.TargetPos.y < settingAI.minimumAltitude * FieldScale){
				airPlane.TargetPos += Vector3.up * (settingAI.minimumAltitude * FieldScale - airPlane.TargetPos.y);
			}
			else if (airPlane.TargetPos.y > settingAI.maximumAltitude * FieldScale){
				airPlane.TargetPos += Vector3.up * (settingAI.maximumAltitude * FieldScale - airPlane.TargetPos.y);
			}
		}
		
		checkFireMargine -= Time.deltaTime;
		// The fire check runs on its own timer, even during an avoidance. CheckFire sets the next
		// delay.
		if (checkFireMargine <= 0 && fcs != null){
			CheckFire();
		}
	}
	
	//防御飛行
	void DefenseRoutine () {
		if (avoidCollisionTime <= 0){
			airPlane.option._limiter = baseLimiter;
			
			//脅威のリストを作る
			Transform[] trans = enemyList.Keys.Where(go => go != null).Concat(missileList.Keys.Where(go => go != null)).Select(t => t.transform).ToArray();
			
			if (trans.Length > 0){
				defenseCheckMargine -= Time.deltaTime;
				
				//一番距離が近い脅威を見つける
				var nearest = trans.FindMin(t => Vector3.Distance(t.position, currentPos) * (Vector3.Dot((t.position - currentPos).normalized, currentForward) + 2));

				Vector3 vecUp = Vector3.zero;
				Vector3 vecRight = Vector3.zero;
				GetLoaclDirection(out vecUp, out vecRight);

				if (defenseCheckMargine <= 0) {
					//評価関数を使用してベクトルの重み付けサイコロを作る
					float tmp = 0;
					// The roll is spread over the open directions only, weighted by
					// directionFactor. With Up and Right open at ACE weights 1 and 4, Right is
					// picked four times in five. With no direction known open (none found yet, or
					// all blocked) Up (0) is taken.
					float rand = RandLocal () * settingAI.openDirections.Sum (dir => settingAI.directionFactor [dir]);
					// tmp accumulates inside the predicate, so the pick depends on FirstOrDefault
					// visiting openDirections in list order and stopping at the first running sum
					// above rand.
					switch (settingAI.openDirections.FirstOrDefault (dir => (tmp += settingAI.directionFactor [dir]) > rand)) {
					case (int)SettingAI.Direction.Up:
						// Each case puts 1000 on the chosen axis and jitters the other one, so
						// repeated evasions in one direction still differ.
						defenseDirectionUp = 1000;
						defenseDirectionRight = (RandLocal () - 0.5f) * 2 * 300;
						break;
					case (int)SettingAI.Direction.RifhtUp:
						defenseDirectionUp = 1000 - RandLocal () * 200;
						defenseDirectionRight = 1000 - RandLocal () * 200;
						break;
					case (int)SettingAI.Direction.Right:
						defenseDirectionUp = (RandLocal () - 0.5f) * 2 * 200;
						defenseDirectionRight = 1000;
						break;
					case (int)SettingAI.Direction.RifhtDown:
						defenseDirectionUp = -1000 + RandLocal () * 200;
						defenseDirectionRight = 1000 - RandLocal () * 200;
						break;
					case (int)SettingAI.Direction.Down:
						defenseDirectionUp = -1000;
						defenseDirectionRight = (RandLocal () - 0.5f) * 2 * 300;
						break;
					case (int)SettingAI.Direction.LeftDown:
						defenseDirectionUp = -1000 + RandLocal () * 300;
						defenseDirectionRight = -1000 + RandLocal () * 200;
						break;
					case (int)SettingAI.Direction.Left:
						defenseDirectionUp = (RandLocal () - 0.5f) * 2 * 200;
						defenseDirectionRight = -1000;
						break;
					case (int)SettingAI.Direction.LeftUp:
						defenseDirectionUp = 1000 - RandLocal () * 300;
						defenseDirectionRight = -1000 + RandLocal () * 200;
						break;
					}
					// Forward distance is 200 plus up to 500 times RandLocal(), scaled by
					// FieldScale. Without it, the evasion point would sit beside the plane.
					defenseDirectionForward = (200 + RandLocal () * 500) * FieldScale;
					//次の防御評価までの間隔
					defenseCheckMargine = RandLocal () * 4 + (byte)settingAI.level;
				}

				// Built from the current frame every step, so the evasion point moves with the
				// plane until the next roll.
				airPlane.TargetPos = currentPos + (vecRight * defenseDirectionRight + currentForward * defenseDirectionForward + vecUp * defenseDirectionUp) * FieldScale;
				
				//失速防止とスロットル速度
				if (airPlane.Speed < airPlane.stallSpeed + 200){
					airPlane.inputThrottle = Mathf.Lerp(airPlane.inputThrottle, 1, 0.05f);
				}
				else{
					if (airPlane.Speed < settingAI.option.targetSpeed - 50){
						airPlane.inputThrottle = Mathf.Lerp(airPlane.inputThrottle, 1, 0.05f);
					}
					if (airPlane.Speed > settingAI.option.targetSpeed + 50){
						airPlane.inputThrottle = Mathf.Lerp(airPlane.inputThrottle, -1, 0.05f);
					}
				}
			}
			else{
				airPlane.TargetPos = transform.position + transform.forward * 10;
			}
			
			if (airPlane.TargetPos.y < settingAI.minimumAltitude * FieldScale){
				airPlane.TargetPos += Vector3.up * (settingAI.minimumAltitude * FieldScale - airPlane.TargetPos.y);
			}
			else if (airPlane.TargetPos.y > settingAI.maximumAltitude * FieldScale){
				airPlane.TargetPos += Vector3.up * (settingAI.maximumAltitude * FieldScale - airPlane.TargetPos.y);
			}
		}
	}
	
	//注意飛行
	void CautionRoutine () {
		if (avoidCollisionTime <= 0){
			//リミッターを少し弱めて扱いやすくする
			airPlane.option._limiter = 0.3f;
			cautionCheckMargine -= Time.deltaTime;

			if (cautionCheckMargine <= 0){

				Vector3 newTarget = Vector3.zero;
				
				//プレイヤーの近くを飛ぶ
				if (settingAI.chasePlayerNow && ScriptFunction.PlayerUnitTrans != null){
					newTarget = ScriptFunction.PlayerUnitTrans.position;
				}
				else if (settingAI.stayDefenceAreaNow || !IsStayMissionArea()){
					//活動拠点範囲から出過ぎないように飛ぶ
					float randArea = RandLocal() * Mathf.PI * 2;
					// A random point within defenceAreaLength of the centre in a random compass
					// direction, up to 500 above it, all scaled by FieldScale.
					newTarget = settingAI.defenceAreaPos + Vector3.up * RandLocal() * 500 * FieldScale + RandLocal() * 
					settingAI.defenceAreaLength * FieldScale * 
					(Vector3.right * Mathf.Sin (randArea) + Vector3.forward * Mathf.Cos (randArea));
				}
				else{
					newTarget = currentPos + currentForward * 100 * FieldScale;
				}
				
				airPlane.TargetPos = newTarget;
				// A new patrol point is picked every 10 to 15 seconds at most.
				cautionCheckMargine = RandLocal() * 5 + 10;
			}
			
			//目標に近くなったら新目標を設定
			float targetDist = Vector3.Distance(airPlane.TargetPos, currentPos);
			// Within 100 of the point, a new one is picked on the next step.
			if (targetDist < 100){
				cautionCheckMargine = 0;
			}
		
			//適性速度維持
			if (airPlane.Speed < settingAI.option.targetSpeed - 50){
				airPlane.inputThrottle = Mathf.Lerp(airPlane.inputThrottle, 1, 0.05f);
			}
			if (airPlane.Speed > settingAI.option.targetSpeed + 50){
				airPlane.inputThrottle = Mathf.Lerp(airPlane.inputThrottle, -1, 0.05f);
			}
			
			if (airPlane.TargetPos.y < settingAI.minimumAltitude * FieldScale){
				airPlane.TargetPos += Vector3.up * (settingAI.minimumAltitude * FieldScale - airPlane.TargetPos.y);
			}
			else if (airPlane.TargetPos.y > settingAI.maximumAltitude * FieldScale){
				airPlane.TargetPos += Vector3.up * (settingAI.maximumAltitude * FieldScale - airPlane.TargetPos.y);
			}
		}
	}
	
	//離脱飛行
	void RunawayRoutine () {
		//離脱ポジションに固定
		airPlane.TargetPos = settingAI.RunAwayPos;
		if (Vector3.Distance(currentPos, settingAI.RunAwayPos) < 30){
			settingAI.isRunAway = false;
		}
	}
	
	void RouteRoutine () {
		//Waypoint飛行
		if (settingAI.routeSetting.wayMode == SettingAI.RouteSetting.WayModeEnum.WAYPOINT){
			WayPointFlight();
		}
		//Spline飛行
		else{
			SplineFlight();
		}
	}
	
	void TargetChange () {
		// Filter chain: drop nulls, same team, weapons, and types with priority 0, then keep those
		// within combatRange. The rest is sorted by GetTargetCost, so index 0 is the preferred
		// target.
		lockOnTargets = Common.objectList.unitList.Where(go => go != null)
		.Where(go => go.unitTeam != unitTeam)
		.Where(go => go.unitType != Common.UnitTypeEnum.WEAPON)
		.Where(go => !(go.unitType == Common.UnitTypeEnum.AIR && settingAI.priorityLevelAir == 0))
		.Where(go => !(go.unitType == Common.UnitTypeEnum.GROUND && settingAI.priorityLevelGround == 0))
		.Where(go => !(go.unitType == Common.UnitTypeEnum.SEA && settingAI.priorityLevelSea == 0))
		.Select(t => t.transform)
		.Where(t => Vector3.SqrMagnitude(t.position - currentPos) < settingAI.combatRange * settingAI.combatRange * FieldScale * FieldScale)
		.OrderBy(t => GetTargetCost(t))
		.Select(go => go.gameObject).ToArray();
		
		//配列長を戻す
		Array.Resize<GameObject>(ref lockOnTargets, Common.MaxLockOnTarget);
	}
	
	//ターゲットの重み
	float GetTargetCost (Transform unit) {
		Vector3 missileVec = GetComponent<Rigidbody>().velocity;
		Vector3 targetPos = unit.position;
		Vector3 targetVel = Common.GetWorldVelocity(unit);
		// dist is a time: the distance divided by the closing speed. Example: 2000 away, closing
		// at 400, gives 5. A target moving at 100 is then predicted 125 further along its path, a
		// quarter of that time.
		float dist = Vector3.Magnitude(targetPos - currentPos) / Vector3.Magnitude(missileVec - targetVel);
		float posCost = Vector3.Distance(targetPos + targetVel * dist * 0.25f, currentPos);

		DynamicObject unitStat = unit.GetComponent<DynamicObject>();

		// For a player-controlled target already engaged by more than MaxChaseTogetherEnemy, the
		// cost is multiplied by 10 once. This happens when any entry of its enemyList is closer to
		// this plane than the current cost.
		if (unitStat.enemyList.Count > Common.MaxChaseTogetherEnemy && unit.GetComponent<PlayerController>()){
			foreach (GameObject to in unitStat.enemyList.Keys){
				if (to != null && Vector3.Distance(to.transform.position, currentPos) < posCost){
					posCost *= 10;
					break;
				}
			}
		}
		else if (unitStat.enemyList.Count > 0 && unit.GetComponent<PlayerController>() == null){
			// For other targets the x5 applies to each such entry, so two entries give x25.
			foreach (GameObject to in unitStat.enemyList.Keys){
				if (to != null && Vector3.Distance(to.transform.position, currentPos) < posCost){
					posCost *= 5;
				}
			}
		}

		// Priority, escort-threat and squad-threat targets get the flat cost FieldScale. The
		// altitude, priority, angle and player factors below still apply to it.
		if (settingAI.priorityTarget.Count > 0 && settingAI.priorityTarget.Contains(unit.gameObject)){
			posCost = FieldScale;
		}
		if (settingAI.escortTarget.Count > 0){
			foreach (GameObject esca in settingAI.escortTarget){
				if (esca != null && esca.GetComponent<DynamicObject>().enemyList.ContainsKey(unit.gameObject)){
					posCost = FieldScale;
				}
			}
		}
		if (settingAI.sqnSetting.sqnMember.Count > 0){
			foreach (GameObject esca in settingAI.sqnSetting.sqnMember){
				if (esca != null && esca.GetComponent<DynamicObject>().enemyList.ContainsKey(unit.gameObject)){
					posCost = FieldScale;
				}
			}
		}

		//UAV
		if (targetPos.y < (settingAI.minimumAltitude - 1000) * FieldScale){
			posCost *= 10;
		}

		//Space Satellite
		if (targetPos.y > (settingAI.maximumAltitude + 1000) * FieldScale){
			posCost *= 10;
		}

		//Priority
		if (unitStat.unitType == Common.UnitTypeEnum.AIR){
			posCost *= 11 - settingAI.priorityLevelAir;
		}
		if (unitStat.unitType == Common.UnitTypeEnum.GROUND){
			posCost *= 11 - settingAI.priorityLevelGround;
		}
		if (unitStat.unitType == Common.UnitTypeEnum.SEA){
			posCost *= 11 - settingAI.priorityLevelSea;
		}

		// Divides by dot + 2: a target ahead gets /3 and one behind gets /1, so targets near the
		// nose are preferred.
		posCost /= Vector3.Dot(currentForward, (targetPos + targetVel * dist * 0.25f - currentPos).normalized) + 2;

		if (unit == ScriptFunction.PlayerUnitTrans){
			if (settingAI.isChasePlayer){
				// The player is made cheaper, by x0.2 when escorting and by x0.5 otherwise.
				posCost *= 0.2f;
			}
			else{
				posCost *= 0.5f;
			}
		}

		return posCost;
	}
	
	//FCSのターゲットを設定
	void UpdateFCS () {
		// Both fields now refer to the same array. TargetChange builds a new array on each call,
		// so this reassignment each step keeps the FCS current.
		fcs.targets = lockOnTargets;
		fcs.shooter = gameObject;
		
		for (int i = 0; i < Common.MaxLockOnTarget; i++) {
			if (lockOnTargets[i] != null){
			
				Vector3 targetPos = lockOnTargets[i].transform.position;
				DynamicObject targetStatus = lockOnTargets[i].GetComponent<DynamicObject>();
				
				//正面に捉えている時のみロックオンを進める
				if (Vector3.Angle(targetPos - currentPos, currentForward) < 30){
				
					float dist = Vector3.Distance(targetPos, currentPos);
					
					//ロックオン速度 デフォルトでは近くの敵ほどロックオンしやすくなります
					float lockOnSpeed = 0;
					// Example for NORMAL (3): 0.001 * (2 - 0.9) = 0.0011 per step at 600 or
					// farther. This rises linearly to double at distance 0.
					float distanceBonus = 0.001f * (2 - (byte)settingAI.level * 0.3f) * Mathf.Clamp((1200 - dist) / 600, 1, 2);

					if (IsLockOnable(targetStatus) ){
						if (targetStatus.unitType == Common.UnitTypeEnum.AIR){
							// The stealth factor runs from 0.25 at stealth 0 to 1 at stealth 1.
							// The FCS sensitivity for the target type multiplies it.
							lockOnSpeed = fcs.fcsAir * (targetStatus.stealth * 0.75f + 0.25f) * distanceBonus;
						}
						if (targetStatus.unitType == Common.UnitTypeEnum.GROUND){
							lockOnSpeed = fcs.fcsGround * (targetStatus.stealth * 0.75f + 0.25f) * distanceBonus;
						}
						if (targetStatus.unitType == Common.UnitTypeEnum.SEA){
							lockOnSpeed = fcs.fcsSea * (targetStatus.stealth * 0.75f + 0.25f) * distanceBonus;
						}
						if (targetStatus.unitType == Common.UnitTypeEnum.WEAPON){
							lockOnSpeed = fcs.fcsAir * (targetStatus.stealth * 0.75f + 0.25f) * distanceBonus;
						}
					}
					lockOnStates[i] = Mathf.Clamp01(lockOnStates[i] + lockOnSpeed);
					
					//ロックオン30%以上で攻撃目標に反映する
					if (lockOnStates[i] > 0.3f){
						targets[i] = lockOnTargets[i];
						targetStatus.RadarWarningReceiver(gameObject);
					}
				}
				else{
					lockOnStates[i] = Mathf.Clamp01(lockOnStates[i] - Time.deltaTime * 2);
					targets[i] = null;
				}
			}
			else{
				lockOnStates[i] = 0;
				targets[i] = null;
			}
		}
	}

	bool IsLockOnable (DynamicObject t) {
		Vector3 targetPos = t.transform.position;
		if (t.hp <= 0) {
			return false;
		}
		if (t.unitTeam == unitTeam) {
			return false;
		}
		if (t.isUnLock){
			return false;
		}
		if (t.GetComponent<WeaponObject>() && t.GetComponent<WeaponObject>().IsSleeping){
			return false;
		}
		
		float dist = Vector3.Distance(targetPos, currentPos);
		// Lock-on is possible only within HUD icon range and 20 degrees of the nose, and within
		// the selected weapon's lock range for AIR, GROUND or SEA. Any other type returns false.
		if (dist < Common.MaxHUDIconRange * FieldScale && Vector3.Angle(targetPos - currentPos, transform.forward) < 20) {
			Common.UnitTypeEnum targetType = t.unitType;

			if (selectWeapon[selectWeaponID] != null){
				WeaponObject weapStatus = selectWeapon[selectWeaponID].GetComponent<WeaponObject>();
				if (targetType == Common.UnitTypeEnum.AIR) {
					if (weapStatus.LockonRangeAir * FieldScale > dist) {
						return true;
					}
				} else if (targetType == Common.UnitTypeEnum.GROUND) {
					if (weapStatus.LockonRangeGround * FieldScale > dist) {
						return true;
					}
				} else if (targetType == Common.UnitTypeEnum.SEA) {
					if (weapStatus.LockonRangeSea * FieldScale > dist) {
						return true;
					}
				}
			}
		}
		return false;
	}
	
	//発射プロセス
	void CheckFire () {
		//ガンを使用
		if (fcs.gunBarrel.Length > 0 && fcs.gunReticleActive[0]){
			// The gun fires when slot 0's reticle is within 10 degrees of the nose.
			if (Vector3.Angle(fcs.gunReticlePos[0] - currentPos, currentForward) < 10){
				CoroutineManager.Start(FireGun());
			}
		}

		//武装の数だけ繰り返す
		for (int i = 0; i < fcs.weapon[selectWeaponID].usingWeaponInst.Length; i++) {
			// Firing needs a full lock of exactly 1, which Clamp01 in UpdateFCS reaches.
			if (targets[i] != null && lockOnStates[i] == 1){
				
				Vector3 targetPos = targets[i].transform.position;
				if (i == 0){
					// Slot 0 is checked against the steering point rather than the target itself.
					targetPos = airPlane.TargetPos;
				}
				
				DynamicObject targetStatus = targets[i].GetComponent<DynamicObject>();
				
				//ミサイルなら広めの範囲
				if (selectWeapon[selectWeaponID].GetComponent<MissileObject>()){
					//目標が射程圏内に入っていれば発射オーダーを要請する
					if (Vector3.Angle(targetPos - currentPos, currentForward) < 15) {
						// Holds fire once the target already has MaxLockOnTogetherEnemy missiles
						// incoming.
						if (targetStatus.missileList.Count < Common.MaxLockOnTogetherEnemy){
							fcs.DischargeWeapon(gameObject, targets, selectWeaponID, false);
							lockOnStates[i] = 0;
							// After firing, the slot's lock resets. The next check comes in 5 plus
							// up to 2 * level seconds.
							checkFireMargine = RandLocal() * (byte)settingAI.level * 2 + 5;
							return;
						}
					}
				//弾道兵器なら狭めの範囲
				}else{
					//目標が射程圏内に入っていれば発射オーダーを要請する
					if (Vector3.Angle(targetPos - currentPos, currentForward) < 5) {
						if (targetStatus.missileList.Count < Common.MaxLockOnTogetherEnemy){
							fcs.DischargeWeapon(gameObject, targets, selectWeaponID, false);
							lockOnStates[i] = 0;
							checkFireMargine = RandLocal() * (byte)settingAI.level * 2 + 5;
							return;
						}
					}
				}
			}
		}
		
		//失敗したら間もなく行動再チャレンジ
		checkFireMargine = RandLocal() * (byte)settingAI.level * 0.2f + 0.3f;
	}
	
	IEnumerator FireGun () {
		// Calls fcs.FireGun on each fixed step until about one second of deltaTime has passed.
		// CheckFire can start another burst while one is still running.
		float fireTime = 1;
		while (fireTime > 0){
			CoroutineManager.Start(fcs.FireGun(gameObject, targets[0],null));
			fireTime -= Time.deltaTime;
			yield return new WaitForFixedUpdate ();
			if (this == null){
				yield break;
			}
		}
		yield return new WaitForFixedUpdate ();
		if (this == null){
			yield break;
		}
	}
	
	//最も効率的な兵装を選択する
	void SelectWeapon () {
		if (lockOnTargets[0] == null){
			return;
		}
		//メイン武装だけを使う場合
		if (settingAI.option.useOnlyMainMiso == SettingAI.Option.ModeEnum.ENABLE && RandLocal() > 0.9f){
			for (int i = 0; i < fcs.weapon.Length; i++){
				// Assigned before the check because IsLockOnable reads
				// selectWeapon[selectWeaponID]. The first pylon with ammo left that can lock the
				// top target is kept; otherwise the index ends at 0.
				selectWeaponID = i;
				
				if ((IsLockOnable(lockOnTargets[0].GetComponent<DynamicObject>())) && fcs.weapon[i].usingRemaining != 0){
					return;
				}
				
				selectWeaponID = 0;
			}
			
		}
		else{
			selectWeaponID = 0;
		}
		return;
	}
	
//Utility機能

	//WayPoint飛行
	void WayPointFlight () {
		WayPointsManager.WayPointData[] wd = settingAI.routeSetting.wayPointsData.wayPointsDataList.ToArray();
		// Starts at the first waypoint. TargetPos follows that waypoint's position every step.
		if (settingAI.routeSetting.wayPointID == -1){
			settingAI.routeSetting.wayPointID = 0;
		}
		airPlane.TargetPos = wd[settingAI.routeSetting.wayPointID].wayPoint.position;
	}
	
	//Spline飛行
	void SplineFlight () {
		//最終的に目指す位置
		Vector3 targetPos = Vector3.zero;
		
		//飛行距離用
		Vector3 destPosPoint = Vector3.zero;
		
		WayPointsManager.WayPointData[] wd = settingAI.routeSetting.wayPointsData.wayPointsDataList.ToArray();
		
		//Wayがなければ設定するスプラインを探す
		if (settingAI.routeSetting.wayPointID == -1){
			//最初のウエイポイントが遠すぎる場合は警告
			if (Vector3.Distance(currentPos, wd[0].wayPoint.position) > settingAI.routeSetting.lengthFactor * FieldScale){
				Debug.LogWarning("First WayPoint is too far.");
			}
			
			// Moves the index from -1 to 0 and builds the first segment.
			ChangeSpline();
		}
		
		//qが1以上ならば次のスプラインに切り替え
		if (q >= 1f) {
			ChangeSpline ();
			// Carries the excess into the new segment: q of 1.03 continues at 0.03.
			q--;
		}

		//スプラインの時刻qに基づいて求める位置を割り出す
		targetPos = Common.GetPositionSplineCurve (q, wayPointStartPosition, wayPointEndPosition, 
		wayPointStartDirectionOut, wayPointEndDirectionIn) + Vector3.up * Mathf.Sin(Time.time + GetInstanceID()) * 0.02f;

		//スプラインから押し出す位置を算出
		//次のスプラインに移っていたら次のスプラインから押し出す位置を算出
		if (q + settingAI.routeSetting.lengthFactor * FieldScale / wayPointStartPathLength < 1f) {
			destPosPoint = Common.GetPositionSplineCurve (q + settingAI.routeSetting.lengthFactor * FieldScale / 
			wayPointStartPathLength, wayPointStartPosition, wayPointEndPosition,
			wayPointStartDirectionOut, wayPointEndDirectionIn);
		} else {
			destPosPoint = Common.GetPositionSplineCurve (q - 1f + settingAI.routeSetting.lengthFactor * FieldScale / 
			wayPointNextPathLength, wayPointEndPosition, wayPointNextPosition, wayPointEndDirectionOut, wayPointNextDirectionIn);
		}
		
		//求めた進む方向を出す
		Vector3 destPos = transform.InverseTransformPoint(destPosPoint);
		// Scaling the local x and z of the look-ahead point exaggerates the sideways and forward
		// offset. The result is then rotated back to world space and added to the curve point to
		// give the steering target.
		destPos.x *= settingAI.routeSetting.rollFactor;
		destPos.z *= settingAI.routeSetting.rollFactor;
		destPos = transform.TransformDirection (destPos);
		
		//最終位置はスプラインと進む方向の足し合わせ
		airPlane.TargetPos = targetPos + destPos;
		
		//飛行位置を固定
		GetComponent<Rigidbody>().MovePosition(Vector3.Lerp(currentPos, targetPos, FieldScale));
		
		GetComponent<Rigidbody>().MoveRotation (Quaternion.LookRotation (Common.GetGradSplineCurve (q, wayPointStartPosition, 
		wayPointEndPosition, wayPointStartDirectionOut, wayPointEndDirectionIn), transform.up));
		
		//進行方向ベクトル更新 (単位換算あり)
		GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized * settingAI.option.targetSpeed * KPHtoMPS * FieldScale;
		
		//相対速度からスプライン上で移動するべき時刻を算出
		normq = Vector3.Magnitude (Common.GetGradSplineCurve (q, wayPointStartPosition, wayPointEndPosition, 
		wayPointStartDirectionOut, wayPointEndDirectionIn));
		
		// Dividing the distance moved by the tangent length keeps progress in arc length. Example:
		// tangent 1000, speed 200 and step 0.02 give a dq of 0.004.
		dq = 1f / normq * GetComponent<Rigidbody>().velocity.magnitude * Time.deltaTime;
		
		//時刻更新
		q = q + dq;
	}
	
	//Spline飛行の切り替えスプラインを更新する
	void ChangeSpline () {
		WayPointsManager.WayPointData[] wd = settingAI.routeSetting.wayPointsData.wayPointsDataList.ToArray();
		// Advances to the next segment and wraps to 0 at the end of the list.
		settingAI.routeSetting.wayPointID++;
		if (settingAI.routeSetting.wayPointID == wd.Length){
			settingAI.routeSetting.wayPointID = 0;
		}
		
		int i = settingAI.routeSetting.wayPointID;

		wayPointStartPosition = wd[i].wayPoint.position;
		wayPointStartDirectionIn = wd[i].wayPoint.forward * wd[i].vectorInLength;
		wayPointStartDirectionOut = wd[i].wayPoint.forward * wd[i].vectorOutLength;
		
		//Loopか否か
		if (settingAI.routeSetting.isLoop){
			// Looping routes wrap End and Next to the start of the list, so the look-ahead across
			// the last waypoints continues into the first ones.
			if (i == wd.Length - 1) {
				wayPointEndPosition = wd [0].wayPoint.position;
				wayPointEndDirectionIn = wd [0].wayPoint.forward * wd [0].vectorInLength;
				wayPointEndDirectionOut = wd [0].wayPoint.forward * wd [0].vectorOutLength;
				wayPointNextPosition = wd [1].wayPoint.position;
				wayPointNextDirectionIn = wd [1].wayPoint.forward * wd [1].vectorInLength;
				wayPointNextDirectionOut = wd [1].wayPoint.forward * wd [1].vectorOutLength;
			} else if (i == wd.Length - 2) {
				wayPointEndPosition = wd [i + 1].wayPoint.position;
				wayPointEndDirectionIn = wd [i + 1].wayPoint.forward * wd [i + 1].vectorInLength;
				wayPointEndDirectionOut = wd [i + 1].wayPoint.forward * wd [i + 1].vectorOutLength;
				wayPointNextPosition = wd [0].wayPoint.position;
				wayPointNextDirectionIn = wd [0].wayPoint.forward * wd [0].vectorInLength;
				wayPointNextDirectionOut = wd [0].wayPoint.forward * wd [0].vectorOutLength;
			} else {
				wayPointEndPosition = wd [i + 1].wayPoint.position;
				wayPointEndDirectionIn = wd [i + 1].wayPoint.forward * wd [i + 1].vectorInLength;
				wayPointEndDirectionOut = wd [i + 1].wayPoint.forward * wd [i + 1].vectorOutLength;
				wayPointNextPosition = wd [i + 2].wayPoint.position;
				wayPointNextDirectionIn = wd [i + 2].wayPoint.forward * wd [i + 2].vectorInLength;
				wayPointNextDirectionOut = wd [i + 2].wayPoint.forward * wd [i + 2].vectorOutLength;
			}
			
			wayPointNextPathLength = GetSplineLength(wayPointEndPosition, wayPointNextPosition, wayPointEndDirectionOut, wayPointNextDirectionIn);
		} 
		else {
			// At the last waypoint of an open route, routing ends and the plane switches to
			// CAUTION. StateChange then stops returning to the route, because the terms are
			// DISABLE.
			if (i == wd.Length - 1) {
				//ルート飛行を終了する
				settingAI.routeSetting.useWayPointTerms = SettingAI.RouteSetting.UseWayTermsEnum.DISABLE;
				settingAI.state = SettingAI.State.CAUTION;
			}
			else if (i == wd.Length - 2) {
				wayPointEndPosition = wd [i + 1].wayPoint.position;
				wayPointEndDirectionIn = wd [i + 1].wayPoint.forward * wd [i + 1].vectorInLength;
				wayPointEndDirectionOut = wd [i + 1].wayPoint.forward * wd [i + 1].vectorOutLength;
				// Before the final waypoint there is no following one, so a point 5000 *
				// FieldScale beyond it along its out direction serves for the look-ahead.
				wayPointNextPosition = wayPointEndPosition + wayPointEndDirectionOut.normalized * 5000 * FieldScale;
				wayPointNextDirectionIn = wayPointEndDirectionIn;
				wayPointNextDirectionOut = wayPointEndDirectionOut;
			}
			else {
				wayPointEndPosition = wd [i + 1].wayPoint.position;
				wayPointEndDirectionIn = wd [i + 1].wayPoint.forward * wd [i + 1].vectorInLength;
				wayPointEndDirectionOut = wd [i + 1].wayPoint.forward * wd [i + 1].vectorOutLength;
				wayPointNextPosition = wd [i + 2].wayPoint.position;
				wayPointNextDirectionIn = wd [i + 2].wayPoint.forward * wd [i + 2].vectorInLength;
				wayPointNextDirectionOut = wd [i + 2].wayPoint.forward * wd [i + 2].vectorOutLength;
			}
			
			wayPointNextPathLength = GetSplineLength (wayPointEndPosition, wayPointNextPosition, wayPointEndDirectionOut, wayPointNextDirectionIn);
		}

		// The current segment length converts lengthFactor into a q offset in SplineFlight.
		wayPointStartPathLength = GetSplineLength(wayPointStartPosition, wayPointEndPosition, wayPointStartDirectionOut, wayPointEndDirectionIn);
	}
	
	//Splineの長さを求める
	float GetSplineLength(Vector3 positionStart, Vector3 positionEnd, Vector3 velocityStart, Vector3 velocityEnd){
		// Sums 10 straight chords across the curve, which gives no more than the true arc length.
		float LOOP_COUNT = 10;
		
		float length = 0f;
		for(int i=0;i<LOOP_COUNT;i++){
			length += Vector3.Distance(
				Common.GetPositionSplineCurve(1f/LOOP_COUNT*i, positionStart, positionEnd, velocityStart, velocityEnd), 
				Common.GetPositionSplineCurve(1f/LOOP_COUNT*(i+1), positionStart, positionEnd, velocityStart, velocityEnd)
			);
		}
		return length;
	}
	
	//相対高度測定
	float GetRelativeAltitude () {
		// Ray normalises its direction, and RaycastAll(ray) has no distance limit, so the cast
		// reaches any depth below.
		Ray ray = new Ray(currentPos, Vector3.down * 2000 * FieldScale);
		var raycastHits = Physics.RaycastAll(ray);
		// Returns the height above the first StaticObject in the hit array, which is not sorted by
		// distance. With none found it reports 1000, which counts as high in TaxiingRoutine and
		// ChaseRoutine.
		foreach (RaycastHit hit in raycastHits){
			if (hit.transform.GetComponent<StaticObject>() == null) continue;
			
			return currentPos.y - hit.point.y;
		}
		return 1000;
	}
}
