/*
 * Base for weapons such as missiles, bullets and bombs. It holds their HUD textures, lock-on
 * ranges, damage per target class and reload time. Awake sets things up in order: common, object
 * behaviour, weapon, then dynamic-object settings. Subclasses override the virtual spawn, seeker,
 * discharge and reticle hooks. Discharge charges the unit cost when a player fires, then waits one
 * fixed step.
 */
using System.Collections;
using UnityEngine;

public abstract class WeaponObject : DynamicObject {

    public enum WeaponType {
        Missile,
        GunBullet,
        Bomb,
        RocketBomb,
        Other,
        BombDispenser,
    }

    public enum LockModeEnum {
        DEFAULT, //初期値
        MULTILOCK, //マルチロック// 複数からのロック
        FUSILLADING, //一斉射撃// 複数目標をロック
    }

    public Texture hudWeaponIcon;
    public Texture hudWeaponRoadingIcon;
    public Texture hudReticle;
    public WeaponType weaponType = WeaponType.Other;
    public Common.GuidanceTypeEnum guidanceType;
    public float LockonRangeAir = 1500;
    public float LockonRangeGround = 1500;
    public float LockonRangeSea = 1500;
    public float damageAir = 50f;
    public float damageGround = 50f;
    public float damageSea = 50f;
    public float reloadTime = 2;

    [HideInInspector] public Vector3 initVelocity = Vector3.zero;
    [HideInInspector] public GameObject target = null;
    [HideInInspector] public GameObject shooter = null;
    /// <summary>
    /// Defaults that subclasses may override; by default a weapon is single-use and shows one
    /// reticle.
    /// </summary>
    public virtual bool IsDisposable { get { return true; } }
    public virtual bool IsMultiReticle { get { return false; } }
    public WeaponData weaponData;
    [HideInInspector] public bool isReticleActive;

    public bool _isSleeping = true;
    /// <summary>
    /// Read-only view of _isSleeping; VLSScript skips weapon targets while this is true.
    /// </summary>
    public bool IsSleeping { get { return _isSleeping; } }
    [HideInInspector] public Vector3 reticlePos;
    public bool isUnitlTriggerDown = false;
    public LockModeEnum lockMode = LockModeEnum.DEFAULT;
    public float delayTime = 0;
    public Foxrot fox;

    void Awake() {
        CommonSetting(); //Commonのコンポーネント
        ObjectBehaviourSetting(); //オブジェクト系設定
        WeaponObjectSetting();
        DynamicObjectSetting(); //モビルオブジェクト系設定
    }

    public void WeaponObjectSetting() {
        // Unlike sea objects, the type is always forced to WEAPON, even over a value set in the
        // Inspector.
        unitType = Common.UnitTypeEnum.WEAPON;
        if (hudIcon == null) {
            hudIcon = Common.HUDIconMissileInst;
        }

        if (hudIconLocked == null) {
            hudIconLocked = Common.HUDIconMissileLockedInst;
        }

        // A weapon's destroy delay equals FieldScale, which is far shorter than the 30 used for
        // sea objects.
        destroyTime = FieldScale;
    }

    #region 共通メソッド群

    public virtual GameObject InstantiateInPool(Vector3 position, Quaternion rotation) {
        // The copy is made from this weapon's own GameObject and placed under the scene's root
        // transform.
        GameObject weapon = Instantiate(gameObject, position, rotation) as GameObject;
        weapon.transform.parent = Common.GetRootTransform();
        return weapon;
    }

    /// <summary>
    /// Empty hook for subclasses that track a target.
    /// </summary>
    public virtual void UpdateSeeker(GameObject tempShooter, GameObject tempTarget) {

    }

    public virtual IEnumerator Discharge(GameObject tempShooter, GameObject tempTarget, WeaponData tempWeaponData) {

        if (tempShooter.GetComponent<PlayerController>()) {
            // Only shots from a player-controlled shooter add this weapon's unitCost.
            ScriptFunction.AddCost(unitCost);
        }

        // The base version only waits one fixed step; subclasses supply the actual launch.
        yield return new WaitForFixedUpdate();
    }

    public virtual void Reticle() {
    }

    #endregion

}
