/*
 * Offers joypad-plus-keyboard or keyboard-only input, plus cancel, as a sub-menu of
 * MenuControllerSettings. Either choice writes MyAccount.useJoyPad, saves through Deactivate,
 * hides this menu and returns input to MenuControllerSettings. Cancel returns the same way without
 * changing the flag.
 */
using UnityEngine;
using static Common;

public class MenuInputDevice : MenuButtonListScript {
	public GUISkin menuSkin; // GUI skin.
	public Font textFont;
	public Color textColor;
	public Font buttonFont;
	public Color buttonColor;
	public MenuControllerSettingsList menuControllerSettingsList;
	public MenuControllerSettings menuControllerSettings;

	/// <summary>
	/// Declared public and new, so it hides the base Start instead of overriding it, and base.Start
	/// is still called at the end.
	/// </summary>
	public new void Start () {
		//--------------- MenuBottonList Start.
		//---  MainSetting.
		buttonPos = new Vector2 (280, -350f);
		buttonSize = 40;
		buttonLength = 450;
		is_activated = false;
		is_shown = false;
		keyWait = keyWaitDefaultTime;
		//---  Contents List.
		contents = new System.Collections.Generic.List<Contents> (3);
		int i = 0;
		//---  Enable
		contents.Add (new Contents ());
		contents [i].name = " " + Gettext.VS.Strings.T("ジョイパッド併用");
		contents [i].explanation = Gettext.VS.Strings.T("ジョイパッドとキーボードを使用します");
		contents [i].focus_method = BackMethod;
		contents [i].execute_method = EnableMethod;
		i++;
		//---  Disable
		contents.Add (new Contents ());
		contents [i].name = " " + Gettext.VS.Strings.T("キーボードのみ");
		contents [i].explanation = Gettext.VS.Strings.T("キーボードのみを使用します");
		contents [i].focus_method = BackMethod;
		contents [i].execute_method = DisableMethod;
		i++;
		//---  CANCEL.
		contents.Add (new Contents ());
		contents [i].name = " " + Gettext.VS.Strings.T("キャンセル");
		contents [i].explanation = Gettext.VS.Strings.T("戻ります");
		contents [i].focus_method = BackMethod;
		contents [i].execute_method = ExitMethod;
		contents [i].margine = 20;
		i++;
		// Opens on the current setting: entry 0 when useJoyPad is true, entry 1 otherwise.
		if (MyAccount.useJoyPad) {
			initFocusIndex = 0;
		} else {
			initFocusIndex = 1;
		}
		exitMethod = ExitMethod;
		escapeMethod = ExitMethod;
		menuControllerSettingsList = GetComponent<MenuControllerSettingsList>();
		menuControllerSettings = GetComponent<MenuControllerSettings>();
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
			// Raises alpha only, from 0 at level load to 1 once fadeInTime has passed, so halfway
			// through alpha is 0.5.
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
	/// Re-aims initFocusIndex from the flag each time so a later opening lands on the newly chosen
	/// entry, then saves. Private, so Deactivate calls from MenuControllerSettings reach the base
	/// method instead.
	/// </summary>
	private void Deactivate() {
		if (MyAccount.useJoyPad) {
			initFocusIndex = 0;
		} else {
			initFocusIndex = 1;
		}
		SaveLoad.Save();
		base.Deactivate();
	}
	private void EnableMethod() {
		SystemManager.PlayDecisionSE ();
		// The flag is set before Deactivate so both the save and the next initial focus include
		// it.
		MyAccount.useJoyPad = true;
		Deactivate ();
		Hide ();
		menuControllerSettingsList.Show ();
		// MenuControllerSettings.Activate also reactivates the list, and keyWait is reset to
		// keyWaitDefaultTime as in that menu's Start.
		menuControllerSettings.Activate ();
		menuControllerSettings.Show ();
		menuControllerSettings.keyWait = keyWaitDefaultTime;
	}
	private void DisableMethod() {
		SystemManager.PlayDecisionSE ();
		MyAccount.useJoyPad = false;
		Deactivate ();
		Hide ();
		menuControllerSettingsList.Show ();
		menuControllerSettings.Activate ();
		menuControllerSettings.Show ();
		menuControllerSettings.keyWait = keyWaitDefaultTime;
	}
	/// <summary>
	/// Same hand-back as the two choices but leaves useJoyPad as it is, so Deactivate re-aims focus
	/// at the unchanged setting.
	/// </summary>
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
