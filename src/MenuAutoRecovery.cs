/*
 * Shows a three-entry submenu for turning automatic collision avoidance on or off, or for
 * cancelling back to the game settings menu. Start fills the entries and copies display settings
 * from the OptionScript on the same GameObject. It then preselects the entry matching
 * Common.MyAccount.autoRecovery. Each choice writes the account flag and copies it into
 * ScriptFunction unless a replay is playing. Then Deactivate re-syncs the focus and saves, this
 * menu hides, and MenuGameSettings is reactivated.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuAutoRecovery : MenuButtonListScript {

    public GUISkin menuSkin = default(GUISkin);
    public Font textFont = default(Font);
    public Color textColor;

    public Font buttonFont = default(Font);
    public Color buttonColor;

    /// <summary>
    /// Start never assigns this field; it reads display settings through a local GetComponent
    /// lookup instead.
    /// </summary>
    public OptionScript optionScript;

    public MenuGameSettingsList menuGameSettingsList = null;
    public MenuGameSettings menuGameSettings = null;

    void Start() {

        // The entries are added at 0 (on), 1 (off) and 2 (cancel). Both focus blocks depend on
        // those positions.
        contents = new List<Common.Contents>(3);
        int i = 0;

        buttonPos = new Vector2(150, 276);
        // Temporary value, replaced near the end of Start by the OptionScript's fadeInTime.
        fadeInTime = 2.0f;
        buttonSize = 40;
        buttonLength = 450;

        is_activated = false;
        is_shown = false;
        keyWait = Common.keyWaitDefaultTime;

        contents.Add(new Common.Contents());
        contents[i].name = " " + Gettext.VS.Strings.T("自動回避オン");
        contents[i].explanation = Gettext.VS.Strings.T("衝突の自動回避制御を有効にします");
        contents[i].focus_method = BackMethod;
        contents[i].execute_method = AutoRecoveryEnableMethod;
        i++;

        contents.Add(new Common.Contents());
        contents[i].name = " " + Gettext.VS.Strings.T("自動回避オフ");
        contents[i].explanation = Gettext.VS.Strings.T("衝突の自動回避制御を無効にします");
        contents[i].focus_method = BackMethod;
        contents[i].execute_method = AutoRecoveryDisableMethod;
        i++;

        contents.Add(new Common.Contents());
        contents[i].name = " " + Gettext.VS.Strings.T("キャンセル");
        contents[i].explanation = Gettext.VS.Strings.T("戻ります");
        contents[i].focus_method = BackMethod;
        contents[i].execute_method = ExitMethod;
        // Only the cancel entry sets margine.
        contents[i].margine = 20;
        i++;
        

        // Picks 0 when autoRecovery is true and 1 otherwise, so the highlighted entry reflects the
        // stored setting.
        if (Common.MyAccount.autoRecovery) {
            set_initFocusIndex(0);
        }
        else if (!Common.MyAccount.autoRecovery) {
            set_initFocusIndex(1);
        }
        

        // Escape and exit share ExitMethod, so leaving either way saves and returns to the
        // settings list.
        exitMethod = ExitMethod;
        escapeMethod = ExitMethod;

        // Needs these components on this GameObject; the lookups replace Inspector values.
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
            // Only alpha changes. For example, with fadeInTime 2 at 1.5 s after load, (2 - 1.5) /
            // 2 = 0.25 and alpha is 0.75. The factor clamps to 0 once fadeInTime has passed.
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
    /// Re-syncs the focus index to the stored flag before saving, so a reopened menu starts on the
    /// value chosen last.
    /// </summary>
    void Deactivate() {
        
        if (Common.MyAccount.autoRecovery) {
            set_initFocusIndex(0);
        }
        else if (!Common.MyAccount.autoRecovery) {
            set_initFocusIndex(1);
        }
        

        SaveLoad.Save();
        base.Deactivate();
    }

    void AutoRecoveryEnableMethod() {
        SystemManager.PlayDecisionSE();

        Common.MyAccount.autoRecovery = true;
        
        // Under replay playback ScriptFunction.autoRecovery is left alone and only the account
        // flag is updated.
        if (!Common.replayManager.IsPlaying) {
            ScriptFunction.autoRecovery = Common.MyAccount.autoRecovery;
        }

        // Save and deactivate here before MenuGameSettings is activated and shown with a reset key
        // wait.
        Deactivate();
        Hide();
        menuGameSettingsList.Show();
        menuGameSettings.Activate();
        menuGameSettings.Show();
        menuGameSettings.keyWait = Common.keyWaitDefaultTime;
        
    }

    void AutoRecoveryDisableMethod() {
        SystemManager.PlayDecisionSE();

        Common.MyAccount.autoRecovery = false;
        
        if (!Common.replayManager.IsPlaying) {
            ScriptFunction.autoRecovery = Common.MyAccount.autoRecovery;
        }

        Deactivate();
        Hide();
        menuGameSettingsList.Show();
        menuGameSettings.Activate();
        menuGameSettings.Show();
        menuGameSettings.keyWait = Common.keyWaitDefaultTime;
    }

    /// <summary>
    /// Cancel leaves autoRecovery untouched but still saves and returns to the settings menu.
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
