/*
 * Shows a single label row naming the current language, kept in step with the MenuLanguageSettings
 * component on the same GameObject. Start creates the row with placeholder handlers and copies its
 * style from OptionScript. Each OnGUI copies tooltip, explanation, execute handler and focus from
 * MenuLanguageSettings, rebuilds the language name from MyAccount.language, and draws the row.
 * After drawing, a mouse hover on this list can move the focus, and that focus is written back
 * into MenuLanguageSettings, so the two menus share one focus index.
 */
using UnityEngine;
using System.Collections.Generic;

using static Common;

using System; // いったん追加

public class MenuLanguageSettingsList : MenuLabelListWithClickableScript
{
	public	GUISkin 			menuSkin;
	
	
	//==========================================================================================
    //          初期化
    //==========================================================================================
    void Start()
    {
		menuPos = new Vector2(-230.0f, -350.0f);
		menuSize = 40;
		menuLength = 400;
		
		is_shown = false;
		
		is_activated = false;
		
		// The loop runs to Capacity, so exactly one row is created. It has an empty explanation
		// and NullMethod handlers until OnGUI copies the real ones.
		contents = new List <Contents>(1);
		
		for(int i = 0; i < contents.Capacity; i++)
		{
			contents.Add(new Contents());
			contents[i].explanation = string.Empty;
			
			contents[i].focus_method = NullMethod;
			contents[i].execute_method = NullMethod;
		}
		
		
		//-----------------------------------------------------------------------------------------
		//	Steamまわり
		AchievementManager am = AchievementManager.Instance;
		
	    // The Steam language is only fetched and logged; the label below does not use it.
	    string ret = am.SteamGetCurrentLanguage();
	
	    Debug.Log("Steam:" + ret);
		
		//-----------------------------------------------------------------------------------------
		int i_c = 0;
				
		// "jp" gives the Japanese label and "en" the English one. Any other value, including null,
		// shows "Undefined".
		if(MyAccount.language == "jp")
		{
			contents[i_c].name = Gettext.VS.Strings.T("日本語(Japanese)");
		}
		else if(MyAccount.language == "en")
		{
			contents[i_c].name = Gettext.VS.Strings.T("English");
		}
		else
		{
			contents[i_c].name = Gettext.VS.Strings.T("Undefined");
		}
		
		i_c++;
		
		
		//-----------------------------------------------------------------------------------------
		OptionScript optionscript = base.GetComponent<OptionScript>();
		
		menuSkin = optionscript.menuSkin;
		
		guiDepthContent = optionscript.guiDepthContent;
		
		textFont = optionscript.textFont;
		textColor = optionscript.textColor;
		
		fadeInTime = optionscript.fadeInTime;
		
		
		base.Start();
	}
	
	
	//==========================================================================================
    //          メニュー選択
    //==========================================================================================
	void OnGUI()
	{
		int i_c = 0;
		
		MenuLanguageSettings scriptCS = GetComponent<MenuLanguageSettings>();
		
		// Rows are copied only while this list has no more rows than MenuLanguageSettings, so
		// indexing its contents with i_c stays in range. For example, with one row here and two
		// there, row 0 mirrors its row 0.
		if(contents.Count <= scriptCS.contents.Count)
		{
			for(i_c = 0; i_c < contents.Count; i_c++)
			{
					contents[i_c].toolTip = "indicater_" + i_c + "_" + scriptCS.contents[i_c].name;	// インジケータＵＩ識別名
				
				contents[i_c].explanation = scriptCS.contents[i_c].explanation;
				
				contents[i_c].execute_method = scriptCS.contents[i_c].execute_method;
			}
		}
		
		focusIndex = scriptCS.focusIndex;	// 正直重くなるからちょっと避けたいが...(以前は、ボタンをクリックすると、メニューを閉じて、開いてみたいなのを処理で無理やりやってた気が)
		
		// For example, if the other menu's focus is 1 and this list has one row, the focus becomes
		// -1 so it is never used as an index into contents.
		if(focusIndex >= contents.Count)	// 他メニューの数が多いとき
		{
			focusIndex = -1;
		}
		
		
		i_c = 0;
		
		// The name is rebuilt every frame, so a language change shows without restarting this
		// menu.
		if(MyAccount.language == "jp")
		{
			contents[i_c].name = Gettext.VS.Strings.T("日本語(Japanese)");
		}
		else if(MyAccount.language == "en")
		{
			contents[i_c].name = Gettext.VS.Strings.T("English");
		}
		else
		{
			contents[i_c].name = Gettext.VS.Strings.T("Undefined");
		}
		
		i_c++;
		
		
		// GUISkin
    	GUI.skin = menuSkin;
		
		
		base.OnGUI();
		
		
		//-----------------------------------------------------------------------------------------
		if((menuButtonMouseHoverIndex >= 0) && (menuButtonMouseHoverIndex != focusIndex) && (scriptCS.isMouseMoved == true) && (scriptCS.is_activated == true))	// マウスが他のメニューにも重なった時（同じ項目数のメニュー限定）		
		{
			// The hovered row becomes the focus. The mouse tracking is reset so the same movement
			// is not taken again on the next frame.
			focusIndex = menuButtonMouseHoverIndex;
			isMouseMoved = false;
			mousePosition = Input.mousePosition;
			prevMousePosition = mousePosition;
		}
		//-----------------------------------------------------------------------------------------
		
		
		if((focusIndex != scriptCS.focusIndex) && (focusIndex >= 0))
		{
			scriptCS.focusIndex = focusIndex;
		}
	}
}
