/*
 * Shows a three-entry submenu for switching aim assist on or off, or for cancelling back to the
 * game settings menu. Start builds the entries and copies the skin, fonts, colors and fade time
 * from the OptionScript on the same GameObject. It then preselects the entry that matches
 * Common.MyAccount.aimAssist. Each entry's handler writes the account flag and copies it into
 * ScriptFunction unless a replay is playing. It then calls Deactivate, which re-syncs the
 * preselected entry and saves, hides this menu, and reactivates MenuGameSettings.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuAimAssist : MenuButtonListScript {

    public GUISkin menuSkin = default(GUISkin);
    public Font textFont = default(Font);
    public Color textColor;

    public Font buttonFont = default(Font);
    public Color buttonColor;

    public MenuGameSettingsList menuGameSettingsList = null;
    public MenuGameSettings menuGameSettings = null;

    void Start() {

        // Placeholder only: Start replaces this later with the OptionScript's fadeInTime.
        fadeInTime = 2.0f;
        buttonPos = new Vector2(150, 162);
        buttonSize = 40;
        buttonLength = 450;

        is_activated = false;
        is_shown = false;

        
        keyWait = Common.keyWaitDefaultTime;
        

        // The list positions are relied on by the focus-index code: 0 is enable, 1 is disable and
        // 2 is cancel. Reordering these entries means changing both set_initFocusIndex blocks.
        contents = new List<Common.Contents>(3);
        int i = 0;

        contents.Add(new Common.Contents());
        contents[i].name = " " + Gettext.VS.Strings.T("自動照準補正あり");
        contents[i].explanation = Gettext.VS.Strings.T("機銃の自動照準補正を有効にします");
        contents[i].focus_method = BackMethod;
        contents[i].execute_method = AimAssistEnableMethod;
        i++;

        contents.Add(new Common.Contents());
        contents[i].name = " " + Gettext.VS.Strings.T("自動照準補正なし");
        contents[i].explanation = Gettext.VS.Strings.T("機銃の自動照準補正を無効にします");
        contents[i].focus_method = BackMethod;
        contents[i].execute_method = AimAssistDisableMethod;
        i++;

        contents.Add(new Common.Contents());
        contents[i].name = " " + Gettext.VS.Strings.T("キャンセル");
        contents[i].explanation = Gettext.VS.Strings.T("戻ります");
        contents[i].focus_method = BackMethod;
        contents[i].execute_method = ExitMethod;
        // Only the cancel entry sets margine.
        contents[i].margine = 20;
        i++;
        

        // Because the flag is a bool, exactly one branch runs, so the menu always opens on the
        // entry for the current setting.
        if (Common.MyAccount.aimAssist) {
            set_initFocusIndex(0);
        }
        else if (!Common.MyAccount.aimAssist) {
            set_initFocusIndex(1);
        }
        

        // Both exit paths route to ExitMethod, so leaving by either one still saves and returns to
        // the settings menu.
        exitMethod = ExitMethod;
        escapeMethod = ExitMethod;

        // These lookups overwrite any values assigned in the Inspector. A missing OptionScript on
        // this GameObject would throw when its fields are read below.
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
            // Color.black has alpha 1, so only GUI alpha is reduced. With fadeInTime 2 at 0.5 s
            // after level load, (2 - 0.5) / 2 = 0.75 and alpha is 0.25. From 2 s on the factor
            // clamps to 0 and alpha is 1.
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
    /// The handlers in this class call this version. It re-syncs the focus index to the stored flag
    /// before saving, so reopening the menu highlights the value just chosen.
    /// </summary>
    void Deactivate() {
        
        if (Common.MyAccount.aimAssist) {
            set_initFocusIndex(0);
        }
        else if (!Common.MyAccount.aimAssist) {
            set_initFocusIndex(1);
        }
        
        SaveLoad.Save();
        base.Deactivate();
    }

    void AimAssistEnableMethod() {
        SystemManager.PlayDecisionSE();

        Common.MyAccount.aimAssist = true;
        
        // During a replay only the account value changes and ScriptFunction keeps its current
        // value.
        if (!Common.replayManager.IsPlaying) {
            ScriptFunction.aimAssist = Common.MyAccount.aimAssist;
        }

        // Order matters: save and deactivate this menu first, then hand input back to
        // MenuGameSettings with a fresh key wait.
        Deactivate();
        Hide();
        menuGameSettingsList.Show();
        menuGameSettings.Activate();
        menuGameSettings.Show();
        menuGameSettings.keyWait = Common.keyWaitDefaultTime;
        
    }

    void AimAssistDisableMethod() {
        SystemManager.PlayDecisionSE();

        Common.MyAccount.aimAssist = false;
        
        if (!Common.replayManager.IsPlaying) {
            ScriptFunction.aimAssist = Common.MyAccount.aimAssist;
        }

        Deactivate();
        Hide();
        menuGameSettingsList.Show();
        menuGameSettings.Activate();
        menuGameSettings.Show();
        menuGameSettings.keyWait = Common.keyWaitDefaultTime;
    }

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
