/*
 * Marks a static object as sandy ground belonging to the object team.
 */
using UnityEngine;

// 地面オブジェクト
public class LandScript : StaticObject
{
	void Start() {
		// 接地素材の設定
		this.materialType = Common.MaterialTypeEnum.SAND;
		
		// 分類の設定
		this.unitTeam = Common.UnitTeamEnum.OBJECT;
	}
}
