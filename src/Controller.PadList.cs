public partial class Controller{
	
	/// <summary>
	/// Rewrites one key config slot, keyConfig[keyConfigNum], so that every binding points at its
	/// pad's new id from htConv (old id to new id). Each button KeyCode is split into a pad id and
	/// a button id. Only the pad id goes through PadIdConversion, and
	/// SetKeyCodeFromPadIdAndButtonId joins the two back together. Each axis binding stores its
	/// padId directly, so only that field is converted. Last, any axis whose converted padId is
	/// negative has its axis and sign set to 0. The caller adds an entry for -1 to htConv before
	/// calling.
	/// </summary>
	public static void SwapPadId(int keyConfigNum ,System.Collections.Generic.Dictionary<int, int> htConv)
	{
		// Scratch values shared by every button block below; each block overwrites all three
		// before using them.
		int padNum, buttonCode, padId;
		
		// ボタン
		// ミサイル
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.missile);
		// Only the pad part changes. The button part read on the next line is kept, so the binding
		// stays on the same physical button of the renumbered pad. The same read, convert and
		// rebuild pattern repeats for every button field below.
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.missile);
		Common.MyAccount.keyConfig[keyConfigNum].button.missile = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// 機銃
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.gun);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.gun);
		Common.MyAccount.keyConfig[keyConfigNum].button.gun = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// 目標切替前
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.target);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.target);
		Common.MyAccount.keyConfig[keyConfigNum].button.target = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// 目標切替後
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.targetReverse);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.targetReverse);
		Common.MyAccount.keyConfig[keyConfigNum].button.targetReverse = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// 兵装切替
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.weapon);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.weapon);
		Common.MyAccount.keyConfig[keyConfigNum].button.weapon = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// レーダー切替
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.radar);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.radar);
		Common.MyAccount.keyConfig[keyConfigNum].button.radar = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// ポーズ
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.pause);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.pause);
		Common.MyAccount.keyConfig[keyConfigNum].button.pause = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// フレア
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.flare);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.flare);
		Common.MyAccount.keyConfig[keyConfigNum].button.flare = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// リミッター
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.limiter);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.limiter);
		Common.MyAccount.keyConfig[keyConfigNum].button.limiter = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// 機首↑
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.pitchUp);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.pitchUp);
		Common.MyAccount.keyConfig[keyConfigNum].button.pitchUp = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// 機首↓
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.pitchDown);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.pitchDown);
		Common.MyAccount.keyConfig[keyConfigNum].button.pitchDown = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// ロール←
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.rollLeft);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.rollLeft);
		Common.MyAccount.keyConfig[keyConfigNum].button.rollLeft = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// ロール→
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.rollRight);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.rollRight);
		Common.MyAccount.keyConfig[keyConfigNum].button.rollRight = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// スロットル↑
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.throttleUp);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.throttleUp);
		Common.MyAccount.keyConfig[keyConfigNum].button.throttleUp = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// スロットル↓
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.throttleDown);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.throttleDown);
		Common.MyAccount.keyConfig[keyConfigNum].button.throttleDown = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// ラダー←
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.yawLeft);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.yawLeft);
		Common.MyAccount.keyConfig[keyConfigNum].button.yawLeft = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// ラダー→
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.yawRight);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.yawRight);
		Common.MyAccount.keyConfig[keyConfigNum].button.yawRight = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// カメラ視点移動
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.viewMode);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.viewMode);
		Common.MyAccount.keyConfig[keyConfigNum].button.viewMode = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// HUD
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.hudMode);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.hudMode);
		Common.MyAccount.keyConfig[keyConfigNum].button.hudMode = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// メニュー↑
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.menuUp);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.menuUp);
		Common.MyAccount.keyConfig[keyConfigNum].button.menuUp = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// メニュー↓
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.menuDown);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.menuDown);
		Common.MyAccount.keyConfig[keyConfigNum].button.menuDown = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// メニュー←
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.menuLeft);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.menuLeft);
		Common.MyAccount.keyConfig[keyConfigNum].button.menuLeft = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// メニュー→
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.menuRight);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.menuRight);
		Common.MyAccount.keyConfig[keyConfigNum].button.menuRight = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// 決定
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.menuSelect);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.menuSelect);
		Common.MyAccount.keyConfig[keyConfigNum].button.menuSelect = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		// キャンセル
		padNum = GetPadIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.menuCancel);
		padId = PadIdConversion(htConv, padNum);
		buttonCode = GetButtonIdFromKeyCode(Common.MyAccount.keyConfig[keyConfigNum].button.menuCancel);
		Common.MyAccount.keyConfig[keyConfigNum].button.menuCancel = SetKeyCodeFromPadIdAndButtonId(padId, buttonCode);
		
		// 軸
		// 機首↑
		Common.MyAccount.keyConfig[keyConfigNum].axis.pitchUp.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.pitchUp.padId);
		// 機首↓
		Common.MyAccount.keyConfig[keyConfigNum].axis.pitchDown.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.pitchDown.padId);
		// ロール←
		Common.MyAccount.keyConfig[keyConfigNum].axis.rollLeft.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.rollLeft.padId);
		// ロール→
		Common.MyAccount.keyConfig[keyConfigNum].axis.rollRight.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.rollRight.padId);
		// スロットル↑
		Common.MyAccount.keyConfig[keyConfigNum].axis.throttleUp.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.throttleUp.padId);
		// スロットル↓
		Common.MyAccount.keyConfig[keyConfigNum].axis.throttleDown.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.throttleDown.padId);
		// ラダー←
		Common.MyAccount.keyConfig[keyConfigNum].axis.yawLeft.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.yawLeft.padId);
		// ラダー→
		Common.MyAccount.keyConfig[keyConfigNum].axis.yawRight.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.yawRight.padId);
		// カメラ視点↑
		Common.MyAccount.keyConfig[keyConfigNum].axis.cameraUp.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.cameraUp.padId);
		// カメラ視点↓
		Common.MyAccount.keyConfig[keyConfigNum].axis.cameraDown.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.cameraDown.padId);
		// カメラ視点←
		Common.MyAccount.keyConfig[keyConfigNum].axis.cameraLeft.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.cameraLeft.padId);
		// カメラ視点→
		Common.MyAccount.keyConfig[keyConfigNum].axis.cameraRight.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.cameraRight.padId);
		// メニュー↑
		Common.MyAccount.keyConfig[keyConfigNum].axis.menuUp.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.menuUp.padId);
		// メニュー↓
		Common.MyAccount.keyConfig[keyConfigNum].axis.menuDown.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.menuDown.padId);
		// メニュー←
		Common.MyAccount.keyConfig[keyConfigNum].axis.menuLeft.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.menuLeft.padId);
		// メニュー→
		Common.MyAccount.keyConfig[keyConfigNum].axis.menuRight.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.menuRight.padId);
		// サブメニュー↑
		Common.MyAccount.keyConfig[keyConfigNum].axis.menuSubUp.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.menuSubUp.padId);
		// サブメニュー↓
		Common.MyAccount.keyConfig[keyConfigNum].axis.menuSubDown.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.menuSubDown.padId);
		// サブメニュー←
		Common.MyAccount.keyConfig[keyConfigNum].axis.menuSubLeft.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.menuSubLeft.padId);
		// サブメニュー→
		Common.MyAccount.keyConfig[keyConfigNum].axis.menuSubRight.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.menuSubRight.padId);
		// ミサイル
		Common.MyAccount.keyConfig[keyConfigNum].axis.missile.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.missile.padId);
		// 機銃
		Common.MyAccount.keyConfig[keyConfigNum].axis.gun.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.gun.padId);
		// 目標切替前
		Common.MyAccount.keyConfig[keyConfigNum].axis.target.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.target.padId);
		// 目標切替後
		Common.MyAccount.keyConfig[keyConfigNum].axis.targetReverse.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.targetReverse.padId);
		// 兵装切替
		Common.MyAccount.keyConfig[keyConfigNum].axis.weapon.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.weapon.padId);
		// レーダー切替
		Common.MyAccount.keyConfig[keyConfigNum].axis.radar.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.radar.padId);
		// ポーズ
		Common.MyAccount.keyConfig[keyConfigNum].axis.pause.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.pause.padId);
		// フレア
		Common.MyAccount.keyConfig[keyConfigNum].axis.flare.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.flare.padId);
		// リミッター
		Common.MyAccount.keyConfig[keyConfigNum].axis.limiter.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.limiter.padId);
		// カメラ視点移動
		Common.MyAccount.keyConfig[keyConfigNum].axis.viewMode.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.viewMode.padId);
		// HUD
		Common.MyAccount.keyConfig[keyConfigNum].axis.hudMode.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.hudMode.padId);
		// 決定
		Common.MyAccount.keyConfig[keyConfigNum].axis.menuSelect.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.menuSelect.padId);
		// キャンセル
		Common.MyAccount.keyConfig[keyConfigNum].axis.menuCancel.padId = PadIdConversion(htConv, Common.MyAccount.keyConfig[keyConfigNum].axis.menuCancel.padId);
	
		// 未接続のコントローラが速度vectorを動かしそうなので未接続のコントローラに割り当てられることになった軸はすべて未割り当てにする
		// 機首↑
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.pitchUp.padId < 0)
		{
			// Setting axis as well as sign to 0 makes GetAxisToString print its unassigned marker,
			// because it checks axis == 0; padId itself stays negative.
			Common.MyAccount.keyConfig[keyConfigNum].axis.pitchUp.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.pitchUp.sign = 0;
		}
		// 機首↓
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.pitchDown.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.pitchDown.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.pitchDown.sign = 0;
		}
		// ロール←
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.rollLeft.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.rollLeft.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.rollLeft.sign = 0;
		}
		// ロール→
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.rollRight.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.rollRight.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.rollRight.sign = 0;
		}
		// スロットル↑
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.throttleUp.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.throttleUp.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.throttleUp.sign = 0;
		}
		// スロットル↓
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.throttleDown.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.throttleDown.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.throttleDown.sign = 0;
		}
		// ラダー←
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.yawLeft.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.yawLeft.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.yawLeft.sign = 0;
		}
		// ラダー→
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.yawRight.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.yawRight.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.yawRight.sign = 0;
		}
		// カメラ視点↑
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.cameraUp.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.cameraUp.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.cameraUp.sign = 0;
		}
		// カメラ視点↓
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.cameraDown.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.cameraDown.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.cameraDown.sign = 0;
		}
		// カメラ視点←
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.cameraLeft.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.cameraLeft.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.cameraLeft.sign = 0;
		}
		// カメラ視点→
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.cameraRight.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.cameraRight.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.cameraRight.sign = 0;
		}
		// メニュー↑
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.menuUp.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.menuUp.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.menuUp.sign = 0;
		}
		// メニュー↓
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.menuDown.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.menuDown.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.menuDown.sign = 0;
		}
		// メニュー←
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.menuLeft.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.menuLeft.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.menuLeft.sign = 0;
		}
		// メニュー→
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.menuRight.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.menuRight.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.menuRight.sign = 0;
		}
		// サブメニュー↑
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.menuSubUp.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.menuSubUp.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.menuSubUp.sign = 0;
		}
		// サブメニュー↓
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.menuSubDown.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.menuSubDown.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.menuSubDown.sign = 0;
		}
		// サブメニュー←
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.menuSubLeft.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.menuSubLeft.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.menuSubLeft.sign = 0;
		}
		// サブメニュー→
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.menuSubRight.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.menuSubRight.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.menuSubRight.sign = 0;
		}
		//ミサイル
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.missile.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.missile.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.missile.sign = 0;
		}
		// 機銃
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.gun.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.gun.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.gun.sign = 0;
		}
		// 目標切替前
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.target.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.target.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.target.sign = 0;
		}
		// 目標切替後
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.targetReverse.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.targetReverse.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.targetReverse.sign = 0;
		}
		// 兵装切替
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.weapon.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.weapon.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.weapon.sign = 0;
		}
		// レーダー切替
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.radar.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.radar.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.radar.sign = 0;
		}
		// ポーズ
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.pause.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.pause.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.pause.sign = 0;
		}
		// フレア
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.flare.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.flare.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.flare.sign = 0;
		}
		// リミッター
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.limiter.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.limiter.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.limiter.sign = 0;
		}
		// カメラ視点移動
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.viewMode.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.viewMode.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.viewMode.sign = 0;
		}
		// HUD
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.hudMode.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.hudMode.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.hudMode.sign = 0;
		}
		// 決定
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.menuSelect.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.menuSelect.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.menuSelect.sign = 0;
		}
		// キャンセル
		if (Common.MyAccount.keyConfig[keyConfigNum].axis.menuCancel.padId < 0)
		{
			Common.MyAccount.keyConfig[keyConfigNum].axis.menuCancel.axis = 0;
			Common.MyAccount.keyConfig[keyConfigNum].axis.menuCancel.sign = 0;
		}
	}
	
	/// <summary>
	/// Builds a fresh list. It first adds one entry per connected joystick, with id equal to its
	/// index in Common.GetJoystickNames. It then adds a copy of each input entry whose id is at or
	/// above MAX_PAD_NUMBER, in input order. Input entries below MAX_PAD_NUMBER are dropped because
	/// the connected entries take those ids. The input list is only read, and an empty input gives
	/// just the connected pads. Example: two joysticks connected and input ids [0, 1,
	/// MAX_PAD_NUMBER] give ids [0, 1, MAX_PAD_NUMBER].
	/// </summary>
	public static System.Collections.Generic.List<SaveData.PadList> CreateNewPadList(System.Collections.Generic.List<SaveData.PadList> padList)
	{
		int i;
		// 古いリスト
		System.Collections.Generic.List<SaveData.PadList> oldPadList = new System.Collections.Generic.List<SaveData.PadList>();
		// 新しいリスト
		System.Collections.Generic.List<SaveData.PadList> newPadList = new System.Collections.Generic.List<SaveData.PadList>();
		
		// 旧リストに値が入っていたらコピーする
		if (padList.Count > 0)
		{
			oldPadList.Clear();
			newPadList.Clear();
			
			// 要素のコピー
			for (i = 0; i < padList.Count; i++)
			{
				// oldPadList holds the same entry objects as padList, so the loop below reads the
				// caller's entries.
				oldPadList.Add(padList[i]);
			}
		}
		
		// 新リストに接続中のコントローラを追加する
		for (i = 0; i < Common.GetJoystickNames.Count; i++)
		{
			SaveData.PadList dp = new SaveData.PadList();
			// Connected pads are numbered by their position in the joystick name list, so ids 0,
			// 1, 2 and so on follow the current connection order, not the saved order.
			dp.id = i;
			dp.name = Common.GetJoystickNames[i];
			newPadList.Add(dp);
		}
		
		// 旧リストの未接続のコントローラを新リストに追加する
		for (i = 0; i < oldPadList.Count; i++)
		{
			// ID が MAX_PAD_NUMBER 以上のものだけを残す
			if (oldPadList[i].id >= MAX_PAD_NUMBER)
			{
				// A new entry is built rather than adding oldPadList[i], so the returned list
				// shares no entry objects with the input.
				SaveData.PadList dp = new SaveData.PadList();
				dp.id = oldPadList[i].id;
				dp.name = oldPadList[i].name;
				newPadList.Add(dp);
			}
		}
		
		return newPadList;
	}
	
	/// <summary>
	/// Reconciles saved controller data with the controllers connected now, then saves. On first
	/// run (padList empty) each key config slot gets a default layout, and the pad list is built
	/// from the connected joysticks. Otherwise saved pads are matched to connected ones by name and
	/// an old-id to new-id table is built. Every key config slot is rewritten through that table,
	/// and the pad list is rebuilt. Both paths then rebuild padNameDict and call SaveLoad.Save
	/// last.
	/// </summary>
	public static void SwapPadId()
	{
		int i;
		
		// 変換テーブル
		System.Collections.Generic.Dictionary<int, int> htConv = new System.Collections.Generic.Dictionary<int, int>();
		
		//デフォルトパッド設定
		System.Collections.Generic.List<System.Func<int, bool>> rpf = new System.Collections.Generic.List<System.Func<int, bool>>();
		// Candidate default layouts, tried in this order for each slot on first run. A function
		// that returns true for a slot is removed, so later slots only try the remaining ones.
		rpf.Add(ResetJoyPadXBOX360);
		rpf.Add(ResetJoyPadPS3MotionInJoyPS3);
		rpf.Add(ResetJoyPadPS3ELECOM);
		rpf.Add(ResetJoyPadPS2ELECOM);
		rpf.Add(ResetJoyPadPS2BUFFALO);
		rpf.Add(ResetJoyPadLogitechRumblePad2);
		rpf.Add(ResetJoyPadPS2SANWA);
		rpf.Add(ResetJoyPadPS2Realshock2);
		rpf.Add(ResetJoyPadPS2Psjoy);
		
		// 初回起動
		if (Common.MyAccount.padList.Count <= 0)
		{
			// デフォルト設定を作る
			for (i = 0; i < Common.KeyConfigMaxNumber; i++)
			{
				// なるべく重複しない設定…
				int plSize = rpf.Count;
				// j is declared outside the loop because its value after the loop shows whether
				// any candidate returned true.
				int j;
				for (j = 0; j < rpf.Count; j++)
				{
					// Each candidate is called with the slot index, and its return value decides
					// whether it counts as used for this slot.
					if (rpf[j](i))
					{
						rpf.RemoveAt(j);
						break;
					}
				}
				// j reaches plSize only when the loop ran out without a true result, because a hit
				// breaks while j is still below the count. Example: with 9 candidates, slot 0
				// accepting the first leaves 8. If all 8 return false for slot 1, j ends at 8,
				// which equals plSize, so the fallback runs.
				if (j >= plSize)
				{
					// The fallback runs even when ResetJoyPadXBOX360 was already removed from rpf,
					// so several slots can end up with this layout.
					ResetJoyPadXBOX360(i);
				}
			}
			// ゲーム開始時には旧ID設定のみだが、接続コントローラは保存されているので使用可とする
			Common.MyAccount.padList = CreateNewPadList(Common.MyAccount.padList);
		}
		// 二回目以降起動
		else
		{
			// 旧リスト
			System.Collections.Generic.List<SaveData.PadList> _oldPadList = new System.Collections.Generic.List<SaveData.PadList>();
			// 新リスト
			System.Collections.Generic.List<SaveData.PadList> _newPadList = new System.Collections.Generic.List<SaveData.PadList>();
			
			// リストの初期化
			_oldPadList.Clear();
			_newPadList.Clear();
			
			// 古いリストと現在のリストをコピーする
			for (i = 0; i < Common.MyAccount.padList.Count; i++)
			{
				// _oldPadList holds references to the saved entries. SaveData.PadList is a class,
				// as shown by its id being assigned through the list indexer below. Changing ids
				// there therefore also changes the objects in Common.MyAccount.padList.
				_oldPadList.Add(Common.MyAccount.padList[i]);
			}
			for (i = 0; i < Common.GetJoystickNames.Count; i++)
			{
				SaveData.PadList dp = new SaveData.PadList();
				// As in CreateNewPadList, a connected pad's new id is its index in the current
				// joystick name list.
				dp.id = i;
				dp.name = Common.GetJoystickNames[i];
				_newPadList.Add(dp);
			}
			
			// 同じ名前のコントローラを対応付け、古いリストから削除する
			for (i = 0; i < _newPadList.Count; i++)
			{
				// For each connected pad, the first saved entry with the same name is taken and
				// removed. Two identically named pads therefore match two different saved entries,
				// in saved order. Dictionary.Add throws on a repeated key, so saved ids must be
				// distinct.
				for (int j = 0; j < _oldPadList.Count; j++)
				{
					if (_newPadList[i].name == _oldPadList[j].name)
					{
						htConv.Add(_oldPadList[j].id, _newPadList[i].id);
						_oldPadList.RemoveAt(j);
						break;
					}
				}
			}
			
			// リストに残っている場合は、新規にIDを振る(旧ID設定を保存するために余分に生成
			for (int j = 0; j < _oldPadList.Count; j++)
			{
				// Saved pads with no connected match get ids MAX_PAD_NUMBER, MAX_PAD_NUMBER + 1
				// and so on, in their remaining order. Their bindings are kept under ids no
				// connected pad uses. Example: connected names A and B with saved [id 0 B, id 1 C]
				// gives 0 to 1 for B; C is left over and maps 1 to MAX_PAD_NUMBER.
				htConv.Add(_oldPadList[j].id, MAX_PAD_NUMBER + j);
				_oldPadList[j].id = MAX_PAD_NUMBER + j;
				SaveData.PadList dp = new SaveData.PadList();
				dp.id = _oldPadList[j].id;
				dp.name = _oldPadList[j].name;
				_newPadList.Add(dp);
			}
			
			// 旧コントローラ設定を新コントローラに変換する
			htConv.Add(-1, -1);
			for (i = 0; i < Common.KeyConfigMaxNumber; i++)
			{
				// The same table is applied to every slot, so all slots see the same renumbering.
				SwapPadId(i, htConv);
			}
			
			// 古いリストを削除し、新しいリストを作って交換する
			Common.MyAccount.padList.Clear();
			// _newPadList already holds connected pads by index and unmatched pads at
			// MAX_PAD_NUMBER and above. Passing it through CreateNewPadList keeps exactly those
			// ids, as fresh objects.
			Common.MyAccount.padList = CreateNewPadList(_newPadList);
		}
		
		// コントローラ名を保存するDictionaryを作成せよ
		CreatePadNameDict(Common.MyAccount.padList);
		
		// セーブを実行する　
		// ！必ず最後に行う
		SaveLoad.Save();
	}
	
	// コントローラからコントローラの名前を取得する
	public static void CreatePadNameDict(System.Collections.Generic.List<SaveData.PadList> padList)
	{
		// Dictionary の new
		if(Common.MyAccount.padNameDict == null){
			// Created on first use and cleared on later calls, so each rebuild starts empty and
			// Add never meets keys from an earlier build.
			Common.MyAccount.padNameDict = new System.Collections.Generic.Dictionary<int, string>();
		}else{
			Common.MyAccount.padNameDict.Clear();		
		}
		
		// キーとコントローラ名のセット
		SaveData.PadList dp = new SaveData.PadList();
		string valueString;
		// Connected pads are keyed by their index, matching the ids CreateNewPadList gives them.
		for (int j = 0; j < Common.GetJoystickNames.Count; j++)
		{
			// dp is one scratch object reused for every entry. The dictionary stores only the
			// resulting string, so the reuse leaves no shared object in it.
			dp.id = j;
			dp.name = Common.GetJoystickNames[j];
			valueString = GeneratePadIndicaterName(dp.name);
			Common.MyAccount.padNameDict.Add(dp.id, valueString);
		}
		// Only padList entries at MAX_PAD_NUMBER and above are added here, because connected pads
		// were already keyed above. Add throws on a repeated key, so these ids must not repeat or
		// collide with a connected index.
		for (int j = 0; j < padList.Count; j++)
		{
			// ID が MAX_PAD_NUMBER 以上の未接続コントローラを追加する
			if (padList[j].id >= MAX_PAD_NUMBER)
			{
				dp.id = padList[j].id;
				dp.name = padList[j].name;
				valueString = GeneratePadIndicaterName(dp.name);
				Common.MyAccount.padNameDict.Add(dp.id, valueString);
			}
		}
	}
	
	/// <summary>
	/// Single point that turns a pad name into its display text. It returns the name unchanged, so
	/// both formatting methods below show the raw joystick name stored in padNameDict.
	/// </summary>
	public static string GeneratePadIndicaterName(string padName)
	{
		//パッドは素の要素を出力する
		return padName;
	}
	
	/// <summary>
	/// Formats an axis binding for display, giving the dash marker when padId is negative or axis
	/// is 0. Otherwise the text is the translated pad label and the 1-based pad number. Then come
	/// the name from padNameDict if present, the unconnected tag for ids at or above
	/// MAX_PAD_NUMBER, and the translated axis label. It ends with the stored axis number and a
	/// plus or minus for sign 1 or -1; any other sign adds nothing. Example: padId 0, axis 3, sign
	/// -1 and name X give pad label 1 X, axis label, 3, minus.
	/// </summary>
	public static string GetAxisToString(AxisCode axisCode)
	{
		int padNum = axisCode.padId;
		int axis = axisCode.axis;
		int sign = axisCode.sign;
		if(padNum < 0 || axis == 0){
			return "----------";
		}
		
		var entry = new System.Text.StringBuilder();
		// Pads are shown 1-based, so padId 0 prints as 1.
		entry.Append(Gettext.VS.Strings.T("パッド")+ (padNum + 1).ToString() + " ");
		
		//パッドが接続されている場合
		if(Common.MyAccount.padNameDict.ContainsKey(padNum) ){
			// padNameDict must already exist here, since a member access on null throws;
			// CreatePadNameDict creates it.
			entry.Append(Common.MyAccount.padNameDict[padNum]);		
		}
		//接続されていない場合 後半の11以降
		if(padNum >= Controller.MAX_PAD_NUMBER){
			entry.Append(Gettext.VS.Strings.T("(未接続)"));		
		}
		
		entry.Append(" " + Gettext.VS.Strings.T("軸"));
		// The axis number is printed as stored, without the +1 used for pad and button numbers.
		entry.Append(axis.ToString());
		if (sign == 1)
		{
			entry.Append(Gettext.VS.Strings.T("＋"));
		} else if (sign == -1)
		{
			entry.Append(Gettext.VS.Strings.T("－"));
		}
		
		return entry.ToString();
	}
	
	/// <summary>
	/// Formats a button binding for display, or returns an empty string when the KeyCode is None or
	/// gives a negative pad id. The pad number and button number are both shown 1-based. Unlike
	/// GetAxisToString, the unconnected tag is added only when padNameDict has a name for the id.
	/// </summary>
	public static string GetButtonToString(UnityEngine.KeyCode keyCode)
	{
		// Both parts are read before the None check, but they are used only when the check passes.
		int padNum = GetPadIdFromKeyCode(keyCode);
		int button = GetButtonIdFromKeyCode(keyCode);
		if(padNum < 0 || keyCode == UnityEngine.KeyCode.None){
			return string.Empty;
		}
		
		string resultStr = "";
		System.Text.StringBuilder entry = new System.Text.StringBuilder();
		entry.Append(Gettext.VS.Strings.T("パッド")+ (padNum + 1).ToString() + " ");
		
		//パッドが接続されている場合
		if(Common.MyAccount.padNameDict.ContainsKey(padNum) ){
			entry.Append(Common.MyAccount.padNameDict[padNum]);		
			//接続されていない場合 11以降
			if(padNum >= Controller.MAX_PAD_NUMBER){
				entry.Append(Gettext.VS.Strings.T("(未接続)"));
			}
		}
		
		entry.Append(" " + Gettext.VS.Strings.T("ボタン"));
		// Button ids are shown 1-based, so button 0 prints as 1.
		entry.Append((button + 1).ToString());
		resultStr = entry.ToString();
		
		return resultStr;
	}
}
