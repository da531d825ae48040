/*
 * Shows a three-entry submenu for turning automatic flare and chaff release on or off, or for
 * cancelling back to the game settings menu. Start builds the entries and takes its skin, fonts,
 * colors and fade time from the OptionScript on the same GameObject. It then preselects the entry
 * matching Common.MyAccount.autoFlare. Choosing an entry stores the flag and copies it into
 * ScriptFunction outside replays. It then runs Deactivate (focus re-sync plus save), hides this
 * menu, and reactivates MenuGameSettings.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuAutoFlare : MenuButtonListScript {

    public GUISkin menuSkin = default(GUISkin);
    public Font textFont = default(Font);
    public Color textColor;

    public Font buttonFont = default(Font);
    public Color buttonColor;

    public MenuGameSettingsList menuGameSettingsList = null;
    public MenuGameSettings menuGameSettings = null;

    void Start() {

        // Overwritten near the end of Start by the OptionScript value.
        fadeInTime = 2.0f;
        buttonPos = new Vector2(150, 219);
        buttonSize = 40;
        buttonLength = 450;

        is_activated = false;
        is_shown = false;

        
        keyWait = Common.keyWaitDefaultTime;
        

        // Index 0 enables, 1 disables and 2 cancels. The focus code below assumes this order.
        contents = new List<Common.Contents>(3);
        int i = 0;

        contents.Add(new Common.Contents());
        contents[i].name = " " + Gettext.VS.Strings.T("自動フレアあり");
        contents[i].explanation = Gettext.VS.Strings.T("フレアとチャフの自動発射を行います");
        contents[i].focus_method = BackMethod;
        contents[i].execute_method = AutoFlareEnableMethod;
        i++;

        contents.Add(new Common.Contents());
        contents[i].name = " " + Gettext.VS.Strings.T("自動フレアなし");
        contents[i].explanation = Gettext.VS.Strings.T("フレアとチャフを手動で操作します");
        contents[i].focus_method = BackMethod;
        contents[i].execute_method = AutoFlareDisableMethod;
        i++;

        contents.Add(new Common.Contents());
        contents[i].name = " " + Gettext.VS.Strings.T("キャンセル");
        contents[i].explanation = Gettext.VS.Strings.T("戻ります");
        contents[i].focus_method = BackMethod;
        contents[i].execute_method = ExitMethod;
        // Only the cancel entry sets margine.
        contents[i].margine = 20;
        i++;
        

        // The menu opens on the entry for the current flag: true gives index 0 and false gives
        // index 1.
        if (Common.MyAccount.autoFlare) {
            set_initFocusIndex(0);
        }
        else if (!Common.MyAccount.autoFlare) {
            set_initFocusIndex(1);
        }
        

        // Escape and the exit action share ExitMethod, so every way out saves.
        exitMethod = ExitMethod;
        escapeMethod = ExitMethod;

        // Requires these components on the same GameObject; any Inspector assignment is replaced.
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
            // Alpha-only fade: with fadeInTime 2 at 1 s after load, (2 - 1) / 2 = 0.5 gives alpha
            // 0.5. Once time reaches fadeInTime the value clamps to 0 and the GUI is fully opaque.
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
    /// Points the focus at the stored flag before saving, so the next time the menu opens it
    /// highlights the saved value.
    /// </summary>
    void Deactivate() {
        
        if (Common.MyAccount.autoFlare) {
            set_initFocusIndex(0);
        }
        else if (!Common.MyAccount.autoFlare) {
            set_initFocusIndex(1);
        }
        

        SaveLoad.Save();
        base.Deactivate();
    }

    void AutoFlareEnableMethod() {
        SystemManager.PlayDecisionSE();

        Common.MyAccount.autoFlare = true;
        
        // While a replay plays, ScriptFunction.autoFlare is left as it is and only the account
        // setting changes.
        if (!Common.replayManager.IsPlaying) {
            ScriptFunction.autoFlare = Common.MyAccount.autoFlare;
        }

        // Deactivate must run before MenuGameSettings takes input back; that menu gets a fresh key
        // wait.
        Deactivate();
        Hide();
        menuGameSettingsList.Show();
        menuGameSettings.Activate();
        menuGameSettings.Show();
        menuGameSettings.keyWait = Common.keyWaitDefaultTime;
        
    }

    void AutoFlareDisableMethod() {
        SystemManager.PlayDecisionSE();

        Common.MyAccount.autoFlare = false;
        
        if (!Common.replayManager.IsPlaying) {
            ScriptFunction.autoFlare = Common.MyAccount.autoFlare;
        }

        Deactivate();
        Hide();
        menuGameSettingsList.Show();
        menuGameSettings.Activate();
        menuGameSettings.Show();
        menuGameSettings.keyWait = Common.keyWaitDefaultTime;
    }

    /// <summary>
    /// Cancel plays the cancel sound and leaves autoFlare as it was, but still saves through
    /// Deactivate.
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
