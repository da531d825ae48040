/*
 * Runs a joypad-axis settings menu with several kinds of rows: two slider rows for stick
 * sensitivity and dead zone, and thirty-three rows that each open a MenuSettingAxis submenu to
 * bind one axis. Below them sit an optional save-to-XML row and a return row. Start builds the
 * flat contents list once and records each row's index. Each OnGUI call splits that list into a
 * slider group, a scrolling axis group labelled with the current bindings, and a bottom group,
 * then maps clicks, hover and keys back to one focusIndex. Slider edits write straight into the
 * config in use and clear the saved-file state shared with MenuJoyPadButton, and Update repeats
 * held left/right slider steps.
 */
using UnityEngine;
using System.Collections.Generic; // List
using Contents = Common.Contents;
using MethodListEach = System.Action;

public class MenuJoyPadAxis : MenuButtonListScript
{
	/// <summary>
	/// Number of axis rows visible at once in the scrolling group; OnGUI moves headIndex so the
	/// focused axis row stays within this many rows.
	/// </summary>
	public int viewNum = 9;
	/// <summary>
	/// Row counts of the three groups: A holds the two slider rows, B the 33 axis rows, and C the
	/// save row (only when a pad is listed) plus the return row. OnGUI slices contents by these
	/// counts, so they must match the order in which Start adds rows.
	/// </summary>
	public int contentsAnum;
	public int contentsBnum;
	public int contentsCnum;
	/// <summary>
	/// Index of the save row in contents; assigned only when Common.MyAccount.padList is non-empty,
	/// and OnGUI reads it only under that same condition.
	/// </summary>
	public int savePadIndex;
	/// <summary>
	/// True once the config in use has been written to fileName. It is kept in step with the same
	/// three fields on MenuJoyPadButton and is cleared whenever a slider value changes or the
	/// config in use switches.
	/// </summary>
	public bool isSaved = false;
	public string fileName = string.Empty;
	/// <summary>
	/// Views of contents rebuilt on every OnGUI call from the A/B/C counts; since Contents is a
	/// class, they hold the same row objects as contents.
	/// </summary>
	public List<Contents> contentsA;
	public List<Contents> contentsB;
	public List<Contents> contentsC;
	/// <summary>
	/// Label entries, one per axis row, that show the axis each row is bound to; entry k belongs to
	/// contents row k + contentsA.Count.
	/// </summary>
	public List<Contents> contentsD;
	public int savedConfig = -1; // 設定の保存をしていない場合はMyAccount.usingConfigとは異なる-1を入れておく

	public GUISkin menuSkin;
	public Font textFont;
	public Color textColor;
	public Font buttonFont;
	public Color buttonColor;

	/// <summary>
	/// Scroll offset of the axis group. OnGUI derives it from headIndex before drawing and reads it
	/// back afterwards, so mouse scrolling can move headIndex.
	/// </summary>
	public Vector2 scrollViewVector = Vector2.zero;
	/// <summary>
	/// First axis row shown in the scrolling window, as an index into contentsB.
	/// </summary>
	public int headIndex;

	public OptionScript optionScript;
	public MenuControllerSettings menuControllerSettings;
	public MenuControllerSettingsList menuControllerSettingsList;
	public MenuSettingAxis menuSettingAxis;


	/// <summary>
	/// Centre-relative layout of the sensitivity slider. The dead-zone slider reuses these values
	/// shifted down by 63, matching the two slider rows' posY of -350 and -287.
	/// </summary>
	public float sliderPositionX = -50f;
	public float sliderPositionY = -350f;
	public float sliderLength = 500f;
	public float sliderHeight = 60f;
	/// <summary>
	/// Index of the dead-zone slider row; Update compares focusIndex with this and with
	/// sensitivityIndex to decide which value a held left/right key steps.
	/// </summary>
	public int deadZoneIndex;

	/// <summary>
	/// Index of the return row, which is always the last entry of contents.
	/// </summary>
	public int exitIndex;


	// システム
    public int resetIndex;
    /// <summary>
    /// Index of the sensitivity slider row, always 0 since it is added first.
    /// </summary>
    public int sensitivityIndex;

	/// <summary>
	/// Frame count that starts the current held-key step period; Update advances it by
	/// sliderControlDuration on each step.
	/// </summary>
	public int triggerFrame;
	/// <summary>
	/// Frames between held-key slider steps, computed once in Start from sliderControlSecond.
	/// </summary>
	public int sliderControlDuration;
	public float sliderControlSecond = 0.05f; // float 単位は秒


	// 飛行操作
	public int pitchUpIndex;
	/// <summary>
	/// Row index of each axis binding, set in Start in the order the rows are added. OnGUI
	/// subtracts contentsA.Count from each to reach the matching contentsD label.
	/// </summary>
	public int pitchDownIndex;
	public int rollLeftIndex;
	public int rollRightIndex;
	public int throttleUpIndex;
	public int throttleDownIndex;
	public int yawLeftIndex;
	public int yawRightIndex;
	// カメラ操作
	public int cameraUpIndex;
	public int cameraDownIndex;
	public int cameraLeftIndex;
	public int cameraRightIndex;
	// メニュー操作①
	public int menuUpIndex;
	public int menuDownIndex;
	public int menuLeftIndex;
	public int menuRightIndex;
	// メニュー操作②
	public int menuSubUpIndex;
	public int menuSubDownIndex;
	public int menuSubLeftIndex;
	public int menuSubRightIndex;
	// 特別な動作
	public int missileIndex;
	public int gunIndex;
	public int targetIndex;
	public int targetReverseIndex;
	public int weaponIndex;
	public int radarIndex;
	public int pauseIndex;
	public int flareIndex;
	public int limiterIndex;
	public int viewModeIndex;
	public int hudModeIndex;
	public int menuSelectIndex;
	public int menuCancelIndex;



	void Awake ()
	{
		// This menu creates its own MenuSettingAxis here; SettingAxisMethod opens it for one
		// binding and ExitMethod closes it.
		menuSettingAxis = base.gameObject.AddComponent<MenuSettingAxis>();
		// Reset here because Unity may have serialized other values into these public fields,
		// which would override their initializers.
		savedConfig = -1;
		isSaved = false;
		fileName = string.Empty;
	}


	// Use this for initialization
	void Start ()
	{
		// i is the running row index; each row's index field captures i just before it is
		// incremented.
		int i = 0;

		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;

		triggerFrame = Time.frameCount;
		// 待機時間（秒）をFPSで割ってControllerで処理するフレーム数を計算
		// 小さすぎる場合は最低でも1フレームにしておく
		sliderControlDuration = (int)(sliderControlSecond / Time.deltaTime);
		if ( sliderControlDuration <= 0 )
		{
			sliderControlDuration = 1;
		}


		// contentsCnum counts the save row only when at least one pad is listed, matching the
		// conditional row added further down.
		contentsAnum = 2;
		contentsBnum = 33;
		if ( Common.MyAccount.padList.Count > 0 )
		{
			contentsCnum = 2;
		}
		else
		{
			contentsCnum = 1;
		}
		// With a pad listed this is 2 + 33 + 2 = 37 rows; without one it is 36.
		int contentsNum = contentsAnum + contentsBnum + contentsCnum;
		contents = new List<Contents>(contentsNum);
		contentsA = new List<Contents>(contentsAnum);
		contentsB = new List<Contents>(contentsBnum);
		contentsC = new List<Contents>(contentsCnum);
		// contentsD is sized by contentsBnum, so the loop below adds exactly one label per axis
		// row.
		contentsD = new List<Contents>(contentsBnum);
		for ( i=0; i<contentsD.Capacity; i++ )
		{
			contentsD.Add(new Contents());
		}

		// i restarts at 0 so the first row added below gets index 0.
		i = 0;


		// These sibling components must exist on the same GameObject: optionScript is read later
		// in Start, and the two controller-settings menus are reopened in ExitMethod.
		optionScript = base.GetComponent<OptionScript>();
		menuControllerSettings = base.GetComponent<MenuControllerSettings>();
		menuControllerSettingsList = base.GetComponent<MenuControllerSettingsList>();


		// Slider rows carry their own position. The axis rows below set none, because OnGUI draws
		// them together through GUIMenuButtonListNew at a shared position.
		float posX = -650;
		float posY = -350;
		int size = 45;
		float length = 500;
		// 45 * 1.4 = 63, which is also the vertical gap between the two slider rows.
		float height = size * 1.4f;
		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("スティック感度");
		contents[i].explanation = Gettext.VS.Strings.T("ジョイスティックのアナログ軸の反応感度を\n0～100の範囲で設定します");
		// Slider rows have no focus or execute action; their values change only through the GUI
		// sliders in OnGUI and the held-key steps in Update.
		contents[i].focus_method = new MethodListEach(Common.NullMethod);
		contents[i].execute_method = new MethodListEach(Common.NullMethod);
		contents[i].posX = posX;
		contents[i].posY = posY;
		contents[i].size = size;
		contents[i].length = length;
		contents[i].height = height;
		contents[i].PosMode = MenuButtonAlignEnum.Center;
		sensitivityIndex = i;

		i++;


		posX = -650;
		posY = -287;
		size = 45;
		length = 500;
		height = size * 1.4f;
		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("不感帯設定");
		contents[i].explanation = Gettext.VS.Strings.T("ジョイスティック中立時の不感帯を\n0%～50%の範囲で設定します");
		contents[i].focus_method = new MethodListEach(Common.NullMethod);
		contents[i].execute_method = new MethodListEach(Common.NullMethod);
		contents[i].posX = posX;
		contents[i].posY = posY;
		contents[i].size = size;
		contents[i].length = length;
		contents[i].height = height;
		contents[i].PosMode = MenuButtonAlignEnum.Center;
		deadZoneIndex = i;
		i++;


		// Each axis row chains BackMethod and ForwardMethod as its focus action, which OnGUI runs
		// while the row has focus and no OK input is pending. Its execute action opens the axis
		// submenu for that binding.
		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("上昇");
		contents[i].explanation = Gettext.VS.Strings.T("上昇を入力するジョイパッド操作軸を\n設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(PitchUpMethod);
		pitchUpIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("下降");
		contents[i].explanation = Gettext.VS.Strings.T("下降を入力するジョイパッド操作軸を\n設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(PitchDownMethod);
		pitchDownIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("左ロール");
		contents[i].explanation = Gettext.VS.Strings.T("左ロールを入力するジョイパッド操作軸を\n設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(RollLeftMethod);
		rollLeftIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("右ロール");
		contents[i].explanation = Gettext.VS.Strings.T("右ロールを入力するジョイパッド操作軸を\n設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(RollRightMethod);
		rollRightIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("加速");
		contents[i].explanation = Gettext.VS.Strings.T("加速を入力するジョイパッド操作軸を\n設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(ThrottleUpMethod);
		throttleUpIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("減速");
		contents[i].explanation = Gettext.VS.Strings.T("減速を入力するジョイパッド操作軸を\n設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(ThrottleDownMethod);
		throttleDownIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("左ヨー");
		contents[i].explanation = Gettext.VS.Strings.T("左ヨーを入力するジョイパッド操作軸を\n設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(YawLeftMethod);
		yawLeftIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("右ヨー");
		contents[i].explanation = Gettext.VS.Strings.T("右ヨーを入力するジョイパッド操作軸を\n設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(YawRightMethod);
		yawRightIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("カメラ・↑");
		contents[i].explanation = Gettext.VS.Strings.T("カメラを上方向に向けるジョイパッド操作軸を\n設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(CameraUpMethod);
		cameraUpIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("カメラ・↓");
		contents[i].explanation = Gettext.VS.Strings.T("カメラを下方向に向けるジョイパッド操作軸を\n設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(CameraDownMethod);
		cameraDownIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("カメラ・←");
		contents[i].explanation = Gettext.VS.Strings.T("カメラを左方向に向けるジョイパッド操作軸を\n設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(CameraLeftMethod);
		cameraLeftIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("カメラ・→");
		contents[i].explanation = Gettext.VS.Strings.T("カメラを右方向に向けるジョイパッド操作軸を\n設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(CameraRightMethod);
		cameraRightIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("メニュー・↑ (1)");
		contents[i].explanation = Gettext.VS.Strings.T("メニュー操作で上方向を入力する\nジョイパッド操作軸を設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(MenuUpMethod);
		menuUpIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("メニュー・↓ (1)");
		contents[i].explanation = Gettext.VS.Strings.T("メニュー操作で下方向を入力する\nジョイパッド操作軸を設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(MenuDownMethod);
		menuDownIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("メニュー・←(1)");
		contents[i].explanation = Gettext.VS.Strings.T("メニュー操作で左方向を入力する\nジョイパッド操作軸を設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(MenuLeftMethod);
		menuLeftIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("メニュー・→(1)");
		contents[i].explanation = Gettext.VS.Strings.T("メニュー操作で右方向を入力する\nジョイパッド操作軸を設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(MenuRightMethod);
		menuRightIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("メニュー・↑ (2)");
		contents[i].explanation = Gettext.VS.Strings.T("メニュー操作で上方向を入力する\nジョイパッド操作軸を設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(MenuSubUpMethod);
		menuSubUpIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("メニュー・↓ (2)");
		contents[i].explanation = Gettext.VS.Strings.T("メニュー操作で下方向を入力する\nジョイパッド操作軸を設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(MenuSubDownMethod);
		menuSubDownIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("メニュー・←(2)");
		contents[i].explanation = Gettext.VS.Strings.T("メニュー操作で左方向を入力する\nジョイパッド操作軸を設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(MenuSubLeftMethod);
		menuSubLeftIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("メニュー・→(2)");
		contents[i].explanation = Gettext.VS.Strings.T("メニュー操作で右方向を入力する\nジョイパッド操作軸を設定します（未実装）");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(MenuSubRightMethod);
		menuSubRightIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("ミサイル発射");
		contents[i].explanation = Gettext.VS.Strings.T("ミサイルを発射する特別なジョイパッド軸を\n設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(MissileMethod);
		missileIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("機銃発射");
		contents[i].explanation = Gettext.VS.Strings.T("機銃を発射する特別なジョイパッド軸を\n設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(GunMethod);
		gunIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("ターゲット切替(順)");
		contents[i].explanation = Gettext.VS.Strings.T("ターゲットを順送りで切り替える\n特別なジョイパッド軸を設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(TargetMethod);
		targetIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("ターゲット切替(逆)");
		contents[i].explanation = Gettext.VS.Strings.T("ターゲットを逆送りで切り替える\n特別なジョイパッド軸を設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(TargetReverseMethod);
		targetReverseIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("兵装切替");
		contents[i].explanation = Gettext.VS.Strings.T("兵装を切り替える特別なジョイパッド軸を\n設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(WeaponMethod);
		weaponIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("拡大マップ表示");
		contents[i].explanation = Gettext.VS.Strings.T("フィールド全体の拡大マップを表示する\n特別なジョイパッド軸を設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(RadarMethod);
		radarIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("ポーズ");
		contents[i].explanation = Gettext.VS.Strings.T("ゲーム中にポーズ・一時停止する\n特別なジョイパッド軸を設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(PauseMethod);
		pauseIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("フレア射出");
		contents[i].explanation = Gettext.VS.Strings.T("フレアを射出する特別なジョイパッド軸を\n設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(FlareMethod);
		flareIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("リミッターカット");
		contents[i].explanation = Gettext.VS.Strings.T("押している間、リミッターを一時的にカットし\n機動性を向上する特別なジョイパッド軸を設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(LimiterMethod);
		limiterIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("視点設定変更");
		contents[i].explanation = Gettext.VS.Strings.T("後方視点/コクピット視点を切り替える\n特別なジョイパッド軸を設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(ViewModeMethod);
		viewModeIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("計器表示変更");
		contents[i].explanation = Gettext.VS.Strings.T("計器表示の有無を切り替える\n特別なジョイパッド軸を設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(HudModeMethod);
		hudModeIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("メニュー決定");
		contents[i].explanation = Gettext.VS.Strings.T("ミサイル発射用の軸の他に、メニュー操作で決定を\n入力する特別なジョイパッド軸を追加で設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(MenuSelectMethod);
		menuSelectIndex = i;
		i++;

		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("メニューキャンセル");
		contents[i].explanation = Gettext.VS.Strings.T("機銃発射用の軸の他に、メニュー操作でキャンセルを\n入力する特別なジョイパッド軸を追加設定します");
		contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].focus_method += new MethodListEach(ForwardMethod);
		contents[i].execute_method = new MethodListEach(MenuCancelMethod);
		menuCancelIndex = i;
		i++;


		// The save row exists only when a pad is listed. Otherwise the return row takes index 35
		// and savePadIndex keeps its default.
		if ( Common.MyAccount.padList.Count > 0 )
		{
			posX = -650;
			posY = 310;
			size = 40;
			length = 600;
			height = size * 1.4f;
			contents.Add(new Contents());
			contents[i].name = " " + Gettext.VS.Strings.T("パッド設定ファイルの保存");
			contents[i].explanation = Gettext.VS.Strings.T("パッド設定ファイルを保存します");
			// The save and return rows get only BackMethod as their focus action.
			contents[i].focus_method = new MethodListEach(BackMethod);
			contents[i].execute_method = new MethodListEach(SavePadMethod);
			contents[i].posX = posX;
			contents[i].posY = posY;
			contents[i].size = size;
			contents[i].length = length;
			contents[i].height = height;
			contents[i].PosMode = MenuButtonAlignEnum.Center;
			savePadIndex = i;
			i++;
		}

		posX = -650;
		posY = 380;
		size = 40;
		length = 600;
		height = size * 1.4f;
		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("コントローラー設定に戻る");
		contents[i].explanation = Gettext.VS.Strings.T("ジョイパッド操作軸の設定を終了します");
		contents[i].focus_method = new MethodListEach(BackMethod);
		contents[i].execute_method = new MethodListEach(ExitMethod);
		contents[i].posX = posX;
		contents[i].posY = posY;
		contents[i].size = size;
		contents[i].length = length;
		contents[i].height = height;
		contents[i].PosMode = MenuButtonAlignEnum.Center;
		exitIndex = i;
		i++;

		// Both exitMethod (run by OnGUI on cancel input) and escapeMethod lead to ExitMethod.
		set_initFocusIndex(0);
		exitMethod = new MethodListEach(ExitMethod);
		escapeMethod = new MethodListEach(ExitMethod);

		// The skin, fonts, colours, depth and fade time are copied from OptionScript once, here in
		// Start.
		menuSkin = optionScript.menuSkin;
		guiDepthContent = optionScript.guiDepthContent;
		textFont = optionScript.textFont;
		textColor = optionScript.textColor;
		buttonFont = optionScript.buttonFont;
		buttonColor = optionScript.buttonColor;
		fadeInTime = optionScript.fadeInTime;

		// Runs after every row and its execute action are in place.
		initExecuteMethodList();

		base.Start();
	}


	/// <summary>
	/// Lets another component run this menu's OnGUI directly.
	/// </summary>
	public void CallOnGUI()
	{
		OnGUI();
	}


	/// <summary>
	/// Resets the initial focus to the first row and saves settings before the base deactivation;
	/// SettingAxisMethod sets focusIndex again after calling this.
	/// </summary>
	public void Deactivate()
	{
		set_initFocusIndex(0);
		SaveLoad.Save();
		base.Deactivate();
	}


	void OnGUI()
	{
		int i;


		// MenuJoyPadButtonクラスと変数のやり取りをする
		MenuJoyPadButton menuJoyPadButton = base.GetComponent<MenuJoyPadButton>();

		// MenuJoyPadButton holds the same saved-file state. When its flag differs from this one,
		// its values win and this menu adopts its file name and config index.
		if ( menuJoyPadButton.isSaved != isSaved )
		{
			isSaved = menuJoyPadButton.isSaved;
			fileName = menuJoyPadButton.fileName;
			savedConfig = menuJoyPadButton.savedConfig;
		}

		if ( isSaved )
		{
			// A recorded save applies only to the config it was taken from. After usingConfig
			// changes, both components drop the file name and record the new config.
			if ( savedConfig != Common.MyAccount.usingConfig )
			{
				isSaved = false;
				fileName = string.Empty;
				savedConfig = Common.MyAccount.usingConfig;
				menuJoyPadButton.isSaved = isSaved;
				menuJoyPadButton.fileName = fileName;
				menuJoyPadButton.savedConfig = savedConfig;
			}
		}


		if ( Common.MyAccount.padList.Count > 0 )
		{
			if ( isSaved == true )
			{
				// After a save, the row shows the file name and does nothing when chosen. It stays
				// that way until isSaved is cleared, which restores SavePadMethod.
				contents[savePadIndex].name = " " + fileName + ".xml";
				contents[savePadIndex].explanation = Gettext.VS.Strings.T("パッド設定ファイルを")+"\n"+fileName + Gettext.VS.Strings.T(".xmlに保存しました");
				contents[savePadIndex].execute_method = new MethodListEach(Common.NullMethod);
			}
			else
			{
				contents[savePadIndex].name = " " + Gettext.VS.Strings.T("パッド設定ファイルの保存");
				contents[savePadIndex].explanation = Gettext.VS.Strings.T("パッド設定ファイルを保存します");
				contents[savePadIndex].execute_method = new MethodListEach(SavePadMethod);
			}
		}


		// The groups are rebuilt on each call: A takes rows 0–1, B rows 2–34, and C the rest (save
		// and return rows).
		contentsA.Clear();
		contentsB.Clear();
		contentsC.Clear();

		for ( i=0; i<contentsAnum; i++ )
		{
			contentsA.Add( contents[i] );
		}
		for ( i=contentsAnum; i<contentsBnum+contentsAnum; i++ )
		{
			contentsB.Add( contents[i] );
		}
		for ( i=contentsBnum+contentsAnum; i<contentsBnum+contentsCnum+contentsAnum; i++ )
		{
			contentsC.Add( contents[i] );
		}


		// ---------------ここからGUI---------------
		if ( is_shown )
		{
			GUI.skin = menuSkin;
			// Fade-in: alpha = 1 - clamp01((fadeInTime - t) / fadeInTime). With fadeInTime 1 and
			// 0.25 s since level load, alpha is 0.25; once fadeInTime has passed it stays 1.
			GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);
			GUI.skin.label.normal.textColor = textColor;
			GUI.skin.button.normal.textColor = buttonColor;
			GUI.skin.button.hover.textColor = buttonColor;
			GUI.skin.button.active.textColor = buttonColor;
			GUI.skin.button.focused.textColor = buttonColor;
			GUI.skin.label.font = textFont;
			GUI.skin.button.font = buttonFont;
			GUI.skin.button.alignment = TextAnchor.MiddleLeft;
			// Slider sizes scale from a 1080-pixel-high reference; at 720 pixels the height is
			// (int)(24 * 720 / 1080) = 16.
			GUI.skin.horizontalSlider.fixedHeight = (float)((int)(24f * Screen.height / 1080f));
			GUI.skin.horizontalSliderThumb.overflow.top = (int)(6f * Screen.height / 1080f);
			GUI.skin.horizontalSliderThumb.overflow.bottom = (int)(6f * Screen.height / 1080f);
			GUI.skin.horizontalSliderThumb.fixedHeight = (float)((int)(24f * Screen.height / 1080f));
			GUI.skin.horizontalSliderThumb.fixedWidth = (float)((int)(80f * Screen.height / 1080f));

            // スティック感度
			GUI.Label(Common.RectCenter(sliderPositionX - 95, sliderPositionY - 5, 100, sliderHeight), Gettext.VS.Strings.T("Min"));
			// The slider draws the stored sensitivity and returns the value, which may have been
			// dragged.
			float num = 
				GUI.HorizontalSlider(Common.RectCenter(sliderPositionX, sliderPositionY + 0.25f * sliderHeight, sliderLength, sliderHeight), 
			     	Common.MyAccount.keyConfig[ Common.MyAccount.usingConfig ].padAxisSensitivity, 0f, 1f);
			GUI.Label(Common.RectCenter(sliderPositionX + sliderLength - 10, sliderPositionY - 5, 100, sliderHeight), Gettext.VS.Strings.T("Max"));

			// Values are snapped to steps of 0.02 before comparing: a drag to 0.437 gives
			// round(21.85) = 22, so 0.44, shown as 44. Only a changed snapped value clears the
			// saved-file state on both components, so merely drawing the slider does not.
			if ( 
					Common.MyAccount.keyConfig[ Common.MyAccount.usingConfig ].padAxisSensitivity 
						!= Mathf.Clamp( Mathf.Round(num * 50) / 50, 0f, 1f ) 
				)
			{
				isSaved = false;
				fileName = string.Empty;
				savedConfig = Common.MyAccount.usingConfig;
				menuJoyPadButton.isSaved = isSaved;
				menuJoyPadButton.fileName = fileName;
				menuJoyPadButton.savedConfig = savedConfig;
			}
			
			// The snapped value is written back on every call; when nothing moved, this is the
			// same value.
			Common.MyAccount.keyConfig[ Common.MyAccount.usingConfig ].padAxisSensitivity = Mathf.Clamp( Mathf.Round(num * 50) / 50, 0f, 1f );
			GUI.skin.button.alignment = TextAnchor.MiddleCenter;
			// Shown as a whole number from 0 to 100.
			GUI.Label(Common.RectCenter(-280, -350, 150, 56), (Common.MyAccount.keyConfig[ Common.MyAccount.usingConfig ].padAxisSensitivity * 100f).ToString("F0") );

            GUI.skin.button.alignment = TextAnchor.MiddleLeft;


    		// 不感帯
			GUI.Label(Common.RectCenter(sliderPositionX - 95, sliderPositionY - 5 + 63, 100, sliderHeight), Gettext.VS.Strings.T("Min"));
			// Dead zone ranges over 0–0.5 in steps of 0.01: a drag to 0.126 gives round(12.6) =
			// 13, so 0.13, which is shown as 13%.
			float num2 = 
				GUI.HorizontalSlider(Common.RectCenter(sliderPositionX, sliderPositionY + 0.25f * sliderHeight + 63, sliderLength, sliderHeight), 
			     	Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisDeadZone, 0f, 0.5f);
			GUI.Label(Common.RectCenter(sliderPositionX + sliderLength - 10, sliderPositionY - 5 + 63, 100, sliderHeight), Gettext.VS.Strings.T("Max"));


			if ( 
			    	Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisDeadZone != Mathf.Clamp( Mathf.Round(num2 * 100) / 100, 0f, 0.5f )  )
			{
				isSaved = false;
				fileName = string.Empty;
				savedConfig = Common.MyAccount.usingConfig;
				menuJoyPadButton.isSaved = isSaved;
				menuJoyPadButton.fileName = fileName;
				menuJoyPadButton.savedConfig = savedConfig;
			}


			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisDeadZone = Mathf.Clamp( Mathf.Round(num2 * 100) / 100, 0f, 0.5f );
			GUI.skin.button.alignment = TextAnchor.MiddleCenter;
			GUI.Label(Common.RectCenter(-280, -287, 150, 56), (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisDeadZone * 100f).ToString("F0") + Gettext.VS.Strings.T("%") );

			GUI.skin.button.alignment = TextAnchor.MiddleLeft;
		}


		// Contents本体
		if ( is_shown )
		{
			// 設定値設定用
			for ( i=0; i<contentsD.Count; i++ )
			{
				// All labels are reset before being filled from the bindings of the config in use.
				contentsD[i].name = "----------";
			}

			// ジョイスティック割り当て
			contentsD[pitchUpIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.pitchUp);
			contentsD[pitchDownIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.pitchDown);
			contentsD[rollLeftIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.rollLeft);
			contentsD[rollRightIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.rollRight);
			contentsD[throttleUpIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.throttleUp);
			contentsD[throttleDownIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.throttleDown);
			contentsD[yawLeftIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.yawLeft);
			contentsD[yawRightIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.yawRight);

			contentsD[cameraUpIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.cameraUp);
			contentsD[cameraDownIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.cameraDown);
			contentsD[cameraLeftIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.cameraLeft);
			contentsD[cameraRightIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.cameraRight);

			contentsD[menuUpIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuUp);
			contentsD[menuDownIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuDown);
			contentsD[menuLeftIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuLeft);
			contentsD[menuRightIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuRight);

			contentsD[menuSubUpIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuSubUp);
			contentsD[menuSubDownIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuSubDown);
			contentsD[menuSubLeftIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuSubLeft);
			contentsD[menuSubRightIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuSubRight);

			contentsD[missileIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.missile);
			contentsD[gunIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.gun);
			contentsD[targetIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.target);
			contentsD[targetReverseIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.targetReverse);
			contentsD[weaponIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.weapon);
			contentsD[radarIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.radar);
			contentsD[pauseIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.pause);
			contentsD[flareIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.flare);
			contentsD[limiterIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.limiter);
			contentsD[viewModeIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.viewMode);
			contentsD[hudModeIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.hudMode);
			contentsD[menuSelectIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuSelect);
			contentsD[menuCancelIndex - contentsA.Count].name = Controller.GetAxisToString(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuCancel);


			GUI.depth = guiDepthContent;


			// Contents
			int selectCount = -1;
			int selectCountD = -1;
			int selectCountX = -1;


            // The global focusIndex is split into one local index per group, for example 5 becomes
            // focusIndexB 3 and 35 becomes focusIndexC 0. Only one of the three becomes
            // non-negative, so only that group draws a focused row.
            int focusIndexA = -1;
            int focusIndexB = -1;
            int focusIndexC = -1;
            if ( focusIndex < contentsA.Count ) 
            {
                focusIndexA = focusIndex;
            } 
            else if ( focusIndex >= contentsA.Count && focusIndex < contentsB.Count + contentsA.Count ) 
            {
                focusIndexB = focusIndex - contentsA.Count;
            } 
            else if ( focusIndex >= contentsB.Count + contentsA.Count && focusIndex < contentsA.Count + contentsB.Count + contentsC.Count ) 
            {
                focusIndexC = focusIndex - contentsB.Count - contentsA.Count;
            }


			selectCountD = GUIMenuButtonListNewEach(contentsA, focusIndexA, true, false);
			// Each group's hover result is stored right after its draw and combined further down
			// into one contents index.
			int temp1 = menuButtonMouseHoverIndex;

			// Bに対してフォーカスがあったらそこが見えるようにheadIndexを進める
			if ( focusIndexB >= 0 )
			{
				// Keeps the focused axis row inside the window. With viewNum 9 and headIndex 0,
				// focusIndexB 10 sets headIndex to 10 - 9 + 1 = 2 (rows 2–10); later, focusIndexB
				// 1 sets it back to 1.
				if ( contentsB.Count > viewNum )
	        	{
					if ( focusIndexB < headIndex )
					{
						headIndex = focusIndexB;
					}
					else if ( focusIndexB >= headIndex + viewNum )
					{
						headIndex = focusIndexB - viewNum + 1;
					}
				}
			}


            // Layout of the axis group; each row is buttonSize * 1.4 = 49 units tall.
            buttonPos = new Vector2(-650, -172);
			buttonSize = 35;
			buttonLength = 1120;
			buttonAlign = MenuButtonAlignEnum.Left;


			float screenMagRate = Screen.height / 1080f;
			GUI.skin.verticalScrollbar.fixedWidth = 24f * screenMagRate;
			GUI.skin.verticalScrollbarThumb.fixedWidth = 24f * screenMagRate;


			// headIndexを参照してスクロール
			scrollViewVector.y = buttonSize * 1.4f * contentsB.Count * screenMagRate 
				* Mathf.Clamp((float)headIndex / contentsB.Count, 0.0f, 1.0f);

			// The viewport holds viewNum rows (floor(49) * 9 + 5 = 446 units high), while the
			// content rect is as tall as all 33 rows scaled to the screen.
			scrollViewVector = 
				GUI.BeginScrollView(
					Common.RectCenter(buttonPos.x, buttonPos.y, buttonLength + 45, Mathf.FloorToInt(buttonSize * 1.4f) * viewNum + 5), 
					scrollViewVector, 
					new Rect(0, 0, buttonLength * screenMagRate, buttonSize * 1.4f * contentsB.Count * screenMagRate));


			// Buttons are drawn at Vector2.zero inside the scroll view, so rows are positioned
			// relative to the scrolled content.
			selectCountX = GUIMenuButtonListNew(contentsB, 
			                                    focusIndexB, 
			                                    buttonAlign, 
				                                Vector2.zero,
			                                    buttonSize, buttonLength, true, false);
			// 左揃え
			GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			// コンテンツにラベルをつける
			for ( i=0; i<contentsD.Count; i++ )
			{
				// Labels use the same row grid as the buttons, at x 350 and row i at i * 49 plus
				// its margine, so each binding scrolls alongside its row.
				contentsD[i].PosMode = MenuButtonAlignEnum.Left;
				contentsD[i].posX = 350;
				contentsD[i].posY = buttonSize * 1.4f * i + contentsD[i].margine;
				contentsD[i].length = 800;
				contentsD[i].height = buttonSize*1.4f;
				contentsD[i].size = 25;
			}
			GUIMenuLabelListEach(contentsD);


			GUI.EndScrollView();


			int temp2 = menuButtonMouseHoverIndex;


            // Reads back mouse-driven scrolling in whole rows. At 1080 pixels, y = 120 gives 120 /
            // 1617 * 33 ≈ 2.45, so headIndex becomes 2 and y snaps back to 98.
            if ( is_activated )
            {
                float scrollValue = scrollViewVector.y 
                    / (buttonSize * 1.4f * contentsB.Count * screenMagRate);
                headIndex = 
                    (int)Mathf.Round(scrollValue * contentsB.Count);

                scrollViewVector.y = buttonSize * 1.4f * contentsB.Count * screenMagRate 
                    * Mathf.Clamp((float)headIndex / contentsB.Count, 0.0f, 1.0f);


                // This block applies only when focusIndexB is at least contentsA.Count. If that
                // row lies above the window, focus moves to the window's first row; if it lies
                // below, focus moves to the last visible row. With headIndex 5, focusIndexB 3
                // gives focusIndex 7, and focusIndexB 20 gives 5 + 2 + 8 = 15.
                if( focusIndexB >= contentsA.Count )
                {
                    if ( focusIndexB >= contentsA.Count && focusIndexB < headIndex  )
                    {
                        focusIndex = headIndex 
                            + contentsA.Count;
                    }
                    else if ( focusIndexB >= contentsA.Count && focusIndexB >= headIndex + viewNum )
                    {
                        focusIndex = headIndex 
                            + contentsA.Count + viewNum - 1;
                    }
                }

            }


			selectCount = GUIMenuButtonListNewEach(contentsC, focusIndexC, true, false);
			int temp3 = menuButtonMouseHoverIndex;


            // Clicks are taken in the order A, B, C and turned into contents indices: a B result
            // adds 2 (selectCountX 4 becomes 6), and a C result adds 35.
            selectedIndex = -1;
			if ( selectCountD >= 0 ) 
			{
                selectedIndex = selectCountD;
			} 
			else if ( selectCountX >= 0 ) 
			{
                selectedIndex = selectCountX + contentsA.Count;
			}
            else if ( selectCount >= 0 ) 
			{
                selectedIndex = selectCount + contentsB.Count + contentsA.Count;
			}


        	// Hover results are combined the same way as clicks, with the same offsets.
        	menuButtonMouseHoverIndex = -1;

	        if ( temp1 >= 0 ) 
	        {
	        	menuButtonMouseHoverIndex = temp1;
			} 
	        else if ( temp2 >= 0 ) 
	        {
	        	menuButtonMouseHoverIndex = temp2 + contentsA.Count;
			} 
	        else if ( temp3 >= 0 ) 
	        {
	        	menuButtonMouseHoverIndex = temp3 + contentsB.Count + contentsA.Count;
			}


	        // Any right-button activity this frame drops the click selection.
	        if ( Input.GetMouseButton(1) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonUp(1) )
	        {
	        	selectedIndex = -1;
	        }


			// The keyboard path runs only when nothing was clicked and keyWait has run down.
			if ( selectedIndex < 0 && keyWait <= 0f ) 
			{

				if ( is_activated ) 
				{

					if ( Controller.MenuDownKey() ) 
					{
						SystemManager.PlaySelectSE();

						focusIndex++;

						// Moving down wraps from the return row to row 0. Entering the first axis
						// row resets headIndex, so the window starts at the top.
						if ( focusIndex >= contents.Count ) 
						{
							focusIndex = 0;
						}
						if ( focusIndex == contentsA.Count ) 
						{
							headIndex = 0;
						}

					    Common.contents_explanation = contents[focusIndex].explanation;
						
						keyWait = Common.keyWaitDefaultTime;

					} 
					else if ( Controller.MenuUpKey() ) 
					{
						SystemManager.PlaySelectSE();

						focusIndex--;

						if ( focusIndex < 0 ) 
						{
							// Moving up from row 0 wraps to the return row.
							focusIndex = contents.Count - 1;
						}
						// Landing on the last axis row, as when moving up from the bottom group,
						// sets headIndex to 33 - 9 = 24, so the window shows the final nine rows.
						if ( focusIndex == contentsA.Count + contentsB.Count - 1 ) 
						{
							headIndex = contentsB.Count - viewNum;
						}

					    Common.contents_explanation = contents[focusIndex].explanation;

						keyWait = Common.keyWaitDefaultTime;
					}

					// Cancel input runs exitMethod, which Start set to ExitMethod.
					if ( tempInputCancel == true ) 
					{
						tempInputCancel = false;

						keyWait = Common.keyWaitDefaultTime;

						exitMethod();
					}


					// 範囲外のコンテンツは選択・実行できないようにする
					if ( 0 <= focusIndex && focusIndex < contents.Count ) 
					{
						i = focusIndex;


						// OK runs the focused row's execute action. Otherwise its focus action
						// runs, which for axis rows is BackMethod followed by ForwardMethod.
						if ( tempInputOK == true ) 
						{
							tempInputOK = false;

							keyWait = Common.keyWaitDefaultTime;

							contents[i].execute_method();

						} 
						else 
						{
							contents[i].focus_method();
						}
						
					}

				}

				// While waiting, the menu activates itself and uses the longer waiting-time key
				// wait.
				if ( is_waiting ) 
				{
					Activate();

					keyWait = Common.keyWaitForWaitingTime;
				}

			} 
			else if ( 0 <= selectedIndex && selectedIndex < contents.Count ) 
			{

 				// The click path sets the key wait and moves focus to the clicked row before
 				// running it.
 				keyWait = Common.keyWaitDefaultTime;

				i = selectedIndex;
				focusIndex = selectedIndex;

				// このメソッドの実行後ウェイトキーを挿入しないと
				// Deactivateの実行などで前後関係がぐちゃぐちゃになって
				// 見た目がおかしくなる
				selectedIndex = -1;
				contents[i].execute_method();

			}


	        // Hover takes focus only after the mouse has actually moved. Clearing isMouseMoved and
	        // recording the position keeps a still pointer from pulling focus back while keys move
	        // it.
	        if ( menuButtonMouseHoverIndex >= 0 && menuButtonMouseHoverIndex != focusIndex && this.isMouseMoved == true && this.is_activated == true ) 
	        {
					focusIndex = menuButtonMouseHoverIndex;

					isMouseMoved = false;

					mousePosition = Input.mousePosition;
					prevMousePosition = mousePosition;
			}
			
		} // メニューの表示
		
		
		
		
		 // Contents説明
		if ( is_shown )
		{
		    // Updates the explanation text only while the menu is shown.
		    Common.MenuUpdateExplanation();
		}
    }



	// Update is called once per frame
    protected void Update ()
    {
        // Frames elapsed since the start of the current step period.
        int count = Time.frameCount - triggerFrame;
		if ( count > sliderControlDuration )
		{
	    	// Hold
	    	if (focusIndex == sensitivityIndex)
		    {
				// Both handlers run and each checks its own key, so holding one key steps its
				// value once per period.
				SensitivityBackMethod();
				SensitivitySideMoveMethod();
		    }
	    	if (focusIndex == deadZoneIndex)
	    	{
				deadZoneBackMethod();
				deadZoneForwardMethod();
	        }

			// Advancing by the period, rather than setting to the current frame, keeps a steady
			// cadence: with period 3 and triggerFrame 100, a step at frame 104 sets triggerFrame
			// to 103, and the next step comes at 107.
			triggerFrame += sliderControlDuration;
		}


        base.Update();
    }



    void SensitivityBackMethod()
    {
        if ( this.is_activated )
        {
			if (Controller.MenuLeftKey())
            {
				// Lowers sensitivity by one 0.02 step, snapped and clamped to 0–1. At 0, temp
				// -0.02 clamps back to 0, so the value is unchanged and the saved state is kept.
				float temp = Common.MyAccount.keyConfig[ Common.MyAccount.usingConfig ].padAxisSensitivity - 0.02f;
			
				if ( 
						Common.MyAccount.keyConfig[ Common.MyAccount.usingConfig ].padAxisSensitivity 
							!= Mathf.Clamp( Mathf.Round(temp * 50) / 50, 0f, 1f ) 
					)
				{

					// The saved-file state is cleared on both components only when the snapped
					// value actually changes.
					MenuJoyPadButton menuJoyPadButton = base.GetComponent<MenuJoyPadButton>();

					isSaved = false;
					fileName = string.Empty;
					savedConfig = Common.MyAccount.usingConfig;
					menuJoyPadButton.isSaved = isSaved;
					menuJoyPadButton.fileName = fileName;
					menuJoyPadButton.savedConfig = savedConfig;
				}
				
				Common.MyAccount.keyConfig[ Common.MyAccount.usingConfig ].padAxisSensitivity 
					= Mathf.Clamp( Mathf.Round(temp * 50) / 50, 0f, 1f );
            }

        }
    }

    void SensitivitySideMoveMethod()
    {
        if ( this.is_activated )
        {
			if (Controller.MenuRightKey())
            {
				// Raises sensitivity by one 0.02 step. At 1, temp 1.02 rounds to 1.02 and clamps
				// back to 1, so nothing changes and the saved state is kept.
				float temp = Common.MyAccount.keyConfig[ Common.MyAccount.usingConfig ].padAxisSensitivity + 0.02f;
			
				if ( 
						Common.MyAccount.keyConfig[ Common.MyAccount.usingConfig ].padAxisSensitivity 
							!= Mathf.Clamp( Mathf.Round(temp * 50) / 50, 0f, 1f ) 
					)
				{

					MenuJoyPadButton menuJoyPadButton = base.GetComponent<MenuJoyPadButton>();

					isSaved = false;
					fileName = string.Empty;
					savedConfig = Common.MyAccount.usingConfig;
					menuJoyPadButton.isSaved = isSaved;
					menuJoyPadButton.fileName = fileName;
					menuJoyPadButton.savedConfig = savedConfig;
				}
				
				Common.MyAccount.keyConfig[ Common.MyAccount.usingConfig ].padAxisSensitivity 
					= Mathf.Clamp( Mathf.Round(temp * 50) / 50, 0f, 1f );
            }

        }
    }


    void deadZoneBackMethod()
    {
        if ( this.is_activated && Controller.MenuLeftKey() )
        {
				// Lowers the dead zone by one 0.01 step, snapped and clamped to 0–0.5. At 0 the
				// value and the saved state stay as they are.
				float temp = Common.MyAccount.keyConfig[ Common.MyAccount.usingConfig ].padAxisDeadZone - 0.01f;


				if ( 
				     Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisDeadZone != Mathf.Clamp( Mathf.Round(temp * 100) / 100, 0f, 0.5f ) )
				{
					MenuJoyPadButton menuJoyPadButton = base.GetComponent<MenuJoyPadButton>();

					isSaved = false;
					fileName = string.Empty;
					savedConfig = Common.MyAccount.usingConfig;
					menuJoyPadButton.isSaved = isSaved;
					menuJoyPadButton.fileName = fileName;
					menuJoyPadButton.savedConfig = savedConfig;
				}


				Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisDeadZone = Mathf.Clamp( Mathf.Round(temp * 100) / 100, 0f, 0.5f );
		    }
    }
    
    void deadZoneForwardMethod()
    {
        if ( this.is_activated && Controller.MenuRightKey() )
        {
			// Raises the dead zone by one 0.01 step. At 0.5 the clamp holds it there and the saved
			// state is kept.
			float temp = Common.MyAccount.keyConfig[ Common.MyAccount.usingConfig ].padAxisDeadZone + 0.01f;

				if ( 
				    	Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisDeadZone != Mathf.Clamp( Mathf.Round(temp * 100) / 100, 0f, 0.5f )
			      	)
				{
					MenuJoyPadButton menuJoyPadButton = base.GetComponent<MenuJoyPadButton>();

					isSaved = false;
					fileName = string.Empty;
					savedConfig = Common.MyAccount.usingConfig;
					menuJoyPadButton.isSaved = isSaved;
					menuJoyPadButton.fileName = fileName;
					menuJoyPadButton.savedConfig = savedConfig;
				}

     
				Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisDeadZone = Mathf.Clamp( Mathf.Round(temp * 100) / 100, 0f, 0.5f );
			}

    }


	// ボタン用メソッド
	void SettingAxisMethod (int index, string axisName)
	{
		// Saves, then deactivates this menu before opening the submenu, so only the submenu reacts
		// to input while a binding is captured.
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		Deactivate();
		// Set after Deactivate, which resets the initial focus to row 0, so focus stays on the row
		// being edited.
		focusIndex = index;
		// The row's execute action is replaced, not appended: the next execute of this row closes
		// and hides the submenu, plays the cancel sound and reactivates this menu instead of
		// opening the submenu again.
		contents[index].execute_method = new MethodListEach(menuSettingAxis.Deactivate);
			contents[index].execute_method += new MethodListEach(menuSettingAxis.Hide);
			contents[index].execute_method += new MethodListEach(SystemManager.PlayCancelSE);
			contents[index].execute_method += new MethodListEach(Activate);
		// The submenu receives the axis name chosen by the calling handler, such as "PitchUp".
		menuSettingAxis.axisName = axisName;
		menuSettingAxis.set_initFocusIndex(0);
		menuSettingAxis.Activate();
		menuSettingAxis.Show();
		// Gives the submenu a full key wait before it reads input.
		menuSettingAxis.keyWait = Common.keyWaitDefaultTime;
	}


	void SavePadMethod ()
	{
		// The name is a twelve-digit timestamp (two-digit year, then month, day, hour, minute and
		// second) followed by "_PadConfig", so two saves within the same second share one file
		// name.
		fileName = System.DateTime.Now.ToString("yyMMddHHmmss") + "_PadConfig";


		// If the write throws, the cancel sound plays, the name is cleared and the method returns
		// without marking anything as saved.
		try
		{
			SaveLoad.SavePadConfig(Common.MyAccount.usingConfig, "Save/" + fileName + ".xml");
			
		}
		catch
		{
			
			SystemManager.PlayCancelSE();
			
			keyWait = Common.keyWaitDefaultTime;
			
			fileName = string.Empty;
			
			return;
		}
		
		// On success both components record the file name and the config it belongs to; OnGUI then
		// relabels the save row with that name.
		SystemManager.PlayDecisionSE();
		
		isSaved = true;
		savedConfig = Common.MyAccount.usingConfig;

		MenuJoyPadButton menuJoyPadButton = base.GetComponent<MenuJoyPadButton>();

		menuJoyPadButton.isSaved = isSaved;
		menuJoyPadButton.fileName = fileName;
		menuJoyPadButton.savedConfig = savedConfig;
		
		
		keyWait = Common.keyWaitDefaultTime;
	}


	void PitchUpMethod ()
	{
		// Each row handler from here down passes its row index and an axis name to
		// SettingAxisMethod, which hands the name to MenuSettingAxis.axisName.
		SettingAxisMethod(pitchUpIndex, "PitchUp");
	}

	void PitchDownMethod ()
	{
		SettingAxisMethod(pitchDownIndex, "PitchDown");
	}

	void RollLeftMethod ()
	{
		SettingAxisMethod(rollLeftIndex, "RollLeft");
	}

	void RollRightMethod ()
	{
		SettingAxisMethod(rollRightIndex, "RollRight");
	}

	void ThrottleUpMethod ()
	{
		SettingAxisMethod(throttleUpIndex, "ThrottleUp");
	}

	void ThrottleDownMethod ()
	{
		SettingAxisMethod(throttleDownIndex, "ThrottleDown");
	}

	void YawLeftMethod ()
	{
		SettingAxisMethod(yawLeftIndex, "YawLeft");
	}

	void YawRightMethod ()
	{
		SettingAxisMethod(yawRightIndex, "YawRight");
	}

	void CameraUpMethod ()
	{
		SettingAxisMethod(cameraUpIndex, "CameraUp");
	}

	void CameraDownMethod ()
	{
		SettingAxisMethod(cameraDownIndex, "CameraDown");
	}

	void CameraLeftMethod ()
	{
		SettingAxisMethod(cameraLeftIndex, "CameraLeft");
	}

	void CameraRightMethod ()
	{
		SettingAxisMethod(cameraRightIndex, "CameraRight");
	}

	void MenuUpMethod ()
	{
		SettingAxisMethod(menuUpIndex, "MenuUp");
	}

	void MenuDownMethod ()
	{
		SettingAxisMethod(menuDownIndex, "MenuDown");
	}

	void MenuLeftMethod ()
	{
		SettingAxisMethod(menuLeftIndex, "MenuLeft");
	}

	void MenuRightMethod ()
	{
		SettingAxisMethod(menuRightIndex, "MenuRight");
	}

	void MenuSubUpMethod ()
	{
		SettingAxisMethod(menuSubUpIndex, "MenuSubUp");
	}

	void MenuSubDownMethod ()
	{
		SettingAxisMethod(menuSubDownIndex, "MenuSubDown");
	}

	void MenuSubLeftMethod ()
	{
		SettingAxisMethod(menuSubLeftIndex, "MenuSubLeft");
	}

	void MenuSubRightMethod ()
	{
		SettingAxisMethod(menuSubRightIndex, "MenuSubRight");
	}

	void MissileMethod ()
	{
		SettingAxisMethod(missileIndex, "Missile");
	}

	void GunMethod ()
	{
		SettingAxisMethod(gunIndex, "Gun");
	}

	void TargetMethod ()
	{
		SettingAxisMethod(targetIndex, "Target");
	}

	void TargetReverseMethod ()
	{
		SettingAxisMethod(targetReverseIndex, "TargetReverse");
	}

	void WeaponMethod ()
	{
		SettingAxisMethod(weaponIndex, "Weapon");
	}

	void RadarMethod ()
	{
		SettingAxisMethod(radarIndex, "Radar");
	}

	void PauseMethod ()
	{
		SettingAxisMethod(pauseIndex, "Pause");
	}

	void FlareMethod ()
	{
		SettingAxisMethod(flareIndex, "Flare");
	}

	void LimiterMethod ()
	{
		SettingAxisMethod(limiterIndex, "Limiter");
	}

	void ViewModeMethod ()
	{
		SettingAxisMethod(viewModeIndex, "ViewMode");
	}

	void HudModeMethod ()
	{
		SettingAxisMethod(hudModeIndex, "HudMode");
	}

	void MenuSelectMethod ()
	{
		SettingAxisMethod(menuSelectIndex, "MenuSelect");
	}

	void MenuCancelMethod ()
	{
		SettingAxisMethod(menuCancelIndex, "MenuCancel");
	}


	
	
	
	// 終了
	void ExitMethod ()
	{
		// Saves, then closes this menu and the axis submenu before reopening the controller
		// settings menu and its list for the config in use.
		SaveLoad.Save();
		
		SystemManager.PlayCancelSE();
		
		Deactivate();
		Hide();
		
		menuSettingAxis.Deactivate();
		menuSettingAxis.Hide();
		
		menuControllerSettings.Activate();
		menuControllerSettings.Show();
		menuControllerSettingsList.Show();
		// Reopens the key configuration view for usingConfig; the method's name marks it as the
		// variant without a sound effect, since the cancel sound already played above.
		menuControllerSettings.keyConfigMethodWithoutSE(Common.MyAccount.usingConfig);
		
		MenuKeyConfig menuKeyConfig = base.GetComponent<MenuKeyConfig>();
		
		// Sets MenuKeyConfig's initial focus to its menuJoyPadAxisIndex entry.
		menuKeyConfig.set_initFocusIndex(menuKeyConfig.menuJoyPadAxisIndex);
	}
}
