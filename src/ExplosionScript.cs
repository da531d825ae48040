/*
 * Plays a one-shot explosion built from child particle systems, a point light and a 3D sound.
 * Explode loads clips and children once. On every call it scales each system from size, time,
 * FieldScale and the Option ratios, makes a fresh sound source from a random clip, plays
 * everything and starts Stop. Dust speed is size×FieldScale×4 and light range is
 * size×FieldScale×15. FixedUpdate fades the light using progressTime, which Explode resets, and
 * Update keeps the volume in step with the settings.
 */
using UnityEngine;
using System.Collections;

// 爆発オブジェクト

public class ExplosionScript : ExplosionObject
{
	// 子オブジェクト
	public GameObject fire; // 炎
	public GameObject smoke1; // 煙1
	public GameObject smoke2; // 煙2
	public GameObject grow; // 光
	public GameObject wave; // 波
	public GameObject dust; // 塵
	public GameObject pointlight; // ポイントライト

	/// <summary>
	/// Explode reads the smoke, glow and wave sizes only as ratios to fireSize, and the smoke and
	/// glow times only as ratios to fireTime, so both fire values divide and must be non-zero;
	/// waveTime is absolute seconds.
	/// </summary>
	public Option option; // 爆発オプション

	// 爆発オプション
	[System.Serializable] 
	public class Option {
		// 炎
		public float fireSize = 20.0f;
		public float fireTime = 2.0f;
		
		// 煙
		public float smokeSize = 30.0f;
		public float smokeTime = 4.0f;
		
		// 光
		public float growSize = 25.0f;
		public float growTime = 2.0f;
		
		// 波
		public float waveSize = 100.0f;
		public float waveTime = 0.5f;
		
		// 塵
		public float dustSize = 1.0f;
		public float dustTime = 1.0f;
		public Vector3 initialForce = new Vector3(0.0f, 1.0f, 0.0f);
		public float gravityFactor = 1.0f;
	}

	// 爆発
	public override void Explode() {
		// 初期化
		if (!_isLoaded) {
			// 読み込み完了
			_isLoaded = true;
			
			// 効果音の読み込み
			if (this.explosionSound.Length == 0) {
				// An empty inspector array is replaced by three slots filled from Resources; an
				// array that already has clips is kept unchanged.
				this.explosionSound = new AudioClip[3];
			
				if (explosionSound[0] == null) {
					explosionSound[0] = Resources.Load("System/SystemSound/ExplosionA") as AudioClip;
				}
				if (explosionSound[1] == null) {
					explosionSound[1] = Resources.Load("System/SystemSound/ExplosionB") as AudioClip;
				}
				if (explosionSound[2] == null) {
					explosionSound[2] = Resources.Load("System/SystemSound/ExplosionC") as AudioClip;
				}
			}
			this.explosionSoundMaker = CreateSEMaker3D(explosionSound[0], transform, Common.SoundType.LOWDAMP);
			
			// 子オブジェクトの取得
			if (this.fire == null) {
				this.fire = transform.FindChild("Fire").gameObject;
			}
			if (this.smoke1 == null) {
				this.smoke1 = transform.FindChild("Smoke1").gameObject;
			}
			if (this.smoke2 == null) {
				this.smoke2 = transform.FindChild("Smoke2").gameObject;
			}
			if (this.grow == null) {
				this.grow = transform.FindChild("Glow").gameObject;
			}
			if (this.wave == null) {
				this.wave = transform.FindChild("Wave").gameObject;
			}
			if (this.dust == null) {
				this.dust = transform.FindChild("Dust").gameObject;
			}
			if (this.pointlight == null) {
				this.pointlight = transform.FindChild("Light").gameObject;
			}
		}
		
		// 初期化
		this.progressTime = 0.0f;
		
		// 効果音の生成
		this.explosionSoundMaker = CreateSEMaker3D(explosionSound[new System.Random().Next(0, explosionSound.Length)], transform, Common.SoundType.LOWDAMP);
		// Hearing range grows with size past 30 and is capped at four times 600: size 20 gives
		// 600, size 60 gives 1200, size 150 gives 2400.
		this.explosionSoundMaker.GetComponent<AudioSource>().maxDistance = (600.0f * Mathf.Clamp(this.size / 30.0f, 1.0f, 4.0f));
		// Loudness rises linearly to full at size 40, so a size-20 explosion plays at half the
		// configured SE volume.
		this.explosionSoundMaker.GetComponent<AudioSource>().volume = Common.MyAccount.volumeSE * Common.MasterVolumeSE * Mathf.Clamp01(this.size / 40.0f);

		// 炎の設定
		this.fire.GetComponent<ParticleSystem>().startSize = (this.size * FieldScale);

		// 煙の設定
		this.smoke1.GetComponent<ParticleSystem>().startSize = (this.size * FieldScale * (this.option.smokeSize / this.option.fireSize));
		// Both smoke layers share one ratio; with defaults, size 20 and FieldScale 1 give fire 20,
		// smoke 30, glow 25 and wave 100.
		this.smoke2.GetComponent<ParticleSystem>().startSize = (this.size * FieldScale * (this.option.smokeSize / this.option.fireSize));

		// 光の設定
		this.grow.GetComponent<ParticleSystem>().startSize = (this.size * FieldScale * (this.option.growSize / this.option.fireSize));
		
		// 衝撃波の設定
		this.wave.GetComponent<ParticleSystem>().startSize = (this.size * FieldScale * (this.option.waveSize / this.option.fireSize));
		
		// 炎の設定
		this.fire.GetComponent<ParticleSystem>().startLifetime = this.time;
		
		// 煙の設定
		this.smoke1.GetComponent<ParticleSystem>().startLifetime = (this.time * (this.option.smokeTime / this.option.fireTime));
		// Lifetimes scale time by each ratio to fireTime, so the default time 2 gives smoke 4 s
		// and glow 2 s, while the wave always lasts waveTime.
		this.smoke2.GetComponent<ParticleSystem>().startLifetime = (this.time * (this.option.smokeTime / this.option.fireTime));

		// 光の設定
		this.grow.GetComponent<ParticleSystem>().startLifetime = (this.time * (this.option.growTime / this.option.fireTime));
		
		// 衝撃波の設定
		this.wave.GetComponent<ParticleSystem>().startLifetime = this.option.waveTime;
		
		// 塵の設定
		this.dust.GetComponent<ParticleSystem>().startSpeed = (this.size * FieldScale * 4.0f);
		
		// ポイントライトの設定
		this.pointlight.GetComponent<Light>().range = (this.size * FieldScale * 15.0f);

		// エフェクト開始
		this.fire.GetComponent<ParticleSystem>().Play();
		this.smoke1.GetComponent<ParticleSystem>().Play();
		this.smoke2.GetComponent<ParticleSystem>().Play();
		this.grow.GetComponent<ParticleSystem>().Play();
		this.wave.GetComponent<ParticleSystem>().Play();
		this.dust.GetComponent<ParticleSystem>().Play();
		this.explosionSoundMaker.GetComponent<AudioSource>().Play();

		// 停止開始
		CoroutineManager.Start(Stop());
	}
	
	/// <summary>
	/// Runs only when the scene mode and the layer agree: in normal play for objects off the event
	/// layer, or during an event scene for objects on it.
	/// </summary>
	void FixedUpdate() {
		// シーンモードで
		if (!Common.EventSceneMode
		&&   this.gameObject.layer != Common.EventLayerID	// ゲーム中のイベントオブジェクトのとき
		||  Common.EventSceneMode
		&&  this.gameObject.layer == Common.EventLayerID) {	// イベントシーン中のイベントオブジェクトのとき
		
			// Uses option.fireTime, not time: with fireTime 2 the intensity stays 2 until 1 s, is
			// 1 at 1.5 s and 0 from 2 s on.
			if (this.gameObject.activeInHierarchy) {
				// 光量の自動調節
				this.pointlight.GetComponent<Light>().intensity = (Mathf.Clamp01(option.fireTime - this.progressTime) * 2.0f);

				// 経過時間を加算
				this.progressTime += Time.deltaTime;
			}
		}
	}
	
	/// <summary>
	/// Reapplies the size-scaled volume each frame so SE setting changes reach a sound already
	/// playing.
	/// </summary>
	void Update() {
		// 音声の更新
		if (this.explosionSoundMaker) {
			this.explosionSoundMaker.GetComponent<AudioSource>().volume = Common.MyAccount.volumeSE * Common.MasterVolumeSE * Mathf.Clamp01(this.size / 40.0f);
		}
	}
	
	/// <summary>
	/// Waits option.smokeTime plus FieldScale, e.g. 4 + 1 = 5 s with defaults, regardless of time.
	/// </summary>
	IEnumerator Stop() {
		// 指定した秒待つ
		yield return CoroutineManager.Start(Common.WaitTime(this.option.smokeTime + FieldScale, this.gameObject));
		
		// 削除後か破壊後だったら止まる
		if (this == null || isDestroyed) {
			yield break;
		}
		
		// 機能停止
		this.fire.GetComponent<ParticleSystem>().Stop();
		this.smoke1.GetComponent<ParticleSystem>().Stop();
		this.smoke2.GetComponent<ParticleSystem>().Stop();
		this.grow.GetComponent<ParticleSystem>().Stop();
		this.wave.GetComponent<ParticleSystem>().Stop();
		this.dust.GetComponent<ParticleSystem>().Stop();

		// エフェクトを削除
		this.DestroyAction();
	}
}
