/*
 * Builds the game settings menu: a list of setting rows, where choosing a row opens a submenu for
 * that setting placed beside it, plus a final row that returns to the option menu. Awake adds
 * every submenu and the value list as components on the same GameObject. Start fills the rows,
 * adding six extra rows only in the Option scene, and copies styling from the OptionScript there.
 * Choosing a row plays a sound, deactivates this menu and closes every submenu, which saves the
 * account through Deactivate. It then opens one submenu and rewires that row so its next execution
 * closes the submenu and reactivates this menu.
 */
using UnityEngine;

public class MenuGameSettings : MenuButtonListScript
{
	public GUISkin menuSkin;

	public Font textFont;
	public Color textColor;
	public Font buttonFont;
	public Color buttonColor;

	public OptionScript optionScript;

	public MenuViewMode				menuViewMode;
	public MenuCameraMode			menuCameraMode;
	public MenuSubtitle				menuSubtitle;
	public MenuHudMode				menuHudMode;
	public MenuHudColor				menuHudColor;
	public MenuUnitOfLength			menuUnitOfLength;
	public MenuTargetViewMode		menuTargetViewMode;
	public MenuShowReplayInfo		menuShowReplayInfo;
	public MenuAutoFlare			menuAutoFlare;
	public MenuCiwsMode				menuCiwsMode;
	public MenuAutoRecovery			menuAutoRecovery;
	public MenuReticleMode			menuReticleMode;
	public MenuAimAssist			menuAimAssist;
	public MenuGameSettingsList		menuGameSettingsList;
	public MenuTargetSelectMode		menuTargetSelectMode;

	/// <summary>
	/// Row positions in contents, recorded by Start; the Open methods use them to set focus and the
	/// submenu's height.
	/// </summary>
	public int viewModeIndex;
	public int cameraModeIndex;
	public int subtitleIndex;
	public int hudModeIndex;
	public int hudColorIndex;
	public int unitOfLengthIndex;
	public int targetViewModeIndex;
	public int showReplayInfoIndex;
	public int autoFlareIndex;
	public int autoRecoveryIndex;
	public int reticleModeIndex;
	public int aimAssistIndex;
	public int targetSelectModeIndex;
	public int ciwsIndex;
	public int exitIndex;

	/// <summary>
	/// Screen position of the submenu for row 0; each later row adds indexOffset to y, so row 3
	/// gives (150, -350 + 168) = (150, -182).
	/// </summary>
	private Vector2 submenuPosBase = new Vector2 (150.0f, -350.0f);
	private float indexOffset = 56.0f;

	/// <summary>
	/// Every submenu and the value list are added here, before any Start runs, so Start and the
	/// Open and Close methods can use them; the target view, replay info and auto recovery submenus
	/// get no row in Start but are still closed by CloseAllSubMenu.
	/// </summary>
	void Awake () {
		menuViewMode = gameObject.AddComponent<MenuViewMode> ();
		menuCameraMode = gameObject.AddComponent<MenuCameraMode> ();
		menuSubtitle = gameObject.AddComponent<MenuSubtitle> ();
		menuHudMode = gameObject.AddComponent<MenuHudMode> ();
		menuHudColor = gameObject.AddComponent<MenuHudColor> ();
		menuUnitOfLength = gameObject.AddComponent<MenuUnitOfLength> ();
		menuTargetViewMode = gameObject.AddComponent<MenuTargetViewMode> ();
		menuShowReplayInfo = gameObject.AddComponent<MenuShowReplayInfo> ();
		menuAutoFlare = gameObject.AddComponent<MenuAutoFlare> ();
		menuCiwsMode = gameObject.AddComponent<MenuCiwsMode> ();
		menuAutoRecovery = gameObject.AddComponent<MenuAutoRecovery> ();
		menuReticleMode = gameObject.AddComponent<MenuReticleMode> ();
		menuAimAssist = gameObject.AddComponent<MenuAimAssist> ();
		menuTargetSelectMode = gameObject.AddComponent<MenuTargetSelectMode> ();
		menuGameSettingsList = gameObject.AddComponent<MenuGameSettingsList> ();
	}

	void Start ()
	{
		buttonPos = new Vector2 (-650.0f, -350.0f);
		buttonSize = 40;
		buttonLength = 363;
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;

		// Only the initial capacity; the Add calls below set the count: 12 in the Option scene
		// (five shared rows, six Option-only rows and the exit row) and 6 in any other scene.
		if (Application.loadedLevelName == "Option")
		{
			contents = new System.Collections.Generic.List<Common.Contents> (12);
		}
		else if (Common.replayManager.IsPlaying)
		{
			contents = new System.Collections.Generic.List<Common.Contents>(6);
		}
		else
		{
			contents = new System.Collections.Generic.List<Common.Contents>(4);
		}

		int I = 0;
		contents.Add (new Common.Contents ());
		contents[I].name = " " + Gettext.VS.Strings.T ("視点設定");
		contents[I].explanation = Gettext.VS.Strings.T ("視点を切り替えます");
		// focus_method is a multicast delegate, so invoking it runs BackMethod and then
		// ForwardMethod, in that order.
		contents[I].focus_method = BackMethod;
		contents[I].focus_method += ForwardMethod;
		contents[I].execute_method = ViewModeMethod;
		viewModeIndex = I;
		I++;

		contents.Add (new Common.Contents ());
		contents[I].name = " " + Gettext.VS.Strings.T ("カメラモード");
		contents[I].explanation = Gettext.VS.Strings.T ("カメラの焦点設定を切り替えます");
		contents[I].focus_method = BackMethod;
		contents[I].focus_method += ForwardMethod;
		contents[I].execute_method = CameraModeMethod;
		cameraModeIndex = I;
		I++;

		contents.Add (new Common.Contents ());
		contents[I].name = " " + Gettext.VS.Strings.T ("字幕設定");
		contents[I].explanation = Gettext.VS.Strings.T ("字幕の表示を切り替えます");
		contents[I].focus_method = BackMethod;
		contents[I].focus_method += ForwardMethod;
		contents[I].execute_method = SubtitleMethod;
		subtitleIndex = I;
		I++;

		contents.Add (new Common.Contents ());
		contents[I].name = " " + Gettext.VS.Strings.T ("計器表示");
		contents[I].explanation = Gettext.VS.Strings.T ("計器の表示を切り替えます");
		contents[I].focus_method = BackMethod;
		contents[I].focus_method += ForwardMethod;
		contents[I].execute_method = HudModeMethod;
		hudModeIndex = I;
		I++;

		contents.Add (new Common.Contents ());
		contents[I].name = " " + Gettext.VS.Strings.T ("表示単位系");
		contents[I].explanation = Gettext.VS.Strings.T ("高度・速度を表示する単位を切り替えます");
		contents[I].focus_method = BackMethod;
		contents[I].focus_method += ForwardMethod;
		contents[I].execute_method = UnitOfLengthMethod;
		unitOfLengthIndex = I;
		I++;

		// The rows from here to the exit row exist only in the Option scene; their index fields
		// are not assigned in other scenes.
		if (Application.loadedLevelName == "Option")
		{
			contents.Add (new Common.Contents ());
			contents[I].name = " " + Gettext.VS.Strings.T ("計器カラー");
			contents[I].explanation = Gettext.VS.Strings.T ("計器の色設定を切り替えます");
			contents[I].focus_method = BackMethod;
			contents[I].focus_method += ForwardMethod;
			contents[I].execute_method = HudColorMethod;
			hudColorIndex = I;
			I++;

			contents.Add (new Common.Contents ());
			contents[I].name = " " + Gettext.VS.Strings.T ("照準モード");
			contents[I].explanation = Gettext.VS.Strings.T ("機銃の照準表示方式を選択します");
			contents[I].focus_method = BackMethod;
			contents[I].focus_method += ForwardMethod;
			contents[I].execute_method = ReticleModeMethod;
			reticleModeIndex = I;
			I++;

			contents.Add (new Common.Contents ());
			contents[I].name = " " + Gettext.VS.Strings.T ("自動照準補正");
			contents[I].explanation = Gettext.VS.Strings.T ("機銃の自動照準補正を有効にするか設定します");
			contents[I].focus_method = BackMethod;
			contents[I].focus_method += ForwardMethod;
			contents[I].execute_method = AimAssistMethod;
			aimAssistIndex = I;
			I++;

			contents.Add (new Common.Contents ());
			contents[I].name = " " + Gettext.VS.Strings.T ("自動フレア");
			contents[I].explanation = Gettext.VS.Strings.T ("フレアとチャフの自動発射を有効にするか設定します");
			contents[I].focus_method = BackMethod;
			contents[I].focus_method += ForwardMethod;
			contents[I].execute_method = AutoFlareMethod;
			autoFlareIndex = I;
			I++;

			contents.Add (new Common.Contents ());
			contents[I].name = " " + Gettext.VS.Strings.T ("ターゲット選択");
			contents[I].explanation = Gettext.VS.Strings.T ("ターゲット選択方式を設定します");
			contents[I].focus_method = BackMethod;
			contents[I].focus_method += ForwardMethod;
			contents[I].execute_method = TargetSelectModeMethod;
			targetSelectModeIndex = I;
			I++;

			contents.Add (new Common.Contents ());
			contents[I].name = " " + Gettext.VS.Strings.T ("敵のミサイル迎撃");
			contents[I].explanation = Gettext.VS.Strings.T ("敵によるミサイルの迎撃機能を設定します");
			contents[I].focus_method = BackMethod;
			contents[I].focus_method += ForwardMethod;
			contents[I].execute_method = CiwsModeMethod;
			ciwsIndex = I;
			I++;
		}

		// The exit row gets an extra top margin and only BackMethod as its focus action; its index
		// is always contents.Count - 1, so 11 or 5.
		contents.Add (new Common.Contents ());
		contents[I].name = " " + Gettext.VS.Strings.T ("オプションズに戻る");
		contents [I].explanation = Gettext.VS.Strings.T ("ゲーム設定を終了します");
		contents [I].margine = 50;
		contents [I].focus_method = BackMethod;
		contents [I].execute_method = ExitMethod;
		exitIndex = I;
		I++;

		set_initFocusIndex(0);

		// Both the exit hook and the escape hook leave through ExitMethod, which is the same
		// action as the exit row.
		exitMethod = ExitMethod;
		escapeMethod = ExitMethod;

		// Needs an OptionScript on this GameObject; the skin, fonts, colours, GUI depth and fade
		// time are all read from it.
		optionScript = GetComponent<OptionScript>();
		menuSkin = optionScript.menuSkin;

		guiDepthContent = optionScript.guiDepthContent;

		textFont = optionScript.textFont;
		textColor = optionScript.textColor;
		buttonFont = optionScript.buttonFont;
		buttonColor = optionScript.buttonColor;

		fadeInTime = optionScript.fadeInTime;

		// Runs once every row's execute_method is assigned, and before base.Start.
		initExecuteMethodList();
		base.Start ();
	}

	void OnGUI ()
	{
		if (is_shown)
		{
			GUI.skin = menuSkin;
			// Color.black is (0,0,0,1), so only alpha is lowered: with fadeInTime 1 and 0.25 s
			// since level load the factor is 0.75 and alpha is 0.25; once the time passes
			// fadeInTime the factor clamps to 0 and the menu is opaque.
			GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);

			// GUI.skin now refers to menuSkin, so these writes change that skin's styles
			// themselves; they are reapplied on every GUI pass while the menu is shown.
			GUI.skin.label.normal.textColor = textColor;

			GUI.skin.button.normal.textColor = buttonColor;
			GUI.skin.button.hover.textColor = buttonColor;
			GUI.skin.button.active.textColor = buttonColor;
			GUI.skin.button.focused.textColor = buttonColor;

			GUI.skin.label.font = textFont;
			GUI.skin.button.font = buttonFont;

			GUI.skin.button.alignment = TextAnchor.MiddleLeft;
		}
	
		// base.OnGUI runs even while hidden; the explanation text is refreshed only while shown.
		base.OnGUI ();

		if (is_shown)
		{
			Common.MenuUpdateExplanation();
		}
	}

	/// <summary>
	/// Activates the value list together with this menu.
	/// </summary>
	public void Activate() {
		menuGameSettingsList.Activate();
		base.Activate();
	}

	/// <summary>
	/// Saves before deactivating; because CloseAllSubMenu and ExitMethod call this, every row
	/// selection and every exit writes the save data, and ExitMethod reaches it twice.
	/// </summary>
	public void Deactivate() {
		SaveLoad.Save();
		menuGameSettingsList.Deactivate();
		base.Deactivate();
	}

	/// <summary>
	/// Hands control back to the OptionScript menu on this GameObject.
	/// </summary>
	void OpenRecordMenu() {
		optionScript.Activate();
		optionScript.Show();
	}

	/// <summary>
	/// Every Open method follows one pattern: focus the row, place the submenu at that row's
	/// height, replace the row's action so its next run closes the submenu, plays the cancel sound
	/// and reactivates this menu, then activate and show the submenu.
	/// </summary>
	void OpenViewMode() {
		focusIndex = viewModeIndex;
		// viewModeIndex is 0, so this submenu sits at submenuPosBase, (150, -350).
		menuViewMode.buttonPos = submenuPosBase + new Vector2(0.0f, focusIndex * indexOffset);

		// Assigning with = drops ViewModeMethod, so the row switches from opening to closing; the
		// value list copies this delegate on every GUI pass.
		contents[viewModeIndex].execute_method = CloseViewMode;
		contents[viewModeIndex].execute_method += SystemManager.PlayCancelSE;
		contents[viewModeIndex].execute_method += Activate;

		menuViewMode.Activate();
		menuViewMode.Show();
	}

	void OpenCameraMode() {
		focusIndex = cameraModeIndex;
		// cameraModeIndex is 1, which gives (150, -294).
		menuCameraMode.buttonPos = submenuPosBase + new Vector2(0.0f, focusIndex * indexOffset);

		contents[cameraModeIndex].execute_method = CloseCameraMode;
		contents[cameraModeIndex].execute_method += SystemManager.PlayCancelSE;
		contents[cameraModeIndex].execute_method += Activate;

		menuCameraMode.Activate();
		menuCameraMode.Show();
	}

	void OpenSubtitle() {
		focusIndex = subtitleIndex;
		menuSubtitle.buttonPos = submenuPosBase + new Vector2(0.0f, focusIndex * indexOffset);

		contents[subtitleIndex].execute_method = CloseSubtitle;
		contents[subtitleIndex].execute_method += SystemManager.PlayCancelSE;
		contents[subtitleIndex].execute_method += Activate;

		menuSubtitle.Activate();
		menuSubtitle.Show();
	}

	void OpenHudMode() {
		focusIndex = hudModeIndex;
		menuHudMode.buttonPos = submenuPosBase + new Vector2(0.0f, focusIndex * indexOffset);

		contents[hudModeIndex].execute_method = CloseHudMode;
		contents[hudModeIndex].execute_method += SystemManager.PlayCancelSE;
		contents[hudModeIndex].execute_method += Activate;

		menuHudMode.Activate();
		menuHudMode.Show();
	}

	void OpenHudColor() {
		focusIndex = hudColorIndex;
		// hudColorIndex is 5 in the Option scene, so this submenu sits at (150, -70).
		menuHudColor.buttonPos = submenuPosBase + new Vector2(0.0f, focusIndex * indexOffset);

		contents[hudColorIndex].execute_method = CloseHudColor;
		contents[hudColorIndex].execute_method += SystemManager.PlayCancelSE;
		contents[hudColorIndex].execute_method += Activate;

		menuHudColor.Activate();
		menuHudColor.Show();
	}

	void OpenUnitOfLength() {
		focusIndex = unitOfLengthIndex;
		menuUnitOfLength.buttonPos = submenuPosBase + new Vector2(0.0f, focusIndex * indexOffset);

		contents[unitOfLengthIndex].execute_method = CloseUnitOfLength;
		contents[unitOfLengthIndex].execute_method += SystemManager.PlayCancelSE;
		contents[unitOfLengthIndex].execute_method += Activate;

		menuUnitOfLength.Activate();
		menuUnitOfLength.Show();
	}

	void OpenTargetViewMode() {
		focusIndex = targetViewModeIndex;
		menuTargetViewMode.buttonPos = submenuPosBase + new Vector2(0.0f, focusIndex * indexOffset);
		
		contents[targetViewModeIndex].execute_method = CloseTargetViewMode;
		contents[targetViewModeIndex].execute_method += SystemManager.PlayCancelSE;
		contents[targetViewModeIndex].execute_method += Activate;
		
		menuTargetViewMode.Activate();
		menuTargetViewMode.Show();
	}

	void OpenShowReplayInfo() {
		focusIndex = showReplayInfoIndex;
		menuShowReplayInfo.buttonPos = submenuPosBase + new Vector2(0.0f, focusIndex * indexOffset);
		
		contents[showReplayInfoIndex].execute_method = CloseShowReplayInfo;
		contents[showReplayInfoIndex].execute_method += SystemManager.PlayCancelSE;
		contents[showReplayInfoIndex].execute_method += Activate;
		
		menuShowReplayInfo.Activate();
		menuShowReplayInfo.Show();
	}

	void OpenAutoFlare() {
		focusIndex = autoFlareIndex;
		menuAutoFlare.buttonPos = submenuPosBase + new Vector2(0.0f, focusIndex * indexOffset);
		
		contents[autoFlareIndex].execute_method = CloseAutoFlare;
		contents[autoFlareIndex].execute_method += SystemManager.PlayCancelSE;
		contents[autoFlareIndex].execute_method += Activate;
		
		menuAutoFlare.Activate();
		menuAutoFlare.Show();
	}

	void OpenAutoRecovery() {
		focusIndex = autoRecoveryIndex;
		menuAutoRecovery.buttonPos = submenuPosBase + new Vector2(0.0f, focusIndex * indexOffset);
		
		contents[autoRecoveryIndex].execute_method = CloseAutoRecovery;
		contents[autoRecoveryIndex].execute_method += SystemManager.PlayCancelSE;
		contents[autoRecoveryIndex].execute_method += Activate;
		
		menuAutoRecovery.Activate();
		menuAutoRecovery.Show();
	}

	void OpenReticleMode() {
		focusIndex = reticleModeIndex;
		menuReticleMode.buttonPos = submenuPosBase + new Vector2(0.0f, focusIndex * indexOffset);
		
		contents[reticleModeIndex].execute_method = CloseReticleMode;
		contents[reticleModeIndex].execute_method += SystemManager.PlayCancelSE;
		contents[reticleModeIndex].execute_method += Activate;
		
		menuReticleMode.Activate();
		menuReticleMode.Show();
	}

	void OpenAimAssist() {
		focusIndex = aimAssistIndex;
		menuAimAssist.buttonPos = submenuPosBase + new Vector2(0.0f, focusIndex * indexOffset);
		
		contents[aimAssistIndex].execute_method = CloseAimAssist;
		contents[aimAssistIndex].execute_method += SystemManager.PlayCancelSE;
		contents[aimAssistIndex].execute_method += Activate;
		
		menuAimAssist.Activate();
		menuAimAssist.Show();
	}

	void OpenTargetSelectMode() {
		focusIndex = targetSelectModeIndex;
		menuTargetSelectMode.buttonPos = submenuPosBase + new Vector2(0.0f, focusIndex * indexOffset);
		
		contents[targetSelectModeIndex].execute_method = CloseTargetSelectMode;
		contents[targetSelectModeIndex].execute_method += SystemManager.PlayCancelSE;
		contents[targetSelectModeIndex].execute_method += Activate;
		
		menuTargetSelectMode.Activate();
		menuTargetSelectMode.Show();
	}

	void OpenCiwsMode() {
		focusIndex = ciwsIndex;
		// ciwsIndex is 10 in the Option scene, which gives (150, 210).
		menuCiwsMode.buttonPos = submenuPosBase + new Vector2(0.0f, focusIndex * indexOffset);
		
		contents[ciwsIndex].execute_method = CloseCiwsMode;
		contents[ciwsIndex].execute_method += SystemManager.PlayCancelSE;
		contents[ciwsIndex].execute_method += Activate;
		
		menuCiwsMode.Activate();
		menuCiwsMode.Show();
	}

	/// <summary>
	/// Only hides the value list; it is deactivated in Deactivate.
	/// </summary>
	void CloseGameSettingsList() {
		menuGameSettingsList.Hide();
	}

	/// <summary>
	/// Each Close method deactivates and then hides one submenu; these run from CloseAllSubMenu and
	/// as the first handler of a rewired row.
	/// </summary>
	public void CloseViewMode() {
		menuViewMode.Deactivate();
		menuViewMode.Hide();
	}

	public void CloseCameraMode() {
		menuCameraMode.Deactivate();
		menuCameraMode.Hide();
	}

	public void CloseSubtitle() {
		menuSubtitle.Deactivate();
		menuSubtitle.Hide();
	}

	public void CloseHudMode() {
		menuHudMode.Deactivate();
		menuHudMode.Hide();
	}

	public void CloseHudColor() {
		menuHudColor.Deactivate();
		menuHudColor.Hide();
	}

	public void CloseUnitOfLength() {
		menuUnitOfLength.Deactivate();
		menuUnitOfLength.Hide();
	}

	public void CloseAutoFlare() {
		menuAutoFlare.Deactivate();
		menuAutoFlare.Hide();
	}

	public void CloseTargetViewMode() {
		menuTargetViewMode.Deactivate();
		menuTargetViewMode.Hide();
	}

	public void CloseShowReplayInfo() {
		menuShowReplayInfo.Deactivate();
		menuShowReplayInfo.Hide();
	}

	public void CloseAutoRecovery() {
		menuAutoRecovery.Deactivate();
		menuAutoRecovery.Hide();
	}

	public void CloseReticleMode() {
		menuReticleMode.Deactivate();
		menuReticleMode.Hide();
	}

	public void CloseAimAssist() {
		menuAimAssist.Deactivate();
		menuAimAssist.Hide();
	}

	public void CloseTargetSelectMode() {
		menuTargetSelectMode.Deactivate();
		menuTargetSelectMode.Hide();
	}

	public void CloseCiwsMode() {
		menuCiwsMode.Deactivate();
		menuCiwsMode.Hide();
	}


	/// <summary>
	/// Every row handler plays the decision sound, closes this menu and every submenu, then opens
	/// the chosen submenu; the open must come last or CloseAllSubMenu would close it again.
	/// </summary>
	private void ViewModeMethod() {
		SystemManager.PlayDecisionSE();
		CloseAllSubMenu();
		OpenViewMode();
	}

	private void CameraModeMethod() {
		SystemManager.PlayDecisionSE();
		CloseAllSubMenu();
		OpenCameraMode();
	}

	private void SubtitleMethod() {
		SystemManager.PlayDecisionSE();
		CloseAllSubMenu();
		OpenSubtitle();
	}

	private void HudModeMethod() {
		SystemManager.PlayDecisionSE();
		CloseAllSubMenu();
		OpenHudMode();
	}

	private void HudColorMethod() {
		SystemManager.PlayDecisionSE();
		CloseAllSubMenu();
		OpenHudColor();
	}

	private void UnitOfLengthMethod() {
		SystemManager.PlayDecisionSE();
		CloseAllSubMenu();
		OpenUnitOfLength();
	}

	private void TargetViewModeMethod() {
		SystemManager.PlayDecisionSE();
		CloseAllSubMenu();
		OpenTargetViewMode();
	}

	private void ShowReplayInfoMethod() {
		SystemManager.PlayDecisionSE();
		CloseAllSubMenu();
		OpenShowReplayInfo();
	}

	private void AutoFlareMethod() {
		SystemManager.PlayDecisionSE();
		CloseAllSubMenu();
		OpenAutoFlare();
	}

	private void CiwsModeMethod() {
		SystemManager.PlayDecisionSE();
		CloseAllSubMenu();
		OpenCiwsMode();
	}

	private void AutoRecoveryMethod() {
		SystemManager.PlayDecisionSE();
		CloseAllSubMenu();
		OpenAutoRecovery();
	}

	private void ReticleModeMethod() {
		SystemManager.PlayDecisionSE();
		CloseAllSubMenu();
		OpenReticleMode();
	}

	private void AimAssistMethod() {
		SystemManager.PlayDecisionSE();
		CloseAllSubMenu();
		OpenAimAssist();
	}

	private void TargetSelectModeMethod() {
		SystemManager.PlayDecisionSE();
		CloseAllSubMenu();
		OpenTargetSelectMode();
	}

	/// <summary>
	/// Deactivates this menu, which saves and deactivates the value list, and then closes all
	/// fourteen submenus, including ones with no row in this scene, so only one submenu is open
	/// after an Open call.
	/// </summary>
	private void CloseAllSubMenu() {
		Deactivate();
		CloseViewMode();
		CloseSubtitle();
		CloseCameraMode();
		CloseHudMode(); 
		CloseHudColor(); 
		CloseUnitOfLength();
		CloseAutoFlare();
		CloseAutoRecovery();
		CloseReticleMode();
		CloseAimAssist();
		CloseTargetViewMode();
		CloseShowReplayInfo();
		CloseTargetSelectMode();
		CloseCiwsMode();
	}

	/// <summary>
	/// Leaves the settings screen: saves through Deactivate, hides this menu and the value list,
	/// closes every submenu, then activates and shows the OptionScript menu.
	/// </summary>
	void ExitMethod() {
		SystemManager.PlayCancelSE();
		Deactivate();
		Hide();
		CloseGameSettingsList();
		CloseAllSubMenu();
		OpenRecordMenu();
	}
}
