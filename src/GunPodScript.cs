/*
 * Gun pod that steers its barrel with lead prediction and draws an aiming reticle. Start caches
 * the Barrel and the barrel's rest direction in pod-local space. On each UpdateSeeker call, the
 * pod checks whether the target is within its type's lock range and 40° of that rest direction. If
 * so, it estimates the bullet flight time, computes reticlePos, the predicted target point, and
 * revisionPos, the predicted bullet point, then either nudges the barrel with aim assist or eases
 * it back. Discharge waits delayTime before starting the base and barrel discharges. Reticle draws
 * a 3×3 sheet cell at one of those points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent (typeof(Barrel))]
public class GunPodScript : WeaponPodObject { //

    public GameObject barrel;
    public bool aimAssist = false;
    public float aimAssistAngle;
    Barrel barrelScript;
    Vector3 initBarrelForwardLocal;
    Vector3 revisionPos = Vector3.zero;

    void Start () {
        barrelScript = GetComponent<Barrel>();
        // Kept in local space so the rest direction turns with the pod.
        initBarrelForwardLocal = transform.InverseTransformDirection(barrel.transform.forward);

        if (hudReticle == null) {
            hudReticle = Resources.Load("System/HUDSystem/Data/Materials/GunReticle") as Texture;
        }
    }

    public override void UpdateSeeker (GameObject tempShooter, GameObject tempTarget) {
        Vector3 targetVelocity = Vector3.zero, ownVelocity = Vector3.zero;
        Vector3 ownPos = Vector3.zero, targetPos = Vector3.zero, aimVelocity = Vector3.zero, revisionVelocity = Vector3.zero;
        float aimDistance = 0.0f;
        Vector3 initTargetForwardGlobal = transform.TransformDirection(initBarrelForwardLocal);
        Transform barrelTransform = barrel.transform;


        target = tempTarget;
        shooter = tempShooter;

        // Hidden unless a firing solution is found during this call.
        isReticleActive = false;

        if (target != null && shooter != null) {
            ownPos = barrelTransform.position;

            DynamicObject dyobj = target.GetComponent<DynamicObject>();

            // Aims at the target's hudPos offset, converted from its local space.
            targetPos = target.transform.position + target.transform.TransformDirection(dyobj.hudPos);
            float lockonRange = 0.0f;

            // Unit types not listed leave lockonRange at 0, so the distance test fails and the
            // barrel returns to rest.
            if (dyobj.unitType == Common.UnitTypeEnum.AIR) {
                lockonRange = LockonRangeAir;
            }
            if (dyobj.unitType == Common.UnitTypeEnum.GROUND) {
                lockonRange = LockonRangeGround;
            }
            if (dyobj.unitType == Common.UnitTypeEnum.SEA) {
                lockonRange = LockonRangeSea;
            }
            if (dyobj.unitType == Common.UnitTypeEnum.WEAPON) {
                lockonRange = LockonRangeAir;
            }

            if (Vector3.Distance(targetPos, ownPos) < lockonRange * FieldScale && Vector3.Angle(targetPos - ownPos, initTargetForwardGlobal) < 40.0f) {
                //ロックオン距離内

                float gravity = 0.0f;

                aimVelocity = barrelTransform.forward * barrelScript.bulletSpeed * KPHtoMPS * FieldScale;
                ownVelocity = Common.GetWorldVelocity(shooter.transform);
                targetVelocity = Common.GetWorldVelocity(target.transform);

                // aimDistance is a flight time: the relative target offset after that time,
                // divided by bullet speed, refined over three passes starting from 0. For a target
                // 1000 units away with no relative motion, gravityFactor 0 and bullet speed 500
                // units/s, the first pass gives 2 s and the later passes keep it.
                for (int i = 0; i < 3; i++) {
                    // 0.5 × 9.81 × gravityFactor × t, which becomes the drop ½gt² when multiplied
                    // by t again.
                    gravity = 0.5f * 9.81f * barrelScript.bullet[0].GetComponent<BulletObject>().gravityFactor * aimDistance;
                    aimDistance = Vector3.Magnitude((targetPos - ownPos) + (targetVelocity - ownVelocity) * aimDistance + Vector3.up * gravity * aimDistance) / Vector3.Magnitude(aimVelocity - Vector3.up * gravity);
                }

                gravity = 0.5f * 9.81f * barrelScript.bullet[0].GetComponent<BulletObject>().gravityFactor * aimDistance;
                // Adds target motion minus the part of own velocity across the barrel, found by
                // removing its projection on the barrel axis, plus the drop.
                reticlePos = targetPos + (targetVelocity - (ownVelocity - Vector3.Project(ownVelocity, barrelTransform.forward * 10.0f))) * aimDistance + Vector3.up * gravity * aimDistance;

                // Where a bullet fired now would be after that time, with shooter velocity,
                // relative to target motion and minus the drop.
                revisionPos = ownPos + (ownVelocity + aimVelocity - targetVelocity) * aimDistance - Vector3.up * gravity * aimDistance;
                isReticleActive = true;

                float angle = Vector3.Angle(revisionPos - barrelTransform.position, targetPos - barrelTransform.position);

                // Requires the pod's flag, the global ScriptFunction.aimAssist, an error under
                // aimAssistAngle, and a barrel still within aimAssistAngle of rest.
                if (aimAssist && ScriptFunction.aimAssist && angle < aimAssistAngle && Vector3.Angle(initTargetForwardGlobal, barrelTransform.forward) < aimAssistAngle) {
                    Vector3 cross = transform.InverseTransformDirection(Vector3.Cross(barrelTransform.forward * 10.0f, targetPos - revisionPos));
                    // Turns about the cross of the barrel axis and the miss vector by 0.3 ×
                    // clamp(angle / 2, 0, 1) per call; a 1° error gives 0.15, and 2° or more gives
                    // the full 0.3.
                    barrelTransform.Rotate(cross.normalized * 0.3f * Mathf.Clamp(angle * 0.5f, 0.0f, 1.0f));
                }

                else {
                    // Moves the aim point 1% of the way toward the rest direction, so the barrel
                    // eases back over many calls.
                    barrelTransform.LookAt(Vector3.Lerp(barrelTransform.position + barrelTransform.forward * 100, barrelTransform.position + initTargetForwardGlobal * 100, 0.01f), transform.up);
                }
            }

            else {
                barrelTransform.LookAt(Vector3.Lerp(barrelTransform.position + barrelTransform.forward * 100, barrelTransform.position + initTargetForwardGlobal * 100, 0.01f), transform.up);
            }
        }

        else {
            barrelTransform.LookAt(Vector3.Lerp(barrelTransform.position + barrelTransform.forward * 100, barrelTransform.position + initTargetForwardGlobal * 100, 0.01f), transform.up);
        }
    }


    public override IEnumerator Discharge (GameObject tempShooter, GameObject tempTarget, WeaponData tempWeaponData) {
        // The team is set before the delay so it is known while the pod waits.
        unitTeam = tempShooter.GetComponent<DynamicObject>().unitTeam;

        yield return CoroutineManager.Start(Common.WaitTime(delayTime, gameObject));
        if (this == null || _isDestroyed) {
            yield break;
        }

        if ((bool)this) {
            CoroutineManager.Start(base.Discharge(tempShooter, tempTarget, tempWeaponData));
        }

        if (this != null) {
            CoroutineManager.Start(barrelScript.Discharge(tempShooter, tempTarget, tempWeaponData));
        }

        yield break;
    }

    public override void Reticle () {
        if ((hudReticle != null) && isReticleActive && (bool)Camera.main && target != null) {
            if (target.GetComponent<DynamicObject>().hp > 0.0f) {
                // A 120-pixel reticle at 1080 screen height, scaled to the actual height.
                float cinemaRate = 120 * Screen.height / 1080.0f;

                Vector3 screenPos;

                if (ScriptFunction.reticleMode == SaveData.Account.ReticleMode.TargetPositionPrediction) {
                    screenPos = Camera.main.WorldToScreenPoint(reticlePos);
                }

                else {
                    screenPos = Camera.main.WorldToScreenPoint(revisionPos);
                }

                GUI.color = Common.HUDColor;
                // Points behind the camera have z ≤ 0 and are skipped.
                if (screenPos.z > 0) {
                    int mode = 8;

                    if (target != null) {
                        // mode = floor(distance / (bulletRange × 0.5 × FieldScale) × 8). At a
                        // quarter of bulletRange it is 4, giving cell 4. Beyond half range it
                        // exceeds 8, and the negative cell id is clamped to 0.
                        mode = Mathf.FloorToInt((Vector3.Distance(target.transform.position, transform.position) / (barrelScript.bulletRange * 0.5f * FieldScale)) * 8.0f);
                    }
                    // Drawing happens only in the repaint pass of the GUI event loop.
                    if (Event.current.type.Equals(EventType.Repaint)) {
                        Graphics.DrawTexture(new Rect(screenPos.x - (cinemaRate * 0.5f), Screen.height - screenPos.y - (cinemaRate * 0.5f), cinemaRate, cinemaRate), hudReticle, GetSeetRect(8 - mode, 3, 3), 0, 0, 0, 0, Common.HUDColor * 0.5f);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Returns the UV rect of cell id in a sheet rowLength cells wide, numbered left to right from
    /// the top row. The id is clamped into range. In a 3×3 sheet, id 4 gives (0.333, 0.333, 0.333,
    /// 0.333) and id 8 gives (0.667, 0, 0.333, 0.333), because UV y runs from the bottom.
    /// </summary>
    public static Rect GetSeetRect (int id, int rowLength, int columnLength) {
        id = Mathf.Clamp(id, 0, (rowLength * columnLength) - 1);
        int col = Mathf.FloorToInt((float)id / (float)rowLength);
        int row = id - (rowLength * col);

        float sizeRow = 1.0f / (float)rowLength;
        float sizeCol = 1.0f / (float)columnLength;

        return new Rect(
            row * sizeRow,
            1.0f - ((col + 1) * sizeCol),
            sizeRow,
            sizeCol);
    }
}
