/*
 * Serializable weapon data: Weapon holds its WeaponData entries plus hidden per-use state, and
 * each WeaponData pairs a GameObject with a payload count and an array of spot numbers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


using System;
using System.Xml.Serialization;

[Serializable]
public class Weapon
{
	#region = Dec =

	#region = Array =

	public WeaponData[] weaponData;

	#endregion

	#region = int =
	
	[HideInInspector]
	public int usingWeaponID;	//使用中の武器ID
	[HideInInspector]
	public int usingRemaining;	//使用中の武器数

	[HideInInspector]
	public GameObject[]	usingWeaponInst;	//使用中の武器の現実体
	
	[HideInInspector]
	public float[]	usingPylonReloadTimeDownCounter;	//残り再装填時間

	[HideInInspector]
	public bool[]	usingWeaponReticleActive;	//UI-表示許可
	
	[HideInInspector]
	public Vector3[] usingWeaponReticlePos;	//UI-位置

	/// <summary>
	/// Unity does not serialize interface-typed fields such as IEnumerator, so reloadRoutines holds
	/// values only at runtime.
	/// </summary>
	public IEnumerator[] reloadRoutines;
	public int usedCountInOneMission;

	#endregion
	#endregion
}

[Serializable]
public class	WeaponData
{
	#region = Dec =

	#region = GameObject =
	public	GameObject	name;	//オブジェの名称
	#endregion

	#region = int =

	public	int			payload;	//機内機体
	public	int[]		spotNumber;	//機体フック数
	
	#endregion
	#endregion

}
