/*
 * Draws the column of current setting values beside the game settings menu, one value for each
 * setting row. Start sizes the list to match that menu's setting rows and styles it from
 * OptionScript. Each GUI pass copies actions, explanations and focus from the MenuGameSettings on
 * the same GameObject and rewrites each value's text from the account. After drawing, it sends
 * mouse-hover focus back to that menu.
 */
using UnityEngine;

public class MenuGameSettingsList : MenuLabelListWithClickableScript
{
	public GUISkin menuSkin;

	private void Start ()
	{
		menuPos = new Vector2 (-280.0f, -350.0f);
		menuSize = 40;
		menuLength = 400;
		is_shown = false;
		is_activated = false;

		// The List constructor sets Capacity exactly and the loop below fills up to it, so Count
		// is 11 in the Option scene and 5 elsewhere, one fewer than the settings menu because
		// there is no exit row.
		if (Application.loadedLevelName == "Option")
		{
			contents = new System.Collections.Generic.List<Common.Contents>(11);
		}
		else if (Common.replayManager.IsPlaying)
		{
			contents = new System.Collections.Generic.List<Common.Contents>(5);
		}
		else
		{
			contents = new System.Collections.Generic.List<Common.Contents>(5);
		}

		for (int I = 0; I < contents.Capacity; I++)
		{
			contents.Add (new Common.Contents ());
		}

		OptionScript optionscript = GetComponent<OptionScript>();
		menuSkin = optionscript.menuSkin;

		guiDepthContent = optionscript.guiDepthContent;

		textFont = optionscript.textFont;
		textColor = optionscript.textColor;

		fadeInTime = optionscript.fadeInTime;

		base.Start ();
	}

	void OnGUI ()
	{
		int I = 0;
		
		// MenuGameSettings.Awake adds this component to the same GameObject, so this lookup finds
		// it.
		MenuGameSettings gamesettings = GetComponent<MenuGameSettings>();

		if (contents.Count <= gamesettings.contents.Count)
		{
			for (I = 0; I < contents.Count; I++)
			{
				contents[I].toolTip = "List_" + gamesettings.contents[I].toolTip;
				contents[I].explanation = gamesettings.contents[I].explanation;
				contents[I].execute_method = gamesettings.contents[I].execute_method;
			}
		}

		// Focus on the settings exit row (index 11 or 5) is past the end of this list, so it
		// becomes -1 and no value is focused.
		focusIndex = gamesettings.focusIndex;
		if (focusIndex >= contents.Count)
		{
			focusIndex = -1;
		}

		// Values are written in the same order as the settings rows; an unexpected account value
		// only logs an error and keeps the previous text.
		I = 0;

		if (Common.MyAccount.viewMode == SaveData.Account.ViewMode.ThirdPersonView)
		{
			contents[I].name = Gettext.VS.Strings.T ("後方視点");
		}
		else if (Common.MyAccount.viewMode == SaveData.Account.ViewMode.CockpitView)
		{
			contents[I].name = Gettext.VS.Strings.T ("コクピット視点");
		}
		else
		{
			Debug.LogError ("View Mode is wrong.");
		}
		I++;

		if (Common.MyAccount.cameraZoomMode == SaveData.Account.CameraZoomMode.Tele)
		{
			contents[I].name = Gettext.VS.Strings.T ("ズーム");
		}
		else if (Common.MyAccount.cameraZoomMode == SaveData.Account.CameraZoomMode.Default)
		{
			contents[I].name = Gettext.VS.Strings.T ("ノーマル");
		}
		else if (Common.MyAccount.cameraZoomMode == SaveData.Account.CameraZoomMode.Wide)
		{
			contents[I].name = Gettext.VS.Strings.T ("ワイド");
		}
		else if (Common.MyAccount.cameraZoomMode == SaveData.Account.CameraZoomMode.FishEye)
		{
			contents[I].name = Gettext.VS.Strings.T ("スーパーワイド");
		}
		else
		{
			Debug.LogError ("Camera Zoom Mode is wrong.");
		}
		I++;
	
		if (Common.MyAccount.enableSubtitle)
		{
			contents[I].name = Gettext.VS.Strings.T ("字幕オン");
		}
		else
		{
			contents[I].name = Gettext.VS.Strings.T ("字幕オフ");
		}
		I++;

		if (Common.MyAccount.hudMode == SaveData.Account.HUDMode.All)
		{
			contents[I].name = Gettext.VS.Strings.T ("すべて表示");
		}
		else if (Common.MyAccount.hudMode == SaveData.Account.HUDMode.Meter)
		{
			contents[I].name = Gettext.VS.Strings.T ("姿勢計を表示しない");
		}
		else if (Common.MyAccount.hudMode == SaveData.Account.HUDMode.Non)
		{
			contents[I].name = Gettext.VS.Strings.T ("計器を表示しない");
		}
		else
		{
			Debug.LogError ("HUDMode is wrong.");
		}
		I++;

		if (Common.MyAccount.systemOfUnits == SaveData.Account.SystemOfUnits.Meter)
		{
			contents[I].name = Gettext.VS.Strings.T ("メートル表示");
		}
		else if (Common.MyAccount.systemOfUnits == SaveData.Account.SystemOfUnits.MileFoot)
		{
			contents[I].name = Gettext.VS.Strings.T ("フィート表示");
		}
		else
		{
			Debug.LogError ("System of units is wrong");
		}
		I++;

		// These six values fill indices 5 to 10 and exist only in the Option scene, which matches
		// the list's size there.
		if (Application.loadedLevelName == "Option")
		{
			if (Common.MyAccount.colorListIndex == 0)
			{
				contents[I].name = Gettext.VS.Strings.T ("デフォルト");
			}
			else if (Common.MyAccount.colorListIndex == 1)
			{
				contents[I].name = Gettext.VS.Strings.T ("バリアフリー");
			}
			else
			{
				Debug.LogError ("coloerListIndex is wrong.");
			}
			I++;

			if (Common.MyAccount.reticleMode == SaveData.Account.ReticleMode.TargetPositionPrediction)
			{
				contents[I].name = Gettext.VS.Strings.T ("目標の予想位置");
			}
			else if (Common.MyAccount.reticleMode == SaveData.Account.ReticleMode.BulletImpactPositionPrediction)
			{
				contents[I].name = Gettext.VS.Strings.T ("予想着弾点");
			}
			else
			{
				Debug.LogError ("reticlMode is wrong.");
			}
			I++;
		
			if (Common.MyAccount.aimAssist)
			{
				contents[I].name = Gettext.VS.Strings.T ("照準補正あり");
			}
			else
			{
				contents[I].name = Gettext.VS.Strings.T ("照準補正なし");
			}
			I++;

			if (Common.MyAccount.autoFlare)
			{
				contents[I].name = Gettext.VS.Strings.T ("自動フレアあり");
			}
			else
			{
				contents[I].name = Gettext.VS.Strings.T ("自動フレアなし");
			}
			I++;

			// Any mode other than RiskyUnitsOnly is shown as all units.
			if (Common.MyAccount.targetSelectMode == SaveData.Account.TargetSelectMode.RiskyUnitsOnly)
			{
				contents[I].name = Gettext.VS.Strings.T ("高脅威ユニットのみ");
			}
			else
			{
				contents[I].name = Gettext.VS.Strings.T ("全ユニットを対象");
			}
			I++;

			if (Common.MyAccount.ciwsMode)
			{
				contents[I].name = Gettext.VS.Strings.T ("有効");
			}
			else
			{
				contents[I].name = Gettext.VS.Strings.T ("無効");
			}
			I++;
		}

		GUI.skin = menuSkin;

		base.OnGUI ();

		// Mouse hover moves focus only when it lands on a different value, the settings menu saw
		// the mouse move, and that menu is active; this list's mouse tracking is then reset.
		if (menuButtonMouseHoverIndex >= 0 && menuButtonMouseHoverIndex != focusIndex && gamesettings.isMouseMoved && gamesettings.is_activated)
		{
			focusIndex = menuButtonMouseHoverIndex;
			isMouseMoved = false;
			mousePosition = Input.mousePosition;
			prevMousePosition = mousePosition;
		}

		// Pushes the new focus back so both menus highlight the same row; -1 is never copied,
		// which leaves the settings focus on the exit row.
		if (focusIndex != gamesettings.focusIndex && focusIndex >= 0)
		{
			gamesettings.focusIndex = focusIndex;
		}
	}
}
