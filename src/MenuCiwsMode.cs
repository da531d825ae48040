/*
 * Shows a three-entry submenu that turns enemy missile interception on or off, or cancels back to
 * the game settings menu. Start builds the entries and takes its skin, fonts, colors and fade time
 * from the OptionScript on the same GameObject. It then preselects the entry matching
 * Common.MyAccount.ciwsMode. A choice writes the account flag and, outside replays, copies it into
 * ScriptFunction. It then runs Deactivate to re-sync the focus and save, hides this menu, and
 * reactivates MenuGameSettings.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuCiwsMode : MenuButtonListScript {

    public GUISkin menuSkin = default(GUISkin);
    public Font textFont = default(Font);
    public Color textColor;

    public Font buttonFont = default(Font);
    public Color buttonColor;

    public MenuGameSettingsList menuGameSettingsList = null;
    public MenuGameSettings menuGameSettings = null;

    void Start() {

        // Overwritten near the end of Start by the OptionScript's fadeInTime.
        fadeInTime = 2.0f;
        buttonPos = new Vector2(150, 315);
        buttonSize = 40;
        buttonLength = 450;

        is_activated = false;
        is_shown = false;

        
        keyWait = Common.keyWaitDefaultTime;
        

        // Entry 0 enables, 1 disables and 2 cancels. Both focus blocks rely on this order.
        contents = new List<Common.Contents>(3);
        int i = 0;

        contents.Add(new Common.Contents());
        contents[i].name = " " + Gettext.VS.Strings.T("有効");
        contents[i].explanation = Gettext.VS.Strings.T("敵がミサイルの迎撃を行います");
        contents[i].focus_method = BackMethod;
        contents[i].execute_method = CiwsModeEnableMethod;
        i++;

        contents.Add(new Common.Contents());
        contents[i].name = " " + Gettext.VS.Strings.T("無効");
        contents[i].explanation = Gettext.VS.Strings.T("敵がミサイルの迎撃を行いません");
        contents[i].focus_method = BackMethod;
        contents[i].execute_method = CiwsModeDisableMethod;
        i++;

        contents.Add(new Common.Contents());
        contents[i].name = " " + Gettext.VS.Strings.T("キャンセル");
        contents[i].explanation = Gettext.VS.Strings.T("戻ります");
        contents[i].focus_method = BackMethod;
        contents[i].execute_method = ExitMethod;
        // Only the cancel entry sets margine.
        contents[i].margine = 20;
        i++;
        

        // The menu opens on index 0 when ciwsMode is true and on index 1 when it is false.
        if (Common.MyAccount.ciwsMode) {
            set_initFocusIndex(0);
        }
        else if (!Common.MyAccount.ciwsMode) {
            set_initFocusIndex(1);
        }
        

        // Escape and exit share ExitMethod, so every way out saves and returns to the settings
        // list.
        exitMethod = ExitMethod;
        escapeMethod = ExitMethod;

        // Requires these components on this GameObject; the lookups replace Inspector values.
        menuGameSettingsList = GetComponent<MenuGameSettingsList>();
        menuGameSettings = GetComponent<MenuGameSettings>();
        OptionScript _os = GetComponent<OptionScript>();
        menuSkin = _os.menuSkin;
        guiDepthContent = _os.guiDepthContent;
        textFont = _os.textFont;
        textColor = _os.textColor;
        buttonFont = _os.buttonFont;
        buttonColor = _os.buttonColor;
        fadeInTime = _os.fadeInTime;

        base.Start();
    }

    void OnGUI() {
        if (is_shown) {
            GUI.skin = menuSkin;
            // Only alpha fades: with fadeInTime 2 at 1 s after load, (2 - 1) / 2 = 0.5 gives alpha
            // 0.5. Once time reaches fadeInTime, the GUI is fully opaque.
            GUI.color = Color.white - (Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime));
            GUI.skin.label.normal.textColor = textColor;
            GUI.skin.button.normal.textColor = buttonColor;
            GUI.skin.button.hover.textColor = buttonColor;
            GUI.skin.button.active.textColor = buttonColor;
            GUI.skin.button.focused.textColor = buttonColor;
            GUI.skin.label.font = textFont;
            GUI.skin.button.font = buttonFont;
            GUI.skin.button.alignment = TextAnchor.MiddleLeft;
        }

        base.OnGUI();
    }

    /// <summary>
    /// Syncs the focus index to the stored flag before saving, so the menu reopens on the saved
    /// choice.
    /// </summary>
    void Deactivate() {
        
        if (Common.MyAccount.ciwsMode) {
            set_initFocusIndex(0);
        }
        else if (!Common.MyAccount.ciwsMode) {
            set_initFocusIndex(1);
        }
        

        SaveLoad.Save();
        base.Deactivate();
    }

    void CiwsModeEnableMethod() {
        SystemManager.PlayDecisionSE();

        Common.MyAccount.ciwsMode = true;
        
        // During replay playback ScriptFunction.ciwsMode keeps its value and only the account flag
        // changes.
        if (!Common.replayManager.IsPlaying) {
            ScriptFunction.ciwsMode = Common.MyAccount.ciwsMode;
        }

        // Deactivate and save before giving input back to MenuGameSettings, which gets a fresh key
        // wait.
        Deactivate();
        Hide();
        menuGameSettingsList.Show();
        menuGameSettings.Activate();
        menuGameSettings.Show();
        menuGameSettings.keyWait = Common.keyWaitDefaultTime;
        
    }

    void CiwsModeDisableMethod() {
        SystemManager.PlayDecisionSE();

        Common.MyAccount.ciwsMode = false;
        
        if (!Common.replayManager.IsPlaying) {
            ScriptFunction.ciwsMode = Common.MyAccount.ciwsMode;
        }

        Deactivate();
        Hide();
        menuGameSettingsList.Show();
        menuGameSettings.Activate();
        menuGameSettings.Show();
        menuGameSettings.keyWait = Common.keyWaitDefaultTime;
    }

    /// <summary>
    /// Cancel leaves ciwsMode unchanged but still saves and returns to the settings menu.
    /// </summary>
    void ExitMethod() {
        SystemManager.PlayCancelSE();

        Deactivate();
        Hide();
        menuGameSettingsList.Show();
        menuGameSettings.Activate();
        menuGameSettings.Show();
        menuGameSettings.keyWait = Common.keyWaitDefaultTime;
    }

    

}
