/*
 * Draws the arcade HUD. It shows the current wave as waveCount plus one, read from the mission
 * script on the same object, and draws a warning texture while warningMessageTime is positive.
 * ShowWarningMessage sets that time and counts it down, so the texture appears only during the
 * countdown.
 */
using Gettext.VS;
using UnityEngine;
using System.Collections;


public class ArcadeUI : Common
{
    	private ArcadeScriptBase script;

    	public Font textFont;

    	public GUISkin menuSkin;

    	public Texture warningMessage;

    	private float warningMessageTime;

    	private void Awake()
    	{
        		script = GetComponent<ArcadeScriptBase>();
        		if (menuSkin == null) {
            			menuSkin = (Resources.Load("System/HUDSystem/Message") as GUISkin);
        		}
    	}

    	private void OnGUI()
    	{
        		// Nothing is drawn when the player's HUD mode is Non.
        		if (Common.MyAccount.hudMode != SaveData.Account.HUDMode.Non) {
            			GUI.skin = menuSkin;
            			GUI.color = Color.white;
            			GUI.skin.label.normal.textColor = Common.HUDColor;
            			GUI.skin.label.font = textFont;
            			GUI.skin.label.fontSize = (int)(50f * (float)Screen.height / 1080f);
            			GUI.skin.label.alignment = TextAnchor.MiddleRight;
            			GUI.Label(Common.RectRightUp(300f, 50f, 280f, 60f), "WAVE " + (script.waveCount + 1));
            			if (warningMessageTime > 0f) {
                				GUI.DrawTexture(Common.RectCenter(-200f, -250f, 400f, 80f), warningMessage);
            			}
        		}
    	}

    	public IEnumerator ShowWarningMessage(float t)
    	{
        		warningMessageTime = t;
        		while (warningMessageTime > 0f) {
            			// Counts down by deltaTime once per fixed step; for 2.6 s at a 0.02 s
            			// step, the warning stays for about 130 steps.
            			warningMessageTime -= Time.deltaTime;
            			yield return new WaitForFixedUpdate();
        		}
        		warningMessageTime = 0f;
    	}
}
