/*
 * Shows a single label with the active key config's pad axis dead zone as a whole-number
 * percentage, redrawn from the current account data on every GUI event.
 */
using System.Collections.Generic;
using UnityEngine;
public class OldMenuPadSliderValueList : MenuLabelListScript
{
	public GUISkin menuSkin;

	private void Start()
	{
		menuPos = new Vector2(-280f, -287f);
		menuSize = 40;
		menuLength = 150;
		is_shown = false;
		contents = new List<Common.Contents>(1);
		for (int i = 0; i < contents.Capacity; i++)
		{
			contents.Add(new Common.Contents());
		}
		OptionScript component = GetComponent<OptionScript>();
		menuSkin = component.menuSkin;
		guiDepthContent = component.guiDepthContent;
		textFont = component.textFont;
		textColor = component.textColor;
		fadeInTime = component.fadeInTime;
		base.Start();
	}

	private void OnGUI()
	{
		int num = 0;
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		// The dead zone is stored as a fraction, so 0.25 becomes "25" followed by the localized
		// percent sign.
		contents[num].name = (keyConfig.padAxisDeadZone * 100f).ToString("F0") + Gettext.VS.Strings.T("%");
		num++;
		GUI.skin = menuSkin;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);
		base.OnGUI();
	}
}
