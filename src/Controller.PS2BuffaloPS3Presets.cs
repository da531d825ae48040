/*
 * Resets one controller configuration slot to a fixed gamepad layout and then re-merges the
 * account's list of known pads. Each of the three public methods runs the same steps in the same
 * order. It sets the dead zone, writes an axis index and sign for every action, writes a joystick
 * button code for every action, and resets pad ids. It then stashes and clears MyAccount.padList,
 * lets InitialAutoSelectByPadName look for a pad by name, merges what that call left in padList
 * into the stash, and rebuilds padList and the name dictionary from the stash. The methods differ
 * only in axis numbers, button codes and the pad name passed to auto-select.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Common;

public partial class Controller {
    // ---------------------------------
    // publicメソッド
    // ---------------------------------

    public static bool ResetJoyPadPS2BUFFALO(int configNum) {
        // 操作設定データを初期化
        // （コントローラ別設定）

        MyAccount.keyConfig[configNum].padAxisDeadZone = 0.1f;

        // ピッチアップ
        MyAccount.keyConfig[configNum].axis.pitchUp.axis = 2 ;
        // Each action is described by an axis index plus a sign. pitchUp and pitchDown share axis
        // 2 with opposite signs, so each direction of travel on that axis drives one of them.
        MyAccount.keyConfig[configNum].axis.pitchUp.sign = 1 ;

        // ピッチダウン
        MyAccount.keyConfig[configNum].axis.pitchDown.axis = 2 ;
        // The -1 here mirrors pitchUp's +1 on the same axis. If either sign is edited, keep the
        // two opposite so the axis stays split by direction.
        MyAccount.keyConfig[configNum].axis.pitchDown.sign = -1 ;

        // ロール左旋回
        MyAccount.keyConfig[configNum].axis.rollLeft.axis = 1 ;
        // Roll uses axis 1, with the negative direction mapped to left.
        MyAccount.keyConfig[configNum].axis.rollLeft.sign = -1 ;

        // ロール右旋回
        MyAccount.keyConfig[configNum].axis.rollRight.axis = 1 ;
        // Positive travel on axis 1 is right roll, the mirror of rollLeft.
        MyAccount.keyConfig[configNum].axis.rollRight.sign = 1 ;

        // スロットル上昇
        // PS2だと8分割操作でしか割り当てられない
        MyAccount.keyConfig[configNum].axis.throttleUp.axis = 0 ;
        // Throttle gets axis 0 and sign 0 here. In this preset it is driven by buttons 7 and 6,
        // assigned in the button block below.
        MyAccount.keyConfig[configNum].axis.throttleUp.sign = 0 ;

        // スロットル下降
        // PS2だと8分割操作でしか割り当てられない
        MyAccount.keyConfig[configNum].axis.throttleDown.axis = 0 ;
        // Paired with throttleUp; throttle down is bound to button 6 below.
        MyAccount.keyConfig[configNum].axis.throttleDown.sign = 0 ;

        // 左水平旋回
        MyAccount.keyConfig[configNum].axis.yawLeft.axis = 0 ;
        // Yaw is given no stick axis in this preset; yawLeft and yawRight are put on buttons 4 and
        // 5 below.
        MyAccount.keyConfig[configNum].axis.yawLeft.sign = 0 ;

        // 右水平旋回
        MyAccount.keyConfig[configNum].axis.yawRight.axis = 0 ;
        // Mirrors yawLeft.
        MyAccount.keyConfig[configNum].axis.yawRight.sign = 0 ;

        // カメラ上方
        MyAccount.keyConfig[configNum].axis.cameraUp.axis = 4 ;
        // Camera vertical uses axis 4 with up on the negative side, the opposite sign convention
        // from pitchUp on axis 2.
        MyAccount.keyConfig[configNum].axis.cameraUp.sign = -1 ;

        // カメラ下方
        MyAccount.keyConfig[configNum].axis.cameraDown.axis = 4 ;
        // Positive travel on axis 4 looks down.
        MyAccount.keyConfig[configNum].axis.cameraDown.sign = 1 ;

        // カメラ左
        MyAccount.keyConfig[configNum].axis.cameraLeft.axis = 3 ;
        // Camera horizontal uses axis 3, negative toward the left, matching the roll convention on
        // axis 1.
        MyAccount.keyConfig[configNum].axis.cameraLeft.sign = -1 ;

        // カメラ右
        MyAccount.keyConfig[configNum].axis.cameraRight.axis = 3 ;
        // Mirrors cameraLeft on axis 3.
        MyAccount.keyConfig[configNum].axis.cameraRight.sign = 1 ;

        // メニュー操作上
        MyAccount.keyConfig[configNum].axis.menuUp.axis = 2 ;
        // Menu navigation reuses the pitch axis, but with the sign reversed. A +1 deflection on
        // axis 2 therefore means pitchUp in flight and menuDown in menus.
        MyAccount.keyConfig[configNum].axis.menuUp.sign = -1 ;

        // メニュー操作下
        MyAccount.keyConfig[configNum].axis.menuDown.axis = 2 ;
        // Same sign as pitchUp, so one physical motion maps to both actions in their respective
        // contexts.
        MyAccount.keyConfig[configNum].axis.menuDown.sign = 1 ;

        // メニュー操作左
        MyAccount.keyConfig[configNum].axis.menuLeft.axis = 1 ;
        // Horizontal menu movement follows the roll axis and sign exactly, so rollLeft and
        // menuLeft share a direction.
        MyAccount.keyConfig[configNum].axis.menuLeft.sign = -1 ;

        // メニュー操作右
        MyAccount.keyConfig[configNum].axis.menuRight.axis = 1 ;
        // Mirrors menuLeft on axis 1.
        MyAccount.keyConfig[configNum].axis.menuRight.sign = 1 ;

        // メニューサブ操作上
        MyAccount.keyConfig[configNum].axis.menuSubUp.axis = 6 ;
        // The sub-menu vertical pair on axis 6 uses +1 for up. This is inverted relative to
        // menuUp, which uses -1 on its axis.
        MyAccount.keyConfig[configNum].axis.menuSubUp.sign = 1 ;

        // メニューサブ操作下
        MyAccount.keyConfig[configNum].axis.menuSubDown.axis = 6 ;
        // Negative travel on axis 6 means sub-menu down.
        MyAccount.keyConfig[configNum].axis.menuSubDown.sign = -1 ;

        // メニューサブ操作左
        MyAccount.keyConfig[configNum].axis.menuSubLeft.axis = 5 ;
        // The sub-menu horizontal pair uses axis 5, with left on the negative side like the other
        // horizontal pairs.
        MyAccount.keyConfig[configNum].axis.menuSubLeft.sign = -1 ;

        // メニューサブ操作右
        MyAccount.keyConfig[configNum].axis.menuSubRight.axis = 5 ;
        // Mirrors menuSubLeft on axis 5.
        MyAccount.keyConfig[configNum].axis.menuSubRight.sign = 1 ;

        // ミサイル
        MyAccount.keyConfig[configNum].axis.missile.axis = 0 ;
        // From here to the end of the axis block, every action gets axis 0 and sign 0. Each of
        // these actions is then given either a button code or KeyCode.None in the button block.
        MyAccount.keyConfig[configNum].axis.missile.sign = 0 ;

        // ガン
        MyAccount.keyConfig[configNum].axis.gun.axis = 0 ;
        // Gun is set to button 0 below.
        MyAccount.keyConfig[configNum].axis.gun.sign = 0 ;

        // ターゲット
        MyAccount.keyConfig[configNum].axis.target.axis = 0 ;
        // Target is set to button 2 below.
        MyAccount.keyConfig[configNum].axis.target.sign = 0 ;

        // ターゲットリバース
        MyAccount.keyConfig[configNum].axis.targetReverse.axis = 0 ;
        // targetReverse ends up with axis 0, sign 0 and KeyCode.None in this preset.
        MyAccount.keyConfig[configNum].axis.targetReverse.sign = 0 ;

        // 武器選択
        MyAccount.keyConfig[configNum].axis.weapon.axis = 0 ;
        // Weapon selection is set to button 3 below.
        MyAccount.keyConfig[configNum].axis.weapon.sign = 0 ;

        // レーダー
        MyAccount.keyConfig[configNum].axis.radar.axis = 0 ;
        // Radar is set to button 9 below.
        MyAccount.keyConfig[configNum].axis.radar.sign = 0 ;

        // ポーズ
        MyAccount.keyConfig[configNum].axis.pause.axis = 0 ;
        // Pause is set to button 8 below.
        MyAccount.keyConfig[configNum].axis.pause.sign = 0 ;

        // フレア
        MyAccount.keyConfig[configNum].axis.flare.axis = 0 ;
        // Flare is set to button 11 below.
        MyAccount.keyConfig[configNum].axis.flare.sign = 0 ;

        // リミッタ
        MyAccount.keyConfig[configNum].axis.limiter.axis = 0 ;
        // Limiter is set to button 10 below.
        MyAccount.keyConfig[configNum].axis.limiter.sign = 0 ;

        // 視点外部視点切替
        MyAccount.keyConfig[configNum].axis.viewMode.axis = 0 ;
        // viewMode also receives KeyCode.None below.
        MyAccount.keyConfig[configNum].axis.viewMode.sign = 0 ;

        // HUD表示
        MyAccount.keyConfig[configNum].axis.hudMode.axis = 0 ;
        // hudMode also receives KeyCode.None below.
        MyAccount.keyConfig[configNum].axis.hudMode.sign = 0 ;

        // メニュー選択
        MyAccount.keyConfig[configNum].axis.menuSelect.axis = 0 ;
        // menuSelect gets KeyCode.None in the button block as well.
        MyAccount.keyConfig[configNum].axis.menuSelect.sign = 0 ;

        // メニューキャンセル
        MyAccount.keyConfig[configNum].axis.menuCancel.axis = 0 ;
        // After this line the button block assigns gun 0, missile 1, target 2, weapon 3, yaw left
        // 4 and right 5, throttle down 6 and up 7, pause 8, radar 9, limiter 10 and flare 11.
        // Pitch, roll and the four menu directions get KeyCode.None because they are already on
        // axes.
        MyAccount.keyConfig[configNum].axis.menuCancel.sign = 0 ;

        
        //---ボタン
        // ミサイル
        MyAccount.keyConfig[configNum].button.missile = KeyCode.Joystick1Button1;
        // ガン
        MyAccount.keyConfig[configNum].button.gun = KeyCode.Joystick1Button0;
        // ターゲット
        MyAccount.keyConfig[configNum].button.target = KeyCode.Joystick1Button2;

        // ターゲットリバース
        MyAccount.keyConfig[configNum].button.targetReverse = KeyCode.None ;

        // 武器選択
        MyAccount.keyConfig[configNum].button.weapon = KeyCode.Joystick1Button3;

        // レーダー
        MyAccount.keyConfig[configNum].button.radar = KeyCode.Joystick1Button9;
        // ポーズ
        MyAccount.keyConfig[configNum].button.pause = KeyCode.Joystick1Button8;
        // フレア
        MyAccount.keyConfig[configNum].button.flare = KeyCode.Joystick1Button11;
        // リミッタ
        MyAccount.keyConfig[configNum].button.limiter = KeyCode.Joystick1Button10;

        //---ボタン(スロットル、ラダー、カメラ用)
        // ピッチアップ
        MyAccount.keyConfig[configNum].button.pitchUp = KeyCode.None ;

        // ピッチダウン
        MyAccount.keyConfig[configNum].button.pitchDown = KeyCode.None ;

        // ロール左旋回
        MyAccount.keyConfig[configNum].button.rollLeft = KeyCode.None ;

        // ロール右旋回
        MyAccount.keyConfig[configNum].button.rollRight = KeyCode.None ;

        // スロットル上昇
        MyAccount.keyConfig[configNum].button.throttleUp = KeyCode.Joystick1Button7;

        // スロットル下降
        MyAccount.keyConfig[configNum].button.throttleDown = KeyCode.Joystick1Button6;

        // 左水平旋回
        MyAccount.keyConfig[configNum].button.yawLeft = KeyCode.Joystick1Button4;
        // 右水平旋回
        MyAccount.keyConfig[configNum].button.yawRight = KeyCode.Joystick1Button5;

        // 視点外部視点切替
        MyAccount.keyConfig[configNum].button.viewMode = KeyCode.None ;
        // HUD表示
        MyAccount.keyConfig[configNum].button.hudMode = KeyCode.None ;

        // メニュー操作上
        MyAccount.keyConfig[configNum].button.menuUp = KeyCode.None ;
        // メニュー操作下
        MyAccount.keyConfig[configNum].button.menuDown = KeyCode.None ;
        // メニュー操作左
        MyAccount.keyConfig[configNum].button.menuLeft = KeyCode.None ;
        // メニュー操作右
        MyAccount.keyConfig[configNum].button.menuRight = KeyCode.None ;

        //---メニュー選択ボタン
        MyAccount.keyConfig[configNum].button.menuSelect = KeyCode.None ;
        //===メニューキャンセルボタン
        MyAccount.keyConfig[configNum].button.menuCancel = KeyCode.None ;

        // padIdListを初期化
        ResetAllPadId(configNum, 0) ;
        // padListを登録リストに保存して、一旦クリア
        List<SaveData.PadList> tempPadList = new List<SaveData.PadList>() ;
        // Copies each currently known pad entry into a local list before padList is emptied, so
        // earlier registrations survive the auto-select step.
        for (int i = 0 ; i < MyAccount.padList.Count ; i++) {
            tempPadList.Add(MyAccount.padList[i]) ;
        }
        // Emptying padList here means anything in it after the auto-select call was put there by
        // that call, which the merge loop below relies on.
        MyAccount.padList.Clear() ;

        // 初期選択する場合はtrueを返す
        bool result = false ;
        // result is still false at this point, so the auto-select call always runs and its return
        // value becomes the method's return value.
        if (result == false) {
            // コントローラー自動選択
            result |= InitialAutoSelectByPadName(configNum, "PSX/USB converter") ;
        }

        // 現在のコントローラのリストで、未登録のものは登録する
        for (int i = 0, index = 0 ; i < MyAccount.padList.Count ; i++) {
            // Linear search of the stash for the current entry. When it finishes, index is either
            // the position of the match or tempPadList.Count.
            for (index = 0 ; index < tempPadList.Count ; index++) {
                // An entry counts as already registered only when both id and name match. For
                // example, stash [(0,"A")] and new (0,"B") gives no match, so (0,"B") is appended
                // as a separate entry.
                if (tempPadList[index].id == MyAccount.padList[i].id
                    && tempPadList[index].name == MyAccount.padList[i].name) {
                    // Leaving early keeps index below tempPadList.Count, which is what marks the
                    // entry as found.
                    break ;
                }
            }
            // 未登録なら追加
            if (index >= tempPadList.Count) {
                // Appending to the stash inside the loop means a repeated entry later in padList
                // matches this one, so duplicates collapse to a single entry.
                tempPadList.Add(MyAccount.padList[i]) ;
            }
        }

        // 登録リストからコントローラリストを作る
        MyAccount.padList.Clear() ;
        // padList is rebuilt with the earlier entries in their old order, followed by new ones in
        // discovery order. For example, stash [(0,"A"),(1,"B")] plus padList [(1,"B"),(2,"C")]
        // becomes [(0,"A"),(1,"B"),(2,"C")].
        for (int i = 0 ; i < tempPadList.Count ; i++) {
            MyAccount.padList.Add(tempPadList[i]) ;
        }
        // Only the local list is emptied; padList keeps the entries it was just given.
        tempPadList.Clear() ;

        // padNameDictを作成
        CreatePadNameDict(MyAccount.padList) ;

        // The key config and padList are rewritten whether the auto-select call succeeded or not;
        // the return value reports only that call's outcome.
        return result ;
    }
    
    /// <summary>
    /// Uses the same axis layout as the PS2 preset, but the button codes differ: target 0, weapon
    /// 1, gun 2, missile 3, limiter 8, flare 9, pause 10 and radar 11. Throttle and yaw stay on
    /// buttons 6/7 and 4/5. Auto-select looks for "JC-P301U".
    /// </summary>
    public static bool ResetJoyPadPS3ELECOM(int configNum) {
        // 操作設定データを初期化
        // （コントローラ別設定）

        MyAccount.keyConfig[configNum].padAxisDeadZone = 0.1f;

        // ピッチアップ
        MyAccount.keyConfig[configNum].axis.pitchUp.axis = 2 ;
        // Pitch is on axis 2 as in the PS2 preset, with up on the positive side.
        MyAccount.keyConfig[configNum].axis.pitchUp.sign = 1 ;

        // ピッチダウン
        MyAccount.keyConfig[configNum].axis.pitchDown.axis = 2 ;
        // Mirrors pitchUp.
        MyAccount.keyConfig[configNum].axis.pitchDown.sign = -1 ;

        // ロール左旋回
        MyAccount.keyConfig[configNum].axis.rollLeft.axis = 1 ;
        // Roll uses axis 1, with left on the negative side.
        MyAccount.keyConfig[configNum].axis.rollLeft.sign = -1 ;

        // ロール右旋回
        MyAccount.keyConfig[configNum].axis.rollRight.axis = 1 ;
        // Mirrors rollLeft.
        MyAccount.keyConfig[configNum].axis.rollRight.sign = 1 ;

        // スロットル上昇
        // PS3だと8分割操作でしか割り当てられない
        MyAccount.keyConfig[configNum].axis.throttleUp.axis = 0 ;
        // Throttle gets axis 0 and sign 0; buttons 7 and 6 carry it below.
        MyAccount.keyConfig[configNum].axis.throttleUp.sign = 0 ;

        // スロットル下降
        // PS3だと8分割操作でしか割り当てられない
        MyAccount.keyConfig[configNum].axis.throttleDown.axis = 0 ;
        // Paired with throttleUp; throttle down is on button 6.
        MyAccount.keyConfig[configNum].axis.throttleDown.sign = 0 ;

        // 左水平旋回
        MyAccount.keyConfig[configNum].axis.yawLeft.axis = 0 ;
        // Yaw has no axis here either; it is on buttons 4 and 5.
        MyAccount.keyConfig[configNum].axis.yawLeft.sign = 0 ;

        // 右水平旋回
        MyAccount.keyConfig[configNum].axis.yawRight.axis = 0 ;
        // Mirrors yawLeft.
        MyAccount.keyConfig[configNum].axis.yawRight.sign = 0 ;

        // カメラ上方
        MyAccount.keyConfig[configNum].axis.cameraUp.axis = 4 ;
        // Camera vertical is on axis 4 with up on the negative side.
        MyAccount.keyConfig[configNum].axis.cameraUp.sign = -1 ;

        // カメラ下方
        MyAccount.keyConfig[configNum].axis.cameraDown.axis = 4 ;
        // Mirrors cameraUp.
        MyAccount.keyConfig[configNum].axis.cameraDown.sign = 1 ;

        // カメラ左
        MyAccount.keyConfig[configNum].axis.cameraLeft.axis = 3 ;
        // Camera horizontal is on axis 3.
        MyAccount.keyConfig[configNum].axis.cameraLeft.sign = -1 ;

        // カメラ右
        MyAccount.keyConfig[configNum].axis.cameraRight.axis = 3 ;
        // Mirrors cameraLeft.
        MyAccount.keyConfig[configNum].axis.cameraRight.sign = 1 ;

        // メニュー操作上
        MyAccount.keyConfig[configNum].axis.menuUp.axis = 2 ;
        // Menu vertical reuses axis 2 with the sign reversed relative to pitch, as in the PS2
        // preset.
        MyAccount.keyConfig[configNum].axis.menuUp.sign = -1 ;

        // メニュー操作下
        MyAccount.keyConfig[configNum].axis.menuDown.axis = 2 ;
        // Same sign as pitchUp.
        MyAccount.keyConfig[configNum].axis.menuDown.sign = 1 ;

        // メニュー操作左
        MyAccount.keyConfig[configNum].axis.menuLeft.axis = 1 ;
        // Menu horizontal follows roll on axis 1.
        MyAccount.keyConfig[configNum].axis.menuLeft.sign = -1 ;

        // メニュー操作右
        MyAccount.keyConfig[configNum].axis.menuRight.axis = 1 ;
        // Mirrors menuLeft.
        MyAccount.keyConfig[configNum].axis.menuRight.sign = 1 ;

        // メニューサブ操作上
        MyAccount.keyConfig[configNum].axis.menuSubUp.axis = 6 ;
        // Sub-menu vertical uses axis 6 with +1 for up.
        MyAccount.keyConfig[configNum].axis.menuSubUp.sign = 1 ;

        // メニューサブ操作下
        MyAccount.keyConfig[configNum].axis.menuSubDown.axis = 6 ;
        // Mirrors menuSubUp.
        MyAccount.keyConfig[configNum].axis.menuSubDown.sign = -1 ;

        // メニューサブ操作左
        MyAccount.keyConfig[configNum].axis.menuSubLeft.axis = 5 ;
        // Sub-menu horizontal uses axis 5.
        MyAccount.keyConfig[configNum].axis.menuSubLeft.sign = -1 ;

        // メニューサブ操作右
        MyAccount.keyConfig[configNum].axis.menuSubRight.axis = 5 ;
        // Mirrors menuSubLeft.
        MyAccount.keyConfig[configNum].axis.menuSubRight.sign = 1 ;

        // ミサイル
        MyAccount.keyConfig[configNum].axis.missile.axis = 0 ;
        // The remaining actions get axis 0 and sign 0 and rely on the button block or
        // KeyCode.None.
        MyAccount.keyConfig[configNum].axis.missile.sign = 0 ;

        // ガン
        MyAccount.keyConfig[configNum].axis.gun.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.gun.sign = 0 ;

        // ターゲット
        MyAccount.keyConfig[configNum].axis.target.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.target.sign = 0 ;

        // ターゲットリバース
        MyAccount.keyConfig[configNum].axis.targetReverse.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.targetReverse.sign = 0 ;

        // 武器選択
        MyAccount.keyConfig[configNum].axis.weapon.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.weapon.sign = 0 ;

        // レーダー
        MyAccount.keyConfig[configNum].axis.radar.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.radar.sign = 0 ;

        // ポーズ
        MyAccount.keyConfig[configNum].axis.pause.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.pause.sign = 0 ;

        // フレア
        MyAccount.keyConfig[configNum].axis.flare.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.flare.sign = 0 ;

        // リミッタ
        MyAccount.keyConfig[configNum].axis.limiter.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.limiter.sign = 0 ;

        // 視点外部視点切替
        MyAccount.keyConfig[configNum].axis.viewMode.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.viewMode.sign = 0 ;

        // HUD表示
        MyAccount.keyConfig[configNum].axis.hudMode.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.hudMode.sign = 0 ;

        // メニュー選択
        MyAccount.keyConfig[configNum].axis.menuSelect.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.menuSelect.sign = 0 ;

        // メニューキャンセル
        MyAccount.keyConfig[configNum].axis.menuCancel.axis = 0 ;
        // menuCancel ends with axis 0, sign 0 and KeyCode.None, as do menuSelect, viewMode,
        // hudMode and targetReverse.
        MyAccount.keyConfig[configNum].axis.menuCancel.sign = 0 ;

        
        //---ボタン
        // ミサイル
        MyAccount.keyConfig[configNum].button.missile = KeyCode.Joystick1Button3;
        // ガン
        MyAccount.keyConfig[configNum].button.gun = KeyCode.Joystick1Button2;
        // ターゲット
        MyAccount.keyConfig[configNum].button.target = KeyCode.Joystick1Button0;

        // ターゲットリバース
        MyAccount.keyConfig[configNum].button.targetReverse = KeyCode.None ;

        // 武器選択
        MyAccount.keyConfig[configNum].button.weapon = KeyCode.Joystick1Button1;

        // レーダー
        MyAccount.keyConfig[configNum].button.radar = KeyCode.Joystick1Button11;
        // ポーズ
        MyAccount.keyConfig[configNum].button.pause = KeyCode.Joystick1Button10;
        // フレア
        MyAccount.keyConfig[configNum].button.flare = KeyCode.Joystick1Button9;
        // リミッタ
        MyAccount.keyConfig[configNum].button.limiter = KeyCode.Joystick1Button8;

        //---ボタン(スロットル、ラダー、カメラ用)
        // ピッチアップ
        MyAccount.keyConfig[configNum].button.pitchUp = KeyCode.None ;

        // ピッチダウン
        MyAccount.keyConfig[configNum].button.pitchDown = KeyCode.None ;

        // ロール左旋回
        MyAccount.keyConfig[configNum].button.rollLeft = KeyCode.None ;

        // ロール右旋回
        MyAccount.keyConfig[configNum].button.rollRight = KeyCode.None ;

        // スロットル上昇
        MyAccount.keyConfig[configNum].button.throttleUp = KeyCode.Joystick1Button7;

        // スロットル下降
        MyAccount.keyConfig[configNum].button.throttleDown = KeyCode.Joystick1Button6;

        // 左水平旋回
        MyAccount.keyConfig[configNum].button.yawLeft = KeyCode.Joystick1Button4;
        // 右水平旋回
        MyAccount.keyConfig[configNum].button.yawRight = KeyCode.Joystick1Button5;

        // 視点外部視点切替
        MyAccount.keyConfig[configNum].button.viewMode = KeyCode.None ;
        // HUD表示
        MyAccount.keyConfig[configNum].button.hudMode = KeyCode.None ;

        // メニュー操作上
        MyAccount.keyConfig[configNum].button.menuUp = KeyCode.None ;
        // メニュー操作下
        MyAccount.keyConfig[configNum].button.menuDown = KeyCode.None ;
        // メニュー操作左
        MyAccount.keyConfig[configNum].button.menuLeft = KeyCode.None ;
        // メニュー操作右
        MyAccount.keyConfig[configNum].button.menuRight = KeyCode.None ;

        //---メニュー選択ボタン
        MyAccount.keyConfig[configNum].button.menuSelect = KeyCode.None ;
        //===メニューキャンセルボタン
        MyAccount.keyConfig[configNum].button.menuCancel = KeyCode.None ;

        // padIdListを初期化
        ResetAllPadId(configNum, 0) ;
        // padListを登録リストに保存して、一旦クリア
        List<SaveData.PadList> tempPadList = new List<SaveData.PadList>() ;
        // Same stash-and-merge sequence as the PS2 preset; only the pad name passed to auto-select
        // differs.
        for (int i = 0 ; i < MyAccount.padList.Count ; i++) {
            tempPadList.Add(MyAccount.padList[i]) ;
        }
        // padList must be empty before auto-select so that the merge loop sees only newly found
        // entries.
        MyAccount.padList.Clear() ;

        // 初期選択する場合はtrueを返す
        bool result = false ;
        // Always true here, so auto-select for "JC-P301U" always runs.
        if (result == false) {
            // コントローラー自動選択
            result |= InitialAutoSelectByPadName(configNum, "JC-P301U") ;
        }

        // 現在のコントローラのリストで、未登録のものは登録する
        for (int i = 0, index = 0 ; i < MyAccount.padList.Count ; i++) {
            // Ends with index at the match or at tempPadList.Count.
            for (index = 0 ; index < tempPadList.Count ; index++) {
                // Both id and name must be equal for an entry to count as known.
                if (tempPadList[index].id == MyAccount.padList[i].id
                    && tempPadList[index].name == MyAccount.padList[i].name) {
                    // Found; index stays below the count.
                    break ;
                }
            }
            // 未登録なら追加
            if (index >= tempPadList.Count) {
                // Newly seen entry is appended, and later duplicates will match it.
                tempPadList.Add(MyAccount.padList[i]) ;
            }
        }

        // 登録リストからコントローラリストを作る
        MyAccount.padList.Clear() ;
        // Old entries come first, new ones after.
        for (int i = 0 ; i < tempPadList.Count ; i++) {
            MyAccount.padList.Add(tempPadList[i]) ;
        }
        // Only the local list is cleared.
        tempPadList.Clear() ;

        // padNameDictを作成
        CreatePadNameDict(MyAccount.padList) ;

        // Returns the auto-select result.
        return result ;
    }

    /// <summary>
    /// Differs from the other two presets in its axis layout. Throttle is on axis 3, camera on axes
    /// 4 (horizontal) and 5 (vertical), and the sub-menu on axes 9 and 10. Throttle buttons are
    /// KeyCode.None, yaw moves to buttons 6/7, and the face buttons become weapon 0, missile 1, gun
    /// 2 and target 3. Auto-select looks for "MotioninJoy Virtual Game Controller".
    /// </summary>
    public static bool ResetJoyPadPS3MotionInJoyPS3(int configNum) {
        // 操作設定データを初期化
        // （コントローラ別設定）

        MyAccount.keyConfig[configNum].padAxisDeadZone = 0.1f;

        // ピッチアップ
        MyAccount.keyConfig[configNum].axis.pitchUp.axis = 2 ;
        // Pitch stays on axis 2, with up on the positive side.
        MyAccount.keyConfig[configNum].axis.pitchUp.sign = 1 ;

        // ピッチダウン
        MyAccount.keyConfig[configNum].axis.pitchDown.axis = 2 ;
        // Mirrors pitchUp.
        MyAccount.keyConfig[configNum].axis.pitchDown.sign = -1 ;

        // ロール左旋回
        MyAccount.keyConfig[configNum].axis.rollLeft.axis = 1 ;
        // Roll stays on axis 1.
        MyAccount.keyConfig[configNum].axis.rollLeft.sign = -1 ;

        // ロール右旋回
        MyAccount.keyConfig[configNum].axis.rollRight.axis = 1 ;
        // Mirrors rollLeft.
        MyAccount.keyConfig[configNum].axis.rollRight.sign = 1 ;

        // スロットル上昇
        MyAccount.keyConfig[configNum].axis.throttleUp.axis = 3 ;
        // Throttle is on a stick axis in this preset. Negative travel on axis 3 raises it, so
        // throttleUp and throttleDown split axis 3 by sign.
        MyAccount.keyConfig[configNum].axis.throttleUp.sign = -1 ;

        // スロットル下降
        MyAccount.keyConfig[configNum].axis.throttleDown.axis = 3 ;
        // Positive travel on axis 3 lowers the throttle. Because the throttle has an axis here,
        // both throttle button codes below are KeyCode.None.
        MyAccount.keyConfig[configNum].axis.throttleDown.sign = 1 ;

        // 左水平旋回
        MyAccount.keyConfig[configNum].axis.yawLeft.axis = 0 ;
        // Yaw is still buttons only, now on 6 and 7.
        MyAccount.keyConfig[configNum].axis.yawLeft.sign = 0 ;

        // 右水平旋回
        MyAccount.keyConfig[configNum].axis.yawRight.axis = 0 ;
        // Mirrors yawLeft.
        MyAccount.keyConfig[configNum].axis.yawRight.sign = 0 ;

        // カメラ上方
        MyAccount.keyConfig[configNum].axis.cameraUp.axis = 5 ;
        // Camera vertical moves to axis 5, because axis 3 now carries the throttle.
        MyAccount.keyConfig[configNum].axis.cameraUp.sign = -1 ;

        // カメラ下方
        MyAccount.keyConfig[configNum].axis.cameraDown.axis = 5 ;
        // Mirrors cameraUp on axis 5.
        MyAccount.keyConfig[configNum].axis.cameraDown.sign = 1 ;

        // カメラ左
        MyAccount.keyConfig[configNum].axis.cameraLeft.axis = 4 ;
        // Camera horizontal moves to axis 4.
        MyAccount.keyConfig[configNum].axis.cameraLeft.sign = -1 ;

        // カメラ右
        MyAccount.keyConfig[configNum].axis.cameraRight.axis = 4 ;
        // Mirrors cameraLeft on axis 4.
        MyAccount.keyConfig[configNum].axis.cameraRight.sign = 1 ;

        // メニュー操作上
        MyAccount.keyConfig[configNum].axis.menuUp.axis = 2 ;
        // Menu vertical keeps the reversed-sign sharing of axis 2 with pitch.
        MyAccount.keyConfig[configNum].axis.menuUp.sign = -1 ;

        // メニュー操作下
        MyAccount.keyConfig[configNum].axis.menuDown.axis = 2 ;
        // Same sign as pitchUp.
        MyAccount.keyConfig[configNum].axis.menuDown.sign = 1 ;

        // メニュー操作左
        MyAccount.keyConfig[configNum].axis.menuLeft.axis = 1 ;
        // Menu horizontal follows roll on axis 1.
        MyAccount.keyConfig[configNum].axis.menuLeft.sign = -1 ;

        // メニュー操作右
        MyAccount.keyConfig[configNum].axis.menuRight.axis = 1 ;
        // Mirrors menuLeft.
        MyAccount.keyConfig[configNum].axis.menuRight.sign = 1 ;

        // メニューサブ操作上
        MyAccount.keyConfig[configNum].axis.menuSubUp.axis = 10 ;
        // The sub-menu vertical pair moves to axis 10, keeping +1 for up.
        MyAccount.keyConfig[configNum].axis.menuSubUp.sign = 1 ;

        // メニューサブ操作下
        MyAccount.keyConfig[configNum].axis.menuSubDown.axis = 10 ;
        // Mirrors menuSubUp on axis 10.
        MyAccount.keyConfig[configNum].axis.menuSubDown.sign = -1 ;

        // メニューサブ操作左
        MyAccount.keyConfig[configNum].axis.menuSubLeft.axis = 9 ;
        // The sub-menu horizontal pair moves to axis 9.
        MyAccount.keyConfig[configNum].axis.menuSubLeft.sign = -1 ;

        // メニューサブ操作右
        MyAccount.keyConfig[configNum].axis.menuSubRight.axis = 9 ;
        // Mirrors menuSubLeft on axis 9.
        MyAccount.keyConfig[configNum].axis.menuSubRight.sign = 1 ;

        // ミサイル
        MyAccount.keyConfig[configNum].axis.missile.axis = 0 ;
        // As in the other presets, the rest of the actions get axis 0 and sign 0.
        MyAccount.keyConfig[configNum].axis.missile.sign = 0 ;

        // ガン
        MyAccount.keyConfig[configNum].axis.gun.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.gun.sign = 0 ;

        // ターゲット
        MyAccount.keyConfig[configNum].axis.target.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.target.sign = 0 ;

        // ターゲットリバース
        MyAccount.keyConfig[configNum].axis.targetReverse.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.targetReverse.sign = 0 ;

        // 武器選択
        MyAccount.keyConfig[configNum].axis.weapon.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.weapon.sign = 0 ;

        // レーダー
        MyAccount.keyConfig[configNum].axis.radar.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.radar.sign = 0 ;

        // ポーズ
        MyAccount.keyConfig[configNum].axis.pause.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.pause.sign = 0 ;

        // フレア
        MyAccount.keyConfig[configNum].axis.flare.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.flare.sign = 0 ;

        // リミッタ
        MyAccount.keyConfig[configNum].axis.limiter.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.limiter.sign = 0 ;

        // 視点外部視点切替
        MyAccount.keyConfig[configNum].axis.viewMode.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.viewMode.sign = 0 ;

        // HUD表示
        MyAccount.keyConfig[configNum].axis.hudMode.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.hudMode.sign = 0 ;

        // メニュー選択
        MyAccount.keyConfig[configNum].axis.menuSelect.axis = 0 ;
        MyAccount.keyConfig[configNum].axis.menuSelect.sign = 0 ;

        // メニューキャンセル
        MyAccount.keyConfig[configNum].axis.menuCancel.axis = 0 ;
        // After this line the buttons are weapon 0, missile 1, gun 2, target 3, yaw left 6 and
        // right 7, pause 8, radar 9, limiter 10 and flare 11. Buttons 4 and 5 are left unassigned
        // by this preset.
        MyAccount.keyConfig[configNum].axis.menuCancel.sign = 0 ;

        
        //---ボタン
        // ミサイル
        MyAccount.keyConfig[configNum].button.missile = KeyCode.Joystick1Button1;
        // ガン
        MyAccount.keyConfig[configNum].button.gun = KeyCode.Joystick1Button2;
        // ターゲット
        MyAccount.keyConfig[configNum].button.target = KeyCode.Joystick1Button3;

        // ターゲットリバース
        MyAccount.keyConfig[configNum].button.targetReverse = KeyCode.None ;

        // 武器選択
        MyAccount.keyConfig[configNum].button.weapon = KeyCode.Joystick1Button0;

        // レーダー
        MyAccount.keyConfig[configNum].button.radar = KeyCode.Joystick1Button9;
        // ポーズ
        MyAccount.keyConfig[configNum].button.pause = KeyCode.Joystick1Button8;
        // フレア
        MyAccount.keyConfig[configNum].button.flare = KeyCode.Joystick1Button11;
        // リミッタ
        MyAccount.keyConfig[configNum].button.limiter = KeyCode.Joystick1Button10;

        //---ボタン(スロットル、ラダー、カメラ用)
        // ピッチアップ
        MyAccount.keyConfig[configNum].button.pitchUp = KeyCode.None ;

        // ピッチダウン
        MyAccount.keyConfig[configNum].button.pitchDown = KeyCode.None ;

        // ロール左旋回
        MyAccount.keyConfig[configNum].button.rollLeft = KeyCode.None ;

        // ロール右旋回
        MyAccount.keyConfig[configNum].button.rollRight = KeyCode.None ;

        // スロットル上昇
        MyAccount.keyConfig[configNum].button.throttleUp = KeyCode.None ;

        // スロットル下降
        MyAccount.keyConfig[configNum].button.throttleDown = KeyCode.None ;

        // 左水平旋回
        MyAccount.keyConfig[configNum].button.yawLeft = KeyCode.Joystick1Button6;
        // 右水平旋回
        MyAccount.keyConfig[configNum].button.yawRight = KeyCode.Joystick1Button7;

        // 視点外部視点切替
        MyAccount.keyConfig[configNum].button.viewMode = KeyCode.None ;
        // HUD表示
        MyAccount.keyConfig[configNum].button.hudMode = KeyCode.None ;

        // メニュー操作上
        MyAccount.keyConfig[configNum].button.menuUp = KeyCode.None ;
        // メニュー操作下
        MyAccount.keyConfig[configNum].button.menuDown = KeyCode.None ;
        // メニュー操作左
        MyAccount.keyConfig[configNum].button.menuLeft = KeyCode.None ;
        // メニュー操作右
        MyAccount.keyConfig[configNum].button.menuRight = KeyCode.None ;

        //---メニュー選択ボタン
        MyAccount.keyConfig[configNum].button.menuSelect = KeyCode.None ;
        //===メニューキャンセルボタン
        MyAccount.keyConfig[configNum].button.menuCancel = KeyCode.None ;

        // padIdListを初期化
        ResetAllPadId(configNum, 0) ;
        // padListを登録リストに保存して、一旦クリア
        List<SaveData.PadList> tempPadList = new List<SaveData.PadList>() ;
        // Stashes the current pad entries, as in the other presets.
        for (int i = 0 ; i < MyAccount.padList.Count ; i++) {
            tempPadList.Add(MyAccount.padList[i]) ;
        }
        // Cleared so that only auto-select's additions are merged.
        MyAccount.padList.Clear() ;

        // 初期選択する場合はtrueを返す
        bool result = false ;
        // Always true here, so auto-select for the MotioninJoy name always runs.
        if (result == false) {
            // コントローラー自動選択
            result |= InitialAutoSelectByPadName(configNum, "MotioninJoy Virtual Game Controller") ;
        }

        // 現在のコントローラのリストで、未登録のものは登録する
        for (int i = 0, index = 0 ; i < MyAccount.padList.Count ; i++) {
            // Searches the stash; index ends at the match or at the count.
            for (index = 0 ; index < tempPadList.Count ; index++) {
                // Match on both id and name.
                if (tempPadList[index].id == MyAccount.padList[i].id
                    && tempPadList[index].name == MyAccount.padList[i].name) {
                    // Found, so index stays below the count.
                    break ;
                }
            }
            // 未登録なら追加
            if (index >= tempPadList.Count) {
                // Appended once; later duplicates match it.
                tempPadList.Add(MyAccount.padList[i]) ;
            }
        }

        // 登録リストからコントローラリストを作る
        MyAccount.padList.Clear() ;
        // padList becomes the old entries followed by new ones.
        for (int i = 0 ; i < tempPadList.Count ; i++) {
            MyAccount.padList.Add(tempPadList[i]) ;
        }
        // Only the local list is cleared.
        tempPadList.Clear() ;

        // padNameDictを作成
        CreatePadNameDict(MyAccount.padList) ;

        // Returns the auto-select result; the slot and padList are already rewritten either way.
        return result ;
    }
}
