/*
 * Builds and runs the menu that ends a replay, with choices to go back to replay selection, go on
 * to the next mission, retry from a continue point, restart, return to mission select or the
 * title, or cancel. Start picks the entries from Common.replayManager.nextSceneName, the replay's
 * clearStatus, campaign mode and ScriptFunction.ContinuePointSceneName, records where each entry
 * landed in an index field, and chooses which entry gets focus first. Each choice hides this menu
 * and hands off to a replay manager load call. Cancel instead reopens the MenuReplay component on
 * the same object, which also supplies the skin, fonts and GUI depth.
 */
using UnityEngine;

public class MenuReplayClose : MenuButtonListScript
{
	public GUISkin	menuSkin;
	public Font	textFont;
	public Color	textColor;

	public Font	buttonFont;
	public Color	buttonColor;

	/// <summary>
	/// Found with GetComponent in Start, so MenuReplay must sit on the same GameObject; it supplies
	/// the styling and is reopened by ExitMethod.
	/// </summary>
	public MenuReplay	menuReplay;

	/// <summary>
	/// Positions of the entries within contents, set in Start as each entry is added; an entry that
	/// is not added leaves its field at the int default 0.
	/// </summary>
	public int	replayQuitIndex;
	public int	nextSceneIndex;
	public int	saveReplayIndex;
	public int	retryMissionIndex;
	public int	restartMissionIndex;
	public int	freeMissionIndex;
	public int	titleIndex;
	public int	exitIndex;

	/// <summary>
	/// Sets layout and state, then makes two passes over the same conditions: the first counts
	/// entries into i and the second appends them. For example, with an empty nextSceneName and a
	/// continue point, i goes 1, 2 (continue point), 3, 4, then 5 after the shared increment,
	/// matching retry, restart, mission select, title and cancel. base.Start runs last so it sees
	/// the finished contents and focus.
	/// </summary>
	void Start()
	{
		fadeInTime = 0.0f;
		buttonPos = new Vector2(-300, 150);
		buttonSize = 40;
		buttonLength = 600;
		
		// -1 means no entry has focus until set_initFocusIndex picks one below.
		initFocusIndex = -1;
		focusIndex = -1;
		
		is_activated = false;
		is_shown = false;
		
		guiDepthContent = 0;
		keyWait = Common.keyWaitDefaultTime;

		textColor = Color.white;

		buttonColor = Color.white;
		
		int i = 1;
		if(Common.replayManager.nextSceneName == "ReplayViewer")
		{
			i++;
		}
		else if(Common.replayManager.nextSceneName == string.Empty)
		{
			if(ScriptFunction.ContinuePointSceneName != string.Empty)
			{
				i++;
			}
			i++;
			i++;
		}
		else
		{
			if(Common.replayManager.replayData.clearStatus)
			{
				i++;
			}
			if(ScriptFunction.ContinuePointSceneName != string.Empty)
			{
				i++;
			}
			i++;
		}
		i++;
		// i only sets the list's starting capacity; entries are appended with Add, so the list
		// ends up holding exactly what the second pass adds.
		contents = new System.Collections.Generic.List<Common.Contents>(i);
		int	j = 0;
		// A replay opened from the replay viewer offers only the return to replay selection, plus
		// title and cancel.
		if(Common.replayManager.nextSceneName == "ReplayViewer")
		{
			contents.Add(new Common.Contents());
			contents[j].name = Gettext.VS.Strings.T("リプレイデータ選択に戻る");
			contents[j].explanation = Gettext.VS.Strings.T("リプレイを終了し、リプレイデータ選択に戻ります");
			contents[j].focus_method = BackMethod;
			contents[j].execute_method = ReplaySelectMethod;
			replayQuitIndex = j;
			j++;
		}
		else
		{
			// The next mission entry needs a non-empty next scene, campaign mode and a cleared
			// replay, all three at once.
			if((Common.replayManager.nextSceneName != string.Empty) && ScriptFunction.IsCampaignMode && Common.replayManager.replayData.clearStatus)
			{
				contents.Add(new Common.Contents());
				contents[j].name = Gettext.VS.Strings.T("次のミッションへ進む");
				contents[j].explanation = Gettext.VS.Strings.T("リプレイを終了し、次のミッションをプレイします");
				contents[j].focus_method = BackMethod;
				contents[j].execute_method = NextMissionMethod;
				nextSceneIndex = j;
				j++;
			}
	
			if(ScriptFunction.ContinuePointSceneName != string.Empty)
			{
				contents.Add(new Common.Contents());
				contents[j].name = Gettext.VS.Strings.T("ミッションのリトライ");
				contents[j].explanation = Gettext.VS.Strings.T("リプレイを終了し、ミッションの途中からもう一度プレイします");
				contents[j].focus_method = BackMethod;
				contents[j].execute_method = RetryMissionMethod;
				retryMissionIndex = j;
				j++;
			}
	
			contents.Add(new Common.Contents());
			contents[j].name = Gettext.VS.Strings.T("ミッションのリスタート");
			contents[j].explanation = Gettext.VS.Strings.T("リプレイを終了し、ミッションの頭からもう一度プレイします");
			contents[j].focus_method = BackMethod;
			contents[j].execute_method = RestartMissionMethod;
			restartMissionIndex = j;
			j++;
	
			// Mission select is offered only when there is no next scene or the next scene is
			// FreeMission.
			if((Common.replayManager.nextSceneName == string.Empty) || (Common.replayManager.nextSceneName == "FreeMission"))
			{
				contents.Add(new Common.Contents());
				contents[j].name = Gettext.VS.Strings.T("ミッション選択に戻る");
				contents[j].explanation = Gettext.VS.Strings.T("リプレイを終了し、ミッション選択画面に戻ります");
				contents[j].focus_method = BackMethod;
				contents[j].execute_method = MissionSelectMethod;
				freeMissionIndex = j;
				j++;
			}
		}

		// Title and cancel are added in every case, with cancel last and given a margine of 20.
		contents.Add(new Common.Contents());
		contents[j].name = Gettext.VS.Strings.T("タイトルに戻る");
		contents[j].explanation = Gettext.VS.Strings.T("リプレイを終了し、タイトル画面に戻ります");
		contents[j].focus_method = BackMethod;
		contents[j].execute_method = TitleMethod;
		titleIndex = j;
		j++;

		contents.Add(new Common.Contents());
		contents[j].name = Gettext.VS.Strings.T("キャンセル");
		contents[j].explanation = Gettext.VS.Strings.T("戻ります");
		contents[j].focus_method = BackMethod;
		contents[j].execute_method = ExitMethod;
		contents[j].margine = 20;
		exitIndex = j;
		j++;

		set_initFocusIndex(replayQuitIndex);
		// Focus priority: next mission when the replay is cleared and has a next scene other than
		// FreeMission; otherwise mission select when cleared; otherwise retry when a continue
		// point exists; otherwise restart. Deactivate repeats this same choice.
		if((Common.replayManager.nextSceneName != string.Empty) && (Common.replayManager.nextSceneName != "FreeMission") && Common.replayManager.replayData.clearStatus)
		{
			set_initFocusIndex(nextSceneIndex);
		}
		else if(Common.replayManager.replayData.clearStatus)
		{
			set_initFocusIndex(freeMissionIndex);
		}
		else if(ScriptFunction.ContinuePointSceneName != string.Empty)
		{
			set_initFocusIndex(retryMissionIndex);
		}
		else
		{
			set_initFocusIndex(restartMissionIndex);
		}

		// Both the exit action and the escape key go to ExitMethod, which plays the cancel sound
		// and reopens MenuReplay.
		exitMethod = ExitMethod;
		escapeMethod = ExitMethod;
		
		// Takes references from MenuReplay, so both menus work on one GUISkin object and draw at
		// the same GUI depth.
		menuReplay = GetComponent<MenuReplay>();
		menuSkin = menuReplay.menuSkin;
		guiDepthContent = menuReplay.guiDepthContent;
		textFont = menuReplay.textFont;
		buttonFont = menuReplay.buttonFont;

		base.Start();
	}

	/// <summary>
	/// Hides the base OnGUI and calls it at the end, so the style changes made here are in place
	/// when the base draws. Color.black * 0.6f scales alpha as well, giving black at 0.6 alpha over
	/// the whole screen.
	/// </summary>
	new void OnGUI()
	{
		if (is_shown)
		{
			GUI.skin = menuSkin;
			GUI.color = Color.black * 0.6f;
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), System.String.Empty);

			// GUI.skin is the menuSkin object itself, so these style changes stay in the skin
			// shared with MenuReplay and MenuReplayInfo until something sets them again.
			GUI.skin = menuSkin;
			GUI.skin.label.normal.textColor = textColor;

			GUI.skin.button.normal.textColor = buttonColor;
			GUI.skin.button.hover.textColor = buttonColor;
			GUI.skin.button.active.textColor = buttonColor;
			GUI.skin.button.focused.textColor = buttonColor;

			GUI.skin.label.font = textFont;
			GUI.skin.button.font = buttonFont;

			GUI.skin.button.alignment = TextAnchor.MiddleCenter;

			GUI.skin.label.normal.textColor = Color.white;

			GUI.color = Color.white;
		}

		base.OnGUI();
	}
	
	/// <summary>
	/// Resets the initial focus with the same priority as Start before the base deactivation, so
	/// the next time the menu opens it starts on the suggested entry again.
	/// </summary>
	void Deactivate()
	{
		if((Common.replayManager.nextSceneName != string.Empty) && (Common.replayManager.nextSceneName != "FreeMission") && Common.replayManager.replayData.clearStatus)
		{
			set_initFocusIndex(nextSceneIndex);
		}
		else if(Common.replayManager.replayData.clearStatus)
		{
			set_initFocusIndex(freeMissionIndex);
		}
		else if(ScriptFunction.ContinuePointSceneName != string.Empty)
		{
			set_initFocusIndex(retryMissionIndex);
		}
		else
		{
			set_initFocusIndex(restartMissionIndex);
		}

		base.Deactivate();
	}

	/// <summary>
	/// Each action method runs in one order: decision sound, deactivate, hide, set MenuReplay's
	/// time scale slider to 10, then ask the replay manager to load the target scene.
	/// </summary>
	void	ReplaySelectMethod()
	{
		SystemManager.PlayDecisionSE();
		Deactivate();
		Hide();
		menuReplay.timeScaleSliderValue = 10.0f;
		Common.replayManager.CallLoadReplaySelect();
	}

	void	NextMissionMethod()
	{
		SystemManager.PlayDecisionSE();
		Deactivate();
		Hide();
		menuReplay.timeScaleSliderValue = 10.0f;
		Common.replayManager.CallLoadNextMission();
	}

	void	MissionSelectMethod()
	{
		SystemManager.PlayDecisionSE();
		Deactivate();
		Hide();
		menuReplay.timeScaleSliderValue = 10.0f;
		Common.replayManager.CallLoadFreeMission();
	}

	void	RetryMissionMethod()
	{
		SystemManager.PlayDecisionSE();
		Deactivate();
		Hide();
		menuReplay.timeScaleSliderValue = 10.0f;
		Common.replayManager.CallLoadRetryMission();
	}

	void	RestartMissionMethod()
	{
		SystemManager.PlayDecisionSE();
		Deactivate();
		Hide();
		menuReplay.timeScaleSliderValue = 10.0f;
		Common.replayManager.CallLoadRestartMission();
	}

	void	TitleMethod()
	{
		SystemManager.PlayDecisionSE();
		Deactivate();
		Hide();
		menuReplay.timeScaleSliderValue = 10.0f;
		Common.replayManager.CallLoadTitle();
	}

	/// <summary>
	/// MenuReplay is reactivated and shown only when its isTemporalHide flag is false; its keyWait
	/// is reset to the default either way.
	/// </summary>
	public void	ExitMethod()
	{
		SystemManager.PlayCancelSE();
		Deactivate();
		Hide();
		if(!menuReplay.isTemporalHide)
		{
			menuReplay.Activate();
			menuReplay.Show();
		}
		menuReplay.keyWait = Common.keyWaitDefaultTime;
	}
}
