/*
 * Adds per-step flight logic to BombObject. It counts flight time and, after delayTime, steers the
 * Bomb component toward the target's predicted point. It detonates by proximity or timeout and
 * sends a missile warning to the target while homing.
 */
using UnityEngine;

public class BombScript : BombObject
{      

    // 単体更新用。（大オブジェクトプーリング対応用）
    void FixedUpdate()
    {
		// Runs only when the layer matches the scene mode: event-layer objects in event scenes,
		// and other objects outside them.
		if ((!Common.EventSceneMode && this.gameObject.layer != Common.EventLayerID) ||
            ( Common.EventSceneMode && this.gameObject.layer ==  Common.EventLayerID))
        {
            if (_isSleeping) return; //プール時の当たり判定回避

            Vector3 currentPos = this.transform.position;

            // 飛翔時間増加。
            flightTime += Time.deltaTime;

            // 発射直後はターゲットを洗濯しない
            if (delayTime < flightTime)
            {
                // 対象が無い場合はまっすぐ進むだけ
                if (target == null)
                {
                    bombComponent.IsSeekerEnable = false;
                }
                else
                {
                    bombComponent.IsSeekerEnable = true;

                    // 接近判定。近づいてきたら信管を作動。
                    float distance = Vector3.Distance(PredictPostion(target), currentPos);
                    bombComponent.TargetPos = PredictPostion(target);
                    
                    // 機銃・VTスレッショルド判定
                    if (distance < VTRange * FieldScale)
                    {
                        // 対象に十分近づいたら判断。既定の距離より近づいていたら起爆するように。
                        if (distance < VTRange * FieldScale * 0.5f)
                        {
                            DestroyAction();
                        }

                        // 遠ざかり始めたら起爆する
                        if (oldDistance < distance)
                        {
                            DestroyAction();
                        }
                    }
                    
                    // 飛翔中の距離を保存し次フレームで比較する。
                    oldDistance = Vector3.Distance(PredictPostion(target), currentPos);
                }
            }

            // 最大飛行時間を超えたら爆発
            if (flightTime >= lifeTime) DestroyAction();

            // 誘導モードならロックを通知する。
            if (bombComponent.IsHoming && target != null) target.GetComponent<DynamicObject>().MissileWarningReceiver(this.gameObject);
        }
    }
}
