/*
 * Steers a ground vehicle through its Car component, toward a target transform or straight ahead,
 * and detours around obstacles in front. FixedUpdate calls CarControl while hp is positive and the
 * event-mode and layer test passes. CarControl re-plans every 0.5 seconds and writes its decisions
 * into the Car's targetPos, isBack and isMove fields. CheckCollision uses CheckObject's sphere
 * casts to either back off or pick a detour point to the side. The avoidCollisionFlag field
 * records whether such a detour is under way.
 */
using UnityEngine;

[RequireComponent(typeof(Car))]
public class TankScript : GroundObject {

    public enum CarStatesEnum {
        FORWARD,
        TARGET,
        STOP,
    }

    /// <summary>
    /// Cached in Start, so the Car-driving methods need Start to have run first.
    /// </summary>
    private Car carCompornent;
    public CarStatesEnum CarStates = CarStatesEnum.TARGET;
    public Transform targetTrans;

    [HideInInspector]
    public int currentWayPointID = 0;
    public WayPointsManager wayPoints;

    private float controlUpdateTime;
    public float safeDistance = 50;

    /// <summary>
    /// Set once a side detour is chosen; while it is set, CarControl keeps checking until the tank
    /// is within 1 unit of the detour point.
    /// </summary>
    public bool avoidCollisionFlag = false;

    void Start() {
        carCompornent = GetComponent<Car>();
    }

    void FixedUpdate() {
        if (!Common.EventSceneMode && gameObject.layer != Common.EventLayerID ||
            Common.EventSceneMode && gameObject.layer == Common.EventLayerID) {

            // 行動モードの決定
            if (hp > 0.0f) {
                CarControl();
            }
        }
    }

    public override void DestroyAction() {
        if (!IsDestroyed) {
            carCompornent.targetSpeed = 0;
            carCompornent.isMove = false;
            // A small random upward impulse at a random horizontal offset makes the wreck jolt and
            // tilt as it stops.
            gameObject.GetComponent<Rigidbody>().AddForceAtPosition(Vector3.up * 0.002f * RandLocal(),
                                                                    Vector3.right * (RandLocal() - 0.5f) +
                                                                    Vector3.forward * (RandLocal() - 0.5f),
                                                                    ForceMode.Impulse);
        }
        // Called even when IsDestroyed is already true, so the base class runs on every call.
        base.DestroyAction();
    }

    private void CarControl() {
        // Under FixedUpdate, Time.deltaTime is the fixed step, so this timer counts down real time
        // between re-plans.
        controlUpdateTime -= Time.deltaTime;
        if (controlUpdateTime <= 0.0f) {
            Vector3 position = transform.position;
            Vector3 forward = transform.forward;
            controlUpdateTime = 0.5f;

            if (avoidCollisionFlag) {
                CheckCollision();

                if (Vector3.Distance(position, carCompornent.targetPos) < 1.0f) {
                    avoidCollisionFlag = false;
                }
            }
            else {
                if (CarStates != CarStatesEnum.STOP) {
                    if (carCompornent.isBack) {
                        // Reversing ends once the target lies within about 78 degrees of the nose,
                        // since that is where the dot product passes 0.2.
                        if (Vector3.Dot((carCompornent.targetPos - position).normalized, forward) > 0.2f) {
                            carCompornent.isBack = false;
                        }
                    }
                    else {
                        // 移動
                        if (CarStates == CarStatesEnum.TARGET && targetTrans) {
                            carCompornent.targetPos = targetTrans.position;
                        }
                        if (CarStates == CarStatesEnum.FORWARD && targetTrans) {
                            // FORWARD still needs targetTrans to be set, although it aims at a
                            // point 100 units straight ahead.
                            carCompornent.targetPos = position + forward * 100;
                        }

                        CheckCollision();
                    }
                }
                else {
                    carCompornent.isMove = false;
                }
            }
        }
    }

    private void CheckCollision() {
        Vector3 position = transform.position;
        Vector3 forward = transform.forward;
        Vector3 col = CheckObject(position, forward);

        // 衝突
        if (Vector3.Distance(col, position) < 3.0f) {
            carCompornent.isBack = true;
            avoidCollisionFlag = false;
            carCompornent.targetPos = position - forward * 30 * FieldScale;

            print("BACK");
        }
        else if (col != Vector3.zero) {
            Vector3 colLeft = col;
            Vector3 colRight = col;
            int i = 0;
            // Each step moves 30 * FieldScale to the left of the last hit point and casts again
            // from the tank. The loop stops when the cast finds nothing, or after six steps (i
            // runs from 0 to 5).
            while (colLeft != Vector3.zero) {
                colLeft -= transform.right * 30 * FieldScale;
                carCompornent.targetPos = colLeft;
                colLeft = CheckObject(position, colLeft - position);

                // 処理打ち止め
                if (i > 4) { break; }
                i++;
            }
            // targetPos holds the last probe point tried, which becomes the left candidate.
            colLeft = carCompornent.targetPos;

            i = 0;
            while (colRight != Vector3.zero) {
                // 右側の障害物処理
                colRight += transform.right * 30 * FieldScale;
                carCompornent.targetPos = colRight;
                colRight = CheckObject(position, colRight - position);

                // 障害物が続いていたら右５回分のみ処理（戻ってこないため）
                if (i > 4) { break; }
                i++;
            }
            colRight = carCompornent.targetPos;

            // 根本の障害物に対してどちらの方が遠いか
            if (Vector3.SqrMagnitude(colLeft - col) < Vector3.SqrMagnitude(colRight - col)) {
                carCompornent.targetPos = colLeft;
            }
            else {
                carCompornent.targetPos = colRight;
            }
            avoidCollisionFlag = true;
        }
    }

    /// <summary>
    /// Returns the first qualifying hit point, or Vector3.zero when nothing counts as an obstacle.
    /// </summary>
    private Vector3 CheckObject(Vector3 origine, Vector3 direction) {
        // 前方センサー（障害物発見用）
        RaycastHit[] hitArray = Physics.SphereCastAll(origine, 0.5f, direction, safeDistance);
        if (hitArray.Length > 0) {
            foreach (RaycastHit hit in hitArray) {
                // Transformからスクリプトの取得
                var hitObject = Common.GetUnitScript(hit.transform);

                // GameObjectから“このオブジェクト"の取得
                var toObject = hitObject.gameObject;

                // 衝突判定
                if (!hit.collider.isTrigger && gameObject != toObject && toObject.GetComponent<DynamicObject>() && Vector3.Angle(hit.point - transform.position, transform.forward) < 60.0f) {
                    // The warning distance grows with closing speed. Relative speed in kph divided
                    // by the Car's max speed times FieldScale is clamped to 0 to 1, then scaled by
                    // safeDistance. With the default safeDistance of 50, a stopped pair reacts at
                    // 5 units and a full-speed closure at 55.
                    if (hit.distance < 5 + Mathf.Clamp01((GetComponent<Rigidbody>().velocity - Common.GetWorldVelocity(hit.transform)).magnitude * MPStoKPH / (carCompornent.maxSpeed * FieldScale)) * safeDistance) {
                        return hit.point;
                    }
                }
            }
            return Vector3.zero;
        }
        return Vector3.zero;

    }
}
