/*
 * Runs the submenu that picks a specific replay camera. Awake builds orgContents, a master list of
 * five camera entries plus cancel, and enumToIndex, which maps each camera enum value to its
 * position there. Each OnGUI rebuilds contents and enumValue in parallel from that master list, so
 * a focus index always maps to the camera enum at the same position. Choosing a camera writes it
 * to Common.replayManager and leaves the submenu open. Cancel destroys the submenu and reactivates
 * the CameraSelection on the same object.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraSelectionSub : MenuButtonListWithScrollScript {

	public GUISkin menuSkin;
	public Font textFont;
	public Color textColor;
	public Font buttonFont;
	public Color buttonColor;
	public MenuReplay menuReplayScript;
	public CameraSelection cameraSelection;
	/// <summary>
	/// Master entries built once in Awake; OnGUI copies references from here into contents every
	/// frame.
	/// </summary>
	public List<Common.Contents> orgContents;
	/// <summary>
	/// Maps a camera enum value to its position in orgContents: Crane 0, Solo 1, Free 2, Guest 3,
	/// Squall 4.
	/// </summary>
	public Dictionary<int,int> enumToIndex;
	public int initializeRandomFactorIndex;
	public int exitIndex;
	/// <summary>
	/// Camera enum value for each visible entry, kept at the same positions as contents so
	/// ExecuteMethod can turn focusIndex into a camera.
	/// </summary>
	public List<int> enumValue;
	public float timeShowStart;

	void Awake() {
		menuReplayScript = GetComponent<MenuReplay>();
		cameraSelection = GetComponent<CameraSelection>();
		// contents stays empty after Awake; OnGUI fills it each frame while the menu is shown.
		contents = new List<Common.Contents>(7);
		orgContents = new List<Common.Contents>(7);
		enumValue = new List<int>();
		enumToIndex = new Dictionary<int,int>();
		orgContents.Add(new Common.Contents());
		enumValue.Add((int)CameraStay.Enum.Crane);
		// Dictionary.Add throws if two enum values share an integer, so the five cameras must stay
		// distinct.
		enumToIndex.Add(enumValue[enumValue.Count-1], enumValue.Count-1);
		orgContents[orgContents.Count-1].name = " " + ReplayManager.GetCameraName(enumValue[enumValue.Count-1]);
		orgContents[orgContents.Count-1].explanation = ReplayManager.GetCameraSelectExplanation(enumValue[enumValue.Count-1]);
		orgContents[orgContents.Count-1].focus_method = BackMethod;
		orgContents[orgContents.Count-1].execute_method = ExecuteMethod;
		orgContents.Add(new Common.Contents());
		enumValue.Add((int)CameraStay.Enum.Solo);
		enumToIndex.Add(enumValue[enumValue.Count-1], enumValue.Count-1);
		orgContents[orgContents.Count-1].name = " " + ReplayManager.GetCameraName(enumValue[enumValue.Count-1]);
		orgContents[orgContents.Count-1].explanation = ReplayManager.GetCameraSelectExplanation(enumValue[enumValue.Count-1]);
		orgContents[orgContents.Count-1].focus_method = BackMethod;
		orgContents[orgContents.Count-1].execute_method = ExecuteMethod;
		orgContents.Add(new Common.Contents());
		enumValue.Add((int)CameraStay.Enum.Free);
		enumToIndex.Add(enumValue[enumValue.Count-1], enumValue.Count-1);
		orgContents[orgContents.Count-1].name = " " + ReplayManager.GetCameraName(enumValue[enumValue.Count-1]);
		orgContents[orgContents.Count-1].explanation = ReplayManager.GetCameraSelectExplanation(enumValue[enumValue.Count-1]);
		orgContents[orgContents.Count-1].focus_method = BackMethod;
		orgContents[orgContents.Count-1].execute_method = ExecuteMethod;
		orgContents.Add(new Common.Contents());
		enumValue.Add((int)CameraStay.Enum.Guest);
		enumToIndex.Add(enumValue[enumValue.Count-1], enumValue.Count-1);
		orgContents[orgContents.Count-1].name = " " + ReplayManager.GetCameraName(enumValue[enumValue.Count-1]);
		orgContents[orgContents.Count-1].explanation = ReplayManager.GetCameraSelectExplanation(enumValue[enumValue.Count-1]);
		orgContents[orgContents.Count-1].focus_method = BackMethod;
		orgContents[orgContents.Count-1].execute_method = ExecuteMethod;
		orgContents.Add(new Common.Contents());
		enumValue.Add((int)CameraStay.Enum.Squall);
		enumToIndex.Add(enumValue[enumValue.Count-1], enumValue.Count-1);
		orgContents[orgContents.Count-1].name = " " + ReplayManager.GetCameraName(enumValue[enumValue.Count-1]);
		orgContents[orgContents.Count-1].explanation = ReplayManager.GetCameraSelectExplanation(enumValue[enumValue.Count-1]);
		orgContents[orgContents.Count-1].focus_method = BackMethod;
		orgContents[orgContents.Count-1].execute_method = ExecuteMethod;
		orgContents.Add(new Common.Contents());
		orgContents[orgContents.Count-1].name = " " + Gettext.VS.Strings.T("キャンセル");
		orgContents[orgContents.Count-1].explanation = Gettext.VS.Strings.T("戻ります");
		orgContents[orgContents.Count-1].focus_method = BackMethod;
		orgContents[orgContents.Count-1].execute_method = ExitMethod;
		// Cancel is the sixth entry, so exitIndex is 5.
		exitIndex = (orgContents.Count-1);

		try {
			// If the stored camera mode is null or its mode is not one of the five keys, the
			// lookup throws and focus falls back to the first entry.
			initFocusIndex = enumToIndex[Common.replayManager.selectedReplayCameraMode.mode];
		}
		catch {
			initFocusIndex = 0;
		}
		
		exitMethod = ExitMethod;
		escapeMethod = ExitMethod;

		is_shown = true;
        is_activated = true;
	}
	
	void Start () {
		buttonPos = new Vector2(380, 404);
		buttonSize = 30;
		buttonLength = 290;
		buttonAlign = MenuButtonAlignEnum.Left;
		keyWait = Common.keyWaitDefaultTime;
		scrollViewPosMode = MenuButtonAlignEnum.Left;
		viewNum = 10;

		// Repeats Awake's assignment of the exit and escape handlers before styling is copied from
		// MenuReplay and base.Start runs.
		exitMethod = ExitMethod;
		escapeMethod = ExitMethod;

		menuSkin = menuReplayScript.menuSkin;
		guiDepthContent = menuReplayScript.guiDepthContent;
		textFont = menuReplayScript.textFont;
		textColor = menuReplayScript.textColor;
		buttonFont = menuReplayScript.buttonFont;
		buttonColor = menuReplayScript.buttonColor;
		fadeInTime = menuReplayScript.fadeInTime;

		base.Start();
	}

	void Show() {
		// Restarts the fade-in clock read by OnGUI.
		timeShowStart = Time.timeSinceLevelLoad;

		base.Show();
	}

	void OnGUI() {
		if(is_shown) {
			// The visible list is rebuilt each frame in a fixed order, with enumValue cleared and
			// refilled alongside it so the two lists stay aligned.
			contents.Clear();
			enumValue.Clear();
			contents.Add(orgContents[enumToIndex[(int)CameraStay.Enum.Crane]]);
			enumValue.Add((int)CameraStay.Enum.Crane);
			contents.Add(orgContents[enumToIndex[(int)CameraStay.Enum.Solo]]);
			enumValue.Add((int)CameraStay.Enum.Solo);
			contents.Add(orgContents[enumToIndex[(int)CameraStay.Enum.Free]]);
			enumValue.Add((int)CameraStay.Enum.Free);
			contents.Add(orgContents[enumToIndex[(int)CameraStay.Enum.Guest]]);
			enumValue.Add((int)CameraStay.Enum.Guest);
			contents.Add(orgContents[enumToIndex[(int)CameraStay.Enum.Squall]]);
			enumValue.Add((int)CameraStay.Enum.Squall);
			// Cancel is pushed down by 42 pixels (30 × 1.4) for each master entry not listed; with
			// all five cameras shown, (6 − (5 + 1)) × 42 = 0.
			int margine = (int)((orgContents.Count-(contents.Count+1))*30*1.4f);
			contents.Add(orgContents[exitIndex]);
			// contents holds references to the entries in orgContents, so this sets the margin on
			// the master cancel entry itself.
			contents[contents.Count-1].margine = margine;

			GUI.skin = menuSkin;
			GUI.color = Color.black * 0.3f * (1f - (Mathf.Clamp01((fadeInTime - (Time.timeSinceLevelLoad - timeShowStart)) / fadeInTime)));
			GUI.Box(Common.RectLeftUp(360, 384, 350, 344), string.Empty);
			// Text alpha is 1 minus the remaining fraction of the fade: with fadeInTime 0.5 and
			// 0.1 s elapsed, the remainder 0.8 gives text alpha 0.2 and backdrop alpha 0.3 × 0.2 =
			// 0.06.
			GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - (Time.timeSinceLevelLoad - timeShowStart)) / fadeInTime);
			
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
	
	public void Deactivate() {
		// Saves before base deactivation, so every close path from either menu persists the camera
		// settings.
		SaveLoad.Save();
		base.Deactivate();
	}

	void ExecuteMethod() {
		SystemManager.PlayDecisionSE();
		// Select mode is stored even if focus is out of range; the bounds check below only guards
		// the lookup in enumValue.
		Common.replayManager.cameraMode = ReplayManager.CameraMode.Select;
		if(focusIndex >= 0 && focusIndex < enumValue.Count) {
			Common.replayManager.InitializeCameraRandomFactor();
			Common.replayManager.forceChange = true;
			Common.replayManager.ReplayCameraRandomWait = 0f;
			// allReplayCameraMode is indexed by the enum value itself, not by list position;
			// random factors are reset and forceChange is set first, with the wait cleared, before
			// Setup runs on the new mode.
			Common.replayManager.selectedReplayCameraMode = Common.replayManager.allReplayCameraMode[enumValue[focusIndex]];
			Common.replayManager.selectedReplayCameraMode.Setup();
		}
		// The submenu stays open after a choice; only its key wait restarts.
		keyWait = Common.keyWaitDefaultTime;
	}

	void InitializeRandomFactorMethod() {
		SystemManager.PlayDecisionSE();
		Common.replayManager.InitializeCameraRandomFactor();
		keyWait = Common.keyWaitDefaultTime;
	}

	void ExitMethod() {
		SystemManager.PlayCancelSE();
		Deactivate();
		Hide();

		// Hands input back to CameraSelection with a fresh key wait before this component is
		// destroyed.
		cameraSelection.Activate();
		cameraSelection.keyWait = Common.keyWaitDefaultTime;
		
		Destroy(this);
	}
}
