/*
 * Difficulty menu for a free mission. FreeMissionScript adds this component in its own Awake, and
 * the menu stays hidden and inactive until FreeMissionScript.SelectDifficlyMethod opens it. Start
 * lays out four difficulty rows and a cancel row, then copies the skin, fonts, colours and fade
 * time from FreeMissionScript. A picked difficulty is applied before the mission number is read
 * from FreeMissionScript.selectedMissionNumber and that mission's scene is loaded. Cancel gives
 * control back to FreeMissionScript.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// フリーミッション難易度選択用メニュークラス
/// </summary>
public class FreeMissionDifficulyScript : MenuButtonListScript
{
	//変数--------
	//メニュー画像
	public Texture menuImage;
	
	//オプションのBGM
	public AudioClip menuBGM;
	
	//スクリプト上で扱うGUIデザイン
	public GUISkin menuSkin;
	//ボタン・テキストのフォント
	public Font textFont;
	public Color textColor;
	public Font buttonFont;
	public Color buttonColor;
	
	//GUI Depth用定数
	public int guiDepthBg=1;
	
	public FreeMissionScript freeMissionScript;
	
	//メソッド---------
	void Awake()
	{
		CommonSetting();
		// Start copies style fields from this cached reference, and every row handler uses it, so
		// it must be set here before Start.
		freeMissionScript=GetComponent<FreeMissionScript>();
	}
	
	//スクリプトが開始されたときに呼び出されるメソッド
	void Start ()
	{
		fadeInTime=0.2f;
		buttonPos=new Vector2(-250,-250);
		buttonSize=60;
		buttonLength=500;
		
		initFocusIndex=-1;
		focusIndex=-1;
		
	 	// Starting inactive and hidden keeps this menu off screen until the mission list opens it.
	 	is_activated=false;
		is_shown=false;

		guiDepthBg=1;
		guiDepthContent=0;
		
		keyWait=FieldScale;
		
		base.Start();
		
		//オプションのBGM読み込み
		if(menuBGM!=null){
			SystemManager.PlayBGM(menuBGM);
		}
		
		//メニューの注視物-------
		
		contents=new List<Common.Contents>(5);
		int count=0;
		contents.Add(new Common.Contents());
		contents[count].name=Common.DifficultyName[count];
		contents[count].explanation=Common.DifficultyExplanation[count];
		contents[count].margine=10;
		// Rows get only BackMethod as their focus callback, unlike the campaign difficulty menu,
		// which also adds ForwardMethod.
		contents[count].focus_method=BackMethod;
		contents[count].execute_method=BeginerMethod;
		count++;
		
		contents.Add(new Common.Contents());
		contents[count].name=Common.DifficultyName[count];
		contents[count].explanation=Common.DifficultyExplanation[count];
		contents[count].margine=10;
		contents[count].focus_method=BackMethod;
		contents[count].execute_method=EasyMethod;
		count++;
		
		contents.Add(new Common.Contents());
		contents[count].name=Common.DifficultyName[count];
		contents[count].explanation=Common.DifficultyExplanation[count];
		contents[count].margine=10;
		contents[count].focus_method=BackMethod;
		contents[count].execute_method=NormalMethod;
		count++;
		
		contents.Add(new Common.Contents());
		contents[count].name=Common.DifficultyName[count];
		contents[count].explanation=Common.DifficultyExplanation[count];
		contents[count].margine=10;
		contents[count].focus_method=BackMethod;
		contents[count].execute_method=HardMethod;
		count++;
		
		contents.Add(new Common.Contents());
		contents[count].name=Gettext.VS.Strings.T("キャンセル");
		contents[count].explanation=Gettext.VS.Strings.T("戻ります");
		contents[count].margine=50;
		contents[count].focus_method=BackMethod;
		contents[count].execute_method=ExitMethod;
		
		set_initFocusIndex(0);
		
		exitMethod=ExitMethod;
		escapeMethod=ExitMethod;
		
		//画像などメニューの基本情報をコピー
		menuSkin=freeMissionScript.menuSkin;
		
		guiDepthContent=freeMissionScript.guiDepthContent;
		
		textFont=freeMissionScript.textFont;
		textColor=freeMissionScript.textColor;
		buttonFont=freeMissionScript.buttonFont;
		buttonColor=freeMissionScript.buttonColor;
		fadeInTime=freeMissionScript.fadeInTime;
	}
	
	void OnGUI()
	{
		if(is_shown==true){
			// Alpha rises from 0 to 1 over fadeInTime seconds after the level loads; with 0.2
			// seconds, t = 0.1 gives 0.5.
			GUI.color=Color.white-Color.black*Mathf.Clamp01((fadeInTime-Time.timeSinceLevelLoad)/fadeInTime);
			//GUIスキン設定
			GUI.skin=menuSkin;
		
			GUI.skin.label.font=textFont;
			// Only black's alpha is non-zero, so FieldScale is subtracted from the label colour's
			// alpha alone.
			GUI.skin.label.normal.textColor=textColor-Color.black*FieldScale;
			
			GUI.skin.button.font=buttonFont;
			GUI.skin.button.alignment=TextAnchor.MiddleCenter;
			
			GUI.skin.button.normal.textColor=buttonColor-Color.black*0.7f;
			GUI.skin.button.hover.textColor=buttonColor;
			GUI.skin.button.active.textColor=buttonColor-Color.black*0.5f;
			GUI.skin.button.focused.textColor=buttonColor;
		}
		
		base.OnGUI();
		
		if(is_shown==true){
			//説明文を更新
			Common.MenuUpdateExplanation();
		}
	}
	
	void BeginerMethod()
	{
		print("[Beginer] Pressed");
		
		SystemManager.PlayDecisionSE();
		
		// The decision sound is started before InitCampaignData switches scenes.
		InitCampaignData(0);
	}
	
	void EasyMethod()
	{
		print("[Easy] Pressed");
		
		SystemManager.PlayDecisionSE();
		
		InitCampaignData(1);
	}

	void NormalMethod()
	{
		print("[Normal] Pressed");
		
		SystemManager.PlayDecisionSE();
		
		InitCampaignData(2);
	}
	
	void HardMethod()
	{
		print("[Hard] Pressed");
		
		SystemManager.PlayDecisionSE();
		
		InitCampaignData(3);
	}
	
	void InitCampaignData(int difficuly)
	{
		// The menu is closed first so it stops drawing and taking input while the scene load is
		// requested.
		Deactivate();
		Hide();
		
		ScriptFunction.SetDifficulty(difficuly);
		
		int selectedMissionNumber=freeMissionScript.selectedMissionNumber;
		// CurrentMissionID is set even when the number fails the range check below.
		ScriptFunction.CurrentMissionID=selectedMissionNumber;
		// With five missions, numbers 0 to 4 load missionList[n].sceneName; -1 or 5 only logs an
		// error, and neither menu is reopened here.
		if(selectedMissionNumber!=-1 && selectedMissionNumber<Common.MissionList.missionList.Length){
			string levelName=Common.MissionList.missionList[selectedMissionNumber].sceneName;
			Application.LoadLevel(levelName);
		}else{
			Debug.LogError("No Mission Number  "+this);
		}
	}
	
	//メニューを消して、フリーミッションメニューに戻る
	void ExitMethod()
	{
		print("[Exit] Pressed");
		
		SystemManager.PlayCancelSE();
		
		//フリーミッションメニューを開いてこちらのメニューを閉じる
		freeMissionScript.Activate();
		// The mission list is reopened before this menu closes, so one of the two stays active.
		freeMissionScript.Show();
		
		Deactivate();
		Hide();
	}
}
