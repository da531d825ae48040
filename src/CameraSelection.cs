/*
 * Runs the replay camera menu, which offers three camera choices and a cancel entry that hand
 * control back to the MenuReplay on the same GameObject. Choosing the select entry adds a
 * CameraSelectionSub to this object and rewires that entry so pressing it again closes the submenu
 * and reactivates this menu. The menu state lives in Common.replayManager: the stored camera mode
 * picks the initial focus, and each choice writes a new mode. Every exit path deactivates and
 * hides this menu, reactivates MenuReplay, then destroys this component.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraSelection : MenuButtonListWithScrollScript {

	public GUISkin menuSkin;
	public Font textFont;
	public Color textColor;
	public Font buttonFont;
	public Color buttonColor;
	public MenuReplay menuReplay;
	public CameraSelectionSub cameraSelectionSub;
	/// <summary>
	/// Positions in contents of the three camera entries, recorded as Awake fills them (0, 1 and
	/// 2); the cancel entry sits at 3.
	/// </summary>
	public int randomCameraIndex;
	public int hudCameraIndex;
	public int selectReplayCameraIndex;
	public int exitIndex;
	/// <summary>
	/// Level time when Show last ran; OnGUI measures the fade-in from it.
	/// </summary>
	public float timeShowStart;
	
	void Awake() {
		print("Awake CameraSelection");
		menuReplay = GetComponent<MenuReplay>();
		// The loop runs to Capacity, so exactly four entries are created: three camera options and
		// the cancel entry.
		contents = new List<Common.Contents>(4);
		for(int i = 0; i < contents.Capacity; i++) {
			contents.Add(new Common.Contents());
		}
		for(int i = 0; i < 3; i++) {
			switch(i) {
			case 0:
				contents[i].name = " " + Gettext.VS.Strings.T("ランダム");
				contents[i].explanation = " " + Gettext.VS.Strings.T("リプレイ用カメラの配置がランダムに切り替わります");
				contents[i].execute_method = RandomCameraMethod;
				randomCameraIndex = i;
				break;
			case 1:
				contents[i].name = " " + Gettext.VS.Strings.T("操縦者視点");
				contents[i].explanation = " " + Gettext.VS.Strings.T("ゲームプレイ中と同じ操縦画面の表示で再生します");
				contents[i].execute_method = HudCameraMethod;
				hudCameraIndex = i;
				break;
			case 2:
				contents[i].name = " " + Gettext.VS.Strings.T("セレクト");
				contents[i].explanation = " " + Gettext.VS.Strings.T("リプレイ用カメラの配置を選択します");
				contents[i].execute_method = SelectReplayCameraMethod;
				selectReplayCameraIndex = i;
				break;
			}
			// The camera options respond to focus with both Back and Forward, while the cancel
			// entry below gets only Back.
			contents[i].focus_method = BackMethod;
			contents[i].focus_method += ForwardMethod;
		}
		contents[3].name = " " + Gettext.VS.Strings.T("キャンセル");
		contents[3].explanation = Gettext.VS.Strings.T("戻ります");
		contents[3].focus_method = BackMethod;
		contents[3].execute_method = ExitMethod;

		// Initial focus comes from the stored camera mode: Random focuses entry 1, Select focuses
		// entry 2, and any other mode focuses entry 0.
		if(Common.replayManager.cameraMode == ReplayManager.CameraMode.Random) {
			initFocusIndex = 1;
		}
		else if(Common.replayManager.cameraMode == ReplayManager.CameraMode.Select) {
			initFocusIndex = 2;
		}
		else {
			initFocusIndex = 0;
		}
		
		exitMethod = ExitMethod;
		escapeMethod = ExitMethod;
		
		initExecuteMethodList();

		is_shown = true;
        is_activated = true;
	}

	/// <summary>
	/// Repeats Awake's focus mapping so each reopening follows the mode current at that moment, and
	/// restarts the fade timer before the base class shows the menu.
	/// </summary>
	void Show() {
		if(Common.replayManager.cameraMode == ReplayManager.CameraMode.Random) {
			initFocusIndex = 1;
		}
		else if(Common.replayManager.cameraMode == ReplayManager.CameraMode.Select) {
			initFocusIndex = 2;
		}
		else {
			initFocusIndex = 0;
		}
		
		timeShowStart = Time.timeSinceLevelLoad;

		base.Show();
	}

	void Start () {
		// Layout is fixed here, while skin, fonts, colours, depth and fade time are copied from
		// MenuReplay; base.Start runs last so it sees these values.
		buttonPos = new Vector2(50, 320);
		buttonSize = 30;
		buttonLength = 270;
		buttonAlign = MenuButtonAlignEnum.Left;
		keyWait = Common.keyWaitDefaultTime;
		scrollViewPosMode = MenuButtonAlignEnum.Left;
		viewNum = 10;

		menuSkin = menuReplay.menuSkin;
		guiDepthContent = menuReplay.guiDepthContent;
		textFont = menuReplay.textFont;
		textColor = menuReplay.textColor;
		buttonFont = menuReplay.buttonFont;
		buttonColor = menuReplay.buttonColor;
		fadeInTime = menuReplay.fadeInTime;
		
		base.Start();
	}

	void OnGUI() {
		if(is_shown) {
			GUI.skin = menuSkin;
			// The backdrop alpha rises from 0 to 0.3 over fadeInTime; with fadeInTime 0.5 and 0.25
			// s elapsed, the clamped remainder is 0.5, giving alpha 0.3 × 0.5 = 0.15.
			GUI.color = Color.black * 0.3f * (1f - (Mathf.Clamp01((fadeInTime - (Time.timeSinceLevelLoad - timeShowStart)) / fadeInTime)));
			GUI.Box(Common.RectLeftUp(30, 300, 310, 208), string.Empty);
			GUI.color = Color.white;
			
			// GUI.skin is shared GUI state, so these colours and fonts are set before base.OnGUI
			// draws, and only while the menu is shown.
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
	/// Saves, then tears down any open submenu before the base deactivation, so closing this menu
	/// also closes the submenu.
	/// </summary>
	public void Deactivate() {
		SaveLoad.Save();
		if(cameraSelectionSub != null) {
			cameraSelectionSub.Deactivate();
			cameraSelectionSub.Hide();
			DestroyCameraSelectionSub();
		}

		base.Deactivate();
	}

	void RandomCameraMethod() {
		SystemManager.PlayDecisionSE();
		Common.replayManager.cameraMode = ReplayManager.CameraMode.Select;
		// Stores Select mode with element 1 of allReplayCameraMode as the chosen camera.
		Common.replayManager.selectedReplayCameraMode = Common.replayManager.allReplayCameraMode[1];
		Deactivate();
		Hide();
		if(cameraSelectionSub != null) {
			cameraSelectionSub.Deactivate();
			cameraSelectionSub.Hide();
			DestroyCameraSelectionSub();
		}
		// Control returns to the replay menu with its key wait restarted at the default time.
		menuReplay.Activate();
		
		menuReplay.keyWait = Common.keyWaitDefaultTime;
		
		// Removes only this component; the GameObject and its MenuReplay stay.
		Destroy(this);
	}

	void HudCameraMethod() {
		SystemManager.PlayDecisionSE();
		Common.replayManager.cameraMode = ReplayManager.CameraMode.HUD;
		Deactivate();
		Hide();
		if(cameraSelectionSub != null) {
			cameraSelectionSub.Deactivate();
			cameraSelectionSub.Hide();
			DestroyCameraSelectionSub();
		}

		menuReplay.Activate();
		
		menuReplay.keyWait = Common.keyWaitDefaultTime;
		
		Destroy(this);
	}

	void SelectReplayCameraMethod() {
		// Focus is pinned to the select entry, and Deactivate below also removes any submenu left
		// from an earlier press.
		focusIndex = selectReplayCameraIndex;
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		Deactivate();
		if(cameraSelectionSub != null) {
			cameraSelectionSub.Deactivate();
			cameraSelectionSub.Hide();
			DestroyCameraSelectionSub();
		}
		cameraSelectionSub = gameObject.AddComponent<CameraSelectionSub>();
		// The entry's original delegate is replaced with =, so the next press on it closes the
		// submenu, plays the cancel sound and reactivates this menu instead of opening another.
		contents[selectReplayCameraIndex].execute_method = cameraSelectionSub.Deactivate;
		contents[selectReplayCameraIndex].execute_method += cameraSelectionSub.Hide;
		contents[selectReplayCameraIndex].execute_method += DestroyCameraSelectionSub;
		contents[selectReplayCameraIndex].execute_method += SystemManager.PlayCancelSE;
		contents[selectReplayCameraIndex].execute_method += Activate;
		cameraSelectionSub.Activate();
		cameraSelectionSub.Show();
	}
	
	public void DestroyCameraSelectionSub() {
		// Unity destroys the component at the end of the frame; the field keeps its reference.
		Destroy(cameraSelectionSub);
	}

	/// <summary>
	/// Cancel and escape both end here: this menu closes and the replay menu becomes active again.
	/// </summary>
	void ExitMethod() {
		SystemManager.PlayCancelSE();
		Deactivate();
		Hide();

		menuReplay.Activate();
		menuReplay.keyWait = Common.keyWaitDefaultTime;

		Destroy(this);
	}
}
