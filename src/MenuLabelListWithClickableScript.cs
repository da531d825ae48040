/*
 * Provides a variant of the button list that reacts only to the mouse: its Update drops the base
 * class's keyboard latching, and its OnGUI handles clicks and hover but no key navigation. It
 * copies menuPos, menuSize and menuLength into the inherited button fields on each call and fades
 * the list in over fadeInTime seconds after the level loads.
 */
using UnityEngine;

public class MenuLabelListWithClickableScript : MenuButtonListScript {
	// config
	public Font textFont;
	public Color textColor = new Color();
	public Vector2 menuPos = new Vector2();
	public int menuSize = 0;
	public int menuLength = 0;
	public string menuAlign = "Center";

	// をアップデート1
	protected void Update () {
		// Only mouse tracking and the keyWait countdown are kept; confirm and cancel keys are not
		// latched here.
		if (is_shown) {
			mousePosition = Input.mousePosition;
			if (((mousePosition)-prevMousePosition).magnitude > 1f) {
				isMouseMoved = true;
			} else {
				isMouseMoved = false;;
			}
			prevMousePosition = mousePosition;
		}
		keyWait = Mathf.Clamp01(keyWait-keyWaitDeltaTime);

	}

	protected void OnGUI() {
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.button.alignment = TextAnchor.MiddleCenter;
		if (is_shown) {
			// Overwrites the inherited layout fields on every call, so values set on them directly
			// have no effect while shown.
			buttonPos = menuPos;
			buttonSize = menuSize;
			buttonLength = menuLength;
			
			// Alpha is 1 - (fadeInTime - t) / fadeInTime, clamped to 0..1: with fadeInTime 2, t =
			// 0.5 gives alpha 0.25, and from t = 2 on the list is fully opaque.
			GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);
			GUI.depth = guiDepthContent;
			GUI.skin.label.normal.textColor = textColor;
			GUI.skin.label.font = textFont;
			GUI.skin.label.normal.textColor = textColor;				
			GUI.skin.button.normal.textColor = textColor;
			GUI.skin.button.hover.textColor = textColor;
			GUI.skin.button.active.textColor = textColor;
			GUI.skin.button.focused.textColor = textColor;
			GUI.skin.label.font = textFont;
			GUI.skin.button.font = textFont;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			if (is_activated) {
				selectedIndex = GUIMenuButtonListNew(contents, focusIndex, buttonAlign, buttonPos, buttonSize, buttonLength, true, false);
			} else {
				selectedIndex = GUIMenuButtonListNew(contents, focusIndex, buttonAlign, buttonPos, buttonSize, buttonLength, true, false);
			}
			if (Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonUp(1)) {
				selectedIndex = -1;
			}

			// A click focuses and runs the entry at once.
			if (selectedIndex >= 0 && selectedIndex < contents.Count) {
				keyWait = keyWaitDefaultTime;
				int prevFocusIndex = selectedIndex;
				focusIndex = selectedIndex;
				selectedIndex = -1;
				contents[prevFocusIndex].execute_method();
			}

			if (menuButtonMouseHoverIndex >= 0 && menuButtonMouseHoverIndex != focusIndex && isMouseMoved && is_activated) {
				focusIndex = menuButtonMouseHoverIndex;
				isMouseMoved = false;
				mousePosition = Input.mousePosition;
				prevMousePosition = mousePosition;
			}
		}
	}
}
