/*
 * Weapon pod that fires bursts of launches through its Launcher. Discharge waits one physics step,
 * records the shooter, target, data and team, and starts the base pod discharge. It then builds
 * one nearest-first array of lockable units and fires burst times, spacing the shots by interval
 * counted physics steps. With autoLock, the shots cycle through that array. Without it, or when
 * nothing qualifies, every shot goes to the given target. IsLockOnable decides which units are
 * eligible.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[RequireComponent (typeof(Launcher))]
public class DispenserScript : WeaponPodObject { //

    public bool autoLock = false;

    public int burst = 1;
    /// <summary>
    /// Counted in physics steps, and a step only counts while the event-mode/layer check passes.
    /// </summary>
    public int interval = 2;
    Launcher launcherScript;

    void Start () {
        launcherScript = GetComponent<Launcher>();
    }

    public override IEnumerator Discharge (GameObject tempShooter, GameObject tempTarget, WeaponData tempWeaponData) {
        yield return new WaitForFixedUpdate();

        if (this == null || _isDestroyed) {
            yield break;
        }

        shooter = tempShooter;
        target = tempTarget;
        weaponData = tempWeaponData;
        unitTeam = shooter.GetComponent<DynamicObject>().unitTeam;

        CoroutineManager.Start(base.Discharge(tempShooter, tempTarget, tempWeaponData));

        int j = 0;
        if (Common.objectList != null && this != null) {
            // Sorting by squared distance gives the same order as true distance. The array is
            // built once, before the burst, so a unit that dies mid-burst can still be chosen by a
            // later shot.
            DynamicObject[] sortTargets = Common.objectList.unitList.Where(go => go != null).Where(t => IsLockOnable(t)).OrderBy(t => {
                float dist = Vector3.SqrMagnitude(t.transform.position - transform.position);
                return dist;
            }).ToArray();

            for (int i = 0; i < burst; i++) {
                GameObject missileTarget;
                if (autoLock) {

                    if (sortTargets.Length > 0) {
                        // The index wraps, so burst 5 with two targets picks indices 0, 1, 0, 1,
                        // 0.
                        if (j >= sortTargets.Length) {
                            j = 0;
                        }

                        missileTarget = sortTargets[j].gameObject;
                    }

                    else {
                        missileTarget = target;
                    }
                }

                else {
                    missileTarget = target;
                }
                // Fires without waiting; the launch is not a coroutine here.
                launcherScript.Discharge(shooter, missileTarget, weaponData);
                j++;

                int counter = 0;
                while (counter < interval && this != null) {
                    if (this == null) {
                        break;
                    }

                    // While the pod is paused by the event check, steps still pass but the counter
                    // does not advance, so the spacing stretches.
                    if ((!Common.EventSceneMode && gameObject.layer != Common.EventLayerID) || (Common.EventSceneMode && gameObject.layer == Common.EventLayerID)) {
                        counter++;
                    }
                    yield return new WaitForFixedUpdate();

                    if (this == null || _isDestroyed) {
                        yield break;
                    }
                }
            }
        }

        yield break;
    }




    /// <summary>
    /// Rejects dead units, units flagged isUnLock, same-team units and neutral units. A remaining
    /// unit must be within MaxHUDIconRange × FieldScale and within 30° of the pod's forward axis.
    /// It must also be inside the lock range for its type, taken from this object's WeaponObject.
    /// </summary>
    public bool IsLockOnable (DynamicObject t) {
        if (t.hp <= 0.0f) {
            return false;
        }
        if (!t.isUnLock && t.unitTeam != unitTeam && t.unitTeam != Common.UnitTeamEnum.NEUTRALITY) {

            Vector3 tp = t.transform.position;
            Vector3 p = transform.position;
            // Both distance limits apply, so the effective reach is the smaller of the HUD range
            // and the type's lock range.
            if (Vector3.Distance(tp, p) < Common.MaxHUDIconRange * FieldScale && Vector3.Angle(tp - p, transform.forward) < 30.0f) {

                //ロックオン距離内

                if (t.unitType == Common.UnitTypeEnum.AIR) {
                    if ((GetComponent<WeaponObject>().LockonRangeAir * FieldScale) > Vector3.Distance(tp, p)) {
                        return true;
                    }
                }
                else if (t.unitType == Common.UnitTypeEnum.GROUND) {
                    if ((GetComponent<WeaponObject>().LockonRangeGround * FieldScale) > Vector3.Distance(tp, p)) {
                        return true;
                    }
                }
                else if (t.unitType == Common.UnitTypeEnum.SEA) {
                    if ((GetComponent<WeaponObject>().LockonRangeSea * FieldScale) > Vector3.Distance(tp, p)) {
                        return true;
                    }
                }
                else if (t.unitType == Common.UnitTypeEnum.WEAPON) {
                    // Weapon-type units can only be locked when anti-missile is enabled, and then
                    // the air range is used; any other unit type falls through to false.
                    if (!Common.EnableAntiMissile) {
                        return false;
                    }
                    if ((GetComponent<WeaponObject>().LockonRangeAir * FieldScale) > Vector3.Distance(tp, p)) {
                        return true;
                    }
                }
            }
        }
        return false;

    }
}
