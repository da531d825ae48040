/*
 * Flies a missile that carries a Launcher: it cruises toward the target, releases bombs from the
 * Launcher over spreadingLength of its path, then turns and homes in. Discharge replaces the base
 * launch with a short drop from the rack and resets flight state. FixedUpdate then runs
 * MidCourseGuidance at cruiseAltitude and starts SpreadBomb once, when GetBombReticlePos predicts
 * impacts near the target. After reaching the point above the target it rotates about a fixed axis
 * in SelfGuidance, and it homes with FinalGuidance once the target is within 60 degrees of the
 * nose. FixedUpdate fetches the Launcher reference that both bomb methods use.
 */
using UnityEngine;
using System.Collections;
[RequireComponent( typeof( Launcher ) )]
public class StandOffDispenserScript : MissileObject
{
	#region パブリック変数
	//-----------パブリック変数宣言-------------
	// パラメーターの初期化
	[Range(1, 2000)]
	public float cruiseAltitude = 500;
	public float spreadingLength = 200;
	public float burst = 20;
	//-----------パブリック変数宣言　ここまで-------------
	#endregion
	#region プライベート変数

	//-----------プライベート変数宣言　ここから-------------
	//0.通常誘導
	//1.自己誘導
	//2.終末誘導
	private float turmTime;
	private Launcher launcherScript;
	private Vector3 vectorTorque;
	private bool isSpreadBomb = false;
	//-----------プライベート変数宣言　ここまで-------------
	#endregion
	public override IEnumerator Discharge (GameObject tempShooter, GameObject tempTarget, WeaponData tempWeaponData)
	{
		if (!_isLoaded) {
			_isLoaded = true;
		}

		// The base launch is started, not awaited, so it runs alongside the rest of this
		// coroutine.
		CoroutineManager.Start (base.Discharge (tempShooter, tempTarget, tempWeaponData));
		if (Common.objectList != null) {
			Common.objectList.AddUnitList (GetComponent<DynamicObject> ());
		} else {
			Debug.LogWarning ("Not Find objectList");
		}
		//設定をココに
		yield return new WaitForFixedUpdate ();
		if (this == null || _isDestroyed) {
			yield break;
		}
		//何か対策しておかないと発射不可能
		if (!railLanch) {
			// Without a rail launch, the missile is lowered over eight physics steps. The steps
			// are 0.2, 0.25, 0.3 and 0.35, then 0.4, 0.35, 0.3 and 0.25, each times FieldScale,
			// for 2.4 in total. An iteration that fails the layer filter neither waits nor moves.
			for (int i = 0; i < 4; i++) {
				if (!Common.EventSceneMode && gameObject.layer != Common.EventLayerID || (Common.EventSceneMode && gameObject.layer == Common.EventLayerID)) {
					yield return new WaitForFixedUpdate ();
					// Each wait is followed by this check, because the missile can be destroyed
					// while the coroutine is suspended.
					if (this == null || _isDestroyed) {
						yield break;
					}
					transform.localPosition -= new Vector3 (0, (i + 4) * FieldScale * 0.05f, 0);
				}
			}
			for (int i = 0; i < 4; i++) {
				if (!Common.EventSceneMode && gameObject.layer != Common.EventLayerID || (Common.EventSceneMode && gameObject.layer == Common.EventLayerID)) {
					yield return new WaitForFixedUpdate ();
					if (this == null || _isDestroyed) {
						yield break;
					}
					transform.localPosition -= new Vector3 (0, (8 - i) * FieldScale * 0.05f, 0);
				}
			}
		}
		shooter = tempShooter;
		target = tempTarget;
		weaponData = tempWeaponData;
		//セミアクティブだった場合はリストに登録
		if (semiActive) {
			semiActiveList.Add (gameObject, shooter);
		}
		// tempShooter must carry a DynamicObject, since the team is copied from it.
		unitTeam = shooter.GetComponent<DynamicObject> ().unitTeam;
		if (Common.MyAccount.missileSmoek && !forceTrail) {
			if (exhaust != null) {
				exhaust.SetActive (true);
				exhaust.GetComponent<ParticleSystem> ().Play ();
			} 
			if ( burner != null) {
				burner.SetActive (true);
				burner.GetComponent<ParticleSystem> ().Play ();
			}
		} else if (trail != null) {
			trail.SetActive (true);
		}
		if (lightObj != null) {
			lightObj.SetActive (true);
		}
		//レーダーアイコン
		radarIconInst.SetActive (true);
		//発射音
		shootSEMaker.GetComponent<AudioSource>().Play();
		// わざと発射というコマンドを分けた。
		initialPos = transform.position;
		// Detaching to the root transform lets the missile move free of the shooter's transform.
		transform.parent = Common.GetRootTransform ();
		missileComponent.InitVelocity = initVelocity;
		missileComponent.Discharge ();
		flightTime = 0;
		_isExploded = false;
		_isSleeping = false;
		// Flight state is reset after missileComponent.Discharge, so each launch begins in mode 0
		// with no bombs spread.
		guideMode = 0;
		isSpreadBomb = false;
		if (GetComponent<PurgeChild> ()) {
			CoroutineManager.Start (GetComponent<PurgeChild> ().Purge (shooter, target));
		}
		if (GetComponent<Collider> ()) {
			GetComponent<Collider> ().enabled = true;
		}


	}

	/// <summary>
	/// 毎フレーム毎に更新。フレームレート依存。
	/// </summary>
	private void FixedUpdate ()
	{
		if ((!Common.EventSceneMode && gameObject.layer != Common.EventLayerID) || (Common.EventSceneMode && gameObject.layer == Common.EventLayerID)) {
			// RequireComponent ensures a Launcher is present; it is looked up here before
			// GetBombReticlePos and SpreadBomb use it.
			if (launcherScript == null) {
				launcherScript = GetComponent<Launcher> ();
			}
			//誘爆でおかしくなるので抑制
			if (!_isSleeping) {
				//自分の位置
				Vector3 myPos = transform.position;
				//経過時間
				flightTime += Time.deltaTime;
				//ブースター時間が過ぎてたら消火
				if (missileComponent.boostTime < flightTime && burner != null) {
					if (burner.GetComponent<ParticleSystem> ().isPlaying)
						burner.GetComponent<ParticleSystem> ().Stop ();
				}
				//指令誘導に入る
				if (delayTime < flightTime) {
					//ターゲットが非アクティブならnullにする
					if (target != null && !target.activeInHierarchy) {
						target = null;
					}
					if (target == null) {
						//ターゲットが失われた時の処理
						missileComponent.IsSeekerEnable = false;					
					} else {//ターゲットが生きてる場合の通常処理
						missileComponent.IsSeekerEnable = true;
						//巡航誘導
						if (guideMode == 0) {
							MidCourseGuidance ();
						}
						//水平飛行
						if (guideMode == 1) {
							SelfGuidance ();
						}
						//終末誘導
						if (guideMode == 2) {
							FinalGuidance ();
						}
						//シーカー有効距離
						float distance = Vector3.Distance (PredictPostion (target) + Vector3.up * cruiseAltitude * FieldScale, myPos);
						//最終値
						//最終値
						if (guideMode == 0 && distance < 10) {
							// Coming within 10 unscaled units of the point cruiseAltitude above
							// the prediction ends the cruise. vectorTorque is fixed at this moment
							// as the horizontal axis at right angles to the current heading, and
							// turmTime marks the start of the turn.
							guideMode = 1;
							vectorTorque = Vector3.Cross (transform.forward, Vector3.up).normalized;
							turmTime = flightTime;
						}
						// This check runs in the same step as the switch above. A target already
						// within 60 degrees of the nose therefore skips SelfGuidance entirely, and
						// turmTime is reset for FinalGuidance.
						if (guideMode == 1 && Vector3.Angle (PredictPostion (target) - myPos, transform.forward) < 60f) {
							guideMode = 2;
							turmTime = flightTime;
						}
						// Bombs are spread at most once per launch, and only while still cruising,
						// when the predicted impact point lies within half of spreadingLength of
						// the prediction.
						if (guideMode == 0 && !isSpreadBomb && Vector3.Distance (PredictPostion (target), GetBombReticlePos ()) < spreadingLength * FieldScale * 0.5f) {
							isSpreadBomb = true;
							CoroutineManager.Start (SpreadBomb ());
						}
						//ターゲットとの距離
						distance = Vector3.Distance (PredictPostion (target), myPos);
						//VT範囲内なら自爆
						if (distance < VTRange * FieldScale) {
							//VT範囲の半分以内なら問答無用で破壊
							if (distance < VTRange * FieldScale * 0.5f) {
								DestroyAction ();
							}
							//前回ループ時の距離より遠くなったら
							if (oldDistance < distance) {
								DestroyAction ();
							}
						}
						//ループ内距離を保存。
						oldDistance = Vector3.Distance (PredictPostion (target), transform.position);
					}
				}
				//生存時間が過ぎたら処理
				if (flightTime >= lifeTime) {
					DestroyAction ();
				}	
				//レーダー警報
				if (missileComponent.IsHoming && target != null) {
					target.GetComponent<DynamicObject> ().MissileWarningReceiver (gameObject);
				}
			}
		}
	}

	//-----------プライベート関数宣言　ここから-------------
	public void MidCourseGuidance ()
	{
		Vector3 targetPos = PredictPostion (target);
		Vector3 myPos = transform.position;
		myPos.y = targetPos.y + cruiseAltitude * FieldScale;
		//ディセーブル状態ならそのまま
		missileComponent.IsSeekerEnable = true;
		//セミアクティブかつシューターが居る場合は照射角度を満たしているかどうか
		if (shooter != null && semiActive) {
			if (Vector3.Angle (target.transform.position - shooter.transform.position, shooter.transform.forward) > 10f) {
				missileComponent.IsSeekerEnable = false;
			}
		}
		//指定どおりに変更する
		missileComponent.TargetPos = myPos + (targetPos + Vector3.up * cruiseAltitude * FieldScale - myPos).normalized * 800 * FieldScale;
	}

	public void SelfGuidance ()
	{
		missileComponent.IsSeekerEnable = false;
		// The turn rate ramps with time since turmTime: 0 degrees per step at first, 0.45 after 1
		// second, and the full 1.5 from about 3.3 seconds on.
		transform.Rotate (vectorTorque * 1.5f * Mathf.Clamp01 ((flightTime - turmTime) * 0.3f), Space.World);
	}

	//<summary>
	//終末誘導。自己保証用のベクトルを取り出すところを担当。
	//</summary>
	public void FinalGuidance ()
	{
		Vector3 myPos = transform.position;
		Vector3 forward = transform.forward;
		//ディセーブル状態ならそのまま
		missileComponent.IsSeekerEnable = true;
		//高機動以外で進行方向の角度に依存
		if (!highManeuver && Vector3.Angle (PredictPostion (target) - myPos, forward) > 80f) {
			missileComponent.IsSeekerEnable = false;
			//セミアクティブかつシューターが居る場合は照射角度を満たしているかどうか
		} else if (shooter != null && semiActive) {
			if (Vector3.Angle (target.transform.position - shooter.transform.position, shooter.transform.forward) > 10f) {
				missileComponent.IsSeekerEnable = false;
			}
		}
		// Mobility is 2 for the first 2 seconds after turmTime, which is set on entering mode 2,
		// and 1 after that.
		if (flightTime < turmTime + 2) {
			missileComponent.mobility = 2f;
		} else {//武器データから直接通し。品が一つのとき
			missileComponent.mobility = 1f;
		}
		//指定どおりに変更する
		missileComponent.TargetPos = PredictPostion (target);
	}
	public Vector3 GetBombReticlePos ()
	{
		Vector3 myPos = transform.position;
		Vector3 velocity = GetComponent<Rigidbody>().velocity;
		Vector3 endPos = Vector3.zero;
		Vector3 bombReticlePos = Vector3.zero;
		float distance;
		float minDis = float.PositiveInfinity;
		float deltaTime = 2.0f; //数値が低いほど精度が高くなる
		float t = 40.0f; //最大弾道シミュレート時間
		// Adds a bomb's launch velocity, along the first launch point's forward direction if one
		// exists, otherwise along the missile's own.
		if( launcherScript.launchPos.Length > 0 )
			velocity += launcherScript.launchPos [0].transform.forward * launcherScript.launchSpeed * 0.2777f * FieldScale;
		else
			velocity += transform.forward * launcherScript.launchSpeed * 0.2777f * FieldScale;
		// Samples the curve every 2 seconds up to 38 and returns the last sample before the
		// distance to the prediction starts to grow. For example, distances of 900, 500, 300 and
		// 350 return the 300 sample at 4 seconds. If the distance never grows, the 38-second
		// sample is returned.
		for (float time = 0.0f; time < t; time += deltaTime) {
			endPos = Common.GetParabolaCurve (time, myPos, velocity, 0.5f, launcherScript.weapon.GetComponent<Bomb> ().drag);
			distance = Vector3.Distance (endPos, PredictPostion (target)); //弾着位置と目標位置の距離が離れ始めたら直前の位置を返す
			if (distance > minDis) {
				Debug.DrawLine( myPos, bombReticlePos );
				return bombReticlePos;
			}
			minDis = distance;
			bombReticlePos = endPos; 
		}
		return bombReticlePos;
	}
	public IEnumerator SpreadBomb ()
	{
		Vector3 startPos = transform.position;
		Vector3 currentPos = startPos;
		Vector3 oldPos = startPos;
		float distance = 0;
		// With spreadingLength 200, burst 20 and FieldScale 1, one bomb is released every 10 units
		// travelled.
		float deltaLength = spreadingLength * FieldScale / (float)burst;
		int count = 0;
		float speed = GetComponent<Rigidbody> ().velocity.magnitude;
		while (count < burst ) {
			// Holds speed at its value when spreading began, keeping the current direction.
			GetComponent<Rigidbody> ().velocity = GetComponent<Rigidbody> ().velocity.normalized *  speed;
			currentPos = transform.position;
			distance += Vector3.Distance (currentPos, oldPos);
			// Travel accumulates across steps, and each whole deltaLength fires one bomb. With a
			// remainder of 0 and 25 units moved, two bombs go out and 5 units carry over.
			int number = Mathf.FloorToInt (distance / deltaLength);
			if (number > 0) {
				for (int i = 0; i < number; i++) {
					// Falls back to this missile as the shooter when none is set, and passes no
					// target.
					launcherScript.Discharge (shooter != null ? shooter : gameObject, null, weaponData);
					count++;
					distance -= deltaLength;
				}
			}
			oldPos = currentPos;
			yield return new WaitForFixedUpdate ();
			if (this == null || _isDestroyed) {
				yield break;
			}
		}
	}
}
