/*
 * Shows a three-item submenu that turns Common.MyAccount.showReplayInfo on or off, passes the
 * choice to a MenuReplayInfo component when one exists on the same GameObject, and saves it. Start
 * builds the items, focuses the stored value and copies styling from OptionScript. Each handler
 * then runs Deactivate, hides this list and gives control back to MenuGameSettingsList and
 * MenuGameSettings.
 */
using UnityEngine;

public class MenuShowReplayInfo : MenuButtonListScript {
	
	public GUISkin menuSkin;
	public Font textFont, buttonFont;
	public Color textColor;
	public Color buttonColor;
	
	public MenuGameSettingsList menuGameSettingsList;
	public MenuGameSettings menuGameSettings;
	
	private void Start() {

		//Time
		fadeInTime = 2.0f;
		
		//Position
		buttonPos = new Vector2(150, -9);
		buttonSize = 40;
		buttonLength = 450;
		
		//Flags
		is_activated = false;
		is_shown = false;
		
		//Time
		keyWait = Common.keyWaitDefaultTime;

		//Input contents count
		contents = new System.Collections.Generic.List<Common.Contents>(3);
		int i = 0;

		//The Inputs
		//1
		contents.Add(new Common.Contents());
		// Index 0 is show, 1 is hide and 2 is cancel, matching the indices passed to
		// set_initFocusIndex.
		contents[i].name = " " + Gettext.VS.Strings.T("表示する");
		contents[i].explanation = Gettext.VS.Strings.T("リプレイ画面に作品タイトルを常時表示します");
		contents[i].focus_method = new System.Action(this.BackMethod);
		contents[i].execute_method = new System.Action(this.ShowReplayInfoMethod);
		i++;

		//2
		contents.Add(new Common.Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("表示しない");
		contents[i].explanation = Gettext.VS.Strings.T("リプレイ画面から作品タイトルを消去します");
		contents[i].focus_method = new System.Action(this.BackMethod);
		contents[i].execute_method = new System.Action(this.HideReplayInfoMethod);
		i++;

		//3
		contents.Add(new Common.Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("キャンセル");
		contents[i].explanation = Gettext.VS.Strings.T("戻ります");
		contents[i].focus_method = new System.Action(this.BackMethod);
		contents[i].execute_method = new System.Action(this.ExitMethod);
		contents[i].margine = 20;
		i++;

		//Init select
		if (Common.MyAccount.showReplayInfo == true) {
			set_initFocusIndex(0);
		}
		else if (Common.MyAccount.showReplayInfo == false) {
			set_initFocusIndex(1);
		}

		//Set Exit method
		exitMethod = new System.Action(this.ExitMethod);
		escapeMethod = new System.Action(this.ExitMethod);

		//Get Menu Game Settings
		menuGameSettingsList = GetComponent<MenuGameSettingsList>();
		menuGameSettings = GetComponent<MenuGameSettings>();

		//Get Option Script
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
	/// Each frame while shown, applies the skin, fonts and colors to the shared GUISkin and sets
	/// the fade-in alpha before the base drawing runs.
	/// </summary>
	private void OnGUI() {
		
		//Set GUISkin / transparency
		if(is_shown) {

			//Sets GUISkin
			GUI.skin = menuSkin;
			
			//Fade-in
			GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);
			
			//Set the font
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
	/// Moves the cursor to 0 when showReplayInfo is true and to 1 when it is false, then saves and
	/// runs the base deactivation.
	/// </summary>
	private void Deactivate() {

		//Cursor
		if (Common.MyAccount.showReplayInfo == true) {
			set_initFocusIndex(0);
		}
		else if (Common.MyAccount.showReplayInfo == false) {
			set_initFocusIndex(1);
		}

		//History save
		SaveLoad.Save();

		//Method execute
		base.Deactivate();
	}

	private void ShowReplayInfoMethod() {
		
		//SE
		SystemManager.PlayDecisionSE();
		
		Common.MyAccount.showReplayInfo = true;
		
		//Replay title
		MenuReplayInfo menuReplayInfo = GetComponent<MenuReplayInfo>();
		if(menuReplayInfo != null) {
			menuReplayInfo.isTitleShown = true;
		}

		//Execute
		Deactivate();
		
		//Slide-out
		Hide();
		
		//Menu Game Settings List
		menuGameSettingsList.Show();
		
		//Menu Game Settings
		menuGameSettings.Activate();
		menuGameSettings.Show();
		menuGameSettings.keyWait = Common.keyWaitDefaultTime;
	}

	private void HideReplayInfoMethod() {
		
		//SE
		SystemManager.PlayDecisionSE();
		
		// Written before Deactivate so that the cursor mapping and SaveLoad.Save both see false.
		Common.MyAccount.showReplayInfo = false;
		
		//Replay title
		MenuReplayInfo menuReplayInfo = GetComponent<MenuReplayInfo>();
		// Same null guard as ShowReplayInfoMethod: a missing MenuReplayInfo only skips updating
		// isTitleShown.
		if(menuReplayInfo != null) {
			menuReplayInfo.isTitleShown = false;
		}

		//Execute
		Deactivate();
		
		//Slide-out
		Hide();
		
		//Menu Game Settings List
		menuGameSettingsList.Show();
		
		//Menu Game Settings
		menuGameSettings.Activate();
		menuGameSettings.Show();
		menuGameSettings.keyWait = Common.keyWaitDefaultTime;
	}

	/// <summary>
	/// Cancel path, also bound to exit and escape. It changes neither showReplayInfo nor
	/// isTitleShown.
	/// </summary>
	private void ExitMethod() {
		
		//SE
		SystemManager.PlayCancelSE();
		
		//Execute
		Deactivate();
		
		//Slide-out
		Hide();
		
		//Menu Game Settings List
		menuGameSettingsList.Show();
		
		//Menu Game Settings
		menuGameSettings.Activate();
		menuGameSettings.Show();
		menuGameSettings.keyWait = Common.keyWaitDefaultTime;
	}
}
