/*
 * Runs the account menu: Start fills four rows, Update latches confirm and cancel presses into two
 * flags, and OnGUI draws the rows, moves keyboard focus and consumes those flags. Choosing one of
 * the first rows stores its name in menuMode. On each GUI pass OnGUI then runs the sub-menu method
 * whose name string matches menuMode. The last row, or the cancel key in the Main mode, saves the
 * data and loads the "Option" scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// アカウント管理用メニュークラス
/// </summary>
public class AccountScript : Common
{
	//メニュー関連---------
	//メニュー画像
	public Texture accountImage;
	
	//オプションのBGM
	public AudioClip accountBGM;
	
	//スクリプト上で扱うGUIデザイン読み込んで保存しておく
	public GUISkin accountSkin;
	//フォントを読み込んで保存しておく
	public Vector2 explainePos;
	public Vector2 menuPos;
	
	//ボタンとテキストのフォントを読み込んで保存しておく
	public Font buttonFont;
	public Font textFont;
	
	public List<Contents> contents;
	
	private bool tempInputOK;
	private bool tempInputCancel;
	
	public float fadeInTime=2;
	public Color buttonColor=Color.white;
	public Color textColor=Color.white;
	
	int focusIndex=-1;
	int selectedIndex=-1;	//選択位置(マウスで)
	
	string menuMode="Main";

	//ボタン連打防止用
	private float keyWait=0.1f;

	//メソッド---------
	//スクリプトが開始されたとき呼び出される
	void Start ()
	{
		// The loop adds entries until Count reaches Capacity, so this capacity of 4 fixes the row
		// count. Exit must stay last, because OnGUI treats index Count-1 as the exit row and
		// Count-2 as a reload row.
		contents=new List<Contents>(4);
		int count=0;
		for(count=0;count<contents.Capacity;count++){
			contents.Add(new Contents());
		}
		
		count=0;
		// Names carry a leading space, and OnGUI matches menuMode against exactly this " " +
		// T(...) form, so both places must change together.
		contents[count].name=" "+Gettext.VS.Strings.T("Create Account");
		contents[count].explanation=Gettext.VS.Strings.T("新しいアカウントを作ります");
		count++;
		contents[count].name=" "+Gettext.VS.Strings.T("Change Account");
		contents[count].explanation=Gettext.VS.Strings.T("アカウントを変更します");
		count++;
		contents[count].name=" "+Gettext.VS.Strings.T("Delete Account");
		contents[count].explanation=Gettext.VS.Strings.T("アカウントを削除します");
		count++;
		contents[count].name=" "+Gettext.VS.Strings.T("Exit");
		contents[count].explanation=Gettext.VS.Strings.T("オプションズ画面に戻ります");
		contents[count].margine=50;
		count++;
		
		SystemManager.PlayBGM(accountBGM);
	}
	
	void Update()
	{
		// The flags stay true until OnGUI handles them in the Main mode, so a press made during
		// the key wait is acted on once the wait ends.
		if(Controller.MenuSelectKeyDown()||Controller.MissileKeyDown()){
			tempInputOK=true;
		}
		if(Controller.MenuCancelKeyDown()||Controller.GunKeyDown()){
			tempInputCancel=true;
		}
	}
	
	//GUIの描画はこのメソッド内で行う
	void OnGUI()
	{
		// Counts down by frame time with a floor of 0; the 0.5 set after a key press blocks
		// further key handling for about half a second.
		keyWait=Mathf.Clamp01(keyWait-Time.deltaTime);
		
		// Alpha = 1 - clamp01((fadeInTime - t) / fadeInTime); with fadeInTime 2, t = 0 gives 0, t
		// = 1 gives 0.5 and t >= 2 gives full opacity.
		GUI.color=Color.white-Color.black*Mathf.Clamp01((fadeInTime-Time.timeSinceLevelLoad)/fadeInTime);
		//GUIスキン設定
		GUI.skin=accountSkin;

		GUI.depth=1;
		//背景
		if(accountImage!=null){
			GUI.DrawTexture(Common.RectCenter(-960, -540, 1920, 1080), accountImage);
		}
		GUI.depth=2;
		//ボタンの色変更
		GUI.skin.button.normal.textColor=buttonColor-Color.black*0.7f;
		GUI.skin.button.hover.textColor=buttonColor;
		GUI.skin.button.active.textColor=buttonColor-Color.black*0.5f;
		GUI.skin.button.focused.textColor=buttonColor;
		//ラベルの色変更
		GUI.skin.label.normal.textColor=textColor-Color.black*0.2f;

		//その他フォント設定
		GUI.skin.button.font=buttonFont;
		GUI.skin.label.font=textFont;

		GUI.skin.button.alignment=TextAnchor.MiddleLeft;
		
		//メニュー表示--------
		//メニューボタンのリストを表示し、マウスで選択された位置を受け取る
		selectedIndex=GUIMenuButtonList(contents, focusIndex, "Center", new Vector2(-650,-350), 45, 370);
		
		if(selectedIndex>=0 && selectedIndex<(contents.Count-1)){
			SystemManager.PlayDecisionSE();
			menuMode=contents[selectedIndex].name;
		}
		if(selectedIndex==(contents.Count-1)){//エスケープ位置(オプションズ画面に戻る)
			SaveLoad.Save();
			SystemManager.PlayCancelSE();
			
			Application.LoadLevel("Option");
		}
		

		//Menu modeがMain場合、選択行変更
		if(keyWait<=0 && menuMode=="Main"){
			//↓キー　選択行を下に移動
			if(Controller.MenuDownKey()){
				SystemManager.PlaySelectSE();
				
				focusIndex++;
				// With four rows, focus 3 wraps to 0. Focus starts at -1, so a first down press
				// lands on row 0, and a first up press gives -2 and wraps to row 3.
				if(focusIndex>(contents.Count-1)){
					focusIndex=0;	//上限は次の行に0行目に移動
				}
				keyWait=0.5f;
			}
			//↑キー　選択行を上に移動
			else if(Controller.MenuUpKey()){
				SystemManager.PlaySelectSE();
				
				focusIndex--;
				if(focusIndex<0){
					focusIndex=(contents.Count-1);	//下限は前の行にlast行目に移動
				}
				keyWait=0.5f;
			}

			//オプション画面に戻る
			if(tempInputCancel){
				SaveLoad.Save();
				
				SystemManager.PlayCancelSE();
				Application.LoadLevel("Option");
				
				tempInputCancel=false;
				keyWait=0.5f;
			}
			
			//決定キー
			if(tempInputOK && focusIndex>=0){
				//選択行が最終行だったらメインメニューを抜ける
				if(focusIndex==(contents.Count-1)){
					// This only sets the cancel flag; the cancel check above has already run in
					// this pass, so the exit happens on a later OnGUI call.
					tempInputCancel=true;
				}
				//最終行の一つ前ならアカウント画面を読み込み直す
				else if(focusIndex==(contents.Count-2)){
					// With four rows this is Delete Account, which saves and reloads the "Account"
					// scene instead of switching mode.
					SaveLoad.Save();
					
					SystemManager.PlayDecisionSE();
					Application.LoadLevel("Account");
				}
				//それ以外ならメニューモードを切り替える準備
				else{
					SystemManager.PlayDecisionSE();
					
					//選択したアイテムにメニューモードを切り替える
					menuMode=contents[focusIndex].name;
					
					//メニュー繊維後、決定キーを直後に押して登録を防止するための休憩値
					keyWait=0.5f;
				}
				tempInputOK=false;
				// Focus returns to -1 after each confirm, so the next arrow press starts again
				// from the first or last row.
				focusIndex=-1;
			}
			else{
				tempInputOK=false;
			}
		}
		if(menuMode==" "+Gettext.VS.Strings.T("Create Account")){
			CreateAccountMenu();
		}
		if(menuMode==" "+Gettext.VS.Strings.T("Change Account")){
			ChangeAccountMenu();
		}
		if(menuMode==" "+Gettext.VS.Strings.T("Delete Account")){
			DeleteAccountMenu();
		}
	}
	
	//"Create Account"選択時に表示されるメニュー
	public void CreateAccountMenu()
	{int count=0;
		
		//アカウントが1つでも登録されているか確認
		int isContinue=-1;
		// isContinue ends as the highest slot with a non-empty accountName; names in slots 0 and 2
		// give 2, and no names leave -1.
		for(count=0;count<Common.AccountMaxNumber;count++){
			if(Common.SaveDataObj.account[count].accountName!=string.Empty){
				isContinue=count;
			}
		}
		
		//アカウントの登録が、空だったらメニュー選択画面に戻る
		if(isContinue==-1){
			menuMode="Main";
			return;
		}
	}
	
	public void ChangeAccountMenu()
	{
	}
	public void DeleteAccountMenu()
	{
	}
}
