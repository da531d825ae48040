/*
 * Offers on, off and cancel entries for the real-time shadow flag,
 * Common.MyAccount.realTimeShadow, under the quality settings menu. Start fills the entries and
 * takes skin, fonts, colors, depth and fade time from the sibling OptionScript, and OnGUI applies
 * them while shown. On and off write the flag. Any entry then saves through Deactivate, hides this
 * menu and gives control back to MenuQualitySettings and its list.
 */
using UnityEngine;
using System.Collections.Generic;

//リアルタイム描画設定画面
public class MenuRealTimeShadow : MenuButtonListScript
{
	public GUISkin menuSkin;
	public Font textFont;
	public Color textColor;
	public Font buttonFont;
	public Color buttonColor;

	public MenuQualitySettingsList menuQualitySettingsList;
	public MenuQualitySettings menuQualitySettings;

	void Start ()
	{
		//位置
		buttonPos = new Vector2 (0f, -122f);
		//ボタンの大きさ
		buttonSize = 40;
		//ボタンの長さ
		buttonLength = 220;
		//初回のみの処理
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;
		//コンテンツ
		contents = new List<Common.Contents>(3);
		int mi = 0;
		contents.Add (new Common.Contents ());
		// Each block writes to contents[contents.Count - 1], the entry added on the line before.
		contents [contents.Count - 1].name = " " + Gettext.VS.Strings.T ("オン");
		contents [contents.Count - 1].explanation = Gettext.VS.Strings.T ("リアルタイムの影の描画を有効にします");
		contents [contents.Count - 1].focus_method = BackMethod;
		contents [contents.Count - 1].execute_method = EnableMethod;
		mi++;
		contents.Add (new Common.Contents ());
		contents [contents.Count - 1].name = " " + Gettext.VS.Strings.T ("オフ");
		contents [contents.Count - 1].explanation = Gettext.VS.Strings.T ("リアルタイムの影の描画を無効にします");
		contents [contents.Count - 1].focus_method = BackMethod;
		contents [contents.Count - 1].execute_method = DisableMethod;
		mi++;
		contents.Add (new Common.Contents ());
		contents [contents.Count - 1].name = " " + Gettext.VS.Strings.T ("キャンセル");
		contents [contents.Count - 1].explanation = Gettext.VS.Strings.T ("戻ります");
		contents [contents.Count - 1].focus_method = BackMethod;
		contents [contents.Count - 1].execute_method = ExitMethod;
		contents [contents.Count - 1].margine = 20;
		mi++;
		// Initial focus mirrors the saved flag: true focuses on (0), false focuses off (1).
		if (Common.MyAccount.realTimeShadow) {
			initFocusIndex = 0;
		} else {
			initFocusIndex = 1;
		}
		exitMethod = ExitMethod;
		escapeMethod = ExitMethod;
		menuQualitySettingsList = GetComponent<MenuQualitySettingsList> ();
		menuQualitySettings = GetComponent<MenuQualitySettings> ();
		OptionScript optionScript = GetComponent<OptionScript> ();
		menuSkin = optionScript.menuSkin;
		guiDepthContent = optionScript.guiDepthContent;
		textFont = optionScript.textFont;
		textColor = optionScript.textColor;
		buttonFont = optionScript.buttonFont;
		buttonColor = optionScript.buttonColor;
		fadeInTime = optionScript.fadeInTime;
		base.Start ();
	}

	void OnGUI ()
	{
		if (is_shown) {
			GUI.skin = menuSkin;
			// Subtracts the remaining fade fraction from alpha. At fadeInTime 2 and 1.5 s elapsed,
			// alpha is 1 - 0.25 = 0.75.
			GUI.color = Color.white - (Color.black * (Mathf.Clamp01 ((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime)));
			GUI.skin.label.normal.textColor = textColor;
			GUI.skin.button.normal.textColor = buttonColor;
			GUI.skin.button.hover.textColor = buttonColor;
			GUI.skin.button.active.textColor = buttonColor;
			GUI.skin.button.focused.textColor = buttonColor;
			GUI.skin.label.font = textFont;
			GUI.skin.button.font = buttonFont;
			GUI.skin.button.alignment = TextAnchor.MiddleLeft;
		}
		base.OnGUI ();
	}

	/// <summary>
	/// Resets focus from the updated flag before saving, so reopening the menu highlights the
	/// current setting.
	/// </summary>
	public void Deactivate ()
	{
		if (Common.MyAccount.realTimeShadow) {
			initFocusIndex = 0;
		} else {
			initFocusIndex = 1;
		}
		SaveLoad.Save ();
		base.Deactivate ();
	}

	private void EnableMethod ()
	{
		SystemManager.PlayDecisionSE ();
		// The flag changes before Deactivate, which saves it and derives the next focus from it.
		Common.MyAccount.realTimeShadow = true;
		Deactivate ();
		Hide ();
		menuQualitySettingsList.Show ();
		menuQualitySettings.Activate ();
		menuQualitySettings.Show ();
		menuQualitySettings.keyWait = Common.keyWaitDefaultTime;
	}

	private void DisableMethod ()
	{
		SystemManager.PlayDecisionSE ();
		Common.MyAccount.realTimeShadow = false;
		Deactivate ();
		Hide ();
		menuQualitySettingsList.Show ();
		menuQualitySettings.Activate ();
		menuQualitySettings.Show ();
		menuQualitySettings.keyWait = Common.keyWaitDefaultTime;
	}

	/// <summary>
	/// Cancel, exit and escape change nothing, so Deactivate restores focus to the stored choice.
	/// </summary>
	private void ExitMethod ()
	{
		SystemManager.PlayCancelSE ();
		Deactivate ();
		Hide ();
		menuQualitySettingsList.Show ();
		menuQualitySettings.Activate ();
		menuQualitySettings.Show ();
		menuQualitySettings.keyWait = Common.keyWaitDefaultTime;
	}
}
