/*
 * Six settings menus built on MenuButtonListScript, each filling the inherited contents list with
 * labelled entries whose delegates run when an entry is focused or chosen. Four submenus each
 * write one field of Common.MyAccount: target select mode, target view mode, unit of length and
 * view mode. Each then saves, hides itself and hands control back to MenuGameSettings and
 * MenuGameSettingsList. MenuLanguageSettings adds MenuLanguage and MenuLanguageSettingsList to its
 * GameObject in Awake, opens MenuLanguage as a submenu and returns to OptionScript on exit. Every
 * menu copies its skin, fonts, colours, GUI depth and fade time from the OptionScript on the same
 * GameObject, and restyles that skin in OnGUI before the base class draws.
 */
using UnityEngine;
using System.Collections.Generic;
using Gettext.VS;
using static SaveData;

/// <summary>
/// Submenu for Common.MyAccount.targetSelectMode: entry 0 stores RiskyUnitsOnly, entry 1 stores
/// AllUnits, and entry 2 cancels without changing the stored value.
/// </summary>
public class MenuTargetSelectMode : MenuButtonListScript
{
	/// <summary>
	/// skin to loop buttons
	/// </summary>
	public GUISkin menuSkin;

	/// <summary>
	/// font for Text
	/// </summary>
	public Font textFont;
	/// <summary>
	/// color To mark
	/// </summary>
	public Color textColor;

	/// <summary>
	/// font for Buttons
	/// </summary>
	public Font buttonFont;
	/// <summary>
	/// color for buttons
	/// </summary>
	public Color buttonColor;

	/// <summary>
	/// Menu controll cameraList
	/// </summary>
	public MenuGameSettingsList menuGameSettingsList;

	/// <summary>
	/// Menu controll camera option
	/// </summary>
	public MenuGameSettings menuGameSettings;


	/// Use this for initialization
	void Start ()
	{
		fadeInTime = 2.0f;
		buttonPos = new Vector2 (150, 268);
		buttonSize = 40;
		buttonLength = 450;
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;

		// Capacity 3 holds the two choices plus cancel; i is advanced after each Add, so the
		// indexed assignments always target the entry just added.
		contents =  new List<Common.Contents> (3);
		int i = 0;

		contents.Add (new Common.Contents ());
		contents [i].name = " " + Strings.T("高脅威ユニットのみ");
		contents [i].explanation =  Strings.T("脅威度（常時更新）が高いユニットからのみターゲットを選択します");
		// All three entries share BackMethod as focus_method; only execute_method differs per
		// entry.
		contents [i].focus_method = (()=>BackMethod ());
		contents [i].execute_method = (()=>TargetSelectModeTypeAMethod());
		++i;

		contents.Add (new Common.Contents ());
		contents [i].name = " " + Strings.T("全ユニットを対象");
		contents [i].explanation = Strings.T("全ユニットを対象に脅威度が高い順に選択します");
		contents [i].focus_method = (()=>BackMethod ());
		contents [i].execute_method = (()=>TargetSelectModeTypeBMethod());
		++i;

		contents.Add (new Common.Contents ());
		contents [i].name = " " + Strings.T("キャンセル");
		contents [i].explanation = Strings.T("戻ります");
		contents [i].focus_method = (()=>BackMethod ());
		contents [i].execute_method = (()=>ExitMethod());
		contents [i].margine = 20;
		++i;

		// Focus starts on the entry matching the saved mode; any other enum value leaves the focus
		// index untouched by this code.
		if (Common.MyAccount.targetSelectMode == SaveData.Account.TargetSelectMode.RiskyUnitsOnly) {
			set_initFocusIndex (0);
		} else if (Common.MyAccount.targetSelectMode == SaveData.Account.TargetSelectMode.AllUnits) {
			set_initFocusIndex (1);
		}

		// Both the exit and the escape hooks route to ExitMethod, so leaving by either path
		// behaves like choosing the cancel entry.
		exitMethod = (()=>ExitMethod ());
		escapeMethod = (()=>ExitMethod ());

		// GetComponent searches only this GameObject, so MenuGameSettingsList, MenuGameSettings
		// and OptionScript must sit beside this script; a missing OptionScript makes the next
		// lines throw.
		menuGameSettingsList = GetComponent<MenuGameSettingsList> ();
		menuGameSettings = GetComponent<MenuGameSettings> ();
		var optionScript = GetComponent<OptionScript> ();
		// These copies replace whatever was set on the public style fields in the inspector, once
		// Start runs.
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
			// Changing label and button styles edits the GUIStyle objects inside menuSkin itself,
			// so every other user of that skin sees the same colours, fonts and alignment; they
			// are reapplied on each OnGUI call while shown.
			GUI.skin = menuSkin;
			// Alpha is 1 minus Clamp01((fadeInTime - t) / fadeInTime), with t counted from scene
			// load rather than from when the menu opened; for fadeInTime 2 and t 0.5 the ratio is
			// 0.75, giving alpha 0.25, and from t 2 onward alpha stays 1.
			GUI.color = Color.white - Color.black * Mathf.Clamp01 ((fadeInTime -Time.timeSinceLevelLoad) / fadeInTime);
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
	/// Private and hiding the base method, so only this class's handlers reach it. It resets the
	/// initial focus from the stored mode, then saves the account, then runs the base deactivation.
	/// </summary>
	void Deactivate ()
	{
		if (Common.MyAccount.targetSelectMode == SaveData.Account.TargetSelectMode.RiskyUnitsOnly) {
			set_initFocusIndex (0);
		} else if (Common.MyAccount.targetSelectMode == SaveData.Account.TargetSelectMode.AllUnits) {
			set_initFocusIndex (1);
		}

		SaveLoad.Save ();
		base.Deactivate ();
	}

	void TargetSelectModeTypeAMethod ()
	{
		SystemManager.PlayDecisionSE ();
		// The account is updated before Deactivate, so the SaveLoad.Save inside Deactivate stores
		// the new mode.
		Common.MyAccount.targetSelectMode = SaveData.Account.TargetSelectMode.RiskyUnitsOnly;

		// used in replay, it is changed by ReplayFile.
		if (!Common.replayManager.IsPlaying) {
			// Outside a replay, the live ScriptFunction value follows the account at once; during
			// a replay, only the account setting changes and gets saved.
			ScriptFunction.targetSelectMode = Common.MyAccount.targetSelectMode;
		}

		// After saving, control goes back: this menu hides, the settings list and MenuGameSettings
		// are shown, MenuGameSettings is activated, and its keyWait is set to the same default
		// this menu starts with.
		Deactivate ();
		Hide ();
		menuGameSettingsList.Show ();
		menuGameSettings.Activate ();
		menuGameSettings.Show ();
		menuGameSettings.keyWait = Common.keyWaitDefaultTime;
	}

	/// <summary>
	/// Same sequence as TargetSelectModeTypeAMethod, storing AllUnits instead.
	/// </summary>
	void TargetSelectModeTypeBMethod ()
	{
		SystemManager.PlayDecisionSE ();
		Common.MyAccount.targetSelectMode = SaveData.Account.TargetSelectMode.AllUnits;

		// used in replay, it is changed by ReplayFile.
		if (!Common.replayManager.IsPlaying) {
			ScriptFunction.targetSelectMode = Common.MyAccount.targetSelectMode;
		}

		Deactivate ();
		Hide ();
		menuGameSettingsList.Show ();
		menuGameSettings.Activate ();
		menuGameSettings.Show ();
		menuGameSettings.keyWait = Common.keyWaitDefaultTime;
	}

	/// <summary>
	/// Cancel path: plays the cancel sound, leaves the account unchanged, yet still saves through
	/// Deactivate and returns to the settings menu.
	/// </summary>
	void ExitMethod ()
	{
		SystemManager.PlayCancelSE ();
		Deactivate ();
		Hide ();
		menuGameSettingsList.Show ();
		menuGameSettings.Activate ();
		menuGameSettings.Show ();
		menuGameSettings.keyWait = Common.keyWaitDefaultTime;
	}
}

/// <summary>
/// Submenu that turns Common.MyAccount.targetViewMode on (entry 0) or off (entry 1) and mirrors the
/// value into ReplayManager.CameraChaseUseCampaignLog. Its style fields and settings-menu
/// references are filled in Start.
/// </summary>
public class MenuTargetViewMode : MenuButtonListScript
{
	public GUISkin menuSkin;
	public Font textFont;
	public Color textColor;
	public Font buttonFont;
	public Color buttonColor;
	public MenuGameSettingsList menuGameSettingsList;
	public MenuGameSettings menuGameSettings;

	void Start ()
	{
		fadeInTime = 2.0f;
		buttonPos = new Vector2 (150, -65);
		buttonSize = 40;
		buttonLength = 450;
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;

		contents =  new List<Common.Contents> (3);
		int i = 0;

		contents.Add (new Common.Contents ());
		contents [i].name = " " + Strings.T("再現する");
		contents [i].explanation =  Strings.T("リプレイに記録された操作に従い") + "\n"
			+ Strings.T("目標追従視点動作を再現します");
		contents [i].focus_method = (()=>BackMethod ());
		contents [i].execute_method = (()=>TargetViewModeEnableMethod ());
		++i;
		
		contents.Add (new Common.Contents ());
		contents [i].name = " " + Strings.T("再現しない");
		contents [i].explanation = Strings.T("目標追従視点動作を再現しません");
		contents [i].focus_method = (()=>BackMethod ());
		contents [i].execute_method = (()=>TargetViewModeDisableMethod ());
		++i;

		contents.Add (new Common.Contents ());
		contents [i].name = " " + Strings.T("キャンセル");
		contents [i].explanation = Strings.T("戻ります");
		contents [i].focus_method = (()=>BackMethod ());
		contents [i].execute_method = (()=>ExitMethod ());
		contents [i].margine = 20;
		++i;

		// A true value puts the initial focus on entry 0, a false value on entry 1.
		if (Common.MyAccount.targetViewMode == true) {
			set_initFocusIndex (0);
		} else if (Common.MyAccount.targetViewMode == false) {
			set_initFocusIndex (1);
		}
		exitMethod = (()=>ExitMethod ());
		escapeMethod = (()=>ExitMethod ());


		menuGameSettingsList = GetComponent<MenuGameSettingsList> ();
		menuGameSettings = GetComponent<MenuGameSettings> ();
		var optionScript = GetComponent<OptionScript> ();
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
			GUI.color = Color.white - Color.black * Mathf.Clamp01 ((fadeInTime -Time.timeSinceLevelLoad) / fadeInTime);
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
	/// Private and hiding the base method. It resets the initial focus from the stored flag, saves
	/// the account, and only then runs the base deactivation.
	/// </summary>
	void Deactivate ()
	{
		if (Common.MyAccount.targetViewMode == true) {
			set_initFocusIndex (0);
		} else if (Common.MyAccount.targetViewMode == false) {
			set_initFocusIndex (1);
		}
		
		SaveLoad.Save ();
		base.Deactivate ();
	}

	void TargetViewModeEnableMethod ()
	{
		SystemManager.PlayDecisionSE ();
		Common.MyAccount.targetViewMode = true;
		// Unlike the target select mode, this value is pushed to ReplayManager whether or not a
		// replay is playing.
		ReplayManager.CameraChaseUseCampaignLog = Common.MyAccount.targetViewMode;
		
		Deactivate ();
		Hide ();
		menuGameSettingsList.Show ();
		menuGameSettings.Activate ();
		menuGameSettings.Show ();
		menuGameSettings.keyWait = Common.keyWaitDefaultTime;
	}
	
	void TargetViewModeDisableMethod ()
	{
		SystemManager.PlayDecisionSE ();
		Common.MyAccount.targetViewMode = false;
		ReplayManager.CameraChaseUseCampaignLog = Common.MyAccount.targetViewMode;
		
		Deactivate ();
		Hide ();
		menuGameSettingsList.Show ();
		menuGameSettings.Activate ();
		menuGameSettings.Show ();
		menuGameSettings.keyWait = Common.keyWaitDefaultTime;
	}
	
	/// <summary>
	/// Cancel keeps the stored flag and ReplayManager value as they are, but still saves and
	/// returns to the settings menu.
	/// </summary>
	void ExitMethod ()
	{
		SystemManager.PlayCancelSE ();
		Deactivate ();
		Hide ();
		menuGameSettingsList.Show ();
		menuGameSettings.Activate ();
		menuGameSettings.Show ();
		menuGameSettings.keyWait = Common.keyWaitDefaultTime;
	}
}

/// <summary>
/// Submenu choosing SystemOfUnits.Meter (entry 0) or MileFoot (entry 1) for
/// Common.MyAccount.systemOfUnits.
/// </summary>
public class MenuUnitOfLength : MenuButtonListScript
{
	/// <summary>
	/// skin to loop buttons
	/// </summary>
	public GUISkin menuSkin;

	/// <summary>
	/// font for Text
	/// </summary>
	public Font textFont;
	/// <summary>
	/// color To mark
	/// </summary>
	public Color textColor;
	
	/// <summary>
	/// font for Buttons
	/// </summary>
	public Font buttonFont;
	/// <summary>
	/// color for buttons
	/// </summary>
	public Color buttonColor;
	
	/// <summary>
	/// Menu controll cameraList
	/// </summary>
	public MenuGameSettingsList menuGameSettingsList;
	
	/// <summary>
	/// Menu controll camera option
	/// </summary>
	public MenuGameSettings menuGameSettings;
	
	
	/// Use this for initialization
	void Start ()
	{
		// fadeInTime is not preset here as in the two menus above; it is only taken from
		// OptionScript further down.
		buttonPos = new Vector2 (150, -122);
		buttonSize = 40;
		buttonLength = 450;
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;

		contents =  new List<Common.Contents> (3);
		int i = 0;

		contents.Add (new Common.Contents ());
		contents [i].name = " " + Strings.T("メートル表示");
		contents [i].explanation = Strings.T("距離をメートル(m)、速度をキロメートル(km/h)で表します");
		contents [i].focus_method = (()=>BackMethod ());
		contents [i].execute_method = (()=>UnitOfLengthMeterMethod ());
		++i;
		
		contents.Add (new Common.Contents ());
		contents [i].name = " " + Strings.T("フィート表示");
		contents [i].explanation = Strings.T("距離をフィート(ft)、速度をキロノット(knot)で表します");
		contents [i].focus_method = (()=>BackMethod ());
		contents [i].execute_method = (()=>UnitOfLengthMileFootMethod ());
		++i;
		
		contents.Add (new Common.Contents ());
		contents [i].name = " " + Strings.T("キャンセル");
		contents [i].explanation = Strings.T("戻ります");
		contents [i].focus_method = (()=>BackMethod ());
		contents [i].execute_method = (()=>ExitMethod ());
		contents [i].margine = 20;
		++i;

		// A value other than Meter or MileFoot is logged as an error, and this code then sets no
		// initial focus.
		if (Common.MyAccount.systemOfUnits == SaveData.Account.SystemOfUnits.Meter) {
			set_initFocusIndex (0);
		} else if (Common.MyAccount.systemOfUnits == SaveData.Account.SystemOfUnits.MileFoot) {
			set_initFocusIndex (1);
		} else {
			Debug.LogError ("Error:System of Units is wrong");
		}
		exitMethod = (()=>ExitMethod ());
		escapeMethod = (()=>ExitMethod ());
		
		
		
		menuGameSettingsList = GetComponent<MenuGameSettingsList> ();
		menuGameSettings = GetComponent<MenuGameSettings> ();
		var optionScript = GetComponent<OptionScript> ();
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
			GUI.color = Color.white - Color.black * Mathf.Clamp01 ((fadeInTime -Time.timeSinceLevelLoad) / fadeInTime);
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
	
	void Deactivate ()
	{
		// Even after the error log, the save and base deactivation below still run.
		if (Common.MyAccount.systemOfUnits == SaveData.Account.SystemOfUnits.Meter) {
			set_initFocusIndex (0);
		} else if (Common.MyAccount.systemOfUnits == SaveData.Account.SystemOfUnits.MileFoot) {
			set_initFocusIndex (1);
		} else {
			Debug.LogError ("System of Unit is wrong.");
		}
		
		SaveLoad.Save ();
		base.Deactivate ();
	}
	
	void UnitOfLengthMeterMethod ()
	{
		SystemManager.PlayDecisionSE ();
		// Only the enum is stored and saved; no distance or speed conversion happens in this
		// class.
		Common.MyAccount.systemOfUnits = SaveData.Account.SystemOfUnits.Meter;
		
		Deactivate ();
		Hide ();
		menuGameSettingsList.Show ();
		menuGameSettings.Activate ();
		menuGameSettings.Show ();
		menuGameSettings.keyWait = Common.keyWaitDefaultTime;
	}
	
	void UnitOfLengthMileFootMethod ()
	{
		SystemManager.PlayDecisionSE ();
		Common.MyAccount.systemOfUnits = SaveData.Account.SystemOfUnits.MileFoot;
		
		Deactivate ();
		Hide ();
		menuGameSettingsList.Show ();
		menuGameSettings.Activate ();
		menuGameSettings.Show ();
		menuGameSettings.keyWait = Common.keyWaitDefaultTime;
	}
	
	void ExitMethod ()
	{
		SystemManager.PlayCancelSE ();
		Deactivate ();
		Hide ();
		menuGameSettingsList.Show ();
		menuGameSettings.Activate ();
		menuGameSettings.Show ();
		menuGameSettings.keyWait = Common.keyWaitDefaultTime;
	}
}

/// <summary>
/// Submenu switching Common.MyAccount.viewMode between ThirdPersonView (entry 0) and CockpitView
/// (entry 1).
/// </summary>
public class MenuViewMode : MenuButtonListScript
{
	/// <summary>
	/// skin to loop buttons
	/// </summary>
	public GUISkin menuSkin;

	/// <summary>
	/// font for Text
	/// </summary>
	public Font textFont;
	/// <summary>
	/// color To mark
	/// </summary>
	public Color textColor;
	
	/// <summary>
	/// font for Buttons
	/// </summary>
	public Font buttonFont;
	/// <summary>
	/// color for buttons
	/// </summary>
	public Color buttonColor;
	
	/// <summary>
	/// Menu controll cameraList
	/// </summary>
	public MenuGameSettingsList menuGameSettingsList;
	
	/// <summary>
	/// Menu controll camera option
	/// </summary>
	public MenuGameSettings menuGameSettings;
	
	
	/// Use this for initialization
	void Start ()
	{ 
		buttonPos = new Vector2 (150, -350);
		buttonSize = 40;
		buttonLength = 450;
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;

		contents =  new List<Common.Contents> (3);
		int i = 0;

		contents.Add (new Common.Contents ());
		contents [i].name = " " + Strings.T("後方視点");
		contents [i].explanation = Strings.T("自機を後方から見る三人称視点に設定します");
		contents [i].focus_method = (()=>BackMethod ());
		contents [i].execute_method = (()=>ViewMode3DPersonMethod ());
		++i;
		
		contents.Add (new Common.Contents ());
		contents [i].name = " " + Strings.T("コクピット視点");
		contents [i].explanation = Strings.T("コクピットからの一人称視点に設定します");
		contents [i].focus_method = (()=>BackMethod ());
		contents [i].execute_method = (()=>ViewModeCockpitMethod ());
		++i;
		
		contents.Add (new Common.Contents ());
		contents [i].name = " " + Strings.T("キャンセル");
		contents [i].explanation = Strings.T("戻ります");
		contents [i].focus_method = (()=>BackMethod ());
		contents [i].execute_method = (()=>ExitMethod ());
		contents [i].margine = 20;
		++i;

		if (Common.MyAccount.viewMode == SaveData.Account.ViewMode.ThirdPersonView) {
			set_initFocusIndex (0);
		} else if (Common.MyAccount.viewMode == SaveData.Account.ViewMode.CockpitView) {
			set_initFocusIndex (1);
		}
		exitMethod = (()=>ExitMethod ());
		escapeMethod = (()=>ExitMethod ());
		
		
		
		menuGameSettingsList = GetComponent<MenuGameSettingsList> ();
		menuGameSettings = GetComponent<MenuGameSettings> ();
		var optionScript = GetComponent<OptionScript> ();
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
			GUI.color = Color.white - Color.black * Mathf.Clamp01 ((fadeInTime -Time.timeSinceLevelLoad) / fadeInTime);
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
	
	void Deactivate ()
	{
		if (Common.MyAccount.viewMode == SaveData.Account.ViewMode.ThirdPersonView) {
			set_initFocusIndex (0);
		} else if (Common.MyAccount.viewMode == SaveData.Account.ViewMode.CockpitView) {
			set_initFocusIndex (1);
		}
		
		SaveLoad.Save ();
		base.Deactivate ();
	}
	
	void ViewMode3DPersonMethod ()
	{
		// print only writes to the Unity console and has no effect on the menu flow.
		print("[3DPerson] Pressed");
		SystemManager.PlayDecisionSE ();
		// The view mode is only stored and saved here; unlike the target view mode, no runtime
		// object is updated in this class.
		Common.MyAccount.viewMode = SaveData.Account.ViewMode.ThirdPersonView;

		Deactivate ();
		Hide ();
		menuGameSettingsList.Show ();
		menuGameSettings.Activate ();
		menuGameSettings.Show ();
		menuGameSettings.keyWait = Common.keyWaitDefaultTime;
	}
	
	void ViewModeCockpitMethod ()
	{
		print("[Cockpit] Pressed");
		SystemManager.PlayDecisionSE ();
		Common.MyAccount.viewMode = SaveData.Account.ViewMode.CockpitView;

		Deactivate ();
		Hide ();
		menuGameSettingsList.Show ();
		menuGameSettings.Activate ();
		menuGameSettings.Show ();
		menuGameSettings.keyWait = Common.keyWaitDefaultTime;
	}
	
	void ExitMethod ()
	{
		print("[Back] Pressed");
		SystemManager.PlayCancelSE ();
		Deactivate ();
		Hide ();
		menuGameSettingsList.Show ();
		menuGameSettings.Activate ();
		menuGameSettings.Show ();
		menuGameSettings.keyWait = Common.keyWaitDefaultTime;
	}
}

/// <summary>
/// Language submenu opened by MenuLanguageSettings. Choosing a language that differs from the
/// stored one stores it, retranslates the messages and closes the whole options flow. Choosing the
/// current language, or cancel, only returns to the language settings.
/// </summary>
public class MenuLanguage : MenuButtonListScript
{
	/// <summary>
	/// skin to loop buttons
	/// </summary>
	public GUISkin menuSkin;

	/// <summary>
	/// font for Text
	/// </summary>
	public Font textFont;
	/// <summary>
	/// color To mark
	/// </summary>
	public Color textColor;
	/// <summary>
	/// font for Buttons
	/// </summary>

	public Font buttonFont;
	/// <summary>
	/// color for buttons
	/// </summary>
	public Color buttonColor;
	
	/// <summary>
	/// Both references are filled with GetComponent in Start; MenuLanguageSettings.Awake adds this
	/// script and the list to the same GameObject.
	/// </summary>
	public MenuLanguageSettingsList menuLanguageSettingsList;
	
	public MenuLanguageSettings menuLanguageSettings;
	
	
	/// Use this for initialization
	void Start ()
	{
		buttonPos = new Vector2 (200, -350);
		buttonSize = 40;
		buttonLength = 450;
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;

		contents =  new List<Common.Contents> (3);
		int i = 0;

		contents.Add (new Common.Contents ());
		contents [i].name = " " + Strings.T("日本語(Japanese)");
		contents [i].explanation = Strings.T("日本語に切り替えます Choose Japanese");
		contents [i].focus_method = (()=>BackMethod ());
		contents [i].execute_method = (()=>JapaneseMethod ());
		++i;
		
		contents.Add (new Common.Contents ());
		contents [i].name = " " + Strings.T("English");
		contents [i].explanation = Strings.T("英語に切り替えます Choose English");
		contents [i].focus_method = (()=>BackMethod ());
		contents [i].execute_method = (()=>EnglishMethod ());
		++i;
		
		contents.Add (new Common.Contents ());
		contents [i].name = " " + Strings.T("キャンセル");
		contents [i].explanation = Strings.T("戻ります");
		contents [i].focus_method = (()=>BackMethod ());
		contents [i].execute_method = (()=>ExitMethod ());
		contents [i].margine = 20;
		++i;
		
		// Focus always starts on entry 0 here, whatever language is stored.
		set_initFocusIndex (0);

		exitMethod = (()=>ExitMethod ());
		escapeMethod = (()=>ExitMethod ());
		
		menuLanguageSettings = GetComponent<MenuLanguageSettings> ();
		menuLanguageSettingsList = GetComponent<MenuLanguageSettingsList> ();
		var optionScript = GetComponent<OptionScript> ();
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
			GUI.color = Color.white - Color.black * Mathf.Clamp01 ((fadeInTime -Time.timeSinceLevelLoad) / fadeInTime);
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
	/// Public so that MenuLanguageSettings.CloseLanguage, calling through a MenuLanguage reference,
	/// runs this method rather than the base one: focus returns to 0 and the account is saved
	/// before base deactivation.
	/// </summary>
	public void Deactivate ()
	{
		set_initFocusIndex (0);
		
		SaveLoad.Save ();
		base.Deactivate ();
	}
	
	void JapaneseMethod ()
	{
		SystemManager.PlayDecisionSE ();
		// flag records whether the choice differs from the stored language. For example, with "en"
		// stored, choosing Japanese sets flag, stores "jp" and calls TransrateMessages. With "jp"
		// already stored, both steps are skipped.
		bool flag = false;
		if (Common.MyAccount.language != "jp") {
			flag = true;
		}
		if (flag) {
			Common.MyAccount.language = "jp";
			TransrateMessages (Common.MyAccount.language);
		}
		// This is MenuLanguage's own Deactivate, so a newly chosen language is saved before
		// control returns to the settings menu.
		Deactivate ();
		Hide ();
		menuLanguageSettingsList.Show ();
		// MenuLanguageSettings.Activate is private, so this call resolves to the base Activate:
		// the settings list is shown above but not activated on this path.
		menuLanguageSettings.Activate ();
		menuLanguageSettings.Show ();
		menuLanguageSettings.keyWait = Common.keyWaitDefaultTime;
		// Only after a real change, exitOptionMethod (set to ExitOptionMethod in
		// MenuLanguageSettings.Start) also leaves the language settings and the options menu.
		if (flag) {
			menuLanguageSettings.exitOptionMethod ();
		}
	}
	
	void EnglishMethod ()
	{
		SystemManager.PlayDecisionSE ();
		bool flag = false;
		if (Common.MyAccount.language != "en") {
			flag = true;
		}
		if (flag) {
			Common.MyAccount.language = "en";
			TransrateMessages (Common.MyAccount.language);
		}
		Deactivate ();
		Hide ();
		menuLanguageSettingsList.Show ();
		menuLanguageSettings.Activate ();
		menuLanguageSettings.Show ();
		menuLanguageSettings.keyWait = Common.keyWaitDefaultTime;
		if (flag) {
			menuLanguageSettings.exitOptionMethod ();
		}
	}

	/// <summary>
	/// Cancel: the stored language stays as it is; the menu still saves through Deactivate and
	/// returns to the language settings.
	/// </summary>
	void ExitMethod ()
	{
		SystemManager.PlayCancelSE ();
		Deactivate ();
		Hide ();
		menuLanguageSettingsList.Show ();
		menuLanguageSettings.Activate ();
		menuLanguageSettings.Show ();
		menuLanguageSettings.keyWait = Common.keyWaitDefaultTime;
	}
}

/// <summary>
/// Top level of the language settings, with one entry that opens MenuLanguage and one that returns
/// to OptionScript. It owns the MenuLanguage and MenuLanguageSettingsList components it adds in
/// Awake.
/// </summary>
public class MenuLanguageSettings : MenuButtonListScript
{
	/// <summary>
	/// skin to loop buttons
	/// </summary>
	public GUISkin menuSkin;

	/// <summary>
	/// font for Text
	/// </summary>
	public Font textFont;
	/// <summary>
	/// color To mark
	/// </summary>
	public Color textColor;
	
	/// <summary>
	/// font for Buttons
	/// </summary>
	public Font buttonFont;
	/// <summary>
	/// color for buttons
	/// </summary>
	public Color buttonColor;
	
	public OptionScript optionScript;
	
	public MenuLanguage menuLanguage;

	public MenuLanguageSettingsList menuLanguageSettingsList;

	/// <summary>
	/// languageIndex and exitIndex record where the two entries landed in contents (0 and 1), so
	/// OpenLanguage can refocus and rewire the language entry by index.
	/// </summary>
	public int languageIndex;
	public int exitIndex;
	/// <summary>
	/// Assigned in Start to ExitOptionMethod and invoked by MenuLanguage after a language change;
	/// it stays null until Start has run.
	/// </summary>
	public System.Action exitOptionMethod;
	
	
	/// Use this for initialization
	void Awake () {
		// Awake runs before any Start, so these components already exist when MenuLanguage.Start
		// looks up its partners with GetComponent. AddComponent adds a new instance even if one is
		// already present.
		menuLanguage = gameObject.AddComponent<MenuLanguage>();
		menuLanguageSettingsList = gameObject.AddComponent<MenuLanguageSettingsList>();
	}
	void Start ()
	{
		buttonPos = new Vector2 (-650, -350);
		buttonSize = 40;
		buttonLength = 400;
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;

		contents =  new List<Common.Contents> (2);
		int i = 0;

		contents.Add (new Common.Contents ());
		contents [i].name = " " + Strings.T("言語設定(Language)");
		contents [i].explanation = Strings.T("使用する言語を切り替えます Language Setting");
		contents [i].focus_method = (()=>BackMethod ());
		// += turns focus_method into a multicast delegate, so focusing this entry runs BackMethod
		// and then ForwardMethod.
		contents [i].focus_method += (()=>ForwardMethod ());
		contents [i].execute_method = (()=>LanguageMethod ());
		languageIndex = i;
		++i;
		
		contents.Add (new Common.Contents ());
		contents [i].name = " " + Strings.T("オプションズに戻る");
		contents [i].explanation = Strings.T("画面設定を終了します");
		contents [i].margine = 100;
		contents [i].focus_method = (()=>BackMethod ());
		contents [i].execute_method = (()=>ExitMethod ());
		exitIndex = i;
		++i;

		set_initFocusIndex (0);
		
		exitMethod = (()=>ExitMethod ());
		escapeMethod = (()=>ExitMethod ());
		exitOptionMethod = (()=>ExitOptionMethod ());
		
		optionScript = GetComponent<OptionScript> ();
		menuSkin = optionScript.menuSkin;
		guiDepthContent = optionScript.guiDepthContent;
		textFont = optionScript.textFont;
		textColor = optionScript.textColor;
		buttonFont = optionScript.buttonFont;
		buttonColor = optionScript.buttonColor;
		fadeInTime = optionScript.fadeInTime;
		
		initExecuteMethodList ();
		base.Start ();
	}
	
	void OnGUI ()
	{
		if (is_shown) {
			GUI.skin = menuSkin;
			GUI.color = Color.white - Color.black * Mathf.Clamp01 ((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);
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
		// Common.MenuUpdateExplanation runs after the base draw and only while shown, a step the
		// game-settings submenus do not take.
		if (is_shown) {
			Common.MenuUpdateExplanation ();
		}
	}

	/// <summary>
	/// Returns to the options menu by activating and showing OptionScript.
	/// </summary>
	void OpenRecordMenu ()
	{
		optionScript.Activate ();
		optionScript.Show ();
	}
	
	#region Language Menu
	/// <summary>
	/// Moves focus to the language entry and replaces its execute_method with a chain of
	/// CloseLanguage, PlayCancelSE and this class's Activate, run in that order. Invoking that
	/// entry now closes the submenu and brings this menu and its list back.
	/// </summary>
	void OpenLanguage ()
	{
		focusIndex = languageIndex;
		contents [languageIndex].execute_method = (()=>CloseLanguage ());
		contents [languageIndex].execute_method += SystemManager.PlayCancelSE;
		contents [languageIndex].execute_method += (()=>Activate ());
		menuLanguage.Activate ();
		menuLanguage.Show ();
	}
	void CloseLanguage ()
	{
		menuLanguage.Deactivate ();
		menuLanguage.Hide ();
	}
	void CloseLanguageSettingsList ()
	{
		menuLanguageSettingsList.Hide ();
	}

	#endregion Language Menu
	#region button methods
	/// <summary>
	/// Saves; Deactivate then saves again and deactivates this menu and its list before the submenu
	/// opens.
	/// </summary>
	void LanguageMethod ()
	{
		SaveLoad.Save ();
		SystemManager.PlayDecisionSE ();
		
		Deactivate ();
		OpenLanguage ();
	}
	/// <summary>
	/// Private and hiding the base method, so only calls from inside this class, such as the chain
	/// built in OpenLanguage, also activate the settings list.
	/// </summary>
	void Activate ()
	{
		menuLanguageSettingsList.Activate ();
		base.Activate ();
	}
	/// <summary>
	/// Saves, then deactivates the settings list together with this menu; being private, it runs
	/// only for calls made from this class.
	/// </summary>
	void Deactivate ()
	{
		SaveLoad.Save ();
		menuLanguageSettingsList.Deactivate ();
		base.Deactivate ();
	}
	/// <summary>
	/// Leaves the language settings. This menu and its list are deactivated and hidden, and
	/// MenuLanguage is closed, which saves once more through MenuLanguage.Deactivate. Then
	/// OptionScript is activated and shown.
	/// </summary>
	void ExitMethod ()
	{
		SaveLoad.Save ();
		SystemManager.PlayCancelSE ();
		Deactivate ();
		Hide ();
		CloseLanguageSettingsList ();
		CloseLanguage ();
		OpenRecordMenu ();
	}
	/// <summary>
	/// Same steps as ExitMethod, followed by optionScript.exitMethod, so the options menu is left
	/// as well; MenuLanguage reaches this through exitOptionMethod after a language change.
	/// </summary>
	void ExitOptionMethod ()
	{
		SaveLoad.Save ();
		SystemManager.PlayCancelSE ();
		Deactivate ();
		Hide ();
		CloseLanguageSettingsList ();
		CloseLanguage ();
		OpenRecordMenu ();
		optionScript.exitMethod ();
	}
	#endregion button methods
}
