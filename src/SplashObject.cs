/*
 * Abstract base for splash effects with size, speed, duration and clip; Awake runs the shared
 * setup chain down to this level's empty setting, and subclasses supply Make.
 */
using UnityEngine;

// 水しぶきオブジェクト
public abstract class SplashObject : EffectObject
{
	public float size = 50; // しぶきの大きさ
	public float speed = 25; // しぶきの飛ぶ速さ
	public float time = 2.0f; // エフェクト持続時間
	public AudioClip splashSE; // しぶきの音

	protected GameObject splashSEMaker; // しぶきの音の生成元
	
	// 発生
	public abstract void Make();
	
	void Awake() {
		this.CommonSetting();
		this.ObjectBehaviourSetting();
		this.EffectObjectSetting();
		this.SplashObjectSetting();
	}
	
	// オブジェクトの設定
	public void SplashObjectSetting() {
	}
}
