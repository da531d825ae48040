/*
 * Runs the controller-settings menu, whose six entries cover the input device, the configuration
 * choice, editing key configurations 1 to 3, and leaving. Awake attaches the list and three
 * sub-menus to the same GameObject. Opening a sub-menu saves, deactivates this menu and its list,
 * closes the other sub-menus, and pins focus on the chosen entry. It also rewires that entry's
 * execute_method so executing it again closes the sub-menu and reactivates this menu.
 * MenuControllerSettingsList copies the first two entries' execute_method and focus on each OnGUI,
 * so the rewiring also applies to the list rows. Leaving hides everything and opens OptionScript.
 */
using UnityEngine;
using static Common;

public class MenuControllerSettings : MenuButtonListScript {
	public GUISkin menuSkin; // GUI skin.
	public Font textFont;
	public Color textColor;
	public Font buttonFont;
	public Color buttonColor;
	public OptionScript optionScript;
	public MenuControllerSettingsList menuControllerSettingsList;
	public MenuInputDevice menuInputDevice;
	public MenuConfigurationSelect menuConfigurationSelect;
	public MenuKeyConfig menuKeyConfig;
	/// <summary>
	/// Positions of entries in contents, recorded while Start builds the list so the handlers index
	/// by these instead of by literal numbers.
	/// </summary>
	public int inputDeviceIndex;
	public int configurationIndex;
	public int keyConfig1Index;
	public int keyConfig2Index;
	public int keyConfig3Index;
	public int exitIndex;

	/// <summary>
	/// Components added here exist before any Start runs, so the GetComponent lookups in the
	/// siblings' Start and in this class find them.
	/// </summary>
	void Awake() {
		menuControllerSettingsList = gameObject.AddComponent<MenuControllerSettingsList>();
		menuInputDevice = gameObject.AddComponent<MenuInputDevice>();
		menuConfigurationSelect = gameObject.AddComponent<MenuConfigurationSelect>();
		menuKeyConfig = gameObject.AddComponent<MenuKeyConfig>();
	}
	private void Start () {
		//--------------- MenuBottonList Start.
		//---  MainSetting.
		buttonPos = new Vector2 (-650f, -350f);
		buttonSize = 40;
		buttonLength = 580;
		is_activated = false;
		is_shown = false;
		keyWait = keyWaitDefaultTime;
		
		//---  Contents List.
		contents = new System.Collections.Generic.List<Contents> (6);
		int i = 0;
		optionScript = GetComponent<OptionScript>();
		//---  使用入力機器
		contents.Add (new Contents ());
		contents [i].name = " " + Gettext.VS.Strings.T("使用入力機器");
		contents [i].explanation = Gettext.VS.Strings.T("ジョイパッドの使用/不使用を切り替えます");
		contents [i].focus_method = BackMethod;
		// focus_method is a multicast delegate: += chains ForwardMethod after BackMethod, while
		// the exit entry keeps BackMethod alone.
		contents [i].focus_method += ForwardMethod;
		contents [i].execute_method = InputDeviceMethod;
		inputDeviceIndex = i;
		i++;
		//---  Configuration
		contents.Add (new Contents ());
		contents [i].name = " " + Gettext.VS.Strings.T("保存したキーコンフィグを選択");
		contents [i].explanation = Gettext.VS.Strings.T("保存したキーコンフィグを#1～#3から選びます");
		contents [i].focus_method = BackMethod;
		contents [i].focus_method += ForwardMethod;
		contents [i].execute_method = ConfigurationMethod;
		configurationIndex = i;
		i++;
		//---  KeyConfig1
		contents.Add (new Contents ());
		contents [i].name = "     " + Gettext.VS.Strings.T("キーコンフィグ#1");
		contents [i].explanation = Gettext.VS.Strings.T("キーコンフィグ#1の設定を編集します");
		contents [i].margine = 50;
		contents [i].focus_method = BackMethod;
		contents [i].focus_method += ForwardMethod;
		contents [i].execute_method = keyConfig1Method;
		keyConfig1Index = i;
		i++;
		//---  KeyConfig2
		contents.Add (new Contents ());
		contents [i].name = "     " + Gettext.VS.Strings.T("キーコンフィグ#2");
		contents [i].explanation = Gettext.VS.Strings.T("キーコンフィグ#2の設定を編集します");
		contents [i].margine = 50;
		contents [i].focus_method = BackMethod;
		contents [i].focus_method += ForwardMethod;
		contents [i].execute_method = keyConfig2Method;
		keyConfig2Index = i;
		i++;
		//---  KeyConfig3
		contents.Add (new Contents ());
		contents [i].name = "     " + Gettext.VS.Strings.T("キーコンフィグ#3");
		contents [i].explanation = Gettext.VS.Strings.T("キーコンフィグ#3の設定を編集します");
		contents [i].margine = 50;
		contents [i].focus_method = BackMethod;
		contents [i].focus_method += ForwardMethod;
		contents [i].execute_method = keyConfig3Method;
		keyConfig3Index = i;
		i++;
		//---  Cancel.
		contents.Add (new Contents ());
		contents [i].name = " " + Gettext.VS.Strings.T("オプションズに戻る");
		contents [i].explanation = Gettext.VS.Strings.T("コントローラー設定を終了します");
		contents [i].margine = 300;
		contents [i].focus_method = BackMethod;
		contents [i].execute_method = ExitMethod;
		exitIndex = i;
		i++;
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
	/// <summary>
	/// Lets other menus force a draw pass, for example MenuConfigurationSelect refreshes this menu
	/// right after changing usingConfig.
	/// </summary>
	public void CallOnGUI () {
		OnGUI ();
	}
	
	private void OnGUI () {
		if (is_shown) {
			GUI.skin = menuSkin;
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
		//---  MenuButtonListではアクティブ切替時にExplanationを表示しないので.
		if (is_shown) {
			MenuUpdateExplanation();
		}
	}
	private void OpenRecordMenu() {
		optionScript.Activate();
		optionScript.Show();
	}
	private void InputDeviceMethod() {
		SaveLoad.Save();
		SystemManager.PlayDecisionSE ();
		Deactivate ();
		// Reaches the base Deactivate, because MenuConfigurationSelect's own Deactivate is
		// private.
		menuConfigurationSelect.Deactivate();
		menuConfigurationSelect.Hide();
		menuKeyConfig.Deactivate();
		menuKeyConfig.Hide();
		focusIndex = inputDeviceIndex;
		// Replaces the entry's action: executing it while the sub-menu is open deactivates and
		// hides the sub-menu, plays the cancel sound, then calls this class's Activate, which also
		// reactivates the list.
		contents [inputDeviceIndex].execute_method = menuInputDevice.Deactivate;
		contents [inputDeviceIndex].execute_method += menuInputDevice.Hide;
		contents [inputDeviceIndex].execute_method += SystemManager.PlayCancelSE;
		contents [inputDeviceIndex].execute_method += Activate;
		menuInputDevice.Activate ();
		menuInputDevice.Show ();
	}
	private void ConfigurationMethod() {
		SaveLoad.Save();
		SystemManager.PlayDecisionSE ();
		Deactivate ();
		menuInputDevice.Deactivate();
		menuInputDevice.Hide();
		menuKeyConfig.Deactivate();
		menuKeyConfig.Hide();
		focusIndex = configurationIndex;
		contents [configurationIndex].execute_method = menuConfigurationSelect.Deactivate;
		contents [configurationIndex].execute_method += menuConfigurationSelect.Hide;
		contents [configurationIndex].execute_method += SystemManager.PlayCancelSE;
		contents [configurationIndex].execute_method += Activate;
		menuConfigurationSelect.Activate ();
		menuConfigurationSelect.Show ();
	}
	public void keyConfigMethod(int index) {
		SystemManager.PlayDecisionSE ();
		keyConfigMethodWithoutSE(index);
	}
	/// <summary>
	/// Handles index 0..2 and lands on entry keyConfig1Index + index, for example index 1 gives 2 +
	/// 1 = 3, the second key-configuration row. It leaves focusIndex alone because the keyConfigN
	/// wrappers set it first. Unlike the other openers, it also makes the chosen configuration
	/// current.
	/// </summary>
	public void keyConfigMethodWithoutSE(int index) {
		SaveLoad.Save();
		Deactivate ();
		menuInputDevice.Deactivate();
		menuInputDevice.Hide();
		menuConfigurationSelect.Deactivate();
		menuConfigurationSelect.Hide();
		MyAccount.usingConfig = index;
		int i = keyConfig1Index + index;
		contents [i].execute_method = menuKeyConfig.Deactivate;
		contents [i].execute_method += menuKeyConfig.Hide;
		contents [i].execute_method += SystemManager.PlayCancelSE;
		contents [i].execute_method += Activate;
		// Saves with the new usingConfig in place, then reloads before the key-config menu is
		// activated.
		SaveLoad.Save();
		SaveLoad.Load ();
		menuKeyConfig.Activate ();
		menuKeyConfig.Show ();
	}
	private void keyConfig1Method() {
		focusIndex = keyConfig1Index;
		keyConfigMethod (0);
	}
	private void keyConfig2Method() {
		focusIndex = keyConfig2Index;
		keyConfigMethod (1);
	}
	private void keyConfig3Method() {
		focusIndex = keyConfig3Index;
		keyConfigMethod (2);
	}
	/// <summary>
	/// Hides the base Activate and activates the list first, so both take input together. Delegates
	/// built from Activate inside this class bind to this version.
	/// </summary>
	public void Activate() {
		menuControllerSettingsList.Activate ();
		base.Activate ();
	}
	/// <summary>
	/// Private, so calls from other classes, such as MenuKeyConfig's, reach the base Deactivate
	/// without this save and without deactivating the list.
	/// </summary>
	private void Deactivate() {
		SaveLoad.Save();
		menuControllerSettingsList.Deactivate ();
		base.Deactivate ();
	}
	/// <summary>
	/// Every sub-menu is shut and the list hidden before OptionScript is activated and shown, so
	/// none stays drawn over the options menu.
	/// </summary>
	private void ExitMethod () {
		SaveLoad.Save();
		SystemManager.PlayCancelSE();
		Deactivate ();
		Hide ();
		menuInputDevice.Deactivate();
		menuInputDevice.Hide();
		menuConfigurationSelect.Deactivate();
		menuConfigurationSelect.Hide();
		menuKeyConfig.Deactivate();
		menuKeyConfig.Hide();
		menuControllerSettingsList.Hide ();
		OpenRecordMenu();
	}
}
