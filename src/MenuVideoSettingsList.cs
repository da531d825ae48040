/*
 * A four-row label list shown beside MenuVideoSettings that displays the current value of each
 * setting: window mode, resolution, frame rate cap and whether the frame rate is shown. Start
 * fills the labels once. Each OnGUI then copies tooltip, explanation and execute_method from the
 * matching MenuVideoSettings rows, mirrors that menu's focus, refreshes the labels, draws through
 * the base class, and writes a mouse-hover change of focus back to MenuVideoSettings.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuVideoSettingsList : MenuLabelListWithClickableScript {
	public GUISkin menuSkin = null;
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() {
		menuPos = new Vector2(-230.0f, -350.0f);
		menuSize = 40;
		menuLength = 400;
		is_shown = false;
		is_activated = false;
		contents = new List<Common.Contents>(4);
		// With capacity 4 this adds four placeholder rows whose delegates are Common.NullMethod
		// until OnGUI copies the real ones.
		for (int iCnt = 0; iCnt < contents.Capacity; ++iCnt) {
			contents.Add(new Common.Contents());
			contents[iCnt].explanation = string.Empty;
			contents[iCnt].focus_method = Common.NullMethod;
			contents[iCnt].execute_method = Common.NullMethod;
		}
		//フルスクリーン
		{
			int a = 0;
			if (Screen.fullScreen) {
				contents[a].name = Gettext.VS.Strings.T("全画面表示");
			} else {
				contents[a].name = Gettext.VS.Strings.T("ウィンドウ表示");
			}
			a++;
		}
		//解像度
		{
			int a = 1;
			VideoResolution.ExtendResolution intResult = VideoResolution.ChooseNearestResolution(Screen.width, Screen.height);
			// Only an exact width and height match shows the mode's string; any other size, for
			// example a resized window, gets the custom label.
			if (intResult.reso.width == Screen.width && intResult.reso.height == Screen.height) {
				contents[a].name = intResult.CreateString();
			} else {
				contents[a].name = Gettext.VS.Strings.T("カスタム");
			}
			a++;
		}
		//フレームレート
		{
			int a = 2;
			// The number is followed by a translated suffix, so a cap of 30 shows "30" then that
			// suffix.
			contents[a].name = Common.MyAccount.targetFrameRate.ToString() + Gettext.VS.Strings.T("fps");
			a++;
		}
		//フレームレート表示
		{
			int a = 3;
			if (Common.MyAccount.showFrameRate) {
				contents[a].name = Gettext.VS.Strings.T("表示");
			} else {
				contents[a].name = Gettext.VS.Strings.T("非表示");
			}
		}
		OptionScript optionScript = GetComponent<OptionScript>();
		menuSkin = optionScript.menuSkin;
		guiDepthContent = optionScript.guiDepthContent;
		textFont = optionScript.textFont;
		textColor = optionScript.textColor;
		fadeInTime = optionScript.fadeInTime;
		base.Start();
	}
	/// <summary>
	/// Raises the GU event.
	/// </summary>
	void OnGUI() {
		int intLoopCount = 0;
		// Looked up every frame, and the copy below runs only if it has at least as many rows as
		// this list.
		MenuVideoSettings menuVideoSettings = GetComponent<MenuVideoSettings>();
		// content 情報を最新にする。
		if (contents.Count <= menuVideoSettings.contents.Count) {
			// MenuVideoSettings has five rows, so rows 0 to 3 are copied and its exit row has no
			// counterpart here.
			for (intLoopCount = 0; intLoopCount < contents.Count; ++intLoopCount) {
				// Example: row 2 gets "indicater_2_" followed by that settings row's name,
				// including its leading space.
				contents[intLoopCount].toolTip = "indicater_" + intLoopCount + "_" + menuVideoSettings.contents[intLoopCount].name;
				contents[intLoopCount].explanation = menuVideoSettings.contents[intLoopCount].explanation;
				contents[intLoopCount].execute_method = menuVideoSettings.contents[intLoopCount].execute_method;
			}
		}
		focusIndex = menuVideoSettings.focusIndex;
		if (focusIndex >= contents.Count) {
			// Focus on the exit row (index 4) has no label here, so it becomes -1 and no label is
			// focused.
			focusIndex = -1;
		}
		//フルスクリーン
		{
			int a = 0;
			if (Screen.fullScreen) {
				contents[a].name = Gettext.VS.Strings.T("全画面表示");
			} else {
				contents[a].name = Gettext.VS.Strings.T("ウィンドウ表示");
			}
			++a;
		}
		//解像度
		if (is_shown) {
			// Only this label waits for is_shown, so ChooseNearestResolution is not called every
			// frame while the list is hidden.
			int a = 1;
			VideoResolution.ExtendResolution intResult = VideoResolution.ChooseNearestResolution(Screen.width, Screen.height);
			if (intResult.reso.width == Screen.width && intResult.reso.height == Screen.height) {
				contents[a].name = intResult.CreateString();
			} else {
				contents[a].name = Gettext.VS.Strings.T("カスタム");
			}
			++a;
		}
		//フレームレート
		{
			int a = 2;
			contents[a].name = Common.MyAccount.targetFrameRate.ToString() + Gettext.VS.Strings.T("fps");
			++a;
		}
		//フレームレート表示
		{
			int a = 3;
			if (Common.MyAccount.showFrameRate) {
				contents[a].name = Gettext.VS.Strings.T("表示");
			} else {
				contents[a].name = Gettext.VS.Strings.T("非表示");
			}
		}
		GUI.skin = menuSkin;
		base.OnGUI();
		//マウスでのカーソルの移動を先に反映させる。
		if (menuButtonMouseHoverIndex >= 0
			&& menuButtonMouseHoverIndex != focusIndex
			&& menuVideoSettings.isMouseMoved && menuVideoSettings.is_activated) {
			// Hover moves focus only when the settings menu saw the mouse move and is active, so
			// an inactive settings menu keeps its focus.
			focusIndex = menuButtonMouseHoverIndex;
			isMouseMoved = false;
			mousePosition = Input.mousePosition;
			prevMousePosition = mousePosition;
		}
		// Writes the focus, including any hover change, back to MenuVideoSettings; -1 is never
		// written back, so its exit-row focus survives.
		if (focusIndex != menuVideoSettings.focusIndex && focusIndex >= 0) menuVideoSettings.focusIndex = focusIndex;
	}
}
