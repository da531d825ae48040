/*
 * Runs a launcher turret that picks the nearest acceptable enemy inside its arcs and distance
 * band, then fires at it after a lock-on timer fills. The TargetUpdate coroutine, started in
 * Start, re-selects the target after a randomized wait that gets shorter as fcsPower grows. It
 * uses IsInRange and the anti-air, ground, sea and missile flags for this. FixedUpdate only reads
 * the chosen target. It alerts that target, builds or bleeds lock progress, and calls Fire. Fire
 * hands the shot to the Launcher component.
 */
using System.Collections;
using System;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(Launcher))]
public class VLSScript : GroundObject {
    public GameObject target = null;
    public bool antiAir = true;
    public bool antiMissile = true;
    public bool antiGround;
    public bool antiSea;
    public float reloadTime = 8f;
    [Range(1.0f, 10.0f)] public float fcsPower = 3;
    public float targetRange = 4000;
    public float killRange = 2500;
    public float minRange = 1500;
    private Launcher launcher;
    private float interval;
    public Option option;
    private float lockOnProgressTime = 0;
    /// <summary>
    /// Lock progress gains fcsPower per second in kill range, so the default fcsPower of 3 fires
    /// after about 3.3 seconds.
    /// </summary>
    private float lockOnTime = 10;

    [Serializable]
    public class Option {
        [Range(-89, 90)]
        public float limitPitchUp = 80;
        [Range(-90, 89)]
        public float limitPitchDown = 5;
        [Range(-180, 0)]
        public float limitPitchLeft = -120;
        [Range(0, 180)]
        public float limitPitchRight = 120;
    }

    void Start() {
        launcher = GetComponent<Launcher>();
        CoroutineManager.Start(TargetUpdate());
    }

    void FixedUpdate() {
        // The update runs only outside event-scene mode and off the event layer.
        if (Common.EventSceneMode || gameObject.layer == Common.EventLayerID ||
            Common.EventSceneMode && gameObject.layer == Common.EventLayerID) { return; }

        // While reloading, the early returns below skip the radar warning and lock progress too.
        interval = Mathf.Clamp(interval - Time.deltaTime, 0, Mathf.Infinity);

        if (target == null) { return; }
        if (hp <= 0.0f) { return; }
        if (interval > 0) { return; }

        var position = transform.position;
        var targetPos = target.transform.position;
        var targetScript = target.GetComponent<DynamicObject>();
        // 自分のレーダーに映ったら、目標に対するレーダー警報受信装置作動
        if (Vector3.Distance(targetPos, position) <= killRange * FieldScale) {
            // This is called on every fixed step while the target stays within kill range, not
            // only once.
            targetScript.RadarWarningReceiver(gameObject);
        }
        if (Vector3.Distance(targetPos, position) <= killRange * FieldScale &&
            targetScript.missileList.Count < Common.MaxLockOnTogetherEnemy) {
            // A weapon-type target that already has any missile aimed at it is skipped, so a
            // single shot is sent at each incoming missile.
            if (targetScript.unitType == Common.UnitTypeEnum.WEAPON && targetScript.missileList.Count > 0)
                return;
            lockOnProgressTime = Mathf.Clamp(lockOnProgressTime + (Time.deltaTime * fcsPower), 0, Mathf.Infinity);
            if (lockOnProgressTime >= lockOnTime && targetScript.hp > 0) {
                Fire();
                interval = reloadTime;
                lockOnProgressTime = 0;
            }
        }
        else {
            // Outside kill range, progress drains at half the rate it builds, and it stays at or
            // above zero.
            lockOnProgressTime =
                Mathf.Clamp(lockOnProgressTime - Time.deltaTime * fcsPower * 0.5f, 0, Mathf.Infinity);
        }
    }

    public void Fire() {
        launcher.Discharge(gameObject, target, null);
    }

    public bool IsInRange(Vector3 position) {
        var basePos = transform.position;

        // Squared distances are compared, so no square root is needed. With FieldScale 1, targets
        // count only between 1500 and 4000 units away.
        if (Vector3.SqrMagnitude(position - basePos) < targetRange * FieldScale * targetRange * FieldScale &&
            Vector3.SqrMagnitude(position - basePos) > minRange * FieldScale * minRange * FieldScale) {
            float angle;
            var localPos = transform.InverseTransformPoint(position);

            // ヨー
            var yawLocalPos = localPos;
            yawLocalPos.y = 0;
            // A target outside the arc is out of range, whatever its height. Vector3.Angle returns
            // 0 to 180, so the pitch checks below against 360 minus a limit never decide the result.
            angle = Vector3.Angle(Vector3.forward, yawLocalPos);
            // Positive local x is the right side. The left limit is negated, so the default of
            // -120 gives the same 120 degree bound; a target at local (-1, 0, -1) is at 135
            // degrees and is rejected.
            if (localPos.x > 0) {
                if (angle >= option.limitPitchRight) {
                    return false;
                }
            }
            else {
                if (angle >= -option.limitPitchLeft) {
                    return false;
                }
            }

            // ピッチ
            var rollLocalPos = localPos;
            // Dropping x measures the elevation angle in the turret's vertical plane.
            rollLocalPos.x = 0;
            angle = Vector3.Angle(Vector3.forward, rollLocalPos);
            if (localPos.y > 0) {
                if (option.limitPitchUp > 0) {
                    if (angle > 360 - option.limitPitchUp || angle < 90) {
                        return true;
                    }
                }
                else {
                    if (angle > -option.limitPitchUp || angle > 270) {
                        return true;
                    }
                }
            }
            else {
                if (option.limitPitchDown > 0) {
                    if (angle < 360 - option.limitPitchDown || angle < 90) {
                        return true;
                    }
                }
                else {
                    if (angle < -option.limitPitchDown || angle > 270) {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    public IEnumerator TargetUpdate() {
        yield return new WaitForFixedUpdate();
        if (this == null) yield break;

        while (true) {
            // 待ち時間
            yield return CoroutineManager.Start(Common.WaitTime(2f + 5f / fcsPower + RandLocal(), gameObject));
            if (this == null) yield break;

            // ターゲット検索
            var currentPos = transform.position;
            if (Common.objectList != null) {
                // Candidates are live units on other teams that are not marked isUnLock and lie
                // within IsInRange, sorted nearest first.
                var tempTarget = Common.objectList.unitList
                    .Where(t => t != null)
                    .Where(t => t.unitTeam != unitTeam)
                    .Where(t => !t.isUnLock)
                    .Select(go => go.transform)
                    .Where(t => IsInRange(t.position))
                    .OrderBy(t => Vector3.SqrMagnitude(t.position - currentPos)).ToArray();
                if (tempTarget.Length > 0) {
                    // The old target is cleared only when candidates exist; an empty search keeps
                    // the previous target.
                    target = null;
                    foreach (var unit in tempTarget) {
                        var unitScript = unit.GetComponent<DynamicObject>();
                        if (unitScript.unitType == Common.UnitTypeEnum.AIR && !antiAir) continue;
                        if (unitScript.unitType == Common.UnitTypeEnum.GROUND && !antiGround) continue;
                        if (unitScript.unitType == Common.UnitTypeEnum.SEA && !antiSea) continue;
                        // Weapon objects are taken only when awake and when antiMissile is set.
                        // Unit types other than AIR, GROUND and SEA pass the type checks above.
                        if (unit.GetComponent<WeaponObject>() &&
                            (unit.GetComponent<WeaponObject>().IsSleeping || !antiMissile)) continue;
                        // Picks the nearest candidate that still has room for another lock under
                        // Common.MaxLockOnTogetherEnemy.
                        if (unitScript.missileList.Count() < Common.MaxLockOnTogetherEnemy) {
                            target = unit.gameObject;
                            break;
                        }
                    }
                }
            }
        }

    }
}
