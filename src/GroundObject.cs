/*
 * Base for ground units. Awake runs the shared setup chain, with ground defaults applied before
 * the dynamic-object setup. DestroyAction performs a one-time teardown with effects and removes
 * the object after destroyTime seconds.
 */
using UnityEngine;

public abstract class GroundObject : DynamicObject
{
    private void Awake()
    {
        CommonSetting();

        ObjectBehaviourSetting();
        GroundObjectSetting();
        DynamicObjectSetting();
    }

    /// <summary>
    /// Ground derived class setting.
    /// </summary>
    public void GroundObjectSetting()
    {
        if (GetComponent<PlayerController>())
        {
            LayerSetting(true);
        }
        else
        {
            LayerSetting(false);
        }

        // Only DEFAULT values and missing icons are filled in, so values set elsewhere are kept.
        if (unitType == Common.UnitTypeEnum.DEFAULT)
            unitType = Common.UnitTypeEnum.GROUND;
        if (hudIcon == null)
        {
            hudIcon = Common.HUDIconGroundInst;
        }
        if (hudIconLocked == null)
        {
            hudIconLocked = Common.HUDIconGroundLockedInst;
        }

        // Every ground unit is given 60 seconds here, and DestroyAction uses this value for its
        // effect durations and removal delay.
        destroyTime = 60f;
    }

    /// <summary>
    /// Function when destroyed.
    /// </summary>
    public override void DestroyAction()
    {
        // Guard flag that makes repeated calls do nothing.
        if (!_isDestroyed)
        {
            _isDestroyed = true;

            hp = 0;
            // The flag is set before broadcasting because BroadcastMessage also reaches this
            // component's own DestroyAction, and the flag makes that nested call return at once.
            BroadcastMessage("DestroyAction", SendMessageOptions.DontRequireReceiver);

            if (Common.objectList)
            {
                Common.objectList.RemoveUnitList(this);
            }
            if (GetComponent<Collider>())
            {
                GetComponent<Collider>().enabled = false;
            }

            Destroy(radarIconInst);

            CoroutineManager.Start(EmitExplosion(transform.position, 15f, 2));
            CoroutineManager.Start(EmitFire(transform.position, transform, 15, 0, destroyTime + 10));
            CoroutineManager.Start(EmitSmoke(transform.position, transform, 40, 0, destroyTime + 10));
            CoroutineManager.Start(EmitExplosion(transform.position, 10f, 2, destroyTime - FieldScale));

            // The wreck remains in the scene for destroyTime seconds before it is removed.
            Destroy(gameObject, destroyTime);
        }
    }
}
