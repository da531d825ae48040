/*
 * Sets up a static object as a hard-surfaced runway in the object team.
 */
using UnityEngine;

// 建物オブジェクト
public class BuildingScript : StaticObject
{
	void Start() {
		this.isRunWay = true;
		
		// 接地素材の設定
		this.materialType = Common.MaterialTypeEnum.HARD;
		
		// 分類の設定
		this.unitTeam = Common.UnitTeamEnum.OBJECT;
	}
}
