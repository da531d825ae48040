/*
 * Shows the current sensitivity as one number from 0 to 100 beside the slider. Start creates its
 * single entry and copies styling from OptionScript, and OnGUI rewrites the entry's text from the
 * active key config every frame before the base draws it.
 */
using UnityEngine;

public class MenuSensitivityList : MenuLabelListScript
{
	public GUISkin menuSkin;

	private void Start()
	{
		menuPos = new Vector2(-280, -370);
		menuSize = 40;
		menuLength = 150;
		
		is_shown = false;
		
		contents = new System.Collections.Generic.List<Common.Contents>(1);
		for (int i = 0; i < contents.Capacity; i++)
		{
			contents.Add(new Common.Contents());
		}
		
		OptionScript optionScript = (OptionScript) this.gameObject.GetComponent("OptionScript");
		
		menuSkin = optionScript.menuSkin;
		guiDepthContent = optionScript.guiDepthContent;
		textFont = optionScript.textFont;
		textColor = optionScript.textColor;
		fadeInTime = optionScript.fadeInTime;
		
		base.Start();
	}

	private void OnGUI()
	{
		int i;

		i = 0;

		SaveData.KeyConfig cnfig = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
		// F0 formats the value as a whole number: 0.54 × 100 shows as "54".
		contents[i++].name = (cnfig.padAxisSensitivity * 100).ToString("F0");

		GUI.skin = menuSkin;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);

		base.OnGUI();
	}
}
