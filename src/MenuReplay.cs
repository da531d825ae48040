/*
 * Runs the in-replay overlay menu. Start builds a nine-item list, and Update turns key, mouse and
 * slider input into a playback speed that it writes to Time.timeScale every frame. OnGUI draws
 * either the full menu panels or a small key-help box. The menu starts hidden with isTemporalHide
 * set; while hidden, arrow keys pick preset speeds and other configured input starts the
 * StartActivate coroutine, which shows and activates the menu after a short wait. While shown,
 * OnGUI moves focus, follows mouse hover and selection, and calls each item's execute_method.
 * Items hand control to sibling components added to the same GameObject: MenuReplayInfo,
 * MenuReplayClose, CameraSelection and OptionScript.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The base class supplies contents, focusIndex, keyWait, is_shown, is_activated and the temp input
/// flags, which carry the state shared between Update and OnGUI.
/// </summary>
public class MenuReplay : MenuButtonListScript {

	public GUISkin menuSkin;
	public Font textFont;
	public Color textColor;
	public Font buttonFont;
	public Color buttonColor;

	/// <summary>
	/// Positions of each item in contents, filled in by Start as the list is built; OnGUI and the
	/// navigation code find items through these instead of fixed numbers.
	/// </summary>
	public int controlSpeedIndex = 0;
	public int pauseReplayIndex = 0;
	public int temporalHideIndex = 0;
	public int infoHideIndex = 0;
	public int changeCameraIndex = 0;
	public int rewindIndex = 0;
	public int normalPlayIndex = 0;
	public int optionIndex = 0;
	public int saveReplayIndex = 0;
	public int exitIndex = 0;

	public OptionScript optionScript;

	public MenuReplayInfo menuReplayInfo;
	public MenuReplayClose menuReplayClose;
	public CameraSelection cameraSelection;

	public int guiDepthBg = 1;
	
	/// <summary>
	/// timeShowStart is set by Show; timeStopMouseMoved counts up while the mouse is still;
	/// isTemporalHide is true while the menu is hidden and the hidden-state key handling is in
	/// effect.
	/// </summary>
	public float timeShowStart = 0.0f;
	public float timeStopMouseMoved = 0.0f;
	public bool isMouseCursorInWindow = false;
	public bool isTemporalHide = true;
	public int testCountSum = 0;

	/// <summary>
	/// Speed slider position on a 0 to 20 scale, converted by GetTimeScaleValue; 10 means normal
	/// speed and 0 means paused.
	/// </summary>
	public float timeScaleSliderValue = 10;
	public float sliderControlSecond = 0.5f;
	/// <summary>
	/// sliderControlDuration is the frame interval between left/right speed steps while the speed
	/// item is focused; triggerFrame marks the last step.
	/// </summary>
	int sliderControlDuration = 10;
	int triggerFrame = 0;
	/// <summary>
	/// Keeps a second StartActivate coroutine from starting before the first has finished.
	/// </summary>
	public bool isDelayedActivationStarted = false;

	void Awake() {

		// Loads the replay skin only if none was assigned in the inspector.
		if (menuSkin == null) {
			menuSkin = Resources.Load("System/HUDSystem/Replay") as GUISkin;
		}

		// Added in Awake so both components exist before Start, Update and OnGUI read
		// menuReplayClose and menuReplayInfo.
		menuReplayInfo = gameObject.AddComponent<MenuReplayInfo>();
		menuReplayClose = gameObject.AddComponent<MenuReplayClose>();

	}

	void Start() {

		// Runs the base setup first, then overrides its layout and state values with this menu's
		// own.
		base.Start();

		fadeInTime = 0.0f;

		buttonPos = new Vector2(50.0f, 50.0f);
		buttonSize = 30;
		buttonLength = 640;
		buttonAlign = MenuButtonAlignEnum.Left;

		// Begins hidden and inactive with no focus; the menu appears through StartActivate.
		initFocusIndex = -1;
		focusIndex = -1;
		is_activated = false;
		is_shown = false;
		guiDepthBg = 0;
		guiDepthContent = 5;
		keyWait = Common.keyWaitDefaultTime;
		isTemporalHide = true;
		textColor = Color.white;
		buttonColor = Color.white;

		// Nine items in order: exit, hide, options, save, camera, rewind, normal speed, pause and
		// speed; each index field records where its item landed.
		contents = new List<Common.Contents>(9);

		contents.Add(new Common.Contents());

		int index = 0;

		contents[index].name = " " + Gettext.VS.Strings.T("リプレイ終了 [BackSpace]");
		contents[index].explanation = Gettext.VS.Strings.T("リプレイを終了します");
		// The bound pause key's name is appended only when its key code is nonzero.
		if (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.pause != 0) {
			contents[index].name += " / [" + Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.pause) + "]";
		}
		contents[index].focus_method = ForwardMethod;
		contents[index].focus_method += BackMethod;
		contents[index].execute_method = ExitMethod;
		exitIndex = index;
		index++;

		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("メニューを非表示");
		contents[index].explanation = Gettext.VS.Strings.T("リプレイのメニューを隠します");
		contents[index].focus_method = ForwardMethod;
		contents[index].execute_method = TemporalHideMethod;
		if (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.radar != 0) {
			contents[index].name += " [" + Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.radar) + "]";
		}
		temporalHideIndex = index;
		index++;

		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("オプションズ");
		contents[index].explanation = Gettext.VS.Strings.T("オプションズを設定します");
		contents[index].focus_method = ForwardMethod;
		contents[index].execute_method = OptionMethod;
		optionIndex = index;
		index++;

		contents.Add(new Common.Contents());
		// When the next scene is the replay viewer, the save item becomes an inert label naming
		// the file being played, with NullMethod for both handlers.
		if (Common.replayManager.nextSceneName != "ReplayViewer") {
			contents[index].name = " " + Gettext.VS.Strings.T("リプレイを保存する");
			contents[index].explanation = Gettext.VS.Strings.T("リプレイを保存します");
			contents[index].focus_method = ForwardMethod;
			contents[index].execute_method = SaveReplayMethod;
		} else {
			contents[index].name = " " + Gettext.VS.Strings.T("再生中: ") + Common.replayManager.currentReplayData;
			contents[index].explanation = Gettext.VS.Strings.T("リプレイファイル ") + Common.replayManager.currentReplayData + " " + Gettext.VS.Strings.T("を再生しています");
			contents[index].focus_method = Common.NullMethod;
			contents[index].execute_method = Common.NullMethod;
		}
		saveReplayIndex = index;
		index++;

		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("カメラ設定");
		contents[index].explanation = Gettext.VS.Strings.T("リプレイカメラの設定を行います");
		contents[index].focus_method = ForwardMethod;
		contents[index].execute_method = ChangeCameraMethod;
		changeCameraIndex = index;
		index++;

		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("最初から再生");
		contents[index].explanation = Gettext.VS.Strings.T("リプレイを最初から再生します");
		contents[index].focus_method = ForwardMethod;
		contents[index].execute_method = RewindMethod;
		rewindIndex = index;
		index++;

		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("1倍速再生");
		contents[index].explanation = Gettext.VS.Strings.T("リプレイを1倍速で再生します");
		contents[index].focus_method = ForwardMethod;
		contents[index].execute_method = NormalPlayMethod;
		normalPlayIndex = index;
		index++;

		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("一時停止");
		contents[index].explanation = Gettext.VS.Strings.T("リプレイを一時停止します");
		contents[index].focus_method = ForwardMethod;
		contents[index].execute_method = PauseReplayMethod;
		pauseReplayIndex = index;
		index++;

		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("再生速度");
		contents[index].explanation = Gettext.VS.Strings.T("リプレイの再生速度を一時停止～10倍速の間で変更します");
		// Choosing the speed item does nothing; left/right on it is handled by ControlSpeedMethod
		// from Update.
		contents[index].focus_method = Common.NullMethod;
		contents[index].execute_method = Common.NullMethod;
		controlSpeedIndex = index;
		index++;


		//Set parameters
		for (int i = 0; i < contents.Count; ++i) {
			contents[i].PosMode = MenuButtonAlignEnum.Left;
			contents[i].posX = buttonPos.x;
			// Items stack 1.4 times buttonSize apart: with buttonSize 30 and buttonPos.y 50, item
			// i sits at 50 + 42*i plus its margine, so the exit item is at 50 and the camera item
			// at 218.
			contents[i].posY = buttonSize * 1.4f * i + buttonPos.y + contents[i].margine;
			contents[i].length = buttonLength;
			contents[i].height = buttonSize * 1.4f;
			contents[i].size = buttonSize;
		}

		// The last four items are moved to fixed positions inside the lower panel that OnGUI draws
		// starting at 776.
		contents[rewindIndex].posY = 798;
		contents[normalPlayIndex].posY = 838;
		contents[pauseReplayIndex].posY = 880;
		contents[controlSpeedIndex].posY = 922;

		// 初期状態
		initFocusIndex = exitIndex;
		// Cancel input while the menu is active runs exitMethod, so cancelling hides the menu
		// instead of ending the replay.
		exitMethod = TemporalHideMethod;
		escapeMethod = Common.NullMethod;

		initExecuteMethodList ();
	
	}
	
	void Show() {
		// Records when the menu appeared; OnGUI compares the elapsed time with fadeInTime to get
		// its alpha.
		timeShowStart = timeSinceLoad;
		base.Show();
	}
	
	void Activate() {
		base.Activate();
	}

	void Update() {

		// Time.timeScale is rewritten from timeScaleSliderValue every frame, so any speed change
		// must go through the slider value, not timeScale.
		SetTimeScale();
		
		// Each firing advances triggerFrame by 10, so in steady state a held key moves the value
		// once per 10 frames. Because triggerFrame starts at 0, it first fires on consecutive
		// frames, closing the gap by 9 frames each time, until it catches up with Time.frameCount.
		int frameCountDiff = Time.frameCount - triggerFrame;
		if (frameCountDiff > sliderControlDuration) {
			if (is_activated && focusIndex == controlSpeedIndex) {
				ControlSpeedMethod();
			}
			triggerFrame += sliderControlDuration;
		}
		
		// While hidden, arrow keys jump to presets: down 0 (paused), left 10 (1x), right 13 (2x),
		// right with up 20 (10x), up alone 17 (5x). Right is tested before up so the combination
		// is caught.
		if (isTemporalHide && !menuReplayClose.is_shown) {
			if (Controller.MenuDownKey()) {
				timeScaleSliderValue = 0;
			} else if (Controller.MenuLeftKey()) {
				timeScaleSliderValue = 10;
			} else if (Controller.MenuRightKey()) {
				if (Controller.MenuUpKey()) {
					timeScaleSliderValue = 20;
				} else {
					timeScaleSliderValue = 13;
				}
			} else if (Controller.MenuUpKey()) {
				timeScaleSliderValue = 17;
			}
		}
		// Toggles between Select and HUD camera modes; any other mode is only logged.
		if (Controller.ViewModeKeyDown()) {
			if (Common.replayManager.cameraMode == ReplayManager.CameraMode.Select) {
				Common.replayManager.cameraMode = ReplayManager.CameraMode.HUD;
			} else if (Common.replayManager.cameraMode == ReplayManager.CameraMode.HUD) {
				Common.replayManager.cameraMode = ReplayManager.CameraMode.Select;
			} else {
				Debug.LogError("cameraMode is wrong.");
			}
		}
		
		// Confirm and cancel presses are latched into flags here and consumed later by OnGUI's
		// keyboard handling.
		if (is_activated) {
			if (Controller.MenuSelectKeyDown() || Controller.MissileKeyDown()) {
				tempInputOK = true;
			}
			if (Controller.GunKeyDown() || Input.GetMouseButtonDown(1)) {
				tempInputCancel = true;
			}
		}
		
		mousePosition = Input.mousePosition;
		// Hit test for the two menu panels, scaled by Screen.height/1080 on both axes: x from 30
		// to 640 and y from 30 to 284 or from 776 to 1060. On a 720-pixel-high screen x runs from
		// 20 to about 426.7. A left click outside both while active counts as cancel.
		if ((mousePosition.x > 30 * Screen.height / 1080.0f && mousePosition.x < 640 * Screen.height / 1080.0f && 
		     mousePosition.y > 30 * Screen.height / 1080.0f && mousePosition.y < 284 * Screen.height / 1080.0f)
		    || (mousePosition.x > 30 * Screen.height / 1080.0f && mousePosition.x < 640 * Screen.height / 1080.0f && 
		    mousePosition.y > 776 * Screen.height / 1080.0f && mousePosition.y < 1060 * Screen.height / 1080.0f)) {
			isMouseCursorInWindow = true;
		} else {
			isMouseCursorInWindow = false;
			if (is_activated) {
				if (Input.GetMouseButtonDown(0)) {
					tempInputCancel = true;
				}
			}
		}

		// The menu cancel key opens the exit dialog from any state.
		if (Controller.MenuCancelKeyDown()) {
			ExitMethod();
		}

		
		// Uses isMouseMoved from the previous frame, since it is recomputed just below;
		// timeStopMouseMoved grows by keyWaitDeltaTime for each still frame.
		if (isMouseMoved) {
			timeStopMouseMoved = 0;
		} else {
			timeStopMouseMoved += keyWaitDeltaTime;
		}
		
		// Movement of more than one pixel since the last frame counts as moved.
		if ((mousePosition - prevMousePosition).magnitude > 1) {
			isMouseMoved = true;
		} else {
			isMouseMoved = false;
		}
		
		prevMousePosition = mousePosition;
		
		// keyWait counts down toward 0 and the clamp also caps it at 1; OnGUI handles keys only
		// once it reaches 0.
		keyWait = Mathf.Clamp01(keyWait - keyWaitDeltaTime);
	}
	
	void OnGUI() {
		
		GUI.skin = menuSkin;
		
		// The info display is turned back on in each GUI pass while the menu is shown.
		if (is_shown) {
			menuReplayInfo.isInfoShown = true;
		}

		// Labels are refreshed in every GUI pass from live state, so the pause item reads as
		// resume while timeScale is 0.
		if (Time.timeScale != 0) {
			contents[pauseReplayIndex].name = " " + Gettext.VS.Strings.T("一時停止");
			contents[pauseReplayIndex].explanation = Gettext.VS.Strings.T("リプレイを一時停止します");
		} else {
			contents[pauseReplayIndex].name = " " + Gettext.VS.Strings.T("一時停止解除");
			contents[pauseReplayIndex].explanation = Gettext.VS.Strings.T("リプレイを再開します");
		}

		// Once the replay manager reports a save, the save item becomes an inert label with the
		// saved name, and the navigation code below skips over it.
		if (Common.replayManager.IsSaved && Common.replayManager.nextSceneName != "ReplayViewer") {
			contents[saveReplayIndex].name = " " + Gettext.VS.Strings.T("保存完了: ") + Common.replayManager.currentReplayData;
			contents[saveReplayIndex].explanation = Gettext.VS.Strings.T("リプレイは ") + Common.replayManager.currentReplayData + " " + Gettext.VS.Strings.T("に保存されました");
			contents[saveReplayIndex].focus_method = Common.NullMethod;
			contents[saveReplayIndex].execute_method = Common.NullMethod;
		}

		// For example, a slider value of 17 shows 5 through GetTimeScaleValue; 0 shows the paused
		// text.
		if (timeScaleSliderValue > 0) {
			contents[controlSpeedIndex].name = " " + Gettext.VS.Strings.T("再生速度: ") + GetTimeScaleValue(timeScaleSliderValue) + Gettext.VS.Strings.T("倍速");
		} else {
			contents[controlSpeedIndex].name = " " + Gettext.VS.Strings.T("再生速度: 一時停止中");
		}

		// In Select mode, selectedReplayCameraMode.mode picks the label prefix for the values 1,
		// 36, 39, 2, 19 and 31. Other Select values get a plain prefix with the camera name, and
		// HUD gets the pilot-view label.
		if (Common.replayManager.cameraMode == ReplayManager.CameraMode.Select && Common.replayManager.selectedReplayCameraMode.mode == 1) {
			contents[changeCameraIndex].name = " " + Gettext.VS.Strings.T("カメラ設定: ランダム (");
			contents[changeCameraIndex].name += Common.replayManager.GetCameraName();
			contents[changeCameraIndex].name += ")";
		} else if (Common.replayManager.cameraMode == ReplayManager.CameraMode.Select && Common.replayManager.selectedReplayCameraMode.mode == 36) {
			contents[changeCameraIndex].name = " " + Gettext.VS.Strings.T("カメラ設定: ターゲット機優先 (");
			contents[changeCameraIndex].name += Common.replayManager.GetCameraName();
			contents[changeCameraIndex].name += ")";
		} else if (Common.replayManager.cameraMode == ReplayManager.CameraMode.Select && Common.replayManager.selectedReplayCameraMode.mode == 39) {
			contents[changeCameraIndex].name = " " + Gettext.VS.Strings.T("カメラ設定: 追跡機優先 (");
			contents[changeCameraIndex].name += Common.replayManager.GetCameraName();
			contents[changeCameraIndex].name += ")";
		} else if (Common.replayManager.cameraMode == ReplayManager.CameraMode.Select && Common.replayManager.selectedReplayCameraMode.mode == 2) {
			contents[changeCameraIndex].name = " " + Gettext.VS.Strings.T("カメラ設定: 近接 (");
			contents[changeCameraIndex].name += Common.replayManager.GetCameraName();
			contents[changeCameraIndex].name += ")";
		} else if (Common.replayManager.cameraMode == ReplayManager.CameraMode.Select && Common.replayManager.selectedReplayCameraMode.mode == 19) {
			contents[changeCameraIndex].name = " " + Gettext.VS.Strings.T("カメラ設定: 周回 (");
			contents[changeCameraIndex].name += Common.replayManager.GetCameraName();
			contents[changeCameraIndex].name += ")";
		} else if (Common.replayManager.cameraMode == ReplayManager.CameraMode.Select && Common.replayManager.selectedReplayCameraMode.mode == 31) {
			contents[changeCameraIndex].name = " " + Gettext.VS.Strings.T("カメラ設定: 通過 (");
			contents[changeCameraIndex].name += Common.replayManager.GetCameraName();
			contents[changeCameraIndex].name += ")";
		} else if (Common.replayManager.cameraMode == ReplayManager.CameraMode.HUD) {
			contents[changeCameraIndex].name = " " + Gettext.VS.Strings.T("カメラ設定: 操縦者視点");
		} else if (Common.replayManager.cameraMode == ReplayManager.CameraMode.Select) {
			contents[changeCameraIndex].name = " " + Gettext.VS.Strings.T("カメラ設定: ");
			contents[changeCameraIndex].name += Common.replayManager.GetCameraName();
		}

		// The key-help box appears only while the menu is hidden, the info display is up and the
		// close dialog is not. It shows while the mouse moves and for less than 2 units of
		// accumulated keyWaitDeltaTime after it stops.
		if (isTemporalHide && menuReplayInfo.is_shown && !menuReplayClose.is_shown && !is_shown) {
			if (isMouseMoved || (!isMouseMoved && timeStopMouseMoved < 2)) {
				GUI.color = Color.black * 0.3f * (1.0f - Mathf.Clamp01((fadeInTime - (timeSinceLoad - timeShowStart)) / fadeInTime));
				GUI.skin.label.fontSize = (int)(28 * Screen.height / 1080.0f);
				GUI.skin.label.normal.textColor = Color.white;
				GUI.skin.label.alignment = TextAnchor.MiddleLeft;
				
				//Time
				if (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.weapon != 0) {
					// When a weapon key is bound, the box starts at 920 instead of 950 so it fits
					// the extra time-display line.
					GUI.Box(Common.RectLeftUp(30, 920.0f, 480, 140.0f), String.Empty);
				} else {
					GUI.Box(Common.RectLeftUp(30, 950.0f, 480, 110.0f), String.Empty);
				}

				GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - (timeSinceLoad - timeShowStart)) / fadeInTime);

				//Time
				if (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.weapon != 0) {
					GUI.Label (Common.RectLeftUp (30, 930.0f, 600, 30), " " + Gettext.VS.Strings.T("時間表示 : [") + Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.weapon) + "]");
				}
				
				GUI.Label (Common.RectLeftUp (30, 960.0f, 600, 30), " " + Gettext.VS.Strings.T("速度設定 : [カーソルキー]"));
				
				//Menu
				if (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.radar != 0) {
					GUI.Label (Common.RectLeftUp (30, 990.0f, 600, 30), " " + Gettext.VS.Strings.T("メニュー : [ENTER] /") + " [" + Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.radar) + "]");
				} else {
					GUI.Label (Common.RectLeftUp (30, 990.0f, 600, 30), " " + Gettext.VS.Strings.T("メニュー : [ENTER]"));
				}
				
				//Exit Menu
				if (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.pause != 0) {
					GUI.Label (Common.RectLeftUp (30, 1020.0f, 600, 30), " " + Gettext.VS.Strings.T("　終了　 : [BackSpace] /") + " [" + Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.pause) + "]");
				} else {
					GUI.Label (Common.RectLeftUp (30, 1020.0f, 600, 30), " " + Gettext.VS.Strings.T("　終了　 : [BackSpace]"));
				}

				GUI.color = Color.white - Color.black;
				
				GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - (timeSinceLoad - timeShowStart)) / fadeInTime);
				
			}
		}
		if (is_shown) {
			GUI.color = Color.black * 0.3f * (1.0f - Mathf.Clamp01((fadeInTime - (timeSinceLoad - timeShowStart)) / fadeInTime));
			// Background boxes for the upper and lower panels, matching the mouse hit test in
			// Update.
			GUI.Box(Common.RectLeftUp(30, 30.0f, 680, 254.0f), String.Empty);
			GUI.Box(Common.RectLeftUp(30, 776.0f, 680, 284.0f), String.Empty);

			GUI.skin.label.normal.textColor = Color.white;
			GUI.skin.button.alignment = TextAnchor.MiddleLeft;
			GUI.color = Color.white - Color.black;
			
			
			GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - (timeSinceLoad - timeShowStart)) / fadeInTime);
			
			// The slider returns a float; rounding and clamping keep it on whole steps from 0 to
			// 20 so GetTimeScaleValue sees discrete values.
			timeScaleSliderValue = GUI.HorizontalSlider(Common.RectLeftUp(100, 990.0f, 500, 50), timeScaleSliderValue, 0, 20);
			timeScaleSliderValue = Mathf.Clamp(Mathf.Round(timeScaleSliderValue), 0, 20);
			GUI.skin.label.fontSize = (int)(25 * Screen.height / 1080.0f);
			// Tick labels under the slider mark paused, 1x and 10x.
			GUI.Label(Common.RectLeftUp(50, 1025.0f, 100, 25), Gettext.VS.Strings.T("一時停止"));
			GUI.Label(Common.RectLeftUp(300, 1025.0f, 100, 25), Gettext.VS.Strings.T("1倍速"));
			GUI.Label(Common.RectLeftUp(550, 1025.0f, 100, 25), Gettext.VS.Strings.T("10倍速"));
		}
		
		if (is_shown) {
			GUI.depth = guiDepthContent;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;

			if (is_activated) {
				selectedIndex = GUIMenuButtonListNewEach(contents, focusIndex, true, false);
			} else {
				selectedIndex = GUIMenuButtonListNewEach(contents, focusIndex, true, false);
			}
			
			
			
			// A right mouse press or release discards any button click from this pass, and so does
			// the hidden state.
			if (Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonUp(1)) {
				selectedIndex = -1;
			}
			
			if (isTemporalHide) {
				selectedIndex = -1;
			}
			
			// Stops the mouse from focusing the save item once it is an inert label.
			if (Common.replayManager.IsSaved && Common.replayManager.nextSceneName != "ReplayViewer" && menuButtonMouseHoverIndex == saveReplayIndex) {
				menuButtonMouseHoverIndex = -1;
			} else if (Common.replayManager.nextSceneName == "ReplayViewer" && menuButtonMouseHoverIndex == saveReplayIndex) {
				menuButtonMouseHoverIndex = -1;
			}
			
			// Keyboard handling runs only when no button was clicked and keyWait has run out.
			if (selectedIndex < 0 && keyWait <= 0.0f) {
				
				if (is_activated) {
					
					if (Controller.MenuDownKey()) {
						
						SystemManager.PlaySelectSE();
						// Moving down skips the inert save item, then wraps: from 2 focus goes to
						// 4, and from the last item, 8, it goes to 0. No second wrap check is
						// needed because saveReplayIndex is 3, away from either end.
						focusIndex++;

						if (Common.replayManager.IsSaved && Common.replayManager.nextSceneName != "ReplayViewer" && focusIndex == saveReplayIndex) {
							focusIndex++;
						} else if (Common.replayManager.nextSceneName == "ReplayViewer" && focusIndex == saveReplayIndex) {
							focusIndex++;
						}
						
						if (focusIndex > contents.Count - 1) {
							focusIndex = 0;
						}
						Common.contents_explanation = contents[focusIndex].explanation;
						keyWait = Common.keyWaitDefaultTime;
						
					} else if (Controller.MenuUpKey()) {
						
						SystemManager.PlaySelectSE();
						// The same skip applies upward: from 4 focus goes to 2, and from 0 it
						// wraps to the last item.
						focusIndex--;

						if (Common.replayManager.IsSaved && Common.replayManager.nextSceneName != "ReplayViewer" && focusIndex == saveReplayIndex) {
							focusIndex--;
						} else if (Common.replayManager.nextSceneName == "ReplayViewer" && focusIndex == saveReplayIndex) {
							focusIndex--;
						}
						
						if (focusIndex < 0) {
							focusIndex = contents.Count - 1;
						}
						Common.contents_explanation = contents[focusIndex].explanation;
						keyWait = Common.keyWaitDefaultTime;
					}
					
					
					
					
					
					// Cancel runs exitMethod, which Start set to TemporalHideMethod.
					if (tempInputCancel) {
						tempInputCancel = false;
						keyWait = Common.keyWaitDefaultTime;
						exitMethod();
					}
					
					if (focusIndex >= 0 && focusIndex < contents.Count) {
						int i = focusIndex;
						
						// Confirm runs the focused item; otherwise the item's focus_method runs in
						// every pass while it is focused.
						if (tempInputOK) {
							tempInputOK = false;
							keyWait = Common.keyWaitDefaultTime;
							contents[i].execute_method();
						} else {
							contents[i].focus_method();
						}
					}
					
				}
				
				// When the base class's is_waiting is set, the menu activates and uses the
				// waiting-time key delay.
				if (is_waiting) {
					Activate();
					keyWait = Common.keyWaitForWaitingTime;
				}
				
			} else if (selectedIndex >= 0 && selectedIndex < contents.Count) {
				keyWait = Common.keyWaitDefaultTime;
				int i = selectedIndex;
				focusIndex = selectedIndex;
				selectedIndex = -1;
				contents[i].execute_method();
			}
			
			// Hover moves focus only after real mouse movement; clearing isMouseMoved and syncing
			// prevMousePosition keep the same hover from firing again until the mouse moves.
			if (menuButtonMouseHoverIndex >= 0 && menuButtonMouseHoverIndex != focusIndex && isMouseMoved && is_activated) {
				focusIndex = menuButtonMouseHoverIndex;
				isMouseMoved = false;
				mousePosition = Input.mousePosition;
				prevMousePosition = mousePosition;
			}

		}

		if (is_shown) {
			Common.MenuUpdateExplanation();
		}


		if (keyWait <= 0) {

			// Hidden-state input is handled only once keyWait is 0 and the close dialog is
			// inactive.
			if (isTemporalHide && !is_shown && !menuReplayClose.is_activated) {

				//Only When one of mouse or keyboard is configured
				if (Common.InputConfiguredKey() || Common.InputConfiguredMouseButtonUp()) {
					// Keys that have their own hidden-state meaning (pause, view, HUD, target,
					// arrows, weapon) are excluded so they do not also open the menu.
					if (!Controller.PauseKey() && !Controller.ViewModeKey() && !Controller.HudModeKey() && !Controller.TargetKey() && !Controller.TargetReverseKey() && !Controller.MenuUpKey() && !Controller.MenuLeftKey() && !Controller.MenuRightKey() && !Controller.MenuDownKey() && !Controller.WeaponKey()) {
						if (!isDelayedActivationStarted) {
							isDelayedActivationStarted = true;
							StartCoroutine(StartActivate());
						}
					}
				}

				// The weapon key toggles the info display instead.
				if (Controller.WeaponKey()) {
					if (menuReplayInfo.isInfoShown) {
						menuReplayInfo.isInfoShown = false;
					} else {
						menuReplayInfo.isInfoShown = true;
					}
					keyWait = Common.keyWaitDefaultTime;
				}

				
			} else if (!isTemporalHide && is_shown) {
				// While shown, the radar key hides the menu without the sound or camera teardown
				// of TemporalHideMethod.
				if (Controller.RadarKey()) {
					Deactivate();
					Hide();
					isTemporalHide = true;
					keyWait = Common.keyWaitDefaultTime;
				}
			}
			// The pause key opens the exit dialog from either state.
			if (Controller.PauseKey() && !menuReplayClose.is_activated) {
				ExitMethod();
			}
		}

	}

	/// <summary>
	/// Waits one frame per step until the summed keyWaitDeltaTime reaches keyWaitDefaultTime, then
	/// activates and shows the menu and clears both the hidden flag and the guard; debugCounter
	/// just counts the frames.
	/// </summary>
	IEnumerator StartActivate() {

		double time = 0;
		int debugCounter = 0;
		while (Common.keyWaitDefaultTime > time) {
			debugCounter++;
			time += keyWaitDeltaTime;
			yield return null;
		}
		Activate();
		Show();
		keyWait = Common.keyWaitDefaultTime;
		isTemporalHide = false;
		isDelayedActivationStarted = false;

	}

	void Deactivate() {
		base.Deactivate();
	}
	
	/// <summary>
	/// Deactivates, hides and destroys the camera selector and its sub-panel when they exist; does
	/// nothing when there is no selector.
	/// </summary>
	void CloseChangeCameraMethod() {
		if (cameraSelection != null) {
			if (cameraSelection.cameraSelectionSub != null) {
				cameraSelection.cameraSelectionSub.Deactivate();
				cameraSelection.cameraSelectionSub.Hide();
				cameraSelection.DestroyCameraSelectionSub();
			}
			
			cameraSelection.Deactivate();
			cameraSelection.Hide();
			DestroyCameraSelection();
		}
	}


	/// <summary>
	/// Moves one step per call and keeps whole numbers from 0 to 20; from 10, one right step gives
	/// 11, which GetTimeScaleValue maps to 1.2.
	/// </summary>
	void ControlSpeedMethod() {
		if (Controller.MenuLeftKey()) {
			timeScaleSliderValue = Mathf.Clamp(Mathf.Round(timeScaleSliderValue - 1), 0, 20);
		}
		if (Controller.MenuRightKey()) {
			timeScaleSliderValue = Mathf.Clamp(Mathf.Round(timeScaleSliderValue + 1), 0, 20);
		}
	}


	/// <summary>
	/// Resets the speed to 1x and asks the replay manager to reload; the menu is deactivated but
	/// left shown.
	/// </summary>
	void RewindMethod() {
		SystemManager.PlayDecisionSE();
		Deactivate();
		timeScaleSliderValue = 10;
		Common.replayManager.ReloadReplay ();
		keyWait = Common.keyWaitDefaultTime;
	}

	void NormalPlayMethod() {
		SystemManager.PlayDecisionSE();
		timeScaleSliderValue = 10;
		keyWait = Common.keyWaitDefaultTime;
	}


	void PauseReplayMethod() {
		SystemManager.PlayDecisionSE();
		TemporalPause();
	}


	/// <summary>
	/// Toggles on the actual Time.timeScale: a running replay goes to slider 0, and a paused one
	/// returns to 10 (1x), not to its previous speed.
	/// </summary>
	void TemporalPause() {
		if (Time.timeScale != 0) {
			timeScaleSliderValue = 0;
		} else {
			timeScaleSliderValue = 10;
		}
		keyWait = Common.keyWaitDefaultTime;
	}


	/// <summary>
	/// Toggles the MenuReplayInfo component between shown and hidden.
	/// </summary>
	void InfoHideMethod() {
		SystemManager.PlayDecisionSE();
		
		if (menuReplayInfo.is_shown) {
			menuReplayInfo.Hide();
		} else {
			menuReplayInfo.Show();
		}
		keyWait = Common.keyWaitDefaultTime;
	}

	/// <summary>
	/// Closes any camera selector before hiding so it does not stay open over a hidden menu; also
	/// hides the info display.
	/// </summary>
	void TemporalHideMethod() {

		SystemManager.PlayDecisionSE();
		
		CloseChangeCameraMethod();
		Deactivate();
		Hide();
		isTemporalHide = true;
		menuReplayInfo.isInfoShown = false;
		keyWait = Common.keyWaitDefaultTime;
	}
	
	/// <summary>
	/// Saves settings through SaveLoad first, replaces any existing selector with a new
	/// CameraSelection component, and deactivates this menu while keeping focus on the camera item.
	/// The item's execute_method is rewired to a chain that closes the selector, plays the cancel
	/// sound and reactivates this menu, so choosing the item again backs out.
	/// </summary>
	void ChangeCameraMethod() {
		SaveLoad.Save();

		SystemManager.PlayDecisionSE();

		CloseChangeCameraMethod();
		cameraSelection = gameObject.AddComponent<CameraSelection>();
		Deactivate();
		focusIndex = changeCameraIndex;
		contents[changeCameraIndex].execute_method = CloseChangeCameraMethod;
		contents[changeCameraIndex].execute_method += SystemManager.PlayCancelSE;
		contents[changeCameraIndex].execute_method += Activate;
		cameraSelection.Activate();
		cameraSelection.Show();
	}

	void DestroyCameraSelection() {
		Destroy(cameraSelection);
	}
	
	/// <summary>
	/// Hands control to a new OptionScript component, leaving this menu hidden and inactive until
	/// it is activated again.
	/// </summary>
	void OptionMethod() {
		SystemManager.PlayDecisionSE();
		Deactivate();
		Hide();

		optionScript = gameObject.AddComponent<OptionScript>();
		optionScript.Activate();
		optionScript.Show();
	}
	
	/// <summary>
	/// Closes the camera selector and this menu, then opens the MenuReplayClose dialog; while that
	/// dialog is active, OnGUI ignores the pause key and delayed activation.
	/// </summary>
	void ExitMethod() {
		SystemManager.PlayDecisionSE();

		CloseChangeCameraMethod();
		Deactivate();
		Hide();

		menuReplayClose.Activate();
		menuReplayClose.Show();

		
	}
	
	/// <summary>
	/// Asks the replay manager to save; OnGUI turns the item into a label once IsSaved reports
	/// true.
	/// </summary>
	void SaveReplayMethod() {
		SystemManager.PlayDecisionSE();
		Common.replayManager.SaveReplay();
		keyWait = Common.keyWaitDefaultTime;

	}
	
	void SetTimeScale() {
		Time.timeScale = GetTimeScaleValue(timeScaleSliderValue);
	}

	/// <summary>
	/// Maps slider values to speed. From 0 to 10 the speed is linear in tenths (5 gives 0.5); 11 to
	/// 14 give 1.2, 1.5, 2 and 2.5; 15 to 18 give 3 to 6 (17 - 15 + 3 = 5); 19 gives 8, and
	/// anything above 19 gives 10. Negative values give 0, and a fractional value falls into the
	/// next step up, so 10.5 gives 1.2.
	/// </summary>
	public static float GetTimeScaleValue(float timeScaleSliderValue) {
		float after = 0;
		
		if (timeScaleSliderValue < 0) {
			after = 0;
		} else if (timeScaleSliderValue <= 10) {
			after = timeScaleSliderValue / 10.0f;
		} else if (timeScaleSliderValue <= 11) {
			after = 1.2f;
		} else if (timeScaleSliderValue <= 12) {
			after = 1.5f;
		} else if (timeScaleSliderValue <= 13) {
			after = 2.0f;
		} else if (timeScaleSliderValue <= 14) {
			after = 2.5f;
		} else if (timeScaleSliderValue <= 18) {
			after = timeScaleSliderValue - 15 + 3;
		} else if (timeScaleSliderValue <= 19) {
			after = 8;
		} else {
			after = 10;
		}
		
		return after;
	}

}
