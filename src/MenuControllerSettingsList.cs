/*
 * Draws a two-row list beside MenuControllerSettings showing the current input device and
 * configuration number, mirroring that menu's first two entries. Each OnGUI pulls tooltips,
 * explanations, actions and focus from MenuControllerSettings, and pushes focus back when a
 * hovered row takes it.
 */
using System;
using UnityEngine;
using static Common;

public class MenuControllerSettingsList : MenuLabelListWithClickableScript {
	public GUISkin menuSkin; // GUI skin.
	public OptionScript optionScript;
	/// <summary>
	/// usingConfig is zero-based, so 0 gives #1 and 2 gives #3.
	/// </summary>
	public string ConfigurationNumber() {
		int num = MyAccount.usingConfig + 1;
		return "#" + num.ToString();
	}
	

	private void Start () {
		//--------------- MenuBottonList Start.
		//---  MainSetting.
		menuPos = new Vector2 (-70f, -350f);
		menuSize = 40;
		menuLength = 350;
		is_shown = false;
		is_activated = false;
		//---  Contents List.
		contents = new System.Collections.Generic.List<Contents> (2);
		// Capacity is exactly 2 from the constructor, so this adds two empty rows for OnGUI to
		// fill.
		for (int i = 0; i < contents.Capacity; i++) {
			contents.Add (new Contents());
		}
		//---  Copy from OptionScript.
		OptionScript optionScript = GetComponent<OptionScript>();
		menuSkin = optionScript.menuSkin;
		guiDepthContent = optionScript.guiDepthContent;
		textFont = optionScript.textFont;
		textColor = optionScript.textColor;
		fadeInTime = optionScript.fadeInTime;

		//---  MenuBottonList Start.
		base.Start ();
	}
	public void CallOnGUI () {
		OnGUI ();
	}
	private void OnGUI () {
		int i = 0;
		MenuControllerSettings menuControllerSettings = GetComponent<MenuControllerSettings>();
		if (contents.Count <= menuControllerSettings.contents.Count) {
			for (i = 0; i < contents.Count; i++) {
				contents [i].toolTip = "List_"+menuControllerSettings.contents [i].toolTip;
				contents[i].explanation = menuControllerSettings.contents[i].explanation;
				contents[i].execute_method = menuControllerSettings.contents[i].execute_method;
			}
		}
		focusIndex = menuControllerSettings.focusIndex;
		// Settings rows 2 and up have no counterpart here, so focus on them becomes -1 in this
		// list.
		if (focusIndex >= contents.Count) {
			focusIndex = -1;
		}
		i = 0;
		if (MyAccount.useJoyPad) {
			contents [i].name = Gettext.VS.Strings.T("ジョイパッド併用");
		} else {
			contents [i].name = Gettext.VS.Strings.T("キーボードのみ");
		}
		i++;
		contents [i].name = ConfigurationNumber();
		i++;
		
		GUI.skin = menuSkin;
		//---  MenuBottonList OnGUI.
		base.OnGUI ();
		// Hovering a non-focused row moves focus there only while the settings menu is active and
		// reports mouse movement, then the mouse-tracking state is reset.
		if (menuButtonMouseHoverIndex >= 0 && menuButtonMouseHoverIndex != focusIndex) {
			if (menuControllerSettings.isMouseMoved && menuControllerSettings.is_activated) {
				focusIndex = menuButtonMouseHoverIndex;
				isMouseMoved = false;
				mousePosition = Input.mousePosition;
				prevMousePosition = mousePosition;
			}
		}
		// -1 is never written back, so focus on the key-configuration rows survives.
		if (focusIndex != menuControllerSettings.focusIndex) {
			if (focusIndex >= 0) {
				menuControllerSettings.focusIndex = focusIndex;
			}
		}
	}
}
