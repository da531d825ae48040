/*
 * Runs a flare decoy that follows the same launch and teardown path as the chaff, plus visible
 * effects. Awake hides the trail, exhaust and light. Discharge registers the flare, waits one
 * fixed step, starts free fall and ECM against the other teams, then turns on the light and either
 * the particle exhaust or the trail, chosen by the account's missileSmoek setting. DestroyAction
 * stops fall and ECM and lets the active effect fade while detached; when pooled, an inactive copy
 * of the effect stays for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlareScript : JammerObject
{
	public GameObject trail;												    //誘導弾追尾時の尾炎（有効・無効切り替え式）
	public GameObject exhaust;													//誘導弾ロケットモータの尾炎（有効・無効切り替え式）
	public GameObject lightObj;													//誘導弾ロケットモータの尾炎の光源（有効・無効切り替え式）
	
    //================================
	// Awake
    //--------------------------------
    // コンポーネントの取得・設定
    //================================
    void Awake()
    {
        CommonSetting();
        ObjectBehaviourSetting();
        WeaponObjectSetting();
        DynamicObjectSetting();
        JammerObjectSetting();
        FlareScriptSetting();
    }

    //================================
    // コンポーネントの取得・設定
    //================================
    public void FlareScriptSetting()
    {
        // 用意されたトレイル、ブースター類を無効化
        if(trail != null) trail.SetActive(false);
        if(exhaust != null) exhaust.SetActive(false);
        if(lightObj != null) lightObj.SetActive(false);
        // anitSeeker is set once in Awake, and nothing in this class changes it across pooled
        // launches.
        ecmComponent.option.anitSeeker = true;//分散型なので対ECMでも追尾する
    }

    //================================
    // 発射
    //================================
    public override IEnumerator Discharge(GameObject tempShooter, GameObject tempTarget, WeaponData tempWeaponData)
    {
        // こちらを先に行い、情報を取得
        if (_isLoaded == false)
        {
            _isLoaded = true;
        }

        //Dischargeを先にやる（ちゃんとターゲット情報が初期化されるように）
        CoroutineManager.Start( base.Discharge(tempShooter,tempTarget,tempWeaponData) );

        //オブジェクトマネージャにエントリ
        if (Common.objectList!=null){Common.objectList.AddUnitList(this.GetComponent<DynamicObject>());}
        else{Debug.LogWarning("Not Find objectList");}
        yield return new WaitForFixedUpdate();
        // One fixed step after the base Discharge starts, the flare may already be destroyed or
        // killed, so the launch stops here.
        if (this == null || _isDestroyed) yield break;//フレームまたぐようならもう死んでるので、死んでたら抜ける

        shooter = tempShooter;
        unitTeam = shooter.GetComponent<DynamicObject>().unitTeam;

        shootSEMaker.GetComponent<AudioSource>().Play();

        initialPos            = this.transform.position;
        this.transform.parent = Common.GetRootTransform();

        // 各種変数初期化
        flightTime            = 0.0f;
        _isExploded           = false;
        _isSleeping            = false;

        // FreeFall側初期設定。座標と速度を渡してDischarge。
        freeFallComponent.InitVelocity = initVelocity;
        freeFallComponent.Discharge();

        // ECMの敵味方判定
        if (unitTeam == Common.UnitTeamEnum.ENEMY)
        {
            // Each team jams the other two and not itself; any other team value leaves the options
            // unchanged.
            ecmComponent.option.jammingEnemy = false;
            ecmComponent.option.jammingFriend = true;
            ecmComponent.option.jammingThirdForce = true;
        }
        if (unitTeam == Common.UnitTeamEnum.FRIEND)
        {
            ecmComponent.option.jammingEnemy = true;
            ecmComponent.option.jammingFriend = false;
            ecmComponent.option.jammingThirdForce = true;
        }
        if (unitTeam == Common.UnitTeamEnum.THERDFORCE)
        {
            ecmComponent.option.jammingEnemy = true;
            ecmComponent.option.jammingFriend = true;
            ecmComponent.option.jammingThirdForce = false;
        }

        // ECM起動
        ecmComponent.Activate();

			// missileSmoek picks the particle exhaust when set and the trail otherwise; the light
			// turns on in either case if present.
			if(Common.MyAccount.missileSmoek){
				if(exhaust != null){
					exhaust.SetActive(true);
			        exhaust.GetComponent<ParticleSystem>().Play();
				}
			}
			else if(trail!= null){
				trail.SetActive(true);
			}
        if(lightObj != null) lightObj.SetActive(true);

        // 誘導兵器自分に追従する子機（リフレクタ、ノイズメーカー等）の修正＆パージ
        if (this.GetComponent<PurgeChild>())
        {
            CoroutineManager.Start( GetComponent<PurgeChild>().Purge(shooter ,target) );//ノイズメーカーが消すかも知れないので個別管理
        }

        // コライダ取得
        if (this.GetComponent<Collider>())
        this.GetComponent<Collider>().enabled = true;
        
        
    }

    //================================
    // 1フレーム毎の処理
    //================================
    void FixedUpdate()
    {
        if ((!Common.EventSceneMode && this.gameObject.layer != Common.EventLayerID) ||
            ( Common.EventSceneMode && this.gameObject.layer ==  Common.EventLayerID))
        {
            if (_isSleeping) return;// ミサイルがリアルトランスフォームなのでプール時の当たり判定回避

            // Reaching lifeTime calls DestroyAction, whose guard makes repeated calls do nothing.
            flightTime += Time.deltaTime;

            // 最大飛行時間を超えたら自動信管で爆発（防御兵器・自動爆発兵器の場合）
            if (flightTime >= lifeTime)DestroyAction();
        }
    }

    //================================
    // DestroyAction
    //--------------------------------
    // 兵器の後始末。
    //================================
    public override void DestroyAction()
    {
        // Runs once per flight; Discharge clears both flags before the next use.
        if (!_isSleeping && !_isExploded)
        {
            _isExploded = true;


            // オブジェクトマネージャからエントリ解除
            if (Common.objectList!=null){Common.objectList.RemoveUnitList(this.GetComponent<DynamicObject>());}
            else{Debug.LogWarning("Not Find objectList");}

            // 誘導止める。
            freeFallComponent.Stop();
            
            // ECM切る
            ecmComponent.Stop();

            // HP消滅確認。
            hp = 0.0f;
            
            // プールするタイプならトレイルとレーダーアイコンをプールに収納
            if (isPooling)
            {
				// The exhaust stops emitting and moves to the scene root so its particles can
				// finish, then is destroyed after startLifetime. A stopped, inactive clone under
				// the flare becomes the exhaust for the next launch.
				if(Common.MyAccount.missileSmoek){
					if(exhaust != null){
						exhaust.GetComponent<ParticleSystem>().Stop();
						exhaust.transform.parent = Common.GetRootTransform();
						GameObject instanceExhaust = Instantiate(exhaust) as GameObject;
						instanceExhaust.transform.parent = transform;
						instanceExhaust.SetActive(false);
						instanceExhaust.GetComponent<ParticleSystem>().Stop();
						Destroy(exhaust,exhaust.GetComponent<ParticleSystem>().startLifetime);
						instanceExhaust.name = exhaust.name;
						exhaust = instanceExhaust;
					}
				}
				else if(trail != null){
					// The trail is swapped the same way: the original fades at the root for its
					// TrailRenderer time, and an inactive clone stays under the flare.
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
                // The flare parks in myPool now and is deactivated after SetActiveWaitFrame's
                // wait; _isSleeping blocks updates in between.
                this.transform.parent	= myPool.transform;
                CoroutineManager.Start( SetActiveWaitFrame(false) );
                _isSleeping				= true;
            }
            else
            {
				// When the flare is not pooled, the active effect is still detached so it can fade
				// out on its own timer before the flare itself is destroyed.
				if(Common.MyAccount.missileSmoek){
					if(exhaust != null){
						exhaust.GetComponent<ParticleSystem>().Stop();
						exhaust.transform.parent = Common.GetRootTransform();
						Destroy(exhaust,exhaust.GetComponent<ParticleSystem>().startLifetime);
					}
				}
				else if(trail != null){
					trail.transform.parent = Common.GetRootTransform();
					Destroy(trail,trail.GetComponent<TrailRenderer>().time);
				}
                Destroy(this.gameObject);
            }
        }
    }
}
