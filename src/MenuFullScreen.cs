/*
 * Offers a three-entry menu that switches between full-screen and windowed display or backs out to
 * the video settings menu. Start builds the entries and copies skin, fonts, colors, depth and fade
 * time from the sibling OptionScript before base.Start, and OnGUI reapplies that styling each
 * frame while shown. The two display entries record the mode and size in Common.MyAccount and
 * apply them with Screen.SetResolution. Every entry then saves through Deactivate, hides this menu
 * and reactivates MenuVideoSettings with its list.
 */
using UnityEngine;
using System.Collections.Generic;

//全画面モードへ切り替えるかどうかの画面
public class MenuFullScreen : MenuButtonListScript
{
	public GUISkin menuSkin;
	public Font textFont;
	public Color textColor;
	public Font buttonFont;
	public Color buttonColor;

	public MenuVideoSettingsList menuVideoSettingsList;
	public MenuVideoSettings menuVideoSettings;

	void Start ()
	{
		//位置
		buttonPos = new Vector2 (200f, -350f);
		//ボタンの大きさ
		buttonSize = 40;
		//ボタンの長さ
		buttonLength = 450;
		//初回のみの処理
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;
		//コンテンツ
		contents = new List<Common.Contents>(3);
		// mi advances after each block, so each block writes into the entry just added; the cancel
		// entry lands at index 2 with a margine of 20.
		int mi = 0;
		contents.Add (new Common.Contents ());
		contents [mi].name = " " + Gettext.VS.Strings.T ("全画面表示");
		contents [mi].explanation = Gettext.VS.Strings.T ("全画面に切り替えます");
		contents [mi].focus_method = BackMethod;
		contents [mi].execute_method = FullScreenMethod;
		mi++;
		contents.Add (new Common.Contents ());
		contents [mi].name = " " + Gettext.VS.Strings.T ("ウィンドウ表示");
		contents [mi].explanation = Gettext.VS.Strings.T ("ウィンドウ表示に切り替えます");
		contents [mi].focus_method = BackMethod;
		contents [mi].execute_method = WindowMethod;
		mi++;
		contents.Add (new Common.Contents ());
		contents [mi].name = " " + Gettext.VS.Strings.T ("キャンセル");
		contents [mi].explanation = Gettext.VS.Strings.T ("戻ります");
		contents [mi].focus_method = BackMethod;
		contents [mi].execute_method = ExitMethod;
		contents [mi].margine = 20;
		mi++;
		// Focus opens on the full-screen entry whatever the current mode is, and Deactivate resets
		// it to the same index.
		initFocusIndex = 0;
		exitMethod = ExitMethod;
		escapeMethod = ExitMethod;
		menuVideoSettings = GetComponent<MenuVideoSettings> ();
		menuVideoSettingsList = GetComponent<MenuVideoSettingsList> ();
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
			// Fades in by lowering alpha. With fadeInTime 2 and 0.5 s since level load, (2 - 0.5)
			// / 2 = 0.75 is taken off alpha, leaving 0.25. From fadeInTime onward the clamp gives
			// 0 and the menu is opaque.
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
	/// This hides the base Deactivate. The entry actions here call this version, so settings are
	/// saved before the base deactivation runs.
	/// </summary>
	public void Deactivate ()
	{
		initFocusIndex = 0;
		SaveLoad.Save ();
		base.Deactivate ();
	}

	private void FullScreenMethod ()
	{
		SystemManager.PlayDecisionSE ();
		// Snaps the stored size to the entry ChooseNearestResolution returns, so full screen is
		// requested at a listed size.
		VideoResolution.ExtendResolution nearestReso = VideoResolution.ChooseNearestResolution (Common.MyAccount.screenWidth, Common.MyAccount.screenHeight);
		if (nearestReso.reso.width != Common.MyAccount.screenWidth || nearestReso.reso.height != Common.MyAccount.screenHeight) {
			Common.MyAccount.screenWidth = nearestReso.reso.width;
			Common.MyAccount.screenHeight = nearestReso.reso.height;
		}

		Common.MyAccount.fullScreen = true;
		// Common.MyAccount is written first, so the values applied here are the ones Deactivate
		// then saves.
		Screen.SetResolution (Common.MyAccount.screenWidth, Common.MyAccount.screenHeight, Common.MyAccount.fullScreen);
		Deactivate ();
		Hide ();
		menuVideoSettingsList.Show ();
		menuVideoSettings.Activate ();
		menuVideoSettings.Show ();
		menuVideoSettings.keyWait = Common.keyWaitDefaultTime;
	}

	private void WindowMethod ()
	{
		SystemManager.PlayDecisionSE ();
		// Here the nearest size is written back without a comparison. The stored size still
		// changes only when it differs from that entry.
		VideoResolution.ExtendResolution nearestReso = VideoResolution.ChooseNearestResolution (Common.MyAccount.screenWidth, Common.MyAccount.screenHeight);
		Common.MyAccount.screenWidth = nearestReso.reso.width;
		Common.MyAccount.screenHeight = nearestReso.reso.height;
		Common.MyAccount.fullScreen = false;
		Screen.SetResolution (Common.MyAccount.screenWidth, Common.MyAccount.screenHeight, Common.MyAccount.fullScreen);
		Deactivate ();
		Hide ();
		menuVideoSettingsList.Show ();
		menuVideoSettings.Activate ();
		menuVideoSettings.Show ();
		menuVideoSettings.keyWait = Common.keyWaitDefaultTime;
	}

	/// <summary>
	/// Used for the cancel entry, exit and escape. It plays the cancel sound and returns without
	/// touching any display setting.
	/// </summary>
	private void ExitMethod ()
	{
		SystemManager.PlayCancelSE ();
		Deactivate ();
		Hide ();
		menuVideoSettingsList.Show ();
		menuVideoSettings.Activate ();
		menuVideoSettings.Show ();
		menuVideoSettings.keyWait = Common.keyWaitDefaultTime;
	}
}
