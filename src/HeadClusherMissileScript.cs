/*
 * Flies a missile that climbs above its target and then dives onto it, stepping guideMode from 0
 * to 1 to 2 inside FixedUpdate. Mode 0 calls MidCourseGuidance, which aims at the predicted target
 * position raised by hopUpAltitude. Mode 1 calls SelfGuidance, which aims straight at the
 * prediction with mobility 10. Mode 2 calls FinalGuidance, which restores baseMobility and, unless
 * highManeuver is set, turns the seeker off beyond 60 degrees. Each mode writes
 * missileComponent.TargetPos and IsSeekerEnable, and the proximity fuse after them compares
 * against oldDistance kept from the previous physics step.
 */
using UnityEngine;

public class HeadClusherMissileScript : MissileObject
{
	#region パブリック変数
	//-----------パブリック変数宣言-------------
	// パラメーターの初期化
	[Range(1, 1000)]
	public float hopUpAltitude = 1000;
	//-----------パブリック変数宣言　ここまで-------------
	#endregion
	#region プライベート変数

	//-----------プライベート変数宣言　ここから-------------
	//0.通常誘導
	//1.自己誘導
	//2.終末誘導
	private float turmTime;

	//-----------プライベート変数宣言　ここまで-------------
	#endregion
	/// <summary>
	/// 毎フレーム毎に更新。フレームレート依存。
	/// </summary>
	private void FixedUpdate ()
	{
		// Runs only when event scene mode and layer agree: outside event scenes, objects on the
		// event layer are skipped, and inside event scenes only those objects run.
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
							MidCourseGuidance();
						}
						//自己誘導
						if (guideMode == 1) {
							SelfGuidance();
						}
						//終末誘導
						if (guideMode == 2) {
							FinalGuidance();
						}
						//シーカー有効距離
						float distance = Vector3.Distance (missileComponent.TargetPos, myPos);
						//最終値
						if (guideMode == 0 && distance < (hopUpAltitude + 200f) * FieldScale) {
							// This reads TargetPos as MidCourseGuidance just set it, the raised
							// point. With hopUpAltitude 1000 and FieldScale 1, the climb ends
							// within 1200 units of that point.
							guideMode = 1;
							// turmTime is set once when the climb ends, so the 0.5 to 3 second
							// window below stays fixed and mode 2 is not overwritten back to 1.
							turmTime = flightTime;
						}
						if (guideMode == 1 && flightTime > turmTime + 0.5f && flightTime < turmTime + 3.0f) {
							// Mode 2 starts only if the nose comes within 5 degrees of the
							// prediction inside that window. Once the window closes, the missile
							// stays in mode 1 for the rest of its flight.
							if (Vector3.Angle (PredictPostion (target) - myPos, transform.forward) < 5.0f) {
								guideMode = 2;
							}
						}
						//ターゲットとの距離
						distance = Vector3.Distance (missileComponent.TargetPos, myPos);
						//ターゲットとの距離
						distance = Vector3.Distance (missileComponent.TargetPos, myPos);
						//VT範囲内なら自爆
						if (distance < VTRange * FieldScale) {
							//VT範囲の半分以内なら問答無用で破壊
							if (distance < VTRange * FieldScale * 0.5f) {
								// With VTRange 20 and FieldScale 1, anything under 10 units
								// detonates at once. Between 10 and 20 it waits until the distance
								// grows past the value stored on the previous step.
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
		if (Vector3.Distance (initialPos, targetPos) < hopUpAltitude * FieldScale * 4) {
			// hopUpAltitude only ever shrinks. Launched 2000 units from the prediction with
			// hopUpAltitude 1000 and FieldScale 1, 2000 is under 4000, so it becomes 500 and stays
			// at most that on later steps.
			hopUpAltitude = Vector3.Distance(initialPos, targetPos) * 0.25f / FieldScale;
		}
		//ディセーブル状態ならそのまま
		missileComponent.IsSeekerEnable = true;
		//セミアクティブかつシューターが居る場合は照射角度を満たしているかどうか
		if (shooter != null && semiActive) {
			// With semiActive set, the seeker stays on only while the target lies within 10
			// degrees of the shooter's forward direction.
			if (Vector3.Angle (target.transform.position - shooter.transform.position, shooter.transform.forward) > 10f) {
				missileComponent.IsSeekerEnable = false;
			}
		}
		missileComponent.TargetPos = targetPos + Vector3.up * hopUpAltitude * FieldScale;
	}


	//<summary>
	//自己誘導。自己保証用のベクトルを取り出すところを担当。
	//</summary>
	public void SelfGuidance ()
	{
		missileComponent.mobility = 10.0f;
		//ディセーブル状態ならそのまま
		missileComponent.IsSeekerEnable = true;
		//セミアクティブかつシューターが居る場合は照射角度を満たしているかどうか
		if (shooter != null && semiActive) {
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
		Vector3 myPos = transform.position;
		Vector3 forward = transform.forward;

		missileComponent.mobility = baseMobility;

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
}
