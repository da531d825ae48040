/*
 * Builds a five-row menu of antialiasing levels (8x, 4x, 2x, none) plus Cancel. Choosing a level
 * stores the sample count in MyAccount.antiAliasing and applies it to
 * QualitySettings.antiAliasing. Every handler, Cancel included, then calls Deactivate, which moves
 * the initial focus to the row for the current level and saves, hides this menu, and shows and
 * activates the quality settings menu and its list. Start copies skin, fonts, colours, depth and
 * fade time from the OptionScript on the same GameObject, so that component has to be present
 * before this menu starts.
 */
using UnityEngine;
using System.Collections.Generic;

using static Common;

public class MenuAntiAliasing : MenuButtonListScript
{
	public	GUISkin	menuSkin;
	
	public	Font				textFont;
	public	Color				textColor;
	
	public	Font				buttonFont;
	public	Color				buttonColor;
	
	public	MenuQualitySettingsList	menuQualitySettingsList;
	public	MenuQualitySettings	menuQualitySettings;
	
	
	//==========================================================================================
    //          初期化
    //==========================================================================================
	void Start()
    {
		// Layout values: button position (0, -350), row size 40 and length 220. They are set
		// before base.Start runs at the end of this method.
		buttonPos = new Vector2(0.0f, -350.0f);
		buttonSize = 40;
		buttonLength = 220;
		
		// The menu starts inactive and hidden, and stays that way until Activate and Show are
		// called on it.
		is_activated = false;
		
		is_shown = false;
		
		
		//-----------------------------------------------------------------------------------------
		// 長押し受付時間 初期化
		keyWait = Common.keyWaitDefaultTime;
		
		
		//=========================================================================================
		contents = new List <Contents>(5);
		
		int i = 0;
		
		// Entries are added in the order High, Medium, Low, None, Cancel. The focus indices 0 to 3
		// used below and in Deactivate depend on this order.
		contents.Add(new Contents());
		contents[contents.Count - 1].name = " " + Gettext.VS.Strings.T("高(8x)");
		contents[contents.Count - 1].explanation = Gettext.VS.Strings.T("高品質なアンチエイリアスを適用します");
		// Every row uses BackMethod as its focus handler. Only the execute handler differs between
		// rows.
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].execute_method = HighMethod;
		i++;
		
		contents.Add(new Contents());
		contents[contents.Count - 1].name = " " + Gettext.VS.Strings.T("中(4x)");
		contents[contents.Count - 1].explanation = Gettext.VS.Strings.T("中程度なアンチエイリアスを適用します");
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].execute_method = MediumMethod;
		i++;
		
		contents.Add(new Contents());
		contents[contents.Count - 1].name = " " + Gettext.VS.Strings.T("低(2x)");
		contents[contents.Count - 1].explanation = Gettext.VS.Strings.T("低品質なアンチエイリアスを適用します");
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].execute_method = LowMethod;
		i++;
		
		contents.Add(new Contents());
		contents[contents.Count - 1].name = " " + Gettext.VS.Strings.T("なし");
		contents[contents.Count - 1].explanation = Gettext.VS.Strings.T("アンチエイリアスを適用しません");
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].execute_method = NoneMethod;
		i++;
		
		contents.Add(new Contents());
		contents[contents.Count - 1].name = " " + Gettext.VS.Strings.T("キャンセル");
		contents[contents.Count - 1].explanation = Gettext.VS.Strings.T("戻ります");
		contents[contents.Count - 1].focus_method = BackMethod;
		contents[contents.Count - 1].execute_method = ExitMethod;
		// Only the Cancel row gets a margine, set to 20.
		contents[contents.Count - 1].margine = 20;
		i++;
		
		
		//=========================================================================================
		if(QualitySettings.antiAliasing == 8)
		{
			set_initFocusIndex(0);
		}
		else if(QualitySettings.antiAliasing == 4)
		{
			set_initFocusIndex(1);
		}
		else if(QualitySettings.antiAliasing == 2)
		{
			set_initFocusIndex(2);
		}
		else if(QualitySettings.antiAliasing == 0)
		{
			set_initFocusIndex(3);
		}
		
		// Exit and escape both go to ExitMethod, so escape acts like choosing Cancel: it saves and
		// returns to the quality settings menu.
		exitMethod = ExitMethod;
		escapeMethod = ExitMethod;
		
		
		//=========================================================================================
		menuQualitySettingsList = GetComponent<MenuQualitySettingsList>();
		
		menuQualitySettings = GetComponent<MenuQualitySettings>();
		
		
		//=========================================================================================
		OptionScript optionscript = GetComponent<OptionScript>();
		
		menuSkin = optionscript.menuSkin;
		
		guiDepthContent = optionscript.guiDepthContent;
		
		textFont = optionscript.textFont;
		textColor = optionscript.textColor;
		
		buttonFont = optionscript.buttonFont;
		buttonColor = optionscript.buttonColor;
		
		fadeInTime = optionscript.fadeInTime;
		
		
		// The base class starts last, after contents, initial focus, handlers and styling have
		// been set.
		base.Start();
	}

	
	//==========================================================================================
    //          GUI表示
    //==========================================================================================
	void OnGUI()
    {
    	//-----------------------------------------------------------------------------------------
    	if(is_shown == true)
    	{
    		// GUISkin
    		GUI.skin = menuSkin;
    		
    		// Alpha rises from 0 to 1 over fadeInTime seconds after level load. For example, with
    		// fadeInTime 2 at 0.5 s, the clamp gives 1.5 / 2 = 0.75, so alpha is 0.25.
    		GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);
    		
    		GUI.skin.label.normal.textColor = textColor;
    		
    		GUI.skin.button.normal.textColor = buttonColor;
    		GUI.skin.button.hover.textColor = buttonColor;
    		GUI.skin.button.active.textColor = buttonColor;
			GUI.skin.button.focused.textColor = buttonColor;
    		
    		GUI.skin.label.font = textFont;
			GUI.skin.button.font = buttonFont;
			
			// Button text is left-aligned, which matches the leading space added to each row name.
			GUI.skin.button.alignment = TextAnchor.MiddleLeft;
		}
		
		
		// base.OnGUI is called whether or not is_shown is true. The skin changes above apply only
		// while the menu is shown.
		base.OnGUI();
    }
	
	
    //==========================================================================================
    //          メニュー選択
    //==========================================================================================
    public void Deactivate()
    {
    	//-------------------------------------------------------------------------------------
    	if(QualitySettings.antiAliasing == 8)
		{
			set_initFocusIndex(0);
		}
		else if(QualitySettings.antiAliasing == 4)
		{
			set_initFocusIndex(1);
		}
		else if(QualitySettings.antiAliasing == 2)
		{
			set_initFocusIndex(2);
		}
		else if(QualitySettings.antiAliasing == 0)
		{
			set_initFocusIndex(3);
		}
		
		// The save runs after any handler has already updated MyAccount.antiAliasing.
		SaveLoad.Save();
    	
    	//-------------------------------------------------------------------------------------
    	base.Deactivate();
    }
	

    /// <summary>
    /// This sets the value before calling Deactivate, so the focus re-sync sees 8 and picks row 0,
    /// and the save includes the new value.
    /// </summary>
    void HighMethod()
    {
    	SystemManager.PlayDecisionSE();
    	
    	MyAccount.antiAliasing = 8;
		QualitySettings.antiAliasing = MyAccount.antiAliasing;
    	
    	Deactivate();
    	Hide();
    	
    	// Control goes back to the quality settings menu and its list. Its keyWait is reset to the
    	// default long-press time, just as Start does for this menu.
    	menuQualitySettingsList.Show();
    	menuQualitySettings.Activate();
    	menuQualitySettings.Show();
    	menuQualitySettings.keyWait = Common.keyWaitDefaultTime;
    }
    
    /// <summary>
    /// Same sequence as HighMethod, with 4 samples; Deactivate then focuses row 1.
    /// </summary>
    void MediumMethod()
    {
    	SystemManager.PlayDecisionSE();
    	
    	MyAccount.antiAliasing = 4;
		QualitySettings.antiAliasing = MyAccount.antiAliasing;
    	
    	Deactivate();
    	Hide();
    	
    	menuQualitySettingsList.Show();
    	menuQualitySettings.Activate();
    	menuQualitySettings.Show();
    	menuQualitySettings.keyWait = Common.keyWaitDefaultTime;
    }
    
    /// <summary>
    /// Same sequence as HighMethod, with 2 samples; Deactivate then focuses row 2.
    /// </summary>
    void LowMethod()
    {
    	SystemManager.PlayDecisionSE();
    	
    	MyAccount.antiAliasing = 2;
		QualitySettings.antiAliasing = MyAccount.antiAliasing;
    	
    	Deactivate();
    	Hide();
    	
    	menuQualitySettingsList.Show();
    	menuQualitySettings.Activate();
    	menuQualitySettings.Show();
    	menuQualitySettings.keyWait = Common.keyWaitDefaultTime;
    }
    
    /// <summary>
    /// Same sequence as HighMethod, with 0 samples (antialiasing off); Deactivate then focuses row
    /// 3.
    /// </summary>
    void NoneMethod()
    {
    	SystemManager.PlayDecisionSE();
    	
    	MyAccount.antiAliasing = 0;
		QualitySettings.antiAliasing = MyAccount.antiAliasing;
    	
    	Deactivate();
    	Hide();
    	
    	menuQualitySettingsList.Show();
    	menuQualitySettings.Activate();
    	menuQualitySettings.Show();
    	menuQualitySettings.keyWait = Common.keyWaitDefaultTime;
    }
	
	/// <summary>
	/// Plays the cancel sound and leaves the setting unchanged. Deactivate still re-syncs the focus
	/// and saves before the quality settings menu is reshown.
	/// </summary>
	void ExitMethod()
    {
    	SystemManager.PlayCancelSE();
    	
    	Deactivate();
    	Hide();
    	
    	menuQualitySettingsList.Show();
    	menuQualitySettings.Activate();
    	menuQualitySettings.Show();
    	menuQualitySettings.keyWait = Common.keyWaitDefaultTime;
    }
}
