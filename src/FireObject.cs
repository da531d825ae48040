/*
 * Abstract base for fire effects that can follow a source transform; Awake runs the shared setup
 * chain down to this level's empty setting, and subclasses supply Make.
 */
using UnityEngine;

// 炎オブジェクト
public abstract class FireObject : EffectObject
{
	public Transform unitTransform; // 発生元
	public float size = 10; // 大きさ
	public float time = 2; // 発生時間
	public AudioClip fireSE; // 燃えている時の効果音
	
	protected GameObject fireSEMaker; // 燃えている音の生成元
	
	// 発生
	public abstract void Make();

	void Awake() {
		this.CommonSetting();
		this.ObjectBehaviourSetting();
		this.EffectObjectSetting();
		this.FireObjectSetting();
	}

	// 設定
	public void FireObjectSetting() {
	}
}
