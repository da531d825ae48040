/*
 * Draws the value column beside the quality menu: one label per settings row, showing the
 * anti-aliasing level, the preset name, each effect's on/off state and, with a Pro licence, the
 * post-effect state. On every OnGUI pass it copies explanation, execute_method and focus from the
 * MenuQualitySettings component on the same GameObject. Clicking a value therefore runs the same
 * action as its row, and hovering a value moves the parent's focus. MenuQualityTotalSettings also
 * uses the preset tests here to pick its initial focus.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuQualitySettingsList : MenuLabelListWithClickableScript
{
	//MBS---------------------------------
	//メニューに使用するスキン
	public GUISkin menuSkin;
	//MBS---------------------------------

	public MenuQualitySettingsList()
	{
	}

	/// <summary>
	/// クオリティ設定が低いか確認
	/// </summary>
	public bool isQualitySettingsLow()
	{
		// The four preset tests look only at these five flags, which are the flags
		// MenuQualityTotalSettings writes; anti-aliasing and post effects belong to no preset.
		// Each pair of tests differs on at least one flag, so at most one of them is true.
		if (!Common.MyAccount.watarReflection && !Common.MyAccount.missileSmoek && !Common.MyAccount.realTimeShadow && !Common.MyAccount.realTimeLight && !Common.MyAccount.cloud)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// クオリティ設定が中か確認
	/// </summary>
	public bool isQualitySettingsMedium()
	{
		if (!Common.MyAccount.watarReflection && Common.MyAccount.missileSmoek && !Common.MyAccount.realTimeShadow && !Common.MyAccount.realTimeLight && Common.MyAccount.cloud)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// クオリティ設定が高いか確認
	/// </summary>
	public bool isQualitySettingsHigh()
	{
		if (!Common.MyAccount.watarReflection && Common.MyAccount.missileSmoek && Common.MyAccount.realTimeShadow && Common.MyAccount.realTimeLight && Common.MyAccount.cloud)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// クオリティ設定が最高か確認
	/// </summary>
	public bool isQualitySettingsMaximum()
	{
		if (Common.MyAccount.watarReflection && Common.MyAccount.missileSmoek && Common.MyAccount.realTimeShadow && Common.MyAccount.realTimeLight && Common.MyAccount.cloud)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 開始時
	/// </summary>
	void Start()
	{
		menuPos = new Vector2(-180.0f, -350.0f);
		menuSize = 40;
		menuLength = 155;
		is_shown = false;
		is_activated = false;
		if (Application.HasProLicense())
			contents = new List<Common.Contents>(8);
		else
			contents = new List<Common.Contents>(7);

		// new List(n) starts with Capacity n, so this loop adds 8 or 7 rows: one per settings row
		// of the parent, without its return row.
		for (int i = 0; i < contents.Capacity; ++i)
		{
			contents.Add(new Common.Contents());
			//ツールチップの設定
			contents[i].toolTip = "QualitySettingsList_" + i;
		}

		OptionScript optionScript = GetComponent<OptionScript>();
		menuSkin = optionScript.menuSkin;
		guiDepthContent = optionScript.guiDepthContent;
		textFont = optionScript.textFont;
		textColor = optionScript.textColor;
		fadeInTime = optionScript.fadeInTime;

		base.Start();
	}

	/// <summary>
	/// GUI描画時
	/// </summary>
	void OnGUI()
	{
		int i;
		
		//リストの更新
		MenuQualitySettings menuQualitySettings = GetComponent<MenuQualitySettings>();
		// Rows are copied by position, which relies on the parent adding its rows in the same
		// order as the labels set below. The guard skips the copy if the parent has fewer rows.
		if (contents.Count <= menuQualitySettings.contents.Count)
		{
			for (i = 0; i < contents.Count; ++i)
			{
				contents[i].explanation = menuQualitySettings.contents[i].explanation;
				contents[i].execute_method = menuQualitySettings.contents[i].execute_method;
			}
		}

		//フォーカスの設定
		focusIndex = menuQualitySettings.focusIndex;
		// The parent's return row has no matching label. With a Pro licence exitIndex is 8 and
		// Count is 8, so focus becomes -1 and no value is highlighted.
		if (focusIndex >= contents.Count)
		{
			focusIndex = -1;
		}

		//反映の設定
		i = 0;
		// Only 0, 2, 4 and 8 are mapped. Any other antiAliasing value leaves the label as it was
		// on the previous pass.
		if (QualitySettings.antiAliasing == 0)
		{
			contents[i].name = Gettext.VS.Strings.T("なし");
		}
		else if (QualitySettings.antiAliasing == 2)
		{
			contents[i].name = Gettext.VS.Strings.T("低(2x)");
		}
		else if (QualitySettings.antiAliasing == 4)
		{
			contents[i].name = Gettext.VS.Strings.T("中(4x)");
		}
		else if (QualitySettings.antiAliasing == 8)
		{
			contents[i].name = Gettext.VS.Strings.T("高(8x)");
		}
		++i;
		// For example, water off and the other four flags on matches High. Water on with any other
		// flag off matches no preset and shows the custom label.
		if (isQualitySettingsLow())
		{
			contents[i].name = Gettext.VS.Strings.T("低");
		}
		else if (isQualitySettingsMedium())
		{
			contents[i].name = Gettext.VS.Strings.T("中");
		}
		else if (isQualitySettingsHigh())
		{
			contents[i].name = Gettext.VS.Strings.T("高");
		}
		else if (isQualitySettingsMaximum())
		{
			contents[i].name = Gettext.VS.Strings.T("最高");
		}
		else
		{
			contents[i].name = Gettext.VS.Strings.T("カスタム");
		}
		++i;
		if (Common.MyAccount.watarReflection)
		{
			contents[i].name = Gettext.VS.Strings.T("オン");
		}
		else
		{
			contents[i].name = Gettext.VS.Strings.T("オフ");
		}
		++i;
		if (Common.MyAccount.missileSmoek)
		{
			contents[i].name = Gettext.VS.Strings.T("オン");
		}
		else
		{
			contents[i].name = Gettext.VS.Strings.T("オフ");
		}
		++i;
		if (Common.MyAccount.realTimeShadow)
		{
			contents[i].name = Gettext.VS.Strings.T("オン");
		}
		else
		{
			contents[i].name = Gettext.VS.Strings.T("オフ");
		}
		++i;
		if (Common.MyAccount.realTimeLight)
		{
			contents[i].name = Gettext.VS.Strings.T("オン");
		}
		else
		{
			contents[i].name = Gettext.VS.Strings.T("オフ");
		}
		++i;
		if (Common.MyAccount.cloud)
		{
			contents[i].name = Gettext.VS.Strings.T("オン");
		}
		else
		{
			contents[i].name = Gettext.VS.Strings.T("オフ");
		}
		++i;
		if (Application.HasProLicense())
		{
			if (Common.MyAccount.enablePostEffects)
			{
				contents[i].name = Gettext.VS.Strings.T("あり");
			}
			else
			{
				contents[i].name = Gettext.VS.Strings.T("なし");
			}
			++i;
		}

		//スキンの設定
		GUI.skin = menuSkin;

		//親のGUIを表示
		base.OnGUI();

		//マウスホバーのインデックスがフォーカス外ならフォーカスをマウスホバーのインデックスに移動
		if (menuButtonMouseHoverIndex >= 0 && menuButtonMouseHoverIndex != focusIndex && menuQualitySettings.isMouseMoved && menuQualitySettings.is_activated)
		{
			// Hover moves focus only when the parent reports mouse movement and is active. This
			// component's own mouse fields are then reset to the current cursor position.
			focusIndex = menuButtonMouseHoverIndex;
			isMouseMoved = false;
			mousePosition = Input.mousePosition;
			prevMousePosition = mousePosition;
		}

		//フォーカスの設定が更新されていたらクオリティ設定に反映
		if (focusIndex != menuQualitySettings.focusIndex)
		{
			// -1 is never pushed back, so parent focus on the return row survives the mapping
			// above.
			if (focusIndex >= 0)
			{
				menuQualitySettings.focusIndex = focusIndex;
			}
		}
	}
}
