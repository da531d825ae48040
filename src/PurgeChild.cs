/*
 * Releases a burst of submunitions from a dispenser through its Launcher. Purge is a coroutine
 * that first waits one physics step at a time until purgeTime has passed and the dispenser is
 * within purgeRange of the target or, for a bomb with no target, of the ground below. It then
 * fires burst shots, interval counted steps apart, optionally giving each shot a nearby lockable
 * unit in turn. IsLockOnable filters against the team recorded from the shooter, so Purge sets
 * that team before sorting targets.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
public class PurgeChild : Common
{
    private Launcher launcherScript;
    public int burst = 0;//弾数管理変数
    public float purgeTime = 2f;//子機をパージするまでの時間
    public float purgeRange = 1500f;//子機をパージする距離
    public int interval = 2;//発射間隔
    public bool autoLock = false;
    private UnitTeamEnum unitTeam;
    void Start()
    {
        // Purge uses this cached Launcher, so it must not start before Start has run.
        launcherScript = GetComponent<Launcher>();
    }
    public IEnumerator Purge(GameObject tempShooter, GameObject tempTarget)
    {
        float flightTime = 0;
        float distance = 0;
        if (tempTarget != null)
        {
            distance = Vector3.Distance(transform.position, tempTarget.transform.position);
        }
        else
        {
            distance = 0;
        }
        // Keeps waiting while either condition fails: too early, or still too far away.
        while (flightTime < purgeTime || distance > purgeRange * FieldScale)
        {
            yield return new WaitForFixedUpdate();
            // Unity's overloaded == reports a destroyed component as null, which ends the
            // coroutine here.
            if (this == null) {
                yield break;
            }
            // Time and distance update only when event mode and layer agree. Otherwise the wait is
            // paused.
            if ((!EventSceneMode && (gameObject.layer != EventLayerID)) || (EventSceneMode && (gameObject.layer == EventLayerID)))
            {
                flightTime += Time.deltaTime;
                if (tempTarget != null)
                {
                    distance = Vector3.Distance(transform.position, tempTarget.transform.position);
                }
                else if (GetComponent<BombObject>())
                {
                    // A bomb without a target measures its height above the first StaticObject hit
                    // straight down. If none is hit, the tenfold range keeps it waiting.
                    distance = purgeRange * FieldScale * 10;
                    Ray ray = new Ray(transform.position, Vector3.down * purgeRange * FieldScale);
                    RaycastHit[] hits = Physics.RaycastAll(ray);
                    foreach (RaycastHit hit in hits)
                    {
                        if (hit.collider.GetComponent<StaticObject>())
                        {
                            distance = hit.distance;
                            break;
                        }
                    }
                }
                else
                {
                    // Anything else without a target counts as already in range.
                    distance = 0;
                }
            }
        }
        // The shooter's team is stored here because IsLockOnable excludes that team. A shooter
        // destroyed while waiting gives way to the dispenser, which carries its team.
        if (tempShooter == null)
        {
            tempShooter = gameObject;
        }
        unitTeam = tempShooter.GetComponent<DynamicObject>().unitTeam;
        int lockNum = 0;
        if(Common.objectList !=  null)
        {
            for (int i = 0; i < burst; i++)
            {
                GameObject missileTarget;
                // Targets are sorted nearest first and taken in turn. lockNum wraps to 0 past the
                // end, so 3 targets and burst 5 give 0, 1, 2, 0, 1. With none lockable, the shot
                // goes to the original target.
                if (autoLock)
                {
                    DynamicObject[] sortTargets = Common.objectList.unitList.Where(go => go != null)
                        .Where(t => IsLockOnable(t))
                        .OrderBy(t => distance = Vector3.SqrMagnitude(t.transform.position - transform.position)).ToArray();
                    if (sortTargets.Length != 0)
                    {
                        if (lockNum >= sortTargets.Length) { lockNum = 0; }
                        missileTarget = sortTargets[lockNum].gameObject;
                    }
                    else
                    {
                        missileTarget = tempTarget;
                    }
                }
                else
                {
                    missileTarget = tempTarget;
                }
                launcherScript.Discharge(tempShooter, missileTarget, null);
                lockNum++;
                int counter = 0;
                // Waits interval counted physics steps between shots, including after the last
                // shot. Paused steps do not count.
                while (counter < interval)
                {
                    yield return new WaitForFixedUpdate();
                    if ((!EventSceneMode && (gameObject.layer != EventLayerID)) || (EventSceneMode && (gameObject.layer == EventLayerID)))
                    {
                        counter++;
                    }
                }
            }
        }
    }
    public bool IsLockOnable (DynamicObject t)
    {
        // Only negative hp is rejected, so a unit at hp 0 still passes.
        if (t.hp < 0) { return false; };
        // Excludes units marked isUnLock, units of the stored shooter team, and neutral units.
        if (!t.isUnLock && t.unitTeam != unitTeam && t.unitTeam != UnitTeamEnum.NEUTRALITY) {
            Vector3 targetTransform = t.transform.position;
            Vector3 hostTransform = transform.position;
            // The unit must be within MaxHUDIconRange and inside a 30° cone around forward before
            // the lock range for its type is checked.
            if (Vector3.Distance(targetTransform, hostTransform) < MaxHUDIconRange * FieldScale)
            {
                if (Vector3.Angle(targetTransform - hostTransform, transform.forward) < 30)
                {
                    if (t.unitType == UnitTypeEnum.AIR)
                    {
                        if (GetComponent<WeaponObject>().LockonRangeAir * FieldScale > Vector3.Distance(targetTransform, hostTransform))
                        {
                            return true;
                        }
                    }
                    else if (t.unitType == UnitTypeEnum.GROUND)
                    {
                        if (GetComponent<WeaponObject>().LockonRangeGround * FieldScale > Vector3.Distance(targetTransform, hostTransform))
                        {
                            return true;
                        }
                    }
                    else if (t.unitType == UnitTypeEnum.SEA)
                    {
                        if (GetComponent<WeaponObject>().LockonRangeSea * FieldScale > Vector3.Distance(targetTransform, hostTransform))
                        {
                            return true;
                        }
                    }else if (t.unitType == UnitTypeEnum.WEAPON)
                    {
                        // Weapons can be locked only when EnableAntiMissile is set, and they use
                        // the air lock range.
                        if (!EnableAntiMissile) { return false; }
                        if (GetComponent<WeaponObject>().LockonRangeAir * FieldScale > Vector3.Distance(targetTransform, hostTransform))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
}
