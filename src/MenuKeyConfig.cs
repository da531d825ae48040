/*
 * Runs the key-configuration menu for the configuration in MyAccount.usingConfig, which
 * MenuControllerSettings opens without hiding itself. Its entries open sub-menus for joypad axes,
 * joypad buttons, keyboard keys, loading a settings file and applying presets. Each opener saves,
 * closes this menu, closes and hides MenuControllerSettings and its list, then activates and shows
 * the target. Cancel saves and reactivates MenuControllerSettings without showing it again. The
 * menu's vertical position follows usingConfig and is recomputed on each shown frame.
 */
using UnityEngine;
using static Common;

public class MenuKeyConfig : MenuButtonListScript {
	public GUISkin menuSkin; // GUI skin.
	public Font textFont;
	public Color textColor;
	public Font buttonFont;
	public Color buttonColor;
	public OptionScript optionScript;
	public MenuControllerSettings menuControllerSettings;
	public MenuSensitivity menuSensitivity;
	public MenuSensitivityList menuSensitivityList;
	public MenuJoyPadAxis menuJoyPadAxis;
	public MenuJoyPadButton menuJoyPadButton;
	public MenuKeyboard menuKeyboard;
	public MenuControllerSettingsList menuControllerSettingsList;
	public MenuResetKeyConfig menuResetKeyConfig;
	public MenuLoadKeyConfig menuLoadKeyConfig;
	/// <summary>
	/// Positions of entries in contents, recorded while Start builds the list.
	/// </summary>
	public int menuSensitivityIndex;
	public int menuJoyPadAxisIndex;
	public int menuJoyPadButtonIndex;
	public int menuKeyboardIndex;
	public int menuLoadKeyConfigIndex;
	public int menuResetKeyConfigIndex;
	public int exitIndex;
	/// <summary>
	/// Adds five sub-menus before any Start runs. MenuLoadKeyConfig is added in
	/// menuLoadKeyConfigMethod instead.
	/// </summary>
	void Awake() {
		menuSensitivity = gameObject.AddComponent<MenuSensitivity>();
		menuJoyPadAxis = gameObject.AddComponent<MenuJoyPadAxis>();
		menuJoyPadButton = gameObject.AddComponent<MenuJoyPadButton>();
		menuKeyboard = gameObject.AddComponent<MenuKeyboard>();
		menuResetKeyConfig = gameObject.AddComponent<MenuResetKeyConfig>();
	}
	private void Start () {
		//--------------- MenuBottonList Start.
		//---  MainSetting.
		buttonPos = new Vector2 (-65f, -187f + 56*MyAccount.usingConfig);
		buttonSize = 40;
		buttonLength = 500;
		is_activated = false;
		is_shown = false;
		keyWait = keyWaitDefaultTime;
		
		//---  Contents List.
		contents = new System.Collections.Generic.List<Contents> (6);
		// MenuControllerSettings and its list share this GameObject, because
		// MenuControllerSettings.Awake adds this component there.
		int i = 0;
		optionScript = GetComponent<OptionScript>();
		menuControllerSettings = GetComponent<MenuControllerSettings>();
		menuControllerSettingsList = GetComponent<MenuControllerSettingsList>();
		menuSensitivityList = GetComponent<MenuSensitivityList>();
		//---  menuJoyPadAxis
		contents.Add (new Contents ());
		contents [i].name = " " + Gettext.VS.Strings.T("ジョイパッド操作軸設定");
		contents [i].explanation = Gettext.VS.Strings.T("ジョイパッドの操作軸を設定します");
		contents [i].focus_method = BackMethod;
		contents [i].focus_method += ForwardMethod;
		contents [i].execute_method = menuJoyPadAxisMethod;
		menuJoyPadAxisIndex = i;
		i++;
		//---  menuJoyPadButton
		contents.Add (new Contents ());
		contents [i].name = " " + Gettext.VS.Strings.T("ジョイパッドボタン設定");
		contents [i].explanation = Gettext.VS.Strings.T("ジョイパッドのボタンを設定します");
		contents [i].focus_method = BackMethod;
		contents [i].focus_method += ForwardMethod;
		contents [i].execute_method = menuJoyPadButtonMethod;
		menuJoyPadButtonIndex = i;
		i++;

		//---  menuKeyboard
		contents.Add (new Contents ());
		contents [i].name = " " + Gettext.VS.Strings.T("キーボード設定");
		contents [i].explanation = Gettext.VS.Strings.T("キーボードの操作キーを設定します");
		contents [i].focus_method = BackMethod;
		contents [i].focus_method += ForwardMethod;
		contents [i].execute_method = menuKeyboardMethod;
		menuKeyboardIndex = i;
		i++;
		//---  load key config
		contents.Add (new Contents ());
		contents [i].name = " " + Gettext.VS.Strings.T("設定ファイルの読込み");
		contents [i].explanation = Gettext.VS.Strings.T("設定ファイルを読込みます");
		contents [i].focus_method = BackMethod;
		contents [i].focus_method += ForwardMethod;
		contents [i].execute_method = menuLoadKeyConfigMethod;
		menuLoadKeyConfigIndex = i;
		i++;
		//---  ResetKeyConfig
		contents.Add (new Contents ());
		contents [i].name = " " + Gettext.VS.Strings.T("プリセット設定の適用");
		contents [i].explanation = Gettext.VS.Strings.T("プリセット設定を適用します");
		contents [i].focus_method = BackMethod;
		contents [i].focus_method += ForwardMethod;
		contents [i].execute_method = menuResetKeyConfigMethod;
		menuResetKeyConfigIndex = i;
		i++;

		//---  Cancel.
		contents.Add (new Contents ());
		contents [i].name = " " + Gettext.VS.Strings.T("キャンセル");
		contents [i].explanation = Gettext.VS.Strings.T("戻ります");
		contents [i].margine = 20;
		contents [i].focus_method = BackMethod;
		contents [i].execute_method = ExitMethod;
		exitIndex = i;
		i++;
		// Focus starts on the joypad-axis entry, and Deactivate sets it back to 0.
		initFocusIndex = 0;
		exitMethod = ExitMethod;
		escapeMethod = ExitMethod;
		//---  Copy from OptionScript.
		menuSkin = optionScript.menuSkin;
		guiDepthContent = optionScript.guiDepthContent;
		textFont = optionScript.textFont;
		textColor = optionScript.textColor;
		buttonFont = optionScript.buttonFont;
		buttonColor = optionScript.buttonColor;
		fadeInTime = optionScript.fadeInTime;

		initExecuteMethodList();
		//---  MenuBottonList Start.
		base.Start ();
	}
	public void CallOnGUI () {
		OnGUI ();
	}
	private void OnGUI () {
		if (is_shown) {
			GUI.skin = menuSkin;
			// Alpha-only fade-in: with fadeInTime 2, alpha is 0.5 one second after level load.
			GUI.color = Color.white-Color.black*Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);
			GUI.skin.label.normal.textColor = textColor;
			GUI.skin.button.normal.textColor = buttonColor;
			GUI.skin.button.hover.textColor = buttonColor;
			GUI.skin.button.active.textColor = buttonColor;
			GUI.skin.button.focused.textColor = buttonColor;
			GUI.skin.label.font = textFont;
			GUI.skin.button.font = buttonFont;
			GUI.skin.button.alignment = TextAnchor.UpperLeft;
			// Start fixes the position once, but usingConfig can change later, for example when
			// MenuControllerSettings opens this menu for another configuration, so it is refreshed
			// while shown.
			buttonPos = new Vector2 (-65f, -187f + 56*MyAccount.usingConfig);
		}
		//---  MenuBottonList OnGUI.
		base.OnGUI ();
	}

	/// <summary>
	/// Public, unlike the private Deactivate in the sibling menus, so calls and delegates from
	/// MenuControllerSettings run this version: focus resets to the first entry and state is saved.
	/// </summary>
	public void Deactivate() {
		initFocusIndex = 0;
		SaveLoad.Save();
		base.Deactivate ();
	}
	private void menuSensitivityMethod() {
		SaveLoad.Save();
		SystemManager.PlayDecisionSE ();
		Deactivate ();
		Hide ();
		menuControllerSettings.Deactivate();
		menuControllerSettings.Hide();
		menuControllerSettingsList.Hide();
		menuSensitivity.Activate ();
		menuSensitivity.Show ();
		menuSensitivityList.Show ();
		menuSensitivity.keyWait = keyWaitDefaultTime;
	}
	/// <summary>
	/// Same pattern for each opener below: save, play the decision sound, close this menu, close
	/// the parent menu and its list, then open the target with a fresh keyWait.
	/// </summary>
	private void menuJoyPadAxisMethod() {
		SaveLoad.Save();
		SystemManager.PlayDecisionSE ();
		Deactivate ();
		Hide ();
		// MenuControllerSettings' Deactivate is private, so this reaches the base method. The list
		// is hidden on the next line but not deactivated by this call.
		menuControllerSettings.Deactivate();
		menuControllerSettings.Hide();
		menuControllerSettingsList.Hide();
		menuJoyPadAxis.Activate ();
		menuJoyPadAxis.Show ();
		menuJoyPadAxis.keyWait = keyWaitDefaultTime;
	}
	private void menuJoyPadButtonMethod() {
		SaveLoad.Save();
		SystemManager.PlayDecisionSE ();
		Deactivate ();
		Hide ();
		menuControllerSettings.Deactivate();
		menuControllerSettings.Hide();
		menuControllerSettingsList.Hide();
		menuJoyPadButton.Activate ();
		menuJoyPadButton.Show ();
		menuJoyPadButton.keyWait = keyWaitDefaultTime;
	}
	private void menuResetKeyConfigMethod() {
		SaveLoad.Save();
		SystemManager.PlayDecisionSE ();
		Deactivate ();
		Hide ();
		menuControllerSettings.Deactivate();
		menuControllerSettings.Hide();
		menuControllerSettingsList.Hide();
		menuResetKeyConfig.Activate ();
		menuResetKeyConfig.Show ();
		menuResetKeyConfig.keyWait = keyWaitDefaultTime;
	}
	private void menuLoadKeyConfigMethod() {
		SaveLoad.Save();
		SystemManager.PlayDecisionSE ();
		Deactivate ();
		Hide ();
		menuControllerSettings.Deactivate();
		menuControllerSettings.Hide();
		menuControllerSettingsList.Hide();
		// A new MenuLoadKeyConfig component is added on each call, and the field keeps the newest
		// one.
		menuLoadKeyConfig = gameObject.AddComponent<MenuLoadKeyConfig>();
		menuLoadKeyConfig.Activate ();
		menuLoadKeyConfig.Show ();
		menuLoadKeyConfig.keyWait = keyWaitDefaultTime;
	}
	private void menuKeyboardMethod() {
		SaveLoad.Save();
		SystemManager.PlayDecisionSE ();
		Deactivate ();
		Hide ();
		menuControllerSettings.Deactivate();
		menuControllerSettings.Hide();
		menuControllerSettingsList.Hide();
		menuKeyboard.Activate ();
		menuKeyboard.Show ();
		menuKeyboard.keyWait = keyWaitDefaultTime;
	}
	/// <summary>
	/// Reactivates MenuControllerSettings and its list through that menu's public Activate without
	/// calling Show, since opening this menu from MenuControllerSettings leaves that menu shown.
	/// </summary>
	private void ExitMethod () {
		SaveLoad.Save();
		SystemManager.PlayCancelSE();
		Deactivate ();
		Hide ();
		menuControllerSettings.Activate ();
		menuControllerSettings.keyWait = keyWaitDefaultTime;
	}
}
