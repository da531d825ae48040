/*
 * Shows the three volumes as whole percentages, reading Common.MyAccount on every OnGUI call so
 * the numbers follow slider and key changes at once.
 */
using UnityEngine;

public class MenuAudioSettingsList : MenuLabelListScript
{
	public GUISkin menuSkin;

	void Start()
	{
		menuPos = new Vector2(-420.0f, -350.0f);
		menuSize = 40;
		menuLength = 150;

		is_shown = false;
		contents = new System.Collections.Generic.List<Common.Contents>(3);
		// Fills the list to its capacity of 3, one entry per volume, so OnGUI can set names by
		// index.
		for (int i = 0; i < contents.Capacity; i++) contents.Add(new Common.Contents());

		OptionScript optionScript = GetComponent<OptionScript>();
		menuSkin = optionScript.menuSkin;
		guiDepthContent = optionScript.guiDepthContent;
		textFont = optionScript.textFont;
		textColor = optionScript.textColor;
		fadeInTime = optionScript.fadeInTime;

		base.Start();
	}

	void OnGUI()
	{
		int i = 0;

		// A stored 0.48 shows as 48.
		contents[i].name = (Common.MyAccount.volumeBGM * 100.0f).ToString("F0");
		i++;
		contents[i].name = (Common.MyAccount.volumeSE * 100.0f).ToString("F0");
		i++;
		contents[i].name = (Common.MyAccount.volumeVoice * 100.0f).ToString("F0");
		i++;

		GUI.skin = menuSkin;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);

		base.OnGUI();
	}
}
