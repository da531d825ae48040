/*
 * Maps game actions to keyboard keys and polls Unity's Input for them. SetDefaultKey writes a
 * fixed keyboard layout into one slot of the account's key configuration. GetKey, GetKeyDown and
 * GetKeyUp wrap the Input methods of the same names: each skips codes above a pad-derived bound
 * and treats the left and right versions of each modifier as one key. PadIdConversion looks up a
 * pad ID in a map the caller supplies.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Controller
{
    #region public static void SetDefaultKey (int configNum)
    /// <summary>
    /// Sets the default key.
    /// configNum 0～3
    /// </summary>
    public static void SetDefaultKey (int configNum)
    {
        // Overwrites only the keyboard bindings of slot configNum, leaving the slot's other fields
        // as they were. configNum indexes keyConfig directly, with no range check here.
        Common.MyAccount.keyConfig [configNum].keyboard.missile       = KeyCode.Z;
        Common.MyAccount.keyConfig [configNum].keyboard.gun           = KeyCode.X;
        Common.MyAccount.keyConfig [configNum].keyboard.target        = KeyCode.A;
        Common.MyAccount.keyConfig [configNum].keyboard.targetReverse = KeyCode.D;
        Common.MyAccount.keyConfig [configNum].keyboard.weapon        = KeyCode.S;
        Common.MyAccount.keyConfig [configNum].keyboard.radar         = KeyCode.LeftControl;
        Common.MyAccount.keyConfig [configNum].keyboard.pause         = KeyCode.Space;
        Common.MyAccount.keyConfig [configNum].keyboard.flare         = KeyCode.LeftShift;
        Common.MyAccount.keyConfig [configNum].keyboard.limiter       = KeyCode.LeftAlt;
        // The pitch keys are crossed: DownArrow is pitchUp and UpArrow is pitchDown. The four
        // arrow keys are bound again below to menu movement with Up and Down the other way round,
        // so each arrow is assigned to one flight action and one menu action.
        Common.MyAccount.keyConfig [configNum].keyboard.pitchUp       = KeyCode.DownArrow;
        Common.MyAccount.keyConfig [configNum].keyboard.pitchDown     = KeyCode.UpArrow;
        Common.MyAccount.keyConfig [configNum].keyboard.rollLeft      = KeyCode.LeftArrow;
        Common.MyAccount.keyConfig [configNum].keyboard.rollRight     = KeyCode.RightArrow;
        Common.MyAccount.keyConfig [configNum].keyboard.throttleUp    = KeyCode.C;
        Common.MyAccount.keyConfig [configNum].keyboard.throttleDown  = KeyCode.V;
        Common.MyAccount.keyConfig [configNum].keyboard.yawLeft       = KeyCode.E;
        Common.MyAccount.keyConfig [configNum].keyboard.yawRight      = KeyCode.R;
        Common.MyAccount.keyConfig [configNum].keyboard.viewMode      = KeyCode.F1;
        Common.MyAccount.keyConfig [configNum].keyboard.hudMode       = KeyCode.F2;
        Common.MyAccount.keyConfig [configNum].keyboard.menuUp        = KeyCode.UpArrow;
        Common.MyAccount.keyConfig [configNum].keyboard.menuDown      = KeyCode.DownArrow;
        Common.MyAccount.keyConfig [configNum].keyboard.menuLeft      = KeyCode.LeftArrow;
        Common.MyAccount.keyConfig [configNum].keyboard.menuRight     = KeyCode.RightArrow;
        Common.MyAccount.keyConfig [configNum].keyboard.menuSelect    = KeyCode.Return;
        Common.MyAccount.keyConfig [configNum].keyboard.menuCancel    = KeyCode.Backspace;
    }
    #endregion

    #region public static bool GetKey (KeyCode keyCode)
    /// <summary>
    /// Gets the key.
    /// </summary>
    public static bool GetKey (KeyCode keyCode)
    {
        // Any key code numerically above the code SetKeyCodeFromPadIdAndButtonId gives for pad 10,
        // button 19 returns false at once without polling Input.
        bool b = false;

        //Has the joystick button ?
        if (keyCode > SetKeyCodeFromPadIdAndButtonId (10, 19))
            return b;

        //Only Keyboard one because pad not have only one button.
        b = Input.GetKey (keyCode);

        // Each of the five modifier pairs (Shift, Control, Alt, Command, Windows) is checked in
        // both directions, so asking for either side reports true while the other side is held.
        // For example, GetKey(KeyCode.RightAlt) is true while only LeftAlt is down. Any other key
        // is polled as given.
        if (keyCode == KeyCode.LeftShift)
        {
            b |= Input.GetKey (KeyCode.RightShift);
        } else if (keyCode == KeyCode.LeftControl)
        {
            b |= Input.GetKey (KeyCode.RightControl);
        } else if (keyCode == KeyCode.LeftAlt)
        {
            b |= Input.GetKey (KeyCode.RightAlt);
        } else if (keyCode == KeyCode.LeftCommand)
        {
            b |= Input.GetKey (KeyCode.RightCommand);
        } else if (keyCode == KeyCode.LeftWindows)
        {
            b |= Input.GetKey (KeyCode.RightWindows);
        } else if (keyCode == KeyCode.RightShift)
        {
            b |= Input.GetKey (KeyCode.LeftShift);
        } else if (keyCode == KeyCode.RightControl)
        {
            b |= Input.GetKey (KeyCode.LeftControl);
        } else if (keyCode == KeyCode.RightAlt)
        {
            b |= Input.GetKey (KeyCode.LeftAlt);
        } else if (keyCode == KeyCode.RightCommand)
        {
            b |= Input.GetKey (KeyCode.LeftCommand);
        } else if (keyCode == KeyCode.RightWindows)
        {
            b |= Input.GetKey (KeyCode.LeftWindows);
        }

        return b;
    }
    #endregion

    #region public static bool GetKeyUp (KeyCode keyCode)
    /// <summary>
    /// Gets the key up.
    /// </summary>
    public static bool GetKeyUp (KeyCode keyCode)
    {
        // Uses the same cutoff as GetKey, so all three polling methods ignore the same codes.
        bool b = false;

        //Has the joystick button ?
        if (keyCode > SetKeyCodeFromPadIdAndButtonId (10, 19))
            return b;

        //Only Keyboard one because pad not have only one button.
        b = Input.GetKeyUp (keyCode);

        // Releases merge the same way: the result is true in the frame either side of a pair goes
        // up, even while the other side is still held. Releasing one Shift while keeping the other
        // down therefore reports a release.
        if (keyCode == KeyCode.LeftShift)
        {
            b |= Input.GetKeyUp (KeyCode.RightShift);
        } else if (keyCode == KeyCode.LeftControl)
        {
            b |= Input.GetKeyUp (KeyCode.RightControl);
        } else if (keyCode == KeyCode.LeftAlt)
        {
            b |= Input.GetKeyUp (KeyCode.RightAlt);
        } else if (keyCode == KeyCode.LeftCommand)
        {
            b |= Input.GetKeyUp (KeyCode.RightCommand);
        } else if (keyCode == KeyCode.LeftWindows)
        {
            b |= Input.GetKeyUp (KeyCode.RightWindows);
        } else if (keyCode == KeyCode.RightShift)
        {
            b |= Input.GetKeyUp (KeyCode.LeftShift);
        } else if (keyCode == KeyCode.RightControl)
        {
            b |= Input.GetKeyUp (KeyCode.LeftControl);
        } else if (keyCode == KeyCode.RightAlt)
        {
            b |= Input.GetKeyUp (KeyCode.LeftAlt);
        } else if (keyCode == KeyCode.RightCommand)
        {
            b |= Input.GetKeyUp (KeyCode.LeftCommand);
        } else if (keyCode == KeyCode.RightWindows)
        {
            b |= Input.GetKeyUp (KeyCode.LeftWindows);
        }

        return b;
    }
    #endregion

    #region public static bool GetKeyDown (KeyCode keyCode)
    /// <summary>
    /// Gets the key down.
    /// </summary>
    public static bool GetKeyDown (KeyCode keyCode)
    {
        // Codes above the same pad-derived bound return false here as well.
        bool b = false;

        //Has the joystick button ?
        if (keyCode > SetKeyCodeFromPadIdAndButtonId (10, 19))
            return b;

        //Only Keyboard one because pad not have only one button.
        b = Input.GetKeyDown (keyCode);

        // Presses merge the same way: pressing the second side of a pair while the first is
        // already held reports a fresh press in that frame.
        if (keyCode == KeyCode.LeftShift)
        {
            b |= Input.GetKeyDown (KeyCode.RightShift);
        } else if (keyCode == KeyCode.LeftControl)
        {
            b |= Input.GetKeyDown (KeyCode.RightControl);
        } else if (keyCode == KeyCode.LeftAlt)
        {
            b |= Input.GetKeyDown (KeyCode.RightAlt);
        } else if (keyCode == KeyCode.LeftCommand)
        {
            b |= Input.GetKeyDown (KeyCode.RightCommand);
        } else if (keyCode == KeyCode.LeftWindows)
        {
            b |= Input.GetKeyDown (KeyCode.RightWindows);
        } else if (keyCode == KeyCode.RightShift)
        {
            b |= Input.GetKeyDown (KeyCode.LeftShift);
        } else if (keyCode == KeyCode.RightControl)
        {
            b |= Input.GetKeyDown (KeyCode.LeftControl);
        } else if (keyCode == KeyCode.RightAlt)
        {
            b |= Input.GetKeyDown (KeyCode.LeftAlt);
        } else if (keyCode == KeyCode.RightCommand)
        {
            b |= Input.GetKeyDown (KeyCode.LeftCommand);
        } else if (keyCode == KeyCode.RightWindows)
        {
            b |= Input.GetKeyDown (KeyCode.LeftWindows);
        }

        return b;
    }
    #endregion

    #region public static int PadIdConversion (Dictionary<int, int> htConv, int padId)
    /// <summary>
    /// Pads the identifier conversion.
    /// パッドIDを変換する
    /// </summary>
    public static int PadIdConversion (Dictionary<int, int> htConv, int padId)
    {
        // A padId absent from htConv throws KeyNotFoundException rather than returning a default,
        // so the map must cover every pad ID callers pass.
        return htConv [padId];
    }
    #endregion
}
