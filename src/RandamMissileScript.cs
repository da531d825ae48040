/*
 * Flies a homing missile that weaves toward its target by adding random offsets to its aim point.
 * Start draws errarPos and itanoTIME and launches ChangeErrarPos, which redraws errarPos every 5 +
 * RandLocal()*2 seconds. FixedUpdate first uses MidCourseGuidance, aiming at the prediction plus
 * errarPos with doubled mobility, until a timer, angle or distance test sets guideMode to 1.
 * SelfGuidance then switches an extra itanoDiffPos offset on and off on a timer and changes
 * mobility along with it.
 */
using UnityEngine;
using System.Collections;

public class RandamMissileScript : MissileObject
{
	#region パブリック変数
	//-----------パブリック変数宣言-------------
	public Vector3 itanoDiffPosRange = new Vector3(100f,40f,10f);
	public float errarLength = 80f;
	//-----------パブリック変数宣言　ここまで-------------
	#endregion
	#region プライベート変数

	//-----------プライベート変数宣言　ここから-------------
	//0.通常誘導
	//1.自己誘導
	//2.終末誘導
	private Vector3 errarPos;
	private Vector3 itanoDiffPos;
	private float itanoTimer;
	private float itanoTIME;

	//-----------プライベート変数宣言　ここまで-------------
	#endregion
	private void Start ()
	{
		// Each axis is RandLocal()*2-1 times errarLength, so a draw of 0.75 with errarLength 80
		// gives 40 on that axis.
		errarPos = new Vector3 ((RandLocal () * 2 - 1) * errarLength, (RandLocal () * 2 - 1) * errarLength, (RandLocal () * 2 - 1) * errarLength);
		// Sets the per-missile jink period; a draw of 0.5 gives 0.8 seconds.
		itanoTIME = 0.6f + (RandLocal () * 0.4f);
		CoroutineManager.Start (ChangeErrarPos ());
	}
	IEnumerator ChangeErrarPos ()
	{
		while (true) {
			yield return CoroutineManager.Start (Common.WaitTime ((5f + RandLocal () * 2), gameObject));
			// Stops redrawing once the component is gone or the missile is destroyed.
			if (this == null || _isDestroyed) {
				yield break;
			}
			// Redraws use RandLocal() directly, without the *2-1 step used in Start.
			errarPos = new Vector3 (RandLocal () * errarLength, RandLocal () * errarLength, RandLocal () * errarLength);
		}
	}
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
						//ターゲットとの距離
						float distance = Vector3.Distance (PredictPostion (target), transform.position);
						//最終値
						if (delayTime + 1.0f < flightTime || Vector3.Angle (PredictPostion (target) - myPos, forward) < 10f || distance < 50f) {
							// Mode 1 starts when more than 1 second has passed since delayTime,
							// the nose is within 10 degrees of the prediction, or the prediction
							// is under 50 units away.
							guideMode = 1;
						}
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
			}
		}
	}

	//-----------プライベート関数宣言　ここから-------------
	public void MidCourseGuidance ()
	{
		//変更前に値をチェックする
		missileComponent.mobility = baseMobility * 2;
		//指定どおりに変更する
		missileComponent.TargetPos = PredictPostion (target) + errarPos;
	}


	//<summary>
	//自己誘導。自己保証用のベクトルを取り出すところを担当。
	//</summary>
	public void SelfGuidance ()
	{
		Vector3 myPos = transform.position;
		Vector3 forward = transform.forward;
		Vector3 targetPos = target.transform.position;
		float y = transform.localEulerAngles.y;
		float z1 = (itanoDiffPosRange.x * Mathf.Cos (y)) - (itanoDiffPosRange.z * Mathf.Sin (y));
		float x1 = (itanoDiffPosRange.z * Mathf.Cos (y)) - (itanoDiffPosRange.x * Mathf.Sin (y));
		// Scales the jink by closeness, using last step's distance: an oldDistance of 100 gives
		// 0.5, and 250 or more gives 1.
		float p = Mathf.Clamp01 ((oldDistance + 50f) / 300f);
		itanoTimer += Time.deltaTime;
		// Starts a jink when the timer passes itanoTIME, no offset is active and the target is
		// ahead. Resetting the timer here stops the next test from clearing the offset in the same
		// step.
		if (itanoTimer > itanoTIME && itanoDiffPos == Vector3.zero && Vector3.Angle (targetPos - myPos, transform.forward) < 90f) {
			// The z term reduces to RandLocal() * x1, and all three axes are then multiplied by
			// FieldScale and p.
			itanoDiffPos = new Vector3 ((RandLocal () * 2 - 1) * z1, 
				(RandLocal () * 2 - 1) * itanoDiffPosRange.y, 
				(RandLocal () * 2 - 1 + 1) * x1 * 0.5f) * FieldScale * p;
			itanoTimer = 0;
			missileComponent.mobility = 20.0f * baseMobility;
		}
		if (itanoTimer > itanoTIME && itanoDiffPos != Vector3.zero && Vector3.Angle (targetPos - myPos, transform.forward) < 90f) {
			// Ends a jink after another itanoTIME has passed, leaving mobility at five times
			// baseMobility until the next one starts.
			itanoDiffPos = Vector3.zero;
			itanoTimer = 0.0f;
			missileComponent.mobility = 5.0f * baseMobility;
		}
		if (Vector3.Distance (targetPos, myPos) < 10f) {
			itanoDiffPos = Vector3.zero;
			itanoTimer = 0.0f;
			missileComponent.mobility = baseMobility;
		}
		if (Vector3.Angle (targetPos - myPos, transform.forward) > 90f) {
			itanoDiffPos = Vector3.zero;
			// When the target is behind the nose, the offset is cleared and the timer is set to
			// -3, so the next jink waits itanoTIME plus 3 seconds. Mobility is halved.
			itanoTimer = -3.0f;
			missileComponent.mobility = 0.5f * baseMobility;
		}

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
		missileComponent.TargetPos = PredictPostion (target) + (itanoDiffPos + errarPos) * FieldScale;
	}

	//<summary>
	//終末誘導。自己保証用のベクトルを取り出すところを担当。
	//</summary>
	public void FinalGuidance ()
	{
	}
}
