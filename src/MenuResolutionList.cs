/*
 * Builds a list with one label for each display mode the screen reports. Awake copies
 * Screen.resolutions into allResolutions. Start, which Unity runs after every Awake, turns each
 * copied entry into a Common.Contents row. It then takes the skin, depth, font, colour and fade
 * time from the OptionScript on the same GameObject and hands over to the base Start. OnGUI only
 * sets the skin before the base class draws.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuResolutionList : MenuLabelListWithScrollScript {
	public GUISkin menuSkin = null;
	/// <summary>
	/// Filled in Awake and read by index in Start; its length decides how many rows the list has.
	/// </summary>
	public Resolution[] allResolutions = null;
	void Awake() {
		// viewNum and headIndex are set in Awake, so they already hold these values when Start
		// runs.
		viewNum = 10;
		headIndex = 0;
		// Must run before Start, because Start reads allResolutions.Length and would throw a
		// NullReferenceException on a null array.
		CopyAllResolutions();
	}
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() {
		menuPos = new Vector2(50.0f, -350.0f);
		menuSize = 40;
		menuLength = 350;
		is_shown = false;
		// The capacity is set to allResolutions.Length and the next loop adds exactly Capacity
		// rows, so contents.Count equals the array length and one counter can index both; with no
		// reported modes neither loop runs and the list stays empty.
		contents = new List<Common.Contents>(allResolutions.Length);
		for (int iCnt = 0; iCnt < contents.Capacity; ++iCnt) {
			contents.Add(new Common.Contents());
		}
		for (int iCnt = 0; iCnt < contents.Count; ++iCnt) {
			// Label is the width, "x", the height, a space, the refresh rate and "hz"; a 1920 by
			// 1080 mode at 60 gives "1920x1080 60hz".
			contents[iCnt].name = allResolutions[iCnt].width + "x" + allResolutions[iCnt].height + " " + allResolutions[iCnt].refreshRate + "hz";
		}
		// Styling comes from the OptionScript on the same GameObject; if that component is absent
		// GetComponent returns null and the next line throws.
		OptionScript optionScript = GetComponent<OptionScript>();
		menuSkin = optionScript.menuSkin;
		guiDepthContent = optionScript.guiDepthContent;
		textFont = optionScript.textFont;
		textColor = optionScript.textColor;
		fadeInTime = optionScript.fadeInTime;
		// Called last so the base Start sees the filled rows and the copied styling.
		base.Start();
	}
	/// <summary>
	/// Raises the GU event.
	/// </summary>
	void OnGUI() {
		// The skin is assigned every frame, whether shown or not, before the base class draws.
		GUI.skin = menuSkin;
		if (is_shown) {
		}
		base.OnGUI();
	}
	/// <summary>
	/// Copies each reported mode field by field into a new array that this component keeps.
	/// </summary>
	private void CopyAllResolutions() {
		allResolutions = new Resolution[Screen.resolutions.Length];
		for (int iCnt = 0; iCnt < Screen.resolutions.Length; ++iCnt) {
			// Resolution is a struct, so setting fields through the array element writes into the
			// array slot itself; copying it into a local first would leave the array unchanged.
			allResolutions[iCnt] = new Resolution();
			allResolutions[iCnt].width = Screen.resolutions[iCnt].width;
			allResolutions[iCnt].height = Screen.resolutions[iCnt].height;
			allResolutions[iCnt].refreshRate = Screen.resolutions[iCnt].refreshRate;
		}
		return;
	}
	private void CreateDummyResolutions() {
		allResolutions = new Resolution[29];
		{
			int a = 0;
			allResolutions[a] = new Resolution();
			allResolutions[a].width = 640;
			allResolutions[a].height = 480;
			allResolutions[a].refreshRate = 60;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 640;
			allResolutions[a].height = 480;
			allResolutions[a].refreshRate = 75;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 720;
			allResolutions[a].height = 480;
			allResolutions[a].refreshRate = 29;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 720;
			allResolutions[a].height = 480;
			allResolutions[a].refreshRate = 59;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 720;
			allResolutions[a].height = 480;
			allResolutions[a].refreshRate = 60;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 720;
			allResolutions[a].height = 480;
			allResolutions[a].refreshRate = 75;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 720;
			allResolutions[a].height = 576;
			allResolutions[a].refreshRate = 25;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 720;
			allResolutions[a].height = 576;
			allResolutions[a].refreshRate = 50;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 720;
			allResolutions[a].height = 576;
			allResolutions[a].refreshRate = 60;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 720;
			allResolutions[a].height = 576;
			allResolutions[a].refreshRate = 75;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 800;
			allResolutions[a].height = 600;
			allResolutions[a].refreshRate = 75;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 1024;
			allResolutions[a].height = 768;
			allResolutions[a].refreshRate = 75;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 1152;
			allResolutions[a].height = 864;
			allResolutions[a].refreshRate = 75;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 1280;
			allResolutions[a].height = 720;
			allResolutions[a].refreshRate = 50;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 1280;
			allResolutions[a].height = 720;
			allResolutions[a].refreshRate = 59;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 1280;
			allResolutions[a].height = 720;
			allResolutions[a].refreshRate = 60;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 1280;
			allResolutions[a].height = 768;
			allResolutions[a].refreshRate = 60;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 1280;
			allResolutions[a].height = 800;
			allResolutions[a].refreshRate = 60;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 1360;
			allResolutions[a].height = 768;
			allResolutions[a].refreshRate = 60;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 1366;
			allResolutions[a].height = 768;
			allResolutions[a].refreshRate = 60;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 1280;
			allResolutions[a].height = 960;
			allResolutions[a].refreshRate = 60;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 1280;
			allResolutions[a].height = 1024;
			allResolutions[a].refreshRate = 60;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 1600;
			allResolutions[a].height = 900;
			allResolutions[a].refreshRate = 60;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 1600;
			allResolutions[a].height = 1024;
			allResolutions[a].refreshRate = 60;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 1600;
			allResolutions[a].height = 1200;
			allResolutions[a].refreshRate = 60;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 1920;
			allResolutions[a].height = 1080;
			allResolutions[a].refreshRate = 25;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 1920;
			allResolutions[a].height = 1080;
			allResolutions[a].refreshRate = 29;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 1920;
			allResolutions[a].height = 1080;
			allResolutions[a].refreshRate = 50;
			a++;

			allResolutions[a] = new Resolution();
			allResolutions[a].width = 1920;
			allResolutions[a].height = 1080;
			allResolutions[a].refreshRate = 59;
			a++;
		}
	}
}
