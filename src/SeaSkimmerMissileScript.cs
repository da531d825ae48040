/*
 * Flies a missile that cruises level at a set height above its target, then homes straight in. In
 * guideMode 0, MidCourseGuidance keeps an aim point 800 scaled units ahead along the level bearing
 * to the target, at skimmerAltitude plus 20 above the target's predicted height, and lifts that
 * point over any StaticObject in the way. Once the aim point lies within 30 units of the
 * prediction, guideMode becomes 1 and SelfGuidance homes in with doubled mobility. Proximity fuse
 * and lifetime checks follow.
 */
using UnityEngine;

public class SeaSkimmerMissileScript : MissileObject
{
	#region パブリック変数
	//-----------パブリック変数宣言-------------
	[Range(1, 200)]
	public float skimmerAltitude = 100;
	//-----------パブリック変数宣言　ここまで-------------
	#endregion
	/// <summary>
	/// 毎フレーム毎に更新。フレームレート依存。
	/// </summary>
	private void FixedUpdate ()
	{
		if ((!Common.EventSceneMode && gameObject.layer != Common.EventLayerID) || (Common.EventSceneMode && gameObject.layer == Common.EventLayerID)) {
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
						//とりあえずまっすぐ前に飛ぶ
						missileComponent.IsSeekerEnable = false;
					} else {//ターゲットが生きてる場合の通常処理
						missileComponent.IsSeekerEnable = true;
						//途中誘導
						if (guideMode == 0) {	
							MidCourseGuidance ();
						}
						//自己誘導
						if (guideMode == 1) {
							SelfGuidance ();
						}
						//終末誘導
						if (guideMode == 2) {
							FinalGuidance ();
						}
						//シーカー有効距離
						float distance = Vector3.Distance (PredictPostion (target), missileComponent.TargetPos);
						//最終値
						if (distance < 30f) {
							// Mode 1 starts once this step's aim point, not the missile itself,
							// lies within 30 units of the prediction.
							guideMode = 1;
						}
						distance = Vector3.Distance (PredictPostion (target), myPos);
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
		Vector3 targetPos = PredictPostion (target) + Vector3.up * 20 * FieldScale;
		Vector3 myPos = transform.position;
		// myPos becomes a reference point at cruise height above the missile's own x and z.
		// Because the aim vector below adds exactly this height to targetPos, its y part is zero
		// and the aim stays level.
		myPos.y = targetPos.y + skimmerAltitude * FieldScale;
		//ディセーブル状態ならそのまま
		missileComponent.IsSeekerEnable = true;
		//セミアクティブかつシューターが居る場合は照射角度を満たしているかどうか
		if (shooter != null && semiActive) {
			if (Vector3.Angle (target.transform.position - shooter.transform.position, shooter.transform.forward) > 10f) {
				missileComponent.IsSeekerEnable = false;
			}
		}
		//指定どおりに変更する
		missileComponent.TargetPos = myPos + (targetPos + Vector3.up * skimmerAltitude * FieldScale - myPos).normalized * 800 * FieldScale;
		float distance = Vector3.Distance (transform.position, missileComponent.TargetPos);
		// Any StaticObject on the line to the aim point replaces the aim with the hit point raised
		// 100 scaled units. With several hits, the last one in the returned array wins.
		foreach (RaycastHit rayHit in Physics.RaycastAll (transform.position, missileComponent.TargetPos - transform.position, distance)) {
			if (rayHit.transform.GetComponent<StaticObject> () && rayHit.distance < distance) {
				missileComponent.TargetPos = rayHit.point + Vector3.up * 100 * FieldScale;
			}
		}
	}


	//<summary>
	//自己誘導。自己保証用のベクトルを取り出すところを担当。
	//</summary>
	public void SelfGuidance ()
	{
		Vector3 myPos = transform.position;
		Vector3 forward = transform.forward;

		// Mobility is doubled for the final approach.
		missileComponent.mobility = baseMobility * 2;

		//ディセーブル状態ならそのまま
		missileComponent.IsSeekerEnable = true;
		//高機動以外で進行方向の角度に依存
		if (!highManeuver && Vector3.Angle (PredictPostion (target) - myPos, forward) > 60f) {
			missileComponent.IsSeekerEnable = false;
			//セミアクティブかつシューターが居る場合は照射角度を満たしているかどうか
		} else if (shooter != null && semiActive) {
			if (Vector3.Angle (target.transform.position - shooter.transform.position, shooter.transform.forward) > 10f) {
				missileComponent.IsSeekerEnable = false;
			}
		}
		//指定どおりに変更する
		missileComponent.TargetPos = PredictPostion (target);
	}

	//<summary>
	//終末誘導。自己保証用のベクトルを取り出すところを担当。
	//</summary>
	public void FinalGuidance ()
	{
	}
}
