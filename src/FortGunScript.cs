/*
 * Runs an automatic gun turret. One coroutine periodically picks the nearest enemy unit that
 * passes the team, type and arc filters. A second coroutine raycasts along the barrel to flag any
 * large unit standing between gun and target. FixedUpdate turns the body and barrel toward a lead
 * point and fires through Barrel when the target is in range, aligned, reloaded and unobstructed.
 * The coroutines write target and isObstacleExist, which FixedUpdate only reads, and FixedUpdate
 * does nothing until a target has been chosen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[RequireComponent(typeof(Barrel))]
public class FortGunScript : GroundObject
{
    /// <summary>
    /// Largest turn in degrees that the body or barrel may make in one physics step; it is the
    /// clamp bound in RotateBody and RotateBarrel.
    /// </summary>
    public float mobility = 1;
    /// <summary>
    /// Counted in FixedUpdate steps, not seconds, because interval drops by 1 each step; 5 means
    /// five physics steps between shots.
    /// </summary>
    public int reloadTime = 5;
    /// <summary>
    /// Higher values shorten the random part of the retarget delay in TargetUpdate, which is 5 /
    /// fcsPower times RandLocal().
    /// </summary>
    [Range(1, 10)]
    public float fcsPower = 3.0f;
    /// <summary>
    /// Acquisition radius, multiplied by FieldScale before use; killRange is also scaled and bounds
    /// both firing and the obstacle ray length.
    /// </summary>
    public float targetRange = 4000f;
    public float killRange = 3000f;
    public bool antiAir = true;
    public bool antiMissile = true;

    public bool antiGround = false;
    public bool antiSea = false;
    /// <summary>
    /// When set, IsTargetable ignores the air, ground, sea and missile flags and accepts only units
    /// that carry a PlayerController.
    /// </summary>
    public bool antiPlayer = false;

    /// <summary>
    /// Fraction of the computed bullet travel time used for the lead; 0 aims straight at the
    /// target, while WeaponObject targets always use 1.
    /// </summary>
    [Range(0.0f, 2.0f)]
    public float prediction = 0.5f;

    private float ciwsFactor = 1;

    /// <summary>
    /// Seconds the firing conditions must hold before a shot; aiming counts down from this value
    /// and climbs back while the conditions fail.
    /// </summary>
    public int aimingTime;

    private GameObject bulletInst;

    public DynamicObject target;
    public GameObject body;
    public GameObject barrel;

    private Barrel barrelScript;

    /// <summary>
    /// Written every 0.2 s by CheckObstacleExist and blocks firing while true.
    /// </summary>
    private bool isObstacleExist = false;

    /// <summary>
    /// Per-turret arc limits in degrees. Left and right bound yaw relative to the turret's forward.
    /// limitPitchDown is the lowest elevation accepted, so the default 5 rejects targets below 5
    /// degrees.
    /// </summary>
    [System.Serializable]
    public class Option
    {
        public WarningLevel warningLevel = WarningLevel.Non;
        [Range(-89, 90)]
        public float limitPitchUp = 80f;
        [Range(-90, 89)]
        public float limitPitchDown = 5f;
        [Range(-180, 0)]
        public float limitPitchLeft = -120f;
        [Range(0, 180)]
        public float limitPitchRight = 120f;

        /// <summary>
        /// Largest angle between barrel forward and the lead point at which the aim countdown and
        /// firing can run.
        /// </summary>
        public float errorAngle = 30f;
    }

    public Option option;


    /// <summary>
    /// Both coroutines are started through CoroutineManager, so each loop checks this == null
    /// itself to stop once the turret is destroyed.
    /// </summary>
    private void Start()
    {
        barrelScript = GetComponent<Barrel>();

        aiming = aimingTime;

        CoroutineManager.Start(TargetUpdate());
        CoroutineManager.Start(CheckObstacleExist());

    }

    /// <summary>
    /// Every 0.2 s, casts a ray along the current barrel direction and sets isObstacleExist if a
    /// large unit lies closer than the target. Passes where no target exists leave the flag
    /// unchanged.
    /// </summary>
    private IEnumerator CheckObstacleExist()
    {
        while (true)
        {
            yield return CoroutineManager.Start(Common.WaitTime(0.2f));

            if (this == null)
            {
                break;
            }

            if (target == null)
            {
                continue;
            }

            // Reset on each pass so that a cleared line of fire enables firing again.
            isObstacleExist = false;

            Vector3 currentPos = barrel.transform.position;
            Vector3 currentForwaed = barrel.transform.forward;
            // The ray starts 10 units ahead of the barrel, and its length is the scaled kill
            // range.
            RaycastHit[] hits = Physics.RaycastAll(currentPos + currentForwaed * 10, currentForwaed, killRange * FieldScale);

            for (int i = 0; i < hits.Length; i++)
            {
                ObjectBehaviour script = hits[i].transform.GetComponent<ObjectBehaviour>();
                // A hit blocks only if it is a large unit other than this turret and the target,
                // and closer than the target by squared distance. For example, a ship 500 away
                // blocks a target 800 away but not one 400 away.
                if (script
                    && hits[i].distance > 10
                    && script.isLargeUnit
                    && script != this
                    && script != target
                    && Vector3.SqrMagnitude(hits[i].point - currentPos) < Vector3.SqrMagnitude(target.transform.position - currentPos))
                {
                    isObstacleExist = true;
                    break;
                }
            }
        }

        yield break;
    }

    /// <summary>
    /// Waits RandLocal() seconds before the first search, then repeats every 0.5 + 5 / fcsPower ×
    /// RandLocal() seconds. With fcsPower 5 that is 0.5 plus one RandLocal() value.
    /// </summary>
    private IEnumerator TargetUpdate()
    {
        yield return CoroutineManager.Start(Common.WaitTime(RandLocal(), gameObject));

        if (this == null)
        {
            yield break;
        }

        var currentPos = Vector3.zero;

        while (true)
        {
            yield return CoroutineManager.Start(Common.WaitTime(0.5f + 5.0f / fcsPower * RandLocal(), gameObject));
            if (this == null)
            {
                yield break;
            }

            currentPos = transform.position;

            if (Common.objectList != null)
            {
                // targetCollection is a deferred LINQ query, so Count() and the following
                // FirstOrDefault or Aggregate each run the filters over the unit list again.
                targetCollection = Common.objectList.unitList
                                    .Where(t => IsTargetable(ref t))
                                    .Where(t => IsInRange(t.transform.position));

                // With no candidate, FirstOrDefault yields null, which clears target and idles
                // FixedUpdate.
                if (targetCollection.Count() < 2)
                {
                    target = targetCollection.FirstOrDefault();
                }
                else
                {
                    // Keeps the closer unit of each pair by squared distance and ends with the
                    // nearest; on equal distances the later unit wins.
                    target = targetCollection.Aggregate((DynamicObject prev, DynamicObject next) =>
                    {
                        Vector3 prevPos = prev.transform.position;
                        Vector3 nextPos = next.transform.position;
                        float prevDistance = Vector3.SqrMagnitude(prevPos - currentPos);
                        float nextDistance = Vector3.SqrMagnitude(nextPos - currentPos);
                        if (prevDistance < nextDistance)
                        {
                            return prev;
                        }
                        return next;
                    });
                }
            }
        }
    }

    /// <summary>
    /// Checks in order: null, the isUnLock flag, same team, player-only mode, the type flags, and
    /// finally weapon objects, which also need antiMissile, ScriptFunction.ciwsMode and a weapon
    /// that is not sleeping.
    /// </summary>
    public bool IsTargetable(ref DynamicObject unitScript)
    {
        if (unitScript == null)
        {
            return false;
        }

        if (unitScript.isUnLock)
        {
            return false;
        }

        if (unitScript.unitTeam == unitTeam)
        {
            return false;
        }

        if (antiPlayer)
        {
            // Returns here, so no type or missile flag is consulted in player-only mode.
            return unitScript.GetComponent<PlayerController>() != null;
        }

        if (unitScript.unitType == Common.UnitTypeEnum.AIR && !antiAir)
        {
            return false;
        }

        if (unitScript.unitType == Common.UnitTypeEnum.GROUND && !antiGround)
        {
            return false;
        }

        if (unitScript.unitType == Common.UnitTypeEnum.SEA && !antiSea)
        {
            return false;
        }

        if (unitScript.GetComponent<WeaponObject>())
        {
            if (unitScript.GetComponent<WeaponObject>().IsSleeping || !antiMissile || !ScriptFunction.ciwsMode)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Accepts a position within the scaled targetRange whose yaw in the turret's local space lies
    /// between limitPitchLeft and limitPitchRight and whose elevation satisfies the up and down
    /// limits.
    /// </summary>
    public bool IsInRange(Vector3 position)
    {
        Vector3 myPosition = transform.position;

        // Compares squared lengths, so both sides stay in squared units.
        if (Vector3.SqrMagnitude(position - myPosition) > targetRange * FieldScale * targetRange * FieldScale)
        {
            return false;
        }

        float targetAngle;

        var localPositionY = transform.InverseTransformPoint(position);
        var localPositionY2 = localPositionY;
        localPositionY2.y = 0;

        // Yaw is the angle between local forward and the flattened direction, signed by local x. A
        // point to the right and slightly behind gives about +170, and points to the left give
        // negative values.
        targetAngle = Mathf.Abs(Vector3.Angle(Vector3.forward, localPositionY2)) * Mathf.Sign(localPositionY.x);
        if (targetAngle > option.limitPitchRight)
        {
            return false;
        }

        if (targetAngle < option.limitPitchLeft)
        {
            return false;
        }

        var localPositionX = localPositionY;
        localPositionX.x = 0;

        // Elevation is measured in the local y-z plane and signed by local y. For points behind
        // the turret (z < 0) the angle passes 90, so it is compared as its distance from 180.
        targetAngle = Mathf.Abs(Vector3.Angle(Vector3.forward, localPositionX)) * Mathf.Sign(localPositionY.y);
        if (Mathf.Sign(localPositionY.z) >= 0f)
        {
            if (targetAngle > option.limitPitchUp)
            {
                return false;
            }

            if (targetAngle < option.limitPitchDown)
            {
                return false;
            }
        }
        else
        {
            // For example, a target behind and 30 degrees up gives an angle of 150, and |150 -
            // 180| = 30 is then checked against both limits.
            if (Mathf.Abs(targetAngle - 180) > option.limitPitchUp)
            {
                return false;
            }

            if (Mathf.Abs(targetAngle - 180) < option.limitPitchDown)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Finds the bullet travel time by three fixed-point passes, then offsets the target position
    /// by relative velocity and a gravity lift scaled by that time. With prediction at 0 it returns
    /// the raw target position.
    /// </summary>
    private Vector3 GetPredictionPos()
    {
        float prediction2 = 0;
        float travelTime = 0;
        float targetDistance = 0;
        Vector3 myPosition = transform.position;
        Vector3 targetPosition = target.transform.position;

        Vector3 predictionPos = targetPosition;
        if (prediction > 0)
        {
            // Bullet speed from Barrel is converted by KPHtoMPS and FieldScale into the same units
            // as the positions.
            Vector3 bulletVelocity = barrel.transform.forward * barrelScript.bulletSpeed * KPHtoMPS * FieldScale;
            float gravityFactor;

            // Targets that are WeaponObjects get full lead (prediction2 = 1) and advance
            // ciwsTimer; other targets use the prediction setting.
            if (target as WeaponObject != null)
            {
                prediction2 = 1;

                ciwsTimer += Time.deltaTime;
                ciwsFactor = 1 + Mathf.Sin(ciwsTimer * 10) * 0;
            }
            else
            {
                prediction2 = prediction;
                ciwsFactor = 1;
            }

            Vector3 myVelocity = Common.GetWorldVelocity(transform);
            Vector3 targetVelocity = Common.GetWorldVelocity(target.transform);

            // The first pass has travelTime 0, so it gives straight distance over bullet speed;
            // later passes use where the target will be after the previous estimate.
            for (int i = 0; i < 3; i++)
            {
                // Gravity comes only from the first entry of barrelScript.bullet, through its
                // BulletObject.gravityFactor.
                gravityFactor = 0.5f * 9.81f * barrelScript.bullet[0].GetComponent<BulletObject>().gravityFactor * travelTime;
                travelTime = Vector3.Magnitude(targetPosition - myPosition + (targetVelocity - myVelocity) * travelTime + Vector3.up * gravityFactor * travelTime) / Vector3.Magnitude(bulletVelocity - Vector3.up * gravityFactor);
            }
            // Scaling is applied after the iteration, so the passes always solve for the full
            // travel time.
            travelTime *= prediction2 * ciwsFactor;
            gravityFactor = 0.5f * 9.81f * barrelScript.bullet[0].GetComponent<BulletObject>().gravityFactor * travelTime * travelTime;
            // The turret's own velocity along the barrel is removed before it is subtracted, so
            // only its sideways motion shifts the lead. The vertical term raises the aim by 0.5 ×
            // 9.81 × gravityFactor × t²; with gravityFactor 1 and t = 2 that is 19.62.
            predictionPos = targetPosition + ((targetVelocity - (myVelocity - Vector3.Project(myVelocity, barrel.transform.forward))) * travelTime + Vector3.up * gravityFactor);

            if (targetDistance > 80)
            {
                while (Vector3.Distance(predictionPos, targetPosition) > targetDistance)
                {
                    travelTime *= 0.8f;
                }

                gravityFactor = 0.5f * 9.81f * barrelScript.bullet[0].GetComponent<BulletObject>().gravityFactor * travelTime * travelTime;
                predictionPos = targetPosition + ((targetVelocity - (myVelocity - Vector3.Project(myVelocity, barrel.transform.forward))) * travelTime + Vector3.up * gravityFactor);
            }
        }

        return predictionPos;
    }

    /// <summary>
    /// Maps Unity's 0–360 euler angles into (-180, 180] degrees; 350 becomes -10, and 90 stays 90.
    /// </summary>
    private float FixRadianRange180(float radian)
    {
        if (radian > 180)
        {
            radian -= 360;
        }

        return radian;
    }

    /// <summary>
    /// Maps negative degrees into the 0–360 range; -30 becomes 330.
    /// </summary>
    private float FixRadianRange360(float radian)
    {
        if (radian < 0)
        {
            radian += 360;
        }

        return radian;
    }

    /// <summary>
    /// Signed angle from the previous step. A turn is applied only when the new angle shares its
    /// sign (product &gt; 0), so a step that crosses zero or lands exactly on zero skips one turn.
    /// </summary>
    private float prevAngleBody;
    private float prevAngleBarrel;

    /// <summary>
    /// With a full ±180 yaw range, turns the body by the signed angle clamped to ±mobility in its
    /// own frame. Otherwise it measures the angle from the turret root, picks the direction by
    /// comparing the body's current yaw with the target yaw, and does not turn when the target yaw
    /// lies outside the left and right limits.
    /// </summary>
    private void RotateBody(Vector3 predictionPos, Vector3 bodyEuler)
    {
        if (Mathf.Approximately(option.limitPitchRight, 180)
        &&  Mathf.Approximately(option.limitPitchLeft, -180))
        {
            var localPositionY2 = body.transform.InverseTransformPoint(predictionPos);
            localPositionY2.y = 0;
           
            float targetAngle = Mathf.Abs(Vector3.Angle(Vector3.forward, localPositionY2)) * Mathf.Sign(localPositionY2.x);
            float limitedAngle = Mathf.Clamp(targetAngle, -mobility, mobility);

            if (Mathf.Sign(prevAngleBody) * Mathf.Sign(targetAngle) > 0)
            {
                body.transform.Rotate(0, limitedAngle, 0, Space.Self);
            }

            prevAngleBody = targetAngle;
        }
        else
        {
            var localPositionY2 = transform.InverseTransformPoint(predictionPos);
            localPositionY2.y = 0;

            // Body local yaw in signed form; 350 becomes -10, so it compares directly with the
            // signed targetAngle.
            float fixedEuler = FixRadianRange180(bodyEuler.y);
            float targetAngle = Mathf.Abs(Vector3.Angle(Vector3.forward, localPositionY2)) * Mathf.Sign(localPositionY2.x);
            // Only the magnitude is clamped here; the branches below choose the sign.
            float limitedAngle = Mathf.Clamp(Mathf.Abs(targetAngle), 0, mobility);
            if (Mathf.Sign(prevAngleBody) * Mathf.Sign(targetAngle) > 0 && option.limitPitchLeft < targetAngle && targetAngle < option.limitPitchRight)
            {
                if (targetAngle > 0)
                {
                    // For example, with the body at 40 and the target at 30, the body turns by
                    // -mobility toward the target.
                    if (fixedEuler > targetAngle)
                    {
                        body.transform.Rotate(0, -limitedAngle, 0, Space.Self);
                    }
                    else
                    {
                        body.transform.Rotate(0, limitedAngle, 0, Space.Self);
                    }
                }
                else
                {
                    if (fixedEuler > targetAngle)
                    {
                        body.transform.Rotate(0, -limitedAngle, 0, Space.Self);
                    }
                    else
                    {
                        body.transform.Rotate(0, limitedAngle, 0, Space.Self);
                    }
                }
            }

            prevAngleBody = targetAngle;
        }
    }

    /// <summary>
    /// Computes the pitch error in the barrel's frame, flips it when the lead point is behind the
    /// body, clamps it to ±mobility, and pitches only if the result stays inside the pitch limits.
    /// A barrel already beyond a limit is pushed back by a full mobility step.
    /// </summary>
    private void RotateBarrel(Vector3 predictionPos, Vector3 barrelEuler)
    {
        Vector3 localPositionYLimit = body.transform.InverseTransformPoint(predictionPos);
        localPositionYLimit.x = 0;

        Vector3 localPositionX = barrel.transform.InverseTransformPoint(predictionPos);
        localPositionX.x = 0;

        float targetAngle = Mathf.Abs(Vector3.Angle(Vector3.forward, localPositionX)) * Mathf.Sign(localPositionX.y);

        // Whether the point is behind is judged in the body frame, which yaws but does not pitch
        // with the barrel.
        if (localPositionYLimit.z < 0)
        {
            if (targetAngle > 0)
            {
                // For example, an error of 170 for a point behind becomes -(170 - 180) = 10.
                targetAngle = -(targetAngle - 180);
            }
            else
            {
                targetAngle = -(targetAngle + 180);
            }
        }

        float limitedAngle = Mathf.Clamp(targetAngle, -mobility, mobility);
        // Local x is negated so that positive means raised; localEulerAngles.x 350 gives 10
        // degrees up, and Rotate with -limitedAngle raises the barrel for positive errors.
        float fixedEuler = -FixRadianRange180(barrelEuler.x);
        if (Mathf.Sign(prevAngleBarrel) * Mathf.Sign(targetAngle) > 0)
        {
            if (option.limitPitchDown < fixedEuler + limitedAngle && fixedEuler + limitedAngle < option.limitPitchUp)
            {
                barrel.transform.Rotate(-limitedAngle, 0, 0, Space.Self);
            }
            else if (option.limitPitchUp < fixedEuler && fixedEuler < 90)
            {
                barrel.transform.Rotate(mobility, 0, 0, Space.Self);
            }
            else if (-90 < fixedEuler && fixedEuler < option.limitPitchDown)
            {
                barrel.transform.Rotate(-mobility, 0, 0, Space.Self);
            }
        }
           
        prevAngleBarrel = targetAngle;
    }

    /// <summary>
    /// Caution notifies only targets without a PlayerController through RadarWarningReceiver,
    /// Warning notifies any target through MissileWarningReceiver, and Danger and Non send nothing.
    /// It is called on each step that meets the aim conditions.
    /// </summary>
    private void SendWarning()
    {
        switch (option.warningLevel)
        {
            case WarningLevel.Caution:
                if (target.GetComponent<PlayerController>() == null)
                {
                    target.RadarWarningReceiver(gameObject);
                }
                break;
            case WarningLevel.Warning:
                target.MissileWarningReceiver(gameObject);
                break;
            case WarningLevel.Danger:
                break;
            case WarningLevel.Non:
                break;
        }
    }

    /// <summary>
    /// Runs only when event-scene mode and membership of the event layer agree, and only while a
    /// target exists and hp is above zero.
    /// </summary>
    void FixedUpdate()
    {
        if ((Common.EventSceneMode && gameObject.layer != Common.EventLayerID) || (!Common.EventSceneMode && gameObject.layer == Common.EventLayerID))
        {
            return;
        }

        if (target == null || hp <= 0)
        {
            return;
        }

        //1秒間に50進む。
        interval = Mathf.Clamp(interval - 1.0f, 0, Mathf.Infinity);

        float targetDistance = 0;

        // ターゲットの位置
        Vector3 myPosition = transform.position;
        Vector3 targetPosition = target.transform.position;

        //砲の回転
        Vector3 barrelPosition = barrel.transform.position;
        Vector3 barrelForward = barrel.transform.forward;
        Vector3 barrelEuler = barrel.transform.localEulerAngles;

        //体の回転
        Vector3 bodyPosition = body.transform.position;
        Vector3 bodyForward = body.transform.forward;
        Vector3 bodyEuler = body.transform.localEulerAngles;

        // Distance is measured from the turret root, not the barrel.
        targetDistance = Vector3.Distance(targetPosition, myPosition);

        Vector3 predictionPos = GetPredictionPos();

        RotateBody(predictionPos, bodyEuler);

        RotateBarrel(predictionPos, barrelEuler);

        Debug.DrawLine(myPosition, predictionPos, Color.red);
        Debug.DrawLine(barrelPosition, barrelPosition + barrelForward * targetDistance, Color.blue);

        Vector3 localPositionX = barrel.transform.InverseTransformPoint(predictionPos);
        // Unsigned angle between barrel forward and the lead point, compared with errorAngle
        // below.
        float targetAngle = Mathf.Abs(Vector3.Angle(Vector3.forward, localPositionX));

        // The aim countdown needs kill range, alignment within errorAngle and a finished reload;
        // each qualifying step subtracts frame time from aiming.
        if (targetDistance <= killRange * FieldScale && targetAngle < option.errorAngle && interval <= 0)
        {
            aiming = Mathf.Clamp(aiming - Time.deltaTime, 0, aimingTime);

            SendWarning();

            // IsInRange checks the actual target position rather than the lead point, and the
            // obstacle flag comes from the 0.2 s raycast, so it can trail the current aim by one
            // check.
            if (target.hp > 0 && aiming <= 0 && IsInRange(targetPosition) && !isObstacleExist)
            {
                // Discharge is a coroutine started through CoroutineManager; after it starts, the
                // reload restarts in physics steps and the aim countdown refills.
                CoroutineManager.Start(barrelScript.Discharge(gameObject, target.gameObject, null));
                interval = reloadTime;
                aiming = aimingTime;
            }
        }
        else
        {
            // When the conditions fail, aiming refills gradually, and resetting ciwsTimer restarts
            // the timer that GetPredictionPos advances for weapon targets.
            aiming = Mathf.Clamp(aiming + Time.deltaTime, 0, aimingTime);
            ciwsTimer = 0;
        }
    }

    /// <summary>
    /// Remaining reload in physics steps, reduced by 1 in each FixedUpdate and clamped at 0.
    /// </summary>
    private float interval;
    private float aiming;
    private float ciwsTimer;
    /// <summary>
    /// Holds the last deferred query from TargetUpdate.
    /// </summary>
    private IEnumerable<DynamicObject> targetCollection;
}
