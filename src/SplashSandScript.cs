/*
 * Plays a sand spray and a dust cloud with a hit sound. Make loads the clip, the source and both
 * children once, then each call plays both systems and starts Stop.
 */
using UnityEngine;
using System.Collections;

// 砂しぶきオブジェクト
public class SplashSandScript : SplashObject
{
	// 子オブジェクト
	public GameObject splash; // しぶきパーティクル
	public GameObject smoke; // 煙
	
	// 発生
	public override void Make() {
		// 初期化
		if (!this._isLoaded) {
			// 読み込み完了
			this._isLoaded = true;
			
			// 効果音の読み込み
			if (splashSE == null) {
				splashSE = Resources.Load("System/SystemSound/HitSandBullet") as AudioClip;
			}

			// 効果音の生成
			this.splashSEMaker = this.CreateSEMaker3D(splashSE, transform);
			// Heard to 200 units; a doppler level of 0 keeps the pitch from shifting with relative
			// motion.
			this.splashSEMaker.GetComponent<AudioSource>().maxDistance = 200;
			this.splashSEMaker.GetComponent<AudioSource>().dopplerLevel = 0;
			this.splashSEMaker.GetComponent<AudioSource>().volume = Common.MyAccount.volumeSE * Common.MasterVolumeSE;
			
			// コンポーネントの取得
			if (this.splash == null) {
				this.splash = transform.FindChild("Splash").gameObject;
			}
			if (this.smoke == null) {
				this.smoke = transform.FindChild("Smoke").gameObject;
			}
		}
		
		// エフェクト開始
		this.splash.GetComponent<ParticleSystem>().Play();

		// サイズの設定
		this.smoke.GetComponent<ParticleSystem>().startSize = this.size;
		// size and speed apply only to the smoke, as absolute values not scaled by FieldScale; the
		// splash keeps its own settings.
		this.smoke.GetComponent<ParticleSystem>().startSpeed = this.speed;
		
		this.smoke.GetComponent<ParticleSystem>().Play();
		this.splashSEMaker.GetComponent<AudioSource>().Play();

		// 停止開始
		CoroutineManager.Start(this.Stop());
	}
	
	void Update() {
		// 音声の更新
		if (this.splashSEMaker) {
			this.splashSEMaker.GetComponent<AudioSource>().volume = Common.MyAccount.volumeSE * Common.MasterVolumeSE;
		}
	}
	
	/// <summary>
	/// Waits a fixed 5 s rather than the time field, then stops both systems and calls
	/// DestroyAction.
	/// </summary>
	IEnumerator Stop() {
		// 指定した秒待つ
		yield return CoroutineManager.Start(Common.WaitTime(5, this.gameObject));

		// 削除後か破壊後だったら止まる
		if (this == null || isDestroyed) {
			yield break;
		}

		// 機能停止
		this.splash.GetComponent<ParticleSystem>().Stop();
		this.smoke.GetComponent<ParticleSystem>().Stop();

		// エフェクトを削除
		this.DestroyAction();
	}
}
