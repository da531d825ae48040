/*
 * Missile pod that fires bursts through its Launcher and records the units it auto-locked so they
 * can be labelled. Discharge clears the record, waits one physics step, starts the base discharge
 * and stores the shooter, target, data and team. For each shot it re-sorts the lockable units by
 * distance, picks one by a cycling index, adds it to autoLockList without duplicates, launches,
 * and waits interval counted steps. After the burst the record is kept about five seconds.
 * UpdateSeeker only tracks the target position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[RequireComponent (typeof(Launcher))]
public class MissilePodScript : WeaponPodObject {

    public int burst = 1;
    public int interval = 2;
    public bool autoLock = true;
    private Launcher launcherScript;
    /// <summary>
    /// Filled by Discharge and read by Reticle on every GUI pass.
    /// </summary>
    private List<GameObject> autoLockList = new List<GameObject>();
    /// <summary>
    /// End time of the latest burst; a later Discharge overwrites it.
    /// </summary>
    private float dischargeTime;


    private void Start () {
        launcherScript = GetComponent<Launcher>();
    }

    public override bool IsMultiReticle {
        get {	//複数あるロックオンマーカーを表示させたいか
            return true;
        }
    }


    public override IEnumerator Discharge (GameObject tempShooter, GameObject tempTarget, WeaponData tempWeaponData) {
        // Cleared before the wait, so the labels from a previous burst vanish as soon as a new one
        // starts.
        autoLockList.Clear();

        yield return new WaitForFixedUpdate();
        if (this == null || _isDestroyed) {
            yield break;
        }

        CoroutineManager.Start(base.Discharge(tempShooter, tempTarget, tempWeaponData));

        shooter = tempShooter;
        target = tempTarget;
        weaponData = tempWeaponData;
        unitTeam = shooter.GetComponent<DynamicObject>().unitTeam;

        int j = 0;
        if (Common.objectList != null) {
            for (int i = 0; i < burst; i++) {
                GameObject missileTarget;

                if (autoLock) {
                    // Re-sorted for every shot, so movement and deaths during the burst count;
                    // because j indexes a freshly sorted array, the same unit can be picked twice
                    // if the order changes.
                    DynamicObject[] sortTargets = Common.objectList.unitList.Where(go => go != null).Where(t => IsLockOnable(t)).OrderBy(t => {
                        float dist = Vector3.SqrMagnitude(t.transform.position - transform.position);
                        return dist;
                    }).ToArray();

                    if (sortTargets.Length > 0) {
                        // The index wraps, so burst 4 with three targets picks indices 0, 1, 2, 0.
                        if (j >= sortTargets.Length) {
                            j = 0;
                        }

                        missileTarget = sortTargets[j].gameObject;

                        if (!autoLockList.Contains(missileTarget)) {
                            autoLockList.Add(missileTarget);
                        }
                    }

                    else {
                        missileTarget = target;
                    }
                }

                else {
                    missileTarget = target;
                }
                launcherScript.Discharge(shooter, missileTarget, weaponData);
                j++;

                int counter = 0;
                // Each pass waits first and counts afterwards, so a shot waits at least interval
                // steps, and longer while the event check pauses counting.
                while (counter < interval) {
                    yield return new WaitForFixedUpdate();

                    if (this == null || _isDestroyed) {
                        yield break;
                    }

                    if ((!Common.EventSceneMode && gameObject.layer != Common.EventLayerID) || (Common.EventSceneMode && gameObject.layer == Common.EventLayerID)) {
                        counter++;
                    }
                }
            }
        }

        dischargeTime = Time.time;
        yield return CoroutineManager.Start(Common.WaitTime(5.0f, gameObject));
        if (this == null || _isDestroyed) {
            yield break;
        }

        // A later Discharge resets dischargeTime. If a burst ends at 10 s and another at 12 s, the
        // first coroutine resumes near 15 s, sees only 3 s elapsed, and leaves the newer list in
        // place.
        if (Time.time - dischargeTime >= 4.9) {
            autoLockList.Clear();
        }

        yield break;
    }


    /// <summary>
    /// Same eligibility as in the dispenser. Dead, unlockable, same-team and neutral units fail.
    /// Others must be within the HUD range, within 30° of forward, and inside their type's lock
    /// range. Weapon-type units also need anti-missile to be enabled.
    /// </summary>
    public bool IsLockOnable (DynamicObject t) {
        if (t.hp <= 0.0f) {
            return false;
        }

        if (!t.isUnLock && t.unitTeam != unitTeam && t.unitTeam != Common.UnitTeamEnum.NEUTRALITY) {

            Vector3 tp = t.transform.position;
            Vector3 p = transform.position;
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


    //ユニット捜索
    public override void UpdateSeeker (GameObject tempShooter, GameObject tempTarget) {
        // Without a target the previous reticlePos is kept, though the reticle is still marked
        // active.
        if (tempTarget != null) {
            reticlePos = tempTarget.transform.position;
        }
        isReticleActive = true;
    }

    public override void Reticle () {
        // Shows how many units are currently recorded.
        GUILayout.Label(autoLockList.Count.ToString());
        foreach (GameObject target in autoLockList) {
            if (target != null) {
                if ((Camera.main != null) && target.GetComponent<DynamicObject>().hp > 0.0f) {
                    // A 70-pixel offset at 1080 screen height, scaled to the actual height.
                    float cinemaRate = 70 * Screen.height / 1080.0f;

                    GUI.skin.label.fontSize = (int)(20 * Screen.height / 1080.0f);
                    GUI.skin.label.alignment = TextAnchor.MiddleLeft;
                    GUI.color = Common.MissileReticleWarningFontColor;
                    Vector3 screenPos = Camera.main.WorldToScreenPoint(target.transform.position);
                    if (screenPos.z > 0) {
                        // The label is placed right of and above the target's screen point; screen
                        // y is flipped because GUI y grows downward.
                        GUI.Label(new Rect(screenPos.x + cinemaRate * 0.5f, Screen.height - screenPos.y - cinemaRate,
                            100 * Screen.height / 1080.0f, 50 * Screen.height / 1080.0f), "LOCK");
                    }
                }
            }
        }
    }
}
