/*
 * Resets one key configuration slot to a fixed gamepad preset, then tries to auto-select a
 * connected pad by name. Each public method overwrites the dead zone, every axis binding (axis
 * index plus sign) and every button binding of Common.MyAccount.keyConfig[configNum], then calls
 * ResetAllPadId. It then sets the shared Common.MyAccount.padList aside and calls
 * InitialAutoSelectByPadName for each candidate name until one returns true. After each attempt it
 * folds new entries into the saved list, then writes the merged list back, rebuilds the name
 * dictionary and returns whether any name matched.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Controller {
    /// <summary>
    /// Writes the first ELECOM preset into slot configNum and tries four pad names in turn.
    /// configNum indexes keyConfig directly with no range check, so an index outside keyConfig
    /// fails on the first assignment, before anything else is changed. Returns true only if one of
    /// the InitialAutoSelectByPadName calls returned true.
    /// </summary>
    public static bool ResetJoyPadPS2ELECOM(int configNum) {
        // All three presets use the same 0.1f dead zone. They also share the same axis table and
        // differ only in button numbers and candidate names.
        Common.MyAccount.keyConfig[configNum].padAxisDeadZone = 0.1f;
        // An action on an axis is a pair: the axis index and the sign of deflection that drives
        // it. Pitch is split across axis 2, so pitchUp takes the +1 side and pitchDown the -1
        // side. Roll does the same on axis 1, with -1 for left and +1 for right.
        Common.MyAccount.keyConfig[configNum].axis.pitchUp.axis = 2;
        Common.MyAccount.keyConfig[configNum].axis.pitchUp.sign = 1;
        Common.MyAccount.keyConfig[configNum].axis.pitchDown.axis = 2;
        Common.MyAccount.keyConfig[configNum].axis.pitchDown.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.rollLeft.axis = 1;
        Common.MyAccount.keyConfig[configNum].axis.rollLeft.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.rollRight.axis = 1;
        Common.MyAccount.keyConfig[configNum].axis.rollRight.sign = 1;
        // Throttle and yaw get an axis pair of 0 and 0 here. This preset binds them to buttons 5,
        // 4, 6 and 7 further down instead.
        Common.MyAccount.keyConfig[configNum].axis.throttleUp.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.throttleUp.sign = 0;
        Common.MyAccount.keyConfig[configNum].axis.throttleDown.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.throttleDown.sign = 0;
        Common.MyAccount.keyConfig[configNum].axis.yawLeft.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.yawLeft.sign = 0;
        Common.MyAccount.keyConfig[configNum].axis.yawRight.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.yawRight.sign = 0;
        // The camera uses axes 4 and 3 with up on the -1 side. That is the opposite of pitchUp's
        // sign on axis 2.
        Common.MyAccount.keyConfig[configNum].axis.cameraUp.axis = 4;
        Common.MyAccount.keyConfig[configNum].axis.cameraUp.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.cameraDown.axis = 4;
        Common.MyAccount.keyConfig[configNum].axis.cameraDown.sign = 1;
        Common.MyAccount.keyConfig[configNum].axis.cameraLeft.axis = 3;
        Common.MyAccount.keyConfig[configNum].axis.cameraLeft.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.cameraRight.axis = 3;
        Common.MyAccount.keyConfig[configNum].axis.cameraRight.sign = 1;
        // The menu directions reuse axes 2 and 1 with pitch and roll, but menuUp takes -1 where
        // pitchUp takes +1. The same deflection that selects pitchUp therefore also selects
        // menuDown. Left and right keep the same signs as roll.
        Common.MyAccount.keyConfig[configNum].axis.menuUp.axis = 2;
        Common.MyAccount.keyConfig[configNum].axis.menuUp.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.menuDown.axis = 2;
        Common.MyAccount.keyConfig[configNum].axis.menuDown.sign = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuLeft.axis = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuLeft.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.menuRight.axis = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuRight.sign = 1;
        // Sub-menu directions sit on axes 6 and 5, and menuSubUp takes +1. That is the reverse of
        // menuUp and cameraUp, which take -1.
        Common.MyAccount.keyConfig[configNum].axis.menuSubUp.axis = 6;
        Common.MyAccount.keyConfig[configNum].axis.menuSubUp.sign = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuSubDown.axis = 6;
        Common.MyAccount.keyConfig[configNum].axis.menuSubDown.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.axis = 5;
        Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.menuSubRight.axis = 5;
        Common.MyAccount.keyConfig[configNum].axis.menuSubRight.sign = 1;
        // From here to menuCancel every action gets the pair 0 and 0. Each of them is either bound
        // to a button below or left with KeyCode.None. Only the stick, camera, menu and sub-menu
        // directions get a nonzero axis pair.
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
        // Buttons are written as Unity KeyCode values for joystick 1. This preset uses button
        // numbers 0 through 11.
        Common.MyAccount.keyConfig[configNum].button.missile = KeyCode.Joystick1Button1;
        Common.MyAccount.keyConfig[configNum].button.gun = KeyCode.Joystick1Button2;
        Common.MyAccount.keyConfig[configNum].button.target = KeyCode.Joystick1Button3;
        // targetReverse has no axis pair and no button, so it is unbound in this preset. The same
        // holds for viewMode, hudMode, menuSelect and menuCancel.
        Common.MyAccount.keyConfig[configNum].button.targetReverse = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.weapon = KeyCode.Joystick1Button0;
        Common.MyAccount.keyConfig[configNum].button.radar = KeyCode.Joystick1Button8;
        Common.MyAccount.keyConfig[configNum].button.pause = KeyCode.Joystick1Button9;
        Common.MyAccount.keyConfig[configNum].button.flare = KeyCode.Joystick1Button11;
        Common.MyAccount.keyConfig[configNum].button.limiter = KeyCode.Joystick1Button10;
        // Pitch and roll come only from axes 2 and 1, so their button slots are cleared.
        Common.MyAccount.keyConfig[configNum].button.pitchUp = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.pitchDown = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.rollLeft = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.rollRight = KeyCode.None;
        // Throttle takes buttons 5 (up) and 4 (down), and yaw takes 6 (left) and 7 (right).
        Common.MyAccount.keyConfig[configNum].button.throttleUp = KeyCode.Joystick1Button5;
        Common.MyAccount.keyConfig[configNum].button.throttleDown = KeyCode.Joystick1Button4;
        Common.MyAccount.keyConfig[configNum].button.yawLeft = KeyCode.Joystick1Button6;
        Common.MyAccount.keyConfig[configNum].button.yawRight = KeyCode.Joystick1Button7;
        Common.MyAccount.keyConfig[configNum].button.viewMode = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.hudMode = KeyCode.None;
        // Menu directions are axis-only in this preset. ResetJoyPadPS2ELECOMB differs here by
        // binding them to buttons 12 to 15 as well.
        Common.MyAccount.keyConfig[configNum].button.menuUp = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuDown = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuLeft = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuRight = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuSelect = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuCancel = KeyCode.None;
        // Runs after every binding of the slot has been written and before padList is touched.
        ResetAllPadId(configNum, 0);

        // Copies the current padList into a new list before padList is cleared. Everything known
        // before the reset survives the auto-select attempts, in its original order.
        List<SaveData.PadList> oldpadList = new List<SaveData.PadList>();
        for (int i = 0; i < Common.MyAccount.padList.Count; i++) {
            oldpadList.Add(Common.MyAccount.padList[i]);
        }
        // After this clear, padList holds only what the next InitialAutoSelectByPadName call
        // leaves in it. The merge loop can then treat each of those entries as a candidate to add.
        Common.MyAccount.padList.Clear();


        // Stays false until an auto-select call returns true. The `if (!ret)` guards then skip
        // every later name.
        bool ret = false;

        // "ELECOM JC-PS101U series"
        if (!ret) {
            // The first name tried has the highest priority: once it returns true, no later name
            // is tried.
            ret |= InitialAutoSelectByPadName(configNum, "JC-PS101U");
        }
        // Appends each entry the last call left in padList to oldpadList unless an entry with
        // equal id and equal name is already there. For example, if oldpadList holds (1, "A") and
        // the call left (1, "A") and (2, "A"), only (2, "A") is appended. An entry matching on id
        // alone, such as (1, "B"), is still appended.
        for (int i = 0; i < Common.MyAccount.padList.Count; i++) {
            int j = 0;
            for (; j < oldpadList.Count; j++) {
                if (oldpadList[j].id == Common.MyAccount.padList[i].id && oldpadList[j].name == Common.MyAccount.padList[i].name) {
                    break;
                }
            }
            // j only reaches oldpadList.Count when the inner loop ran to the end without a break,
            // which means no saved entry matched.
            if (j >= oldpadList.Count) {
                oldpadList.Add(Common.MyAccount.padList[i]);
            }
        }
        // Empties padList so the next merge only scans what the next call leaves. If a previous
        // call has already returned true, the next call is skipped and that merge finds nothing.
        Common.MyAccount.padList.Clear();

        // "ELECOM JC-PS102U series"
        if (!ret) {
            // The second candidate. These first two names are short model strings, while the last
            // two below are longer names that include a maker and a series word.
            ret |= InitialAutoSelectByPadName(configNum, "JC-PS102U");
        }
        // Same merge as above, run again after the second attempt.
        for (int i = 0; i < Common.MyAccount.padList.Count; i++) {
            int j = 0;
            for (; j < oldpadList.Count; j++) {
                if (oldpadList[j].id == Common.MyAccount.padList[i].id && oldpadList[j].name == Common.MyAccount.padList[i].name) {
                    break;
                }
            }
            if (j >= oldpadList.Count) {
                oldpadList.Add(Common.MyAccount.padList[i]);
            }
        }
        Common.MyAccount.padList.Clear();

        // "ELECOM JC-PS201U series"
        if (!ret) {
            // Reached only if neither of the first two names returned true.
            ret |= InitialAutoSelectByPadName(configNum, "ELECOM JC-PS201U series");
        }
        // Same merge as above, run again after the third attempt.
        for (int i = 0; i < Common.MyAccount.padList.Count; i++) {
            int j = 0;
            for (; j < oldpadList.Count; j++) {
                if (oldpadList[j].id == Common.MyAccount.padList[i].id && oldpadList[j].name == Common.MyAccount.padList[i].name) {
                    break;
                }
            }
            if (j >= oldpadList.Count) {
                oldpadList.Add(Common.MyAccount.padList[i]);
            }
        }
        Common.MyAccount.padList.Clear();

        // "ELECOM JC-PS202U series"
        if (!ret) {
            // The last ELECOM candidate. If this also returns false, the method returns false, but
            // the key bindings written above stay in place.
            ret |= InitialAutoSelectByPadName(configNum, "ELECOM JC-PS202U series");
        }
        // Same merge as above, run again after the fourth attempt.
        for (int i = 0; i < Common.MyAccount.padList.Count; i++) {
            int j = 0;
            for (; j < oldpadList.Count; j++) {
                if (oldpadList[j].id == Common.MyAccount.padList[i].id && oldpadList[j].name == Common.MyAccount.padList[i].name) {
                    break;
                }
            }
            if (j >= oldpadList.Count) {
                oldpadList.Add(Common.MyAccount.padList[i]);
            }
        }
        // padList must be empty here so that the copy below leaves exactly the merged list.
        Common.MyAccount.padList.Clear();

        // Restores the merged list. The entries that were present before the reset come first in
        // their old order, followed by the newly added entries in the order they were found.
        for (int i = 0; i < oldpadList.Count; i++) {
            Common.MyAccount.padList.Add(oldpadList[i]);
        }
        oldpadList.Clear();

        // Must run after the restore. Called any earlier, it would be given an empty padList.
        CreatePadNameDict(Common.MyAccount.padList);
        // true only when one of the four name lookups returned true. The bindings are reset either
        // way.
        return ret;
    }

    /// <summary>
    /// ELECOM用の初期値に戻すボタン
    /// </summary>
    public static bool ResetJoyPadPS2ELECOMB(int configNum) {
        // The dead zone and the whole axis table below match the first ELECOM preset value for
        // value.
        Common.MyAccount.keyConfig[configNum].padAxisDeadZone = 0.1f;
        Common.MyAccount.keyConfig[configNum].axis.pitchUp.axis = 2;
        Common.MyAccount.keyConfig[configNum].axis.pitchUp.sign = 1;
        Common.MyAccount.keyConfig[configNum].axis.pitchDown.axis = 2;
        Common.MyAccount.keyConfig[configNum].axis.pitchDown.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.rollLeft.axis = 1;
        Common.MyAccount.keyConfig[configNum].axis.rollLeft.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.rollRight.axis = 1;
        Common.MyAccount.keyConfig[configNum].axis.rollRight.sign = 1;
        Common.MyAccount.keyConfig[configNum].axis.throttleUp.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.throttleUp.sign = 0;
        Common.MyAccount.keyConfig[configNum].axis.throttleDown.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.throttleDown.sign = 0;
        Common.MyAccount.keyConfig[configNum].axis.yawLeft.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.yawLeft.sign = 0;
        Common.MyAccount.keyConfig[configNum].axis.yawRight.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.yawRight.sign = 0;
        // Camera up and down use axis 4 with -1 and +1, and left and right use axis 3, as in the
        // other presets.
        Common.MyAccount.keyConfig[configNum].axis.cameraUp.axis = 4;
        Common.MyAccount.keyConfig[configNum].axis.cameraUp.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.cameraDown.axis = 4;
        Common.MyAccount.keyConfig[configNum].axis.cameraDown.sign = 1;
        Common.MyAccount.keyConfig[configNum].axis.cameraLeft.axis = 3;
        Common.MyAccount.keyConfig[configNum].axis.cameraLeft.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.cameraRight.axis = 3;
        Common.MyAccount.keyConfig[configNum].axis.cameraRight.sign = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuUp.axis = 2;
        Common.MyAccount.keyConfig[configNum].axis.menuUp.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.menuDown.axis = 2;
        Common.MyAccount.keyConfig[configNum].axis.menuDown.sign = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuLeft.axis = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuLeft.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.menuRight.axis = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuRight.sign = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuSubUp.axis = 6;
        Common.MyAccount.keyConfig[configNum].axis.menuSubUp.sign = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuSubDown.axis = 6;
        Common.MyAccount.keyConfig[configNum].axis.menuSubDown.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.axis = 5;
        Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.menuSubRight.axis = 5;
        Common.MyAccount.keyConfig[configNum].axis.menuSubRight.sign = 1;
        // Zero axis pairs for the actions that are button-driven or unbound, as in the first
        // preset.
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
        // Face, shoulder and system buttons 0 to 11 are assigned exactly as in
        // ResetJoyPadPS2ELECOM.
        Common.MyAccount.keyConfig[configNum].button.missile = KeyCode.Joystick1Button1;
        Common.MyAccount.keyConfig[configNum].button.gun = KeyCode.Joystick1Button2;
        Common.MyAccount.keyConfig[configNum].button.target = KeyCode.Joystick1Button3;
        Common.MyAccount.keyConfig[configNum].button.targetReverse = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.weapon = KeyCode.Joystick1Button0;
        Common.MyAccount.keyConfig[configNum].button.radar = KeyCode.Joystick1Button8;
        Common.MyAccount.keyConfig[configNum].button.pause = KeyCode.Joystick1Button9;
        Common.MyAccount.keyConfig[configNum].button.flare = KeyCode.Joystick1Button11;
        Common.MyAccount.keyConfig[configNum].button.limiter = KeyCode.Joystick1Button10;
        Common.MyAccount.keyConfig[configNum].button.pitchUp = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.pitchDown = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.rollLeft = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.rollRight = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.throttleUp = KeyCode.Joystick1Button5;
        Common.MyAccount.keyConfig[configNum].button.throttleDown = KeyCode.Joystick1Button4;
        Common.MyAccount.keyConfig[configNum].button.yawLeft = KeyCode.Joystick1Button6;
        Common.MyAccount.keyConfig[configNum].button.yawRight = KeyCode.Joystick1Button7;
        Common.MyAccount.keyConfig[configNum].button.viewMode = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.hudMode = KeyCode.None;
        // Unlike the other presets, each menu direction gets both an axis pair above and a button
        // here. Up, right, down and left map to buttons 12, 13, 14 and 15.
        Common.MyAccount.keyConfig[configNum].button.menuUp = KeyCode.Joystick1Button12;
        Common.MyAccount.keyConfig[configNum].button.menuDown = KeyCode.Joystick1Button14;
        Common.MyAccount.keyConfig[configNum].button.menuLeft = KeyCode.Joystick1Button15;
        Common.MyAccount.keyConfig[configNum].button.menuRight = KeyCode.Joystick1Button13;
        Common.MyAccount.keyConfig[configNum].button.menuSelect = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuCancel = KeyCode.None;
        // Runs after every binding of the slot has been written and before padList is touched.
        ResetAllPadId(configNum, 0);

        // Saves the existing entries before padList is cleared, so the merges below only add to
        // them.
        List<SaveData.PadList> oldpadList = new List<SaveData.PadList>();
        for (int i = 0; i < Common.MyAccount.padList.Count; i++) {
            oldpadList.Add(Common.MyAccount.padList[i]);
        }
        Common.MyAccount.padList.Clear();


        // Turns true on the first successful lookup and stops the second name from being tried.
        bool ret = false;

        // "ELECOM JC-PS201U Gamepad series"
        if (!ret) {
            // The first of two candidates, given as a short model string.
            ret |= InitialAutoSelectByPadName(configNum, "JC-PS201U");
        }
        // Appends each entry from the first attempt unless an entry with equal id and name is
        // already saved.
        for (int i = 0; i < Common.MyAccount.padList.Count; i++) {
            int j = 0;
            for (; j < oldpadList.Count; j++) {
                if (oldpadList[j].id == Common.MyAccount.padList[i].id && oldpadList[j].name == Common.MyAccount.padList[i].name) {
                    break;
                }
            }
            if (j >= oldpadList.Count) {
                oldpadList.Add(Common.MyAccount.padList[i]);
            }
        }
        Common.MyAccount.padList.Clear();

        // "ELECOM JC-PS202U Gamepad series"
        if (!ret) {
            // Tried only if the first name returned false.
            ret |= InitialAutoSelectByPadName(configNum, "JC-PS202U");
        }
        // Same merge, run after the second attempt.
        for (int i = 0; i < Common.MyAccount.padList.Count; i++) {
            int j = 0;
            for (; j < oldpadList.Count; j++) {
                if (oldpadList[j].id == Common.MyAccount.padList[i].id && oldpadList[j].name == Common.MyAccount.padList[i].name) {
                    break;
                }
            }
            if (j >= oldpadList.Count) {
                oldpadList.Add(Common.MyAccount.padList[i]);
            }
        }
        // Clears padList, then refills it from the merged list: the old entries first, then the
        // new ones.
        Common.MyAccount.padList.Clear();
        for (int i = 0; i < oldpadList.Count; i++) {
            Common.MyAccount.padList.Add(oldpadList[i]);
        }
        oldpadList.Clear();

        // Rebuilds the name dictionary from the restored list, which is why it comes after the
        // copy.
        CreatePadNameDict(Common.MyAccount.padList);
        return ret;
    }

    /// <summary>
    /// SANWA用の初期値に戻すボタン
    /// </summary>
    public static bool ResetJoyPadPS2SANWA(int configNum) {
        // The dead zone and every axis pair match the ELECOM presets. Only the button table below
        // differs.
        Common.MyAccount.keyConfig[configNum].padAxisDeadZone = 0.1f;
        Common.MyAccount.keyConfig[configNum].axis.pitchUp.axis = 2;
        Common.MyAccount.keyConfig[configNum].axis.pitchUp.sign = 1;
        Common.MyAccount.keyConfig[configNum].axis.pitchDown.axis = 2;
        Common.MyAccount.keyConfig[configNum].axis.pitchDown.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.rollLeft.axis = 1;
        Common.MyAccount.keyConfig[configNum].axis.rollLeft.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.rollRight.axis = 1;
        Common.MyAccount.keyConfig[configNum].axis.rollRight.sign = 1;
        Common.MyAccount.keyConfig[configNum].axis.throttleUp.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.throttleUp.sign = 0;
        Common.MyAccount.keyConfig[configNum].axis.throttleDown.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.throttleDown.sign = 0;
        Common.MyAccount.keyConfig[configNum].axis.yawLeft.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.yawLeft.sign = 0;
        Common.MyAccount.keyConfig[configNum].axis.yawRight.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.yawRight.sign = 0;
        Common.MyAccount.keyConfig[configNum].axis.cameraUp.axis = 4;
        Common.MyAccount.keyConfig[configNum].axis.cameraUp.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.cameraDown.axis = 4;
        Common.MyAccount.keyConfig[configNum].axis.cameraDown.sign = 1;
        Common.MyAccount.keyConfig[configNum].axis.cameraLeft.axis = 3;
        Common.MyAccount.keyConfig[configNum].axis.cameraLeft.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.cameraRight.axis = 3;
        Common.MyAccount.keyConfig[configNum].axis.cameraRight.sign = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuUp.axis = 2;
        Common.MyAccount.keyConfig[configNum].axis.menuUp.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.menuDown.axis = 2;
        Common.MyAccount.keyConfig[configNum].axis.menuDown.sign = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuLeft.axis = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuLeft.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.menuRight.axis = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuRight.sign = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuSubUp.axis = 6;
        Common.MyAccount.keyConfig[configNum].axis.menuSubUp.sign = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuSubDown.axis = 6;
        Common.MyAccount.keyConfig[configNum].axis.menuSubDown.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.axis = 5;
        Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.menuSubRight.axis = 5;
        Common.MyAccount.keyConfig[configNum].axis.menuSubRight.sign = 1;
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
        // Compared with ELECOM, gun moves to 0, target to 2 and weapon to 3. Missile stays on 1.
        Common.MyAccount.keyConfig[configNum].button.missile = KeyCode.Joystick1Button1;
        Common.MyAccount.keyConfig[configNum].button.gun = KeyCode.Joystick1Button0;
        Common.MyAccount.keyConfig[configNum].button.target = KeyCode.Joystick1Button2;
        Common.MyAccount.keyConfig[configNum].button.targetReverse = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.weapon = KeyCode.Joystick1Button3;
        // Radar and pause swap, taking 9 and 8 instead of 8 and 9. Flare and limiter keep 11 and
        // 10.
        Common.MyAccount.keyConfig[configNum].button.radar = KeyCode.Joystick1Button9;
        Common.MyAccount.keyConfig[configNum].button.pause = KeyCode.Joystick1Button8;
        Common.MyAccount.keyConfig[configNum].button.flare = KeyCode.Joystick1Button11;
        Common.MyAccount.keyConfig[configNum].button.limiter = KeyCode.Joystick1Button10;
        Common.MyAccount.keyConfig[configNum].button.pitchUp = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.pitchDown = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.rollLeft = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.rollRight = KeyCode.None;
        // Throttle takes 7 (up) and 5 (down), and yaw takes 4 (left) and 6 (right). These are the
        // same four buttons as ELECOM, in a different order.
        Common.MyAccount.keyConfig[configNum].button.throttleUp = KeyCode.Joystick1Button7;
        Common.MyAccount.keyConfig[configNum].button.throttleDown = KeyCode.Joystick1Button5;
        Common.MyAccount.keyConfig[configNum].button.yawLeft = KeyCode.Joystick1Button4;
        Common.MyAccount.keyConfig[configNum].button.yawRight = KeyCode.Joystick1Button6;
        Common.MyAccount.keyConfig[configNum].button.viewMode = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.hudMode = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuUp = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuDown = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuLeft = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuRight = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuSelect = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuCancel = KeyCode.None;
        // Runs after every binding of the slot has been written and before padList is touched.
        ResetAllPadId(configNum, 0);

        // Saves the existing entries so the single attempt below can only add to them.
        List<SaveData.PadList> oldpadList = new List<SaveData.PadList>();
        for (int i = 0; i < Common.MyAccount.padList.Count; i++) {
            oldpadList.Add(Common.MyAccount.padList[i]);
        }
        Common.MyAccount.padList.Clear();


        // With only one candidate, ret is simply the result of that one call.
        bool ret = false;

        // "4Axes 12Key GamePad"
        if (!ret) {
            // The only name tried for this preset.
            ret |= InitialAutoSelectByPadName(configNum, "4Axes 12Key GamePad");
        }
        // Appends each entry the call left in padList unless an entry with equal id and name is
        // already saved. A second identical entry from the same call is also skipped, because the
        // first copy has already been appended.
        for (int i = 0; i < Common.MyAccount.padList.Count; i++) {
            int j = 0;
            for (; j < oldpadList.Count; j++) {
                if (oldpadList[j].id == Common.MyAccount.padList[i].id && oldpadList[j].name == Common.MyAccount.padList[i].name) {
                    break;
                }
            }
            if (j >= oldpadList.Count) {
                oldpadList.Add(Common.MyAccount.padList[i]);
            }
        }
        // Restores the merged list: the entries present before the call first, then any new ones.
        Common.MyAccount.padList.Clear();
        for (int i = 0; i < oldpadList.Count; i++) {
            Common.MyAccount.padList.Add(oldpadList[i]);
        }
        oldpadList.Clear();

        // Built from the restored list. If the lookup failed and added nothing, the list equals
        // the one saved before the reset.
        CreatePadNameDict(Common.MyAccount.padList);
        return ret;
    }
}
