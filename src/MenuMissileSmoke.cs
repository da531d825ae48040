/*
 * Offers on, off and cancel for Common.MyAccount.missileSmoek, and saves the result before
 * returning to the quality settings menus. Start fills three items in a fixed order and points
 * exitMethod and escapeMethod at the cancel path. It also sets the first focus from the stored
 * flag and takes its look and fade time from the sibling OptionScript. The enable and disable
 * handlers write the flag, let the hiding Deactivate save it and re-derive the focus, hide this
 * list, and restore MenuQualitySettingsList and MenuQualitySettings. Cancel follows the same
 * return path without touching the flag.
 */
using UnityEngine;
using System;//Action<>

/// <summary>
/// ミサイルスモーク描画の設定を行う
/// </summary>
public class MenuMissileSmoke : MenuButtonListScript
{

	/*変数宣言*/
	public GUISkin menuSkin;//スキン
	public Font textFont;//テキスト描画フォント
	public Color textColor;//テキスト描画カラー
	public Font buttonFont;//ボタン描画フォント
	public Color buttonColor;//ボタン描画カラー
	/// <summary>
	/// Set in Start with GetComponent, which requires the quality menu components on this
	/// GameObject.
	/// </summary>
	public MenuQualitySettingsList menuQualitySettingsList;
	public MenuQualitySettings menuQualitySettings;





	/*Main*/
	private void Start()
	{
		buttonPos = new Vector2(0.0f, -179.0f);
		buttonSize = 40;
		buttonLength = 220;
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;

		// Index 0 enables, 1 disables and 2 cancels. initFocusIndex values 0 and 1 refer to these
		// positions.
		contents = new System.Collections.Generic.List<Common.Contents>(3);
		int i = 0;
		//オン
		contents.Add(new Common.Contents());
		contents[contents.Count - 1].name = " " + Gettext.VS.Strings.T("オン");
		contents[contents.Count - 1].explanation = Gettext.VS.Strings.T("ミサイル航跡の描画を有効にします");
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].execute_method = EnableMethod;
		++i;
		//オフ
		contents.Add(new Common.Contents());
		contents[contents.Count - 1].name = " " + Gettext.VS.Strings.T("オフ");
		contents[contents.Count - 1].explanation = Gettext.VS.Strings.T("ミサイル航跡の描画を無効にします");
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].execute_method = DisableMethod;
		++i;
		//キャンセル
		contents.Add(new Common.Contents());
		contents[contents.Count - 1].name = " " + Gettext.VS.Strings.T("キャンセル");
		contents[contents.Count - 1].explanation = Gettext.VS.Strings.T("戻ります");
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].execute_method = ExitMethod;
		// Of the three items, only cancel is given a margine, 20.
		contents[contents.Count - 1].margine = 20;
		++i;

		//初期選択
		if (Common.MyAccount.missileSmoek)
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
		menuSkin = op.menuSkin;
		// guiDepthContent comes from OptionScript too, together with the skin, fonts, colors and
		// fade time below.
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
			// Subtracting scaled black lowers only alpha. For fadeInTime 1 and 0.25 s since level
			// load, the clamp is 0.75 and alpha is 0.25. Once Time.timeSinceLevelLoad reaches
			// fadeInTime, the clamp is 0 and the list is fully opaque.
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
		// Called whether or not is_shown is true, so the base OnGUI still runs while this list is
		// hidden.
		base.OnGUI();
	}

	//オーバーライド
	public new void Deactivate()
	{
		// This hides the base method with new, so only calls through a MenuMissileSmoke-typed
		// reference save here. A set flag puts focus on item 0 and a cleared flag on item 1,
		// matching the stored choice for the next opening.
		if (Common.MyAccount.missileSmoek)
			initFocusIndex = 0;
		else
			initFocusIndex = 1;

		SaveLoad.Save();
		base.Deactivate();
	}


	//ミサイルスモークを有効
	void EnableMethod()
	{
		SystemManager.PlayDecisionSE();

		// Written ahead of Deactivate, so SaveLoad.Save stores true and the next focus becomes
		// item 0.
		Common.MyAccount.missileSmoek = true;

		Deactivate();
		Hide();
		menuQualitySettingsList.Show();
		((MenuButtonListScript)menuQualitySettings).Activate();
		menuQualitySettings.Show();
		menuQualitySettings.keyWait = Common.keyWaitDefaultTime;
	}


	//ミサイルスモークを無効
	void DisableMethod()
	{
		SystemManager.PlayDecisionSE();

		// Written ahead of Deactivate, so the save stores false and the next focus becomes item 1.
		Common.MyAccount.missileSmoek = false;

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
		// Plays the cancel sound instead of the decision sound. It still saves through Deactivate,
		// with the flag unchanged.
		SystemManager.PlayCancelSE();
		Deactivate();
		Hide();
		menuQualitySettingsList.Show();
		((MenuButtonListScript)menuQualitySettings).Activate();
		menuQualitySettings.Show();
		menuQualitySettings.keyWait = Common.keyWaitDefaultTime;
	}

}
