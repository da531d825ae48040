/*
 * Shows a five-entry submenu that picks one of four camera zoom presets or cancels back to the
 * game settings menu. Start builds the entries and copies display settings from the OptionScript
 * on the same GameObject. It then preselects the entry whose index matches
 * Common.MyAccount.cameraZoomMode. Each preset handler stores the mode plus a field-of-view angle
 * and a vertical camera offset in the account. It then calls Deactivate to re-sync the focus and
 * save, hides this menu, and reactivates MenuGameSettings. Unlike the toggle menus beside it,
 * nothing here writes to ScriptFunction or checks for a replay.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuCameraMode : MenuButtonListScript {

    public GUISkin menuSkin = default(GUISkin);
    public Font textFont = default(Font);
    public Color textColor;

    public Font buttonFont = default(Font);
    public Color buttonColor;

    public MenuGameSettingsList menuGameSettingsList = null;
    public MenuGameSettings menuGameSettings = null;

    void Start() {
        
        // Start never assigns fadeInTime before this point, unlike its sibling menus; it gets its
        // value only from the OptionScript near the end of Start.
        buttonPos = new Vector2(150, -293);
        buttonSize = 40;
        buttonLength = 450;

        is_activated = false;
        is_shown = false;

        
        keyWait = Common.keyWaitDefaultTime;
        

        // Positions map to modes: 0 Tele, 1 Default, 2 Wide, 3 FishEye, 4 cancel. Both focus
        // chains below use these indexes.
        contents = new List<Common.Contents>(5);
        int i = 0;

        contents.Add(new Common.Contents());
        contents[i].name = " " + Gettext.VS.Strings.T("ズーム");
        contents[i].explanation = Gettext.VS.Strings.T("望遠寄りのカメラ設定にします");
        contents[i].focus_method = BackMethod;
        contents[i].execute_method = CameraModeTeleMethod;
        i++;

        contents.Add(new Common.Contents());
        contents[i].name = " " + Gettext.VS.Strings.T("ノーマル");
        contents[i].explanation = Gettext.VS.Strings.T("標準的なカメラ設定にします");
        contents[i].focus_method = BackMethod;
        contents[i].execute_method = CameraModeDefaultMethod;
        i++;

        contents.Add(new Common.Contents());
        contents[i].name = " " + Gettext.VS.Strings.T("ワイド");
        contents[i].explanation = Gettext.VS.Strings.T("広角寄りのカメラ設定にします");
        contents[i].focus_method = BackMethod;
        contents[i].execute_method = CameraModeWideMethod;
        i++;

        contents.Add(new Common.Contents());
        contents[i].name = " " + Gettext.VS.Strings.T("スーパーワイド");
        contents[i].explanation = Gettext.VS.Strings.T("超広角のカメラ設定にします");
        contents[i].focus_method = BackMethod;
        contents[i].execute_method = CameraModeFishEyeMethod;
        i++;

        contents.Add(new Common.Contents());
        contents[i].name = " " + Gettext.VS.Strings.T("キャンセル");
        contents[i].explanation = Gettext.VS.Strings.T("戻ります");
        contents[i].focus_method = BackMethod;
        contents[i].execute_method = ExitMethod;
        // Only the cancel entry sets margine.
        contents[i].margine = 20;
        i++;
        

        // Maps the stored mode to its entry index; for example, Wide gives index 2.
        if (Common.MyAccount.cameraZoomMode == SaveData.Account.CameraZoomMode.Tele) {
            set_initFocusIndex(0);
        }
        else if (Common.MyAccount.cameraZoomMode == SaveData.Account.CameraZoomMode.Default) {
            set_initFocusIndex(1);
        }
        else if (Common.MyAccount.cameraZoomMode == SaveData.Account.CameraZoomMode.Wide) {
            set_initFocusIndex(2);
        }
        else if (Common.MyAccount.cameraZoomMode == SaveData.Account.CameraZoomMode.FishEye) {
            set_initFocusIndex(3);
        }
        else {
            // A mode outside the four presets only logs an error, and set_initFocusIndex is not
            // called.
            Debug.LogError("Zoom Mode is wrong.");
        }
        

        // Escape and exit both run ExitMethod, so every way out saves.
        exitMethod = ExitMethod;
        escapeMethod = ExitMethod;

        // Requires these components on this GameObject; any Inspector assignment is replaced.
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
            // Alpha-only fade: with fadeInTime 2 at 0.5 s after load, (2 - 0.5) / 2 = 0.75 gives
            // alpha 0.25. After fadeInTime the factor clamps to 0 and alpha is 1.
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
    /// Same mapping as in Start, but with no fallback branch. An unmatched mode leaves the focus
    /// index unchanged, and the account is still saved.
    /// </summary>
    void Deactivate() {
        
        if (Common.MyAccount.cameraZoomMode == SaveData.Account.CameraZoomMode.Tele) {
            set_initFocusIndex(0);
        }
        else if (Common.MyAccount.cameraZoomMode == SaveData.Account.CameraZoomMode.Default) {
            set_initFocusIndex(1);
        }
        else if (Common.MyAccount.cameraZoomMode == SaveData.Account.CameraZoomMode.Wide) {
            set_initFocusIndex(2);
        }
        else if (Common.MyAccount.cameraZoomMode == SaveData.Account.CameraZoomMode.FishEye) {
            set_initFocusIndex(3);
        }

        SaveLoad.Save();
        base.Deactivate();
    }

    /// <summary>
    /// Writes only to the account data; this method touches no camera or runtime object directly.
    /// </summary>
    void SetCameraParameters(float FOVAngle, float CameraErrorPosY) {
        Common.MyAccount.playerCameraFovAngle = FOVAngle;
        Common.MyAccount.playerCameraErrorPosY = CameraErrorPosY;
    }

    void CameraModeTeleMethod() {
        SystemManager.PlayDecisionSE();

        Common.MyAccount.cameraZoomMode = SaveData.Account.CameraZoomMode.Tele;

        // Tele is the only preset with a non-zero offset (-0.04), and its 35-degree angle is the
        // narrowest of the four.
        SetCameraParameters(35.0f, -0.04f);
        
        Deactivate();
        Hide();
        menuGameSettingsList.Show();
        menuGameSettings.Activate();
        menuGameSettings.Show();
        menuGameSettings.keyWait = Common.keyWaitDefaultTime;
        
    }

    void CameraModeDefaultMethod() {
        SystemManager.PlayDecisionSE();

        Common.MyAccount.cameraZoomMode = SaveData.Account.CameraZoomMode.Default;

        // Default uses 45 degrees, which sits between Tele and Wide, and no offset.
        SetCameraParameters(45.0f, 0.0f);
        
        Deactivate();
        Hide();
        menuGameSettingsList.Show();
        menuGameSettings.Activate();
        menuGameSettings.Show();
        menuGameSettings.keyWait = Common.keyWaitDefaultTime;
        
    }

    void CameraModeWideMethod() {
        SystemManager.PlayDecisionSE();

        Common.MyAccount.cameraZoomMode = SaveData.Account.CameraZoomMode.Wide;

        // Wide is 55 degrees with no offset.
        SetCameraParameters(55.0f, 0.0f);
        
        Deactivate();
        Hide();
        menuGameSettingsList.Show();
        menuGameSettings.Activate();
        menuGameSettings.Show();
        menuGameSettings.keyWait = Common.keyWaitDefaultTime;
        
    }

    void CameraModeFishEyeMethod() {
        SystemManager.PlayDecisionSE();

        Common.MyAccount.cameraZoomMode = SaveData.Account.CameraZoomMode.FishEye;

        // FishEye is the widest at 80 degrees, also with no offset.
        SetCameraParameters(80.0f, 0.0f);
        
        Deactivate();
        Hide();
        menuGameSettingsList.Show();
        menuGameSettings.Activate();
        menuGameSettings.Show();
        menuGameSettings.keyWait = Common.keyWaitDefaultTime;
    }

    /// <summary>
    /// Cancel leaves the zoom mode and camera parameters as they were but still saves through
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
