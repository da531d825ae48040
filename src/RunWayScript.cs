/*
 * Configures a static object as runway ground with a hard surface, in the object team.
 */
using UnityEngine;

// 滑走路オブジェクト
public class RunWayScript : StaticObject
{
	void Start() {
		this.isRunWay = true;
		
		// 接地素材の設定
		this.materialType = Common.MaterialTypeEnum.HARD;
		
		// 分類の設定
		this.unitTeam = Common.UnitTeamEnum.OBJECT;
	}
}
