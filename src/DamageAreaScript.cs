/*
 * Applies area damage for a limited time. AwakeDamageArea must be called after each spawn: it
 * resets the timer and owner data, damages every enemy unit already inside the chosen shape, and
 * then enables one matching trigger collider so units entering later are damaged by
 * OnTriggerEnter. hitList holds the instance IDs of colliders already damaged, so the initial
 * sweep and the trigger do not damage the same collider twice. FixedUpdate counts down
 * remainingTime and calls DestroyAction when it runs out, which clears hitList before the base
 * teardown.
 */
using UnityEngine;
using System.Collections.Generic;

public class DamageAreaScript : EffectObject
{
	public float damageAir;
	public float damageGround;
	public float damageSea;
	public float damageAreaLifeTime;

	/// <summary>
	/// areaShape selects which sweep runs in AwakeDamageArea and which of the three colliders stays
	/// enabled; every size is multiplied by FieldScale.
	/// </summary>
	public Common.AreaShapeEnum areaShape;
	public float damageAreaRadius;
	public float damageAreaWidth;
	public float damageAreaHeight;
	public float damageAreaDepth;
	float remainingTime;

	SphereCollider mySphereCollider;
	CapsuleCollider myCapsuleCollider;
	BoxCollider myBoxCollider;
	
	[HideInInspector]
	public GameObject shooter;
	[HideInInspector]
	public GameObject target;
	[HideInInspector]
	public WeaponData weaponData;

	/// <summary>
	/// Stores collider instance IDs, not unit references, so a unit with several colliders can be
	/// damaged once per collider.
	/// </summary>
	protected List<int> hitList = new List<int>();

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void FixedUpdate()
	{
		// The countdown runs only when the object's layer agrees with the event-scene mode:
		// event-layer areas tick only during event scenes and all others only outside them.
		if(
			(!Common.EventSceneMode && gameObject.layer != Common.EventLayerID) ||
			( Common.EventSceneMode && gameObject.layer == Common.EventLayerID)
		)		{			if(!isDestroyed)
			{
				// Clamping keeps remainingTime between 0 and damageAreaLifeTime; for example a 0.2
				// s life with a 0.02 s step reaches 0 after 10 steps and calls DestroyAction.
				remainingTime = Mathf.Clamp(remainingTime - Time.deltaTime , 0, damageAreaLifeTime);
				if(remainingTime <= 0)
				{
					DestroyAction();
				}
			}
		}
	}

	// Use this for initialization
	public void AwakeDamageArea()
	{
		AwakeDamageArea(null, null, null);
	}
	// Use this for initialization
	public void AwakeDamageArea(GameObject tempShooter, GameObject tempTarget, WeaponData tempWeaponData)
	{
		// _isLoaded makes the three trigger colliders get added only on the first call, so a
		// pooled instance reuses them on later spawns.
		if(!_isLoaded)
		{
			_isLoaded = true;
			// damage effect = collider
			gameObject.AddComponent<CapsuleCollider>();
			gameObject.AddComponent<BoxCollider>();
			gameObject.AddComponent<SphereCollider>();

			myCapsuleCollider = transform.GetComponent<CapsuleCollider>();
			myBoxCollider = transform.GetComponent<BoxCollider>();
			mySphereCollider = transform.GetComponent<SphereCollider>();

			myCapsuleCollider.isTrigger = true;
			myBoxCollider.isTrigger = true;
			mySphereCollider.isTrigger = true;
		}

		Vector3 hitPos = transform.position;
		shooter = tempShooter;
		target = tempTarget;
		weaponData = tempWeaponData;
		isDestroyed = false;

		// Resetting the timer and isDestroyed here is what lets a pooled instance run again after
		// DestroyAction.
		remainingTime = damageAreaLifeTime;

		if(areaShape == Common.AreaShapeEnum.CAPSULE)
		{
			// Casts a vertical capsule whose end centres sit half the scaled height below and
			// above hitPos, with a travel distance of 0; for example height 4 with FieldScale 1
			// puts them 2 units below and above.
			RaycastHit[] hits = Physics.CapsuleCastAll(hitPos - Vector3.up * damageAreaHeight * FieldScale * 0.5f, hitPos + Vector3.up * damageAreaHeight * FieldScale * 0.5f, damageAreaRadius * FieldScale, Vector3.up, 0f);
			for(int i=0; i<hits.Length; i++)
			{
				Collider other = hits[i].collider;
				ObjectBehaviour hitUnit = Common.GetUnitScript(other.transform);
				if(hitUnit != null && hitUnit.unitType != Common.UnitTypeEnum.EFFECT)
				{
					// The shooter is skipped and the remaining units are still processed.
					if(shooter != null && shooter.gameObject == hitUnit.gameObject)
						continue;
					if(hitUnit != null && hitUnit.unitTeam != unitTeam)
					{
						float damage = 0;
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

						// Recording the collider here stops OnTriggerEnter from damaging it again
						// once the capsule collider is enabled.
						hitList.Add(other.GetInstanceID());
					}
				}
			}
			// Only the collider for the chosen shape stays enabled, sized with the same scaled
			// values as the sweep.
			myCapsuleCollider.enabled = true;
			myBoxCollider.enabled = false;
			mySphereCollider.enabled = false;
			myCapsuleCollider.radius = damageAreaRadius * FieldScale;
			myCapsuleCollider.height = damageAreaHeight * FieldScale;
		}
		if(areaShape == Common.AreaShapeEnum.CUBE)
		{
			// The sphere radius is the smallest of the scaled width, height and depth.
			float overlapRadius = damageAreaWidth * FieldScale;
			if(overlapRadius > damageAreaHeight * FieldScale)
			{
				overlapRadius = damageAreaHeight * FieldScale;
			}
			if(overlapRadius > damageAreaDepth * FieldScale)
			{
				overlapRadius = damageAreaDepth * FieldScale;
			}
			Collider[] hitColliders = Physics.OverlapSphere(hitPos, overlapRadius);
			for(int i = 0; i < hitColliders.Length; i++)
			{
				// Each collider's position is converted into this object's local space and its x,
				// y and z are compared with the scaled width, height and depth; only the upper
				// limit of each axis is tested.
				if(transform.InverseTransformPoint(hitColliders[i].transform.position).x < damageAreaWidth * FieldScale)
				{
					if(transform.InverseTransformPoint(hitColliders[i].transform.position).y < damageAreaHeight * FieldScale)
					{
						if(transform.InverseTransformPoint(hitColliders[i].transform.position).z < damageAreaDepth * FieldScale)
						{
							ObjectBehaviour hitUnit = Common.GetUnitScript(hitColliders[i].transform);
							if(hitUnit != null && hitUnit.unitType != Common.UnitTypeEnum.EFFECT)
							{
								if(shooter != null && shooter.gameObject == hitUnit.gameObject)
									continue;
								if(hitUnit != null && hitUnit.unitTeam != unitTeam)
								{
									float damage = 0;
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

									hitList.Add(hitColliders[i].GetInstanceID());
								}
							}
						}
					}
				}
			}
			myCapsuleCollider.enabled = false;
			myBoxCollider.enabled = true;
			mySphereCollider.enabled = false;
			// The box size uses width, height and depth times FieldScale, the same limits tested
			// above.
			myBoxCollider.size = new Vector3(damageAreaWidth, damageAreaHeight, damageAreaDepth) * FieldScale;
		}
		if(areaShape == Common.AreaShapeEnum.SPHERE)
		{
			// The sweep radius equals the sphere collider's radius set below, so the trigger
			// covers the same volume as the sweep.
			Collider[] hitColliders = Physics.OverlapSphere(hitPos, damageAreaRadius * FieldScale);
			for(int i = 0; i < hitColliders.Length; i++)
			{
				ObjectBehaviour hitUnit = Common.GetUnitScript(hitColliders[i].transform);
				if(hitUnit != null && hitUnit.unitType != Common.UnitTypeEnum.EFFECT)
				{
					if(shooter != null && shooter.gameObject == hitUnit.gameObject)
						continue;
					if(hitUnit != null && hitUnit.unitTeam != unitTeam)
					{
						float damage = 0;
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

						hitList.Add(hitColliders[i].GetInstanceID());
					}
				}
			}
			myCapsuleCollider.enabled = false;
			myBoxCollider.enabled = false;
			mySphereCollider.enabled = true;
			mySphereCollider.radius = damageAreaRadius * FieldScale;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		ObjectBehaviour hitUnit = Common.GetUnitScript(other.transform);
		if(hitUnit == null)
		{
			return;
		}
		if(hitUnit.unitType == Common.UnitTypeEnum.EFFECT)
		{
			return;
		}
		if(shooter != null && shooter.gameObject == hitUnit.gameObject)
			return;
		// Allies, the shooter and colliders already hit are skipped; other entering enemies are damaged.
		if(hitUnit.unitTeam == unitTeam)
		{
			return;
		}
		if(hitList.Contains(other.GetInstanceID()))
		{
			return;
		}

		// Damage is chosen by unit type in the same way as the sweeps: AIR and WEAPON use
		// damageAir, GROUND damageGround, SEA damageSea, anything else 0.
		float damage = 0;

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

		// Only hits by a shooter with a PlayerController on a unit whose team is not OBJECT show
		// the hit message and call UpdateHitAchievement.
		if(shooter != null && shooter.GetComponent<PlayerController>() != null && hitUnit.unitTeam != Common.UnitTeamEnum.OBJECT)
		{
			ScriptFunction.UpdateMiddleMessage(" HIT !! ", 1, 1.5f);

			UpdateHitAchievement();
		}
		hitUnit.Damage(damage, gameObject);

		hitList.Add(other.GetInstanceID());
	}

	void UpdateHitAchievement()
	{
		if(Common.replayManager.IsPlaying)	// retry 시 achivement 실행 안됨
			return;
	}

	public override void DestroyAction()
	{
		// Clearing first lets a pooled area damage the same colliders again on its next spawn.
		hitList.Clear();
		base.DestroyAction();
	}
}
