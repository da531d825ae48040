/*
 * Shows the arcade briefing screen: a background, a rules text and three buttons to start the
 * anti-air mode, start the anti-ship mode or return to the title. The buttons come from the
 * contents list built in Start and are drawn by the base menu class. Choosing a mode sets the
 * caption and disables this component, which ArcadeBriefingScript watches as its signal to load
 * the next scene.
 */
using Gettext.VS;
using UnityEngine;

/// <summary>
/// Arcadeメニュー
/// </summary>
public class ArcadeBriefingMenu : MenuButtonListScript {
	public Texture backGround;
	private string message;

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

	public OptionScript optionScript;
	

	/// <summary>
	/// Awake runs before Start, so the fallback skin is in place before any OnGUI call.
	/// </summary>
	private void Awake(){
		//default
		if(menuSkin == null){
			menuSkin = Resources.Load("System/HUDSystem/Message") as GUISkin;
		}	
		
	}
	// Use this for initialization
	private void Start () {
		base.Start();
		//Usual setting
		fadeInTime = 0.0f;
		buttonPos = new Vector2(-300f, 250f);
		buttonSize = 40;

		buttonLength = 600;
		initFocusIndex = -1;
		focusIndex = -1;
		is_activated = true;
		is_shown = true;
		guiDepthBg = 1;
		guiDepthContent = 0;
		keyWait = FieldScale;

		int i = 0;

		contents = new System.Collections.Generic.List<Common.Contents>();
		contents.Add(new Common.Contents());
		contents[i].name = Strings.T("アーケードモード[対空] 開始");
		contents[i].explanation = Strings.T("アーケードモード[対空]を開始します");
		// The two delegates form one multicast delegate, invoked BackMethod first, then
		// ForwardMethod.
		contents[i].focus_method = BackMethod;
		contents[i].focus_method += ForwardMethod;
		contents[i].execute_method = StartMethod;
		continueIndex = i;
		i += 1;

		contents.Add(new Common.Contents());
		contents[i].name = Strings.T("アーケードモード[対艦]開始");
		contents[i].explanation = Strings.T("アーケードモード[対艦]を開始します");
		contents[i].focus_method = BackMethod;
		contents[i].focus_method += ForwardMethod;
		contents[i].execute_method = StartSeaMethod;
		continueIndex = i;
		i += 1;
		

		contents.Add(new Common.Contents());
		contents[i].name = Strings.T("タイトル画面に戻る");
		contents[i].explanation = Strings.T("タイトル画面に戻ります");
		contents[i].focus_method = BackMethod;
		contents[i].focus_method += ForwardMethod;
		contents[i].execute_method = ExitMethod;
		continueIndex = i;
		i += 1;
		

		// Focus starts on the first entry once the list exists.
		initFocusIndex = 0;
		

		// exitMethod and escapeMethod both lead back to the title screen.
		exitMethod = ExitMethod;
		escapeMethod = ExitMethod;
		message = Strings.T("・WAVE1から始まる敵編隊を撃墜し続けてください") + "\n"
			+ Strings.T("・殲滅すると次のWAVEが出現します") + "\n"
			+ Strings.T("・WAVEは無限に続きます") + "\n"
				+ Strings.T("・TGT機のWAVEをクリアすると武装と装甲の一部が回復します") + "\n"
			+ Strings.T("・少しでも多くのWAVEを突破してください");
	}

	private void OnGUI () {
		GUI.skin = menuSkin;
		GUI.color = Color.white; 
	
			GUI.DrawTexture(Common.RectCenter(-960, -540, 1920, 1080), backGround);

		//Text
		if(is_shown){
			GUI.skin.label.font = textFont;
			// Sizes scale with screen height against 1080; at 720 pixels high, labels are 20 and
			// buttons 23.
			GUI.skin.label.fontSize = (int)(30f*Screen.height/1080f);
			GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			GUI.skin.button.fontSize = (int)(35f*Screen.height/1080f);
			GUI.skin.button.alignment = TextAnchor.MiddleCenter;
			GUI.skin.label.fontStyle = FontStyle.Normal;
			GUI.skin.label.normal.textColor = Color.white;
			GUI.color = Color.white; 

			GUI.Label(Common.RectCenter(-450, -250, 1050, 400), message);
	
		}
		
		// Base buttons are drawn after the label, then the focused entry's explanation is updated.
		base.OnGUI ();
		if(is_shown){
			Common.MenuUpdateExplanation();
		}
		
	}

	/// <summary>
	/// Leaves nextSceneName on ArcadeBriefingScript as already set; disabling this component ends
	/// the wait loop there.
	/// </summary>
	private void StartMethod(){
		ScriptFunction.CaptionWord = Strings.T("[対空]");
		SystemManager.PlayDecisionSE();
		enabled = false;
	}

	private void StartSeaMethod(){
		// Set before disabling, so the scene load reads the new name.
		GetComponent<ArcadeBriefingScript>().nextSceneName = "ArcadeAll";
		ScriptFunction.CaptionWord = Strings.T("[対艦]");
		SystemManager.PlayDecisionSE();
		enabled = false;
	}

	//タイトル画面に戻る
	private void ExitMethod(){
	 	SystemManager.PlayCancelSE();
		ScriptFunction script = GetComponent<ScriptFunction> ();
		script.ExitToTitle();
	}
}
