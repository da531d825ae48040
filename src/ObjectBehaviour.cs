/*
 * Base for unit objects: Awake runs shared setup, then fills an empty unitName from the GameObject
 * name. Damage and DestroyAction do nothing here, so subclasses override them. IsStayMissionArea
 * tests the position against one shared "MissionArea" object.
 */
using UnityEngine;

public abstract class ObjectBehaviour : Common
{
    [HideInInspector]
    public bool isRunWay = false;

    //unit name 
    public string unitName;

    //unit team
    public UnitTeamEnum unitTeam = UnitTeamEnum.ENEMY;

    //unit type
    public UnitTypeEnum unitType;

    [HideInInspector]
    public MaterialTypeEnum materialType;

    //poolingしているか否か
    [HideInInspector]
    public bool isPooling;

    //巨大艦かどうか
    public bool isLargeUnit = false;

    /// <summary>
    /// Static, so all instances share one lookup; while no such object exists it stays null and
    /// each call searches again.
    /// </summary>
    private static Transform missionArea;

    void Awake()
    {
        CommonSetting();
        ObjectBehaviourSetting();
    }

    public void ObjectBehaviourSetting()
    {
        if (this.unitName == string.Empty) {
            this.unitName = this.gameObject.name;
        }
    }

    public virtual void Damage(float damage, GameObject hit)
    {

    }

	public virtual void DestroyAction()
    {

    }

    public bool IsStayMissionArea()
    {
        if (missionArea == null && GameObject.Find("MissionArea")) {
            missionArea = GameObject.Find("MissionArea").transform;
            if (missionArea.parent != GetRootTransform()) {
                missionArea.parent = GetRootTransform();
            }
        }

        if (missionArea) {
            Vector3 relativePoint = missionArea.InverseTransformPoint(this.transform.position);
            // Local coordinates within ±0.5 on every axis lie inside the area's scaled unit cube,
            // so a local x of 0.6 is outside.
            if (Mathf.Abs(relativePoint.x) < 0.5f && Mathf.Abs(relativePoint.y) < 0.5f && Mathf.Abs(relativePoint.z) < 0.5f) {
                //in MissionArea
                return true;
            }
        } else {
            // With no mission area in the scene, any position counts as inside.
            return true;
        }
        return false;
    }
}
