/*
 * Drives a piercing rail-gun round. OnTriggerEnter scales damage through damageCurve by how far
 * the hit unit lies from the round's forward line. It then either passes through a small unit,
 * recording it in hitList so it is hit once, or stops at a large unit after finding the impact
 * point with a raycast. DestroyAction hides the body and, after waiting the shock wave's lifetime,
 * pools or destroys the round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RailGunBulletScript : BulletObject
{
	public float sparkSize;
	public ShockWave shockWave;

	public GameObject bulletBody;

	public List<ObjectBehaviour> hitList;

	public AnimationCurve damageCurve = AnimationCurve.Linear(0, 1, 1, 0); 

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
	void OnEnable()
	{
		bulletBody.SetActive(true);
		// A fresh hitList on each enable lets a pooled round hit the same units again.
		hitList = new List<ObjectBehaviour>();
	}

	// Distance between line and point in 3D space
	float DistanceDotAndLine(Vector3 point, Vector3 lineStart, Vector3 lineEnd)	// https://answers.unity.com/questions/516960/3d-line-drawing-calculatedistance-for-click.html
	{
		// The cross product's magnitude divided by the segment length is the perpendicular
		// distance to the infinite line; the caller passes a unit forward vector, so the divisor
		// is 1.
		Vector3 lineDirection = lineEnd - lineStart;
		Vector3 pointDirection = point - lineStart;
		float distToLine = Vector3.Cross(lineDirection, pointDirection).magnitude;
		float distEdgeToEdge = Vector3.Distance(lineStart, lineEnd);
        return distToLine / distEdgeToEdge;
	}

	void OnTriggerEnter(Collider other)
	{
		ObjectBehaviour hitUnit = Common.GetUnitScript(other.transform);
		if( !_isExploded && 
			hitUnit != null &&
			hitUnit.unitType != Common.UnitTypeEnum.EFFECT
		)
		{
			if(hitList.Contains(hitUnit))
				return;
			float distance = Vector3.Distance(initPos, transform.position);
			if(distance < MinHitDistance)
				return;
			if(shooter != null && shooter.gameObject == hitUnit.gameObject)
				return;
			
			float pointDistance = GetComponent<SphereCollider>().radius;
			float lineDistance = DistanceDotAndLine(hitUnit.transform.position, transform.position, transform.position + transform.forward);
			// Example: collider radius 2 and line distance 0.5 give (2 - 0.5) / 2 = 0.75, which
			// the default curve maps to 0.25; distances beyond the radius clamp the input to 0.
			float damageValue = damageCurve.Evaluate(Mathf.Clamp01((pointDistance - lineDistance) / pointDistance));

			if(hitUnit.unitTeam != unitTeam)
			{
				float damage = 0;
				if(hitUnit.unitType == Common.UnitTypeEnum.AIR)
				{
					damage = damageAir * damageValue;
				}
				if(hitUnit.unitType == Common.UnitTypeEnum.GROUND)
				{
					damage = damageGround * damageValue;
				}
				if(hitUnit.unitType == Common.UnitTypeEnum.SEA)
				{
					damage = damageSea * damageValue;
				}
				if(hitUnit.unitType == Common.UnitTypeEnum.WEAPON)
				{
					damage = damageAir * damageValue;
				}
				if(shooter != null && shooter.GetComponent<PlayerController>() != null && hitUnit.unitTeam != Common.UnitTeamEnum.OBJECT)
				{
					ScriptFunction.UpdateMiddleMessage(" HIT !! ", 1, 1.5f);
				}
				hitUnit.Damage(damage, gameObject);
			}

			if(hitUnit.isLargeUnit)
			{
				// A ray starting 50 units behind and running 100 units forward finds where this
				// round's path meets the large unit's collider; the round explodes there and is
				// destroyed only if the ray hits that collider.
				RaycastHit[] hits = Physics.RaycastAll(transform.position - transform.forward * 50, transform.forward, 100);
				for(int i=0; i<hits.Length; i++)
				{
					if(hits[i].collider == other)
					{
						CoroutineManager.Start(EmitExplosion(hits[i].point, 500, 3));
						DestroyAction();
						_isExploded = true;
						break;
					}
				}
			}
			else
			{
				Debug.Log("Hit smale"+other.transform.position);
				CoroutineManager.Start(EmitExplosion(other.transform.position, 100 * damageValue, 3));
				hitList.Add(hitUnit);
			}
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
		if(!isDestroyed)
		{
			bulletBody.SetActive(false);
			CoroutineManager.Start(DestroyActionRoutine());
			isDestroyed = true;
		}
		
	}

	IEnumerator DestroyActionRoutine()
	{
		GetComponent<Rigidbody>().isKinematic = true;
		yield return CoroutineManager.Start(Common.WaitTime(shockWave.lifeTime));
		// The object may have been destroyed while waiting, so the routine stops if it is gone.
		if(this == null)
			yield break;
		if(isPooling)
		{
			CoroutineManager.Start(SetActiveWaitFrame(false));
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
