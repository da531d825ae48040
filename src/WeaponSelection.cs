/*
 * Shows a menu of the hangar player's weapon slots, one per FCS weapon entry plus cancel, and
 * opens a WeaponSelectionSub on the same GameObject for the chosen slot. Awake needs
 * hangerScript.player to exist already, because it counts the slots from that player's FCS. While
 * a sub-menu is open, this menu's entry for that slot is rewired so that executing it again closes
 * the sub-menu and reactivates this menu. ExitMethod saves, returns input to the hangar, restores
 * its normal view and removes this component.
 */
using UnityEngine;

public class WeaponSelection : MenuButtonListWithScrollScript
{
    public GUISkin   menuSkin;
    public Font   textFont;
    public Color  textColor;
    public Font   buttonFont;
    public Color  buttonColor;
    public HangerScript hangerScript;
    public WeaponSelectionSub weaponSelectionSub;
    /// <summary>
    /// The number of weapon slots on the player's FCS; it sets the entry count and the naming
    /// below.
    /// </summary>
    public int    weaponSlotNum;

    void Awake()
    {
        hangerScript = GetComponent<HangerScript>();
        weaponSlotNum = hangerScript.player.GetComponent<FCS>().weapon.Length;
        // One entry per slot plus cancel at index weaponSlotNum.
        contents = new System.Collections.Generic.List<Common.Contents>(weaponSlotNum + 1);    //"+1":「キャンセル」ボタン分

        //Contentsの配列を生成
        for(int i = 0; i < contents.Capacity; i++)
        {
            contents.Add(new Common.Contents());
        }

        // Slot 0 is main, slot 1 is sub, and the rest are options. Options are numbered only when
        // there is more than one: with 4 slots, slots 2 and 3 become option 1 and option 2; with 3
        // slots, slot 2 is unnumbered.
        for(int i = 0; i < weaponSlotNum; i++)
        {
            switch(i)
            {
                case 0:

                    contents[i].name = " " + Gettext.VS.Strings.T("メイン");
                    contents[i].explanation = " " + Gettext.VS.Strings.T("メイン兵装を変更します");
                    break;

                case 1:

                    contents[i].name = " " + Gettext.VS.Strings.T("サブ");
                    contents[i].explanation = " " + Gettext.VS.Strings.T("サブ兵装を変更します");
                    break;

                default:
                    
                    if(weaponSlotNum - 2 == 1)
                    {
                        contents[i].name = " " + Gettext.VS.Strings.T("オプション");
                        contents[i].explanation = " " + Gettext.VS.Strings.T("オプション兵装を変更します");
                    }
                    else
                    {
                        contents[i].name = " " + Gettext.VS.Strings.T("オプション") + (i - 2 + 1).ToString();
                        contents[i].explanation = " " + Gettext.VS.Strings.T("オプション兵装") + (i - 2 + 1).ToString() + Gettext.VS.Strings.T("を変更します");
                    }

                    break;
            }

            contents[i].focus_method = BackMethod;
            // The += makes focus_method a multicast delegate, so focusing a slot entry calls
            // BackMethod and then ForwardMethod.
            contents[i].focus_method += ForwardMethod;
            contents[i].execute_method = ExecuteMethod;
        }

        contents[contents.Count - 1].name = " " + Gettext.VS.Strings.T("キャンセル");
        contents[contents.Count - 1].explanation = Gettext.VS.Strings.T("戻ります");
        contents[contents.Count - 1].focus_method = BackMethod;
        contents[contents.Count - 1].execute_method = ExitMethod;

        set_initFocusIndex(0); //初期フォーカス位置をセット


        exitMethod = ExitMethod;
        escapeMethod = ExitMethod;
        initExecuteMethodList();
        // Unlike UnitSelection, this menu is shown and active as soon as it is added.
        is_shown = true;
        is_activated = true;
    }

    /// <summary>
    /// Start reads hangerScript, which Awake assigned. Unity runs this component's Awake before its
    /// Start.
    /// </summary>
    void Start()
    {
        Vector2 buttonPosOffset = new Vector2(60f, 0f);
        buttonPos = new Vector2(350f, 206f);    //ボタン表示基準位置
        buttonPos += buttonPosOffset;
        buttonSize = 40;                        //ボタン1個目の上辺の位置[pix]
        buttonLength = 250;                     //ボタン同士の縦幅[pix]
        buttonAlign = MenuButtonAlignEnum.Left; //ボタンの表示位置取得基準
        
        keyWait = Common.keyWaitDefaultTime;       //操作猶予時間

        scrollViewPosMode = MenuButtonAlignEnum.Left;             //マウスのスクロールビュー上の位置の取得モードを左に変更
        viewNum = 10;                           //ビューに表示する兵装数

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
            GUI.skin.button.alignment = TextAnchor.MiddleLeft;
        }

        base.OnGUI();   //★継承　Update不可
    }
    public void Deactivate()
    {
        SaveLoad.Save();

        // Any open sub-menu is closed and destroyed along with this menu.
        DeactivateWeaponSelectionSub();
        
        base.Deactivate();
    }

    void ExecuteMethod()
    {
        // The focused slot index is copied before Deactivate and the sub-menu's creation, and that
        // copy selects which entry gets rewired.
        int focusIndexBuf = focusIndex;

        SaveLoad.Save();

        SystemManager.PlayDecisionSE();
        Deactivate();
        
        DeactivateWeaponSelectionSub();

        // AddComponent runs the new component's Awake immediately. That Awake reads this menu's
        // focusIndex to decide which slot it edits.
        weaponSelectionSub = gameObject.AddComponent<WeaponSelectionSub>();

        // Executing the same slot entry again now runs this chain: it deactivates, hides and
        // destroys the sub-menu, plays the cancel sound and reactivates this menu.
        contents[focusIndexBuf].execute_method = weaponSelectionSub.Deactivate;
        contents[focusIndexBuf].execute_method += weaponSelectionSub.Hide;
        contents[focusIndexBuf].execute_method += DestroyWeaponSelectionSub;
        contents[focusIndexBuf].execute_method += SystemManager.PlayCancelSE;
        contents[focusIndexBuf].execute_method += Activate;

        weaponSelectionSub.Activate();
        weaponSelectionSub.Show();
    }

    public void DestroyWeaponSelectionSub()
    {
        Destroy(weaponSelectionSub);//weaponSelectionsub内でコルーチンを使っているので、weaponSelectionsub内でDestroyWeaponSelectionSub()を実行するのはNG
    }

    void ExitMethod()
    {
        SystemManager.PlayCancelSE();
        
        Deactivate();
        Hide();
        hangerScript.Activate();
        hangerScript.keyWait = Common.keyWaitDefaultTime;
        hangerScript.ViewChangeNormal();
        // The component removes itself from the GameObject after handing control to the hangar.
        // Unity completes the removal at the end of the frame.
        Destroy(this);
    }

    void DeactivateWeaponSelectionSub()
    {
        // Unity's == treats a destroyed component as null, so a sub-menu that has already
        // destroyed itself is skipped.
        if(weaponSelectionSub != null)
        {
            weaponSelectionSub.Deactivate();
            weaponSelectionSub.Hide();
            DestroyWeaponSelectionSub();
        }
    }
}
