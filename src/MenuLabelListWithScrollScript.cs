/*
 * Draws a non-interactive list of labels inside a scroll view showing viewNum rows, keeping the
 * first visible row in headIndex. Each OnGUI call places the scroll offset from headIndex, lets
 * the user drag it, then snaps it back to a whole row. The list fades in over fadeInTime seconds
 * after the level loads.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuLabelListWithScrollScript : Common {
	// config
	public float fadeInTime;
	public Font textFont;
	public Color textColor = new Color();
	public Vector2 menuPos = new Vector2();
	public int menuSize = 0;
	public int menuLength = 0;
	public List<Contents> contents;
	
	// status
	public int headIndex = 0;

	// config (public)
	public int guiDepthContent = 2;	//Specify a value explicitly, so that is changed from the early BUTTONS.
	public string menuAlign = "Center";
	public bool is_shown = true;
	public int viewNum = 5;
	public Vector2 scrollViewVector = Vector2.zero;

	// を初期化
	protected void Start () {
	}
	
	// をアップデート1
	protected void Update () {
	}

	protected void OnGUI() {
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		if (is_shown) {
			float baseScale = Screen.height / 1080f;
			GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);
			GUI.depth = guiDepthContent;
			GUI.skin.label.normal.textColor = textColor;
			GUI.skin.label.font = textFont;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.skin.verticalScrollbar.fixedWidth = 24 * baseScale;
			GUI.skin.verticalScrollbarThumb.fixedWidth = 24 * baseScale;
			// An empty list draws nothing, which also keeps the divisions by contents.Count below
			// away from zero rows.
			if (contents.Count > 0) {
				scrollViewVector.y = (menuSize * 1.4f) * contents.Count * baseScale * Mathf.Clamp((float)headIndex / (float)contents.Count, 0f, 1f);
				scrollViewVector = GUI.BeginScrollView(RectCenter(menuPos.x, menuPos.y, menuLength + 24, (int)((menuSize * 1.4f)) * viewNum), scrollViewVector, new Rect(0, 0, menuLength * baseScale, (menuSize * 1.4f) * contents.Count * baseScale));
				
				// A dragged offset becomes a row index and is snapped: with ten rows of 70, y =
				// 100 gives 100 / 700 * 10 = 1.43, so headIndex 1 and y 70.
				float set_value = scrollViewVector.y / ((menuSize * 1.4f) * contents.Count * baseScale);
				headIndex = (int)Mathf.Round((set_value * contents.Count));
				scrollViewVector.y = (menuSize * 1.4f) * contents.Count * baseScale * Mathf.Clamp((float)headIndex / (float)contents.Count, 0f, 1f);
				
				// Labels are placed at the origin since positions inside the scroll view are
				// relative to its content.
				GUIMenuLabelList(contents, MenuButtonAlignEnum.Left, Vector2.zero, menuSize, menuLength);
				GUI.EndScrollView();
			}
		}
	}

	public void Show() {
		is_shown = true;
	}

	public void Hide() {
		is_shown = false;
	}
}
