/*
 * A three-row pop-up (capture a gamepad button, clear it, cancel) that edits one binding, named by
 * buttonName, in the key config now in use, for the gamepad screen MenuJoyPadButton on the same
 * object. It starts hidden and inactive. Once shown, OnGUI draws it beside the row being edited,
 * runs the capture routine on each GUI pass while capture is armed, and handles pointer, keyboard
 * and pad navigation. Capturing or clearing a binding writes it through SaveLoad, rebuilds the pad
 * list, saves, marks both gamepad screens as unsaved and returns control to MenuJoyPadButton.
 * Cancelling only returns control.
 */
using UnityEngine;
using System.Collections.Generic;

//ジョイパッドボタン設定画面のクラス（実質、設定ウィンドウ）
//基本的にMenuButtonListScriptに定義されているメソッドでウィンドウを描画
public class MenuSettingButton : MenuButtonListScript {
	public GUISkin menuSkin;	//GUIスキン
	public Font textFont;		//設定項目名のフォント
	public Color textColor;	//設定項目名の色
	public Font buttonFont;	//メニュー中の各オプションの説明テキストのフォント
	public Color buttonColor;	//メニュー中の各オプションの説明テキストの色
	public string buttonName;	//どの設定をしているか。Missileなど
	public MenuJoyPadButton menuJoyPadButton;	//gameObjectに添付されている、自分の親のクラス
	public int getButtonIndex;	//"ボタン入力を取得"ボタンのインデックスを格納しておく
	public int deleteButtonIndex;	//"消去"ボタンのインデックスを格納しておく
	public int exitIndex;	//"キャンセル"ボタンのインデックスを格納しておく
	/// <summary>
	/// True from GetButtonMethod until StopGetButtonMethod.
	/// </summary>
	public bool isDuringSetting;	//現在、設定受付中か
	/// <summary>
	/// Capture is switched on and off by swapping this delegate, not by testing a flag in OnGUI;
	/// StopGetButtonMethod always puts NullMethod back.
	/// </summary>
	private System.Action SettingMethod = Common.NullMethod;	//ボタン入力を受付中はGetButtonCode、それ以外はNullMethod

	/// <summary>
	/// The rows are added in a fixed order, so getButtonIndex is 0, deleteButtonIndex 1 and
	/// exitIndex 2; base.Start() runs only after contents exist.
	/// </summary>
	void Start () {
		buttonSize = 35;	//各ボタンの大きさ
		buttonLength = 250;	//各ボタンの長さ
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;
		SettingMethod = Common.NullMethod;

		contents = new List<Common.Contents>(3);	//"ボタン入力を取得"、"消去"、"キャンセル"の3つ

		int index = 0;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("ボタン設定");
		contents[index].explanation = Gettext.VS.Strings.T("ジョイパッドボタンを設定します");
		contents[index].focus_method = BackMethod;
		contents[index].execute_method = GetButtonMethod;
		getButtonIndex = index;
		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("消去");
		contents[index].explanation = Gettext.VS.Strings.T("ジョイパッドボタンの設定を消去します");
		contents[index].focus_method = BackMethod;
		contents[index].execute_method = DeleteButtonMethod;
		deleteButtonIndex = index;
		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("キャンセル");
		contents[index].explanation = Gettext.VS.Strings.T("戻ります");
		contents[index].focus_method = BackMethod;
		contents[index].execute_method = ExitMethod;
		contents[index].margine = 20;	//ボタンの下に20ピクセルの余白を作る
		exitIndex = index;
		index++;
		set_initFocusIndex(0);
		exitMethod = ExitMethod;	//escキーか右クリックを押したときに処理するメソッド
		escapeMethod = ExitMethod;

		menuJoyPadButton = GetComponent<MenuJoyPadButton>();	//gameObjectに添付されている、自分の親のクラス
		// Skin, fonts, colours, GUI depth and fade time come from the OptionScript on the same
		// GameObject; without that component GetComponent gives null and the next line throws.
		OptionScript configScript = GetComponent<OptionScript>();
		menuSkin = configScript.menuSkin;
		guiDepthContent = configScript.guiDepthContent;
		textFont = configScript.textFont;
		textColor = configScript.textColor;
		buttonFont = configScript.buttonFont;
		buttonColor = configScript.buttonColor;
		fadeInTime = configScript.fadeInTime;

		base.Start();
	}

	void OnGUI () {
		if (is_shown) {
			//GUI系のスキン設定
			GUI.skin = menuSkin;
			// Only alpha fades, since Color.black has zero RGB: with fadeInTime 1 and 0.25 s since
			// load, the factor is 0.75 and alpha is 0.25; from 1 s on it stays 1.
			GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);
			GUI.skin.label.normal.textColor = textColor;
			GUI.skin.button.normal.textColor = buttonColor;
			GUI.skin.button.hover.textColor = buttonColor;
			GUI.skin.button.active.textColor = buttonColor;
			GUI.skin.button.focused.textColor = buttonColor;
			GUI.skin.label.font = textFont;
			GUI.skin.button.font = buttonFont;
			GUI.skin.button.alignment = TextAnchor.MiddleLeft;
		}
		if (is_shown) {
			GUI.depth = guiDepthContent;
			// Recomputed every pass from the parent's focus and scroll position.
			SetPosition();

			if (is_activated) {
				// Runs before the rows are drawn; a button captured here has already closed the
				// window and reset keyWait, so the navigation block below is skipped this pass.
				SettingMethod();	//ボタン入力を受付中は、SettingMethodが入っている。受付していないときはNullMethodが入っている
			}

			selectedIndex = GUIMenuButtonListNew(contents, focusIndex, buttonAlign, buttonPos, buttonSize, buttonLength, is_activated, is_activated);
			if (Input.GetMouseButton(1) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonUp(1)) {
				selectedIndex = -1;	//右クリック時は、実行をキャンセル
			}

			// Keyboard and pad are read only when no row was clicked and keyWait has run out, so a
			// held key moves focus once per wait.
			if (selectedIndex < 0 && keyWait <= 0) {
				if (is_activated) {
					//ボタン入力を受付中は、ジョイパッドのメニューボタンでは移動しない（そのボタンを設定するため）
					if (Controller.GetKey(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.menuDown)
						|| (Controller.GetKey(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.menuDown) && !isDuringSetting)
						|| Controller.MenuDownAxis()) {
						SystemManager.PlaySelectSE();
						focusIndex++;
						if (focusIndex > contents.Count - 1) {
							// Wraps around: with 3 rows, down from row 2 goes to 0 and up from 0
							// goes to 2.
							focusIndex = 0;
						}
						if (isDuringSetting) {
							// Moving off the row while capture is armed disarms it and restores
							// the row's label.
							StopGetButtonMethod();
						}
						keyWait = Common.keyWaitDefaultTime;
					} else if (Controller.GetKey(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.menuUp)
						|| (Controller.GetKey(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.menuUp) && !isDuringSetting)
						|| Controller.MenuUpAxis()) {
						SystemManager.PlaySelectSE();
						focusIndex--;
						if (focusIndex < 0) {
							focusIndex = contents.Count - 1;
						}
						if (isDuringSetting) {
							StopGetButtonMethod();
						}
						keyWait = Common.keyWaitDefaultTime;
					}

					//キャンセル入力があったときはexitMethodを実行する
					if (tempInputCancel == true) {
						tempInputCancel = false;
						keyWait = Common.keyWaitDefaultTime;
						exitMethod();
					}

					if((focusIndex >= 0) && (focusIndex < contents.Count)) {
						int n = focusIndex;
						GUI.FocusControl(contents[n].toolTip);
						// A confirm runs the focused row's action; without one, the row's focus
						// action runs on every pass.
						if (tempInputOK) {
							tempInputOK = false;
							keyWait = Common.keyWaitDefaultTime;
							contents[n].execute_method();
						}
						else {
							contents[n].focus_method();
						}
					}
				}
				if (is_waiting) {
					// The longer keyWaitForWaitingTime keeps the input that reopened the window
					// from also acting on it.
					Activate();
					keyWait = Common.keyWaitForWaitingTime;
				}
			} else if((selectedIndex >= 0) && (selectedIndex < contents.Count)) {
				keyWait = Common.keyWaitDefaultTime;
				int n = selectedIndex;
				// A click also moves keyboard focus to the clicked row before its action runs.
				focusIndex = selectedIndex;
				selectedIndex = -1;
				contents[n].execute_method();
			}
			if ((menuButtonMouseHoverIndex >= 0) && (menuButtonMouseHoverIndex != focusIndex)
				&& isMouseMoved) {
				// Focus follows the pointer only while isMouseMoved is set; clearing it stops a
				// resting pointer from pulling focus back after keyboard moves.
				focusIndex = menuButtonMouseHoverIndex;
				isMouseMoved = false;
				mousePosition = Input.mousePosition;
				prevMousePosition = mousePosition;
			}
		}
	}

	//オーバーライド
	void Activate() {
		// Disarms capture first, so the window always reopens with the plain row.
		StopGetButtonMethod();
		base.Activate();
	}
	//オーバーライド
	void Deactivate () {
		// Also resets focus to the first row and saves, so every way of closing the window ends
		// with a save.
		StopGetButtonMethod();
		set_initFocusIndex(0);
		SaveLoad.Save();
		base.Deactivate();
	}

	/// <summary>
	/// パッド1～11番のボタン0～19番のどれかが押されたら、それをbuttonNameで指定した要素に登録する
	/// </summary>
	void GetButtonCode() {
		int p, b;
		// Bindings are checked pad by pad, button by button; the first one pressed this pass is
		// taken, and the return skips the rest.
		for(p=0; p<Controller.MAX_PAD_NUMBER; p++) {	//パッド1番から11番まで
			for(b=0; b<20; b++) {	//ボタン0～19番
				KeyCode keyCode = Controller.SetKeyCodeFromPadIdAndButtonId(p, b);
				if (Controller.GetKeyDown(keyCode)) {
					// As for axes, the binding is written first, then the pad list and name table
					// are rebuilt from it, and only then is everything saved.
					SetTargetButton(keyCode);
					// The pad list and name table are rebuilt from the bindings, so they must be
					// rebuilt after SetTargetButton.
					Common.MyAccount.padList = Controller.CreateNewPadList(Common.MyAccount.padList);
					Controller.CreatePadNameDict(Common.MyAccount.padList);
					SaveLoad.Save();
					SystemManager.PlayDecisionSE();
					//ゲームパッドの設定画面を保存していない状態にする
					MenuJoyPadAxis menuJoyPadAxis = GetComponent<MenuJoyPadAxis>();
					// Both gamepad screens get the same three values, so neither one shows the
					// edited config as saved.
					menuJoyPadButton.savedConfig = Common.MyAccount.usingConfig;
					menuJoyPadButton.isSaved = false;
					menuJoyPadButton.fileName = "";
					menuJoyPadAxis.savedConfig = Common.MyAccount.usingConfig;
					menuJoyPadAxis.isSaved = false;
					menuJoyPadAxis.fileName = "";
					StopGetButtonMethod();
					// The button may also be a menu button; it was taken here, so it must not
					// confirm or cancel this window later.
					tempInputOK = false;
					tempInputCancel = false;
					keyWait = Common.keyWaitDefaultTime;
					Deactivate();	//アクティブじゃなくす
					Hide();			//描画しない
					menuJoyPadButton.ActivateWithWait();	//ゲームパッド設定画面を復活
					menuJoyPadButton.keyWait = Common.keyWaitDefaultTime;
					return;
				}
			}
		}
	}

	//MenuJoyPadButtonで設定中の行の横にウィンドウを置く
	void SetPosition(){
		// SettingButtonMethod leaves the gamepad screen's focus on the edited row. Its rows start
		// at y -250 and are 49 px apart, counted from the first row on screen (headIndex).
		int n = menuJoyPadButton.focusIndex - menuJoyPadButton.contentsA.Count;
		// x is 515; y steps 49 px per row: if contentsA has 2 rows, focusIndex is 5 and headIndex
		// is 1, then n is 3 and y is -250 + 49 × 2 = -152.
		buttonPos.x = -650 + 1165;	//ボタン一覧（スクロールバー込み）の右
		buttonPos.y = -250 + 49 * (n - menuJoyPadButton.headIndex);
		buttonSize = 35;	//ボタンの高さ
		buttonLength = 250;	//ボタンの長さ
	}

	//マイアカウントのキーコンフィグの値を変更する処理
	void SetTargetButton(KeyCode keyCode) {
		// Writes into the config slot now in use (usingConfig), not into a fixed one.
		SaveLoad.SetTargetButton(Common.MyAccount.usingConfig, buttonName, keyCode);
	}

	//"キー入力を取得"ボタンのメソッド
	void GetButtonMethod() {
		// Saves before capture is armed, then blanks the row's own actions so confirming it again
		// does nothing until StopGetButtonMethod restores them.
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();

		isDuringSetting = true;
		contents[getButtonIndex].name = " " + Gettext.VS.Strings.T("設定受付中");	//受付中
		contents[getButtonIndex].explanation = " " + Gettext.VS.Strings.T("設定したいボタンを押して下さい");
		//決定とキャンセルは、設定できないボタンがある旨を説明文に書き加える
		if (buttonName == "MenuSelect") {
			contents[getButtonIndex].explanation += "\n" + Gettext.VS.Strings.T("（機銃発射と同じボタンは設定できません）");
		} else if (buttonName == "MenuCancel") {
			contents[getButtonIndex].explanation += "\n" + Gettext.VS.Strings.T("（ミサイル発射と同じボタンは設定できません）");
		}
		contents[getButtonIndex].focus_method = Common.NullMethod;
		contents[getButtonIndex].execute_method = Common.NullMethod;
		SettingMethod = GetButtonCode;
	}

	//"消去"ボタンのメソッド
	void DeleteButtonMethod() {
		// Stores KeyCode.None, then repeats the capture path's rebuild, save and unsaved marking;
		// the parent comes back through Activate, without the wait that ActivateWithWait adds.
		StopGetButtonMethod();

		SystemManager.PlayDecisionSE();
		SetTargetButton(KeyCode.None);
		Common.MyAccount.padList = Controller.CreateNewPadList(Common.MyAccount.padList);
		Controller.CreatePadNameDict(Common.MyAccount.padList);
		SaveLoad.Save();
		MenuJoyPadAxis menuJoyPadAxis = GetComponent<MenuJoyPadAxis>();
		menuJoyPadButton.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadButton.isSaved = false;
		menuJoyPadButton.fileName = "";
		menuJoyPadAxis.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadAxis.isSaved = false;
		menuJoyPadAxis.fileName = "";
		Deactivate();	// 触れない状態にして描画しないで処理を戻す
		Hide();
		menuJoyPadButton.Activate();			// ゲームパッド設定画面を戻す
		menuJoyPadButton.keyWait = Common.keyWaitDefaultTime;
	}

	//中断したとき用のメソッド
	void StopGetButtonMethod() {
		// Undoes everything GetButtonMethod changed; calling it while capture is off just rewrites
		// the same values.
		isDuringSetting = false;
		contents[getButtonIndex].name = " " + Gettext.VS.Strings.T("ボタン設定");	//元に戻す
		contents[getButtonIndex].explanation = Gettext.VS.Strings.T("ジョイパッドボタンを設定します");
		contents[getButtonIndex].focus_method = BackMethod;
		contents[getButtonIndex].execute_method = GetButtonMethod;
		SettingMethod = Common.NullMethod;
	}

	//"キャンセル"ボタンのメソッド
	void ExitMethod () {
		// Leaves the binding unchanged, although Deactivate still saves.
		StopGetButtonMethod();	//元に戻す

		SystemManager.PlayCancelSE();
		Deactivate();	// 触れない状態にして描画しないで処理を戻す
		Hide();
		menuJoyPadButton.Activate();			// ゲームパッド設定画面を戻す
		menuJoyPadButton.keyWait = Common.keyWaitDefaultTime;
	}
}
