/*
 * Sets up aircraft units and handles their destruction. Awake runs the shared setting steps in a
 * fixed order, with the aircraft defaults applied before DynamicObjectSetting. DestroyAction runs
 * only once, then starts the effects and removes the object after destroyTime seconds.
 */
using UnityEngine;

/// <summary>
/// 航空機オブジェクト種別を定義 ver0.3.1
/// </summary>
public abstract class AirObject : DynamicObject {

	protected AirObject() {
	}

	void Awake() {
		CommonSetting();
		ObjectBehaviourSetting();
		AirObjectSetting();
		DynamicObjectSetting();
	}

	/// <summary>
	/// 航空機共通
	/// ver0.4.0
	/// </summary>
	public void AirObjectSetting() {
		LayerSetting(this.GetComponent<PlayerController>());
		// Only a DEFAULT type is replaced, so a type that was already set is kept.
		if (unitType == Common.UnitTypeEnum.DEFAULT) {
			unitType = Common.UnitTypeEnum.AIR;
		}
		if (hudIcon == null) {
			hudIcon = Common.HUDIconAirInst;
		}
		if (hudIconLocked == null) {
			hudIconLocked = Common.HUDIconAirLockedInst;
		}
		// This overwrites any earlier value, so fire and smoke last 18 seconds.
		destroyTime = 8;
	}

	/// <summary>
	/// 機体破壊時処理
	/// ver0.4.0
	/// </summary>
	override public void DestroyAction() {
		// The flag stops a repeat call from running the effects and removal again.
		if (!_isDestroyed) {
			_isDestroyed = true;
			hp = 0;
			BroadcastMessage("DestroyAction", SendMessageOptions.DontRequireReceiver);

			if (Common.objectList) {
				Common.objectList.RemoveUnitList(this);
			}
			Object.Destroy(radarIconInst);
			//破壊時エフェクト
			CoroutineManager.Start(EmitExplosion(transform.position, 15, 2, 0));
			CoroutineManager.Start(EmitFire(transform.position, transform, 15, 0, destroyTime + 10));
			CoroutineManager.Start(EmitSmoke(transform.position, transform, 40, 0, destroyTime + 10));
			// The last explosion starts FieldScale seconds before the object is destroyed.
			CoroutineManager.Start(EmitExplosion(transform.position, 10, 2, destroyTime - FieldScale));
			Object.Destroy(this.gameObject, destroyTime);
		}
	}
}
