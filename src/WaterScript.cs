/*
 * Sets water as a liquid surface and toggles its PlanarReflection from the account setting, unless
 * IsAlwaysUseReflection forces it on.
 */
using UnityEngine;

// 水オブジェクト
public class WaterScript : StaticObject
{
	public bool IsAlwaysUseReflection;

	PlanarReflection water;

	void Start() {
		// 接地素材の設定
		this.materialType = Common.MaterialTypeEnum.LIQUID;
		
		// 分類の設定
		this.unitTeam = Common.UnitTeamEnum.OBJECT;

		this.water = GetComponent<PlanarReflection>();

		if (this.water != null) {
			if (!Common.MyAccount.watarReflection
			&&  !this.IsAlwaysUseReflection) {
				this.water.enabled = false;
			} else {
				this.water.enabled = true;
			}
		}
	}

	/// <summary>
	/// Rechecked every frame so a change to the reflection setting takes effect right away; with no
	/// PlanarReflection nothing happens.
	/// </summary>
	void Update() {
		if (this.water != null) {
			if (!Common.MyAccount.watarReflection
			&&  !this.IsAlwaysUseReflection) {
				this.water.enabled = false;
			} else {
				this.water.enabled = true;
			}
		}
	}
}
