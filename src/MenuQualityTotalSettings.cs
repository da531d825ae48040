/*
 * Runs the bulk preset menu with Maximum, High, Medium, Low and Cancel buttons. Each preset button
 * writes all five effect flags in Common.MyAccount in one step. It then closes this menu, re-shows
 * the value column and hands control back to MenuQualitySettings. Initial focus is chosen from the
 * current flags using MenuQualitySettingsList's preset tests, in Start and again whenever
 * Deactivate runs, so reopening the menu highlights the preset now in effect. MenuQualitySettings
 * adds this component, and the ones it looks up, to the same GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// クオリティ一括設定画面
/// </summary>
public class MenuQualityTotalSettings : MenuButtonListScript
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
	public MenuQualitySettingsList menuQualitySettingsList;
	public MenuQualitySettings menuQualitySettings;

	public MenuQualityTotalSettings()
	{
	}

	/// <summary>
	/// 開始時
	/// </summary>
	void Start()
	{
		buttonPos = new Vector2(0.0f, -293.0f);
		buttonSize = 40;
		buttonLength = 220;
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;
		//リストの初期化
		contents = new List<Common.Contents>(5);
		int i = 0;
		contents.Add(new Common.Contents());
		contents[contents.Count - 1].name = (" " + Gettext.VS.Strings.T("最高"));
		contents[contents.Count - 1].explanation = (Gettext.VS.Strings.T("すべてのオプションズを有効にします"));
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].execute_method = MaximumMethod;
		++i;
		contents.Add(new Common.Contents());
		contents[contents.Count - 1].name = (" " + Gettext.VS.Strings.T("高"));
		contents[contents.Count - 1].explanation = (Gettext.VS.Strings.T("高品位の品質設定です"));
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].execute_method = HighMethod;
		++i;
		contents.Add(new Common.Contents());
		contents[contents.Count - 1].name = (" " + Gettext.VS.Strings.T("中"));
		contents[contents.Count - 1].explanation = (Gettext.VS.Strings.T("中程度の品質設定です"));
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].execute_method = MediumMethod;
		++i;
		contents.Add(new Common.Contents());
		contents[contents.Count - 1].name = (" " + Gettext.VS.Strings.T("低"));
		contents[contents.Count - 1].explanation = (Gettext.VS.Strings.T("すべてのオプションズを無効にします"));
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].execute_method = LowMethod;
		++i;
		contents.Add(new Common.Contents());
		contents[contents.Count - 1].name = (" " + Gettext.VS.Strings.T("キャンセル"));
		contents[contents.Count - 1].explanation = (Gettext.VS.Strings.T("戻ります"));
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].execute_method = ExitMethod;
		contents[contents.Count - 1].margine = 20;
		++i;

		//その他設定の引き継ぎ
		menuQualitySettingsList = GetComponent<MenuQualitySettingsList>();
		menuQualitySettings = GetComponent<MenuQualitySettings>();
		// The button order fixes the focus values: 0 Maximum, 1 High, 2 Medium, 3 Low. Flags that
		// match no preset give -1, so no button starts focused. For example, water off, smoke on,
		// shadow off, light off and cloud on is Medium, giving 2.
		if (menuQualitySettingsList.isQualitySettingsMaximum())
		{
			set_initFocusIndex(0);
		}
		else if (menuQualitySettingsList.isQualitySettingsHigh())
		{
			set_initFocusIndex(1);
		}
		else if (menuQualitySettingsList.isQualitySettingsMedium())
		{
			set_initFocusIndex(2);
		}
		else if (menuQualitySettingsList.isQualitySettingsLow())
		{
			set_initFocusIndex(3);
		}
		else
		{
			set_initFocusIndex(-1);
		}

		//終了時に実行するメソッドの設定
		exitMethod = ExitMethod;
		//ESCキーで実行するメソッドの設定
		escapeMethod = ExitMethod;
		// OptionScript must be on the same GameObject. menuSkin is the same skin object that the
		// other menus restyle in their OnGUI.
		OptionScript optionScript = GetComponent<OptionScript>();
		menuSkin = optionScript.menuSkin;
		guiDepthContent = optionScript.guiDepthContent;
		textFont = optionScript.textFont;
		textColor = optionScript.textColor;
		buttonFont = optionScript.buttonFont;
		buttonColor = optionScript.buttonColor;
		fadeInTime = optionScript.fadeInTime;

		//親のスタートを実行
		base.Start();
	}

	/// <summary>
	/// GUI描画時
	/// </summary>
	void OnGUI()
	{
		if (is_shown)
		{
			//スキンの設定
			GUI.skin = menuSkin;
			// This is the same fade as the parent menu, timed from level load. With fadeInTime 1
			// and 0.4 s elapsed, (1 - 0.4) / 1 = 0.6, so alpha is 0.4.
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
	}

	/// <summary>
	/// Declared with new, so it runs for calls through a MenuQualityTotalSettings reference, such
	/// as the parent's CloseQualityTotalSettings and the handlers here, but not for calls through a
	/// MenuButtonListScript reference. It recomputes the initial focus before saving, so the next
	/// opening starts on the preset just applied.
	/// </summary>
	new public void Deactivate()
	{
		if (menuQualitySettingsList.isQualitySettingsMaximum())
		{
			set_initFocusIndex(0);
		}
		else if (menuQualitySettingsList.isQualitySettingsHigh())
		{
			set_initFocusIndex(1);
		}
		else if (menuQualitySettingsList.isQualitySettingsMedium())
		{
			set_initFocusIndex(2);
		}
		else if (menuQualitySettingsList.isQualitySettingsLow())
		{
			set_initFocusIndex(3);
		}
		else
		{
			set_initFocusIndex(-1);
		}
		SaveLoad.Save();
		base.Deactivate();
	}

	/// <summary>
	/// Every preset handler keeps the same order. It writes the flags first, so that Deactivate's
	/// focus choice and save see the new values. It then hides this menu, returns control to the
	/// parent and resets the parent's keyWait to the default it gets in Start. Maximum sets all
	/// five flags to true.
	/// </summary>
	void MaximumMethod()
	{
		SystemManager.PlayDecisionSE();
		Common.MyAccount.watarReflection = true;
		Common.MyAccount.missileSmoek = true;
		Common.MyAccount.realTimeShadow = true;
		Common.MyAccount.realTimeLight = true;
		Common.MyAccount.cloud = true;
		Deactivate();
		Hide();
		menuQualitySettingsList.Show();
		menuQualitySettings.Activate();
		menuQualitySettings.Show();
		menuQualitySettings.keyWait = Common.keyWaitDefaultTime;
	}

	/// <summary>
	/// High differs from Maximum only in leaving water reflection off.
	/// </summary>
	void HighMethod()
	{
		SystemManager.PlayDecisionSE();
		Common.MyAccount.watarReflection = false;
		Common.MyAccount.missileSmoek = true;
		Common.MyAccount.realTimeShadow = true;
		Common.MyAccount.realTimeLight = true;
		Common.MyAccount.cloud = true;
		Deactivate();
		Hide();
		menuQualitySettingsList.Show();
		menuQualitySettings.Activate();
		menuQualitySettings.Show();
		menuQualitySettings.keyWait = Common.keyWaitDefaultTime;
	}

	/// <summary>
	/// Medium keeps only missile smoke and clouds on.
	/// </summary>
	void MediumMethod()
	{
		SystemManager.PlayDecisionSE();
		Common.MyAccount.watarReflection = false;
		Common.MyAccount.missileSmoek = true;
		Common.MyAccount.realTimeShadow = false;
		Common.MyAccount.realTimeLight = false;
		Common.MyAccount.cloud = true;
		Deactivate();
		Hide();
		menuQualitySettingsList.Show();
		menuQualitySettings.Activate();
		menuQualitySettings.Show();
		menuQualitySettings.keyWait = Common.keyWaitDefaultTime;
	}

	/// <summary>
	/// Low turns all five flags off.
	/// </summary>
	void LowMethod()
	{
		SystemManager.PlayDecisionSE();
		Common.MyAccount.watarReflection = false;
		Common.MyAccount.missileSmoek = false;
		Common.MyAccount.realTimeShadow = false;
		Common.MyAccount.realTimeLight = false;
		Common.MyAccount.cloud = false;
		Deactivate();
		Hide();
		menuQualitySettingsList.Show();
		menuQualitySettings.Activate();
		menuQualitySettings.Show();
		menuQualitySettings.keyWait = Common.keyWaitDefaultTime;
	}

	/// <summary>
	/// Cancel leaves the flags unchanged but still runs Deactivate, so the settings are saved and
	/// the initial focus is recomputed.
	/// </summary>
	void ExitMethod()
	{
		SystemManager.PlayCancelSE();
		Deactivate();
		Hide();
		menuQualitySettingsList.Show();
		menuQualitySettings.Activate();
		menuQualitySettings.Show();
		menuQualitySettings.keyWait = Common.keyWaitDefaultTime;
	}
}
