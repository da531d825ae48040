/*
 * Builds the audio options page: three volume rows for BGM, sound effects and voice, plus a row
 * that returns to the options menu. Volumes live in Common.MyAccount and change either through the
 * sliders drawn in OnGUI or through left and right keys polled in Update; both paths snap values
 * to steps of 0.02. Awake attaches the list that prints the percentages, and Start copies skin,
 * fonts, colours, depth and fade time from the OptionScript on the same object. ExitMethod saves,
 * hides both menus and hands control back to the OptionScript.
 */
using UnityEngine;

public class MenuAudioSettings : MenuButtonListScript
{
	public GUISkin menuSkin;
	public Font textFont;
	public Color textColor;
	public Font buttonFont;
	public Color buttonColor;

	public OptionScript optionScript;
	public MenuAudioSettingsList menuAudioSettingsList;

	public float sliderPositionX = - 200.0f;
	public float sliderPositionY = - 350.0f;
	public float sliderLength = 500.0f;
	public float sliderHeight = 60.0f;
	public float sliderControlSecond = 0.05f;

	public int BGMVolumeIndex;
	public int SEVolumeIndex;
	public int VoiceVolumeIndex;
	public int exitIndex;

	private int triggerFrame;
	private int sliderControlDuration;

	void Awake()
	{
		// Created in Awake, so the reference is set before either component's Start runs.
		menuAudioSettingsList = gameObject.AddComponent<MenuAudioSettingsList>();
	}

	void Start()
	{
		buttonPos = new Vector2(-650.0f, -350.0f);
		buttonSize = 40;
		buttonLength = 350;

		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;
		triggerFrame = Time.frameCount;
		// Converts the repeat interval to frames from the first frame's delta time, e.g. 0.05 s at
		// 60 fps is 0.05 / 0.0167 = 3 frames; the guard below keeps at least 1.
		sliderControlDuration = (int)(sliderControlSecond / Time.deltaTime);
		if (sliderControlDuration < 1) sliderControlDuration = 1;

		contents = new System.Collections.Generic.List<Common.Contents>(4);

		int i = 0;

		// The order of these Add calls fixes the stored row indices that Update compares with
		// focusIndex; volume rows do nothing on focus or execute because sliders and arrow keys
		// handle them.
		contents.Add(new Common.Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("BGM音量");
		contents[i].explanation = Gettext.VS.Strings.T("BGMの音量を0～100の範囲で調節します");
		contents[i].focus_method = Common.NullMethod;
		contents[i].execute_method = Common.NullMethod;
		BGMVolumeIndex = i; i++;

		contents.Add(new Common.Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("効果音音量");
		contents[i].explanation = Gettext.VS.Strings.T("効果音の音量を0～100の範囲で調節します");
		contents[i].focus_method = Common.NullMethod;
		contents[i].execute_method = Common.NullMethod;
		SEVolumeIndex = i; i++;

		contents.Add(new Common.Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("ボイス音量");
		contents[i].explanation = Gettext.VS.Strings.T("音声の音量を0～100の範囲で調節します");
		contents[i].focus_method = Common.NullMethod;
		contents[i].execute_method = Common.NullMethod;
		VoiceVolumeIndex = i; i++;

		contents.Add(new Common.Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("オプションズに戻る");
		contents[i].explanation = Gettext.VS.Strings.T("オーディオ設定を終了します");
		contents[i].margine = 100;
		contents[i].focus_method = BackMethod;
		contents[i].execute_method = ExitMethod;
		exitIndex = i; i++;

		this.initFocusIndex = 0;
		this.exitMethod = ExitMethod;
		this.escapeMethod = ExitMethod;
		optionScript = GetComponent<OptionScript>();
		menuSkin = optionScript.menuSkin;
		guiDepthContent = optionScript.guiDepthContent;
		textFont = optionScript.textFont;
		textColor = optionScript.textColor;
		buttonFont = optionScript.buttonFont;
		buttonColor = optionScript.buttonColor;
		fadeInTime = optionScript.fadeInTime;

		base.Start();
	}

	void OnGUI()
	{
		if (is_shown)
		{
			// Alpha is 1 minus the unexpired share of fadeInTime, e.g. fadeInTime 2 at 0.5 s after
			// load gives 0.75 and alpha 0.25; after fadeInTime it is fully opaque.
			GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);
			GUI.skin = menuSkin;
			GUI.skin.label.normal.textColor = textColor;
			GUI.skin.button.normal.textColor = buttonColor;
			GUI.skin.button.hover.textColor = buttonColor;
			GUI.skin.button.active.textColor = buttonColor;
			GUI.skin.button.focused.textColor = buttonColor;
			GUI.skin.label.font = textFont;
			GUI.skin.button.font = buttonFont;
			GUI.skin.button.alignment = TextAnchor.MiddleLeft;
			// Sizes are given for a 1080-pixel-high screen and scaled by height, e.g. 24 becomes
			// 16 at 720 pixels.
			GUI.skin.horizontalSlider.fixedHeight = (int)(24 * Screen.height / 1080.0f);
			GUI.skin.horizontalSliderThumb.overflow.top = (int)(6 * Screen.height / 1080.0f);
			GUI.skin.horizontalSliderThumb.overflow.bottom = (int)(6 * Screen.height / 1080.0f);
			GUI.skin.horizontalSliderThumb.fixedHeight = (int)(24 * Screen.height / 1080.0f);
			GUI.skin.horizontalSliderThumb.fixedWidth = (int)(80 * Screen.height / 1080.0f);
			GUI.Label(Common.RectCenter(sliderPositionX - 95.0f, sliderPositionY - 5.0f, 100.0f, sliderHeight), Gettext.VS.Strings.T("Min"));
			GUI.Label(Common.RectCenter(sliderPositionX - 95.0f, sliderPositionY - 5.0f + sliderHeight, 100.0f, sliderHeight), Gettext.VS.Strings.T("Min"));
			GUI.Label(Common.RectCenter(sliderPositionX - 95.0f, sliderPositionY - 5.0f + 2.0f * sliderHeight, 100.0f, sliderHeight), Gettext.VS.Strings.T("Min"));
			float newVolume1 = GUI.HorizontalSlider(Common.RectCenter(sliderPositionX, sliderPositionY + 0.25f * sliderHeight, sliderLength, sliderHeight), Common.MyAccount.volumeBGM, 0.0f, 1.0f);
			float newVolume2 = GUI.HorizontalSlider(Common.RectCenter(sliderPositionX, sliderPositionY + 1.25f * sliderHeight, sliderLength, sliderHeight), Common.MyAccount.volumeSE, 0.0f, 1.0f);
			float newVolume3 = GUI.HorizontalSlider(Common.RectCenter(sliderPositionX, sliderPositionY + 2.25f * sliderHeight, sliderLength, sliderHeight), Common.MyAccount.volumeVoice, 0.0f, 1.0f);
			GUI.Label(Common.RectCenter(sliderPositionX + sliderLength - 10.0f, sliderPositionY - 5.0f, 100.0f, sliderHeight), Gettext.VS.Strings.T("Max"));
			GUI.Label(Common.RectCenter(sliderPositionX + sliderLength - 10.0f, sliderPositionY - 5.0f + sliderHeight, 100.0f, sliderHeight), Gettext.VS.Strings.T("Max"));
			GUI.Label(Common.RectCenter(sliderPositionX + sliderLength - 10.0f, sliderPositionY - 5.0f + 2.0f * sliderHeight, 100.0f, sliderHeight), Gettext.VS.Strings.T("Max"));
			// Snaps to fiftieths, e.g. 0.537 * 50 = 26.85 rounds to 27, giving 0.54; this runs on
			// every shown OnGUI call, so the stored value stays on that grid even without
			// dragging.
			Common.MyAccount.volumeBGM = Mathf.Clamp(Mathf.Round(newVolume1 * 50.0f) / 50.0f, 0.0f, 1.0f);
			Common.MyAccount.volumeSE = Mathf.Clamp(Mathf.Round(newVolume2 * 50.0f) / 50.0f, 0.0f, 1.0f);
			Common.MyAccount.volumeVoice = Mathf.Clamp(Mathf.Round(newVolume3 * 50.0f) / 50.0f, 0.0f, 1.0f);
		}

		// Runs whether or not the menu is shown, while the explanation text is refreshed only when
		// it is.
		base.OnGUI();

		if (is_shown) Common.MenuUpdateExplanation();
	}

	protected void Update()
	{
		int elapsedTimeFrame = Time.frameCount - triggerFrame;
		// Polls held keys once every sliderControlDuration frames to give key repeat; triggerFrame
		// moves by a fixed period, so after a long gap the check passes on successive frames until
		// it catches up.
		if (elapsedTimeFrame > sliderControlDuration)
		{
			if (focusIndex == BGMVolumeIndex)
			{
				// Back then forward: holding both keys lowers and then raises by 0.02, e.g. 0.50
				// to 0.48 and back to 0.50.
				BGMBackMethod();
				BGMForwardMethod();
			}
			else if (focusIndex == SEVolumeIndex)
			{
				SEBackMethod();
				SEForwardMethod();
			}
			else if (focusIndex == VoiceVolumeIndex)
			{
				VoiceBackMethod();
				VoiceForwardMethod();
			}
			triggerFrame += sliderControlDuration;
		}

		base.Update();
	}

	private void BGMBackMethod()
	{
		// Rounding after the step keeps the value on the 0.02 grid: 0.5 - 0.02 gives 24 fiftieths,
		// 0.48; at 0 the step gives -0.02, which the clamp returns to 0. The other five step
		// methods follow the same pattern.
		if (is_activated && Controller.MenuLeftKey()) Common.MyAccount.volumeBGM = Mathf.Clamp(Mathf.Round((Common.MyAccount.volumeBGM - 0.02f) * 50.0f) / 50.0f, 0.0f, 1.0f);
	}

	private void BGMForwardMethod()
	{
		if (is_activated && Controller.MenuRightKey()) Common.MyAccount.volumeBGM = Mathf.Clamp(Mathf.Round((Common.MyAccount.volumeBGM + 0.02f) * 50.0f) / 50.0f, 0.0f, 1.0f);
	}

	private void SEBackMethod()
	{
		if (is_activated && Controller.MenuLeftKey()) Common.MyAccount.volumeSE = Mathf.Clamp(Mathf.Round((Common.MyAccount.volumeSE - 0.02f) * 50.0f) / 50.0f, 0.0f, 1.0f);
	}

	private void SEForwardMethod()
	{
		if (is_activated && Controller.MenuRightKey()) Common.MyAccount.volumeSE = Mathf.Clamp(Mathf.Round((Common.MyAccount.volumeSE + 0.02f) * 50.0f) / 50.0f, 0.0f, 1.0f);
	}

	private void VoiceBackMethod()
	{
		if (is_activated && Controller.MenuLeftKey()) Common.MyAccount.volumeVoice = Mathf.Clamp(Mathf.Round((Common.MyAccount.volumeVoice - 0.02f) * 50.0f) / 50.0f, 0.0f, 1.0f);
	}

	private void VoiceForwardMethod()
	{
		if (is_activated && Controller.MenuRightKey()) Common.MyAccount.volumeVoice = Mathf.Clamp(Mathf.Round((Common.MyAccount.volumeVoice + 0.02f) * 50.0f) / 50.0f, 0.0f, 1.0f);
	}

	/// <summary>
	/// Returns to the options menu by activating and showing the OptionScript on this object.
	/// </summary>
	private void OpenRecordMenu()
	{
		optionScript.Activate();
		optionScript.Show();
	}

	private void CloseAudioSettingsList()
	{
		menuAudioSettingsList.Hide();
	}

	/// <summary>
	/// Hides the base Deactivate and saves account settings first; calls made through this class
	/// reach this version.
	/// </summary>
	private void Deactivate()
	{
		SaveLoad.Save();
		base.Deactivate();
	}

	/// <summary>
	/// Run by the exit row and by escape; Deactivate saves a second time after the save here.
	/// </summary>
	private void ExitMethod()
	{
		SaveLoad.Save();
		SystemManager.PlayCancelSE();
		this.Deactivate();
		this.Hide();
		CloseAudioSettingsList();
		OpenRecordMenu();
	}
}
