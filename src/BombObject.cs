/*
 * Drives a free-falling bomb weapon from pooled spawn to explosion. InstantiateInPool hands out an
 * inactive copy from a per-type pool that is kept in the shared static Pool array, or makes a new
 * copy. Discharge then registers the bomb, waits one fixed step, arms the Bomb component and
 * enables its collider. Damage, OnTriggerEnter and subclass timers all lead to DestroyAction,
 * which spawns the blast and damage area once per flight and then either parks the object in its
 * pool or destroys it. While the bomb is carried, UpdateSeeker predicts the impact point and
 * Reticle draws it on the HUD.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Bomb))]
public class BombObject : WeaponObject
{
	//--------------------------
	// パブリック変数
	//--------------------------
	// パラメータ
	public float	damageTime		= 0.2f;    	// ダメージエリア表示時間
	/// <summary>
	/// blastTime goes to the explosion effect's time, while damageTime above sets how long the
	/// damage area lives. blastSize sets both the damage radius and the effect size.
	/// </summary>
	public float	blastTime		= 2.0f;    	// 爆風エフェクト表示時間
	public float	blastSize		= 30.0f;	// 爆発半径
	/// <summary>
	/// BombScript scales this by FieldScale. Inside that distance the bomb detonates once the gap
	/// starts to grow, and inside half of it at once.
	/// </summary>
	public float	VTRange			= 20.0f; 	// VT信管が効き始める半径
	/// <summary>
	/// BombScript forces DestroyAction once flightTime reaches this many seconds.
	/// </summary>
	public float	lifeTime		= 20.0f; 	// システム上の寿命

	// 燃焼エフェクト
	public GameObject trail;
	public GameObject explosion;
	public AudioClip shootSE;
	protected GameObject	shootSEMaker;
    protected Bomb bombComponent;				// フリーフォール制御用スクリプト
	protected float			flightTime;			// 飛翔時間
	protected Vector3 initialPos;
	/// <summary>
	/// Distance to the predicted target point at the previous fixed step, compared with the current
	/// one to detect the bomb passing its target.
	/// </summary>
	protected float oldDistance;

	[HideInInspector]
	public Transform myPool; 		//プールする場合の親オブジェクト、オブジェクト別に存在する。(別途処理が必要な場合があるためpublicに)
	/// <summary>
	/// Shared by every BombObject type. Each slot holds one pool parent named "Pool" plus the unit
	/// name; InstantiateInPool fills the first null slot and doubles the array when no slot is
	/// free.
	/// </summary>
	public static Transform[] Pool = new Transform[16];//共通のオブジェクトプール

	protected bool			_isLoaded = false;			// ダメージエリア生成済みか
	/// <summary>
	/// Guards DestroyAction, Damage and OnTriggerEnter so each flight explodes once. Discharge
	/// resets it to false for reused objects.
	/// </summary>
	protected bool			_isExploded = false;		// 爆発済みか

	//--------------------------
	// ゲッタ
	//--------------------------
	public override bool IsMultiReticle{get{return true;} }

	// ダメージエリア生成済みか
	public bool IsLoaded
	{
		get
		{
			return _isLoaded;
		}
	}

	// 爆発済みか
	public bool IsExploded
	{
		get
		{
			return _isExploded;
		}
	}
	//--------------------------
	// 公開メソッド
	//--------------------------
		
	//================================
	// Awake
	//--------------------------------
	// 作成時処理
	//================================
	void Awake()
	{
		// The settings run from the most general class down to this one, with BombObjectSetting
		// last.
		CommonSetting();
		ObjectBehaviourSetting();
		WeaponObjectSetting();
		DynamicObjectSetting();
		BombObjectSetting();
	}

	//================================
	// BombObject設定用メソッド
	//--------------------------------
	// BombObjectの初期設定を行う
	//================================
	public void BombObjectSetting()
	{
		// コンポーネント取得
		bombComponent		= this.GetComponent<Bomb>();

		// アイコン設定
		if (hudReticle == null) hudReticle = Resources.Load("System/HUDSystem/Data/Materials/BombReticle")as Texture;

		// 発射音
		if (shootSE == null) shootSE = Resources.Load("System/SystemSound/DropBomb") as AudioClip;
		// The 3D sound source is attached to this transform. A 50 unit max distance and zero
		// Doppler keep the drop sound local and stop the moving bomb from shifting its pitch.
		shootSEMaker		= CreateSEMaker3D(shootSE,transform,Common.SoundType.LOWDAMP,false);
		shootSEMaker.GetComponent<AudioSource>().maxDistance = 50.0f;
		shootSEMaker.GetComponent<AudioSource>().dopplerLevel = 0.0f;
		shootSEMaker.GetComponent<AudioSource>().volume = Common.MyAccount.volumeSE * Common.MasterVolumeSE;

		if(explosion == null) explosion = Common.ExplosionData;

		// Trail and radar icon stay hidden until Discharge turns them on.
		if(trail != null) trail.SetActive(false);
		if(radarIconInst != null) radarIconInst.SetActive(false);
	}

	//================================
	// Update
	//--------------------------------
	// 毎フレーム事の更新処理
	//================================
	void Update()
	{
		// Reapplied every frame so a change to the account or master SE volume reaches a bomb that
		// is already spawned.
		if(shootSEMaker) shootSEMaker.GetComponent<AudioSource>().volume = Common.MyAccount.volumeSE * Common.MasterVolumeSE;
	}

	//================================
	//  InstantiateInPool
	//--------------------------------
	//  プールからオブジェクトを生成して返す（プール無いに該当するものが居なければプールを生成して１つ返す）
	//================================
	public override GameObject InstantiateInPool(Vector3 position,Quaternion rotation)
	{
		// In event scene mode the pool is not used at all. A fresh copy is always instantiated and
		// marked as not pooling, so DestroyAction destroys it.
		if (Common.EventSceneMode == false){
			bool isHasPool = false;
			int emptyPoolIndex = -1;

			// The unit name keys the pool name, so an empty unitName falls back to the GameObject
			// name.
			if (unitName == string.Empty)
				unitName = this.gameObject.name;

			//親オブジェクト(プール)の設定
			for (int i = 0; i < Pool.Length; i++){
				// The scan always runs to the end. A matching pool is taken (the last match if
				// several share the name), and the first null slot is remembered for when nothing
				// matches.
				if (Pool[i] != null){
					if (Pool[i].name == "Pool" + unitName){
						myPool = Pool[i];
						isHasPool = true;
					}
				}
				else if (emptyPoolIndex == -1)
					emptyPoolIndex = i;
			}

			if (!isHasPool){
				if (emptyPoolIndex != -1){
					Pool[emptyPoolIndex] = new GameObject().transform;
					Pool[emptyPoolIndex].parent = Common.GetRootTransform();
					Pool[emptyPoolIndex].name = "Pool" + unitName;
					myPool = Pool[emptyPoolIndex];
				}
				else{
					// When every slot is taken, the array doubles and the new pool goes in the
					// first new slot, at the old length. For example, 16 full slots grow to 32 and
					// the pool lands in index 16.
					Array.Resize(ref Pool,Pool.Length*2);
					Pool[Pool.Length/2] = new GameObject().transform;
					Pool[Pool.Length/2].parent = Common.GetRootTransform();
					Pool[Pool.Length/2].name = "Pool" + unitName;
					myPool = Pool[Pool.Length/2];
					print("Resize " + Pool.Length);
				}
				myPool.gameObject.layer = Common.GhostLayerID;//見えない所におく
			}
		}

		//プールから、現在、未使用のオブジェクトを返す
		GameObject instanceObj = null;
		if (Common.EventSceneMode == false){
			// An inactive child is a bomb whose flight has ended, so it is moved, reactivated and
			// given full hp. Active children are still flying and are skipped.
			for (int i = 0; i < myPool.childCount; i++){
				if (myPool.GetChild(i) != null){
					instanceObj = myPool.GetChild(i).gameObject;
					if (instanceObj.activeSelf){
						continue;
					}
					else{
						instanceObj.transform.position		= position;
						instanceObj.transform.rotation		= rotation;
						instanceObj.SetActive(true);
						BombObject bomb = instanceObj.GetComponent<BombObject>();
						bomb.hp = bomb.maxHp;
						// The collider stays off until Discharge enables it, so the bomb cannot
						// trigger before its launch set-up is done.
						if (instanceObj.GetComponent<Collider>()) instanceObj.GetComponent<Collider>().enabled = false;
						return instanceObj;
					}
				}
			}
		}
		
		//プールに未使用のオブジェクトがない場合は、新しくプールで作る
		instanceObj				= Instantiate(this.gameObject,position,rotation) as GameObject;
		instanceObj.transform.parent = Common.GetRootTransform();
		if (instanceObj.GetComponent<Collider>()) instanceObj.GetComponent<Collider>().enabled = false;
		BombObject BombObj = instanceObj.GetComponent<BombObject>();
		BombObj.hp = BombObj.maxHp;
		if (instanceObj.GetComponent<Collider>()) instanceObj.GetComponent<Collider>().enabled = false;
		BombObj.isPooling = !Common.EventSceneMode;
		return instanceObj;
	}

	//================================
	// 誘導爆弾を発射
	//--------------------------------
	// 発射時処理
	//
	// tempShooter   …… 発射した機体の情報
	// tempTarget    …… 追尾させるターゲットの情報
	// tempWeaponData……兵器に割り当てられた情報
	//================================
	public override IEnumerator Discharge(GameObject tempShooter, GameObject tempTarget, WeaponData tempWeaponData)
	{
		// ダメージエリア生成済みフラグを設定
		if (_isLoaded == false){
			_isLoaded = true;
		}
		//DischargeのBase処理を先に行う
		CoroutineManager.Start( base.Discharge(tempShooter,tempTarget,tempWeaponData) );
		
		//オブジェクトマネージャにエントリ
		if (Common.objectList!=null){Common.objectList.AddUnitList(this.GetComponent<DynamicObject>());}
		else{Debug.LogWarning("Not Find objectList");}
		// The base Discharge was started as a separate coroutine and gets a fixed step here. The
		// object may be destroyed or killed in the meantime, so both checks below end the launch
		// early.
		yield return new WaitForFixedUpdate();
		if(this == null) yield break;
		//フレームまたぐようならもう死んでるので、死んでたら抜ける
		if (_isDestroyed) yield break;

		// 発射母機、ターゲット情報を取得。母機速度を兵器に渡す。
		shooter				= tempShooter;
		target				= tempTarget;
		weaponData			= tempWeaponData;
		//自機情報（味方・敵など）
		unitTeam			= shooter.GetComponent<DynamicObject>().unitTeam;

		// オブジェクトの有効化
		radarIconInst.SetActive(true);
		shootSEMaker.GetComponent<AudioSource>().Play();
		initialPos = this.transform.position;
		this.transform.parent	= Common.GetRootTransform();
		
		// Bomb側初期設定。座標と速度を渡してDischarge。
		bombComponent.InitVelocity	= initVelocity;
		bombComponent.Discharge();

		// 各種変数初期化
		flightTime		= 0.0f;
		_isExploded		= false;
		// Clearing _isSleeping reopens Damage, OnTriggerEnter, DestroyAction and the fixed update
		// that the previous flight's pooling had closed.
		_isSleeping			= false;

		// 残っていたら誘導弾トレイルを有効化。
		if(trail != null) trail.SetActive(true);

		// 誘導兵器自分に追従する子機（リフレクタ、ノイズメーカー等）の修正＆パージ
		if (this.GetComponent<PurgeChild>())
		{
			CoroutineManager.Start( GetComponent<PurgeChild>().Purge(shooter , target) );
		}

		// コライダ取得
		if (this.GetComponent<Collider>())
		this.GetComponent<Collider>().enabled = true;
	}

	/// <summary>
	/// BombScript calls this with the target itself, so the base position and the hudPos offset
	/// come from the same object.
	/// </summary>
	public Vector3 PredictPostion(GameObject unit)
	{
		var target_db = target.GetComponent<DynamicObject>();
		// hudPos is turned from the unit's local to a world direction by its transform before being
		// added to its position.
		return unit.transform.position + unit.transform.TransformDirection(target_db.hudPos);
	}	

	//================================
	// 被ダメージ処理
	//--------------------------------
	// 被弾、爆発が発生した時に呼ばれる
	//
	// damage … 発生したダメージ量
	// hit    … ダメージを発生させたもの
	//================================
	public override void Damage(float damage, GameObject hit)
	{
		if (_isSleeping) return;// ミサイルがリアルトランスフォームなのでプール時の当たり判定回避
		bool boEx = this._isExploded;
		if (boEx == true)   return;
		
		// ヒットポイント減少。低下で爆発。
		hp = Mathf.Clamp(hp - damage, 0.0f, float.PositiveInfinity);
		// hp is clamped at zero. For example, hp 10 hit for 15 becomes 0 and DestroyAction runs;
		// once the bomb has exploded, later hits return early above.
		if ( hp <= 0.0f ) DestroyAction();
	}

	void OnTriggerEnter(Collider other)
	{
		if (_isSleeping) return;// ミサイルがリアルトランスフォームなのでプール時の当たり判定回避
		bool boEx = this._isExploded;
		if (boEx == true)   return;
		// 直接の接触では、自機との接触までチェック。（跳ね返り判定には利用しない。）
		ObjectBehaviour otherObjBehaviour = Common.GetUnitScript(other.transform);
		// Colliders without a unit script are ignored, as are the shooter, weapons and effects.
		// Units of the same team are ignored only during the first 2 seconds of flight.
		if (otherObjBehaviour == null) return;
		if (shooter     != null && shooter.gameObject == otherObjBehaviour.gameObject) return;
		if (flightTime   < 2f   && otherObjBehaviour.unitTeam == unitTeam) return;// 発射直後の味方ユニットとの衝突を無視
		if (otherObjBehaviour.unitType == Common.UnitTypeEnum.EFFECT)       return;
		if (otherObjBehaviour.unitType == Common.UnitTypeEnum.WEAPON)       return;
		// Water and sand only add a splash effect; the bomb still explodes below.
		if (otherObjBehaviour.materialType == Common.MaterialTypeEnum.LIQUID) CoroutineManager.Start(MakeSplashLarge(transform.position, 50, 25));
		if (otherObjBehaviour.materialType == Common.MaterialTypeEnum.SAND) CoroutineManager.Start(MakeSplashSand(transform.position, 20, 05, 00));

		// 爆発
		// 機体に当たったら爆発。
		DestroyAction();
		// 爆発フラグを立てる
		_isExploded = true;
	}

	/// <summary>
	/// Spawns the explosion effect and a spherical damage area at the given point, each from its
	/// own pool. With no explosion prefab nothing is spawned, not even the damage area.
	/// </summary>
	private void MakeDamageArea(Vector3 currentPos)
	{	
		// ダメージエリアスクリプトを持ったオブジェクトを生成する事で被害エリアを表示する
		if (explosion == null) return;
		GameObject expObj;
		expObj   = explosion.GetComponent<ExplosionObject>().InstantiateInPool(currentPos, Quaternion.identity);
		
		// ダメージエリアを生成。
		GameObject expArea;
		expArea = Common.damageAreaData.GetComponent<DamageAreaScript>().InstantiateInPool(currentPos, Quaternion.identity);
		DamageAreaScript damageArea = expArea.GetComponent<DamageAreaScript>();
		damageArea.areaShape      = Common.AreaShapeEnum.SPHERE;
		damageArea.damageAir      = damageAir;
		damageArea.damageGround   = damageGround;
		damageArea.damageSea      = damageSea;
		damageArea.damageAreaRadius  = blastSize;
		damageArea.damageAreaLifeTime   = damageTime;
		damageArea.unitTeam  = unitTeam;
		damageArea.AwakeDamageArea(shooter, target, weaponData);
		
		// エフェクトを準備して発生
		ExplosionObject expObject = expObj.GetComponent<ExplosionObject>();
		expObject.size = blastSize;
		expObject.time = blastTime;
		expObject.Explode();
	}
	
    public override void DestroyAction()
    {
        // The sleeping and exploded checks make this run once per flight, and _isExploded is set
        // before any other work.
        if (_isSleeping) return;
        bool boEx = this._isExploded;
        if (boEx == true) return;
        _isExploded = true;
        
        // The position is captured before the object is moved into its pool.
        Vector3 currentPos = this.transform.position;

        //オブジェクトマネージャからエントリ解除
        if (Common.objectList!=null){Common.objectList.RemoveUnitList(this.GetComponent<DynamicObject>());}
        else{Debug.LogWarning("Not Find objectList");}

        // 誘導止める。
        bombComponent.Stop();

        // HP消滅確認。
        hp = 0.0f;

        // ダメージエリアの生成
        MakeDamageArea(currentPos);

        // プールするタイプならトレイルとレーダーアイコンをプールに収納
        if (isPooling){
			// The flying trail is detached to the scene root so it can fade out, and it is
			// destroyed after its TrailRenderer time. An inactive clone under the bomb takes its
			// name and becomes the trail for the next launch.
			if(trail != null){
				trail.transform.parent = Common.GetRootTransform();
				GameObject instanceTrail = Instantiate(trail) as GameObject;
				instanceTrail.transform.parent = transform;
				instanceTrail.SetActive(false);
				Destroy(trail,trail.GetComponent<TrailRenderer>().time);
				instanceTrail.name = trail.name;
				trail = instanceTrail;
			}
			if(radarIconInst != null) radarIconInst.SetActive(false);
        	
        	// 非表示化。
			initVelocity		= Vector3.zero;
			// Reparenting into myPool happens now, but deactivation waits in SetActiveWaitFrame,
			// and _isSleeping blocks collisions and updates in the meantime. Once the bomb is
			// inactive, InstantiateInPool can hand it out again.
			this.transform.parent	= myPool.transform;
			CoroutineManager.Start(SetActiveWaitFrame(false));
			_isSleeping				= true;
		}
		else{
			if(trail != null){
				trail.transform.parent = Common.GetRootTransform();
				Destroy(trail,trail.GetComponent<TrailRenderer>().time);
			}
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// Applies the active state only after Common.WaitTime with 0.5 and this object completes. The
	/// null check covers the object being destroyed during that wait.
	/// </summary>
	public IEnumerator SetActiveWaitFrame(bool flag){
		yield return CoroutineManager.Start(Common.WaitTime(0.5f,this.gameObject));
		if(this == null) yield break;
		this.gameObject.SetActive(flag);
	}
	//================================
	// 1フレーム毎の処理
	//--------------------------------
	// レーダで追っている時 HUDに座標を表示するか
	//================================
	public override void UpdateSeeker(GameObject tempShooter, GameObject tempTarget)
	{
		target = tempTarget;
		shooter = tempShooter;

		// The reticle stays hidden unless a ground point is found below.
		isReticleActive = false;

		// 母機が存在しなければ追従できないので処理しない
		if (shooter == null) return;

		// The prediction starts from the bomb's position. Each sample time passes the shooter's
		// world velocity minus one unit up, the rigidbody mass and the Bomb drag to
		// Common.GetParabolaCurve.
		Vector3 posInit   = this.transform.position;
		Vector3 angleInit = shooter.transform.localEulerAngles;
		Vector3 gravity   = Common.GetWorldVelocity(shooter.transform);
		
		float e, t;
		float resolution  = 5f;
		float resolution2 = 1f;
		float timeMax     = 100f;

		// 高度300m以上
		if (posInit.y > 300f)   return;
		
		// 垂直・宙返り姿勢を除く
		if (angleInit.x <= 315 && angleInit.x >= 90) return;
		// localEulerAngles run from 0 to 360. A pitch between 90 and 315, or a roll between 90 and
		// 270, ends the prediction with the reticle hidden.
		if (angleInit.z <= 270 && angleInit.z >= 90) return;

		// The coarse pass joins curve points 5 time units apart and raycasts each segment from t 0
		// up to 100. At the first hit, the fine pass restarts at that t in steps of 1, and its
		// first hit becomes reticlePos; for example, a coarse hit between 35 and 40 is refined
		// over 35–36, 36–37 and onward. Setting t to timeMax ends the outer loop, and if the fine
		// pass finds nothing, the coarse pass continues.
		for (t = 0f; t < timeMax; t += resolution)
		{
			// 粗い刻みで検索
			bool hit = IsExistColliderBetween2Point(
                           Common.GetParabolaCurve(t,
                           posInit,
                           gravity - Vector3.up
                           ,GetComponent<Rigidbody>().mass
                           , bombComponent.drag),
                       Common.GetParabolaCurve(t + resolution,
                           posInit,
                           gravity - Vector3.up
                           , GetComponent<Rigidbody>().mass
                           , bombComponent.drag)).HasValue;

			if (hit)
			{
				for (e = t; e < timeMax; e += resolution2)
				{
					// 細かい刻みで再検索して、地面の座標を求める。
					Vector3? hit2 = IsExistColliderBetween2Point(
                                        Common.GetParabolaCurve(e,
                                            posInit,
                                            gravity - Vector3.up
                                            , GetComponent<Rigidbody>().mass
                                            , bombComponent.drag),
                                        Common.GetParabolaCurve(e + resolution2,
                                            posInit,
                                            gravity - Vector3.up
                                            , GetComponent<Rigidbody>().mass
                                            , bombComponent.drag));
					if (hit2.HasValue)
					{
                        isReticleActive = true;
                        reticlePos = hit2.Value;
                        t = timeMax;
                        break;
					}
				}
			}
		}
	}

	// 2点間にコライダが無いか確認していく
	private Vector3? IsExistColliderBetween2Point(Vector3 vecFrom, Vector3 vecTo)
	{
        // The ray runs from vecFrom toward vecTo, limited to the segment's length. Hits on units
        // that are not large units, or on effect objects, are skipped. Any other hit returns its
        // point, including colliders with no unit script, and no hit gives null.
        Ray ray  = new Ray(vecFrom, vecTo - vecFrom);
        var hits = Physics.RaycastAll(ray, Vector3.Distance(vecFrom, vecTo));
        foreach (var hit in hits)
        {
            // 表示したいクラスが見つかったらbreak
            ObjectBehaviour objScript = Common.GetUnitScript(hit.transform);
            if (objScript != null)
            {
                if (!objScript.isLargeUnit) continue;
                if (objScript as EffectObject != null) continue;
            }
            return hit.point;
        }
        return null;
	}

    public override void Reticle()
    {
        // レティクルが設定されていなければ処理しない
        if (hudReticle == null) return;
        if (!isReticleActive) return;
        if (Camera.main == null)return;
        
        // The icon is 80 pixels at 1080 lines and scales with screen height, for example about 53
        // at 720.
        float size = 80f * Screen.height / 1080f;
        Vector3 screenPos = Camera.main.WorldToScreenPoint(reticlePos);
        GUI.color = Common.HUDColor;
        // Screen y counts up from the bottom while GUI y counts down, hence Screen.height minus y.
        // The check that z is above zero keeps points behind the camera from being drawn.
        if (screenPos.z > 0) GUI.Label(new Rect(screenPos.x - size * 0.5f, Screen.height - screenPos.y - size * 0.5f, size, size), hudReticle);
    }
}
