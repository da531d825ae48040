/*
 * Runs a vertical menu of buttons built from contents, driven by keyboard, controller keys and
 * mouse. Update latches confirm and cancel presses into flags and counts keyWait down. OnGUI,
 * which Unity calls after Update and possibly several times a frame, draws the buttons, moves
 * focusIndex, consumes the flags and calls each entry's execute_method or focus_method and the
 * exitMethod or escapeMethod callbacks. keyWait is the shared debounce: most actions reset it, and
 * keyboard handling waits until it reaches zero. Activate, Deactivate, Show and Hide switch
 * whether input is accepted and whether anything is drawn.
 */
using System.Collections.Generic;
using UnityEngine;


public class MenuButtonListScript : Common {
	public RefreshTime refreshTime = null;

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

	// config (public)
	public int guiDepthContent = 2;	//Specify a value explicitly, so that is changed from the early BUTTON.
	public MenuButtonAlignEnum buttonAlign = MenuButtonAlignEnum.Center;
	public int initFocusIndex = -1;
	/// <summary>
	/// Sets both the remembered starting focus and the live focus, so the entry is highlighted from
	/// the next OnGUI call.
	/// </summary>
	public void set_initFocusIndex(int value) {
		initFocusIndex = value;
		focusIndex = value;
	}

	// status (public)
	public int focusIndex = -1;
	public int selectedIndex = -1;
	public System.Action exitMethod = null;
	public System.Action escapeMethod = null;
	public System.Action[] executeMethodList = null;	//For executing the original method and for the innovation of Activate and Deactivate.
	public bool is_activated = true;
	public bool is_shown = true;
	public bool isMouseMoved = false;
	public float keyWait = 0.1f;

	protected System.Action SettingALLExecuteMethod = NullMethod;

	/// <summary>
	/// Snapshots each entry's current execute_method and arms SettingALLExecuteMethod, which stays
	/// a no-op until this runs; afterwards every Activate and Deactivate writes the snapshot back,
	/// so handlers swapped into contents are restored. With an empty list no snapshot is taken, but
	/// the callback is still armed.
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
		for(i = 0; i < contents.Count; ++i) {
			contents[i].execute_method = executeMethodList[i];
		}
	}

	protected Vector3 prevMousePosition = Vector3.zero;
	protected Vector3 mousePosition = Vector3.zero;

	/// <summary>
	/// Reuses a RefreshTime already on the object or adds one; keyWaitDeltaTime and timeSinceLoad
	/// read it, so they need Start to have run.
	/// </summary>
	protected void Start () {
		refreshTime = this.GetComponent<RefreshTime>();
		if (refreshTime == null) {
			refreshTime = this.gameObject.AddComponent<RefreshTime>();
		}
	}
	
	/// <summary>
	/// Presses are latched here rather than read in OnGUI and stay set until OnGUI consumes them. A
	/// mouse move of more than one pixel since the previous frame sets isMouseMoved, which lets
	/// hovering take focus. keyWait is clamped to 0..1, so a wait above one second is cut to one.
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
		if (is_shown) {
			GUI.depth = guiDepthContent;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			if (is_activated) {
				selectedIndex = GUIMenuButtonListNew(contents, focusIndex, buttonAlign, buttonPos, buttonSize, buttonLength, true, false);
			} else {
				selectedIndex = GUIMenuButtonListNew(contents, focusIndex, buttonAlign, buttonPos, buttonSize, buttonLength, true, false);
			}
			// A right-click during this call discards any button click; while active, Update has
			// already latched it as a cancel.
			if (Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonUp(1)) {
				selectedIndex = -1;
			}

			// Keyboard handling runs only when no button was clicked and the debounce has expired.
			if (selectedIndex < 0 && keyWait <= 0f) {
				// Control by Keyboard
				if (is_activated) {
					// Explanation is here
					if (Controller.MenuDownKey()) {
						SystemManager.PlaySelectSE();
						// Focus wraps: with four entries, Down from 3 gives 4, which wraps to 0;
						// from -1 it goes to 0.
						++focusIndex;
						if (focusIndex > contents.Count - 1) {
							focusIndex = 0;
						}
						contents_explanation = contents[focusIndex].explanation;
						keyWait = keyWaitDefaultTime;
					} else if (Controller.MenuUpKey()) {
						SystemManager.PlaySelectSE();
						// Up from 0 gives -1, which wraps to the last entry, contents.Count - 1.
						--focusIndex;
						if (focusIndex < 0) {
							focusIndex = contents.Count - 1;
						}
						contents_explanation = contents[focusIndex].explanation;
						keyWait = keyWaitDefaultTime;
					}

					if (tempInputCancel) {
						tempInputCancel = false;
						keyWait = keyWaitDefaultTime;
						// exitMethod has to be set before cancel can be pressed while active.
						exitMethod();
					}

					// With focusIndex at -1 (nothing focused) neither activation nor the focus
					// callback runs, and a confirm press is dropped.
					if (focusIndex >= 0 && focusIndex < contents.Count) {
						int prevFocusIndex = focusIndex;
						if (tempInputOK) {
							tempInputOK = false;
							keyWait = keyWaitDefaultTime;
							contents[prevFocusIndex].execute_method();
						} else {
							// While no confirm is pending, the focused entry's focus_method and
							// the Escape check run on every such OnGUI call, not only when focus
							// changes.
							contents_explanation = contents[focusIndex].explanation;
							contents[prevFocusIndex].focus_method();
							EscapeMethod();
						}
					} else {
						tempInputOK = false;
					}
				}
				// A deferred activation from ActivateWithWait is retried each time keyWait runs
				// out; Activate defers again while a configured key or mouse button is still held.
				if (is_waiting) {
					Activate();
					keyWait = keyWaitForWaitingTime;
				}
			} else if (selectedIndex >= 0 && selectedIndex < contents.Count) {
				// A mouse click moves focus to the clicked entry and runs it at once, without
				// waiting for keyWait.
				keyWait = keyWaitDefaultTime;
				int prevFocusIndex = selectedIndex;
				focusIndex = selectedIndex;
				selectedIndex = -1;
				contents[prevFocusIndex].execute_method();
			}
			// Hover takes focus only after the mouse really moved, so a still cursor does not
			// override keyboard focus; clearing isMouseMoved and the baseline keeps later OnGUI
			// calls this frame from repeating it.
			if (menuButtonMouseHoverIndex >= 0 && menuButtonMouseHoverIndex != focusIndex && isMouseMoved && is_activated) {
				focusIndex = menuButtonMouseHoverIndex;
				isMouseMoved = false;
				mousePosition = Input.mousePosition;
				prevMousePosition = mousePosition;
			}
		}
	}

	//For any keys only use this method like inn the OPTION menu 
	//If you want to use any keys for special scripts (e,g shooting missile, controlling subject, etc), Use Activate() method.
	public void ActivateWithWait() {
		// Turns input off now and leaves it to OnGUI to call Activate once keyWait expires.
		is_waiting = true;
		is_activated = false;
		keyWait = keyWaitDefaultTime;
	}

	//Usually Prohibits using any keys just activates again 
	public void Activate() {
		// If a configured key or button is held while inactive, activation is postponed so that
		// press does not act on this menu straight away.
		if (!is_activated) {
			if (InputConfiguredKey() || InputConfiguredMouseButton()) {
				ActivateWithWait();
				return;
			}
		}
		// Writes the execute_method snapshot back into contents, if initExecuteMethodList has run.
		SettingALLExecuteMethod();
		is_waiting = false;
		is_activated = true;

		if (contents != null && contents.Count > 0) {
			if (focusIndex >= 0 && focusIndex < contents.Count) {
				// Publishes the focused entry's explanation to the shared text; a focus of -1
				// leaves it unchanged.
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
		// Resets the mouse baseline so the cursor's jump while hidden is not read as movement that
		// steals focus.
		mousePosition = Input.mousePosition;
		prevMousePosition = mousePosition;
		isMouseMoved = false;
	}

	public void Hide() {
		is_shown = false;
		keyWait = keyWaitDefaultTime;
		// Clears the shared explanation so a hidden menu leaves no text behind.
		contents_explanation = string.Empty;
	}

	protected void BackMethod() {
		if (is_activated) {
			if (Controller.MenuLeftKey()) {
				keyWait = keyWaitDefaultTime;
				exitMethod();
			}
		}
	}

	protected void EscapeMethod() {
		if (is_activated) {
			if (Controller.GetKeyUp(KeyCode.Escape)) {
				keyWait = keyWaitDefaultTime;
				escapeMethod();
			}
		}
	}

	/// <summary>
	/// Needs focusIndex to be a valid index, since the focused entry is run directly.
	/// </summary>
	protected void ForwardMethod() {
		if (is_activated) {
			if (Controller.MenuRightKey()) {
				keyWait = keyWaitDefaultTime;
				int prevFocusIndex = focusIndex;
				contents[prevFocusIndex].execute_method();
			}
		}
	}
	/// <summary>
	/// Frame time from RefreshTime, subtracted from keyWait each Update.
	/// </summary>
	public float keyWaitDeltaTime {
		get {
			float __value = 0f;
			__value = refreshTime.deltaTime;
			return __value;
		}
	}
	public float timeSinceLoad {
		get {
			float __value = 0f;
			__value = refreshTime.timeSinceLoad;
			return __value;
		}
	}
}
