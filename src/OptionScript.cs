/*
 * Root of the options menu, used both as its own scene and as an overlay opened from pause or
 * replay. Awake chooses the skin by context, fills in missing fonts, and adds the six submenu
 * components to this GameObject. Start builds the entry list (the language entry only in the
 * Option scene) and looks up each submenu's list component. Each entry handler saves through
 * Deactivate, hides this menu, then activates and shows one submenu with focus 0 along with its
 * list. ExitMethod either loads the Title scene or removes every menu component, reactivates the
 * pause or replay menu, and destroys itself last.
 */
using UnityEngine;
using System.Collections.Generic;

using static Common;	// FPS表示用

using System; // いったん追加

public class OptionScript : MenuButtonListScript
{
	public	Texture				menuImage;			// (water gside)
	public	AudioClip			menuBGM;
	public	GUISkin				menuSkin;
	/// <summary>
	/// Start overwrites this default of 10 with 1. It is applied as GUI.depth only in the Option
	/// scene branch of OnGUI.
	/// </summary>
	public	int					guiDepthBg = 10;
	
	public	Font				textFont;
	public	Color				textColor;
	
	public	Font				buttonFont;
	public	Color				buttonColor;
	
	public	MenuGameSettings		menuGameSettings;
	public	MenuGameSettingsList	menuGameSettingsList;
	
	public	MenuAudioSettings		menuAudioSettings;
	public	MenuAudioSettingsList	menuAudioSettingsList;
	
	public	MenuVideoSettings		menuVideoSettings;
	public	MenuVideoSettingsList	menuVideoSettingsList;
	
	public	MenuQualitySettings		menuQualitySettings;
	public	MenuQualitySettingsList	menuQualitySettingsList;
	
	public	MenuControllerSettings		menuControllerSettings;
	public	MenuControllerSettingsList	menuControllerSettingsList;
	
	public	MenuLanguageSettings		menuLanguageSettings;
	public	MenuLanguageSettingsList	menuLanguageSettingsList;
	
	/// <summary>
	/// Awake fills this with GetComponent. When it is non-null, Awake takes the replay menu's skin
	/// and OnGUI draws a dimmed backdrop.
	/// </summary>
	public	MenuReplay			menuReplay;							// ポーズメニューから設定を開いた時用
	
	
	//==========================================================================================
    //          初期化
    //==========================================================================================
    void Awake()
    {
		//-----------------------------------------------------------------------------------------
		menuReplay = GetComponent<MenuReplay>();
		
		// Skin priority: the options-scene skin in the Option scene, otherwise the replay menu's
		// skin if a MenuReplay is present, otherwise the HUD message skin from Resources.
		if(Application.loadedLevelName == Gettext.VS.Strings.T("Option"))
		{
			menuSkin = Resources.Load("Frame/Title/Option/Scene/MenuGUI") as GUISkin;
		}
		else if(menuReplay != null)		// 前にリプレイを見て来たとき
		{
			menuSkin = menuReplay.menuSkin;
		}
		else
		{
			menuSkin = Resources.Load("System/HUDSystem/Message") as GUISkin;
		}
		
		
		//-----------------------------------------------------------------------------------------
		if(textFont == null)
		{
			// textFont is resolved first so that buttonFont, when unset, can fall back to it.
			textFont = Resources.Load("Arial") as Font;
		}
		
		if(buttonFont == null)
		{
			buttonFont = textFont;
		}
		
		
		//-----------------------------------------------------------------------------------------
		is_activated = false;
		
		is_shown = false;
		
		
		//-----------------------------------------------------------------------------------------
		menuGameSettings = this.gameObject.AddComponent<MenuGameSettings>();
		
		menuAudioSettings = this.gameObject.AddComponent<MenuAudioSettings>();
		
		menuVideoSettings = this.gameObject.AddComponent<MenuVideoSettings>();
		
		menuQualitySettings = this.gameObject.AddComponent<MenuQualitySettings>();
		
		menuControllerSettings = this.gameObject.AddComponent<MenuControllerSettings>();
		
        menuLanguageSettings = this.gameObject.AddComponent<MenuLanguageSettings>();
    }
	
	//==========================================================================================
    //          初期化
    //==========================================================================================

    void Start()
    {
		if(Application.loadedLevelName == Gettext.VS.Strings.T("Option"))
		{
			// Menu music plays only in the Option scene, and only when a clip is assigned.
			if(menuBGM != null)
			{
				SystemManager.PlayBGM(menuBGM);
			}
			
			guiDepthContent = 0;
		}
		else
		{
			// ポーズメニュー
			
			guiDepthContent = 0;
		}
		
		
		// Any inspector colours are overwritten with white.
		textColor = Color.white;
		
		buttonColor = Color.white;
		
		
		//-----------------------------------------------------------------------------------------
		is_activated = true;
		
		is_shown = true;
		
		// With fadeInTime 0 and positive time since level load, the fade quotient in OnGUI is (0 -
		// t) / 0, which is negative infinity and clamps to 0, giving full opacity.
		fadeInTime = 0.0f;
		
		
		//-----------------------------------------------------------------------------------------
		buttonPos = new Vector2(-650.0f, -350.0f);
		buttonSize = 50;
		buttonLength = 570;
		
		//-----------------------------------------------------------------------------------------
		initFocusIndex = -1;
		// set_initFocusIndex(0) below then picks the first entry as the initial focus.
		focusIndex = -1;
		
		// 初期化時編集
		keyWait = Common.keyWaitDefaultTime;
		
		//-----------------------------------------------------------------------------------------
		guiDepthBg = 1;
		
		//-----------------------------------------------------------------------------------------
        contents = new List<Contents>();
        
        
		int i = 0;
		
		// Each submenu entry chains BackMethod and ForwardMethod with +=, so focusing it runs both
		// in that order. The exit entry gets only BackMethod.
		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("ゲーム設定");
		contents[i].explanation = Gettext.VS.Strings.T("ゲーム中の各種設定を行います");
		contents[i].focus_method = BackMethod;
		contents[i].focus_method += ForwardMethod;
		contents[i].execute_method = GameSettingsMethod;
		i++;
		
		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("オーディオ設定");
		contents[i].explanation = Gettext.VS.Strings.T("音の設定を行います");
		contents[i].focus_method = BackMethod;
		contents[i].focus_method += ForwardMethod;
		contents[i].execute_method = AudioSettingsMethod;
		i++;
		
		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("画面設定");
		contents[i].explanation = Gettext.VS.Strings.T("画面の設定を行います");
		contents[i].focus_method = BackMethod;
		contents[i].focus_method += ForwardMethod;
		contents[i].execute_method = VideoSettingsMethod;
		i++;
		
		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("エフェクト設定");
		contents[i].explanation = Gettext.VS.Strings.T("エフェクト等の品質の設定を行います");
		contents[i].focus_method = BackMethod;
		contents[i].focus_method += ForwardMethod;
		contents[i].execute_method = QualitySettingsMethod;
		i++;
		
		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("コントローラー設定");
		contents[i].explanation = Gettext.VS.Strings.T("コントローラーの設定を行います");
		contents[i].focus_method = BackMethod;
		contents[i].focus_method += ForwardMethod;
		contents[i].execute_method = ControllerSettingsMethod;
		i++;
		
		// 言語設定はディレクトリを積める前提で組んでいるため、オプション以外では機能させないように修正する。
		if(Application.loadedLevelName == "Option")
		{
		
		// Without this entry the exit row sits at index 5 instead of 6. For example, the pause
		// overlay has six entries and the Option scene has seven.
		contents.Add(new Contents());
		contents[i].name = " " + Gettext.VS.Strings.T("言語設定(Language)");
		contents[i].explanation = Gettext.VS.Strings.T("言語の設定をします Language Settings");
		contents[i].focus_method = BackMethod;
		contents[i].focus_method += ForwardMethod;
		contents[i].execute_method = LanguageSettingsMethod;
		i++;
		
		}
		
		contents.Add(new Contents());
		// The exit label depends on context: "back to title" in the Option scene, plain "back"
		// elsewhere.
		if(Application.loadedLevelName == Gettext.VS.Strings.T("Option"))
		{
			contents[i].name = " " + Gettext.VS.Strings.T("タイトルに戻る");
			contents[i].explanation = Gettext.VS.Strings.T("タイトル画面に戻ります");
		}
		else
		{
			contents[i].name = " " + Gettext.VS.Strings.T("戻る");
			contents[i].explanation = Gettext.VS.Strings.T("戻ります");
		}
		contents[i].focus_method = BackMethod;
		contents[i].execute_method = ExitMethod;
		// Only the exit row gets a margine, set to 50.
		contents[i].margine = 50;
		i++;
		
        //-----------------------------------------------------------------------------------------
		set_initFocusIndex(0);
		
		// Escape is routed to the same ExitMethod as the exit entry.
		exitMethod = ExitMethod;
		escapeMethod = ExitMethod;
		
        //-----------------------------------------------------------------------------------------
		menuGameSettingsList = GetComponent<MenuGameSettingsList>();
		
		menuAudioSettingsList = GetComponent<MenuAudioSettingsList>();
		
		menuVideoSettingsList = GetComponent<MenuVideoSettingsList>();
		
		menuQualitySettingsList = GetComponent<MenuQualitySettingsList>();
		
		menuControllerSettingsList = GetComponent<MenuControllerSettingsList>();
		
		menuLanguageSettingsList = GetComponent<MenuLanguageSettingsList>();
		
		
		// The base class starts only after the entries, initial focus and exit handlers are set.
		base.Start();
    }
	

	//==========================================================================================
    //          GUI表示
    //==========================================================================================
    void OnGUI()
    {
    	GUI.skin = menuSkin;
    	
		//-------------------------------------------------------------------------------------
		// ポーズメニューの場合
		if(menuReplay != null)	// 前にリプレイを見て来たとき
		{
			// Multiplying black by 0.6 also scales alpha, so the full-screen box is tinted 60 %
			// opaque black.
			GUI.color = Color.black * 0.6f;

    		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
		}
		
		
		//-------------------------------------------------------------------------------------
		if(menuImage != null)
		{
			GUI.DrawTexture(RectCenter(-960.0f, -540.0f, 1920.0f, 1080.0f), menuImage);
		}
    	
		//-------------------------------------------------------------------------------------
    	if(is_shown == true)
    	{
    		if(Application.loadedLevelName == Gettext.VS.Strings.T("Option"))
    		{
    			// オプション画面
    			
    			// fading
    			GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);
    			
    			// GUISkin
    			GUI.skin = menuSkin;
    			// GUI.depth uses guiDepthBg, which Start set to 1.
    			GUI.depth = guiDepthBg;
    			
    			GUI.skin.label.normal.textColor = textColor;
    			
    			GUI.skin.button.normal.textColor = buttonColor;
    			GUI.skin.button.hover.textColor = buttonColor;
    			GUI.skin.button.active.textColor = buttonColor;
    			GUI.skin.button.focused.textColor = buttonColor;
    			
    			GUI.skin.label.font = textFont;
    			GUI.skin.button.font = buttonFont;
    			
    			// Colour is reset to opaque white after the skin setup, so whatever the fade line
    			// computed does not reach the base drawing.
    			GUI.color = Color.white;
    		}
    		else
    		{
    			// GUISkin
    			GUI.skin.label.font = textFont;
				// Label size scales with screen height from 35 at 1080. For example, a 720-pixel
				// screen gives 35 * 720 / 1080 = 23.3, truncated to 23.
				GUI.skin.label.fontSize = (int)(35.0f * Screen.height / 1080.0f);
				GUI.skin.label.alignment = TextAnchor.UpperCenter;
				GUI.skin.label.fontStyle = FontStyle.Normal;
				
    			GUI.skin.label.normal.textColor = textColor;
    			
    			GUI.skin.button.normal.textColor = buttonColor;
    			GUI.skin.button.hover.textColor = buttonColor;
    			GUI.skin.button.active.textColor = buttonColor;
    			GUI.skin.button.focused.textColor = buttonColor;
    			
    			GUI.skin.label.font = textFont;
    			GUI.skin.button.font = buttonFont;
    			
    			GUI.color = Color.white;
    		}
    		
    		// These fonts and the left alignment apply after either branch, so both contexts draw
    		// buttons the same way.
    		GUI.skin.label.font = textFont;
			GUI.skin.button.font = buttonFont;
			
			GUI.skin.button.alignment = TextAnchor.MiddleLeft;
		}
		
		
		//-------------------------------------------------------------------------------------
		base.OnGUI();
		
	    
		//-------------------------------------------------------------------------------------
		if(is_shown == true)
	    {
	    	// The explanation text is updated after the base draw, and only while the menu is
	    	// shown.
	    	Common.MenuUpdateExplanation();
		}
    }



	//==========================================================================================
    //          メニュー選択
    //==========================================================================================
    void Deactivate()
    {
    	//-------------------------------------------------------------------------------------
		SaveLoad.Save();
    	
    	//-------------------------------------------------------------------------------------
    	base.Deactivate();
    }
    
    /// <summary>
    /// Handler pattern shared by all six submenu entries: play the decision sound, Deactivate
    /// (which saves), hide this menu, then activate and show the submenu with focus 0 and show its
    /// list.
    /// </summary>
    void GameSettingsMethod()
    {
    	SystemManager.PlayDecisionSE();
    	
    	Deactivate();
    	Hide();
    	
    	menuGameSettings.Activate();
    	menuGameSettings.Show();
    	menuGameSettings.set_initFocusIndex(0);
    	
    	menuGameSettingsList.Show();
    }
    
    /// <summary>
    /// Audio submenu, using the same sequence as GameSettingsMethod.
    /// </summary>
    void AudioSettingsMethod()
    {
    	SystemManager.PlayDecisionSE();
    	
    	Deactivate();
    	Hide();
    	
    	menuAudioSettings.Activate();
    	menuAudioSettings.Show();
    	menuAudioSettings.set_initFocusIndex(0);
    	
    	menuAudioSettingsList.Show();
    }
    
    /// <summary>
    /// Video submenu, using the same sequence as GameSettingsMethod.
    /// </summary>
    void VideoSettingsMethod()
    {
    	SystemManager.PlayDecisionSE();
    	
    	Deactivate();
    	Hide();
    	
    	menuVideoSettings.Activate();
    	menuVideoSettings.Show();
    	menuVideoSettings.set_initFocusIndex(0);
    	
    	menuVideoSettingsList.Show();
    }
    
    /// <summary>
    /// Quality submenu, using the same sequence as GameSettingsMethod. MenuAntiAliasing returns to
    /// this submenu.
    /// </summary>
    void QualitySettingsMethod()
    {
    	SystemManager.PlayDecisionSE();
    	
    	Deactivate();
    	Hide();
    	
    	menuQualitySettings.Activate();
    	menuQualitySettings.Show();
    	menuQualitySettings.set_initFocusIndex(0);
    	
    	menuQualitySettingsList.Show();
    }
    
    /// <summary>
    /// Controller submenu, using the same sequence as GameSettingsMethod.
    /// </summary>
    void ControllerSettingsMethod()
    {
    	SystemManager.PlayDecisionSE();
    	
    	Deactivate();
    	Hide();
    	
    	menuControllerSettings.Activate();
    	menuControllerSettings.Show();
    	menuControllerSettings.set_initFocusIndex(0);
    	
    	menuControllerSettingsList.Show();
    }
    
    /// <summary>
    /// Reachable only where the language entry was added, which is when the loaded level name
    /// equals "Option".
    /// </summary>
    void LanguageSettingsMethod()
    {
    	SystemManager.PlayDecisionSE();
    	
    	Deactivate();
    	Hide();
    	
    	menuLanguageSettings.Activate();
    	menuLanguageSettings.Show();
    	menuLanguageSettings.set_initFocusIndex(0);
    	
    	menuLanguageSettingsList.Show();
    }
    
    
    void ExitMethod()
    {
    	// The save happens before either branch, so settings persist whether the Title scene loads
    	// or the overlay closes.
    	SaveLoad.Save();

		SystemManager.PlayCancelSE();
		
		if(Application.loadedLevelName == Gettext.VS.Strings.T("Option"))
		{
			Application.LoadLevel("Title");
		}
		else
		{
			Deactivate();
    		Hide();
    		
    		// Every submenu is deactivated and hidden before its component is destroyed.
    		CloseAllSubMenu();
    		
    		// Unity's Destroy takes effect after the current frame, so the GetComponent lookups
    		// for MenuPause and MenuReplay further down are unaffected by these calls.
    		Destroy(GetComponent<MenuGameSettings>());
			
			Destroy(GetComponent<MenuAudioSettings>());
			
			Destroy(GetComponent<MenuVideoSettings>());
			
			Destroy(GetComponent<MenuQualitySettings>());
			
			Destroy(GetComponent<MenuControllerSettings>());
			
			Destroy(GetComponent<MenuAudioSettingsList>());
			Destroy(GetComponent<MenuSensitivityList>());
			
			Destroy(GetComponent<MenuSettingAxis>());
			Destroy(GetComponent<MenuSettingButton>());
			Destroy(GetComponent<MenuSettingKey>());
			
			Destroy(GetComponent<MenuControllerSettingsList>());
			
			Destroy(GetComponent<MenuInputDevice>());
			Destroy(GetComponent<MenuConfigurationSelect>());
			Destroy(GetComponent<MenuResetKeyConfig>());
			Destroy(GetComponent<MenuKeyConfig>());
			Destroy(GetComponent<MenuSensitivity>());
			Destroy(GetComponent<MenuJoyPadAxis>());
			Destroy(GetComponent<MenuJoyPadButton>());
			Destroy(GetComponent<MenuKeyboard>());
			
			Destroy(GetComponent<MenuViewMode>());
			Destroy(GetComponent<MenuCameraMode>());
			Destroy(GetComponent<MenuSubtitle>());
			Destroy(GetComponent<MenuHudMode>());
			Destroy(GetComponent<MenuUnitOfLength>());
			Destroy(GetComponent<MenuTargetViewMode>());
			Destroy(GetComponent<MenuAutoFlare>());
			Destroy(GetComponent<MenuAutoRecovery>());
			Destroy(GetComponent<MenuCiwsMode>());
			Destroy(GetComponent<MenuReticleMode>());
			Destroy(GetComponent<MenuAimAssist>());
			
			Destroy(GetComponent<MenuGameSettingsList>());
			
			Destroy(GetComponent<MenuQualityTotalSettings>());
			
			Destroy(GetComponent<MenuWaterReflection>());
			Destroy(GetComponent<MenuMissileSmoke>());
			Destroy(GetComponent<MenuRealTimeShadow>());
			Destroy(GetComponent<MenuRealTimeLight>());
			Destroy(GetComponent<MenuCloudSettings>());
			
			Destroy(GetComponent<MenuQualitySettingsList>());
			
			Destroy(GetComponent<MenuFullScreen>());
			Destroy(GetComponent<MenuAntiAliasing>());
			Destroy(GetComponent<MenuPostEffect>());
			
			Destroy(GetComponent<MenuVideoSettingsList>());
			
			Destroy(GetComponent<MenuResolutionList>());
			Destroy(GetComponent<MenuTargetFrameRate>());
			Destroy(GetComponent<MenuTargetSelectMode>());
			
			Destroy(GetComponent<MenuLanguage>());
			
			Destroy(GetComponent<MenuLanguageSettingsList>());
			Destroy(GetComponent<MenuLanguageSettings>());
			
			
			// ポーズメニュー
			MenuPause menuPause = GetComponent<MenuPause>();
			
			MenuReplay menuReplay = GetComponent<MenuReplay>();
			
			// MenuPause takes precedence over MenuReplay. If neither is present, no menu is
			// reactivated.
			if(menuPause != null)
			{
				menuPause.Activate();
				menuPause.Show();
			}
			else if(menuReplay != null)
			{
				menuReplay.Activate();
				menuReplay.Show();
			}
			
			
			//-----------------------------------------------------------------------------------------
			Destroy(this);	// これを実行すると、OnGUIが呼ばれなくなるので、最後に置いてそれぞれのメニューに戻った時にOnGUIが動くようにする
		}
    }
    
    /// <summary>
    /// This activates this menu, then deactivates and hides each of the six submenus, resets each
    /// one's initial focus to 0, and hides each one's list.
    /// </summary>
    void CloseAllSubMenu()
    {
    	Activate();
    	
		menuGameSettings.Deactivate();
    	menuGameSettings.Hide();
    	menuGameSettings.set_initFocusIndex(0);
    	menuGameSettingsList.Hide();
    	
    	menuAudioSettings.Deactivate();
    	menuAudioSettings.Hide();
    	menuAudioSettings.set_initFocusIndex(0);
    	menuAudioSettingsList.Hide();
    	
    	menuVideoSettings.Deactivate();
    	menuVideoSettings.Hide();
    	menuVideoSettings.set_initFocusIndex(0);
    	menuVideoSettingsList.Hide();
    	
    	menuQualitySettings.Deactivate();
    	menuQualitySettings.Hide();
    	menuQualitySettings.set_initFocusIndex(0);
    	menuQualitySettingsList.Hide();
    	
    	menuControllerSettings.Deactivate();
    	menuControllerSettings.Hide();
    	menuControllerSettings.set_initFocusIndex(0);
    	menuControllerSettingsList.Hide();
    	
    	menuLanguageSettings.Deactivate();
    	menuLanguageSettings.Hide();
    	menuLanguageSettings.set_initFocusIndex(0);
    	menuLanguageSettingsList.Hide();
    }
}
