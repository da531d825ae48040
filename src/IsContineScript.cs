/*
 * Lets the player continue the selected campaign or start a new one. Start builds three rows, and
 * OnGUI styles the skin around the base menu drawing while the menu is shown. Continue resumes the
 * slot chosen in CampaignScript if that slot has been started. New Game opens
 * DifficulySelectScript, and cancel saves and returns to CampaignScript. All these menus sit on
 * one GameObject and are switched with Activate/Show and Deactivate/Hide.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// キャンペーン継続・新規開始選択用メニュークラス
/// </summary>
public class IsContineScript : MenuButtonListScript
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
	
	//メソッド------

	void Start ()
	{
		base.Start();
		
		//オプションのBGM読み込み
		if(menuBGM!=null){
			SystemManager.PlayBGM(menuBGM);
		}
		
		//メニューの注視物-------
		
		contents=new List<Common.Contents>(3);
		int count=0;
		contents.Add(new Common.Contents());
		contents[count].name=Gettext.VS.Strings.T("コンティニュー");
		contents[count].explanation=Gettext.VS.Strings.T("キャンペーンを続きから再開します");
		contents[count].margine=10;
		contents[count].focus_method=ForwardMethod;
		// The += combines both methods into one delegate, so ForwardMethod and then BackMethod run
		// whenever it is invoked.
		contents[count].focus_method+=BackMethod;
		contents[count].execute_method=ContinueMethod;
		count++;
		
		contents.Add(new Common.Contents());
		contents[count].name=Gettext.VS.Strings.T("ニューゲーム");
		contents[count].explanation=Gettext.VS.Strings.T("保存済みキャンペーンデータを削除し、\n新規にキャンペーンを開始します");
		contents[count].margine=20;
		contents[count].focus_method=ForwardMethod;
		contents[count].focus_method+=BackMethod;
		contents[count].execute_method=NewGameMethod;
		count++;
		
		contents.Add(new Common.Contents());
		contents[count].name=Gettext.VS.Strings.T("キャンセル");
		contents[count].explanation=Gettext.VS.Strings.T("キャンペーンデータの選択に戻ります");
		contents[count].margine=30;
		contents[count].focus_method=BackMethod;
		contents[count].execute_method=ExitMethod;
		count++;
		
		set_initFocusIndex(0);
		
		// Both hooks point at ExitMethod, so either path saves and reopens the campaign slot menu.
		exitMethod=ExitMethod;
		
		escapeMethod=ExitMethod;
	}
	
	void OnGUI()
	{
		if(is_shown==true){
			GUI.color=Color.white-Color.black*Mathf.Clamp01((fadeInTime-Time.timeSinceLevelLoad)/fadeInTime);
			//GUIスキン設定
			GUI.skin=menuSkin;
			GUI.depth=guiDepthBg;
			
			//背景
			if(menuImage!=null){
				GUI.DrawTexture(Common.RectCenter(-960, -540, 1920, 1080), menuImage);
			}

			GUI.skin.label.font=textFont;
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
	
	void ContinueMethod()
	{
		print("[Continue] Pressed");
		
		//選択したキャンペーンが保存されていたらキャンペーンスタート
		Common.MyAccount.usingCampaignNumber=GetComponent<CampaignScript>().selectedCampaignNumber;
		// DifficulySelectScript.InitCampaignData writes a timestamp into campaignLastTime, so a
		// non-empty value marks a started slot. An empty one only plays the error sound and leaves
		// this menu open.
		if(Common.MyAccount.campaignList[Common.MyAccount.usingCampaignNumber].campaignLastTime!=string.Empty){
			SystemManager.PlayDecisionSE();
			
			// The difficulty stored with the slot is applied again before the mission selection
			// scene loads.
			ScriptFunction.SetDifficulty(Common.MyAccount.campaignList[Common.MyAccount.usingCampaignNumber].campaignDifficulty);
			
			SaveLoad.Save();
			
			Application.LoadLevel("MissionSelecter");
		}else{
			//選択したキャンペーンが保存されていなかったらエラー音
			SystemManager.PlayErrorSE();
		}
	}
	
	void NewGameMethod()
	{
		// Opens DifficulySelectScript and closes this menu; the slot's campaign fields are
		// overwritten only later, when a difficulty is picked there.
		CloseAllSubMenu();
		
		print("[NewGame] Pressed");
		
		SystemManager.PlayDecisionSE();
	}
	
	void ExitMethod()
	{
		print("[Exit] Pressed");
		
		SaveLoad.Save();
		
		SystemManager.PlayCancelSE();

		//キャンペーンデータ選択メニューを開く
		GetComponent<CampaignScript>().Activate();
		GetComponent<CampaignScript>().Show();

		//全ての子メニューを閉じる
		GetComponent<DifficulySelectScript>().Deactivate();
		GetComponent<DifficulySelectScript>().Hide();
		
		//自身のメニューを隠して非アクティブにする
		Deactivate();
		Hide();
	}
	
	/// <summary>
	/// 難易度選択メニューを開き、自身のメニューを閉じる
	/// </summary>
	void CloseAllSubMenu()
	{
		//子オプションメニューを呼び出す
		GetComponent<DifficulySelectScript>().Activate();
		GetComponent<DifficulySelectScript>().Show();

		//自身のメニューを隠して非アクティブにする
		Deactivate();
		Hide();
	}
}
