/*
 * Three static presets each overwrite one keyConfig slot of Common.MyAccount with fixed gamepad
 * bindings, then re-run pad detection for one pad name. Each preset writes the dead zone, an axis
 * index and sign for each listed action, and a Unity KeyCode for each listed button. Those fields
 * are replaced outright, not merged with earlier values. Each preset then calls ResetAllPadId,
 * copies padList aside, empties it, calls InitialAutoSelectByPadName, and appends whatever that
 * call left in padList behind the copy, skipping id-and-name pairs already present. Finally it
 * rebuilds the name dictionary from the merged list and returns the auto-select result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class Controller {

	//Reset Controll parameters
    /// <summary>
    /// Logitech RumblePad2 preset
    /// </summary>
	public static bool ResetJoyPadLogitechRumblePad2( int configNum ){
		
		// configNum picks the slot and is not checked, so an index outside keyConfig fails on this
		// first write, before any other field or the pad list changes. The dead zone is the same
		// 0.1 in all three presets.
		Common.MyAccount.keyConfig[configNum].padAxisDeadZone = 0.1f;
		// Pitch takes both directions from axis 2: pitchUp uses sign 1 and pitchDown uses sign -1.
		// The two actions read one axis and differ only in sign.
		Common.MyAccount.keyConfig[configNum].axis.pitchUp.axis = 2;
		Common.MyAccount.keyConfig[configNum].axis.pitchUp.sign = 1;
		Common.MyAccount.keyConfig[configNum].axis.pitchDown.axis = 2;
		Common.MyAccount.keyConfig[configNum].axis.pitchDown.sign = -1;
		// Roll follows the same pairing on axis 1, with the left action on sign -1 and the right
		// action on sign 1.
		Common.MyAccount.keyConfig[configNum].axis.rollLeft.axis = 1;
		Common.MyAccount.keyConfig[configNum].axis.rollLeft.sign = -1;
		Common.MyAccount.keyConfig[configNum].axis.rollRight.axis = 1;
		Common.MyAccount.keyConfig[configNum].axis.rollRight.sign = 1;
		// Throttle and yaw get axis 0 with sign 0 here, and this preset binds them to buttons 4 to
		// 7 further down instead.
		Common.MyAccount.keyConfig[configNum].axis.throttleUp.axis = 0;
		Common.MyAccount.keyConfig[configNum].axis.throttleUp.sign = 0;
		Common.MyAccount.keyConfig[configNum].axis.throttleDown.axis = 0;
		Common.MyAccount.keyConfig[configNum].axis.throttleDown.sign = 0;
		Common.MyAccount.keyConfig[configNum].axis.yawLeft.axis = 0;
		Common.MyAccount.keyConfig[configNum].axis.yawLeft.sign = 0;
		Common.MyAccount.keyConfig[configNum].axis.yawRight.axis = 0;
		Common.MyAccount.keyConfig[configNum].axis.yawRight.sign = 0;
		// Camera uses axes 4 and 3. The vertical sign is inverted relative to pitch: cameraUp
		// takes sign -1 on axis 4, while pitchUp takes sign 1 on axis 2.
		Common.MyAccount.keyConfig[configNum].axis.cameraUp.axis = 4;
		Common.MyAccount.keyConfig[configNum].axis.cameraUp.sign = -1;
		Common.MyAccount.keyConfig[configNum].axis.cameraDown.axis = 4;
		Common.MyAccount.keyConfig[configNum].axis.cameraDown.sign = 1;
		Common.MyAccount.keyConfig[configNum].axis.cameraLeft.axis = 3;
		Common.MyAccount.keyConfig[configNum].axis.cameraLeft.sign = -1;
		Common.MyAccount.keyConfig[configNum].axis.cameraRight.axis = 3;
		Common.MyAccount.keyConfig[configNum].axis.cameraRight.sign = 1;
        // Menu navigation reuses the pitch and roll axes but flips the vertical signs. menuUp is
        // axis 2 with sign -1, where pitchUp is axis 2 with sign 1. The horizontal pair matches
        // roll exactly.
        Common.MyAccount.keyConfig[configNum].axis.menuUp.axis = 2;
        Common.MyAccount.keyConfig[configNum].axis.menuUp.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.menuDown.axis = 2;
        Common.MyAccount.keyConfig[configNum].axis.menuDown.sign = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuLeft.axis = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuLeft.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.menuRight.axis = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuRight.sign = 1;
        // The sub-menu set uses axes 6 and 5, and menuSubUp takes sign 1, the opposite of
        // cameraUp. The Psjoy preset zeroes these four pairs instead.
        Common.MyAccount.keyConfig[configNum].axis.menuSubUp.axis = 6;
        Common.MyAccount.keyConfig[configNum].axis.menuSubUp.sign = 1;
        Common.MyAccount.keyConfig[configNum].axis.menuSubDown.axis = 6;
        Common.MyAccount.keyConfig[configNum].axis.menuSubDown.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.axis = 5;
        Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.sign = -1;
        Common.MyAccount.keyConfig[configNum].axis.menuSubRight.axis = 5;
        Common.MyAccount.keyConfig[configNum].axis.menuSubRight.sign = 1;
		// All remaining actions receive the axis 0, sign 0 pair used above for throttle and yaw.
		// The weapon-style actions among them get their buttons in the next block.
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
		// Buttons use Unity KeyCode values for joystick 1, and KeyCode.None leaves an action
		// without a button. In this preset target is button 0, gun 1, missile 2 and weapon 3,
		// while targetReverse gets no button.
		Common.MyAccount.keyConfig[configNum].button.missile   = KeyCode.Joystick1Button2;
		Common.MyAccount.keyConfig[configNum].button.gun       = KeyCode.Joystick1Button1;
		Common.MyAccount.keyConfig[configNum].button.target    = KeyCode.Joystick1Button0;
		Common.MyAccount.keyConfig[configNum].button.targetReverse = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.weapon    = KeyCode.Joystick1Button3;
        // Radar and pause sit on buttons 9 and 8, and flare and limiter on 11 and 10. The
        // Realshock2 preset swaps the radar and pause numbers.
        Common.MyAccount.keyConfig[configNum].button.radar     = KeyCode.Joystick1Button9;
        Common.MyAccount.keyConfig[configNum].button.pause     = KeyCode.Joystick1Button8;
        Common.MyAccount.keyConfig[configNum].button.flare     = KeyCode.Joystick1Button11;
        Common.MyAccount.keyConfig[configNum].button.limiter   = KeyCode.Joystick1Button10;
        // Pitch and roll get no buttons, so with this preset they come only from the axis pairs
        // set above.
        Common.MyAccount.keyConfig[configNum].button.pitchUp   = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.pitchDown = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.rollLeft  = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.rollRight = KeyCode.None;
		// Throttle and yaw, zeroed on the axes above, are bound here: throttle up 7, throttle down
		// 6, yaw left 4, yaw right 5.
		Common.MyAccount.keyConfig[configNum].button.throttleUp= KeyCode.Joystick1Button7;
		Common.MyAccount.keyConfig[configNum].button.throttleDown=KeyCode.Joystick1Button6;
		Common.MyAccount.keyConfig[configNum].button.yawLeft   = KeyCode.Joystick1Button4;
		Common.MyAccount.keyConfig[configNum].button.yawRight  = KeyCode.Joystick1Button5;
        // View, HUD and all menu buttons get KeyCode.None, so in this preset menu movement has
        // only the menu axis pairs set above.
        Common.MyAccount.keyConfig[configNum].button.viewMode  = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.hudMode   = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuUp    =KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuDown  =KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuLeft  =KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuRight =KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuSelect = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuCancel = KeyCode.None;
		
		
		//--------- bind "0"to padID
		ResetAllPadId(configNum, 0);
		// padBackUp holds the current padList entries in their existing order, so the clear below
		// does not lose them.
		List<SaveData.PadList> padBackUp = new List<SaveData.PadList>();
		for(int i=0;i<Common.MyAccount.padList.Count;++i){
			padBackUp.Add(Common.MyAccount.padList[i]);
		}
		// padList is emptied before the search, so any entry it holds after
		// InitialAutoSelectByPadName returns came from that call. The merge loop depends on this
		// to tell new entries from old ones.
		Common.MyAccount.padList.Clear();
		
		bool haveAssignable = false;
		// haveAssignable starts false, so the guard always passes and the OR just stores the
		// call's result.
		if(!haveAssignable)	haveAssignable |= InitialAutoSelectByPadName( configNum, "Logitech RumblePad 2 USB");
		// Each entry the search left in padList is appended to the snapshot, unless one with the
		// same id and name is already there. Example: snapshot [A id 0, B id 1] and search result
		// [B id 1, C id 2]. B matches and is skipped, C is appended, giving [A, B, C]. New entries
		// join padBackUp as they are added, so two identical entries from the search also collapse
		// to one. Duplicates already present in the snapshot are kept.
		for(int i=0;i<Common.MyAccount.padList.Count;++i){
			int j=0;
			for(;j<padBackUp.Count;++j){
				// A match needs both id and name to be equal. An entry with the same name but a
				// different id counts as new and is kept alongside the old one.
				if( padBackUp[j].id == Common.MyAccount.padList[i].id && padBackUp[j].name == Common.MyAccount.padList[i].name){
					break;
				}
			}
			// j reaches padBackUp.Count only when the inner loop finished without a break, meaning
			// no match was found.
			if( j>= padBackUp.Count){
				padBackUp.Add(Common.MyAccount.padList[i]);
			}
		}
		
		// padList is rebuilt from the merged snapshot, so old entries keep their positions and
		// newly found ones follow at the end.
		Common.MyAccount.padList.Clear();
		for(int i=0;i<padBackUp.Count;++i){
			Common.MyAccount.padList.Add(padBackUp[i]);
		}
		
		// padList was refilled above, so clearing the temporary list leaves the merged result in
		// place.
		padBackUp.Clear();
		//- use dictionary for Name -> PadList
		CreatePadNameDict(Common.MyAccount.padList);
        // The return value is the auto-select result alone. The bindings above are written whether
        // it is true or false.
        return haveAssignable;
	}



    /// <summary>
    /// PS2 Realshock2 preset
    /// </summary>
	public static bool ResetJoyPadPS2Realshock2( int configNum ){
		
		// The dead zone and every axis pair below are identical to the RumblePad2 preset,
		// including the sub-menu pairs on axes 6 and 5. Only the button numbers and the pad name
		// differ.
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
		// Face buttons are renumbered for this pad: weapon 0, missile 1, gun 2 and target 3. The
		// RumblePad2 preset uses target 0, gun 1, missile 2 and weapon 3.
		Common.MyAccount.keyConfig[configNum].button.missile   = KeyCode.Joystick1Button1;
		Common.MyAccount.keyConfig[configNum].button.gun       = KeyCode.Joystick1Button2;
		Common.MyAccount.keyConfig[configNum].button.target    = KeyCode.Joystick1Button3;
		Common.MyAccount.keyConfig[configNum].button.targetReverse = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.weapon    = KeyCode.Joystick1Button0;
        // Radar is button 8 and pause is 9 here, the reverse of the RumblePad2 preset. Flare 11
        // and limiter 10 are unchanged.
        Common.MyAccount.keyConfig[configNum].button.radar     = KeyCode.Joystick1Button8;
        Common.MyAccount.keyConfig[configNum].button.pause     = KeyCode.Joystick1Button9;
        Common.MyAccount.keyConfig[configNum].button.flare     = KeyCode.Joystick1Button11;
        Common.MyAccount.keyConfig[configNum].button.limiter   = KeyCode.Joystick1Button10;
        Common.MyAccount.keyConfig[configNum].button.pitchUp   = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.pitchDown = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.rollLeft  = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.rollRight = KeyCode.None;
		// Throttle moves to buttons 5 up and 4 down, and yaw to 6 left and 7 right, so the two
		// pairs trade places with the RumblePad2 numbers.
		Common.MyAccount.keyConfig[configNum].button.throttleUp= KeyCode.Joystick1Button5;
		Common.MyAccount.keyConfig[configNum].button.throttleDown=KeyCode.Joystick1Button4;
		Common.MyAccount.keyConfig[configNum].button.yawLeft   = KeyCode.Joystick1Button6;
		Common.MyAccount.keyConfig[configNum].button.yawRight  = KeyCode.Joystick1Button7;
        Common.MyAccount.keyConfig[configNum].button.viewMode  = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.hudMode   = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuUp    =KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuDown  =KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuLeft  =KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuRight =KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuSelect = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuCancel = KeyCode.None;
		
		
		//--------- bind "0"to padID
		ResetAllPadId(configNum, 0);
		// The pad-list handling from here on repeats the RumblePad2 preset step for step:
		// snapshot, clear, search, merge by id and name, rebuild.
		List<SaveData.PadList> padBackUp = new List<SaveData.PadList>();
		for(int i=0;i<Common.MyAccount.padList.Count;++i){
			padBackUp.Add(Common.MyAccount.padList[i]);
		}
		Common.MyAccount.padList.Clear();
		
		bool haveAssignable = false;
		// Only the pad name passed here differs. Its result becomes the return value through the
		// always-passing guard.
		if(!haveAssignable)	haveAssignable |= InitialAutoSelectByPadName( configNum, "MP-8888 USB Joypad");
		for(int i=0;i<Common.MyAccount.padList.Count;++i){
			int j=0;
			for(;j<padBackUp.Count;++j){
				// This is the same id-and-name test as the other presets, so all three agree on
				// what counts as the same pad entry.
				if( padBackUp[j].id == Common.MyAccount.padList[i].id && padBackUp[j].name == Common.MyAccount.padList[i].name){
					break;
				}
			}
			if( j>= padBackUp.Count){
				padBackUp.Add(Common.MyAccount.padList[i]);
			}
		}
		
		// Snapshot entries come first in their old order, followed by the pads the search added.
		Common.MyAccount.padList.Clear();
		for(int i=0;i<padBackUp.Count;++i){
			Common.MyAccount.padList.Add(padBackUp[i]);
		}
		
		padBackUp.Clear();
		//- use dictionary for Name -> PadList
		CreatePadNameDict(Common.MyAccount.padList);
		// Returns the search result; the slot's bindings stay overwritten even when it is false.
		return haveAssignable;
	}




    /// <summary>
    /// PlayStation JoyPad
    /// </summary>
	public static bool ResetJoyPadPS2Psjoy( int configNum ){
		
		// Axis pairs for flight, camera and menu movement match the other two presets. This preset
		// differs in the sub-menu axes and in adding buttons for menu movement.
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
        // All four sub-menu actions get axis 0, sign 0 here, instead of the axis 6 and 5 pairs the
        // other presets use.
        Common.MyAccount.keyConfig[configNum].axis.menuSubUp.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.menuSubUp.sign = 0;
        Common.MyAccount.keyConfig[configNum].axis.menuSubDown.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.menuSubDown.sign = 0;
        Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.sign = 0;
        Common.MyAccount.keyConfig[configNum].axis.menuSubRight.axis = 0;
        Common.MyAccount.keyConfig[configNum].axis.menuSubRight.sign = 0;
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
		// Face buttons follow the Realshock2 numbering: weapon 0, missile 1, gun 2, target 3.
		Common.MyAccount.keyConfig[configNum].button.missile   = KeyCode.Joystick1Button1;
		Common.MyAccount.keyConfig[configNum].button.gun       = KeyCode.Joystick1Button2;
		Common.MyAccount.keyConfig[configNum].button.target    = KeyCode.Joystick1Button3;
		Common.MyAccount.keyConfig[configNum].button.targetReverse = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.weapon    = KeyCode.Joystick1Button0;
        // Radar, pause, flare and limiter use buttons 11, 8, 10 and 9, an order neither of the
        // other presets shares.
        Common.MyAccount.keyConfig[configNum].button.radar     = KeyCode.Joystick1Button11;
        Common.MyAccount.keyConfig[configNum].button.pause     = KeyCode.Joystick1Button8;
        Common.MyAccount.keyConfig[configNum].button.flare     = KeyCode.Joystick1Button10;
        Common.MyAccount.keyConfig[configNum].button.limiter   = KeyCode.Joystick1Button9;
        Common.MyAccount.keyConfig[configNum].button.pitchUp   = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.pitchDown = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.rollLeft  = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.rollRight = KeyCode.None;
		// Throttle and yaw use the same buttons as the Realshock2 preset: 5 up, 4 down, 6 left, 7
		// right.
		Common.MyAccount.keyConfig[configNum].button.throttleUp= KeyCode.Joystick1Button5;
		Common.MyAccount.keyConfig[configNum].button.throttleDown=KeyCode.Joystick1Button4;
        Common.MyAccount.keyConfig[configNum].button.yawLeft = KeyCode.Joystick1Button6;
		Common.MyAccount.keyConfig[configNum].button.yawRight  = KeyCode.Joystick1Button7;
        Common.MyAccount.keyConfig[configNum].button.viewMode  = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.hudMode   = KeyCode.None;
        // Unlike the other presets, menu movement also gets buttons 12 to 15, on top of the menu
        // axis pairs on axes 2 and 1. The mapping is up 12, right 13, down 14, left 15.
        Common.MyAccount.keyConfig[configNum].button.menuUp    =KeyCode.Joystick1Button12;
        Common.MyAccount.keyConfig[configNum].button.menuDown  =KeyCode.Joystick1Button14;
        Common.MyAccount.keyConfig[configNum].button.menuLeft  =KeyCode.Joystick1Button15;
        Common.MyAccount.keyConfig[configNum].button.menuRight =KeyCode.Joystick1Button13;
        Common.MyAccount.keyConfig[configNum].button.menuSelect = KeyCode.None;
        Common.MyAccount.keyConfig[configNum].button.menuCancel = KeyCode.None;
		
		
		//--------- bind "0"to padID
		ResetAllPadId(configNum, 0);
		// From here the pad-list steps are the same as in the other presets.
		List<SaveData.PadList> padBackUp = new List<SaveData.PadList>();
		for(int i=0;i<Common.MyAccount.padList.Count;++i){
			padBackUp.Add(Common.MyAccount.padList[i]);
		}
		Common.MyAccount.padList.Clear();
		
		bool haveAssignable = false;
		// The search uses this preset's own pad name, and as before the guarded OR simply stores
		// its result.
		if(!haveAssignable)	haveAssignable |= InitialAutoSelectByPadName( configNum, "GIC USB Joystick"); 	//PlayStation JoyPad
		// The merge keeps every snapshot entry and adds only those search results whose id and
		// name pair is not yet present.
		for(int i=0;i<Common.MyAccount.padList.Count;++i){
			int j=0;
			for(;j<padBackUp.Count;++j){
				if( padBackUp[j].id == Common.MyAccount.padList[i].id && padBackUp[j].name == Common.MyAccount.padList[i].name){
					break;
				}
			}
			if( j>= padBackUp.Count){
				padBackUp.Add(Common.MyAccount.padList[i]);
			}
		}
		
		// padList ends as the snapshot followed by the new entries, and the name dictionary is
		// built from that final list.
		Common.MyAccount.padList.Clear();
		for(int i=0;i<padBackUp.Count;++i){
			Common.MyAccount.padList.Add(padBackUp[i]);
		}
		
		padBackUp.Clear();
		//- use dictionary for Name -> PadList
		CreatePadNameDict(Common.MyAccount.padList);
		// As with the other presets, only the search result is returned, whatever it is.
		return haveAssignable;
	}
}
