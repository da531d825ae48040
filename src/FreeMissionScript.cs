/*
 * Shows the free-mission list. Start loads the save data and builds one row per mission, locked
 * unless it has been cleared at any difficulty, plus a return-to-title row. OnGUI draws the
 * background and, for a focused unlocked mission, its image, name and per-difficulty clear times
 * and scores. Choosing an unlocked mission stores its number in selectedMissionNumber and opens
 * the FreeMissionDifficulyScript added in Awake, which reads that number when a difficulty is
 * picked. Locked rows only play an error sound; the last row saves and loads "Title".
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// フリーミッション選択用メニュークラス
/// </summary>
public class FreeMissionScript : MenuButtonListScript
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
	
	public int selectedMissionNumber;
	
	public int exitIndex;
	
	public FreeMissionDifficulyScript freeMissionDifficulyScript;
	
	int[] missionIndex;
	
	//メソッド---------
	void Awake()
	{
		menuSkin=Resources.Load("Frame/Title/Option/Scene/MenuGUI") as GUISkin;

		// Each instance adds its own difficulty menu; that component's Awake finds this one
		// through GetComponent.
		freeMissionDifficulyScript=gameObject.AddComponent<FreeMissionDifficulyScript>();
	}
	
	//スクリプトが開始されたときに呼び出されるメソッド
	void Start ()
	{
		// Loading first makes Common.MyAccount.clearData current before the unlock checks below
		// read it.
		SaveLoad.Load();
		
		fadeInTime=0.2f;
		
		buttonPos=new Vector2(-680,-300);
		buttonSize=60;
		buttonLength=600;
		
		initFocusIndex=-1;
		focusIndex=-1;
		
	 	is_activated=true;
		is_shown=true;

		guiDepthBg=1;
		guiDepthContent=0;
		
		keyWait=FieldScale;

		//オプションのBGM読み込み
		if(menuBGM!=null){
			SystemManager.PlayBGM(menuBGM);
		}
		
		//メニューの注視物-------
		contents=new List<Common.Contents>(Common.MissionList.missionList.Length+1);
		missionIndex=new int[Common.MissionList.missionList.Length];

		int count=0;
		
		for(count=0;count<contents.Capacity-1;count++){
			contents.Add(new Common.Contents());
			//未クリアを初期化
			contents[count].name=Gettext.VS.Strings.T("??????");
			contents[count].explanation=Gettext.VS.Strings.T("ミッションがアンロックされていません");
			contents[count].focus_method=Common.NullMethod;
			contents[count].execute_method=ErrorMethod;
			
			// Maps each row to its mission number; SelectDifficlyMethod reads the mission through
			// this array.
			missionIndex[count]=count;
			
			//ミッション名に変更
			for(int i=0;i<Enum.GetNames(typeof(Common.DifficultyEnum)).Length;i++){
				if(Common.MyAccount.clearData[count].clearStatus[i]){
					contents[count].name=" "+Common.MissionList.missionList[count].missionName;
					contents[count].focus_method=ForwardMethod;
					contents[count].execute_method=SelectDifficlyMethod;
					contents[count].explanation=Gettext.VS.Strings.T("開始するミッションを選択してください");
				}
			}
		}
		contents.Add(new Common.Contents());
		contents[count].name=Gettext.VS.Strings.T("タイトルに戻る");
		contents[count].explanation=Gettext.VS.Strings.T("タイトル画面に戻ります");
		// After the loop, count equals the mission count, so with 5 missions the exit row is index
		// 5 with margine 250.
		contents[count].margine=100+30*count;
		contents[count].focus_method=BackMethod;
		contents[count].execute_method=ExitMethod;
		
		exitIndex=count;
		// Focus defaults to the exit row, then moves to the first unlocked mission. Rows count as
		// locked by their placeholder name, so this string must match the one set above.
		set_initFocusIndex(exitIndex);
		
		for(count=0;count<contents.Count-1;count++){
			if(contents[count].name!=Gettext.VS.Strings.T("??????")){
				set_initFocusIndex(count);
				break;
			}
		}
		
		exitMethod=ExitMethod;
		
		escapeMethod=ExitMethod;

		ScriptFunction.IsCampaignMode=false;

		// base.Start runs last here, after contents and both hooks have been assigned.
		base.Start();
	}
	
	void OnGUI()
	{
		//背景
		if(menuImage!=null){
			// Drawn outside the is_shown check, so the background stays visible while the
			// difficulty menu is open.
			GUI.DrawTexture(Common.RectCenter(-960, -540, 1920, 1080), menuImage);
		}
		
		if(is_shown==true){
			GUI.color=Color.white-Color.black*Mathf.Clamp01((fadeInTime-Time.timeSinceLevelLoad)/fadeInTime);
			//GUIスキン設定
			GUI.skin=menuSkin;
			GUI.depth=guiDepthBg;
			
			//フォント変更------
			//ラベルの色変更
			GUI.skin.label.font=textFont;
			GUI.skin.label.normal.textColor=textColor;
			
			GUI.skin.button.font=buttonFont;
			GUI.skin.button.alignment=TextAnchor.MiddleLeft;
			
			GUI.skin.button.normal.textColor=buttonColor-Color.black*0.7f;
			GUI.skin.button.hover.textColor=buttonColor;
			GUI.skin.button.active.textColor=buttonColor-Color.black*0.5f;
			GUI.skin.button.focused.textColor=buttonColor;
			
			GUI.color=Color.white;
		}
		
		
		base.OnGUI();
		

		if(is_shown==true){
			//ミッションがアンロックされていれば選択ミッションの各種データを表示
			int FI=focusIndex;
			// Details appear only for an unlocked mission row inside missionList; the exit row and
			// locked rows show nothing.
			if(contents[FI].name!=Gettext.VS.Strings.T("??????") && FI!=exitIndex && FI>=0 && FI<Common.MissionList.missionList.Length){
				//ミッションの画像
				GUI.skin.label.alignment=TextAnchor.UpperLeft;
				// Sizes scale with screen height against 1080; at 720 pixels a size of 25 becomes
				// 16 after the int cast.
				GUI.skin.label.fontSize=(int)(25*Screen.height/1080f);
				GUI.color=Color.white;
				
				GUI.Label(Common.RectCenter(20,-300,600,450), Common.MissionList.missionList[FI].image);
				GUI.color=Color.white;
				
				//ミッションの名前
				GUI.skin.label.alignment=TextAnchor.MiddleLeft;
				GUI.skin.label.fontSize=(int)(50*Screen.height/1080f);
				GUI.Label(Common.RectCenter(10,-380,700,80), Common.MissionList.missionList[focusIndex].missionName);
				
				//リストを中央揃えに設定
				GUI.skin.label.alignment=TextAnchor.MiddleCenter;
				GUI.skin.label.fontSize=(int)(30*Screen.height/1080f);
				GUI.Label(Common.RectCenter(10,210,150,60), Gettext.VS.Strings.T("難易度"));
				GUI.Label(Common.RectCenter(200,210,250,60), Gettext.VS.Strings.T("クリア所要時間"));
				GUI.Label(Common.RectCenter(500,210,100,60), Gettext.VS.Strings.T("スコア"));

				int size=30;
				for(int i=0;i<Common.DifficultyMaxNumber;i++){
					GUI.skin.label.fontSize=(int)(size*Screen.height/1080f);
					// Each difficulty line sits 50 lower, giving y = 260, 310, 360 and 410 for
					// four difficulties.
					GUI.Label(Common.RectCenter(0,260+i*50,170,60), ""+Common.DifficultyName[i]);
					// clearTime is taken as whole seconds; 125 is shown as 00:02:05.
					GUI.Label(Common.RectCenter(200,260+i*50,250,60), ""+(new TimeSpan(0,0,(int)Common.MyAccount.clearData[FI].clearTime[i])));
					GUI.Label(Common.RectCenter(470,260+i*50,160,60), ""+Common.MyAccount.clearData[FI].score[i]);
				}
			}
		}

		if(is_shown==true){
			//説明文を更新
			Common.MenuUpdateExplanation();
		}
	}
	
	/// <summary>
	/// Declared without override, so a call through a MenuButtonListScript reference reaches the
	/// base Deactivate and skips this focus reset.
	/// </summary>
	void Deactivate()
	{
		set_initFocusIndex(exitIndex);
		
		//初期フォーカスをキャンセル行に戻した後、最初のアンロック済みミッションに合わせる
		//(ミッションセレクトの選択ミッションが残ったままだから、以前選択し
		//たミッションと決定時の選択ミッションがずれてしまう)
		for(int count=0;count<contents.Count-1;count++){
			if(contents[count].name!=Gettext.VS.Strings.T("??????")){
				set_initFocusIndex(count);
				break;
			}
		}
		
		base.Deactivate();
	}

	void SelectDifficlyMethod()
	{
		SystemManager.PlayDecisionSE();
		
		// Stored before this menu closes; FreeMissionDifficulyScript.InitCampaignData reads it
		// when a difficulty is picked.
		selectedMissionNumber=missionIndex[focusIndex];
		
		Deactivate();
		Hide();
		
		freeMissionDifficulyScript.Activate();
		freeMissionDifficulyScript.Show();
	}
	
	void ErrorMethod()
	{
		SystemManager.PlayErrorSE();
	}
	
	//メニューを消して、タイトル画面に戻る
	void ExitMethod()
	{
		print("[Exit] Pressed");
		
		SaveLoad.Save();
		
		SystemManager.PlayCancelSE();
		
		Deactivate();
		Hide();
		Application.LoadLevel("Title");
	}
}
