/*
 * Shows a three-item submenu that chooses the HUD color scheme, stores the choice as
 * colorListIndex on Common.MyAccount and saves it. Start builds the item list, places the cursor
 * on the stored choice and copies skin, fonts, colors and fade time from OptionScript on the same
 * GameObject. Every item, including the exit and escape actions, closes this menu and then reshows
 * and reactivates MenuGameSettingsList and MenuGameSettings.
 */
using UnityEngine;

public class MenuHudColor : MenuButtonListScript {
	
	public GUISkin menuSkin;
	public Font textFont, buttonFont;
	public Color textColor;
	public Color buttonColor;
	
	public MenuGameSettingsList menuGameSettingsList;
	public MenuGameSettings menuGameSettings;
	
	private void Start() {
		
		//Position
		buttonPos = new Vector2(150, 48);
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
		// Item order fixes the indices that set_initFocusIndex uses: the default scheme is 0,
		// barrier-free is 1 and cancel is 2.
		contents[i].name = " " + Gettext.VS.Strings.T("デフォルト");
		contents[i].explanation = Gettext.VS.Strings.T("計器を通常の配色で表示します");
		contents[i].focus_method = new System.Action(this.BackMethod);
		contents[i].execute_method = new System.Action(this.HudColorDefaultMethod);
		i++;

		//2
		contents.Add(new Common.Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("バリアフリー");
		contents[i].explanation = Gettext.VS.Strings.T("計器をバリアフリーに対応した配色で表示します");
		contents[i].focus_method = new System.Action(this.BackMethod);
		contents[i].execute_method = new System.Action(this.HudColorBarrierFreeMethod);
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
		if (Common.MyAccount.colorListIndex == 0) {
			// Stored index 0 focuses item 0 and index 1 focuses item 1; any other value only logs
			// an error and sets no initial focus.
			set_initFocusIndex(0);
		}
		else if (Common.MyAccount.colorListIndex == 1) {
			set_initFocusIndex(1);
		}
		else {
			Debug.LogError("colorListIndex is wrong.");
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
	/// While the menu is shown, the alpha of GUI.color is 1 - Clamp01((fadeInTime -
	/// timeSinceLevelLoad) / fadeInTime). With a fadeInTime of 2, the alpha is 0 at 0 s, 0.25 at
	/// 0.5 s, and 1 from 2 s onward.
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
	/// Moves the cursor back to the stored colorListIndex so that reopening lands on the current
	/// scheme, calls SaveLoad.Save and then runs the base deactivation. A value other than 0 or 1
	/// leaves the focus unchanged and logs nothing.
	/// </summary>
	private void Deactivate() {

		//Cursor
		if (Common.MyAccount.colorListIndex == 0) {
			set_initFocusIndex(0);
		}
		else if (Common.MyAccount.colorListIndex == 1) {
			set_initFocusIndex(1);
		}

		//History save
		SaveLoad.Save();

		//Method execute
		base.Deactivate();
	}

	private void HudColorDefaultMethod() {
		
		//SE
		SystemManager.PlayDecisionSE();

		//Hud Mode
		Common.MyAccount.colorListIndex = 0;
		// This runs after colorListIndex is written, so any read of that index inside the call
		// sees the new choice.
		Common.SetOriginalColorList();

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

	private void HudColorBarrierFreeMethod() {

		//SE
		SystemManager.PlayDecisionSE();

		//Hud Mode
		Common.MyAccount.colorListIndex = 1;
		Common.SetOriginalColorList();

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
	/// Plays the cancel sound and leaves colorListIndex as it is, so Deactivate restores the cursor
	/// to the stored scheme before the parent menus return.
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
