/*
 * Lists every entry of VideoResolution.resolutionsList plus a trailing cancel entry in a scrolling
 * menu under the video settings menu. Picking a resolution stores its width and height in
 * Common.MyAccount and applies them with Screen.SetResolution, keeping the current full-screen
 * flag. Any entry then saves, hides this menu and returns control to MenuVideoSettings with its
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

//解像度選択画面
public class MenuResolution : MenuButtonListWithScrollScript
{
	public GUISkin menuSkin;
	public Font textFont;
	public Color textColor;
	public Font buttonFont;
	public Color buttonColor;

	public MenuVideoSettingsList menuVideoSettingsList;
	public MenuVideoSettings menuVideoSettings;

	void Awake ()
	{
		// Unity runs Awake before any Start, so these scroll values are set before base.Start.
		viewNum = 10;
		headIndex = 0;
	}

	void Start ()
	{
		//位置
		buttonPos = new Vector2 (200f, -293f);
		//ボタンの大きさ
		buttonSize = 40;
		//ボタンの長さ
		buttonLength = 550;
		//ボタンの左合わせ
		buttonAlign = MenuButtonAlignEnum.Left;
		//初回のみの処理
		is_shown = false;
		is_activated = false;
		keyWait = Common.keyWaitDefaultTime;
		//コンテンツ
		contents = new List<Common.Contents>(VideoResolution.resolutionsList.Count + 1);
		// The list is sized one past the resolution count and filled to that Capacity. With four
		// resolutions there are five entries: indices 0 to 3 hold resolutions and 4 holds cancel.
		for (int i = 0; i < contents.Capacity; i++) {
			contents.Add (new Common.Contents ());
		}
		int mi;
		// The loop stops at Count - 1, leaving mi on the last slot for the cancel entry set below.
		for (mi = 0; mi < contents.Count - 1; mi++) {
			contents [mi].name = VideoResolution.resolutionsList [mi].CreateString ();
			// Resolutions narrower than 3:2 get a suffix. For example, 1024x768 gives 1.33 and is
			// flagged, while 1280x800 gives 1.6 and is not; exactly 1.5 is not flagged either.
			if ((float)VideoResolution.resolutionsList [mi].reso.width / (float)VideoResolution.resolutionsList [mi].reso.height < 1.5f) {
				contents [mi].name += "(not recommended)";
			}
			contents [mi].explanation = Gettext.VS.Strings.T ("解像度を切り替えます");
			contents [mi].focus_method = BackMethod;
			contents [mi].execute_method = ExecuteMethod;
		}
		contents [mi].name = Gettext.VS.Strings.T ("キャンセル");
		contents [mi].explanation = Gettext.VS.Strings.T ("戻ります");
		contents [mi].focus_method = BackMethod;
		contents [mi].execute_method = ExitMethod;
		VideoResolution.ExtendResolution nearestReso = VideoResolution.ChooseNearestResolution (Common.MyAccount.screenWidth, Common.MyAccount.screenHeight);
		// Focus starts on the entry nearest the stored size, at the index ChooseNearestResolution
		// reports.
		initFocusIndex = nearestReso.index;
		exitMethod = ExitMethod;
		escapeMethod = ExitMethod;
		menuVideoSettings = GetComponent<MenuVideoSettings> ();
		menuVideoSettingsList = GetComponent<MenuVideoSettingsList> ();
		OptionScript optionScript = GetComponent<OptionScript> ();
		menuSkin = optionScript.menuSkin;
		guiDepthContent = optionScript.guiDepthContent;
		textFont = optionScript.textFont;
		textColor = optionScript.textColor;
		buttonFont = optionScript.buttonFont;
		buttonColor = optionScript.buttonColor;
		fadeInTime = optionScript.fadeInTime;
		base.Start ();
	}

	void OnGUI ()
	{
		if (is_shown) {
			GUI.skin = menuSkin;
			GUI.color = Color.white - (Color.black * (Mathf.Clamp01 ((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime)));
			GUI.skin.label.normal.textColor = textColor;
			GUI.skin.button.normal.textColor = buttonColor;
			GUI.skin.button.hover.textColor = buttonColor;
			GUI.skin.button.active.textColor = buttonColor;
			GUI.skin.button.focused.textColor = buttonColor;
			GUI.skin.label.font = textFont;
			GUI.skin.button.font = buttonFont;
			GUI.skin.button.alignment = TextAnchor.MiddleLeft;
		}
		base.OnGUI ();
	}

	public void Deactivate ()
	{
		// Recomputed after any change so the next opening focuses the newly stored resolution.
		VideoResolution.ExtendResolution nearestReso = VideoResolution.ChooseNearestResolution (Common.MyAccount.screenWidth, Common.MyAccount.screenHeight);
		initFocusIndex = nearestReso.index;
		SaveLoad.Save ();
		base.Deactivate ();
	}

	private void ExecuteMethod ()
	{
		SystemManager.PlayDecisionSE ();
		// focusIndex maps straight into resolutionsList because the entries share its order. The
		// cancel slot runs ExitMethod instead, so it never indexes here.
		Common.MyAccount.screenWidth = VideoResolution.resolutionsList [focusIndex].reso.width;
		Common.MyAccount.screenHeight = VideoResolution.resolutionsList [focusIndex].reso.height;
		Screen.SetResolution (Common.MyAccount.screenWidth, Common.MyAccount.screenHeight, Common.MyAccount.fullScreen);
		Deactivate ();
		Hide ();
		menuVideoSettingsList.Show ();
		menuVideoSettings.Activate ();
		menuVideoSettings.Show ();
		menuVideoSettings.keyWait = Common.keyWaitDefaultTime;
	}

	private void ExitMethod ()
	{
		SystemManager.PlayCancelSE ();
		Deactivate ();
		Hide ();
		menuVideoSettingsList.Show ();
		menuVideoSettings.Activate ();
		menuVideoSettings.Show ();
		menuVideoSettings.keyWait = Common.keyWaitDefaultTime;
	}
}
