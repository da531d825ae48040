/*
 * Shows a three-item list (on, off, cancel) that sets Common.MyAccount.cloud and then hands
 * control back to the quality settings menus. Start builds the items, picks the first focus from
 * the current flag, and copies skin, fonts, colors, depth and fade time from the OptionScript on
 * the same object. Picking on or off writes the flag first. Deactivate then saves it and works out
 * the focus again before the list hides itself. Every choice, cancel included, ends by showing
 * MenuQualitySettingsList and by activating and showing MenuQualitySettings.
 */
using UnityEngine;
using System;//Action<>

/// <summary>
/// 雲描画の設定を行う
/// </summary>
public class MenuCloudSettings : MenuButtonListScript
{

	/*変数宣言*/
	public GUISkin menuSkin;//スキン
	public Font textFont;//テキスト描画フォント
	public Color textColor;//テキスト描画カラー
	public Font buttonFont;//ボタン描画フォント
	public Color buttonColor;//ボタン描画カラー
	/// <summary>
	/// Both menu references are filled by GetComponent in Start, so these components must sit on
	/// this same GameObject.
	/// </summary>
	public MenuQualitySettingsList menuQualitySettingsList;
	public MenuQualitySettings menuQualitySettings;





	/*Main*/
	private void Start()
	{
		buttonPos = new Vector2(0.0f, -8.0f);
		buttonSize = 40;
		buttonLength = 220;
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;

		// Items keep their add order: 0 is on, 1 is off, 2 is cancel. The initFocusIndex choices
		// here and in Deactivate depend on that order.
		contents = new System.Collections.Generic.List<Common.Contents>(3);
		int i = 0;
		//オン
		contents.Add(new Common.Contents());
		contents[contents.Count - 1].name = " " + Gettext.VS.Strings.T("オン");
		contents[contents.Count - 1].explanation = Gettext.VS.Strings.T("雲の描画を有効にします");
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].execute_method = EnableMethod;
		++i;
		//オフ
		contents.Add(new Common.Contents());
		contents[contents.Count - 1].name = " " + Gettext.VS.Strings.T("オフ");
		contents[contents.Count - 1].explanation = Gettext.VS.Strings.T("雲の描画を無効にします");
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].execute_method = DisableMethod;
		++i;
		//キャンセル
		contents.Add(new Common.Contents());
		contents[contents.Count - 1].name = " " + Gettext.VS.Strings.T("キャンセル");
		contents[contents.Count - 1].explanation = Gettext.VS.Strings.T("戻ります");
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].execute_method = ExitMethod;
		// Only the cancel item sets margine, here to 20.
		contents[contents.Count - 1].margine = 20;
		++i;

		//初期選択
		if (Common.MyAccount.cloud)
			initFocusIndex = 0;
		else
			initFocusIndex = 1;

		//現在の処理を中止する処理
		exitMethod = ExitMethod;

		//現在の処理を中止する処理(中止する処理は、あれば)
		escapeMethod = ExitMethod;


		//メニューを相互に参照
		menuQualitySettingsList = GetComponent<MenuQualitySettingsList>();
		menuQualitySettings = GetComponent<MenuQualitySettings>();

		//スキン
		OptionScript op = GetComponent<OptionScript>();
		// Skin, GUI depth, fonts, colors and fade time are all read from the OptionScript
		// component on this object.
		menuSkin = op.menuSkin;
		guiDepthContent = op.guiDepthContent;

		//フォント
		textFont = op.textFont;
		textColor = op.textColor;
		buttonFont = op.buttonFont;
		buttonColor = op.buttonColor;

		//ボタンが表示されるまでの時間
		fadeInTime = op.fadeInTime;

		//基本スクリプト
		base.Start();
	}

	//ボタン描画
	private new void OnGUI()
	{
		if (is_shown == true)
		{
			//スキン
			GUI.skin = menuSkin;//スキンをセット：これは必ず最初にセットする
			// Only alpha fades, because Color.black has zero RGB and subtracting it leaves RGB at
			// 1. With fadeInTime 2 and 0.5 s since level load, the clamp gives 0.75 and alpha is
			// 0.25. From 2 s on, the clamp gives 0 and alpha stays 1.
			GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);

			GUI.skin.label.normal.textColor = textColor;
			GUI.skin.button.normal.textColor = buttonColor;
			GUI.skin.button.hover.textColor = buttonColor;
			GUI.skin.button.active.textColor = buttonColor;
			GUI.skin.button.focused.textColor = buttonColor;
			GUI.skin.label.font = textFont;
			GUI.skin.button.font = buttonFont;
			GUI.skin.button.alignment = TextAnchor.MiddleLeft;

			//基本OnGUI描画
		}
		// This sits outside the if, so the base drawing is called every frame whether or not this
		// list is shown.
		base.OnGUI();
	}

	//オーバーライド
	public new void Deactivate()
	{
		// Because this is declared with new, it hides the base Deactivate, so the save below runs
		// only for calls made through this class's type. Focus goes back to on (0) when cloud is
		// set and to off (1) otherwise, so the next opening lands on the current setting.
		if (Common.MyAccount.cloud)
			initFocusIndex = 0;
		else
			initFocusIndex = 1;

		SaveLoad.Save();
		base.Deactivate();
	}


	//雲の描画を有効
	void EnableMethod()
	{
		SystemManager.PlayDecisionSE();

		// The flag is set before Deactivate so that the save and the new initFocusIndex both see
		// the chosen value.
		Common.MyAccount.cloud = true;

		Deactivate();
		Hide();
		// Control goes back to the quality menus. The cast below binds Activate to
		// MenuButtonListScript's version, even if MenuQualitySettings declares its own with new.
		menuQualitySettingsList.Show();
		((MenuButtonListScript)menuQualitySettings).Activate();
		menuQualitySettings.Show();
		// Restarts the quality menu's key wait from the default time once it is active and shown
		// again.
		menuQualitySettings.keyWait = Common.keyWaitDefaultTime;
	}


	//雲の描画を無効
	void DisableMethod()
	{
		SystemManager.PlayDecisionSE();

		Common.MyAccount.cloud = false;

		Deactivate();
		Hide();
		menuQualitySettingsList.Show();
		((MenuButtonListScript)menuQualitySettings).Activate();
		menuQualitySettings.Show();
		menuQualitySettings.keyWait = Common.keyWaitDefaultTime;
	}


	/// <summary>
	/// メニューをフェードアウトする
	/// </summary>
	void ExitMethod()
	{
		// Cancel leaves the flag as it was, but Deactivate still saves before the quality menus
		// return.
		SystemManager.PlayCancelSE();
		Deactivate();
		Hide();
		menuQualitySettingsList.Show();
		((MenuButtonListScript)menuQualitySettings).Activate();
		menuQualitySettings.Show();
		menuQualitySettings.keyWait = Common.keyWaitDefaultTime;
	}

}
