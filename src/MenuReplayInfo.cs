/*
 * Draws the replay overlay in the top right corner: an optional title line and, when isInfoShown,
 * the word Replay, the playback speed or Pause, and the elapsed clear time. Each label is first
 * drawn 36 times in dark gray at offsets from -2 to 3 pixels in both directions, then once in
 * white on top, which gives it an outline. Text fades in over fadeInTime seconds counted from the
 * last Show call. Update rebuilds the time string every frame from ScriptFunction.clearTime.
 */
using UnityEngine;

public class MenuReplayInfo : MenuLabelListScript
{
	public GUISkin	menuSkin;
	public MenuReplay	menuReplay;

	public float	timeShowStart;
	public bool isInfoShown;
	public bool isTitleShown;

	public string	timeString = System.String.Empty;

	void Start()
	{
		menuPos = new Vector2(-280, -350);
		menuSize = 40;
		menuLength = 400;

		fadeInTime = 1.0f;

		is_shown = true;
		// The title line follows the account's showReplayInfo setting; the info block stays off
		// until something sets isInfoShown.
		isTitleShown = Common.MyAccount.showReplayInfo;
		isInfoShown = false;

		menuReplay = GetComponent<MenuReplay>();
		menuSkin = menuReplay.menuSkin;
		guiDepthContent = menuReplay.guiDepthContent;
		textFont = menuReplay.textFont;
		textColor = menuReplay.textColor;
		fadeInTime = menuReplay.fadeInTime;
		
		base.Start();
	}
	
	void Show()
	{
		// Starting point for the fade in OnGUI; before the first Show it is 0, so until then the
		// fade is measured from level load.
		timeShowStart = Time.timeSinceLevelLoad;
		base.Show();
	}

	void Update ()
	{
		// Converts seconds to a TimeSpan through whole milliseconds and formats it as
		// HH:MM:SS:mmm; for example 3723.5 s gives 01:02:03:500. TimeSpan.Hours leaves out whole
		// days, so a time of 24 hours or more wraps the hours.
		System.TimeSpan timeSpan = new System.TimeSpan(0, 0, 0, 0, (int)(1000 * ScriptFunction.clearTime));

		timeString = timeSpan.Milliseconds.ToString("D3");
		timeString = timeSpan.Seconds.ToString("D2") + ":" + timeString;
		timeString = timeSpan.Hours.ToString("D2") + ":" + timeSpan.Minutes.ToString("D2") + ":" + timeString;
		base.Update();
	}

	void	OnGUI()
	{
		GUI.skin = menuSkin;
		if(is_shown)
		{
			GUI.skin.label.normal.textColor =  Color.black + Color.white * 0.35f;
			GUI.skin.label.alignment = TextAnchor.MiddleRight;
			// Alpha is 1 minus the clamped share of fade time still left. With fadeInTime 1 and
			// 0.25 s since Show, (1 - 0.25) / 1 = 0.75 is subtracted, leaving alpha 0.25; once
			// fadeInTime has passed, alpha stays 1.
			GUI.color = Color.white - Color.black * Mathf.Clamp01(((fadeInTime - (Time.timeSinceLevelLoad - timeShowStart)) / fadeInTime));
			for (int x = -2; x <= 3; x++)
			{
				for (int y = -2; y <= 3; y++)
				{
					if(isTitleShown)
					{
						// Font sizes scale with screen height in integer math, so at a height of
						// 720 pixels, 27 becomes 18 and 100 becomes 66.
						GUI.skin.label.fontSize = 27*Screen.height/1080;
						GUI.Label(Common.RectRightUp(650 + x, 37 + y, 600, 27), "Vertical Strike Alternative");
					}
					if(isInfoShown)
					{
						GUI.skin.label.fontSize = 100*Screen.height/1080;
						GUI.Label(Common.RectRightUp(650 + x, 70 + y, 600, 100), Gettext.VS.Strings.T("Replay"));
						GUI.skin.label.fontSize = 50*Screen.height/1080;
						if(menuReplay.timeScaleSliderValue > 0.0f)
						{
							GUI.Label(Common.RectRightUp(650 + x, 170 + y, 600, 70), Gettext.VS.Strings.T("X ") + MenuReplay.GetTimeScaleValue(menuReplay.timeScaleSliderValue));
						}
						else
						{
							GUI.Label(Common.RectRightUp(650 + x, 170 + y, 600, 70), Gettext.VS.Strings.T("Pause"));
						}
						GUI.skin.label.fontSize = 30*Screen.height/1080;
						GUI.Label(Common.RectRightUp(650 + x, 240 + y, 600, 30), timeString);
					}
				}
			}

			GUI.skin.label.normal.textColor =  Color.white;
			GUI.skin.label.alignment = TextAnchor.MiddleRight;
			GUI.color = Color.white - Color.black * Mathf.Clamp01(((fadeInTime - (Time.timeSinceLevelLoad - timeShowStart)) / fadeInTime));
		
			if(isTitleShown)
			{
				GUI.skin.label.fontSize = 27*Screen.height/1080;
				GUI.Label(Common.RectRightUp(650, 37, 600, 27), "Vertical Strike Alternative");
			}
			if(isInfoShown)
			{
				GUI.skin.label.fontSize = 100*Screen.height/1080;
				GUI.Label(Common.RectRightUp(650, 70, 600, 100), Gettext.VS.Strings.T("Replay"));
				GUI.skin.label.fontSize = 50*Screen.height/1080;
				if(menuReplay.timeScaleSliderValue > 0.0f)
				{
					GUI.Label(Common.RectRightUp(650, 170, 600, 70), Gettext.VS.Strings.T("X ") + MenuReplay.GetTimeScaleValue(menuReplay.timeScaleSliderValue));
				}
				else
				{
					GUI.Label(Common.RectRightUp(650, 170, 600, 70), Gettext.VS.Strings.T("Pause"));
				}
				GUI.skin.label.fontSize = 30*Screen.height/1080;
				GUI.Label(Common.RectRightUp(650, 240, 600, 30), timeString);

				// Leaves the shared skin with black labels and white buttons for whatever draws
				// next.
				GUI.skin.label.normal.textColor =  Color.black;
				GUI.skin.button.normal.textColor = Color.white;
			}
		}

		base.OnGUI();
	}
}
