/*
 * Flies a two-phase homing missile. After delayTime, FixedUpdate steers with MidCourseGuidance
 * while guideMode is 0 and with SelfGuidance once it is 1, then checks the proximity fuse and the
 * lifetime. Both phases aim at PredictPostion(target), and the second adds a 60 degree seeker
 * limit unless highManeuver is set. guideMode is only ever set to 1 here, so the switch is one
 * way.
 */
using UnityEngine;

public class NormalMissileScript : MissileObject
{
	#region パブリック変数
	//-----------パブリック変数宣言-------------
	#endregion
	#region プライベート変数
	//-----------プライベート変数宣言　ここから-------------


	//-----------プライベート変数宣言　ここまで-------------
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
				Vector3 forward = transform.forward;
				//経過時間
				flightTime += Time.deltaTime;
				//ブースター時間が過ぎてたら消火
				if (missileComponent.boostTime < flightTime && burner != null) {
					if (burner.GetComponent<ParticleSystem> ().isPlaying)
						burner.GetComponent<ParticleSystem> ().Stop ();
				}
				if (delayTime < flightTime) {
					//ターゲットが非アクティブならnullにする
					if (target != null && !target.activeInHierarchy) {
						// An inactive target is dropped for good. Later steps keep the seeker off,
						// and this script stops writing TargetPos.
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
											
						//ターゲットとの距離
						float distance = Vector3.Distance (PredictPostion (target), transform.position);
						//最終値
						if (delayTime + 3.0f < flightTime || Vector3.Angle (PredictPostion (target) - myPos, forward) < 20f || distance < 50f) {
							// Any one of three tests moves the missile to mode 1: more than 3
							// seconds past delayTime, the nose within 20 degrees of the
							// prediction, or the target closer than 50 unscaled units. The switch
							// comes after this step's guidance call, so SelfGuidance first runs on
							// the next step.
							guideMode = 1;
						}	
						//VT範囲内なら自爆
						if (distance < VTRange * FieldScale) {
							//VT範囲の半分以内なら問答無用で破壊
							if (distance < VTRange * FieldScale * 0.5f) {
								// oldDistance holds the distance from the previous step. A missile
								// that passes its closest point inside VTRange therefore detonates
								// on the first step it moves away.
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
		//ディセーブル状態ならそのまま
		missileComponent.IsSeekerEnable = true;
		//セミアクティブかつシューターが居る場合は照射角度を満たしているかどうか
		if (shooter != null && semiActive) {
			if (Vector3.Angle (target.transform.position - shooter.transform.position, shooter.transform.forward) > 10f) {
				missileComponent.IsSeekerEnable = false;
			}
		}
		//変更前に値をチェックする
		if (baseMobility < 1) {	
			// baseMobility is floored at 1 during this phase, so 0.4 becomes 1 while 3 stays 3.
			missileComponent.mobility = 1f;
		} else {//武器データから直接通し。品が一つのとき
			missileComponent.mobility = baseMobility;
		}
		//指定どおりに変更する
		missileComponent.TargetPos = PredictPostion (target);
	}


	//<summary>
	//自己誘導。自己保証用のベクトルを取り出すところを担当。
	//</summary>
	public void SelfGuidance ()
	{
		Vector3 myPos = transform.position;
		Vector3 forward = transform.forward;

		missileComponent.mobility = baseMobility;

		//ディセーブル状態ならそのまま
		missileComponent.IsSeekerEnable = true;
		//高機動以外で進行方向の角度に依存
		if (!highManeuver && Vector3.Angle (PredictPostion (target) - myPos, forward) > 60f) {
			// Unless highManeuver is set, a prediction more than 60 degrees off the nose turns the
			// seeker off, and the semi-active check is then skipped.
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
