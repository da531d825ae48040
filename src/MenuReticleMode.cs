/*
 * Shows a three-item submenu that sets Common.MyAccount.reticleMode to target-position or
 * bullet-impact prediction, saves it and, outside replay playback, passes the mode to
 * ScriptFunction. Start builds the items, focuses the stored mode and copies styling from
 * OptionScript on the same GameObject. Both mode handlers and the cancel path end the same way:
 * Deactivate, Hide, then MenuGameSettingsList.Show, MenuGameSettings.Activate and Show, and a key
 * wait reset.
 */
using UnityEngine;

public class MenuReticleMode : MenuButtonListScript {
	
	public GUISkin menuSkin;
	public Font textFont, buttonFont;
	public Color textColor;
	public Color buttonColor;
	
	public MenuGameSettingsList menuGameSettingsList;
	public MenuGameSettings menuGameSettings;
	
	private void Start() {
		
		//Position
		buttonPos = new Vector2(150, 105);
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
		contents[i].name = " " + Gettext.VS.Strings.T("目標の予想位置");
		// The two translated strings are joined with a newline, so the explanation shows on two
		// lines.
		contents[i].explanation = Gettext.VS.Strings.T("標的の移動予測位置に照準が表示されます") + "\n" + Gettext.VS.Strings.T("wマークを照準に合わせて射撃します");
		contents[i].focus_method = new System.Action(this.BackMethod);
		contents[i].execute_method = new System.Action(this.ReticleModeTypeAMethod);
		i++;

		//2
		contents.Add(new Common.Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("予想着弾点");
		contents[i].explanation = Gettext.VS.Strings.T("機銃の着弾予測位置に照準が表示されます") + "\n" + Gettext.VS.Strings.T("照準内に標的を導入して射撃します");
		contents[i].focus_method = new System.Action(this.BackMethod);
		contents[i].execute_method = new System.Action(this.ReticleModeTypeBMethod);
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
		if (Common.MyAccount.reticleMode == SaveData.Account.ReticleMode.TargetPositionPrediction) {
			set_initFocusIndex(0);
		}
		else if (Common.MyAccount.reticleMode == SaveData.Account.ReticleMode.BulletImpactPositionPrediction) {
			set_initFocusIndex(1);
		}
		else {
			Debug.LogError("reticle mode is wrong.");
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
	/// Fades in by time since level load, not since the menu opened. Once timeSinceLevelLoad
	/// reaches fadeInTime, the alpha stays at 1.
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
	/// Unlike Start, a mode outside the two known values here sets no focus and logs nothing. The
	/// save and base deactivation still run.
	/// </summary>
	private void Deactivate() {

		//Cursor
		if (Common.MyAccount.reticleMode == SaveData.Account.ReticleMode.TargetPositionPrediction) {
			set_initFocusIndex(0);
		}
		else if (Common.MyAccount.reticleMode == SaveData.Account.ReticleMode.BulletImpactPositionPrediction) {
			set_initFocusIndex(1);
		}
		
		//History save
		SaveLoad.Save();

		//Method execute
		base.Deactivate();
	}

	private void ReticleModeTypeAMethod() {
		
		//SE
		SystemManager.PlayDecisionSE();

		//Reticle Mode
		Common.MyAccount.reticleMode = SaveData.Account.ReticleMode.TargetPositionPrediction;

		// During replay playback only the account setting changes and is saved.
		// ScriptFunction.reticleMode keeps its current value, so the replay's reticle is not
		// switched.
		if (!Common.replayManager.IsPlaying) {
			//Script
			ScriptFunction.reticleMode = Common.MyAccount.reticleMode;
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
	/// Same as ReticleModeTypeAMethod with BulletImpactPositionPrediction, including the rule that
	/// the change is not passed to ScriptFunction while a replay is playing.
	/// </summary>
	private void ReticleModeTypeBMethod() {
		
		//SE
		SystemManager.PlayDecisionSE();

		//Reticle Mode
		Common.MyAccount.reticleMode = SaveData.Account.ReticleMode.BulletImpactPositionPrediction;
		
		if (!Common.replayManager.IsPlaying) {
			//Script
			ScriptFunction.reticleMode = Common.MyAccount.reticleMode;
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
	/// Used for the cancel item and for exit and escape. Neither the account mode nor
	/// ScriptFunction.reticleMode changes.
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
