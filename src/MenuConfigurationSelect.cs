/*
 * Shows a pop-up list for choosing which of three saved key configurations MyAccount.usingConfig
 * points to, plus a cancel entry. Choosing entry 0, 1 or 2 stores that number and forces an OnGUI
 * pass on MenuControllerSettings and MenuControllerSettingsList so the list row shows the new
 * number. It then closes this menu and hands input back to MenuControllerSettings. Cancel hands
 * back the same way without changing the number. Sibling components and the OptionScript styling
 * source are found with GetComponent on the same GameObject in Start, so they must be attached
 * there.
 */
using UnityEngine;
using static Common;

public class MenuConfigurationSelect : MenuButtonListScript {
	public GUISkin menuSkin; // GUI skin.
	public Font textFont;
	public Color textColor;
	public Font buttonFont;
	public Color buttonColor;
	public MenuControllerSettingsList menuControllerSettingsList;
	public MenuControllerSettings menuControllerSettings;
	private void Start () {
		//--------------- MenuBottonList Start.
		//---  MainSetting.
		buttonPos = new Vector2 (280, -293f);
		buttonSize = 40;
		buttonLength = 450;
		is_activated = false;
		is_shown = false;
		keyWait = keyWaitDefaultTime;
		//---  Contents List.
		contents = new System.Collections.Generic.List<Contents> (4);
		int i = 0;
		menuControllerSettingsList = GetComponent<MenuControllerSettingsList>();
		menuControllerSettings = GetComponent<MenuControllerSettings>();
		//---  #1.
		contents.Add (new Contents ());
		contents [i].name = " " + Gettext.VS.Strings.T("#1");
		contents [i].explanation = Gettext.VS.Strings.T("キーコンフィグ#1を使用します");
		contents [i].focus_method = BackMethod;
		contents [i].execute_method = Number01Method;
		i++;
		//---  #2.
		contents.Add (new Contents ());
		contents [i].name = " " + Gettext.VS.Strings.T("#2");
		contents [i].explanation = Gettext.VS.Strings.T("キーコンフィグ#2を使用します");
		contents [i].focus_method = BackMethod;
		contents [i].execute_method = Number02Method;
		i++;
		//---  #3.
		contents.Add (new Contents ());
		contents [i].name = " " + Gettext.VS.Strings.T("#3");
		contents [i].explanation = Gettext.VS.Strings.T("キーコンフィグ#3を使用します");
		contents [i].focus_method = BackMethod;
		contents [i].execute_method = Number03Method;
		i++;
		//---  CANCEL.
		contents.Add (new Contents ());
		contents [i].name = " " + Gettext.VS.Strings.T("キャンセル");
		contents [i].explanation = Gettext.VS.Strings.T("戻ります");
		contents [i].focus_method = BackMethod;
		contents [i].execute_method = ExitMethod;
		contents [i].margine = 20;
		i++;
		// Opens with focus on the current configuration: usingConfig 0..2 maps straight to entry
		// index 0..2, and any other value, such as -1, gives -1.
		if (MyAccount.usingConfig >= 0 && MyAccount.usingConfig <= 2) {
			initFocusIndex = MyAccount.usingConfig;
		} else {
			initFocusIndex = -1;
		}
		exitMethod = ExitMethod;
		escapeMethod = ExitMethod;
		//---  Copy from OptionScript.
		OptionScript optionScript = GetComponent<OptionScript>();
		menuSkin = optionScript.menuSkin;
		guiDepthContent = optionScript.guiDepthContent;
		textFont = optionScript.textFont;
		textColor = optionScript.textColor;
		buttonFont = optionScript.buttonFont;
		buttonColor = optionScript.buttonColor;
		fadeInTime = optionScript.fadeInTime;
		//---  MenuBottonList Start.
		base.Start ();
		
	}
	public void OnGUI () {
		if (is_shown) {
			GUI.skin = menuSkin;
			// Fades in by lowering alpha only, since Color.black is (0,0,0,1): with fadeInTime 1,
			// at 0.25 s after level load the factor is 0.75 and alpha is 0.25. From fadeInTime on,
			// the factor clamps to 0 and the colour is opaque white.
			GUI.color = Color.white-Color.black*Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);
			GUI.skin.label.normal.textColor = textColor;
			GUI.skin.button.normal.textColor = buttonColor;
			GUI.skin.button.hover.textColor = buttonColor;
			GUI.skin.button.active.textColor = buttonColor;
			GUI.skin.button.focused.textColor = buttonColor;
			GUI.skin.label.font = textFont;
			GUI.skin.button.font = buttonFont;
			GUI.skin.button.alignment = TextAnchor.UpperLeft;
		}
		//---  MenuBottonList OnGUI.
		base.OnGUI ();
	}
	/// <summary>
	/// Private, so Deactivate calls made from other classes reach the base method. Only this
	/// class's own paths re-aim the initial focus at the current configuration and save.
	/// </summary>
	private void Deactivate() {
		if (MyAccount.usingConfig >= 0 && MyAccount.usingConfig <= 2) {
			initFocusIndex = MyAccount.usingConfig;
		} else {
			initFocusIndex = -1;
		}
		SaveLoad.Save();

		base.Deactivate();
	}
	/// <summary>
	/// usingConfig is set before the forced OnGUI passes so the list row reads the new number, for
	/// example number 1 shows as #2. It is also set before Deactivate so the save and the next
	/// initial focus match it.
	/// </summary>
	private void NumberMethod(int number) {
		SystemManager.PlayDecisionSE ();
		MyAccount.usingConfig = number;
		menuControllerSettings.CallOnGUI();
		menuControllerSettingsList.CallOnGUI();
		Deactivate ();
		Hide ();
		menuControllerSettingsList.Show ();
		menuControllerSettings.Activate ();
		menuControllerSettings.Show ();
		menuControllerSettings.keyWait = keyWaitDefaultTime;
	}
	private void Number01Method() {
		NumberMethod (0);
	}
	private void Number02Method() {
		NumberMethod (1);
	}
	private void Number03Method() {
		NumberMethod (2);
	}
	private void ExitMethod () {
		SystemManager.PlayCancelSE();
		Deactivate ();
		Hide ();
		menuControllerSettingsList.Show ();
		menuControllerSettings.Activate ();
		menuControllerSettings.Show ();
		menuControllerSettings.keyWait = keyWaitDefaultTime;
	}
}
