/*
 * Converts between Unity joystick button key codes and per-pad button numbers, and applies an XBOX
 * 360 style preset to one entry of Common.MyAccount.keyConfig. ResetJoyPadXBOX360 fills in every
 * axis, sign and button of that entry, then calls ResetAllPadId so that each action sitting on an
 * axis gets pad 0 and every other action gets -1. It then looks for a connected pad by two fixed
 * names through InitialAutoSelectByPadName, which records the chosen pad in
 * Common.MyAccount.padList and hands a pad id map to SwapPadId. Entries already in padList are
 * kept: the new ones are merged in by id and name, and the name lookup is rebuilt through
 * CreatePadNameDict at the end.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Controller {

    /// <summary>
    /// KeyCodeからButton番号を取得
    /// </summary>
    /// <param name="keycode">KeyCode</param>
    /// <returns>Button番号</returns>
    public static int GetButtonIdFromKeyCode(UnityEngine.KeyCode keyCode)
    {
        // Each of the eleven checks covers one joystick's twenty codes, Button0 through Button19,
        // inclusive at both ends. Subtracting that joystick's Button0 relies on those twenty codes
        // being consecutive in the KeyCode enum, which the range check also assumes.
        if (keyCode >= KeyCode.Joystick1Button0 && keyCode <= KeyCode.Joystick1Button19)
        {
            // Example: Joystick1Button7 minus Joystick1Button0 gives 7.
            return (int)keyCode - (int)KeyCode.Joystick1Button0;
        }
        if (keyCode >= KeyCode.Joystick2Button0 && keyCode <= KeyCode.Joystick2Button19)
        {
            return (int)keyCode - (int)KeyCode.Joystick2Button0;
        }
        if (keyCode >= KeyCode.Joystick3Button0 && keyCode <= KeyCode.Joystick3Button19)
        {
            // Joystick3Button7 also gives 7, because the pad the code came from is dropped. A
            // caller that needs the pad must get it from somewhere other than this result.
            return (int)keyCode - (int)KeyCode.Joystick3Button0;
        }
        if (keyCode >= KeyCode.Joystick4Button0 && keyCode <= KeyCode.Joystick4Button19)
        {
            return (int)keyCode - (int)KeyCode.Joystick4Button0;
        }
        if (keyCode >= KeyCode.Joystick5Button0 && keyCode <= KeyCode.Joystick5Button19)
        {
            return (int)keyCode - (int)KeyCode.Joystick5Button0;
        }
        if (keyCode >= KeyCode.Joystick6Button0 && keyCode <= KeyCode.Joystick6Button19)
        {
            return (int)keyCode - (int)KeyCode.Joystick6Button0;
        }
        if (keyCode >= KeyCode.Joystick7Button0 && keyCode <= KeyCode.Joystick7Button19)
        {
            return (int)keyCode - (int)KeyCode.Joystick7Button0;
        }
        if (keyCode >= KeyCode.Joystick8Button0 && keyCode <= KeyCode.Joystick8Button19)
        {
            return (int)keyCode - (int)KeyCode.Joystick8Button0;
        }
        if (keyCode >= KeyCode.Joystick9Button0 && keyCode <= KeyCode.Joystick9Button19)
        {
            return (int)keyCode - (int)KeyCode.Joystick9Button0;
        }
        if (keyCode >= KeyCode.Joystick10Button0 && keyCode <= KeyCode.Joystick10Button19)
        {
            return (int)keyCode - (int)KeyCode.Joystick10Button0;
        }
        if (keyCode >= KeyCode.Joystick11Button0 && keyCode <= KeyCode.Joystick11Button19)
        {
            return (int)keyCode - (int)KeyCode.Joystick11Button0;
        }
        // Any code outside the eleven ranges gives -1, so callers can test for a negative result.
        // This includes keyboard keys, KeyCode.None and the any-joystick JoystickButton codes.
        return -1;
    }

    /// <summary>
    /// PadIdとButton番号から、KeyCodeを設定
    /// </summary>
    /// <param name="padId">PadId</param>
    /// <param name="buttonId">Button番号</param>
    /// <returns>KeyCode</returns>
    public static UnityEngine.KeyCode SetKeyCodeFromPadIdAndButtonId(int padId, int buttonId)
    {
        // Ids outside 0 to MAX_PAD_NUMBER - 1 give KeyCode.None before any arithmetic. This also
        // covers the -1 that ResetAllPadId writes for actions without an axis.
        if (padId < 0 || padId >= MAX_PAD_NUMBER)
        {
            return KeyCode.None;
        }
        if (padId == 0)
        {
            // This is the inverse of GetButtonIdFromKeyCode for one pad. For example, padId 2 with
            // buttonId 5 reaches the padId == 2 branch and gives Joystick3Button0 + 5, which is
            // Joystick3Button5. buttonId is added as it is, so it must be 0 to 19 for the result
            // to stay among this pad's twenty codes.
            return (UnityEngine.KeyCode)((int)KeyCode.Joystick1Button0 + buttonId);
        }
        if (padId == 1)
        {
            return (UnityEngine.KeyCode)((int)KeyCode.Joystick2Button0 + buttonId);
        }
        if (padId == 2)
        {
            return (UnityEngine.KeyCode)((int)KeyCode.Joystick3Button0 + buttonId);
        }
        if (padId == 3)
        {
            return (UnityEngine.KeyCode)((int)KeyCode.Joystick4Button0 + buttonId);
        }
        if (padId == 4)
        {
            return (UnityEngine.KeyCode)((int)KeyCode.Joystick5Button0 + buttonId);
        }
        if (padId == 5)
        {
            return (UnityEngine.KeyCode)((int)KeyCode.Joystick6Button0 + buttonId);
        }
        if (padId == 6)
        {
            return (UnityEngine.KeyCode)((int)KeyCode.Joystick7Button0 + buttonId);
        }
        if (padId == 7)
        {
            return (UnityEngine.KeyCode)((int)KeyCode.Joystick8Button0 + buttonId);
        }
        if (padId == 8)
        {
            return (UnityEngine.KeyCode)((int)KeyCode.Joystick9Button0 + buttonId);
        }
        if (padId == 9)
        {
            return (UnityEngine.KeyCode)((int)KeyCode.Joystick10Button0 + buttonId);
        }
        if (padId == 10)
        {
            return (UnityEngine.KeyCode)((int)KeyCode.Joystick11Button0 + buttonId);
        }
        // Reached only when padId passes the MAX_PAD_NUMBER check but is above 10, since only
        // eleven joysticks have branches here.
        return KeyCode.None;
    }

    /// <summary>
    /// 全Pad番号の再初期化
    /// </summary>
    /// <param name="configNum">キー設定データNo</param>
    /// <param name="padId">PadのID</param>
    public static void ResetAllPadId(int configNum, int padId) {
        //Axis
        if (Common.MyAccount.keyConfig[configNum].axis.pitchUp.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.pitchUp.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.pitchUp.padId = -1; }
        // Like the pitchUp line, each line applies one rule to an action's axis binding in entry
        // configNum. A nonzero axis number means the action is read from an axis, so it takes the
        // given padId; axis 0 means it has none, and padId becomes -1. The axis numbers must
        // already be set, which is why ResetJoyPadXBOX360 writes all of them before calling here.
        if (Common.MyAccount.keyConfig[configNum].axis.pitchDown.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.pitchDown.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.pitchDown.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.rollLeft.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.rollLeft.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.rollLeft.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.rollRight.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.rollRight.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.rollRight.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.throttleUp.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.throttleUp.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.throttleUp.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.throttleDown.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.throttleDown.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.throttleDown.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.yawLeft.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.yawLeft.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.yawLeft.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.yawRight.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.yawRight.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.yawRight.padId = -1; }

        // Camera, menu and sub-menu directions follow the same rule. Under the XBOX preset all of
        // them have nonzero axes, so each takes padId.
        if (Common.MyAccount.keyConfig[configNum].axis.cameraUp.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.cameraUp.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.cameraUp.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.cameraDown.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.cameraDown.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.cameraDown.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.cameraLeft.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.cameraLeft.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.cameraLeft.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.cameraRight.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.cameraRight.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.cameraRight.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.menuUp.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.menuUp.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.menuUp.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.menuDown.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.menuDown.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.menuDown.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.menuLeft.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.menuLeft.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.menuLeft.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.menuRight.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.menuRight.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.menuRight.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.menuSubUp.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.menuSubUp.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.menuSubUp.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.menuSubDown.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.menuSubDown.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.menuSubDown.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.menuSubRight.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.menuSubRight.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.menuSubRight.padId = -1; }

        // The XBOX preset sets missile through hudMode to axis 0, so after that preset each of
        // them ends with padId -1.
        if (Common.MyAccount.keyConfig[configNum].axis.missile.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.missile.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.missile.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.gun.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.gun.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.gun.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.target.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.target.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.target.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.targetReverse.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.targetReverse.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.targetReverse.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.weapon.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.weapon.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.weapon.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.radar.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.radar.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.radar.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.pause.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.pause.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.pause.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.flare.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.flare.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.flare.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.limiter.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.limiter.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.limiter.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.viewMode.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.viewMode.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.viewMode.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.hudMode.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.hudMode.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.hudMode.padId = -1; }

        // menuSelect and menuCancel also get -1 under the XBOX preset, where their axis is 0.
        if (Common.MyAccount.keyConfig[configNum].axis.menuSelect.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.menuSelect.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.menuSelect.padId = -1; }
        if (Common.MyAccount.keyConfig[configNum].axis.menuCancel.axis != 0) { Common.MyAccount.keyConfig[configNum].axis.menuCancel.padId = padId; } else { Common.MyAccount.keyConfig[configNum].axis.menuCancel.padId = -1; }
    }

    /// <summary>
    /// ジョイパッド名でキー設定を一括選択
    /// </summary>
    /// <param name="padName">ジョイパッド名</param>
    /// <returns>選択できたかどうか</returns>
    public static bool InitialAutoSelectByPadName(int keyConfigNum, string padName) {
        // rtn stays false unless a connected pad's name equals padName exactly; ResetJoyPadXBOX360
        // uses it to decide whether to try its second name.
        bool rtn = false;
        // Built fresh on each call. Because the loop breaks after its first match, the two Add
        // calls below run at most once and cannot hit a duplicate key.
        Dictionary<int, int> padIdDict = new Dictionary<int,int>();

        //接続中のジョイパッドから名前が一致するものを探す
        for (int checkNum = 0; checkNum < Common.GetJoystickNames.Count; checkNum++) {
            // The index into Common.GetJoystickNames becomes the pad id, so a pad's id is its
            // position in that list. String == is an exact, case-sensitive comparison.
            if (Common.GetJoystickNames[checkNum] == padName) {
                // The new entry is appended and then filled through Count - 1, so earlier entries
                // in padList are untouched. ResetJoyPadXBOX360 clears padList before calling, so
                // there this is the only entry.
                Common.MyAccount.padList.Add(new SaveData.PadList());
                Common.MyAccount.padList[Common.MyAccount.padList.Count - 1].id = checkNum;
                Common.MyAccount.padList[Common.MyAccount.padList.Count - 1].name = Common.GetJoystickNames[checkNum];

                // The keys -1 and 0 are the two pad ids that ResetAllPadId writes under the XBOX
                // preset. Key 0 is paired with the matched index, for example 2 when the third
                // listed pad matched, and -1 is paired with itself.
                padIdDict.Add(-1, -1);
                padIdDict.Add(0, checkNum);
                SwapPadId(keyConfigNum, padIdDict);
                rtn = true;
                // Only the first pad with this name is used; an identical pad later in the list is
                // not recorded.
                break;
            }
        }
        // When no name matched but some pad is connected, an entry for index 0 with that pad's
        // real name is still recorded. SwapPadId is not called in that case. With no pads
        // connected, padList is left as it was.
        if (rtn == false && Common.GetJoystickNames.Count > 0) {//一致するジョイパッドが無かった場合、accountPadListの0番目を作成しておく
            Common.MyAccount.padList.Add(new SaveData.PadList());
            Common.MyAccount.padList[Common.MyAccount.padList.Count - 1].id = 0;
            Common.MyAccount.padList[Common.MyAccount.padList.Count - 1].name = Common.GetJoystickNames[0];
        }
        // true only on a name match; the fallback entry above does not change the result.
        return rtn;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <returns>ジョイステックの有無</returns>
    public static bool ResetJoyPadXBOX360(int configNum) {
        //AxisのDeadZone初期化
        Common.MyAccount.keyConfig[configNum].padAxisDeadZone = 0.1f;

        //すべてのaxis初期化
        Common.MyAccount.keyConfig[configNum].axis.pitchUp.axis = 2;
        // Each action takes an axis number and a sign. Pairs such as pitchUp and pitchDown share
        // axis 2 with signs 1 and -1, splitting one axis into two directions.
        Common.MyAccount.keyConfig[configNum].axis.pitchUp.sign = 1;

        Common.MyAccount.keyConfig[configNum].axis.pitchDown.axis = 2;
        Common.MyAccount.keyConfig[configNum].axis.pitchDown.sign = -1;

        Common.MyAccount.keyConfig[configNum].axis.rollLeft.axis = 1;
        Common.MyAccount.keyConfig[configNum].axis.rollLeft.sign = -1;

        Common.MyAccount.keyConfig[configNum].axis.rollRight.axis = 1;
        Common.MyAccount.keyConfig[configNum].axis.rollRight.sign = 1;

        Common.MyAccount.keyConfig[configNum].axis.throttleUp.axis = 3;
        Common.MyAccount.keyConfig[configNum].axis.throttleUp.sign = -1;

        Common.MyAccount.keyConfig[configNum].axis.throttleDown.axis = 3;
        Common.MyAccount.keyConfig[configNum].axis.throttleDown.sign = 1;

        // Axis 0 with sign 0 marks an action that has no axis, and ResetAllPadId later gives such
        // actions padId -1. Yaw is set this way and gets Joystick1Button4 and Joystick1Button5 in
        // the button table below instead.
        Common.MyAccount.keyConfig[configNum].axis.yawLeft.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.yawLeft.sign = 0;

        Common.MyAccount.keyConfig[configNum].axis.yawRight.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.yawRight.sign = 0;

        Common.MyAccount.keyConfig[configNum].axis.cameraUp.axis = 5;
        Common.MyAccount.keyConfig[configNum].axis.cameraUp.sign = -1;

        Common.MyAccount.keyConfig[configNum].axis.cameraDown.axis = 5;
        Common.MyAccount.keyConfig[configNum].axis.cameraDown.sign = 1;

        Common.MyAccount.keyConfig[configNum].axis.cameraLeft.axis = 4;
        Common.MyAccount.keyConfig[configNum].axis.cameraLeft.sign = -1;

        Common.MyAccount.keyConfig[configNum].axis.cameraRight.axis = 4;
        Common.MyAccount.keyConfig[configNum].axis.cameraRight.sign = 1;

        // menuUp uses axis 2 like pitch but with the opposite sign: pitchUp is sign 1 while menuUp
        // is sign -1.
        Common.MyAccount.keyConfig[configNum].axis.menuUp.axis = 2;
        Common.MyAccount.keyConfig[configNum].axis.menuUp.sign = -1;

        Common.MyAccount.keyConfig[configNum].axis.menuDown.axis = 2;
        Common.MyAccount.keyConfig[configNum].axis.menuDown.sign = 1;

        Common.MyAccount.keyConfig[configNum].axis.menuLeft.axis = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuLeft.sign = -1;

        Common.MyAccount.keyConfig[configNum].axis.menuRight.axis = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuRight.sign = 1;

        // The sub-menu pairs use axes 7 and 6. Here Up takes sign 1 and Down sign -1, the reverse
        // of the camera and main menu pairs.
        Common.MyAccount.keyConfig[configNum].axis.menuSubUp.axis = 7;
        Common.MyAccount.keyConfig[configNum].axis.menuSubUp.sign = 1;

        Common.MyAccount.keyConfig[configNum].axis.menuSubDown.axis = 7;
        Common.MyAccount.keyConfig[configNum].axis.menuSubDown.sign = -1;

        Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.axis = 6;
        Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.sign = -1;

        Common.MyAccount.keyConfig[configNum].axis.menuSubRight.axis = 6;
        Common.MyAccount.keyConfig[configNum].axis.menuSubRight.sign = 1;

        // From here to menuCancel every action is cleared to axis 0 and sign 0, so none of them
        // has an axis and each gets padId -1 below.
        Common.MyAccount.keyConfig[configNum].axis.missile.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.missile.sign = 0;

        Common.MyAccount.keyConfig[configNum].axis.gun.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.gun.sign = 0;

        Common.MyAccount.keyConfig[configNum].axis.target.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.target.sign = 0;

        Common.MyAccount.keyConfig[configNum].axis.targetReverse.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.targetReverse.sign = 0;

        Common.MyAccount.keyConfig[configNum].axis.weapon.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.weapon.sign = 0;

        Common.MyAccount.keyConfig[configNum].axis.radar.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.radar.sign = 0;

        Common.MyAccount.keyConfig[configNum].axis.pause.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.pause.sign = 0;

        Common.MyAccount.keyConfig[configNum].axis.flare.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.flare.sign = 0;

        Common.MyAccount.keyConfig[configNum].axis.limiter.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.limiter.sign = 0;

        Common.MyAccount.keyConfig[configNum].axis.viewMode.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.viewMode.sign = 0;

        Common.MyAccount.keyConfig[configNum].axis.hudMode.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.hudMode.sign = 0;


        Common.MyAccount.keyConfig[configNum].axis.menuSelect.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.menuSelect.sign = 0;

        Common.MyAccount.keyConfig[configNum].axis.menuCancel.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.menuCancel.sign = 0;

        //全てのButton初期化
        Common.MyAccount.keyConfig[configNum].button.missile         = KeyCode.Joystick1Button1;
        // Buttons are written as Joystick1 codes. GetButtonIdFromKeyCode turns them back into
        // plain numbers, for example 0 for gun and 1 for missile, and
        // SetKeyCodeFromPadIdAndButtonId can rebuild them for another pad id.
        Common.MyAccount.keyConfig[configNum].button.gun              = KeyCode.Joystick1Button0;
        Common.MyAccount.keyConfig[configNum].button.target           = KeyCode.Joystick1Button2;
        Common.MyAccount.keyConfig[configNum].button.targetReverse    = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.weapon           = KeyCode.Joystick1Button3;
        Common.MyAccount.keyConfig[configNum].button.radar            = KeyCode.Joystick1Button7;
        Common.MyAccount.keyConfig[configNum].button.pause            = KeyCode.Joystick1Button6;
        Common.MyAccount.keyConfig[configNum].button.flare            = KeyCode.Joystick1Button9;
        Common.MyAccount.keyConfig[configNum].button.limiter          = KeyCode.Joystick1Button8;

        // Actions that have an axis get KeyCode.None here, so no action is given both an axis and
        // a button. targetReverse, viewMode, hudMode, menuSelect and menuCancel end with neither.
        Common.MyAccount.keyConfig[configNum].button.pitchUp          = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.pitchDown        = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.rollLeft         = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.rollRight        = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.throttleUp       = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.throttleDown     = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.yawLeft          = KeyCode.Joystick1Button4;
        Common.MyAccount.keyConfig[configNum].button.yawRight         = KeyCode.Joystick1Button5;
        Common.MyAccount.keyConfig[configNum].button.viewMode         = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.hudMode          = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuUp           = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuDown         = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuLeft         = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuRight        = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuSelect       = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuCancel       = KeyCode.None;

        // Must run after the axis table above, since it reads each axis number. Every action with
        // a nonzero axis gets pad 0 and the rest get -1, the two keys of the map built in
        // InitialAutoSelectByPadName.
        ResetAllPadId(configNum, 0);

        //ConfigのPadListの中身を保存しておく
        List<SaveData.PadList> bufPadList_ = new List<SaveData.PadList>();
        // The existing padList entries are copied into a buffer first. The lookups below can then
        // start from an empty list, and what they add can be told apart from what was stored.
        for (int tmpNum = 0; tmpNum < Common.MyAccount.padList.Count; tmpNum++) {
            bufPadList_.Add(Common.MyAccount.padList[tmpNum]);
        }
        // Cleared so that after the call the list holds only what that call appended, which is at
        // most one entry.
        Common.MyAccount.padList.Clear();
        bool rtn = false;
        // rtn was just set to false, so the first name is always tried.
        if (rtn == false) {
            // On a match, the pad's index is recorded and the pad id map is passed to SwapPadId.
            rtn = InitialAutoSelectByPadName(configNum, "Controller (XBOX 360 For Windows)");
        }
        //PadListの中身が記憶されていなければ、追加しておく
        for (int tmpNum = 0; tmpNum < Common.MyAccount.padList.Count; tmpNum++) {
            // Each entry the lookup added is searched for in the buffer by both id and name. If
            // searchNum reaches bufPadList_.Count after the inner loop, no match was found.
            int searchNum = 0;
            for (; searchNum < bufPadList_.Count; searchNum++) {
                // Example: the buffer already holds id 0 with joystick 0's name, and the lookup
                // found no match and fell back to the same id and name. Both fields are equal, the
                // loop breaks, and nothing is added.
                if (bufPadList_[searchNum].id == Common.MyAccount.padList[tmpNum].id && bufPadList_[searchNum].name == Common.MyAccount.padList[tmpNum].name) {
                    break;
                }
            }
            //リストに無ければ追加する
            if (searchNum >= bufPadList_.Count) {
                // New entries go to the end, so entries stored before keep their order and
                // positions.
                bufPadList_.Add(Common.MyAccount.padList[tmpNum]);
            }
        }
        // Cleared again so the second lookup's results can be checked on their own.
        Common.MyAccount.padList.Clear();
        // The second name is tried only when the first did not match, so SwapPadId is called at
        // most once per reset.
        if (rtn == false) {
            // If neither name matches but pads are connected, this call appends the same id 0
            // fallback as the first call did. The id-and-name check below keeps that fallback from
            // being stored twice.
            rtn = InitialAutoSelectByPadName(configNum, "Controller (Xbox 360 Wireless Receiver for Windows)");
        }
        //PadListの中身が記憶されていなければ、追加しておく
        for (int tmpNum = 0; tmpNum < Common.MyAccount.padList.Count; tmpNum++) {
            int searchNum = 0;
            for (; searchNum < bufPadList_.Count; searchNum++) {
                if (bufPadList_[searchNum].id == Common.MyAccount.padList[tmpNum].id && bufPadList_[searchNum].name == Common.MyAccount.padList[tmpNum].name) {
                    break;
                }
            }
            //リストに無ければ追加する
            if (searchNum >= bufPadList_.Count) {
                bufPadList_.Add(Common.MyAccount.padList[tmpNum]);
            }
        }
        // Emptied before the restore so padList ends as exactly the buffer: earlier entries first,
        // then any new ones.
        Common.MyAccount.padList.Clear();
        //Configの中身を復元する
        for (int tmpNum = 0; tmpNum < bufPadList_.Count; tmpNum++) {
            // The same entry objects are put back rather than copies. The indexer assignments in
            // InitialAutoSelectByPadName compile only if SaveData.PadList is a reference type.
            Common.MyAccount.padList.Add(bufPadList_[tmpNum]);
        }
        // Clearing the buffer leaves padList intact, since padList holds its own references to the
        // entries.
        bufPadList_.Clear();
        // Runs once, after padList reaches its final contents, so the name lookup it builds
        // matches the restored list.
        CreatePadNameDict(Common.MyAccount.padList);

        // true only when one of the two names matched. A pad with another name, or no pad at all,
        // gives false, even though a fallback entry may have been stored.
        return rtn;
    }
}
