/*
 * Runs the hangar menu scene. Awake hides the hangar camera, builds an unlock table indexed like
 * the cached player units, and places the camera. Start builds four menu entries whose execute
 * delegates open unit selection, open weapon selection, take off or exit. A unit is spawned by a
 * restartable coroutine that checks the name against the unlock table and records the unit's rest
 * pose; FixedUpdate re-applies that pose every physics step and eases the camera toward a target
 * chosen by selectIndex. OnGUI draws the skin and background, then the base menu, then the unit
 * profile, and the take-off and exit coroutines fade out and load the next scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class HangerScript : MenuButtonListScript
{
	/// <summary>
	/// Set true only at the end of Awake; Update, FixedUpdate and OnGUI return early until then.
	/// </summary>
	public bool isLoadComplete = false;
	
	public Color buttonColor = Color.white;
	public Color textColor = Color.white;
	/// <summary>
	/// unitPos is the fixed focus point set in CameraInit. cameraPos and lookAtPos keep the eased
	/// values between physics steps, so each step moves only part of the way toward its target.
	/// </summary>
	private Vector3 unitPos = Vector3.one;
	private Vector3 cameraPos = Vector3.one;
	private Vector3 lookAtPos = Vector3.one;
	/// <summary>
	/// CameraInit overwrites this field, rotationCameraLength and shortCameraLength, so inspector
	/// values for those three do not last past Awake.
	/// </summary>
	[Range(0,0.5f)]
	public float rotationCameraSpeed = 0.3f;
	public float rotationCameraLength = 2.0f;
	public float rotationCameraHeight = 1.0f;
	public float shortCameraLength = 2.0f;
	public float shortCameraHeight = -0.2f;
	public float shortCameraSide = 0.2f;
        
	public GameObject hanger;
	
	[HideInInspector]
	public List<GameObject> playerUnits;
	[HideInInspector]
	public GameObject player;
	[HideInInspector]
	public PlayerController playerController;
	[HideInInspector]
	public FighterScript fighterScript;
	[HideInInspector]
	public AirPlane airPlane;
	[HideInInspector]
	public FCS fcs;
	[HideInInspector]
	public AirPlaneAnime airPlaneAnime;
	[HideInInspector]
	public GameObject hud;
	private GameObject hangerCamera;
	private GameObject hangerCameraParent;
	public static bool pylonCollisionCheckEnabled = false;
	/// <summary>
	/// The rest pose captured after the spawn offset. FixedUpdate pins the unit to it, and
	/// TakingOff captures it again.
	/// </summary>
	private Vector3 playerUnitDefaultPosition = Vector3.zero;
	
	/// <summary>
	/// Has the same length and indices as playerUnits. A slot holds the unit when it is a default
	/// unit or its name appears in unlockUnitName, and is null otherwise.
	/// </summary>
	public GameObject[] unlockUnit;
	
	public Texture hangerImage;
	public AudioClip hangerBGMIntro;
	public AudioClip hangerBGMLoop;
	public GUISkin hangerSkin;
	public Font buttonFont;
	public Font textFont;
	
	public int unitSelectionIndex;              //機体選択
	public int weaponSelectionIndex;            //兵装選択
	public int takeOffIndex;                    //出撃
	public int briefingIndex;                   //作戦
	public int exitIndex;                       //戻る
	/// <summary>
	/// Chooses the camera mode in UpdateCamera. Any value that matches neither the weapon nor the
	/// take-off index, such as -1 or unitSelectionIndex, gives the orbit view.
	/// </summary>
	public int selectIndex;                     //セレクト中
	
	public UnitSelection unitSelection;
	public WeaponSelection weaponSelection;
	
	private Quaternion playerUnitDefaultRotation;
	
	
	/// <summary>
	/// Changes what FixedUpdate pins: x and z while in the hangar, only y once take-off starts.
	/// </summary>
	private bool isTakingOff = false;//出撃準備中のbool
	
	
	private void Awake()
	{
		//hangerCameraとそのparentを取得して、hangerCameraを非表示
		hangerCamera = GameObject.Find("HangerCamera");
		// The camera's parent is the object that CameraInit and UpdateCamera move. GameObject.Find
		// returns null when no active object has that name, so a missing camera or missing parent
		// throws here.
		hangerCameraParent = hangerCamera.transform.parent.gameObject;
		// Stays hidden until WalkInHanger has started loading the unit.
		hangerCamera.SetActive(false);
		
		//共通の処理
		CommonSetting();
		
		//PlayerUnitの取得
		playerUnits = Common.PlayerUnitCache.ToList<GameObject>();
		
		int j = 0;
		int i = 0;
		unlockUnit = new GameObject[playerUnits.Count];
		
		for(i = 0; i < playerUnits.Count; i++)
		{
			if(playerUnits[i].GetComponent<PlayerController>().defaultUnit == true)
			{
				unlockUnit[i] = playerUnits[i];
				j++;
			}
			else
			{
				// A name listed twice only writes the same slot again.
				foreach(string usingUnitName in Common.MyAccount.unlockUnitName)
				{
					if((playerUnits[i].name == usingUnitName))
					{
						unlockUnit[i] = playerUnits[i];
						j++;
					}
				}
			}
		}
		
		//ハンガーのカメラの位置を初期化
		CameraInit();
		
		// Later menu methods call unitSelection without a null check, so it must be added before
		// any entry can run.
		unitSelection = gameObject.AddComponent<UnitSelection>();
		
		isTakingOff = false;
		
		isLoadComplete = true;
	}

	// Use this for initialization
	void Start () 
	{
		
		Common.testMode = false;
		
		//機体選択のオフセットの量を定義しておく
		int margin = 60;
		//ルートTransform下の子Objectの深さ指定
		guiDepthContent = 0;
		
		//GUIコンテンツの有効化
		is_activated = true;
		is_shown = true;
		
		fadeInTime = 2.0f;
		
		//ボタンのプレースメントを定義
		buttonPos = new Vector2(50,150);
		buttonSize = 40;
		// 300 plus the 60 margin gives 360.
		buttonLength = 300 + margin;
		buttonAlign = MenuButtonAlignEnum.Left;
		//最初にフォーカスするボタンのインデックス
		initFocusIndex = -1;
		focusIndex = -1;
		
		//ボタン間の強制ウェイト時間
		keyWait = Common.keyWaitDefaultTime;
		
		//コンテンツリストの作成
		
		contents = new List<Common.Contents>(4);
		
		int index = 0;
		
		//機体選択
		index = 0;

		//メニュー項目を作成
		contents.Add(new Common.Contents());
		//機体選択 
		contents[index].name = " " + Gettext.VS.Strings.T("機体選択");
		contents[index].explanation = Gettext.VS.Strings.T("使用機体を選択します");
		//GUIのフォーカスが合ったときに実行させるメソッドを登録
		//順番が重要？？
		contents[index].focus_method = BackMethod;
		contents[index].focus_method += ForwardMethod;
		//ボタン入力を行った時に実行させるメソッドを登録
		contents[index].execute_method = UnitSelectionMethod;
		// Order of insertion fixes the indices: 0 unit, 1 weapon, 2 take-off, 3 exit. Other
		// methods find entries through these stored values.
		unitSelectionIndex = index;
		index++;
		
		
		//兵装選択
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("兵装選択");
		contents[index].explanation = Gettext.VS.Strings.T("使用武器を選択します");
		//GUIのフォーカスが合ったときに実行させるメソッドを登録
		//順番が重要？？
		contents[index].focus_method = BackMethod;
		contents[index].focus_method += ForwardMethod;
		//ボタン入力を行った時に実行させるメソッドを登録
		contents[index].execute_method = WeaponSelectionMethod;
		weaponSelectionIndex = index;
		index++;
		
		
		//出撃
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("出撃");
		contents[index].explanation = Gettext.VS.Strings.T("戦闘を開始します");
		//GUIのフォーカスが合ったときに実行させるメソッドを登録
		//順番が重要？？
		contents[index].focus_method = BackMethod;
		contents[index].focus_method += ForwardMethod;
		//ボタン入力を行った時に実行させるメソッドを登録
		contents[index].execute_method = TakeOffMethod;
		takeOffIndex = index;
		index++;
		
		
		//戻る
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("戻る");
		contents[index].explanation = Gettext.VS.Strings.T("タイトル画面画面に戻ります");
		//GUIのフォーカスが合ったときに実行させるメソッドを登録
		contents[index].focus_method = BackMethod;
		//ボタン入力を行った時に実行させるメソッドを登録
		contents[index].execute_method = ExitMethod;
		contents[index].margine = 50;
		exitIndex = index;
		index++;
		
		//初めにフォーカスするコンテンツのインデックスを定義
		set_initFocusIndex(unitSelectionIndex);
		
		// Starting at the unit-selection index leaves UpdateCamera in its orbit branch.
		selectIndex = unitSelectionIndex;
		
		//exitMethodに何も代入されていなかったら、元の画面に戻ったとき落ちるのでだめ！絶対にだめ！
		exitMethod = ExitMethod;
		// Escape runs the same exit path as the exit button.
		escapeMethod = ExitMethod;
		
		//コンテンツリストの中身をインデックス順に実行
		initExecuteMethodList();
		
		//コルーチン開始
		StartCoroutine(WalkInHanger());
		
		//Commonクラスのstart()を呼ぶ
		base.Start();
	}
	
	//ハンガーのカメラ位置更新
	private bool UpdateCamera()
	{
		// This local hides Component.transform, so every write below moves the camera parent
		// rather than this object.
		Transform transform = hangerCameraParent.transform;

		// VR mode returns before the camera is moved.
		if(Common.isVRMode)
		{
			Debug.Log("VRMode");
			return true;
		}
		if(selectIndex == weaponSelectionIndex)
		{
			// Close view for weapon selection. After CameraInit, shortCameraLength is 1, the
			// height is -0.2 and the side is 0.2, so the target is unitPos + (0.2, -0.2, 1) =
			// (0.2, -0.05, 1).
			cameraPos = Vector3.Slerp(cameraPos,
				unitPos 
					+ Vector3.forward * shortCameraLength
					+ Vector3.up * shortCameraHeight
					+ Vector3.right * shortCameraSide, FieldScale);
			lookAtPos = Vector3.Lerp(lookAtPos,unitPos + Vector3.right * shortCameraSide + Vector3.up * 0.05f,0.2f);
		}
		else if(selectIndex == takeOffIndex)
		{
			// Take-off view behind the unit: (-forward·2.6 + right·0.3)·0.9 + up·(-0.2) gives
			// unitPos + (0.27, -0.2, -2.34). With t = 0.03 the camera moves slowly, and with t =
			// 0.003 the look point drifts slowly toward 10 units ahead.
			cameraPos = Vector3.Slerp(cameraPos, 
				unitPos
					+ (-Vector3.forward * rotationCameraLength + Vector3.right*0.3f)*0.9f
					+ Vector3.up * shortCameraHeight , 0.03f);
			lookAtPos = Vector3.Lerp(lookAtPos,unitPos + Vector3.forward * 10 + Vector3.up * 1,0.003f);
		}
		else
		{
			// Elliptical orbit with a forward sine shifted by π/4+0.01 and a right cosine scaled
			// by 0.6. At length 2.6 the half-axes are 2.6 and 1.56, and at speed 0.3 one lap takes
			// about 21 s. The height factor (2.5+sin)/2.5·1.3 swings between 0.78 and 1.82.
			cameraPos = Vector3.Lerp(cameraPos, 
									unitPos 
										+ (1 * Vector3.forward * Mathf.Sin(Time.timeSinceLevelLoad * rotationCameraSpeed + Mathf.PI/4.0f + 0.01f) + 0.6f * Vector3.right * Mathf.Cos(Time.timeSinceLevelLoad * rotationCameraSpeed)) * rotationCameraLength
										+ Vector3.up * rotationCameraHeight * (2.5f + Mathf.Sin(Time.timeSinceLevelLoad * rotationCameraSpeed * 1.4f))/2.5f * 1.3f, FieldScale);
			lookAtPos = Vector3.Lerp(lookAtPos,unitPos + Vector3.forward * 0 + Vector3.up * FieldScale,0.2f);
		}
		

		// This runs once per FixedUpdate, so the easing speed follows the physics step rate.
		transform.position = cameraPos;
		transform.LookAt(lookAtPos);

		return true;
	}
	

	void FixedUpdate()
	{
		if (!isLoadComplete)
			return;
		
		//もしハンガーのカメラがnullだったら処理を止める、というか戻る
		if(hangerCamera == null)return;
		
		//機体の位置を初期化
		if(player != null && !isTakingOff)
		{
			// In the hangar, x and z are pinned to the rest pose and y is left free. Rotation is
			// held in both branches.
			Vector3 newPlayerPosition = player.transform.position;
			newPlayerPosition.Set(playerUnitDefaultPosition.x,player.transform.position.y,playerUnitDefaultPosition.z);
			player.transform.position = newPlayerPosition;
			player.transform.rotation = playerUnitDefaultRotation;
		}
		else if (player != null)
		{
			// While taking off, only y is pinned, so the unit can travel along the ground without
			// sinking or climbing.
			Vector3 newPlayerPosition = player.transform.position;
			newPlayerPosition.Set(player.transform.position.x, playerUnitDefaultPosition.y, player.transform.position.z);
			player.transform.position = newPlayerPosition;
			player.transform.rotation = playerUnitDefaultRotation;
		}
		
		// The camera moves after the unit is pinned, so it aims at this step's pose.
		UpdateCamera();
	}
	
	void Update()
	{
		if (!isLoadComplete)
			return;
		
		// OK input is still accepted while take-off is selected, even though TakeOffMethod has
		// deactivated the menu.
		if (is_activated || selectIndex == takeOffIndex)
		{
			//装填装着弾コマンドを受け付けるように
			if(Controller.MenuSelectKeyUp() || Controller.MissileKeyUp()) tempInputOK = true;
		}
		if (is_activated)
		{
			//バルカン・キャンセルコマンドを受け付けるように
			if(Controller.MenuCancelKeyUp() || Controller.GunKeyUp())	tempInputCancel = true;
		}
        if (is_shown)
        {
			//機体選択できるように
			mousePosition = Input.mousePosition;
			// Movement of more than 1 pixel between frames counts as mouse movement.
			if ((mousePosition - prevMousePosition).magnitude > 1)
				isMouseMoved = true;
			else
				isMouseMoved = false;
			prevMousePosition = mousePosition;
        }
		
		//keyWaitを一秒あたりのフレーム分だけ引く
		keyWait = Mathf.Clamp01(keyWait - keyWaitDeltaTime);
	}
	
	private bool OnGUISkinSetting()
	{
		if(!is_shown)return false;
		
		GUI.skin = hangerSkin;
		
		//フェードイン・フェードアウトさせる
		GUI.color = Color.white - Color.black*Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad)/fadeInTime);
		
		GUI.depth = 1;
		
		//ハンガー背景の出力 
		if(hangerImage != null)
			GUI.DrawTexture(Common.RectCenter(-960, -540, 1920, 1080), hangerImage);
		
		GUI.skin = hangerSkin;
		
		GUI.skin.label.font = textFont;
		// Scaled from a 1080-line reference, so a 720-pixel-high screen gets 35·720/1080 = 23.
		GUI.skin.label.fontSize = (int)(35 * Screen.height /1080f);
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.skin.label.fontStyle = FontStyle.Normal;
		
		//スキンのフォントの変更
		//GUIコンテンツの文字のスキンやサイズの設定
		GUI.skin.label.font = textFont;
		GUI.skin.button.font = buttonFont;
		GUI.skin.button.alignment = TextAnchor.MiddleLeft;
		//GUIコンテンツの文字のフォントサイズや色の変更
		//フォーカスしてないボタンの色
		GUI.skin.button.normal.textColor = buttonColor - Color.black*0.7f;
		//ホバー中（マウスがハマってるときの：つまりフォーカスしてなくてもフォーカスしてるボタンの色と同じ　だと思う）ボタンの色
		GUI.skin.button.hover.textColor = buttonColor;
		//押してるとき（仕様してない：システムが勘違いしてたので使ってない）ボタンの色
		GUI.skin.button.active.textColor = buttonColor - Color.black*0.5f;
		//フォーカスしてるボタンの色
		GUI.skin.button.focused.textColor = buttonColor;
		//GUIラベル（機体名とか右側の情報とか）の色
		GUI.skin.label.normal.textColor = textColor - Color.black*0.2f;
		
		return true;
	}
	
	private bool OnGUILate()
	{
		if(!is_shown)return false;

        Common.MenuUpdateExplanation();
		
		// The profile is drawn only while no WeaponSelectionSub component sits on this object.
		WeaponSelectionSub _script = GetComponent<WeaponSelectionSub>();
		//wpSelectionSubがnullでplayerが取得できていたら機体のプロファイルを表示
		if(_script == null && player != null) IndicateCurrentUnit();
		
		return true;
	}
 
	void OnGUI()
	{
		if (!isLoadComplete)
			return;

		// Background and skin first, menu buttons next, overlays last; each later draw covers the
		// earlier ones.
		OnGUISkinSetting();

		//アトミックGUIのベースを実行、結構関数only
		base.OnGUI();
		
		OnGUILate();
	}

    public void IndicateCurrentUnit()
    {	
        GUI.skin.label.alignment = TextAnchor.MiddleRight;
		
        // The unit must carry DynamicObject, because its profileInHanger is read without a null
        // check.
        DynamicObject dynamic = player.GetComponent<DynamicObject>();
			
        GUI.skin.label.fontSize = (int)(30 * Screen.height/1080f);
        GUI.Label(Common.RectRightUp(750,150,700,42),Gettext.VS.Strings.T("TYPE  ")+dynamic.profileInHanger.unitType);
        GUI.skin.label.fontSize = (int)(55*Screen.height/1080f);
        GUI.Label(Common.RectRightUp(850,180,800,98),dynamic.profileInHanger.name);
        GUI.skin.label.fontSize = (int)(30*Screen.height/1080f);
        GUI.Label(Common.RectRightUp(650,270,600,70),Gettext.VS.Strings.T(dynamic.profileInHanger.explanationShort));
			
        // Read again on every GUI call from the shown unit. Units without FCS show only type, name
        // and description.
        fcs = dynamic.GetComponent<FCS>();
			
        if(!fcs)return;
			
        GUI.skin.label.fontSize = (int)(35 * Screen.height/1080f);
			
        GUI.Label(Common.RectRightUp(500,400,450,35),Gettext.VS.Strings.T("兵装一覧・搭載装弾数"));
        GUI.skin.label.fontSize = (int)(40 * Screen.height/1080f);
			
        GUI.Label(Common.RectRightUp(450,460,280,50),Gettext.VS.Strings.T("機銃 :"));
        GUI.Label(Common.RectRightUp(150,460,100,35),""+fcs.gunPyload);

        // Rows are placed at y = 505 + 40·i, one per weapon slot.
        for(int i = 0;i < fcs.weapon.Length; i++)
        {
            // A slot with no selected weapon falls to the placeholder label.
            if(fighterScript.selectWeapon[i])
            {
                for(int j = 0;j < fcs.weapon[i].weaponData.Length;j++)
                {
                    // The payload comes from the weaponData entry whose unitName matches the
                    // selected weapon. When none matches, nothing is drawn for that slot.
                    if(fcs.weapon[i].weaponData[j].name.GetComponent<WeaponObject>().unitName == fighterScript.selectWeapon[i].GetComponent<WeaponObject>().unitName)
                    {
                        GUI.Label(Common.RectRightUp(400, 505+40*i,230,35),fighterScript.selectWeapon[i].GetComponent<WeaponObject>().unitName + " " + Gettext.VS.Strings.T(":"));
                        GUI.Label(Common.RectRightUp(150, 505+40*i,100,35),""+fcs.weapon[i].weaponData[j].payload);
                        break;
                    }
                }
            }
            else
            {
                string weaponType = "";
                // Slot 0 is main, slot 1 is sub and the rest are options. Options get numbers only
                // when there are more than 3 slots: i=2 gives 1 and i=3 gives 2.
                switch(i)
                {
                    case 0:
                        weaponType = Gettext.VS.Strings.T("メイン");
                        break;
                    case 1:
                        weaponType = Gettext.VS.Strings.T("サブ");
                        break;
                    default:
                        weaponType = Gettext.VS.Strings.T("オプション");
                        //Index１つすれ違いで兵装名が一ずれてしまうので足す
                        if(fcs.weapon.Length > 3)
                            weaponType += (i-2+1).ToString();
                        break;
                }
                GUI.Label(Common.RectRightUp(470, 500+40*i,300,35),weaponType + " " + Gettext.VS.Strings.T(":"));
                GUI.Label(Common.RectRightUp(150, 500+40*i,100,35),Gettext.VS.Strings.T("無し"));
            }
        }
	}

    public void LoadUnit(string unitName)
	{
		// Stopping the earlier run prevents two overlapping loads. That run has only one yield, so
		// when it is cut off, the old unit is destroyed and nothing has spawned.
		if(loadUnitRoutine != null)StopCoroutine(loadUnitRoutine);
		loadUnitRoutine = LoadUnitRoutine(unitName);
		StartCoroutine(loadUnitRoutine);
	}
	
	private IEnumerator loadUnitRoutine;
	
	public IEnumerator LoadUnitRoutine(string unitName)
	{
		//レイヤー処理するために、一応下げておく
		hangerCamera.GetComponent<Camera>().cullingMask &= ~(1 << LayerMask.NameToLayer("Player"));
		
		//もし機体が生成されていたら削除する
		if(player != null)Destroy(player);
		//一応待ってからやる
		yield return 0;
		
		//指定された機体名が配列内の無いユニット名だった場合
		if(unitName != string.Empty && unitName != null)
		{
			int i = 0;
			// i reaches the array length only when no slot matches.
			while(i < unlockUnit.Length)
			{
				if (unlockUnit[i] != null && unitName == unlockUnit[i].name)
					break;
				i++;
			}
			if(i >= unlockUnit.Length)
				unitName = string.Empty;
		}
		
		//UnitName設定がちゃんとされているかの判定
		if(unitName != string.Empty && unitName != null)
		{
			//機体をロードする処理(PlayerUnit取得後にやると、collider移動処理とかがめんどくさくなる)
			//FighterScript/WeaponSettingのApply, pyload関連、PYLOAD_STANDARD
			player = Common.ReloadPlayerUnit(unitName,Common.MyAccount.usingWeaponName);
			// Sleeping the body keeps physics from moving the parked unit.
			player.GetComponent<Rigidbody>().Sleep();//リジットボディを唯の値にして動かなくしている
			
			//後ほど見るからignore
			playerController = player.GetComponent<PlayerController>();
			fighterScript = player.GetComponent<FighterScript>();			
			airPlane = player.GetComponent<AirPlane>();
			fcs = player.GetComponent<FCS>();
			airPlaneAnime = player.GetComponent<AirPlaneAnime>();
			//対象機がFighterなら
			if(fighterScript != null)
			{
				// Fighters only: input control is disabled and the unit is parked with pitch 1 and
				// throttle -1. TakingOff later resets pitch and raises throttle.
				playerController.enabled = false;
				airPlane.inputPitch = 1;
				airPlane.inputThrottle = -1;
				airPlane.flightStates = Common.FlightStatesEnum.Parking;
				airPlane.IsAutoHeading = false;
				
				// The HUD is looked up by name and hidden; if no such object is active this
				// throws.
				hud = GameObject.Find("hudPrefab");
				hud.SetActive(false);
			}
			
			//機体の座標を補正
			if(unitName=="FS-04_Digital")
			{
				player.transform.Translate(Vector3.down * 0.88f);
			}
			else if(unitName=="FS-04_Debug")
			{
				player.transform.Translate(Vector3.down * 0.88f);
			}
			else if(unitName=="FS-04_Player")
			{
				player.transform.Translate(Vector3.down * 0.88f);
			}
			else if(unitName=="SAF-22")
			{
				player.transform.Translate(Vector3.down * 0.8152626f);
			}
			else if(unitName=="XF-3A")
			{
				player.transform.Translate(Vector3.down * 0.7851722f);
			}
			else
			{
				player.transform.Translate(Vector3.down * 0.8575539f);
			}
				
			// Captured after the offset, so FixedUpdate holds the corrected pose.
			playerUnitDefaultPosition = player.transform.position;
			playerUnitDefaultRotation = player.transform.rotation;
		}
		
		
		//レイヤーを戻す
		hangerCamera.GetComponent<Camera>().cullingMask |= 1 << (LayerMask.NameToLayer("Player"));
	}
	
	void UnitSelectionMethod()
	{
		//セーブ
		SaveLoad.Save();
		
		//フォーカス変更
		SystemManager.PlayDecisionSE();
		focusIndex = unitSelectionIndex;
		selectIndex = unitSelectionIndex;
		
		//WpnSelectionSubの削除、秘匿りコントローラーを不活性化
		if(weaponSelection != null)
		{
			if(weaponSelection.weaponSelectionSub != null)
			{
				// The sub-panel is torn down before its parent panel.
				weaponSelection.weaponSelectionSub.Deactivate();
				weaponSelection.weaponSelectionSub.Hide();
				weaponSelection.DestroyWeaponSelectionSub();
			}
		
			weaponSelection.Deactivate();
			weaponSelection.Hide();
			DestroyWeaponSelection();
		}
		
		//ボタンの無効化
		Deactivate();
		
		//オプション引数
		contents[unitSelectionIndex].execute_method = unitSelection.Deactivate;
		contents[unitSelectionIndex].execute_method += unitSelection.Hide;
		contents[unitSelectionIndex].execute_method += SystemManager.PlayCancelSE;
		contents[unitSelectionIndex].execute_method += Activate;
		
		unitSelection.Activate();
		unitSelection.Show();
	}
	
	void WeaponSelectionMethod()
	{
		//機体オブジェクト取得できてなかったらreturn
		if(player == null)
		{
			SystemManager.PlayErrorSE();
			return;
		}
		//搭載できる武器無かったらreturn
		if(player.GetComponent<FCS>().weapon.Length <= 0)
		{
			SystemManager.PlayErrorSE();
			return;
		}
		
		//セーブ
		SaveLoad.Save();
		
		//フォーカス変更
		SystemManager.PlayDecisionSE();
		focusIndex = weaponSelectionIndex;
		selectIndex = weaponSelectionIndex;
		
		//機体選択非表示
		unitSelection.Deactivate();
		unitSelection.Hide();
		//兵装選択非表示
		WeaponSelectionHideDeactivate();
		
		//兵装選択
		weaponSelection = gameObject.AddComponent<WeaponSelection>();
		
		//ボタン無効化
		Deactivate();
		
		
		//オプション引数
		contents[weaponSelectionIndex].execute_method = weaponSelection.Deactivate;
		contents[weaponSelectionIndex].execute_method += weaponSelection.Hide;
		// Closing sets selectIndex to -1, which sends the camera back to its orbit.
		contents[weaponSelectionIndex].execute_method += ViewChangeNormal;
		contents[weaponSelectionIndex].execute_method += DestroyWeaponSelection;
		contents[weaponSelectionIndex].execute_method += SystemManager.PlayCancelSE;
		contents[weaponSelectionIndex].execute_method += Activate;
		
		weaponSelection.Activate();
		weaponSelection.Show();
	}
	
	/// <summary>
	/// Replaces several inspector values and puts the camera parent at its first position. With
	/// time near zero, this start point is about (1.56, 1.43, 1.86): 0.6·2.6, then 0.15 + 0.78 +
	/// 0.5, then sin(π/4+0.01)·2.6.
	/// </summary>
	protected bool CameraInit()
	{
		if(hangerCamera == null)
		{
			Debug.LogError("hangerCamera is null");
			return false;
			
		}
		if(hangerCameraParent == null)
		{
			Debug.LogError("hagerCamera parent is null");
			return false;
		}


			
		rotationCameraSpeed = 0.3f;
		rotationCameraLength = 2.6f;

		shortCameraLength = 1f;


		// Depth 10 draws over cameras with a lower depth.
		hangerCamera.GetComponent<Camera>().depth = 10;
		
		hangerCamera.GetComponent<Camera>().fieldOfView = 35;
		
		unitPos = Vector3.up * 0.15f;

		cameraPos = unitPos
					+ (1 * Vector3.forward * Mathf.Sin(Time.timeSinceLevelLoad * rotationCameraSpeed + Mathf.PI/4.0f + 0.01f)
					+ 0.6f * Vector3.right * Mathf.Cos(Time.timeSinceLevelLoad * rotationCameraSpeed)) * rotationCameraLength
					+ Vector3.up * rotationCameraHeight * (1.5f + Mathf.Sin(Time.timeSinceLevelLoad * rotationCameraSpeed * 1.4f))/2.5f * 1.3f;
		
		cameraPos += Vector3.up * 0.5f;
		
		lookAtPos = unitPos + Vector3.forward * 0 + Vector3.up * FieldScale;
		
		hangerCameraParent.transform.position = cameraPos;
		hangerCameraParent.transform.LookAt(lookAtPos);
	
		return true;
	}
	
	public void ViewChangeNormal()
	{
		// -1 matches no entry index, so UpdateCamera takes its orbit branch.
		selectIndex = -1;
	}
	
	void DestroyWeaponSelection()
	{
		// Destroy is deferred, and the reference reads as null only after the frame ends.
		Destroy(weaponSelection);
	}
	
	void TakeOffMethod()
	{
		//機体取得できてなかったらreturn
		if(player == null)
		{
			SystemManager.PlayErrorSE();
			return;
		}
		
		//セーブ
		SaveLoad.Save();
		
		//フォーカス変更
		SystemManager.PlayDecisionSE();
		focusIndex = takeOffIndex;
		selectIndex = takeOffIndex;
		
		//機体選択非表示
		unitSelection.Deactivate();
		unitSelection.Hide();
		//兵装選択非表示
		WeaponSelectionHideDeactivate();
		
		//無効化
		Deactivate();
		// The menu is hidden, but Update still takes OK input because selectIndex equals
		// takeOffIndex.
		Hide();
		
		//コルーチン
		StartCoroutine(TakingOff());
	}
	
	void BriefingMethod()
	{
		//SEをならす
		SystemManager.PlayDecisionSE();
		
		//セーブ
		SaveLoad.Save();
		
		//フォーカス変更
		focusIndex = takeOffIndex;
		selectIndex = briefingIndex;
		
		//機体選択非表示
		unitSelection.Deactivate();
		unitSelection.Hide();
		//兵装選択非表示
		WeaponSelectionHideDeactivate();
		
		//有効化
		Activate();
		Show();
		
		return;
	}
	
	void ExitMethod()
	{
		//SEをならす
		SystemManager.PlayCancelSE();
		
		//セーブ
		SaveLoad.Save();
		
		//機体選択非表示
		unitSelection.Deactivate();
		unitSelection.Hide();
		//兵装選択非表示
		WeaponSelectionHideDeactivate();
		
		this.Deactivate();
		this.Hide();
		StartCoroutine(ExitHanger());
	}
	
	/* 兵装選択のWpnセレクションを消す */
	void WeaponSelectionHideDeactivate()
	{
		if(weaponSelection != null)
		{
			if(weaponSelection.weaponSelectionSub != null)
			{
				weaponSelection.weaponSelectionSub.Deactivate();
				weaponSelection.weaponSelectionSub.Hide();
				weaponSelection.DestroyWeaponSelectionSub();
			}
			
			weaponSelection.Deactivate();
			weaponSelection.Hide();
			DestroyWeaponSelection();
		}	
	}
	
	
	IEnumerator TakingOff()
	{
		isTakingOff = true;
		
		// Captured again so that the y pin during take-off uses the current height.
		playerUnitDefaultPosition = player.transform.position;
		
		SystemManager.FadeOutBGM();
		
		//ハンガーの扉アニメ開始
		if(hanger)hanger.SendMessage("TakeOffPreparation",SendMessageOptions.DontRequireReceiver);
		
		float progressTime = 0;
		
		//扉が開くまで待つ
		while(progressTime < 3)
		{
			yield return new WaitForFixedUpdate();
			//何かキー押したら待つ処理終了
			if(Common.InputConfiguredKey() || Common.InputConfiguredMouseButton())break;
			progressTime += Time.deltaTime;
		}
		
		// Releases the pitch used while parked.
		airPlane.inputPitch = 0;
		progressTime = 0;
		
		//母艦が見えなくなるまで待つ
		while(progressTime < 3)
		{
			//エンジンターボン
			airPlane.inputThrottle = Mathf.Lerp(airPlane.inputThrottle, 1, FieldScale);
			yield return new WaitForFixedUpdate();
			//何かキー押したら待つ処理終了
			if(Common.InputConfiguredKey() || Common.InputConfiguredMouseButton())break;
			progressTime += Time.deltaTime;
		}
		
		FadeOut(1.0f);
		// Waits 0.1 s longer than the 1 s fade before tearing down.
		yield return new WaitForSeconds(1.1f);
		
		Destroy(hangerCamera);
		Destroy(player);
		
		// Static fields carry the chosen unit and weapon into the next scene.
		ScriptFunction.PlayerUnitName = Common.MyAccount.usingUnitName;
		ScriptFunction.PlayerWeaponName = Common.MyAccount.usingWeaponName;
		
		//DontDestroyOnLoadに登録されてるオブジェクトを削除
		RemoveDontDestroyObject();
		
		
		//リプレイの開始処理を入れる
		Common.replayManager.StartRecording(ScriptFunction.NextSceneName);
		
		//TakeOff時点のシーン名を記録するのに使う
		ScriptFunction.MissionStartSceneName = ScriptFunction.NextSceneName;
		
		Application.LoadLevel(ScriptFunction.NextSceneName);
	}
	
	IEnumerator WalkInHanger()
	{
		SystemManager.PlayBGM(hangerBGMIntro,hangerBGMLoop);
		
		// LoadUnit starts its own coroutine, so the camera becomes visible before the unit has
		// spawned.
		LoadUnit(Common.MyAccount.usingUnitName);
		
		hangerCamera.SetActive(true);
		
		FadeIn(fadeInTime);
		
		yield return new WaitForSeconds(fadeInTime + FieldScale);
	}
	
	IEnumerator ExitHanger()
	{
		// The screen and the music fade together over 0.5 s before the title scene loads.
		FadeOut(0.5f);
		
		SystemManager.FadeOutBGM();
		
		yield return new WaitForSeconds(0.5f);

		if(player!=null)Destroy(player);
		Application.LoadLevel("Title");
		
		yield break;
	}
}

/// <summary>
/// Receives the TakeOffPreparation message sent by TakingOff and starts the door animation through
/// the "Action" trigger. animator.speed scales playback of the whole animator, so a doorSpeed of
/// 0.001 stretches a 1-second clip to 1000 seconds.
/// </summary>
public class TestHangerAction : Common
{
	public Animator animator;
	public float doorSpeed = 0.001f;
	public void TakeOffPreparation()
	{
		animator.speed = doorSpeed;
		animator.SetTrigger("Action");
	}
}
