/*
 * Launches pooled weapon objects from a series of launch points in turn. Discharge spawns the
 * weapon at the next point and adds random spread. It gives the weapon the launcher's world
 * velocity plus a forward launch speed, then starts the weapon's own Discharge coroutine.
 * RandLocal draws from a generator seeded per instance from the replay seed, as in Barrel.
 */
using UnityEngine;

public class Launcher : Common 
{
    public GameObject weapon;
    public GameObject[] launchPos;
    private int launchCount = 0;
    public float launchSpeed = 500f;
    /// <summary>
    /// Largest spread in degrees on yaw and pitch; the default 0 fires straight along the launch
    /// point.
    /// </summary>
    public float confusion = 0;
    private GameObject weaponInst;

    private System.Random random;
    public float RandLocal()
    {
        
        if (random == null) {
            
            random = new System.Random(replayManager.replayData.seed + AltInstanceID);
        }
        return random.Next(1000) / 1000f;
    }

    void Awake()
    {
        CommonSetting();
        GetAltInstanceID();
    }

    // VehicleObject.Discharge function call here
    public void Discharge(GameObject tempShooter,GameObject tempTarget,WeaponData weaponData)
    {
        Transform launchTransform = null;

        // A null entry in launchPos skips the launch, but launchCount still advances, so the next
        // call uses the next point.
        if(launchPos.Length != 0) 
        {
            if(launchPos[launchCount] != null) 
            {
                launchTransform = launchPos[launchCount].transform;
            }
        } 
        else 
        {
            launchTransform = transform;
        }
        
        if(launchTransform != null) 
        {
            // A prefab without a WeaponObject only logs an error, and nothing is launched.
            if (weapon.GetComponent<WeaponObject>() == true)
            {
                weaponInst = weapon.GetComponent<WeaponObject>().InstantiateInPool(launchTransform.position, launchTransform.rotation);
                
                // First setting value in WeaponObject
                WeaponObject weaponScript = weaponInst.GetComponent<WeaponObject>();

                // Second setting value in WeaponObject

                //random
                weaponInst.transform.Rotate(new Vector3(0, RandLocal()* confusion, 0));
                weaponInst.transform.Rotate(new Vector3(RandLocal()* confusion, 0f, 0f));
                // Forward speed is launchSpeed × 0.2777 × FieldScale, added to the launcher's
                // velocity; launchSpeed 500 at FieldScale 1 adds about 138.9 along the
                // spread-adjusted forward axis.
                weaponScript.initVelocity = GetWorldVelocity( transform ) + weaponInst.transform.forward * launchSpeed * 0.2777f * FieldScale;
                // VehicleObject.Discharge function call here
                CoroutineManager.Start(weaponScript.Discharge(tempShooter,tempTarget,weaponData));
                // Runs after the weapon's Discharge coroutine has been started.
                weaponScript.LayerSetting();
            }
            else
            {
                Debug.LogError("There is no Weapon Object");
            }
        }

        launchCount++;
        if (launchCount == launchPos.Length)
        {
            launchCount = 0;
        }
    }
}
