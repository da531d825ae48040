/*
 * Abstract base for smoke effects that can follow a source transform; Awake runs the shared setup
 * chain down to this level's empty setting, and subclasses supply Make.
 */
using UnityEngine;

// 煙オブジェクト
public abstract class SmokeObject : EffectObject
{
	public Transform unitTransform; // 発生元
	public float size = 10; // 大きさ
	public float time = 2; // 発生時間
	public AudioClip smokeSE; // 煙が出ている時の効果音
	
	protected GameObject smokeSEMaker; // 効果音生成元

	// 発生
	public abstract void Make();
	
	void Awake() {
		this.CommonSetting();
		this.ObjectBehaviourSetting();
		this.EffectObjectSetting();
		this.SmokeObjectSetting();
	}
	
	// 設定
	public void SmokeObjectSetting() {
	}
}
