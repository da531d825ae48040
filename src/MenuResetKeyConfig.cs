/*
 * Shows a menu of nine joypad preset resets plus one return entry, built on MenuButtonListScript's
 * list-menu machinery. Start fills the inherited contents list with each row's label, help text
 * and delegates, copies styling from the OptionScript on the same GameObject, and only then calls
 * the base Start. Each OnGUI call splits contents into a scrolling group A of preset rows and a
 * fixed group B holding the return row, draws both, and turns clicks, mouse hover and menu keys
 * into focusIndex changes or calls to a row's execute_method. Each preset method writes defaults
 * into the current key config, applies a Controller preset, saves, and hands control back to the
 * controller settings menu, as ExitMethod does without changing any setting.
 */
using System;
using UnityEngine;

public class MenuResetKeyConfig : MenuButtonListScript
{
	// styles
	public GUISkin menuSkin;
	/// <summary>
	/// Copied from optionScript in Start and applied to GUI.skin on every OnGUI call while the menu
	/// is shown.
	/// </summary>
	public Font textFont;
	public Color textColor;
	public Font buttonFont;
	public Color buttonColor;

	// scripts
	public OptionScript optionScript;
	/// <summary>
	/// Found with GetComponent in Start; the preset methods and ExitMethod reactivate and show
	/// these two to return to the controller settings screen.
	/// </summary>
	public MenuControllerSettings menuControllerSettings;
	public MenuControllerSettingsList menuControllerSettingsList;

	// GUI
	public int resetJoyPadXBOX360Index;
	/// <summary>
	/// These fields hold the contents positions that Start records for the rows it creates, for
	/// example 0 for the first preset row.
	/// </summary>
	public int resetJoyPadPS2ELECOMIndex;
	public int resetJoyPadPS2ELECOMBIndex;
	public int resetJoyPadPS2SANWAIndex;
	public int resetJoyPadPS2BUFFALOIndex;
	public int resetJoyPadPS2Realshock2Index;
	public int resetJoyPadPS2PsjoyIndex;
	public int resetJoyPadPS3ELECOMIndex;
	public int resetJoyPadPS3MotionInJoyPS3Index;
	public int resetJoyPadLogitechRumblePad2Index;
	/// <summary>
	/// Set to 9 in Start, which is the only row of group B and the last entry of contents.
	/// </summary>
	public int exitIndex;
	/// <summary>
	/// Number of rows the scroll window of group A shows at once; with 9 preset rows the list is
	/// shorter than the window, so the checks on contentsA.Count &gt; viewNum in OnGUI do not move
	/// headIndex.
	/// </summary>
	public int viewNum = 10;
	/// <summary>
	/// Index of the first preset row visible in the scroll window; OnGUI derives the scroll offset
	/// from it and derives it back from the scroll offset after the user drags.
	/// </summary>
	public int headIndex = 0;
	public Vector2 scrollViewVector = Vector2.zero;
	/// <summary>
	/// Both groups are cleared and refilled from contents at the start of every OnGUI call, so
	/// contents stays the single source and these lists only hold references to its entries.
	/// </summary>
	public System.Collections.Generic.List<Common.Contents> contentsA;
	public System.Collections.Generic.List<Common.Contents> contentsB;
	/// <summary>
	/// Group sizes; their sum must equal the number of rows Start adds to contents, because OnGUI
	/// indexes contents up to contentsAnum + contentsBnum - 1.
	/// </summary>
	public int contentsAnum;
	public int contentsBnum;

	private void Awake()
	{
	}

	// Use this for initialization
	private void Start()
	{
		// Layout values read by the base drawing code; buttonPos.y is reset to -350 on each OnGUI
		// call before group B is offset from it.
		buttonPos = new Vector2(-650.0f, -350.0f);
		buttonSize = 40;
		buttonLength = 1200;
		buttonAlign = MenuButtonAlignEnum.Left;
		// The menu starts hidden and inactive; OnGUI draws nothing until is_shown is set and reads
		// no menu keys until is_activated is set.
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;
		// Nine preset rows go in the scrolling group A and one return row in group B.
		contentsAnum = 9;
		contentsBnum = 1;
		int num = contentsAnum + contentsBnum;
		// Capacities are only preallocation; the Add calls below determine the actual counts.
		contents = new System.Collections.Generic.List<Common.Contents>(num);
		contentsA = new System.Collections.Generic.List<Common.Contents>(contentsAnum);
		contentsB = new System.Collections.Generic.List<Common.Contents>(contentsBnum);
		// Position of the next row to add; each block stores it in the matching index field and
		// then advances it, so rows end up at positions 0 through 9 in the order they are added
		// here.
		int index = 0;


		contents.Add(new Common.Contents());
		// Labels get a leading space before the translated text; explanation is the help text
		// shown for the focused row via Common.contents_explanation.
		contents[index].name = " "+Gettext.VS.Strings.T("推奨コントローラＡ用設定で初期化");
		contents[index].explanation = Gettext.VS.Strings.T("推奨コントローラＡを想定した\nプリセット設定でジョイパッドを初期化します");
		// Every row uses the inherited BackMethod as focus_method, which OnGUI calls on each frame
		// that the row is focused and no OK input arrived.
		contents[index].focus_method = BackMethod;
		contents[index].execute_method = ResetJoyPadXBOX360Method;
		resetJoyPadXBOX360Index = index;
		++index;

		contents.Add(new Common.Contents());
		contents[index].name = " "+Gettext.VS.Strings.T("ゲームパッドコンバータＢ用設定で初期化");
		contents[index].explanation = Gettext.VS.Strings.T("ゲームパッドコンバータＢを想定した\nプリセット設定でジョイパッドを初期化します");
		contents[index].focus_method = BackMethod;
		contents[index].execute_method = ResetJoyPadPS2ELECOMMethod;
		resetJoyPadPS2ELECOMIndex = index;
		++index;

		contents.Add(new Common.Contents());
		contents[index].name = " "+Gettext.VS.Strings.T("ゲームパッドコンバータＣ用設定で初期化");
		contents[index].explanation = Gettext.VS.Strings.T("ゲームパッドコンバータＣを想定した\nプリセット設定でジョイパッドを初期化します");
		contents[index].focus_method = BackMethod;
		contents[index].execute_method = ResetJoyPadPS2SANWAMethod;
		resetJoyPadPS2SANWAIndex = index;
		++index;

		contents.Add(new Common.Contents());
		contents[index].name = " "+Gettext.VS.Strings.T("ゲームパッドコンバータＤ用設定で初期化");
		contents[index].explanation = Gettext.VS.Strings.T("ゲームパッドコンバータＤを想定した\nプリセット設定でジョイパッドを初期化します");
		contents[index].focus_method = BackMethod;
		contents[index].execute_method = ResetJoyPadPS2BUFFALOMethod;
		resetJoyPadPS2BUFFALOIndex = index;
		++index;

		contents.Add(new Common.Contents());
		contents[index].name = " "+Gettext.VS.Strings.T("ゲームパッドコンバータＥ用設定で初期化");
		contents[index].explanation = Gettext.VS.Strings.T("ゲームパッドコンバータＥを想定した\nプリセット設定でジョイパッドを初期化します");
		contents[index].focus_method = BackMethod;
		contents[index].execute_method = ResetJoyPadPS2Realshock2Method;
		resetJoyPadPS2Realshock2Index = index;
		++index;

		contents.Add(new Common.Contents());
		contents[index].name = " "+Gettext.VS.Strings.T("ゲームパッドコンバータＦ用設定で初期化");
		contents[index].explanation = Gettext.VS.Strings.T("ゲームパッドコンバータＦを想定した\nプリセット設定でジョイパッドを初期化します");
		contents[index].focus_method = BackMethod;
		contents[index].execute_method = ResetJoyPadPS2PsjoyMethod;
		resetJoyPadPS2PsjoyIndex = index;
		++index;

		contents.Add(new Common.Contents());
		contents[index].name = " "+Gettext.VS.Strings.T("ゲームパッドコンバータＧ用設定で初期化");
		contents[index].explanation = Gettext.VS.Strings.T("ゲームパッドコンバータＧを想定した\nプリセット設定でジョイパッドを初期化します");
		contents[index].focus_method = BackMethod;
		contents[index].execute_method = ResetJoyPadPS3ELECOMMethod;
		resetJoyPadPS3ELECOMIndex = index;
		++index;

		contents.Add(new Common.Contents());
		contents[index].name = " "+Gettext.VS.Strings.T("ゲームパッドドライバＨ用設定で初期化");
		contents[index].explanation = Gettext.VS.Strings.T("ゲームパッドドライバＨを想定した\nプリセット設定でジョイパッドを初期化します");
		contents[index].focus_method = BackMethod;
		contents[index].execute_method = ResetJoyPadPS3MotionInJoyPS3Method;
		resetJoyPadPS3MotionInJoyPS3Index = index;
		++index;

		contents.Add(new Common.Contents());
		contents[index].name = " "+Gettext.VS.Strings.T("ＰＣゲームパッドＩ用プリセット設定で初期化");
		contents[index].explanation = Gettext.VS.Strings.T("ＰＣゲームパッドＩを想定した\nプリセット設定でジョイパッドを初期化します");
		contents[index].focus_method = BackMethod;
		contents[index].execute_method = ResetJoyPadLogitechRumblePad2Method;
		resetJoyPadLogitechRumblePad2Index = index;
		++index;

		contents.Add(new Common.Contents());
		contents[index].name = " "+Gettext.VS.Strings.T("コントローラー設定に戻る");
		contents[index].explanation = Gettext.VS.Strings.T("プリセット設定の適用を終了します");
		// Only the return row sets margine, setting it apart from the preset rows above.
		contents[index].margine = 100;
		contents[index].focus_method = BackMethod;
		// Choosing the return row runs ExitMethod, the same path as cancel and escape.
		contents[index].execute_method = ExitMethod;
		exitIndex = index;
		++index;

		// Focus starts on the first preset row.
		set_initFocusIndex(0);

		// Both the exit and escape hooks leave through ExitMethod; OnGUI also calls exitMethod
		// when tempInputCancel is set.
		exitMethod = ExitMethod;
		escapeMethod = ExitMethod;

		// These components must sit on the same GameObject; if OptionScript is missing,
		// GetComponent returns null and the next block throws a NullReferenceException.
		optionScript = GetComponent<OptionScript>();
		menuControllerSettings = GetComponent<MenuControllerSettings>();
		menuControllerSettingsList = GetComponent<MenuControllerSettingsList>();

		menuSkin = optionScript.menuSkin;
		guiDepthContent = optionScript.guiDepthContent;
		textFont = optionScript.textFont;
		textColor = optionScript.textColor;
		buttonFont = optionScript.buttonFont;
		buttonColor = optionScript.buttonColor;
		fadeInTime = optionScript.fadeInTime;

		// Runs once contents is complete with all its delegates assigned.
		initExecuteMethodList();

		// The base Start runs last, after contents and the style fields are set.
		base.Start();
	}

	private void OnGUI()
	{
		// Rebuilt on every call: with counts 9 and 1, contentsA receives contents[0..8] and
		// contentsB receives contents[9].
		contentsA.Clear();
		contentsB.Clear();
		for (int i = 0; i < contentsAnum; i ++) contentsA.Add(contents[i]);
		for (int i = contentsAnum; i < contentsBnum + contentsAnum; i ++) contentsB.Add(contents[i]);

		// setting
		if (is_shown) {
			GUI.skin = menuSkin;
			// Color.black has only its alpha at 1, so this subtracts from alpha alone: alpha rises
			// linearly from 0 when the level loads to 1 at fadeInTime seconds, then stays at 1.
			GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);
			GUI.skin.label.normal.textColor = textColor;
			GUI.skin.button.normal.textColor = buttonColor;
			GUI.skin.button.hover.textColor = buttonColor;
			GUI.skin.button.active.textColor = buttonColor;
			GUI.skin.button.focused.textColor = buttonColor;

			GUI.skin.label.font = textFont;
			GUI.skin.button.font = buttonFont;

			// GUILayoutより表示位置に制約のないGUIを利用

			GUI.skin.button.alignment = TextAnchor.MiddleLeft;
		}

		if (is_shown) {
			// The local selection and focus indices start at -1, meaning none.
			GUI.depth = guiDepthContent;

			// index用
			int selectedContentIndex = -1;
			int selectedContentAIndex = -1;
			int selectedContentBIndex = -1;
			int prevFocusContentAIndex = -1;
			int prevFocusContentBIndex = -1;
			int prevFocusButtonIndex = -1;
			// Maps the global focusIndex into one group: for example focusIndex 9 becomes index 0
			// in group B and leaves the group A index at -1.
			if (focusIndex < contentsA.Count) {prevFocusContentAIndex = focusIndex;}
			else if (focusIndex >= contentsA.Count && focusIndex < (contentsB.Count + contentsA.Count)) {prevFocusContentBIndex = focusIndex - contentsA.Count;}

			// Keeps the focused preset row inside the visible window by moving headIndex just
			// enough; this only applies when group A has more rows than viewNum.
			if (prevFocusContentAIndex >= 0) {
				if (contentsA.Count > viewNum && prevFocusContentAIndex < headIndex) {
					headIndex = prevFocusContentAIndex;
				} else if (contentsA.Count > viewNum && prevFocusContentAIndex >= headIndex + viewNum) {
					headIndex = prevFocusContentAIndex - viewNum + 1;
				}
			}


			buttonPos.y = -350f;

			buttonAlign = MenuButtonAlignEnum.Left;

			// Scale factor against a 1080-pixel-high reference: at 720 pixels it is about 0.667,
			// which makes the scrollbars 16 pixels wide instead of 24.
			float coe = 1.0f * Screen.height / 1080.0f;
			GUI.skin.verticalScrollbar.fixedWidth = 24.0f * coe;
			GUI.skin.verticalScrollbarThumb.fixedWidth = 24.0f * coe;

			// Scroll offset derived from headIndex: rows are buttonSize*1.4 = 56 units tall, so at
			// coe 1 the full list is 56*9 = 504 and headIndex 1 gives 504*(1/9) = 56, exactly one
			// row down.
			scrollViewVector.y = buttonSize * 1.4f * contentsA.Count * coe * Mathf.Clamp01((float)headIndex / (float)contentsA.Count);
			// The view is (int)56*10+5 = 565 tall while the content is 504*coe tall, so at coe 1
			// all nine rows fit without scrolling.
			scrollViewVector = GUI.BeginScrollView(Common.RectCenter(buttonPos.x, buttonPos.y, buttonLength+40, (int)(buttonSize*1.4f)*viewNum+5), scrollViewVector, new Rect(0, 0, buttonLength*coe, buttonSize*1.4f*contentsA.Count*coe));
			// Group A is drawn at offset zero inside the scroll view; a non-negative return value
			// is treated as a click on that row.
			selectedContentAIndex = GUIMenuButtonListNew(contentsA, prevFocusContentAIndex, buttonAlign, Vector2.zero, buttonSize, buttonLength, true, false);
			GUI.EndScrollView();

			// The hover index read right after drawing group A is kept here and restored after
			// group B is drawn, so the hover check at the end of OnGUI uses it when it is
			// non-negative.
			prevFocusButtonIndex = menuButtonMouseHoverIndex;
			if(is_activated) {
				// Converts a scroll offset back to a row: y = 120 at coe 1 gives 120/504 ≈ 0.238,
				// times 9 ≈ 2.14, which rounds to headIndex 2; the offset is then snapped to that
				// row's exact position.
				float scroll  = scrollViewVector.y / (buttonSize * 1.4f * contentsA.Count * coe);
				headIndex = (int)Mathf.Round(scroll * contentsA.Count);
				scrollViewVector.y = buttonSize * 1.4f * contentsA.Count * coe * Mathf.Clamp01((float)headIndex / (float)contentsA.Count);
				// If the focused preset row has scrolled out of view, focus moves to the nearest
				// visible edge row: the top row, or headIndex + viewNum - 1 at the bottom.
				if (prevFocusContentAIndex >= 0 && prevFocusContentAIndex < headIndex) {
					focusIndex = headIndex;
				} else if (prevFocusContentAIndex >= 0 && prevFocusContentAIndex >= headIndex + viewNum) {
					focusIndex = headIndex + viewNum - 1;
				}

			}

			GUI.skin.label.alignment = TextAnchor.MiddleCenter;

			// Group B sits below the scroll window: -350 + 56*10 + 5 = 215.
			buttonPos.y += buttonSize * 1.4f * viewNum+5;
			buttonAlign = MenuButtonAlignEnum.Center;
			if(is_activated)
				selectedContentBIndex = GUIMenuButtonListNew(contentsB, prevFocusContentBIndex, buttonAlign, buttonPos, buttonSize, buttonLength, true, false);
			else
				selectedContentBIndex = GUIMenuButtonListNew(contentsB, prevFocusContentBIndex, buttonAlign, buttonPos, buttonSize, buttonLength, true, false);

			// In the end, if selected then do something
			selectedIndex = -1;
			// A click in group A wins over one in group B; a group B index is shifted by the group
			// A count, so a click on the return row gives selectedIndex 9.
			if(selectedContentAIndex >= 0) {selectedIndex = selectedContentAIndex;}
			else if(selectedContentBIndex >= 0) {selectedIndex = selectedContentBIndex + contentsA.Count;}

			menuButtonMouseHoverIndex = -1;
			if(prevFocusButtonIndex >= 0) menuButtonMouseHoverIndex = prevFocusButtonIndex;
			else if(!(selectedContentIndex < 0)) menuButtonMouseHoverIndex = selectedContentIndex + contentsA.Count;


			// Any right-button press or release discards a click selection made this frame.
			if(Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonUp(1)) {
				selectedIndex = -1;
			}

			// Key input is read only when no row was clicked this frame and keyWait has run down;
			// every accepted key resets keyWait to Common.keyWaitDefaultTime to space out repeats.
			if (!(selectedIndex >= 0) && keyWait <= 0)
			{
				if (is_activated)
				{
					// Move focus with input
					if (Controller.MenuDownKey())
					{
						SystemManager.PlaySelectSE();
						++focusIndex;
						// Moving down past the return row wraps to the first preset row and
						// scrolls the list back to the top.
						if (focusIndex > contents.Count-1) {
							focusIndex = 0;
						}
						if (focusIndex == 0)  {
							headIndex = 0;
						}
						// The help text follows the new focus at once.
						Common.contents_explanation = contents[focusIndex].explanation;
						keyWait = Common.keyWaitDefaultTime;

					}
					else if (Controller.MenuUpKey())
					{
						SystemManager.PlaySelectSE();
						--focusIndex;
						if (focusIndex < 0)
						{
							// Moving up from the first row wraps to the return row.
							focusIndex = contents.Count - 1;
						}
						// Landing on the last preset row moves headIndex so the window ends at
						// that row.
						if (focusIndex == contentsA.Count - 1) {
							headIndex = contentsA.Count - viewNum;
						}
						Common.contents_explanation = contents[focusIndex].explanation;
						keyWait = Common.keyWaitDefaultTime;
					}

					// Cancel is checked before OK, and each input flag is cleared before its
					// action runs so it fires once.
					if (tempInputCancel) {
						tempInputCancel = false;
						keyWait = Common.keyWaitDefaultTime;
						exitMethod();
					}
					// focusIndex is copied before the call, so the delegate that runs belongs to
					// the row that was focused when the input was read.
					if (focusIndex >= 0 && focusIndex < contents.Count) {
						int focusIndexRelay = focusIndex;
						if (tempInputOK) {
							tempInputOK = false;
							keyWait = Common.keyWaitDefaultTime;
							contents[focusIndexRelay].execute_method();
						} else {
							contents[focusIndexRelay].focus_method();
						}
					}
				}

				// A waiting menu is activated here and given the longer
				// Common.keyWaitForWaitingTime before keys count, so the input that opened it is
				// not read again.
				if (is_waiting)
				{
					// stop waiting
					Activate();
					keyWait = Common.keyWaitForWaitingTime;

				}

			}
			// if selected then do something
			else if(selectedIndex >= 0 && selectedIndex < contents.Count) {
				// A click first moves focus to the clicked row, then runs that row's
				// execute_method, matching what OK on a focused row does.
				keyWait = Common.keyWaitDefaultTime;
				int selectedIndexRelay = selectedIndex;
				focusIndex = selectedIndex;
				selectedIndex = -1;

				contents[selectedIndexRelay].execute_method();
			}


			//マウスカーソルがあた箇所のメニューを選択する
			if (menuButtonMouseHoverIndex >= 0 && menuButtonMouseHoverIndex != focusIndex && isMouseMoved && is_activated) {
				focusIndex = menuButtonMouseHoverIndex;
				isMouseMoved = false;
				// Storing the current position as the previous one resets the movement baseline,
				// so a single mouse move changes focus only once.
				mousePosition = Input.mousePosition;
				prevMousePosition = mousePosition;
			}
		}

		if (is_shown) {
			// Refreshes the shared explanation display on every GUI call while shown.
			Common.MenuUpdateExplanation();
		}
	}


	/// <summary>
	/// Hides the base Activate but only forwards to it.
	/// </summary>
	public new void Activate()
	{

		base.Activate();

	}

	/// <summary>
	/// Leaving this menu always writes the save data before the base deactivation, so the preset
	/// methods save once more here after their own saves.
	/// </summary>
	public new void Deactivate()
	{
		SaveLoad.Save();
		base.Deactivate();
	}

	/// <summary>
	/// Saves before and after the change; this preset sets both sensitivities to 0.5 and, unlike
	/// the other preset methods, leaves padAxisDeadZone unchanged before applying the Controller
	/// preset to Common.MyAccount.usingConfig.
	/// </summary>
	private void ResetJoyPadXBOX360Method()
	{
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity = 0.5f;
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity = 0.5f;
		Controller.ResetJoyPadXBOX360(Common.MyAccount.usingConfig);
		SaveLoad.Save();
		// Points the joypad button and axis menus at the config just reset, with isSaved false and
		// an empty fileName.
		MenuJoyPadButton menuJoyPadButton = GetComponent<MenuJoyPadButton>();
		menuJoyPadButton.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadButton.isSaved = false;
		menuJoyPadButton.fileName = string.Empty;
		MenuJoyPadAxis menuJoyPadAxis = GetComponent<MenuJoyPadAxis>();
		menuJoyPadAxis.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadAxis.isSaved = false;
		menuJoyPadAxis.fileName = string.Empty;
		// This menu is deactivated and hidden before the controller settings menu is activated and
		// shown, and the key config menu is left focused on its reset entry.
		Deactivate();Hide();
		menuControllerSettings.Activate();menuControllerSettings.Show();menuControllerSettingsList.Show();
		menuControllerSettings.keyConfigMethodWithoutSE(Common.MyAccount.usingConfig);
		MenuKeyConfig menuKeyConfig = GetComponent<MenuKeyConfig>();
		menuKeyConfig.set_initFocusIndex(menuKeyConfig.menuResetKeyConfigIndex);
	}
	/// <summary>
	/// Same sequence as the first preset method, with padAxisDeadZone also set to FieldScale and a
	/// different Controller preset.
	/// </summary>
	private void ResetJoyPadPS2ELECOMMethod()
	{
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity = 0.5f;
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity = 0.5f;
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisDeadZone = FieldScale;
		Controller.ResetJoyPadPS2ELECOM(Common.MyAccount.usingConfig);
		SaveLoad.Save();
		MenuJoyPadButton menuJoyPadButton = GetComponent<MenuJoyPadButton>();
		menuJoyPadButton.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadButton.isSaved = false;
		menuJoyPadButton.fileName = string.Empty;
		MenuJoyPadAxis menuJoyPadAxis = GetComponent<MenuJoyPadAxis>();
		menuJoyPadAxis.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadAxis.isSaved = false;
		menuJoyPadAxis.fileName = string.Empty;
		Deactivate();Hide();
		menuControllerSettings.Activate();menuControllerSettings.Show();menuControllerSettingsList.Show();
		menuControllerSettings.keyConfigMethodWithoutSE(Common.MyAccount.usingConfig);
		MenuKeyConfig menuKeyConfig = GetComponent<MenuKeyConfig>();
		menuKeyConfig.set_initFocusIndex(menuKeyConfig.menuResetKeyConfigIndex);
	}
	/// <summary>
	/// Same sequence as the other preset methods with its own Controller preset; Start attaches it
	/// to no row.
	/// </summary>
	private void ResetJoyPadPS2ELECOMBMethod()
	{
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity = 0.5f;
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity = 0.5f;
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisDeadZone = FieldScale;
		Controller.ResetJoyPadPS2ELECOMB(Common.MyAccount.usingConfig);
		SaveLoad.Save();
		MenuJoyPadButton menuJoyPadButton = GetComponent<MenuJoyPadButton>();
		menuJoyPadButton.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadButton.isSaved = false;
		menuJoyPadButton.fileName = string.Empty;
		MenuJoyPadAxis menuJoyPadAxis = GetComponent<MenuJoyPadAxis>();
		menuJoyPadAxis.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadAxis.isSaved = false;
		menuJoyPadAxis.fileName = string.Empty;
		Deactivate();Hide();
		menuControllerSettings.Activate();menuControllerSettings.Show();menuControllerSettingsList.Show();
		menuControllerSettings.keyConfigMethodWithoutSE(Common.MyAccount.usingConfig);
		MenuKeyConfig menuKeyConfig = GetComponent<MenuKeyConfig>();
		menuKeyConfig.set_initFocusIndex(menuKeyConfig.menuResetKeyConfigIndex);
	}
	/// <summary>
	/// Same sequence as the second preset method with its own Controller preset.
	/// </summary>
	private void ResetJoyPadPS2SANWAMethod()
	{
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity = 0.5f;
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity = 0.5f;
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisDeadZone = FieldScale;
		Controller.ResetJoyPadPS2SANWA(Common.MyAccount.usingConfig);
		SaveLoad.Save();
		MenuJoyPadButton menuJoyPadButton = GetComponent<MenuJoyPadButton>();
		menuJoyPadButton.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadButton.isSaved = false;
		menuJoyPadButton.fileName = string.Empty;
		MenuJoyPadAxis menuJoyPadAxis = GetComponent<MenuJoyPadAxis>();
		menuJoyPadAxis.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadAxis.isSaved = false;
		menuJoyPadAxis.fileName = string.Empty;
		Deactivate();Hide();
		menuControllerSettings.Activate();menuControllerSettings.Show();menuControllerSettingsList.Show();
		menuControllerSettings.keyConfigMethodWithoutSE(Common.MyAccount.usingConfig);
		MenuKeyConfig menuKeyConfig = GetComponent<MenuKeyConfig>();
		menuKeyConfig.set_initFocusIndex(menuKeyConfig.menuResetKeyConfigIndex);
	}
	/// <summary>
	/// Same sequence as the second preset method with its own Controller preset.
	/// </summary>
	private void ResetJoyPadPS2BUFFALOMethod()
	{
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity = 0.5f;
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity = 0.5f;
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisDeadZone = FieldScale;
		Controller.ResetJoyPadPS2BUFFALO(Common.MyAccount.usingConfig);
		SaveLoad.Save();
		MenuJoyPadButton menuJoyPadButton = GetComponent<MenuJoyPadButton>();
		menuJoyPadButton.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadButton.isSaved = false;
		menuJoyPadButton.fileName = string.Empty;
		MenuJoyPadAxis menuJoyPadAxis = GetComponent<MenuJoyPadAxis>();
		menuJoyPadAxis.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadAxis.isSaved = false;
		menuJoyPadAxis.fileName = string.Empty;
		Deactivate();Hide();
		menuControllerSettings.Activate();menuControllerSettings.Show();menuControllerSettingsList.Show();
		menuControllerSettings.keyConfigMethodWithoutSE(Common.MyAccount.usingConfig);
		MenuKeyConfig menuKeyConfig = GetComponent<MenuKeyConfig>();
		menuKeyConfig.set_initFocusIndex(menuKeyConfig.menuResetKeyConfigIndex);
	}
	/// <summary>
	/// Same sequence as the second preset method with its own Controller preset.
	/// </summary>
	private void ResetJoyPadPS2Realshock2Method()
	{
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity = 0.5f;
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity = 0.5f;
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisDeadZone = FieldScale;
		Controller.ResetJoyPadPS2Realshock2(Common.MyAccount.usingConfig);
		SaveLoad.Save();
		MenuJoyPadButton menuJoyPadButton = GetComponent<MenuJoyPadButton>();
		menuJoyPadButton.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadButton.isSaved = false;
		menuJoyPadButton.fileName = string.Empty;
		MenuJoyPadAxis menuJoyPadAxis = GetComponent<MenuJoyPadAxis>();
		menuJoyPadAxis.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadAxis.isSaved = false;
		menuJoyPadAxis.fileName = string.Empty;
		Deactivate();Hide();
		menuControllerSettings.Activate();menuControllerSettings.Show();menuControllerSettingsList.Show();
		menuControllerSettings.keyConfigMethodWithoutSE(Common.MyAccount.usingConfig);
		MenuKeyConfig menuKeyConfig = GetComponent<MenuKeyConfig>();
		menuKeyConfig.set_initFocusIndex(menuKeyConfig.menuResetKeyConfigIndex);
	}
	/// <summary>
	/// Same sequence as the second preset method with its own Controller preset.
	/// </summary>
	private void ResetJoyPadPS2PsjoyMethod()
	{
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity = 0.5f;
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity = 0.5f;
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisDeadZone = FieldScale;
		Controller.ResetJoyPadPS2Psjoy(Common.MyAccount.usingConfig);
		SaveLoad.Save();
		MenuJoyPadButton menuJoyPadButton = GetComponent<MenuJoyPadButton>();
		menuJoyPadButton.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadButton.isSaved = false;
		menuJoyPadButton.fileName = string.Empty;
		MenuJoyPadAxis menuJoyPadAxis = GetComponent<MenuJoyPadAxis>();
		menuJoyPadAxis.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadAxis.isSaved = false;
		menuJoyPadAxis.fileName = string.Empty;
		Deactivate();Hide();
		menuControllerSettings.Activate();menuControllerSettings.Show();menuControllerSettingsList.Show();
		menuControllerSettings.keyConfigMethodWithoutSE(Common.MyAccount.usingConfig);
		MenuKeyConfig menuKeyConfig = GetComponent<MenuKeyConfig>();
		menuKeyConfig.set_initFocusIndex(menuKeyConfig.menuResetKeyConfigIndex);
	}
	/// <summary>
	/// Same sequence as the second preset method with its own Controller preset.
	/// </summary>
	private void ResetJoyPadPS3ELECOMMethod()
	{
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity = 0.5f;
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity = 0.5f;
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisDeadZone = FieldScale;
		Controller.ResetJoyPadPS3ELECOM(Common.MyAccount.usingConfig);
		SaveLoad.Save();
		MenuJoyPadButton menuJoyPadButton = GetComponent<MenuJoyPadButton>();
		menuJoyPadButton.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadButton.isSaved = false;
		menuJoyPadButton.fileName = string.Empty;
		MenuJoyPadAxis menuJoyPadAxis = GetComponent<MenuJoyPadAxis>();
		menuJoyPadAxis.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadAxis.isSaved = false;
		menuJoyPadAxis.fileName = string.Empty;
		Deactivate();Hide();
		menuControllerSettings.Activate();menuControllerSettings.Show();menuControllerSettingsList.Show();
		menuControllerSettings.keyConfigMethodWithoutSE(Common.MyAccount.usingConfig);
		MenuKeyConfig menuKeyConfig = GetComponent<MenuKeyConfig>();
		menuKeyConfig.set_initFocusIndex(menuKeyConfig.menuResetKeyConfigIndex);
	}
	/// <summary>
	/// Same sequence as the second preset method with its own Controller preset.
	/// </summary>
	private void ResetJoyPadPS3MotionInJoyPS3Method()
	{
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity = 0.5f;
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity = 0.5f;
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisDeadZone = FieldScale;
		Controller.ResetJoyPadPS3MotionInJoyPS3(Common.MyAccount.usingConfig);
		SaveLoad.Save();
		MenuJoyPadButton menuJoyPadButton = GetComponent<MenuJoyPadButton>();
		menuJoyPadButton.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadButton.isSaved = false;
		menuJoyPadButton.fileName = string.Empty;
		MenuJoyPadAxis menuJoyPadAxis = GetComponent<MenuJoyPadAxis>();
		menuJoyPadAxis.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadAxis.isSaved = false;
		menuJoyPadAxis.fileName = string.Empty;
		Deactivate();Hide();
		menuControllerSettings.Activate();menuControllerSettings.Show();menuControllerSettingsList.Show();
		menuControllerSettings.keyConfigMethodWithoutSE(Common.MyAccount.usingConfig);
		MenuKeyConfig menuKeyConfig = GetComponent<MenuKeyConfig>();
		menuKeyConfig.set_initFocusIndex(menuKeyConfig.menuResetKeyConfigIndex);
	}
	/// <summary>
	/// Same sequence as the second preset method with its own Controller preset.
	/// </summary>
	private void ResetJoyPadLogitechRumblePad2Method()
	{
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity = 0.5f;
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity = 0.5f;
		Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisDeadZone = FieldScale;
		Controller.ResetJoyPadLogitechRumblePad2(Common.MyAccount.usingConfig);
		SaveLoad.Save();
		MenuJoyPadButton menuJoyPadButton = GetComponent<MenuJoyPadButton>();
		menuJoyPadButton.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadButton.isSaved = false;
		menuJoyPadButton.fileName = string.Empty;
		MenuJoyPadAxis menuJoyPadAxis = GetComponent<MenuJoyPadAxis>();
		menuJoyPadAxis.savedConfig = Common.MyAccount.usingConfig;
		menuJoyPadAxis.isSaved = false;
		menuJoyPadAxis.fileName = string.Empty;
		Deactivate();Hide();
		menuControllerSettings.Activate();menuControllerSettings.Show();menuControllerSettingsList.Show();
		menuControllerSettings.keyConfigMethodWithoutSE(Common.MyAccount.usingConfig);
		MenuKeyConfig menuKeyConfig = GetComponent<MenuKeyConfig>();
		menuKeyConfig.set_initFocusIndex(menuKeyConfig.menuResetKeyConfigIndex);
	}
	/// <summary>
	/// Returns to the controller settings menu along the same path as the preset methods, but plays
	/// the cancel sound and changes no config; the only save comes from Deactivate.
	/// </summary>
	private void ExitMethod()
	{
		SystemManager.PlayCancelSE();
		Deactivate();Hide();
		menuControllerSettings.Activate();menuControllerSettings.Show();menuControllerSettingsList.Show();
		menuControllerSettings.keyConfigMethodWithoutSE(Common.MyAccount.usingConfig);
		MenuKeyConfig menuKeyConfig = GetComponent<MenuKeyConfig>();
		menuKeyConfig.set_initFocusIndex(menuKeyConfig.menuResetKeyConfigIndex);
	}

}
