/*
 * Runs a keyboard key-binding menu built on MenuButtonListScript. Start fills the inherited
 * contents list with one sensitivity row, a block of binding rows and three command rows (save,
 * reset, exit), and records each row's position in an index field. On every OnGUI pass, contents
 * is re-split into contentsA, contentsB and contentsC by fixed counts and the sensitivity slider
 * is drawn. DrawButtons then renders group B in a scroll view, beside contentsD labels that show
 * the keys bound in the active Common.MyAccount.keyConfig entry, and handles keyboard and mouse
 * input. Picking a binding row hands control to the MenuSettingKey component created in Awake, and
 * the exit row returns to the controller settings menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Expects OptionScript, MenuControllerSettings, MenuControllerSettingsList and MenuKeyConfig on
/// the same GameObject. Start reads the first three with GetComponent and dereferences optionScript
/// at once, and ExitMethod uses all four.
/// </summary>
public class MenuKeyboard : MenuButtonListScript
{
	/// <summary>
	/// These style fields are overwritten in Start with the values from optionScript, so values set
	/// in the Inspector are replaced.
	/// </summary>
	public GUISkin menuSkin;
	public Font textFont;
	public Color textColor;
	public Font buttonFont;
	public Color buttonColor;

	/// <summary>
	/// Assigned in Start by GetComponent, replacing any Inspector value.
	/// </summary>
	public OptionScript optionScript;
	public MenuControllerSettings menuControllerSettings;
	public MenuControllerSettingsList menuControllerSettingsList;
	/// <summary>
	/// Created in Awake as a new component on this GameObject. It hosts the key capture screen that
	/// SettingKeyMethod opens.
	/// </summary>
	public MenuSettingKey menuSettingKey;

	/// <summary>
	/// Index of the exit row in contents, set in Start: 22 when the menu-setting rows are off and
	/// 28 when they are on.
	/// </summary>
	public int exitIndex;

	/// <summary>
	/// Always 0 once Start runs. Update adjusts sensitivity with left/right only while focusIndex
	/// equals this value.
	/// </summary>
	public int sensitivityIndex;
	/// <summary>
	/// Slider geometry, passed through Common.RectCenter in OnGUI. The Min and Max labels are
	/// placed relative to these values.
	/// </summary>
	public float sliderPositionX = -50;
	public float sliderPositionY = -350;
	public float sliderLength = 500;
	public float sliderHeight = 60;
	/// <summary>
	/// Frame count from which Update measures the slider repeat interval. It moves forward by
	/// sliderControlDuration each time the interval elapses.
	/// </summary>
	public int triggerFrame = 0;
	/// <summary>
	/// Number of frames between repeated left/right sensitivity steps, derived in Start from
	/// sliderControlSecond.
	/// </summary>
	public int sliderControlDuration;
	public float sliderControlSecond = 0.05f;

	/// <summary>
	/// Each binding index is a position in contents. Rows 1 to 13 (missile to yawRight) form the
	/// left column and rows 14 to 19 (pitchUp to hudMode) form the right column.
	/// </summary>
	public int missileIndex;
	public int gunIndex;
	public int targetIndex;
	public int targetReverseIndex;
	public int weaponIndex;
	public int flareIndex;
	public int limiterIndex;
	public int radarIndex;
	public int pauseIndex;
	public int throttleUpIndex;
	public int throttleDownIndex;
	public int yawLeftIndex;
	public int yawRightIndex;
	public int pitchUpIndex;
	public int pitchDownIndex;
	public int rollLeftIndex;
	public int rollRightIndex;
	public int viewModeIndex;
	public int hudModeIndex;
	/// <summary>
	/// The six menu indices are assigned only when isMenuSettingEnabled is true (rows 20 to 25);
	/// otherwise they stay 0.
	/// </summary>
	public int menuUpIndex;
	public int menuDownIndex;
	public int menuLeftIndex;
	public int menuRightIndex;
	public int menuSelectIndex;
	public int menuCancelIndex;

	public int resetIndex;
	/// <summary>
	/// Read in Awake, where it is copied to menuSettingKey, and in Start, where it adds six rows.
	/// Changing it later rebuilds nothing.
	/// </summary>
	public bool isMenuSettingEnabled;

	/// <summary>
	/// Number of group-B rows visible in the scroll view at once. It also sets the view's height.
	/// </summary>
	public int viewNum = 9;
	/// <summary>
	/// Local index within contentsB of the top visible row.
	/// </summary>
	public int headIndex = 0;
	/// <summary>
	/// Scroll offset in pixels. DrawButtons recomputes it from headIndex before drawing and
	/// converts it back to headIndex afterwards.
	/// </summary>
	public Vector2 scrollViewVector = Vector2.zero;

	/// <summary>
	/// contentsA, contentsB and contentsC hold the same Contents objects as contents, so a change
	/// made through one list is seen through the other.
	/// </summary>
	public List<Common.Contents> contentsA;
	public List<Common.Contents> contentsB;
	public List<Common.Contents> contentsC;
	/// <summary>
	/// Holds its own Contents objects, one per group-B row. DrawButtons overwrites their names with
	/// the bound key names every pass and draws them as labels, not buttons.
	/// </summary>
	public List<Common.Contents> contentsD;
	/// <summary>
	/// Group sizes: A has 1 row, B has 19 or 25, C has 3. They must match the rows Start adds,
	/// because OnGUI copies contents into the groups by these counts.
	/// </summary>
	public int contentsAnum;
	public int contentsBnum;
	public int contentsCnum;

	/// <summary>
	/// Index of the save row; OnGUI rewrites its text and action from isSaved.
	/// </summary>
	public int saveKeyboardIndex;
	/// <summary>
	/// True after a successful SaveKeyboardMethod. It is cleared when sensitivity changes, on
	/// reset, or when Common.MyAccount.usingConfig no longer matches savedConfig.
	/// </summary>
	public bool isSaved;
	/// <summary>
	/// Config slot that isSaved refers to; -1 until the first save, reset or sensitivity change.
	/// </summary>
	public int savedConfig = -1;
	/// <summary>
	/// Base name of the last saved file, without the "Save/" folder or the ".xml" extension.
	/// </summary>
	public string fileName = String.Empty;

	/// <summary>
	/// Runs before Start, so menuSettingKey and its copy of isMenuSettingEnabled already exist
	/// before any row can open it.
	/// </summary>
	void Awake()
	{
		menuSettingKey = gameObject.AddComponent<MenuSettingKey>();
		menuSettingKey.isMenuSettingEnabled = this.isMenuSettingEnabled;
	}

	protected void Start()
	{
		is_activated = false;
		is_shown = false;
		// DrawButtons handles menu keys only while keyWait is at or below zero.
		keyWait = Common.keyWaitDefaultTime;

		// Update measures repeat intervals from this frame onward.
		triggerFrame = Time.frameCount;
		// Converts seconds to frames using the current frame time, truncating. With deltaTime
		// 0.02, 0.05 / 0.02 = 2.5 gives 2 frames. Any deltaTime above 0.05 gives 0, which the next
		// check raises to 1.
		sliderControlDuration = (int)(sliderControlSecond / Time.deltaTime);
		if (sliderControlDuration <= 0)
		{
			sliderControlDuration = 1;
		}

		contentsAnum = 1;
		contentsBnum = 19;
		// The six menu-direction and select/cancel rows exist only with this flag, so group B
		// grows from 19 to 25 rows.
		if (isMenuSettingEnabled)
		{
			contentsBnum += 6;
		}
		contentsCnum = 3;
		int capacity = contentsAnum + contentsBnum + contentsCnum;
		this.contents = new List<Common.Contents>(capacity);
		this.contentsA = new List<Common.Contents>(contentsAnum);
		this.contentsB = new List<Common.Contents>(contentsBnum);
		this.contentsC = new List<Common.Contents>(contentsCnum);
		// A List created with a capacity argument has exactly that Capacity, so the loop adds
		// contentsBnum blank entries. LoadContentsFromAccountKeyConfig writes into them by index
		// and needs them all present.
		this.contentsD = new List<Common.Contents>(contentsBnum);
		for (int i = 0; i < contentsD.Capacity; ++i)
		{
			this.contentsD.Add(new Common.Contents());
		}

		optionScript = GetComponent<OptionScript>();
		menuControllerSettings = GetComponent<MenuControllerSettings>();
		menuControllerSettingsList = GetComponent<MenuControllerSettingsList>();

		// These layout locals are reused and reassigned before each block of rows.
		float ctrX = -650.0f;
		float ctrY = -350.0f;
		float size = 45.0f;
		float length = 500.0f;
		// Row height is 1.4 times the font size: 45 × 1.4 = 63 for the sensitivity row.
		float height = size * 1.4f;
		int index = 0;

		index = 0;
		contents.Add(new Common.Contents());
		// Each row name starts with a space and passes its text through Gettext for translation.
		contents[index].name = " " + Gettext.VS.Strings.T("キー感度");
		contents[index].explanation = Gettext.VS.Strings.T("キーボードの反応感度を\n0～100の範囲で設定します");
		// The sensitivity row's focus and execute actions do nothing. Its value changes only
		// through the slider drawn in OnGUI and the left/right repeat in Update.
		contents[index].focus_method = new Action(Common.NullMethod);
		contents[index].execute_method = new Action(Common.NullMethod);
		contents[index].posX = ctrX;
		contents[index].posY = ctrY;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		sensitivityIndex = index;

		index++;
		ctrX = -650.0f;
		// -287 is the sensitivity row's top plus its height (-350 + 63), so the left column starts
		// directly below it.
		ctrY = -287;
		size = 30.0f;
		length = 300.0f;
		height = size * 1.4f;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("ミサイル発射");
		contents[index].explanation = Gettext.VS.Strings.T("ミサイルを発射するキーを設定します");
		// The focus action is a two-delegate chain: BackMethod, then ForwardMethod. DrawButtons
		// invokes it every frame while this row is focused and no OK input is pending.
		contents[index].focus_method = new Action(this.BackMethod);
		contents[index].focus_method += new Action(this.ForwardMethod);
		contents[index].execute_method = new Action(this.MissileMethod);
		contents[index].posX = ctrX;
		contents[index].posY = ctrY;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		missileIndex = index;

		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("機銃発射");
		contents[index].explanation = Gettext.VS.Strings.T("機銃を発射するキーを設定します");
		contents[index].focus_method = new Action(this.BackMethod);
		contents[index].focus_method += new Action(this.ForwardMethod);
		contents[index].execute_method = new Action(this.GunMethod);
		contents[index].posX = ctrX;
		// Each following row is stacked under the previous one. For gun this is -287 + 42 +
		// margine, since size 30 gives height 42.
		contents[index].posY = contents[index-1].posY + contents[index-1].height + contents[index].margine;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		gunIndex = index;

		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("ターゲット切替(順)");
		contents[index].explanation = Gettext.VS.Strings.T("ターゲットを順送りで切り替えるキーを設定します");
		contents[index].focus_method = new Action(this.BackMethod);
		contents[index].focus_method += new Action(this.ForwardMethod);
		contents[index].execute_method = new Action(this.TargetMethod);
		contents[index].posX = ctrX;
		contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		targetIndex = index;

		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("ターゲット切替(逆)");
		contents[index].explanation = Gettext.VS.Strings.T("ターゲットを逆送りで切り替えるキーを設定します");
		contents[index].focus_method = new Action(this.BackMethod);
		contents[index].focus_method += new Action(this.ForwardMethod);
		contents[index].execute_method = new Action(this.TargetReverseMethod);
		contents[index].posX = ctrX;
		contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		targetReverseIndex = index;

		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("兵装切替");
		contents[index].explanation = Gettext.VS.Strings.T("兵装を切り替えるキーを設定します");
		contents[index].focus_method = new Action(this.BackMethod);
		contents[index].focus_method += new Action(this.ForwardMethod);
		contents[index].execute_method = new Action(this.WeaponMethod);
		contents[index].posX = ctrX;
		contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		weaponIndex = index;

		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("フレア射出");
		contents[index].explanation = Gettext.VS.Strings.T("フレアを射出するキーを設定します");
		contents[index].focus_method = new Action(this.BackMethod);
		contents[index].focus_method += new Action(this.ForwardMethod);
		contents[index].execute_method = new Action(this.FlareMethod);
		contents[index].posX = ctrX;
		contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		flareIndex = index;

		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("リミッターカット");
		contents[index].explanation = Gettext.VS.Strings.T("押している間、リミッターを一時的にカットし\n機動性を向上するキーを設定します");
		contents[index].focus_method = new Action(this.BackMethod);
		contents[index].focus_method += new Action(this.ForwardMethod);
		contents[index].execute_method = new Action(this.LimiterMethod);
		contents[index].posX = ctrX;
		contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		limiterIndex = index;

		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("拡大マップ表示");
		contents[index].explanation = Gettext.VS.Strings.T("フィールド全体の拡大マップを表示するキーを設定します");
		contents[index].focus_method = new Action(this.BackMethod);
		contents[index].focus_method += new Action(this.ForwardMethod);
		contents[index].execute_method = new Action(this.RadarMethod);
		contents[index].posX = ctrX;
		contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		radarIndex = index;

		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("ポーズ");
		contents[index].explanation = Gettext.VS.Strings.T("ゲーム中にポーズ・一時停止するキーを設定します");
		contents[index].focus_method = new Action(this.BackMethod);
		contents[index].focus_method += new Action(this.ForwardMethod);
		contents[index].execute_method = new Action(this.PauseMethod);
		contents[index].posX = ctrX;
		contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		pauseIndex = index;

		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("加速");
		contents[index].explanation = Gettext.VS.Strings.T("加速を入力するキーを設定します");
		contents[index].focus_method = new Action(this.BackMethod);
		contents[index].focus_method += new Action(this.ForwardMethod);
		contents[index].execute_method = new Action(this.ThrottleUpMethod);
		contents[index].posX = ctrX;
		contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		throttleUpIndex = index;

		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("減速");
		contents[index].explanation = Gettext.VS.Strings.T("減速を入力するキーを設定します");
		contents[index].focus_method = new Action(this.BackMethod);
		contents[index].focus_method += new Action(this.ForwardMethod);
		contents[index].execute_method = new Action(this.ThrottleDownMethod);
		contents[index].posX = ctrX;
		contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		throttleDownIndex = index;

		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("左ヨー");
		contents[index].explanation = Gettext.VS.Strings.T("左ヨーを入力するキーを設定します");
		contents[index].focus_method = new Action(this.BackMethod);
		contents[index].focus_method += new Action(this.ForwardMethod);
		contents[index].execute_method = new Action(this.YawLeftMethod);
		contents[index].posX = ctrX;
		contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		yawLeftIndex = index;

		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("右ヨー");
		contents[index].explanation = Gettext.VS.Strings.T("右ヨーを入力するキーを設定します");
		contents[index].focus_method = new Action(this.BackMethod);
		contents[index].focus_method += new Action(this.ForwardMethod);
		contents[index].execute_method = new Action(this.YawRightMethod);
		contents[index].posX = ctrX;
		contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		yawRightIndex = index;

		// The right column restarts at the same top as the sensitivity row (y -350), at x 70 with
		// narrower 180-wide buttons.
		ctrX = 70.0f;
		ctrY = -350.0f;
		size = 30.0f;
		length = 180.0f;
		height = size * 1.4f;

		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("上昇");
		contents[index].explanation = Gettext.VS.Strings.T("上昇を入力するキーを設定します");
		contents[index].focus_method = new Action(this.BackMethod);
		contents[index].focus_method += new Action(this.ForwardMethod);
		contents[index].execute_method = new Action(this.PitchUpMethod);
		contents[index].posX = ctrX;
		contents[index].posY = ctrY;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		pitchUpIndex = index;

		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("下降");
		contents[index].explanation = Gettext.VS.Strings.T("下降を入力するキーを設定します");
		contents[index].focus_method = new Action(this.BackMethod);
		contents[index].focus_method += new Action(this.ForwardMethod);
		contents[index].execute_method = new Action(this.PitchDownMethod);
		contents[index].posX = ctrX;
		contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		pitchDownIndex = index;

		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("左ロール");
		contents[index].explanation = Gettext.VS.Strings.T("左ロールを入力するキーを設定します");
		contents[index].focus_method = new Action(this.BackMethod);
		contents[index].focus_method += new Action(this.ForwardMethod);
		contents[index].execute_method = new Action(this.RollLeftMethod);
		contents[index].posX = ctrX;
		contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		rollLeftIndex = index;

		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("右ロール");
		contents[index].explanation = Gettext.VS.Strings.T("右ロールを入力するキーを設定します");
		contents[index].focus_method = new Action(this.BackMethod);
		contents[index].focus_method += new Action(this.ForwardMethod);
		contents[index].execute_method = new Action(this.RollRightMethod);
		contents[index].posX = ctrX;
		contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		rollRightIndex = index;

		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("視点変更");
		contents[index].explanation = Gettext.VS.Strings.T("後方視点/コクピット視点を切り替える\nキーを設定します");
		contents[index].focus_method = new Action(this.BackMethod);
		contents[index].focus_method += new Action(this.ForwardMethod);
		contents[index].execute_method = new Action(this.ViewModeMethod);
		contents[index].posX = ctrX;
		contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		viewModeIndex = index;

		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("計器変更");
		contents[index].explanation = Gettext.VS.Strings.T("計器表示の有無を切り替えるキーを設定します");
		contents[index].focus_method = new Action(this.BackMethod);
		contents[index].focus_method += new Action(this.ForwardMethod);
		contents[index].execute_method = new Action(this.HudModeMethod);
		contents[index].posX = ctrX;
		contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		hudModeIndex = index;

		// When enabled, these six rows continue the right-column stack below hudMode and become
		// indices 20 to 25, inside group B.
		if (isMenuSettingEnabled)
		{
			index++;
			contents.Add(new Common.Contents());
			contents[index].name = " " + Gettext.VS.Strings.T("メニュー↑");
			contents[index].explanation = Gettext.VS.Strings.T("メニュー操作で上方向を入力するキーを設定します（未実装）");
			contents[index].focus_method = new Action(this.BackMethod);
			contents[index].focus_method += new Action(this.ForwardMethod);
			contents[index].execute_method = new Action(this.MenuUpMethod);
			contents[index].posX = ctrX;
			contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
			contents[index].size = size;
			contents[index].length = length;
			contents[index].height = height;
			contents[index].PosMode = MenuButtonAlignEnum.Center;
			menuUpIndex = index;

			index++;
			contents.Add(new Common.Contents());
			contents[index].name = " " + Gettext.VS.Strings.T("メニュー↓");
			contents[index].explanation = Gettext.VS.Strings.T("メニュー操作で下方向を入力するキーを設定します（未実装）");
			contents[index].focus_method = new Action(this.BackMethod);
			contents[index].focus_method += new Action(this.ForwardMethod);
			contents[index].execute_method = new Action(this.MenuDownMethod);
			contents[index].posX = ctrX;
			contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
			contents[index].size = size;
			contents[index].length = length;
			contents[index].height = height;
			contents[index].PosMode = MenuButtonAlignEnum.Center;
			menuDownIndex = index;

			index++;
			contents.Add(new Common.Contents());
			contents[index].name = " " + Gettext.VS.Strings.T("メニュー←");
			contents[index].explanation = Gettext.VS.Strings.T("メニュー操作で左方向を入力するキーを設定します（未実装）");
			contents[index].focus_method = new Action(this.BackMethod);
			contents[index].focus_method += new Action(this.ForwardMethod);
			contents[index].execute_method = new Action(this.MenuLeftMethod);
			contents[index].posX = ctrX;
			contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
			contents[index].size = size;
			contents[index].length = length;
			contents[index].height = height;
			contents[index].PosMode = MenuButtonAlignEnum.Center;
			menuLeftIndex = index;

			index++;
			contents.Add(new Common.Contents());
			contents[index].name = " " + Gettext.VS.Strings.T("メニュー→");
			contents[index].explanation = Gettext.VS.Strings.T("メニュー操作で右方向を入力するキーを設定します（未実装）");
			contents[index].focus_method = new Action(this.BackMethod);
			contents[index].focus_method += new Action(this.ForwardMethod);
			contents[index].execute_method = new Action(this.MenuRightMethod);
			contents[index].posX = ctrX;
			contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
			contents[index].size = size;
			contents[index].length = length;
			contents[index].height = height;
			contents[index].PosMode = MenuButtonAlignEnum.Center;
			menuRightIndex = index;

			index++;
			contents.Add(new Common.Contents());
			contents[index].name = " " + Gettext.VS.Strings.T("決定");
			contents[index].explanation = Gettext.VS.Strings.T("メニュー操作で決定を入力するキーを設定します（未実装）");
			contents[index].focus_method = new Action(this.BackMethod);
			contents[index].focus_method += new Action(this.ForwardMethod);
			contents[index].execute_method = new Action(this.MenuSelectMethod);
			contents[index].posX = ctrX;
			contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
			contents[index].size = size;
			contents[index].length = length;
			contents[index].height = height;
			contents[index].PosMode = MenuButtonAlignEnum.Center;
			menuSelectIndex = index;

			index++;
			contents.Add(new Common.Contents());
			contents[index].name = " " + Gettext.VS.Strings.T("キャンセル");
			contents[index].explanation = Gettext.VS.Strings.T("メニュー操作でキャンセルを入力するキーを設定します（未実装）");
			contents[index].focus_method = new Action(this.BackMethod);
			contents[index].focus_method += new Action(this.ForwardMethod);
			contents[index].execute_method = new Action(this.MenuCancelMethod);
			contents[index].posX = ctrX;
			contents[index].posY = contents[index - 1].posY + contents[index - 1].height + contents[index].margine;
			contents[index].size = size;
			contents[index].length = length;
			contents[index].height = height;
			contents[index].PosMode = MenuButtonAlignEnum.Center;
			menuCancelIndex = index;
		}

		// The three command rows sit at fixed heights of 240, 310 and 380, 70 apart, and are not
		// stacked on the rows above. Each is 56 high.
		ctrX = -650.0f;
		ctrY =  240f;
		size = 40.0f;
		length = 650.0f;
		height = size * 1.4f;

		index++;
		contents.Add(new Common.Contents());
		contents[index].name = " " + Gettext.VS.Strings.T("キーボード設定ファイルの保存");
		contents[index].explanation = Gettext.VS.Strings.T("キーボード設定ファイルを保存します");
		// Command rows get only BackMethod as their focus action, without ForwardMethod.
		contents[index].focus_method = new Action(this.BackMethod);
		contents[index].execute_method = new Action(this.SaveKeyboardMethod);
		contents[index].posX = ctrX;
		contents[index].posY = ctrY;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		saveKeyboardIndex = index;



		ctrX = -650.0f;
		ctrY =  310f;
		size = 40.0f;
		length = 650.0f;
		height = size * 1.4f;

		index++;
		contents.Add (new Common.Contents ());
		contents [index].name = " " + Gettext.VS.Strings.T("デフォルト設定に戻す");
		contents [index].explanation = Gettext.VS.Strings.T ("キーボードの設定を初期出荷時の状態に戻します");
		contents [index].focus_method = new Action(this.BackMethod);
		contents [index].execute_method = new Action(this.ResetMethod);
		contents [index].posX = ctrX;
		contents [index].posY = ctrY;
		contents [index].size = size;
		contents [index].length = length;
		contents [index].height = height;
		contents [index].PosMode = MenuButtonAlignEnum.Center;
		resetIndex = index;

		ctrX = -650.0f;
		ctrY =  380f;
		size = 40.0f;
		length = 650.0f;
		height = size * 1.4f;

		index++;
		contents.Add (new Common.Contents ());
		contents[index].name = " " + Gettext.VS.Strings.T("コントローラー設定に戻る");
		contents[index].explanation = Gettext.VS.Strings.T("キーボード設定を終了します");
		contents[index].focus_method = new Action(this.BackMethod);
		contents[index].execute_method = new Action(this.ExitMethod);
		contents[index].posX = ctrX;
		contents[index].posY = ctrY;
		contents[index].size = size;
		contents[index].length = length;
		contents[index].height = height;
		contents[index].PosMode = MenuButtonAlignEnum.Center;
		exitIndex = index;

		// Replaces the focus action with a no-op on the dif rows ending at yawRightIndex. With
		// menu settings enabled that is only row 13. Otherwise dif is 7, so rows 13 down to 7
		// (yawRight back to limiter) are changed.
		int dif = 1;
		if (!isMenuSettingEnabled)
		{
			dif += 6;
		}
		for (int i = yawRightIndex; i > yawRightIndex-dif; --i)
		{
			contents[i].focus_method = new Action(Common.NullMethod);
		}

		// Starts focus on the sensitivity row.
		set_initFocusIndex( 0 );

		// Both the exit action and the escape action return to the controller settings.
		// DrawButtons calls exitMethod when tempInputCancel is set.
		this.exitMethod = new Action( this.ExitMethod );
		this.escapeMethod = new Action( this.ExitMethod );

		// Styling comes from the OptionScript found above; a missing component would throw here.
		menuSkin = optionScript.menuSkin;
		guiDepthContent = optionScript.guiDepthContent;
		textFont = optionScript.textFont;
		textColor = optionScript.textColor;
		buttonFont = optionScript.buttonFont;
		buttonColor = optionScript.buttonColor;
		fadeInTime = optionScript.fadeInTime;

		initExecuteMethodList();

		// The base Start runs last, after all rows and actions exist.
		base.Start();
	}
	
	/// <summary>
	/// Has the same name as the base member, so callers holding a MenuKeyboard reach this wrapper,
	/// which only forwards.
	/// </summary>
	public void Activate()
	{
		base.Activate();
	}
	/// <summary>
	/// Resets the remembered focus to row 0 and writes data through SaveLoad.Save before
	/// deactivating. SettingKeyMethod and ExitMethod call SaveLoad.Save themselves and then this,
	/// so each of them saves twice.
	/// </summary>
	public void Deactivate()
	{
		set_initFocusIndex(0);
		SaveLoad.Save();
		base.Deactivate();
	}

	/// <summary>
	/// Lets other scripts trigger the drawing that OnGUI performs, since OnGUI itself is private.
	/// </summary>
	public void CallOnGUI()
	{
		OnGUI();
	}

	void OnGUI()
	{
		// If the active config slot changed since the last save, the saved state belongs to
		// another slot and is dropped.
		if (this.isSaved && this.savedConfig != Common.MyAccount.usingConfig)
		{
			this.isSaved = false;
			this.fileName = String.Empty;
			this.savedConfig = Common.MyAccount.usingConfig;
		}
		if (this.isSaved)
		{
			// After a save, the row shows the file name, and its explanation reports the save.
			contents[saveKeyboardIndex].name = " " + fileName + ".xml";
			contents[saveKeyboardIndex].explanation = Gettext.VS.Strings.T(
				"キーボード設定ファイルを") + "\n" + fileName + Gettext.VS.Strings.T(".xmlに保存しました");
			// The no-op stops the row from saving again until isSaved is cleared, which restores
			// SaveKeyboardMethod in the else branch.
			contents[saveKeyboardIndex].execute_method = new Action(Common.NullMethod);
		}
		else
		{
			contents[saveKeyboardIndex].name = " " + Gettext.VS.Strings.T("キーボード設定ファイルの保存");
			contents[saveKeyboardIndex].explanation = Gettext.VS.Strings.T("キーボード設定ファイルを保存します");
			contents[saveKeyboardIndex].execute_method = new Action(this.SaveKeyboardMethod);
		}


		// The groups are rebuilt every pass from contents by the fixed counts: A is contents[0], B
		// is contents[1 .. contentsBnum], and C is the next three rows.
		contentsA.Clear();
		contentsB.Clear();
		contentsC.Clear();
		for (int i = 0; i < contentsAnum; ++i) 
		{
			contentsA.Add( contents[ i ] );
		}
		for (int i = contentsAnum; i < contentsBnum+contentsAnum; ++i) 
		{
			contentsB.Add( contents[ i ] );
		}
		for (int i = contentsBnum+contentsAnum; i < contentsBnum+contentsCnum+contentsAnum; ++i) 
		{
			contentsC.Add( contents[ i ] );
		}

		if( is_shown )
		{
			GUI.skin = this.menuSkin;
			// Color.black has only alpha set, so this subtracts from alpha alone. With fadeInTime
			// 1 and 0.25 s since level load, alpha is 1 − 0.75 = 0.25; from fadeInTime onward it
			// is 1.
			GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);

			GUI.skin.label.normal.textColor = this.textColor;
			GUI.skin.button.normal.textColor = this.buttonColor;
			GUI.skin.button.hover.textColor = this.buttonColor;
			GUI.skin.button.active.textColor = this.buttonColor;
			GUI.skin.button.focused.textColor = this.buttonColor;
			GUI.skin.label.font = this.textFont;
			GUI.skin.button.font = this.buttonFont;
			GUI.skin.button.alignment = TextAnchor.MiddleLeft;

			// Sizes are scaled from a 1080-pixel reference height. At 720 pixels, 24 × 720 / 1080
			// = 16.
			GUI.skin.horizontalSlider.fixedHeight = (int)(24.0f * Screen.height / 1080.0f);
			GUI.skin.horizontalSliderThumb.overflow.top = (int)(6.0f * Screen.height / 1080.0f);
			GUI.skin.horizontalSliderThumb.overflow.bottom = (int)(6.0f * Screen.height / 1080.0f);
			GUI.skin.horizontalSliderThumb.fixedHeight = (int)(24.0f * Screen.height / 1080.0f);
			GUI.skin.horizontalSliderThumb.fixedWidth = (int)(80f * Screen.height / 1080.0f);

			GUI.Label(Common.RectCenter(sliderPositionX - 95 ,sliderPositionY - 5 ,100 ,sliderHeight), Gettext.VS.Strings.T("Min"));

			// The slider edits the active config's keyboardSensitivity directly over the range 0
			// to 1.
			float sliderValue = GUI.HorizontalSlider(Common.RectCenter(sliderPositionX  ,sliderPositionY + 0.25f * sliderHeight ,sliderLength ,sliderHeight),
			                      Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity, 0.0f, 1.0f);


			GUI.Label(Common.RectCenter(sliderPositionX + sliderLength -10,sliderPositionY - 5 ,100 ,sliderHeight), Gettext.VS.Strings.T("Max"));

			// The value is snapped to steps of 0.02, for example 0.537 × 50 = 26.85, rounded to
			// 27, giving 0.54. The saved state is cleared only when the snapped value differs from
			// the stored one, so merely drawing the slider does not clear it.
			if (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity !=
					Mathf.Clamp(Mathf.Round(sliderValue * 50.0f) / 50.0f, 0,1))
			{
				this.isSaved = false;
				this.fileName = String.Empty;
				this.savedConfig = Common.MyAccount.usingConfig;
			}
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity = 
				Mathf.Clamp(Mathf.Round(sliderValue * 50.0f) / 50.0f, 0,1);

			GUI.skin.button.alignment = TextAnchor.MiddleCenter;
			// Shows the sensitivity as a whole percentage; 0.54 is shown as "54".
			GUI.Label(Common.RectCenter(-280,-350	,150 ,56),"" + (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity * 100).ToString("F0"));

			GUI.skin.button.alignment = TextAnchor.MiddleLeft;
		}

		// Called even when hidden; DrawButtons returns at once in that case.
		DrawButtons();


		if (is_shown)
		{
			Common.MenuUpdateExplanation();
		}
	}


	
	/// <summary>
	/// Writes into contents_in, one entry per group-B row, the display name of the key bound for
	/// that row in the active keyConfig, or dashes when no valid key is bound.
	/// </summary>
	void LoadContentsFromAccountKeyConfig(ref List<Common.Contents> contents_in)
	{
		foreach (var v in contents_in)
		{
			// Names are blanked first, so a row whose key code fails the validity check ends with
			// the dash placeholder.
			v.name = String.Empty;
		}


		if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.missile))
		{
			// Row indices count from the start of contents, so subtracting contentsA.Count (1)
			// gives the position in contents_in: missileIndex 1 maps to 0 and hudModeIndex 19 maps
			// to 18. This relies on OnGUI having filled contentsA before DrawButtons runs.
			contents_in[missileIndex - contentsA.Count].name = 
				Common.GetKeyName(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.missile)
					+ contents_in[missileIndex  - contentsA.Count].name;
		}
		if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.gun))
		{
			contents_in[gunIndex - contentsA.Count].name = 
				Common.GetKeyName(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.gun)
					+ contents_in[gunIndex - contentsA.Count].name;
		}
		if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.target))
		{
			contents_in[targetIndex - contentsA.Count].name = 
				Common.GetKeyName(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.target)
					+ contents_in[targetIndex - contentsA.Count].name;
		}
		if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.targetReverse))
		{
			contents_in[targetReverseIndex - contentsA.Count].name = 
				Common.GetKeyName(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.targetReverse)
					+ contents_in[targetReverseIndex - contentsA.Count].name;
		}
		if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.weapon))
		{
			contents_in[weaponIndex - contentsA.Count].name = 
				Common.GetKeyName(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.weapon) 
					+ contents_in[weaponIndex - contentsA.Count].name;
		}
		if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.flare))
		{
			contents_in[flareIndex - contentsA.Count].name = 
				Common.GetKeyName(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.flare)
					+ contents_in[flareIndex - contentsA.Count].name;
		}
		if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.limiter))
		{
			contents_in[limiterIndex - contentsA.Count].name = 
				Common.GetKeyName(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.limiter)
					+ contents_in[limiterIndex - contentsA.Count].name;
		}
		if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.radar))
		{
			contents_in[radarIndex - contentsA.Count].name = 
				Common.GetKeyName(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.radar)
					+ contents_in[radarIndex - contentsA.Count].name;
		}
		if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.pause))
		{
			contents_in[pauseIndex - contentsA.Count].name = 
				Common.GetKeyName(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.pause)
					+ contents_in[pauseIndex - contentsA.Count].name;
		}
		if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.throttleUp))
		{
			contents_in[throttleUpIndex - contentsA.Count].name = 
				Common.GetKeyName(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.throttleUp)
					+ contents_in[throttleUpIndex - contentsA.Count].name;
		}
		if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.throttleDown))
		{
			contents_in[throttleDownIndex - contentsA.Count].name = 
				Common.GetKeyName(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.throttleDown)
					+ contents_in[throttleDownIndex - contentsA.Count].name;
		}
		if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.yawLeft))
		{
			contents_in[yawLeftIndex - contentsA.Count].name = 
				Common.GetKeyName(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.yawLeft)
					+ contents_in[yawLeftIndex - contentsA.Count].name;
		}
		if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.yawRight))
		{
			contents_in[yawRightIndex - contentsA.Count].name = 
				Common.GetKeyName(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.yawRight)
					+ contents_in[yawRightIndex - contentsA.Count].name;
		}
		if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.pitchUp))
		{
			contents_in[pitchUpIndex - contentsA.Count].name = 
				Common.GetKeyName(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.pitchUp) 
					+ contents_in[pitchUpIndex - contentsA.Count].name;
		}
		if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.pitchDown))
		{
			contents_in[pitchDownIndex - contentsA.Count].name = 
				Common.GetKeyName(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.pitchDown)
					+ contents_in[pitchDownIndex - contentsA.Count].name;
		}
		if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.rollLeft))
		{
			contents_in[rollLeftIndex - contentsA.Count].name = 
				Common.GetKeyName(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.rollLeft)
					+ contents_in[rollLeftIndex - contentsA.Count].name;
		}
		if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.rollRight))
		{
			contents_in[rollRightIndex - contentsA.Count].name =
				Common.GetKeyName(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.rollRight)
					+ contents_in[rollRightIndex - contentsA.Count].name;
		}
		if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.viewMode))
		{
			contents_in[viewModeIndex - contentsA.Count].name = 
				Common.GetKeyName(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.viewMode)
					+ contents_in[viewModeIndex - contentsA.Count].name;
		}
		if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.hudMode))
		{
			contents_in[hudModeIndex - contentsA.Count].name =
				Common.GetKeyName(Common.MyAccount.keyConfig[(int)Common.MyAccount.usingConfig].keyboard.hudMode)
					+ contents_in[hudModeIndex - contentsA.Count].name;
		}
		// These six bindings are read only when their rows exist; otherwise their indices are 0.
		if (isMenuSettingEnabled)
		{
			if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.menuUp))
			{
				contents_in[menuUpIndex - contentsA.Count].name = 
					Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.menuUp)
						+ contents_in[menuUpIndex - contentsA.Count].name;
			}
			if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.menuDown))
			{
				contents_in[menuDownIndex - contentsA.Count].name =
					Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.menuDown)
						+ contents_in[menuDownIndex - contentsA.Count].name;
			}
			if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.menuLeft))
			{
				contents_in[menuLeftIndex - contentsA.Count].name =
					Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.menuLeft)
						+ contents_in[menuLeftIndex - contentsA.Count].name;
			}
			if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.menuRight))
			{
				contents_in[menuRightIndex - contentsA.Count].name =
					Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.menuRight)
						+ contents_in[menuRightIndex - contentsA.Count].name;
			}
			if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.menuSelect))
			{
				contents_in[menuSelectIndex - contentsA.Count].name =
					Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.menuSelect)
						+ contents_in[menuSelectIndex - contentsA.Count].name;
			}
			if (Common.isValidKeyboardKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.menuCancel))
			{
				contents_in[menuCancelIndex - contentsA.Count].name =
					Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboard.menuCancel)
						+ contents_in[menuCancelIndex - contentsA.Count].name;
			}
		}
		// Unbound rows get a fixed dash string so the label column is never empty.
		foreach (var v in contents_in)
		{
			if (v.name == String.Empty)
			{
				v.name = "----------";
			}
		}
	}

	/// <summary>
	/// Sets the inherited layout fields used for group B and its scroll view. Each row is
	/// buttonSize × 1.4 = 49 high.
	/// </summary>
	private void ButtonSetting()
	{
		buttonPos = new Vector2(-650.0f, -250.0f);
		buttonSize = 35;
		buttonLength = 640;
		buttonAlign = MenuButtonAlignEnum.Left;
	}

	/// <summary>
	/// Draws the three groups and the key labels, turns per-group selection and hover results back
	/// into indices into contents, and then handles keyboard navigation, OK/cancel, mouse clicks
	/// and mouse hover.
	/// </summary>
	void DrawButtons()
	{
		if( !is_shown )
		{
			return;
		}

		// Refreshes the key labels every pass, so a key stored by menuSettingKey appears as soon
		// as it is set.
		LoadContentsFromAccountKeyConfig(ref this.contentsD);

		
		GUI.depth = guiDepthContent;

		// For each group: select* is the clicked row, ofus* is the focused row and ofvm* is the
		// hovered row, all local to that group; -1 means none.
		int selectA, selectB, selectC;
		selectA = selectB = selectC = -1;
		int ofusA, ofusB, ofusC;
		ofusA = ofusB = ofusC = -1;
		int ofvmA, ofvmB, ofvmC;
		ofvmA = ofvmB = ofvmC = -1;

		// Converts the global focusIndex into a local index for exactly one group. With 19 B rows,
		// focusIndex 5 gives ofusB 4, and focusIndex 21 gives ofusC 1.
		if (focusIndex < this.contentsA.Count)
		{
			ofusA = focusIndex;
		}
		else if (focusIndex >= this.contentsA.Count &&
		         focusIndex < this.contentsA.Count + this.contentsB.Count)
		{
			ofusB = focusIndex - this.contentsA.Count;
		}
		else if (focusIndex >= this.contentsA.Count + this.contentsB.Count &&
		         focusIndex < this.contentsA.Count + this.contentsB.Count + this.contentsC.Count)
		{
			ofusC = focusIndex - this.contentsB.Count - this.contentsA.Count;
		}

		selectA = GUIMenuButtonListNewEach(contentsA, ofusA, true, false);
		// The hover index is read right after each list call, because the next call overwrites
		// menuButtonMouseHoverIndex.
		ofvmA = menuButtonMouseHoverIndex;


		// Moves the visible window so the focused B row is inside it. With viewNum 9, headIndex 0
		// and ofusB 12, headIndex becomes 12 − 9 + 1 = 4, showing rows 4 to 12.
		if (ofusB >= 0)
		{
			if (this.contentsB.Count > viewNum && ofusB < this.headIndex)
			{
				this.headIndex = ofusB;
			}
			else if (this.contentsB.Count > viewNum && ofusB >= this.headIndex + viewNum)
			{
				this.headIndex = ofusB - viewNum + 1;
			}
		}


		ButtonSetting();

		// Scroll sizes are scaled against a 1080-pixel reference height.
		float aspect = Screen.height / 1080.0f;

		GUI.skin.verticalScrollbar.fixedWidth = 24.0f * aspect;
		GUI.skin.verticalScrollbarThumb.fixedWidth = 24.0f * aspect;

		// Works out to headIndex rows of height 49 × aspect whenever headIndex is at most the row
		// count. At aspect 1 with headIndex 4, y is 196.
		scrollViewVector.y = buttonSize * 1.4f * this.contentsB.Count * aspect 
			* Mathf.Clamp(((float)this.headIndex) / ((float)(this.contentsB.Count)),0,1);

		// The visible area is viewNum rows tall, (int)49 × 9 + 5 = 446. The content area is as
		// tall as all B rows, so the scrollbar spans the whole list.
		this.scrollViewVector = GUI.BeginScrollView( 
		                                            Common.RectCenter( buttonPos.x,
		                                                              buttonPos.y, 
		                                                              buttonLength + 45, 
		                                                              (int)(buttonSize * 1.4f) * viewNum + 5), 
		                                            this.scrollViewVector, 
		                                            new Rect(0, 0, 470 * aspect, buttonSize * 1.4f * this.contentsB.Count * aspect
		             ) );


		// Group B is drawn from the scroll view's origin, so its rows move with the scroll offset.
		selectB = GUIMenuButtonListNew( contentsB, ofusB, buttonAlign, Vector2.zero, buttonSize, buttonLength, 
		                              true, false );
		// The key-name labels are drawn inside the same scroll view, 320 to the right of the
		// buttons, so they scroll in step with them.
		GUIMenuLabelList( contentsD, MenuButtonAlignEnum.Left, new Vector2(320.0f, 0), buttonSize, 320);

		GUI.EndScrollView();
		ofvmB = menuButtonMouseHoverIndex;

		// Snaps a scroll made by the mouse back to a whole row. With y 210, 19 rows and aspect 1,
		// p = 210 / 931 ≈ 0.226, and × 19 gives 4.29, which rounds to headIndex 4 and y 196.
		if (is_activated)
		{
			float p = this.scrollViewVector.y / 
				(buttonSize * 1.4f * this.contentsB.Count * aspect);

			this.headIndex = (int)(Mathf.Round(p * this.contentsB.Count));
			this.scrollViewVector.y = buttonSize * 1.4f * this.contentsB.Count * aspect
				* Mathf.Clamp(((float)this.headIndex) / ((float)(this.contentsB.Count)),0,1);

			// If scrolling moved the focused B row out of the window, focus jumps into it. With
			// headIndex 4 and ofusB 2, focusIndex becomes 4 + 1 = 5, the top visible row. The
			// check skips local row 0 and the case of no B focus.
			if (ofusB >= this.contentsA.Count && ofusB < this.headIndex)
			{
				focusIndex = this.headIndex + this.contentsA.Count;
			}
			else if (ofusB >= this.contentsA.Count && 
			         ofusB >= this.headIndex + viewNum)
			{
				focusIndex = this.headIndex + this.contentsA.Count + viewNum - 1;
			}
		}

		selectC = GUIMenuButtonListNewEach(contentsC, ofusC, true, false);
		ofvmC = menuButtonMouseHoverIndex;

		// メニュー選択で背景が反応する変数を設定
		selectedIndex = -1;
		// Converts a click from whichever group reported one into an index in contents by adding
		// the sizes of the groups before it.
		if (selectA >= 0)
		{
			selectedIndex = selectA;
		}
		else if (selectB >= 0)
		{
			selectedIndex = selectB + this.contentsA.Count;
		}
		else if (selectC >= 0)
		{
			selectedIndex = selectC + this.contentsB.Count + this.contentsA.Count;
		}

		// Hover is converted the same way. It uses the values captured after each list call, since
		// the field was overwritten by the last call.
		menuButtonMouseHoverIndex = -1;
		if (ofvmA >= 0)
		{
			menuButtonMouseHoverIndex = ofvmA;
		}
		else if (ofvmB >= 0)
		{
			menuButtonMouseHoverIndex = ofvmB + this.contentsA.Count;
		}
		else if (ofvmC >= 0)
		{
			menuButtonMouseHoverIndex = ofvmC + this.contentsB.Count + this.contentsA.Count;

		}

		// Any right mouse button activity cancels a click in this pass.
		if (Input.GetMouseButton(1) || 
		    Input.GetMouseButtonDown(1) || 
		    Input.GetMouseButtonUp(1) )
		{
			selectedIndex = -1;
		}

		// メニュー選択
		if ( selectedIndex < 0 && keyWait <= 0.0f )
		{
			if ( is_activated )
			{
				
				// Down moves focus forward and wraps from the last row to 0. Reaching row 0 also
				// scrolls group B back to the top.
				if ( Controller.MenuDownKey() )
				{
					SystemManager.PlaySelectSE();
					
					focusIndex++;
					if( focusIndex > contents.Count - 1 )
					{
						focusIndex = 0;
					}
					if (focusIndex == 0)
					{
						this.headIndex = 0;
					}
					
					Common.contents_explanation = contents[ focusIndex ].explanation;
					keyWait = Common.keyWaitDefaultTime;
				}
				else if ( Controller.MenuUpKey() )
				{
					SystemManager.PlaySelectSE();
					
					focusIndex--;
					if(focusIndex < 0 )
					{
						focusIndex = contents.Count - 1;
					}
					// When focus lands on index contentsB.Count − 1, the window jumps to its last
					// page: with 19 B rows and viewNum 9, headIndex becomes 10.
					if (focusIndex == this.contentsB.Count-1)
					{
						this.headIndex = this.contentsB.Count - viewNum;
					}
					Common.contents_explanation = contents[ focusIndex ].explanation;
					keyWait = Common.keyWaitDefaultTime;
				}
				// A pending cancel input runs exitMethod, which is ExitMethod as set in Start.
				if (tempInputCancel)
				{
					tempInputCancel = false;
					keyWait = Common.keyWaitDefaultTime;
					this.exitMethod();
				}
				// OK runs the focused row's execute action once. Without OK, its focus action runs
				// every frame instead.
				if( focusIndex >= 0 && focusIndex < contents.Count )
				{
					int i = focusIndex;
					if( tempInputOK )
					{
						tempInputOK = false;
						keyWait = Common.keyWaitDefaultTime;
						contents[ i ].execute_method();							
					}
					else
					{
						contents[ i ].focus_method();
					}
				}
			} // if ( is_activated )
			
			// While is_waiting, the menu activates itself and keyWait is set to the longer waiting
			// delay.
			if( is_waiting )
			{
				Activate();
				
				keyWait = Common.keyWaitForWaitingTime;
			}
			
		} // メニュー選択
		// マウスがボタンを選択している場合
		else if( selectedIndex >= 0 && selectedIndex < contents.Count && selectedIndex < contents.Count )
		{
			// A click focuses the clicked row and runs its execute action straight away, without
			// the keyboard OK step.
			keyWait = Common.keyWaitDefaultTime;
		
			int i = selectedIndex;
			focusIndex = selectedIndex;
			selectedIndex = -1;
		
			contents[ i ].execute_method();
		} // マウスがボタンを選択している場合
		
		// マウスがボタンの上にあった場合
		if( menuButtonMouseHoverIndex >= 0 && 
		   menuButtonMouseHoverIndex != focusIndex && 
		   this.isMouseMoved && 
		   is_activated )
		{
			// Hover takes focus only after the mouse has actually moved, so a cursor left still
			// over a row does not override keyboard navigation.
			focusIndex = menuButtonMouseHoverIndex;
			this.isMouseMoved = false;
			mousePosition = Input.mousePosition;
			prevMousePosition = mousePosition;
		}

	}

	protected void Update()
	{
		// Fires when more than sliderControlDuration frames have passed. With a duration of 2 and
		// triggerFrame T, it fires at T+3, sets triggerFrame to T+2, and then fires again every
		// second frame.
		int i = Time.frameCount - this.triggerFrame;
		if (i > this.sliderControlDuration)
		{
			if (focusIndex == this.sensitivityIndex)
			{
				this.SensitivityBackMethod();
				this.SensitivitySideMoveMethod();
			}
			// Advancing by the duration instead of to the current frame makes a long stall fire on
			// several frames in a row until the count catches up.
			this.triggerFrame += this.sliderControlDuration;
		}
		base.Update();
	}

	/// <summary>
	/// Lowers sensitivity by one 0.02 step while the left menu key is held, clamped at 0. From 0.50
	/// it gives 0.48; at 0 the value is unchanged, so the saved state stays.
	/// </summary>
	private void SensitivityBackMethod()
	{
		if( !is_activated )
		{
			return;
		}
		if (Controller.MenuLeftKey() )
		{
			float value = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity - 0.02f;
			if (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity != 
					Mathf.Clamp(Mathf.Round(value * 50.0f) / 50.0f, 0,1))
			{
				this.isSaved = false;
				this.fileName = String.Empty;
				this.savedConfig = Common.MyAccount.usingConfig;
			}
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity = Mathf.Clamp(Mathf.Round(value * 50.0f) / 50.0f, 0,1);
		}
	}
	
	/// <summary>
	/// Mirrors SensitivityBackMethod with the right key, raising by 0.02 up to 1; at 1 nothing
	/// changes.
	/// </summary>
	private void SensitivitySideMoveMethod()
	{
		if( !is_activated )
		{
			return;
		}
		if ( Controller.MenuRightKey() )
		{
			float value = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity + 0.02f;
			if (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity != 
					Mathf.Clamp(Mathf.Round(value * 50.0f) / 50.0f, 0,1))
			{
				this.isSaved = false;
				this.fileName = String.Empty;
				this.savedConfig = Common.MyAccount.usingConfig;
			}
			Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity = Mathf.Clamp(Mathf.Round(value * 50.0f) / 50.0f, 0,1);
		}
	}

	/// <summary>
	/// Opens the key capture screen for one binding row. It saves, deactivates this menu, keeps
	/// focus on the row, rewires the row, and then activates and shows menuSettingKey with
	/// buttonName telling it which binding to set.
	/// </summary>
	void SettingKeyMethod(int index, string buttonName)
	{
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		
		this.Deactivate();
		
		// Focus stays on the row being edited, so the rewired execute action is the one that runs
		// next.
		focusIndex = index;
		// After this, executing the row closes menuSettingKey, plays the cancel sound and
		// reactivates this menu, instead of opening capture again. The cast makes the Deactivate
		// and Activate calls bind to MenuButtonListScript's members rather than any same-named
		// member that MenuSettingKey only hides.
		contents[index].execute_method = new Action( ((MenuButtonListScript)menuSettingKey).Deactivate );
		contents[index].execute_method += new Action( menuSettingKey.Hide );
		contents[index].execute_method += new Action(SystemManager.PlayCancelSE);
		contents[index].execute_method += new Action( this.Activate );
		menuSettingKey.buttonName = buttonName;
		menuSettingKey.set_initFocusIndex( 0 );
		((MenuButtonListScript)menuSettingKey).Activate();
		menuSettingKey.Show();
		// Gives the capture screen the default input delay before it handles keys.
		menuSettingKey.keyWait = Common.keyWaitDefaultTime;
	}
	/// <summary>
	/// Each binding row's action calls SettingKeyMethod with its own index and a fixed name string
	/// identifying the binding.
	/// </summary>
	void MissileMethod()
	{
		SettingKeyMethod(this.missileIndex, "Missile");
	}

	void GunMethod()
	{
		SettingKeyMethod(this.gunIndex, "Gun");
	}

	void TargetMethod()
	{
		SettingKeyMethod(this.targetIndex, "Target");
	}

	void TargetReverseMethod()
	{
		SettingKeyMethod(this.targetReverseIndex, "TargetReverse");
	}

	void WeaponMethod()
	{
		SettingKeyMethod(this.weaponIndex, "Weapon");
	}

	void FlareMethod()
	{
		SettingKeyMethod(this.flareIndex, "Flare");
	}

	void LimiterMethod()
	{
		SettingKeyMethod(this.limiterIndex, "Limiter");
	}

	void RadarMethod()
	{
		SettingKeyMethod(this.radarIndex, "Radar");
	}
	void PauseMethod()
	{
		SettingKeyMethod(this.pauseIndex, "Pause");
	}
	void ThrottleUpMethod()
	{
		SettingKeyMethod(this.throttleUpIndex, "ThrottleUp");
	}
	void ThrottleDownMethod()
	{
		SettingKeyMethod(this.throttleDownIndex, "ThrottleDown");
	}
	void YawLeftMethod()
	{
		SettingKeyMethod(this.yawLeftIndex, "YawLeft");
	}
	void YawRightMethod()
	{
		SettingKeyMethod(this.yawRightIndex, "YawRight");
	}
	void PitchUpMethod()
	{
		SettingKeyMethod(this.pitchUpIndex, "PitchUp");
	}
	void PitchDownMethod()
	{
		SettingKeyMethod(this.pitchDownIndex, "PitchDown");
	}
	void RollLeftMethod()
	{
		SettingKeyMethod(this.rollLeftIndex, "RollLeft");
	}
	void RollRightMethod()
	{
		SettingKeyMethod(this.rollRightIndex, "RollRight");
	}
	void ViewModeMethod()
	{
		SettingKeyMethod(this.viewModeIndex, "ViewMode");
	}
	void HudModeMethod()
	{
		SettingKeyMethod(this.hudModeIndex, "HudMode");
	}
	void MenuUpMethod()
	{
		SettingKeyMethod(this.menuUpIndex, "MenuUp");
	}
	void MenuDownMethod()
	{
		SettingKeyMethod(this.menuDownIndex, "MenuDown");
	}
	void MenuLeftMethod()
	{
		SettingKeyMethod(this.menuLeftIndex, "MenuLeft");
	}
	void MenuRightMethod()
	{
		SettingKeyMethod(this.menuRightIndex, "MenuRight");
	}
	void MenuSelectMethod()
	{
		SettingKeyMethod(this.menuSelectIndex, "MenuSelect");
	}
	void MenuCancelMethod()
	{
		SettingKeyMethod(this.menuCancelIndex, "MenuCancel");
	}
	
	/// <summary>
	/// Switches focus between the left and right binding columns with left/right. It adds or
	/// subtracts yawRightIndex − missileIndex + 1, which is 13.
	/// </summary>
	void SideMoveMethod()
	{
		if( !is_activated )
		{
			return;
		}
		if ( Controller.MenuLeftKey() || Controller.MenuRightKey() )
		{
			SystemManager.PlaySelectSE();

			keyWait = Common.keyWaitDefaultTime;

			// Focus on missile (1) moves to pitchUp (14), and focus on pitchUp (14) moves back to
			// 1. Row 13 (yawRight) is in neither range and stays put.
			if (focusIndex >= this.missileIndex && focusIndex <= this.yawLeftIndex)
			{
				focusIndex += this.yawRightIndex - this.missileIndex + 1;
			}
			else if (focusIndex >= this.pitchUpIndex)
			{
				focusIndex -= this.yawRightIndex - this.missileIndex + 1;
			}

			Common.contents_explanation = contents[focusIndex].explanation;
			keyWait = Common.keyWaitDefaultTime;
		}
	}

	/// <summary>
	/// Writes the active config to "Save/&lt;name&gt;.xml". The name is the current time as
	/// two-digit year, month, day, hour and minute, followed by "_KeyboardConfig".
	/// </summary>
	private void SaveKeyboardMethod()
	{
		this.fileName = System.DateTime.Now.ToString("yyMMddHHmm") + "_KeyboardConfig";
		try
		{
			// Any exception from writing is caught below and treated as a failed save.
			SaveLoad.SaveKeyConfig(Common.MyAccount.usingConfig, "Save/" + this.fileName + ".xml");
		}
		catch
		{
			// On failure, the cancel sound plays and the file name is cleared, so the row keeps
			// offering to save.
			SystemManager.PlayCancelSE();
			this.keyWait = Common.keyWaitDefaultTime;
			this.fileName = String.Empty;
			return;
		}
		
		// On success, OnGUI shows the file name on the row and disables it until a change clears
		// isSaved.
		SystemManager.PlayDecisionSE();
		this.isSaved = true;
		this.savedConfig = Common.MyAccount.usingConfig;

		this.keyWait = Common.keyWaitDefaultTime;
	}
	
	/// <summary>
	/// Restores default keys for the active config, clears the saved-file state and persists
	/// through SaveLoad.Save both before and after the change.
	/// </summary>
	private void ResetMethod()
	{
		SaveLoad.Save();
		SystemManager.PlayDecisionSE();
		
		// Only the slot in Common.MyAccount.usingConfig is reset.
		Controller.SetDefaultKey(Common.MyAccount.usingConfig);
		this.savedConfig = Common.MyAccount.usingConfig;
		this.isSaved = false;
		this.fileName = String.Empty;
		SaveLoad.Save();
		this.keyWait = Common.keyWaitDefaultTime;
	}
	
	/// <summary>
	/// Closes this menu and any open key capture screen, then returns to the controller settings
	/// for the active config. It is also the exit and escape action set in Start.
	/// </summary>
	void ExitMethod()
	{
		SaveLoad.Save();
		SystemManager.PlayCancelSE();
		
		// Deactivate also resets this menu's remembered focus to row 0.
		this.Deactivate();
		this.Hide();
		
		((MenuButtonListScript)this.menuSettingKey).Deactivate();
		this.menuSettingKey.Hide();
		
		// Reactivates and shows the controller settings and its list, then refreshes them for the
		// current config through the variant that plays no sound.
		this.menuControllerSettings.Activate();
		this.menuControllerSettings.Show();
		this.menuControllerSettingsList.Show();
		this.menuControllerSettings.keyConfigMethodWithoutSE(Common.MyAccount.usingConfig);
		
		// Sets MenuKeyConfig's initial focus to its keyboard row, so that menu starts on the entry
		// that led here.
		MenuKeyConfig menuKeyConfig = GetComponent<MenuKeyConfig>();
		menuKeyConfig.set_initFocusIndex( menuKeyConfig.menuKeyboardIndex );
	}

}
