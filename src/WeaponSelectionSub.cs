/*
 * Lists the weapons for one slot of the hangar player's FCS: an unload entry, one entry per
 * weaponData, then cancel. The slot is the one focused in the WeaponSelection on the same
 * GameObject when this component was added. weaponIndex maps each entry to its weaponData index,
 * or -1 for unload and cancel. While browsing, OnGUI mounts the focused weapon for preview through
 * FCS.SupplyPylon unless its pylons collide. Deactivate mounts again whatever
 * Common.MyAccount.usingWeaponName records for the slot. Executing an entry checks for pylon
 * conflicts and duplicates, records the weapon's unitName, returns control to WeaponSelection and
 * destroys this component.
 */
using UnityEngine;

public class WeaponSelectionSub : MenuButtonListWithScrollScript
{
    public GUISkin   menuSkin;
    public Font   textFont;
    public Color  textColor;
    public Font   buttonFont;
    public Color  buttonColor;
    public HangerScript hangerScript;
    public WeaponSelection weaponSelection;
    /// <summary>
    /// The FCS slot being edited; it is fixed at Awake from weaponSelection.focusIndex.
    /// </summary>
    public int weaponSlotIndex;
    public FCS    fcs;
    public Weapon[] weapon;
    /// <summary>
    /// Parallel to contents: entry n maps to weaponData[weaponIndex[n]], or -1 for the unload and
    /// cancel entries.
    /// </summary>
    public int[]  weaponIndex;
    /// <summary>
    /// The weaponData index currently previewed on the player, or -1 when the slot is shown empty.
    /// OnGUI compares against it to avoid remounting every frame.
    /// </summary>
    public int    tempWeaponIndex = -1;

    void Awake()
    {
        hangerScript = GetComponent<HangerScript>();
        weaponSelection = GetComponent<WeaponSelection>();
        weaponSlotIndex = weaponSelection.focusIndex;
        fcs = hangerScript.player.GetComponent<FCS>();
        weapon = fcs.weapon;
        // With 5 weapons the list has 7 entries: 0 is unload, 1 to 5 are weapons, and 6 is cancel.
        contents = new System.Collections.Generic.List<Common.Contents>(weapon[weaponSlotIndex].weaponData.Length + 2);    //"+1":「搭載しない」更に"+1":「キャンセル」ボタン分
        weaponIndex = new int[weapon[weaponSlotIndex].weaponData.Length + 2];    //"+1":「搭載しない」更に"+1":「キャンセル」ボタン分

        //Contentsの配列を生成
        for(int i = 0; i < contents.Capacity; i++)
        {
            contents.Add(new Common.Contents());
            weaponIndex[i] = 0;
            // Every entry starts at -1, and only weapon entries are overwritten below, so unload
            // and cancel keep -1.
            weaponIndex[i] = -1;
        }

        //初期フォーカス位置の機体を格納
        set_initFocusIndex(0);

        int contentsIndex = 0;

        contents[contentsIndex].name = Gettext.VS.Strings.T(" 搭載しない");
        contents[contentsIndex].explanation = Gettext.VS.Strings.T("兵装を搭載しません");
        contents[contentsIndex].focus_method = BackMethod;
        contents[contentsIndex].execute_method = UnloadMethod;

        contentsIndex++;

        for(int i = 0; i < weapon[weaponSlotIndex].weaponData.Length; i++)
        {
            contents[contentsIndex].name = " " + weapon[weaponSlotIndex].weaponData[i].name.GetComponent<WeaponObject>().unitName;

            // The mounted weapon is identified by its unitName matching the account's name for
            // this slot, not by the FCS state.
            if(weapon[weaponSlotIndex].weaponData[i].name.GetComponent<WeaponObject>().unitName == Common.MyAccount.usingWeaponName[weaponSlotIndex])
            {
                set_initFocusIndex(contentsIndex); //使用中の兵装を初期フォーカス位置に
                tempWeaponIndex = i;
                contents[contentsIndex].name += Gettext.VS.Strings.T("(搭載中)");
                contents[contentsIndex].explanation = Gettext.VS.Strings.T("現在搭載中の兵装です");
            }

            //他の兵装を搭載しないと搭載できないようなら
            if(PylonCollisionCheckMethod(weaponSlotIndex, i) == true)
            {
                contents[contentsIndex].name += Gettext.VS.Strings.T("(搭載不可)");
                contents[contentsIndex].explanation = Gettext.VS.Strings.T("搭載済みの他の兵装と使用パイロンが競合するため\n搭載できません");
            }
            else if(SameWeaponCheckMethod(weaponSlotIndex, i) == true)    //同じ兵装が2つになるなら
            {
                contents[contentsIndex].name += Gettext.VS.Strings.T("(搭載不可)");
                contents[contentsIndex].explanation = Gettext.VS.Strings.T("搭載済みの他の兵装と同じ兵装は搭載できません");
            }
            else
            {
                contents[contentsIndex].explanation = Gettext.VS.Strings.T("搭載する兵装を選択します");
            }

            // Because entry 0 is unload, weaponIndex[i + 1] = i.
            weaponIndex[contentsIndex] = i;
            contents[contentsIndex].focus_method = BackMethod;
            contents[contentsIndex].execute_method = ExecuteMethod;

            contentsIndex++;//※注意　必ずfor文の一番下で行うこと！
        }

        contents[contents.Count - 1].name = Gettext.VS.Strings.T(" キャンセル");
        contents[contents.Count - 1].explanation = Gettext.VS.Strings.T("戻ります");
        contents[contents.Count - 1].focus_method = BackMethod;
        contents[contents.Count - 1].execute_method = ExitMethod;


        is_shown = true;
        is_activated = true;
    }

    void Start()
    {
        buttonPos = new Vector2(660.6f, 206f);    //ボタン表示基準位置
        buttonSize = 40;                        //ボタン1個目の上辺の位置[pix]
        buttonLength = 442;                     //ボタン同士の縦幅[pix]
        buttonAlign = MenuButtonAlignEnum.Left; //ボタンの表示位置取得基準
        
        keyWait = Common.keyWaitDefaultTime;       //操作猶予時間

        scrollViewPosMode = MenuButtonAlignEnum.Left;             //マウスのスクロールビュー上の位置の取得モードを左に変更
        // Each slot row moves the list down 56 pixels, so for slot 2 the list starts at y = 206 +
        // 112 = 318.
        buttonPos.y += weaponSelection.focusIndex * 56f;
        viewNum = 8;                            //ビューに表示する兵装数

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
        if(is_shown == true)
        {
            GUI.skin = menuSkin;
            GUI.color = Color.white - Color.black * Mathf.Clamp01((fadeInTime - Time.timeSinceLevelLoad) / fadeInTime);    //フェードイン
            GUI.skin.label.normal.textColor = textColor;
            GUI.skin.button.normal.textColor = buttonColor;
            GUI.skin.button.hover.textColor = buttonColor;
            GUI.skin.button.active.textColor = buttonColor;
            GUI.skin.button.focused.textColor = buttonColor;
            GUI.skin.label.font = textFont;
            GUI.skin.button.font = buttonFont;
            GUI.skin.button.alignment = TextAnchor.MiddleLeft;
        }

        base.OnGUI();   //★継承 Update不可
        
        // Unload and cancel map to -1 and fail the first test. Only the unload entry at index 0
        // takes the else branch, and focusing cancel leaves the current preview in place.
        if((weaponIndex[focusIndex] >= 0) && (weaponIndex[focusIndex] <= (weapon[weaponSlotIndex].weaponData.Length)))
        {
            if(tempWeaponIndex != weaponIndex[focusIndex])   //フォーカス中の機体switch
            {
                // Only the pylon check decides whether a weapon is previewed; the duplicate check
                // is left to ExecuteMethod. A colliding weapon is not mounted, and tempWeaponIndex
                // keeps pointing at the earlier weapon, whose profile stays on screen.
                if(PylonCollisionCheckMethod(weaponSlotIndex, weaponIndex[focusIndex]) == false)   //フォーカス中の機体switch
                {
                    LoadWeapon(weaponIndex[focusIndex]);
                    tempWeaponIndex = weaponIndex[focusIndex];
                }
            }
        }
        else if((focusIndex == 0) && (tempWeaponIndex >= 0))
        {
            UnloadWeapon();
            tempWeaponIndex = -1;
        }


        //フォーカス中の兵装プロフィール表示
        if(
                (is_shown == true) &&
                (tempWeaponIndex >= 0)
        )
        {
            //フォーカス中の兵装プロフィール表示
            {
                GUI.Box(Common.RectRightDown(910f, 220f, 870f, 145f), string.Empty);    //プロフィール表示背景

                // tempWeaponIndex is a weaponData index, so the profile shown is that of the
                // mounted preview, not necessarily the focused entry.
                GameObject weaponObject = fcs.weapon[weaponSlotIndex].weaponData[tempWeaponIndex].name;
                GUI.skin.label.alignment = TextAnchor.MiddleRight;

                WeaponObject weaponObjectScript = weaponObject.GetComponent<WeaponObject>();

                GUI.skin.label.fontSize = (int)((30)*((float)Screen.height / (float)1080));
                GUI.Label(Common.RectRightUp(950f, 150f, 900f, 42f), "TYPE  " + Gettext.VS.Strings.T(weaponObjectScript.profileInHanger.unitType));//ユニットタイプ

                GUI.skin.label.fontSize = (int)((55)*((float)Screen.height / (float)1080));
                GUI.Label(Common.RectRightUp(1150f, 180f, 1100f, 98f), Gettext.VS.Strings.T(weaponObjectScript.profileInHanger.name));//ユニットネーム

                GUI.skin.label.fontSize = (int)((30)*((float)Screen.height / (float)1080));
                GUI.Label(Common.RectRightUp(500f, 270f, 450f, 56f), Gettext.VS.Strings.T(weaponObjectScript.profileInHanger.explanationShort));

                Texture profileTexture = null;
                // Any language other than "jp" falls back to the English parameter image.
                if(Common.MyAccount.language == "jp")
                {
                    profileTexture = weaponObjectScript.profileInHanger.parameterJapanese;
                }
                else if(Common.MyAccount.language == "en")
                {
                    profileTexture = weaponObjectScript.profileInHanger.parameterEnglish;
                }
                else
                {
                    profileTexture = weaponObjectScript.profileInHanger.parameterEnglish;
                }
                GUI.skin.label.fontSize = (int)((40)*((float)Screen.height / (float)1080));
                GUI.Label(Common.RectRightUp(500f, 350f, 450f, 450f), profileTexture);//ユニットプロフィール画像

                //機体固有解説文
                GUI.skin.label.alignment = TextAnchor.UpperRight;
                GUI.skin.label.fontSize = (int)((28)*((float)Screen.height / (float)1080));
                GUI.Label(
                        Common.RectRightDown(900f, 210f, 850f, 125f),
                        Gettext.VS.Strings.T(weaponObjectScript.profileInHanger.explanationLong)
                );//機体固有解説文(ユニットネーム、性能値除く)
            }
        }
    }

    public void Deactivate()
    {
        int i = 0;
        // Undoes any preview by mounting the weapon the account records for this slot. Focus goes
        // to i + 1 because entry 0 is unload.
        for(i = 0; i < weapon[weaponSlotIndex].weaponData.Length; i++)
        {
            if(weapon[weaponSlotIndex].weaponData[i].name.GetComponent<WeaponObject>().unitName == Common.MyAccount.usingWeaponName[weaponSlotIndex])
            {
                set_initFocusIndex(i + 1); //使用中の機体を初期フォーカス位置に
                tempWeaponIndex = i;
                // This relies on set_initFocusIndex having stored i + 1 in initFocusIndex, whose
                // weaponIndex is i.
                LoadWeapon(weaponIndex[initFocusIndex]);
                tempWeaponIndex = weaponIndex[initFocusIndex];
                break;
            }
        }

        // i reaches Length only when the loop ended without a break, meaning no weapon matches the
        // recorded name. The slot is then emptied and focus goes to unload.
        if(i >= weapon[weaponSlotIndex].weaponData.Length)
        {
            UnloadWeapon();

            set_initFocusIndex(0);
            tempWeaponIndex = -1;

        }

        // Saving happens after the slot's mounted state has been restored to what the account
        // records.
        SaveLoad.Save();

        base.Deactivate();


    }

    void ExecuteMethod()
    {
        // Both checks must pass. Otherwise an error sound plays and the list stays open.
        if(PylonCollisionCheckMethod(weaponSlotIndex, weaponIndex[focusIndex]) == false && SameWeaponCheckMethod(weaponSlotIndex, weaponIndex[focusIndex]) == false)
        {
            SystemManager.PlayDecisionSE();
            LoadWeapon(weaponIndex[focusIndex]);
            // The account name is set before Deactivate, so Deactivate's restore loop finds and
            // mounts this same weapon rather than the previous one.
            Common.MyAccount.usingWeaponName[weaponSlotIndex] = weapon[weaponSlotIndex].weaponData[weaponIndex[focusIndex]].name.GetComponent<WeaponObject>().unitName;
            set_initFocusIndex(focusIndex); //使用中の機体を初期フォーカス位置に
            tempWeaponIndex = weaponIndex[initFocusIndex];

            Deactivate();
            Hide();
            weaponSelection.Activate();
            weaponSelection.keyWait = Common.keyWaitDefaultTime;

            Destroy(this);
        }
        else
        {
            SystemManager.PlayErrorSE();
        }
    }

    void UnloadMethod()
    {
        SystemManager.PlayDecisionSE();
        UnloadWeapon();
        // A null name normally matches no unitName, so Deactivate's loop finishes without a break
        // and leaves the slot empty with focus on unload.
        Common.MyAccount.usingWeaponName[weaponSlotIndex] = null;
        set_initFocusIndex(focusIndex); //使用中の機体を初期フォーカス位置に
        tempWeaponIndex = -1;

        Deactivate();
        Hide();
        weaponSelection.Activate();
        weaponSelection.keyWait = Common.keyWaitDefaultTime;

        Destroy(this);
    }

    void LoadWeapon(int weaponIndex)
    {
        // Mounts the weapon on the FCS slot and records the same GameObject in
        // fighterScript.selectWeapon for that slot.
        fcs.SupplyPylon(weaponSlotIndex, fcs.weapon[weaponSlotIndex].weaponData[weaponIndex].name, 1f);	//兵装搭載
        hangerScript.fighterScript.selectWeapon[weaponSlotIndex] = fcs.weapon[weaponSlotIndex].weaponData[weaponIndex].name;
    }

    void UnloadWeapon()
    {
        // Passing null to SupplyPylon and selectWeapon clears the slot in both places.
        fcs.SupplyPylon(weaponSlotIndex, null, 1f);	//搭載状態解除
        hangerScript.fighterScript.selectWeapon[weaponSlotIndex] = null;
    }

    void ExitMethod()
    {
        SystemManager.PlayCancelSE();

        Deactivate();
        Hide();
        weaponSelection.Activate();
        weaponSelection.keyWait = Common.keyWaitDefaultTime;

        Destroy(this);
    }

    /// <summary>
    /// Returns true if any pylon spotNumber of the candidate equals a spotNumber of the weapon the
    /// account records as mounted in another slot. For example, a candidate using spots 2 and 3
    /// collides with a weapon in slot 1 that uses spot 3. The check is skipped entirely when
    /// HangerScript.pylonCollisionCheckEnabled is false.
    /// </summary>
    public bool PylonCollisionCheckMethod(int weaponSlotIndex, int weaponIndex)
    {
        Weapon[] weapon = fcs.weapon;

        if(HangerScript.pylonCollisionCheckEnabled == false)
        {
            return false;
        }

        for(int j = 0; j < weapon[weaponSlotIndex].weaponData[weaponIndex].spotNumber.Length; j++)
        {
            for(int k = 0; k < weapon.Length; k++)
            {
                if(k != (weaponSlotIndex))
                {
                    for(int l = 0; l < weapon[k].weaponData.Length; l++)
                    {
                        // Only the weapon whose unitName matches the account entry for slot k
                        // counts as mounted there.
                        if(weapon[k].weaponData[l].name.GetComponent<WeaponObject>().unitName == Common.MyAccount.usingWeaponName[k])
                        {
                            for(int m = 0; m < weapon[k].weaponData[l].spotNumber.Length; m++)
                            {
                                if(weapon[weaponSlotIndex].weaponData[weaponIndex].spotNumber[j] == weapon[k].weaponData[l].spotNumber[m])
                                {
                                    return true;
                                }
                            }
                            
                            // Only the first weaponData matching the account name is checked per
                            // slot. A slot whose recorded name matches nothing contributes no
                            // spots.
                            break;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true if another slot already has a weapon whose GameObject name equals the
    /// candidate's. Unlike the pylon check, it reads the FCS usingWeaponID rather than the account
    /// names, and it skips this slot and slots whose usingWeaponID is negative.
    /// </summary>
    public bool SameWeaponCheckMethod(int weaponSlotIndex, int weaponIndex)
    {
        WeaponData weaponData = fcs.weapon[weaponSlotIndex].weaponData[weaponIndex];
        for(int i = 0; i < fcs.weapon.Length; i++)
        {
            if(fcs.weapon[i].usingWeaponID < 0)
            {
                continue;
            }

            if(i == (weaponSlotIndex))
            {
                continue;
            }

            GameObject weaponObject = fcs.weapon[i].weaponData[fcs.weapon[i].usingWeaponID].name;
            // Unity's bool conversion is false for a null or destroyed GameObject, so such entries
            // are ignored.
            if(weaponObject)
            {
                string weaponObjectName = weaponObject.name;
                if(weaponObjectName == weaponData.name.name)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
