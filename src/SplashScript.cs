/*
 * Plays a water splash with sound. Make loads the clip, the source and the child once, then each
 * call sizes and plays the splash, and Stop ends it after time seconds.
 */
using UnityEngine;
using System.Collections;

// 水しぶきオブジェクト
public class SplashScript : SplashObject
{
	// 子オブジェクト
	public GameObject splash; // しぶきパーティクル
	
	// 発生
	public override void Make() {
		// 初期化
		if (!this._isLoaded) {
			// 読み込み完了
			this._isLoaded = true;

			// 効果音の読み込み
			if (this.splashSE == null) {
				this.splashSE = Resources.Load("System/SystemSound/WaterSplash") as AudioClip;
			}

			// 効果音の生成
			this.splashSEMaker = this.CreateSEMaker3D(this.splashSE, transform);
			// Range 200 and doppler level 0, which leaves the pitch unshifted by relative motion.
			this.splashSEMaker.GetComponent<AudioSource>().maxDistance = 200;
			this.splashSEMaker.GetComponent<AudioSource>().dopplerLevel = 0;
			this.splashSEMaker.GetComponent<AudioSource>().volume = Common.MyAccount.volumeSE * Common.MasterVolumeSE;
			
			// コンポーネントの取得
			if (this.splash == null) {
				this.splash = transform.FindChild("Splash").gameObject;
			}
		}

		// サイズの設定
		this.splash.GetComponent<ParticleSystem>().startSize = this.size * FieldScale;
		// Size is scaled by FieldScale but speed is used as given, so size 50 at scale 2 gives
		// 100.
		this.splash.GetComponent<ParticleSystem>().startSpeed = this.speed;

		// エフェクト開始
		this.splash.GetComponent<ParticleSystem>().Play();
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
	/// Stops emission and calls DestroyAction in one step, with no wait for particles to fade.
	/// </summary>
	IEnumerator Stop() {
		// 指定した秒待つ
		yield return CoroutineManager.Start(Common.WaitTime(this.time, this.gameObject));

		// 削除後か破壊後だったら止まる
		if (this == null || isDestroyed) {
			yield break;
		}

		// 機能停止
		this.splash.GetComponent<ParticleSystem>().Stop();

		// エフェクトを削除
		this.DestroyAction();
	}
}
