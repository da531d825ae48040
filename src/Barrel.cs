/*
 * Fires pooled bullets from a gun barrel and drives its start, loop, stop and per-shot sound
 * effects. A caller runs Discharge as a coroutine for each shot. It waits delayTime, plays sounds,
 * spawns a bullet from the next muzzle in turn, and sets the bullet's damage, speed, lifetime and
 * random spread. It then hands the bullet to the bullet's own Discharge coroutine. Each Discharge
 * refreshes loopStopMargine, which FixedUpdate counts down; when it reaches zero while the loop
 * sound plays, the loop is stopped and the stop sound played. seStates links the two, so the start
 * sound plays only on the first shot of a burst.
 */
using UnityEngine;
using System.Collections;

public class Barrel : Common
{
    /// <summary>
    /// Bullet prefabs used in turn, one per shot; bulletListCount wraps back to 0 after the last
    /// one.
    /// </summary>
    public GameObject[] bullet;
    /// <summary>
    /// Spawn points cycled per shot through muzzleCount; when the array is empty, bullets spawn at
    /// the barrel's own transform.
    /// </summary>
    public GameObject[] muzzle;
    private int muzzleCount = 0;

    public float damageAir = 5f;
    public float damageGround = 5f;
    public float damageSea = 5f;
    public float bulletSpeed = 2000;
    public float bulletRange = 4000;
    /// <summary>
    /// Largest random spread in degrees on each of yaw and pitch; each shot adds 0 up to just under
    /// this value, never a negative offset.
    /// </summary>
    [Range(0, 10)]
    public float confusion = 1;
    /// <summary>
    /// Seconds a Discharge waits before firing; it is also added into the loop-stop margin.
    /// </summary>
    public float delayTime = 0.3f;
    public ParticleSystem muzzleSpark;
    private int bulletListCount = 0;
    private GameObject bulletInst;

    public AudioClip gunPodStartSE;
    public AudioClip gunPodLoopSE;
    public AudioClip gunPodStopSE;
    public AudioClip gunPodFireSE;
    protected GameObject gunPodStartSEMaker;
    protected GameObject gunPodLoopSEMaker;
    protected GameObject gunPodStopSEMaker;
    protected GameObject gunPodFireSEMaker;
    public SoundType soundType = SoundType.LOWDAMP;
    /// <summary>
    /// Extra gain applied to the sound makers' volume; Update sets the fire maker's volume without
    /// it.
    /// </summary>
    private static float VulLoopVolume = 2f;
    public float gunPodSEMaxDistance = 800f;

    private System.Random random;
    /// <summary>
    /// Returns 0.000 to 0.999 in steps of 0.001, so a Next result of 250 gives 0.25. The generator
    /// is created on first use and seeded from the replay seed plus AltInstanceID, so each barrel
    /// draws its own sequence, which repeats for the same seed, id and call order.
    /// </summary>
    public float RandLocal()
    {
        
        if (random == null) {
            
            random = new System.Random(replayManager.replayData.seed + AltInstanceID);
        }

        return random.Next(1000) / 1000f;


    }

    // Use this for initialization
    void Awake()
    {
        CommonSetting();
        // Runs here, before any shot can call RandLocal, which seeds from AltInstanceID.
        GetAltInstanceID();
    }

    /// <summary>
    /// "START" means the next Discharge plays the start sound; "LOOP" means a burst is in progress
    /// and FixedUpdate may end it.
    /// </summary>
    private string seStates = "START";
    /// <summary>
    /// Seconds left before the loop sound may be stopped; each Discharge refreshes it.
    /// </summary>
    private float loopStopMargine = 0f;
    void Start()
    {
        if (gunPodFireSE == null && gunPodLoopSE == null)
        {
            // 機銃の射撃音は、AAMと同じ射撃音にする
            gunPodFireSE    = Resources.Load("System/SystemSound/GunFire") as AudioClip;
        }

        Transform seParent = (muzzle.Length > 0) ? muzzle[muzzleCount].transform : transform;
        if(gunPodFireSE)
        {
            // All sound makers sit on the first muzzle (muzzleCount is still 0 here), or on the
            // barrel itself when muzzle is empty.
            gunPodFireSEMaker = CreateSEMaker3D(gunPodFireSE, seParent, soundType, false);
            // Audible range scales with FieldScale, and Doppler is off so a moving shooter does
            // not pitch-shift the gun.
            gunPodFireSEMaker.GetComponent<AudioSource>().maxDistance = (gunPodSEMaxDistance * FieldScale);
            gunPodFireSEMaker.GetComponent<AudioSource>().volume      = (MyAccount.volumeSE * MasterVolumeSE * VulLoopVolume);
            gunPodFireSEMaker.GetComponent<AudioSource>().dopplerLevel = 0;
        }
        if(gunPodStartSE)
        {
            gunPodStartSEMaker = CreateSEMaker3D(gunPodStartSE, seParent, soundType, false);
            gunPodStartSEMaker.GetComponent<AudioSource>().maxDistance = (gunPodSEMaxDistance * FieldScale);
            gunPodStartSEMaker.GetComponent<AudioSource>().volume      = (MyAccount.volumeSE * MasterVolumeSE * VulLoopVolume);
            gunPodStartSEMaker.GetComponent<AudioSource>().dopplerLevel = 0;
        }
        if(gunPodLoopSE)
        {
            gunPodLoopSEMaker = CreateSEMaker3D(gunPodLoopSE, seParent, soundType, true);
            gunPodLoopSEMaker.GetComponent<AudioSource>().maxDistance = (gunPodSEMaxDistance * FieldScale);
            gunPodLoopSEMaker.GetComponent<AudioSource>().volume      = (MyAccount.volumeSE * MasterVolumeSE * VulLoopVolume);
            gunPodLoopSEMaker.GetComponent<AudioSource>().dopplerLevel = 0;
        }
        if(gunPodStopSE)
        {
            gunPodStopSEMaker = CreateSEMaker3D(gunPodStopSE, seParent, soundType, false);
            gunPodStopSEMaker.GetComponent<AudioSource>().maxDistance = (gunPodSEMaxDistance * FieldScale);
            gunPodStopSEMaker.GetComponent<AudioSource>().volume      = (MyAccount.volumeSE * MasterVolumeSE * VulLoopVolume);
            gunPodStopSEMaker.GetComponent<AudioSource>().dopplerLevel = 0;
        }
    }
    /// <summary>
    /// Reapplies volumes every frame so changes to the account or master SE volume take effect on
    /// sounds already playing.
    /// </summary>
    void Update()
    {
        if(gunPodFireSEMaker != null)
        {
            gunPodFireSEMaker.GetComponent<AudioSource>().volume = (MyAccount.volumeSE * MasterVolumeSE);
        }
        if(gunPodStartSEMaker != null)
        {
            gunPodStartSEMaker.GetComponent<AudioSource>().volume = (MyAccount.volumeSE * MasterVolumeSE * VulLoopVolume);
        }
        if(gunPodLoopSEMaker != null)
        {
            gunPodLoopSEMaker.GetComponent<AudioSource>().volume  = (MyAccount.volumeSE * MasterVolumeSE * VulLoopVolume);
        }
        if(gunPodStopSEMaker != null)
        {
            gunPodStopSEMaker.GetComponent<AudioSource>().volume  = (MyAccount.volumeSE * MasterVolumeSE * VulLoopVolume);
        }
    }

    /// <summary>
    /// The check runs before the countdown, so the stop happens on the fixed step after the margin
    /// reaches 0. Clamp01 caps the margin at 1. With delayTime 0.3 and FieldScale 1, Discharge sets
    /// 1.3 and the first step leaves 1, so about one second without shots ends the loop.
    /// Time.deltaTime here is the fixed step length.
    /// </summary>
    void FixedUpdate()
    {
        if((gunPodLoopSEMaker != null) 
        && (gunPodLoopSEMaker.GetComponent<AudioSource>().isPlaying == true) && (loopStopMargine == 0)
        && (seStates == "LOOP"))
        {
            gunPodLoopSEMaker.GetComponent<AudioSource>().Stop();
            if (gunPodStartSEMaker != null)
            {
                gunPodStartSEMaker.GetComponent<AudioSource>().Stop();
            }
            if (gunPodStopSEMaker != null)
            {
                gunPodStopSEMaker.GetComponent<AudioSource>().Play();
            }
            // Going back to START lets the next shot play the start sound again.
            seStates = "START";
        }
        loopStopMargine = Mathf.Clamp01(loopStopMargine - Time.deltaTime);
    }
    public IEnumerator Discharge(GameObject tempShooter, GameObject tempTarget, WeaponData tempWeaponData)
    {
        // Each shot pushes back the loop stop; FixedUpdate clamps and counts it down.
        loopStopMargine = delayTime + FieldScale;
        // The start sound plays only at the start of a burst, and not while an earlier start sound
        // is still playing.
        if((gunPodStartSEMaker != null) && (seStates == "START") && (gunPodStartSEMaker.GetComponent<AudioSource>().isPlaying == false))
        {
            gunPodStartSEMaker.GetComponent<AudioSource>().Play();
            seStates = "LOOP";
        }

        float progressTime = 0;
        float waitTime = 0;
        waitTime = delayTime;
        
        //delayが0の場合、はならない
        while (progressTime < waitTime && waitTime != 0)
        {
            yield return new WaitForFixedUpdate();

            //アタッチされたゲームオブジェクト（自身）が無くなったらぬける
            if (this == null)
            {
                yield break;
            }
            //ある場合のみ加算
            else
            {
                // Time builds up only on fixed steps where the layer matches the mode: outside
                // event scenes on any non-event layer, inside event scenes only on the event
                // layer. Otherwise the wait pauses.
                if ((!EventSceneMode && gameObject.layer != EventLayerID)
                    || (EventSceneMode && gameObject.layer == EventLayerID))
                {
                    progressTime += Time.deltaTime;
                }
            }
        }

        //弾の発射音を鳴らす
        if((gunPodLoopSEMaker != null) && (gunPodLoopSEMaker.GetComponent<AudioSource>().isPlaying == false) && (seStates == "LOOP"))
        {
            gunPodLoopSEMaker.GetComponent<AudioSource>().Play();
        }
        if(gunPodFireSEMaker != null)
        {
            gunPodFireSEMaker.GetComponent<AudioSource>().Play();
        }

        // Starts the loop even from the START state and marks the burst as LOOP, so FixedUpdate
        // can later stop it.
        if((gunPodLoopSEMaker != null) && (gunPodLoopSEMaker.GetComponent<AudioSource>().isPlaying == false))
        {
            gunPodLoopSEMaker.GetComponent<AudioSource>().Play();
            seStates = "LOOP";
        }
        if(gunPodFireSEMaker != null)
        {
            gunPodFireSEMaker.GetComponent<AudioSource>().Play();
        }

        // Muzzles are used in turn, so with three muzzles shots come from 0, 1, 2, 0 and so on.
        if (muzzle.Length > 0)
        {
            bulletInst = bullet[bulletListCount].GetComponent<BulletObject>().InstantiateInPool(muzzle[muzzleCount].transform.position, muzzle[muzzleCount].transform.rotation);
            muzzleCount++;
            if (muzzleCount == muzzle.Length)
            {
                muzzleCount = 0;
            }
        }
        else
        {
            bulletInst = bullet[bulletListCount].GetComponent<BulletObject>().InstantiateInPool(transform.position, transform.rotation);
        }

        // First setting value in BulletObject.
        BulletObject bulletScript = bulletInst.GetComponent<BulletObject>();
        bulletScript.bulletSpeed = bulletSpeed;
        bulletScript.damageAir = damageAir;
        bulletScript.damageGround = damageGround;
        bulletScript.damageSea = damageSea;
        // Lifetime is range over speed with a 10 percent margin, scaled by MPStoKPH; with the
        // defaults 4000 and 2000 it is 2.2 × MPStoKPH.
        bulletScript.lifeTime = 1.1f * bulletRange * MPStoKPH / bulletSpeed;

        // Second setting value in BulletObject
        bulletInst.transform.Rotate(new Vector3(0, RandLocal() * confusion, 0));
        // Spread is a yaw turn then this pitch turn in local space, each RandLocal × confusion
        // degrees; confusion 1 with draws 0.25 and 0.5 gives 0.25° yaw and 0.5° pitch.
        bulletInst.transform.Rotate(new Vector3(RandLocal() * confusion, 0f, 0f));

        CoroutineManager.Start(bulletScript.Discharge(tempShooter,tempTarget,tempWeaponData));

        // The prefab index advances after the spawn and wraps like the muzzle index.
        bulletListCount++;
        if (bulletListCount == bullet.Length)
        {
            bulletListCount = 0;
        }

        if (muzzleSpark != null)
        {
            muzzleSpark.Play();
        }
    }

}
