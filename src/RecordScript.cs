/*
 * Builds the four-entry records menu on top of MenuButtonListScript. Start sets the layout and
 * focus fields and fills the contents list with names, explanations and focus and execute
 * delegates. It then routes exit and escape to ExitMethod. OnGUI styles the skin and background
 * before the base drawing runs, then calls Common.MenuUpdateExplanation.
 */
using UnityEngine;

public class RecordScript : MenuButtonListScript {
	
	public Texture menuImage;
	public AudioClip menuBGM;
	public GUISkin menuSkin;
	public Font textFont;
	public Color textColor;
	public Font buttonFont;
	public Color buttonColor;
	
	public int guiDepthBg = 1;
	
	void Start () {
		
		// The base Start runs first, so the values assigned below take effect after it.
		base.Start();

		if(menuBGM != null)SystemManager.PlayBGM(menuBGM);
		fadeInTime = 0.0f;
		buttonPos = new Vector2(-650,-350);
		buttonSize = 50;
		buttonLength = 450;
		initFocusIndex = -1;
		focusIndex = -1;
		is_activated = true;
		is_shown = true;

		// Replaces any inspector value of guiDepthBg with 1.
		guiDepthBg = 1;
		guiDepthContent =2;
		keyWait = FieldScale;
		
		contents = new System.Collections.Generic.List<Common.Contents>(4);
		
		int i=0;
		contents.Add(new Common.Contents());
		contents[i].name = " "+Gettext.VS.Strings.T("戦績");
		contents[i].explanation = Gettext.VS.Strings.T("戦績を閲覧します");
		contents[i].focus_method = BackMethod;
		contents[i].execute_method = ResultsMethod;
		i++;
		contents.Add(new Common.Contents());
		contents[i].name = " "+Gettext.VS.Strings.T("リプレイ");
		contents[i].explanation = Gettext.VS.Strings.T("保存したリプレイを閲覧します");
		contents[i].focus_method = BackMethod;
		contents[i].execute_method = ReplayMethod;
		i++;
		contents.Add(new Common.Contents());
		contents[i].name = " "+Gettext.VS.Strings.T("解除した実績");
		contents[i].explanation = Gettext.VS.Strings.T("解除した実績を閲覧します");
		contents[i].focus_method = BackMethod;
		contents[i].execute_method = HonorMethod;
		i++;
		contents.Add(new Common.Contents());
		contents[i].name = " "+Gettext.VS.Strings.T("タイトルに戻る");
		contents[i].explanation = Gettext.VS.Strings.T("タイトル画面に戻ります");
		contents[i].focus_method = BackMethod;
		contents[i].execute_method = ExitMethod;
		// Only the return-to-title entry gets a margine value.
		contents[i].margine = 50;
		i++;
		
		set_initFocusIndex(0);
		
		
		exitMethod = ExitMethod;
		escapeMethod = ExitMethod;
	}

	void OnGUI() {
		if(is_shown){
			// Subtracting black scales only the alpha. For example, with fadeInTime 0.5 and 0.25 s
			// elapsed, the factor is 0.5 and the alpha is 0.5. Once the elapsed time passes
			// fadeInTime, the alpha stays at 1.
			GUI.color = Color.white-Color.black*Mathf.Clamp01((fadeInTime-Time.timeSinceLevelLoad)/fadeInTime);
			GUI.skin=menuSkin;
			GUI.depth = guiDepthBg;
			if(menuImage != null)GUI.DrawTexture(Common.RectCenter(-960,-540,1920,1080),menuImage);
			// Subtracting black times k keeps the hue and lowers the alpha by k. Labels lose 0.2;
			// buttons lose 0.7 when normal and 0.5 when active, and keep full color on hover and
			// focus.
			GUI.skin.label.normal.textColor = textColor-Color.black*0.2f;
			GUI.skin.label.font = textFont;
			GUI.skin.button.normal.textColor = buttonColor-Color.black*0.7f;
			GUI.skin.button.hover.textColor = buttonColor;
			GUI.skin.button.active.textColor = buttonColor-Color.black*0.5f;
			GUI.skin.button.focused.textColor = buttonColor;
			GUI.skin.button.font = buttonFont;
			GUI.skin.button.alignment= TextAnchor.MiddleLeft;
		}
		
		// The skin changes must come before base.OnGUI so that the base drawing uses these styles.
		base.OnGUI();

		if(is_shown){
			Common.MenuUpdateExplanation();
		}
	}
	
	/// <summary>
	/// Results and Honor only play the decision sound and load no scene.
	/// </summary>
	void ResultsMethod() {
		SystemManager.PlayDecisionSE();
	}

	void ReplayMethod(){
		SystemManager.PlayDecisionSE();
		Application.LoadLevel("ReplayViewer");
	}

	void HonorMethod() {
		
		SystemManager.PlayDecisionSE();
	}

	/// <summary>
	/// Saves before leaving for the Title scene.
	/// </summary>
	void ExitMethod() {
		SaveLoad.Save();
		SystemManager.PlayCancelSE();
		Application.LoadLevel("Title");
	}

}
