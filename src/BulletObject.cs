/*
 * Base for pooled projectiles. Awake sets up a light, gravity-free trigger Rigidbody. Discharge
 * records the shooter, target, weapon data and team, then launches the projectile along its
 * forward axis, adding the shooter's world velocity when the shooter has a Rigidbody. It
 * re-enables the collider one physics step later, because InstantiateInPool hands bullets out with
 * it disabled. FixedUpdate applies scaled custom gravity, ages the bullet, calls DestroyAction
 * once lifeTime is exceeded, and stretches the body in along z.
 */
using System.Collections;
using UnityEngine;

public abstract class BulletObject : EffectObject {
	[HideInInspector]
	public GameObject shooter;
	[HideInInspector]
	public GameObject target;
	[HideInInspector]
	public float bulletSpeed = 2000.0f; //弾速			
	[HideInInspector]
	public WeaponData weaponData;

	public float damageAir;
	public float damageGround;
	public float damageSea;
	[Range(0.0f, 2.0f)]
	public float gravityFactor;
	public Transform body;

	protected Vector3 initPos;
	protected bool _isExploded;	//爆発したか
	public bool IsExploded {
		get {
			return _isExploded;
		}
	}
	protected float colliderSize;

	/// <summary>
	/// The collider size is looked up lazily only while colliderSize is 0, and a sphere radius
	/// overrides a capsule height because it is checked second; with radius 3 this returns 23, and
	/// with neither collider the lookup repeats on every read.
	/// </summary>
	protected float MinHitDistance {
		get {
			if (colliderSize == 0.0f) {
				if (GetComponent<CapsuleCollider>() != null) {
					colliderSize = GetComponent<CapsuleCollider>().height;
				}
				if (GetComponent<SphereCollider>() != null) {
					colliderSize = GetComponent<SphereCollider>().radius;
				}
			}
			return 20.0f + colliderSize;
		}
	}

	private void Awake () {
		CommonSetting();
		EffectObjectSetting();
		BulletObjectSetting();
	}

	/// <summary>
	/// Built-in gravity is off because FixedUpdate applies its own, scaled by gravityFactor; the
	/// trigger collider means hits arrive as trigger events rather than physical collisions.
	/// </summary>
	public void BulletObjectSetting () {
		if (GetComponent<Rigidbody>() == null) {
			gameObject.AddComponent<Rigidbody>();
		}
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().mass = 0.01f;
		GetComponent<Rigidbody>().drag = 0.0f;
		GetComponent<Rigidbody>().angularDrag = 0.0f;
		GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
		GetComponent<Collider>().isTrigger = true;

		_isLoaded = true;
	}

	public virtual IEnumerator Discharge (GameObject tempShooter, GameObject tempTarget, WeaponData tempWeaponData) {
		target = tempTarget;
		shooter = tempShooter;
		weaponData = tempWeaponData;
		unitTeam = tempShooter.GetComponent<DynamicObject>().unitTeam;
		
		GetComponent<Rigidbody>().isKinematic = false;
		if ((bool)shooter.GetComponent<Rigidbody>()) {
			// For example, bulletSpeed 2000 is multiplied by KPHtoMPS and FieldScale to give the
			// forward speed, then the shooter's velocity is added so the bullet inherits its
			// motion.
			GetComponent<Rigidbody>().velocity = transform.forward * bulletSpeed * KPHtoMPS * FieldScale + Common.GetWorldVelocity(shooter.transform);
		}

		else {
			GetComponent<Rigidbody>().velocity = transform.forward * bulletSpeed * KPHtoMPS * FieldScale;
		}

		if ((bool)body) {
			// With a body, the scale starts at zero and FixedUpdate grows it back to one.
			transform.localScale = Vector3.zero;
		}

		// A pooled instance is reused, so its exploded, destroyed and age state is reset on every
		// launch.
		_isExploded = false;
		isDestroyed = false;
		progressTime = 0.0f;

		initPos = transform.position;
		yield return new WaitForFixedUpdate();
		// The object may have been destroyed or recycled during the wait; in that case the
		// collider is left disabled.
		if (this == null || isDestroyed) {
			yield break;
		}

		GetComponent<Collider>().enabled = true;
	}


	//このスクリプトがアタッチされているオブジェクトを更新
	void FixedUpdate () {
		// Runs only when event mode and layer agree: ordinary objects outside event scenes, or
		// event-layer objects inside them.
		if (!Common.EventSceneMode && (gameObject.layer != Common.EventLayerID) || (Common.EventSceneMode && gameObject.layer == Common.EventLayerID)) {
			if (gameObject.activeInHierarchy) {
				// A gravityFactor of 1 gives 9.81 × FieldScale downward acceleration, and 0 gives
				// a straight flight.
				GetComponent<Rigidbody>().AddForce(-Vector3.up * gravityFactor * 9.81f * FieldScale, ForceMode.Acceleration);
				progressTime += Time.deltaTime;
				if (lifeTime < progressTime) {
					// Repeated calls after expiry do nothing, because DestroyAction checks
					// isDestroyed.
					DestroyAction();
				}

				if ((bool)body) {
					if (progressTime < FieldScale) {
						// The z scale is progressTime² × 100, so it is 0.25 at 0.05 s and 1 at 0.1
						// s, and it keeps growing until progressTime reaches FieldScale.
						transform.localScale = new Vector3(1.0f, 1.0f, progressTime * progressTime * 100.0f);
					}
					else if (transform.localScale != Vector3.one) {
						transform.localScale = Vector3.one;
					}
				}
			}
		}
	}
}
