/*
 * Runs a menu for assigning joypad buttons: one sensitivity slider row, 25 action rows that each
 * open a capture panel for one pad button, and a bottom group with an optional save-to-file row
 * and an exit row. Start builds the shared contents list in a fixed order and records each row's
 * position. OnGUI splits that list into three slices on every GUI call and draws them, with the
 * action rows in an 11-row scroll window beside labels showing the assigned buttons. It then folds
 * click, hover and key input back into one focusIndex. Update steps the sensitivity value while
 * its row is focused. A "saved to file" record is mirrored with a MenuJoyPadAxis on the same
 * GameObject and is cleared when the active config or the sensitivity changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Contents = Common.Contents;

public class MenuJoyPadButton : MenuButtonListScript
{
        /// <summary>
        /// Start overwrites the skin, fonts and colors with the values of the OptionScript on the
        /// same GameObject, so any values set on these fields in the inspector are replaced at
        /// startup.
        /// </summary>
        public GUISkin menuSkin;
        public Font textFont;
        public Color textColor;
        public Font buttonFont;
        public Color buttonColor;

        /// <summary>
        /// All four references are filled at runtime. Awake adds menuSettingButton, and Start reads
        /// the other three with GetComponent, so those components have to sit on this GameObject.
        /// </summary>
        public OptionScript optionScript;
        public MenuControllerSettings menuControllerSettings;
        public MenuControllerSettingsList menuControllerSettingsList;
        public MenuSettingButton menuSettingButton;

        /// <summary>
        /// The *Index fields are positions in contents, recorded as Start adds each row.
        /// sliderControlDuration is a frame count, not seconds: Start derives it from
        /// sliderControlSecond, and Update uses it to pace sensitivity steps while left or right is
        /// held.
        /// </summary>
        public int exitIndex,sensitivityIndex,triggerFrame,sliderControlDuration;
        /// <summary>
        /// Slider geometry uses the centred coordinate space that Common.RectCenter takes. OnGUI
        /// places the Min and Max labels relative to these values, for example Min at
        /// sliderPositionX - 95 and Max at sliderPositionX + sliderLength - 10.
        /// </summary>
        public float sliderPositionX = -50f;
        public float sliderPositionY = -350f;
        public float sliderLength = 500f;
        public float sliderHeight = 60f;
        public float sliderControlSecond = 0.05f;

        /// <summary>
        /// Each field holds a row's position in contents. With the single sensitivity row in front,
        /// missileIndex is 1, yawRightIndex is 13, pitchUpIndex is 14 and menuCancelIndex is 25.
        /// OnGUI subtracts contentsA.Count from these to reach the matching contentsD label, and
        /// SideMoveMethod uses the distance between missileIndex and yawRightIndex to jump between
        /// columns.
        /// </summary>
        public int missileIndex, gunIndex, targetIndex, targetReverseIndex, weaponIndex, flareIndex, limiterIndex, radarIndex, pauseIndex, throttleUpIndex, throttleDownIndex, yawLeftIndex, yawRightIndex, pitchUpIndex, pitchDownIndex, rollLeftIndex, rollRightIndex, viewModeIndex, hudModeIndex, menuUpIndex, menuDownIndex, menuLeftIndex, menuRightIndex, menuSelectIndex, menuCancelIndex, resetIndex;

        /// <summary>
        /// viewNum is the number of action rows visible at once in the scroll window. headIndex is
        /// the first visible action row, so with the defaults rows 0 to 10 are shown, and after
        /// headIndex becomes 5 rows 5 to 15 are shown.
        /// </summary>
        public int viewNum = 11;
        public int headIndex=0;
        public Vector2 scrollViewVector = Vector2.zero;
        /// <summary>
        /// contentsA, contentsB and contentsC are rebuilt from contents on every OnGUI call: the
        /// sensitivity row, the 25 action rows and the bottom rows. contentsD is a separate,
        /// long-lived list of 25 label entries, one per action row, that shows the button currently
        /// assigned to that row.
        /// </summary>
        public List<Contents> contentsA, contentsB, contentsC, contentsD;
        /// <summary>
        /// These slice sizes are fixed in Start. contentsCnum is 2 when Common.MyAccount.padList
        /// has entries (the save row plus the exit row) and 1 otherwise, and OnGUI slices contents
        /// with these counts.
        /// </summary>
        public int contentsAnum, contentsBnum, contentsCnum;

        /// <summary>
        /// savePadIndex is assigned only when the save row exists. savedConfig, fileName and
        /// isSaved describe the last successful file save and the config it came from; OnGUI keeps
        /// them equal to the fields of the same names on MenuJoyPadAxis.
        /// </summary>
        public int savePadIndex;
        public int savedConfig = -1;
        public string fileName = string.Empty;
        public bool isSaved = false;

    void Awake()
    {
        // Adds a new MenuSettingButton to this GameObject, so the capture panel exists before
        // Start links rows to it. The save-record fields are reset because Unity serializes public
        // fields and inspector values would otherwise replace the initializers.
        menuSettingButton = gameObject.AddComponent<MenuSettingButton>();
        savedConfig = -1;
        isSaved = false;
        fileName = string.Empty;
    }

        // Use this for initialization
	protected new void Start ()
    {
            // Start hides the base Start and calls it only at the very end, once every row, both
            // exit handlers and the style values are in place. The menu begins hidden and
            // inactive, and keyWait gives the first input delay.
            is_activated = false;
            is_shown = false;
            keyWait = Common.keyWaitDefaultTime;

            triggerFrame = Time.frameCount;
            // Converts the repeat interval from seconds to frames using the deltaTime of the
            // current frame. At a 0.01 s frame, 0.05 / 0.01 gives 5 frames. A frame longer than
            // 0.05 s truncates to 0, which is raised to 1 below.
            sliderControlDuration = (int)(sliderControlSecond / Time.deltaTime);
        if (sliderControlDuration <= 0)
        {
            sliderControlDuration = 1;
        }

            // contentsBnum (25) must equal the number of action rows added below. OnGUI slices
            // contents by these counts, and contentsD gets exactly that many labels.
            contentsAnum = 1;
            contentsBnum = 25;
            // This padList test must agree with the one that adds the save row further down. If
            // they disagree, the contentsC slice in OnGUI would cover the wrong number of rows.
            if (Common.MyAccount.padList.Count > 0)
            { contentsCnum = 2; }
            else
            { contentsCnum = 1; }

            int num = contentsAnum + contentsBnum + contentsCnum;
            contents = new List<Contents>(num);
            contentsA = new List<Contents>(contentsAnum);
            contentsB = new List<Contents>(contentsBnum);
            contentsC = new List<Contents>(contentsCnum);
            contentsD = new List<Contents>(contentsBnum);
            // new List<Contents>(n) reports a Capacity of n, so this adds exactly contentsBnum
            // (25) label entries. They stay for the menu's lifetime, and OnGUI only rewrites their
            // name and layout fields.
            for (int j = 0; j < contentsD.Capacity; j++)
            {
                contentsD.Add(new Contents());
            }

            int i = 0;

            optionScript = GetComponent<OptionScript>();
            menuControllerSettings = GetComponent<MenuControllerSettings>();
            menuControllerSettingsList = GetComponent<MenuControllerSettingsList>();
            i = 0;
            // The sensitivity row is larger than the action rows: size 45 gives a height of 45 *
            // 1.4 = 63. Its focus and execute handlers are NullMethod because its value changes
            // only through the slider in OnGUI and the left/right stepping driven from Update.
            float posX = -650;
            float posY = -350;
            float sizeA = 45;
            float lengthA = 500;
            float heightA = sizeA * 1.4f;

            contents.Add(new Contents());
            // Every row name gets a leading space; OnGUI sets button text to MiddleLeft alignment,
            // so the space sits between the button edge and the text.
            contents[i].name = " " + Gettext.VS.Strings.T("ボタン感度");
            contents[i].explanation = Gettext.VS.Strings.T("ジョイスティックのボタンの反応感度を\n0～100の範囲で設定します");
            contents[i].focus_method = new Action(Common.NullMethod);
            contents[i].execute_method = new Action(Common.NullMethod);
            contents[i].posX = posX;
            contents[i].posY = posY;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            // sensitivityIndex is 0. Update compares focusIndex with it to decide whether held
            // left/right keys change the sensitivity.
            sensitivityIndex = i;
            i++;


            // The first column of action rows uses size 30, so each row is 42 high. It starts at y
            // -287, directly under the sensitivity row: -350 + 63 = -287.
            posX = -650;
            posY = -287;
            sizeA = 30;
            lengthA = 300;
            heightA = sizeA * 1.4f;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("ミサイル発射");
            contents[i].explanation = Gettext.VS.Strings.T("ミサイルを発射するジョイパッドボタンを\n設定します");
            // While an action row is focused and OK is not pressed, OnGUI invokes this delegate on
            // every pass, running BackMethod and then ForwardMethod.
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            // Executing the row opens the capture panel through SettingButtonMethod, passing this
            // row's index and its action name.
            contents[i].execute_method = new Action(MissileMethod);
            contents[i].posX = posX;
            contents[i].posY = posY;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            missileIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("機銃発射");
            contents[i].explanation = Gettext.VS.Strings.T("機銃を発射するジョイパッドボタンを\n設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(GunMethod);
            contents[i].posX = posX;
            // Each row stacks under the previous one: posY = previous posY + previous height +
            // margine. For the gun row this is -287 + 42 + margine.
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            gunIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("ターゲット切替(順)");
            contents[i].explanation = Gettext.VS.Strings.T("ターゲットを順送りで切り替える\nジョイパッドボタンを設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(TargetMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            targetIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("ターゲット切替(逆)");
            contents[i].explanation = Gettext.VS.Strings.T("ターゲットを逆送りで切り替える\nジョイパッドボタンを設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(TargetReverseMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            targetReverseIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("兵装切替");
            contents[i].explanation = Gettext.VS.Strings.T("兵装を切り替えるジョイパッドボタンを\n設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(WeaponMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            weaponIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("フレア射出");
            contents[i].explanation = Gettext.VS.Strings.T("フレアを射出するジョイパッドボタンを\n設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(FlareMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            flareIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("リミッターカット");
            contents[i].explanation = Gettext.VS.Strings.T("押している間、リミッターを一時的にカットし\n機動性を向上するジョイパッドボタンを設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(LimiterMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            limiterIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("拡大マップ表示");
            contents[i].explanation = Gettext.VS.Strings.T("フィールド全体の拡大マップを表示する\nジョイパッドボタンを設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(RadarMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            radarIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("ポーズ");
            contents[i].explanation = Gettext.VS.Strings.T("ゲーム中にポーズ・一時停止する\nジョイパッドボタンを設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(PauseMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            pauseIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("加速");
            contents[i].explanation = Gettext.VS.Strings.T("加速を入力するジョイパッドボタンを\n設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(ThrottleUpMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            throttleUpIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("減速");
            contents[i].explanation = Gettext.VS.Strings.T("減速を入力するジョイパッドボタンを\n設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(ThrottleDownMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            throttleDownIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("左ヨー");
            contents[i].explanation = Gettext.VS.Strings.T("左ヨーを入力するジョイパッドボタンを\n設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(YawLeftMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            yawLeftIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("右ヨー");
            contents[i].explanation = Gettext.VS.Strings.T("右ヨーを入力するジョイパッドボタンを\n設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(YawRightMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            yawRightIndex = i;
            i++;


            // The second column of action rows starts at x 0 and goes back to y -350. It holds the
            // 12 rows from pitch up to menu cancel; the first column holds 13.
            posX = 0;
            posY = -350;
            sizeA = 30;
            lengthA = 300;
            heightA = sizeA * 1.4f;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("上昇");
            contents[i].explanation = Gettext.VS.Strings.T("上昇を入力するジョイパッドボタンを\n設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(PitchUpMethod);
            contents[i].posX = posX;
            // Takes the absolute start position of the new column instead of stacking under
            // yawRight, which is the last row of the first column.
            contents[i].posY = posY;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            pitchUpIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("下降");
            contents[i].explanation = Gettext.VS.Strings.T("下降を入力するジョイパッドボタンを\n設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(PitchDownMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            pitchDownIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("左ロール");
            contents[i].explanation = Gettext.VS.Strings.T("左ロールを入力するジョイパッドボタンを\n設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(RollLeftMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            rollLeftIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("右ロール");
            contents[i].explanation = Gettext.VS.Strings.T("右ロールを入力するジョイパッドボタンを\n設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(RollRightMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            rollRightIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("視点設定変更");
            contents[i].explanation = Gettext.VS.Strings.T("後方視点/コクピット視点を切り替える\nジョイパッドボタンを設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(ViewModeMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            viewModeIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("計器表示変更");
            contents[i].explanation = Gettext.VS.Strings.T("計器表示の有無を切り替える\nジョイパッドボタンを設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(HudModeMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            hudModeIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("メニュー・↑");
            contents[i].explanation = Gettext.VS.Strings.T("メニュー操作で上方向を入力する\nジョイパッドボタンを設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(MenuUpMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            menuUpIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("メニュー・↓");
            contents[i].explanation = Gettext.VS.Strings.T("メニュー操作で下方向を入力する\nジョイパッドボタンを設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(MenuDownMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            menuDownIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("メニュー・←");
            contents[i].explanation = Gettext.VS.Strings.T("メニュー操作で左方向を入力する\nジョイパッドボタンを設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(MenuLeftMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            menuLeftIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("メニュー・→");
            contents[i].explanation = Gettext.VS.Strings.T("メニュー操作で右方向を入力する\nジョイパッドボタンを設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(MenuRightMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            menuRightIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("メニュー決定");
            contents[i].explanation = Gettext.VS.Strings.T("ミサイルボタンの他に、メニュー操作で決定を\n入力するジョイパッドボタンを追加で設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(MenuSelectMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            menuSelectIndex = i;
            i++;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("メニューキャンセル");
            contents[i].explanation = Gettext.VS.Strings.T("機銃ボタンの他に、メニュー操作でキャンセルを\n入力するジョイパッドボタンを追加設定します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].focus_method += new Action(ForwardMethod);
            contents[i].execute_method = new Action(MenuCancelMethod);
            contents[i].posX = posX;
            contents[i].posY = contents[i - 1].posY + contents[i - 1].height + contents[i].margine;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            menuCancelIndex = i;
            i++;

            // The bottom group uses size 40 (height 56) at the fixed y positions 310 and 380.
            // OnGUI draws this group outside the scroll window.
            posX = -650;
            posY = 310;
            sizeA = 40;
            lengthA = 600;
            heightA = sizeA * 1.4f;

            
            // The save row exists only when padList has entries. Without it the exit row takes
            // index 26 instead of 27, and contentsCnum is 1.
            if(Common.MyAccount.padList.Count > 0)
            {
            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("パッド設定ファイルの保存");
            contents[i].explanation = Gettext.VS.Strings.T("パッド設定ファイルを保存します");
            // The save row and the exit row get only BackMethod as their focus handler; the action
            // rows also run ForwardMethod.
            contents[i].focus_method = new Action(BackMethod);
            contents[i].execute_method = new Action(SavePadMethod);
            contents[i].posX = posX;
            contents[i].posY = posY;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            savePadIndex = i;
            i++;
            }

            posX = -650;
            posY = 380;
            sizeA = 40;
            lengthA = 600;
            heightA = sizeA*1.4f;

            contents.Add(new Contents());
            contents[i].name = " " + Gettext.VS.Strings.T("コントローラー設定に戻る");
            contents[i].explanation = Gettext.VS.Strings.T("ジョイパッドボタンの設定を終了します");
            contents[i].focus_method = new Action(BackMethod);
            contents[i].execute_method = new Action(ExitMethod);
            contents[i].posX = posX;
            contents[i].posY = posY;
            contents[i].size = sizeA;
            contents[i].length = lengthA;
            contents[i].height = heightA;
            contents[i].PosMode = MenuButtonAlignEnum.Center;
            exitIndex = i;
            i++;

            //initialize focus_method
            int initEndNumFromBack = 1;
            // With initEndNumFromBack at 1, the loop visits only yawRightIndex (13) and sets that
            // row's focus handler to NullMethod. A value of 3 would also clear yawLeft (12) and
            // throttleDown (11), walking backwards.
            for (i = yawRightIndex; i > yawRightIndex - initEndNumFromBack; i--)
            {
                contents[i].focus_method = new Action(Common.NullMethod);
            }

            // The first focus goes to index 0, the sensitivity row.
            set_initFocusIndex(0);

            // Both exit callbacks lead to ExitMethod, so cancel input (tempInputCancel in OnGUI),
            // escape and the exit row all leave the menu the same way.
            exitMethod = new Action(ExitMethod);
            escapeMethod = new Action(ExitMethod);
            // GetComponent returns null when the component is missing, so without an OptionScript
            // on this GameObject the following reads throw a NullReferenceException.
            menuSkin = optionScript.menuSkin;
            guiDepthContent = optionScript.guiDepthContent;
            textFont = optionScript.textFont;
            textColor = optionScript.textColor;
            buttonFont = optionScript.buttonFont;
            buttonColor = optionScript.buttonColor;

            fadeInTime = optionScript.fadeInTime;

            // Runs only after every row's execute_method has been assigned above.
            initExecuteMethodList();

            // Runs last, after the contents list, the exit and escape handlers and the style
            // values are all set.
            base.Start();
        }

	public void Activate()
    {
        // Only forwards to the base Activate. SettingButtonMethod chains this method into a row's
        // execute handler, so it is the way back from the capture panel.
        base.Activate();
    }

    public void Deactivate()
    {
        // Focus goes back to the first row and the settings are saved before the base
        // deactivation. Every path that leaves this menu through Deactivate (ExitMethod, opening
        // the capture panel) therefore writes SaveLoad.Save. SettingButtonMethod restores
        // focusIndex right after calling this.
        set_initFocusIndex(0);
        SaveLoad.Save();
        base.Deactivate();
    }
    
    //the method to directry call OnGUI from MenuKeyConfig.cs
    //OnGUI_testのために必要
    public void CallOnGUI()
    {
        OnGUI();
    }

    void OnGUI() {
        int i;
        // Unity calls OnGUI once per GUI event, so this body, including the input handling below,
        // can run more than once per frame. MenuJoyPadAxis is looked up on every call and must be
        // on the same GameObject.
        MenuJoyPadAxis menuJoyPadAxis = GetComponent<MenuJoyPadAxis>();
        // When the axis page's saved flag differs from this page's, this page adopts that page's
        // record. A save or a clear made on either page therefore shows up on the other on its
        // next GUI pass.
        if (menuJoyPadAxis.isSaved != isSaved)
        {
            isSaved = menuJoyPadAxis.isSaved;
            fileName = menuJoyPadAxis.fileName;
            savedConfig = menuJoyPadAxis.savedConfig;
        }
        // A save record applies only to the config it was written from. After usingConfig changes,
        // both pages drop the file name and take the current config as their reference.
        if (isSaved && savedConfig != Common.MyAccount.usingConfig)
        {
            isSaved = false;
            fileName = string.Empty;
            savedConfig = Common.MyAccount.usingConfig;
            menuJoyPadAxis.isSaved = isSaved;
            menuJoyPadAxis.fileName = fileName;
            menuJoyPadAxis.savedConfig = savedConfig;
        }

        if(Common.MyAccount.padList.Count > 0)
        {
        // After a save, the row shows the file name followed by ".xml", and its execute handler
        // becomes NullMethod. Pressing it does nothing until a change clears isSaved, after which
        // the else branch restores SavePadMethod.
        if (isSaved)
        {
            contents[savePadIndex].name = " " + fileName + ".xml";
            contents[savePadIndex].explanation = Gettext.VS.Strings.T("パッド設定ファイルを")+"\n"+ fileName + Gettext.VS.Strings.T(".xmlに保存しました");
                    contents[savePadIndex].execute_method = new Action(Common.NullMethod);
        }
        else
        {
            contents[savePadIndex].name = " " + Gettext.VS.Strings.T("パッド設定ファイルの保存");
            contents[savePadIndex].explanation = Gettext.VS.Strings.T("パッド設定ファイルを保存します");
                    contents[savePadIndex].execute_method = new Action(SavePadMethod);
        }
        }

// Rebuilds the slices every call from fixed ranges: A is [0,1), B is [1,26) and C starts at 26
// with contentsCnum rows. Contents is a class, so the slices share objects with contents, and
// changes such as the save row's new name appear in them at once.
contentsA.Clear(); contentsB.Clear(); contentsC.Clear();
            //setting parameter for focusIndex as menu
            for (i = 0; i < contentsAnum; i++)
            { contentsA.Add(contents[i]); }
            //setting parameter for focusIndex as gui
            for (i = contentsAnum; i < contentsBnum + contentsAnum; i++)
            { contentsB.Add(contents[i]); }
        //setting parameter for focusIndex as menu
            for (i = contentsBnum + contentsAnum; i < contentsBnum + contentsCnum + contentsAnum; i++)
            { contentsC.Add(contents[i]); }

            //感度設定スライダー
            if (is_shown)
            {
            GUI.skin = menuSkin;
            // Color.black has alpha 1, so this keeps RGB at 1 and sets alpha to 1 -
            // clamp01((fadeInTime - t) / fadeInTime). With fadeInTime 1, at t = 0.25 s after the
            // level loads, alpha is 0.25, and from t = fadeInTime on it is fully opaque.
            GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);

            GUI.skin.label.normal.textColor = textColor;
            GUI.skin.button.normal.textColor = buttonColor;
            GUI.skin.button.hover.textColor = buttonColor;
            GUI.skin.button.active.textColor = buttonColor;
            GUI.skin.button.focused.textColor = buttonColor;
            GUI.skin.label.font = textFont;
            GUI.skin.button.font = buttonFont;
            GUI.skin.button.alignment = TextAnchor.MiddleLeft;

            // The slider parts scale with screen height relative to 1080. On a 720-pixel-high
            // screen the track is 24 * 720 / 1080 = 16 pixels tall and the thumb is 80 * 720 /
            // 1080 = 53 wide after the int cast.
            GUI.skin.horizontalSlider.fixedHeight = (int)(24.0f * Screen.height / 1080f);
            GUI.skin.horizontalSliderThumb.overflow.top = (int)(6.0f * Screen.height / 1080f);
            GUI.skin.horizontalSliderThumb.overflow.bottom = (int)(6.0f * Screen.height / 1080f);
            GUI.skin.horizontalSliderThumb.fixedHeight = (int)(24.0f * Screen.height / 1080f);
            GUI.skin.horizontalSliderThumb.fixedWidth = (int)(80.0f * Screen.height / 1080f);
            GUI.Label(Common.RectCenter(sliderPositionX - 95f, sliderPositionY - 5f, 100, sliderHeight), Gettext.VS.Strings.T("Min"));
            // The slider shows the stored sensitivity of the active config on a 0 to 1 range. It
            // returns the dragged value, or the same value when it is not touched.
            float value = GUI.HorizontalSlider(Common.RectCenter(sliderPositionX, sliderPositionY + 0.25f * sliderHeight, sliderLength, sliderHeight), Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity, 0.0f, 1.0f);
            GUI.Label(Common.RectCenter(sliderPositionX + sliderLength - 10f, sliderPositionY - 5f, 100, sliderHeight), Gettext.VS.Strings.T("Max"));

            // Values snap to a 0.02 grid: 0.437 * 50 = 21.85 rounds to 22, giving 0.44. The save
            // record on both pages is cleared only when the snapped value differs from the stored
            // one, so merely redrawing the slider leaves the record alone.
            if(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity != Mathf.Clamp(Mathf.Round(value * 50) / 50, 0f, 1f))
            {
            isSaved = false;
            fileName = string.Empty;
            savedConfig = Common.MyAccount.usingConfig;
            menuJoyPadAxis.isSaved = isSaved;
            menuJoyPadAxis.fileName = fileName;
            menuJoyPadAxis.savedConfig = savedConfig;
            }
// Stores the snapped, clamped value for the active config, so the slider and the Update stepping
// share the same 0.02 grid.
Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity = Mathf.Clamp(Mathf.Round(value * 50) / 50, 0f, 1f);
            GUI.skin.button.alignment = TextAnchor.MiddleCenter;
            // Shows the sensitivity as a whole percentage: 0.44 is displayed as "44".
            GUI.Label(Common.RectCenter(-280f, -350f, 150, 56), (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity*100f).ToString("F0"));
            GUI.skin.button.alignment = TextAnchor.MiddleLeft;
            }


            //setting parameter for checking config
            if (is_shown)
            {
                // Every label is reset to dashes first, so an action whose binding fails the
                // joystick check shows "----------" instead of a name left over from an earlier
                // pass.
                for (i = 0;i<contentsD.Count; i++)
                {contentsD[i].name = "----------"; }
                // A row's index minus contentsA.Count gives its label slot: missileIndex 1 - 1 = 0
                // and menuCancelIndex 25 - 1 = 24. A name is written only for key codes that pass
                // Common.isValidJoystickButtonKeyCode.
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.missile))
                { contentsD[missileIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.missile); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.gun))
                { contentsD[gunIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.gun); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.target))
                { contentsD[targetIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.target); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.targetReverse))
                { contentsD[targetReverseIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.targetReverse); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.weapon))
                { contentsD[weaponIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.weapon); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.flare))
                { contentsD[flareIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.flare); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.limiter))
                { contentsD[limiterIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.limiter); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.radar))
                { contentsD[radarIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.radar); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.pause))
                { contentsD[pauseIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.pause); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.throttleUp))
                { contentsD[throttleUpIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.throttleUp); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.throttleDown))
                { contentsD[throttleDownIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.throttleDown); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.yawLeft))
                { contentsD[yawLeftIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.yawLeft); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.yawRight))
                { contentsD[yawRightIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.yawRight); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.pitchUp))
                { contentsD[pitchUpIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.pitchUp); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.pitchDown))
                { contentsD[pitchDownIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.pitchDown); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.rollLeft))
                { contentsD[rollLeftIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.rollLeft); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.rollRight))
                { contentsD[rollRightIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.rollRight); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.viewMode))
                { contentsD[viewModeIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.viewMode); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.hudMode))
                { contentsD[hudModeIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.hudMode); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.menuUp))
                { contentsD[menuUpIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.menuUp); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.menuDown))
                { contentsD[menuDownIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.menuDown); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.menuLeft))
                { contentsD[menuLeftIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.menuLeft); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.menuRight))
                { contentsD[menuRightIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.menuRight); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.menuSelect))
                { contentsD[menuSelectIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.menuSelect); }
                if (Common.isValidJoystickButtonKeyCode(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.menuCancel))
                { contentsD[menuCancelIndex - contentsA.Count].name = Common.GetKeyName(Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].button.menuCancel); }

            //select method!!
            //menu or gui changed is important parameter!!
            //changing method between focus(menu) and focus(gui) is important!!

            //優先順位高　下から
            GUI.depth = guiDepthContent;
            // -1 means "no result" for each slice's selection, focus and hover values.
            int selectedIndexTempA = -1;
            int selectedIndexTempB = -1;
            int selectedIndexTempC = -1;
        int changeIndexContentsA = -1;
        int changeIndexContentsD = -1;
        int changeIndexContentsC = -1;
            int mouseHoverTempA = -1;
            int mouseHoverTempB = -1;
            int mouseHoverTempC = -1;

        // Maps the global focusIndex onto exactly one slice and leaves -1 for the others, so those
        // slices draw with no focus. With one A row and 25 B rows, focusIndex 14 becomes D index
        // 13, and focusIndex 27 becomes C index 1.
        if (focusIndex < contentsA.Count)
        {
            changeIndexContentsA = focusIndex;
        }
        else if (focusIndex >= contentsA.Count && focusIndex < contentsB.Count+contentsA.Count)
            { changeIndexContentsD = focusIndex-contentsA.Count; }
        else if (focusIndex >= contentsB.Count + contentsA.Count && focusIndex < contentsA.Count+contentsB.Count + contentsC.Count)
        { changeIndexContentsC = focusIndex - contentsB.Count - contentsA.Count; }

        // Each slice returns its selection as an index local to that slice. The hover index is
        // captured right after the slice is drawn, and both are turned back into contents indices
        // further down.
        selectedIndexTempA = GUIMenuButtonListNewEach(contentsA, changeIndexContentsA, true, false);
        mouseHoverTempA = menuButtonMouseHoverIndex;

        // Keeps the focused row inside the window when there are more than viewNum rows. Focusing
        // D index 15 with headIndex 0 gives 15 >= 0 + 11, so headIndex = 15 - 11 + 1 = 5 and rows
        // 5 to 15 are visible. Focusing D index 3 with headIndex 5 sets headIndex to 3.
        if (changeIndexContentsD >= 0)
        {
            if (contentsB.Count > viewNum && changeIndexContentsD < headIndex)
            {
                headIndex = changeIndexContentsD;
            }
            else if (contentsB.Count > viewNum && changeIndexContentsD >= headIndex + viewNum)
            {
                headIndex = changeIndexContentsD - viewNum + 1;
            }
        }

        //グリッド表示のために
        buttonPos = new Vector2(-650f, -250f);
        // Sets the grid used by the scroll slice: rows of size 35 (height 35 * 1.4 = 49),
        // left-aligned, starting at (-650, -250) and 1120 long.
        buttonSize = 35;
        buttonLength = 800 + 320;
        buttonAlign = MenuButtonAlignEnum.Left;

        //以下は　画面の解像度に対する倍率を乗算して決めている変数　だからコントロールごとに　画面の解像度を参照する必要はない

        float mag = Screen.height / 1080f;

        // mag is screen height / 1080, so at 1080 pixels these sizes are used as written and at
        // 720 pixels they shrink by a third.
        GUI.skin.verticalScrollbar.fixedWidth = 24.0f * mag;
        GUI.skin.verticalScrollbarThumb.fixedWidth = 24.0f * mag;
        // Before drawing, the scroll offset is set from headIndex. Each row is 49 * mag high, so
        // headIndex 5 on a 1080-pixel screen gives y = 245. The clamp keeps headIndex / count
        // inside 0..1.
        scrollViewVector.y = buttonSize * 1.4f * contentsB.Count * mag * Mathf.Clamp((float)headIndex / (float)contentsB.Count, 0f, 1f);

        // The viewport is 1165 wide and (int)49 * 11 + 5 = 544 high in centred coordinates, and
        // the content is 49 * 25 * mag high (1225 at mag 1). BeginScrollView returns the scroll
        // position, which may have been moved by the user and is read back after the view ends.
        scrollViewVector = GUI.BeginScrollView(Common.RectCenter(buttonPos.x, buttonPos.y, 1165f, (int)(buttonSize * 1.4f) * viewNum + 5f), scrollViewVector, new Rect(0, 0, (float)(800 + 320) * mag, buttonSize * 1.4f * contentsB.Count * mag));

        // The action buttons are drawn at Vector2.zero in the scroll view's own coordinates, and
        // changeIndexContentsD marks the focused one.
        selectedIndexTempB = GUIMenuButtonListNew(contentsB, changeIndexContentsD, buttonAlign, Vector2.zero, buttonSize, buttonLength, true, false);
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        // The labels are laid out in the same scroll coordinates, at x 350, one per 49-unit row
        // plus margine, 800 wide and with a font size of 35 - 10 = 25, so label i lines up with
        // button i.
        for (i = 0; i < contentsD.Count; i++)
        {
            contentsD[i].PosMode = MenuButtonAlignEnum.Left;
            contentsD[i].posX = 350f;
            contentsD[i].posY = buttonSize * 1.4f * i+contentsD[i].margine;
            contentsD[i].length = 800;
            contentsD[i].height = buttonSize * 1.4f;
            contentsD[i].size = buttonSize - 10;
        }
        GUIMenuLabelListEach(contentsD);

        GUI.EndScrollView();
        mouseHoverTempB = menuButtonMouseHoverIndex;

        //リストスクロール対応を反映 mouseWheelUpOrDown()は使ってない
        if (is_activated)
        {
            // When the menu is active, the scroll position read back from the view is turned into
            // a whole row. At mag 1, y 250 gives 250 / 1225 * 25 = 5.10, which rounds to headIndex
            // 5, and y snaps back to 245 so the view comes to rest on a row boundary.
            float headIndexFloat = scrollViewVector.y / (buttonSize * 1.4f * contentsB.Count * mag);
            headIndex = (int)Mathf.Round(headIndexFloat * contentsB.Count);
            scrollViewVector.y = buttonSize * 1.4f * contentsB.Count * mag * Mathf.Clamp((float)headIndex / (float)contentsB.Count, 0f, 1f);

            // When scrolling has moved a focused row (with changeIndexContentsD at least
            // contentsA.Count) outside the window, focus moves to the first visible row, headIndex
            // + contentsA.Count, or to the last visible row, headIndex + contentsA.Count + viewNum
            // - 1, both given as contents indices.
            if (changeIndexContentsD >= contentsA.Count && changeIndexContentsD < headIndex)
            {
                focusIndex = headIndex+contentsA.Count;
            }
            else if (changeIndexContentsD >= contentsA.Count && changeIndexContentsD >= headIndex + viewNum)
            {
                focusIndex = headIndex +contentsA.Count+ viewNum-1;
            }
        }

        // The C slice (save and exit rows) is drawn outside the scroll view at its own fixed
        // positions.
        selectedIndexTempC = GUIMenuButtonListNewEach(contentsC, changeIndexContentsC, true, false);

        mouseHoverTempC = menuButtonMouseHoverIndex;

            // A click is taken from A first, then B, then C. A slice-local index becomes a
            // contents index by adding the sizes of the slices before it: B index 4 becomes 5, and
            // C index 0 becomes 26.
            selectedIndex = -1;
            if (selectedIndexTempA >= 0)
            {
                selectedIndex = selectedIndexTempA;
            }
            else if (selectedIndexTempB >= 0 )
            { selectedIndex = selectedIndexTempB+contentsA.Count; }
        else if (selectedIndexTempC >= 0 )
        {
            selectedIndex = selectedIndexTempC + contentsB.Count + contentsA.Count;
        }

            // The hover index is merged with the same priority and offsets as the selection above.
            menuButtonMouseHoverIndex = -1;
            if (mouseHoverTempA >= 0)
            {
                menuButtonMouseHoverIndex = mouseHoverTempA;
            }
            else if (mouseHoverTempB >= 0 )
            { menuButtonMouseHoverIndex = mouseHoverTempB+contentsA.Count; }
        else if (mouseHoverTempC >= 0)
        {
            menuButtonMouseHoverIndex = mouseHoverTempC + contentsB.Count + contentsA.Count;
        }


        //マウスボタンで決定しないように
        if (Input.GetMouseButton(1) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonUp(1)) { selectedIndex = -1; }


        ////input method of condition 
        if (selectedIndex < 0 && keyWait <= 0f)
            {
                //focusIndex method
                if (is_activated)
                {
                    // Key navigation runs only when nothing was clicked and keyWait has run out.
                    // Moving down from the last row wraps to row 0 and scrolls the list back to
                    // the top.
                    if (Controller.MenuDownKey())
                    {
                        SystemManager.PlaySelectSE();

                        focusIndex += 1;
                        if (focusIndex > contents.Count - 1)
                        { focusIndex = 0; }
                        if(focusIndex==0)
                        {
                            headIndex = 0;
                        }
                        Common.contents_explanation = contents[focusIndex].explanation;

                        keyWait = Common.keyWaitDefaultTime;
                    }
                    else if (Controller.MenuUpKey())
                    {
                        SystemManager.PlaySelectSE();

                        // Moving up from row 0 wraps to the last row. When focus lands on index
                        // contentsB.Count - 1 (24), headIndex becomes contentsB.Count - viewNum
                        // (14), which shows D rows 14 to 24; the window-follow code above adjusts
                        // this again on later passes.
                        focusIndex -= 1;
                        if (focusIndex < 0)
                        { focusIndex = contents.Count - 1; }
                        if (focusIndex == contentsB.Count - 1)
                        {
                            headIndex = contentsB.Count - viewNum;
                        }
                        Common.contents_explanation = contents[focusIndex].explanation;

                        keyWait = Common.keyWaitDefaultTime;
                    }

                    // The cancel flag is cleared before exitMethod runs, so one press leaves the
                    // menu only once even though OnGUI runs several times per frame.
                    if (tempInputCancel)
                    {
                        tempInputCancel = false;
                        keyWait = Common.keyWaitDefaultTime;
                        exitMethod();
                    }
                    // While a row is focused without OK, its focus_method runs on every pass. OK
                    // clears its flag, sets keyWait and then runs execute_method once.
                    if (focusIndex >= 0 && focusIndex < contents.Count)
                    {
                        int i_num = focusIndex;
                        if (tempInputOK)
                        {
                            tempInputOK = false;
                            keyWait = Common.keyWaitDefaultTime;

                            contents[i_num].execute_method();
                        }
                        else
                        {
                            contents[i_num].focus_method();
                        }
                    }
                }

                // When is_waiting is set, the menu activates itself and uses the longer waiting
                // delay before it reads input again.
                if (is_waiting)
                {
                    Activate();
                    keyWait = Common.keyWaitForWaitingTime;
                }
            }
            //execute method
            else if (selectedIndex >= 0 && selectedIndex < contents.Count)
            {
                // On a click, focus moves to the clicked row before its handler runs. A handler
                // that changes focus itself, such as SettingButtonMethod, therefore keeps its own
                // value.
                keyWait = Common.keyWaitDefaultTime;
                int i_num = selectedIndex;
                focusIndex = selectedIndex;
                selectedIndex = -1;

            contents[i_num].execute_method();
        }

            // Hover takes focus only when the pointer is over a row other than the focused one,
            // isMouseMoved is set and the menu is active. Clearing the flag here hands focus to
            // the hovered row once per move.
            if (menuButtonMouseHoverIndex >= 0 && menuButtonMouseHoverIndex != focusIndex && isMouseMoved && is_activated)
            {
                focusIndex = menuButtonMouseHoverIndex;
                isMouseMoved = false;
                mousePosition = Input.mousePosition;
                prevMousePosition = mousePosition;
            }
            }


        //change explanation
        if (is_shown)
        {
            // Refreshes the shared explanation text, which the navigation code above sets from the
            // focused row's explanation.
            Common.MenuUpdateExplanation();
        }
    }


    protected void Update()
    {
        // Fires once more than sliderControlDuration frames have passed since triggerFrame. With a
        // duration of 3, the first step comes at triggerFrame + 4 and later steps come every 3
        // frames. Adding the duration instead of resetting to frameCount means that after a stall
        // the steps come on consecutive frames until the count catches up.
        int i = Time.frameCount-triggerFrame;
        if (i > sliderControlDuration)
        {
            // Both handlers run in the same step, so left and right held together cancel out, for
            // example 0.50 to 0.48 and back to 0.50. The save record is still cleared by the first
            // change.
            if(focusIndex == sensitivityIndex)
            {
                SensitivityBackMethod();
                SensitivitySideMoveMethod();
            }

            triggerFrame += sliderControlDuration;
        }

        base.Update();
    }



    void SensitivityBackMethod()
    {
        // Works only while the menu is active, so the panel and the slider stay still while the
        // capture panel has taken over.
        if (!is_activated) { return; }

        if (Controller.MenuLeftKey())
        {

            // One left step lowers the value by 0.02 on the same grid the slider uses: 0.50
            // becomes 0.48. At 0, the result -0.02 clamps back to 0 and equals the stored value,
            // so nothing is cleared.
            float value = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity - 0.02f;

            if (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity != Mathf.Clamp(Mathf.Round(value * 50) / 50, 0f, 1f))
            {
                MenuJoyPadAxis menuJoyPadAxis = GetComponent<MenuJoyPadAxis>();
                isSaved = false;
                fileName = string.Empty;
                savedConfig = Common.MyAccount.usingConfig;
                menuJoyPadAxis.isSaved = isSaved;
                menuJoyPadAxis.fileName = fileName;
                menuJoyPadAxis.savedConfig = savedConfig;
            }
            Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity = Mathf.Clamp(Mathf.Round(value * 50) / 50, 0f, 1f);

        }
    }

    void SensitivitySideMoveMethod()
    {
        if (!is_activated) { return; }

        if (Controller.MenuRightKey())
        {
            // One right step raises the value by 0.02: 0.98 becomes 1.00. At 1 the clamp keeps 1,
            // which equals the stored value, so the save record stays.
            float value = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity + 0.02f;
            if (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity != Mathf.Clamp(Mathf.Round(value * 50) / 50, 0f, 1f))
            {
                MenuJoyPadAxis menuJoyPadAxis = GetComponent<MenuJoyPadAxis>();
                isSaved = false;
                fileName = string.Empty;
                savedConfig = Common.MyAccount.usingConfig;
                menuJoyPadAxis.isSaved = isSaved;
                menuJoyPadAxis.fileName = fileName;
                menuJoyPadAxis.savedConfig = savedConfig;
            }
            Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity = Mathf.Clamp(Mathf.Round(value * 50) / 50, 0f, 1f);
        }
    }

    /// <summary>
    /// Hands input to the capture panel. It saves the settings and plays the decision sound.
    /// Deactivate resets focus to 0, so focus is set back to the row afterwards. The panel receives
    /// the action name (for example "Missile") in buttonName, is activated and shown from its first
    /// entry, and starts with the default input delay.
    /// </summary>
    void SettingButtonMethod(int index, string buttonName)
    {
        //保存処理must
        SaveLoad.Save();

        SystemManager.PlayDecisionSE();
        Deactivate();
        focusIndex = index;
        // Replaces the row's execute handler instead of adding to it. Executing this row now runs,
        // in order: deactivate the panel, hide it, play the cancel sound, reactivate this menu.
        // Casting to MenuButtonListScript calls that class's Activate/Deactivate, which matters if
        // MenuSettingButton declares its own methods with those names.
        contents[index].execute_method = new Action(((MenuButtonListScript)menuSettingButton).Deactivate);
        contents[index].execute_method += new Action(menuSettingButton.Hide);
        contents[index].execute_method += new Action(SystemManager.PlayCancelSE);
        contents[index].execute_method += new Action(Activate);
        menuSettingButton.buttonName = buttonName;
        menuSettingButton.set_initFocusIndex(0);
        ((MenuButtonListScript)menuSettingButton).Activate();
        menuSettingButton.Show();
        menuSettingButton.keyWait = Common.keyWaitDefaultTime;
    }

    void MissileMethod()
    {
        // Each wrapper in this run passes its own row index and an action key name. The name
        // string is what the capture panel receives in buttonName.
        SettingButtonMethod(missileIndex, "Missile");
    }

    void GunMethod()
    {
        SettingButtonMethod(gunIndex, "Gun");
    }

    void TargetMethod()
    {
        SettingButtonMethod(targetIndex, "Target");
    }

    void TargetReverseMethod()
    {
        SettingButtonMethod(targetReverseIndex, "TargetReverse");
    }

    void WeaponMethod()
    {
        SettingButtonMethod(weaponIndex, "Weapon");
    }

    void FlareMethod()
    {
        SettingButtonMethod(flareIndex, "Flare");
    }

    void LimiterMethod()
    {
        SettingButtonMethod(limiterIndex, "Limiter");
    }
    void RadarMethod()
    {
        SettingButtonMethod(radarIndex, "Radar");
    }

    void PauseMethod()
    {
        SettingButtonMethod(pauseIndex, "Pause");
    }

    void ThrottleUpMethod()
    {
        SettingButtonMethod(throttleUpIndex, "ThrottleUp");
    }

    void ThrottleDownMethod()
    {
        SettingButtonMethod(throttleDownIndex, "ThrottleDown");
    }

    void YawLeftMethod()
    {
        SettingButtonMethod(yawLeftIndex, "YawLeft");
    }

    void YawRightMethod()
    {
        SettingButtonMethod(yawRightIndex, "YawRight");
    }

    void PitchUpMethod()
    {
        SettingButtonMethod(pitchUpIndex, "PitchUp");
    }

    void PitchDownMethod()
    {
        SettingButtonMethod(pitchDownIndex, "PitchDown");
    }

    void RollLeftMethod()
    {
        SettingButtonMethod(rollLeftIndex, "RollLeft");
    }

    void RollRightMethod()
    {
        SettingButtonMethod(rollRightIndex, "RollRight");
    }

    void ViewModeMethod()
    {
        SettingButtonMethod(viewModeIndex, "ViewMode");
    }

    void HudModeMethod()
    {
        SettingButtonMethod(hudModeIndex, "HudMode");
    }

    void MenuUpMethod()
    {
        SettingButtonMethod(menuUpIndex, "MenuUp");
    }

    void MenuDownMethod()
    {
        SettingButtonMethod(menuDownIndex, "MenuDown");
    }

    void MenuLeftMethod()
    {
        SettingButtonMethod(menuLeftIndex, "MenuLeft");
    }

    void MenuRightMethod()
    {
        SettingButtonMethod(menuRightIndex, "MenuRight");
    }

    void MenuSelectMethod()
    {
        SettingButtonMethod(menuSelectIndex, "MenuSelect");
    }

    void MenuCancelMethod()
    {
        SettingButtonMethod(menuCancelIndex, "MenuCancel");
    }

    void SavePadMethod()
    {
        // The file name is the local time, from a two-digit year down to seconds, followed by
        // "_PadConfig". Two saves within the same second therefore produce the same name. The file
        // is written under the relative "Save/" folder.
        fileName = DateTime.Now.ToString("yyMMddHHmmss") + "_PadConfig";
        try
        {
            SaveLoad.SavePadConfig(Common.MyAccount.usingConfig, "Save/" + fileName + ".xml");
        }
        catch
        {
            // Any exception from the save plays the cancel sound and clears the name without
            // setting isSaved, so the row keeps offering the save.
            SystemManager.PlayCancelSE();
            keyWait = Common.keyWaitDefaultTime;
            fileName = string.Empty;
            return;
        }

        SystemManager.PlayDecisionSE();
        // On success, the menu records the save for the active config and copies the record to the
        // axis page. OnGUI then shows the file name on the save row on both pages.
        isSaved = true;
        savedConfig = Common.MyAccount.usingConfig;
        MenuJoyPadAxis menuJoyPadAxis = GetComponent<MenuJoyPadAxis>();
        menuJoyPadAxis.isSaved = isSaved;
        menuJoyPadAxis.fileName = fileName;
        menuJoyPadAxis.savedConfig = savedConfig;
        keyWait = Common.keyWaitDefaultTime;
    }

    void SideMoveMethod()
    {
        if (is_activated)
        {
            if (Controller.MenuLeftKey() || Controller.MenuRightKey())
            {
                SystemManager.PlaySelectSE();

                keyWait = Common.keyWaitDefaultTime;
                // Jumps between the two columns. Rows missile (1) to yawLeft (12) move forward by
                // 13, to pitchUp (14) through menuCancel (25). Every index from pitchUpIndex
                // upward moves back by 13, so 14 becomes 1. The sensitivity row and yawRight (13)
                // fall in neither range and keep their position.
                if (focusIndex >= missileIndex && focusIndex <= yawLeftIndex)
        {
                    focusIndex += yawRightIndex-missileIndex+1;
        }
                else if (focusIndex >= pitchUpIndex)
        {
                    focusIndex -= yawRightIndex - missileIndex + 1;
        }

                keyWait = Common.keyWaitDefaultTime;
                Common.contents_explanation = contents[focusIndex].explanation;
            }
        }
    }

    void ExitMethod()
    {
        // Saves, plays the cancel sound, closes this menu and the capture panel, then brings back
        // the controller settings menu and its list. The active config is applied there again with
        // no sound. MenuKeyConfig must be on the same GameObject; its initial focus is set to its
        // menuJoyPadButtonIndex.
        SaveLoad.Save();

        SystemManager.PlayCancelSE();
        Deactivate();
        Hide();
        ((MenuButtonListScript)menuSettingButton).Deactivate();
        menuSettingButton.Hide();
        menuControllerSettings.Activate();
        menuControllerSettings.Show();
        menuControllerSettingsList.Show();
        menuControllerSettings.keyConfigMethodWithoutSE(Common.MyAccount.usingConfig);

        MenuKeyConfig menuKeyConfig = GetComponent<MenuKeyConfig>();

        menuKeyConfig.set_initFocusIndex(menuKeyConfig.menuJoyPadButtonIndex);
    }
}
