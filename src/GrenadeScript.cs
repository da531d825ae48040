/*
 * Drives a gravity-affected explosive round that detonates on contact, near its target, or when
 * its lifetime ends. FixedUpdate applies the extra gravity, stretches the body early in flight and
 * checks the distance to target; OnTriggerEnter adds a liquid or sand splash before detonating.
 * DestroyAction, guarded by isDestroyed, spawns a pooled explosion and a spherical
 * DamageAreaScript sized by blastSize unless _isExploded is already set, then pools or destroys
 * the grenade.
 */
using UnityEngine;

public class GrenadeScript : BulletObject
{
	public GameObject explosion;
	public bool suicide;
	public float damageTime = 0.2f;
	public float blastTime = 2.0f;
	public float blastSize = 30;

	public float VTRange = 20;
	protected float oldDistance = 0;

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
		if(explosion == null)
			explosion = Common.ExplosionData;
	}

	// Update is called once per frame
	void FixedUpdate()
	{
		if(
			(!Common.EventSceneMode && gameObject.layer != Common.EventLayerID) ||
			( Common.EventSceneMode && gameObject.layer == Common.EventLayerID)
		)		{			if(gameObject.activeInHierarchy)
			{
				// Gravity is applied as an acceleration scaled by gravityFactor and FieldScale;
				// for example gravityFactor 1 and FieldScale 2 give 19.62 downward.
				GetComponent<Rigidbody>().AddForce(-Vector3.up * gravityFactor * 9.81f * FieldScale, ForceMode.Acceleration);

				progressTime += Time.deltaTime;
				if(lifeTime < progressTime)
				{
					// A non-suicide grenade marks itself exploded before DestroyAction, so
					// reaching lifeTime removes it without an explosion or damage area; a suicide
					// grenade detonates.
					if(!suicide)
						_isExploded = true;
					DestroyAction();
				}

				if(body)
				{
					// While progressTime is below FieldScale the body is stretched along z by
					// progressTime squared times 100, so 0.1 s gives 1 and 0.2 s gives 4.
					if(progressTime < FieldScale)
						transform.localScale = new Vector3(1, 1, (progressTime * progressTime) * 100);
					else
					{
						if(transform.localScale != Vector3.one)
							transform.localScale = Vector3.one;
					}
				}

				if(target != null)
				{
					Vector3 hitPos = transform.position;
					float distance = Vector3.Distance(target.transform.position, hitPos);
					// Within the scaled VTRange the grenade detonates when closer than half that
					// range, or when the distance has grown since the last step, meaning it has
					// passed its closest approach.
					if(distance < VTRange * FieldScale)
					{
						if(distance < VTRange * FieldScale * 0.5f)
						{
							DestroyAction();
						}
						if(oldDistance < distance)
							DestroyAction();
					}
					oldDistance = Vector3.Distance(target.transform.position, hitPos);
				}
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		ObjectBehaviour hitUnit = Common.GetUnitScript(other.transform);
		if( !_isExploded && 
			hitUnit != null &&
			hitUnit.unitType != Common.UnitTypeEnum.EFFECT
		)
		{
			if(Vector3.Distance(initPos, transform.position) < MinHitDistance)
				return;
			if(shooter != null && shooter.gameObject == hitUnit.gameObject)
				return;

			if(hitUnit != null)
			{
				// change effect with material
				if(hitUnit.materialType == Common.MaterialTypeEnum.LIQUID)
				{
					// The large splash's two values are clamped; blastSize 20 gives 40 and 25.
					if(blastSize > 10)
						CoroutineManager.Start(MakeSplashLarge(transform.position, Mathf.Clamp(blastSize * 2, 10, 60), Mathf.Clamp(blastSize * 0.5f +15, 15, 30)));
					if(blastSize <= 10)
						CoroutineManager.Start(MakeSplashSmall(transform.position));
				}
				if(hitUnit.materialType == Common.MaterialTypeEnum.SAND)
				{
					CoroutineManager.Start(MakeSplashSand(transform.position, 20, 5, 0));
				}
			}
			DestroyAction();
		}
	}

	public override void DestroyAction()
	{
		if(!isDestroyed)
		{
			Vector3 destPos = transform.position;
			if(explosion != null && !_isExploded)
			{
				GameObject temp = explosion.GetComponent<ExplosionObject>().InstantiateInPool(destPos, Quaternion.identity);
				// 범위 데미지
				GameObject areaD = Common.damageAreaData.GetComponent<DamageAreaScript>().InstantiateInPool(destPos, Quaternion.identity);
				DamageAreaScript areaDD = areaD.GetComponent<DamageAreaScript>();
				areaDD.areaShape = Common.AreaShapeEnum.SPHERE;
				areaDD.damageAir = damageAir;					
				areaDD.damageGround = damageGround;
				areaDD.damageSea = damageSea;
				areaDD.damageAreaRadius = blastSize;
				areaDD.damageAreaLifeTime = damageTime;
				areaDD.unitTeam = unitTeam;
				areaDD.AwakeDamageArea(shooter, target, weaponData);
	
				ExplosionObject exObj = temp.GetComponent<ExplosionObject>();
				exObj.size = blastSize;
				exObj.time = blastTime;				exObj.Explode();
				_isExploded = true;
			}

			if(isPooling)
			{
				transform.parent = myPool;
				GetComponent<Rigidbody>().isKinematic = true;
				CoroutineManager.Start(SetActiveWaitFrame(false));
			}
			else
			{
				Destroy(gameObject);
			}

			isDestroyed = true;
		}
	}
}
