/*
 * Lets the player turn Common.MyAccount.enablePostEffects on or off from a three-item list, or
 * cancel, and returns to the quality settings menus afterwards. Start lays out the items, binds
 * exitMethod and escapeMethod to the cancel handler, and focuses the item that matches the stored
 * flag. It also copies its skin, fonts, colors, depth and fade time from the OptionScript beside
 * it. The two choice handlers update the flag before the hiding Deactivate saves it and resets the
 * focus. All three handlers then hide this list and reactivate MenuQualitySettings and
 * MenuQualitySettingsList in the same order.
 */
using UnityEngine;
using System;//Action<>

/// <summary>
/// ポストエフェクト描画の設定を行う
/// </summary>
public class MenuPostEffect : MenuButtonListScript
{

	/*変数宣言*/
	public GUISkin menuSkin;//スキン
	public Font textFont;//テキスト描画フォント
	public Color textColor;//テキスト描画カラー
	public Font buttonFont;//ボタン描画フォント
	public Color buttonColor;//ボタン描画カラー
	public MenuQualitySettingsList menuQualitySettingsList;
	/// <summary>
	/// Neither reference is set in the inspector path shown. Start overwrites both with
	/// GetComponent results from this GameObject.
	/// </summary>
	public MenuQualitySettings menuQualitySettings;





	/*Main*/
	private void Start()
	{
		buttonPos = new Vector2(0.0f, 49.0f);
		buttonSize = 40;
		buttonLength = 220;
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;

		// Add order fixes the indices: 0 turns the effects on, 1 turns them off, 2 cancels.
		contents = new System.Collections.Generic.List<Common.Contents>(3);
		int i = 0;
		//オン
		contents.Add(new Common.Contents());
		contents[contents.Count - 1].name = " " + Gettext.VS.Strings.T("あり");
		contents[contents.Count - 1].explanation = Gettext.VS.Strings.T("高負荷なエフェクトを適用します");
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].execute_method = EnableMethod;
		++i;
		//オフ
		contents.Add(new Common.Contents());
		contents[contents.Count - 1].name = " " + Gettext.VS.Strings.T("なし");
		contents[contents.Count - 1].explanation = Gettext.VS.Strings.T("高負荷なエフェクトを適用しません");
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].execute_method = DisableMethod;
		++i;
		//キャンセル
		contents.Add(new Common.Contents());
		contents[contents.Count - 1].name = " " + Gettext.VS.Strings.T("キャンセル");
		contents[contents.Count - 1].explanation = Gettext.VS.Strings.T("戻ります");
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].execute_method = ExitMethod;
		// The cancel item alone carries a margine, set to 20.
		contents[contents.Count - 1].margine = 20;
		++i;

		//初期選択
		if (Common.MyAccount.enablePostEffects)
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
		// OptionScript supplies the GUI depth here, and the following lines take the fonts, colors
		// and fade time from it as well.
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
			// RGB stays at 1 and only alpha ramps up. With fadeInTime 3 and 1.5 s since level
			// load, (3 - 1.5) / 3 = 0.5, so alpha is 0.5. At or after 3 s, the clamp gives 0 and
			// alpha is 1.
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
		// The base OnGUI is reached on every call, including while is_shown is false.
		base.OnGUI();
	}

	//オーバーライド
	public new void Deactivate()
	{
		// As a new method rather than an override, this runs only when called through a
		// MenuPostEffect-typed reference. With effects enabled, focus returns to item 0, otherwise
		// to item 1.
		if (Common.MyAccount.enablePostEffects)
			initFocusIndex = 0;
		else
			initFocusIndex = 1;

		SaveLoad.Save();
		base.Deactivate();
	}


	//ポストエフェクトを有効
	void EnableMethod()
	{
		SystemManager.PlayDecisionSE();

		// Assigned before Deactivate, so the saved value is true and the next opening focuses item
		// 0.
		Common.MyAccount.enablePostEffects = true;

		Deactivate();
		Hide();
		menuQualitySettingsList.Show();
		((MenuButtonListScript)menuQualitySettings).Activate();
		menuQualitySettings.Show();
		menuQualitySettings.keyWait = Common.keyWaitDefaultTime;
	}


	//ポストエフェクトを無効
	void DisableMethod()
	{
		SystemManager.PlayDecisionSE();

		// Assigned before Deactivate, so the saved value is false and the next opening focuses
		// item 1.
		Common.MyAccount.enablePostEffects = false;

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
		// Reached from the cancel item and from exitMethod and escapeMethod. It saves the
		// unchanged flag and returns to the quality menus.
		SystemManager.PlayCancelSE();
		Deactivate();
		Hide();
		menuQualitySettingsList.Show();
		((MenuButtonListScript)menuQualitySettings).Activate();
		menuQualitySettings.Show();
		menuQualitySettings.keyWait = Common.keyWaitDefaultTime;
	}

}
