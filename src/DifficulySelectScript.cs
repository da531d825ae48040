/*
 * Offers the campaign difficulty choice: Start builds four difficulty rows plus a cancel row, and
 * OnGUI restyles the skin around the base menu drawing while the menu is shown. Picking a
 * difficulty writes a fresh campaign state into the slot chosen in CampaignScript, saves and loads
 * "MissionSelecter". Cancel saves, reopens IsContineScript on the same GameObject and hides this
 * menu.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// キャンペーン難易度選択用メニュークラス
/// </summary>
public class DifficulySelectScript : MenuButtonListScript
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
		
		contents=new List<Common.Contents>(5);
		int count=0;
		contents.Add(new Common.Contents());
		// The row index doubles as the difficulty index: row n reads DifficultyName[n] and its
		// handler passes n to InitCampaignData, so the name and explanation tables need at least
		// four entries.
		contents[count].name=Common.DifficultyName[count];
		contents[count].explanation=Common.DifficultyExplanation[count];
		contents[count].margine=10;
		contents[count].focus_method=ForwardMethod;
		// The += combines both methods into one delegate, so ForwardMethod and then BackMethod run
		// whenever it is invoked.
		contents[count].focus_method+=BackMethod;
		contents[count].execute_method=BeginerMethod;
		count++;
		
		contents.Add(new Common.Contents());
		contents[count].name=Common.DifficultyName[count];
		contents[count].explanation=Common.DifficultyExplanation[count];
		contents[count].margine=10;
		contents[count].focus_method=ForwardMethod;
		contents[count].focus_method+=BackMethod;
		contents[count].execute_method=EasyMethod;
		count++;
		
		contents.Add(new Common.Contents());
		contents[count].name=Common.DifficultyName[count];
		contents[count].explanation=Common.DifficultyExplanation[count];
		contents[count].margine=10;
		contents[count].focus_method=ForwardMethod;
		contents[count].focus_method+=BackMethod;
		contents[count].execute_method=NormalMethod;
		count++;
		
		contents.Add(new Common.Contents());
		contents[count].name=Common.DifficultyName[count];
		contents[count].explanation=Common.DifficultyExplanation[count];
		contents[count].margine=10;
		contents[count].focus_method=ForwardMethod;
		contents[count].focus_method+=BackMethod;
		contents[count].execute_method=HardMethod;
		count++;
		
		contents.Add(new Common.Contents());
		contents[count].name=Gettext.VS.Strings.T("キャンセル");
		contents[count].explanation=Gettext.VS.Strings.T("戻ります");
		contents[count].margine=50;
		contents[count].focus_method=BackMethod;
		contents[count].execute_method=ExitMethod;
		
		set_initFocusIndex(0);
		
		// Both hooks point at ExitMethod, so either path saves and returns to IsContineScript.
		exitMethod=ExitMethod;
		
		escapeMethod=ExitMethod;
	}
	
	void OnGUI()
	{
		if(is_shown==true){
			// Alpha rises from 0 to 1 over fadeInTime seconds after the level loads.
			GUI.color=Color.white-Color.black*Mathf.Clamp01((fadeInTime-Time.timeSinceLevelLoad)/fadeInTime);
			//GUIスキン設定
			GUI.skin=menuSkin;
			GUI.depth=guiDepthBg;
			
			//背景
			if(menuImage!=null){
				GUI.DrawTexture(Common.RectCenter(-960, -540, 1920, 1080), menuImage);
			}
			
			//フォント変更------
			//ラベルの色変更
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
		InitCampaignData(0);
		
		print("[Beginer] Pressed");
		SystemManager.PlayDecisionSE();
	}
	
	void EasyMethod()
	{
		InitCampaignData(1);
		
		print("[Easy] Pressed");
		SystemManager.PlayDecisionSE();
	}

	void NormalMethod()
	{
		InitCampaignData(2);
		
		print("[Normal] Pressed");
		SystemManager.PlayDecisionSE();
	}
	
	void HardMethod()
	{
		InitCampaignData(3);
		
		print("[Hard] Pressed");
		SystemManager.PlayDecisionSE();
	}
	
	void InitCampaignData(int difficuly)
	{
		// The slot number comes from the CampaignScript on this GameObject, so that component must
		// be present.
		Common.MyAccount.usingCampaignNumber=GetComponent<CampaignScript>().selectedCampaignNumber;
		
		// Progress resets to 0 and campaignLastTime gets a non-empty timestamp;
		// IsContineScript.ContinueMethod treats a non-empty campaignLastTime as a started
		// campaign.
		Common.MyAccount.campaignList[Common.MyAccount.usingCampaignNumber].campaignNumber=0;
		Common.MyAccount.campaignList[Common.MyAccount.usingCampaignNumber].campaignLastTime=DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
		Common.MyAccount.campaignList[Common.MyAccount.usingCampaignNumber].campaignDifficulty=difficuly;
		
		ScriptFunction.SetDifficulty(difficuly);
		
		// Saving after the fields are set stores the new campaign before the scene changes.
		SaveLoad.Save();
		
		Application.LoadLevel("MissionSelecter");
	}
	
	void ExitMethod()
	{
		print("[Exit] Pressed");
		
		SaveLoad.Save();
		
		SystemManager.PlayCancelSE();
		
		//キャンペーン継続・新規作成選択メニューを出す
		GetComponent<IsContineScript>().Activate();
		GetComponent<IsContineScript>().Show();

		//自身のメニューを隠して非アクティブにする
		Deactivate();
		Hide();
	}
}
