/*
 * Common base for moving units: it sets each unit up on Awake, applies hits to hit points, reports
 * kills made by the player to score, message and achievement systems, tracks which enemies and
 * missiles have warned the unit, and drives the unit's radar icon. Setup runs CommonSetting,
 * ObjectBehaviourSetting and DynamicObjectSetting in that order. The last of these creates the
 * radar icon and its material, stores the base icon scale, and starts the receiver-cleanup and
 * collider-scaling coroutines. Damage feeds UpdateHPState, which runs the kill-message chain for a
 * player-owned shot while IsDestroyed is false and then calls DestroyAction. Outside event scenes,
 * each LateUpdate resizes, moves and recolours the radar icon, while a stealth coroutine fades the
 * alpha of the same material.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// 移動物(自動車、戦闘機、戦闘機、船舶など)の基本土台
/// </summary>
public abstract class DynamicObject : ObjectBehaviour {
	/// <summary>
	/// 機体図鑑の説明文
	/// </summary>
	[Serializable]
	public class Profile {
		public string name;
		public string unitType;
		//simple
		public string explanationShort;
		public string explanationLong;
		public Texture unitThumbnail;
		public Texture parameterJapanese;
		public Texture parameterEnglish;
	}

	/// <summary>
	/// レーダーアイコンの種類
	/// </summary>
	public enum RadarIconEnum {
		/// <summary>
		/// DEFAULT picks the texture from unitType, AIR, GROUND and SEA force that family, ORIGINAL
		/// applies radarIcon as assigned, and NON clears the tint and returns before any texture is
		/// set.
		/// </summary>
		DEFAULT = 0,
		AIR = 1,
		GROUND = 2,
		SEA = 3,
		ORIGINAL = 4,
		NON = 5,
	}

	public Profile profileInHanger;
	/// <summary>
	/// The kill score is unitCost / 10 in integer division, so the default 10000 gives 1000 points.
	/// </summary>
	public int unitCost = 10000;
	//floats
	public float hp = 100;
	/// <summary>
	/// Snapshot of hp taken in DynamicObjectSetting; the smoke threshold in UpdateHPState is 30% of
	/// it.
	/// </summary>
	[HideInInspector]public float maxHp;
	//bools
	public bool isNameHUD = true;
	/// <summary>
	/// Set once smoke starts so that later hits below the threshold don't start more smoke
	/// coroutines.
	/// </summary>
	protected bool smokeFlag;
	/// <summary>
	/// Mission-target marker: it selects the target radar texture and tint, the target gizmo, and
	/// whether an arcade main-target kill is counted.
	/// </summary>
	public bool targetFlag;
	/// <summary>
	/// While set, UpdateRadarIconColor forces the icon alpha to 0 and OnDrawGizmos draws nothing.
	/// </summary>
	public bool isUnLock;
	public bool isImportant;
	//detection
	[RangeAttribute(0.1f, 1f)]public float stealth = 1;

	//enemy list
	[HideInInspector]public Dictionary<GameObject, float> enemyList = new Dictionary<GameObject, float>();
	/// <summary>
	/// Each dictionary maps a reporting object to the Time.timeSinceLevelLoad of its latest report;
	/// RefreshReceiver drops entries not refreshed within FieldScale seconds.
	/// </summary>
	[HideInInspector]public Dictionary<GameObject, float> missileList = new Dictionary<GameObject, float>();
	protected float progressTime;
	//event
	[HideInInspector]public float destroyTime;
	/// <summary>
	/// Lazily cached object tagged "Player", used by StealthMode for its view-cone test.
	/// </summary>
	GameObject player;
	//hud
	public RadarIconEnum radarIconSetting;
	//radar
	bool radarStealthMode;
	/// <summary>
	/// Current radar texture; the setters compare against it so SetTexture runs only on a change,
	/// and for ORIGINAL it is the texture applied.
	/// </summary>
	public Texture radarIcon;
	[HideInInspector]public GameObject radarIconInst;
	[HideInInspector]public Material radarIconMaterial;
	/// <summary>
	/// Icon scale captured at setup; UpdateRadarIconSize multiplies this base in every branch, so
	/// repeated frames don't compound the size.
	/// </summary>
	Vector3 radarIconScale;
	//target hud
	public Vector3 hudPos;
	public Texture hudIcon;
	public Texture hudIconLocked;
	public Texture hudDamageIcon;
	/// <summary>
	/// On the player unit, targets[0] is read by UpdateRadarIconColor as the currently locked
	/// target.
	/// </summary>
	[HideInInspector]public GameObject[] targets;
	//damage check
	[SerializeField] protected bool _isDestroyed;
	/// <summary>
	/// Instance IDs of objects that hit this unit within the last 0.5 s; Damage ignores repeats
	/// from them.
	/// </summary>
	protected List<int> hitList = new List<int>();
	/// <summary>
	/// Scratch buffer for RefreshReceiver, because a dictionary can't have keys removed while it is
	/// being enumerated.
	/// </summary>
	List<GameObject> removeList = new List<GameObject>();
	//random
	System.Random random;


	public bool IsDestroyed {
		get {
			return _isDestroyed;
		}
	}

	/// <summary>
	/// ランダムの代用メソッド
	/// </summary>
	public float RandLocal() {
		// The generator is built on first use, so AltInstanceID must already be set; seeding with
		// the replay seed plus that ID gives each unit its own sequence, and the same sequence on
		// replay.
		if(random == null) {
			random = new System.Random(Common.replayManager.replayData.seed + AltInstanceID);
		}
		// Next(1000) yields 0..999, so the result is a multiple of 0.001 in [0, 0.999].
		return (random.Next(1000)) / 1000.0f;
	}

	/// <summary>
	/// AWake
	/// </summary>
	void Awake() {
		// Order matters: the shared and ObjectBehaviour setup run before this class's setup, which
		// reads unitTeam, unitType and FieldScale.
		CommonSetting();
		ObjectBehaviourSetting();
		DynamicObjectSetting();
	}

	/// <summary>
	/// DynamicObject共通セッティング
	/// </summary>
	public void DynamicObjectSetting() {
		// Must run before RandLocal is first called by the coroutines started below, since it
		// seeds the generator.
		GetAltInstanceID();
		// Whatever hp holds at setup becomes the maximum; later edits to hp don't move it.
		maxHp = hp;
		//set collider to trigger
		if(GetComponent<Collider>()) {
			// Hits arrive as trigger overlaps rather than physical collisions.
			GetComponent<Collider>().isTrigger = true;
		}
		// The unit the player controls is always forced onto the friendly team.
		if(ScriptFunction.PlayerUnitTrans == transform) {
			unitTeam = Common.UnitTeamEnum.FRIEND;
		}
		//set radar icon
		if(radarIconInst == null) {
			// An icon assigned beforehand is reused; otherwise a new one is spawned at the unit
			// and parented to it so it follows the unit.
			radarIconInst = Instantiate(Common.RadarIconPrefab, transform.position, transform.rotation) as GameObject;
			radarIconInst.transform.parent = transform;
		}
		// Renderer.material gives this renderer its own material instance, so tint and alpha
		// changes affect only this unit's icon; the prefab needs a child named "Plane".
		radarIconMaterial = radarIconInst.transform.FindChild("Plane").GetComponent<Renderer>().material;
		// Read before any resizing so it holds the unscaled base.
		radarIconScale = radarIconInst.transform.localScale;
		// Sets the team tint first, then the texture.
		SetRadarIcon();
		//add to unitList in objectList
		if(Common.objectList != null) {
			// Without objectList the unit still works but isn't registered in the unit list; only
			// a warning is logged.
			Common.objectList.AddUnitList(this);
		} else {
			Debug.LogWarning("Not Find objectList" + gameObject);
		}
		//yield object setting
		CoroutineManager.Start(RefreshReceiver());
		// Both coroutines start after a random delay below one second, which spreads their
		// periodic work across units.
		CoroutineManager.Start(ColliderSetting());
	}

	public virtual void LoadDefaultData() { }
    /// <summary>
    /// 戦闘機撃墜時の実績を更新する
    /// </summary>
	private void UpdateAchievementWeaponKillAirplaneInfo(WeaponData weaponData){
		// A null weaponData counts as a kill with the built-in gun.
		if(weaponData == null) {
			UpdateKillWithDefaultGunAchievement();
			return;
		}
		// weaponData.name is an object here, not a string; its .name is the prefab name and it
		// carries the WeaponObject component.
		if(weaponData.name == null) {
			Debug.LogError("weaponData.gameobject is null");
			return;
		}

		// Everything past this point requires the named object to carry a WeaponObject.
		UpdateKillWithPylonWeaponAchievement(weaponData);
	}

	private void UpdateKillWithDefaultGunAchievement() {
		Debug.Log("You Kill Enemy with DefaultGun.");
		//戦闘機を機銃で撃破した場合、実績の進行を行う
		string statisticsKey = "T_KillGunPlane";
		Debug.LogWarning("you Kill an Enemy Air Unit with a Gun.");
		// Gun kills bump the statistic, and the no-assist achievement unlocks only when aim assist
		// is off.
		Common.achievementManager.StatusIncrementInt(statisticsKey);
		//実績「ロックオンなしで機銃で戦闘機を撃墜」
		string achvID = "GunKillNOAssist";
		if(!Common.MyAccount.aimAssist) {
			Common.achievementManager.UnlockAchievement(achvID);
		} 
	}

	private void UpdateKillWithPylonWeaponAchievement(WeaponData weaponData) {
		//pylonの情報から
		string prefabName = weaponData.name.name;
		Debug.Log("You Kill an enemy air unit with " + prefabName);
		WeaponObject.WeaponType weaponType;
		var wo = weaponData.name.GetComponent<WeaponObject>();
		weaponType = wo.weaponType;

        //check if missile
		string statisticsAchvKey = "T_KillMissilePlane";
		// Missile and GunBullet are checked separately, so a weapon counts toward at most one of
		// these two statistics.
		if(weaponType == WeaponObject.WeaponType.Missile) {
			Debug.Log("you Kill Enemy with a missile.");
			Common.achievementManager.StatusIncrementInt(statisticsAchvKey);
		}
        //GunBullet
		statisticsAchvKey = "T_KillGunPlane";
        // Same gun statistic and no-assist unlock as UpdateKillWithDefaultGunAchievement, reached
        // here through a pylon weapon.
        if(weaponType == WeaponObject.WeaponType.GunBullet){
			Common.achievementManager.StatusIncrementInt(statisticsAchvKey);
			string achvID = "GunKillNOAssist";
			if(!Common.MyAccount.aimAssist) {
				Common.achievementManager.UnlockAchievement(achvID);
			}
		}

		// Only these two prefab names have their own kill counters; other names add nothing here.
		switch(prefabName) {
			case "BK-372":
			statisticsAchvKey = "T_KillBK372Plane";
			Common.achievementManager.StatusIncrementInt(statisticsAchvKey);
			break;
			case "Rb_163":
			statisticsAchvKey = "T_KillRb163Plane";
			Common.achievementManager.StatusIncrementInt(statisticsAchvKey);
			break;
		default:
			break;
		}

		// Each Fox category unlocks its own achievement; other values unlock none.
		Foxrot foxrot = wo.fox;
		switch(foxrot) {
			case Foxrot.Fox1:
			Common.achievementManager.UnlockAchievement("KillByFOX1");
			break;
			case Foxrot.Fox2:
			Common.achievementManager.UnlockAchievement("KillByFOX2");
			break;
			case Foxrot.Fox3:
			Common.achievementManager.UnlockAchievement("KillByFOX3");
			break;
		default:
			break;

		}
	}

	/// <summary>
	/// メッセージ キルエース(戦闘機専用)
	/// </summary>
	private void MessageKillFigtherACE() {
		// if this unit is not wing unit, existing unit can not get this data.
		FighterScript fighter = GetComponent<FighterScript>();
		// Only units with a FighterScript whose AI level is ACE add to the ace count.
		if(fighter == null) { return; }

		if(fighter.settingAI.level != FighterScript.SettingAI.Level.ACE) { return; }

		ScriptFunction.AddKillAceCount();
	}

	/// <summary>
	/// メッセージ キル戦闘機
	/// 戦闘機を落とした(戦闘機専用)
	/// </summary>
	private void MessageKillAirplane(WeaponData weaponData) {
		// The airplane count and weapon achievements need an AirPlane component, but the ace check
		// below runs for every kill and filters by itself.
		if(GetComponent<AirPlane>()){
			ScriptFunction.AddKillAirplaneCount();
			UpdateAchievementWeaponKillAirplaneInfo(weaponData);
		}
		
		//戦闘機の場合、エースもカウント
		MessageKillFigtherACE();
	}

	/// <summary>
	/// メッセージ キル船舶
	/// 船舶を落とした(船舶専用)
	/// </summary>
	private void MessageKillShip() {
		if(GetComponent<ShipScript>()) {
			ScriptFunction.AddKillShipCount();
		}
	}

	/// <summary>
	/// メッセージ アーケードメインターゲットキル
	/// アーケードモードでメインターゲットを落とした(アーケード専用)
	/// </summary>
	private void MessageMainTargetKillArcade() {
		// Needs an ArcadeScriptBase on the root transform; without one, only a warning is logged
		// and no main-target kill is counted.
		ArcadeScriptBase arcade = Common.GetRootTransform().gameObject.GetComponent<ArcadeScriptBase>();
		if(arcade == null) {
			Debug.LogWarning("This sceen has no arcade script.");
			return;
		}
		// Only units flagged as targets count toward the arcade main-target tally.
		if(targetFlag) {
			arcade.AddArcadeMainTargetKill();
		}
	}

	/// <summary>
	/// メッセージ マスタープレイヤーキルターゲット
	/// プレイヤーがターゲットを撃墜
	/// </summary>
	protected void MassagePlayerKilledTarget(WeaponData weaponData){
		// The specific messages filter themselves by component, so calling all three is harmless
		// on any unit type; the general kill count, score and banner follow for every player kill.
		MessageKillAirplane(weaponData);
		MessageKillShip();
		MessageMainTargetKillArcade();
		ScriptFunction.AddKillCount();
		// Integer division: unitCost 10000 adds 1000 points, and 15 adds 1.
		ScriptFunction.AddScore(unitCost / 10);
		ScriptFunction.UpdateMiddleMessage(" DESTROYED !! ", 2, 1.5f);
	}

	/// <summary>
	/// 被弾後の、HPの状態を更新する
	/// </summary>
	private void UpdateHPState(GameObject hit){
		// Damage clamps hp at 0, so the fatal case is exactly 0.
		if(hp <= 0) {
			// The guard stops kill messages for hits that land after the unit is already marked
			// destroyed.
			if(!IsDestroyed) {
			//プレイヤーに倒された場合、メッセージを返す。
				if(hit.GetComponent<DamageAreaScript>() && hit.GetComponent<DamageAreaScript>().shooter && hit.GetComponent<DamageAreaScript>().shooter.GetComponent<PlayerController>()) {
					MassagePlayerKilledTarget(hit.GetComponent<DamageAreaScript>().weaponData);
				}
				// Checked separately from the damage area, so an object carrying both components
				// would report the kill twice.
				if(hit.GetComponent<BulletObject>() && hit.GetComponent<BulletObject>().shooter && hit.GetComponent<BulletObject>().shooter.GetComponent<PlayerController>()) {
					MassagePlayerKilledTarget(hit.GetComponent<BulletObject>().weaponData);
				}
			}
			// Runs on every call with hp at 0, whether or not messages were sent.
			DestroyAction();
		} else if(hp < maxHp * 0.3f) {
			// With maxHp 100, smoke starts on the first hit that leaves hp below 30 and stays on;
			// later hits don't restart it.
			if(!smokeFlag) {
				smokeFlag = true;
				CoroutineManager.Start(EmitSmoke(transform.position, transform, 60f, 0f, 20f));
			}
		}
	}

	/// <summary>
	/// Damage
	/// </summary>
	public override void Damage(float damage, GameObject hit) {
		//event scene
		if(Common.EventSceneMode || gameObject.layer == Common.EventLayerID || (Common.EventSceneMode && gameObject.layer == Common.EventLayerID)) {
			// Units in event scenes or on the event layer take no damage at all.
			return;
		}
		//already damaged check
		if(hitList.Contains(hit.GetInstanceID())) {
			// The same hitting object can deal damage at most once per 0.5 s; WaitNextDamage
			// removes its ID again.
			return;
		}
		hitList.Add(hit.GetInstanceID());
		// The player unit alerts its controller and shows an on-screen warning before damage is
		// scaled down.
		if(GetComponent<PlayerController>()) {
			GetComponent<PlayerController>().SendMessageDamaged(gameObject);
			ScriptFunction.UpdateUpperMessage("DAMAGE!!", 15, 1f);
			// Player damage is divided by 4 minus the difficulty: difficulty 1 turns 60 damage
			// into 20, and difficulty 3 leaves it unchanged.
			damage /= 4 - ScriptFunction.CurrentDifficulty;
		}
		// Only a lower bound applies, so hp may go down but never below 0.
		hp = Mathf.Clamp(hp - damage, 0, float.PositiveInfinity);
		//check destroy
		UpdateHPState(hit);
		//make dust
		MakeDust(Mathf.Clamp((int)(damage * 0.2f), 0, 20), transform.position);
		//counter damage
		CoroutineManager.Start(WaitNextDamage(hit));
	}

	/// <summary>
	/// 特定の時間が経過するまで次のダメージを受け付けない
	/// </summary>
	public IEnumerator WaitNextDamage(GameObject hit) {
		// this == null relies on Unity's equality override, which is true once the component is
		// destroyed, so the coroutine stops before touching a dead object.
		yield return CoroutineManager.Start(Common.WaitTime(0.5f, this.gameObject));
		if(this == null) { yield break; }
		// Lets the same object hit again after the half-second window.
		hitList.Remove(hit.GetInstanceID());
	}

	/// <summary>
	/// LateUpdate
	/// </summary>
	private void LateUpdate() {
		// Runs after all Update calls, so the icon follows the unit's position for this frame.
		UpdateRadarIcon();
	}

	/// <summary>
	/// References and the original collider size, stored so ColliderSetting can rescale from the
	/// base each pass rather than from an already-scaled size.
	/// </summary>
	protected BoxCollider myColliderBox;
	protected CapsuleCollider myColliderCapsule;
	protected SphereCollider myColliderSphere;
	protected Vector3 myColliderSize;
	/// <summary>
	/// コライダー設定
	/// </summary>
	public IEnumerator ColliderSetting() {
		//not sync for other objects
		yield return CoroutineManager.Start(Common.WaitTime(RandLocal(), this.gameObject));
		// The random start delay keeps units from rescaling colliders in the same frame.
		if(this == null) { yield break; }
		//collider
		myColliderBox = GetComponent<BoxCollider>();
		myColliderCapsule = GetComponent<CapsuleCollider>();
		myColliderSphere = GetComponent<SphereCollider>();
		// Box keeps its full size vector, capsule stores radius in x and height in y, and sphere
		// stores radius in x; only the first matching type is used.
		if(myColliderBox != null) {
			myColliderSize = myColliderBox.size;
		} else if(myColliderCapsule != null) {
			myColliderSize = new Vector3(myColliderCapsule.radius, myColliderCapsule.height, 0);
		} else if(myColliderSphere != null) {
			myColliderSize = new Vector3(myColliderSphere.radius, 0, 0);
		}
		
		//update collider radius
		while(!isLargeUnit && unitType != Common.UnitTypeEnum.WEAPON && GetComponent<PlayerController>() == null) {
			// Rescales only when the unit and the scene agree: a normal unit outside event mode,
			// or an event-layer unit inside event mode; otherwise it just waits a physics step and
			// checks again.
			if(!Common.EventSceneMode && gameObject.layer != Common.EventLayerID || Common.EventSceneMode && gameObject.layer == Common.EventLayerID) {
				if(ScriptFunction.PlayerUnitTrans != null) {
					float distance = Vector3.Distance(transform.position, ScriptFunction.PlayerUnitTrans.position);
					// Colliders grow with distance from the player: 20 units keeps size ×1, 60
					// gives ×2, and 100 or more is capped at ×3.
					float ratio = Mathf.Clamp((distance + 20) / 40f, 1, 3);
					if(myColliderBox != null) {
						myColliderBox.size = myColliderSize * ratio;
					} else if(myColliderCapsule != null) {
						myColliderCapsule.radius = myColliderSize.x * ratio;
						myColliderCapsule.height = myColliderSize.y * ratio;
					} else if(myColliderSphere != null) {
						myColliderSphere.radius = myColliderSize.x * ratio;
					} else { //no collider?
						// A unit with none of the three collider types ends the loop and the
						// coroutine for good.
						break;
					}
				}
				//change rate by 0.5 sec
				yield return CoroutineManager.Start(Common.WaitTime(0.5f, this.gameObject));
				// So a rescaling unit updates at most twice a second, plus one physics step.
				if(this == null) { yield break; }
			}
			//wait to next update
			yield return new WaitForFixedUpdate();
			if(this == null) { yield break; }
		}

	}

	//receiver
	/// <summary>
	/// レーダー警告受信機
	/// レーダーに映ったことを教えてもらう
	/// </summary>
	public void RadarWarningReceiver(GameObject enemy) {
		// Adds the enemy, or refreshes its timestamp if it is already listed.
		if(!enemyList.ContainsKey(enemy)) {
			enemyList.Add(enemy, Time.timeSinceLevelLoad);
		} else {
			enemyList[enemy] = Time.timeSinceLevelLoad;
		}
	}

	/// <summary>
	/// ミサイル警告受信機
	/// ミサイルに追われたことを教えてもらう
	/// </summary>
	public void MissileWarningReceiver(GameObject missile) {
		if(!missileList.ContainsKey(missile)) {
			missileList.Add(missile, Time.timeSinceLevelLoad);
		} else {
			missileList[missile] = Time.timeSinceLevelLoad;
		}
	}

	/// <summary>
	/// 一定時間更新されない敵・ミサイルの情報をリストから消すコルーチン
	/// </summary>
	public IEnumerator RefreshReceiver() {
		// A random start offset keeps units from sweeping their lists in the same frame.
		yield return CoroutineManager.Start(Common.WaitTime(RandLocal(), this.gameObject));
		if(this == null) { yield break; }
		while(true) {
			// FieldScale serves both as the sweep period and as the age limit in seconds.
			yield return CoroutineManager.Start(Common.WaitTime(FieldScale, this.gameObject));
			if(this == null) { yield break; }
			//enemy
			removeList.Clear();
			// Timestamps are collected first and removed after, since the dictionary can't change
			// during foreach.
			foreach(KeyValuePair<GameObject, float> dic in enemyList) {
				if(dic.Value < Time.timeSinceLevelLoad - FieldScale) {
					removeList.Add(dic.Key);
				}
			}
			// Enemies whose last report is older than FieldScale seconds are dropped; the missile
			// list gets the same treatment below.
			foreach(GameObject obj in removeList) {
				enemyList.Remove(obj);
			}
			//missile
			removeList.Clear();
			foreach(KeyValuePair<GameObject, float> dic in missileList) {
				if(dic.Value < Time.timeSinceLevelLoad - FieldScale) {
					removeList.Add(dic.Key);
				}
			}
			foreach(GameObject obj in removeList) {
				missileList.Remove(obj);
			}
		}
	}

	/// <summary>
	/// レーダーアイコンの位置を更新
	/// </summary>
	void UpdateRadarIconPosition(Vector3 currentPos){
		// The icon turns with the unit's heading on the horizontal plane only, and this happens
		// even when no player exists.
		var forward = transform.forward;
		forward.y = 0;
		radarIconInst.transform.LookAt(radarIconInst.transform.position + forward, Vector3.up);
		Vector3 diff = Vector3.zero;
		// Without a player unit or either radar camera the icon keeps its rotation but gets no new
		// position.
		if(!ScriptFunction.PlayerUnitTrans) {
			return;
		}

		//position
		if(!HUDScript.longRadarCameraTransform) {
			return;
		}
		if(!HUDScript.radarCameraTransform) {
			return;
		}
		// Long-range mode uses a world-space square of half-width LongRadarRange × FieldScale
		// around the long radar camera; diff is camera minus unit, so its signs are opposite to
		// the unit's offset.
		if(Common.RadarModeLongRange) {
			//calculate intersection point
			diff = HUDScript.longRadarCameraTransform.position - currentPos;
			// Inside the square on both axes the icon sits on the unit itself.
			if(Common.LongRadarRange * FieldScale > Mathf.Abs(diff.x) && Common.LongRadarRange * FieldScale > Mathf.Abs(diff.z)) {
				//inner
				radarIconInst.transform.position = currentPos;
			} else {
				//forward of x
				if(diff.x > Common.LongRadarRange * FieldScale && Mathf.Abs(diff.x) > Mathf.Abs(diff.z)) {
					// Outside the square, the dominant axis picks the edge and the other axis is
					// scaled along the same line: with a half-width of 100 and diff (200, _, 50),
					// the icon goes to camera + (-100, height, -25); height stays the unit's own.
					radarIconInst.transform.position = HUDScript.longRadarCameraTransform.position + new Vector3(-Common.LongRadarRange * FieldScale, currentPos.y - HUDScript.longRadarCameraTransform.position.y, -Common.LongRadarRange * FieldScale * (diff.z / diff.x));
				}
				//rear of x
				if(diff.x < -Common.LongRadarRange * FieldScale && Mathf.Abs(diff.x) > Mathf.Abs(diff.z)) {
					radarIconInst.transform.position = HUDScript.longRadarCameraTransform.position + new Vector3(Common.LongRadarRange * FieldScale, currentPos.y - HUDScript.longRadarCameraTransform.position.y, Common.LongRadarRange * FieldScale * (diff.z / diff.x));
				}
				//forward of z
				if(diff.z > Common.LongRadarRange * FieldScale && Mathf.Abs(diff.x) <= Mathf.Abs(diff.z)) {
					radarIconInst.transform.position = HUDScript.longRadarCameraTransform.position + new Vector3(-Common.LongRadarRange * FieldScale * (diff.x / diff.z), currentPos.y - HUDScript.longRadarCameraTransform.position.y, -Common.LongRadarRange * FieldScale);
				}
				//rear of z
				if(diff.z < -Common.LongRadarRange * FieldScale && Mathf.Abs(diff.x) <= Mathf.Abs(diff.z)) {
					radarIconInst.transform.position = HUDScript.longRadarCameraTransform.position + new Vector3(Common.LongRadarRange * FieldScale * (diff.x / diff.z), currentPos.y - HUDScript.longRadarCameraTransform.position.y, Common.LongRadarRange * FieldScale);
				}
			}
		} else if(unitTeam == Common.UnitTeamEnum.FRIEND) {
			//for player
			radarIconInst.transform.position = currentPos;
		} else {
			// Normal mode works in the radar camera's local space and compares x and y; friendly
			// units skipped this and always sit on their real position.
			diff = HUDScript.radarCameraTransform.InverseTransformPoint(currentPos);
			//calculate intersection point
			if(Common.RadarRange * FieldScale > Mathf.Abs(diff.x) && Common.RadarRange * FieldScale > Mathf.Abs(diff.y)) {
				//inner
				radarIconInst.transform.position = currentPos;
			} else if(Common.RadarRange * FieldScale * 2 > Mathf.Abs(diff.x) && Common.RadarRange * FieldScale * 2 > Mathf.Abs(diff.y)) {
			//2background_rader_radius
				//forward of x
				if(diff.x > Common.RadarRange * FieldScale && Mathf.Abs(diff.x) > Mathf.Abs(diff.y)) {
					// Between one and two ranges out, the icon is pinned to the square's edge
					// along the line to the unit, then moved vertically to the unit's height;
					// beyond two ranges none of these branches runs and no position is set.
					radarIconInst.transform.position = HUDScript.radarCameraTransform.position + HUDScript.radarCameraTransform.TransformDirection(new Vector3(Common.RadarRange * FieldScale, Common.RadarRange * FieldScale * (diff.y / diff.x), 0));
					radarIconInst.transform.position += Vector3.up * (currentPos.y - radarIconInst.transform.position.y);
				}
				//rear of x
				if(diff.x < -Common.RadarRange * FieldScale && Mathf.Abs(diff.x) > Mathf.Abs(diff.y)) {
					radarIconInst.transform.position = HUDScript.radarCameraTransform.position + HUDScript.radarCameraTransform.TransformDirection(new Vector3(-Common.RadarRange * FieldScale, -Common.RadarRange * FieldScale * (diff.y / diff.x), 0));
					radarIconInst.transform.position += Vector3.up * (currentPos.y - radarIconInst.transform.position.y);
				}
				//forward of y
				if(diff.y > Common.RadarRange * FieldScale && Mathf.Abs(diff.x) <= Mathf.Abs(diff.y)) {
					radarIconInst.transform.position = HUDScript.radarCameraTransform.position + HUDScript.radarCameraTransform.TransformDirection(new Vector3(Common.RadarRange * FieldScale * (diff.x / diff.y), Common.RadarRange * FieldScale, 0));
					radarIconInst.transform.position += Vector3.up * (currentPos.y - radarIconInst.transform.position.y);
				}
				//rear of y
				if(diff.y < -Common.RadarRange * FieldScale && Mathf.Abs(diff.x) <= Mathf.Abs(diff.y)) {
					radarIconInst.transform.position = HUDScript.radarCameraTransform.position + HUDScript.radarCameraTransform.TransformDirection(new Vector3(-Common.RadarRange * FieldScale * (diff.x / diff.y), -Common.RadarRange * FieldScale, 0));
					radarIconInst.transform.position += Vector3.up * (currentPos.y - radarIconInst.transform.position.y);
				}
			}
		}
	}

	/// <summary>
	/// レーダーのアイコンの色を更新
	/// </summary>
	void UpdateRadarIconColor() {
		// Friendly icons keep the tint set at setup and are never faded.
		if(unitTeam == Common.UnitTeamEnum.FRIEND) { return; }
		//color
		Color color = radarIconMaterial.GetColor("_TintColor");
		//don't appear
		if(isUnLock) {
			// Unlocked units are fully hidden; otherwise alpha is held at 0.2.
			color.a = 0.0f;
			radarIconMaterial.SetColor("_TintColor", color);
		} else if(color.a != 0.2) {
			color.a = 0.2f;
			radarIconMaterial.SetColor("_TintColor", color);
		}
		//blink of locked enemy
		if(ScriptFunction.PlayerUnitTrans && ScriptFunction.PlayerUnitTrans.GetComponent<DynamicObject>().targets[0] == gameObject) {
			// Clamp01(sin + 1) stays at 1 for half of each cycle and dips to 0 in the other half,
			// so the locked target's icon blinks between 0.2 and 0 about every 0.63 s.
			color.a = Mathf.Clamp01(Mathf.Sin(Time.time * 10) + 1) * 0.2f;
			radarIconMaterial.SetColor("_TintColor", color);
		}
		//stealth cool down start
		if(!radarStealthMode && stealth != 1) {
			radarStealthMode = true;
			// With stealth 0.5 the icon is hidden for about 5 s and then shown for about 3 s, plus
			// random fractions; radarStealthMode blocks a new cycle until StealthMode ends, and
			// stealth 1 never starts one.
			CoroutineManager.Start(StealthMode((1 - stealth) * 10 + RandLocal(), stealth * 2 + 2 + RandLocal()));
		}
	}

	/// <summary>
	/// ステルスモード。レーダーに一瞬アイコンが写るようにしばらく半透明になる
	/// </summary>
	IEnumerator StealthMode(float invisibleTime, float visibleTime) {
		// The player is looked up by tag only once and then cached.
		if(player == null) {
			player = GameObject.FindWithTag("Player");
		}
		//icon_to_transparent
		for(int i = 0; i < 30; i++) {
			Color colorRadar = radarIconMaterial.GetColor("_TintColor");
			// Over 30 physics steps alpha falls from 0.3 to 0.01.
			colorRadar.a = 0.3f - 0.01f * i;
			radarIconMaterial.SetColor("_TintColor", colorRadar);
			yield return new WaitForFixedUpdate();
			if(this == null) { yield break; }
		}

		//wait_transparent_time(sec)
		for(int i = 0; i < (invisibleTime - 0.5f) * 60; i++) {
			// While the unit sits within 30 degrees of the player's forward direction, the counter
			// advances five per step, so the hidden phase ends about five times sooner.
			if(player != null && Vector3.Angle(transform.position - player.transform.position, player.transform.forward) < 30) {
				//if_player_view_into_enemy,_show_icon_quickly
				i += 4;
			}
			yield return new WaitForFixedUpdate();
			if(this == null) { yield break; }
		}

		//to_opaque_gradually
		for(int i = 0; i < 30; i++) {
			Color colorRadar = radarIconMaterial.GetColor("_TintColor");
			// Fade back in over 30 steps, from 0 up to 0.29.
			colorRadar.a = 0.01f * i;
			radarIconMaterial.SetColor("_TintColor", colorRadar);
			yield return new WaitForFixedUpdate();
			if(this == null) { yield break; }
		}

		// Holds the icon visible for the rest of the cycle before another can start.
		yield return CoroutineManager.Start(Common.WaitTime(visibleTime - 0.5f, this.gameObject));
		if(this == null) { yield break; }

		//cool_down_end
		radarStealthMode = false;
	}

	/// <summary>
	/// レーダーアイコンの更新
	/// </summary>
	void UpdateRadarIcon() {
		// No radar updates in event scenes or for units without an icon.
		if(Common.EventSceneMode || gameObject.layer == Common.EventLayerID) { return; }
		if(radarIconInst == null) { return; }

		// Size, then position, then colour; position uses the current transform position taken
		// just below.
		UpdateRadarIconSize();

		Vector3 currentPos = transform.position;
		UpdateRadarIconPosition(currentPos);

		UpdateRadarIconColor();
	}

	/// <summary>
	/// レーダーアイコンのサイズを更新
	/// </summary>
	void UpdateRadarIconSize() {
		//scale
		if(Common.RadarModeLongRange) {
			// Long range scales with the displayed area: a LongRadarRange × FieldScale of 1600
			// doubles the base scale.
			radarIconInst.transform.localScale = radarIconScale * Common.LongRadarRange * FieldScale / 800.0f;
		} else if(ScriptFunction.PlayerUnitTrans == transform) {
			// Only the three range settings 6000, 4000 and 2000 resize the icon; any other value
			// leaves the previous scale.
			if(Common.RadarRange == 6000) {
				radarIconInst.transform.localScale = radarIconScale * 1.7f;
			}
			if(Common.RadarRange == 4000) {
				radarIconInst.transform.localScale = radarIconScale * 1.3f;
			}
			if(Common.RadarRange == 2000) {
				radarIconInst.transform.localScale = radarIconScale * 0.9f;
			}
		} else {
			// Other units shrink with altitude: y / FieldScale of 7500 gives 0.5, and 10500 or
			// more is held at the 0.3 floor.
			float reduceRatio = Mathf.Clamp((15000 - transform.position.y / FieldScale) / 15000, 0.3f, 1);
			if(Common.RadarRange == 6000) {
				radarIconInst.transform.localScale = radarIconScale * reduceRatio * 1.6f;
			}
			if(Common.RadarRange == 4000) {
				radarIconInst.transform.localScale = radarIconScale * reduceRatio * 1.2f;
			}
			if(Common.RadarRange == 2000) {
				radarIconInst.transform.localScale = radarIconScale * reduceRatio * 0.8f;
			}
		}
	}

	/// <summary>
	/// レーダーアイコンのテクスチャを設定する
	/// </summary>
	void SetRadarIconTexture(){
		//air
		if(radarIconSetting == RadarIconEnum.AIR || radarIcon == null) {
			// A null radarIcon enters this block whatever the setting and is set to the air icon,
			// so the later null checks no longer match; DEFAULT can then replace it with the icon
			// for the unit's type.
			if(!targetFlag && radarIcon != Common.RadarIconAir) {
				radarIcon = Common.RadarIconAir;
				radarIconMaterial.SetTexture("_MainTex", Common.RadarIconAir);
			}
			if(targetFlag && radarIcon != Common.RadarIconAirTarget) {
				radarIcon = Common.RadarIconAirTarget;
				radarIconMaterial.SetTexture("_MainTex", Common.RadarIconAirTarget);
			}
		}
		//ground
		if(radarIconSetting == RadarIconEnum.GROUND || radarIcon == null) {
			if(!targetFlag && radarIcon != Common.RadarIconGround) {
				radarIcon = Common.RadarIconGround;
				radarIconMaterial.SetTexture("_MainTex", Common.RadarIconGround);
			}
			if(targetFlag && radarIcon != Common.RadarIconGroundTarget) {
				radarIcon = Common.RadarIconGroundTarget;
				radarIconMaterial.SetTexture("_MainTex", Common.RadarIconGroundTarget);
			}
		}
		//sea
		if(radarIconSetting == RadarIconEnum.SEA || radarIcon == null) {
			if(!targetFlag && radarIcon != Common.RadarIconSea) {
				radarIcon = Common.RadarIconSea;
				radarIconMaterial.SetTexture("_MainTex", Common.RadarIconSea);
			}
			if(targetFlag && radarIcon != Common.RadarIconSeaTarget) {
				radarIcon = Common.RadarIconSeaTarget;
				radarIconMaterial.SetTexture("_MainTex", Common.RadarIconSeaTarget);
			}
		}
		//original icon
		if(radarIconSetting == RadarIconEnum.ORIGINAL) {
			// ORIGINAL applies the assigned texture and changes it only when the material differs.
			if(radarIcon != radarIconMaterial.GetTexture("_MainTex")) {
				radarIconMaterial.SetTexture("_MainTex", radarIcon);
			}
		}
		//automatically setting
		if(radarIconSetting == RadarIconEnum.DEFAULT || radarIcon == null) {
			// Type-based choice for DEFAULT; a unitType outside these four keeps whatever texture
			// the blocks above set.
			if(unitType == Common.UnitTypeEnum.AIR) {
				if(!targetFlag && radarIcon != Common.RadarIconAir) {
					radarIcon = Common.RadarIconAir;
					radarIconMaterial.SetTexture("_MainTex", Common.RadarIconAir);
				}
				if(targetFlag && radarIcon != Common.RadarIconAirTarget) {
					radarIcon = Common.RadarIconAirTarget;
					radarIconMaterial.SetTexture("_MainTex", Common.RadarIconAirTarget);
				}
			}
			if(unitType == Common.UnitTypeEnum.GROUND) {
				if(!targetFlag && radarIcon != Common.RadarIconGround) {
					radarIcon = Common.RadarIconGround;
					radarIconMaterial.SetTexture("_MainTex", Common.RadarIconGround);
				}
				if(targetFlag && radarIcon != Common.RadarIconGroundTarget) {
					radarIcon = Common.RadarIconGroundTarget;
					radarIconMaterial.SetTexture("_MainTex", Common.RadarIconGroundTarget);
				}
			}
			if(unitType == Common.UnitTypeEnum.SEA) {
				if(!targetFlag && radarIcon != Common.RadarIconSea) {
					radarIcon = Common.RadarIconSea;
					radarIconMaterial.SetTexture("_MainTex", Common.RadarIconSea);
				}
				if(targetFlag && radarIcon != Common.RadarIconSeaTarget) {
					radarIcon = Common.RadarIconSeaTarget;
					radarIconMaterial.SetTexture("_MainTex", Common.RadarIconSeaTarget);
				}
			}
			if(unitType == Common.UnitTypeEnum.WEAPON) {
				if(!targetFlag && radarIcon != Common.RadarIconMissile) {
					radarIcon = Common.RadarIconMissile;
					radarIconMaterial.SetTexture("_MainTex", Common.RadarIconMissile);
				}
				if(targetFlag && radarIcon != Common.RadarIconMissileTarget) {
					radarIcon = Common.RadarIconMissileTarget;
					radarIconMaterial.SetTexture("_MainTex", Common.RadarIconMissileTarget);
				}
			}
		}
	}

	/// <summary>
	/// レーダーのアイコンを設定する
	/// </summary>
	void SetRadarIcon() {
		// NON units get a clear tint and no texture, so they stay invisible on the radar.
		if(radarIconSetting == RadarIconEnum.NON) {
			// Color.clear is set only if the tint is not already Color.clear, so a NON icon is
			// hidden on the radar.
			if(radarIconMaterial.GetColor("_TintColor") != Color.clear) {
				radarIconMaterial.SetColor("_TintColor", Color.clear);
			}
			return;
		}
		//color based on team
		if(unitType == Common.UnitTypeEnum.WEAPON) {
			//weapon
			radarIconMaterial.SetColor("_TintColor", Common.RadarMissileColor);
		} else if(GetComponent<PlayerController>()){
			//friend
			if(radarIcon != Common.RadarIconSea) {
				// The player's icon gets the player tint unless its current texture is the sea
				// icon.
				radarIconMaterial.SetColor("_TintColor", Common.RadarPlayerColor);
			}
		} else if(unitTeam == Common.UnitTeamEnum.FRIEND) {
			//friend
			if(targetFlag && radarIconMaterial.GetColor("_TintColor") != Common.RadarEscortColor) {
				// Friendly mission targets use the escort tint, and other friendly units the
				// friend tint.
				radarIconMaterial.SetColor("_TintColor", Common.RadarEscortColor);
			}
			if(!targetFlag && radarIconMaterial.GetColor("_TintColor") != Common.RadarFriendColor) {
				radarIconMaterial.SetColor("_TintColor", Common.RadarFriendColor);
			}
		} else if(unitTeam == Common.UnitTeamEnum.ENEMY) {
			//enemy
			if(targetFlag && radarIconMaterial.GetColor("_TintColor") != Common.RadarTargetColor) {
				radarIconMaterial.SetColor("_TintColor", Common.RadarTargetColor);
			}
			if(!targetFlag && radarIconMaterial.GetColor("_TintColor") != Common.RadarEnemyColor) {
				radarIconMaterial.SetColor("_TintColor", Common.RadarEnemyColor);
			}
		} else if(unitTeam == Common.UnitTeamEnum.THERDFORCE) {
			//thered force
			if(targetFlag && radarIconMaterial.GetColor("_TintColor") != Common.RadarTargetColor) {
				// Third-force units share the enemy tints, including the target tint when flagged.
				radarIconMaterial.SetColor("_TintColor", Common.RadarTargetColor);
			}
			if(!targetFlag && radarIconMaterial.GetColor("_TintColor") != Common.RadarEnemyColor) {
				radarIconMaterial.SetColor("_TintColor", Common.RadarEnemyColor);
			}
		} else if(unitTeam == Common.UnitTeamEnum.NEUTRALITY) {
			//neutral
			radarIconMaterial.SetColor("_TintColor", Common.RadarNeutralityColor);
		}
		// The texture is chosen after the tint, from the same settings.
		SetRadarIconTexture();
	}

	/// <summary>
	/// 戦闘機専用のゲームオブジェクトのアイコンを設定
	/// </summary>
	private void OnDrawAirGizmos() {
		// Inside each draw method the player icon and a team icon are tested separately, so both
		// can be drawn at the same spot.
		if(GetComponent<PlayerController>()) {
			Gizmos.DrawIcon(transform.position, "GizmoPlayer.png", false);
		} 
		if(unitTeam == Common.UnitTeamEnum.ENEMY && targetFlag) {
			//ターゲットは、球体
			Gizmos.DrawIcon(transform.position, "GizmoAirTarget.png", false);
		} 
		if(unitTeam == Common.UnitTeamEnum.ENEMY && !targetFlag) {
			//ターゲットでないエネミーは、菱形
			Gizmos.DrawIcon(transform.position, "GizmoAirEnemy.png", false);
		} 
		if(unitTeam == Common.UnitTeamEnum.FRIEND && !targetFlag) {
			//味方の戦闘機。何かと被りやすいので五角形
			Gizmos.DrawIcon(transform.position, "GizmoAirFriend.png", false);
		}
		if(unitTeam == Common.UnitTeamEnum.FRIEND && targetFlag) {
			//味方の戦闘機(ミッションターゲット)。五角形
			Gizmos.DrawIcon(transform.position, "GizmoAirEscort.png", false);
		}
		if(unitTeam == Common.UnitTeamEnum.THERDFORCE && targetFlag) {
			//敵対ユニットをターゲットにする場合の攻撃目標
			Gizmos.DrawIcon(transform.position, "GizmoAirTarget.png", false);
		} 
		if(unitTeam == Common.UnitTeamEnum.THERDFORCE && !targetFlag) {
			//敵対ユニット
			Gizmos.DrawIcon(transform.position, "GizmoAirEnemy.png", false);
		}
		if(unitTeam == Common.UnitTeamEnum.NEUTRALITY) {
			//中立ユニット
			Gizmos.DrawIcon(transform.position, "GizmoAirNeutrality.png", false);
		} 
	}

	/// <summary>
	/// 戦車専用のゲームオブジェクトのアイコンを設定
	/// </summary>
	private void OnDrawGroundGizmos() {
		if(GetComponent<PlayerController>()) {
			Gizmos.DrawIcon(transform.position, "GizmoPlayer.png", false);
		}
		if(unitTeam == Common.UnitTeamEnum.ENEMY && targetFlag) {
			//ターゲットは、球体
			Gizmos.DrawIcon(transform.position, "GizmoGroundTarget.png", false);
		}
		if(unitTeam == Common.UnitTeamEnum.ENEMY && !targetFlag) {
			//ターゲットでないエネミーは、菱形
			Gizmos.DrawIcon(transform.position, "GizmoGroundEnemy.png", false);
		}
		if(unitTeam == Common.UnitTeamEnum.FRIEND && !targetFlag) {
			//味方のユニット
			Gizmos.DrawIcon(transform.position, "GizmoGroundFriend.png", false);
		}
		if(unitTeam == Common.UnitTeamEnum.FRIEND && targetFlag) {
			//味方のユニット(ミッションターゲット)
			Gizmos.DrawIcon(transform.position, "GizmoGroundEscort.png", false);
		}
		if(unitTeam == Common.UnitTeamEnum.THERDFORCE && targetFlag) {
			//敵対ユニットをターゲットにする場合の攻撃目標
			Gizmos.DrawIcon(transform.position, "GizmoGroundTarget.png", false);
		}
		if(unitTeam == Common.UnitTeamEnum.THERDFORCE && !targetFlag) {
			//敵対ユニット
			Gizmos.DrawIcon(transform.position, "GizmoGroundEnemy.png", false);
		}
		if(unitTeam == Common.UnitTeamEnum.NEUTRALITY) {
			//中立ユニット
			Gizmos.DrawIcon(transform.position, "GizmoGroundNeutrality.png", false);
		}
	}

	/// <summary>
	/// 船舶専用のゲームオブジェクトのアイコンを設定
	/// </summary>
	private void OnDrawSeaGizmos() {
		if(GetComponent<PlayerController>()) {
			Gizmos.DrawIcon(transform.position, "GizmoPlayer.png", false);
		}
		if(unitTeam == Common.UnitTeamEnum.ENEMY && targetFlag) {
			//ターゲットは、球体
			Gizmos.DrawIcon(transform.position, "GizmoSeaTarget.png", false);
		}
		if(unitTeam == Common.UnitTeamEnum.ENEMY && !targetFlag) {
			//ターゲットでないエネミーは、菱形
			Gizmos.DrawIcon(transform.position, "GizmoSeaEnemy.png", false);
		}
		if(unitTeam == Common.UnitTeamEnum.FRIEND && !targetFlag) {
			//味方のユニット
			Gizmos.DrawIcon(transform.position, "GizmoSeaFriend.png", false);
		}
		if(unitTeam == Common.UnitTeamEnum.FRIEND && targetFlag) {
			//味方のユニット(ミッションターゲット)
			Gizmos.DrawIcon(transform.position, "GizmoSeaEscort.png", false);
		}
		if(unitTeam == Common.UnitTeamEnum.THERDFORCE && targetFlag) {
			//敵対ユニットをターゲットにする場合の攻撃目標
			Gizmos.DrawIcon(transform.position, "GizmoSeaTarget.png", false);
		}
		if(unitTeam == Common.UnitTeamEnum.THERDFORCE && !targetFlag) {
			//敵対ユニット
			Gizmos.DrawIcon(transform.position, "GizmoSeaEnemy.png", false);
		}
		if(unitTeam == Common.UnitTeamEnum.NEUTRALITY) {
			//中立ユニット
			Gizmos.DrawIcon(transform.position, "GizmoSeaNeutrality.png", false);
		}
	}

	/// <summary>
	/// ゲームオブジェクトのアイコンを設定
	/// 設定済みアイコンの項目はそのまま
	/// </summary>
	private void OnDrawGizmos() {
		// Drawn only in the editor; unlocked units show no gizmo.
		if(isUnLock) { return; }

		// An explicit unitType picks the icon set, and DEFAULT falls back to the unit's
		// components, so a DEFAULT unit with several of these components draws more than one set.
		if(unitType == Common.UnitTypeEnum.AIR || GetComponent<AirObject>() && unitType == Common.UnitTypeEnum.DEFAULT) {
			//if the unitType is air
			//アイコンを戦闘機のものへ設定
			OnDrawAirGizmos();
		} 
		if(unitType == Common.UnitTypeEnum.GROUND || GetComponent<GroundObject>() && unitType == Common.UnitTypeEnum.DEFAULT) {
			//if the unitType is ground
			//アイコンを戦車のものへ設定
			OnDrawGroundGizmos();
		} 
		if(unitType == Common.UnitTypeEnum.SEA|| GetComponent<SeaObject>() && unitType == Common.UnitTypeEnum.DEFAULT) {
			//if the unitType is sea
			//アイコンを船舶のものへ設定
			OnDrawSeaGizmos();
		}
	}

}
