/*
 * Declares plain data holders: a named flag entry whose used flag starts false, and a set of
 * public booleans covering countermeasures, the default gun, each listed weapon type and pylon
 * weapons.
 */
using UnityEngine;

public class FCSAchivementFlagTable
{
	public FCSAchivementFlagTable (string name_in)
	{
		name = name_in;
		usedFlag = false;
	}

	string	name;
	bool	usedFlag;
}

public class FCSAchievementFlags {
	public bool counterMeasureUsed;

	//武器
	public bool defaultGunUsed;
	public bool aam9Used;
	public bool aam120Used;
	public bool rb163Used;
	public bool m404Used;
	public bool agm65Used;
	public bool arm88Used;
	public bool asm2Used;
	public bool dws49Used;
	public bool mk181Used;
	public bool gbu42;
	public bool pylonWeaponUsed;
}
