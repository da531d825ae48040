/*
 * Emits smoke with a 3D sound at a followed source; Make loads once and restarts the particles on
 * each call, and StopEmit winds the effect down.
 */
using UnityEngine;
using System.Collections;

// 煙オブジェクト
public class SmokeScript : SmokeObject
{
	// 子オブジェクト
	public GameObject smoke; // 煙
	
	// 発生
	public override void Make() {
		// 初期化
		if (!this._isLoaded) {
			// 読み込み完了
			this._isLoaded = true;
			
			// 効果音の読み込み
			if (smokeSE == null) {
				smokeSE = Resources.Load("System/SystemSound/Smoke") as AudioClip;
			}
			
			// 効果音の生成
			this.smokeSEMaker = this.CreateSEMaker3D(smokeSE, transform);
			// Created only on the first Make; later calls reuse this source, heard out to 50
			// units.
			this.smokeSEMaker.GetComponent<AudioSource>().maxDistance = 50.0f;
			this.smokeSEMaker.GetComponent<AudioSource>().volume = Common.MyAccount.volumeSE * Common.MasterVolumeSE;
			
			// コンポーネントの取得
			if (this.smoke == null) {
				this.smoke = transform.FindChild("Smoke").gameObject;
			}
		}
		
		// 煙の大きさ設定
		this.smoke.GetComponent<ParticleSystem>().startSize = size * FieldScale;
		
		// エフェクト開始
		this.smoke.GetComponent<ParticleSystem>().Play();
		this.smokeSEMaker.GetComponent<AudioSource>().Play();
		
		// 発生開始
		CoroutineManager.Start(this.StopEmit());
	}
	
	/// <summary>
	/// Snaps to the source transform every frame while one is set; with none, the smoke stays where
	/// it was placed.
	/// </summary>
	void Update() {
		// 親がいたら
		if (this.unitTransform != null) {
			// 発生元の位置まで追従
			transform.position = this.unitTransform.position;
		}
		
		// 音声の更新
		if (this.smokeSEMaker) {
			this.smokeSEMaker.GetComponent<AudioSource>().volume = Common.MyAccount.volumeSE * Common.MasterVolumeSE;
		}
	}

	/// <summary>
	/// Emission stops after time seconds, then the wait equals the particle startLifetime so the
	/// last puffs expire before DestroyAction; time 2 with lifetime 5 ends it about 7 s after Make.
	/// </summary>
	IEnumerator StopEmit() {
		// 指定した秒待つ
		yield return CoroutineManager.Start(Common.WaitTime(this.time, this.gameObject));

		// 削除後か破壊後だったら止まる
		if (this == null || isDestroyed) {
			yield break;
		}

		// 機能停止
		this.smoke.GetComponent<ParticleSystem>().Stop();
		
		// 指定した秒の間完全に消えるまで待つ
		yield return CoroutineManager.Start(Common.WaitTime(this.smoke.GetComponent<ParticleSystem>().startLifetime, this.gameObject));

		// 削除後か破壊後だったら止まる
		if (this == null || isDestroyed) {
			yield break;
		}
		
		// エフェクトを削除
		this.DestroyAction();
	}
}
