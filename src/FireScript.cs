/*
 * Runs a fire particle effect with a 3D burning sound that follows an optional source transform;
 * Make sets it up once and starts it, and Stop ends it in two timed stages.
 */
using UnityEngine;
using System.Collections;

// 炎オブジェクト
public class FireScript : FireObject
{
	// 子オブジェクト
	public GameObject fire;	// 炎
	
	// 発生
	public override void Make() {
		// 初期化
		if (!this._isLoaded) {
			// 読み込み完了
			this._isLoaded = true;
			
			// 効果音の読み込み
			if (fireSE == null) {
				fireSE = Resources.Load("System/SystemSound/Fire") as AudioClip;
			}
			
			// 効果音の生成
			this.fireSEMaker = this.CreateSEMaker3D(fireSE, transform);
			// The sound source is built only on the first Make, so later calls replay the same one
			// with its 50-unit range.
			this.fireSEMaker.GetComponent<AudioSource>().maxDistance = 50.0f;
			this.fireSEMaker.GetComponent<AudioSource>().volume = Common.MyAccount.volumeSE * Common.MasterVolumeSE;

			// コンポーネントの取得
			if (this.fire == null) {
				this.fire = transform.FindChild("Fire").gameObject;
			}
		}

		// 炎の大きさ設定
		this.fire.GetComponent<ParticleSystem>().startSize = size * FieldScale;
		
		// エフェクト開始
		this.fire.GetComponent<ParticleSystem>().Play();
		this.fireSEMaker.GetComponent<AudioSource>().Play();
		
		// 発生開始
		CoroutineManager.Start(this.Stop());
	}
	
	void Update() {
		// 親がいたら
		if (this.unitTransform != null) {
			// 発生元の位置まで追従
			transform.position = this.unitTransform.position;
		}
		
		// 音声の更新
		if (this.fireSEMaker) {
			this.fireSEMaker.GetComponent<AudioSource>().volume = Common.MyAccount.volumeSE * Common.MasterVolumeSE;
		}
	}
	
	/// <summary>
	/// Emission stops after time seconds, then a fixed 3 s lets live particles fade before
	/// DestroyAction; with time 2 the effect ends about 5 s after Make.
	/// </summary>
	IEnumerator Stop() {
		// 指定した秒待つ
		yield return CoroutineManager.Start(Common.WaitTime(this.time, this.gameObject));

		// 削除後か破壊後だったら止まる
		if (this == null || isDestroyed) {
			yield break;
		}

		// 機能停止
		this.fire.GetComponent<ParticleSystem>().Stop();
		
		// 指定した秒の間完全に消えるまで待つ
		yield return CoroutineManager.Start(Common.WaitTime(3.0f, this.gameObject));

		// 削除後か破壊後だったら止まる
		if (this == null || isDestroyed) {
			yield break;
		}
		
		// エフェクトを削除
		this.DestroyAction();
	}
}
