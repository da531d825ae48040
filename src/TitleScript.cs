/*
 * Runs the title menu. Awake loads the menu skin from Resources and logs the joystick names. Start
 * fills four entries (arcade, achievements, options and quit) and then fades in. OnGUI styles the
 * skin, picks a button layout from the aspect ratio, lets the base class draw, and then updates
 * the explanation. Each scene handler hides and deactivates the menu, plays the decision sound and
 * loads a scene, while quit ends the application instead.
 */
using UnityEngine;

public class TitleScript : MenuButtonListScript {
	
	public Texture menuImage;
	public AudioClip menuBGM;
	public GUISkin menuSkin;
	public Font textFont;
	public Color textColor;
	public Font buttonFont;
	public Color buttonColor;
	
	public int selectedCampaignNumber = 0;
	
	
	public int guiDepthBg = 1;

	void Awake(){
		print("title");
		// Replaces any skin assigned in the inspector, because Awake runs before Start and OnGUI.
		menuSkin = Resources.Load("Frame/Title/Option/Scene/MenuGUI") as GUISkin;
		print("Numbers of joysticks = " + Input.GetJoystickNames().Length);
		for(int i=0 ; i<Input.GetJoystickNames().Length ;i++)
		{
			print("Joystick " + i + "Name = " + Input.GetJoystickNames()[i]);
		}
	}
	
	void Start () {
		
		// These are set before base.Start so that its code runs with them already in place.
		fadeInTime = 0.2f;
		is_activated = true;
		is_shown = true;
		
		base.Start();
		
		if(menuBGM != null)SystemManager.PlayBGM(menuBGM);

		contents = new System.Collections.Generic.List<Common.Contents>();
		
		int i=0;

		contents.Add(new Common.Contents());
		contents[i].name = Gettext.VS.Strings.T("アーケードモード");
		contents[i].explanation =Gettext.VS.Strings.T("どれだけ多くの敵を倒せるかを競うモードです");
		// margine grows by 30 per entry, giving 0, 30, 60 and 90.
		contents[i].margine = 30*i;
		contents[i].focus_method = ForwardMethod;
		contents[i].execute_method = ArcadeMethod;
		i++;
		contents.Add(new Common.Contents());
		contents[i].name = Gettext.VS.Strings.T("実績集");
		contents[i].explanation = Gettext.VS.Strings.T("実績リストを閲覧します");
		contents[i].margine = 30*i;
		contents[i].focus_method = ForwardMethod;
		contents[i].execute_method = SteamAchievementMethod;
		i++;
		contents.Add(new Common.Contents());
		contents[i].name = Gettext.VS.Strings.T("オプションズ");
		contents[i].explanation = Gettext.VS.Strings.T("各種設定を変更します");
		contents[i].margine = 30*i;
		contents[i].focus_method = ForwardMethod;
		contents[i].execute_method = OptionMethod;
		i++;
		contents.Add(new Common.Contents());
		contents[i].name = Gettext.VS.Strings.T("ゲーム終了");
		contents[i].explanation = Gettext.VS.Strings.T("ゲームを終了します");
		contents[i].margine = 30*i;
		// Focusing quit calls NullMethod instead of the ForwardMethod the other entries use.
		contents[i].focus_method = NullMethod;
		contents[i].execute_method = ExitMethod;

		
		set_initFocusIndex(0);
		
		
		// Exit and escape both map to NullMethod, so those inputs leave the title menu as it is.
		exitMethod = NullMethod;
		escapeMethod = NullMethod;
		
		FadeIn(0);
	}

	void OnGUI(){
		if(is_shown){
			GUI.color = Color.white-Color.black*Mathf.Clamp01((fadeInTime-Time.timeSinceLevelLoad)/fadeInTime);
			GUI.skin = menuSkin;
			GUI.depth = guiDepthBg;
			if(menuImage != null)GUI.DrawTexture(Common.RectCenter(-960,-540,1920,1080),menuImage);
			GUI.skin.label.font = textFont;
			GUI.skin.label.normal.textColor = textColor;
			GUI.skin.button.font = buttonFont;
			
			GUI.skin.button.alignment = TextAnchor.MiddleCenter;
			
			GUI.skin.button.normal.textColor = buttonColor-Color.black*0.6f;
			GUI.skin.button.hover.textColor = buttonColor;
			GUI.skin.button.active.textColor = buttonColor-Color.black*0.3f;
			GUI.skin.button.focused.textColor = buttonColor;
			
			
			// A screen wider than 16:9, such as 21:9 at about 2.33, gets centered buttons. 16:9
			// itself or narrower, such as 16:10 at 1.6, gets left-aligned buttons at a different
			// offset.
			if(((float)Screen.width/Screen.height) > 16.0f/9.0f){
				buttonAlign = MenuButtonAlignEnum.Center;
				buttonPos = new Vector2(-870,0);
			}else{
				buttonAlign = MenuButtonAlignEnum.Left;
				buttonPos = new Vector2(+100,+600);
			}
		}
		
		base.OnGUI();

		if(is_shown){
			Common.MenuUpdateExplanation();
		}
	}
	
	
	void TrialMethod() {
		
		// Every scene handler follows the same order: close sub menus, deactivate, hide, play the
		// sound, then load.
		CloseAllSubMenu();
		Deactivate();
		Hide();
		print("[Option] Pressed");
		SystemManager.PlayDecisionSE();
		Application.LoadLevel("M01_briefing");
	}

	void ArcadeMethod() {
		
		CloseAllSubMenu();
		Deactivate();
		Hide();
		print("[Option] Pressed");
		SystemManager.PlayDecisionSE();
		// The difficulty is set before the load so the arcade briefing scene starts with index 2.
		ScriptFunction.SetDifficulty(2);	//アーケードモードは"HARD"固定
		Application.LoadLevel("Arcade_briefing");
	}

	void CampaignMethod(){
		
		CloseAllSubMenu();
		Deactivate();
		Hide();
		print("[Campaign] Pressed");
		SystemManager.PlayDecisionSE();
		Application.LoadLevel("Campaign");
	}
	
	void FreeMissionMethod() {
		
		CloseAllSubMenu();
		Deactivate();
		Hide();
		print("[FreeMission] Pressed");
		SystemManager.PlayDecisionSE();
		Application.LoadLevel("FreeMission");
	}
	
	void RecordMethod() {
		CloseAllSubMenu();
		Deactivate();
		Hide();
		print("[Recoed] Pressed");
		SystemManager.PlayDecisionSE();
		Application.LoadLevel("ReplayViewer");
	}

	void SteamAchievementMethod() {

		CloseAllSubMenu();
		Deactivate();
		Hide();
		print("[SteamAchievement] Pressed");
		SystemManager.PlayDecisionSE();
		Application.LoadLevel("SteamAchievement");
	}
	
	void OptionMethod() {
		
		CloseAllSubMenu();
		Deactivate();
		Hide();
		print("[Option] Pressed");
		SystemManager.PlayDecisionSE();
		Application.LoadLevel("Option");
	}
	
	void ExitMethod() {
		print("[Exit] Pressed");
		// Application.Quit has no effect inside the Unity editor.
		Application.Quit();
	}

	/// <summary>
	/// Has an empty body, yet each scene handler calls it first.
	/// </summary>
	void CloseAllSubMenu(){
	}
}
