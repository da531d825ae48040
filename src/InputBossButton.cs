/*
 * Keeps one object alive across scene loads and holds two console probes that find which
 * controller input is being pressed. GetAbsAxisCode polls named axes from Pad1Axis1 to
 * Pad11Axis10. It logs the first axis in scan order whose reading is beyond 0.8 either way, with
 * the zero-based pad index, the axis number and the sign. GetButtonCode asks Controller about
 * buttons 0 to 19 on joysticks 1 to 11 and keeps the last one found held. It logs that button's
 * key string, joystick name, pad and button ids and numeric KeyCode. Neither probe stores or
 * returns a result, so the console output is their only effect.
 */
using UnityEngine;

/// <summary>
/// Derives from Common. GetJoystickNames, which GetButtonCode indexes, is not declared in this
/// class, so it is reached through that base.
/// </summary>
public class InputBossButton : Common
{
    void Awake()
    {
        // Unity does not destroy this GameObject when a new scene loads, so the object and its
        // components stay alive until something destroys them.
        DontDestroyOnLoad(gameObject);
    }
	
    void Update()
    {
    }

    /// <summary>
    /// Scans up to 110 named axes and logs the first one read beyond 0.8 in magnitude. Each name
    /// must exist in the Input Manager's axes list, because Input.GetAxis throws for an axis name
    /// it does not know.
    /// </summary>
    void GetAbsAxisCode()
    {
        // Input.GetKeyで検出できない入力はButton名が決まっているため、AxisNameも統一されている。

        float theAxisValue = 0;

        // Both ids start at -1 and are replaced only on a hit. The log below runs only after a
        // hit, so these sentinels never reach it.
        int theAxisPadId = -1;
        int theAxisId = -1;

        // Holds -1 or +1 from Mathf.Sign. Zero cannot occur, because a reading that passed the 0.8
        // test is non-zero.
        int theAbsAxisSign = 0;

        // The loop counters live outside the for statements so their final values can still be
        // read after the loops end, which is how a break is told apart from a full run.
        int thePadId;
        int theAxisId_;
        // The outer index runs 0 to 10, covering eleven pads. The axis name adds one, so index 0
        // reads Pad1 and index 10 reads Pad11.
        for (thePadId = 0; thePadId <= 10; thePadId++)
        {
            // Axis numbers 1 to 10 go into the name unchanged, unlike the pad index.
            for (theAxisId_ = 1; theAxisId_ <= 10; theAxisId_++)
            {
                // Example: thePadId 2 and theAxisId_ 4 build the name Pad3Axis4.
                theAxisValue = Input.GetAxis("Pad" + (thePadId + 1).ToString() + "Axis" + theAxisId_.ToString());

                // The test is strictly greater, so a reading of exactly 0.8 or -0.8 is ignored,
                // while -0.85 or 0.9 counts. Taking the absolute value lets a push in either
                // direction match.
                if (Mathf.Abs(theAxisValue) > 0.8f)
                {
                    // The stored pad id is the zero-based loop index, not the number in the axis
                    // name, so a hit on Pad3Axis4 is logged as padId 2 Axis 4.
                    theAxisPadId = thePadId;
                    theAxisId = theAxisId_;

                    // Example: a reading of -0.95 gives Mathf.Sign -1 and is logged as sign -1,
                    // while 0.9 gives sign 1.
                    theAbsAxisSign = (int)Mathf.Sign(theAxisValue);

                    // Stops at the first hit, so when several axes are held the earliest in scan
                    // order wins. Every axis of pad index 0 comes before any of pad index 1, and
                    // within a pad lower axis numbers come first.
                    break;
                }
            }

            // After a break the axis counter is still between 1 and 10, but after the inner loop
            // runs out it is 11. This test is therefore true only when a hit was found, and it
            // carries the stop out to the pad loop as well.
            if (theAxisId_ <= 10)
            {
                // Leaves the pad loop with thePadId still set to the matching pad, which the check
                // after the loops relies on.
                break;
            }
        }

        // The pad counter ends at 11 when no pad had a hit, so nothing is logged when every polled
        // axis stays within plus or minus 0.8.
        if (thePadId <= 10)
        {
            // For a hit on Pad3Axis4 at -0.95, the message reads "padId 2 Axis 4 sign -1".
            Debug.Log("padId " + theAxisPadId + " Axis " + theAxisId + " sign " + theAbsAxisSign);
        }
    }

    /// <summary>
    /// Checks 220 joystick buttons, Button0 to Button19 on each of Joystick1 to Joystick11, through
    /// Controller.GetKey. It then logs one held button with its pad, button and KeyCode details.
    /// </summary>
    void GetButtonCode()
    {
        // (KeyCode)0 is KeyCode.None in Unity, and it serves here as the marker for nothing held,
        // tested after all the checks.
        KeyCode theKeyCode = (KeyCode)0;

        // None of these checks is an else branch and none returns early, so all 220 run on every
        // call and each hit overwrites the one before. The held button that comes last in this
        // order is the one reported.
        if (Controller.GetKey(KeyCode.Joystick1Button0))
        { theKeyCode = KeyCode.Joystick1Button0; }

        if (Controller.GetKey(KeyCode.Joystick1Button1))
        { theKeyCode = KeyCode.Joystick1Button1; }
        
        if (Controller.GetKey(KeyCode.Joystick1Button2))
        { theKeyCode = KeyCode.Joystick1Button2; }

        if (Controller.GetKey(KeyCode.Joystick1Button3))
        { theKeyCode = KeyCode.Joystick1Button3; }

        if (Controller.GetKey(KeyCode.Joystick1Button4))
        { theKeyCode = KeyCode.Joystick1Button4; }

        if (Controller.GetKey(KeyCode.Joystick1Button5))
        { theKeyCode = KeyCode.Joystick1Button5; }

        if (Controller.GetKey(KeyCode.Joystick1Button6))
        { theKeyCode = KeyCode.Joystick1Button6; }

        if (Controller.GetKey(KeyCode.Joystick1Button7))
        { theKeyCode = KeyCode.Joystick1Button7; }

        if (Controller.GetKey(KeyCode.Joystick1Button8))
        { theKeyCode = KeyCode.Joystick1Button8; }

        if (Controller.GetKey(KeyCode.Joystick1Button9))
        { theKeyCode = KeyCode.Joystick1Button9; }

        if (Controller.GetKey(KeyCode.Joystick1Button10))
        { theKeyCode = KeyCode.Joystick1Button10; }

        if (Controller.GetKey(KeyCode.Joystick1Button11))
        { theKeyCode = KeyCode.Joystick1Button11; }

        if (Controller.GetKey(KeyCode.Joystick1Button12))
        { theKeyCode = KeyCode.Joystick1Button12; }

        if (Controller.GetKey(KeyCode.Joystick1Button13))
        { theKeyCode = KeyCode.Joystick1Button13; }

        if (Controller.GetKey(KeyCode.Joystick1Button14))
        { theKeyCode = KeyCode.Joystick1Button14; }

        if (Controller.GetKey(KeyCode.Joystick1Button15))
        { theKeyCode = KeyCode.Joystick1Button15; }

        if (Controller.GetKey(KeyCode.Joystick1Button16))
        { theKeyCode = KeyCode.Joystick1Button16; }

        if (Controller.GetKey(KeyCode.Joystick1Button17))
        { theKeyCode = KeyCode.Joystick1Button17; }

        if (Controller.GetKey(KeyCode.Joystick1Button18))
        { theKeyCode = KeyCode.Joystick1Button18; }

        if (Controller.GetKey(KeyCode.Joystick1Button19))
        { theKeyCode = KeyCode.Joystick1Button19; }

        // Joystick 2's buttons follow joystick 1's. With Joystick1Button7 and Joystick2Button0
        // both held, theKeyCode ends as Joystick2Button0.
        if (Controller.GetKey(KeyCode.Joystick2Button0))
        { theKeyCode = KeyCode.Joystick2Button0; }

        if (Controller.GetKey(KeyCode.Joystick2Button1))
        { theKeyCode = KeyCode.Joystick2Button1; }

        if (Controller.GetKey(KeyCode.Joystick2Button2))
        { theKeyCode = KeyCode.Joystick2Button2; }

        if (Controller.GetKey(KeyCode.Joystick2Button3))
        { theKeyCode = KeyCode.Joystick2Button3; }

        if (Controller.GetKey(KeyCode.Joystick2Button4))
        { theKeyCode = KeyCode.Joystick2Button4; }

        if (Controller.GetKey(KeyCode.Joystick2Button5))
        { theKeyCode = KeyCode.Joystick2Button5; }

        if (Controller.GetKey(KeyCode.Joystick2Button6))
        { theKeyCode = KeyCode.Joystick2Button6; }

        if (Controller.GetKey(KeyCode.Joystick2Button7))
        { theKeyCode = KeyCode.Joystick2Button7; }

        if (Controller.GetKey(KeyCode.Joystick2Button8))
        { theKeyCode = KeyCode.Joystick2Button8; }

        if (Controller.GetKey(KeyCode.Joystick2Button9))
        { theKeyCode = KeyCode.Joystick2Button9; }

        if (Controller.GetKey(KeyCode.Joystick2Button10))
        { theKeyCode = KeyCode.Joystick2Button10; }

        if (Controller.GetKey(KeyCode.Joystick2Button11))
        { theKeyCode = KeyCode.Joystick2Button11; }

        if (Controller.GetKey(KeyCode.Joystick2Button12))
        { theKeyCode = KeyCode.Joystick2Button12; }

        if (Controller.GetKey(KeyCode.Joystick2Button13))
        { theKeyCode = KeyCode.Joystick2Button13; }

        if (Controller.GetKey(KeyCode.Joystick2Button14))
        { theKeyCode = KeyCode.Joystick2Button14; }

        if (Controller.GetKey(KeyCode.Joystick2Button15))
        { theKeyCode = KeyCode.Joystick2Button15; }

        if (Controller.GetKey(KeyCode.Joystick2Button16))
        { theKeyCode = KeyCode.Joystick2Button16; }

        if (Controller.GetKey(KeyCode.Joystick2Button17))
        { theKeyCode = KeyCode.Joystick2Button17; }

        if (Controller.GetKey(KeyCode.Joystick2Button18))
        { theKeyCode = KeyCode.Joystick2Button18; }

        if (Controller.GetKey(KeyCode.Joystick2Button19))
        { theKeyCode = KeyCode.Joystick2Button19; }

        // Within one joystick the higher button number also wins. With Joystick3Button2 and
        // Joystick3Button15 both held, the result is Joystick3Button15.
        if (Controller.GetKey(KeyCode.Joystick3Button0))
        { theKeyCode = KeyCode.Joystick3Button0; }

        if (Controller.GetKey(KeyCode.Joystick3Button1))
        { theKeyCode = KeyCode.Joystick3Button1; }

        if (Controller.GetKey(KeyCode.Joystick3Button2))
        { theKeyCode = KeyCode.Joystick3Button2; }

        if (Controller.GetKey(KeyCode.Joystick3Button3))
        { theKeyCode = KeyCode.Joystick3Button3; }

        if (Controller.GetKey(KeyCode.Joystick3Button4))
        { theKeyCode = KeyCode.Joystick3Button4; }

        if (Controller.GetKey(KeyCode.Joystick3Button5))
        { theKeyCode = KeyCode.Joystick3Button5; }

        if (Controller.GetKey(KeyCode.Joystick3Button6))
        { theKeyCode = KeyCode.Joystick3Button6; }

        if (Controller.GetKey(KeyCode.Joystick3Button7))
        { theKeyCode = KeyCode.Joystick3Button7; }

        if (Controller.GetKey(KeyCode.Joystick3Button8))
        { theKeyCode = KeyCode.Joystick3Button8; }

        if (Controller.GetKey(KeyCode.Joystick3Button9))
        { theKeyCode = KeyCode.Joystick3Button9; }

        if (Controller.GetKey(KeyCode.Joystick3Button10))
        { theKeyCode = KeyCode.Joystick3Button10; }

        if (Controller.GetKey(KeyCode.Joystick3Button11))
        { theKeyCode = KeyCode.Joystick3Button11; }

        if (Controller.GetKey(KeyCode.Joystick3Button12))
        { theKeyCode = KeyCode.Joystick3Button12; }

        if (Controller.GetKey(KeyCode.Joystick3Button13))
        { theKeyCode = KeyCode.Joystick3Button13; }

        if (Controller.GetKey(KeyCode.Joystick3Button14))
        { theKeyCode = KeyCode.Joystick3Button14; }

        if (Controller.GetKey(KeyCode.Joystick3Button15))
        { theKeyCode = KeyCode.Joystick3Button15; }

        if (Controller.GetKey(KeyCode.Joystick3Button16))
        { theKeyCode = KeyCode.Joystick3Button16; }

        if (Controller.GetKey(KeyCode.Joystick3Button17))
        { theKeyCode = KeyCode.Joystick3Button17; }

        if (Controller.GetKey(KeyCode.Joystick3Button18))
        { theKeyCode = KeyCode.Joystick3Button18; }

        if (Controller.GetKey(KeyCode.Joystick3Button19))
        { theKeyCode = KeyCode.Joystick3Button19; }

        // A held Joystick4 button outranks every button on joysticks 1 to 3 but gives way to any
        // held button on joysticks 5 to 11.
        if (Controller.GetKey(KeyCode.Joystick4Button0))
        { theKeyCode = KeyCode.Joystick4Button0; }

        if (Controller.GetKey(KeyCode.Joystick4Button1))
        { theKeyCode = KeyCode.Joystick4Button1; }

        if (Controller.GetKey(KeyCode.Joystick4Button2))
        { theKeyCode = KeyCode.Joystick4Button2; }

        if (Controller.GetKey(KeyCode.Joystick4Button3))
        { theKeyCode = KeyCode.Joystick4Button3; }

        if (Controller.GetKey(KeyCode.Joystick4Button4))
        { theKeyCode = KeyCode.Joystick4Button4; }

        if (Controller.GetKey(KeyCode.Joystick4Button5))
        { theKeyCode = KeyCode.Joystick4Button5; }

        if (Controller.GetKey(KeyCode.Joystick4Button6))
        { theKeyCode = KeyCode.Joystick4Button6; }

        if (Controller.GetKey(KeyCode.Joystick4Button7))
        { theKeyCode = KeyCode.Joystick4Button7; }

        if (Controller.GetKey(KeyCode.Joystick4Button8))
        { theKeyCode = KeyCode.Joystick4Button8; }

        if (Controller.GetKey(KeyCode.Joystick4Button9))
        { theKeyCode = KeyCode.Joystick4Button9; }

        if (Controller.GetKey(KeyCode.Joystick4Button10))
        { theKeyCode = KeyCode.Joystick4Button10; }

        if (Controller.GetKey(KeyCode.Joystick4Button11))
        { theKeyCode = KeyCode.Joystick4Button11; }

        if (Controller.GetKey(KeyCode.Joystick4Button12))
        { theKeyCode = KeyCode.Joystick4Button12; }

        if (Controller.GetKey(KeyCode.Joystick4Button13))
        { theKeyCode = KeyCode.Joystick4Button13; }

        if (Controller.GetKey(KeyCode.Joystick4Button14))
        { theKeyCode = KeyCode.Joystick4Button14; }

        if (Controller.GetKey(KeyCode.Joystick4Button15))
        { theKeyCode = KeyCode.Joystick4Button15; }

        if (Controller.GetKey(KeyCode.Joystick4Button16))
        { theKeyCode = KeyCode.Joystick4Button16; }

        if (Controller.GetKey(KeyCode.Joystick4Button17))
        { theKeyCode = KeyCode.Joystick4Button17; }

        if (Controller.GetKey(KeyCode.Joystick4Button18))
        { theKeyCode = KeyCode.Joystick4Button18; }

        if (Controller.GetKey(KeyCode.Joystick4Button19))
        { theKeyCode = KeyCode.Joystick4Button19; }

        if (Controller.GetKey(KeyCode.Joystick5Button0))
        { theKeyCode = KeyCode.Joystick5Button0; }

        if (Controller.GetKey(KeyCode.Joystick5Button1))
        { theKeyCode = KeyCode.Joystick5Button1; }

        if (Controller.GetKey(KeyCode.Joystick5Button2))
        { theKeyCode = KeyCode.Joystick5Button2; }

        if (Controller.GetKey(KeyCode.Joystick5Button3))
        { theKeyCode = KeyCode.Joystick5Button3; }

        if (Controller.GetKey(KeyCode.Joystick5Button4))
        { theKeyCode = KeyCode.Joystick5Button4; }

        if (Controller.GetKey(KeyCode.Joystick5Button5))
        { theKeyCode = KeyCode.Joystick5Button5; }

        if (Controller.GetKey(KeyCode.Joystick5Button6))
        { theKeyCode = KeyCode.Joystick5Button6; }

        if (Controller.GetKey(KeyCode.Joystick5Button7))
        { theKeyCode = KeyCode.Joystick5Button7; }

        if (Controller.GetKey(KeyCode.Joystick5Button8))
        { theKeyCode = KeyCode.Joystick5Button8; }

        if (Controller.GetKey(KeyCode.Joystick5Button9))
        { theKeyCode = KeyCode.Joystick5Button9; }

        if (Controller.GetKey(KeyCode.Joystick5Button10))
        { theKeyCode = KeyCode.Joystick5Button10; }

        if (Controller.GetKey(KeyCode.Joystick5Button11))
        { theKeyCode = KeyCode.Joystick5Button11; }

        if (Controller.GetKey(KeyCode.Joystick5Button12))
        { theKeyCode = KeyCode.Joystick5Button12; }

        if (Controller.GetKey(KeyCode.Joystick5Button13))
        { theKeyCode = KeyCode.Joystick5Button13; }

        if (Controller.GetKey(KeyCode.Joystick5Button14))
        { theKeyCode = KeyCode.Joystick5Button14; }

        if (Controller.GetKey(KeyCode.Joystick5Button15))
        { theKeyCode = KeyCode.Joystick5Button15; }

        if (Controller.GetKey(KeyCode.Joystick5Button16))
        { theKeyCode = KeyCode.Joystick5Button16; }

        if (Controller.GetKey(KeyCode.Joystick5Button17))
        { theKeyCode = KeyCode.Joystick5Button17; }

        if (Controller.GetKey(KeyCode.Joystick5Button18))
        { theKeyCode = KeyCode.Joystick5Button18; }

        if (Controller.GetKey(KeyCode.Joystick5Button19))
        { theKeyCode = KeyCode.Joystick5Button19; }

        // Each check makes one Controller.GetKey call whether or not an earlier check matched, so
        // a call always makes 220 queries no matter what is held.
        if (Controller.GetKey(KeyCode.Joystick6Button0))
        { theKeyCode = KeyCode.Joystick6Button0; }

        if (Controller.GetKey(KeyCode.Joystick6Button1))
        { theKeyCode = KeyCode.Joystick6Button1; }

        if (Controller.GetKey(KeyCode.Joystick6Button2))
        { theKeyCode = KeyCode.Joystick6Button2; }

        if (Controller.GetKey(KeyCode.Joystick6Button3))
        { theKeyCode = KeyCode.Joystick6Button3; }

        if (Controller.GetKey(KeyCode.Joystick6Button4))
        { theKeyCode = KeyCode.Joystick6Button4; }

        if (Controller.GetKey(KeyCode.Joystick6Button5))
        { theKeyCode = KeyCode.Joystick6Button5; }

        if (Controller.GetKey(KeyCode.Joystick6Button6))
        { theKeyCode = KeyCode.Joystick6Button6; }

        if (Controller.GetKey(KeyCode.Joystick6Button7))
        { theKeyCode = KeyCode.Joystick6Button7; }

        if (Controller.GetKey(KeyCode.Joystick6Button8))
        { theKeyCode = KeyCode.Joystick6Button8; }

        if (Controller.GetKey(KeyCode.Joystick6Button9))
        { theKeyCode = KeyCode.Joystick6Button9; }

        if (Controller.GetKey(KeyCode.Joystick6Button10))
        { theKeyCode = KeyCode.Joystick6Button10; }

        if (Controller.GetKey(KeyCode.Joystick6Button11))
        { theKeyCode = KeyCode.Joystick6Button11; }

        if (Controller.GetKey(KeyCode.Joystick6Button12))
        { theKeyCode = KeyCode.Joystick6Button12; }

        if (Controller.GetKey(KeyCode.Joystick6Button13))
        { theKeyCode = KeyCode.Joystick6Button13; }

        if (Controller.GetKey(KeyCode.Joystick6Button14))
        { theKeyCode = KeyCode.Joystick6Button14; }

        if (Controller.GetKey(KeyCode.Joystick6Button15))
        { theKeyCode = KeyCode.Joystick6Button15; }

        if (Controller.GetKey(KeyCode.Joystick6Button16))
        { theKeyCode = KeyCode.Joystick6Button16; }

        if (Controller.GetKey(KeyCode.Joystick6Button17))
        { theKeyCode = KeyCode.Joystick6Button17; }

        if (Controller.GetKey(KeyCode.Joystick6Button18))
        { theKeyCode = KeyCode.Joystick6Button18; }

        if (Controller.GetKey(KeyCode.Joystick6Button19))
        { theKeyCode = KeyCode.Joystick6Button19; }

        if (Controller.GetKey(KeyCode.Joystick7Button0))
        { theKeyCode = KeyCode.Joystick7Button0; }

        if (Controller.GetKey(KeyCode.Joystick7Button1))
        { theKeyCode = KeyCode.Joystick7Button1; }

        if (Controller.GetKey(KeyCode.Joystick7Button2))
        { theKeyCode = KeyCode.Joystick7Button2; }

        if (Controller.GetKey(KeyCode.Joystick7Button3))
        { theKeyCode = KeyCode.Joystick7Button3; }

        if (Controller.GetKey(KeyCode.Joystick7Button4))
        { theKeyCode = KeyCode.Joystick7Button4; }

        if (Controller.GetKey(KeyCode.Joystick7Button5))
        { theKeyCode = KeyCode.Joystick7Button5; }

        if (Controller.GetKey(KeyCode.Joystick7Button6))
        { theKeyCode = KeyCode.Joystick7Button6; }

        if (Controller.GetKey(KeyCode.Joystick7Button7))
        { theKeyCode = KeyCode.Joystick7Button7; }

        if (Controller.GetKey(KeyCode.Joystick7Button8))
        { theKeyCode = KeyCode.Joystick7Button8; }

        if (Controller.GetKey(KeyCode.Joystick7Button9))
        { theKeyCode = KeyCode.Joystick7Button9; }

        if (Controller.GetKey(KeyCode.Joystick7Button10))
        { theKeyCode = KeyCode.Joystick7Button10; }

        if (Controller.GetKey(KeyCode.Joystick7Button11))
        { theKeyCode = KeyCode.Joystick7Button11; }

        if (Controller.GetKey(KeyCode.Joystick7Button12))
        { theKeyCode = KeyCode.Joystick7Button12; }

        if (Controller.GetKey(KeyCode.Joystick7Button13))
        { theKeyCode = KeyCode.Joystick7Button13; }

        if (Controller.GetKey(KeyCode.Joystick7Button14))
        { theKeyCode = KeyCode.Joystick7Button14; }

        if (Controller.GetKey(KeyCode.Joystick7Button15))
        { theKeyCode = KeyCode.Joystick7Button15; }

        if (Controller.GetKey(KeyCode.Joystick7Button16))
        { theKeyCode = KeyCode.Joystick7Button16; }

        if (Controller.GetKey(KeyCode.Joystick7Button17))
        { theKeyCode = KeyCode.Joystick7Button17; }

        if (Controller.GetKey(KeyCode.Joystick7Button18))
        { theKeyCode = KeyCode.Joystick7Button18; }

        if (Controller.GetKey(KeyCode.Joystick7Button19))
        { theKeyCode = KeyCode.Joystick7Button19; }

        // Example for this block: with Joystick8Button3 and Joystick8Button12 held and nothing
        // held on joysticks 9 to 11, the result is Joystick8Button12.
        if (Controller.GetKey(KeyCode.Joystick8Button0))
        { theKeyCode = KeyCode.Joystick8Button0; }

        if (Controller.GetKey(KeyCode.Joystick8Button1))
        { theKeyCode = KeyCode.Joystick8Button1; }

        if (Controller.GetKey(KeyCode.Joystick8Button2))
        { theKeyCode = KeyCode.Joystick8Button2; }

        if (Controller.GetKey(KeyCode.Joystick8Button3))
        { theKeyCode = KeyCode.Joystick8Button3; }

        if (Controller.GetKey(KeyCode.Joystick8Button4))
        { theKeyCode = KeyCode.Joystick8Button4; }

        if (Controller.GetKey(KeyCode.Joystick8Button5))
        { theKeyCode = KeyCode.Joystick8Button5; }

        if (Controller.GetKey(KeyCode.Joystick8Button6))
        { theKeyCode = KeyCode.Joystick8Button6; }

        if (Controller.GetKey(KeyCode.Joystick8Button7))
        { theKeyCode = KeyCode.Joystick8Button7; }

        if (Controller.GetKey(KeyCode.Joystick8Button8))
        { theKeyCode = KeyCode.Joystick8Button8; }

        if (Controller.GetKey(KeyCode.Joystick8Button9))
        { theKeyCode = KeyCode.Joystick8Button9; }

        if (Controller.GetKey(KeyCode.Joystick8Button10))
        { theKeyCode = KeyCode.Joystick8Button10; }

        if (Controller.GetKey(KeyCode.Joystick8Button11))
        { theKeyCode = KeyCode.Joystick8Button11; }

        if (Controller.GetKey(KeyCode.Joystick8Button12))
        { theKeyCode = KeyCode.Joystick8Button12; }

        if (Controller.GetKey(KeyCode.Joystick8Button13))
        { theKeyCode = KeyCode.Joystick8Button13; }

        if (Controller.GetKey(KeyCode.Joystick8Button14))
        { theKeyCode = KeyCode.Joystick8Button14; }

        if (Controller.GetKey(KeyCode.Joystick8Button15))
        { theKeyCode = KeyCode.Joystick8Button15; }

        if (Controller.GetKey(KeyCode.Joystick8Button16))
        { theKeyCode = KeyCode.Joystick8Button16; }

        if (Controller.GetKey(KeyCode.Joystick8Button17))
        { theKeyCode = KeyCode.Joystick8Button17; }

        if (Controller.GetKey(KeyCode.Joystick8Button18))
        { theKeyCode = KeyCode.Joystick8Button18; }

        if (Controller.GetKey(KeyCode.Joystick8Button19))
        { theKeyCode = KeyCode.Joystick8Button19; }

        if (Controller.GetKey(KeyCode.Joystick9Button0))
        { theKeyCode = KeyCode.Joystick9Button0; }

        if (Controller.GetKey(KeyCode.Joystick9Button1))
        { theKeyCode = KeyCode.Joystick9Button1; }

        if (Controller.GetKey(KeyCode.Joystick9Button2))
        { theKeyCode = KeyCode.Joystick9Button2; }

        if (Controller.GetKey(KeyCode.Joystick9Button3))
        { theKeyCode = KeyCode.Joystick9Button3; }

        if (Controller.GetKey(KeyCode.Joystick9Button4))
        { theKeyCode = KeyCode.Joystick9Button4; }

        if (Controller.GetKey(KeyCode.Joystick9Button5))
        { theKeyCode = KeyCode.Joystick9Button5; }

        if (Controller.GetKey(KeyCode.Joystick9Button6))
        { theKeyCode = KeyCode.Joystick9Button6; }

        if (Controller.GetKey(KeyCode.Joystick9Button7))
        { theKeyCode = KeyCode.Joystick9Button7; }

        if (Controller.GetKey(KeyCode.Joystick9Button8))
        { theKeyCode = KeyCode.Joystick9Button8; }

        if (Controller.GetKey(KeyCode.Joystick9Button9))
        { theKeyCode = KeyCode.Joystick9Button9; }

        if (Controller.GetKey(KeyCode.Joystick9Button10))
        { theKeyCode = KeyCode.Joystick9Button10; }

        if (Controller.GetKey(KeyCode.Joystick9Button11))
        { theKeyCode = KeyCode.Joystick9Button11; }

        if (Controller.GetKey(KeyCode.Joystick9Button12))
        { theKeyCode = KeyCode.Joystick9Button12; }

        if (Controller.GetKey(KeyCode.Joystick9Button13))
        { theKeyCode = KeyCode.Joystick9Button13; }

        if (Controller.GetKey(KeyCode.Joystick9Button14))
        { theKeyCode = KeyCode.Joystick9Button14; }

        if (Controller.GetKey(KeyCode.Joystick9Button15))
        { theKeyCode = KeyCode.Joystick9Button15; }

        if (Controller.GetKey(KeyCode.Joystick9Button16))
        { theKeyCode = KeyCode.Joystick9Button16; }

        if (Controller.GetKey(KeyCode.Joystick9Button17))
        { theKeyCode = KeyCode.Joystick9Button17; }

        if (Controller.GetKey(KeyCode.Joystick9Button18))
        { theKeyCode = KeyCode.Joystick9Button18; }

        if (Controller.GetKey(KeyCode.Joystick9Button19))
        { theKeyCode = KeyCode.Joystick9Button19; }

        // From here the joystick numbers have two digits. Which hit is kept depends only on the
        // order of these checks, not on the KeyCode enum values.
        if (Controller.GetKey(KeyCode.Joystick10Button0))
        { theKeyCode = KeyCode.Joystick10Button0; }

        if (Controller.GetKey(KeyCode.Joystick10Button1))
        { theKeyCode = KeyCode.Joystick10Button1; }

        if (Controller.GetKey(KeyCode.Joystick10Button2))
        { theKeyCode = KeyCode.Joystick10Button2; }

        if (Controller.GetKey(KeyCode.Joystick10Button3))
        { theKeyCode = KeyCode.Joystick10Button3; }

        if (Controller.GetKey(KeyCode.Joystick10Button4))
        { theKeyCode = KeyCode.Joystick10Button4; }

        if (Controller.GetKey(KeyCode.Joystick10Button5))
        { theKeyCode = KeyCode.Joystick10Button5; }

        if (Controller.GetKey(KeyCode.Joystick10Button6))
        { theKeyCode = KeyCode.Joystick10Button6; }

        if (Controller.GetKey(KeyCode.Joystick10Button7))
        { theKeyCode = KeyCode.Joystick10Button7; }

        if (Controller.GetKey(KeyCode.Joystick10Button8))
        { theKeyCode = KeyCode.Joystick10Button8; }

        if (Controller.GetKey(KeyCode.Joystick10Button9))
        { theKeyCode = KeyCode.Joystick10Button9; }

        if (Controller.GetKey(KeyCode.Joystick10Button10))
        { theKeyCode = KeyCode.Joystick10Button10; }

        if (Controller.GetKey(KeyCode.Joystick10Button11))
        { theKeyCode = KeyCode.Joystick10Button11; }

        if (Controller.GetKey(KeyCode.Joystick10Button12))
        { theKeyCode = KeyCode.Joystick10Button12; }

        if (Controller.GetKey(KeyCode.Joystick10Button13))
        { theKeyCode = KeyCode.Joystick10Button13; }

        if (Controller.GetKey(KeyCode.Joystick10Button14))
        { theKeyCode = KeyCode.Joystick10Button14; }

        if (Controller.GetKey(KeyCode.Joystick10Button15))
        { theKeyCode = KeyCode.Joystick10Button15; }

        if (Controller.GetKey(KeyCode.Joystick10Button16))
        { theKeyCode = KeyCode.Joystick10Button16; }

        if (Controller.GetKey(KeyCode.Joystick10Button17))
        { theKeyCode = KeyCode.Joystick10Button17; }

        if (Controller.GetKey(KeyCode.Joystick10Button18))
        { theKeyCode = KeyCode.Joystick10Button18; }

        if (Controller.GetKey(KeyCode.Joystick10Button19))
        { theKeyCode = KeyCode.Joystick10Button19; }

        // Joystick11 is checked last, so any button held here takes precedence over every button
        // on the earlier joysticks.
        if (Controller.GetKey(KeyCode.Joystick11Button0))
        { theKeyCode = KeyCode.Joystick11Button0; }

        if (Controller.GetKey(KeyCode.Joystick11Button1))
        { theKeyCode = KeyCode.Joystick11Button1; }

        if (Controller.GetKey(KeyCode.Joystick11Button2))
        { theKeyCode = KeyCode.Joystick11Button2; }

        if (Controller.GetKey(KeyCode.Joystick11Button3))
        { theKeyCode = KeyCode.Joystick11Button3; }

        if (Controller.GetKey(KeyCode.Joystick11Button4))
        { theKeyCode = KeyCode.Joystick11Button4; }

        if (Controller.GetKey(KeyCode.Joystick11Button5))
        { theKeyCode = KeyCode.Joystick11Button5; }

        if (Controller.GetKey(KeyCode.Joystick11Button6))
        { theKeyCode = KeyCode.Joystick11Button6; }

        if (Controller.GetKey(KeyCode.Joystick11Button7))
        { theKeyCode = KeyCode.Joystick11Button7; }

        if (Controller.GetKey(KeyCode.Joystick11Button8))
        { theKeyCode = KeyCode.Joystick11Button8; }

        if (Controller.GetKey(KeyCode.Joystick11Button9))
        { theKeyCode = KeyCode.Joystick11Button9; }

        if (Controller.GetKey(KeyCode.Joystick11Button10))
        { theKeyCode = KeyCode.Joystick11Button10; }

        if (Controller.GetKey(KeyCode.Joystick11Button11))
        { theKeyCode = KeyCode.Joystick11Button11; }

        if (Controller.GetKey(KeyCode.Joystick11Button12))
        { theKeyCode = KeyCode.Joystick11Button12; }

        if (Controller.GetKey(KeyCode.Joystick11Button13))
        { theKeyCode = KeyCode.Joystick11Button13; }

        if (Controller.GetKey(KeyCode.Joystick11Button14))
        { theKeyCode = KeyCode.Joystick11Button14; }

        if (Controller.GetKey(KeyCode.Joystick11Button15))
        { theKeyCode = KeyCode.Joystick11Button15; }

        if (Controller.GetKey(KeyCode.Joystick11Button16))
        { theKeyCode = KeyCode.Joystick11Button16; }

        if (Controller.GetKey(KeyCode.Joystick11Button17))
        { theKeyCode = KeyCode.Joystick11Button17; }

        if (Controller.GetKey(KeyCode.Joystick11Button18))
        { theKeyCode = KeyCode.Joystick11Button18; }

        // This is the final check, so whenever Joystick11Button19 is held it is the button
        // reported.
        if (Controller.GetKey(KeyCode.Joystick11Button19))
        { theKeyCode = KeyCode.Joystick11Button19; }

        // If none of the 220 checks matched, theKeyCode is still KeyCode.None and the method logs
        // nothing.
        if (theKeyCode != (KeyCode)0)
        {
            // Both ids come from Controller's conversions of the kept KeyCode. The pad id then
            // indexes GetJoystickNames, so it has to be a valid index there.
            int thePadId = Controller.GetPadIdFromKeyCode(theKeyCode);
            int theButtonId = Controller.GetButtonIdFromKeyCode(theKeyCode);

            // The message joins the text from SaveLoad.KeyCodeToKeyString, the entry at the pad
            // id, both ids and the KeyCode's integer enum value.
            Debug.Log(SaveLoad.KeyCodeToKeyString(theKeyCode) + "/"
                + GetJoystickNames[thePadId] + " padId: " + thePadId +
                " buttonId: " + theButtonId + "keyCode: " + ((int)theKeyCode).ToString());
        }
    }
}
