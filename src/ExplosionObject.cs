/*
 * Abstract base for explosion effects that holds the size, duration and clips subclasses read;
 * Awake runs the shared setup chain down to this class's own empty setting, and subclasses supply
 * Explode.
 */
using UnityEngine;

// 爆発オブジェクト
public abstract class ExplosionObject : EffectObject
{
	public float size = 20.0f; // 爆発の大きさ
	public float time = 2.0f; // 爆発する時間
	public AudioClip[] explosionSound; // 爆発の音
	
	protected GameObject explosionSoundMaker; // 爆発の音の生成元

	// 爆発
	public abstract void Explode();
	
	void Awake() {
		this.CommonSetting();
		this.ObjectBehaviourSetting();
		this.EffectObjectSetting();
		this.ExplosionObjectSetting();
	}
	
	// 爆発オブジェクトの設定
	public void ExplosionObjectSetting() {
	}
}
