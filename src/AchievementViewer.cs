/*
 * Shows a scrolling list of achievements taken from an AchievementManager, one row per achievement
 * with its unlock status, followed by notice rows and a row that returns to the Title scene. Start
 * refreshes the manager, builds the rows with ContentsSettings and routes both exit and escape to
 * ExitMethod. Each frame OnGUI calls PreSettingOnGUI, which draws the background, styles the skin,
 * lays out the scroll view and handles keys, clicks and hover focus. The scroll offset and
 * headIndex, the first visible row, are kept in step so the view snaps to whole rows. The reset
 * and unlock-all methods rebuild the rows after changing Steam stats.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AchievementViewer : MenuButtonListWithScrollScript
{

	//
	// メニュー画像
	//
	public Texture menuImage ;
	public AudioClip menuBGM ;
	
	
	//
	// GUI Skins
	//
	public GUISkin menuSkin ;
	public Font    textFont ;
	public Color   textColor  = Color.white ;
	public Font    buttonFont ;
	public Color   buttonColor = Color.white ;

	//
	// 改良
	//
	protected AchievementManager achivementManager;
	/// <summary>
	/// When true, ContentsSettings lists every achievement; when false, only unlocked ones get
	/// rows.
	/// </summary>
	public bool displayAllAchivements ;
	/// <summary>
	/// Arms the two-step reset in DeleteAchievemetStatAllMethod and flips on every call that passes
	/// its IsReady check.
	/// </summary>
	bool deleteReady = false;

	// GUI Depth
	public int guiDepthBg = 1;

	//
	// 初期化
	//
	protected void Start()
	{
		Debug.Log("AchivementViewer.Start()");
		// Loading from Resources replaces any skin set in the inspector; if the load yields no
		// GUISkin the field becomes null and PreSettingOnGUI keeps the current GUI.skin.
		menuSkin     = Resources.Load("Frame/Title/Option/Scene/MenuGUI") as GUISkin ;

		achivementManager = AchievementManager.Instance;
		// With no manager, Start returns before the flags, rows, exit handlers and base.Start are
		// set up.
		if( achivementManager == null) {
			Debug.LogError("achivementManager is null!");
			return;
		}
		achievementManager.UpdateAchievementsFromSteamServer();

		// fadeInTime drives the alpha ramp in PreSettingOnGUI: with 0.2 s, alpha is 0 at level
		// load, 0.5 at 0.1 s and 1 from 0.2 s on.
		fadeInTime = 0.2f;
		this.is_activated = true;
		this.is_shown     = true;

		ContentsSettings(achivementManager, displayAllAchivements) ;

		exitMethod   = (ExitMethod);
		escapeMethod = (ExitMethod);

		if(menuBGM!=null)
		{
			SystemManager.PlayBGM(menuBGM);
		}
		
		base.Start() ;
	}

	// Update is called once per frame
	protected void Update () 
	{
		base.Update();
	}
	
	protected bool PreSettingOnGUI()
	{
		if(is_shown == false)
			return false;
		
		GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime-Time.timeSinceLevelLoad)/fadeInTime);
		if(menuSkin!=null)
		{
			GUI.skin = menuSkin;
		}
		GUI.depth = guiDepthBg;
		if(menuImage!=null)
		{
			GUI.DrawTexture(RectCenter(-1920/2, -1080/2, 1920  , 1080), menuImage);
		}
		
		GUI.skin.label.font      = textFont;
		GUI.skin.label.normal.textColor = textColor;
		
		GUI.skin.button.font      = buttonFont;
		
		// Subtracting scaled Color.black lowers only alpha: with an opaque buttonColor, normal
		// text is drawn at 0.4 alpha, pressed text at 0.7, and hover and focused text fully
		// opaque.
		GUI.skin.button.normal.textColor  = buttonColor - Color.black*0.6f;
		GUI.skin.button.hover.textColor   = buttonColor ;
		GUI.skin.button.active.textColor  = buttonColor - Color.black*0.3f;
		GUI.skin.button.focused.textColor = buttonColor ;
		
		
		GUI.skin.button.alignment = TextAnchor.MiddleLeft ;
		
		GUI.depth = guiDepthContent;
		int i ;
		float rate = Screen.height/1080f;
		
		// Scroll
		
		float width = 24.0f;
		GUI.skin.verticalScrollbar.fixedWidth = width*rate;
		GUI.skin.verticalScrollbarThumb.fixedWidth = width*rate;
		
		// ボタンサイズ
		float scaleY = 2.15f ;
		float indentX = 40f ;
		
		// The offset is derived from headIndex: after the clamp it is headIndex rows of height
		// buttonSize*scaleY*rate, e.g. buttonSize 50, rate 1 and headIndex 3 give 322.5.
		scrollViewVector.y = (buttonSize*scaleY) * contents.Count * rate * Mathf.Clamp((float)headIndex/(float) contents.Count,0,1);
		
		if( scrollViewPosMode == MenuButtonAlignEnum.Center ){
			scrollViewVector = GUI.BeginScrollView(RectCenter(buttonPos.x, buttonPos.y, buttonLength+indentX, buttonSize*contents.Count*viewNum), 
			                                       scrollViewVector, new Rect(0, 0, buttonLength*rate, (buttonSize*scaleY) * contents.Count * rate));
		}
		
		if( scrollViewPosMode == MenuButtonAlignEnum.Left ){
			scrollViewVector = GUI.BeginScrollView(RectLeftUp(buttonPos.x, buttonPos.y, buttonLength+indentX, (int)(buttonSize*scaleY)*viewNum), 
			                                       scrollViewVector, new Rect(0, 0, buttonLength*rate, (buttonSize*scaleY) * contents.Count * rate));
		}
		
		if( scrollViewPosMode == MenuButtonAlignEnum.Right ){
			scrollViewVector = GUI.BeginScrollView(RectRightUp(buttonPos.x, buttonPos.y, buttonLength+indentX, (int)(buttonSize*scaleY)*viewNum), 
			                                       scrollViewVector, new Rect(0, 0, buttonLength*rate, (buttonSize*scaleY) * contents.Count * rate));
		}

		
		
		if( is_activated ){
			selectedIndex = GUIMenuButtonListNew(contents, focusIndex, buttonAlign, Vector2.zero, buttonSize, buttonLength);
		}else{
			selectedIndex = GUIMenuButtonListNew(contents, focusIndex, buttonAlign, Vector2.zero, buttonSize, buttonLength);
		}
		
		// マウスによる移動は終わり
		if(Input.GetMouseButton(1)  || 
		   Input.GetMouseButtonDown(1) ||
		   Input.GetMouseButtonUp(1)   ){
			// A right mouse button held, pressed or released this frame cancels any row the list
			// reported, so right clicks never execute a row.
			selectedIndex = -1;
		}
		GUI.EndScrollView();
		
		if( is_activated ){
			// A scrolled offset is turned back into the nearest headIndex and re-snapped: an
			// offset of 350 with 10 rows of 107.5 gives per 0.3256, headIndex round(3.26) = 3,
			// offset 322.5.
			float per = scrollViewVector.y / (buttonSize*scaleY) / contents.Count / rate ;
			headIndex = (int)Mathf.Round(per * contents.Count);
			
			// 切片
			scrollViewVector.y = (buttonSize*scaleY) * contents.Count * rate * Mathf.Clamp((float)headIndex/(float) contents.Count,0,1);
		}
		
		// キー操作
		if( selectedIndex < 0 && keyWait <= 0f ){
			// Keys are read only when no row was clicked and keyWait has run out; each handled key
			// resets keyWait to throttle repeats.
			if( is_activated ){
				// With more rows than viewNum, a press first scrolls the window to an off-screen
				// focused row instead of moving. Example with 8 rows, viewNum 5, headIndex 0 and
				// focus 4: focus becomes 5, which is at headIndex+viewNum, so headIndex becomes 1.
				if( Controller.MenuDownKey() ){
					SystemManager.PlaySelectSE();
					if( contents.Count > viewNum && focusIndex < headIndex ){
						headIndex = focusIndex;
					}else if( contents.Count > viewNum && focusIndex >= headIndex+viewNum ){
						headIndex = focusIndex-viewNum+1;
					}else{
						focusIndex++;
					}
					if( focusIndex > contents.Count-1 ){
						focusIndex = 0;
						if( contents.Count > viewNum ){
							headIndex = 0;
						}
					}
					if( contents.Count > viewNum && focusIndex < headIndex ){
						headIndex = focusIndex;
					}else if( contents.Count > viewNum && focusIndex >= headIndex+viewNum ){
						headIndex = focusIndex-viewNum+1;
					}
					contents_explanation = contents[focusIndex].explanation;
					keyWait = keyWaitDefaultTime;
				}else if( Controller.MenuUpKey() ){
					SystemManager.PlaySelectSE();
					if( contents.Count > viewNum && focusIndex < headIndex ){
						headIndex = focusIndex;
					}else if( contents.Count > viewNum && focusIndex >= headIndex+viewNum ){
						headIndex = focusIndex-viewNum+1;
					}else{
						focusIndex--;
					}
					// Moving above the first row wraps to the last one and, when the list scrolls,
					// shows the final viewNum rows, e.g. headIndex 3 for 8 rows and viewNum 5.
					if( focusIndex < 0 ){
						focusIndex = contents.Count-1;
						if( contents.Count > viewNum ){
							headIndex = contents.Count-viewNum;
						}
					}
					if( contents.Count > viewNum && focusIndex < headIndex ){
						headIndex = focusIndex;
					}else if( contents.Count > viewNum && focusIndex >= headIndex+viewNum ){
						headIndex = focusIndex-viewNum+1;
					}
					contents_explanation = contents[focusIndex].explanation;
					keyWait = keyWaitDefaultTime;
				}
				
				if( tempInputCancel ){
					tempInputCancel = false;
					keyWait = keyWaitDefaultTime;
					exitMethod();
				}
				
				if( focusIndex >= 0 && focusIndex < contents.Count ){
					i = focusIndex;
					// OK executes the focused row only when it lies inside the visible window;
					// otherwise the press only scrolls the window toward it.
					if( tempInputOK ){
						tempInputOK = false;
						keyWait = keyWaitDefaultTime;
						if( focusIndex >= headIndex && focusIndex < headIndex+viewNum ){
							contents[i].execute_method();
						}else if( contents.Count > viewNum && focusIndex > headIndex ){
							headIndex = focusIndex-viewNum+1;
						}else if( contents.Count >= viewNum && focusIndex > headIndex ){
							headIndex = focusIndex;
						}
					}else{
						// Without OK, every frame refreshes the explanation from the focused row,
						// invokes its focus delegates and calls EscapeMethod.
						contents_explanation = contents[focusIndex].explanation;
						contents[i].focus_method();
						EscapeMethod();
					}
				}
			}
			if( is_waiting ){
				Activate();
				keyWait = keyWaitForWaitingTime;
			}
		}else if( selectedIndex >= 0 && selectedIndex < contents.Count ){
			// マウスによる決定
			keyWait = keyWaitDefaultTime;
			// A click executes the row at once and moves focus to it; clearing selectedIndex first
			// makes it fire once.
			i = selectedIndex;
			focusIndex = selectedIndex;
			selectedIndex = -1;
			contents[i].execute_method();
		}
		
		// マウスによるフォーカス
		if( menuButtonMouseHoverIndex >= 0 && menuButtonMouseHoverIndex != focusIndex && isMouseMoved && is_activated ){
			// Hover moves focus only while isMouseMoved is set and the menu is active.
			focusIndex = menuButtonMouseHoverIndex;
			isMouseMoved = false;
			mousePosition = Input.mousePosition;
			prevMousePosition = mousePosition;
		}
		return true;
	}
	
	protected void OnGUI()
	{
		if(achievementManager==null)
		{
			Debug.LogError("AchievementManager is null");
			return ;
		}
		
		PreSettingOnGUI();

		if(is_shown)
		{
			// 共通説明の更新
			MenuUpdateExplanation();
		}
	}

	// Add content
	protected bool AddContent(int contentNum, AchievementInfo _achievementInfo){
		
		// Returns false without adding a row when the list is missing or the achievement is null;
		// ContentsSettings ignores the result.
		if(contents==null){
			Debug.LogError("List<Contents> contents is null.");
			return false;
		}
		if(_achievementInfo==null){
			Debug.LogError("AchievementInfo _achievementInfo is null.");
			return false;
		}

		Contents temp = new Contents();
		
		// タグ
		temp.name = _achievementInfo.name;
		temp.explanation = _achievementInfo.condition;

		if(_achievementInfo.unlocked){
			temp.name += Gettext.VS.Strings.T(":  解放済み");
			temp.explanation += Gettext.VS.Strings.T(":  解放済み");
		}else{
			temp.name += Gettext.VS.Strings.T(":  未解放");
			temp.explanation += Gettext.VS.Strings.T(":  未解放");
		}

		// 番号
		temp.number = contentNum;
		
		// 余白
		temp.margine = (int)(30)*contentNum;
		
		// Achievement rows are display-only: focus runs BackMethod then ForwardMethod, execute
		// runs NullMethod, and margine grows by 30 per row index.
		temp.focus_method = (BackMethod);
		temp.focus_method += (ForwardMethod);
		temp.execute_method = NullMethod;
		
		contents.Add(temp);
		
		return true;
	}
	
	// Content Setting
	protected bool ContentsSettings(AchievementManager _achievementManager, bool displayAll=false){

		/////////
		// 画面

		// contents を初期化
		contents = new List<Contents>();

		// num counts the rows added so far; it sets each row's margine and decides whether the
		// empty-list notice is added.
		int num = 0;

	   	AchievementDictionary _table = _achievementManager.GetTable();
		
		if(_table == null)
		{
			Debug.LogError("_table is null.");
			return false;
		}
		
		// Entries are copied into a list so they can be sorted by number, ascending.
		if(_achievementManager.GetTable().Count > 0)
		{
			// Sort
			List<KeyValuePair<string, AchievementInfo>> list = new List<KeyValuePair<string, AchievementInfo>>(_table);
			list.Sort(
				delegate(KeyValuePair<string ,AchievementInfo> a, KeyValuePair<string ,AchievementInfo> b){
					return a.Value.number - b.Value.number;
				}
			);
			
			foreach(KeyValuePair<string, AchievementInfo> kvp in list)
			{ 
				if( kvp.Value.unlocked || displayAll){
					AddContent(num, kvp.Value);
					Debug.Log(kvp.Key+","+ kvp.Value.name +","+kvp.Value.condition+","+kvp.Value.isSteam+","+kvp.Value.unlocked);
					num++;
				}
			}
		}
		
		Debug.Log ("-------------Steam mode " + _achievementManager.Mode);
		// Outside SteamOnline mode a notice row is added; it counts toward num, so the empty-list
		// notice below is then skipped even with no achievement rows.
		if(_achievementManager.Mode != ACHIEVEMENT_SYSTEM_MODE.SteamOnline){
			Contents temp = new Contents();
			temp.name = Gettext.VS.Strings.T("Steamサーバにアクセスできません");
			temp.explanation = Gettext.VS.Strings.T("Steamクライアントが非起動もしくは,サーバにアクセスできません");
			temp.margine = (int)(30)*num;
			temp.focus_method = (ForwardMethod);
			temp.execute_method = NullMethod;
			contents.Add(temp);
			num++;
		}

		// Example: online, three achievements, none unlocked, displayAll false: num is 0, so this
		// notice takes margine 0 and the exit row gets 30.
		if(num <= 0){
			Contents temp = new Contents();
			temp.name = Gettext.VS.Strings.T("解放された実績がありません");
			temp.explanation = Gettext.VS.Strings.T("解放された実績がありません");
			temp.margine = (int)(30)*num;
			temp.focus_method = (ForwardMethod);
			temp.execute_method = NullMethod;
			contents.Add(temp);
			num++;
		}
		
		Contents temp2 = new Contents();
		temp2.name = Gettext.VS.Strings.T("タイトルに戻る");
		temp2.focus_method = (BackMethod);
		temp2.explanation = Gettext.VS.Strings.T("タイトル画面に戻ります");
		temp2.margine = (int)(30)*num;
		temp2.execute_method = ExitMethod;
		contents.Add(temp2);
		num++;

		set_initFocusIndex(0);

		// An empty table still yields the notice and exit rows; false only reports it.
		if(_achievementManager.GetTable().Count <= 0)
		{
			Debug.LogError("table is null.");
			return false;
		}

		return true;
	}


	/*
	 * 実績全消去処理
	 * 1回目：削除準備
	 * 2回目：確定
	 */
	protected void DeleteAchievemetStatAllMethod(){
		
		if(achievementManager.IsReady==false){
			Debug.LogError("AchievementManager is not ready.");
			return ;
		}

		// The first call only plays the error sound and arms deleteReady; the next call resets all
		// Steam stats and disarms, so a third call arms again.
		if(deleteReady){
			SteamUtil.SteamResetAllStats(true);
			SystemManager.PlayDecisionSE();
		}else{
			SystemManager.PlayErrorSE();
		}

		deleteReady = !deleteReady ;
		achievementManager.UpdateAchievementsFromSteamServer();
		// Rebuilding the rows also sends focus back to the first row through set_initFocusIndex.
		ContentsSettings(achievementManager, displayAllAchivements);
	}

	/*
	 * 実績解放
	 */
	protected void UnlockAllAchievementsMethod(){
		
		if(achievementManager.IsReady==false){
			Debug.LogError("AchievementManager is not ready.");
			return ;
		}
		
		achivementManager.UnlockAllAchievements();
		achievementManager.UpdateAchievementsFromSteamServer();
		ContentsSettings(achievementManager, displayAllAchivements) ;
	}

	/*
	 * A method to close the entire MenuButtonList
	 */
	protected void ExitMethod()
	{
		print("[Exit] Pressed");
		// Saving comes before LoadLevel so the Title scene is loaded only after the save call.
		SaveLoad.Save();
		SystemManager.PlayCancelSE();
		Application.LoadLevel("Title");
	}
	
}
