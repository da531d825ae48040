/*
 * Turns the keyboard keys, pad buttons and pad axes of the active key configuration into two kinds
 * of input. The first kind is continuous values: throttle and the two camera rotations. Each
 * combines its sources into a target, applies a dead zone to pad axes, then moves a stored static
 * value toward the target by at most one step from CalcExp per call. The second kind is
 * button-like states for pad axes bound to actions: each raw axis is compared with a threshold,
 * and static flags record whether it is held, was pressed or was released. AxisStateUpdate
 * refreshes those flags, and the getter methods only read what the last refresh left. All axis
 * reads go through GetAxisValue or GetAxisRawValue, which build an input axis name from the
 * binding's pad and axis numbers.
 */
using UnityEngine;

public partial class Controller {
	/// <summary>
	/// Returns throttle in -1..1 as the clamped sum of three parts kept in static fields between
	/// calls: keyboard keys, pad buttons and pad axes. Each part moves toward a target of +1, -1, 0
	/// or an analog value by at most CalcExp(sensitivity) * factor per call. How fast throttle
	/// responds therefore depends on how often this method is called.
	/// </summary>
	public static float ThrottleValue(){
		// The active configuration is looked up on every call, so a change of usingConfig takes
		// effect on the next call.
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		// The new keyboard contribution is stepped from the previous one, not computed from
		// scratch.
		float tmpThrottle = throttleDigitalKey;
		float poor = 0.0f;
		float negative = 0.0f;
		
		if (Controller.GetKey(keyConfig.keyboard.throttleUp)){					//THROTTLE UP
			poor = 1.0f;
		}
		
		if (Controller.GetKey(keyConfig.keyboard.throttleDown)){				//THROTTLE DOWN
			negative = -1.0f;
		}
		
		// Holding both keys gives 1 + -1 = 0, so opposing keys cancel rather than one of them
		// winning.
		float throttleValue = poor + negative;
		
		// Rate limit: if the target is more than one step away, move exactly one step toward it;
		// otherwise snap to it. With a step of 0.1, going from 0 toward 1 gives 0.1, 0.2 and so
		// on, reaching 1 after ten calls. From 0.95 toward 1 the gap of 0.05 is within one step,
		// so the value becomes exactly 1.
		if ((throttleValue - tmpThrottle) > CalcExp(keyConfig.keyboardSensitivity) * factor) {
			throttleDigitalKey = tmpThrottle + CalcExp(keyConfig.keyboardSensitivity) * factor;
		} else if ((throttleValue - tmpThrottle) < -CalcExp(keyConfig.keyboardSensitivity) * factor) {
			throttleDigitalKey = tmpThrottle - CalcExp(keyConfig.keyboardSensitivity) * factor;
		} else {
			throttleDigitalKey = throttleValue;
		}
		
		// Pad buttons are read only in pad mode; outside it this block is skipped and
		// throttleDigitalButton keeps its last value.
		if(Common.MyAccount.useJoyPad){
			tmpThrottle = throttleDigitalButton;
			poor = 0.0f;
			negative = 0.0f;
			
			if (Controller.GetKey(keyConfig.button.throttleUp)){					//THROTTLE UP
				poor = 1.0f;
			}
			
			if (Controller.GetKey(keyConfig.button.throttleDown)){				//THROTTLE DOWN
				negative = -1.0f;
			}
			
			throttleValue = poor + negative;
			
			// Same rate limit as the keyboard part, but sized by the pad-button sensitivity.
			if ((throttleValue - tmpThrottle) > CalcExp(keyConfig.padButtonSensitivity) * factor) {
				throttleDigitalButton = tmpThrottle + CalcExp(keyConfig.padButtonSensitivity) * factor;
			} else if ((throttleValue - tmpThrottle) < -CalcExp(keyConfig.padButtonSensitivity) * factor) {
				throttleDigitalButton = tmpThrottle - CalcExp(keyConfig.padButtonSensitivity) * factor;
			} else {
				throttleDigitalButton = throttleValue;
			}
		}
		
		// Analog throttle uses one axis binding per direction, read through GetAxisValue, which
		// returns the smoothed axis.
		float tmpPoor = Controller.GetAxisValue(keyConfig.axis.throttleUp);
		float tmpNegative = Controller.GetAxisValue(keyConfig.axis.throttleDown);
		
		
		// Mathf.Sign returns 1 for zero and for positive input and -1 for negative input. A
		// deflection is kept only when its direction matches the binding's sign, and it is then
		// made positive. With sign -1, a reading of -0.8 becomes 0.8 and a reading of 0.3 becomes
		// 0.
		if (Mathf.Sign(tmpPoor) != keyConfig.axis.throttleUp.sign) {
			tmpPoor = 0.0f;
		} else {
			tmpPoor = Mathf.Abs(tmpPoor);
		}
		
		if (Mathf.Sign(tmpNegative) != keyConfig.axis.throttleDown.sign) {
			tmpNegative = 0.0f;
		} else {
			tmpNegative = Mathf.Abs(tmpNegative);
		}
		
		tmpThrottle = throttleAnalog;
		// Outside pad mode the analog target stays 0, so throttleAnalog eases back to 0 at the
		// axis rate.
		throttleValue = 0.0f;
		
		if(Common.MyAccount.useJoyPad){
			float deadZone = 	keyConfig.padAxisDeadZone;
			float correctedPoor = 0.0f;
			float correctedNegative = 0.0f;
			
			// Readings below the dead zone count as 0; above it, the range deadZone..1 is
			// stretched to 0..1. With deadZone 0.2, a reading of 0.6 gives (0.6 - 0.2) / 0.8 = 0.5
			// and a full 1.0 stays 1.0.
			if(tmpPoor >= deadZone){
				correctedPoor = (tmpPoor - deadZone) / (1.0f-deadZone);
			}
			
			if(tmpNegative >= deadZone){
				// The down direction is negated here, so the sum below is a signed target.
				correctedNegative = -(tmpNegative - deadZone)  / (1.0f-deadZone);
			}
			
			throttleValue = correctedPoor + correctedNegative;
		}
		
		
		float throttleAnalogResult = 0.0f;
		
		// The analog part uses the same rate limit, sized by padAxisSensitivity, but the result
		// goes through a local before it is stored.
		if ((throttleValue - tmpThrottle) > CalcExp(keyConfig.padAxisSensitivity) * factor) {
			throttleAnalogResult = tmpThrottle + CalcExp(keyConfig.padAxisSensitivity) * factor;
		} else if ((throttleValue - tmpThrottle) < -CalcExp(keyConfig.padAxisSensitivity) * factor) {
			throttleAnalogResult = tmpThrottle - CalcExp(keyConfig.padAxisSensitivity) * factor;
		} else {
			throttleAnalogResult = throttleValue;
		}	
		
		throttleAnalog = throttleAnalogResult;
		
		// Clamping happens only after summing, so each stored part can sit at ±1 while the result
		// stays within -1..1. For example, keyboard 1 plus analog 0.4 returns 1.
		return Mathf.Clamp(throttleDigitalKey + throttleDigitalButton + throttleAnalog, -1.0f, 1.0f);
	}
	
	/// <summary>
	/// Returns vertical camera rotation from two pad axes, with cameraDown as the positive
	/// direction and cameraUp as the negative one. The input gets the same sign filter, dead zone
	/// and per-call rate limit as the analog throttle. The smoothed value is kept in
	/// cameraVerticalAnalog between calls. Outside pad mode the target is 0, so the value eases
	/// back to 0. No keys or buttons feed it, and no clamp is applied to the result.
	/// </summary>
	public static float cameraVerticalValue(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		
		float tmpPoor = Controller.GetAxisValue(keyConfig.axis.cameraDown);
		float tmpNegative = Controller.GetAxisValue(keyConfig.axis.cameraUp);
		
		// Same direction filter as in ThrottleValue: a reading whose sign differs from the
		// binding's sign is dropped, otherwise its magnitude is used.
		if (Mathf.Sign(tmpPoor) != keyConfig.axis.cameraDown.sign) {
			tmpPoor = 0.0f;
		} else {
			tmpPoor = Mathf.Abs(tmpPoor);
		}
		
		if (Mathf.Sign(tmpNegative) != keyConfig.axis.cameraUp.sign) {
			tmpNegative = 0.0f;
		} else {
			tmpNegative = Mathf.Abs(tmpNegative);
		}
		
		float tmpRotateVertical = cameraVerticalAnalog;
		float rotateVertical = 0.0f;
		
		if(Common.MyAccount.useJoyPad){
			float deadZone = 	keyConfig.padAxisDeadZone;
			float correctedPoor = 0.0f;
			float correctedNegative = 0.0f;
			
			if(tmpPoor >= deadZone){
				correctedPoor = (tmpPoor - deadZone) / (1.0f-deadZone);
			}
			
			if(tmpNegative >= deadZone){
				// cameraUp counts negatively, so full up and full down held together cancel to 0.
				correctedNegative = -(tmpNegative - deadZone)  / (1.0f-deadZone);
			}
			
			rotateVertical = correctedPoor + correctedNegative;
		}
		
		float result = 0.0f;
		
		// The step is CalcExp(padAxisSensitivity) * factor, so the camera shares its axis
		// sensitivity with the analog throttle.
		if ((rotateVertical - tmpRotateVertical) > CalcExp(keyConfig.padAxisSensitivity) * factor) {
			result = tmpRotateVertical + CalcExp(keyConfig.padAxisSensitivity) * factor;
		} else if ((rotateVertical - tmpRotateVertical) < -CalcExp(keyConfig.padAxisSensitivity) * factor) {
			result = tmpRotateVertical - CalcExp(keyConfig.padAxisSensitivity) * factor;
		} else {
			result = rotateVertical;
		}	

		// The value is stored before it is returned, because the next call steps from it.
		cameraVerticalAnalog = result;
		
		return cameraVerticalAnalog;
	}
	
	/// <summary>
	/// Horizontal counterpart of cameraVerticalValue: cameraLeft is the positive direction,
	/// cameraRight the negative one, and the smoothed value is kept in cameraHorizontalAnalog. The
	/// locals tmpRotateVertical and rotateVertical hold horizontal values here.
	/// </summary>
	public static float cameraHorizontalValue(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		
		float tmpPoor = Controller.GetAxisValue(keyConfig.axis.cameraLeft);
		float tmpNegative = Controller.GetAxisValue(keyConfig.axis.cameraRight);
		
		if (Mathf.Sign(tmpPoor) != keyConfig.axis.cameraLeft.sign) {
			tmpPoor = 0.0f;
		} else {
			tmpPoor = Mathf.Abs(tmpPoor);
		}
		
		// A reading from the cameraRight binding against its configured sign is treated as no
		// input.
		if (Mathf.Sign(tmpNegative) != keyConfig.axis.cameraRight.sign) {
			tmpNegative = 0.0f;
		} else {
			tmpNegative = Mathf.Abs(tmpNegative);
		}
		
		float tmpRotateVertical = cameraHorizontalAnalog;
		float rotateVertical = 0.0f;
		
		// In pad mode each direction is rescaled past the dead zone; otherwise the target stays 0
		// and the stored value decays toward it.
		if(Common.MyAccount.useJoyPad){
			float deadZone = 	keyConfig.padAxisDeadZone;
			float correctedPoor = 0.0f;
			float correctedNegative = 0.0f;
			
			if(tmpPoor >= deadZone){
				correctedPoor = (tmpPoor - deadZone) / (1.0f-deadZone);
			}
			
			if(tmpNegative >= deadZone){
				correctedNegative = -(tmpNegative - deadZone)  / (1.0f-deadZone);
			}
			
			rotateVertical = correctedPoor + correctedNegative;
		}
		
		float result = 0.0f;
		
		// Moves one step toward the target per call, or snaps to it when it is within one step.
		if ((rotateVertical - tmpRotateVertical) > CalcExp(keyConfig.padAxisSensitivity) * factor) {
			result = tmpRotateVertical + CalcExp(keyConfig.padAxisSensitivity) * factor;
		} else if ((rotateVertical - tmpRotateVertical) < -CalcExp(keyConfig.padAxisSensitivity) * factor) {
			result = tmpRotateVertical - CalcExp(keyConfig.padAxisSensitivity) * factor;
		} else {
			result = rotateVertical;
		}	
		
		cameraHorizontalAnalog = result;
		
		return cameraHorizontalAnalog;
	}
	
	/// <summary>
	/// Maps a sensitivity to a step scale along an exponential curve. The term (e^(2s) - 1) / (e^2
	/// - 1) rises from 0 at s = 0 to 1 at s = 1, and is then scaled into min..1. So s = 0 gives
	/// 0.02, s = 1 gives 1, and s = 0.5 gives 1 / (e + 1) ≈ 0.269, then 0.269 * 0.98 + 0.02 ≈
	/// 0.284. Low settings change slowly and high settings quickly. The floor keeps the step above
	/// zero at sensitivity 0, so smoothed values still reach their target. Inputs above 1 give
	/// scales above 1.
	/// </summary>
	public static float CalcExp (float sensitivity) {
		float param = 2.0f;
		float min = 0.02f;
		return ((Mathf.Exp(param * sensitivity) - 1) / (Mathf.Exp(param) - 1)) * (1 - min) + min;
	}
	
	
	/// <summary>
	/// Runs each action's edge detector once. A pressed or released flag stays true only until the
	/// next refresh. Calling this twice in one frame clears a flag set by the first call before
	/// anything reads it, so readers see current edges only when this has run once earlier in the
	/// same frame.
	/// </summary>
	public static void AxisStateUpdate(){
		MissileAxisUpdate();
		GunAxisUpdate();
		TargetAxisUpdate();
		TargetReverseAxisUpdate();
		WeaponAxisUpdate();
		RadarAxisUpdate();
		FlareAxisUpdate();
		PauseAxisUpdate();
		LimiterAxisUpdate();
		ViewModeAxisUpdate();
		HudModeAxisUpdate();
		MenuUpAxisUpdate();
		MenuDownAxisUpdate();
		MenuLeftAxisUpdate();
		MenuRightAxisUpdate();
		MenuSubUpAxisUpdate();
		MenuSubDownAxisUpdate();
		MenuSubLeftAxisUpdate();
		MenuSubRightAxisUpdate();
		MenuSelectAxisUpdate();
		MenuCancelAxisUpdate();
	}
	
	/// <summary>
	/// Edge detector for the missile binding; every AxisUpdate method below uses the same scheme.
	/// The raw reading is kept only if its sign matches the binding, made positive and compared
	/// with 0.5. Above 0.5 means held. The Open flag is set only on the refresh where held goes
	/// from false to true, and the Up flag only where it goes from true to false.
	/// </summary>
	public static void MissileAxisUpdate(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		// A raw read makes the threshold see the stick position without Input.GetAxis smoothing,
		// so edges fire on the frame the axis actually crosses.
		float tmpMissileAxisValue = Controller.GetAxisRawValue(keyConfig.axis.missile);
		
		// A reading opposite to the binding's sign counts as released.
		if (Mathf.Sign(tmpMissileAxisValue) != keyConfig.axis.missile.sign) {
			tmpMissileAxisValue = 0.0f;
		}
		tmpMissileAxisValue = Mathf.Abs(tmpMissileAxisValue);
		
		// Both edge flags are cleared first, so each lasts for exactly one refresh.
		isMissileAxIsOpenState = false;
		isMissileAxisUpState = false;
		
		// The comparison is strict, so exactly 0.5 counts as released. Trace: 0.3 gives released;
		// then 0.7 gives Open true and held true; 0.7 again leaves Open false and held true; then
		// 0.2 gives Up true and held false.
		if (tmpMissileAxisValue > 0.5f) {											//OPEN
			if (!isMissileAxisState) {
				isMissileAxIsOpenState = true;
			}
			isMissileAxisState = true;
		} else {																	//NOT OPEN
			if (isMissileAxisState) {
				isMissileAxisUpState = true;
			}
			isMissileAxisState = false;
		}
	}
	
	/// <summary>
	/// Gun binding, with the same threshold and edge logic as MissileAxisUpdate and its own three
	/// flags.
	/// </summary>
	public static void GunAxisUpdate(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		float tmpGunAxisValue = Controller.GetAxisRawValue(keyConfig.axis.gun);
		
		if (Mathf.Sign(tmpGunAxisValue) != keyConfig.axis.gun.sign) {
			tmpGunAxisValue = 0.0f;
		}
		tmpGunAxisValue = Mathf.Abs(tmpGunAxisValue);
		
		isGunAxIsOpenState = false;
		isGunAxisUpState = false;
		
		if (tmpGunAxisValue > 0.5f) {											//OPEN
			if (!isGunAxisState) {
				isGunAxIsOpenState = true;
			}
			isGunAxisState = true;
		} else {																//NOT OPEN
			if (isGunAxisState) {
				isGunAxisUpState = true;
			}
			isGunAxisState = false;
		}
	}	
	
	/// <summary>
	/// Target binding: its held, pressed and released flags are independent of the reverse-target
	/// binding's.
	/// </summary>
	public static void TargetAxisUpdate(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		float tmpTargetAxisValue = Controller.GetAxisRawValue(keyConfig.axis.target);
		
		if (Mathf.Sign(tmpTargetAxisValue) != keyConfig.axis.target.sign) {
			tmpTargetAxisValue = 0.0f;
		}
		tmpTargetAxisValue = Mathf.Abs(tmpTargetAxisValue);
		
		isTargetAxIsOpenState = false;
		isTargetAxisUpState = false;
		
		if (tmpTargetAxisValue > 0.5f) {											//OPEN
			if (!isTargetAxisState) {
				isTargetAxIsOpenState = true;
			}
			isTargetAxisState = true;
		} else {																//NOT OPEN
			if (isTargetAxisState) {
				isTargetAxisUpState = true;
			}
			isTargetAxisState = false;
		}
	}

	/// <summary>
	/// The reverse binding keeps separate flags, so it and the target binding can both register in
	/// the same refresh.
	/// </summary>
	public static void TargetReverseAxisUpdate(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		float tmpTargetReverseAxisValue = Controller.GetAxisRawValue(keyConfig.axis.targetReverse);
		
		if (Mathf.Sign(tmpTargetReverseAxisValue) != keyConfig.axis.targetReverse.sign) {
			tmpTargetReverseAxisValue = 0.0f;
		}
		tmpTargetReverseAxisValue = Mathf.Abs(tmpTargetReverseAxisValue);
		
		isTargetReverseAxIsOpenState = false;
		isTargetReverseAxisUpState = false;
		
		if (tmpTargetReverseAxisValue > 0.5f) {										//OPEN
			if (!isTargetReverseAxisState) {
				isTargetReverseAxIsOpenState = true;
			}
			isTargetReverseAxisState = true;
		} else {																	//NOT OPEN
			if (isTargetReverseAxisState) {
				isTargetReverseAxisUpState = true;
			}
			isTargetReverseAxisState = false;
		}
	}
	
	/// <summary>
	/// Weapon binding; a reading equal to 0.5 or to the wrong sign leaves it released.
	/// </summary>
	public static void WeaponAxisUpdate(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		float tmpWeaponAxisValue = Controller.GetAxisRawValue(keyConfig.axis.weapon);
		
		if (Mathf.Sign(tmpWeaponAxisValue) != keyConfig.axis.weapon.sign) {
			tmpWeaponAxisValue = 0.0f;
		}
		tmpWeaponAxisValue = Mathf.Abs(tmpWeaponAxisValue);
		
		isWeaponAxIsOpenState = false;
		isWeaponAxisUpState = false;
		
		if (tmpWeaponAxisValue > 0.5f) {											//OPEN
			if (!isWeaponAxisState) {
				isWeaponAxIsOpenState = true;
			}
			isWeaponAxisState = true;
		} else {																	//NOT OPEN
			if (isWeaponAxisState) {
				isWeaponAxisUpState = true;
			}
			isWeaponAxisState = false;
		}
	}
	
	/// <summary>
	/// Radar binding, with the same sign filter and 0.5 threshold.
	/// </summary>
	public static void RadarAxisUpdate(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		float tmpRadarAxisValue = Controller.GetAxisRawValue(keyConfig.axis.radar);
		
		if (Mathf.Sign(tmpRadarAxisValue) != keyConfig.axis.radar.sign) {
			tmpRadarAxisValue = 0.0f;
		}
		tmpRadarAxisValue = Mathf.Abs(tmpRadarAxisValue);
		
		isRadarAxIsOpenState = false;
		isRadarAxisUpState = false;
		
		if (tmpRadarAxisValue > 0.5f) {												//OPEN
			if (!isRadarAxisState) {
				isRadarAxIsOpenState = true;
			}
			isRadarAxisState = true;
		} else {																	//NOT OPEN
			if (isRadarAxisState) {
				isRadarAxisUpState = true;
			}
			isRadarAxisState = false;
		}
	}
	
	/// <summary>
	/// Flare binding; releasing it sets FlareAxisUp for one refresh only.
	/// </summary>
	public static void FlareAxisUpdate(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		float tmpFlareAxisValue = Controller.GetAxisRawValue(keyConfig.axis.flare);
		
		if (Mathf.Sign(tmpFlareAxisValue) != keyConfig.axis.flare.sign) {
			tmpFlareAxisValue = 0.0f;
		}
		tmpFlareAxisValue = Mathf.Abs(tmpFlareAxisValue);
		
		isFlareAxIsOpenState = false;
		isFlareAxisUpState = false;
		
		if (tmpFlareAxisValue > 0.5f) {												//OPEN
			if (!isFlareAxisState) {
				isFlareAxIsOpenState = true;
			}
			isFlareAxisState = true;
		} else {																	//NOT OPEN
			if (isFlareAxisState) {
				isFlareAxisUpState = true;
			}
			isFlareAxisState = false;
		}
	}
	
	/// <summary>
	/// A held pause axis reports Open only once, so a reader polling PauseAxIsOpen sees one true
	/// per push rather than one per frame.
	/// </summary>
	public static void PauseAxisUpdate(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		float tmpPauseAxisValue = Controller.GetAxisRawValue(keyConfig.axis.pause);
		
		if (Mathf.Sign(tmpPauseAxisValue) != keyConfig.axis.pause.sign) {
			tmpPauseAxisValue = 0.0f;
		}
		tmpPauseAxisValue = Mathf.Abs(tmpPauseAxisValue);
		
		isPauseAxIsOpenState = false;
		isPauseAxisUpState = false;
		
		if (tmpPauseAxisValue > 0.5f) {												//OPEN
			if (!isPauseAxisState) {
				isPauseAxIsOpenState = true;
			}
			isPauseAxisState = true;
		} else {																	//NOT OPEN
			if (isPauseAxisState) {
				isPauseAxisUpState = true;
			}
			isPauseAxisState = false;
		}
	}
	
	/// <summary>
	/// Limiter binding, with edge logic identical to the others.
	/// </summary>
	public static void LimiterAxisUpdate(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		float tmpLimiterAxisValue = Controller.GetAxisRawValue(keyConfig.axis.limiter);
		
		if (Mathf.Sign(tmpLimiterAxisValue) != keyConfig.axis.limiter.sign) {
			tmpLimiterAxisValue = 0.0f;
		}
		tmpLimiterAxisValue = Mathf.Abs(tmpLimiterAxisValue);
		
		isLimiterAxIsOpenState = false;
		isLimiterAxisUpState = false;
		
		if (tmpLimiterAxisValue > 0.5f) {											//OPEN
			if (!isLimiterAxisState) {
				isLimiterAxIsOpenState = true;
			}
			isLimiterAxisState = true;
		} else {																	//NOT OPEN
			if (isLimiterAxisState) {
				isLimiterAxisUpState = true;
			}
			isLimiterAxisState = false;
		}
	}
	
	/// <summary>
	/// View-mode binding; the flags are rewritten on every refresh, even when the binding reads 0.
	/// </summary>
	public static void ViewModeAxisUpdate(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		float tmpViewModeAxisValue = Controller.GetAxisRawValue(keyConfig.axis.viewMode);
		
		if (Mathf.Sign(tmpViewModeAxisValue) != keyConfig.axis.viewMode.sign) {
			tmpViewModeAxisValue = 0.0f;
		}
		tmpViewModeAxisValue = Mathf.Abs(tmpViewModeAxisValue);
		
		isViewModeAxIsOpenState = false;
		isViewModeAxisUpState = false;
		
		if (tmpViewModeAxisValue > 0.5f) {											//OPEN
			if (!isViewModeAxisState) {
				isViewModeAxIsOpenState = true;
			}
			isViewModeAxisState = true;
		} else {																	//NOT OPEN
			if (isViewModeAxisState) {
				isViewModeAxisUpState = true;
			}
			isViewModeAxisState = false;
		}
	}
	
	/// <summary>
	/// HUD-mode binding, with the same threshold and edge flags.
	/// </summary>
	public static void HudModeAxisUpdate(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		float tmpHudModeAxisValue = Controller.GetAxisRawValue(keyConfig.axis.hudMode);
		
		if (Mathf.Sign(tmpHudModeAxisValue) != keyConfig.axis.hudMode.sign) {
			tmpHudModeAxisValue = 0.0f;
		}
		tmpHudModeAxisValue = Mathf.Abs(tmpHudModeAxisValue);
		
		isHudModeAxIsOpenState = false;
		isHudModeAxisUpState = false;
		
		if (tmpHudModeAxisValue > 0.5f) {											//OPEN
			if (!isHudModeAxisState) {
				isHudModeAxIsOpenState = true;
			}
			isHudModeAxisState = true;
		} else {																	//NOT OPEN
			if (isHudModeAxisState) {
				isHudModeAxisUpState = true;
			}
			isHudModeAxisState = false;
		}
	}
	
	/// <summary>
	/// The four menu directions are separate bindings, each with its own flags, so directions bound
	/// to different axes can be held at once.
	/// </summary>
	public static void MenuUpAxisUpdate(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		float tmpMenuUpAxisValue = Controller.GetAxisRawValue(keyConfig.axis.menuUp);
		
		if (Mathf.Sign(tmpMenuUpAxisValue) != keyConfig.axis.menuUp.sign) {
			tmpMenuUpAxisValue = 0.0f;
		}
		tmpMenuUpAxisValue = Mathf.Abs(tmpMenuUpAxisValue);
		
		isMenuUpAxIsOpenState = false;
		isMenuUpAxisUpState = false;
		
		if (tmpMenuUpAxisValue > 0.5f) {											//OPEN
			if (!isMenuUpAxisState) {
				isMenuUpAxIsOpenState = true;
			}
			isMenuUpAxisState = true;
		} else {																	//NOT OPEN
			if (isMenuUpAxisState) {
				isMenuUpAxisUpState = true;
			}
			isMenuUpAxisState = false;
		}
	}
	
	/// <summary>
	/// Menu-down binding; it is filtered by its own sign, so it can share a physical axis with
	/// menu-up as long as the two bindings use opposite signs.
	/// </summary>
	public static void MenuDownAxisUpdate(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		float tmpMenuDownAxisValue = Controller.GetAxisRawValue(keyConfig.axis.menuDown);
		
		if (Mathf.Sign(tmpMenuDownAxisValue) != keyConfig.axis.menuDown.sign) {
			tmpMenuDownAxisValue = 0.0f;
		}
		tmpMenuDownAxisValue = Mathf.Abs(tmpMenuDownAxisValue);
		
		isMenuDownAxIsOpenState = false;
		isMenuDownAxisUpState = false;
		
		if (tmpMenuDownAxisValue > 0.5f) {											//OPEN
			if (!isMenuDownAxisState) {
				isMenuDownAxIsOpenState = true;
			}
			isMenuDownAxisState = true;
		} else {																	//NOT OPEN
			if (isMenuDownAxisState) {
				isMenuDownAxisUpState = true;
			}
			isMenuDownAxisState = false;
		}
	}
	
	public static void MenuLeftAxisUpdate(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		float tmpMenuLeftAxisValue = Controller.GetAxisRawValue(keyConfig.axis.menuLeft);
		
		if (Mathf.Sign(tmpMenuLeftAxisValue) != keyConfig.axis.menuLeft.sign) {
			tmpMenuLeftAxisValue = 0.0f;
		}
		tmpMenuLeftAxisValue = Mathf.Abs(tmpMenuLeftAxisValue);
		
		isMenuLeftAxIsOpenState = false;
		isMenuLeftAxisUpState = false;
		
		if (tmpMenuLeftAxisValue > 0.5f) {											//OPEN
			if (!isMenuLeftAxisState) {
				isMenuLeftAxIsOpenState = true;
			}
			isMenuLeftAxisState = true;
		} else {																	//NOT OPEN
			if (isMenuLeftAxisState) {
				isMenuLeftAxisUpState = true;
			}
			isMenuLeftAxisState = false;
		}
	}
	
	public static void MenuRightAxisUpdate(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		float tmpMenuRightAxisValue = Controller.GetAxisRawValue(keyConfig.axis.menuRight);
		
		if (Mathf.Sign(tmpMenuRightAxisValue) != keyConfig.axis.menuRight.sign) {
			tmpMenuRightAxisValue = 0.0f;
		}
		tmpMenuRightAxisValue = Mathf.Abs(tmpMenuRightAxisValue);
		
		isMenuRightAxIsOpenState = false;
		isMenuRightAxisUpState = false;
		
		if (tmpMenuRightAxisValue > 0.5f) {											//OPEN
			if (!isMenuRightAxisState) {
				isMenuRightAxIsOpenState = true;
			}
			isMenuRightAxisState = true;
		} else {																	//NOT OPEN
			if (isMenuRightAxisState) {
				isMenuRightAxisUpState = true;
			}
			isMenuRightAxisState = false;
		}
	}
	
	/// <summary>
	/// Sub-menu directions follow the same pattern with their own bindings and flags.
	/// </summary>
	public static void MenuSubUpAxisUpdate(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		float tmpMenuSubUpAxisValue = Controller.GetAxisRawValue(keyConfig.axis.menuSubUp);
		
		if (Mathf.Sign(tmpMenuSubUpAxisValue) != keyConfig.axis.menuSubUp.sign) {
			tmpMenuSubUpAxisValue = 0.0f;
		}
		tmpMenuSubUpAxisValue = Mathf.Abs(tmpMenuSubUpAxisValue);
		
		isMenuSubUpAxIsOpenState = false;
		isMenuSubUpAxisUpState = false;
		
		if (tmpMenuSubUpAxisValue > 0.5f) {											//OPEN
			if (!isMenuSubUpAxisState) {
				isMenuSubUpAxIsOpenState = true;
			}
			isMenuSubUpAxisState = true;
		} else {																	//NOT OPEN
			if (isMenuSubUpAxisState) {
				isMenuSubUpAxisUpState = true;
			}
			isMenuSubUpAxisState = false;
		}
	}
	
	public static void MenuSubDownAxisUpdate(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		float tmpMenuSubDownAxisValue = Controller.GetAxisRawValue(keyConfig.axis.menuSubDown);
		
		if (Mathf.Sign(tmpMenuSubDownAxisValue) != keyConfig.axis.menuSubDown.sign) {
			tmpMenuSubDownAxisValue = 0.0f;
		}
		tmpMenuSubDownAxisValue = Mathf.Abs(tmpMenuSubDownAxisValue);
		
		isMenuSubDownAxIsOpenState = false;
		isMenuSubDownAxisUpState = false;
		
		if (tmpMenuSubDownAxisValue > 0.5f) {										//OPEN
			if (!isMenuSubDownAxisState) {
				isMenuSubDownAxIsOpenState = true;
			}
			isMenuSubDownAxisState = true;
		} else {																	//NOT OPEN
			if (isMenuSubDownAxisState) {
				isMenuSubDownAxisUpState = true;
			}
			isMenuSubDownAxisState = false;
		}
	}
	
	public static void MenuSubLeftAxisUpdate(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		float tmpMenuSubLeftAxisValue = Controller.GetAxisRawValue(keyConfig.axis.menuSubLeft);
		
		if (Mathf.Sign(tmpMenuSubLeftAxisValue) != keyConfig.axis.menuSubLeft.sign) {
			tmpMenuSubLeftAxisValue = 0.0f;
		}
		tmpMenuSubLeftAxisValue = Mathf.Abs(tmpMenuSubLeftAxisValue);
		
		isMenuSubLeftAxIsOpenState = false;
		isMenuSubLeftAxisUpState = false;
		
		if (tmpMenuSubLeftAxisValue > 0.5f) {										//OPEN
			if (!isMenuSubLeftAxisState) {
				isMenuSubLeftAxIsOpenState = true;
			}
			isMenuSubLeftAxisState = true;
		} else {																	//NOT OPEN
			if (isMenuSubLeftAxisState) {
				isMenuSubLeftAxisUpState = true;
			}
			isMenuSubLeftAxisState = false;
		}
	}
	
	public static void MenuSubRightAxisUpdate(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		float tmpMenuSubRightAxisValue = Controller.GetAxisRawValue(keyConfig.axis.menuSubRight);
		
		if (Mathf.Sign(tmpMenuSubRightAxisValue) != keyConfig.axis.menuSubRight.sign) {
			tmpMenuSubRightAxisValue = 0.0f;
		}
		tmpMenuSubRightAxisValue = Mathf.Abs(tmpMenuSubRightAxisValue);
		
		isMenuSubRightAxIsOpenState = false;
		isMenuSubRightAxisUpState = false;
		
		if (tmpMenuSubRightAxisValue > 0.5f) {										//OPEN
			if (!isMenuSubRightAxisState) {
				isMenuSubRightAxIsOpenState = true;
			}
			isMenuSubRightAxisState = true;
		} else {																	//NOT OPEN
			if (isMenuSubRightAxisState) {
				isMenuSubRightAxisUpState = true;
			}
			isMenuSubRightAxisState = false;
		}
	}
	
	/// <summary>
	/// Select is held only while its raw axis reading is above 0.5 in the binding's direction.
	/// </summary>
	public static void MenuSelectAxisUpdate(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		float tmpMenuSelectAxisValue = Controller.GetAxisRawValue(keyConfig.axis.menuSelect);
		
		if (Mathf.Sign(tmpMenuSelectAxisValue) != keyConfig.axis.menuSelect.sign) {
			tmpMenuSelectAxisValue = 0.0f;
		}
		tmpMenuSelectAxisValue = Mathf.Abs(tmpMenuSelectAxisValue);
		
		isMenuSelectAxIsOpenState = false;
		isMenuSelectAxisUpState = false;
		
		if (tmpMenuSelectAxisValue > 0.5f) {										//OPEN
			if (!isMenuSelectAxisState) {
				isMenuSelectAxIsOpenState = true;
			}
			isMenuSelectAxisState = true;
		} else {																	//NOT OPEN
			if (isMenuSelectAxisState) {
				isMenuSelectAxisUpState = true;
			}
			isMenuSelectAxisState = false;
		}
	}
	
	/// <summary>
	/// Cancel binding, the last one refreshed by AxisStateUpdate.
	/// </summary>
	public static void MenuCancelAxisUpdate(){
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		float tmpMenuCancelAxisValue = Controller.GetAxisRawValue(keyConfig.axis.menuCancel);
		
		if (Mathf.Sign(tmpMenuCancelAxisValue) != keyConfig.axis.menuCancel.sign) {
			tmpMenuCancelAxisValue = 0.0f;
		}
		tmpMenuCancelAxisValue = Mathf.Abs(tmpMenuCancelAxisValue);
		
		isMenuCancelAxIsOpenState = false;
		isMenuCancelAxisUpState = false;
		
		if (tmpMenuCancelAxisValue > 0.5f) {										//OPEN
			if (!isMenuCancelAxisState) {
				isMenuCancelAxIsOpenState = true;
			}
			isMenuCancelAxisState = true;
		} else {																	//NOT OPEN
			if (isMenuCancelAxisState) {
				isMenuCancelAxisUpState = true;
			}
			isMenuCancelAxisState = false;
		}
	}	
	
	//------------------------------AXIS STATE------------------------------//
	
	public static bool MissileAxis(){
		// Held state from the last AxisStateUpdate; every getter in this group only returns a
		// stored flag and reads no input itself.
		return isMissileAxisState;
	}
	
	public static bool GunAxis(){
		return isGunAxisState;
	}
	
	public static bool TargetAxis(){
		return isTargetAxisState;
	}

	public static bool TargetReverseAxis(){
		return isTargetReverseAxisState;
	}

	public static bool WeaponAxis(){
		return isWeaponAxisState;
	}
	
	public static bool RadarAxis(){
		return isRadarAxisState;
	}
	
	public static bool FlareAxis(){
		return isFlareAxisState;
	}
	
	public static bool PauseAxis(){
		return isPauseAxisState;
	}
	
	public static bool LimiterAxis(){
		return isLimiterAxisState;
	}
	
	public static bool ViewModeAxis(){
		return isViewModeAxisState;
	}
	
	public static bool HudModeAxis(){
		return isHudModeAxisState;
	}
	
	public static bool MenuUpAxis(){
		return isMenuUpAxisState;
	}
	
	public static bool MenuDownAxis(){
		return isMenuDownAxisState;
	}
	
	public static bool MenuLeftAxis(){
		return isMenuLeftAxisState;
	}
	
	public static bool MenuRightAxis(){
		return isMenuRightAxisState;
	}
	
	public static bool MenuSubUpAxis(){
		return isMenuSubUpAxisState;
	}
	
	public static bool MenuSubDownAxis(){
		return isMenuSubDownAxisState;
	}
	
	public static bool MenuSubLeftAxis(){
		return isMenuSubLeftAxisState;
	}
	
	public static bool MenuSubRightAxis(){
		return isMenuSubRightAxisState;
	}
	
	public static bool MenuSelectAxis(){
		return isMenuSelectAxisState;
	}
	
	public static bool MenuCancelAxis(){
		return isMenuCancelAxisState;
	}
	
	//------------------------------AXIS STATE END------------------------------//	
	
	//------------------------------AXIS UP STATE------------------------------//
	
	public static bool MissileAxisUp(){
		// True only on the refresh where the axis fell to 0.5 or below after being held; the flag
		// is cleared at the start of the next update for this binding.
		return isMissileAxisUpState;
	}
	
	public static bool GunAxisUp(){
		return isGunAxisUpState;
	}
	
	public static bool TargetAxisUp(){
		return isTargetAxisUpState;
	}

	public static bool TargetReverseAxisUp(){
		return isTargetReverseAxisUpState;
	}

	public static bool WeaponAxisUp(){
		return isWeaponAxisUpState;
	}
	
	public static bool RadarAxisUp(){
		return isRadarAxisUpState;
	}
	
	public static bool FlareAxisUp(){
		return isFlareAxisUpState;
	}
	
	public static bool PauseAxisUp(){
		return isPauseAxisUpState;
	}
	
	public static bool LimiterAxisUp(){
		return isLimiterAxisUpState;
	}
	
	public static bool ViewModeAxisUp(){
		return isViewModeAxisUpState;
	}
	
	public static bool HudModeAxisUp(){
		return isHudModeAxisUpState;
	}
	
	public static bool MenuUpAxisUp(){
		return isMenuUpAxisUpState;
	}
	
	public static bool MenuDownAxisUp(){
		return isMenuDownAxisUpState;
	}
	
	public static bool MenuLeftAxisUp(){
		return isMenuLeftAxisUpState;
	}
	
	public static bool MenuRightAxisUp(){
		return isMenuRightAxisUpState;
	}
	
	public static bool MenuSubUpAxisUp(){
		return isMenuSubUpAxisUpState;
	}
	
	public static bool MenuSubDownAxisUp(){
		return isMenuSubDownAxisUpState;
	}
	
	public static bool MenuSubLeftAxisUp(){
		return isMenuSubLeftAxisUpState;
	}
	
	public static bool MenuSubRightAxisUp(){
		return isMenuSubRightAxisUpState;
	}
	
	public static bool MenuSelectAxisUp(){
		return isMenuSelectAxisUpState;
	}
	
	public static bool MenuCancelAxisUp(){
		return isMenuCancelAxisUpState;
	}
	//------------------------------AXIS UP STATE END------------------------------//	
	
	//------------------------------AXIS IS OPEN STATE------------------------------//
	
	public static bool MissileAxIsOpen(){
		// True only on the refresh where the axis first rose above 0.5; keeping the axis held does
		// not keep it true.
		return isMissileAxIsOpenState;
	}
	
	public static bool GunAxIsOpen(){
		return isGunAxIsOpenState;
	}
	
	public static bool TargetAxIsOpen(){
		return isTargetAxIsOpenState;
	}

	public static bool TargetReverseAxIsOpen(){
		return isTargetReverseAxIsOpenState;
	}

	public static bool WeaponAxIsOpen(){
		return isWeaponAxIsOpenState;
	}
	
	public static bool RadarAxIsOpen(){
		return isRadarAxIsOpenState;
	}
	
	public static bool FlareAxIsOpen(){
		return isFlareAxIsOpenState;
	}
	
	public static bool PauseAxIsOpen(){
		return isPauseAxIsOpenState;
	}
	
	public static bool LimiterAxIsOpen(){
		return isLimiterAxIsOpenState;
	}
	
	public static bool ViewModeAxIsOpen(){
		return isViewModeAxIsOpenState;
	}
	
	public static bool HudModeAxIsOpen(){
		return isHudModeAxIsOpenState;
	}
	
	public static bool MenuUpAxIsOpen(){
		return isMenuUpAxIsOpenState;
	}
	
	public static bool MenuDownAxIsOpen(){
		return isMenuDownAxIsOpenState;
	}
	
	public static bool MenuLeftAxIsOpen(){
		return isMenuLeftAxIsOpenState;
	}
	
	public static bool MenuRightAxIsOpen(){
		return isMenuRightAxIsOpenState;
	}
	
	public static bool MenuSubUpAxIsOpen(){
		return isMenuSubUpAxIsOpenState;
	}
	
	public static bool MenuSubDownAxIsOpen(){
		return isMenuSubDownAxIsOpenState;
	}
	
	public static bool MenuSubLeftAxIsOpen(){
		return isMenuSubLeftAxIsOpenState;
	}
	
	public static bool MenuSubRightAxIsOpen(){
		return isMenuSubRightAxIsOpenState;
	}
	
	public static bool MenuSelectAxIsOpen(){
		return isMenuSelectAxIsOpenState;
	}
	
	public static bool MenuCancelAxIsOpen(){
		return isMenuCancelAxIsOpenState;
	}
	//------------------------------AXIS IS OPEN STATE END------------------------------//	

	//------------------------------AXIS VALUE------------------------------//

	public static float GetAxisValue(AxisCode axisCode){
		// padId is zero-based but the axis name is one-based, so padId 0 with axis 3 reads
		// "Pad1Axis3".
		int joyNo = axisCode.padId;
		int axisNo = axisCode.axis;
		// Axis 0 means no axis is assigned and returns 0, as does a padId at or above
		// MAX_PAD_NUMBER. Names that pass these checks must exist in the Input Manager, or
		// Input.GetAxis throws an ArgumentException.
		if(axisNo != 0 && axisCode.padId < MAX_PAD_NUMBER){
			// Input.GetAxis applies the Input Manager's smoothing, which suits the continuous
			// controls above.
			return Input.GetAxis("Pad" + System.Convert.ToString(joyNo+1) + "Axis" + System.Convert.ToString(axisNo));
		} else {
			return 0.0f;
		}
	}
	
	//------------------------------AXIS VALUE END------------------------------//

	//------------------------------AXIS RAW VALUE------------------------------//

	public static float GetAxisRawValue(AxisCode axisCode){
		int joyNo = axisCode.padId;
		int axisNo = axisCode.axis;
		// The checks match GetAxisValue, so an unassigned or out-of-range binding reads 0 here too
		// and its action always counts as released.
		if(axisNo != 0 && axisCode.padId < MAX_PAD_NUMBER){
			// Same naming scheme as GetAxisValue, but GetAxisRaw skips smoothing, which suits the
			// threshold checks in the edge detectors.
			return Input.GetAxisRaw("Pad" + System.Convert.ToString(joyNo+1) + "Axis" + System.Convert.ToString(axisNo));
		} else {
			return 0.0f;
		}
	}
	
	//------------------------------AXIS RAW VALUE------------------------------//

	//------------------------------PAD ID------------------------------//
	
	public static int GetPadIdFromKeyCode(KeyCode keyCode) {
		// Maps a joystick button KeyCode to a zero-based pad index by testing each joystick's
		// Button0..Button19 range in turn. This relies on KeyCode values being contiguous within
		// each joystick. For example, Joystick3Button5 falls in the third range and returns 2.
		if((int)keyCode >= (int)KeyCode.Joystick1Button0 && (int)keyCode <= (int)KeyCode.Joystick1Button19) {
			return 0;
		} else if((int)keyCode >= (int)KeyCode.Joystick2Button0 && (int)keyCode <= (int)KeyCode.Joystick2Button19) {
			return 1;
		} else if((int)keyCode >= (int)KeyCode.Joystick3Button0 && (int)keyCode <= (int)KeyCode.Joystick3Button19) {
			return 2;
		} else if((int)keyCode >= (int)KeyCode.Joystick4Button0 && (int)keyCode <= (int)KeyCode.Joystick4Button19) {
			return 3;
		} else if((int)keyCode >= (int)KeyCode.Joystick5Button0 && (int)keyCode <= (int)KeyCode.Joystick5Button19) {
			return 4;
		} else if((int)keyCode >= (int)KeyCode.Joystick6Button0 && (int)keyCode <= (int)KeyCode.Joystick6Button19) {
			return 5;
		} else if((int)keyCode >= (int)KeyCode.Joystick7Button0 && (int)keyCode <= (int)KeyCode.Joystick7Button19) {
			return 6;
		} else if((int)keyCode >= (int)KeyCode.Joystick8Button0 && (int)keyCode <= (int)KeyCode.Joystick8Button19) {
			return 7;
		} else if((int)keyCode >= (int)KeyCode.Joystick9Button0 && (int)keyCode <= (int)KeyCode.Joystick9Button19) {
			return 8;
		} else if((int)keyCode >= (int)KeyCode.Joystick10Button0 && (int)keyCode <= (int)KeyCode.Joystick10Button19) {
			return 9;
		} else if((int)keyCode >= (int)KeyCode.Joystick11Button0 && (int)keyCode <= (int)KeyCode.Joystick11Button19) {
			// The last range covers the eleventh joystick, so valid results run from 0 to 10.
			return 10;				
		}
		// Anything outside the eleven ranges returns -1, including keyboard keys and the
		// JoystickButtonN codes that match any pad, so callers have to check for it before using
		// the result as an index.
		return -1;
	}
	
	//------------------------------PAD ID END------------------------------//
}
