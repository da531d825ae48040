/*
 * Builds a scrolling menu of the hangar's unlocked units plus a trailing cancel entry, and lets
 * the player preview and choose the unit to pilot. Start takes its style settings from the
 * HangerScript on the same GameObject and creates one entry per unlockUnit element, marking the
 * one whose name equals Common.MyAccount.usingUnitName. Each OnGUI pass rebuilds those labels and
 * draws the list through the base class. When focus moves to a different unit, tracked by
 * tempUnitIndex, it loads that unit into the hangar and draws its profile. Choosing a unit stores
 * it on the account, while cancel reloads the stored unit; both then save, hide this menu and hand
 * input back to the hangar.
 */
using UnityEngine;

public class UnitSelection : MenuButtonListWithScrollScript
{
    public GUISkin   menuSkin;
    public Font   textFont;
    public Color  textColor;
    public Font   buttonFont;
    public Color  buttonColor;
    public HangerScript hangerScript;
    /// <summary>
    /// Index into hangerScript.unlockUnit of the unit last loaded for preview, or -1 before any.
    /// OnGUI compares focusIndex against it so LoadUnit runs only when focus actually changes.
    /// </summary>
    public int    tempUnitIndex = -1;


    void Start()
    {
        buttonPos = new Vector2(350f, 150f);    //ボタン表示基準位置

        // The offset moves the base position 60 pixels right, so buttons start at 410,150.
        Vector2 buttonPosOffset = new Vector2(60f, 0f);
        buttonPos += buttonPosOffset;
        
        buttonSize = 40;                        //ボタン1個目の上辺の位置[pix]
        buttonLength = 600;                     //ボタン同士の縦幅[pix]
        buttonAlign = MenuButtonAlignEnum.Left; //ボタンの表示位置取得基準
        
        is_shown = false;   //メニューボタンリストを非表示で初期化
        is_activated = false;   //メニューボタンリストを非アクティブで初期化
        keyWait = Common.keyWaitDefaultTime;       //操作猶予時間

        scrollViewPosMode = MenuButtonAlignEnum.Left;
        viewNum = 10;

        hangerScript = GetComponent<HangerScript>();
        // The fill loop below adds exactly Capacity entries. With 3 unlocked units, indices 0 to 2
        // are units and index 3 is cancel.
        contents = new System.Collections.Generic.List<Common.Contents>(hangerScript.unlockUnit.Length + 1);    //"+1":「キャンセル」ボタン分

        //Contentsの配列を生成
        for(int i = 0; i < contents.Capacity; i++)
        {
            contents.Add(new Common.Contents());
        }

        //初期フォーカス位置の機体を格納
        set_initFocusIndex(0);


        // The loop stops before the last slot, which is kept for cancel. Entry i matches
        // unlockUnit[i], which is why focusIndex is later used directly as an unlockUnit index.
        for(int i = 0; i < contents.Count - 1; i++)
        {
            contents[i].name = " " + hangerScript.unlockUnit[i].GetComponent<DynamicObject>().profileInHanger.name;
            contents[i].explanation = Gettext.VS.Strings.T("機体を変更します");
            contents[i].focus_method = BackMethod;
            contents[i].execute_method = ExecuteMethod;

            // If no name matches, initial focus stays at 0 and tempUnitIndex stays -1, so the
            // first shown OnGUI pass loads unit 0.
            if(hangerScript.unlockUnit[i].name == Common.MyAccount.usingUnitName)
            {
                set_initFocusIndex(i); //使用中の機体を初期フォーカス位置に
                contents[i].name += Gettext.VS.Strings.T("(搭乗中)");
                contents[i].explanation = Gettext.VS.Strings.T("現在搭乗中の機体です");

                // Recording the boarded unit here stops OnGUI from loading it again on the first
                // frame the menu is shown.
                tempUnitIndex = i;
            }
        }

        contents[contents.Count - 1].name = " " + Gettext.VS.Strings.T("キャンセル");
        contents[contents.Count - 1].explanation = Gettext.VS.Strings.T("戻ります");
        contents[contents.Count - 1].focus_method = BackMethod;
        contents[contents.Count - 1].execute_method = ExitMethod;


        // Both base-class exit hooks go to ExitMethod, so leaving by either route restores the
        // unit stored on the account.
        exitMethod = ExitMethod;
        escapeMethod = ExitMethod;


        menuSkin = hangerScript.hangerSkin;
        guiDepthContent = hangerScript.guiDepthContent;
        textFont = hangerScript.textFont;
        textColor = hangerScript.textColor;
        buttonFont = hangerScript.buttonFont;
        buttonColor = hangerScript.buttonColor;
        fadeInTime = hangerScript.fadeInTime;

        base.Start();
    }



    void OnGUI()
    {
        // Labels are rebuilt on every GUI pass from the current usingUnitName. After ExecuteMethod
        // changes it, the boarding tag and explanation move to the new unit without rebuilding the
        // list.
        for(int i = 0; i < contents.Count - 1; i++)
        {
            contents[i].name = " " + hangerScript.unlockUnit[i].GetComponent<DynamicObject>().profileInHanger.name;
            contents[i].explanation = Gettext.VS.Strings.T("機体を変更します");
            if (hangerScript.unlockUnit[i].name == Common.MyAccount.usingUnitName)
            {
                contents[i].name += Gettext.VS.Strings.T("(搭乗中)");
                contents[i].explanation = Gettext.VS.Strings.T("現在搭乗中の機体です");
            }
        }

        if(is_shown == true)
        {
            GUI.skin = menuSkin;
            // Alpha is 1 minus Clamp01((fadeInTime - t) / fadeInTime). With fadeInTime 2 and t =
            // 0.5 s since level load, alpha is 1 - 0.75 = 0.25. From fadeInTime onward, alpha
            // stays 1.
            GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);    //フェードイン
            GUI.skin.label.normal.textColor = textColor;
            GUI.skin.button.normal.textColor = buttonColor;
            GUI.skin.button.hover.textColor = buttonColor;
            GUI.skin.button.active.textColor = buttonColor;
            GUI.skin.button.focused.textColor = buttonColor;
            GUI.skin.label.font = textFont;
            GUI.skin.button.font = buttonFont;
            GUI.skin.button.alignment = TextAnchor.MiddleLeft;
            GUI.skin.button.alignment = TextAnchor.MiddleLeft;
        }

        // The skin and colours set above apply to the buttons base.OnGUI draws here.
        base.OnGUI();   //★継承 Update不可


        if(is_shown == true)
        {
            // The upper bound leaves out the cancel entry at index unlockUnit.Length. Focusing
            // cancel keeps the last previewed unit loaded.
            if((focusIndex >= 0) && (focusIndex <= (hangerScript.unlockUnit.Length - 1)))
            {
                if(focusIndex != tempUnitIndex)   //フォーカス中の機体switch
                {
                    // When a player exists, LoadUnit is skipped if it already carries the focused
                    // unit's unitName. tempUnitIndex still updates, so the comparison is not
                    // repeated next frame.
                    if(hangerScript.player == null)
                    {
                        hangerScript.LoadUnit(hangerScript.unlockUnit[focusIndex].name);
                    }
                    else if(hangerScript.unlockUnit[focusIndex].name != hangerScript.player.GetComponent<DynamicObject>().unitName)
                    {
                        hangerScript.LoadUnit(hangerScript.unlockUnit[focusIndex].name);
                    }

                    tempUnitIndex = focusIndex;
                }
            }

            //フォーカス中の機体プロフィール表示
            if(    (tempUnitIndex >= 0) &&
                (tempUnitIndex <= (hangerScript.unlockUnit.Length - 1))    &&
                (is_shown == true) &&
                (hangerScript.player != null)
            )
            {
                // The profile is drawn only once a player object exists, so it stays hidden until
                // the first LoadUnit has produced one.
                GUI.Box(Common.RectRightDown(930f, 220f, 920f, 150f), string.Empty);    //プロフィール表示背景
                DynamicObject dynamicObject = hangerScript.unlockUnit[tempUnitIndex].GetComponent<DynamicObject>();
                // Font sizes scale with screen height against a 1080-row reference. Size 40 at 720
                // rows becomes (int)26.67 = 26.
                GUI.skin.label.fontSize = (int)((40)*((float)Screen.height / (float)1080));

                Texture profileTexture = null;

                // Any language other than "jp" falls back to the English parameter image.
                if(Common.MyAccount.language == "jp")
                {
                    profileTexture = dynamicObject.profileInHanger.parameterJapanese;
                }
                else if(Common.MyAccount.language == "en")
                {
                    profileTexture = dynamicObject.profileInHanger.parameterEnglish;
                }
                else
                {
                    profileTexture = dynamicObject.profileInHanger.parameterEnglish;
                }

                GUI.Label(Common.RectRightUp(800f, 350f, 450f, 450f), profileTexture);//ユニットプロフィール画像


                //機体固有解説文
                GUI.skin.label.alignment = TextAnchor.UpperRight;
                GUI.skin.label.fontSize = (int)((30)*((float)Screen.height / (float)1080));
                GUI.Label(
                        Common.RectRightDown(920f, 210f, 900f, 135f),
                        Gettext.VS.Strings.T(dynamicObject.profileInHanger.explanationLong)
                );//機体固有解説文(ユニットネーム、性能値除く)
            }
        }
    }
    public void Deactivate()
    {
        // Saving happens on every close of this menu, after ExecuteMethod or ExitMethod has set
        // usingUnitName.
        SaveLoad.Save();
        base.Deactivate();
    }

    void ExecuteMethod()
    {
        SystemManager.PlayDecisionSE();

        // Only unit entries carry ExecuteMethod, so focusIndex here is a valid unlockUnit index.
        Common.MyAccount.usingUnitName = hangerScript.unlockUnit[focusIndex].name;

        if(hangerScript.player == null)
        {
            hangerScript.LoadUnit(Common.MyAccount.usingUnitName);	//機体変更
        }
        else if(Common.MyAccount.usingUnitName != hangerScript.player.GetComponent<DynamicObject>().unitName)
        {
            hangerScript.LoadUnit(Common.MyAccount.usingUnitName);	//機体変更
        }

        //機体更新
        for(int i = 0; i < hangerScript.unlockUnit.Length; i++)
        {
            if(hangerScript.unlockUnit[i].name == Common.MyAccount.usingUnitName)
            {
                set_initFocusIndex(i);
            }
        }


        // The menu saves through Deactivate and hides before the hangar is reactivated. Resetting
        // the hangar's keyWait gives it the default delay before it accepts input.
        Deactivate();
        Hide();
        hangerScript.Activate();
        hangerScript.keyWait = Common.keyWaitDefaultTime;
    }
    void ExitMethod()
    {
        SystemManager.PlayCancelSE();

        //引用した機体名の元になる初期フォーカス位置をリセット
        set_initFocusIndex(0);

        //機体更新
        for(int i = 0; i < hangerScript.unlockUnit.Length; i++)
        {
            // Focus was reset to 0 first. If the stored name matches no unit, reopening starts at
            // the first unit.
            if(hangerScript.unlockUnit[i].name == Common.MyAccount.usingUnitName)
            {
                set_initFocusIndex(i);
            }
        }

        // Browsing may have loaded another unit into the hangar, so the stored unit is loaded
        // again unless the player already carries it.
        if(hangerScript.player == null)
        {
            hangerScript.LoadUnit(Common.MyAccount.usingUnitName);
        }
        else if(Common.MyAccount.usingUnitName != hangerScript.player.GetComponent<DynamicObject>().unitName)
        {
            hangerScript.LoadUnit(Common.MyAccount.usingUnitName);
        }

        Deactivate();
        Hide();
        hangerScript.Activate();
        hangerScript.keyWait = Common.keyWaitDefaultTime;
    }
}
