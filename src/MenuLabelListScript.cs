/*
 * Draws a static, non-interactive list of labels from contents through GUIMenuLabelList, using the
 * configured font, colour, position and alignment while is_shown is set; Show and Hide only toggle
 * that flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuLabelListScript : Common {
	// config
	public float fadeInTime;
	public Font textFont;
	public Color textColor = new Color();
	public Vector2 menuPos = new Vector2();
	public int menuSize = 0;
	public int menuLength = 0;
	public List<Contents> contents;

	// config (public)
	public int guiDepthContent = 2;	//Specify a value explicitly, so that is changed from the early BUTTONS.
	public MenuButtonAlignEnum menuAlign = MenuButtonAlignEnum.Center;
	public bool is_shown = true;

	// を初期化
	protected void Start () {
	}
	
	// をアップデート1
	protected void Update () {
	}

	/// <summary>
	/// Colour and font are written to the current GUI skin each call, so they also affect later
	/// drawing that uses the same skin.
	/// </summary>
	protected void OnGUI() {
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		if (is_shown) {
			GUI.depth = guiDepthContent;
			GUI.skin.label.normal.textColor = textColor;
			GUI.skin.label.font = textFont;
			GUIMenuLabelList(contents, menuAlign, menuPos, menuSize, menuLength);
		}
	}

	public void Show() {
		is_shown = true;
	}

	public void Hide() {
		is_shown = false;
	}
}
