/*
 * Base for weapon pods, which report themselves as not disposable. Awake runs the shared setups,
 * then drops the radar icon and disables the trigger collider. Purge detaches the pod and gives it
 * a falling Rigidbody carrying the shooter's velocity and a random spin. After one second it
 * re-enables the collider and wakes the pod. OnTriggerEnter then destroys the pod on hitting any
 * unit other than the shooter, effects or weapons, adding a large splash when the surface is
 * liquid.
 */
using System.Collections;

using System.Collections.Generic;


using UnityEngine;

public abstract class WeaponPodObject : WeaponObject {

    /// <summary>
    /// Set on the first qualifying hit, so later triggers are ignored.
    /// </summary>
    protected bool _isExploded;


    public override bool IsDisposable {
        get {
            return false;
        }
    }

    private void Awake () {
        CommonSetting();
        ObjectBehaviourSetting();
        WeaponObjectSetting();
        DynamicObjectSetting();
        WeaponPodObjectSetting();
    }

    public void WeaponPodObjectSetting () {
        radarIconSetting = DynamicObject.RadarIconEnum.NON;

        if (GetComponent<Collider>() != null) {
            GetComponent<Collider>().isTrigger = true;
            // The collider stays off while the pod is mounted; only Purge turns it back on.
            GetComponent<Collider>().enabled = false;
        }

        Destroy(radarIconInst);
    }

    public IEnumerator Purge (GameObject shooter) {
        transform.parent = Common.GetRootTransform();

        if (GetComponent<Rigidbody>() == null) {
            gameObject.AddComponent<Rigidbody>();
        }
        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().mass = 1.0f;
        GetComponent<Rigidbody>().drag = 1.0f;
        GetComponent<Rigidbody>().angularDrag = 0.0f;
        GetComponent<Rigidbody>().velocity = Common.GetWorldVelocity(shooter.transform);
        // The x and z torques scale RandLocal's values by 2 and 10.
        GetComponent<Rigidbody>().AddRelativeTorque(RandLocal() * 2.0f, 0.0f, RandLocal() * 10.0f);

        // During this second the collider stays disabled, so no hits register.
        yield return CoroutineManager.Start(Common.WaitTime(1.0f, gameObject));
        if (this == null) {
            yield break;
        }

        if (GetComponent<Collider>() != null) {
            GetComponent<Collider>().enabled = true;
        }
        _isSleeping = false;
        yield break;
    }

    private void OnTriggerEnter (Collider other) {
        if (!_isSleeping && !_isExploded) {
            ObjectBehaviour hitObj = Common.GetUnitScript(other.transform);
            if (hitObj != null) {
                // Touching its own shooter never counts as a hit.
                if (shooter != null && shooter.gameObject == hitObj.gameObject) {
                    return;
                }
                if (hitObj.unitType != Common.UnitTypeEnum.EFFECT && hitObj.unitType != Common.UnitTypeEnum.WEAPON) {
                    if (hitObj.materialType == Common.MaterialTypeEnum.LIQUID) {
                        CoroutineManager.Start(MakeSplashLarge(transform.position, 50.0f, 25.0f));
                    }
                    DestroyAction();
                    _isExploded = true;
                }
            }
        }
    }


    /// <summary>
    /// Pods are always destroyed outright and never returned to a pool.
    /// </summary>
    public override void DestroyAction () {
        Destroy(gameObject, 0);
    }





}
