/*
 * Plays a short burst of sparks with an impact sound. Make loads the clip, sound source and child
 * once. Each call then sets the hearing range to maxDistance×FieldScale (200 at scale 1) and uses
 * size as the particle start speed rather than size, plays both and starts Stop.
 */
using UnityEngine;
using System.Collections;

// 火花オブジェクト
public class SparkScirpt : SparkObject
{
	// 子オブジェクト
	public GameObject spark; // 火花
	
	// 火花の発生
	public override void Make() {
		// 初期化
		if (!this._isLoaded) {
			// 読み込み完了
			this._isLoaded = true;
			
			// 効果音の読み込み
			if (this.sparkSE == null) {
				this.sparkSE = Resources.Load("System/SystemSound/HitMetalBullet") as AudioClip;
			}

			// 効果音の生成
			this.sparkSEMaker = this.CreateSEMaker3D(this.sparkSE, transform, Common.SoundType.LOWDAMP);
			// Volume is set once here; Update keeps it current afterwards.
			this.sparkSEMaker.GetComponent<AudioSource>().volume = Common.MyAccount.volumeSE * Common.MasterVolumeSE;

			// 子オブジェクトの取得
			if (this.spark == null) {
				this.spark = transform.FindChild("Spark").gameObject;
			}
		}
		
		// 効果音の設定
		this.sparkSEMaker.GetComponent<AudioSource>().maxDistance = (this.maxDistance * FieldScale);
		
		// サイズの設定
		this.spark.GetComponent<ParticleSystem>().startSpeed = this.size;

		// エフェクト開始
		this.spark.GetComponent<ParticleSystem>().Play();
		this.sparkSEMaker.GetComponent<AudioSource>().Play();
		
		// 停止開始
		CoroutineManager.Start(this.Stop());
	}
	
	void Update() {
		// 音声の更新
		if (this.sparkSEMaker) {
			this.sparkSEMaker.GetComponent<AudioSource>().volume = Common.MyAccount.volumeSE * Common.MasterVolumeSE;
		}
	}
	
	/// <summary>
	/// One wait of time seconds, then stop and DestroyAction at once, with no extra wait for live
	/// particles to fade.
	/// </summary>
	IEnumerator Stop() {
		// 指定した秒待つ
		yield return CoroutineManager.Start(Common.WaitTime(this.time, this.gameObject));

		// 削除後か破壊後だったら止まる
		if (this == null || isDestroyed) {
			yield break;
		}

		// 機能停止
		this.spark.GetComponent<ParticleSystem>().Stop();
		
		// エフェクトを削除
		this.DestroyAction();
	}
}
