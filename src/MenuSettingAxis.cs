/*
 * Shows a three-button popup (capture an axis, clear it, cancel) beside one row of the gamepad
 * axis list, for the single action named by axisName. Start builds the buttons and copies fonts,
 * colours, depth and fade time from OptionScript. OnGUI then styles and places the window each
 * frame, runs SettingMethod while active, draws the buttons and handles key, pad and mouse input.
 * Choosing capture points SettingMethod at GetAbsAxisCode, which polls the pads every frame until
 * one axis is pushed far enough, stores it in the active key config and hands control back to
 * MenuJoyPadAxis. StopGetAxisMethod undoes the capture state and is called on every exit path, so
 * the first button and SettingMethod are always restored.
 */
using UnityEngine;
using System.Collections.Generic;

//軸設定画面のクラス（実質、設定ウィンドウ）
//基本的にMenuButtonListScriptに定義されているメソッドでウィンドウを描画
public class MenuSettingAxis : MenuButtonListScript {
	/// <summary>
	/// Replaced by OptionScript's skin in Start, so a value set in the inspector is overwritten at
	/// startup.
	/// </summary>
	public GUISkin menuSkin;	//GUIスキン。中にテキストとボタンのフォントを指定するのだが、メニュー中のテキストフォントやボタンフォントに反映されるので、結構重要
	public Font textFont;		//設定項目名のフォント
	public Color textColor;	//設定項目名の色
	public Font buttonFont;	//メニュー中の各オプションの説明テキストのフォント
	public Color buttonColor;	//メニュー中の各オプションの説明テキストの色
	/// <summary>
	/// Compared against fixed action names in SetPosition, GetAxisMethod and DeleteAxisMethod; an
	/// unmatched name puts the window on row 0 and makes the clear button change no binding.
	/// </summary>
	public string axisName;	//どの設定をしているか。PitchUpなど
	/// <summary>
	/// Fetched with GetComponent in Start, so it must sit on the same GameObject; its headIndex
	/// places the window and its Activate and keyWait are used when this window closes.
	/// </summary>
	public MenuJoyPadAxis menuJoyPadAxis;	//gameObjectに添付されている、自分の親のクラス
	/// <summary>
	/// All three index fields are fixed in Start as 0, 1 and 2, in the order the buttons are added.
	/// </summary>
	public int getAxisIndex;	//"軸入力を取得"ボタンのインデックスを格納しておく
	public int deleteAxisIndex;	//"軸設定を解除"ボタンのインデックスを格納しておく
	public int exitIndex;	//"キャンセル"ボタンのインデックスを格納しておく
	/// <summary>
	/// True from GetAxisMethod until StopGetAxisMethod; while true, OnGUI ignores stick-driven menu
	/// up and down, so pushing the stick that is being bound does not move the focus.
	/// </summary>
	public bool isDuringSetting;	//現在、設定受付中か
	/// <summary>
	/// Invoked once per OnGUI frame while the window is active, so swapping this delegate is what
	/// turns axis polling on and off.
	/// </summary>
	private System.Action SettingMethod = Common.NullMethod;	//軸入力を受付中はGetAbsAxisCode、それ以外はNullMethod

	void Start () {
		// Only a starting value; SetPosition overwrites buttonPos, buttonSize and buttonLength on
		// every shown frame.
		buttonPos = new Vector2(-250,-172);	//ウィンドウ全体の座標を左下にする場合の左下座標
		buttonSize = 35;	//各ボタンの大きさ
		buttonLength = 250;	//各ボタンの長さ
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;
		SettingMethod = Common.NullMethod;

		// Capacity 3 matches the three buttons added below; buttons are referenced by the stored
		// indices, so adding or reordering them means updating those fields.
		contents = new List<Common.Contents>(3);	//設定受付中でないときに表示されるボタンは"軸入力を取得"、"消去"、"キャンセル"の3つ
		
		int index = 0;	//ボタンのインデックスの添え字
		contents.Add(new Common.Contents());	//ここから各ボタンの詳細設定
		contents[index].name = " " + Gettext.VS.Strings.T("操作軸設定");	//ボタンの名前
		contents[index].explanation = Gettext.VS.Strings.T("操作軸を設定します");	//ボタンの説明文
		contents[index].focus_method = BackMethod;	//インデックスがこのボタンを指しているとき（フォーカスされている時）に処理するメソッド指定
		contents[index].execute_method = GetAxisMethod;	//このボタンの処理が実行されたときのメソッド指定
		getAxisIndex = index;	//"軸入力を取得"ボタンのインデックスを格納
		index++;	//ここから別のボタンの詳細設定
		contents.Add(new Common.Contents());	//ここから各ボタンの詳細設定
		contents[index].name = " " + Gettext.VS.Strings.T("消去");	//ボタンの名前
		contents[index].explanation = Gettext.VS.Strings.T("操作軸の設定を消去します");	//ボタンの説明文
		contents[index].focus_method = BackMethod;	//インデックスがこのボタンを指しているとき（フォーカスされている時）に処理するメソッド指定
		contents[index].execute_method = DeleteAxisMethod;	//このボタンの処理が実行されたときのメソッド指定
		deleteAxisIndex = index;	//"軸設定を解除"ボタンのインデックスを格納
		index++;	//ここから別のボタンの詳細設定
		contents.Add(new Common.Contents());	//ここから各ボタンの詳細設定
		contents[index].name = " " + Gettext.VS.Strings.T("キャンセル");	//ボタンの名前
		contents[index].explanation = Gettext.VS.Strings.T("戻ります");	//ボタンの説明文
		contents[index].focus_method = BackMethod;	//インデックスがこのボタンを指しているとき（フォーカスされている時）に処理するメソッド指定
		contents[index].execute_method = ExitMethod;	//このボタンの処理が実行されたときのメソッド指定
		contents[index].margine = 20;	//ボタンの下に20ピクセルの余白を作る
		exitIndex = index; //"キャンセル"ボタンのインデックスを格納
		index++;
		// Focus starts on the capture button each time Deactivate resets it.
		set_initFocusIndex(0);	//最初にフォーカスを当てる場所をindex=0に当てる
		exitMethod = ExitMethod;	//escキーか右クリックを押したときに処理するメソッドをExitMethodに指定
		// Both the cancel input path in OnGUI and the base class's escape handling end up in
		// ExitMethod, which closes the window without changing the binding.
		escapeMethod = ExitMethod;	//escキーか右クリックを押したときに処理するメソッドをExitMethodに指定

		menuJoyPadAxis = GetComponent<MenuJoyPadAxis>();	//gameObjectに添付されている、自分の親のクラス（保存内容のセットに必要）
		// GetComponent returns null when OptionScript is not on this GameObject, and the reads
		// below would then throw a NullReferenceException.
		OptionScript configScript = GetComponent<OptionScript>();	//OptionScriptのコンポーネントを獲得
		menuSkin = configScript.menuSkin;	
		guiDepthContent = configScript.guiDepthContent;
		textFont = configScript.textFont;
		textColor = configScript.textColor;
		buttonFont = configScript.buttonFont;
		buttonColor = configScript.buttonColor;
		fadeInTime = configScript.fadeInTime;

		// Called last, after every field the base class might read has been set.
		base.Start();	//カスタムコンフィグメニューのスタートメソッドを上書きしているので、基本クラスのスタートメソッドを補う
	}

	void OnGUI () {
		if (is_shown) {
			//GUI系のスキン設定
			GUI.skin = menuSkin;
			// Alpha is 1 minus Clamp01((fadeInTime - t) / fadeInTime); with fadeInTime 2 and 0.5
			// seconds since level load it is 1 - 0.75 = 0.25, and from 2 seconds on it stays at 1.
			GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);
			// These writes change the shared skin object, so every later GUI call that uses this
			// skin draws with these colours and fonts.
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
			// Recomputed every frame so the window follows the list when MenuJoyPadAxis scrolls
			// and its headIndex changes.
			SetPosition();

			if (is_activated) {	//現在、アクティブ状態の時
				// Runs before the buttons are drawn, so a capture that completes this frame closes
				// the window before any menu input is handled.
				SettingMethod();	//軸入力を受付中は、SettingMethodが入っている。受付していないときはNullMethodが入っている
			}

			if (is_activated) {
				//コンテンツ内容を元に、描画してフォーカス処理して、実行ボタンを取得
				selectedIndex = GUIMenuButtonListNew(contents, focusIndex, buttonAlign, buttonPos, buttonSize, buttonLength, is_activated, is_activated);
			} else {
				//余談：第5・6引数は、引数を満たすとGUIのenabledを指定してボタンの受付をオンorオフできるが、
				//少なくとも自分達のゲームで使う分には不要
				selectedIndex = GUIMenuButtonListNew(contents, focusIndex, buttonAlign, buttonPos, buttonSize, buttonLength, is_activated, is_activated);
			}
			// Holding, pressing or releasing the right mouse button throws away any click made
			// this frame.
			if (Input.GetMouseButton(1) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonUp(1)) {
				selectedIndex = -1;	//右クリック時は、実行をキャンセル
			}

			// Each handled input resets keyWait to keyWaitDefaultTime, so keyboard and pad input
			// only act once the cooldown has run down to zero.
			if (selectedIndex < 0 && keyWait <= 0) {	//何も選択がされていないとき＆入力受け付けにクールダウンが無い時
				if (is_activated) {	//tureが帰ってきたとき、ほとんどのキーが意味を持つ
					//メニューの下へのキーコンフィグでなく、マウス移動でもなく、軸入力を受付中でもないときメニュー下へ移動
					if (Controller.GetKey(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.menuDown)
						|| Controller.GetKey(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.menuDown) 
						|| (Controller.MenuDownAxis() && !isDuringSetting)) {
						SystemManager.PlaySelectSE();
						focusIndex++;
						if (focusIndex > contents.Count - 1) {
							// Wraps from the last button to the first: with three buttons, focus 2
							// goes to 0.
							focusIndex = 0;
						}
						if (isDuringSetting) {
							// Moving the focus abandons a running capture and puts the first
							// button's normal label and methods back.
							StopGetAxisMethod();
						}
						keyWait = Common.keyWaitDefaultTime;

						//メニューの上へのキーコンフィグでなく、マウス移動でもなく、軸入力を受付中でもないときメニュー上へ移動
					} else if (Controller.GetKey(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.menuUp)
						|| Controller.GetKey(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.menuUp) 
						|| (Controller.MenuUpAxis() && !isDuringSetting)) {
						SystemManager.PlaySelectSE();
						focusIndex--;
						if (focusIndex < 0) {
							// Wraps upward: focus 0 goes to contents.Count - 1, which is 2 here.
							focusIndex = contents.Count - 1;
						}
						if (isDuringSetting) {
							StopGetAxisMethod();
						}
						keyWait = Common.keyWaitDefaultTime;
					}

					//キャンセル入力があったときはexitMethodを実行する
					if (tempInputCancel == true) {
						// The flag is cleared before exitMethod runs, so a single cancel press
						// acts only once.
						tempInputCancel = false;
						keyWait = Common.keyWaitDefaultTime;
						exitMethod();
					}

					//選択しているボタンのfocus_methodを実行(ボタンによってやることが違う)を実行する
					if((focusIndex >= 0) && (focusIndex < contents.Count)) {
						int n = focusIndex;
						// Uses each button's toolTip as the GUI control name for keyboard focus.
						GUI.FocusControl(contents[n].toolTip);
						// OK runs the focused button's execute_method; otherwise its focus_method
						// runs every frame. While a capture is running, both of the first button's
						// methods are NullMethod, so OK on it does nothing.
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
				// Checked whenever there is no click and no cooldown, even when inactive; this
				// calls this class's Activate, which also clears any capture state, and applies
				// the longer keyWaitForWaitingTime.
				if (is_waiting) {	//is_activated=true 次第起動するようになっているやつ
					Activate();
					keyWait = Common.keyWaitForWaitingTime;
				}
			} else if((selectedIndex >= 0) && (selectedIndex < contents.Count)) {
				keyWait = Common.keyWaitDefaultTime;
				int n = selectedIndex;
				focusIndex = selectedIndex;
				selectedIndex = -1;
				contents[n].execute_method();
			}
			// Hover moves the focus only after the mouse has actually moved, so a resting pointer
			// does not take the focus back from keyboard navigation.
			if ((menuButtonMouseHoverIndex >= 0) && (menuButtonMouseHoverIndex != focusIndex)
				&& isMouseMoved) {	//マウスでフォーカス移動もしている
				focusIndex = menuButtonMouseHoverIndex;
				isMouseMoved = false;
				// Stores the current pointer position as the reference point for the next movement
				// check.
				mousePosition = Input.mousePosition;
				prevMousePosition = mousePosition;
			}
		}
	}

	//オーバーライド
	void Activate() {
		// Clears any capture left over from the last opening, so the window always opens with the
		// normal first button.
		StopGetAxisMethod();
		base.Activate();
	}
	//オーバーライド
	void Deactivate () {	// override
		// Ends any capture, sends the focus back to the first button for the next opening and
		// saves settings before the base deactivation.
		StopGetAxisMethod();
		set_initFocusIndex(0);
		SaveLoad.Save();
		base.Deactivate();
	}

	/// <summary>
	/// スティック or トリガーを倒して、それが絶対値0.8より大きい時、そのパッド番号・軸番号・向き(+-1)をaxisNameで指定した要素に登録する
	/// </summary>
	void GetAbsAxisCode() {
		// Scans pads 1 to 11 and axes 1 to 10 in that order; the first axis whose magnitude passes
		// 0.8 wins, so at most one binding is made per frame. If nothing passes, the method
		// returns with no change and runs again next frame.
		float axisValue = 0;
		int atPadId;
		int atAbsAxis = -1;
		int atSign = 0;

		int p;
		{
			int atTryAbsAxis;
			for(p=0; p<11; p++) {	//パッド1番から11番まで
				for(atTryAbsAxis=1; atTryAbsAxis<=10; atTryAbsAxis++) {	//0～9番の軸ニュートラルポジションから以下の判定を書いたら1～10番に→つまりは11パッド×10軸から入力があるかを判定
					// Unity's Input.GetAxis throws an ArgumentException for an axis name missing
					// from the Input Manager, so every PadNAxisM pair in this range must be
					// defined there.
					axisValue = Input.GetAxis("Pad" + (p+1).ToString() + "Axis" + atTryAbsAxis.ToString());
					if (Mathf.Abs(axisValue) > 0.8f) {
						// padId is stored zero-based while the axis name is one-based: pad index
						// 2, axis 4 at -0.93 reads "Pad3Axis4" and registers padId 2, axis 4, sign
						// -1.
						atPadId = p;
						atAbsAxis = atTryAbsAxis;
						atSign = (int)Mathf.Sign(axisValue);
						SetTargetAxis(atPadId, atAbsAxis, atSign);	//padIDから読み込んだ軸を、axisNameで指定した要素に登録
						// The pad list and pad name dictionary are rebuilt from the changed config
						// before saving.
						Common.MyAccount.padList = Controller.CreateNewPadList(Common.MyAccount.padList);
						Controller.CreatePadNameDict(Common.MyAccount.padList);
						SaveLoad.Save();
						SystemManager.PlayDecisionSE();
						//ゲームパッドの設定画面を保存していない状態にすることで、ゲームパッド設定画面左上にprotectedファイルを現在設定している軸と同じに強制変更してメッセージを出す
						MenuJoyPadButton menuJoyPadButton = GetComponent<MenuJoyPadButton>();
						menuJoyPadButton.savedConfig = Common.MyAccount.usingConfig;
						menuJoyPadButton.isSaved = false;
						menuJoyPadButton.fileName = "";
						menuJoyPadAxis.savedConfig = Common.MyAccount.usingConfig;
						menuJoyPadAxis.isSaved = false;
						menuJoyPadAxis.fileName = "";
						// Stopping the capture first swaps SettingMethod back to NullMethod, and
						// the return below ends the scan so no second axis is registered.
						StopGetAxisMethod();	//編集以前の処理に戻す
						keyWait = Common.keyWaitDefaultTime;
						Deactivate();	//アクティブじゃなくす
						Hide();			//描画しない
						// This path reopens the parent with ActivateWithWait, while the clear and
						// cancel paths call Activate.
						menuJoyPadAxis.ActivateWithWait();	//ゲームパッド設定画面を復活
						menuJoyPadAxis.keyWait = Common.keyWaitDefaultTime;
						return;
					}
				}
			}
		}
	}

	//MenuJoyPadAxisのSetPositionとほぼ同じ
	void SetPosition(){
		// Stays 0 when axisName matches none of the names, placing the window on the first row.
		int n = 0;
		//"PitchUp","PitchDown","RollLeft","RollRight","ThrottleUp","ThrottleDown","YawLeft","YawRight",
		//"CameraUp","CameraDown","CameraLeft","CameraRight","MenuUp","MenuDown","MenuLeft","MenuRight",
		//"MenuSubUp","MenuSubDown","MenuSubLeft","MenuSubRight",
		//"Missile","Gun","Target","TargetReverse","Weapon","Radar","Pause",
		//"Flare","Limiter","ViewMode","HudMode","MenuSelect","MenuCancel"
		if (axisName == "PitchUp") {n = 0;}
		if (axisName == "PitchDown") {n = 1;}
		if (axisName == "RollLeft") {n = 2;}
		if (axisName == "RollRight") {n = 3;}
		if (axisName == "ThrottleUp") {n = 4;}
		if (axisName == "ThrottleDown") {n = 5;}
		if (axisName == "YawLeft") {n = 6;}
		if (axisName == "YawRight") {n = 7;}
		if (axisName == "CameraUp") {n = 8;}
		if (axisName == "CameraDown") {n = 9;}
		if (axisName == "CameraLeft") {n = 10;}
		if (axisName == "CameraRight") {n = 11;}
		if (axisName == "MenuUp") {n = 12;}
		if (axisName == "MenuDown") {n = 13;}
		if (axisName == "MenuLeft") {n = 14;}
		if (axisName == "MenuRight") {n = 15;}
		if (axisName == "MenuSubUp") {n = 16;}
		if (axisName == "MenuSubDown") {n = 17;}
		if (axisName == "MenuSubLeft") {n = 18;}
		if (axisName == "MenuSubRight") {n = 19;}
		if (axisName == "MenuSubRight") {n = 19;}
		if (axisName == "Missile") {n = 20;}
		if (axisName == "Gun") {n = 21;}
		if (axisName == "Target") {n = 22;}
		if (axisName == "TargetReverse") {n = 23;}
		if (axisName == "Weapon") {n = 24;}
		if (axisName == "Radar") {n = 25;}
		if (axisName == "Pause") {n = 26;}
		if (axisName == "Flare") {n = 27;}
		if (axisName == "Limiter") {n = 28;}
		if (axisName == "ViewMode") {n = 29;}
		if (axisName == "HudMode") {n = 30;}
		if (axisName == "MenuSelect") {n = 31;}
		if (axisName == "MenuCancel") {n = 32;}
		//buttonPosは、設定中の項目の行に合わせてボタン群を描画する座標
		buttonPos.x = 655 - 140;
		// Rows are 49 pixels apart, counted from the list's first visible row: action 5 with
		// headIndex 3 gives -172 + 49 * 2 = -74.
		buttonPos.y = -172 + 49 * (n - menuJoyPadAxis.headIndex);	
		buttonSize = 35;	//ボタンの高さ
		buttonLength = 250;	//ボタンの長さ
	}

	//マイアカウントのキーコンフィグの値を変更する処理
	void SetTargetAxis(int padId, int absAxis, int sign) {
		// Writes into the key config slot that is currently in use, under the action named by
		// axisName.
		SaveLoad.SetTargetAxis(Common.MyAccount.usingConfig, axisName, new AxisCode(padId, absAxis, sign));
	}
	
	//軸入力を取得"ボタンのメソッド
	void GetAxisMethod() {
		// Saves before capture starts, and the first button's text switches to a prompt to push
		// the wanted axis.
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();

		isDuringSetting = true;
		contents[getAxisIndex].name = " " + Gettext.VS.Strings.T("設定受付中");	//受付中
		contents[getAxisIndex].explanation = " " + Gettext.VS.Strings.T("設定したい軸を設定したい方向に倒して下さい");	//スティックを倒せ

		//決定とキャンセルは、設定できない軸がある旨を説明文に書き加える
		if (axisName == "MenuSelect") {
			contents[getAxisIndex].explanation += "\n" + Gettext.VS.Strings.T("（機銃発射と同じ軸は設定できません）");
		} else if (axisName == "MenuCancel") {
			contents[getAxisIndex].explanation += "\n" + Gettext.VS.Strings.T("（ミサイル発射と同じ軸は設定できません）");
		}

		// With both methods emptied, the capture button ignores focus and OK, and GetAbsAxisCode
		// set just below does all the work until StopGetAxisMethod restores them.
		contents[getAxisIndex].focus_method = Common.NullMethod;
		contents[getAxisIndex].execute_method = Common.NullMethod;
		SettingMethod = GetAbsAxisCode;
	}

	//"消去"ボタンのメソッド
	void DeleteAxisMethod() {
		// Any running capture is cancelled first, so clearing never overlaps with axis polling.
		StopGetAxisMethod();
		
		SystemManager.PlayDecisionSE();
		if (axisName == "PitchUp") {
			// Each cleared binding uses the same marker values: axis 0, padId -1, sign 0.
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.pitchUp.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.pitchUp.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.pitchUp.sign = 0;
		} else if (axisName == "PitchDown") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.pitchDown.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.pitchDown.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.pitchDown.sign = 0;
		} else if (axisName == "RollLeft") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.rollLeft.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.rollLeft.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.rollLeft.sign = 0;
		} else if (axisName == "RollRight") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.rollRight.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.rollRight.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.rollRight.sign = 0;
		} else if (axisName == "ThrottleUp") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.throttleUp.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.throttleUp.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.throttleUp.sign = 0;
		} else if (axisName == "ThrottleDown") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.throttleDown.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.throttleDown.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.throttleDown.sign = 0;
		} else if (axisName == "YawLeft") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.yawLeft.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.yawLeft.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.yawLeft.sign = 0;
		} else if (axisName == "YawRight") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.yawRight.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.yawRight.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.yawRight.sign = 0;
		} else if (axisName == "CameraUp") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.cameraUp.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.cameraUp.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.cameraUp.sign = 0;
		} else if (axisName == "CameraDown") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.cameraDown.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.cameraDown.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.cameraDown.sign = 0;
		} else if (axisName == "CameraLeft") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.cameraLeft.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.cameraLeft.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.cameraLeft.sign = 0;
		} else if (axisName == "CameraRight") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.cameraRight.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.cameraRight.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.cameraRight.sign = 0;
		} else if (axisName == "MenuUp") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuUp.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuUp.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuUp.sign = 0;
		} else if (axisName == "MenuDown") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuDown.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuDown.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuDown.sign = 0;
		} else if (axisName == "MenuLeft") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuLeft.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuLeft.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuLeft.sign = 0;
		} else if (axisName == "MenuRight") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuRight.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuRight.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuRight.sign = 0;
		} else if (axisName == "MenuSubUp") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuSubUp.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuSubUp.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuSubUp.sign = 0;
		} else if (axisName == "MenuSubDown") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuSubDown.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuSubDown.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuSubDown.sign = 0;
		} else if (axisName == "MenuSubLeft") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuSubLeft.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuSubLeft.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuSubLeft.sign = 0;
		} else if (axisName == "MenuSubRight") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuSubRight.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuSubRight.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuSubRight.sign = 0;
		} else if (axisName == "Missile") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.missile.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.missile.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.missile.sign = 0;
		} else if (axisName == "Gun") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.gun.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.gun.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.gun.sign = 0;
		} else if (axisName == "Target") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.target.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.target.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.target.sign = 0;
		} else if (axisName == "TargetReverse") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.targetReverse.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.targetReverse.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.targetReverse.sign = 0;
		} else if (axisName == "Weapon") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.weapon.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.weapon.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.weapon.sign = 0;
		} else if (axisName == "Radar") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.radar.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.radar.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.radar.sign = 0;
		} else if (axisName == "Pause") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.pause.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.pause.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.pause.sign = 0;
		} else if (axisName == "Flare") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.flare.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.flare.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.flare.sign = 0;
		} else if (axisName == "Limiter") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.limiter.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.limiter.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.limiter.sign = 0;
		} else if (axisName == "ViewMode") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.viewMode.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.viewMode.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.viewMode.sign = 0;
		} else if (axisName == "HudMode") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.hudMode.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.hudMode.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.hudMode.sign = 0;
		} else if (axisName == "MenuSelect") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuSelect.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuSelect.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuSelect.sign = 0;
		} else if (axisName == "MenuCancel") {
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuCancel.axis = 0;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuCancel.padId = -1;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].axis.menuCancel.sign = 0;
		}
		// Same follow-up as a successful capture: rebuild the pad data, save, and mark both pad
		// screens unsaved before handing control back to the parent.
		Common.MyAccount.padList = Controller.CreateNewPadList(Common.MyAccount.padList);
		Controller.CreatePadNameDict(Common.MyAccount.padList);
		SaveLoad.Save();
		//ゲームパッドの設定画面を保存していない状態にすることで、ゲームパッド設定画面左上にprotectedファイルを現在設定している軸と同じに強制変更してメッセージを出す
		MenuJoyPadButton menuJoyPadButton = GetComponent<MenuJoyPadButton>();
		menuJoyPadButton.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadButton.isSaved = false;
		menuJoyPadButton.fileName = "";
		menuJoyPadAxis.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadAxis.isSaved = false;
		menuJoyPadAxis.fileName = "";
		Deactivate();	// 触れない状態にして描画しないで処理を戻す
		Hide();
		menuJoyPadAxis.Activate();			// ゲームパッド設定画面を足す
		menuJoyPadAxis.keyWait = Common.keyWaitDefaultTime;
	}

	//中断したとき用のメソッド
	void StopGetAxisMethod() {
		// Writes the same label, text and methods that Start gives the first button; calling it
		// when no capture is running leaves everything unchanged.
		isDuringSetting = false;
		contents[getAxisIndex].name = " " + Gettext.VS.Strings.T("操作軸設定");	//元に戻す
		contents[getAxisIndex].explanation = Gettext.VS.Strings.T("操作軸を設定します");	//操作軸を設定します
		contents[getAxisIndex].focus_method = BackMethod;
		contents[getAxisIndex].execute_method = GetAxisMethod;
		// Turning the delegate back to NullMethod is what stops the per-frame pad scan.
		SettingMethod = Common.NullMethod;
	}

	//"キャンセル"ボタンのメソッド
	void ExitMethod () {
		// Leaves the binding as it was; the only save on this path is the one inside Deactivate.
		StopGetAxisMethod();	//元に戻す
		
		SystemManager.PlayCancelSE();
		Deactivate();	// 触れない状態にして描画しないで処理を戻す
		Hide();
		menuJoyPadAxis.Activate();							// ゲームパッド設定画面を足す
		menuJoyPadAxis.keyWait = Common.keyWaitDefaultTime;
	}
}
