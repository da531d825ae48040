/*
 * Builds and runs an in-game pause menu on top of the MenuButtonListScript base. Start calls
 * base.Start, then overrides its layout and focus fields and fills contents with four or five
 * entries. Each entry pairs a localized label and explanation with an execute action. OnGUI dims
 * the whole screen, styles the shared skin, and then lets the base class draw the list. Each
 * action deactivates the menu and passes control to the ScriptFunction component on the same
 * GameObject or to a newly added OptionScript.
 */
using UnityEngine;
using System;

public class MenuPause : MenuButtonListScript
{
    public GUISkin menuSkin;
	public Font textFont;
	public Color textColor;

	public Font buttonFont;
	public Color buttonColor;
    
	public int guiDepthBg = 1;
	public bool withRetryPoint;

	public int continueIndex;
	public int retryIndex;
	public int restartIndex;
	public int optionIndex;
	public int exitIndex;


    void Awake()
    {
		// メニューで使うスキンの準備
        if (menuSkin == null)
        {
            // Only reached when no skin was assigned in the Inspector; the cast gives null if the
            // resource is missing or is not a GUISkin.
            menuSkin = Resources.Load("System/HUDSystem/Message") as GUISkin;
        }
    }

	void Start ()
	{
		// The base Start runs first so that the assignments below override whatever it sets up.
		base.Start();
		fadeInTime = 0;
		
		int right_padding = 200;
		// With right_padding at 200 this gives x = -150 - 100 = -250 and a length of 300 + 200 =
		// 500, so the buttons widen by 200 and their origin shifts left by half of that.
		buttonPos = new Vector2(-150 - right_padding/2, -150);
		buttonSize = 40;
		buttonLength = 300 + right_padding;
		// Nothing is focused yet; set_initFocusIndex(0) is called only after all entries exist.
		initFocusIndex = -1;
		focusIndex = -1;
		is_activated = true;
        is_shown = true;
		guiDepthBg = 1;
		guiDepthContent = 0;
		
		keyWait = FieldScale;
		
		// The retry entry is offered only when ScriptFunction has a continue point scene name
		// recorded.
		if(ScriptFunction.ContinuePointSceneName == String.Empty) {
			withRetryPoint = false;
		} else {
			withRetryPoint = true;
		}
		
		if(withRetryPoint == true) {
			// The capacity matches the number of entries added below.
			contents = new System.Collections.Generic.List<Common.Contents>(5);
		} else {
			contents = new System.Collections.Generic.List<Common.Contents>(4);
		}
		
		int i = 0;
		contents.Add (new Common.Contents());
		contents[i].name = Gettext.VS.Strings.T("ミッション再開");
		contents[i].explanation = Gettext.VS.Strings.T("一時停止を終了し、このままミッションを再開します");
		contents[i].focus_method = new System.Action(Common.NullMethod);
		contents[i].execute_method = new System.Action(ContinueMethod);
		// Post-increment stores this entry's position and then advances i, so each index field
		// matches where its entry sits in contents.
		continueIndex = i++;
		
		contents.Add (new Common.Contents());
		contents[i].name = Gettext.VS.Strings.T("オプションズ");
		contents[i].explanation = Gettext.VS.Strings.T("ゲームの設定を行います");
		contents[i].focus_method = new System.Action(Common.NullMethod);
		contents[i].execute_method = new System.Action(OptionMethod);
		
		optionIndex = i++;

		// Resulting order: continue 0 and options 1, then retry 2, restart 3 and exit 4 with a
		// retry point, or restart 2 and exit 3 without one, in which case retryIndex is not
		// assigned.
		if(withRetryPoint == true) {		
			contents.Add (new Common.Contents());
			contents[i].name = Gettext.VS.Strings.T("リトライ");
			contents[i].explanation = Gettext.VS.Strings.T("ミッションを途中からやり直します");
			contents[i].focus_method = new System.Action(Common.NullMethod);
			contents[i].execute_method = new System.Action(RetryMethod);
			retryIndex = i++;
		
		}
			
		contents.Add (new Common.Contents());
		contents[i].name = Gettext.VS.Strings.T("リスタート");
		contents[i].explanation = Gettext.VS.Strings.T("ミッションを最初からやり直します");
		contents[i].focus_method = new System.Action(Common.NullMethod);
		contents[i].execute_method = new System.Action(RestartMethod);
		
		restartIndex = i++;
			
		contents.Add (new Common.Contents());
		contents[i].name = Gettext.VS.Strings.T("タイトルに戻る");
		contents[i].explanation = Gettext.VS.Strings.T("タイトル画面に戻ります");
		contents[i].focus_method = new System.Action(Common.NullMethod);
		contents[i].execute_method = new System.Action(ExitMethod);
		
		exitIndex = i++;
		
		set_initFocusIndex(0);

		// The base class's exit action resumes play through the same path as the first entry,
		// while escape does nothing.
		exitMethod = new System.Action(ContinueMethod);
		escapeMethod = new System.Action(Common.NullMethod);
	}

	void OnGUI()
	{

		
		GUI.skin = menuSkin;
		// This overlay is drawn before the is_shown check, so the 60% black box covers the screen
		// on every GUI pass, even while the list is hidden.
		GUI.color = Color.black * 0.6f;
		GUI.Box(new Rect(0,0,Screen.width, Screen.height), "");
		
		if(is_shown) {
			// These settings are written onto menuSkin itself, so they remain for anything else
			// that draws with the same skin.
			GUI.skin.label.font = textFont;
			// The size scales from 35 at a height of 1080: at 720 it is 35 * 720 / 1080 = 23.3,
			// truncated to 23.
			GUI.skin.label.fontSize = (int)(35f * Screen.height/1080f);
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			GUI.skin.button.alignment = TextAnchor.MiddleCenter;
			GUI.skin.label.fontStyle = FontStyle.Normal;
			GUI.skin.label.normal.textColor = Color.white;
			// This clears the overlay tint so the base list is drawn in full color.
			GUI.color = Color.white;
		}

		base.OnGUI();
		
		if(is_shown) {
			Common.MenuUpdateExplanation();
		}
	}


	/// <summary>
	/// Plays the cancel sound rather than the decision sound and then calls Restart on
	/// ScriptFunction; a ScriptFunction component must be on this GameObject or the call throws.
	/// </summary>
	void  ContinueMethod ()
	{
        SystemManager.PlayCancelSE();
		Deactivate();
		Hide();
		ScriptFunction SF = gameObject.GetComponent<ScriptFunction>();
		SF.Restart();
	}


	/// <summary>
	/// Calls Continue on ScriptFunction; it is reachable only through the retry entry, which exists
	/// only when a continue point is recorded.
	/// </summary>
	void  RetryMethod ()
	{
        SystemManager.PlayDecisionSE();
		Deactivate();
		Hide();
		ScriptFunction SF = gameObject.GetComponent<ScriptFunction>();
		SF.Continue();
	}


	void  RestartMethod ()
	{
        SystemManager.PlayDecisionSE();
		Deactivate();
		Hide();
		
		ScriptFunction SF = gameObject.GetComponent<ScriptFunction>();
		SF.Retry();
	}

	public OptionScript optionScript;
	void OptionMethod()
	{
        SystemManager.PlayDecisionSE();
		Deactivate();
		Hide();
		ScriptFunction.isPauseStateLocked = true;
		// A new OptionScript component is added on each selection, and optionScript keeps only the
		// most recent one.
		optionScript = gameObject.AddComponent<OptionScript>();
		optionScript.Activate();
		optionScript.Show();
	}

	/// <summary>
	/// Unlike the other actions, this one does not call Hide, and it assigns menuSkin to GUI.skin
	/// before calling ExitToTitle.
	/// </summary>
	void  ExitMethod ()
	{
        SystemManager.PlayDecisionSE();
		Deactivate();
		ScriptFunction SF = gameObject.GetComponent<ScriptFunction>();
		
		GUI.skin = menuSkin;
		SF.ExitToTitle();
		
	
	}

	

	
}
