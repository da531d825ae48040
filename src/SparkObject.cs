/*
 * Abstract base for spark effects with a size, duration, clip and hearing range; Awake runs the
 * shared setup chain down to this level's empty setting, and subclasses supply Make.
 */
using UnityEngine;

// 火花オブジェクト
public abstract class SparkObject : EffectObject
{
	public float size = 50; // 火花の大きさ
	public float time = 0.5f; // 発生時間
	public AudioClip sparkSE; // 火花の音
	public float maxDistance = 200; // 音の聞こえる距離

	protected GameObject sparkSEMaker; // 火花の音の生成元
	
	// 火花の発生
	public abstract void Make();
	
	void Awake() {
		this.CommonSetting();
		this.ObjectBehaviourSetting();
		this.EffectObjectSetting();
		this.SparkObjectSetting();
	}
	
	// 火花オブジェクトの設定
	public void SparkObjectSetting() {
	}
}
