/*
 * Runs a surface-to-air launcher. TargetUpdate periodically chooses the nearest enemy in range
 * that passes the type and missile filters and has fewer than the maximum number of missiles
 * locked on. FixedUpdate turns the body and barrel toward a lead point, warns the target, and
 * builds lock-on time, calling Fire through Launcher when the lock completes. Lock progress rises
 * at fcsPower per second while the target is within 10 degrees and kill range, and falls at half
 * that rate outside 10 degrees. Here reloadTime is counted in seconds.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

[RequireComponent(typeof(Launcher))]
public class FortSAMScript : GroundObject
{
    public float mobility = 1;
    public float reloadTime = 8;
    [Range(1, 10)]
    public float fcsPower = 3.0f;
    public float targetRange = 4000f;
    public float killRange = 2500f;
    public bool antiAir = true;
    public bool antiMissile = true;

    public bool antiGround = false;
    public bool antiSea = false;

    /// <summary>
    /// Progress needed for a launch; with fcsPower 3 a steady lock takes 10 / 3 ≈ 3.3 s.
    /// </summary>
    private float lockOnTime = 10f;                     // Required for lockOn.
    private float lockOnProgressTime = 0f;              // Check lockon.

    public GameObject target;
    public GameObject body;
    public GameObject barrel;

    private Launcher launcher;

    private float interval = 0;

    [System.Serializable]
    public class Option
    {
        [Range(-89, 90)]
        public float limitPitchUp = 80f;
        [Range(-90, 89)]
        public float limitPitchDown = 5f;
        [Range(-180, 0)]
        public float limitPitchLeft = -120f;
        [Range(0, 180)]
        public float limitPitchRight = 120f;
    }

    public Option option;

    private void Start()
    {
        launcher = GetComponent<Launcher>();

        CoroutineManager.Start(TargetUpdate());
    }

    void FixedUpdate()
    {
        // Runs only when event-scene mode and membership of the event layer agree.
        if ((!Common.EventSceneMode && gameObject.layer != Common.EventLayerID) || (Common.EventSceneMode && gameObject.layer == Common.EventLayerID))
        {
            float targetAngle;
            Vector3 myPosition;
            Vector3 targetPosition;
            Vector3 localPositionX;
            Vector3 localPositionY;
            Vector3 localPositionY2;
            Vector3 originVelocity = Vector3.zero;
            Vector3 offsetVelocity;

            Vector3 barrelEuler;
            float travelTime = 0;

            // The reload counts down in seconds of frame time and is clamped at 0.
            interval = Mathf.Clamp(interval - Time.deltaTime, 0, Mathf.Infinity);

            if (target != null && hp > 0)
            {
                DynamicObject targetUnit = target.GetComponent<DynamicObject>();
                //砲の回転
                myPosition = transform.position;
                targetPosition = target.transform.position;
                // The difference from originVelocity is a fixed speed of 2000 along the barrel,
                // converted by KPHtoMPS and FieldScale, so the denominator below is that speed.
                offsetVelocity = Common.GetWorldVelocity(target.transform) + barrel.transform.forward * 2000 * KPHtoMPS * FieldScale;
                originVelocity = Common.GetWorldVelocity(target.transform);
                // Travel time is distance over that speed, scaled by min(1, distance / 83.31); at
                // 40 units the lead drops to about 48 percent.
                travelTime = Vector3.Magnitude(targetPosition - myPosition) / Vector3.Magnitude(originVelocity - offsetVelocity) * Mathf.Clamp01(Vector3.Magnitude(targetPosition - myPosition) / 83.31f);

                /// 回転
                localPositionY = body.transform.InverseTransformPoint(targetPosition + originVelocity * travelTime);
                localPositionY2 = localPositionY;
                localPositionY2.y = 0;

                // Unsigned yaw; the turn direction comes from the sign of local x.
                targetAngle = Vector3.Angle(Vector3.forward, localPositionY2);
                var bodyEuler = body.transform.localEulerAngles;
                if (localPositionY.x > 0)
                {
                    // Local euler y runs 0–360, so a right turn is allowed while below
                    // limitPitchRight or in the left half (above 180). The step is 0.2 × mobility
                    // × angle capped at mobility; with mobility 1 and 3 degrees off it is 0.6.
                    if (bodyEuler.y < option.limitPitchRight || bodyEuler.y > 180)
                    {
                        body.transform.Rotate(0, Mathf.Clamp(mobility * targetAngle * 0.2f, 0f, mobility), 0);
                    }
                }
                else
                {
                    if (bodyEuler.y > 360 + option.limitPitchLeft || bodyEuler.y < 180)
                    {
                        body.transform.Rotate(0, -Mathf.Clamp(mobility * targetAngle * 0.2f, 0f, mobility), 0);
                    }
                }

                // Recomputed in the barrel frame, so the angle checks below measure from barrel
                // forward.
                localPositionY = barrel.transform.InverseTransformPoint(targetPosition + originVelocity * travelTime);
                localPositionX = localPositionY;
                localPositionX.x = 0;

                targetAngle = Vector3.Angle(Vector3.forward, localPositionX);
                barrelEuler = barrel.transform.localEulerAngles;
                if (localPositionY.y > 0)
                {
                    if (option.limitPitchUp > 0)
                    {
                        if (barrelEuler.x > 360 - option.limitPitchUp || barrelEuler.x < 90)
                        {
                            // The step is mobility × angle × FieldScale clamped to 0..mobility,
                            // and a negative x rotation raises the barrel.
                            barrel.transform.Rotate(-Mathf.Clamp(mobility * targetAngle * FieldScale, 0f, mobility), 0, 0);
                        }
                    }
                    else
                    {
                        if (barrelEuler.x > -option.limitPitchUp || barrelEuler.x > 270)
                        {
                            barrel.transform.Rotate(-Mathf.Clamp(mobility * targetAngle * FieldScale, 0f, mobility), 0, 0);
                        }
                    }
                }
                else
                {
                    if (option.limitPitchDown > 0)
                    {
                        if (barrelEuler.x < 360 - option.limitPitchDown && barrelEuler.x > 270)
                        {
                            barrel.transform.Rotate(Mathf.Clamp(mobility * targetAngle * FieldScale, 0f, mobility), 0, 0);
                        }
                    }
                    else
                    {
                        if (barrelEuler.x < -option.limitPitchDown || barrelEuler.x > 270)
                        {
                            barrel.transform.Rotate(Mathf.Clamp(mobility * targetAngle * FieldScale, 0f, mobility), 0, 0);
                        }
                    }
                }

                
                /// ロックオン処理その他
                if (interval <= 0)
                {
                    // The warning is sent on each step while the target is within 45 degrees of
                    // barrel forward and inside the scaled kill range.
                    if (Vector3.Angle(Vector3.forward, localPositionY) < 45.0f
                        && Vector3.Distance(targetPosition, myPosition) <= killRange * FieldScale)
                    {
                        targetUnit.RadarWarningReceiver(this.gameObject);
                    }

                    if (Vector3.Angle(Vector3.forward, localPositionY) < 10.0f)
                    {
                        if (Vector3.Distance(targetPosition, myPosition) <= killRange * FieldScale)
                        {
                            // Lock progress stops, without decaying, once the target already
                            // carries MaxLockOnTogetherEnemy missiles.
                            if (targetUnit.missileList.Count < Common.MaxLockOnTogetherEnemy)
                            {
                                // Progress lock on.
                                lockOnProgressTime = Mathf.Clamp(lockOnProgressTime + Time.deltaTime * fcsPower, 0, Mathf.Infinity);
                                // The target must still have hp; after launching, the reload
                                // starts and lock progress resets to zero.
                                if (lockOnProgressTime >= lockOnTime && targetUnit.hp > 0)
                                {
                                    //Launchして　おｋ
                                    Fire();
                                    interval = reloadTime;
                                    lockOnProgressTime = 0;
                                }
                            }
                        }
                    }
                    else// Out of lockon range.
                    {
                        //lockOnTime progress.
                        lockOnProgressTime = Mathf.Clamp(lockOnProgressTime - Time.deltaTime * fcsPower * 0.5f, 0, Mathf.Infinity);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Passes the target GameObject to Launcher.Discharge without a CoroutineManager.
    /// </summary>
    public void Fire()
    {
        launcher.Discharge(gameObject, target, null);
    }

    /// <summary>
    /// Rejects positions at or beyond the scaled targetRange or outside the yaw arc, then decides
    /// by comparing an unsigned 0–180 elevation angle with the pitch limits on the side given by
    /// local y.
    /// </summary>
    public bool IsInRange(Vector3 position)
    {
        Vector3 myPosition = transform.position;
        float targetAngle;

        if (Vector3.SqrMagnitude(position - myPosition) < targetRange * FieldScale * targetRange * FieldScale)
        {

            var localPositionY = transform.InverseTransformPoint(position);
            var localPositionY2 = localPositionY;
            localPositionY2.y = 0;

            targetAngle = Vector3.Angle(Vector3.forward, localPositionY2);

            // A target outside the horizontal arc is out of range, whatever its height.
            if (localPositionY.x > 0)
            {
                if (targetAngle >= option.limitPitchRight)
                {
                    return false;
                }
            }
            else
            {
                // The left limit is negated for comparison; the default -120 allows up to 120
                // degrees on the left.
                if (targetAngle >= -option.limitPitchLeft)
                {
                    return false;
                }
            }

            var localPositionX = localPositionY;
            localPositionX.x = 0;
            targetAngle = Vector3.Angle(Vector3.forward, localPositionX);

            if (localPositionY.y > 0)
            {
                if (option.limitPitchUp > 0)
                {
                    if (targetAngle > 360 - option.limitPitchUp || targetAngle < 90)
                    {
                        return true;
                    }
                }
                else
                {
                    if (targetAngle > -option.limitPitchUp || targetAngle > 270)
                    {
                        return true;
                    }
                }
            }
            else
            {
                if (option.limitPitchDown > 0)
                {
                    if (targetAngle < 360 - option.limitPitchDown || targetAngle < 90)
                    {
                        return true;
                    }
                }
                else
                {
                    if (targetAngle < -option.limitPitchDown || targetAngle > 270)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    //Picks the nearest target in range from the unit list, skipping units that already have the maximum number of missiles locked on.
    public IEnumerator TargetUpdate()
    {
        // Waits one physics step before the first search.
        yield return new WaitForFixedUpdate();

        if (this == null)
        {
            yield break;
        }

        while (true)
        {
            // The delay is 2 + 5 / fcsPower + RandLocal() seconds; with fcsPower 5 that is 3 plus
            // one RandLocal() value.
            yield return CoroutineManager.Start(Common.WaitTime(2f + 5f / fcsPower + RandLocal(), gameObject));

            if (this == null)
            {
                yield break;
            }

            var currentPos = transform.position;

            if (Common.objectList != null)
            {
                // Filters by team, lock flag and arc, sorts nearest first, and materializes the
                // result once with ToArray.
                Transform[] tempTarget = Common.objectList.unitList
                                                        .Where(t => t != null)
                                                        .Where(t => t.unitTeam != unitTeam)
                                                        .Where(t => !t.isUnLock)
                                                        .Select(go => go.transform)
                                                        .Where(t => IsInRange(t.position))
                                                        .OrderBy(t => Vector3.SqrMagnitude(t.position - currentPos))
                                                        .ToArray();

                if (tempTarget.Length > 0)
                {
                    // target is cleared only when candidates exist; with an empty list the
                    // previous target is kept.
                    target = null;
                    foreach (var unit in tempTarget)
                    {
                        var unitScript = unit.GetComponent<DynamicObject>();
                        if (unitScript.unitType == Common.UnitTypeEnum.AIR && !antiAir)
                        {
                            continue;
                        }

                        if (unitScript.unitType == Common.UnitTypeEnum.GROUND && !antiGround)
                        {
                            continue;
                        }

                        if (unitScript.unitType == Common.UnitTypeEnum.SEA && !antiSea)
                        {
                            continue;
                        }

                        if (unit.GetComponent<WeaponObject>() && (unit.GetComponent<WeaponObject>().IsSleeping || !antiMissile || !ScriptFunction.ciwsMode))
                        {
                            continue;
                        }

                        // The first candidate in distance order below the lock cap wins; if none
                        // qualifies, target stays null.
                        if (unitScript.missileList.Count() < Common.MaxLockOnTogetherEnemy)
                        {
                            target = unit.gameObject;
                            break;
                        }
                    }
                }
            }
        }
    }
}
