/*
 * Runs the sensitivity menu: one row is a slider for the active key config, and one row returns to
 * the controller settings. OnGUI draws a slider bound to padAxisSensitivity, snaps it to steps of
 * 0.02 and writes the same value into pad axis, pad button and keyboard sensitivity. Update
 * repeats on a fixed frame cadence, and while the slider row has focus the left and right keys
 * move the value by 0.02. Exit and escape both go through ExitMethod, which saves, hides this menu
 * and its MenuSensitivityList, and brings the controller settings menu back.
 */
using UnityEngine;
using System;


public class MenuSensitivity : MenuButtonListScript
{
	public OptionScript optionScript;
	public MenuControllerSettings menuControllerSettings;
	public MenuControllerSettingsList menuControllerSettingsList;

	public MenuSensitivityList menuSensitivityList;

	public GUISkin menuSkin;
	public Font textFont;
	public Color textColor;
	public Font buttonFont;
	public Color buttonColor;

	public int sensitivityIndex;
	public int exitIndex;

	public float sliderPositionX = -50;
	public float sliderPositionY = -350;
	public float sliderLength = 500;
	public float sliderHeight = 60;
	public float sliderControlSecond = 0.05f;

	public int triggerFrame;
	public int sliderControlDuration;

	private void Awake()
	{
		// The label list that shows the number is added in Awake, so it already exists when
		// ExitMethod hides it.
		this.menuSensitivityList = this.gameObject.AddComponent<MenuSensitivityList>();
	}

	// Use this for initialization
	private void Start()
	{
		buttonPos = new Vector2(-650, -370);
		buttonSize = 40;
		buttonLength = 500;
	
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;
		triggerFrame = Time.frameCount;
		// Converts sliderControlSecond into a frame count using the first frame's deltaTime: 0.05
		// s at 60 fps (deltaTime about 0.0167) truncates to 3 frames. A slow first frame can
		// truncate this to 0, so it is raised to 1 below.
		sliderControlDuration = (int) (sliderControlSecond / Time.deltaTime);
		if (sliderControlDuration <= 0)
		{
			sliderControlDuration = 1;
		}

		contents = new System.Collections.Generic.List<Common.Contents>(2);

		int i = 0;

		// ExitMethod needs these menus, and they must sit on the same GameObject.
		this.optionScript = (OptionScript) this.gameObject.GetComponent("OptionScript");
		this.menuControllerSettings = (MenuControllerSettings) this.gameObject.GetComponent("MenuControllerSettings");
		this.menuControllerSettingsList = (MenuControllerSettingsList) this.gameObject.GetComponent("MenuControllerSettingsList");

		contents.Add(new Common.Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("感度設定");
		contents[i].explanation = Gettext.VS.Strings.T("操作系の反応感度を\n0～100の範囲で設定します");
		// The slider row does nothing when focused or pressed; its value changes only through the
		// slider in OnGUI and the left and right keys in Update.
		contents[i].focus_method = new Action(Common.NullMethod);
		contents[i].execute_method = new Action(Common.NullMethod);
		contents[i].PosMode = MenuButtonAlignEnum.Center;
		sensitivityIndex = i++;

		contents.Add(new Common.Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("コントローラー設定に戻る");
		contents[i].explanation = Gettext.VS.Strings.T("感度設定を終了します");
		contents[i].focus_method = new Action(BackMethod);
		contents[i].execute_method = new Action(ExitMethod);
		contents[i].PosMode = MenuButtonAlignEnum.Center;
		contents[i].margine = 40;
		exitIndex = i++;

		// Focus starts on the slider row, which Update needs before the keys take effect.
		set_initFocusIndex(0);
		exitMethod = new Action(ExitMethod);
		escapeMethod = new Action(ExitMethod);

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

	public void CallOnGUI()
	{
		OnGUI();
	}

	public void Deactivate()
	{
		// Focus returns to the slider row before saving, so the next time the menu opens it starts
		// there.
		set_initFocusIndex(0);
		SaveLoad.Save();
		base.Deactivate();
	}

	private void OnGUI()
	{
		if (is_shown)
		{
			GUI.skin = menuSkin;
			// Only alpha changes, because Color.black has zero RGB: alpha = 1 -
			// clamp01((fadeInTime - t) / fadeInTime). With fadeInTime 1 and t 0.25, alpha is 0.25,
			// and it reaches 1 at t = fadeInTime.
			GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);
			GUI.skin.label.normal.textColor = textColor;
			GUI.skin.button.normal.textColor = buttonColor;
			GUI.skin.button.hover.textColor = buttonColor;
			GUI.skin.button.active.textColor = buttonColor;
			GUI.skin.button.focused.textColor = buttonColor;
			GUI.skin.label.font = textFont;
			GUI.skin.button.font = buttonFont;
			GUI.skin.button.alignment = TextAnchor.MiddleLeft;
			// Slider sizes scale with screen height against a 1080 base: at 720 px the bar is 16
			// px high.
			GUI.skin.horizontalSlider.fixedHeight = (int)(24 * Screen.height / 1080f);
			GUI.skin.horizontalSliderThumb.overflow.top = (int)(6 * Screen.height / 1080f);
			GUI.skin.horizontalSliderThumb.overflow.bottom = (int)(6 * Screen.height / 1080f);
			GUI.skin.horizontalSliderThumb.fixedHeight = (int)(24 * Screen.height / 1080f);
			GUI.skin.horizontalSliderThumb.fixedWidth = (int)(80 * Screen.height / 1080f);

			GUI.Label(Common.RectCenter(sliderPositionX - 95, sliderPositionY - 5, 100, sliderHeight), Gettext.VS.Strings.T("Min"));
			// This immediate-mode slider reads the stored value each frame, so changes made with
			// the keys show up at once.
			float tmp = GUI.HorizontalSlider(Common.RectCenter(sliderPositionX, sliderPositionY, sliderLength, sliderHeight), Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity, 0f, 1f);
			GUI.Label(Common.RectCenter(sliderPositionX + sliderLength - 10, sliderPositionY - 5, 100, sliderHeight), Gettext.VS.Strings.T("Max"));
			// Round(tmp*50)/50 snaps the value to 0.02 steps, the same step the keys use. For
			// example, 0.537 becomes 26.85, rounds to 27 and gives 0.54.
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity = Mathf.Clamp(Mathf.Round(tmp * 50) / 50, 0, 1);
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity = Mathf.Clamp(Mathf.Round(tmp * 50) / 50, 0, 1);
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity = Mathf.Clamp(Mathf.Round(tmp * 50) / 50, 0, 1);
		}

		base.OnGUI();

		if (is_shown)
		{
			Common.MenuUpdateExplanation();
		}
	}

	protected void Update()
	{
		// Counts the frames since the last step.
		int frameCount = Time.frameCount - triggerFrame;
		if (frameCount > sliderControlDuration)
		{
			// If left and right are both held, one step subtracts 0.02 and the next adds it back,
			// so the value stays the same.
			if (focusIndex == sensitivityIndex)
			{
				this.SensitivityBackMethod();
				this.SensitivitySideMoveMethod();
			}
			// triggerFrame moves forward by a fixed amount rather than to the current frame, so
			// held keys repeat at a steady cadence.
			triggerFrame += sliderControlDuration;
		}
		base.Update();
	}

	private void SensitivityBackMethod()
	{
		if (is_activated && Controller.MenuLeftKey())
		{
			// For example, 0.50 becomes 0.48. Rounding also removes float drift, and the clamp
			// keeps the value at 0 when it reaches the lower bound.
			float padAxisSensitivity = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity - 0.02f;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity = Mathf.Clamp(Mathf.Round(padAxisSensitivity * 50) / 50, 0, 1);
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity = Mathf.Clamp(Mathf.Round(padAxisSensitivity * 50) / 50, 0, 1);
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity = Mathf.Clamp(Mathf.Round(padAxisSensitivity * 50) / 50, 0, 1);
		}
	}

	private void SensitivitySideMoveMethod()
	{
		if (is_activated && Controller.MenuRightKey())
		{
			// The clamp keeps the value at 1 when it reaches the upper bound.
			float padAxisSensitivity = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity + 0.02f;
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity = Mathf.Clamp(Mathf.Round(padAxisSensitivity * 50) / 50, 0, 1);
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity = Mathf.Clamp(Mathf.Round(padAxisSensitivity * 50) / 50, 0, 1);
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity = Mathf.Clamp(Mathf.Round(padAxisSensitivity * 50) / 50, 0, 1);
		}
	}

	private void ExitMethod()
	{
		SaveLoad.Save();
		SystemManager.PlayCancelSE();
		this.Deactivate();
		this.Hide();
		menuSensitivityList.Hide();
		// The controller settings menu and its list become visible again, and the active config
		// index is passed back into it.
		menuControllerSettings.Activate();
		menuControllerSettings.Show();
		menuControllerSettingsList.Show();
		menuControllerSettings.keyConfigMethodWithoutSE(Common.MyAccount.usingConfig);
		MenuKeyConfig menuKeyConfig = (MenuKeyConfig) GetComponent("MenuKeyConfig");
		// The key config menu's focus is set to its joypad-axis row, so returning lands on that
		// row.
		menuKeyConfig.set_initFocusIndex(menuKeyConfig.menuJoyPadAxisIndex);
	}
}
