/*
 * A three-row pop-up (capture a key, clear it, cancel) that edits one binding, named by
 * buttonName, in the key config now in use, for the keyboard screen MenuKeyboard on the same
 * object. It starts hidden and inactive. Once shown, OnGUI places it beside the edited row, runs
 * the capture routine on each GUI pass while capture is armed, and handles pointer, keyboard and
 * pad navigation. A captured or cleared key is written through SaveLoad and saved, the keyboard
 * screen is marked unsaved, and control goes back to MenuKeyboard. Cancelling only hands control
 * back.
 */
using UnityEngine;
using System.Collections.Generic;

//キー設定画面のクラス（実質、設定ウィンドウ）
//基本的にMenuButtonListScriptに定義されているメソッドでウィンドウを描画
public class MenuSettingKey : MenuButtonListScript {
	public GUISkin menuSkin;	//GUIスキン
	public Font textFont;		//設定項目名のフォント
	public Color textColor;	//設定項目名の色
	public Font buttonFont;	//メニュー中の各オプションの説明テキストのフォント
	public Color buttonColor;	//メニュー中の各オプションの説明テキストの色
	public string buttonName;	//どの設定をしているか。Missileなど
	public bool isMenuSettingEnabled;	//MenuKeyboardにメニュー操作キーの行があるか（MenuKeyboardから受け取る）
	public MenuKeyboard menuKeyboard;	//gameObjectに添付されている、自分の親のクラス
	public int getKeyIndex;	//"キー入力を取得"ボタンのインデックスを格納しておく
	public int deleteKeyIndex;	//"消去"ボタンのインデックスを格納しておく
	public int exitIndex;	//"キャンセル"ボタンのインデックスを格納しておく
	/// <summary>
	/// True from GetKeyMethod until StopGetKeyMethod; while set, the keyboard menu keys do not move
	/// focus, so they can be captured.
	/// </summary>
	public bool isDuringSetting;	//現在、設定受付中か
	/// <summary>
	/// Capture is switched on and off by swapping this delegate; StopGetKeyMethod always puts
	/// NullMethod back.
	/// </summary>
	private System.Action SettingMethod = Common.NullMethod;	//キー入力を受付中はGetKeyCode、それ以外はNullMethod

	/// <summary>
	/// The rows are added in a fixed order, so getKeyIndex is 0, deleteKeyIndex 1 and exitIndex 2;
	/// base.Start() runs only after contents exist.
	/// </summary>
	void Start () {
		buttonSize = 35;	//各ボタンの大きさ
		buttonLength = 250;	//各ボタンの長さ
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;
		SettingMethod = Common.NullMethod;

		contents = new List<Common.Contents>(3);	//"キー入力を取得"、"消去"、"キャンセル"の3つ

		int index = 0;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("キー設定");
		contents[index].explanation = Gettext.VS.Strings.T("キーを設定します");
		contents[index].focus_method = BackMethod;
		contents[index].execute_method = GetKeyMethod;
		getKeyIndex = index;
		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("消去");
		contents[index].explanation = Gettext.VS.Strings.T("キーの設定を消去します");
		contents[index].focus_method = BackMethod;
		contents[index].execute_method = DeleteKeyMethod;
		deleteKeyIndex = index;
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

		menuKeyboard = GetComponent<MenuKeyboard>();	//gameObjectに添付されている、自分の親のクラス
		// The look comes from the OptionScript on the same GameObject; without that component the
		// next line throws.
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
			// Only alpha fades: with fadeInTime 1 and 0.5 s since load, alpha is 0.5; from 1 s on
			// it stays 1.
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
			SetPosition();

			if (is_activated) {
				// Runs before the rows are drawn; a key captured here has already closed the
				// window and reset keyWait, so the navigation block below is skipped this pass.
				SettingMethod();	//キー入力を受付中は、SettingMethodが入っている。受付していないときはNullMethodが入っている
			}

			selectedIndex = GUIMenuButtonListNew(contents, focusIndex, buttonAlign, buttonPos, buttonSize, buttonLength, is_activated, is_activated);
			if (Input.GetMouseButton(1) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonUp(1)) {
				selectedIndex = -1;	//右クリック時は、実行をキャンセル
			}

			// Input is read only when no row was clicked and keyWait has run out.
			if (selectedIndex < 0 && keyWait <= 0) {
				if (is_activated) {
					//キー入力を受付中は、キーボードのメニューキーでは移動しない（そのキーを設定するため）
					if ((Controller.GetKey(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.menuDown) && !isDuringSetting)
						|| Controller.GetKey(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.menuDown)
						|| Controller.MenuDownAxis()) {
						SystemManager.PlaySelectSE();
						focusIndex++;
						if (focusIndex > contents.Count - 1) {
							// Wraps around: with 3 rows, down from row 2 goes to 0.
							focusIndex = 0;
						}
						if (isDuringSetting) {
							// Moving off the row while capture is armed disarms it and restores
							// its label.
							StopGetKeyMethod();
						}
						keyWait = Common.keyWaitDefaultTime;
					} else if ((Controller.GetKey(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.menuUp) && !isDuringSetting)
						|| Controller.GetKey(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.menuUp)
						|| Controller.MenuUpAxis()) {
						SystemManager.PlaySelectSE();
						focusIndex--;
						if (focusIndex < 0) {
							focusIndex = contents.Count - 1;
						}
						if (isDuringSetting) {
							StopGetKeyMethod();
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
						// A confirm runs the focused row's action; otherwise its focus action runs
						// on every pass.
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
					Activate();
					// The longer wait keeps the input that reopened the window from also acting on
					// it.
					keyWait = Common.keyWaitForWaitingTime;
				}
			} else if((selectedIndex >= 0) && (selectedIndex < contents.Count)) {
				keyWait = Common.keyWaitDefaultTime;
				int n = selectedIndex;
				focusIndex = selectedIndex;
				selectedIndex = -1;
				contents[n].execute_method();
			}
			if ((menuButtonMouseHoverIndex >= 0) && (menuButtonMouseHoverIndex != focusIndex)
				&& isMouseMoved) {
				// Focus follows the pointer only while isMouseMoved is set; clearing it stops a
				// resting pointer from undoing keyboard moves.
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
		StopGetKeyMethod();
		base.Activate();
	}
	//オーバーライド
	void Deactivate () {
		// Also resets focus to the first row and saves, so every way of closing the window ends
		// with a save.
		StopGetKeyMethod();
		set_initFocusIndex(0);
		SaveLoad.Save();
		base.Deactivate();
	}

	/// <summary>
	/// 押されたキーを、buttonNameで指定した要素に登録する
	/// Return, Backspace and Escape work the menus and are not taken (SaveLoad.keyChecker gives
	/// None for them); a right-hand modifier is stored as the left-hand one.
	/// </summary>
	void GetKeyCode() {
		// Checks every KeyCode value, including non-keyboard ones that the filter then drops; the
		// first key pressed this pass is bound, and break ignores the rest.
		foreach (KeyCode keyCode in System.Enum.GetValues(typeof(KeyCode))) {
			if (!Common.isValidKeyboardKeyCode(keyCode) || SaveLoad.keyChecker(keyCode) == KeyCode.None) {
				continue;
			}
			if (Controller.GetKeyDown(keyCode)) {
				// The mapped code from keyChecker is stored, not the raw key, so a right-hand
				// modifier is saved as the left-hand one.
				SetTargetKey(SaveLoad.keyChecker(keyCode));
				SaveLoad.Save();
				SystemManager.PlayDecisionSE();
				//キーボードの設定画面を保存していない状態にする
				menuKeyboard.savedConfig = Common.MyAccount.usingConfig;
				menuKeyboard.isSaved = false;
				menuKeyboard.fileName = "";
				StopGetKeyMethod();
				// The key may also be a menu key; it was taken here, so it must not confirm or
				// cancel this window later.
				tempInputOK = false;
				tempInputCancel = false;
				keyWait = Common.keyWaitDefaultTime;
				Deactivate();	//アクティブじゃなくす
				Hide();			//描画しない
				menuKeyboard.ActivateWithWait();	//キーボード設定画面を復活
				menuKeyboard.keyWait = Common.keyWaitDefaultTime;
				break;
			}
		}
	}

	//MenuKeyboardで設定中の行の横にウィンドウを置く
	void SetPosition(){
		// SettingKeyMethod leaves the keyboard screen's focus on the edited row. Its rows start
		// at y -250 and are 49 px apart, counted from the first row on screen (headIndex).
		int n = menuKeyboard.focusIndex - menuKeyboard.contentsA.Count;
		// x is 35; y steps 49 px per row: with 2 rows in contentsA, focusIndex 4 and headIndex 0,
		// n is 2 and y is -250 + 98 = -152.
		buttonPos.x = -650 + 640 + 45;	//キー一覧（スクロールバー込み）の右
		buttonPos.y = -250 + 49 * (n - menuKeyboard.headIndex);
		buttonSize = 35;	//ボタンの高さ
		buttonLength = 250;	//ボタンの長さ
	}

	//マイアカウントのキーコンフィグの値を変更する処理
	void SetTargetKey(KeyCode keyCode) {
		// Writes into the config slot now in use (usingConfig).
		SaveLoad.SetTargetKey(Common.MyAccount.usingConfig, buttonName, keyCode);
	}

	//"キー入力を取得"ボタンのメソッド
	void GetKeyMethod() {
		// Saves before capture is armed, then blanks the row's own actions so confirming it again
		// does nothing until StopGetKeyMethod restores them.
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();

		isDuringSetting = true;
		contents[getKeyIndex].name = " " + Gettext.VS.Strings.T("設定受付中");	//受付中
		contents[getKeyIndex].explanation = " " + Gettext.VS.Strings.T("設定したいキーを押して下さい");
		contents[getKeyIndex].focus_method = Common.NullMethod;
		contents[getKeyIndex].execute_method = Common.NullMethod;
		SettingMethod = GetKeyCode;
	}

	//"消去"ボタンのメソッド
	void DeleteKeyMethod() {
		// Stores KeyCode.None and saves; unlike a button clear, no pad list is rebuilt, and the
		// parent returns through Activate without a wait.
		StopGetKeyMethod();

		SystemManager.PlayDecisionSE();
		SetTargetKey(KeyCode.None);
		SaveLoad.Save();
		menuKeyboard.savedConfig = Common.MyAccount.usingConfig;
		menuKeyboard.isSaved = false;
		menuKeyboard.fileName = "";
		Deactivate();	// 触れない状態にして描画しないで処理を戻す
		Hide();
		menuKeyboard.Activate();			// キーボード設定画面を戻す
		menuKeyboard.keyWait = Common.keyWaitDefaultTime;
	}

	//中断したとき用のメソッド
	void StopGetKeyMethod() {
		// Undoes everything GetKeyMethod changed; calling it while capture is off just rewrites
		// the same values.
		isDuringSetting = false;
		contents[getKeyIndex].name = " " + Gettext.VS.Strings.T("キー設定");	//元に戻す
		contents[getKeyIndex].explanation = Gettext.VS.Strings.T("キーを設定します");
		contents[getKeyIndex].focus_method = BackMethod;
		contents[getKeyIndex].execute_method = GetKeyMethod;
		SettingMethod = Common.NullMethod;
	}

	//"キャンセル"ボタンのメソッド
	void ExitMethod () {
		// Leaves the binding unchanged, although Deactivate still saves.
		StopGetKeyMethod();	//元に戻す

		SystemManager.PlayCancelSE();
		Deactivate();	// 触れない状態にして描画しないで処理を戻す
		Hide();
		menuKeyboard.Activate();			// キーボード設定画面を戻す
		menuKeyboard.keyWait = Common.keyWaitDefaultTime;
	}
}
