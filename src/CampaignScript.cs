/*
 * Shows a campaign-slot menu with four slot rows and a return-to-title entry. Start builds the
 * rows, each slot running IsContinueMethod with its index, which stores the slot, hides this menu
 * and opens the IsContineScript submenu. OnGUI draws the background, a separate exit button, and
 * for each slot its difficulty, mission, last time and score from MyAccount.campaignList, or
 * dashes for an empty slot. base.OnGUI then draws the list buttons, and the exit button's keyboard
 * focus follows focusIndex.
 */
using UnityEngine;
using System.Collections.Generic;

public class CampaignScript : MenuButtonListScript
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
	
	/// <summary>
	/// Index of the return-to-title row, 4 after Start; OnGUI compares focusIndex with it to focus
	/// the separate exit button.
	/// </summary>
	public int exitIndex = 0;

	// GUI Depth
	public int guiDepthBg = 1;

	//
	// MissionSelector
	//
	public int selectedCampaignNumber = 0;
	void Start () {
		ScriptFunction.IsCampaignMode = true;
		
		base.Start();
		
		if(menuBGM!=null)
		{
			SystemManager.PlayBGM(menuBGM);
		}

		// 内容を設定する
		/////////
		// 画面
		
		contents = new List<Contents>(5);
		// Capacity is 5, so this loop adds four slot rows, 0 to 3, and the default case is not
		// reached.
		for(int i=0; i < contents.Capacity-1; i++){
			
			contents.Add(new Contents());
			
			// タグ
			contents[i].name = i+"";
			contents[i].explanation = Gettext.VS.Strings.T("再開するキャンペーンデータを選択してください");
			
			// 余白
			contents[i].margine = (int)(30)*i;
			
			// 反応
			contents[i].focus_method = (ForwardMethod);
			contents[i].focus_method += (BackMethod);

			// 実行
			switch(i){
			case 0:
				contents[i].execute_method = CampaignMethod0;
				break;
			case 1:
				contents[i].execute_method = CampaignMethod1;
				break;
			case 2:
				contents[i].execute_method = CampaignMethod2;
				break;
			case 3:
				contents[i].execute_method = CampaignMethod3;
				break;
			default:
				break;
			}
		}
		
		// Exit
		contents.Add(new Contents());
		contents[contents.Count-1].name = Gettext.VS.Strings.T("タイトルに戻る");
		contents[contents.Count-1].explanation = " " + Gettext.VS.Strings.T("タイトル画面に戻ります");
		// The exit row uses a fixed margine of 1000 rather than 30 per index.
		contents[contents.Count-1].margine = (int)(1000);
		contents[contents.Count-1].focus_method = (BackMethod);
		contents[contents.Count-1].execute_method = (ExitMethod);

		exitIndex = contents.Count-1;

		set_initFocusIndex(0);

		this.exitMethod   = (ExitMethod);
		this.escapeMethod = (ExitMethod);
	}
	
	void OnGUI () {

		if(is_shown){

			// Alpha rises from 0 to 1 over fadeInTime seconds after level load.
			GUI.color = Color.white - Color.black*Mathf.Clamp01((fadeInTime-Time.timeSinceLevelLoad)/fadeInTime);
			GUI.skin = menuSkin;
			GUI.depth = guiDepthBg;
			if(menuImage!=null)
			{
				GUI.DrawTexture(RectCenter(-1920/2, -1080/2, 1920  , 1080), menuImage);
			}

			GUI.skin.label.font      = textFont;
			GUI.skin.label.normal.textColor = textColor;
			
			GUI.skin.button.font      = buttonFont;
			GUI.skin.button.alignment= TextAnchor.MiddleLeft ;
			GUI.skin.button.normal.textColor = buttonColor + Color.black - Color.black*0.3f;
			GUI.skin.button.hover.textColor  = buttonColor + Color.black;
			GUI.skin.button.active.textColor = buttonColor + Color.black - Color.black*0.3f;
			GUI.skin.button.focused.textColor= buttonColor + Color.black;
			
			// Exit ボーダー
			GUI.SetNextControlName("ExitButton");
			GUI.skin.button.alignment = TextAnchor.MiddleCenter ;
			float rate  = Screen.height/1080f ;
			// The exit font scales from 50 at 1080 lines, e.g. 33 at 720.
			int fontsize =(int)(50*rate);
			GUI.skin.button.fontSize = fontsize;
			
			// returnMenu
			if(GUI.Button(RectCenter(-200, 330,  400, 90), new GUIContent(Gettext.VS.Strings.T("タイトルに戻る"), "ExitButton")))
			{
				ExitMethod();
			} 

			// The slot buttons drawn by base.OnGUI use these dimmer colours: an opaque buttonColor
			// shows at 0.3 alpha normally and 0.5 pressed.
			GUI.skin.button.normal.textColor = buttonColor - Color.black*0.7f;
			GUI.skin.button.hover.textColor  = buttonColor ;
			GUI.skin.button.active.textColor = buttonColor - Color.black*0.5f;
			GUI.skin.button.focused.textColor= buttonColor ;
			
			// Integer arithmetic: at 720 lines the label size is 38*720/1080 = 25.
			GUI.skin.label.fontSize = (int)(38*Screen.height/1080);

			// 設定を記入する
			for(int i=0; i < 4; i++){
				// Each slot's stored campaignNumber indexes missionList to get the mission name.
				MissionListScript.List t = MissionList.missionList[MyAccount.campaignList[i].campaignNumber];
				
				// ミッションをボタンの上に書く
				string name = t.missionName;
				int difficultyNumber = MyAccount.campaignList[i].campaignDifficulty ;
				string missionDateTime = MyAccount.campaignList[i].campaignLastTime ;
				int missionScore = MyAccount.campaignList[i].campaignScore ;

				// ミッション情報がなかった場合は?で表示
				if(missionDateTime != string.Empty){
					// 左側
					GUI.skin.label.alignment = TextAnchor.MiddleLeft ;
					GUI.Label(RectCenter(-450, buttonPos.y+20+i*(int)(buttonSize+65), 200, 40) , 
						DifficultyName[difficultyNumber]);
					GUI.skin.label.alignment = TextAnchor.MiddleLeft ;
					GUI.Label(RectCenter(-450, buttonPos.y+70+i*(int)(buttonSize+65), 600, 40) , 
						Gettext.VS.Strings.T("ミッション") + (MyAccount.campaignList[i].campaignNumber+1).ToString("D02") + "  "  + name);

					// 右側
					GUI.skin.label.alignment = TextAnchor.MiddleRight ;
					GUI.Label(RectCenter(-50, buttonPos.y+20+i*(int)(buttonSize+65), 500, 40), 
						""+missionDateTime);
					GUI.Label(RectCenter(50, buttonPos.y+70+i*(int)(buttonSize+65), 400, 40), 
						Gettext.VS.Strings.T("スコア     ") + System.Convert.ToString(missionScore));
				}else{
					// 左側
					GUI.skin.label.alignment = TextAnchor.MiddleLeft ;
					GUI.Label(RectCenter(-450, buttonPos.y+20+i*(int)(buttonSize+65), 200, 40) , 
						"-------");
					GUI.skin.label.alignment = TextAnchor.MiddleLeft ;
					GUI.Label(RectCenter(-450, buttonPos.y+70+i*(int)(buttonSize+65), 600, 40) , 
						Gettext.VS.Strings.T("ミッション") + "--   --------------");

					// 右側
					GUI.skin.label.alignment = TextAnchor.MiddleRight ;
					GUI.Label(RectCenter(-50, buttonPos.y+20+i*(int)(buttonSize+65), 500, 40), 
						"-------------------");
					GUI.Label(RectCenter(50, buttonPos.y+70+i*(int)(buttonSize+65), 400, 40), 
						Gettext.VS.Strings.T("スコア     ") + "--------");

					contents[i].explanation = Gettext.VS.Strings.T("新しいキャンペーンデータを作成します");
				}
			}
		}

		base.OnGUI();
		
		if(is_shown)
		{
			// The exit button holds keyboard focus only while focusIndex is on the exit row; on
			// every other row, focus is cleared.
			if(focusIndex == exitIndex){
				GUI.FocusControl("ExitButton");
			}else{
				GUI.FocusControl(null);
			}
			
			// While the mouse is over the exit button, the explanation shows the exit row's text.
			if(GUI.tooltip.Equals("ExitButton")){
				contents_explanation = contents[exitIndex].explanation;
			}
		}

		if(is_shown)
		{
			// 共通説明の更新
			MenuUpdateExplanation();
		}
	}

	////////////////////
	// CampaignMethod //
	////////////////////

	/*
	 * キャンペーンは開始するメソッド
	 */
	private void CampaignMethod0()
	{
		// Execute delegates take no arguments, so each slot has a wrapper that passes its fixed
		// index.
		IsContinueMethod(0);
	}
	private void CampaignMethod1()
	{
		IsContinueMethod(1);
	}
	private void CampaignMethod2()
	{
		IsContinueMethod(2);
	}
	private void CampaignMethod3()
	{
		IsContinueMethod(3);
	}

	/*
	 * キャンペーンを再開するかどうかの選択
	 */
	private void IsContinueMethod(int number){
		print("[Results] Pressed");
		SystemManager.PlayDecisionSE();
		
		// The chosen slot stays in the public selectedCampaignNumber while the submenu is open.
		selectedCampaignNumber = number;
		
		// 今有効になっているサブメニュー以外を一旦消す
		CloseAllSubMenu();
		
		// サブメニューを表示する
		GetComponent<IsContineScript>().Activate();
		GetComponent<IsContineScript>().Show();
	}

	/*
	 * A method to close the entire MenuButtonList
	 */
	private void ExitMethod()
	{
		print("[Exit] Pressed");
		SaveLoad.Save();
		SystemManager.PlayCancelSE();
		Application.LoadLevel("Title");
	}


	/// <summary>
	/// Deactivates and hides only this menu; IsContinueMethod then activates and shows the
	/// IsContineScript on the same object.
	/// </summary>
	private void CloseAllSubMenu()
	{
		Deactivate();
		Hide();
	}
}
