/*
 * Base for short-lived pooled objects. Outside event scenes, InstantiateInPool finds or creates a
 * pool transform named "Pool" plus unitName in the static Pool array. It then reuses an inactive
 * child of that pool, or instantiates a fresh copy marked for pooling. DestroyAction then either
 * parks the object under myPool after a delay, or destroys it when it is not pooled. In event
 * scenes, the pool lookup is skipped and every instance is new and unpooled.
 */
using System.Collections;
using UnityEngine;

public abstract class EffectObject : ObjectBehaviour {
	[HideInInspector]
	public float lifeTime = 5;			//寿命
	[HideInInspector]
	public float progressTime = 0;		//0から増えるオブジェクトの死生観
	[HideInInspector]
	public Transform myPool;
	/// <summary>
	/// Shared by every subclass; it starts with 16 slots and doubles when none is empty.
	/// </summary>
	public static Transform[] Pool;		//プールリスト配列

	protected bool _isLoaded;
	public bool IsLoaded {
		get {
			return _isLoaded;
		}
	}

	protected bool isDestroyed;

	static EffectObject () {
		EffectObject.Pool = new Transform[16];
	}

	private void Awake () {
		CommonSetting();
		EffectObjectSetting();
	}

	void Update () {
		if (!Common.EventSceneMode && (gameObject.layer != Common.EventLayerID) || (Common.EventSceneMode && gameObject.layer == Common.EventLayerID)) {
			if (gameObject.activeInHierarchy) {
				progressTime += Time.deltaTime;
			}
		}
	}

	public void EffectObjectSetting () {
		// Only a DEFAULT type is replaced, so a type set by earlier setup is kept.
		if (unitType == Common.UnitTypeEnum.DEFAULT) {
			unitType = Common.UnitTypeEnum.EFFECT;
		}
	}

	public virtual GameObject InstantiateInPool (Vector3 position, Quaternion rotation) {

		if (!Common.EventSceneMode) {
			bool existFlag = false;
			int noExistID = -1;

			if (unitName == string.Empty) {
				unitName = gameObject.name;
			}

			// Every slot is scanned, so if two share the name the later one wins; the first empty
			// slot is remembered for creating a new pool.
			for (int i = 0; i < Pool.Length; i++) {

				if (Pool[i] != null) {
					if (Pool[i].name == "Pool" + unitName) {
						myPool = Pool[i];
						existFlag = true;
					}
				}

				else if (noExistID == -1) {
					noExistID = i;
				}
			}

			if (!existFlag) {
				//プール生成
				if (noExistID != -1) {
					Pool[noExistID] = new GameObject().transform;
					Pool[noExistID].parent = Common.GetRootTransform();
					Pool[noExistID].name = "Pool" + unitName;
					myPool = Pool[noExistID];
				}

				else {
					// When full, 16 slots grow to 32 and the new pool goes in index 16, the first
					// slot of the added, empty half.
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

		GameObject preload = null;

		if (!Common.EventSceneMode) {
			//プールがどうかチェック
			for (int i = 0; i < myPool.childCount; i++) {
				if (myPool.GetChild(i) != null) {
					preload = myPool.GetChild(i).gameObject;
					if (preload.activeSelf == false) {		//使われてなかったらそのゲームオブジェクトを返す
						preload.transform.position = position;
						preload.transform.rotation = rotation;
						preload.SetActive(true);
						preload.GetComponent<EffectObject>().isDestroyed = false;
						preload.GetComponent<EffectObject>().progressTime = 0.0f;
						preload.GetComponent<EffectObject>().LayerSetting();
						if ((bool)preload.GetComponent<BulletObject>()) {
							preload.GetComponent<Collider>().enabled = false;
						}
						return preload;
					}
				}
			}
		}

		preload = (Instantiate(gameObject, position, rotation)) as GameObject;
		// Fresh copies start under the root, not myPool; they join the pool only when
		// SetActiveWaitFrame reparents them after their first DestroyAction.
		preload.transform.parent = Common.GetRootTransform();
		preload.GetComponent<ObjectBehaviour>().isPooling = !Common.EventSceneMode;
		preload.GetComponent<EffectObject>().LayerSetting();
		if ((bool)preload.GetComponent<BulletObject>()) {
			preload.GetComponent<Collider>().enabled = false;
		}

		return preload;
	}


	public override void DestroyAction () {
		// The flag makes repeat calls no-ops until InstantiateInPool clears it on reuse.
		if (!isDestroyed) {
			isDestroyed = true;
			if (isPooling) {
				CoroutineManager.Start(SetActiveWaitFrame(false));
			}
			else {
				Destroy(gameObject, 0);
			}
		}
	}

	public IEnumerator SetActiveWaitFrame (bool flag) {
		// Waits FieldScale through Common.WaitTime, then moves the object under myPool and sets
		// its active state.
		yield return CoroutineManager.Start(Common.WaitTime(FieldScale, gameObject));
		if (this == null) {
			yield break;
		}

		transform.parent = myPool;
		gameObject.SetActive(flag);
	}
}
