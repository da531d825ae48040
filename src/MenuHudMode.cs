/*
 * Shows a four-item submenu that sets Common.MyAccount.hudMode to All, Meter or Non, saves it and
 * returns to the game settings menus. Start fills the list, maps the stored mode to a cursor index
 * and copies styling from OptionScript, which must be on the same GameObject. OnGUI styles the
 * skin before base drawing on each frame. Each selection handler writes the mode, calls Deactivate
 * to move the cursor back and save, hides this list and then shows and reactivates
 * MenuGameSettingsList and MenuGameSettings, in that order.
 */
using UnityEngine;

public class MenuHudMode : MenuButtonListScript {
	
	public GUISkin menuSkin;
	public Font textFont, buttonFont;
	public Color textColor;
	public Color buttonColor;
	
	public MenuGameSettingsList menuGameSettingsList;
	public MenuGameSettings menuGameSettings;
	
	private void Start() {
		
		//Position
		buttonPos = new Vector2(150, -179);
		buttonSize = 40;
		buttonLength = 450;
		
		//Flags
		is_activated = false;
		is_shown = false;
		
		//Time
		keyWait = Common.keyWaitDefaultTime;

		//Input contents count
		contents = new System.Collections.Generic.List<Common.Contents>(4);
		int i = 0;

		//The Inputs
		//1
		contents.Add(new Common.Contents());
		// The positions in this list are the indices used below: All is 0, Meter is 1, Non is 2
		// and cancel is 3.
		contents[i].name = " " + Gettext.VS.Strings.T("すべて表示");
		contents[i].explanation = Gettext.VS.Strings.T("計器をすべて表示します");
		contents[i].focus_method = new System.Action(this.BackMethod);
		contents[i].execute_method = new System.Action(this.HudModeAllMethod);
		i++;

		//2
		contents.Add(new Common.Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("姿勢計を表示しない");
		contents[i].explanation = Gettext.VS.Strings.T("姿勢表示計のみ非表示にします");
		contents[i].focus_method = new System.Action(this.BackMethod);
		contents[i].execute_method = new System.Action(this.HudModeMeterMethod);
		i++;

		//3
		contents.Add(new Common.Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("計器を表示しない");
		contents[i].explanation = Gettext.VS.Strings.T("計器をすべて表示しません");
		contents[i].focus_method = new System.Action(this.BackMethod);
		contents[i].execute_method = new System.Action(this.HudModeNoneMethod);
		i++;

		//4
		contents.Add(new Common.Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("キャンセル");
		contents[i].explanation = Gettext.VS.Strings.T("戻ります");
		contents[i].focus_method = new System.Action(this.BackMethod);
		contents[i].execute_method = new System.Action(this.ExitMethod);
		contents[i].margine = 20;
		i++;

		//Init select
		if (Common.MyAccount.hudMode == SaveData.Account.HUDMode.All) {
			// The cancel item at index 3 is never chosen as the initial focus. A mode outside
			// these three only logs an error.
			set_initFocusIndex(0);
		}
		else if (Common.MyAccount.hudMode == SaveData.Account.HUDMode.Meter) {
			set_initFocusIndex(1);
		}
		else if (Common.MyAccount.hudMode == SaveData.Account.HUDMode.Non) {
			set_initFocusIndex(2);
		}
		else {
			Debug.LogError("Index Num is wrong.");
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
	/// The skin assigned here is the GUISkin instance taken from OptionScript, so the color, font
	/// and alignment changes below alter that shared object, and the changes remain after this
	/// frame.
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

		// The call runs after the styling, so anything it draws in this frame uses these settings.
		// It also runs when the menu is hidden.
		base.OnGUI();
	}
	
	/// <summary>
	/// Uses the same mode-to-index mapping as Start so the cursor matches the stored mode on the
	/// next open. It then saves the account and runs the base deactivation.
	/// </summary>
	private void Deactivate() {

		//Cursor
		if (Common.MyAccount.hudMode == SaveData.Account.HUDMode.All) {
			set_initFocusIndex(0);
		}
		else if (Common.MyAccount.hudMode == SaveData.Account.HUDMode.Meter) {
			set_initFocusIndex(1);
		}
		else if (Common.MyAccount.hudMode == SaveData.Account.HUDMode.Non) {
			set_initFocusIndex(2);
		}
		else {
			Debug.LogError("Index Num is wrong.");
		}

		//History save
		SaveLoad.Save();

		//Method execute
		base.Deactivate();
	}

	/// <summary>
	/// The mode must be written before Deactivate, because that call both moves the cursor back
	/// according to hudMode and saves it.
	/// </summary>
	private void HudModeAllMethod() {

		print ("[All] Pressed");

		//SE
		SystemManager.PlayDecisionSE();

		//Hud Mode
		Common.MyAccount.hudMode = SaveData.Account.HUDMode.All;

		//Execute
		Deactivate();
		
		//Slide-out
		Hide();
		
		//Menu Game Settings List
		menuGameSettingsList.Show();
		
		//Menu Game Settings
		menuGameSettings.Activate();
		menuGameSettings.Show();
		// Resets the parent menu's key wait to the same default that this menu starts with, after
		// the parent menu has been reactivated.
		menuGameSettings.keyWait = Common.keyWaitDefaultTime;
	}

	private void HudModeMeterMethod() {

		print ("[Meter] Pressed");

		//SE
		SystemManager.PlayDecisionSE();

		//Hud Mode
		Common.MyAccount.hudMode = SaveData.Account.HUDMode.Meter;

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
	/// Same steps as HudModeAllMethod, but the mode is set to Non, which the cursor mapping places
	/// at index 2.
	/// </summary>
	private void HudModeNoneMethod() {

		print ("[None] Pressed");

		//SE
		SystemManager.PlayDecisionSE();

		//Hud Mode
		Common.MyAccount.hudMode = SaveData.Account.HUDMode.Non;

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
	/// Used for the cancel item and for both exitMethod and escapeMethod. It keeps hudMode
	/// unchanged, so Deactivate puts the cursor back on the stored mode.
	/// </summary>
	private void ExitMethod() {

		print ("[Back] Pressed");
		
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
