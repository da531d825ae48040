using UnityEngine;

public abstract class SeaObject : DynamicObject {
    /// <summary>
    /// SeaObjectSetting runs after the base settings and before DynamicObjectSetting, so the unit
    /// type and icons are set first.
    /// </summary>
    void Awake() {
        CommonSetting();
        ObjectBehaviourSetting();
        SeaObjectSetting();
        DynamicObjectSetting();
    }

    public void SeaObjectSetting() {
        LayerSetting(GetComponent<PlayerController>());
        // Only the generic DEFAULT type is replaced; a type set in the Inspector is kept.
        if (unitType == Common.UnitTypeEnum.DEFAULT) {
            unitType = Common.UnitTypeEnum.SEA;
        }

        if (hudIcon == null) {
            hudIcon = Common.HUDIconSeaInst;
        }

        if (hudIconLocked == null) {
            hudIconLocked = Common.HUDIconSeaLockedInst;
        }

        destroyTime = 30;
    }
}
