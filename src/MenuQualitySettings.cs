/*
 * Runs the effect-quality menu: a column of buttons for anti-aliasing, the bulk preset, five
 * individual effect toggles, a post-effect row that exists only when Application.HasProLicense()
 * is true, and a return row. Awake attaches every sub-menu and the value column
 * (MenuQualitySettingsList) to this same GameObject. Start then builds the rows, records each
 * row's position in the *Index fields and copies its styling from OptionScript. Choosing a row
 * saves, deactivates this menu, closes the other sub-menus and opens the chosen one, rewiring that
 * row so that running it again closes the sub-menu. The value column reads contents and focusIndex
 * from this component every frame, so the row order here must match the order of its labels.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// クオリティ画面
/// </summary>
public class MenuQualitySettings : MenuButtonListScript
{
	//MBS---------------------------------
	//メニューに使用するスキン
	public GUISkin menuSkin;

	//テキストフォント
	public Font textFont;
	//テキスト文字色
	public Color textColor;

	//ボタンフォント
	public Font buttonFont;
	//ボタン文字色
	public Color buttonColor;
	//MBS---------------------------------

	//以下、親からの参照
	//オプションズクラス
	public OptionScript optionScript;
	//以下、関数へのリンク
	public MenuAntiAliasing menuAntiAliasing;
	/// <summary>
	/// These references, like menuAntiAliasing above, are overwritten in Awake with newly added
	/// components, so anything assigned in the Inspector is replaced.
	/// </summary>
	public MenuPostEffect menuPostEffect;
	public MenuQualityTotalSettings menuQualityTotalSettings;
	public MenuWaterReflection menuWaterReflection;
	public MenuMissileSmoke menuMissileSmoke;
	public MenuRealTimeShadow menuRealTimeShadow;
	public MenuRealTimeLight menuRealTimeLight;
	public MenuCloudSettings menuCloudSettings;
	public MenuQualitySettingsList menuQualitySettingsList;

	//以下、目次
	public int antiAliasingIndex;
	/// <summary>
	/// Row positions in contents, filled in Start as each row is added. The first seven are 0 to 6;
	/// exitIndex is 8 with a Pro licence or 7 without. postEffectIndex is only assigned in the Pro
	/// branch.
	/// </summary>
	public int postEffectIndex;
	public int qualityTotalSettingsIndex;
	public int waterReflectionIndex;
	public int missileSmokeIndex;
	public int realTimeShadowIndex;
	public int realTimeLightIndex;
	public int cloudSettingsIndex;
	public int exitIndex;

	public MenuQualitySettings()
	{
	}

	/// <summary>
	/// 起動時
	/// </summary>
	void Awake()
	{
		//コンポーネントの追加
		menuAntiAliasing = gameObject.AddComponent<MenuAntiAliasing>();
		// Awake runs before Start on this object, so these components already exist when Start
		// here and in MenuQualityTotalSettings look them up with GetComponent.
		menuPostEffect = gameObject.AddComponent<MenuPostEffect>();
		menuQualityTotalSettings = gameObject.AddComponent<MenuQualityTotalSettings>();
		menuWaterReflection = gameObject.AddComponent<MenuWaterReflection>();
		menuMissileSmoke = gameObject.AddComponent<MenuMissileSmoke>();
		menuRealTimeShadow = gameObject.AddComponent<MenuRealTimeShadow>();
		menuRealTimeLight = gameObject.AddComponent<MenuRealTimeLight>();
		menuCloudSettings = gameObject.AddComponent<MenuCloudSettings>();
		menuQualitySettingsList = gameObject.AddComponent<MenuQualitySettingsList>();
	}

	/// <summary>
	/// 開始時
	/// </summary>
	void Start()
	{
		buttonPos = new Vector2(-650.0f, -350.0f);
		buttonSize = 40;
		buttonLength = 460;
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;
		//リストの初期化
		if (Application.HasProLicense())
			contents = new List<Common.Contents>(9);
		else
			contents = new List<Common.Contents>(8);
		// The capacity matches the final row count: seven settings rows, the Pro-only post-effect
		// row and the return row make 9, or 8 without Pro. i holds the index of the row being
		// added, so each *Index field gets that row's position.
		int i = 0;
		contents.Add(new Common.Contents());
		// Top-level rows get a single leading space. The five effect rows below get four, which
		// indents them under the bulk-setting row whose presets write exactly those five flags.
		contents[contents.Count - 1].name = (" " + Gettext.VS.Strings.T("アンチエイリアス"));
		contents[contents.Count - 1].explanation = (Gettext.VS.Strings.T("アンチエイリアスの強さを設定します"));
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].focus_method += ForwardMethod;
		contents[contents.Count - 1].execute_method = AntiAliasingMethod;
		antiAliasingIndex = i;
		++i;
		contents.Add(new Common.Contents());
		contents[contents.Count - 1].name = (" " + Gettext.VS.Strings.T("エフェクト一括設定"));
		contents[contents.Count - 1].explanation = (Gettext.VS.Strings.T("クオリティの一括設定をします"));
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].focus_method += ForwardMethod;
		contents[contents.Count - 1].execute_method = QualityTotalSettingsMethod;
		qualityTotalSettingsIndex = i;
		++i;
		contents.Add(new Common.Contents());
		contents[contents.Count - 1].name = ("    " + Gettext.VS.Strings.T("水面反射"));
		contents[contents.Count - 1].explanation = (Gettext.VS.Strings.T("水面反射の設定をします"));
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].focus_method += ForwardMethod;
		contents[contents.Count - 1].execute_method = WaterReflectionMethod;
		waterReflectionIndex = i;
		++i;
		contents.Add(new Common.Contents());
		contents[contents.Count - 1].name = ("    " + Gettext.VS.Strings.T("ミサイル煙"));
		contents[contents.Count - 1].explanation = (Gettext.VS.Strings.T("ミサイルの噴射煙を設定します"));
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].focus_method += ForwardMethod;
		contents[contents.Count - 1].execute_method = MissileSmokeMethod;
		missileSmokeIndex = i;
		++i;
		contents.Add(new Common.Contents());
		contents[contents.Count - 1].name = ("    " + Gettext.VS.Strings.T("リアルタイムシャドウ"));
		contents[contents.Count - 1].explanation = (Gettext.VS.Strings.T("リアルタイムに影の処理を行います"));
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].focus_method += ForwardMethod;
		contents[contents.Count - 1].execute_method = RealTimeShadowMethod;
		realTimeShadowIndex = i;
		++i;
		contents.Add(new Common.Contents());
		contents[contents.Count - 1].name = ("    " + Gettext.VS.Strings.T("リアルタイム光源処理"));
		contents[contents.Count - 1].explanation = (Gettext.VS.Strings.T("リアルタイムに複数の光源処理を行います"));
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].focus_method += ForwardMethod;
		contents[contents.Count - 1].execute_method = RealTimeLightMethod;
		realTimeLightIndex = i;
		++i;
		contents.Add(new Common.Contents());
		contents[contents.Count - 1].name = ("    " + Gettext.VS.Strings.T("雲"));
		contents[contents.Count - 1].explanation = (Gettext.VS.Strings.T("雲の設定をします"));
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].focus_method += ForwardMethod;
		contents[contents.Count - 1].execute_method = CloudSettingsMethod;
		cloudSettingsIndex = i;
		++i;
		// This is the only row that depends on the licence, and it shifts exitIndex by one.
		// MenuQualitySettingsList makes the same check, so its label count stays equal to this
		// list's count minus the return row.
		if (Application.HasProLicense())
		{
			contents.Add(new Common.Contents());
			contents[contents.Count - 1].name = (" " + Gettext.VS.Strings.T("高品位エフェクト"));
			contents[contents.Count - 1].explanation = (Gettext.VS.Strings.T("高負荷なエフェクトの使用/不使用を設定します"));
			contents[contents.Count - 1].focus_method = BackMethod;
			contents[contents.Count - 1].focus_method += ForwardMethod;
			contents[contents.Count - 1].execute_method = PostEffectMethod;
			postEffectIndex = i;
			++i;
		}
		contents.Add(new Common.Contents());
		contents[contents.Count - 1].name = (" " + Gettext.VS.Strings.T("オプションズに戻る"));
		contents[contents.Count - 1].explanation = (Gettext.VS.Strings.T("エフェクト設定を終了します"));
		contents[contents.Count - 1].margine = 100;
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].execute_method = ExitMethod;
		exitIndex = i;
		++i;

		//エフェクト開始時に設定する項目のインデックスの設定
		set_initFocusIndex(0);
		
		//終了時に実行するメソッドの設定
		exitMethod = ExitMethod;
		//ESCキーで実行するメソッドの設定
		escapeMethod = ExitMethod;

		//その他設定の引き継ぎ
		optionScript = GetComponent<OptionScript>();
		// optionScript comes from the same GameObject, so OptionScript must be attached there.
		// menuSkin is the same GUISkin object, so the colour and font changes made in OnGUI apply
		// to that object for every menu that uses it.
		menuSkin = optionScript.menuSkin;
		guiDepthContent = optionScript.guiDepthContent;
		textFont = optionScript.textFont;
		textColor = optionScript.textColor;
		buttonFont = optionScript.buttonFont;
		buttonColor = optionScript.buttonColor;
		fadeInTime = optionScript.fadeInTime;

		//関数のリンクを貼る
		initExecuteMethodList();
		
		//親のスタートを実行
		base.Start();
	}

	/// <summary>
	/// GUI描画時
	/// </summary>
	void OnGUI()
	{
		// The skin is styled only while the menu is shown, but base.OnGUI runs on every pass. The
		// explanation text is updated after it, and again only while the menu is shown.
		if (is_shown)
		{
			//スキンの設定
			GUI.skin = menuSkin;
			// Alpha is 1 minus the fraction of the fade still left. With fadeInTime 2 and 0.5 s
			// since level load, (2 - 0.5) / 2 = 0.75, so alpha is 0.25. Once timeSinceLevelLoad
			// reaches fadeInTime the clamp gives 0 and the GUI is fully opaque, because the clock
			// starts at level load and not when the menu is shown.
			GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);	//フェードインさせる
			GUI.skin.label.normal.textColor = textColor;				//テキストの色
			GUI.skin.button.normal.textColor = buttonColor;				//テキストの色
			GUI.skin.button.hover.textColor = buttonColor;				//テキストの色
			GUI.skin.button.active.textColor = buttonColor;				//テキストの色
			GUI.skin.button.focused.textColor = buttonColor;			//テキストの色
			GUI.skin.label.font = textFont;								//テキストフォント
			GUI.skin.button.font = buttonFont;							//テキストフォント
			GUI.skin.button.alignment = TextAnchor.MiddleLeft;			//テキスト整列(左中央)
		}

		//親のGUIを表示
		base.OnGUI();

		if (is_shown)
		{
			//説明文章の処理
			Common.MenuUpdateExplanation();
		}
	}

	/// <summary>
	/// Hands control back to the options menu; only ExitMethod calls this.
	/// </summary>
	void OpenRecordMenu()
	{
		//Menuを開く
		optionScript.Activate();
		optionScript.Show();
	}

	/// <summary>
	/// アンチエイリアス関連の処理
	/// </summary>
	void OpenAntiAliasing()
	{
		//終了時に設定する項目の設定
		focusIndex = antiAliasingIndex;
		//設定処理の追加
		contents[antiAliasingIndex].execute_method = CloseAntiAliasing;
		// The row's delegate is replaced, not appended to. While this sub-menu is open, whatever
		// runs this row's execute_method, including the matching value-column label that copies it
		// each frame, closes the sub-menu, plays the cancel sound and calls this class's Activate.
		// That Activate reactivates both this menu and the value column. Every Open method below
		// follows the same pattern.
		contents[antiAliasingIndex].execute_method += SystemManager.PlayCancelSE;
		contents[antiAliasingIndex].execute_method += Activate;
		//メニューを開く
		menuAntiAliasing.Activate();
		menuAntiAliasing.Show();
	}
	/// <summary>
	/// Each handler calls the Close methods for every sub-menu it is not opening. Each Close method
	/// must therefore work on a sub-menu that is already inactive and hidden.
	/// </summary>
	void CloseAntiAliasing()
	{
		menuAntiAliasing.Deactivate();
		menuAntiAliasing.Hide();
	}

	/// <summary>
	/// ポストエフェクト関連の処理
	/// </summary>
	void OpenPostEffect()
	{
		//終了時に設定する項目の設定
		focusIndex = postEffectIndex;
		//設定処理の追加
		contents[postEffectIndex].execute_method = ClosePostEffect;
		contents[postEffectIndex].execute_method += SystemManager.PlayCancelSE;
		contents[postEffectIndex].execute_method += Activate;
		//メニューを開く
		menuPostEffect.Activate();
		menuPostEffect.Show();
	}
	void ClosePostEffect()
	{
		menuPostEffect.Deactivate();
		menuPostEffect.Hide();
	}

	/// <summary>
	/// クオリティ一括設定関連の処理
	/// </summary>
	void OpenQualityTotalSettings()
	{
		//終了時に設定する項目の設定
		focusIndex = qualityTotalSettingsIndex;
		//設定処理の追加
		contents[qualityTotalSettingsIndex].execute_method = CloseQualityTotalSettings;
		contents[qualityTotalSettingsIndex].execute_method += SystemManager.PlayCancelSE;
		contents[qualityTotalSettingsIndex].execute_method += Activate;
		//メニューを開く
		menuQualityTotalSettings.Activate();
		menuQualityTotalSettings.Show();
	}
	void CloseQualityTotalSettings()
	{
		menuQualityTotalSettings.Deactivate();
		menuQualityTotalSettings.Hide();
	}

	/// <summary>
	/// 水面反射関連の処理
	/// </summary>
	void OpenWaterReflection()
	{
		//終了時に設定する項目の設定
		focusIndex = waterReflectionIndex;
		//設定処理の追加
		contents[waterReflectionIndex].execute_method = CloseWaterReflection;
		contents[waterReflectionIndex].execute_method += SystemManager.PlayCancelSE;
		contents[waterReflectionIndex].execute_method += Activate;
		//メニューを開く
		menuWaterReflection.Activate();
		menuWaterReflection.Show();
	}
	/// <summary>
	/// The cast makes the call bind to MenuButtonListScript's Deactivate even if
	/// MenuWaterReflection hides it with a new method. The other Close methods call through the
	/// concrete type.
	/// </summary>
	void CloseWaterReflection()
	{
		((MenuButtonListScript)menuWaterReflection).Deactivate();
		menuWaterReflection.Hide();
	}

	/// <summary>
	/// ミサイル煙関連の処理
	/// </summary>
	void OpenMissileSmoke()
	{
		//終了時に設定する項目の設定
		focusIndex = missileSmokeIndex;
		//設定処理の追加
		contents[missileSmokeIndex].execute_method = CloseMissileSmoke;
		contents[missileSmokeIndex].execute_method += SystemManager.PlayCancelSE;
		contents[missileSmokeIndex].execute_method += Activate;
		//メニューを開く
		menuMissileSmoke.Activate();
		menuMissileSmoke.Show();
	}
	void CloseMissileSmoke()
	{
		menuMissileSmoke.Deactivate();
		menuMissileSmoke.Hide();
	}

	/// <summary>
	/// リアルタイムシャドウ関連の処理
	/// </summary>
	void OpenRealTimeShadow()
	{
		//終了時に設定する項目の設定
		focusIndex = realTimeShadowIndex;
		//設定処理の追加
		contents[realTimeShadowIndex].execute_method = CloseRealTimeShadow;
		contents[realTimeShadowIndex].execute_method += SystemManager.PlayCancelSE;
		contents[realTimeShadowIndex].execute_method += Activate;
		//メニューを開く
		menuRealTimeShadow.Activate();
		menuRealTimeShadow.Show();
	}
	void CloseRealTimeShadow()
	{
		menuRealTimeShadow.Deactivate();
		menuRealTimeShadow.Hide();
	}

	/// <summary>
	/// リアルタイム光源処理関連の処理
	/// </summary>
	void OpenRealTimeLight()
	{
		//終了時に設定する項目の設定
		focusIndex = realTimeLightIndex;
		//設定処理の追加
		contents[realTimeLightIndex].execute_method = CloseRealTimeLight;
		contents[realTimeLightIndex].execute_method += SystemManager.PlayCancelSE;
		contents[realTimeLightIndex].execute_method += Activate;
		//メニューを開く
		menuRealTimeLight.Activate();
		menuRealTimeLight.Show();
	}
	void CloseRealTimeLight()
	{
		menuRealTimeLight.Deactivate();
		menuRealTimeLight.Hide();
	}

	/// <summary>
	/// 雲関連の処理
	/// </summary>
	void OpenCloudSettings()
	{
		//終了時に設定する項目の設定
		focusIndex = cloudSettingsIndex;
		//設定処理の追加
		contents[cloudSettingsIndex].execute_method = CloseCloudSettings;
		contents[cloudSettingsIndex].execute_method += SystemManager.PlayCancelSE;
		contents[cloudSettingsIndex].execute_method += Activate;
		//メニューを開く
		menuCloudSettings.Activate();
		menuCloudSettings.Show();
	}
	void CloseCloudSettings()
	{
		menuCloudSettings.Deactivate();
		menuCloudSettings.Hide();
	}

	/// <summary>
	/// クオリティ設定リストを閉じる
	/// </summary>
	void CloseQualitySettingsList()
	{
		// This only hides the value column. Its deactivation happens through this class's
		// Deactivate.
		menuQualitySettingsList.Hide();
	}

	/// <summary>
	/// Every settings-row handler follows the same order: save, play the decision sound, deactivate
	/// this menu and the value column, close every other sub-menu, then open its own. As a result
	/// only one sub-menu is open at a time.
	/// </summary>
	void AntiAliasingMethod()
	{
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		Deactivate();
		ClosePostEffect();
		CloseQualityTotalSettings();
		CloseWaterReflection();
		CloseMissileSmoke();
		CloseRealTimeShadow();
		CloseRealTimeLight();
		CloseCloudSettings();
		OpenAntiAliasing();
	}

	/// <summary>
	/// Only the Pro-only row is assigned this handler.
	/// </summary>
	void PostEffectMethod()
	{
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		Deactivate();
		CloseAntiAliasing();
		CloseQualityTotalSettings();
		CloseWaterReflection();
		CloseMissileSmoke();
		CloseRealTimeShadow();
		CloseRealTimeLight();
		CloseCloudSettings();
		OpenPostEffect();
	}

	/// <summary>
	/// This opens MenuQualityTotalSettings, whose preset and cancel handlers reactivate and show
	/// this menu themselves.
	/// </summary>
	void QualityTotalSettingsMethod()
	{
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		Deactivate();
		CloseAntiAliasing();
		ClosePostEffect();
		CloseWaterReflection();
		CloseMissileSmoke();
		CloseRealTimeShadow();
		CloseRealTimeLight();
		CloseCloudSettings();
		OpenQualityTotalSettings();
	}

	void WaterReflectionMethod()
	{
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		Deactivate();
		CloseAntiAliasing();
		ClosePostEffect();
		CloseQualityTotalSettings();
		CloseMissileSmoke();
		CloseRealTimeShadow();
		CloseRealTimeLight();
		CloseCloudSettings();
		OpenWaterReflection();
	}

	void MissileSmokeMethod()
	{
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		Deactivate();
		CloseAntiAliasing();
		ClosePostEffect();
		CloseQualityTotalSettings();
		CloseWaterReflection();
		CloseRealTimeShadow();
		CloseRealTimeLight();
		CloseCloudSettings();
		OpenMissileSmoke();
	}

	void RealTimeShadowMethod()
	{
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		Deactivate();
		CloseAntiAliasing();
		ClosePostEffect();
		CloseQualityTotalSettings();
		CloseWaterReflection();
		CloseMissileSmoke();
		CloseRealTimeLight();
		CloseCloudSettings();
		OpenRealTimeShadow();
	}

	void RealTimeLightMethod()
	{
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		Deactivate();
		CloseAntiAliasing();
		ClosePostEffect();
		CloseQualityTotalSettings();
		CloseWaterReflection();
		CloseMissileSmoke();
		CloseRealTimeShadow();
		CloseCloudSettings();
		OpenRealTimeLight();
	}

	void CloudSettingsMethod()
	{
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		Deactivate();
		CloseAntiAliasing();
		ClosePostEffect();
		CloseQualityTotalSettings();
		CloseWaterReflection();
		CloseMissileSmoke();
		CloseRealTimeShadow();
		CloseRealTimeLight();
		OpenCloudSettings();
	}

	/// <summary>
	/// This method is private and not an override, so it replaces the inherited Activate only for
	/// calls made inside this class, including the delegates added in the Open methods.
	/// MenuQualityTotalSettings's call to menuQualitySettings.Activate() resolves to the inherited
	/// method and does not run this one.
	/// </summary>
	void Activate()
	{
		menuQualitySettingsList.Activate();
		base.Activate();
	}

	/// <summary>
	/// This also deactivates the value column and saves before the base deactivation, so every
	/// handler that calls it keeps the current settings.
	/// </summary>
	void Deactivate()
	{
		menuQualitySettingsList.Deactivate();
		SaveLoad.Save();
		base.Deactivate();
	}

	/// <summary>
	/// Start binds this to both the return row and the escape key. It hides this menu and the value
	/// column and closes all eight sub-menus, including the post-effect one, which exists even
	/// without Pro. It then reopens OptionScript's menu.
	/// </summary>
	void ExitMethod()
	{
		SaveLoad.Save();
		SystemManager.PlayCancelSE();
		Deactivate();
		Hide();
		CloseQualitySettingsList();
		CloseAntiAliasing();
		ClosePostEffect();
		CloseQualityTotalSettings();
		CloseWaterReflection();
		CloseMissileSmoke();
		CloseRealTimeShadow();
		CloseRealTimeLight();
		CloseCloudSettings();
		OpenRecordMenu();
	}
}
