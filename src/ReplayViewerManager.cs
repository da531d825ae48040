/*
 * Lists saved replay files as menu entries and shows the details of the focused or hovered one.
 * Start scans the replay directory for valid .dat files and keeps their basic data in
 * replayDataList. It adds one entry per replay, or a placeholder when there are none, followed by
 * a return-to-title entry. OnGUI styles the skin, lets the base class draw, and then draws the
 * chosen replay's mission image, names, date, unit, weapons, time, result and score. Choosing a
 * replay fades out, loads it into Common.replayManager and opens its start scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;


public class ReplayViewerManager : MenuButtonListWithScrollScript {
	
	public Texture menuImage;
	public AudioClip menuBGM;
	public GUISkin menuSkin;
	public Font textFont;
	public Color textColor;
	public Font buttonFont;
	public Color buttonColor;


	List<ReplayManager.ReplayBasicData> replayDataList;

	void Start(){

		SystemManager.FadeInOutAlpha = 0.0f;
		if(menuBGM != null)SystemManager.PlayBGM(menuBGM);


		int i;

		//Read replay directory
		replayDataList = new List<ReplayManager.ReplayBasicData>();
		string[] replayPath = Directory.GetFiles(ReplayManager.currentDirectory,"*.dat");
		for(i=0 ; i < replayPath.Length ; i++){
			// Skipping the directory length plus one separator leaves the bare file name, so
			// dir/a.dat becomes a.dat.
			if(ReplayManager.isValidReplayFile(replayPath[i].Substring(ReplayManager.currentDirectory.Length+1))){
				ReplayManager.ReplayBasicData retDat = ReplayManager.GetReplayBasicData(replayPath[i].Substring(ReplayManager.currentDirectory.Length+1));
				replayDataList.Add(retDat);
			}
		}

		if(replayDataList.Count > 0){
			// The first Count entries share indices with replayDataList. OnGUI and LoadReplayScene
			// rely on this when they read replayDataList by focus or button index.
			contents = new List<Common.Contents>(replayDataList.Count+1);
			for(i=0 ; i<replayDataList.Count ; i++){
				contents.Add(new Common.Contents());
				contents[i].name = " "+replayDataList[i].fileName;
				contents[i].focus_method = ForwardMethod;
				contents[i].focus_method += BackMethod;
				contents[i].explanation = replayDataList[i].date.ToString(Gettext.VS.Strings.T("記録日時 ")+"yyyy/MM/dd HH:mm:ss");
				// This replaces the date text set just above, so the displayed explanation is the
				// selection prompt.
				contents[i].explanation = Gettext.VS.Strings.T("開始するリプレイを選択してください");
				contents[i].margine = 0*i;
				contents[i].execute_method = StartRplay;
			}
			set_initFocusIndex(0);
		}else{
			contents = new List<Common.Contents>(2);
			i=0;
			contents.Add(new Common.Contents());
			contents[i].name = " "+Gettext.VS.Strings.T("リプレイデータがありません");
			contents[i].focus_method = BackMethod;
			contents[i].explanation = Gettext.VS.Strings.T("タイトル画面に戻る");
			contents[i].execute_method = NullMethod;
			i++;
			// Initial focus goes to the return entry at index 1, because the placeholder does
			// nothing.
			set_initFocusIndex(1);
		}



		// i is the next free slot: Count after the replay loop, or 1 after the placeholder. The
		// title entry therefore always lands last.
		contents.Add(new Common.Contents());
		contents[i].name = " "+Gettext.VS.Strings.T("タイトルに戻る");
		contents[i].focus_method = BackMethod;
		contents[i].explanation = Gettext.VS.Strings.T("タイトル画面に戻る");
		contents[i].execute_method = ExitMethod;

		exitMethod = ExitMethod;
		escapeMethod = ExitMethod;

		ScriptFunction.IsCampaignMode = false;
		// base.Start runs only after contents and the initial focus are in place.
		base.Start();
	}

	void OnGUI(){
		if(is_shown){
			GUI.color = Color.white;
			GUI.skin = menuSkin;
			if(menuImage != null)GUI.DrawTexture(Common.RectCenter(-960,-540,1920,1080),menuImage);
			GUI.skin.label.font = textFont;
			GUI.skin.label.normal.textColor = textColor;
			GUI.skin.button.font = buttonFont;
			GUI.skin.button.alignment = TextAnchor.MiddleLeft;
			GUI.skin.button.normal.textColor = buttonColor-Color.black*0.7f;
			GUI.skin.button.hover.textColor = buttonColor;
			GUI.skin.button.active.textColor = buttonColor-Color.black*0.5f;
			GUI.skin.button.focused.textColor = buttonColor;
		}

		base.OnGUI();

		//focusIndexとtooltipによって表示するリプレイデータを更新
		int replayIndex = focusIndex;
		for(int i=0 ; i<replayDataList.Count ; i++){
			if(GUI.tooltip == "button"+i+contents[i].name)replayIndex = i;
		}
		
		// The range check skips the details when focus is on the return entry, whose index equals
		// Count, and also whenever the list is empty.
		if(replayIndex >= 0 && replayIndex < replayDataList.Count){
			GUI.color = Color.white;
			// missionID indexes the mission array directly, and difficulty indexes DifficultyName.
			GUI.DrawTexture(Common.RectCenter(+10,-280,640,480),Common.MissionList.missionList[replayDataList[replayIndex].missionID].image);
			GUI.color = Color.white*0.8f;
			GUI.skin.label.alignment = TextAnchor.MiddleLeft;

			// Font sizes scale with screen height relative to 1080. On a 720-pixel-high screen, 50
			// becomes 33.
			GUI.skin.label.fontSize = (int)(50*Screen.height/1080f);
			GUI.Label(Common.RectCenter( 10,-380,700,80),Common.MissionList.missionList[replayDataList[replayIndex].missionID].missionName);
			GUI.Label(Common.RectCenter(470,-380,230,80),Common.DifficultyName[replayDataList[replayIndex].difficulty]);
			
			GUI.skin.label.fontSize = (int)(30*Screen.height/1080f);
			GUI.Label(Common.RectCenter( 10, 210,300,40),Gettext.VS.Strings.T("プレイ日時"));
			// Only format 1 stores unit and weapons; other formats leave those two rows empty.
			if(replayDataList[replayIndex].dataFormat == 1){
				GUI.Label(Common.RectCenter( 10, 250,300,40),Gettext.VS.Strings.T("機体"));
				GUI.Label(Common.RectCenter( 10, 290,300,40),Gettext.VS.Strings.T("兵装"));
			}
			GUI.Label(Common.RectCenter( 10, 330,300,40),Gettext.VS.Strings.T("プレイ時間"));
			GUI.Label(Common.RectCenter( 10, 370,300,40),Gettext.VS.Strings.T("リザルト"));
			GUI.Label(Common.RectCenter( 10, 410,300,40),Gettext.VS.Strings.T("スコア"));

			GUI.skin.label.alignment = TextAnchor.MiddleRight;
			GUI.Label(Common.RectCenter(140, 210,500,40),""+replayDataList[replayIndex].date.ToString());

			if(replayDataList[replayIndex].dataFormat == 1){
				// The unit is looked up by name in the player unit cache; an unknown unit leaves
				// the unit and weapon values empty.
				GameObject playerUnit = GetPlayerUnit(replayDataList[replayIndex].unitName);
				if(playerUnit != null)GUI.Label(Common.RectCenter(240, 250,400,40),playerUnit.GetComponent<DynamicObject>().profileInHanger.name);
				StringBuilder sb = new StringBuilder();
				// Writes one name per pylon of the unit, joined with slashes. An empty recorded
				// name shows as ---, so two pylons can give A/---.
				for(int i=0 ; playerUnit != null && i<playerUnit.GetComponent<FCS>().weapon.Length ; i++){
					if(replayDataList[replayIndex].weaponName[i] == null || replayDataList[replayIndex].weaponName[i] == string.Empty){
						sb.Append("---");
					}else{
						WeaponObject w = GetPlayerUnitWeapon(playerUnit.GetComponent<FCS>(),i,replayDataList[replayIndex].weaponName[i]);
						// A recorded name that matches no weapon on that pylon adds nothing,
						// leaving only the slash.
						if(w){
							sb.Append(w.unitName);
						}
					}
					if(i < playerUnit.GetComponent<FCS>().weapon.Length-1)sb.Append("/");
				}
				GUI.Label(Common.RectCenter(140, 290,500,40),sb.ToString());
				// clearTime is cut to whole seconds and shown as a TimeSpan, so 125.7 gives
				// 00:02:05.
				GUI.Label(Common.RectCenter(340 ,330,300,40),""+new TimeSpan(0,0,(int)replayDataList[replayIndex].clearTime).ToString());
				if(replayDataList[replayIndex].clearStatus){
					GUI.Label(Common.RectCenter(340 ,370,300,40),Gettext.VS.Strings.T("ミッション成功"));
				}else{
					GUI.Label(Common.RectCenter(340 ,370,300,40),Gettext.VS.Strings.T("ミッション失敗"));
				}
				GUI.Label(Common.RectCenter(340 ,410,300,40),""+replayDataList[replayIndex].score);
			}else{
				GUI.Label(Common.RectCenter(340 ,330,300,40),""+new TimeSpan(0,0,(int)replayDataList[replayIndex].clearTime).ToString());
				if(replayDataList[replayIndex].clearStatus){
					GUI.Label(Common.RectCenter(340 ,370,300,40),Gettext.VS.Strings.T("ミッション成功"));
				}else{
					GUI.Label(Common.RectCenter(340 ,370,300,40),Gettext.VS.Strings.T("ミッション失敗"));
				}
				GUI.Label(Common.RectCenter(340 ,410,300,40),""+replayDataList[replayIndex].score);
			}
		}
	}

	void StartRplay() {
		print("[Results] Pressed" + focusIndex);
		SystemManager.PlayDecisionSE();
		Deactivate();
		Hide();

		// The menu is deactivated and hidden first, and the coroutine then does the fade and the
		// load.
		StartCoroutine(LoadReplayScene());
		set_initFocusIndex(focusIndex);
	}

	IEnumerator LoadReplayScene(){

		FadeOut(1.0f);
		// Waits 1.1 s, just past the 1 s fade, before touching the replay manager.
		yield return StartCoroutine(Common.WaitTime(1.1f));
		Common.testMode = false;
		//リプレイマネージャが再生中でなければ
		if(!Common.replayManager.IsPlaying){
			Common.replayManager.replayViewerMode = ReplayManager.ViewerModeEnum.VIEWER;
		}
		// Reads replayDataList at focusIndex, which must still point at a replay entry here.
		Common.replayManager.LoadReplay(replayDataList[focusIndex]);
		Common.replayManager.StartReplay("ReplayViewer"); 	//リプレイビューワから起動
		// The scene comes from the loaded replay's startScene, so LoadReplay must run before this
		// line.
		Application.LoadLevel(Common.replayManager.replayData.startScene);
	}

	void ErrorMethod() {
		print("[Error] Pressed");
		SystemManager.PlayErrorSE();
	}

	void ExitMethod() {
		print("[Exit] Pressed");
		SaveLoad.Save();
		SystemManager.PlayCancelSE();
		Application.LoadLevel("Title");
	}

	GameObject GetPlayerUnit(string name){
		// A linear search over a copy of the cache: the first GameObject whose name matches wins,
		// and null means none matched.
		GameObject[] gs = Common.PlayerUnitCache.ToArray();
		for(int i=0 ; i<gs.Length ; i++){
			if(gs[i].name == name)return gs[i];
		}
		return null;
	}
	
	/// <summary>
	/// Searches one pylon's weapon choices for a weapon object with the given name. It returns that
	/// object's WeaponObject component, or null when nothing matches.
	/// </summary>
	WeaponObject GetPlayerUnitWeapon(FCS fcs,int pylonID,string weaponName){

		for(int j=0 ; j<fcs.weapon[pylonID].weaponData.Length ; j++){
			if(fcs.weapon[pylonID].weaponData[j].name.name == weaponName){
				return fcs.weapon[pylonID].weaponData[j].name.GetComponent<WeaponObject>();
			}
		}
		
		return null;
	}
}
