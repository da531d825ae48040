/*
 * A four-row menu that caps the frame rate at 15, 30 or 60 per second, or cancels, and then hands
 * control back to the video settings menu. Each rate row stores the value in
 * Common.MyAccount.targetFrameRate and applies it to Application.targetFrameRate and
 * Time.captureFramerate. It then follows the cancel row's return path: deactivate (resetting focus
 * and saving), hide, show MenuVideoSettingsList, and activate and show MenuVideoSettings. Start
 * takes the styling and both menu references from components on the same GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuTargetFrameRate : MenuButtonListScript {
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
		buttonPos = new Vector2(200.0f, -236);
		buttonSize = 40;
		buttonLength = 450;
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;
		// Four rows are added below, so the list never grows past this capacity.
		contents = new List<Common.Contents>(4);
		// 低
		{
			int a = 0;
			contents.Add(new Common.Contents());
			contents[a].name = " " + Gettext.VS.Strings.T("");
			contents[a].explanation = Gettext.VS.Strings.T("フレームレートの最高値を15fpsにします");
			contents[a].focus_method = BackMethod;
			contents[a].execute_method = LowFPSMethod;
			a++;
		}
		// 中
		{
			int a = 1;
			contents.Add(new Common.Contents());
			contents[a].name = " " + Gettext.VS.Strings.T("");
			contents[a].explanation = Gettext.VS.Strings.T("フレームレートの最高値を30fpsにします");
			contents[a].focus_method = BackMethod;
			contents[a].execute_method = MiddleFPSMethod;
			a++;
		}
		// 高
		{
			int a = 2;
			contents.Add(new Common.Contents());
			contents[a].name = " " + Gettext.VS.Strings.T("");
			contents[a].explanation = Gettext.VS.Strings.T("フレームレートの最高値を60fpsにします");
			contents[a].focus_method = BackMethod;
			contents[a].execute_method = HighFPSMethod;
			a++;
		}
		// キャンセル
		{
			int a = 3;
			contents.Add(new Common.Contents());
			contents[a].name = " " + Gettext.VS.Strings.T("キャンセル");
			contents[a].explanation = Gettext.VS.Strings.T("戻ります");
			contents[a].focus_method = BackMethod;
			contents[a].execute_method = ExitMethod;
			contents[a].margine = 20;
		}
		set_initFocusIndex(0);
		exitMethod = ExitMethod;
		escapeMethod = ExitMethod;
		// 他のメニューへの参照を保持する
		menuVideoSettings = GetComponent<MenuVideoSettings>();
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
			// The fade is measured from level load, not from when this menu opened, so a menu
			// opened after fadeInTime has passed appears fully opaque at once.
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
		// Focus returns to the first rate row, and the save stores whichever rate the calling row
		// has already written to Common.MyAccount.
		set_initFocusIndex(0);
		SaveLoad.Save();
		base.Deactivate();
		return;
	}
	/// <summary>
	/// Sets the frame rate cap to 15 fps.
	/// </summary>
	void LowFPSMethod() {
		SystemManager.PlayDecisionSE();
		// The value is stored first, so both engine settings and the save in Deactivate read the
		// same number.
		Common.MyAccount.targetFrameRate = 15;
		Application.targetFrameRate = Common.MyAccount.targetFrameRate;
		// Time.captureFramerate makes Time.deltaTime a fixed 1/N of a second per frame, so at 15
		// each frame advances game time by about 0.067 s however much real time passed.
		Time.captureFramerate = Common.MyAccount.targetFrameRate;
		Deactivate();
		Hide();
		// The same return sequence as ExitMethod, minus the cancel sound, which is replaced by the
		// decision sound played above.
		menuVideoSettingsList.Show();
		menuVideoSettings.Activate();
		menuVideoSettings.Show();
		menuVideoSettings.keyWait = Common.keyWaitDefaultTime;
		return;
	}
	void MiddleFPSMethod() {
		SystemManager.PlayDecisionSE();
		// Same steps as LowFPSMethod with 30, so game time advances about 0.033 s per frame.
		Common.MyAccount.targetFrameRate = 30;
		Application.targetFrameRate = Common.MyAccount.targetFrameRate;
		Time.captureFramerate = Common.MyAccount.targetFrameRate;
		Deactivate();
		Hide();
		menuVideoSettingsList.Show();
		menuVideoSettings.Activate();
		menuVideoSettings.Show();
		menuVideoSettings.keyWait = Common.keyWaitDefaultTime;
		return;
	}
	void HighFPSMethod() {
		SystemManager.PlayDecisionSE();
		// Same steps with 60, about 0.017 s of game time per frame.
		Common.MyAccount.targetFrameRate = 60;
		Application.targetFrameRate = Common.MyAccount.targetFrameRate;
		Time.captureFramerate = Common.MyAccount.targetFrameRate;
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
