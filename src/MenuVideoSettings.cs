/*
 * Drives the video settings menu, a five-row button list whose first four rows each open a
 * submenu: full screen, resolution, frame rate cap and frame rate display. Its last row returns to
 * the OptionScript menu. Awake adds MenuVideoSettingsList and the four submenus to this
 * GameObject, so they all share it and find each other with GetComponent. Choosing a row closes
 * every submenu and deactivates this menu and the list, then opens the chosen submenu and rewrites
 * that row's execute_method so that running it again closes the submenu and reactivates this menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuVideoSettings : MenuButtonListScript {
	public GUISkin menuSkin = null;
	public Font textFont = null;
	public Color textColor = Color.white;
	public Font buttonFont = null;
	public Color buttonColor = Color.white;
	public OptionScript optionScript = null;
	public MenuFullScreen menuFullScreen = null;
	public MenuVideoSettingsList menuVideoSettingsList = null;
	public MenuResolution menuResolution = null;
	public MenuTargetFrameRate menuTargetFrameRate = null;
	public MenuShowFrameRate menuShowFrameRate = null;
	/// <summary>
	/// Row indices stay -1 until Start assigns 0 to 4; the Open methods use them to move focus and
	/// to find the row whose delegate they rewrite.
	/// </summary>
	public int fullScreenIndex = -1;
	public int resolutionIndex = -1;
	public int targetFrameRateIndex = -1;
	public int showFrameRateIndex = -1;
	public int exitIndex = -1;
	void Awake() {
		// Runs in Awake, so it has finished before MenuVideoSettingsList.Start calls
		// VideoResolution.ChooseNearestResolution.
		VideoResolution.PrepareList();
		// Each added component later runs its own Start, which reads OptionScript from this
		// GameObject, so that component must be on it too.
		menuFullScreen = this.gameObject.AddComponent<MenuFullScreen>();
		menuVideoSettingsList = this.gameObject.AddComponent<MenuVideoSettingsList>();
		menuResolution = this.gameObject.AddComponent<MenuResolution>();
		menuTargetFrameRate = this.gameObject.AddComponent<MenuTargetFrameRate>();
		menuShowFrameRate = this.gameObject.AddComponent<MenuShowFrameRate>();
	}
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() {
		buttonPos = new Vector2(-650, -350);
		buttonSize = 40;
		buttonLength = 400;
		is_activated = false;
		is_shown = false;
		keyWait = Common.keyWaitDefaultTime;
		contents = new List<Common.Contents>(4);
		// フルスクリーン
		{
			int a = 0;
			contents.Add(new Common.Contents());
			contents[a].name = " " + Gettext.VS.Strings.T("画面表示設定");
			contents[a].explanation = Gettext.VS.Strings.T("全画面表示・ウィンドウ表示を切り替えます");
			contents[a].focus_method = BackMethod;
			// The += makes focus_method multicast: invoking it runs BackMethod and then
			// ForwardMethod.
			contents[a].focus_method += ForwardMethod;
			contents[a].execute_method = FullScreenMethod;
			fullScreenIndex = a;
			a++;
		}
		// 解像度
		{
			int a = 1;
			contents.Add(new Common.Contents());
			contents[a].name = " " + Gettext.VS.Strings.T("解像度設定");
			contents[a].explanation = Gettext.VS.Strings.T("画面表示解像度を切り替えます");
			contents[a].focus_method = BackMethod;
			contents[a].focus_method += ForwardMethod;
			contents[a].execute_method = ResolutionMethod;
			resolutionIndex = a;
			a++;
		}
		// フレームレート
		{
			int a = 2;
			contents.Add(new Common.Contents());
			contents[a].name = " " + Gettext.VS.Strings.T("フレームレート");
			contents[a].explanation = Gettext.VS.Strings.T("フレームレートを切り替えます");
			contents[a].focus_method = BackMethod;
			contents[a].focus_method += ForwardMethod;
			contents[a].execute_method = TargetFrameRateMethod;
			targetFrameRateIndex = a;
			a++;
		}
		// フレームレート表示
		{
			int a = 3;
			contents.Add(new Common.Contents());
			contents[a].name = " " + Gettext.VS.Strings.T("フレームレート表示");
			contents[a].explanation = Gettext.VS.Strings.T("フレームレートを表示するかを変更します");
			contents[a].focus_method = BackMethod;
			contents[a].focus_method += ForwardMethod;
			contents[a].execute_method = ShowFrameRateMethod;
			showFrameRateIndex = a;
			a++;
		}

		// もどる
		{
			int a = 4;
			contents.Add(new Common.Contents());
			contents[a].name = " " + Gettext.VS.Strings.T("オプションズに戻る");
			contents[a].explanation = Gettext.VS.Strings.T("画面設定を終了します");
			// The exit row is the only one whose focus_method lacks ForwardMethod; margine 100
			// spaces it apart from the four submenu rows.
			contents[a].margine = 100;
			contents[a].focus_method = BackMethod;
			contents[a].execute_method = ExitMethod;
			exitIndex = a;
			a++;
		}
		set_initFocusIndex(0);
		exitMethod = ExitMethod;
		escapeMethod = ExitMethod;
		// 他のメニューへの参照を保持する
		optionScript = GetComponent<OptionScript>();
		// Every menu here copies menuSkin from this same OptionScript, so they all style one
		// shared GUISkin object.
		menuSkin = optionScript.menuSkin;
		guiDepthContent = optionScript.guiDepthContent;
		textFont = optionScript.textFont;
		textColor = optionScript.textColor;
		buttonFont = optionScript.buttonFont;
		buttonColor = optionScript.buttonColor;
		fadeInTime = optionScript.fadeInTime;
		initExecuteMethodList();
		base.Start();
	}
	/// <summary>
	/// Raises the GU event.
	/// </summary>
	void OnGUI() {
		if (is_shown) {
			GUI.skin = menuSkin;
			// These writes change styles on that shared skin, so each menu reapplies its own fonts
			// and colours before drawing instead of relying on earlier state.
			GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);
			GUI.skin.label.normal.textColor = textColor;
			GUI.skin.button.normal.textColor = buttonColor;
			GUI.skin.button.hover.textColor = buttonColor;
			GUI.skin.button.active.textColor = buttonColor;
			GUI.skin.button.focused.textColor = buttonColor;
			GUI.skin.label.font = textFont;
			GUI.skin.button.font = buttonFont;
			GUI.skin.button.alignment = TextAnchor.MiddleLeft;
		}
		base.OnGUI();
		if(is_shown) Common.MenuUpdateExplanation();
	}
	/// <summary>
	/// Opens the record menu.
	/// </summary>
	void OpenRecordMenu() {
		// Hands control back to the OptionScript menu.
		optionScript.Activate();
		optionScript.Show();
		return;
	}
	/// <summary>
	/// Opens the full screen submenu.
	/// </summary>
	void OpenFullScreen() {
		// Focus moves to the row that opened the submenu; MenuVideoSettingsList reads focusIndex
		// each frame and mirrors it.
		focusIndex = fullScreenIndex;
		// The new chain runs close, cancel sound, then this class's private Activate, in that
		// order; MenuVideoSettingsList copies these delegates into its rows each frame, so its
		// matching row runs the same chain.
		contents[fullScreenIndex].execute_method = CloseFullScreen;
		contents[fullScreenIndex].execute_method += SystemManager.PlayCancelSE;
		contents[fullScreenIndex].execute_method += Activate;
		menuFullScreen.Activate();
		menuFullScreen.Show();
		return;
	}
	/// <summary>
	/// Closes the full screen submenu.
	/// </summary>
	void CloseFullScreen() {
		menuFullScreen.Deactivate();
		menuFullScreen.Hide();
		return;
	}
	/// <summary>
	/// Opens the resolution submenu.
	/// </summary>
	void OpenResolution() {
		focusIndex = resolutionIndex;
		contents[resolutionIndex].execute_method = CloseResolution;
		contents[resolutionIndex].execute_method += SystemManager.PlayCancelSE;
		contents[resolutionIndex].execute_method += Activate;
		menuResolution.Activate();
		menuResolution.Show();
		return;
	}
	/// <summary>
	/// Closes the resolution submenu.
	/// </summary>
	void CloseResolution() {
		menuResolution.Deactivate();
		menuResolution.Hide();
		return;
	}
	/// <summary>
	/// Opens the target frame rate submenu.
	/// </summary>
	void OpenTargetFrameRate() {
		focusIndex = targetFrameRateIndex;
		contents[targetFrameRateIndex].execute_method = CloseTargetFrameRate;
		contents[targetFrameRateIndex].execute_method += SystemManager.PlayCancelSE;
		contents[targetFrameRateIndex].execute_method += Activate;
		menuTargetFrameRate.Activate();
		menuTargetFrameRate.Show();
		return;
	}
	/// <summary>
	/// Closes the target frame rate submenu.
	/// </summary>
	void CloseTargetFrameRate() {
		menuTargetFrameRate.Deactivate();
		menuTargetFrameRate.Hide();
		return;
	}
	/// <summary>
	/// Opens the frame rate display submenu.
	/// </summary>
	void OpenShowFrameRate() {
		focusIndex = showFrameRateIndex;
		contents[showFrameRateIndex].execute_method = CloseShowFrameRate;
		contents[showFrameRateIndex].execute_method += SystemManager.PlayCancelSE;
		contents[showFrameRateIndex].execute_method += Activate;
		menuShowFrameRate.Activate();
		menuShowFrameRate.Show();
		return;
	}
	/// <summary>
	/// Closes the frame rate display submenu.
	/// </summary>
	void CloseShowFrameRate() {
		menuShowFrameRate.Deactivate();
		menuShowFrameRate.Hide();
		return;
	}
	void CloseVideoSettingsList() {
		menuVideoSettingsList.Hide();
		return;
	}
	/// <summary>
	/// Changes the full screen.
	/// </summary>
	void FullScreenMethod() {
		SystemManager.PlayDecisionSE();
		// Closing all four submenus and deactivating this menu first means that, through these row
		// methods, at most one submenu is active at a time.
		CloseAllSubMenu();
		OpenFullScreen();
		return;
	}
	/// <summary>
	/// Resolutions the method.
	/// </summary>
	void ResolutionMethod() {
		SystemManager.PlayDecisionSE();
		CloseAllSubMenu();
		OpenResolution();
		return;
	}
	/// <summary>
	/// Targets the frame rate method.
	/// </summary>
	void TargetFrameRateMethod() {
		SystemManager.PlayDecisionSE();
		CloseAllSubMenu();
		OpenTargetFrameRate();
		return;
	}
	void ShowFrameRateMethod() {
		SystemManager.PlayDecisionSE();
		CloseAllSubMenu();
		OpenShowFrameRate();
		return;
	}
	/// <summary>
	/// Activate this instance.
	/// </summary>
	void Activate() {
		// Private, so only code in this class reaches it, including the chains built in the Open
		// methods; other classes calling Activate on this menu get the inherited method.
		menuVideoSettingsList.Activate();
		base.Activate();
	}
	/// <summary>
	/// Deactivate this instance.
	/// </summary>
	void Deactivate() {
		// Saves, then deactivates the list along with this menu.
		SaveLoad.Save();
		menuVideoSettingsList.Deactivate();
		base.Deactivate();
	}
	/// <summary>
	/// Closes all sub menu.
	/// </summary>
	void CloseAllSubMenu() {
		SaveLoad.Save();
		// This class's Deactivate, so the list is deactivated too; submenus that are not open
		// still get Deactivate and Hide, and MenuTargetFrameRate and MenuShowFrameRate save again
		// in theirs.
		Deactivate();
		CloseFullScreen();
		CloseResolution();
		CloseTargetFrameRate();
		CloseShowFrameRate();
	}
	/// <summary>
	/// Exits the method.
	/// </summary>
	void ExitMethod() {
		SaveLoad.Save();
		SystemManager.PlayCancelSE();
		CloseAllSubMenu();
		Hide();
		// The list only needs hiding here; CloseAllSubMenu has already deactivated it through
		// Deactivate.
		CloseVideoSettingsList();
		OpenRecordMenu();
		return;
	}
}
