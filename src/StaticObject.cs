/*
 * Base for fixed scenery: Awake flags the object static, picks its layer by whether a
 * PlayerController is attached, and marks it a large unit.
 */
using UnityEngine;

// 静的オブジェクト
public abstract class StaticObject : ObjectBehaviour
{
	void Awake() {
		this.CommonSetting();
		this.StaticObjectSetting();
	}

	// 静的オブジェクトの設定
	public void StaticObjectSetting() {
		// プレイヤーから見て静的オブジェクトになる
		this.gameObject.isStatic = true;

		// プレイヤーがついているかどうかでレイヤーを設定
		this.LayerSetting((GetComponent<PlayerController>() != null));

		this.isLargeUnit = true;
	}
}
