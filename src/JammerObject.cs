/*
 * Sets up a pooled weapon object with required ECMMaker and FreeFall components and a 3D launch
 * sound, and takes it out of play when it is destroyed by damage or contact. Awake runs the
 * inherited setup steps and then JammerObjectSetting, so the components and sound maker exist
 * before Update refreshes the volume each frame. InstantiateInPool finds or creates a pool root in
 * the static Pool array, then returns an inactive child of that root or a fresh clone. Damage and
 * OnTriggerEnter both lead to DestroyAction, and both return early while the object is sleeping or
 * exploded.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ECMMaker))]
[RequireComponent(typeof(FreeFall))]

public abstract class JammerObject : WeaponObject
{
	public AudioClip shootSE;
	protected GameObject shootSEMaker;

	protected FreeFall freeFallComponent;
	protected ECMMaker ecmComponent;

	[SerializeField]
	protected float flightTime;

	protected Vector3 initialPos; //! 初期位置
	protected float oldDistance; //! 対象との最後に記録した距離

	[HideInInspector]
	public Transform myPool;
	/// <summary>
	/// Shared by every JammerObject type: each non-null slot holds one pool root named "Pool" plus
	/// a unit name, and empty slots are filled before the array grows.
	/// </summary>
	public static Transform[] Pool = new Transform[16];

	public float lifeTime = 10f;

	//リリース可能かどうか
	public bool IsLoaded { get { return _isLoaded; } }
	protected bool _isLoaded = false;

	//爆発したかどうか
	public bool IsExploded { get { return _isExploded; } }
	protected bool _isExploded = false; //!爆発したかどうかのフラグ

	private void Awake()
	{
		// JammerObjectSetting runs last, after the inherited setup steps, so it builds on whatever
		// they prepared.
		CommonSetting();
		ObjectBehaviourSetting();
		WeaponObjectSetting();
		DynamicObjectSetting();
		JammerObjectSetting();
	}

	public void JammerObjectSetting()
	{
		freeFallComponent = GetComponent<FreeFall>();
		ecmComponent = GetComponent<ECMMaker>();
		if (shootSE == null) { shootSE = Resources.Load("System/SystemSound/ShootFlare") as AudioClip; }
		// The sound maker is created for this transform; its volume is set here and set again
		// every frame in Update.
		shootSEMaker = CreateSEMaker3D(shootSE, transform, Common.SoundType.NORMAL, false);
		shootSEMaker.GetComponent<AudioSource>().maxDistance = 50f;
		shootSEMaker.GetComponent<AudioSource>().dopplerLevel = 0f; //ドップラー効果
		shootSEMaker.GetComponent<AudioSource>().volume = Common.MyAccount.volumeSE * Common.MasterVolumeSE;
		isUnLock = true;
		if (radarIconInst != null) { radarIconInst.SetActive(false); }
	}

	void Update()
	{
		// Re-reads the account and master SE volumes each frame so that a volume change also
		// applies to a sound that is already playing.
		if (shootSEMaker) { shootSEMaker.GetComponent<AudioSource>().volume = Common.MyAccount.volumeSE * Common.MasterVolumeSE; }
	}

	//事前に生成しておいた弾を生成処理時に呼び出す処理
	public override GameObject InstantiateInPool(Vector3 position, Quaternion rotation)
	{
		//プールの作成
		if (!Common.EventSceneMode)
		{
			bool isPoolExist = false;
			int newPoolTransformArrayNum = -1;

			if (unitName == string.Empty) { unitName = gameObject.name; }

			// Scans every slot: a name match selects the existing pool, and the first null slot is
			// remembered in case a new pool must be created.
			for (int i = 0; i < Pool.Length; i++)
			{
				if (Pool[i] != null)
				{
					if (Pool[i].name == "Pool" + unitName)
					{
						myPool = Pool[i];
						isPoolExist = true;
					}
				}
				else
				{
					if (newPoolTransformArrayNum == -1) { newPoolTransformArrayNum = i; }
				}
			}

			if (!isPoolExist)
			{
				if (newPoolTransformArrayNum != -1)
				{
					Pool[newPoolTransformArrayNum] = new GameObject().transform;
					Pool[newPoolTransformArrayNum].parent = Common.GetRootTransform();
					Pool[newPoolTransformArrayNum].name = "Pool" + unitName;
					myPool = Pool[newPoolTransformArrayNum];
				}
				else
				{
					// All slots are taken, so the array doubles and the new pool goes in the first
					// added slot: 16 slots become 32 and the pool lands at index 16, which is
					// Pool.Length / 2.
					System.Array.Resize(ref Pool, Pool.Length * 2);
					Pool[Pool.Length / 2] = new GameObject().transform;
					Pool[Pool.Length / 2].parent = Common.GetRootTransform();
					Pool[Pool.Length / 2].name = "Pool" + unitName;
					myPool = Pool[Pool.Length / 2];
					print("Resize " + Pool.Length);
				}
				myPool.gameObject.layer = Common.GhostLayerID;
			}
		}

		//プール内に使用可能なオブジェクトがあったら、それを使う処理
		if (!Common.EventSceneMode)
		{
			// An inactive child is a finished round that can be reused; it is moved, reactivated
			// and given full hp, and its collider starts disabled.
			for (int i = 0; i < myPool.childCount; i++)
			{
				if (myPool.GetChild(i) != null)
				{
					GameObject cachedGameObject = myPool.GetChild(i).gameObject;
					if (cachedGameObject.activeSelf) { continue; }

					cachedGameObject.transform.position = position;
					cachedGameObject.transform.rotation = rotation;
					cachedGameObject.SetActive(true);
					JammerObject cachedShellObject = cachedGameObject.GetComponent<JammerObject>();
					cachedShellObject.hp = cachedShellObject.maxHp;
					if (cachedGameObject.GetComponent<Collider>()) { cachedGameObject.GetComponent<Collider>().enabled = false; }

					return cachedGameObject;
				}
			}
		}

		//弾丸生成
		GameObject obj;
		// No idle child was found, or event scene mode skips the pool, so a new copy is cloned
		// from this object and parented under the scene root rather than under the pool.
		obj = Instantiate(gameObject, position, rotation) as GameObject;
		obj.transform.parent = Common.GetRootTransform();
		if (obj.GetComponent<Collider>()) { obj.GetComponent<Collider>().enabled = false; }

		//プール登録
		JammerObject objComp;
		objComp = obj.GetComponent<JammerObject>();
		objComp.hp = objComp.maxHp;
		if (obj.GetComponent<Collider>()) { obj.GetComponent<Collider>().enabled = false; }
		// isPooling marks the clone for recycling; here it is set in event scene mode as well.
		objComp.isPooling = true;

		return obj;
	}

	public override void Damage(float damage, GameObject hit)
	{
		if (_isSleeping || _isExploded) { return; }

		// hp is clamped at zero, so a hit larger than the remaining hp gives exactly 0, and the
		// Approximately test then calls DestroyAction.
		hp = Mathf.Clamp(hp - damage, 0f, float.PositiveInfinity);
		if (Mathf.Approximately(hp, 0f)) { DestroyAction(); }
	}

	//障害物に当たったら
	void OnTriggerEnter(Collider other)
	{
		if (_isSleeping) { return; }
		if (_isExploded) { return; }//!弾が爆発状態にあったら何もしない

		//当たった相手がこれを打ったキャラと同じだったら何もしない
		ObjectBehaviour unit = Common.GetUnitScript(other.transform);
		if (unit == null) { return; }
		if (shooter != null && shooter.gameObject == unit.gameObject) { return; } //!打った奴には命中しない、自爆しなくていい
		// While flightTime is below 2, teammates are ignored, so a round released among allies
		// does not hit them.
		if (flightTime < 2f && unit.unitTeam == unitTeam) { return; } //!自分のチームには最初2秒は当たり判定を与えない（自爆防止）

		//着弾エフェクト
		if (unit.unitType != Common.UnitTypeEnum.EFFECT && unit.unitType != Common.UnitTypeEnum.WEAPON)
		{
			if (unit.materialType == Common.MaterialTypeEnum.LIQUID) { CoroutineManager.Start(MakeSplashLarge(transform.position, 50f, 25f)); }
			DestroyAction();
			// Set after DestroyAction so that later triggers and Damage calls return early.
			_isExploded = true;//!爆発して勝手に消える見た目
		}
	}

	public IEnumerator SetActiveWaitFrame(bool flag)
	{
		// Waits 0.5 through Common.WaitTime before changing the active state; the null check
		// covers the object being destroyed during the wait.
		yield return CoroutineManager.Start(Common.WaitTime(0.5f, gameObject));
		if (this == null) { yield break; }
		gameObject.SetActive(flag);
	}
}
