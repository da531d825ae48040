public partial class Controller  {
	/// <summary>
	/// PadボタンでAA操作できる最大の数.
	/// </summary>
    public const int MAX_PAD_NUMBER = 11;

    // AA用
	/// <summary>
	/// ミサイル の 状態.
	/// </summary>
    public static bool isMissileAxisState;
	/// <summary>
	/// 機銃 の 状態.
	/// </summary>
    public static bool isGunAxisState;
	/// <summary>
	/// ターゲット 用の 状態.
	/// </summary>
    public static bool isTargetAxisState;
	/// <summary>
	/// ターゲット 逆引き用の 状態.
	/// </summary>
    public static bool isTargetReverseAxisState;
	/// <summary>
	/// 武器 の 状態.
	/// </summary>
    public static bool isWeaponAxisState;
	/// <summary>
	/// レーダー 用の 状態
	/// </summary>
    public static bool isRadarAxisState;
	/// <summary>
	/// フレア 用の 状態.
	/// </summary>
    public static bool isFlareAxisState;
	/// <summary>
	/// ポーズ 用の 状態.
	/// </summary>
    public static bool isPauseAxisState;
	/// <summary>
	/// リミッター用 の 状態.
	/// </summary>
    public static bool isLimiterAxisState;
	/// <summary>
	/// 視点 の 状態.
	/// </summary>
    public static bool isViewModeAxisState;
	/// <summary>
	/// HUDモード の 状態.
	/// </summary>
    public static bool isHudModeAxisState;
	/// <summary>
	/// 上へ の 状態.
	/// </summary>
    public static bool isMenuUpAxisState;
	/// <summary>
	/// 下へ の 状態.
	/// </summary>
    public static bool isMenuDownAxisState;
	/// <summary>
	/// 左へ の 状態.
	/// </summary>
    public static bool isMenuLeftAxisState;
	/// <summary>
	/// 右へ の 状態.
	/// </summary>
    public static bool isMenuRightAxisState;
	/// <summary>
	/// サブ上へ の 状態.
	/// </summary>
    public static bool isMenuSubUpAxisState;
	/// <summary>
	/// サブ下へ の 状態.
	/// </summary>
    public static bool isMenuSubDownAxisState;
	/// <summary>
	/// サブ左へ の 状態.
	/// </summary>
    public static bool isMenuSubLeftAxisState;
	/// <summary>
	/// サブ右へ の 状態.
	/// </summary>
    public static bool isMenuSubRightAxisState;
	/// <summary>
	/// 決定 の 状態.
	/// </summary>
    public static bool isMenuSelectAxisState;
	/// <summary>
	/// キャンセル の 状態.
	/// </summary>
    public static bool isMenuCancelAxisState;

	/// <summary>
	/// ミサイル up の 状態.
	/// </summary>
    public static bool isMissileAxisUpState;
	/// <summary>
	/// 機銃 up の 状態.
	/// </summary>
    public static bool isGunAxisUpState;
	/// <summary>
	/// ターゲット用 up の 状態.
	/// </summary>
    public static bool isTargetAxisUpState;
	/// <summary>
	/// ターゲット 逆引き用 up の 状態.
	/// </summary>
    public static bool isTargetReverseAxisUpState;
	/// <summary>
	/// 武器 up の 状態.
	/// </summary>
    public static bool isWeaponAxisUpState;
	/// <summary>
	/// レーダー up の 状態.
	/// </summary>
    public static bool isRadarAxisUpState;
	/// <summary>
	/// フレア up の 状態.
	/// </summary>
    public static bool isFlareAxisUpState;
	/// <summary>
	/// ポーズ up の 状態.
	/// </summary>
    public static bool isPauseAxisUpState;
	/// <summary>
	/// リミッター up の 状態.
	/// </summary>
    public static bool isLimiterAxisUpState;
	/// <summary>
	/// 視点 up の 状態.
	/// </summary>
    public static bool isViewModeAxisUpState;
	/// <summary>
	/// HUDモード up の 状態.
	/// </summary>
    public static bool isHudModeAxisUpState;
	/// <summary>
	/// 上へ up の 状態.
	/// </summary>
    public static bool isMenuUpAxisUpState;
	/// <summary>
	/// 下へ up の 状態.
	/// </summary>
    public static bool isMenuDownAxisUpState;
	/// <summary>
	/// 左へ up の 状態.
	/// </summary>
    public static bool isMenuLeftAxisUpState;
	/// <summary>
	/// 右へ up の 状態.
	/// </summary>
    public static bool isMenuRightAxisUpState;
	/// <summary>
	/// サブ上へ up の 状態.
	/// </summary>
    public static bool isMenuSubUpAxisUpState;
	/// <summary>
	/// サブ下へ up の 状態.
	/// </summary>
    public static bool isMenuSubDownAxisUpState;
	/// <summary>
	/// サブ左へ up の 状態.
	/// </summary>
    public static bool isMenuSubLeftAxisUpState;
	/// <summary>
	/// サブ右へ up の 状態.
	/// </summary>
    public static bool isMenuSubRightAxisUpState;
	/// <summary>
	/// 決定 up の 状態.
	/// </summary>
    public static bool isMenuSelectAxisUpState;
	/// <summary>
	/// キャンセル up の 状態.
	/// </summary>
    public static bool isMenuCancelAxisUpState;

	/// <summary>
	/// ミサイル が一度でも OPEN の 状態.
	/// </summary>
    public static bool isMissileAxIsOpenState;
	/// <summary>
	/// 機銃 が一度でも OPEN の 状態.
	/// </summary>
    public static bool isGunAxIsOpenState;
	/// <summary>
	/// ターゲットが一度でも OPEN の 状態.
	/// </summary>
    public static bool isTargetAxIsOpenState;
	/// <summary>
	/// ターゲット 逆引き が一度でも OPEN の 状態.
	/// </summary>
    public static bool isTargetReverseAxIsOpenState;
	/// <summary>
	/// 武器が一度でも OPEN の 状態.
	/// </summary>
    public static bool isWeaponAxIsOpenState;
	/// <summary>
	/// レーダー が一度でも OPEN の 状態.
	/// </summary>
    public static bool isRadarAxIsOpenState;
	/// <summary>
	/// フレアが一度でも OPEN の 状態.
	/// </summary>
    public static bool isFlareAxIsOpenState;
	/// <summary>
	/// ポーズが一度でも OPEN の 状態.
	/// </summary>
    public static bool isPauseAxIsOpenState;
	/// <summary>
	/// リミッターが一度でも OPEN の 状態.
	/// </summary>
    public static bool isLimiterAxIsOpenState;
	/// <summary>
	/// 視点が一度でも OPEN の 状態.
	/// </summary>
    public static bool isViewModeAxIsOpenState;
	/// <summary>
	/// HUDモードが一度でも OPEN の 状態.
	/// </summary>
    public static bool isHudModeAxIsOpenState;
	/// <summary>
	/// 上へが一度でも OPEN の 状態.
	/// </summary>
    public static bool isMenuUpAxIsOpenState;
	/// <summary>
	/// 下へが一度でも OPEN の 状態.
	/// </summary>
    public static bool isMenuDownAxIsOpenState;
	/// <summary>
	/// 左へが一度でも OPEN の 状態.
	/// </summary>
    public static bool isMenuLeftAxIsOpenState;
	/// <summary>
	/// 右へが一度でも OPEN の 状態.
	/// </summary>
    public static bool isMenuRightAxIsOpenState;
	/// <summary>
	/// サブ上へが一度でも OPEN の 状態.
	/// </summary>
    public static bool isMenuSubUpAxIsOpenState;
	/// <summary>
	/// サブ下へが一度でも OPEN の 状態.
	/// </summary>
    public static bool isMenuSubDownAxIsOpenState;
	/// <summary>
	/// サブ左へが一度でも OPEN の 状態.
	/// </summary>
    public static bool isMenuSubLeftAxIsOpenState;
	/// <summary>
	/// サブ右へが一度でも OPEN の 状態.
	/// </summary>
    public static bool isMenuSubRightAxIsOpenState;
	/// <summary>
	/// 決定が一度でも OPEN の 状態.
	/// </summary>
    public static bool isMenuSelectAxIsOpenState;
	/// <summary>
	/// キャンセル が一度でも OPEN の 状態.
	/// </summary>
    public static bool isMenuCancelAxIsOpenState;

	/// <summary>
	/// ピッチ のデジタル キー値.
	/// </summary>
	static float pitchDigitalKey;
	/// <summary>
	/// ピッチ のデジタル ボタン値.
	/// </summary>
	static float pitchDigitalButton;
	/// <summary>
	/// ピッチ の アナログ 値.
	/// </summary>
	static float pitchAnalog;
	
	/// <summary>
	/// ロールのデジタル キー値.
	/// </summary>
	static float rollDigitalKey;
	/// <summary>
	/// ロールのデジタル ボタン値.
	/// </summary>
	static float rollDigitalButton;
	/// <summary>
	/// ロールのアナログ 値.
	/// </summary>
	static float rollAnalog;
	
	/// <summary>
	/// ヨーのデジタル キー 値.
	/// </summary>
	static float yawDigitalKey;
	/// <summary>
	/// ヨーのデジタル ボタン 値.
	/// </summary>
	static float yawDigitalButton;
	/// <summary>
	/// ヨーのアナログ 値.
	/// </summary>
	static float yawAnalog;
	
	/// <summary>
	/// スロットルのデジタル キー 値.
	/// </summary>
	static float throttleDigitalKey;
	/// <summary>
	/// スロットルのデジタル ボタン 値.
	/// </summary>
	static float throttleDigitalButton;
	/// <summary>
	/// スロットルのアナログ 値.
	/// </summary>
	static float throttleAnalog;

	/// <summary>
	/// カメラの上下アナログ値.
	/// </summary>
	static float cameraVerticalAnalog;
	/// <summary>
	/// カメラの左右アナログ値.
	/// </summary>
	public static float cameraHorizontalAnalog;

    /// <summary>
    /// 入力感度
    /// </summary>
    const float factor = 2f * 1f;

    /// <summary>
    /// ミサイルボタンが押されていたらTrueを返す.
    /// </summary>
    /// <returns><c>true</c>, if key was missiled, <c>false</c> otherwise.</returns>
    public static bool MissileKey(){
        // Held state is the OR of the keyboard binding, the pad button binding and the
        // axis-as-button state. Any one source is enough, and there is no priority between them.
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKey(kc.keyboard.missile);
        ped |= GetKey(kc.button.missile);
        ped |= MissileAxis();
        return ped;
    }

    /// <summary>
    /// ミサイルボタンが一度でも押されたらTrueを返す.
    /// </summary>
    /// <returns><c>true</c>, if key down was missiled, <c>false</c> otherwise.</returns>
    public static bool MissileKeyDown(){
        // Uses the "opened at least once" axis flag as the axis counterpart of GetKeyDown, so a
        // stick pushed past its threshold reports a press alongside the keys.
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyDown(kc.keyboard.missile);
        ped |= GetKeyDown(kc.button.missile);
        ped |= MissileAxIsOpen();
        return ped;
    }

    /// <summary>
    /// ミサイルボタンが押されたがはなされたらTrueを返す.
    /// </summary>
    /// <returns><c>true</c>, if key up was missiled, <c>false</c> otherwise.</returns>
    public static bool MissileKeyUp(){
        // Release is reported if any source released this frame, even if another source is still
        // held. MissileKey can therefore still be true while this is true.
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyUp(kc.keyboard.missile);
        ped |= GetKeyUp(kc.button.missile);
        ped |= MissileAxisUp();
        return ped;
    }


    /// <summary>
    /// 機銃ボタンが押されていたらTrueを返す.
    /// </summary>
    /// <returns><c>true</c>, if key was gunned, <c>false</c> otherwise.</returns>
    public static bool GunKey(){
        // Same OR of keyboard, button and axis state as the missile key.
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKey(kc.keyboard.gun);
        ped |= GetKey(kc.button.gun);
        ped |= GunAxis();
        return ped;
    }

    /// <summary>
    /// 機銃ボタンが一度でも押されたらTrueを返す.
    /// </summary>
    /// <returns><c>true</c>, if key down was gunned, <c>false</c> otherwise.</returns>
    public static bool GunKeyDown(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyDown(kc.keyboard.gun);
        ped |= GetKeyDown(kc.button.gun);
        ped |= GunAxIsOpen();
        return ped;
    }

    /// <summary>
    /// 機銃ボタンが押されたがはなされたらTrueを返す.
    /// </summary>
    /// <returns><c>true</c>, if key up was gunned, <c>false</c> otherwise.</returns>
    public static bool GunKeyUp(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyUp(kc.keyboard.gun);
        ped |= GetKeyUp(kc.button.gun);
        ped |= GunAxisUp();
        return ped;
    }


	/// <summary>
	/// ターゲットボタンが押されていたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key was targeted, <c>false</c> otherwise.</returns>
	public static bool TargetKey(){
        // Same OR of the three sources, bound to target.
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKey(kc.keyboard.target);
        ped |= GetKey(kc.button.target);
        ped |= TargetAxis();
        return ped;
	}
	
	/// <summary>
	/// ターゲットボタンが一度でも押されたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key down was targeted, <c>false</c> otherwise.</returns>
	public static bool TargetKeyDown(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyDown(kc.keyboard.target);
        ped |= GetKeyDown(kc.button.target);
        ped |= TargetAxIsOpen();
        return ped;
	}
	
	/// <summary>
	/// ターゲットボタンが押されたがはなされたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key up was targeted, <c>false</c> otherwise.</returns>
	public static bool TargetKeyUp(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyUp(kc.keyboard.target);
        ped |= GetKeyUp(kc.button.target);
        ped |= TargetAxisUp();
        return ped;
	}


	/// <summary>
	/// 逆方向ターゲットボタンが押されていたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key was reverse targeted, <c>false</c> otherwise.</returns>
	public static bool TargetReverseKey(){
        // Same OR of the three sources, bound to targetReverse.
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKey(kc.keyboard.targetReverse);
        ped |= GetKey(kc.button.targetReverse);
        ped |= TargetReverseAxis();
        return ped;
	}
	
	/// <summary>
	/// 逆方向ターゲットボタンが一度でも押されたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key down was reverse targeted, <c>false</c> otherwise.</returns>
	public static bool TargetReverseKeyDown(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyDown(kc.keyboard.targetReverse);
        ped |= GetKeyDown(kc.button.targetReverse);
        ped |= TargetReverseAxIsOpen();
        return ped;
	}
	
	/// <summary>
	/// 逆方向ターゲットボタンが押されたがはなされたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key up was reverse targeted, <c>false</c> otherwise.</returns>
	public static bool TargetReverseKeyUp(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyUp(kc.keyboard.targetReverse);
        ped |= GetKeyUp(kc.button.targetReverse);
        ped |= TargetReverseAxisUp();
        return ped;
	}

	/// <summary>
	/// 武器ボタンが押されていたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key was weaponed, <c>false</c> otherwise.</returns>
	public static bool WeaponKey(){
        // Same OR of the three sources, bound to weapon.
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKey(kc.keyboard.weapon);
        ped |= GetKey(kc.button.weapon);
        ped |= WeaponAxis();
        return ped;
	}
	
	/// <summary>
	/// 武器ボタンが一度でも押されたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key down was weaponed, <c>false</c> otherwise.</returns>
	public static bool WeaponKeyDown(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyDown(kc.keyboard.weapon);
        ped |= GetKeyDown(kc.button.weapon);
        ped |= WeaponAxIsOpen();
        return ped;
	}
	
	/// <summary>
	/// 武器ボタンが押されたがはなされたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key up was weaponed, <c>false</c> otherwise.</returns>
	public static bool WeaponKeyUp(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyUp(kc.keyboard.weapon);
        ped |= GetKeyUp(kc.button.weapon);
        ped |= WeaponAxisUp();
        return ped;
	}
	

	
	/// <summary>
	/// レーダーボタンが押されていたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key was radared, <c>false</c> otherwise.</returns>
	public static bool RadarKey(){
        // Same OR of the three sources, bound to radar.
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKey(kc.keyboard.radar);
        ped |= GetKey(kc.button.radar);
        ped |= RadarAxis();
        return ped;
	}
	
	/// <summary>
	/// レーダーボタンが一度でも押されたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key down was radared, <c>false</c> otherwise.</returns>
	public static bool RadarKeyDown(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyDown(kc.keyboard.radar);
        ped |= GetKeyDown(kc.button.radar);
        ped |= RadarAxIsOpen();
        return ped;
	}
	
	/// <summary>
	/// レーダーボタンが押されたがはなされたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key up was radared, <c>false</c> otherwise.</returns>
	public static bool RadarKeyUp(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyUp(kc.keyboard.radar);
        ped |= GetKeyUp(kc.button.radar);
        ped |= RadarAxisUp();
        return ped;
	}
	
	
	/// <summary>
	/// フレアボタンが押されていたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key was flared, <c>false</c> otherwise.</returns>
	public static bool FlareKey(){
        // Same OR of the three sources, bound to flare.
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKey(kc.keyboard.flare);
        ped |= GetKey(kc.button.flare);
        ped |= FlareAxis();
        return ped;
	}
	
	/// <summary>
	/// フレアボタンが一度でも押されたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key down was flared, <c>false</c> otherwise.</returns>
	public static bool FlareKeyDown(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyDown(kc.keyboard.flare);
        ped |= GetKeyDown(kc.button.flare);
        ped |= FlareAxIsOpen();
        return ped;
	}
	
	/// <summary>
	/// フレアボタンが押されたがはなされたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key up was flared, <c>false</c> otherwise.</returns>
	public static bool FlareKeyUp(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyUp(kc.keyboard.flare);
        ped |= GetKeyUp(kc.button.flare);
        ped |= FlareAxisUp();
        return ped;
	}
	
	
	/// <summary>
	/// ポーズボタンが押されていたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key was paused, <c>false</c> otherwise.</returns>
	public static bool PauseKey(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        // Escape always counts as pause, on top of the configured keyboard and button bindings,
        // and cannot be unbound through the key configuration.
        ped |= GetKey(UnityEngine.KeyCode.Escape);
        ped |= GetKey(kc.keyboard.pause);
        ped |= GetKey(kc.button.pause);
        ped |= PauseAxis();
        return ped;
	}
	
	/// <summary>
	/// ポーズボタンが一度でも押されたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key down was paused, <c>false</c> otherwise.</returns>
	public static bool PauseKeyDown(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        // Escape counts as a pause press regardless of configuration.
        ped |= GetKeyDown(UnityEngine.KeyCode.Escape);
        ped |= GetKeyDown(kc.keyboard.pause);
        ped |= GetKeyDown(kc.button.pause);
        ped |= PauseAxIsOpen();
        return ped;
	}
	
	/// <summary>
	/// ポーズボタンが押されたがはなされたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key up was paused, <c>false</c> otherwise.</returns>
	public static bool PauseKeyUp(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        // Escape release counts as a pause release regardless of configuration.
        ped |= GetKeyUp(UnityEngine.KeyCode.Escape);
        ped |= GetKeyUp(kc.keyboard.pause);
        ped |= GetKeyUp(kc.button.pause);
        ped |= PauseAxisUp();
        return ped;
	}
	
    
	/// <summary>
	/// リミッターボタンが押されていたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key was limitered, <c>false</c> otherwise.</returns>
	public static bool LimiterKey(){
        // Same OR of the three sources, bound to limiter.
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKey(kc.keyboard.limiter);
        ped |= GetKey(kc.button.limiter);
        ped |= LimiterAxis();
        return ped;
	}
	
	/// <summary>
	/// リミッターボタンが一度でも押されたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key down was limitered, <c>false</c> otherwise.</returns>
	public static bool LimiterKeyDown(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyDown(kc.keyboard.limiter);
        ped |= GetKeyDown(kc.button.limiter);
        ped |= LimiterAxIsOpen();
        return ped;
	}
	
	/// <summary>
	/// リミッターボタンが押されたがはなされたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key up was limitered, <c>false</c> otherwise.</returns>
	public static bool LimiterKeyUp(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyUp(kc.keyboard.limiter);
        ped |= GetKeyUp(kc.button.limiter);
        ped |= LimiterAxisUp();
        return ped;
	}
	
	
	/// <summary>
	/// 視点ボタンが押されていたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key was viewModed, <c>false</c> otherwise.</returns>
	public static bool ViewModeKey(){
        // Same OR of the three sources, bound to viewMode.
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKey(kc.keyboard.viewMode);
        ped |= GetKey(kc.button.viewMode);
        ped |= ViewModeAxis();
        return ped;
	}
	
	/// <summary>
	/// 視点ボタンが一度でも押されたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key down was viewModed, <c>false</c> otherwise.</returns>
	public static bool ViewModeKeyDown(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyDown(kc.keyboard.viewMode);
        ped |= GetKeyDown(kc.button.viewMode);
        ped |= ViewModeAxIsOpen();
        return ped;
	}
	
	/// <summary>
	/// 視点ボタンが押されたがはなされたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key up was viewModed, <c>false</c> otherwise.</returns>
	public static bool ViewModeKeyUp(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyUp(kc.keyboard.viewMode);
        ped |= GetKeyUp(kc.button.viewMode);
        ped |= ViewModeAxisUp();
        return ped;
	}
	
	
	/// <summary>
	/// HUDモードボタンが押されていたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key was hudModed, <c>false</c> otherwise.</returns>
	public static bool HudModeKey(){
        // Same OR of the three sources, bound to hudMode.
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKey(kc.keyboard.hudMode);
        ped |= GetKey(kc.button.hudMode);
        ped |= HudModeAxis();
        return ped;
	}
	
	/// <summary>
	/// HUDモードボタンが一度でも押されたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key down was hudModed, <c>false</c> otherwise.</returns>
	public static bool HudModeKeyDown(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyDown(kc.keyboard.hudMode);
        ped |= GetKeyDown(kc.button.hudMode);
        ped |= HudModeAxIsOpen();
        return ped;
	}
	
	/// <summary>
	/// HUDモードボタンが押されたがはなされたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key up was hudModed, <c>false</c> otherwise.</returns>
	public static bool HudModeKeyUp(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyUp(kc.keyboard.hudMode);
        ped |= GetKeyUp(kc.button.hudMode);
        ped |= HudModeAxisUp();
        return ped;
	}
	
    
	/// <summary>
	/// 上へボタンが押されていたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key was is menuUpped, <c>false</c> otherwise.</returns>
	public static bool MenuUpKey(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKey(kc.keyboard.menuUp);
        ped |= GetKey(kc.button.menuUp);
        ped |= MenuUpAxis();
        // Menu up also accepts the sub up axis, so either directional input moves the menu.
        ped |= MenuSubUpAxis();
        return ped;
	}
	
	/// <summary>
	/// 上へボタンが一度でも押されたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key down was is menuUpped, <c>false</c> otherwise.</returns>
	public static bool MenuUpKeyDown(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyDown(kc.keyboard.menuUp);
        ped |= GetKeyDown(kc.button.menuUp);
        ped |= MenuUpAxIsOpen();
        // Either the main or the sub up axis opening counts as a press.
        ped |= MenuSubUpAxIsOpen();
        return ped;
	}
	
	/// <summary>
	/// 上へボタンが押されたがはなされたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key up was is menuUpped, <c>false</c> otherwise.</returns>
	public static bool MenuUpKeyUp(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyUp(kc.keyboard.menuUp);
        ped |= GetKeyUp(kc.button.menuUp);
        ped |= MenuUpAxisUp();
        // A release on either the main or the sub up axis counts.
        ped |= MenuSubUpAxisUp();
        return ped;
	}
	
	
	/// <summary>
	/// 下へボタンが押されていたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key was is menuDownped, <c>false</c> otherwise.</returns>
	public static bool MenuDownKey(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKey(kc.keyboard.menuDown);
        ped |= GetKey(kc.button.menuDown);
        ped |= MenuDownAxis();
        // Menu down also accepts the sub down axis.
        ped |= MenuSubDownAxis();
        return ped;
	}
	
	/// <summary>
	/// 下へボタンが一度でも押されたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key down was is menuDownped, <c>false</c> otherwise.</returns>
	public static bool MenuDownKeyDown(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyDown(kc.keyboard.menuDown);
        ped |= GetKeyDown(kc.button.menuDown);
        ped |= MenuDownAxIsOpen();
        // Either the main or the sub down axis opening counts as a press.
        ped |= MenuSubDownAxIsOpen();
        return ped;
	}
	
	/// <summary>
	/// 下へボタンが押されたがはなされたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key up was is menuDownped, <c>false</c> otherwise.</returns>
	public static bool MenuDownKeyUp(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyUp(kc.keyboard.menuDown);
        ped |= GetKeyUp(kc.button.menuDown);
        ped |= MenuDownAxisUp();
        ped |= MenuSubDownAxisUp();
        return ped;
	}
	
	
	/// <summary>
	/// 左へボタンが押されていたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key was is menuLeftped, <c>false</c> otherwise.</returns>
	public static bool MenuLeftKey(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKey(kc.keyboard.menuLeft);
        ped |= GetKey(kc.button.menuLeft);
        ped |= MenuLeftAxis();
        // Menu left also accepts the sub left axis.
        ped |= MenuSubLeftAxis();
        return ped;
	}
	
	/// <summary>
	/// 左へボタンが一度でも押されたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key down was is menuLeftped, <c>false</c> otherwise.</returns>
	public static bool MenuLeftKeyDown(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyDown(kc.keyboard.menuLeft);
        ped |= GetKeyDown(kc.button.menuLeft);
        ped |= MenuLeftAxIsOpen();
        // Either the main or the sub left axis opening counts as a press.
        ped |= MenuSubLeftAxIsOpen();
        return ped;
	}
	
	/// <summary>
	/// 左へボタンが押されたがはなされたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key up was is menuLeftped, <c>false</c> otherwise.</returns>
	public static bool MenuLeftKeyUp(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyUp(kc.keyboard.menuLeft);
        ped |= GetKeyUp(kc.button.menuLeft);
        ped |= MenuLeftAxisUp();
        ped |= MenuSubLeftAxisUp();
        return ped;
	}
	
    
	/// <summary>
	/// 右へボタンが押されていたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key was is menuRightped, <c>false</c> otherwise.</returns>
	public static bool MenuRightKey(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKey(kc.keyboard.menuRight);
        ped |= GetKey(kc.button.menuRight);
        ped |= MenuRightAxis();
        // Menu right also accepts the sub right axis.
        ped |= MenuSubRightAxis();
        return ped;
	}
	
	/// <summary>
	/// 右へボタンが一度でも押されたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key down was is menuRightped, <c>false</c> otherwise.</returns>
	public static bool MenuRightKeyDown(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyDown(kc.keyboard.menuRight);
        ped |= GetKeyDown(kc.button.menuRight);
        ped |= MenuRightAxIsOpen();
        // Either the main or the sub right axis opening counts as a press.
        ped |= MenuSubRightAxIsOpen();
        return ped;
	}
	
	/// <summary>
	/// 右へボタンが押されたがはなされたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key up was is menuRightped, <c>false</c> otherwise.</returns>
	public static bool MenuRightKeyUp(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyUp(kc.keyboard.menuRight);
        ped |= GetKeyUp(kc.button.menuRight);
        ped |= MenuRightAxisUp();
        ped |= MenuSubRightAxisUp();
        return ped;
	}
	
	
	/// <summary>
	/// 決定ボタンが押されていたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key was is menuSelectped, <c>false</c> otherwise.</returns>
	public static bool MenuSelectKey(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKey(kc.keyboard.menuSelect);
        ped |= GetKey(kc.button.menuSelect);
        // Select has no sub axis. Only its own axis state is combined with the keys.
        ped |= MenuSelectAxis();
        return ped;
	}
	
	/// <summary>
	/// 決定ボタンが一度でも押されたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key down was is menuSelectped, <c>false</c> otherwise.</returns>
	public static bool MenuSelectKeyDown(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyDown(kc.keyboard.menuSelect);
        ped |= GetKeyDown(kc.button.menuSelect);
        ped |= MenuSelectAxIsOpen();
        return ped;
	}
	
	/// <summary>
	/// 決定ボタンが押されたがはなされたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key up was is menuSelectped, <c>false</c> otherwise.</returns>
	public static bool MenuSelectKeyUp(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyUp(kc.keyboard.menuSelect);
        ped |= GetKeyUp(kc.button.menuSelect);
        ped |= MenuSelectAxisUp();
        return ped;
	}
	
    
	/// <summary>
	/// キャンセルボタンが押されていたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key was is menuCancelped, <c>false</c> otherwise.</returns>
	public static bool MenuCancelKey(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKey(kc.keyboard.menuCancel);
        ped |= GetKey(kc.button.menuCancel);
        // Cancel has no sub axis and, unlike pause, has no fixed Escape binding.
        ped |= MenuCancelAxis();
        return ped;
	}
	
	/// <summary>
	/// キャンセルボタンが一度でも押されたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key down was is menuCancelped, <c>false</c> otherwise.</returns>
	public static bool MenuCancelKeyDown(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyDown(kc.keyboard.menuCancel);
        ped |= GetKeyDown(kc.button.menuCancel);
        ped |= MenuCancelAxIsOpen();
        return ped;
	}
	
	/// <summary>
	/// キャンセルボタンが押されたがはなされたらTrueを返す.
	/// </summary>
	/// <returns><c>true</c>, if key up was is menuCancelped, <c>false</c> otherwise.</returns>
	public static bool MenuCancelKeyUp(){
        bool ped = false;
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        ped |= GetKeyUp(kc.keyboard.menuCancel);
        ped |= GetKeyUp(kc.button.menuCancel);
        ped |= MenuCancelAxisUp();
        return ped;
	}



	/// <summary>
	/// ピッチ値を返します.
	/// </summary>
	public static float PitchValue() {
        // Reads the active key configuration on every call. usingConfig must be a valid index into
        // keyConfig.
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        
		// The three smoothed components are stored in statics between calls, so the result depends
		// on every earlier call as well as on the current input.
		float outputValue;
		
		// キーに入力で値変動
		float internalValue = pitchDigitalKey;
		float digitalValueUp = 0.0f;
		float digitalValueDown = 0.0f;
		
		if(GetKey(kc.keyboard.pitchUp)) {
			// Pitch up is negative and pitch down is positive. The analog half below uses the same
			// convention (pitchUp axis negated, pitchDown axis positive), so all three sources add
			// in the same direction.
			digitalValueUp = -1.0f;
		}
		if(GetKey(kc.keyboard.pitchDown)) {
			digitalValueDown = 1.0f;
		}
		
		// When both pitch keys are held, -1 and +1 cancel to a target of 0, so the value eases
		// back to neutral instead of favouring one key.
		float keyTmpDigital = digitalValueUp + digitalValueDown;
		// Each call moves the keyboard pitch value toward its target by at most one step of
		// CalcExp(keyboardSensitivity) * factor, with factor fixed at 2. For example, with a step
		// of 0.1 the value goes from 0 to -1 over ten calls after the up key is pressed. The step
		// is applied per call and does not use elapsed time, so this method should run once per
		// update; calling it twice in one frame doubles the rate of change.
		if(keyTmpDigital - internalValue > CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity) * factor) {
			pitchDigitalKey = internalValue + CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity) * factor;
		} else if(keyTmpDigital - internalValue < -CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity) * factor) {
			pitchDigitalKey = internalValue - CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity) * factor;
		} else {
			// When the gap to the target is within one step, the value snaps to the target
			// exactly. This stops the value from overshooting or oscillating around -1, 0 or 1.
			pitchDigitalKey = keyTmpDigital;
		}
		
		
		
		
		// ボタンで値変動
        if(Common.MyAccount.useJoyPad) {
            internalValue = pitchDigitalButton;
            digitalValueUp = 0.0f;
            digitalValueDown = 0.0f;
            
            if(GetKey(kc.button.pitchUp)) {
                digitalValueUp = -1.0f;
            }
            if(GetKey(kc.button.pitchDown)) {
                digitalValueDown = 1.0f;
            }
            
            float buttonTmpDigital = digitalValueUp + digitalValueDown;
            if(buttonTmpDigital - internalValue > CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity) * factor) {
                pitchDigitalButton = internalValue + CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity) * factor;
            } else if(buttonTmpDigital - internalValue < -CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity) * factor) {
                pitchDigitalButton = internalValue - CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity) * factor;
            } else {
                pitchDigitalButton = buttonTmpDigital;
            }
        }
		
        
        
        
        


		// アナログ入力
		float rightAxisValue = GetAxisValue(kc.axis.pitchDown);
		float leftAxisValue = GetAxisValue(kc.axis.pitchUp);
		
		// Mathf.Sign returns 1 for an input of 0. So a resting axis bound with sign -1 is zeroed
		// here, while one bound with sign +1 passes as Abs(0). Both cases yield 0, so rest is
		// neutral either way.
		if(UnityEngine.Mathf.Sign(rightAxisValue) != kc.axis.pitchDown.sign) {
			// 設定した方向へアサインしていない
			rightAxisValue = 0.0f;
		} else {
			// After this check, each half holds only the magnitude in its configured direction,
			// from 0 to 1. Deflection the other way is dropped, so one physical axis can drive
			// both halves without counting twice.
			rightAxisValue = UnityEngine.Mathf.Abs(rightAxisValue);
		}
        
        if(UnityEngine.Mathf.Sign(leftAxisValue) != kc.axis.pitchUp.sign) {
            // 設定した方向へアサインしていない
            leftAxisValue = 0.0f;
        } else {
            leftAxisValue = UnityEngine.Mathf.Abs(leftAxisValue);
        }

        internalValue = pitchAnalog;
        // analogTemp stays 0 when the pad is disabled, so pitchAnalog eases back to 0 at the
        // analog step rate instead of freezing.
        float analogTemp = 0.0f;

        if(Common.MyAccount.useJoyPad) {        
            float analogValueRight = 0.0f;
            float analogValueLeft = 0.0f;
            
            // The dead zone is removed and the remaining range is stretched back to 0..1. For
            // example, with a dead zone of 0.2, a raw 0.6 gives (0.6-0.2)/0.8 = 0.5, and a raw 1.0
            // gives 1.0. The output starts at 0 exactly at the dead-zone edge, so there is no
            // jump.
            if(rightAxisValue >= kc.padAxisDeadZone) {
                analogValueRight = (rightAxisValue - kc.padAxisDeadZone) / (1.0f - kc.padAxisDeadZone);
            }
            
            if(leftAxisValue >= kc.padAxisDeadZone) {
                // The up half is negated so that it matches the -1 used for the pitch-up key.
                analogValueLeft = -(leftAxisValue - kc.padAxisDeadZone) / (1.0f - kc.padAxisDeadZone);
            }
            
            analogTemp = analogValueRight + analogValueLeft;
        }
		
		float inputValue = 0;
        // Uses the same stepped approach as the keys, but the step size comes from
        // padAxisSensitivity. Stick movement is therefore smoothed separately from key and button
        // movement.
        if(analogTemp - internalValue > CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity) * factor) {
            inputValue = internalValue + CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity) * factor;
        } else if(analogTemp - internalValue < -CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity) * factor) {
            inputValue = internalValue - CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity) * factor;
        } else {
            inputValue = analogTemp;
        }
        
        pitchAnalog = inputValue;
		
        
		// 最終出力
		outputValue = UnityEngine.Mathf.Clamp(pitchDigitalKey + pitchDigitalButton + pitchAnalog, -1.0f, 1.0f);

		return outputValue;
	}
	
	


	/// <summary>
	/// ロール値を返します.
	/// </summary>
	public static float RollValue() {
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        
		float outputValue;
		
		// キーに入力で値変動
		float internalValue = rollDigitalKey;
		float digitalValueLeft = 0.0f;
		float digitalValueRight = 0.0f;
		
		if(GetKey(kc.keyboard.rollLeft)) {
			// Roll left is negative and roll right is positive. The analog half follows the same
			// convention, negating the rollLeft axis.
			digitalValueLeft = -1.0f;
		}
		if(GetKey(kc.keyboard.rollRight)) {
			digitalValueRight = 1.0f;
		}
		
		// Holding both roll keys gives a target of 0.
		float keyTmpDigital = digitalValueLeft + digitalValueRight;
		// Each call moves the keyboard roll value toward its target by at most
		// CalcExp(keyboardSensitivity) * factor. Like pitch, this is a per-call step, so the
		// method should run once per update.
		if(keyTmpDigital - internalValue > CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity) * factor) {
			rollDigitalKey = internalValue + CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity) * factor;
		} else if(keyTmpDigital - internalValue < -CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity) * factor) {
			rollDigitalKey = internalValue - CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity) * factor;
		} else {
			rollDigitalKey = keyTmpDigital;
		}
		
		
		
		
		// ボタンで値変動
        if(Common.MyAccount.useJoyPad) {
            internalValue = rollDigitalButton;
            digitalValueLeft = 0.0f;
            digitalValueRight = 0.0f;
            
            if(GetKey(kc.button.rollLeft)) {
                digitalValueLeft = -1.0f;
            }
            if(GetKey(kc.button.rollRight)) {
                digitalValueRight = 1.0f;
            }
            
            float buttonTmpDigital = digitalValueLeft + digitalValueRight;
            if(buttonTmpDigital - internalValue > CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity) * factor) {
                rollDigitalButton = internalValue + CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity) * factor;
            } else if(buttonTmpDigital - internalValue < -CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity) * factor) {
                rollDigitalButton = internalValue - CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity) * factor;
            } else {
                rollDigitalButton = buttonTmpDigital;
            }
        }
		
        
        
        
        


		// アナログ入力
		float rightAxisValue = GetAxisValue(kc.axis.rollRight);
		float leftAxisValue = GetAxisValue(kc.axis.rollLeft);
		
		// Mathf.Sign(0) is 1, so a resting axis gives 0 through either branch. Only deflection in
		// the configured direction is kept, as a magnitude.
		if(UnityEngine.Mathf.Sign(rightAxisValue) != kc.axis.rollRight.sign) {
			// 設定した方向へアサインしていない
			rightAxisValue = 0.0f;
		} else {
			rightAxisValue = UnityEngine.Mathf.Abs(rightAxisValue);
		}
        
        if(UnityEngine.Mathf.Sign(leftAxisValue) != kc.axis.rollLeft.sign) {
            // 設定した方向へアサインしていない
            leftAxisValue = 0.0f;
        } else {
            leftAxisValue = UnityEngine.Mathf.Abs(leftAxisValue);
        }

        internalValue = rollAnalog;
        // The value stays 0 when the pad is off, so rollAnalog eases back to 0.
        float analogTemp = 0.0f;


        if(Common.MyAccount.useJoyPad) {        
            float analogValueRight = 0.0f;
            float analogValueLeft = 0.0f;
            
            // The dead zone is rescaled the same way as pitch. With a dead zone of 0.25, a raw
            // 0.625 gives 0.375/0.75 = 0.5.
            if(rightAxisValue >= kc.padAxisDeadZone) {
                analogValueRight = (rightAxisValue - kc.padAxisDeadZone) / (1.0f - kc.padAxisDeadZone);
            }
            
            if(leftAxisValue >= kc.padAxisDeadZone) {
                analogValueLeft = -(leftAxisValue - kc.padAxisDeadZone) / (1.0f - kc.padAxisDeadZone);
            }
            
            analogTemp = analogValueRight + analogValueLeft;
        }
		
		float inputValue = 0;
        if(analogTemp - internalValue > CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity) * factor) {
            inputValue = internalValue + CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity) * factor;
        } else if(analogTemp - internalValue < -CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity) * factor) {
            inputValue = internalValue - CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity) * factor;
        } else {
            inputValue = analogTemp;
        }
        
        rollAnalog = inputValue;
		
        
		// 最終出力
		outputValue = UnityEngine.Mathf.Clamp(rollDigitalKey + rollDigitalButton + rollAnalog, -1.0f, 1.0f);
        
		return outputValue;
	}
	
	


	/// <summary>
	/// ヨー値を返します.
	/// </summary>
	public static float YawValue() {
        SaveData.KeyConfig kc = Common.MyAccount.keyConfig[Common.MyAccount.usingConfig];
        
		float outputValue;
		
		// キーに入力で値変動
		float internalValue = yawDigitalKey;
		float digitalValueLeft = 0.0f;
		float digitalValueRight = 0.0f;
		
		if(GetKey(kc.keyboard.yawLeft)) {
			// Yaw left is negative and yaw right is positive, matching the analog halves below.
			digitalValueLeft = -1.0f;
		}
		if(GetKey(kc.keyboard.yawRight)) {
			digitalValueRight = 1.0f;
		}
		
		// Holding both yaw keys gives a target of 0.
		float keyTmpDigital = digitalValueLeft + digitalValueRight;
		// Each call moves the keyboard yaw value toward its target by at most
		// CalcExp(keyboardSensitivity) * factor, with a snap when within one step. The method
		// should be called once per update.
		if(keyTmpDigital - internalValue > CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity) * factor) {
			yawDigitalKey = internalValue + CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity) * factor;
		} else if(keyTmpDigital - internalValue < -CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity) * factor) {
			yawDigitalKey = internalValue - CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].keyboardSensitivity) * factor;
		} else {
			yawDigitalKey = keyTmpDigital;
		}
		
		
		
		
		// ボタンで値変動
        if(Common.MyAccount.useJoyPad) {
            internalValue = yawDigitalButton;
            digitalValueLeft = 0.0f;
            digitalValueRight = 0.0f;
            
            if(GetKey(kc.button.yawLeft)) {
                digitalValueLeft = -1.0f;
            }
            if(GetKey(kc.button.yawRight)) {
                digitalValueRight = 1.0f;
            }
            
            float buttonTmpDigital = digitalValueLeft + digitalValueRight;
            if(buttonTmpDigital - internalValue > CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity) * factor) {
                yawDigitalButton = internalValue + CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity) * factor;
            } else if(buttonTmpDigital - internalValue < -CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity) * factor) {
                yawDigitalButton = internalValue - CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padButtonSensitivity) * factor;
            } else {
                yawDigitalButton = buttonTmpDigital;
            }
        }
		
        
        
        
        


		// アナログ入力
		float rightAxisValue = GetAxisValue(kc.axis.yawRight);
		float leftAxisValue = GetAxisValue(kc.axis.yawLeft);
		
		// A resting axis yields 0 regardless of its configured sign, because Mathf.Sign(0) is 1.
		if(UnityEngine.Mathf.Sign(rightAxisValue) != kc.axis.yawRight.sign) {
			// 設定した方向へアサインしていない
			rightAxisValue = 0.0f;
		} else {
			rightAxisValue = UnityEngine.Mathf.Abs(rightAxisValue);
		}
        
        if(UnityEngine.Mathf.Sign(leftAxisValue) != kc.axis.yawLeft.sign) {
            // 設定した方向へアサインしていない
            leftAxisValue = 0.0f;
        } else {
            leftAxisValue = UnityEngine.Mathf.Abs(leftAxisValue);
        }

        internalValue = yawAnalog;
        // The value stays 0 when the pad is off, so yawAnalog eases back to 0.
        float analogTemp = 0.0f;


        if(Common.MyAccount.useJoyPad) {         
            float analogValueRight = 0.0f;
            float analogValueLeft = 0.0f;
            
            // The dead zone is removed and the rest rescaled to 0..1, as for pitch and roll.
            if(rightAxisValue >= kc.padAxisDeadZone) {
                analogValueRight = (rightAxisValue - kc.padAxisDeadZone) / (1.0f - kc.padAxisDeadZone);
            }
            
            if(leftAxisValue >= kc.padAxisDeadZone) {
                analogValueLeft = -(leftAxisValue - kc.padAxisDeadZone) / (1.0f - kc.padAxisDeadZone);
            }
            
            analogTemp = analogValueRight + analogValueLeft;
        }
		
		float inputValue = 0;
        if(analogTemp - internalValue > CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity) * factor) {
            inputValue = internalValue + CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity) * factor;
        } else if(analogTemp - internalValue < -CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity) * factor) {
            inputValue = internalValue - CalcExp (Common.MyAccount.keyConfig[Common.MyAccount.usingConfig].padAxisSensitivity) * factor;
        } else {
            inputValue = analogTemp;
        }
        
        yawAnalog = inputValue;
		
        
		// 最終出力
		outputValue = UnityEngine.Mathf.Clamp(yawDigitalKey + yawDigitalButton + yawAnalog, -1.0f, 1.0f);

		return outputValue;
	}
}
