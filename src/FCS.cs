/*
 * Runs an aircraft's guns, countermeasures and pylon weapons. Awake caches the gun pod scripts,
 * and every FixedUpdate clears the per-step gun flags and refreshes seekers against targets[0].
 * FireGun fires the guns. DischargeWeapon sends a pylon shot to a per-lock-mode routine, and each
 * routine calls DischargeWeaponSequence, which starts ReloadPylon and DischargeWeaponRoutine.
 * SupplyPylon rearms one weapon slot and resets which pylons are visible. After a player's shot,
 * the achievement methods increment server counters, read them back into useCounterAccumulation
 * and unlock achievements. Every wait goes through CoroutineManager, and each resumption checks
 * this == null so that a destroyed component ends the routine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// Fcs.
/// </summary>
public class FCS : Common {
	/// <summary>
	/// fcs発射指示サーチ範囲
	/// </summary>
	[Range(0, 10)]
	public float fcsAir = 5;
	
	/// <summary>
	/// fcs発射指示サーチ範囲
	/// </summary>
	[Range(0, 10)]
	public float fcsGround = 5;

	/// <summary>
	/// fcs発射指示サーチ範囲
	/// </summary>
	[Range(0, 10)]
	public float fcsSea = 5;

	/// <summary>
	/// 機関銃バレル
	/// </summary>
	public GameObject[] gunBarrel;
	/// <summary>
	/// Same order as gunBarrel and filled in Awake. A slot stays null where its barrel is null or
	/// has no GunPodScript.
	/// </summary>
	[HideInInspector]
	public GunPodScript[] gunBarrelScript;

	/// <summary>
	/// ガンポットのターゲットを見失ったか
	/// </summary>
	[HideInInspector]
	public bool[] gunReticleActive;

	/// <summary>
	/// The gun reticle position.
	/// </summary>
	[HideInInspector]
	public Vector3[] gunReticlePos;

	/// <summary>
	/// 機銃パイロン残弾
	/// </summary>
	public int gunPyload = 800;
					
	/// <summary>
	/// リロードインターバル
	/// </summary>
	public float counterMeasureInterval = 5;

	/// <summary>
	/// 妨害射出間隔か
	/// </summary>
	[HideInInspector]
	public bool isReadyCounterMeasure = true;

	/// <summary>
	/// 妨害弾バレル
	/// </summary>
	public GameObject[] counterMeasure;

	/// <summary>
	/// Fcsアチーブメント用フラグ
	/// </summary>
	public FCSAchievementFlags achievementFlagsInOneMission;

	/// <summary>
	/// 兵装庫テクスチャー取得用のアニメーター
	/// </summary>
	public Animator weaponAnimator;

	/// <summary>
	/// ハードポイント
	/// </summary>
	public GameObject[] pylonList;

	/// <summary>
	/// 兵装
	/// </summary>
	public Weapon[] weapon;

	/// <summary>
	/// 射手
	/// </summary>
	[HideInInspector]
	public GameObject shooter;

	/// <summary>
	/// ターゲット
	/// </summary>
	[HideInInspector]
	public GameObject[] targets;

	/// <summary>
	/// 現在発射した弾頭
	/// </summary>
	[HideInInspector]
	public GameObject currentMissile;

	/// <summary>
	/// 兵装庫ドアの開閉速度
	/// </summary>
	public float weaponBayOpenSpeed = 0.2f;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake() {
		// Each call replaces the per-mission flags, so they start fresh for this instance.
		this.achievementFlagsInOneMission = new FCSAchievementFlags();
		// These three arrays are sized to gunBarrel.Length, so index i refers to the same barrel
		// in all of them and in gunBarrel.
		this.gunBarrelScript = new GunPodScript[gunBarrel.Length];
		this.gunReticleActive = new bool[gunBarrel.Length];
		this.gunReticlePos = new Vector3[gunBarrel.Length];
		for (int i = 0; i < gunBarrel.Length; i++) {
			// Null barrels leave a null script slot. FireGun checks the script slot, while
			// UpdateGunSeeker checks the barrel.
			if (gunBarrel[i] != null) {
				gunBarrelScript[i] = gunBarrel[i].GetComponent<GunPodScript>();
			}
		}
	}
	/// <summary>
	/// Working round count used by FireGun. The value -1 means it has not yet been copied from
	/// gunPyload. It is decremented at once on each burst, and only copied back to gunPyload after
	/// the full delay.
	/// </summary>
	private int tmpGunPyload = -1;
	/// <summary>
	/// Fire gate for the guns. FireGun closes it for the first barrel's reloadTime after each
	/// burst.
	/// </summary>
	private bool intervalGun = true;

	/// <summary>
	/// Updates all base gun seeker.
	/// </summary>
	/// <returns><c>true</c>, if gun seeker was updated, <c>false</c> otherwise.</returns>
	private bool UpdateGunSeeker() {
		// Updates the seeker of each non-null barrel against the first target and copies the pod's
		// reticle state into the parallel arrays. When targets is empty, every barrel is skipped
		// and the arrays keep their last values.
		for(int i = 0; i < gunBarrel.Length; i++) {
			if (gunBarrel[i] == null) {
				continue;
			}

			if (targets.Length <= 0) {
				continue;
			}
			// The pod's reticle fields are read right after UpdateSeeker, so they reflect this
			// physics step.
			gunBarrelScript[i].UpdateSeeker(shooter, targets[0]);// updateしない限りアクセスできんじゃねーか。
			gunReticleActive[i] = gunBarrelScript[i].isReticleActive;
			gunReticlePos[i] = gunBarrelScript[i].reticlePos;
		}
		return true;
	}

	/// <summary>
	/// Updates all pylon weapon seeker.
	/// </summary>
	/// <returns><c>true</c>, if pylon weapon seeker was updated, <c>false</c> otherwise.</returns>
	private bool UpdatePylonWeaponSeekerAll() {
		// Visits every spawned instance of every weapon slot. Only instances whose WeaponObject
		// reports IsSleeping get a seeker update. Launched rounds therefore keep the reticle
		// values from their last update.
		for (int i = 0; i < weapon.Length; i++) {
			for (int j = 0; j < weapon[i].usingWeaponInst.Length; j++) {
				GameObject weaponInst = weapon[i].usingWeaponInst[j];
				if (targets.Length <= 0) {
					continue;
				}
				if (weaponInst == null) {
					continue;
				}
				WeaponObject weaponObject = weaponInst.GetComponent<WeaponObject>();
				// Each non-null instance must carry a WeaponObject, because GetComponent is used
				// here without a null check.
				if (weaponObject.IsSleeping == true) {
					weaponObject.UpdateSeeker(shooter, targets[0]);
					weapon[i].usingWeaponReticleActive[j] = weaponObject.isReticleActive;
					weapon[i].usingWeaponReticlePos[j] = weaponObject.reticlePos;
				}
			}
		}
		return true;
	}
	/// <summary>
	/// Set by the achievement code after a GAU-22S pylon shot (GUW22Using) or a default gun burst
	/// (defaultGunUsing). Both are cleared at the start of each FixedUpdate.
	/// </summary>
	public bool GUW22Using = false;
	public bool defaultGunUsing = false;

	/// <summary>
	/// Raises the fixed update event.
	/// </summary>
	void FixedUpdate() {
		// The flags are cleared first, so UpdateAchivementTriggerHappy only sees both set if both
		// were raised since the last physics step.
		defaultGunUsing = false;
		GUW22Using = false;
		UpdateGunSeeker();
		UpdatePylonWeaponSeekerAll();
	}

	/// <summary>
	/// Fires the gun by tempShooter.
	/// </summary>
	/// <param name="tempShooter">Temporary shooter.</param>
	/// <param name="tempTarget">Temporary target.</param>
	/// <param name="tempWeaponData">Temporary weapon data.</param>
	public IEnumerator FireGun(GameObject tempShooter, GameObject tempTarget , WeaponData tempWeaponData) {
		// Copies the inspector value on the first call, or after tmpGunPyload was set back to -1.
		if(tmpGunPyload == -1) {
			tmpGunPyload = gunPyload;
		}

		// Ends without firing while the gate is closed, when there are no barrels, or when the
		// round count has reached zero.
		if (!intervalGun) {
			yield break;
		}

		if (gunBarrel.Length <= 0) {
			yield break;
		}

		if(tmpGunPyload <= 0) {
			yield break;
		}
		// The gate closes before the pods discharge, so another FireGun call in the same frame
		// stops at the gate check.
		intervalGun = false;
		// fire.
		for (int i = 0; i < gunBarrel.Length; i++) {
			if (gunBarrelScript[i] != null) {
				CoroutineManager.Start(gunBarrelScript[i].Discharge(tempShooter, tempTarget, tempWeaponData));
			}
		}
		// Subtracts one round per barrel, including barrels without a script. With 800 rounds and
		// 2 barrels, the first burst leaves 798.
		tmpGunPyload -= gunBarrel.Length;

		if(onFireGun != null) {
			// The first barrel's script stands for the whole gun in this callback, together with
			// the working round count.
			CoroutineManager.Start(onFireGun(this.gunBarrelScript[0], tmpGunPyload));
		}

		// The first barrel's reloadTime sets when the gate reopens, and delayTime sets when the
		// count is committed. For example, with reloadTime 0.1 and delayTime 0.5, the gun can fire
		// again after 0.1 s, and gunPyload and the achievement update follow 0.4 s later.
		yield return CoroutineManager.Start(WaitTime(gunBarrelScript[0].reloadTime, gameObject));
		// Unity's overloaded equality makes this true once the component has been destroyed during
		// the wait.
		if (this == null) {
			yield break;
		}
		intervalGun = true;
		yield return CoroutineManager.Start(WaitTime(gunBarrelScript [0].delayTime - gunBarrelScript [0].reloadTime, gameObject));
		if (this == null) {
			yield break;
		}
		// Only now does the public count catch up. Bursts fired during the wait are committed by
		// their own coroutines.
		gunPyload = tmpGunPyload;
		UpdateGunAchievement(tempShooter);
	}

	/// <summary>
	/// Suppulies the gun.
	/// </summary>
	/// <param name="pyload">弾数</param>
	public void SuppulyGun(int pyload) {
		// Sets both counts, so the next FireGun call uses the new value without lazy
		// initialisation.
		tmpGunPyload = pyload;
		gunPyload = pyload;
	}

	/// <summary>
	/// Discharges the counter measure.
	/// 招かれざる客用
	/// </summary>
	public IEnumerator DischargeCounterMeasure() {
		// Used for the player's own countermeasure. It sets the mission flag, then fires with this
		// object as shooter and with a null target and null weapon data.
		this.achievementFlagsInOneMission.counterMeasureUsed = true;
		yield return CoroutineManager.Start(DischargeCounterMeasure(gameObject, null, null)) ;
	}

	/// <summary>
	/// Discharges the counter measure.
	/// 敵機用
	/// </summary>
	/// <param name="tempShooter">Temporary shooter.</param>
	/// <param name="tempTarget">Temporary target.</param>
	/// <param name="tempWeapon">Temporary weapon.</param>
	public IEnumerator DischargeCounterMeasure(GameObject tempShooter, GameObject tempTarget, WeaponData tempWeapon) {
		// When not ready, no release happens and the call only waits one fixed step. The flag
		// stays false for counterMeasureInterval seconds after a release.
		if (isReadyCounterMeasure) {
			isReadyCounterMeasure = false;
			for (int i = 0; i < counterMeasure.Length; i++) {
				if (counterMeasure[i] != null) {
					// Every non-null countermeasure needs a WeaponObject. Each release starts on
					// its own and is not awaited.
					CoroutineManager.Start(counterMeasure[i].GetComponent<WeaponObject>().Discharge(tempShooter, tempTarget, tempWeapon));
				}
			}
			yield return CoroutineManager.Start(WaitTime(counterMeasureInterval, gameObject));
			if (this == null) {
				yield break;
			}
			isReadyCounterMeasure = true;
		}
		// Both branches end on a fixed-update wait, so callers that yield on this routine always
		// resume on a physics step.
		yield return new WaitForFixedUpdate();
	}

	/// <summary>
	/// Deletes the pylon payload.
	/// </summary>
	/// <returns><c>true</c>, if pylon payload was deleted, <c>false</c> otherwise.</returns>
	/// <param name="label">Label.</param>
	protected bool DeletePylonPayload(ref Weapon label)
	{
		// The inner pass repeats once per WeaponData entry. Each live instance is detached from
		// its pylon before Destroy, and its counter is set to 1 so firing code treats the slot as
		// not ready. The array itself is not cleared, because ChargeAllSpot replaces it.
		for (int i = 0; i < label.weaponData.Length; i++) {
			for (int j = 0; j < label.usingWeaponInst.Length; j++) {
				if (label.usingWeaponInst [j] == null) {
					continue;
				} else {
					label.usingWeaponInst [j].transform.SetParent (null);
					Destroy (label.usingWeaponInst [j]);
					label.usingPylonReloadTimeDownCounter [j] = 1;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Charges all spot.
	/// </summary>
	/// <returns><c>true</c>, if all spot was charged, <c>false</c> otherwise.</returns>
	/// <param name="weaponID">Weapon I.</param>
	/// <param name="label">Label.</param>

	bool ChargeAllSpot(int weaponID, float ratio, ref Weapon label, GameObject objectName)
	{
		// Only the WeaponData entry whose name prefab equals objectName is loaded. Every other
		// entry returns false and leaves label untouched.
		WeaponData data = label.weaponData [weaponID];
		//null check.
		if (objectName == null) {
			return false;
		}
		if (data.name == null) {
			return false;
		}
		if (objectName != data.name) {
			return false;
		}

		// Marks this entry as the slot's active weapon, which SupplyPylon and the firing code read
		// later.
		label.usingWeaponID = weaponID;
		// Adds ceil(ratio × payload) to the current count and clamps the result to 0..payload.
		// With payload 8, ratio 0.5 and 2 left, the count becomes 6. With ratio 1 it always fills
		// to 8.
		label.usingRemaining = Mathf.Clamp(label.usingRemaining + (int)Mathf.Ceil(ratio * (float)data.payload), 0, data.payload);

		// Every per-pylon array is rebuilt to spotNumber.Length, so index i in each one means the
		// pylon pylonList[spotNumber[i]].
		label.usingWeaponInst = new GameObject[data.spotNumber.Length];
		label.usingPylonReloadTimeDownCounter = new float[data.spotNumber.Length];
		label.usingWeaponReticleActive = new bool[data.spotNumber.Length];
		label.usingWeaponReticlePos = new Vector3[data.spotNumber.Length];
		// The new routine array starts empty. SupplyPylon has already stopped the old routines
		// before this point.
		label.reloadRoutines = new IEnumerator[data.spotNumber.Length];
		for (int i = 0; i < data.spotNumber.Length; i++) {
			// Spawns from the prefab's pool at the pylon's pose, then parents the instance so it
			// rides with the aircraft.
			label.usingWeaponInst[i] = data.name.GetComponent<WeaponObject>().InstantiateInPool(pylonList[data.spotNumber[i]].transform.position, pylonList[data.spotNumber[i]].transform.rotation);
			label.usingWeaponInst[i].transform.parent = pylonList[data.spotNumber[i]].transform;
			// Layer choice depends on whether this aircraft has a PlayerController.
			label.usingWeaponInst[i].GetComponent<ObjectBehaviour> ().LayerSetting (GetComponent<PlayerController> () != null);
			
			// A counter of 0 marks the freshly mounted round as ready to fire.
			label.usingPylonReloadTimeDownCounter[i] = 0;
		}
		return true;
	}

	/// <summary>
	/// Supplies the pylon. ハードポイントに対する弾薬供給
	/// </summary>
	/// <param name="weaponLabel">Weapon label.</param>
	/// <param name="objectName">Object name.</param>
	public void SupplyPylon(int weaponLabel, GameObject objectName, float ratio = 1f)
	{
		//現在使用中の武器を解除
		weapon[weaponLabel].usingWeaponID = -1;
		//全てのパイロンを非表示てかぜーんぶ見えなくなっちゃえ！！！
		for (int i = 0; i < pylonList.Length; i++)
		{
			// Hides every pylon on the aircraft, not only this slot's pylons. The loop at the end
			// shows the pylons of each loaded slot again.
			HidePylon(i);
		}
		//リロードルーティン破棄
		Weapon label = weapon[weaponLabel];
		// reloadRoutines is null until the slot has been charged once.
		if (label.reloadRoutines != null) {
			foreach (IEnumerator routine in label.reloadRoutines) {
				if (routine != null) {
					// Stopping the reload routines first keeps a running ReloadPylon from
					// respawning a round after the instances are deleted and the arrays replaced.
					CoroutineManager.Stop (routine);
				}
			}
		}
		// The slot was reset to -1 above, so if no WeaponData matches objectName, the slot stays
		// unloaded and its pylons stay hidden.
		DeletePylonPayload (ref label);
		//選択武器種のすべてのパイロンチャージ
		for (int j = 0; j < label.weaponData.Length; j++) {
			ChargeAllSpot (j, ratio ,ref label, objectName);
		}

		//現在使用中の兵装のみパイロンを表示
		for (int i = 0; i < weapon.Length; i++) {
			// Unloaded slots have no active WeaponData to index, so they are skipped.
			if (weapon[i].usingWeaponID == -1) {
				continue;
			}

			for (int j = 0; j < weapon[i].weaponData[weapon[i].usingWeaponID].spotNumber.Length; j++) {
				//現在使用している弾種のパイロンを現す
				ShowPylon(weapon[i].weaponData[weapon[i].usingWeaponID].spotNumber[j]);
			}
		}
	}

	/// <summary>
	/// Hides the pylon. パイロンを見えなくする
	/// </summary>
	/// <param name="pylonID">Pylon I.</param>
	void HidePylon(int pylonID)
	{
		MeshRenderer[] meshs;
		// The search includes child objects, so mounted weapon instances parented to the pylon are
		// hidden with it.
		meshs = pylonList[pylonID].GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer mesh in meshs)
		{
			mesh.enabled = false;
		}
	}

	/// <summary>
	/// Shows the pylon. パイロンを見えるようにする
	/// </summary>
	/// <param name="pylonID">Pylon I.</param>
	void ShowPylon(int pylonID)
	{
		MeshRenderer[] meshs;
		// This mirrors HidePylon, enabling every renderer under the pylon, mounted rounds
		// included.
		meshs = pylonList[pylonID].GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer mesh in meshs)
		{
			mesh.enabled = true;
		}
	}

	/// <summary>
	/// パイロンライフルを生成するまでの時間を制御する。cool timeとかreload立ってきとーっち
	/// </summary>
	
	public IEnumerator ReloadPylon(int weaponLabel,int pylonNumber,float time)
	{
		// Started by DischargeWeaponSequence with the counter already at 1. The pylon becomes
		// ready again when the counter reaches 0.
		Weapon label = weapon[weaponLabel];
		if (label.usingWeaponID == -1) {
			Debug.LogError("usingWeaponID == -1");
			yield break;
		}
		WeaponData data = label.weaponData [label.usingWeaponID];
		// usingRemaining also counts rounds already hanging on pylons. With 4 pylons and 4 rounds,
		// firing one leaves 3 ≤ 3, so this pylon gets no new round and its counter stays at 1.
		if (label.usingRemaining <= (data.spotNumber.Length-1)) {
			Debug.LogWarning("label.usingRemaining:" + label.usingRemaining + " , data.spotNumber.Length - 1:" + (data.spotNumber.Length - 1));
			//弾数が0の場合
			yield break;
		}
		// A zero or negative time makes the pylon ready at once and avoids dividing by time below.
		if (time <= 0) {
			label.usingPylonReloadTimeDownCounter [pylonNumber] = 0;
		}
		while (label.usingPylonReloadTimeDownCounter[pylonNumber] > 0) {
			// The countdown only runs when this object's layer matches the scene mode. Outside
			// event scenes the object must not be on the event layer, and inside them it must be.
			// Otherwise the countdown pauses.
			if (!Common.EventSceneMode && this.gameObject.layer != Common.EventLayerID || Common.EventSceneMode && this.gameObject.layer == Common.EventLayerID) {
				// Removes deltaTime/time per fixed step, so the counter runs from 1 to 0 in about
				// time seconds. For example, time 2 and deltaTime 0.02 give 0.01 per step, or
				// about 100 steps.
				label.usingPylonReloadTimeDownCounter [pylonNumber] -= Time.deltaTime / time;
				label.usingPylonReloadTimeDownCounter[pylonNumber] = Mathf.Clamp(label.usingPylonReloadTimeDownCounter[pylonNumber], 0 , 1);
			}
			yield return new WaitForFixedUpdate();
			if (this == null) {
				Debug.LogWarning("this is null. break."); //Update報酬経由でnullになった場合抜けれなくなる
				yield break;
			}
		}
		//ディスポーザブルオブジェクトのみ実行
		if (!data.name.GetComponent<WeaponObject>().IsDisposable)  {
			yield break;
		}
		// Only disposable weapons reach this point. They get a fresh pooled round on the same
		// pylon as at charge time.
		label.usingWeaponInst [pylonNumber] = data.name.GetComponent<WeaponObject>().InstantiateInPool(pylonList[data.spotNumber[pylonNumber]].transform.position, pylonList[data.spotNumber[pylonNumber]].transform.rotation) ;
		label.usingWeaponInst [pylonNumber].transform.parent = pylonList [data.spotNumber [pylonNumber]].transform;
		label.usingWeaponInst [pylonNumber].GetComponent<ObjectBehaviour> ().LayerSetting (GetComponent<PlayerController> () != null);
	}

	/// <summary>
	/// 基本発射ボタンによってパイロンライフルを発射するための設定を行う。
	/// </summary>
	/// <param name="weaponLabel">武器ラベル</param>
	protected bool DischargeWeaponDefault(int weaponLabel, Weapon label, WeaponData data, GameObject[] tempTargets)
	{
		// The dischargeCount that DischargeWeaponSequence raises is not used further here.
		int counter = 0;
		
		for (int i = 0; i < label.usingPylonReloadTimeDownCounter.Length; i++) {
			if (label.usingWeaponInst[i] == null) {
				continue;
			}
			// Fires the first slot that has an instance and a counter at or below zero, aimed at
			// tempTargets[0]. It fires at most one round per call.
			if (label.usingPylonReloadTimeDownCounter[i] <= 0) {
				//使用武器種対応パイロンが全て0の場合パイロンメモリー0を使用する
				DischargeWeaponSequence(weaponLabel, label, data, tempTargets[0], i, ref counter);
				break;
			}
		}
		return true;
	}
	/// <summary>
	/// 基本発射ボタンによってパイロンライフルを掃射するための設定を行う。
	/// </summary>
	/// <param name="weaponLabel">武器ラベル</param>
	protected bool DischargeWeaponFusillading(int weaponLabel, Weapon label, WeaponData data, GameObject[] tempTargets) {
		// Fires every ready slot in one call, all aimed at tempTargets[0].
		int counter = 0;
		for (int i = 0; i < label.usingPylonReloadTimeDownCounter.Length; i++) {
			if (label.usingWeaponInst [i] == null) {
				continue;
			}
			if (label.usingPylonReloadTimeDownCounter[i] <= 0) {
				//使用武器種対応パイロンが全て0の場合パイロンメモリー0を使用する
				DischargeWeaponSequence(weaponLabel, label, data, tempTargets[0], i, ref counter);
			}
		}
		return true;
	}
	/// <summary>
	/// DischargeWeaponMultiLock
	/// 基本発射ボタンによってパイロンライフルを誘導するための設定を行う。ターゲット数とミサイル数は合致している=弾は存在するということが前提条件
	/// </summary>
	/// <returns><c>true</c>, if weapon multi lock was discharged, <c>false</c> otherwise.</returns>
	/// <param name="weaponLabel">Weapon label.</param>
	/// <param name="label">Label.</param>
	/// <param name="data">Data.</param>
	/// <param name="tempTargets">Temp targets.</param>
	protected bool DischargeWeaponMultiLock(int weaponLabel, Weapon label, WeaponData data, GameObject[] tempTargets)
	{
		//発射数
		int counter = 0;
		//ターゲット左ソート
		int[] sortIndex = WeaponSort(tempTargets, label);
		//ミサイル左ソート
		GameObject[] sortTargets = TargetSort(tempTargets);
		// sortIndex lists ready pylon slots from left to right, and sortTargets lists targets from
		// left to right. Position i pairs the i-th pylon with the i-th target.
		for (int i = 0; i < label.usingWeaponInst.Length; i++) {
			if (sortIndex [i] != -1) {
				//使用武器種対応パイロンが参照可能な場合参照先メモリーを使用する
				if (i >= sortTargets.Length) {
					continue;
				}
				if (label.usingWeaponInst [sortIndex [i]] == null) {
					Debug.LogWarning ("SortIndex[" + i + "] is null.弾頭がないのでスキップします");
					continue;
				}
				if (sortTargets [i] == null) {
					Debug.LogWarning ("sortTargets[" + i + "] is null.ターゲットがいないのでスキップします.");
					continue;
				}
				// counter is passed by reference, so the fallback branch below can see whether
				// anything has fired yet.
				DischargeWeaponSequence (weaponLabel, label, data, sortTargets [i], sortIndex [i], ref counter);	
			} else if (counter == 0 && label.usingPylonReloadTimeDownCounter [i] <= 0) {
				//全て0の場合パイロンメモリー0を使用する。発射できる弾がない場合はスキップ
				if (label.usingWeaponInst [i] == null) {
					Debug.LogWarning ("usingWeaponInst[" + i + "] is null:弾頭オブジェクトが見つかりません");
					continue;
				}
				// If nothing was paired, the first ready slot fires without a target and the loop
				// stops.
				DischargeWeaponSequence (weaponLabel, label, data, null, i, ref counter);	
				break;
			}
		}
		return true;
	}

	/// <summary>
	/// ハードポイントのソート(ターゲット数が多いが、FOXが同時に存在することを想定していないため、指定数のみソートしてほかはスキップ)
	/// </summary>
	/// <param name="tempTargets">Temp targets.</param>
	/// <param name="label">Label.</param>
	private int[] WeaponSort(GameObject[] tempTargets, Weapon label) {
		// Entries are indexes into usingWeaponInst, ordered by the local x of their pylons. Unused
		// entries stay -1.
		int[] sortIndex = new int[label.usingWeaponInst.Length]; //ハードポイントのソート結果
		for (int i = 0; i < sortIndex.Length; i++) {
			sortIndex [i] = -1; //一旦リセット
		}

		// A slot with no instances returns an empty array.
		if(label.usingWeaponInst.Length == 0) {
			//弾を一発も装填しない機体は登録しない。
			return sortIndex;
		}
		
		// counter doubles as the index of the next target. A pylon slot is only taken while
		// tempTargets[counter] is non-null.
		int counter = 0; //ソートしたハードポイント数
		// ターゲット(弾)の数だけ繰り返し(predictTargets.Length)
		for(int i = 0; i < label.usingWeaponInst.Length; i++) {
			// The same target index is checked again for each later slot, so after the first null
			// target no further pylon is sorted. With two targets followed by nulls and four ready
			// pylons, only the first two ready slots are inserted.
			if (tempTargets [counter] == null) {
				continue;
			}
			// Slots that are still reloading are never placed in the order.
			if (label.usingPylonReloadTimeDownCounter [i] > 0) {
				continue;
			}
			counter++;
			
			//使用武器種対応パイロンが全て0の場合パイロンメモリー0を使用する
			for (int j = 0; j < sortIndex.Length; j++) {
				// Insertion step: the new slot fills the first empty entry, or goes before the
				// first entry whose pylon lies further right. For example, [2(x=1), -1, …] plus
				// slot 0 at x=-1 gives [0, 2, -1, …].
				if (sortIndex [j] == -1) {
					sortIndex [j] = i;
					break;
				} else if (this.transform.InverseTransformPoint (pylonList [label.weaponData [label.usingWeaponID].spotNumber [i]].transform.position).x <
				           this.transform.InverseTransformPoint (pylonList [label.weaponData [label.usingWeaponID].spotNumber [sortIndex [j]]].transform.position).x) {
					//sortIndex配列数までループ
					for (int k = sortIndex.Length - 1; k >= (j + 1); k--) {
						//１つ上のハードポイントの情報を押し出す90→60→40→30 ハードポイント番号90を格納する場合　90の情報を押し出す
						sortIndex [k] = sortIndex [k - 1];
					}
					//空いた箇所に情報を入れる
					sortIndex [j] = i;
					// The shift from the end drops the last entry. That entry is still -1 while
					// fewer slots are sorted than the array holds.
					break;
				} else {
					//何もせず次のループへ
					Debug.Log ("sortIndex[" + j + "] keep.");
				}
			}
			// Stops once each target has a pylon.
			if (counter == tempTargets.Length) {
				break;
			}
		}
		return sortIndex;
	}

	/// <summary>
	/// ターゲット数並びソート
	/// </summary>
	/// <returns>The sort.</returns>
	/// <param name="tempTargets">Temp targets.</param>
	private GameObject[] TargetSort(GameObject[] tempTargets) {
		GameObject[] sortTargets = null; //ターゲット配列のソート結果
		//ターゲットが存在しない場合落とす
		if (tempTargets.Length <= 0) {
			Debug.LogWarning ("tempTargets is 0");
			// Returns null rather than an empty array when no targets are given.
			return sortTargets;
		}
		//ターゲットを降順ソートに変更
		sortTargets = (from array in tempTargets
		               where array != null
		               select array.gameObject).OrderBy(t => {
			//自機視点から見てのターゲットへのx位置
			float x = this.transform.InverseTransformPoint (t.transform.position).x;
			//x位置でソート
			return x;
		}).ToArray ();
		return sortTargets;
	}

	/// <summary>
	/// WepaonObjを用いたDischargeWeapon処理
	/// </summary>
	/// <returns><c>true</c>, if weapon sequence was discharged, <c>false</c> otherwise.</returns>
	/// <param name="weaponLabel">Weapon label.</param>
	/// <param name="label">Label.</param>
	/// <param name="data">Data.</param>
	/// <param name="sortTarget">Sort target.</param>
	/// <param name="sortIndex">Sort index.</param>
	/// <param name="dischargeCount">Counter.</param>
	protected bool DischargeWeaponSequence(int weaponLabel, Weapon label, WeaponData data, GameObject sortTarget , int sortIndex, ref int dischargeCount) {

		// The instance at sortIndex must exist. The three callers check this before calling.
		WeaponObject weaponInstScript = label.usingWeaponInst [sortIndex].GetComponent<WeaponObject> ();

		// Marks the pylon as not ready and counts the round as spent before either coroutine
		// starts, so a second call in the same frame skips this pylon.
		label.usingPylonReloadTimeDownCounter [sortIndex] = 1;
		label.usingRemaining--;
		//リロードルーティンのリロード時間はweaponsオブジェクトに依存する。
		label.reloadRoutines[sortIndex] = ReloadPylon(weaponLabel, sortIndex, weaponInstScript.reloadTime);
		CoroutineManager.Start(label.reloadRoutines[sortIndex]);
		//使用ハードポイント番号と使用メモリー番号の整理を行ったのちDischarge関数実行
		CoroutineManager.Start (DischargeWeaponRoutine (weaponLabel, label, data, sortTarget, sortIndex, dischargeCount));
		dischargeCount++;

		return true;
	}

	/// <summary>
	/// FCSで設定したパラメータによって兵装を直接発射
	/// </summary>
	/// <param name="tempShooter">射出主</param>
	/// <param name="tempTargets">目標</param>
	/// <param name="weaponLabel">兵装番号</param>
	/// <param name="unLimited">TrueにするとFCS経由でリロードタイムを無効化可能</param>
	public void DischargeWeapon(GameObject tempShooter, GameObject[] tempTargets, int weaponLabel, bool unLimited = false) {
		// Pads the array with nulls, or truncates it, to Common.MaxLockOnTarget entries, so the
		// routines can index tempTargets[0]. Only this method's copy of the reference is resized.
		Array.Resize (ref tempTargets, Common.MaxLockOnTarget);

		//武器情報読み込み
		Weapon label = weapon [weaponLabel];
		//登録武器情報読み込み
		if (label.usingWeaponID == -1) {
			return;
		}

		//登録武器情報をロードオブジェクトデータに格納
		WeaponData data = label.weaponData [label.usingWeaponID];
		// The lock mode is read from the prefab's WeaponObject, not from the mounted instance.
		switch (data.name.GetComponent<WeaponObject> ().lockMode) {
		case WeaponObject.LockModeEnum.DEFAULT:
			//基本ボタンによるFCS制御
			DischargeWeaponDefault (weaponLabel, label, data, tempTargets);
			break;
		case WeaponObject.LockModeEnum.FUSILLADING:
			//掃射モードによるFCS制御
			DischargeWeaponFusillading (weaponLabel, label, data, tempTargets);
			break;
		case WeaponObject.LockModeEnum.MULTILOCK:
			//複数ロックオンによるFCS制御
			DischargeWeaponMultiLock (weaponLabel, label, data, tempTargets);
			break;
		default:
			Debug.LogError ("LockModeEnum is wrong!");
			break;
		}
		if(onDischarge != null) {
			// The callback gets the prefab's WeaponObject and the count left after this call's
			// shots.
			CoroutineManager.Start(onDischarge(data.name.GetComponent<WeaponObject>(),label.usingRemaining));
		}
	}

	/// <summary>
	/// 実際パイロンライフルを発射するメソッド
	/// </summary>
	/// <returns>routineで動かす</returns>
	/// <param name="weaponLabel">弾種指定</param>
	private IEnumerator DischargeWeaponRoutine(int weaponLabel, Weapon label, WeaponData data, GameObject target , int index, int dischargeCount) {

		// The animator parameter name is built from the pylon number, so spot 3 sets "WeaponBay3".
		if (weaponAnimator != null) {
			//兵装庫アニメーション開始
			weaponAnimator.SetBool ("WeaponBay" + data.spotNumber [index], true);
		}

		//武器庫からスロットを出すまで時間。武器庫が同時開放するハードポイント数に依存する
		yield return CoroutineManager.Start(WaitTime(weaponBayOpenSpeed));
		// This wait and the 0.4 s wait below both apply to each launch on its own.
		if (this == null) {
			yield break;
		}

		//現在発射した弾頭ルーティンを取得
		//発射圧、リコイル等は弾頭に依存する
        if (label == null ) {
            yield break;
        }
		// Records the most recent round launched by this component.
		currentMissile = label.usingWeaponInst [index];
		//発射指示部分
		WeaponObject weaponInstScript = label.usingWeaponInst [index].GetComponent<WeaponObject> ();
		if(weaponInstScript.IsDisposable) {
			// Disposable rounds get their layer set again just before launch.
			weaponInstScript.LayerSetting ();
		}
		// The round starts with the aircraft's world velocity.
		weaponInstScript.initVelocity = GetWorldVelocity(transform);

		CoroutineManager.Start(weaponInstScript.Discharge(gameObject, target, data));

		//適当に待つ
		yield return CoroutineManager.Start(WaitTime(0.4f));
		if (this == null) {
			yield break;
		}

		//武器庫アニメーションを終了する
		if (weaponAnimator != null) {
			// Closes the bay after the short wait that follows the launch.
			weaponAnimator.SetBool ("WeaponBay" + data.spotNumber [index], false);
		}
		// The achievement check uses the shooter field, not the object passed to Discharge.
		UpdateUsePylonWeaponAchievement(this.shooter, target, weaponInstScript, data, label);
	}

	/// <summary>
	/// 実績データを読み込む
	/// </summary>
	/// <returns></returns>
	private bool LoadWeaponUseStatusFromServer() {
		//使用武器の実績解除獲得

		string achievementID = "UseCnt_AAM120";
		// Each call writes a server counter straight into the useCounterAccumulation field by
		// reference. Thirteen counters are read.
		Common.achievementManager.StatusGetInt(achievementID, ref this.useCounterAccumulation.AAM120);

		achievementID = "UseCnt_AAM9";
		Common.achievementManager.StatusGetInt(achievementID, ref this.useCounterAccumulation.AAM9);

		achievementID = "UseCnt_Rb163";
		Common.achievementManager.StatusGetInt(achievementID, ref this.useCounterAccumulation.Rb163);

		achievementID = "UseCnt_ATM65";
		Common.achievementManager.StatusGetInt(achievementID, ref this.useCounterAccumulation.ATM65);

		achievementID = "UseCnt_ARM88";
		Common.achievementManager.StatusGetInt(achievementID, ref this.useCounterAccumulation.ARM88);

		achievementID = "UseCnt_ASM2";
		Common.achievementManager.StatusGetInt(achievementID, ref this.useCounterAccumulation.ASM2);

		achievementID = "UseCnt_DWS49";
		Common.achievementManager.StatusGetInt(achievementID, ref this.useCounterAccumulation.DWS49);

		achievementID = "UseCnt_MK181";
		Common.achievementManager.StatusGetInt(achievementID, ref this.useCounterAccumulation.MK181);

		achievementID = "UseCnt_GAU22";
		Common.achievementManager.StatusGetInt(achievementID, ref this.useCounterAccumulation.GAU22);

		achievementID = "UseCnt_BK372";
		Common.achievementManager.StatusGetInt(achievementID, ref this.useCounterAccumulation.BK372);

		achievementID = "UseCnt_ARA72";
		Common.achievementManager.StatusGetInt(achievementID, ref this.useCounterAccumulation.ARA72);

		achievementID = "UseCnt_NM44";
		Common.achievementManager.StatusGetInt(achievementID, ref this.useCounterAccumulation.NM44);

		achievementID = "UseCnt_DefaultGun";
		Common.achievementManager.StatusGetInt(achievementID, ref this.useCounterAccumulation.DefaultGun);
		return true;
	}

	/// <summary>
	/// ハードポイント使用時の実績解除を行う。
	/// </summary>
	/// <param name="tempShooter">誰が使ったか</param>
	/// <param name="tempTarget">何にロックしてたか</param>
	/// <param name="weaponObj">憑いてるコンポーネント</param>
	/// <param name="data">憑いてるコンポーネント(FCSで保存可能しているライフル番号と同じ)</param>
	/// <param name="label">憑いてるコンポーネント(FCSの番号設定による)(impossible Null.(alreayiyemtoy))</param>
	private bool UpdateUsePylonWeaponAchievement(GameObject tempShooter, GameObject tempTarget, WeaponObject weaponObj, WeaponData data, Weapon label) {
		// Replays and non-player shooters never count toward achievements.
		if (Common.replayManager.IsPlaying) {
			return false;
		}
		if (tempShooter.GetComponent<PlayerController> () == null) {
			return false;
		}

		//何を発射したか
		string weaponUnitName = weaponObj.unitName;
		//誰が発射したか
		string ownerUnitName = data.name.name;
		Debug.Log ("Discharger:" + ownerUnitName + "  Discharged:"  + weaponUnitName + "WeaponLabel:" + label); 
		// The case is chosen by the prefab's GameObject name. Guided weapons count only when a
		// target was passed, while Mk181, GAU-22S, BK-372 and ARA-72 count on every launch.
		switch (ownerUnitName) {
		case "AAM-120":
			if (tempTarget != null) {
				// usedCountInOneMission feeds the UseAllStation check at the end.
				label.usedCountInOneMission++;
				Common.achievementManager.StatusIncrementInt("UseCnt_AAM120");
			}
			break;
		case "AAM-9":
			if (tempTarget != null) {
				label.usedCountInOneMission++;
				Common.achievementManager.StatusIncrementInt("UseCnt_AAM9");
			}
			break;
		case "Rb_163":
			if (tempTarget != null) {
				label.usedCountInOneMission++;
				Common.achievementManager.StatusIncrementInt("UseCnt_Rb163");
			}
			break;
		case "ATM-65":
			if (tempTarget != null) {
				label.usedCountInOneMission++;
				Common.achievementManager.StatusIncrementInt("UseCnt_ATM65");
			}
			break;
		case "ARM-88":
			if (tempTarget != null) {
				label.usedCountInOneMission++;
				Common.achievementManager.StatusIncrementInt("UseCnt_ARM88");
			}
			break;
		case "ASM-2":
			if (tempTarget != null) {
				label.usedCountInOneMission++;
				Common.achievementManager.StatusIncrementInt("UseCnt_ASM2");
			}
			break;
		case "DWS-49":
			if (tempTarget != null) {
				label.usedCountInOneMission++;
				Common.achievementManager.StatusIncrementInt("UseCnt_DWS49");
			}
			break;
		case "Mk181":
			label.usedCountInOneMission++;
			Common.achievementManager.StatusIncrementInt("UseCnt_MK181");
			break;
		case "GAU-22S":
			label.usedCountInOneMission++;
			Common.achievementManager.StatusIncrementInt("UseCnt_GAU22");
			// Together with defaultGunUsing, this drives the same-step gun achievement.
			GUW22Using = true;
			break;
		case "BK-372":
			label.usedCountInOneMission++;
			Common.achievementManager.StatusIncrementInt("UseCnt_BK372");
			break;
		case "ARA-72":
			label.usedCountInOneMission++;
			Common.achievementManager.StatusIncrementInt("UseCnt_ARA72");
			break;
		case "NM-44":
			if (tempTarget != null) {
				label.usedCountInOneMission++;
				Common.achievementManager.StatusIncrementInt("UseCnt_NM44");
			}
			break;
		default:
			Debug.LogWarning("Discharger:" + ownerUnitName + "  Discharged:" + weaponUnitName + " は実績登録外の武装です"); 
			break;
		}

		switch (weaponObj.guidanceType) {
		case Common.GuidanceTypeEnum.GPS:
			break;
		case Common.GuidanceTypeEnum.IR:
			break;
		case Common.GuidanceTypeEnum.MULTI:
			break;
		case Common.GuidanceTypeEnum.OPTICS:
			break;
		case Common.GuidanceTypeEnum.RADAR:
			break;
		}

		switch (weaponObj.weaponType) {
		case WeaponObject.WeaponType.Bomb:
			break;
		case WeaponObject.WeaponType.GunBullet:
			break;
		case WeaponObject.WeaponType.Missile:
			break;
		case WeaponObject.WeaponType.Other:
			break;
		case WeaponObject.WeaponType.RocketBomb:
			break;
		case WeaponObject.WeaponType.BombDispenser:
			break;
		}
		// Counters are reloaded after the increment above, so each unlock test below sees the
		// latest totals. Unlocks are requested again on every counted shot once their condition
		// holds.
		LoadWeaponUseStatusFromServer();
		string achievementID = "UseALLBomb";
		Debug.Log("MK181Use:" + useCounterAccumulation.MK181 + "DWS49use:" + useCounterAccumulation.DWS49);
		if (0 < useCounterAccumulation.MK181 && 0 < useCounterAccumulation.DWS49 ) {
			Common.achievementManager.UnlockAchievement(achievementID);
		}
		
		achievementID = "UseALLMissile";
		if (0 < useCounterAccumulation.AAM120 && 0 < useCounterAccumulation.AAM9 && 0 < useCounterAccumulation.ARM88 && 0 < useCounterAccumulation.ASM2 && 0 < useCounterAccumulation.ATM65 && 0 < useCounterAccumulation.Rb163) {
			Common.achievementManager.UnlockAchievement(achievementID);
		}

		achievementID = "UseALLRocketBomb";
		if (0 < this.useCounterAccumulation.ARA72) {
			Common.achievementManager.UnlockAchievement(achievementID);
		}

		achievementID = "UseALLGun";
		if (0 < this.useCounterAccumulation.GAU22 && 0 < this.useCounterAccumulation.BK372 && 0 < this.useCounterAccumulation.DefaultGun) {
			Common.achievementManager.UnlockAchievement(achievementID);
		}

		achievementID = "UseALLSubWeapon";
		if (0 < useCounterAccumulation.AAM120 && 0 < useCounterAccumulation.AAM9 && 0 < useCounterAccumulation.ARA72 && 0 < useCounterAccumulation.ARM88 && 0 < useCounterAccumulation.ASM2 && 0 < useCounterAccumulation.ATM65 && 0 < useCounterAccumulation.BK372 && 0 < useCounterAccumulation.DWS49) {
			Common.achievementManager.UnlockAchievement(achievementID);
		}

		achievementID = "UseFOX1All";
		if (0 < this.useCounterAccumulation.Rb163) {
			Common.achievementManager.UnlockAchievement(achievementID);
		}


		achievementID = "UseFOX2All";
		if (0 < this.useCounterAccumulation.NM44 && 0 < this.useCounterAccumulation.AAM9) {
			Common.achievementManager.UnlockAchievement(achievementID);
		}

		achievementID = "UseFOX3All";
		if (0 < this.useCounterAccumulation.AAM120 && 0 < this.useCounterAccumulation.ARM88) {
			Common.achievementManager.UnlockAchievement(achievementID);
		}

		UpdateAchievementAllWeaponUsedInOneMission(this.shooter, this.weapon);
		return true;
	}

	/// <summary>
	/// Updates the achievement all weapon used in m_ one mission.
	/// </summary>
	/// <returns><c>true</c>, if achievement all weapon used in m_ one mission was updated, <c>false</c> otherwise.</returns>
	/// <param name="tempShooter">Temp shooter.</param>
	private bool UpdateAchievementAllWeaponUsedInOneMission(GameObject tempShooter, Weapon[] weaponArray) {
		if (Common.replayManager.IsPlaying) {
			return false;
		}
		if (tempShooter.GetComponent<PlayerController> () == null) {
			return false;
		}
		//一度も武器を積み替えしなかった場合も実績解除する。初期弾の積み替えも「持っている」状態であることからスルー
		for(int i = 0; i < weaponArray.Length; i++) {
			if (weaponArray[i].usingWeaponID < 0) {
				return false;
			}
			if(weaponArray[i].usedCountInOneMission < 1) {
				return false;
			}
		}
		Common.achievementManager.UnlockAchievement("UseAllStation");
		return true;
		
	}

	/// <summary>
	/// 同時トリガーハッピー判定Sub.
	/// GUW-22とM61Vulcanのトリガーを同時に引いたことを確認する
	/// </summary>
	/// <returns><c>true</c>, if triger happy was updated, <c>false</c> otherwise.</returns>
	private bool UpdateAchivementTriggerHappy() {
		// Both flags are cleared each FixedUpdate, so both guns must have reported since the last
		// physics step.
		if (GUW22Using && defaultGunUsing) {
			string achievementID = "UseGunSameTime";
			Common.achievementManager.UnlockAchievement (achievementID);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Updates the gun achievement.
	/// </summary>
	/// <returns><c>true</c>, if gun achievement was updated, <c>false</c> otherwise.</returns>
	/// <param name="tempShooter">Temp shooter.</param>
	protected bool UpdateGunAchievement(GameObject tempShooter) {
		if (Common.replayManager.IsPlaying) {
			return false;
		}
		if (tempShooter.GetComponent<PlayerController> () == null) {
			return false;
		}

		// Runs once per burst, after delayTime, not once per round.
		string achievementID = "UseCnt_DefaultGun";
		Common.achievementManager.StatusIncrementInt(achievementID);

		// Reloads the counters so UseALLGun sees this burst's increment.
		LoadWeaponUseStatusFromServer ();
		achievementID = "UseALLGun";
		if (0 < this.useCounterAccumulation.GAU22 && 0 < this.useCounterAccumulation.BK372 && 0 < this.useCounterAccumulation.DefaultGun) {
			Common.achievementManager.UnlockAchievement(achievementID);
		}
		this.defaultGunUsing = true;

		this.UpdateAchivementTriggerHappy ();


		// gunPyload was just committed by FireGun, so a zero or negative value means the gun is
		// out of rounds.
		if (this.gunPyload <= 0) {
			string key = "GunBullet0";
			Debug.LogWarning ("機銃を撃ち尽くした");
			Common.achievementManager.UnlockAchievement(key);
		}
		return true;
	}

	/// <summary>
	/// Local copy of the per-weapon use counters. Only LoadWeaponUseStatusFromServer writes it, and
	/// the unlock tests read it.
	/// </summary>
	private struct WeaponUseCounter {
		public int DefaultGun;
		public int AAM120;
		public int AAM9;
		public int Rb163;
		public int ATM65;
		public int ARM88;
		public int ASM2;
		public int DWS49;
		public int MK181;
		public int GAU22;
		public int BK372;
		public int ARA72;
		public int NM44;
	}

	private WeaponUseCounter useCounterAccumulation = new WeaponUseCounter();

	/// <summary>
	/// Both callbacks return IEnumerator so this class can start them as coroutines. Each receives
	/// a WeaponObject and a remaining round count.
	/// </summary>
	public delegate IEnumerator OnFireGun(WeaponObject weapon, int pyload);
	public OnFireGun onFireGun;
	public delegate IEnumerator OnDischarge(WeaponObject weapon, int pyload);
	public OnDischarge onDischarge;
}
