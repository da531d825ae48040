/*
 * Keeps a registry of DynamicObject units, sorted into side lists by team and targetFlag, plus a
 * list of WeaponObject components. ResetUnitList rebuilds every list from the active objects in
 * the scene, filtered by the event layer and the event mode. Awake calls it so the lists exist
 * before use. AddUnitList and RemoveUnitList then keep the lists in step as units appear and
 * disappear. UnitListChecker, once started as a coroutine by some host, logs stale entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectList : ScriptableObject
{
	/// <summary>
	/// Set on the first Awake; if it is already set, Awake destroys this instance.
	/// </summary>
	bool isCreated;

	[HideInInspector]
	public List<DynamicObject> unitList;
	[HideInInspector]
	public List<DynamicObject> enemyList; // 敵キャラのDynamicObject
	[HideInInspector]
	public List<DynamicObject> nonTargetList; // ターゲットになりえない敵キャラのDynamicObject
	[HideInInspector]
	public List<DynamicObject> targetList; // ターゲットになる敵キャラのDynamicObject
	[HideInInspector]
	public List<DynamicObject> friendList; // ターゲットにならない味方のたち
	[HideInInspector]
	public List<DynamicObject> escortList; // ターゲットになる味方のたち
	[HideInInspector]
	public List<DynamicObject> thirdForceList; // 第三勢力陣営
	[HideInInspector]
	public List<DynamicObject> neutralityList; // どちらにも敵対しない中立陣営
	[HideInInspector]
	public List<WeaponObject> weaponList;
	
	void Awake()
	{
		// このスクリプトは複数配置できない
		if(isCreated) {
			Destroy(this);
		} else {
			isCreated = true;
			// DontSave keeps this instance from being saved with the scene.
			hideFlags = HideFlags.DontSave;
		}
		// This runs on both branches, so every list is allocated; AddUnitList and RemoveUnitList
		// call list methods with no null checks.
		ResetUnitList();
	}
	
	
	public void AddUnitList(DynamicObject unit)
	{
		// Contains makes adding the same unit twice a no-op; the check is a linear scan of
		// unitList.
		if(!unitList.Contains(unit)) {
			unitList.Add(unit);
			// Weapons go only into unitList and weaponList, and a non-weapon whose team matches
			// none of the four cases ends up only in unitList.
			if(unit.unitType != Common.UnitTypeEnum.WEAPON) {
				if(unit.unitTeam == Common.UnitTeamEnum.ENEMY) {
					enemyList.Add(unit);
					if(unit.targetFlag == true) targetList.Add(unit);
					// targetFlag is a bool, so exactly one of targetList and nonTargetList
					// receives the enemy.
					if(unit.targetFlag == false) nonTargetList.Add(unit);
				
				}
				if(unit.unitTeam == Common.UnitTeamEnum.FRIEND) {
					// FRIEND units split on targetFlag: false goes to friendList, true to
					// escortList.
					if(unit.targetFlag == false) friendList.Add(unit);
					if(unit.targetFlag == true) escortList.Add(unit);
				}
				if(unit.unitTeam == Common.UnitTeamEnum.THERDFORCE) {
					thirdForceList.Add(unit);
				}
				if(unit.unitTeam == Common.UnitTeamEnum.NEUTRALITY) {
					neutralityList.Add(unit);
				}
				
			} else {
				weaponList.Add(unit.GetComponent<WeaponObject>());
			}
		}
	}
   
	/// <summary>
	/// Side lists are chosen by the unit's current unitTeam and targetFlag. A unit whose team or
	/// flag changed after it was added therefore stays in the list it was first filed in. Remove on
	/// an item that is not present is a no-op.
	/// </summary>
	public void RemoveUnitList(DynamicObject unit)
	{
		unitList.Remove(unit);
		// Side lists are cleaned for every unit type, since ResetUnitList files weapons there as well.
		if(unit.unitTeam == Common.UnitTeamEnum.ENEMY) {
			enemyList.Remove(unit);
			if(unit.targetFlag == true) targetList.Remove(unit);
			if(unit.targetFlag == false) nonTargetList.Remove(unit);	
		}
		if(unit.unitTeam == Common.UnitTeamEnum.FRIEND) {
			if(unit.targetFlag == false) friendList.Remove(unit);
			if(unit.targetFlag == true) escortList.Remove(unit);
		}
		if(unit.unitTeam == Common.UnitTeamEnum.THERDFORCE) {
			thirdForceList.Remove(unit);
		}
		if(unit.unitTeam == Common.UnitTeamEnum.NEUTRALITY) {
			neutralityList.Remove(unit);
		}
		if(unit.unitType == Common.UnitTypeEnum.WEAPON) {
			weaponList.Remove(unit.GetComponent<WeaponObject>());
		}
	}
    
    public System.Collections.IEnumerator UnitListChecker()
    {
        while (true)
        {
            // The whole foreach finishes before the yield, so adding or removing units between
            // checks does not disturb the enumeration. Destroyed Unity objects compare equal to
            // null here; they are only logged, not removed.
            foreach (DynamicObject unit in unitList)
            {
                if (unit == null)
                {
                    Debug.LogWarning("Not Find Unit in UnitList");
                }
            }
            // The check repeats every 10 seconds until the host stops the coroutine.
            yield return new WaitForSeconds(10f);
        }
    }
	
	public void ResetUnitList()
	{
		// FindObjectsOfType returns only active objects, and the activeInHierarchy test below
		// skips any inactive ones that still appear.
		DynamicObject[] arr = Object.FindObjectsOfType(typeof(DynamicObject)) as DynamicObject[];
		// New list instances replace the old ones, so any references to the previous lists held
		// elsewhere no longer see updates.
		unitList = new List<DynamicObject>();
		enemyList = new List<DynamicObject>();
		nonTargetList = new List<DynamicObject>();
		targetList = new List<DynamicObject>();
		friendList = new List<DynamicObject>();
		escortList = new List<DynamicObject>();
		thirdForceList = new List<DynamicObject>();
		neutralityList = new List<DynamicObject>();
		weaponList = new List<WeaponObject>();
		foreach(DynamicObject unit in arr) {
			//イベントレイヤー以外のユニットはイベントモード時にリストに入れない
			//通常レイヤーのユニットは通常モード時にリストに入れない
			//オフの状態のユニットの時もリストに入れない
			if(!unit.gameObject.activeInHierarchy) continue; //非アクティブなのは除外
            if ((unit.gameObject.layer == Common.EventLayerID && Common.EventSceneMode == true) ||
				(unit.gameObject.layer != Common.EventLayerID && Common.EventSceneMode == false)) {
                unitList.Add(unit);
				if(unit.unitTeam == Common.UnitTeamEnum.ENEMY) {
					enemyList.Add(unit);
					if(unit.targetFlag == true) targetList.Add(unit);
					if(unit.targetFlag == false) nonTargetList.Add(unit);	
				}
				if(unit.unitTeam == Common.UnitTeamEnum.FRIEND) {
					if(unit.targetFlag == false) friendList.Add(unit);
					if(unit.targetFlag == true) escortList.Add(unit);
				}	
				if(unit.unitTeam == Common.UnitTeamEnum.THERDFORCE) {
					thirdForceList.Add(unit);
				}
				if(unit.unitTeam == Common.UnitTeamEnum.NEUTRALITY) {
					neutralityList.Add(unit);
				}
		
				// Unlike AddUnitList, weapon membership here depends on having a WeaponObject that
				// is not sleeping, rather than on unitType.
				WeaponObject w = unit.GetComponent<WeaponObject>();
				if(w != null && !w.IsSleeping) {
					weaponList.Add(w);
				}
			}
		}
	}
}
