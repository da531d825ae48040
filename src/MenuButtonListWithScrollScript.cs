/*
 * Offers the same button menu as the non-scrolling list, but inside a GUI scroll view showing
 * viewNum rows that start at row headIndex. Update latches confirm and cancel presses and counts
 * keyWait down. OnGUI sets the scroll offset from headIndex, draws the rows, turns a dragged
 * scrollbar back into a whole-row headIndex, then handles keys and clicks. Whenever focus moves,
 * headIndex is adjusted so the focused row stays in the window, and actions on a focused row
 * scrolled out of view first scroll rather than run. Rows are buttonSize * 1.4 tall, scaled by
 * Screen.height / 1080.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuButtonListWithScrollScript : Common {
	// config
	public float fadeInTime;
	public Vector2 buttonPos = new Vector2();
	public int buttonSize = 0;
	public int buttonLength = 0;
	public List<Contents> contents;

	// status
	protected bool is_waiting = false;
	protected bool tempInputOK = false;
	protected bool tempInputCancel = false;
	/// <summary>
	/// Index of the first visible row; rows headIndex to headIndex + viewNum - 1 are in view.
	/// </summary>
	public int headIndex = 0;

	private RefreshTime refreshTime = null;

	// config (public)
	public int guiDepthContent = 2;	//Specify a value explicitly, so that is changed from the early BUTTONS.
	public MenuButtonAlignEnum buttonAlign = MenuButtonAlignEnum.Center;
	public int initFocusIndex = -1;
	/// <summary>
	/// Scrolls so the new focus is visible, but only when the list is longer than the window: with
	/// ten entries, viewNum 5 and headIndex 0, focus 7 gives headIndex 3, showing rows 3 to 7.
	/// </summary>
	public void set_initFocusIndex(int value) {
		initFocusIndex = value;
		focusIndex = value;
		if (contents.Count > viewNum && focusIndex < headIndex) {
			headIndex = focusIndex;
		}
		else if (contents.Count > viewNum && focusIndex >= headIndex + viewNum) {
			headIndex = focusIndex - viewNum + 1;
		}
	}

	// status (public)
	public int focusIndex = -1;
	public int selectedIndex = -1;
	public System.Action exitMethod = null;
	public System.Action escapeMethod = null;
	public System.Action[] executeMethodList = null;	//For executing the original method and for the innovation of Activate and Deactivate.
	public bool is_activated = true;
	public bool is_shown = true;
	protected bool isMouseMoved = false;
	public float keyWait = 0.1f;
	/// <summary>
	/// Number of rows the scroll view shows at once.
	/// </summary>
	public int viewNum = 5;
	public Vector2 scrollViewVector = Vector2.zero;
	/// <summary>
	/// No-op until initExecuteMethodList replaces it; Activate and Deactivate call it to write the
	/// snapshot back into contents.
	/// </summary>
	protected System.Action SettingALLExecuteMethod = NullMethod;
	public bool updateExplanation = true;
	public MenuButtonAlignEnum scrollViewPosMode = MenuButtonAlignEnum.Center;
	/// <summary>
	/// Copies each entry's execute_method into executeMethodList so setAllExecuteMethod can restore
	/// them; setExecuteMethod indexes that array, so entries added after the copy have no slot.
	/// </summary>
	protected void initExecuteMethodList() {
		if (contents.Count > 0) {
			executeMethodList = new System.Action[contents.Count];
			for(int i = 0; i < contents.Count; ++i) {
				executeMethodList[i] = contents[i].execute_method;
			}
		}
		SettingALLExecuteMethod = setAllExecuteMethod;
	}

	public void setAllExecuteMethod() {
		for(int i = 0; i < contents.Count; ++i) {
			setExecuteMethod(i);
		}
	}

	public void setExecuteMethod(int i) {
		contents[i].execute_method = executeMethodList[i];
	}

	protected Vector3 prevMousePosition = Vector3.zero;
	protected Vector3 mousePosition = Vector3.zero;
						
	protected void Start () {
		refreshTime = this.GetComponent<RefreshTime>();
		if (refreshTime == null) {
			refreshTime = this.gameObject.AddComponent<RefreshTime>();
		}
	}
	
	/// <summary>
	/// Latches input into flags for OnGUI, enables hover focus after a mouse move of over one
	/// pixel, and counts keyWait down by RefreshTime's frame time, clamped to 0..1.
	/// </summary>
	protected void Update () {
		if (is_activated) {
			if (Controller.MenuSelectKeyDown() || Controller.MissileKeyDown()) {
				tempInputOK = true;
			}
			if (Controller.MenuCancelKeyDown() || Controller.GunKeyDown() || Input.GetMouseButtonDown(1)) {
				tempInputCancel = true;
			}
		}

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
		GUI.skin.button.alignment = TextAnchor.MiddleLeft;
		// Null or empty contents logs an error and draws nothing, even when the list is hidden.
		if (contents == null) {
			Debug.LogError("Contents is null");
			return;
		}
		if (contents.Count <= 0) {
			Debug.LogError("contents.Count: No Content.");
			return;
		}

		if (!is_shown) {
			return;
		}
		GUI.depth = guiDepthContent;

		float baseScale = Screen.height / 1080f;
		GUI.skin.verticalScrollbar.fixedWidth = 24 * baseScale;
		GUI.skin.verticalScrollbarThumb.fixedWidth = 24 * baseScale;
		// The offset is derived from headIndex on every call: rowHeight * Count * headIndex /
		// Count, which is headIndex rows down. With buttonSize 50 at 1080 pixels high, a row is 70
		// and headIndex 3 gives y = 210. A drag from the previous call is therefore replaced while
		// the list is inactive.
		scrollViewVector.y = (buttonSize * 1.4f) * contents.Count * baseScale * Mathf.Clamp((float)headIndex / (float)contents.Count, 0f, 1f);
		// Exactly one of these branches opens the view that EndScrollView closes below, so
		// scrollViewPosMode has to be Center, Left or Right. The viewport is viewNum rows tall and
		// 40 wider than the buttons, leaving room for the scrollbar.
		if (scrollViewPosMode == MenuButtonAlignEnum.Center) {
			scrollViewVector = GUI.BeginScrollView(RectCenter(buttonPos.x, buttonPos.y, buttonLength + 40, (int)((buttonSize * 1.4f)) * viewNum), scrollViewVector, new Rect(0, 0, buttonLength * baseScale, (buttonSize * 1.4f) * contents.Count * baseScale));
		}
		if (scrollViewPosMode == MenuButtonAlignEnum.Left) {
			scrollViewVector = GUI.BeginScrollView(RectLeftUp(buttonPos.x, buttonPos.y, buttonLength + 40, (int)((buttonSize * 1.4f)) * viewNum), scrollViewVector, new Rect(0, 0, buttonLength * baseScale, (buttonSize * 1.4f) * contents.Count * baseScale));
		}
		if (scrollViewPosMode == MenuButtonAlignEnum.Right) {
			scrollViewVector = GUI.BeginScrollView(RectRightUp(buttonPos.x, buttonPos.y, buttonLength + 40, (int)((buttonSize * 1.4f)) * viewNum), scrollViewVector, new Rect(0, 0, buttonLength * baseScale, (buttonSize * 1.4f) * contents.Count * baseScale));
		}
		if (is_activated) {
			// Buttons are placed at the origin because positions inside the scroll view are
			// relative to its content area.
			selectedIndex = GUIMenuButtonListNew(contents, focusIndex, buttonAlign, Vector2.zero, buttonSize, buttonLength, true, false);
		} else {
			selectedIndex = GUIMenuButtonListNew(contents, focusIndex, buttonAlign, Vector2.zero, buttonSize, buttonLength, true, false);
		}
		if (Input.GetMouseButton(1) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonUp(1)) {
			selectedIndex = -1;
		}

		GUI.EndScrollView();
		if (is_activated) {
			// Turns the offset left by a scrollbar drag back into a row and snaps to it: with ten
			// rows of 70, y = 230 gives 230 / 700 * 10 = 3.29, rounded to headIndex 3, and y goes
			// back to 210.
			float set_value = scrollViewVector.y / ((buttonSize * 1.4f) * contents.Count * baseScale);
			headIndex = (int)Mathf.Round((set_value * contents.Count));
			scrollViewVector.y = (buttonSize * 1.4f) * contents.Count * baseScale * Mathf.Clamp((float)headIndex / (float)contents.Count, 0f, 1f);
		}
		if (selectedIndex < 0 && keyWait <= 0f) {
			// Control by Keyboard
			if (is_activated) {
				// Explanation is here
				if (Controller.MenuDownKey()) {
					SystemManager.PlaySelectSE();
					// If focus has drifted out of view, the first press only scrolls it back into
					// view and the focus does not move; with no focus (-1) it goes to the first entry.
					if (contents.Count > viewNum && focusIndex >= 0 && focusIndex < headIndex) {
						headIndex = focusIndex;
					} else if (contents.Count > viewNum && focusIndex >= headIndex + viewNum) {
						headIndex = focusIndex - viewNum + 1;
					} else {
						++focusIndex;
					}
					// Past the last entry, focus wraps to 0 and the view returns to the top.
					if (focusIndex > contents.Count - 1) {
						focusIndex = 0;
						if (contents.Count > viewNum) {
							headIndex = 0;
						}
					}
					// Keeps the moved focus inside the window: with eight entries and viewNum 5,
					// focus moving from 4 to 5 while headIndex is 0 gives headIndex 1.
					if (contents.Count > viewNum && focusIndex < headIndex) {
						headIndex = focusIndex;
					} else if (contents.Count > viewNum && focusIndex >= headIndex + viewNum) {
						headIndex = focusIndex - viewNum + 1;
					}
					contents_explanation = contents[focusIndex].explanation;
					keyWait = keyWaitDefaultTime;
				} else if (Controller.MenuUpKey()) {
					SystemManager.PlaySelectSE();
					// Mirrors the Down case: a focus outside the window is first scrolled into
					// view without moving.
					if (contents.Count > viewNum && focusIndex < headIndex) {
						headIndex = focusIndex;
					} else if (contents.Count > viewNum && focusIndex >= headIndex + viewNum) {
						headIndex = focusIndex - viewNum + 1;
					} else {
						--focusIndex;
					}
					// Wrapping up from the first entry goes to the last and scrolls to the bottom:
					// with eight entries and viewNum 5 this gives focus 7 and headIndex 3.
					if (focusIndex < 0) {
						focusIndex = contents.Count - 1;
						if (contents.Count > viewNum) {
							headIndex = contents.Count - viewNum;
						}
					}
					if (contents.Count > viewNum && focusIndex < headIndex) {
						headIndex = focusIndex;
					} else if (contents.Count > viewNum && focusIndex >= headIndex + viewNum) {
						headIndex = focusIndex - viewNum + 1;
					}
					contents_explanation = contents[focusIndex].explanation;
					keyWait = keyWaitDefaultTime;
				}

				// exitMethod must be set before cancel is pressed while active.
				if (tempInputCancel) {
					tempInputCancel = false;
					keyWait = keyWaitDefaultTime;
					exitMethod();
				}

				if (focusIndex >= 0 && focusIndex < contents.Count) {
					int prevFocusIndex = focusIndex;
					if (tempInputOK) {
						tempInputOK = false;
						keyWait = keyWaitDefaultTime;
						// Confirm runs the entry only if its row is visible. A focus below the
						// window scrolls down instead, e.g. focus 7 with headIndex 0 and viewNum 5
						// gives headIndex 3; a focus above the window is left as is. In both cases
						// the press is consumed.
						if (focusIndex >= headIndex && focusIndex < headIndex + viewNum) {
							contents[prevFocusIndex].execute_method();
						}
						else if (contents.Count > viewNum && focusIndex > headIndex) {
							headIndex = focusIndex - viewNum + 1;
						}
						else if (contents.Count >= viewNum && focusIndex > headIndex) {
							headIndex = focusIndex;
						}
					} else {
						// With no confirm pending, focus_method and the Escape check run on every
						// such OnGUI call.
						contents_explanation = contents[focusIndex].explanation;
						contents[prevFocusIndex].focus_method();
						EscapeMethod();
					}
				} else {
					tempInputOK = false;
				}
			}
			// Retries a deferred activation each time keyWait runs out; Activate defers again
			// while a configured key or mouse button is still held.
			if (is_waiting) {
				Activate();
				keyWait = keyWaitForWaitingTime;
			}
		} else if (selectedIndex >= 0 && selectedIndex < contents.Count) {
			// A click focuses and runs the entry immediately, without waiting for keyWait.
			keyWait = keyWaitDefaultTime;
			int prevFocusIndex = selectedIndex;
			focusIndex = selectedIndex;
			selectedIndex = -1;
			contents[prevFocusIndex].execute_method();
		}
		// Hover takes focus only after real mouse movement; clearing isMouseMoved and resetting
		// the baseline stops repeats within the same frame.
		if (menuButtonMouseHoverIndex >= 0 && menuButtonMouseHoverIndex != focusIndex && isMouseMoved && is_activated) {
			focusIndex = menuButtonMouseHoverIndex;
			isMouseMoved = false;
			mousePosition = Input.mousePosition;
			prevMousePosition = mousePosition;
		}
	}

	//For any keys only use this method like inn the OPTION menu 
	//If you want to use any keys for special scripts (e,g shooting missile, controlling subject, etc), Use Activate() method.
	public void ActivateWithWait() {
		// Disables input now and leaves it to OnGUI to call Activate once keyWait expires.
		is_waiting = true;
		is_activated = false;
		keyWait = keyWaitDefaultTime;
	}

	//Usually Prohibits using any keys just activates again 
	public void Activate() {
		// A key or button still held while inactive postpones activation so that press does not
		// reach this list.
		if (!is_activated) {
			if (InputConfiguredKey() || InputConfiguredMouseButton()) {
				ActivateWithWait();
				return;
			}
		}
		SettingALLExecuteMethod();
		is_waiting = false;
		is_activated = true;

		if (contents != null && contents.Count > 0) {
			if (focusIndex >= 0 && focusIndex < contents.Count) {
				Common.contents_explanation = contents[focusIndex].explanation;
			}
		}
		keyWait = keyWaitDefaultTime;
	}

	public void Deactivate() {
		SettingALLExecuteMethod();
		is_waiting = false;
		is_activated = false;
		keyWait = keyWaitDefaultTime;
	}

	public void Show() {
		is_shown = true;
		keyWait = keyWaitDefaultTime;
		// Resets the mouse baseline so the jump while hidden is not read as movement.
		mousePosition = Input.mousePosition;
		prevMousePosition = mousePosition;
		isMouseMoved = false;
	}

	public void Hide() {
		is_shown = false;
		keyWait = keyWaitDefaultTime;
		// Clears the shared explanation so a hidden list leaves no text behind.
		contents_explanation = string.Empty;
	}

	protected void BackMethod() {
		if (is_activated) {
			if (Controller.MenuLeftKey()) {
				keyWait = keyWaitDefaultTime;
				// Left exits only when the focused row is visible. Otherwise, with a list longer
				// than viewNum, a focus above the window sets headIndex to it, and a focus more
				// than viewNum rows past headIndex sets headIndex to focusIndex - viewNum + 1.
				if (focusIndex >= headIndex && focusIndex < headIndex + viewNum) {						
					exitMethod();
				} else if (contents.Count > viewNum) {
					if (focusIndex < headIndex) {
						headIndex = focusIndex;
					} else if (focusIndex > headIndex + viewNum) {
						headIndex = focusIndex - viewNum + 1;
					}
				}
			}
		}
	}

	protected void EscapeMethod() {
		if (is_activated) {
			if (Controller.GetKeyUp(KeyCode.Escape)) {
				keyWait = keyWaitDefaultTime;
				// Uses the same visibility guard as BackMethod, with escapeMethod as the action.
				if (focusIndex >= headIndex && focusIndex < headIndex + viewNum) {
					escapeMethod();
				} else if (contents.Count > viewNum) {
					if (focusIndex < headIndex) {
						headIndex = focusIndex;
					} else if (focusIndex > headIndex + viewNum) {
						headIndex = focusIndex - viewNum + 1;
					}
				}
			}
		}
	}

	protected void ForwardMethod() {
		if (is_activated) {
			if (Controller.MenuRightKey()) {
				keyWait = keyWaitDefaultTime;
				// Uses the same guard again; only a visible focused entry's execute_method runs.
				if (focusIndex >= headIndex && focusIndex < headIndex + viewNum) {						
					contents[focusIndex].execute_method();
				} else if (contents.Count > viewNum) {
					if (focusIndex < headIndex) {
						headIndex = focusIndex;
					} else if (focusIndex > headIndex + viewNum) {
						headIndex = focusIndex - viewNum + 1;
					}
				}
			}
		}
	}
	/// <summary>
	/// RefreshTime's frame time, used by Update; needs Start to have assigned refreshTime.
	/// </summary>
	public float keyWaitDeltaTime {
		get {
			float __value = 0f;
			__value = refreshTime.deltaTime;
			return __value;
		}
	}
}
