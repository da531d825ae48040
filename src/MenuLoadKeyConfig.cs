/*
 * Builds a menu listing every .xml file in the Save folder so the player can load one into the
 * active controller config. Awake tries to parse each file first as a pad preset and then as a
 * keyboard preset, and it gives each file a row whose execute action and explanation depend on
 * which parse worked. A fixed exit row goes at the end. OnGUI splits the rows into a scrolling
 * list of file rows (contentsA) and a one-row footer holding the exit row (contentsB), then
 * handles keyboard, pad and mouse input. Loading a file and exiting both hand control back to
 * MenuControllerSettings and destroy this component.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
public class MenuLoadKeyConfig : MenuButtonListScript
{
	public GUISkin menuSkin;

	/// <summary>
	/// Number of file rows visible at once in the scroll view; headIndex is the first visible row.
	/// </summary>
	public int viewNum = 10;

	public Font textFont;

	public Color textColor;

	public Font buttonFont;

	public Color buttonColor;

	public OptionScript optionScript;

	public MenuControllerSettings menuControllerSettings;

	public MenuControllerSettingsList menuControllerSettingsList;

	/// <summary>
	/// Holds the index of the exit row in contents, set in Awake.
	/// </summary>
	public int resetJoyPadXBOX360Index;

	public int resetJoyPadPS2ELECOMIndex;

	public int resetJoyPadPS2ELECOMBIndex;

	public int resetJoyPadPS2SANWAIndex;

	public int resetJoyPadPS2BUFFALOIndex;

	public int resetJoyPadPS3ELECOMIndex;

	public int resetJoyPadPS3MotionInJoyPS3Index;

	public int resetJoyPadLogitechRumblePad2Index;

	public int exitIndex;

	public int headIndex;

	public Vector2 scrollViewVector = Vector2.zero;

	/// <summary>
	/// Rebuilt each OnGUI from contents: contentsA holds the first contentsAnum rows (files or
	/// placeholder) and contentsB the remaining contentsBnum rows (the exit row).
	/// </summary>
	public List<Common.Contents> contentsA;

	public List<Common.Contents> contentsB;

	public int contentsAnum;

	public int contentsBnum;

	/// <summary>
	/// Indexed in the same order as contents rows, so the focused row index also selects the file
	/// to load.
	/// </summary>
	private string[] keyConfigFileName;

	private Dictionary<int, System.Action> loadMethod;

	private Dictionary<int, string> loadExplanation;

	private void Awake()
	{
		// The returned paths keep the folder prefix, so row names show the path as returned.
		keyConfigFileName = Directory.GetFiles("Save", "*.xml");
		loadMethod = new Dictionary<int, System.Action>();
		loadExplanation = new Dictionary<int, string>();
		SaveData.PadPreset padPreset = new SaveData.PadPreset();
		bool flag = false;
		for (int i = 0; i < keyConfigFileName.Length; i++)
		{
			try
			{
				// Any exception from the pad parse counts as "not a pad file", and the same file
				// is then tried as a keyboard preset.
				padPreset = SaveLoad.TouchPadConfig(keyConfigFileName[i]);
				flag = true;
			}
			catch
			{
				flag = false;
			}
			if (flag)
			{
				print("PAD");
				StringBuilder stringBuilder = new StringBuilder();
				for (int j = 0; j < padPreset.joysticks.Count; j++)
				{
					print(padPreset.joysticks[j].name);
					// Joins the display names of all joysticks in the preset with commas to show
					// which pads the file was made for.
					stringBuilder.Append(Controller.GeneratePadIndicaterName(padPreset.joysticks[j].name).ToString());
					if (j < padPreset.joysticks.Count - 1)
					{
						stringBuilder.Append(",".ToString());
					}
				}
				loadMethod.Add(i, LoadPadFile);
				// Caps the joystick summary at 30 characters, so a 45-character list shows its
				// first 30 characters followed by "...".
				if (stringBuilder.ToString().Length > 30)
				{
					loadExplanation.Add(i, (Gettext.VS.Strings.T("パッド設定ファイルを選択します") + "\n[" + stringBuilder.ToString().Substring(0, 30) + "...]").ToString());
				}
				else
				{
					loadExplanation.Add(i, (Gettext.VS.Strings.T("パッド設定ファイルを選択します") + "\n[" + stringBuilder.ToString() + "]").ToString());
				}
			}
			else
			{
				SaveData.KeyboardPreset keyboardPreset = new SaveData.KeyboardPreset();
				try
				{
					keyboardPreset = SaveLoad.TouchKeyConfig(keyConfigFileName[i]);
					flag = true;
				}
				catch
				{
					flag = false;
				}
				// A file that fails both parses gets no entry in either dictionary.
				if (flag)
				{
					print("KEY");
					loadMethod.Add(i, LoadKeyboardFile);
					loadExplanation.Add(i, Gettext.VS.Strings.T("キーボード設定ファイルを選択します"));
				}
			}
		}
		// Every file keeps its own row so indices match keyConfigFileName; a file that did not
		// parse gets an empty explanation and an execute that does nothing.
		if (loadMethod.Count > 0)
		{
			contents = new List<Common.Contents>(keyConfigFileName.Length + 1);
			for (int k = 0; k < keyConfigFileName.Length; k++)
			{
				contents.Add(new Common.Contents());
				contents[k].name = " " + keyConfigFileName[k];
				contents[k].focus_method = ForwardMethod;
				contents[k].focus_method += BackMethod;
				contents[k].explanation = loadExplanation.ContainsKey(k) ? loadExplanation[k] : string.Empty;
				contents[k].margine = 0 * k;
				contents[k].execute_method = loadMethod.ContainsKey(k) ? loadMethod[k] : Common.NullMethod;
			}
			set_initFocusIndex(0);
		}
		else
		{
			// No file parsed, so a single placeholder row with no action stands in for the file
			// list.
			contents = new List<Common.Contents>(1 + 1);
			int num = 0;
			contents.Add(new Common.Contents());
			contents[num].name = " " + Gettext.VS.Strings.T("設定ファイルがありません");
			contents[num].focus_method = BackMethod;
			contents[num].explanation = Gettext.VS.Strings.T("タイトル画面に戻る");
			contents[num].execute_method = Common.NullMethod;
			num++;
			set_initFocusIndex(num);
		}
		contents.Add(new Common.Contents());
		// With 3 parsed files the exit row lands at index 3, so exitIndex is 3, contentsAnum is 3
		// and contentsB holds only the exit row.
		int num2 = contents.Count - 1;
		contents[num2].name = " " + Gettext.VS.Strings.T("コントローラー設定に戻る");
		contents[num2].explanation = Gettext.VS.Strings.T("キーボード設定ファイルの読み込みを終了します");
		contents[num2].margine = 100;
		contents[num2].focus_method = BackMethod;
		contents[num2].execute_method = ExitMethod;
		exitIndex = num2;
		num2++;
		contentsAnum = contents.Count - 1;
		contentsBnum = 1;
		contentsA = new List<Common.Contents>(contentsAnum);
		contentsB = new List<Common.Contents>(contentsBnum);
		// This final call sets the starting focus to row 0 in both branches.
		set_initFocusIndex(0);
		// Cancel and escape both act like choosing the exit row.
		exitMethod = ExitMethod;
		escapeMethod = ExitMethod;
		optionScript = GetComponent<OptionScript>();
		menuControllerSettings = GetComponent<MenuControllerSettings>();
		menuControllerSettingsList = GetComponent<MenuControllerSettingsList>();
		is_shown = true;
		is_activated = true;
	}

	private void Start()
	{
		buttonPos = new Vector2(-650f, -350f);
		buttonSize = 40;
		buttonLength = 1100;
		buttonAlign = MenuButtonAlignEnum.Left;
		keyWait = Common.keyWaitDefaultTime;
		menuSkin = optionScript.menuSkin;
		guiDepthContent = optionScript.guiDepthContent;
		textFont = optionScript.textFont;
		textColor = optionScript.textColor;
		buttonFont = optionScript.buttonFont;
		buttonColor = optionScript.buttonColor;
		fadeInTime = optionScript.fadeInTime;
		initExecuteMethodList();
		base.Start();
	}

	/// <summary>
	/// Runs every GUI event: it rebuilds the two row lists, draws them, keeps the focused file row
	/// inside the visible window and dispatches input.
	/// </summary>
	private void OnGUI()
	{
		contentsA.Clear();
		contentsB.Clear();
		for (int i = 0; i < contentsAnum; i++)
		{
			contentsA.Add(contents[i]);
		}
		for (int j = contentsAnum; j < contentsBnum + contentsAnum; j++)
		{
			contentsB.Add(contents[j]);
		}
		if (is_shown)
		{
			GUI.skin = menuSkin;
			// Fades in from the level start: with fadeInTime 1 and 0.25 s elapsed, the clamp gives
			// 0.75, so alpha is 0.25, reaching 1 once fadeInTime has passed.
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
		if (is_shown)
		{
			GUI.depth = guiDepthContent;
			int num = -1;
			int num2 = -1;
			int num3 = -1;
			int num4 = -1;
			int num5 = -1;
			int num6 = -1;
			// Maps the global focusIndex to a position in contentsA (num3) or contentsB (num4);
			// the other stays -1 so that list shows no focus.
			if (focusIndex < contentsA.Count)
			{
				num3 = focusIndex;
			}
			else if (focusIndex >= contentsA.Count && focusIndex < contentsB.Count + contentsA.Count)
			{
				num4 = focusIndex - contentsA.Count;
			}
			if (num3 >= 0)
			{
				// Scrolls only when the rows exceed viewNum: with viewNum 10, headIndex 0 and
				// focus 12, headIndex becomes 12 - 10 + 1 = 3.
				if (contentsA.Count > viewNum && num3 < headIndex)
				{
					headIndex = num3;
				}
				else if (contentsA.Count > viewNum && num3 >= headIndex + viewNum)
				{
					headIndex = num3 - viewNum + 1;
				}
			}
			buttonPos.y = -350f;
			buttonAlign = MenuButtonAlignEnum.Left;
			// Scale factor relative to a 1080-pixel-high screen, applied to the scroll content and
			// scrollbar widths.
			float num7 = (float)Screen.height / 1080f;
			GUI.skin.verticalScrollbar.fixedWidth = 24f * num7;
			GUI.skin.verticalScrollbarThumb.fixedWidth = 24f * num7;
			// Converts headIndex to a pixel offset of one row height (buttonSize × 1.4 × scale)
			// per row: 40 × 1.4 × 1 × 3 = 168 at 1080p with headIndex 3. A negative headIndex is
			// clamped to offset 0.
			scrollViewVector.y = (float)buttonSize * 1.4f * (float)contentsA.Count * num7 * Mathf.Clamp((float)headIndex / (float)contentsA.Count, 0f, 1f);
			scrollViewVector = GUI.BeginScrollView(Common.RectCenter(buttonPos.x, buttonPos.y, (float)buttonLength + 40f, (float)(int)((float)buttonSize * 1.4f) * (float)viewNum + 5f), scrollViewVector, new Rect(0f, 0f, (float)buttonLength * num7, (float)buttonSize * 1.4f * (float)contentsA.Count * num7));
			num = GUIMenuButtonListNew(contentsA, num3, buttonAlign, Vector2.zero, buttonSize, buttonLength, true, false);
			GUI.EndScrollView();
			// Hover index as left by the scrolled list's draw call.
			num5 = menuButtonMouseHoverIndex;
			if (is_activated)
			{
				// Reads the scroll position back after the user may have dragged the scrollbar and
				// rounds it to a row, then pulls focus into the visible window.
				float num8 = scrollViewVector.y / ((float)buttonSize * 1.4f * (float)contentsA.Count * num7);
				headIndex = (int)Mathf.Round(num8 * (float)contentsA.Count);
				scrollViewVector.y = (float)buttonSize * 1.4f * (float)contentsA.Count * num7 * Mathf.Clamp((float)headIndex / (float)contentsA.Count, 0f, 1f);
				if (num3 >= 0 && num3 < headIndex)
				{
					focusIndex = headIndex;
				}
				else if (num3 >= 0 && num3 >= headIndex + viewNum)
				{
					focusIndex = headIndex + viewNum - 1;
				}
			}
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			buttonPos.y += (float)buttonSize * 1.4f * (float)viewNum + 5f;
			buttonAlign = MenuButtonAlignEnum.Center;
			if (is_activated)
			{
				num2 = GUIMenuButtonListNew(contentsB, num4, buttonAlign, buttonPos, buttonSize, buttonLength, true, false);
			}
			else
			{
				num2 = GUIMenuButtonListNew(contentsB, num4, buttonAlign, buttonPos, buttonSize, buttonLength, true, false);
			}
			selectedIndex = -1;
			if (num >= 0)
			{
				selectedIndex = num;
			}
			else if (num2 >= 0)
			{
				// Clicks in the footer are shifted by contentsA.Count so selectedIndex addresses
				// contents directly.
				selectedIndex = num2 + contentsA.Count;
			}
			menuButtonMouseHoverIndex = -1;
			if (num5 >= 0)
			{
				menuButtonMouseHoverIndex = num5;
			}
			else if (num6 >= 0)
			{
				menuButtonMouseHoverIndex = num6 + contentsA.Count;
			}
			// A right-button press or release cancels any click this frame.
			if (Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonUp(1))
			{
				selectedIndex = -1;
			}
			if (selectedIndex < 0 && keyWait <= 0f)
			{
				if (is_activated)
				{
					if (Controller.MenuDownKey())
					{
						SystemManager.PlaySelectSE();
						focusIndex++;
						// Down from the exit row wraps to row 0 and scrolls back to the top.
						if (focusIndex > contents.Count - 1)
						{
							focusIndex = 0;
						}
						if (focusIndex == 0)
						{
							headIndex = 0;
						}
						Common.contents_explanation = contents[focusIndex].explanation;
						keyWait = Common.keyWaitDefaultTime;
					}
					else if (Controller.MenuUpKey())
					{
						SystemManager.PlaySelectSE();
						focusIndex--;
						if (focusIndex < 0)
						{
							focusIndex = contents.Count - 1;
						}
						// Up from the exit row, or a wrap, lands on the last file row, so the
						// window is placed to end on it.
						if (focusIndex == contentsA.Count - 1)
						{
							headIndex = contentsA.Count - viewNum;
						}
						Common.contents_explanation = contents[focusIndex].explanation;
						keyWait = Common.keyWaitDefaultTime;
					}
					if (tempInputCancel)
					{
						tempInputCancel = false;
						keyWait = Common.keyWaitDefaultTime;
						exitMethod();
					}
					if (focusIndex >= 0 && focusIndex < contents.Count)
					{
						int num9 = focusIndex;
						// Without a confirm press, the focused row's focus action runs every
						// frame.
						if (tempInputOK)
						{
							tempInputOK = false;
							keyWait = Common.keyWaitDefaultTime;
							contents[num9].execute_method();
						}
						else
						{
							contents[num9].focus_method();
						}
					}
				}
				if (is_waiting)
				{
					Activate();
					keyWait = Common.keyWaitForWaitingTime;
				}
			}
			else if (selectedIndex >= 0 && selectedIndex < contents.Count)
			{
				keyWait = Common.keyWaitDefaultTime;
				int num10 = selectedIndex;
				// Focus is moved to the clicked row before executing it, because the load methods
				// read keyConfigFileName at focusIndex.
				focusIndex = selectedIndex;
				selectedIndex = -1;
				contents[num10].execute_method();
			}
			// Mouse hover moves focus only after the mouse has actually moved, so a stationary
			// cursor does not override keyboard navigation.
			if (menuButtonMouseHoverIndex >= 0 && menuButtonMouseHoverIndex != focusIndex && isMouseMoved && is_activated)
			{
				focusIndex = menuButtonMouseHoverIndex;
				isMouseMoved = false;
				mousePosition = Input.mousePosition;
				prevMousePosition = mousePosition;
			}
		}
		if (is_shown)
		{
			Common.MenuUpdateExplanation();
		}
	}

	public void Activate()
	{
		base.Activate();
	}

	/// <summary>
	/// Saves before deactivating, so leaving this menu by any path writes save data.
	/// </summary>
	public void Deactivate()
	{
		SaveLoad.Save();
		base.Deactivate();
	}

	private void LoadPadFile()
	{
		// Saves before and after loading the file into the active config slot.
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		SaveLoad.LoadPadConfig(Common.MyAccount.usingConfig, keyConfigFileName[focusIndex]);
		SaveLoad.Save();
		MenuJoyPadButton component = GetComponent<MenuJoyPadButton>();
		// Marks the pad button and axis menus as holding the newly loaded config and not yet saved
		// under a file name.
		component.savedConfig = Common.MyAccount.usingConfig;
		component.isSaved = false;
		component.fileName = string.Empty;
		MenuJoyPadAxis component2 = GetComponent<MenuJoyPadAxis>();
		component2.savedConfig = Common.MyAccount.usingConfig;
		component2.isSaved = false;
		component2.fileName = string.Empty;
		Deactivate();
		Hide();
		menuControllerSettings.Activate();
		menuControllerSettings.Show();
		menuControllerSettingsList.Show();
		menuControllerSettings.keyConfigMethodWithoutSE(Common.MyAccount.usingConfig);
		MenuKeyConfig component3 = GetComponent<MenuKeyConfig>();
		component3.set_initFocusIndex(component3.menuResetKeyConfigIndex);
		// Each of the three exit paths ends by destroying this component, so the menu is rebuilt
		// from scratch the next time it opens.
		Object.Destroy(this);
	}

	private void LoadKeyboardFile()
	{
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		SaveLoad.LoadKeyConfig(Common.MyAccount.usingConfig, keyConfigFileName[focusIndex]);
		SaveLoad.Save();
		MenuKeyboard component = GetComponent<MenuKeyboard>();
		component.savedConfig = Common.MyAccount.usingConfig;
		component.isSaved = false;
		// Only the keyboard menu's saved state is reset here; the pad menus keep theirs.
		component.fileName = string.Empty;
		Deactivate();
		Hide();
		menuControllerSettings.Activate();
		menuControllerSettings.Show();
		menuControllerSettingsList.Show();
		menuControllerSettings.keyConfigMethodWithoutSE(Common.MyAccount.usingConfig);
		MenuKeyConfig component2 = GetComponent<MenuKeyConfig>();
		component2.set_initFocusIndex(component2.menuResetKeyConfigIndex);
		Object.Destroy(this);
	}

	private void ExitMethod()
	{
		SystemManager.PlayCancelSE();
		Deactivate();
		Hide();
		menuControllerSettings.Activate();
		menuControllerSettings.Show();
		menuControllerSettingsList.Show();
		menuControllerSettings.keyConfigMethodWithoutSE(Common.MyAccount.usingConfig);
		MenuKeyConfig component = GetComponent<MenuKeyConfig>();
		component.set_initFocusIndex(component.menuResetKeyConfigIndex);
		Object.Destroy(this);
	}
}
