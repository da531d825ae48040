/*
 * Handles a projectile's impact: when its trigger touches a unit, it ignores effects, contacts too
 * close to the launch point and the shooter itself, damages units of another team by their unit
 * type, and plays a splash or spark effect chosen by the hit unit's material. After an impact it
 * calls DestroyAction, which either returns the object to its pool or destroys it.
 */
using UnityEngine;

public class BulletScript : BulletObject
{
	public float sparkSize;

	// Use this for initialization
	void Awake()
	{
		CommonSetting();
		EffectObjectSetting();
		BulletObjectSetting();
		BulletScriptSetting();
	}

	void BulletScriptSetting()
	{
	}

	void OnTriggerEnter(Collider other)
	{
		ObjectBehaviour hitUnit = Common.GetUnitScript(other.transform);
		// _isExploded is set at the end of a handled impact, so each bullet resolves at most one
		// hit.
		if( !_isExploded &&
			hitUnit != null &&
			hitUnit.unitType != Common.UnitTypeEnum.EFFECT
		)
		{
			if(Vector3.Distance(initPos, transform.position) < MinHitDistance)
				return;
			if(shooter != null && shooter.gameObject == hitUnit.gameObject)
				return;
			if(hitUnit.unitTeam != unitTeam)
			{
				float damage = 0;
				// WEAPON targets use damageAir; a unit type matched by none of these checks keeps
				// damage 0 but still receives the Damage call.
				if(hitUnit.unitType == Common.UnitTypeEnum.AIR)
				{
					damage = damageAir;
				}
				if(hitUnit.unitType == Common.UnitTypeEnum.GROUND)
				{
					damage = damageGround;
				}
				if(hitUnit.unitType == Common.UnitTypeEnum.SEA)
				{
					damage = damageSea;
				}
				if(hitUnit.unitType == Common.UnitTypeEnum.WEAPON)
				{
					damage = damageAir;
				}
				if(shooter != null && shooter.GetComponent<PlayerController>() != null && hitUnit.unitTeam != Common.UnitTeamEnum.OBJECT)
				{
					ScriptFunction.UpdateMiddleMessage(" HIT !! ", 1, 1.5f);
				}
				hitUnit.Damage(damage, gameObject);
			}
			else
			{
				// On a same-team hit a trigger bullet returns here with no effect and no destroy,
				// so it passes through allies; a non-trigger bullet falls through and is consumed.
				if(GetComponent<Collider>().isTrigger)
				{
					return;	// if collider is trigger, not hit
				}
			}
				// change effect with material
				if(hitUnit.materialType == Common.MaterialTypeEnum.LIQUID)
				{
					CoroutineManager.Start(MakeSplashSmall(transform.position));
				}
				if(hitUnit.materialType == Common.MaterialTypeEnum.SAND)
				{
					if(IsPlayer(shooter))
					{
						CoroutineManager.Start(MakeSplashSand(transform.position));
					}
					else
					{
						CoroutineManager.Start(MakeSplashSand(transform.position));
					}
				}
				if(hitUnit.materialType == Common.MaterialTypeEnum.SOFT)
				{
					if(IsPlayer(shooter))
					{
						CoroutineManager.Start(MakeSparks(transform.position, 5, true));
					}
					else
					{
						CoroutineManager.Start(MakeSparks(transform.position, 5, false));
					}
				}
				if(hitUnit.materialType == Common.MaterialTypeEnum.HARD)
				{
					if(IsPlayer(shooter))
					{
						CoroutineManager.Start(MakeSparks(transform.position, 5, true));
					}
					else
					{
						CoroutineManager.Start(MakeSparks(transform.position, 5, false));
					}
				}
			DestroyAction();
			_isExploded = true;
		}
	}

	bool IsPlayer(GameObject go)
	{
		if(go == null)
			return false;
		if(go.GetComponent<PlayerController>() != null)
			return true;
		return false;
	}

	public override void DestroyAction()
	{
		// isDestroyed makes repeat calls do nothing; pooled bullets are parented back under myPool
		// and made kinematic before the coroutine deactivates them.
		if(!isDestroyed)
		{
			if(isPooling)
			{
				transform.parent = myPool;
				GetComponent<Rigidbody>().isKinematic = true;
				CoroutineManager.Start(SetActiveWaitFrame(false));
			}
			else
			{
				Destroy(gameObject, 0);
			}
			isDestroyed = true;
		}
		
	}
}
