/*
 * Shows the arcade result screen over the mission. Awake finds the mission script that is still in
 * the scene, and Start builds the menu entries and starts ResultMessageBuffer, which reveals the
 * score text one character at a time while OnGUI draws it each frame. Each menu entry plays the
 * decision sound; every entry except TweetMethod then calls LoadScene, which fades out, removes
 * persistent objects and loads the chosen scene.
 */
using Gettext.VS;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ArcadeResultScript : MenuButtonListScript
{
  private ArcadeScriptBase script;

    	public GUISkin menuSkin;

    	public Font textFont;

    	public Color textColor;

    	public Font buttonFont;

    	public Color buttonColor;

    	public bool withRetryPoint;

    	public int continueIndex;

    	public int retryIndex;

    	public int restartIndex;

    	public int optionIndex;

    	public int exitIndex;

    	public OptionScript optionScript;

    	public string retryScene = string.Empty;

    	public string noBriefingRetryScene = string.Empty;

    	private string resultMessage = string.Empty;

    	public int guiDepthBg = 1;

    	private void Awake()
    	{
        		SystemManager.FadeOutBGM();
        		if (menuSkin == null) {
            			menuSkin = (Resources.Load("System/HUDSystem/Message") as GUISkin);
        		}
        		// This finds the mission's script because the result scene is added to the mission
        		// scene rather than replacing it.
        		script = Object.FindObjectOfType<ArcadeScriptBase>();
    	}

    	private void Start()
    	{
        		base.Start();
        		fadeInTime = 0f;
        		buttonPos = new Vector2(-300f, 100f);
        		buttonSize = 40;
        		buttonLength = 600;
        		initFocusIndex = -1;
        		focusIndex = -1;
        		is_activated = true;
        		is_shown = true;
        		guiDepthBg = 1;
        		guiDepthContent = 0;
        		keyWait = FieldScale;
        		// num is the index of the next entry; in shop trial mode the TweetMethod entry is
        		// left out, so the retry entry becomes entry 0 instead of 1.
        		int num = 0;
        		contents = new List<Common.Contents>();
        		if (!Common.isShopTrialMode) {
            			contents.Add(new Common.Contents());
            			contents[num].name = Gettext.VS.Strings.T("結果をつぶやく");
            			contents[num].explanation = Gettext.VS.Strings.T("結果をTwitterに投稿します") + "\n" + Gettext.VS.Strings.T("Webページが開くので注意してください ");
            			contents[num].focus_method = Common.NullMethod;
            			contents[num].execute_method = TweetMethod;
            			continueIndex = num;
            			num++;
        		}
        		contents.Add(new Common.Contents());
        		contents[num].name = Gettext.VS.Strings.T("リトライ");
        		contents[num].explanation = Gettext.VS.Strings.T("アーケードモードを最初からやり直します");
        		contents[num].focus_method = Common.NullMethod;
        		contents[num].execute_method = RetryMethod;
        		continueIndex = num;
        		num++;
        		contents.Add(new Common.Contents());
        		contents[num].name = Gettext.VS.Strings.T("ハンガー画面に戻る");
        		contents[num].explanation = Gettext.VS.Strings.T("ハンガー画面で武装を選択し直して再出撃します");
        		contents[num].focus_method = Common.NullMethod;
        		contents[num].execute_method = HangerMethod;
        		continueIndex = num;
        		num++;
        		contents.Add(new Common.Contents());
        		contents[num].name = Gettext.VS.Strings.T("タイトル画面に戻る");
        		contents[num].explanation = Gettext.VS.Strings.T("タイトル画面に戻ります");
        		contents[num].focus_method = Common.NullMethod;
        		contents[num].execute_method = ExitMethod;
        		continueIndex = num;
        		num++;
        		// Focus starts at the first entry, whichever one that is.
        		set_initFocusIndex(0);
        		// Exit and escape do nothing, so the screen can only be left through an entry.
        		exitMethod = Common.NullMethod;
        		escapeMethod = Common.NullMethod;
        		StartCoroutine(ResultMessageBuffer());
    	}

    	private void OnGUI()
    	{
        		GUI.skin = menuSkin;
        		// Dims the whole screen at 60 percent alpha behind the result box and menu.
        		GUI.color = Color.black * 0.6f;
        		GUI.Box(new Rect(0f, 0f, (float)Screen.width, (float)Screen.height), string.Empty);
        		if (is_shown) {
            			GUI.skin.label.font = textFont;
            			// Font sizes scale with screen height relative to 1080: at 720 pixels the
            			// label size is 20 and the button size is 23 after truncation.
            			GUI.skin.label.fontSize = (int)(30f * (float)Screen.height / 1080f);
            			GUI.skin.label.alignment = TextAnchor.UpperCenter;
            			GUI.skin.button.fontSize = (int)(35f * (float)Screen.height / 1080f);
            			GUI.skin.button.alignment = TextAnchor.MiddleCenter;
            			GUI.skin.label.fontStyle = FontStyle.Normal;
            			GUI.skin.label.normal.textColor = Color.white;
            			GUI.color = Color.white;
            			GUI.color = Color.black * FieldScale;
            			GUI.Box(Common.RectCenter(-250f, -200f, 500f, 230f), string.Empty);
            			GUI.color = Color.white;
            			GUI.Label(Common.RectCenter(-230f, -175f, 460f, 210f), resultMessage);
            			// Resets the label font so the base menu drawing does not use the result
            			// font.
            			GUI.skin.label.font = null;
        		}
        		base.OnGUI();
        		if (is_shown) {
            			Common.MenuUpdateExplanation();
        		}
    	}

    	private IEnumerator ResultMessageBuffer()
    	{
        		// clearTime is truncated to whole seconds, so 125.7 shows as 00:02:05.
        		System.TimeSpan time = new System.TimeSpan(0, 0, (int)ScriptFunction.clearTime);
        		int index = 0;
        		// RESULT is score minus cost, for example 5000 - 1200 = 3800.
        		string buffer = Gettext.VS.Strings.T("*** Result ***") + "\n" + Gettext.VS.Strings.T("SCORE - COST = RESULT") + "\n" + ScriptFunction.score + " - " + ScriptFunction.cost + " = " + (ScriptFunction.score - ScriptFunction.cost) + "\n" + Gettext.VS.Strings.T("CLEAR TIME  ") + time + "\n" + Gettext.VS.Strings.T("WAVES CLEARED ...... ") + script.waveCount;
        		// Typewriter reveal: each step shows the text before the current character and
        		// waits 0.02 s. It waits an extra 0.3 s at each line break and 0.08 s at each dot,
        		// so the dot leader before the wave count appears slowly.
        		while (buffer.Length > index) {
            			if (buffer[index] == '\n') {
                				yield return new WaitForSeconds(0.3f);
            			}
            			if (buffer[index] == '.') {
                				yield return new WaitForSeconds(0.08f);
            			}
            			resultMessage = buffer.Substring(0, index);
            			index++;
            			yield return new WaitForSeconds(0.02f);
        		}
        		// The loop never shows the last character, so the full text is set here together
        		// with the closing line.
        		resultMessage = buffer + "\n " + Gettext.VS.Strings.T("Congratulations !!");
    	}
 
    	private void TweetMethod()
    	{
        		SystemManager.PlayDecisionSE();
        		// Builds the post text from wave count, score, cost and result, URL-escapes it,
        		// and opens it in the browser.
        		string text = Gettext.VS.Strings.T("VSEアーケードモード Rev,a88") + ScriptFunction.CaptionWord + Gettext.VS.Strings.T("でWAVE") + "\"" + script.waveCount + "\"" + Gettext.VS.Strings.T("まで突破しました") + Gettext.VS.Strings.T(" SCORE:") + ScriptFunction.score + Gettext.VS.Strings.T(" COST:") + ScriptFunction.cost + Gettext.VS.Strings.T(" RESULT:") + (ScriptFunction.score - ScriptFunction.cost) + Gettext.VS.Strings.T(" #vsec #britenor https://britenor.jp/product/britenor/vsec");
        		Application.OpenURL(Gettext.VS.Strings.T("https://twitter.com/intent/tweet?text=") + WWW.EscapeURL(text));
    	}

    	private void RetryMethod()
    	{
        		SystemManager.PlayDecisionSE();
        		StartCoroutine(LoadScene(retryScene));
    	}

    	private void HangerMethod()
    	{
        		SystemManager.PlayDecisionSE();
        		StartCoroutine(LoadScene(noBriefingRetryScene));
    	}

    	private void ExitMethod()
    	{
        		SystemManager.PlayDecisionSE();
        		StartCoroutine(LoadScene("Title"));
    	}

    	/// <summary>
    	/// Waits 1.1 s so the 1 s fade has finished before objects are removed and the scene
    	/// changes.
    	/// </summary>
    	private IEnumerator LoadScene(string scene)
    	{
        		SystemManager.FadeOutBGM();
        		FadeOut(1f);
        		yield return StartCoroutine(Common.WaitTime(1.1f));
        		RemoveDontDestroyObject();
        		// Only a restart of the arcade mission resets mission mode and time scale and
        		// restarts replay recording for the next scene.
        		if (scene == "Arcade") {
            			ScriptFunction.missionMode = MissionMode.Mission;
            			Time.timeScale = 1f;
            			Common.replayManager.StopRecording();
            			Common.replayManager.StartRecording(ScriptFunction.NextSceneName);
        		}
        		Application.LoadLevel(scene);
    	}
}
