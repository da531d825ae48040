/*
 * Shows a three-item submenu that sets Common.MyAccount.enableSubtitle on or off and saves it.
 * Start builds the items, focuses the stored state and copies styling from OptionScript on the
 * same GameObject. Selecting on or off writes the flag before Deactivate, so the cursor and the
 * save both reflect it. Every path, cancel included, then hides this list and reshows and
 * reactivates MenuGameSettingsList and MenuGameSettings.
 */
using UnityEngine;

public class MenuSubtitle : MenuButtonListScript {
	
	public GUISkin menuSkin;
	public Font textFont, buttonFont;
	public Color textColor;
	public Color buttonColor;
	
	public MenuGameSettingsList menuGameSettingsList;
	public MenuGameSettings menuGameSettings;
	
	private void Start() {
		
		//Position
		buttonPos = new Vector2(150, -236);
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
		// On is index 0, off is index 1 and cancel is index 2, matching the cursor mapping below.
		contents[i].name = " " + Gettext.VS.Strings.T("字幕オン");
		contents[i].explanation = Gettext.VS.Strings.T("台詞の字幕を表示します");
		contents[i].focus_method = new System.Action(this.BackMethod);
		contents[i].execute_method = new System.Action(this.SubtitleEnableMethod);
		i++;

		//2
		contents.Add(new Common.Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("字幕オフ");
		contents[i].explanation = Gettext.VS.Strings.T("台詞の字幕を表示しません");
		contents[i].focus_method = new System.Action(this.BackMethod);
		contents[i].execute_method = new System.Action(this.SubtitleDisableMethod);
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
		if (Common.MyAccount.enableSubtitle == true) {
			set_initFocusIndex(0);
		}
		else if (Common.MyAccount.enableSubtitle == false) {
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
	/// Applies the skin and fade only while is_shown is true. base.OnGUI is called every frame
	/// either way.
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
	/// Realigns the cursor to the stored flag so that reopening focuses the current state, then
	/// saves and runs the base deactivation.
	/// </summary>
	private void Deactivate() {

		//Cursor
		if (Common.MyAccount.enableSubtitle == true) {
			set_initFocusIndex(0);
		}
		else if (Common.MyAccount.enableSubtitle == false) {
			set_initFocusIndex(1);
		}

		//History save
		SaveLoad.Save();

		//Method execute
		base.Deactivate();
	}

	private void SubtitleEnableMethod() {
		
		//SE
		SystemManager.PlayDecisionSE();
		
		Common.MyAccount.enableSubtitle = true;
		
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
	/// Sets the flag to false before Deactivate. Cursor realignment then picks index 1, and the
	/// save stores the change.
	/// </summary>
	private void SubtitleDisableMethod() {
		
		//SE
		SystemManager.PlayDecisionSE();

		Common.MyAccount.enableSubtitle = false;
		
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
	/// Plays the cancel sound and leaves enableSubtitle unchanged, so Deactivate refocuses the
	/// stored state and saves unchanged data.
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
		// Gives the parent menu the same default key wait that this menu uses when it starts.
		menuGameSettings.keyWait = Common.keyWaitDefaultTime;
	}
}
