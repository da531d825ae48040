/*
 * A three-row menu that sets Common.MyAccount.showFrameRate to true or false, or cancels, and then
 * hands control back to the video settings menu. Every row ends on the same path: play a sound,
 * deactivate (which resets focus and saves), and hide this menu. It then shows
 * MenuVideoSettingsList and activates and shows MenuVideoSettings. Start finds both as components
 * on the same GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuShowFrameRate : MenuButtonListScript {
	public GUISkin menuSkin = null;
	public Font textFont = null;
	public Color textColor = Color.white;
	public Font buttonFont = null;
	public Color buttonColor = Color.white;
	public MenuVideoSettingsList menuVideoSettingsList = null;
	public MenuVideoSettings menuVideoSettings = null;
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() {
		buttonPos = new Vector2(200.0f, -179);
		buttonSize = 40;
		buttonLength = 450;
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;
		contents = new List<Common.Contents>(4);
		// 表示
		{
			int a = 0;
			contents.Add(new Common.Contents());
			contents[a].name = " " + Gettext.VS.Strings.T("表示");
			contents[a].explanation = Gettext.VS.Strings.T("フレームレートを常に画面端に表示します");
			contents[a].focus_method = BackMethod;
			contents[a].execute_method = ShowFPSMethod;
			a++;
		}
		// 非表示
		{
			int a = 1;
			contents.Add(new Common.Contents());
			contents[a].name = " " + Gettext.VS.Strings.T("非表示");
			contents[a].explanation = Gettext.VS.Strings.T("フレームレートを表示しません");
			contents[a].focus_method = BackMethod;
			contents[a].execute_method = HideFPSMethod;
			a++;
		}
		// キャンセル
		{
			int a = 2;
			contents.Add(new Common.Contents());
			contents[a].name = " " + Gettext.VS.Strings.T("キャンセル");
			contents[a].explanation = Gettext.VS.Strings.T("戻ります");
			contents[a].focus_method = BackMethod;
			contents[a].execute_method = ExitMethod;
			contents[a].margine = 20;
		}
		set_initFocusIndex(0);
		exitMethod = ExitMethod;
		// Exit and escape both take the cancel row's path, so leaving this menu never changes the
		// flag.
		escapeMethod = ExitMethod;
		// 他のメニューへの参照を保持する
		menuVideoSettings = GetComponent<MenuVideoSettings>();
		// Both references come from this GameObject, where MenuVideoSettings adds these components
		// in its Awake.
		menuVideoSettingsList = GetComponent<MenuVideoSettingsList>();
		OptionScript optionScript = GetComponent<OptionScript>();
		menuSkin = optionScript.menuSkin;
		guiDepthContent = optionScript.guiDepthContent;
		textFont = optionScript.textFont;
		textColor = optionScript.textColor;
		buttonFont = optionScript.buttonFont;
		buttonColor = optionScript.buttonColor;
		fadeInTime = optionScript.fadeInTime;
		base.Start();
	}
	/// <summary>
	/// Raises the GU event.
	/// </summary>
	void OnGUI() {
		if (is_shown) {
			GUI.skin = menuSkin;
			// Color.black is (0,0,0,1), so only alpha changes: alpha = 1 - Clamp01((fadeInTime -
			// t) / fadeInTime); with fadeInTime 2 and t 0.5 that is 1 - 0.75 = 0.25, and from t =
			// 2 onward it stays at 1.
			GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);
			GUI.skin.label.normal.textColor = textColor;
			GUI.skin.button.normal.textColor = buttonColor;
			GUI.skin.button.hover.textColor = buttonColor;
			GUI.skin.button.active.textColor = buttonColor;
			GUI.skin.button.focused.textColor = buttonColor;
			GUI.skin.label.font = textFont;
			GUI.skin.button.font = buttonFont;
			GUI.skin.button.alignment = TextAnchor.MiddleLeft;
		}
		base.OnGUI();
	}
	/// <summary>
	/// Deactivate this instance.
	/// </summary>
	public void Deactivate() {
		// Reopening this menu starts focused on the first row.
		set_initFocusIndex(0);
		// The row methods set the flag before calling Deactivate, so this save stores the new
		// value; calls made through a MenuShowFrameRate reference, as in MenuVideoSettings, reach
		// this method and not the base one.
		SaveLoad.Save();
		base.Deactivate();
		return;
	}
	/// <summary>
	/// Shows the frame rate.
	/// </summary>
	void ShowFPSMethod() {
		SystemManager.PlayDecisionSE();
		Common.MyAccount.showFrameRate = true;
		Deactivate();
		Hide();
		menuVideoSettingsList.Show();
		// This resolves to the inherited public Activate, because MenuVideoSettings declares its
		// own Activate private, which is the version that also activates menuVideoSettingsList.
		menuVideoSettings.Activate();
		menuVideoSettings.Show();
		// Restarts the settings menu's keyWait at the same default that every menu sets in Start.
		menuVideoSettings.keyWait = Common.keyWaitDefaultTime;
		return;
	}
	void HideFPSMethod() {
		SystemManager.PlayDecisionSE();
		Common.MyAccount.showFrameRate = false;
		Deactivate();
		Hide();
		menuVideoSettingsList.Show();
		menuVideoSettings.Activate();
		menuVideoSettings.Show();
		menuVideoSettings.keyWait = Common.keyWaitDefaultTime;
		return;
	}
	/// <summary>
	/// Exits the method.
	/// </summary>
	void ExitMethod() {
		SystemManager.PlayCancelSE();
		Deactivate();
		Hide();
		menuVideoSettingsList.Show();
		menuVideoSettings.Activate();
		menuVideoSettings.Show();
		menuVideoSettings.keyWait = Common.keyWaitDefaultTime;
		return;
	}
}
