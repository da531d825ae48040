/*
 * Runs a guided missile from spawn through launch, aiming and impact to explosion.
 * InstantiateInPool returns an inactive pooled copy or a new clone. Discharge then drops the
 * missile for a few physics steps unless it is rail launched, copies the shooter, target and
 * weapon data, starts effects and sound, and calls Missile.Discharge. PredictPostion supplies the
 * aim point that UpdateSeeker stores for the reticle, and Reticle draws the semi-active HUD.
 * Damage and OnTriggerEnter lead to DestroyAction, which spawns an explosion and a damage area and
 * then either returns the missile to its pool or destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Missile))]
//! MissileObject
public abstract class MissileObject : WeaponObject
{
	public bool semiActive = false; //レーダー誘導するかどうか
	public bool railLanch = false;
	[Range(0f, 1f)]
	public float prediction = 0f;
	public bool highManeuver = false;
	public bool forceTrail = false; //設定を無視して強制的にトレイルにする。
	public GameObject trail;
	public GameObject burner;
	public GameObject exhaust;
	public GameObject lightObj;
	public GameObject explosion;
	public AudioClip shootSE;
	protected GameObject shootSEMaker;

	protected Texture semiActiveCircle; //レーダー誘導時の基準円テクスチャ

	protected Missile missileComponent; //! MissileComponent

	/// <summary>
	/// Reset to 0 in Discharge; OnTriggerEnter ignores teammates while it is below 2.
	/// </summary>
	protected float flightTime;

	//maxG調整用
	protected int guideMode = 0;

	protected Vector3 initialPos; //! 初期位置
	protected float oldDistance; //! 対象との最後に記録した距離

	[HideInInspector]
	public Transform myPool;
	/// <summary>
	/// Shared by all MissileObject types and kept apart from JammerObject.Pool; holds one named
	/// pool root per unit name.
	/// </summary>
	public static Transform[] Pool = new Transform[16];

	//爆発の処理と時間アレ
	public float damageTime = 0.2f;//! ダメージエリアのダメージ継続時間
	public float blastTime = 2f; //! 爆発の継続時間
	public float blastSize = 30f; //! 爆発で巻き起こる爆風のサイズ

	//誘導の処理と時間と距離アレ
	public float VTRange = 20f;
	public float lifeTime = 20f;

	//マッハダイブ用
	protected float baseMobility = -1f;

	//sarhミサイルのレチクルのサイズ
	public float defaultSARHReticleSize = 470f;

	//プレイヤーが乗っている飛行機カメラの基準
	public float defaultPlayerCameraFovAngle = 45f;

	//リリース可能かどうか
	public bool IsLoaded { get { return _isLoaded; } }
	protected bool _isLoaded = false;

	//爆発したかどうか
	public bool IsExploded { get { return _isExploded; } }
	protected bool _isExploded = false; //爆発したかどうかのフラグ

	//ミサイル誘導時の認識リスト
	public static Dictionary<GameObject, GameObject> semiActiveList = new Dictionary<GameObject, GameObject>();

	private void Awake()
	{
		// MissileObjectSetting runs last, after the inherited setup steps.
		CommonSetting();
		ObjectBehaviourSetting();
		WeaponObjectSetting();
		DynamicObjectSetting();
		MissileObjectSetting();
	}

	public void MissileObjectSetting()
	{
		// Loads a default sound and explosion when none is assigned, and hides the trail, burner,
		// exhaust, light and radar icon so the missile shows none of them until Discharge turns
		// them on.
		missileComponent = GetComponent<Missile>();
		semiActiveCircle = Resources.Load("System/HUDSystem/Data/Materials/SemiActiveCircle") as Texture;
		if (shootSE == null) { shootSE = Resources.Load("System/SystemSound/MissileShoot") as AudioClip; }
		shootSEMaker = CreateSEMaker3D(shootSE, transform, Common.SoundType.LOWDAMP, false);
		shootSEMaker.GetComponent<AudioSource>().maxDistance = 150f;
		shootSEMaker.GetComponent<AudioSource>().dopplerLevel = 0f; //ドップラー効果
		shootSEMaker.GetComponent<AudioSource>().volume = Common.MyAccount.volumeSE * Common.MasterVolumeSE;
		if (explosion == null) { explosion = Common.ExplosionData; }
		if (trail != null) { trail.SetActive(false); }
		if (burner != null) { burner.SetActive(false); }
		if (exhaust != null) { exhaust.SetActive(false); }
		if (lightObj != null) { lightObj.SetActive(false); }
		if (radarIconInst != null) { radarIconInst.SetActive(false); }
	}

	void Update()
	{
		// Re-reads the SE volume settings each frame so a change also applies to a launch sound
		// that is already playing.
		if (shootSEMaker) { shootSEMaker.GetComponent<AudioSource>().volume = Common.MyAccount.volumeSE * Common.MasterVolumeSE; }
	}

	//事前に生成しておいた弾を生成処理時に呼び出す処理
	public override GameObject InstantiateInPool(Vector3 position, Quaternion rotation)
	{
		//Poolフォルダが存在しない時は生成する処理
		//プールの作成
		if (!Common.EventSceneMode)
		{
			bool isPoolExist = false;
			int newPoolTransformArrayNum = -1;

			if (unitName == string.Empty) { unitName = gameObject.name; }

			// A name match selects the existing pool, and the first null slot is remembered for a
			// new pool.
			for (int i = 0; i < Pool.Length; i++)
			{
				if (Pool[i] != null)
				{
					if (Pool[i].name == "Pool" + unitName)
					{
						myPool = Pool[i];
						isPoolExist = true;
					}
				}
				else
				{
					if (newPoolTransformArrayNum == -1) { newPoolTransformArrayNum = i; }
				}
			}

			if (!isPoolExist)
			{
				if (newPoolTransformArrayNum != -1)
				{
					Pool[newPoolTransformArrayNum] = new GameObject().transform;
					Pool[newPoolTransformArrayNum].parent = Common.GetRootTransform();
					Pool[newPoolTransformArrayNum].name = "Pool" + unitName;
					myPool = Pool[newPoolTransformArrayNum];
				}
				else
				{
					// With every slot taken, the array doubles and the pool goes at the old
					// length: 16 slots become 32 and the pool is placed at index 16.
					System.Array.Resize(ref Pool, Pool.Length * 2);
					Pool[Pool.Length / 2] = new GameObject().transform;
					Pool[Pool.Length / 2].parent = Common.GetRootTransform();
					Pool[Pool.Length / 2].name = "Pool" + unitName;
					myPool = Pool[Pool.Length / 2];
					print("Resize " + Pool.Length);
				}
				myPool.gameObject.layer = Common.GhostLayerID;
			}
		}

		//プール内に使用可能なオブジェクトがあったら、それを使う処理
		if (!Common.EventSceneMode)
		{
			// Reuses the first inactive child: it is moved, reactivated and given full hp, and its
			// collider stays off until Discharge turns it on.
			for (int i = 0; i < myPool.childCount; i++)
			{
				if (myPool.GetChild(i) != null)
				{
					GameObject cachedGameObject = myPool.GetChild(i).gameObject;
					if (cachedGameObject.activeSelf) { continue; }

					cachedGameObject.transform.position = position;
					cachedGameObject.transform.rotation = rotation;
					cachedGameObject.SetActive(true);
					MissileObject cachedShellObject = cachedGameObject.GetComponent<MissileObject>();
					cachedShellObject.hp = cachedShellObject.maxHp;
					if (cachedGameObject.GetComponent<Collider>()) { cachedGameObject.GetComponent<Collider>().enabled = false; }

					return cachedGameObject;
				}
			}
		}

		//弾丸生成
		GameObject obj;
		obj = Instantiate(gameObject, position, rotation) as GameObject;
		obj.transform.parent = Common.GetRootTransform();
		if (obj.GetComponent<Collider>()) { obj.GetComponent<Collider>().enabled = false; }

		//プール登録
		MissileObject objComp;
		objComp = obj.GetComponent<MissileObject>();
		objComp.hp = objComp.maxHp;
		if (obj.GetComponent<Collider>()) { obj.GetComponent<Collider>().enabled = false; }
		// Records the clone's starting mobility so DestroyAction can restore it before the missile
		// is reused.
		objComp.baseMobility = objComp.GetComponent<Missile>().mobility;
		// In event scene mode the clone is not flagged for pooling, so DestroyAction destroys it
		// instead of returning it to the pool.
		objComp.isPooling = !Common.EventSceneMode;

		return obj;
	}

	public override IEnumerator Discharge(GameObject tempShooter, GameObject tempTarget, WeaponData tempWeaponData)
	{
		if (!_isLoaded) { _isLoaded = true; }
		// The base Discharge runs as its own coroutine and is not awaited, so this routine goes on
		// at once.
		CoroutineManager.Start(base.Discharge(tempShooter, tempTarget, tempWeaponData));
		if (Common.objectList != null) { Common.objectList.AddUnitList(GetComponent<DynamicObject>()); }
		else { Debug.LogWarning("Not Find objectList"); }

		// Waits one physics step; the check after each wait stops the routine if the missile was
		// destroyed in the meantime.
		yield return new WaitForFixedUpdate();
		if (this == null || _isDestroyed) { yield break; }

		//レール発射でなければ切り離し後に少し落下させる
		if (!railLanch)
		{
			// Eight physics steps lower the local position by (count + 4) and then (8 - count)
			// times FieldScale × 0.03: steps of 4, 5, 6, 7 and then 8, 7, 6, 5, a total of 48 ×
			// 0.03 = 1.44 FieldScale, applied before the missile is reparented to the scene root.
			for (int count = 0; count < 4; count++)
			{
				// A step runs only when the layer matches the mode: outside event scenes the
				// missile must not be on the event layer, and inside them it must be.
				if (!Common.EventSceneMode && gameObject.layer != Common.EventLayerID || Common.EventSceneMode && gameObject.layer == Common.EventLayerID)
				{
					yield return new WaitForFixedUpdate();
					if (this == null || _isDestroyed) { yield break; }
					transform.localPosition -= new Vector3(0f, ((count + 4) * FieldScale * 0.03f), 0f);
				}
			}

			for (int count = 0; count < 4; count++)
			{
				if (!Common.EventSceneMode && gameObject.layer != Common.EventLayerID || Common.EventSceneMode && gameObject.layer == Common.EventLayerID)
				{
					yield return new WaitForFixedUpdate();
					if (this == null || _isDestroyed) { yield break; }
					transform.localPosition -= new Vector3(0f, ((8 - count) * FieldScale * 0.03f), 0f);
				}
			}
		}

		shooter = tempShooter;
		target = tempTarget;
		weaponData = tempWeaponData;

		if (semiActive == true) { semiActiveList.Add(gameObject, shooter); }

		// The team comes from the shooter's DynamicObject and is used by the teammate check and by
		// the damage area.
		unitTeam = shooter.GetComponent<DynamicObject>().unitTeam;

		// With missile smoke on in the account and forceTrail off, the particle exhaust and burner
		// play; otherwise the trail object is shown. DestroyAction uses the same test to decide
		// what to detach.
		if (Common.MyAccount.missileSmoek && !forceTrail)
		{
			if (exhaust != null)
			{
				exhaust.SetActive(true);
				exhaust.GetComponent<ParticleSystem>().Play();
			}
			if (burner != null)
			{
				burner.SetActive(true);
				burner.GetComponent<ParticleSystem>().Play();
			}
		}
		else
		{
			if (trail != null) { trail.SetActive(true); }
		}

		if (lightObj != null) { lightObj.SetActive(true); }
		radarIconInst.SetActive(true);

		shootSEMaker.GetComponent<AudioSource>().Play();

		// The starting position is recorded after the drop and before reparenting to the scene
		// root.
		initialPos = transform.position;
		transform.parent = Common.GetRootTransform();
		missileComponent.InitVelocity = initVelocity;
		missileComponent.Discharge();

		// These flags are reset because a pooled missile comes back with _isExploded and
		// _isSleeping still set by its last DestroyAction.
		flightTime = 0;
		_isExploded = false; //爆発したかどうかのフラグ初期化
		_isSleeping = false; //スリープ状態の解除
		guideMode = 0;

		if (GetComponent<PurgeChild>()) { CoroutineManager.Start(GetComponent<PurgeChild>().Purge(shooter, target)); }
		// The collider, disabled in InstantiateInPool, is enabled last, once the launch state is
		// in place.
		if (gameObject.GetComponent<Collider>()) { gameObject.GetComponent<Collider>().enabled = true; }
	}

	// ミサイルを対象にぶつけるためかつ命中率向上のために、偏差で調整する
	public Vector3 PredictPostion(GameObject unit)
	{
		// ミサイルの位置と対象の位置を取得
		Vector3 missilePos = transform.position;
		Vector3 unitPos = unit.transform.position;

		// 対象のDynamicObjectComponent
		DynamicObject dynamicObject = unit.GetComponent<DynamicObject>();

		// 相対速度から到達時間を見積もり、その間の対象の移動分だけ先を狙う
		if (prediction > 0f)
		{
			if (unit.GetComponent<Rigidbody>() != null)
			{
				Vector3 missileVelocity = GetComponent<Rigidbody>().velocity;
				Vector3 unitVelocity = Common.GetWorldVelocity(unit.transform);
				Vector3 relativePos = unitPos - missilePos;
				// Time to reach the target is distance divided by closing speed: 400 apart while
				// closing at 200 gives w = 2.
				float w = Vector3.Magnitude(relativePos) / Vector3.Magnitude(unitVelocity - missileVelocity);
				// The lead fades with range through (600 - distance) / 100 clamped to 0..1: full
				// lead at 500 or closer, none at 600 or beyond, and half at 550, before prediction
				// scales it.
				w *= Mathf.Clamp01((600f - Vector3.Distance(missilePos, unitPos)) / 100f) * prediction;
				// The aim point is the target position plus velocity × w, plus hudPos in world
				// space, plus 10 × FieldScale along the target's forward.
				return unitPos + unitVelocity * w + unit.transform.TransformDirection(dynamicObject.hudPos) + unit.transform.forward * 10f * FieldScale;
			}
			// Without a Rigidbody there is no velocity estimate, so only the hudPos offset is
			// added.
			return unitPos + unit.transform.TransformDirection(dynamicObject.hudPos);
		}
		return unitPos + unit.transform.TransformDirection(dynamicObject.hudPos);
	}

	public override void Damage(float damage, GameObject hit)
	{
		if (_isSleeping) { return; }
		if (_isExploded) { return; }

		hp = Mathf.Clamp(hp - damage, 0f, float.PositiveInfinity);
		// hp is clamped at zero, so the first hit that uses up the remaining hp explodes the
		// missile.
		if (hp <= 0f) { DestroyAction(); }
	}

	//障害物に当たったら
	void OnTriggerEnter(Collider other)
	{
		if (_isExploded) { return; }//! 弾が爆発状態にあったら、爆発しない
		if (_isSleeping) { return; }//!スリープ状態は命中しない

		//当たった相手が射手と同じだったら何もしない
		ObjectBehaviour unit = Common.GetUnitScript(other.transform);
		if (unit == null) { return; }
		if (shooter != null && shooter.gameObject == unit.gameObject) { return; } //射手は命中しない
		// While flightTime is below 2, teammates are ignored, so a freshly launched missile does
		// not hit allies.
		if (flightTime < 2f && unit.unitTeam == unitTeam) { return; } //最初2秒以内に命中する対象が味方チームなら命中しない

		//エフェクトや武器には命中しない
		if (unit.unitType == Common.UnitTypeEnum.EFFECT) { return; }
		if (unit.unitType == Common.UnitTypeEnum.WEAPON) { return; }

		//着弾エフェクト
		if (unit.materialType == Common.MaterialTypeEnum.LIQUID) { CoroutineManager.Start(MakeSplashLarge(transform.position, 50f, 25f)); }
		if (unit.materialType == Common.MaterialTypeEnum.SAND) { CoroutineManager.Start(MakeSplashSand(transform.position, 20f, 5f, 0f)); }
		// DestroyAction sets _isExploded itself; the assignment after it only repeats that.
		DestroyAction();
		_isExploded = true;
	}

	public override void DestroyAction()
	{
		// The guard lets DestroyAction run once per flight, and the flag is set at once so that
		// damage or triggers during the call return early.
		if (_isSleeping || _isExploded) { return; }
		_isExploded = true;

		GameObject explosionObj, damageObj;
		Vector3 initPos = transform.position;
		// Takes the missile out of the object list it joined in Discharge.
		if (Common.objectList != null) { Common.objectList.RemoveUnitList(GetComponent<DynamicObject>()); }
		else { Debug.LogWarning("Not Find objectList"); }

		missileComponent.Stop();
		hp = 0;

		if (semiActive == true) { semiActiveList.Remove(gameObject); }

		//爆発オブジェクトとダメージエリアの生成
		if (explosion != null)
		{
			// The explosion and the damage area both come from their own pools at the captured
			// position; the damage area copies this missile's air, ground and sea damage, uses
			// blastSize as its radius and damageTime as its lifetime, and gets this missile's
			// team.
			explosionObj = explosion.GetComponent<ExplosionObject>().InstantiateInPool(initPos, Quaternion.identity);
			damageObj = Common.damageAreaData.GetComponent<DamageAreaScript>().InstantiateInPool(initPos, Quaternion.identity);
			DamageAreaScript damageAreaScript = damageObj.GetComponent<DamageAreaScript>();
			damageAreaScript.areaShape = Common.AreaShapeEnum.SPHERE;
			damageAreaScript.damageAir = damageAir;
			damageAreaScript.damageGround = damageGround;
			damageAreaScript.damageSea = damageSea;
			damageAreaScript.damageAreaRadius = blastSize;
			damageAreaScript.damageAreaLifeTime = damageTime;
			damageAreaScript.unitTeam = unitTeam;
			damageAreaScript.AwakeDamageArea(shooter, target, weaponData);
			ExplosionObject explosionComponent = explosionObj.GetComponent<ExplosionObject>();
			explosionComponent.size = blastSize;
			explosionComponent.time = blastTime;
			explosionComponent.Explode();
		}

		//個々のパラメータ初期化
		missileComponent.mobility = baseMobility;
		if (lightObj != null) { lightObj.SetActive(false); }
		// On the pooled path, each active smoke or trail object is detached to the scene root so
		// it can fade, and is destroyed after its particle or trail lifetime; an inactive copy
		// takes its place under the missile for the next launch.
		if (isPooling)
		{
			if (Common.MyAccount.missileSmoek && !forceTrail)
			{
				if (exhaust != null)
				{
					exhaust.GetComponent<ParticleSystem>().Stop();
					exhaust.transform.parent = Common.GetRootTransform();
					GameObject newExhaust = Instantiate(exhaust);
					newExhaust.transform.parent = transform;
					newExhaust.SetActive(false);
					newExhaust.GetComponent<ParticleSystem>().Stop();
					Destroy(exhaust, exhaust.GetComponent<ParticleSystem>().startLifetime);
					newExhaust.name = exhaust.name;
					exhaust = newExhaust;
				}
				if (burner != null)
				{
					burner.GetComponent<ParticleSystem>().Stop();
					burner.transform.parent = Common.GetRootTransform();
					GameObject newBurner = Instantiate(burner);
					newBurner.transform.parent = transform;
					newBurner.SetActive(false);
					newBurner.GetComponent<ParticleSystem>().Stop();
					Destroy(burner, burner.GetComponent<ParticleSystem>().startLifetime);
					newBurner.name = burner.name;
					burner = newBurner;
				}
			}
			else
			{
				if (trail != null)
				{
					trail.transform.parent = Common.GetRootTransform();
					GameObject newTrail = Instantiate(trail);
					newTrail.transform.parent = transform;
					newTrail.SetActive(false);
					Destroy(trail, trail.GetComponent<TrailRenderer>().time);
					newTrail.name = trail.name;
					trail = newTrail;
				}
			}
			if (radarIconInst != null) { radarIconInst.SetActive(false); }
			initVelocity = Vector3.zero;
			// The missile goes back under its pool root and deactivates after the wait in
			// SetActiveWaitFrame, while _isSleeping blocks damage and triggers in the meantime.
			transform.parent = myPool.transform;
			CoroutineManager.Start(SetActiveWaitFrame(false));
			_isSleeping = true;
			return;
		}

		// On the non-pooled path, effects are detached so they linger, and then the missile itself
		// is destroyed.
		if (Common.MyAccount.missileSmoek && !forceTrail)
		{
			if (exhaust != null)
			{
				exhaust.GetComponent<ParticleSystem>().Stop();
				exhaust.transform.parent = Common.GetRootTransform();
				Destroy(exhaust, exhaust.GetComponent<ParticleSystem>().startLifetime);
			}
			if (burner != null)
			{
				burner.GetComponent<ParticleSystem>().Stop();
				burner.transform.parent = Common.GetRootTransform();
				Destroy(burner, burner.GetComponent<ParticleSystem>().startLifetime);
			}
		}
		else
		{
			if (trail != null)
			{
				trail.transform.parent = Common.GetRootTransform();
				Destroy(trail, trail.GetComponent<TrailRenderer>().time);
			}
		}
		Destroy(gameObject);
	}

	public IEnumerator SetActiveWaitFrame(bool flag)
	{
		// Waits FieldScale through Common.WaitTime before changing the active state; the null
		// check covers destruction during the wait.
		yield return CoroutineManager.Start(Common.WaitTime(FieldScale, gameObject));
		if (this == null) { yield break; }
		gameObject.SetActive(flag);
	}

	public override void UpdateSeeker(GameObject tempShooter, GameObject tempTarget)
	{
		shooter = tempShooter;
		target = tempTarget;
		isReticleActive = true;
		// The reticle position follows PredictPostion only while a target exists; otherwise the
		// last value is kept.
		if (target != null) { reticlePos = PredictPostion(target); }
	}

	//! ターゲット捕捉がセミアクティブの表示
	public override void Reticle()
	{
		if (!semiActive) { return; }

		// Sizes scale with screen height against 1080 pixels, so the 80-pixel box at 1080 becomes
		// 40 at 540.
		float boxSize = 80f * Screen.height / 1080f;
		GUI.color = Common.HUDColor;
		GUI.skin.label.fontSize = (int)(20f * Screen.height / 1080f);
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;

		//同じ射手のセミアクティブ誘導弾が捕捉中の対象を表示する
		if (target != null && target.GetComponent<DynamicObject>().hp > 0f)
		{
			GameObject enemyMissileTarget;

			// Labels the target of each homing, awake semi-active missile from the same shooter
			// with "Capture", and then pulses the HUD color's alpha with a sine of time.
			foreach (KeyValuePair<GameObject, GameObject> entry in semiActiveList)
			{
				if (entry.Value == shooter)
				{
					if (entry.Key != null)
					{
						Missile enemyMissileComp = entry.Key.GetComponent<Missile>();
						if (enemyMissileComp.IsHoming && !enemyMissileComp.IsSleeping)
						{
							enemyMissileTarget = entry.Key.GetComponent<WeaponObject>().target;
							if (enemyMissileTarget != null)
							{
								if (Camera.main != null)
								{
									GUI.color = Common.MissileReticleWarningFontColor;
									Vector3 screenPos = Camera.main.WorldToScreenPoint(enemyMissileTarget.transform.position);
									// A z value above 0 keeps points behind the camera from being
									// drawn.
									if (screenPos.z > 0f) { GUI.Label(new Rect(screenPos.x + boxSize * 0.5f, (Screen.height - screenPos.y) - boxSize, (100 * Screen.height / 1080f), (50 * Screen.height / 1080f)), "Capture"); }
								}
							}
							GUI.color = Common.HUDColor - Color.black * (Common.HUDColor.a * Mathf.Clamp01(Mathf.Sin(Time.time * 10f)));
						}
					}
				}
			}
		}

		//SARH誘導の基準円を表示する
		if (shooter != null && Camera.main != null)
		{
			// fovMag compares the tangent of half the player's FOV with that of half the default
			// angle, so the circle shrinks as the view widens: at 90 degrees against 45 the ratio
			// is 1 / 0.414 ≈ 2.41, so 470 becomes about 195 pixels at a height of 1080.
			float fovMag = Mathf.Tan((Common.MyAccount.playerCameraFovAngle / 2f) * Mathf.PI / 180f) / Mathf.Tan(defaultPlayerCameraFovAngle / 2f * Mathf.PI / 180f);
			boxSize = (defaultSARHReticleSize * Screen.height / 1080f) / fovMag;

			// The circle is centered where a point 100 × FieldScale ahead of the camera, along the
			// shooter's forward direction, falls on screen.
			Vector3 screenPos = Camera.main.WorldToScreenPoint(Camera.main.transform.position + (shooter.transform.forward * 100f * FieldScale));
			if (screenPos.z > 0f) { GUI.DrawTexture(new Rect(screenPos.x - boxSize * 0.5f, Screen.height - screenPos.y - (boxSize * 0.5f), boxSize, boxSize), semiActiveCircle, ScaleMode.StretchToFill, true, 1f); }
		}
	}
}
