/*
 * Persists game state and input bindings. The whole SaveData object graph goes to a binary file
 * through BinaryFormatter. One key-config slot of the current account can be exported to, or
 * imported from, an XML preset of keyboard keys or of gamepad axes and buttons. Every member is
 * static and works on shared state in Common: SaveDataObj holds all accounts, and MyAccount is the
 * account being edited, so Load, which sets MyAccount, must run before Save, the preset methods or
 * the SetTarget methods, all of which dereference MyAccount. Importing never writes binding fields
 * directly; each action goes through SetTargetKey, SetTargetAxis or SetTargetButton, which swap a
 * displaced binding onto the action that gave it up, so the order of those calls decides the final
 * state. Paired helpers translate codes to text and back, with pad numbers one-based in files and
 * zero-based in memory.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// Derives from MonoBehaviour although every member is static. The inheritance is what lets these
/// static methods call MonoBehaviour's static print unqualified, which Save and Load use for
/// console messages.
/// </summary>
public class SaveLoad : MonoBehaviour {
	
	/// <summary>
	/// Relative path used by the parameterless Save, Load and CreateSaveFile; it resolves against
	/// the process working directory. Save and CreateSaveFile create the literal "Save" folder, not
	/// the folder of this path, so a path outside "Save" relies on its folder already existing.
	/// </summary>
	public static string currentFilePath = "Save/SaveData.dat";

	/// <summary>
	/// Forwards currentFilePath, so whatever that field holds at call time is the file that gets
	/// replaced.
	/// </summary>
	public static void Save()
	{
		Save (currentFilePath);
	}
	
	/// <summary>
	/// Serializes Common.SaveDataObj to path, replacing any existing file. MyAccount must be set,
	/// or the achievement check throws NullReferenceException. The account is written into
	/// account[usingAccountID] just before the directory and file steps. Edits made on MyAccount
	/// therefore reach the file even if MyAccount is no longer the same object as that array slot.
	/// </summary>
	public static void Save( string path )
	{
		print( "Save" );
		// Apply runs on the account's achievement table before the graph is serialized. A missing
		// table is only logged with an error, and the save still goes ahead without it.
		if( Common.MyAccount.achievementTable != null ) {
			Common.MyAccount.achievementTable.Apply();
			// If GetTable() still returns null after the first Apply, AchievementManager.Instance
			// is fetched and Apply runs a second time. The Instance access sits between the two
			// Apply calls, so keep that order if this block changes.
			if( Common.MyAccount.achievementTable.GetTable() == null ) {
				Debug.LogWarning( "Create achievementTable.table" );
				AchievementManager achievementManager = AchievementManager.Instance;
				Common.MyAccount.achievementTable.Apply();
			}
		} else {
			// Logging only; execution continues to the write-back and serialization below.
			Debug.LogError( "Common.MyAccount.achievementTable is null." );
		}

		// Add My Account
		Common.SaveDataObj.account[ Common.SaveDataObj.usingAccountID ] = Common.MyAccount;
		
		// CreateDirectory does nothing when the folder already exists, so this check only decides
		// whether the literal "Save" folder gets created. It never looks at the folder part of
		// path.
		if ( !File.Exists(path) ) // if SaveData file is nothing
		{
			System.IO.Directory.CreateDirectory( "Save" );
		}
		
		// FileMode.Create truncates an existing file on open, so the previous save is gone from
		// this point on. If Serialize then throws, only a partial file remains.
		FileStream file = new FileStream (path, FileMode.Create, FileAccess.Write); // File open
		BinaryFormatter bf = new BinaryFormatter();
		// BinaryFormatter writes the whole object graph reachable from SaveDataObj. Every type in
		// it, including the achievement table, must be marked serializable, or this call throws a
		// SerializationException.
		bf.Serialize(file, Common.SaveDataObj); // write file
		file.Close();
	}
	
	/// <summary>
	/// Exports one keyboard key-config slot of the current account as an XML KeyboardPreset at
	/// fileName, storing each action's key as a name string. configNum indexes MyAccount.keyConfig
	/// and must be in range. Menu navigation keys are not part of the preset; LoadKeyConfig always
	/// sets them to fixed keys instead.
	/// </summary>
	public static void SaveKeyConfig( int configNum , string fileName )
	{

		SaveData.KeyboardPreset keyboardPreset = new SaveData.KeyboardPreset();
		keyboardPreset.keyboard = new SaveData.KeyboardString();
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[configNum];

		// Sensitivity is copied unchanged; only the key codes below are turned into text.
		keyboardPreset.keyboardSensitivity = keyConfig.keyboardSensitivity;

		// KeyCodeToKeyString writes both sides of a modifier as one generic name, e.g. RightShift
		// becomes "Shift". KeyStringToKeyboardKeyCode reads that name back as LeftShift, so a
		// bound right-hand modifier returns as its left-hand twin after a save and load.
		keyboardPreset.keyboard.missile = KeyCodeToKeyString(keyConfig.keyboard.missile);
		keyboardPreset.keyboard.gun = KeyCodeToKeyString(keyConfig.keyboard.gun);
		keyboardPreset.keyboard.target = KeyCodeToKeyString(keyConfig.keyboard.target);
		keyboardPreset.keyboard.targetReverse = KeyCodeToKeyString(keyConfig.keyboard.targetReverse);
		keyboardPreset.keyboard.weapon = KeyCodeToKeyString(keyConfig.keyboard.weapon);
		keyboardPreset.keyboard.radar = KeyCodeToKeyString(keyConfig.keyboard.radar);
		keyboardPreset.keyboard.pause = KeyCodeToKeyString(keyConfig.keyboard.pause);
		keyboardPreset.keyboard.flare = KeyCodeToKeyString(keyConfig.keyboard.flare);
		keyboardPreset.keyboard.limiter = KeyCodeToKeyString(keyConfig.keyboard.limiter);
		keyboardPreset.keyboard.pitchUp = KeyCodeToKeyString(keyConfig.keyboard.pitchUp);
		keyboardPreset.keyboard.pitchDown = KeyCodeToKeyString(keyConfig.keyboard.pitchDown);
		keyboardPreset.keyboard.rollLeft = KeyCodeToKeyString(keyConfig.keyboard.rollLeft);
		keyboardPreset.keyboard.rollRight = KeyCodeToKeyString(keyConfig.keyboard.rollRight);
		keyboardPreset.keyboard.throttleUp = KeyCodeToKeyString(keyConfig.keyboard.throttleUp);
		keyboardPreset.keyboard.throttleDown = KeyCodeToKeyString(keyConfig.keyboard.throttleDown);
		keyboardPreset.keyboard.yawLeft = KeyCodeToKeyString(keyConfig.keyboard.yawLeft);
		keyboardPreset.keyboard.yawRight = KeyCodeToKeyString(keyConfig.keyboard.yawRight);
		keyboardPreset.keyboard.viewMode = KeyCodeToKeyString(keyConfig.keyboard.viewMode);
		// These nineteen fields must stay in step with the SetTargetKey calls in LoadKeyConfig and
		// with the names SetTargetKey recognises. An action added on one side only is lost on the
		// round trip.
		keyboardPreset.keyboard.hudMode = KeyCodeToKeyString(keyConfig.keyboard.hudMode);

		// FileMode.Create replaces any existing preset with the same file name.
		FileStream file = new FileStream( fileName, FileMode.Create, FileAccess.Write); // File open
		// XmlSerializer writes only public fields and properties, and needs public parameterless
		// constructors on KeyboardPreset and KeyboardString; changing their shape changes the file
		// format.
		XmlSerializer serializer = new XmlSerializer(typeof(SaveData.KeyboardPreset));
		serializer.Serialize(file, keyboardPreset);
		file.Close();
	}

	/// <summary>
	/// Reads and returns a keyboard preset without touching the account, so a caller can inspect a
	/// file's contents without applying them. A missing file makes the FileStream constructor throw
	/// FileNotFoundException; malformed XML makes Deserialize throw InvalidOperationException.
	/// </summary>
	public static SaveData.KeyboardPreset TouchKeyConfig(string fileName )
	{
		SaveData.KeyboardPreset keyboardPreset;
		FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read); // File open
		XmlSerializer serializer = new XmlSerializer(typeof(SaveData.KeyboardPreset));
		keyboardPreset = (SaveData.KeyboardPreset)serializer.Deserialize(file);
 		file.Close();

		return keyboardPreset;
	}

	/// <summary>
	/// Imports a keyboard preset into slot configNum of the current account. Sensitivity is copied
	/// straight across. Each action's key name is parsed, passed through keyChecker and then
	/// assigned with SetTargetKey. Because of SetTargetKey's swap logic, the result depends on the
	/// slot's existing keys and on the order of the calls below. The six menu keys are always
	/// overwritten with fixed keys, whatever the file holds.
	/// </summary>
	public static void LoadKeyConfig( int configNum , string fileName )
	{
		SaveData.KeyboardPreset keyboardPreset;
		// The file is read completely before anything in the account changes, so a missing or
		// malformed file throws and leaves the slot exactly as it was.
		FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read); // File open
		XmlSerializer serializer = new XmlSerializer(typeof(SaveData.KeyboardPreset));
		keyboardPreset = (SaveData.KeyboardPreset)serializer.Deserialize(file);
		file.Close();
		

		// configNum must be a valid index into MyAccount.keyConfig; an out-of-range value throws
		// here, after the file has already been read.
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[configNum];

		keyConfig.keyboardSensitivity = keyboardPreset.keyboardSensitivity;

		// Example of the order effect: the slot has missile=Space and gun=X, and the preset has
		// missile=X and gun=Z. The Missile call finds gun holding X, moves Space onto gun, then
		// sets missile=X; the Gun call then sets gun=Z. With distinct keys in the preset, the end
		// state matches the file. If two preset actions share a key, only the later one keeps it,
		// and the earlier one receives the key the later action held.
		SetTargetKey(configNum , "Missile", keyChecker(KeyStringToKeyboardKeyCode (keyboardPreset.keyboard.missile)));
		SetTargetKey(configNum , "Gun", keyChecker(KeyStringToKeyboardKeyCode (keyboardPreset.keyboard.gun)));
		// Names that KeyStringToKeyboardKeyCode does not know, and the keys keyChecker blanks,
		// arrive as None. SetTargetKey then only unbinds that action, without swapping anything.
		SetTargetKey(configNum , "Target", keyChecker(KeyStringToKeyboardKeyCode (keyboardPreset.keyboard.target)));
		SetTargetKey(configNum , "TargetReverse", keyChecker(KeyStringToKeyboardKeyCode (keyboardPreset.keyboard.targetReverse)));
		SetTargetKey(configNum , "Weapon", keyChecker(KeyStringToKeyboardKeyCode (keyboardPreset.keyboard.weapon)));
		SetTargetKey(configNum , "Radar", keyChecker(KeyStringToKeyboardKeyCode (keyboardPreset.keyboard.radar)));
		SetTargetKey(configNum , "Pause", keyChecker(KeyStringToKeyboardKeyCode (keyboardPreset.keyboard.pause)));
		SetTargetKey(configNum , "Flare", keyChecker(KeyStringToKeyboardKeyCode (keyboardPreset.keyboard.flare)));
		SetTargetKey(configNum , "Limiter", keyChecker(KeyStringToKeyboardKeyCode (keyboardPreset.keyboard.limiter)));
		SetTargetKey(configNum , "PitchUp", keyChecker(KeyStringToKeyboardKeyCode (keyboardPreset.keyboard.pitchUp)));
		SetTargetKey(configNum , "PitchDown", keyChecker(KeyStringToKeyboardKeyCode (keyboardPreset.keyboard.pitchDown)));
		SetTargetKey(configNum , "RollLeft", keyChecker(KeyStringToKeyboardKeyCode (keyboardPreset.keyboard.rollLeft)));
		SetTargetKey(configNum , "RollRight", keyChecker(KeyStringToKeyboardKeyCode (keyboardPreset.keyboard.rollRight)));
		SetTargetKey(configNum , "ThrottleUp", keyChecker(KeyStringToKeyboardKeyCode (keyboardPreset.keyboard.throttleUp)));
		SetTargetKey(configNum , "ThrottleDown", keyChecker(KeyStringToKeyboardKeyCode (keyboardPreset.keyboard.throttleDown)));
		SetTargetKey(configNum , "YawLeft", keyChecker(KeyStringToKeyboardKeyCode (keyboardPreset.keyboard.yawLeft)));
		SetTargetKey(configNum , "YawRight", keyChecker(KeyStringToKeyboardKeyCode (keyboardPreset.keyboard.yawRight)));
		SetTargetKey(configNum , "ViewMode", keyChecker(KeyStringToKeyboardKeyCode (keyboardPreset.keyboard.viewMode)));
		SetTargetKey(configNum , "HudMode", keyChecker(KeyStringToKeyboardKeyCode (keyboardPreset.keyboard.hudMode)));

		// Assigned directly rather than through SetTargetKey, which has no menu entries. Because
		// keyChecker turned Return and Backspace into None above, no game action imported from a
		// file can share these two keys.
		keyConfig.keyboard.menuUp = KeyCode.UpArrow;
		keyConfig.keyboard.menuDown = KeyCode.DownArrow;
		keyConfig.keyboard.menuLeft = KeyCode.LeftArrow;
		keyConfig.keyboard.menuRight = KeyCode.RightArrow;
		keyConfig.keyboard.menuSelect = KeyCode.Return;
		keyConfig.keyboard.menuCancel = KeyCode.Backspace;
	}

	/// <summary>
	/// Normalises a key before it is bound. Return, Backspace and Escape map to None, and every
	/// right-hand modifier maps to its left-hand twin, e.g. RightControl becomes LeftControl. Any
	/// other code, None included, is returned unchanged.
	/// </summary>
	public static KeyCode keyChecker(KeyCode keyCode)
	{
		// Return and Backspace are the fixed menu select and cancel keys set at the end of
		// LoadKeyConfig, so a game action imported with either of them is left unbound instead.
		if (keyCode == KeyCode.Return)	{ keyCode = KeyCode.None; }
		if (keyCode == KeyCode.Backspace){ keyCode = KeyCode.None; }
		if (keyCode == KeyCode.Escape)	{ keyCode = KeyCode.None; }
		
		// Folding to the left side agrees with KeyCodeToKeyString, which writes either side as one
		// generic name, so saving and reloading a binding yields the same code.
		if (keyCode == KeyCode.RightShift){ keyCode = KeyCode.LeftShift; }
		if (keyCode == KeyCode.RightControl){ keyCode = KeyCode.LeftControl; }
		if (keyCode == KeyCode.RightAlt){ keyCode = KeyCode.LeftAlt; }
		if (keyCode == KeyCode.RightApple){ keyCode = KeyCode.LeftApple; }
		if (keyCode == KeyCode.RightCommand){ keyCode = KeyCode.LeftCommand; }
		if (keyCode == KeyCode.RightWindows){ keyCode = KeyCode.LeftWindows; }
		
		return keyCode;
	}

	/// <summary>
	/// Exports the gamepad part of slot configNum as an XML PadPreset: the account's known pads,
	/// the dead zone and sensitivities, every axis binding as text and every button binding as a
	/// key name. The joystick list is then pruned, so the file only names pads that some axis or
	/// button binding refers to.
	/// </summary>
	public static void SavePadConfig( int configNum , string fileName )
	{
		// With an empty pad list the method returns before fileName is opened, so no file is
		// created or replaced.
		if (Common.MyAccount.padList.Count <= 0) return;

		SaveData.PadPreset padPreset = new SaveData.PadPreset();
		padPreset.joysticks = new List<SaveData.PadList>();
		padPreset.axis = new SaveData.PadAxisString();
		padPreset.button = new SaveData.PadButtonString();

		// One entry per account pad, in list order, before pruning.
		for (int i=0 ; i < Common.MyAccount.padList.Count ; i++)
		{
			SaveData.PadList padList = new SaveData.PadList();
			// Ids are stored one-based, e.g. account pad 0 is written as 1, matching the JoystickN
			// numbering in the axis strings. LoadPadConfig subtracts 1 again.
			padList.id = Common.MyAccount.padList[i].id+1;
			padList.name = Common.MyAccount.padList[i].name;
			padPreset.joysticks.Add(padList);
		}

		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[configNum];

		padPreset.padAxisDeadZone = keyConfig.padAxisDeadZone;
		padPreset.padAxisSensitivity = keyConfig.padAxisSensitivity;

		// Each AxisCode becomes text such as "Joystick1Axis3-", or "None" for a negative pad id,
		// through AxisCodeToAxisString.
		padPreset.axis.pitchUp = AxisCodeToAxisString(keyConfig.axis.pitchUp);
		padPreset.axis.pitchDown = AxisCodeToAxisString(keyConfig.axis.pitchDown);
		padPreset.axis.rollLeft = AxisCodeToAxisString(keyConfig.axis.rollLeft);
		padPreset.axis.rollRight = AxisCodeToAxisString(keyConfig.axis.rollRight);
		padPreset.axis.throttleUp = AxisCodeToAxisString(keyConfig.axis.throttleUp);
		padPreset.axis.throttleDown = AxisCodeToAxisString(keyConfig.axis.throttleDown);
		padPreset.axis.yawLeft = AxisCodeToAxisString(keyConfig.axis.yawLeft);
		padPreset.axis.yawRight = AxisCodeToAxisString(keyConfig.axis.yawRight);
		padPreset.axis.cameraUp = AxisCodeToAxisString(keyConfig.axis.cameraUp);
		padPreset.axis.cameraDown = AxisCodeToAxisString(keyConfig.axis.cameraDown);
		padPreset.axis.cameraLeft = AxisCodeToAxisString(keyConfig.axis.cameraLeft);
		padPreset.axis.cameraRight = AxisCodeToAxisString(keyConfig.axis.cameraRight);
		padPreset.axis.menuUp = AxisCodeToAxisString(keyConfig.axis.menuUp);
		padPreset.axis.menuDown = AxisCodeToAxisString(keyConfig.axis.menuDown);
		padPreset.axis.menuLeft = AxisCodeToAxisString(keyConfig.axis.menuLeft);
		padPreset.axis.menuRight = AxisCodeToAxisString(keyConfig.axis.menuRight);
		padPreset.axis.menuSubUp = AxisCodeToAxisString(keyConfig.axis.menuSubUp);
		padPreset.axis.menuSubDown = AxisCodeToAxisString(keyConfig.axis.menuSubDown);
		padPreset.axis.menuSubLeft = AxisCodeToAxisString(keyConfig.axis.menuSubLeft);
		padPreset.axis.menuSubRight = AxisCodeToAxisString(keyConfig.axis.menuSubRight);
		padPreset.axis.missile = AxisCodeToAxisString(keyConfig.axis.missile);
		padPreset.axis.gun = AxisCodeToAxisString(keyConfig.axis.gun);
		padPreset.axis.target = AxisCodeToAxisString(keyConfig.axis.target);
		padPreset.axis.targetReverse = AxisCodeToAxisString(keyConfig.axis.targetReverse);
		padPreset.axis.weapon = AxisCodeToAxisString(keyConfig.axis.weapon);
		padPreset.axis.radar = AxisCodeToAxisString(keyConfig.axis.radar);
		padPreset.axis.pause = AxisCodeToAxisString(keyConfig.axis.pause);
		padPreset.axis.flare = AxisCodeToAxisString(keyConfig.axis.flare);
		padPreset.axis.limiter = AxisCodeToAxisString(keyConfig.axis.limiter);
		padPreset.axis.viewMode = AxisCodeToAxisString(keyConfig.axis.viewMode);
		padPreset.axis.hudMode = AxisCodeToAxisString(keyConfig.axis.hudMode);
		padPreset.axis.menuSelect = AxisCodeToAxisString(keyConfig.axis.menuSelect);
		// This field list, the SetTargetAxis calls in LoadPadConfig and the names SetTargetAxis
		// recognises must all cover the same 33 actions; keep them in step when one is added.
		padPreset.axis.menuCancel = AxisCodeToAxisString(keyConfig.axis.menuCancel);

		padPreset.padButtonSensitivity = keyConfig.padButtonSensitivity;

		// Pad buttons reuse KeyCodeToKeyString, so they are stored as names like
		// "Joystick2Button5" and parsed back by KeyStringToJoystickKeyCode.
		padPreset.button.missile = KeyCodeToKeyString(keyConfig.button.missile);
		padPreset.button.gun = KeyCodeToKeyString(keyConfig.button.gun);
		padPreset.button.target = KeyCodeToKeyString(keyConfig.button.target);
		padPreset.button.targetReverse = KeyCodeToKeyString(keyConfig.button.targetReverse);
		padPreset.button.weapon = KeyCodeToKeyString(keyConfig.button.weapon);
		padPreset.button.radar = KeyCodeToKeyString(keyConfig.button.radar);
		padPreset.button.pause = KeyCodeToKeyString(keyConfig.button.pause);
		padPreset.button.flare = KeyCodeToKeyString(keyConfig.button.flare);
		padPreset.button.limiter = KeyCodeToKeyString(keyConfig.button.limiter);
		padPreset.button.pitchUp = KeyCodeToKeyString(keyConfig.button.pitchUp);
		padPreset.button.pitchDown = KeyCodeToKeyString(keyConfig.button.pitchDown);
		padPreset.button.rollLeft = KeyCodeToKeyString(keyConfig.button.rollLeft);
		padPreset.button.rollRight = KeyCodeToKeyString(keyConfig.button.rollRight);
		padPreset.button.throttleUp = KeyCodeToKeyString(keyConfig.button.throttleUp);
		padPreset.button.throttleDown = KeyCodeToKeyString(keyConfig.button.throttleDown);
		padPreset.button.yawLeft = KeyCodeToKeyString(keyConfig.button.yawLeft);
		padPreset.button.yawRight = KeyCodeToKeyString(keyConfig.button.yawRight);
		padPreset.button.viewMode = KeyCodeToKeyString(keyConfig.button.viewMode);
		padPreset.button.hudMode = KeyCodeToKeyString(keyConfig.button.hudMode);
		// Unlike the keyboard export, the pad preset includes the six menu buttons, and
		// LoadPadConfig reads them back.
		padPreset.button.menuUp = KeyCodeToKeyString(keyConfig.button.menuUp);
		padPreset.button.menuDown = KeyCodeToKeyString(keyConfig.button.menuDown);
		padPreset.button.menuLeft = KeyCodeToKeyString(keyConfig.button.menuLeft);
		padPreset.button.menuRight = KeyCodeToKeyString(keyConfig.button.menuRight);
		padPreset.button.menuSelect = KeyCodeToKeyString(keyConfig.button.menuSelect);
		padPreset.button.menuCancel = KeyCodeToKeyString(keyConfig.button.menuCancel);

		//ここから
		List<int> padNumberList = new List<int>();
		// Collects the pad id of every axis binding; entries with a negative pad id, as left by
		// cleared bindings, are filtered out below.
		padNumberList.Add(keyConfig.axis.pitchUp.padId);
		padNumberList.Add(keyConfig.axis.pitchDown.padId);
		padNumberList.Add(keyConfig.axis.rollLeft.padId);
		padNumberList.Add(keyConfig.axis.rollRight.padId);
		padNumberList.Add(keyConfig.axis.throttleUp.padId);
		padNumberList.Add(keyConfig.axis.throttleDown.padId);
		padNumberList.Add(keyConfig.axis.yawLeft.padId);
		padNumberList.Add(keyConfig.axis.yawRight.padId);
		padNumberList.Add(keyConfig.axis.cameraUp.padId);
		padNumberList.Add(keyConfig.axis.cameraDown.padId);
		padNumberList.Add(keyConfig.axis.cameraLeft.padId);
		padNumberList.Add(keyConfig.axis.cameraRight.padId);
		padNumberList.Add(keyConfig.axis.menuUp.padId);
		padNumberList.Add(keyConfig.axis.menuDown.padId);
		padNumberList.Add(keyConfig.axis.menuLeft.padId);
		padNumberList.Add(keyConfig.axis.menuRight.padId);
		padNumberList.Add(keyConfig.axis.menuSubUp.padId);
		padNumberList.Add(keyConfig.axis.menuSubDown.padId);
		padNumberList.Add(keyConfig.axis.menuSubLeft.padId);
		padNumberList.Add(keyConfig.axis.menuSubRight.padId);
		padNumberList.Add(keyConfig.axis.missile.padId);
		padNumberList.Add(keyConfig.axis.gun.padId);
		padNumberList.Add(keyConfig.axis.target.padId);
		padNumberList.Add(keyConfig.axis.targetReverse.padId);
		padNumberList.Add(keyConfig.axis.weapon.padId);
		padNumberList.Add(keyConfig.axis.radar.padId);
		padNumberList.Add(keyConfig.axis.pause.padId);
		padNumberList.Add(keyConfig.axis.flare.padId);
		padNumberList.Add(keyConfig.axis.limiter.padId);
		padNumberList.Add(keyConfig.axis.viewMode.padId);
		padNumberList.Add(keyConfig.axis.hudMode.padId);
		padNumberList.Add(keyConfig.axis.menuSelect.padId);
		padNumberList.Add(keyConfig.axis.menuCancel.padId);

		// For buttons the pad is whatever Controller.GetPadIdFromKeyCode reports for the KeyCode;
		// a negative result is dropped like an unbound axis.
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.missile));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.gun));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.target));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.targetReverse));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.weapon));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.radar));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.pause));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.flare));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.limiter));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.pitchUp));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.pitchDown));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.rollLeft));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.rollRight));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.throttleUp));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.throttleDown));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.yawLeft));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.yawRight));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.viewMode));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.hudMode));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.menuUp));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.menuDown));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.menuLeft));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.menuRight));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.menuSelect));
		padNumberList.Add(Controller.GetPadIdFromKeyCode(keyConfig.button.menuCancel));


		

		// Distinct non-negative pad ids, in first-seen order; the Contains test keeps each id
		// once.
		List<int> usePadList = new List<int>();
		foreach (int padId in padNumberList)
		{
			if ( usePadList.Contains(padId) == false && padId >= 0 ) usePadList.Add(padId);
		}
		
		
		// Marks every listed joystick whose zero-based id (id-1) matches no used pad. The inner
		// loop ends with j equal to usePadList.Count only when no break happened, which is the
		// not-found test below.
		List<int> joystickRemoveList = new List<int>();
		for ( int i = 0 ; i < padPreset.joysticks.Count ; i++ )
		{
			int j = 0;
			for ( j = 0 ; j < usePadList.Count ; j++ )
			{
				if ( padPreset.joysticks[i].id-1 == usePadList[j] ) break;
			}
			if ( j >= usePadList.Count )
			{
				joystickRemoveList.Add( padPreset.joysticks[i].id );
			}
		}
		// Removal goes by the stored one-based id and happens in a second pass, so the scan above
		// never sees the list change under it. Example: account pads 0, 1 and 2 are listed as 1, 2
		// and 3. If the bindings use only pads 0 and 2, id 2 is removed and the file lists
		// joysticks 1 and 3.
		for ( int i = 0 ; i < joystickRemoveList.Count ; i++ )
		{
			for ( int j = 0 ; j < padPreset.joysticks.Count ; j++ )
			{
				if ( padPreset.joysticks[j].id == joystickRemoveList[i] )
				{
					padPreset.joysticks.RemoveAt(j);
				}
			}
		}
		//ここまで

		FileStream file = new FileStream( fileName, FileMode.Create, FileAccess.Write); // File open
		// Same XmlSerializer rules as the keyboard preset; the FileMode.Create open above replaces
		// any existing file.
		XmlSerializer serializer = new XmlSerializer(typeof(SaveData.PadPreset));
		serializer.Serialize(file, padPreset);
		file.Close();
	}
	
	/// <summary>
	/// Reads and returns a pad preset without touching the account, so a caller can inspect its
	/// contents first. A missing file or bad XML throws, as in TouchKeyConfig.
	/// </summary>
	public static SaveData.PadPreset TouchPadConfig( string fileName )
	{
		SaveData.PadPreset padPreset;
		FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read); // File open
		XmlSerializer serializer = new XmlSerializer(typeof(SaveData.PadPreset));
		padPreset = (SaveData.PadPreset)serializer.Deserialize(file);
		file.Close();

		return padPreset;
	}

	/// <summary>
	/// Imports a pad preset into slot configNum and reconciles the preset's pads with the account's
	/// pads. It builds padNumberDict, a map from the preset's zero-based pad ids to account pad
	/// ids, and may append new pads to MyAccount.padList along the way. It then assigns every axis
	/// and button through SetTargetAxis and SetTargetButton using the preset's own pad numbers.
	/// Finally it passes the map to Controller.SwapPadId and rebuilds the pad name dictionary.
	/// </summary>
	public static void LoadPadConfig( int configNum , string fileName )
	{
		Debug.Log("fileName "+fileName +" configNum "+ configNum);
		SaveData.PadPreset padPreset;
		// The whole file is parsed before any account state changes, so a read or parse error
		// leaves both the slot and the pad list untouched.
		FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read); // File open
		XmlSerializer serializer = new XmlSerializer(typeof(SaveData.PadPreset));
		padPreset = (SaveData.PadPreset)serializer.Deserialize(file);
		file.Close();

		// Working copy with ids converted back to zero-based, e.g. file id 1 becomes 0. The name
		// match below consumes it, and it is rebuilt afterwards.
		List<SaveData.PadList> padList = new List<SaveData.PadList>();
		for (int i = 0 ; i < padPreset.joysticks.Count ; i++)
		{
			SaveData.PadList pad = new SaveData.PadList();
			pad.id = padPreset.joysticks[i].id-1;
			pad.name = padPreset.joysticks[i].name;
			padList.Add(pad);
		}

		// Keys are preset pad ids and values are account pad ids. Dictionary.Add throws on a
		// repeated key, so the preset must not list the same id twice. No preset pad may convert
		// to -1 either, because the seed entry already holds that key.
		Dictionary<int,int> padNumberDict = new Dictionary<int,int>();
		// The -1 to -1 entry makes the map also cover the pad id -1 used by cleared bindings.
		padNumberDict.Add(-1,-1);

		// A reference to the account's own list: pads appended to it below become part of
		// MyAccount and reach the save file on the next Save.
		List<SaveData.PadList> myPadList = Common.MyAccount.padList;

		if (myPadList.Count > 0)
		{
			for (int i = 0 ; i < myPadList.Count ; i++)
			{
				for (int j = 0 ; j < padList.Count ; j++)
				{
					// For each account pad with an id below 11, the first preset pad with the same
					// name is struck off. Account pads numbered 11 or higher do not take part in
					// this count.
					if (padList[j].name == myPadList[i].name && myPadList[i].id < 11)
					{
						padList.RemoveAt(j);
						break;
					}
				}
			}
		}
		// Holds the number of preset pads left without a name match among those account pads; 0
		// means every preset pad was recognised.
		int myPadCount = padList.Count;
		// The list is cleared and rebuilt from the file because the matching above removed entries
		// from it.
		padList.Clear();

		for (int i = 0 ; i < padPreset.joysticks.Count ; i++)
		{
			SaveData.PadList pad = new SaveData.PadList();
			pad.id = padPreset.joysticks[i].id-1;
			pad.name = padPreset.joysticks[i].name;
			padList.Add(pad);
		}

		// Name-matching path, taken when the file lists more than one pad or when every preset pad
		// was recognised. An empty joystick list also lands here, since the count is then 0.
		// Otherwise the file lists exactly one pad and that pad was not recognised, which leads to
		// the positional path below.
		if (padPreset.joysticks.Count > 1 || myPadCount <= 0)
		{
			int padIdOverlapCount = 0;
			// New pads get ids from padIdOverlapCount upward: one past the last account pad's id
			// when that id is 11 or more, otherwise 11. Example: account ids 0 and 1 start new
			// pads at 11; account ids 0, 11 and 12 start them at 13. Only the last list entry is
			// checked, so the rule assumes the list is in ascending id order.
			if (myPadList.Count > 0 && myPadList[myPadList.Count-1].id >= 11)
			{
				padIdOverlapCount = myPadList[myPadList.Count-1].id+1;
			}
			else
			{
				padIdOverlapCount = 11;
			}
			
			// Each account pad claims the first preset pad with its name, this time without the id
			// limit, and the preset id is mapped to that account id.
			for (int i = 0 ; i < myPadList.Count ; i++)
			{
				for (int j = 0 ; j < padList.Count ; j++)
				{
					if (padList[j].name == myPadList[i].name)
					{
						padNumberDict.Add(padList[j].id, myPadList[i].id);
						// Removing the claimed entry before the break keeps one preset pad from
						// being claimed by two account pads with the same name.
						padList.RemoveAt(j);
						break;
					}
				}
			}
			// Preset pads left unclaimed are new to this account. Example: account pads [0 "A", 1
			// "B"] and preset pads [1 "B", 2 "C"] after conversion. B maps 1 to 1; C is unclaimed,
			// so it maps 2 to 11 and is appended to the account as pad 11 named "C".
			for (int i = 0 ; i < padList.Count ; i++)
			{
				SaveData.PadList addPadList = new SaveData.PadList();
				// Consecutive new ids follow list order, so the second unclaimed pad gets
				// padIdOverlapCount+1.
				padNumberDict.Add( padList[i].id, padIdOverlapCount+i );
				addPadList.id = padIdOverlapCount+i;
				addPadList.name = padList[i].name;
				// Appending grows MyAccount.padList, which CreatePadNameDict reads at the end of
				// this method.
				myPadList.Add(addPadList);
			}
		}
		else
		{
			// Positional path for a single unrecognised pad. The sort runs on a one-entry list.
			// That pad is mapped to account pad 0 when Common.GetJoystickNames has at least one
			// entry, and otherwise to -1, the id cleared bindings use.
			padList.Sort((x,y) => x.id - y.id);
			for (int i = 0 ; i < padList.Count ; i++)
			{
				if ( Common.GetJoystickNames.Count > i )
				{
					padNumberDict.Add( padList[i].id , i );
				}
				else
				{
					padNumberDict.Add( padList[i].id , -1 );
				}
			}
		}

		// configNum is first used here, after the pad list may already have been extended; an
		// invalid index throws and the appended pads stay in the account.
		SaveData.KeyConfig keyConfig = Common.MyAccount.keyConfig[configNum];

		// Dead zone and axis sensitivity are copied unchanged.
		keyConfig.padAxisDeadZone = padPreset.padAxisDeadZone;
		keyConfig.padAxisSensitivity = padPreset.padAxisSensitivity;

		// Axes are assigned in this order, and each SetTargetAxis call sees the results of the
		// previous ones. Menu axes come before Missile and Gun, and SetTargetAxis clears a menu
		// axis equal to the new Missile or Gun axis. MenuSelect and MenuCancel come last and are
		// refused when they equal the Gun or Missile axis. A preset that gives a menu entry the
		// same axis as a fire action therefore ends with that menu entry cleared or left at its
		// old value.
		SetTargetAxis(configNum , "PitchUp"        , AxisStringToAxisCode(padPreset.axis.pitchUp));
		SetTargetAxis(configNum , "PitchDown"      , AxisStringToAxisCode(padPreset.axis.pitchDown));
		SetTargetAxis(configNum , "RollLeft"       , AxisStringToAxisCode(padPreset.axis.rollLeft));
		SetTargetAxis(configNum , "RollRight"      , AxisStringToAxisCode(padPreset.axis.rollRight));
		SetTargetAxis(configNum , "ThrottleUp"     , AxisStringToAxisCode(padPreset.axis.throttleUp));
		SetTargetAxis(configNum , "ThrottleDown"   , AxisStringToAxisCode(padPreset.axis.throttleDown));
		SetTargetAxis(configNum , "YawLeft"        , AxisStringToAxisCode(padPreset.axis.yawLeft));
		SetTargetAxis(configNum , "YawRight"       , AxisStringToAxisCode(padPreset.axis.yawRight));
		SetTargetAxis(configNum , "CameraUp"       , AxisStringToAxisCode(padPreset.axis.cameraUp));
		SetTargetAxis(configNum , "CameraDown"     , AxisStringToAxisCode(padPreset.axis.cameraDown));
		SetTargetAxis(configNum , "CameraLeft"     , AxisStringToAxisCode(padPreset.axis.cameraLeft));
		SetTargetAxis(configNum , "CameraRight"    , AxisStringToAxisCode(padPreset.axis.cameraRight));
		SetTargetAxis(configNum , "MenuUp"         , AxisStringToAxisCode(padPreset.axis.menuUp));
		SetTargetAxis(configNum , "MenuDown"       , AxisStringToAxisCode(padPreset.axis.menuDown));
		SetTargetAxis(configNum , "MenuLeft"       , AxisStringToAxisCode(padPreset.axis.menuLeft));
		SetTargetAxis(configNum , "MenuRight"      , AxisStringToAxisCode(padPreset.axis.menuRight));
		SetTargetAxis(configNum , "MenuSubUp"      , AxisStringToAxisCode(padPreset.axis.menuSubUp));
		SetTargetAxis(configNum , "MenuSubDown"    , AxisStringToAxisCode(padPreset.axis.menuSubDown));
		SetTargetAxis(configNum , "MenuSubLeft"    , AxisStringToAxisCode(padPreset.axis.menuSubLeft));
		SetTargetAxis(configNum , "MenuSubRight"   , AxisStringToAxisCode(padPreset.axis.menuSubRight));
		SetTargetAxis(configNum , "Missile"        , AxisStringToAxisCode(padPreset.axis.missile));
		SetTargetAxis(configNum , "Gun"            , AxisStringToAxisCode(padPreset.axis.gun));
		SetTargetAxis(configNum , "Target"         , AxisStringToAxisCode(padPreset.axis.target));
		SetTargetAxis(configNum , "TargetReverse"  , AxisStringToAxisCode(padPreset.axis.targetReverse));
		SetTargetAxis(configNum , "Weapon"         , AxisStringToAxisCode(padPreset.axis.weapon));
		SetTargetAxis(configNum , "Radar"          , AxisStringToAxisCode(padPreset.axis.radar));
		SetTargetAxis(configNum , "Pause"          , AxisStringToAxisCode(padPreset.axis.pause));
		SetTargetAxis(configNum , "Flare"          , AxisStringToAxisCode(padPreset.axis.flare));
		SetTargetAxis(configNum , "Limiter"        , AxisStringToAxisCode(padPreset.axis.limiter));
		SetTargetAxis(configNum , "ViewMode"       , AxisStringToAxisCode(padPreset.axis.viewMode));
		SetTargetAxis(configNum , "HudMode"        , AxisStringToAxisCode(padPreset.axis.hudMode));
		SetTargetAxis(configNum , "MenuSelect"     , AxisStringToAxisCode(padPreset.axis.menuSelect));
		SetTargetAxis(configNum , "MenuCancel"     , AxisStringToAxisCode(padPreset.axis.menuCancel));

		// Button sensitivity is copied unchanged.
		keyConfig.padButtonSensitivity = padPreset.padButtonSensitivity;

		// Button names go through KeyStringToJoystickKeyCode, which knows only joystick button
		// names; any other text, including keyboard names, becomes None and unbinds that button.
		// Missile and Gun come first, so SetTargetButton refuses the menu buttons assigned later
		// whenever they repeat either of those two buttons.
		SetTargetButton(configNum , "Missile"       , KeyStringToJoystickKeyCode(padPreset.button.missile));
		SetTargetButton(configNum , "Gun"           , KeyStringToJoystickKeyCode(padPreset.button.gun));
		SetTargetButton(configNum , "Target"        , KeyStringToJoystickKeyCode(padPreset.button.target));
		SetTargetButton(configNum , "TargetReverse" , KeyStringToJoystickKeyCode(padPreset.button.targetReverse));
		SetTargetButton(configNum , "Weapon"        , KeyStringToJoystickKeyCode(padPreset.button.weapon));
		SetTargetButton(configNum , "Radar"         , KeyStringToJoystickKeyCode(padPreset.button.radar));
		SetTargetButton(configNum , "Pause"         , KeyStringToJoystickKeyCode(padPreset.button.pause));
		SetTargetButton(configNum , "Flare"         , KeyStringToJoystickKeyCode(padPreset.button.flare));
		SetTargetButton(configNum , "Limiter"       , KeyStringToJoystickKeyCode(padPreset.button.limiter));
		SetTargetButton(configNum , "PitchUp"       , KeyStringToJoystickKeyCode(padPreset.button.pitchUp));
		SetTargetButton(configNum , "PitchDown"     , KeyStringToJoystickKeyCode(padPreset.button.pitchDown));
		SetTargetButton(configNum , "RollLeft"      , KeyStringToJoystickKeyCode(padPreset.button.rollLeft));
		SetTargetButton(configNum , "RollRight"     , KeyStringToJoystickKeyCode(padPreset.button.rollRight));
		SetTargetButton(configNum , "ThrottleUp"    , KeyStringToJoystickKeyCode(padPreset.button.throttleUp));
		SetTargetButton(configNum , "ThrottleDown"  , KeyStringToJoystickKeyCode(padPreset.button.throttleDown));
		SetTargetButton(configNum , "YawLeft"       , KeyStringToJoystickKeyCode(padPreset.button.yawLeft));
		SetTargetButton(configNum , "YawRight"      , KeyStringToJoystickKeyCode(padPreset.button.yawRight));
		SetTargetButton(configNum , "ViewMode"      , KeyStringToJoystickKeyCode(padPreset.button.viewMode));
		SetTargetButton(configNum , "HudMode"       , KeyStringToJoystickKeyCode(padPreset.button.hudMode));
		SetTargetButton(configNum , "MenuUp"        , KeyStringToJoystickKeyCode(padPreset.button.menuUp));
		SetTargetButton(configNum , "MenuDown"      , KeyStringToJoystickKeyCode(padPreset.button.menuDown));
		SetTargetButton(configNum , "MenuLeft"      , KeyStringToJoystickKeyCode(padPreset.button.menuLeft));
		SetTargetButton(configNum , "MenuRight"     , KeyStringToJoystickKeyCode(padPreset.button.menuRight));
		SetTargetButton(configNum , "MenuSelect"    , KeyStringToJoystickKeyCode(padPreset.button.menuSelect));
		SetTargetButton(configNum , "MenuCancel"    , KeyStringToJoystickKeyCode(padPreset.button.menuCancel));

		// The bindings above still carry the preset's zero-based pad numbers. padNumberDict, the
		// preset-to-account map built earlier, is passed to Controller.SwapPadId with the slot
		// only after every binding is set.
		Controller.SwapPadId(configNum , padNumberDict);
		// Rebuilt from the account's pad list, which the name-matching path may have just
		// extended.
		Controller.CreatePadNameDict(Common.MyAccount.padList);
	}
	
	/// <summary>
	/// Linear search by id; List.Find returns null when no pad in the current account's list has
	/// this id. MyAccount and its padList must be set.
	/// </summary>
	public static SaveData.PadList GetPadListObjectFromPadId(int padId)
	{
		return (Common.MyAccount.padList.Find(obj => obj.id==padId));
	}
	
	/// <summary>
	/// Returns the stored pad name, or null when the id is unknown.
	/// </summary>
	public static string GetPadNameFromPadId(int padId)
	{
		SaveData.PadList padList = GetPadListObjectFromPadId(padId);
		if (padList != null)
		{
			return padList.name;
		}
		return null;
	}

	/// <summary>
	/// Turns a KeyCode into the name stored in preset files. Both sides of each modifier collapse
	/// to one generic name, e.g. LeftAlt and RightAlt both give "Alt". Buttons 1 to 20 of joysticks
	/// 1 to 11 have explicit cases. Every other code, including None and each joystick's Button0,
	/// falls back to the enum's ToString() name.
	/// </summary>
	public static string KeyCodeToKeyString(KeyCode keyCode)
	{
		// KeyStringToKeyboardKeyCode maps these generic names back to the left-hand key, so the
		// right-hand side is lost on a round trip.
		if (keyCode == KeyCode.LeftCommand || keyCode == KeyCode.RightCommand) { return "Command"; }
		if (keyCode == KeyCode.LeftControl || keyCode == KeyCode.RightControl) { return "Control"; }
		if (keyCode == KeyCode.LeftShift || keyCode == KeyCode.RightShift) { return "Shift"; }
		if (keyCode == KeyCode.LeftAlt || keyCode == KeyCode.RightAlt) { return "Alt"; }
		if (keyCode == KeyCode.LeftWindows || keyCode == KeyCode.RightWindows) { return "Windows"; }
		if (keyCode == KeyCode.LeftApple || keyCode == KeyCode.RightApple) { return "Apple"; }
		// These literals must stay identical to the names KeyStringToJoystickKeyCode parses, or a
		// saved pad button loads back as None.
		if (keyCode == KeyCode.Joystick1Button1) { return "Joystick1Button1"; }
		if (keyCode == KeyCode.Joystick1Button2) { return "Joystick1Button2"; }
		if (keyCode == KeyCode.Joystick1Button3) { return "Joystick1Button3"; }
		if (keyCode == KeyCode.Joystick1Button4) { return "Joystick1Button4"; }
		if (keyCode == KeyCode.Joystick1Button5) { return "Joystick1Button5"; }
		if (keyCode == KeyCode.Joystick1Button6) { return "Joystick1Button6"; }
		if (keyCode == KeyCode.Joystick1Button7) { return "Joystick1Button7"; }
		if (keyCode == KeyCode.Joystick1Button8) { return "Joystick1Button8"; }
		if (keyCode == KeyCode.Joystick1Button9) { return "Joystick1Button9"; }
		if (keyCode == KeyCode.Joystick1Button10) { return "Joystick1Button10"; }
		if (keyCode == KeyCode.Joystick1Button11) { return "Joystick1Button11"; }
		if (keyCode == KeyCode.Joystick1Button12) { return "Joystick1Button12"; }
		if (keyCode == KeyCode.Joystick1Button13) { return "Joystick1Button13"; }
		if (keyCode == KeyCode.Joystick1Button14) { return "Joystick1Button14"; }
		if (keyCode == KeyCode.Joystick1Button15) { return "Joystick1Button15"; }
		if (keyCode == KeyCode.Joystick1Button16) { return "Joystick1Button16"; }
		if (keyCode == KeyCode.Joystick1Button17) { return "Joystick1Button17"; }
		if (keyCode == KeyCode.Joystick1Button18) { return "Joystick1Button18"; }
		if (keyCode == KeyCode.Joystick1Button19) { return "Joystick1Button19"; }
		if (keyCode == KeyCode.Joystick1Button20) { return "Joystick1Button20"; }
		if (keyCode == KeyCode.Joystick2Button1) { return "Joystick2Button1"; }
		if (keyCode == KeyCode.Joystick2Button2) { return "Joystick2Button2"; }
		if (keyCode == KeyCode.Joystick2Button3) { return "Joystick2Button3"; }
		if (keyCode == KeyCode.Joystick2Button4) { return "Joystick2Button4"; }
		if (keyCode == KeyCode.Joystick2Button5) { return "Joystick2Button5"; }
		if (keyCode == KeyCode.Joystick2Button6) { return "Joystick2Button6"; }
		if (keyCode == KeyCode.Joystick2Button7) { return "Joystick2Button7"; }
		if (keyCode == KeyCode.Joystick2Button8) { return "Joystick2Button8"; }
		if (keyCode == KeyCode.Joystick2Button9) { return "Joystick2Button9"; }
		if (keyCode == KeyCode.Joystick2Button10) { return "Joystick2Button10"; }
		if (keyCode == KeyCode.Joystick2Button11) { return "Joystick2Button11"; }
		if (keyCode == KeyCode.Joystick2Button12) { return "Joystick2Button12"; }
		if (keyCode == KeyCode.Joystick2Button13) { return "Joystick2Button13"; }
		if (keyCode == KeyCode.Joystick2Button14) { return "Joystick2Button14"; }
		if (keyCode == KeyCode.Joystick2Button15) { return "Joystick2Button15"; }
		if (keyCode == KeyCode.Joystick2Button16) { return "Joystick2Button16"; }
		if (keyCode == KeyCode.Joystick2Button17) { return "Joystick2Button17"; }
		if (keyCode == KeyCode.Joystick2Button18) { return "Joystick2Button18"; }
		if (keyCode == KeyCode.Joystick2Button19) { return "Joystick2Button19"; }
		if (keyCode == KeyCode.Joystick2Button20) { return "Joystick2Button20"; }
		if (keyCode == KeyCode.Joystick3Button1) { return "Joystick3Button1"; }
		if (keyCode == KeyCode.Joystick3Button2) { return "Joystick3Button2"; }
		if (keyCode == KeyCode.Joystick3Button3) { return "Joystick3Button3"; }
		if (keyCode == KeyCode.Joystick3Button4) { return "Joystick3Button4"; }
		if (keyCode == KeyCode.Joystick3Button5) { return "Joystick3Button5"; }
		if (keyCode == KeyCode.Joystick3Button6) { return "Joystick3Button6"; }
		if (keyCode == KeyCode.Joystick3Button7) { return "Joystick3Button7"; }
		if (keyCode == KeyCode.Joystick3Button8) { return "Joystick3Button8"; }
		if (keyCode == KeyCode.Joystick3Button9) { return "Joystick3Button9"; }
		if (keyCode == KeyCode.Joystick3Button10) { return "Joystick3Button10"; }
		if (keyCode == KeyCode.Joystick3Button11) { return "Joystick3Button11"; }
		if (keyCode == KeyCode.Joystick3Button12) { return "Joystick3Button12"; }
		if (keyCode == KeyCode.Joystick3Button13) { return "Joystick3Button13"; }
		if (keyCode == KeyCode.Joystick3Button14) { return "Joystick3Button14"; }
		if (keyCode == KeyCode.Joystick3Button15) { return "Joystick3Button15"; }
		if (keyCode == KeyCode.Joystick3Button16) { return "Joystick3Button16"; }
		if (keyCode == KeyCode.Joystick3Button17) { return "Joystick3Button17"; }
		if (keyCode == KeyCode.Joystick3Button18) { return "Joystick3Button18"; }
		if (keyCode == KeyCode.Joystick3Button19) { return "Joystick3Button19"; }
		if (keyCode == KeyCode.Joystick3Button20) { return "Joystick3Button20"; }
		if (keyCode == KeyCode.Joystick4Button1) { return "Joystick4Button1"; }
		if (keyCode == KeyCode.Joystick4Button2) { return "Joystick4Button2"; }
		if (keyCode == KeyCode.Joystick4Button3) { return "Joystick4Button3"; }
		if (keyCode == KeyCode.Joystick4Button4) { return "Joystick4Button4"; }
		if (keyCode == KeyCode.Joystick4Button5) { return "Joystick4Button5"; }
		if (keyCode == KeyCode.Joystick4Button6) { return "Joystick4Button6"; }
		if (keyCode == KeyCode.Joystick4Button7) { return "Joystick4Button7"; }
		if (keyCode == KeyCode.Joystick4Button8) { return "Joystick4Button8"; }
		if (keyCode == KeyCode.Joystick4Button9) { return "Joystick4Button9"; }
		if (keyCode == KeyCode.Joystick4Button10) { return "Joystick4Button10"; }
		if (keyCode == KeyCode.Joystick4Button11) { return "Joystick4Button11"; }
		if (keyCode == KeyCode.Joystick4Button12) { return "Joystick4Button12"; }
		if (keyCode == KeyCode.Joystick4Button13) { return "Joystick4Button13"; }
		if (keyCode == KeyCode.Joystick4Button14) { return "Joystick4Button14"; }
		if (keyCode == KeyCode.Joystick4Button15) { return "Joystick4Button15"; }
		if (keyCode == KeyCode.Joystick4Button16) { return "Joystick4Button16"; }
		if (keyCode == KeyCode.Joystick4Button17) { return "Joystick4Button17"; }
		if (keyCode == KeyCode.Joystick4Button18) { return "Joystick4Button18"; }
		if (keyCode == KeyCode.Joystick4Button19) { return "Joystick4Button19"; }
		if (keyCode == KeyCode.Joystick4Button20) { return "Joystick4Button20"; }
		if (keyCode == KeyCode.Joystick5Button1) { return "Joystick5Button1"; }
		if (keyCode == KeyCode.Joystick5Button2) { return "Joystick5Button2"; }
		if (keyCode == KeyCode.Joystick5Button3) { return "Joystick5Button3"; }
		if (keyCode == KeyCode.Joystick5Button4) { return "Joystick5Button4"; }
		if (keyCode == KeyCode.Joystick5Button5) { return "Joystick5Button5"; }
		if (keyCode == KeyCode.Joystick5Button6) { return "Joystick5Button6"; }
		if (keyCode == KeyCode.Joystick5Button7) { return "Joystick5Button7"; }
		if (keyCode == KeyCode.Joystick5Button8) { return "Joystick5Button8"; }
		if (keyCode == KeyCode.Joystick5Button9) { return "Joystick5Button9"; }
		if (keyCode == KeyCode.Joystick5Button10) { return "Joystick5Button10"; }
		if (keyCode == KeyCode.Joystick5Button11) { return "Joystick5Button11"; }
		if (keyCode == KeyCode.Joystick5Button12) { return "Joystick5Button12"; }
		if (keyCode == KeyCode.Joystick5Button13) { return "Joystick5Button13"; }
		if (keyCode == KeyCode.Joystick5Button14) { return "Joystick5Button14"; }
		if (keyCode == KeyCode.Joystick5Button15) { return "Joystick5Button15"; }
		if (keyCode == KeyCode.Joystick5Button16) { return "Joystick5Button16"; }
		if (keyCode == KeyCode.Joystick5Button17) { return "Joystick5Button17"; }
		if (keyCode == KeyCode.Joystick5Button18) { return "Joystick5Button18"; }
		if (keyCode == KeyCode.Joystick5Button19) { return "Joystick5Button19"; }
		if (keyCode == KeyCode.Joystick5Button20) { return "Joystick5Button20"; }
		if (keyCode == KeyCode.Joystick6Button1) { return "Joystick6Button1"; }
		if (keyCode == KeyCode.Joystick6Button2) { return "Joystick6Button2"; }
		if (keyCode == KeyCode.Joystick6Button3) { return "Joystick6Button3"; }
		if (keyCode == KeyCode.Joystick6Button4) { return "Joystick6Button4"; }
		if (keyCode == KeyCode.Joystick6Button5) { return "Joystick6Button5"; }
		if (keyCode == KeyCode.Joystick6Button6) { return "Joystick6Button6"; }
		if (keyCode == KeyCode.Joystick6Button7) { return "Joystick6Button7"; }
		if (keyCode == KeyCode.Joystick6Button8) { return "Joystick6Button8"; }
		if (keyCode == KeyCode.Joystick6Button9) { return "Joystick6Button9"; }
		if (keyCode == KeyCode.Joystick6Button10) { return "Joystick6Button10"; }
		if (keyCode == KeyCode.Joystick6Button11) { return "Joystick6Button11"; }
		if (keyCode == KeyCode.Joystick6Button12) { return "Joystick6Button12"; }
		if (keyCode == KeyCode.Joystick6Button13) { return "Joystick6Button13"; }
		if (keyCode == KeyCode.Joystick6Button14) { return "Joystick6Button14"; }
		if (keyCode == KeyCode.Joystick6Button15) { return "Joystick6Button15"; }
		if (keyCode == KeyCode.Joystick6Button16) { return "Joystick6Button16"; }
		if (keyCode == KeyCode.Joystick6Button17) { return "Joystick6Button17"; }
		if (keyCode == KeyCode.Joystick6Button18) { return "Joystick6Button18"; }
		if (keyCode == KeyCode.Joystick6Button19) { return "Joystick6Button19"; }
		if (keyCode == KeyCode.Joystick6Button20) { return "Joystick6Button20"; }
		if (keyCode == KeyCode.Joystick7Button1) { return "Joystick7Button1"; }
		if (keyCode == KeyCode.Joystick7Button2) { return "Joystick7Button2"; }
		if (keyCode == KeyCode.Joystick7Button3) { return "Joystick7Button3"; }
		if (keyCode == KeyCode.Joystick7Button4) { return "Joystick7Button4"; }
		if (keyCode == KeyCode.Joystick7Button5) { return "Joystick7Button5"; }
		if (keyCode == KeyCode.Joystick7Button6) { return "Joystick7Button6"; }
		if (keyCode == KeyCode.Joystick7Button7) { return "Joystick7Button7"; }
		if (keyCode == KeyCode.Joystick7Button8) { return "Joystick7Button8"; }
		if (keyCode == KeyCode.Joystick7Button9) { return "Joystick7Button9"; }
		if (keyCode == KeyCode.Joystick7Button10) { return "Joystick7Button10"; }
		if (keyCode == KeyCode.Joystick7Button11) { return "Joystick7Button11"; }
		if (keyCode == KeyCode.Joystick7Button12) { return "Joystick7Button12"; }
		if (keyCode == KeyCode.Joystick7Button13) { return "Joystick7Button13"; }
		if (keyCode == KeyCode.Joystick7Button14) { return "Joystick7Button14"; }
		if (keyCode == KeyCode.Joystick7Button15) { return "Joystick7Button15"; }
		if (keyCode == KeyCode.Joystick7Button16) { return "Joystick7Button16"; }
		if (keyCode == KeyCode.Joystick7Button17) { return "Joystick7Button17"; }
		if (keyCode == KeyCode.Joystick7Button18) { return "Joystick7Button18"; }
		if (keyCode == KeyCode.Joystick7Button19) { return "Joystick7Button19"; }
		if (keyCode == KeyCode.Joystick7Button20) { return "Joystick7Button20"; }
		if (keyCode == KeyCode.Joystick8Button1) { return "Joystick8Button1"; }
		if (keyCode == KeyCode.Joystick8Button2) { return "Joystick8Button2"; }
		if (keyCode == KeyCode.Joystick8Button3) { return "Joystick8Button3"; }
		if (keyCode == KeyCode.Joystick8Button4) { return "Joystick8Button4"; }
		if (keyCode == KeyCode.Joystick8Button5) { return "Joystick8Button5"; }
		if (keyCode == KeyCode.Joystick8Button6) { return "Joystick8Button6"; }
		if (keyCode == KeyCode.Joystick8Button7) { return "Joystick8Button7"; }
		if (keyCode == KeyCode.Joystick8Button8) { return "Joystick8Button8"; }
		if (keyCode == KeyCode.Joystick8Button9) { return "Joystick8Button9"; }
		if (keyCode == KeyCode.Joystick8Button10) { return "Joystick8Button10"; }
		if (keyCode == KeyCode.Joystick8Button11) { return "Joystick8Button11"; }
		if (keyCode == KeyCode.Joystick8Button12) { return "Joystick8Button12"; }
		if (keyCode == KeyCode.Joystick8Button13) { return "Joystick8Button13"; }
		if (keyCode == KeyCode.Joystick8Button14) { return "Joystick8Button14"; }
		if (keyCode == KeyCode.Joystick8Button15) { return "Joystick8Button15"; }
		if (keyCode == KeyCode.Joystick8Button16) { return "Joystick8Button16"; }
		if (keyCode == KeyCode.Joystick8Button17) { return "Joystick8Button17"; }
		if (keyCode == KeyCode.Joystick8Button18) { return "Joystick8Button18"; }
		if (keyCode == KeyCode.Joystick8Button19) { return "Joystick8Button19"; }
		if (keyCode == KeyCode.Joystick8Button20) { return "Joystick8Button20"; }
		if (keyCode == KeyCode.Joystick9Button1) { return "Joystick9Button1"; }
		if (keyCode == KeyCode.Joystick9Button2) { return "Joystick9Button2"; }
		if (keyCode == KeyCode.Joystick9Button3) { return "Joystick9Button3"; }
		if (keyCode == KeyCode.Joystick9Button4) { return "Joystick9Button4"; }
		if (keyCode == KeyCode.Joystick9Button5) { return "Joystick9Button5"; }
		if (keyCode == KeyCode.Joystick9Button6) { return "Joystick9Button6"; }
		if (keyCode == KeyCode.Joystick9Button7) { return "Joystick9Button7"; }
		if (keyCode == KeyCode.Joystick9Button8) { return "Joystick9Button8"; }
		if (keyCode == KeyCode.Joystick9Button9) { return "Joystick9Button9"; }
		if (keyCode == KeyCode.Joystick9Button10) { return "Joystick9Button10"; }
		if (keyCode == KeyCode.Joystick9Button11) { return "Joystick9Button11"; }
		if (keyCode == KeyCode.Joystick9Button12) { return "Joystick9Button12"; }
		if (keyCode == KeyCode.Joystick9Button13) { return "Joystick9Button13"; }
		if (keyCode == KeyCode.Joystick9Button14) { return "Joystick9Button14"; }
		if (keyCode == KeyCode.Joystick9Button15) { return "Joystick9Button15"; }
		if (keyCode == KeyCode.Joystick9Button16) { return "Joystick9Button16"; }
		if (keyCode == KeyCode.Joystick9Button17) { return "Joystick9Button17"; }
		if (keyCode == KeyCode.Joystick9Button18) { return "Joystick9Button18"; }
		if (keyCode == KeyCode.Joystick9Button19) { return "Joystick9Button19"; }
		if (keyCode == KeyCode.Joystick9Button20) { return "Joystick9Button20"; }
		if (keyCode == KeyCode.Joystick10Button1) { return "Joystick10Button1"; }
		if (keyCode == KeyCode.Joystick10Button2) { return "Joystick10Button2"; }
		if (keyCode == KeyCode.Joystick10Button3) { return "Joystick10Button3"; }
		if (keyCode == KeyCode.Joystick10Button4) { return "Joystick10Button4"; }
		if (keyCode == KeyCode.Joystick10Button5) { return "Joystick10Button5"; }
		if (keyCode == KeyCode.Joystick10Button6) { return "Joystick10Button6"; }
		if (keyCode == KeyCode.Joystick10Button7) { return "Joystick10Button7"; }
		if (keyCode == KeyCode.Joystick10Button8) { return "Joystick10Button8"; }
		if (keyCode == KeyCode.Joystick10Button9) { return "Joystick10Button9"; }
		if (keyCode == KeyCode.Joystick10Button10) { return "Joystick10Button10"; }
		if (keyCode == KeyCode.Joystick10Button11) { return "Joystick10Button11"; }
		if (keyCode == KeyCode.Joystick10Button12) { return "Joystick10Button12"; }
		if (keyCode == KeyCode.Joystick10Button13) { return "Joystick10Button13"; }
		if (keyCode == KeyCode.Joystick10Button14) { return "Joystick10Button14"; }
		if (keyCode == KeyCode.Joystick10Button15) { return "Joystick10Button15"; }
		if (keyCode == KeyCode.Joystick10Button16) { return "Joystick10Button16"; }
		if (keyCode == KeyCode.Joystick10Button17) { return "Joystick10Button17"; }
		if (keyCode == KeyCode.Joystick10Button18) { return "Joystick10Button18"; }
		if (keyCode == KeyCode.Joystick10Button19) { return "Joystick10Button19"; }
		if (keyCode == KeyCode.Joystick10Button20) { return "Joystick10Button20"; }
		if (keyCode == KeyCode.Joystick11Button1) { return "Joystick11Button1"; }
		if (keyCode == KeyCode.Joystick11Button2) { return "Joystick11Button2"; }
		if (keyCode == KeyCode.Joystick11Button3) { return "Joystick11Button3"; }
		if (keyCode == KeyCode.Joystick11Button4) { return "Joystick11Button4"; }
		if (keyCode == KeyCode.Joystick11Button5) { return "Joystick11Button5"; }
		if (keyCode == KeyCode.Joystick11Button6) { return "Joystick11Button6"; }
		if (keyCode == KeyCode.Joystick11Button7) { return "Joystick11Button7"; }
		if (keyCode == KeyCode.Joystick11Button8) { return "Joystick11Button8"; }
		if (keyCode == KeyCode.Joystick11Button9) { return "Joystick11Button9"; }
		if (keyCode == KeyCode.Joystick11Button10) { return "Joystick11Button10"; }
		if (keyCode == KeyCode.Joystick11Button11) { return "Joystick11Button11"; }
		if (keyCode == KeyCode.Joystick11Button12) { return "Joystick11Button12"; }
		if (keyCode == KeyCode.Joystick11Button13) { return "Joystick11Button13"; }
		if (keyCode == KeyCode.Joystick11Button14) { return "Joystick11Button14"; }
		if (keyCode == KeyCode.Joystick11Button15) { return "Joystick11Button15"; }
		if (keyCode == KeyCode.Joystick11Button16) { return "Joystick11Button16"; }
		if (keyCode == KeyCode.Joystick11Button17) { return "Joystick11Button17"; }
		if (keyCode == KeyCode.Joystick11Button18) { return "Joystick11Button18"; }
		if (keyCode == KeyCode.Joystick11Button19) { return "Joystick11Button19"; }
		if (keyCode == KeyCode.Joystick11Button20) { return "Joystick11Button20"; }
		
		// Fallback: the enum member name, e.g. KeyCode.F5 gives "F5" and KeyCode.None gives
		// "None". Both parsers turn "None" and any other unknown text back into KeyCode.None.
		return keyCode.ToString();
	}
	
	/// <summary>
	/// Formats an axis binding as "Joystick", the one-based pad number, "Axis", the axis number and
	/// a sign character; any negative padId gives "None". Example: padId 0, axis 3, sign -1 gives
	/// "Joystick1Axis3-".
	/// </summary>
	private static string AxisCodeToAxisString(AxisCode axisCode)
	{
		// A sign of 0 adds no suffix, e.g. "Joystick1Axis3". AxisStringToAxisCode requires the
		// sign, so such text does not parse back to this axis.
		string strSign = string.Empty;
		if (axisCode.sign > 0) { strSign = "+";}
		if (axisCode.sign < 0) { strSign = "-";}
		
		// Checked after the sign is worked out; the cleared state that SetTargetAxis sets (padId
		// -1) is written as "None".
		if ( axisCode.padId < 0 ) { return "None"; }
		
		return "Joystick" + (axisCode.padId+1) + "Axis" + axisCode.axis.ToString() + strSign;
	}
	
	/// <summary>
	/// Parses the text that AxisCodeToAxisString writes. Text that does not match, such as "None",
	/// returns a freshly constructed AxisCode with no fields set here.
	/// </summary>
	private static AxisCode AxisStringToAxisCode(string axisString)
	{
		AxisCode axisCode = new AxisCode();
		
		// The pattern is anchored only at the start. It needs a pad number, an axis number and a +
		// or - sign, and matching ignores anything after the sign.
		System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(@"^Joystick(?<padId>[0-9]+)Axis(?<axis>[0-9]+)(?<sign>[\+\-])");
		
		if (re.IsMatch(axisString))
		{
			// Replace with a group reference rewrites the matched text to just that group, which
			// yields the captured number. Example: "Joystick2Axis5+" gives padId 1 after the -1,
			// axis 5 and sign 1. Any text after the sign lies outside the match and stays in the
			// replaced string, so such input makes int.Parse throw FormatException.
			axisCode.padId = int.Parse(re.Replace(axisString,"${padId}"))-1;
			axisCode.axis  = int.Parse(re.Replace(axisString,"${axis}"));
			// The sign group holds exactly "+" or "-", so on a match one of these two assignments
			// always applies.
			if (re.Replace(axisString,"${sign}")=="+") { axisCode.sign = 1;}
			if (re.Replace(axisString,"${sign}")=="-") { axisCode.sign = -1;}
		}

		return axisCode;
	}
	
	
	
	
	/// <summary>
	/// Forwards currentFilePath to Load(string).
	/// </summary>
	public static void Load()
	{
		Load (currentFilePath);
	}
	
	/// <summary>
	/// Makes the save data current. If path exists, the whole SaveData graph is replaced by the
	/// file's contents and MyAccount is taken from slot usingAccountID. Otherwise defaults are
	/// built and written, and MyAccount is set from them with an empty pad list. Both paths end
	/// with Controller.SwapPadId(), so MyAccount is set on return either way.
	/// </summary>
	public static void Load( string path )
	{
		if (File.Exists(path)) // if SaveData file exists
		{
		print( "Load" );
			FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read); // File open
			BinaryFormatter bf = new BinaryFormatter();
			
			// Deserialize builds a new object graph, so references to the old SaveDataObj or
			// MyAccount taken before this call no longer point at current data. A file holding
			// another type makes the cast throw InvalidCastException.
			Common.SaveDataObj = (SaveData)bf.Deserialize(file); // read file
			file.Close();
			
			// usingAccountID comes from the file and must index the stored account array.
			Common.MyAccount = Common.SaveDataObj.account[ Common.SaveDataObj.usingAccountID ];		
			
		}
		else
		{
			// No file: CreateSaveFile(currentFilePath) builds the defaults and also writes them to
			// disk. It relies on Common.SaveDataObj already existing, because it only replaces
			// that object's account array.
			print( "Can't Load, Make Save.dat" );
			CreateSaveFile( currentFilePath );
			
			// CreateSaveFile leaves MyAccount null on return, so it is reassigned here from the
			// freshly built slot usingAccountID.
			Common.MyAccount = Common.SaveDataObj.account[ Common.SaveDataObj.usingAccountID ];			
			Common.MyAccount.padList = new List<SaveData.PadList>();
			Common.MyAccount.padList.Clear();
		}
	    // Called without arguments on both paths, and only after MyAccount has been set.
	    Controller.SwapPadId();
		
	}
	
	/// <summary>
	/// Forwards currentFilePath to CreateSaveFile(string).
	/// </summary>
	public static void CreateSaveFile()
	{
		CreateSaveFile( currentFilePath );
	}
	
	/// <summary>
	/// Replaces every account in the existing Common.SaveDataObj with defaults and writes the
	/// result to path. Sizes come from Common constants: AccountMaxNumber accounts, each with
	/// KeyConfigMaxNumber key-config slots, CampaignListTotalNumber campaign entries and
	/// MissionTotalNumber mission records holding one value per difficulty. usingAccountID is not
	/// touched. When any key-config slot exists, Common.MyAccount is null on return.
	/// </summary>
	public static void CreateSaveFile( string path )
	{
//		Initialize Account Data
		
		Common.SaveDataObj.account = new SaveData.Account[Common.AccountMaxNumber];
		
		for (int i=0 ; i<Common.SaveDataObj.account.Length ; i++)
		{
			Common.SaveDataObj.account[i] = new SaveData.Account();
			
			// Every slot gets its three sub-objects before the Controller default calls below fill
			// it.
			Common.SaveDataObj.account[i].keyConfig = new SaveData.KeyConfig[ Common.KeyConfigMaxNumber ];
			
			for (int j=0 ; j<Common.SaveDataObj.account[i].keyConfig.Length ; j++)
			{
				Common.SaveDataObj.account[i].keyConfig[j] = new SaveData.KeyConfig();
				Common.SaveDataObj.account[i].keyConfig[j].axis = new SaveData.PadAxisConfig();
				Common.SaveDataObj.account[i].keyConfig[j].button = new SaveData.PadButtonConfig();
				Common.SaveDataObj.account[i].keyConfig[j].keyboard = new SaveData.KeyboardConfig();
				
				// The two Controller calls receive only the slot index j. Around them, MyAccount
				// points at the account being built, which gets a new empty pad list, and
				// MyAccount is set back to null afterwards.
				Common.MyAccount = Common.SaveDataObj.account[i];
				Common.MyAccount.padList = new List<SaveData.PadList>();
				
				Controller.ResetJoyPadXBOX360(j);
				Controller.SetDefaultKey(j);
				
				// This is why MyAccount is null after CreateSaveFile; Load reassigns it right
				// after the call.
				Common.MyAccount = null;
			}
			
			// One CampaignList per entry, each with an empty campaignLastTime string.
			Common.SaveDataObj.account[i].campaignList = new SaveData.Account.CampaignList[Common.CampaignListTotalNumber];

			for (int j=0 ; j<Common.CampaignListTotalNumber ; j++)
			{
				Common.SaveDataObj.account[i].campaignList[j] = new SaveData.Account.CampaignList();
				for (int k=0 ; k<Common.CampaignListTotalNumber ; k++)
				{
					Common.SaveDataObj.account[i].campaignList[j].campaignLastTime = string.Empty;
				}
			}

			// Five parallel arrays per mission, each indexed by difficulty, e.g. clearTime[k] and
			// score[k] describe the same difficulty k.
			Common.SaveDataObj.account[i].clearData = new SaveData.Account.MissionClearData[Common.MissionTotalNumber];
			
			for (int j=0 ; j<Common.MissionTotalNumber ; j++)
			{
				Common.SaveDataObj.account[i].clearData[j] = new SaveData.Account.MissionClearData();
				
				Common.SaveDataObj.account[i].clearData[j].clearTime = new float[Common.DifficultyMaxNumber];
				Common.SaveDataObj.account[i].clearData[j].score = new int[Common.DifficultyMaxNumber];
				Common.SaveDataObj.account[i].clearData[j].rank = new int[Common.DifficultyMaxNumber];
				Common.SaveDataObj.account[i].clearData[j].allDestroyed = new bool[Common.DifficultyMaxNumber];
				Common.SaveDataObj.account[i].clearData[j].clearStatus = new bool[Common.DifficultyMaxNumber];

				// clearStatus is set to false for every difficulty; the other arrays keep their
				// default zero or false values.
				for (int k=0 ; k<Common.DifficultyMaxNumber ; k++)
				{
					Common.SaveDataObj.account[i].clearData[j].clearStatus[k] = false;
				}
			}
			
			// Twelve weapon slots, of which only slots 0 and 1 get default names below; the rest
			// stay null. The unlock name arrays also start with all entries null, and every medal
			// flag starts false.
			Common.SaveDataObj.account[i].usingWeaponName = new string[12];
			Common.SaveDataObj.account[i].unlockUnitName = new string[Common.PlayerUnitTotalNumber];
			Common.SaveDataObj.account[i].unlockWeaponName = new string[Common.PlayerWeaponTotalNumber];
			Common.SaveDataObj.account[i].medalFlag = new bool[Common.MedalTotalNumber];
			// Each account gets its own achievement table object, which Save applies before
			// writing.
			Common.SaveDataObj.account[i].achievementTable = new SaveDataAchievementTable();
			
			// Every account gets the same default unit and the same two default weapon names.
			Common.SaveDataObj.account[i].usingUnitName = "SAF-22";
			Common.SaveDataObj.account[i].usingWeaponName[0] = "AAM-120";
			Common.SaveDataObj.account[i].usingWeaponName[1] = "AAM-9";
			
		}
		// The literal "Save" folder is created regardless of path; CreateDirectory does nothing
		// when the folder exists.
		System.IO.Directory.CreateDirectory("Save");

		// Same write as in Save, but without the achievement step or the account write-back, since
		// the accounts were just built.
		FileStream file = new FileStream (path, FileMode.Create, FileAccess.Write); // File open
		BinaryFormatter bf = new BinaryFormatter();
		bf.Serialize(file, Common.SaveDataObj); // write file
		file.Close();
	}
	
	
	/// <summary>
	/// Parses a keyboard key name from a preset into a KeyCode, returning None for anything unknown
	/// or null. Matching is exact and case-sensitive, e.g. "a" is unknown while "A" gives
	/// KeyCode.A. The generic modifier names written by KeyCodeToKeyString map to the left-hand
	/// key; explicit Left and Right names are accepted too.
	/// </summary>
	public static KeyCode KeyStringToKeyboardKeyCode(string keyString)
	{
		KeyCode keyCode = KeyCode.None;
		
		// Every comparison runs, with no early return, so a later match would win; each name must
		// map to a single key.
		if( keyString == "Delete" )						keyCode = KeyCode.Delete;
		if( keyString == "Tab" )						keyCode = KeyCode.Tab;
		if( keyString == "Clear" )						keyCode = KeyCode.Clear;
		if( keyString == "Pause" )						keyCode = KeyCode.Pause;
		if( keyString == "Space" )						keyCode = KeyCode.Space;
		if( keyString == "Keypad0" )					keyCode = KeyCode.Keypad0;
		if( keyString == "Keypad1" )					keyCode = KeyCode.Keypad1;
		if( keyString == "Keypad2" )					keyCode = KeyCode.Keypad2;
		if( keyString == "Keypad3" )					keyCode = KeyCode.Keypad3;
		if( keyString == "Keypad4" )					keyCode = KeyCode.Keypad4;
		if( keyString == "Keypad5" )					keyCode = KeyCode.Keypad5;
		if( keyString == "Keypad6" )					keyCode = KeyCode.Keypad6;
		if( keyString == "Keypad7" )					keyCode = KeyCode.Keypad7;
		if( keyString == "Keypad8" )					keyCode = KeyCode.Keypad8;
		if( keyString == "Keypad9" )					keyCode = KeyCode.Keypad9;
		if( keyString == "KeypadPeriod" )				keyCode = KeyCode.KeypadPeriod;
		if( keyString == "KeypadDivide" )				keyCode = KeyCode.KeypadDivide;
		if( keyString == "KeypadMultiply" )				keyCode = KeyCode.KeypadMultiply;
		if( keyString == "KeypadMinus" )				keyCode = KeyCode.KeypadMinus;
		if( keyString == "KeypadPlus" )					keyCode = KeyCode.KeypadPlus;
		if( keyString == "KeypadEnter" )				keyCode = KeyCode.KeypadEnter;
		if( keyString == "KeypadEquals" )				keyCode = KeyCode.KeypadEquals;
		if( keyString == "UpArrow" )					keyCode = KeyCode.UpArrow;
		if( keyString == "DownArrow" )					keyCode = KeyCode.DownArrow;
		if( keyString == "RightArrow" )					keyCode = KeyCode.RightArrow;
		if( keyString == "LeftArrow" )					keyCode = KeyCode.LeftArrow;
		if( keyString == "Insert" )						keyCode = KeyCode.Insert;
		if( keyString == "Home" )						keyCode = KeyCode.Home;
		if( keyString == "End" )						keyCode = KeyCode.End;
		if( keyString == "PageUp" )						keyCode = KeyCode.PageUp;
		if( keyString == "PageDown" )					keyCode = KeyCode.PageDown;
		if( keyString == "F1" )							keyCode = KeyCode.F1;
		if( keyString == "F2" )							keyCode = KeyCode.F2;
		if( keyString == "F3" )							keyCode = KeyCode.F3;
		if( keyString == "F4" )							keyCode = KeyCode.F4;
		if( keyString == "F5" )							keyCode = KeyCode.F5;
		if( keyString == "F6" )							keyCode = KeyCode.F6;
		if( keyString == "F7" )							keyCode = KeyCode.F7;
		if( keyString == "F8" )							keyCode = KeyCode.F8;
		if( keyString == "F9" )							keyCode = KeyCode.F9;
		if( keyString == "F10" )						keyCode = KeyCode.F10;
		if( keyString == "F11" )						keyCode = KeyCode.F11;
		if( keyString == "F12" )						keyCode = KeyCode.F12;
		if( keyString == "F13" )						keyCode = KeyCode.F13;
		if( keyString == "F14" )						keyCode = KeyCode.F14;
		if( keyString == "F15" )						keyCode = KeyCode.F15;
		if( keyString == "Alpha0" )						keyCode = KeyCode.Alpha0;
		if( keyString == "Alpha1" )						keyCode = KeyCode.Alpha1;
		if( keyString == "Alpha2" )						keyCode = KeyCode.Alpha2;
		if( keyString == "Alpha3" )						keyCode = KeyCode.Alpha3;
		if( keyString == "Alpha4" )						keyCode = KeyCode.Alpha4;
		if( keyString == "Alpha5" )						keyCode = KeyCode.Alpha5;
		if( keyString == "Alpha6" )						keyCode = KeyCode.Alpha6;
		if( keyString == "Alpha7" )						keyCode = KeyCode.Alpha7;
		if( keyString == "Alpha8" )						keyCode = KeyCode.Alpha8;
		if( keyString == "Alpha9" )						keyCode = KeyCode.Alpha9;
		if( keyString == "Exclaim" )					keyCode = KeyCode.Exclaim;
		if( keyString == "DoubleQuote" )				keyCode = KeyCode.DoubleQuote;
		if( keyString == "Hash" )						keyCode = KeyCode.Hash;
		if( keyString == "Dollar" )						keyCode = KeyCode.Dollar;
		if( keyString == "Ampersand" )					keyCode = KeyCode.Ampersand;
		if( keyString == "Quote" )						keyCode = KeyCode.Quote;
		if( keyString == "LeftParen" )					keyCode = KeyCode.LeftParen;
		if( keyString == "RightParen" )					keyCode = KeyCode.RightParen;
		if( keyString == "Asterisk" )					keyCode = KeyCode.Asterisk;
		if( keyString == "Plus" )						keyCode = KeyCode.Plus;
		if( keyString == "Comma" )						keyCode = KeyCode.Comma;
		if( keyString == "Minus" )						keyCode = KeyCode.Minus;
		if( keyString == "Period" )						keyCode = KeyCode.Period;
		if( keyString == "Slash" )						keyCode = KeyCode.Slash;
		if( keyString == "Colon" )						keyCode = KeyCode.Colon;
		if( keyString == "Semicolon" )					keyCode = KeyCode.Semicolon;
		if( keyString == "Less" )						keyCode = KeyCode.Less;
		if( keyString == "Equals" )						keyCode = KeyCode.Equals;
		if( keyString == "Greater" )					keyCode = KeyCode.Greater;
		if( keyString == "Question" )					keyCode = KeyCode.Question;
		if( keyString == "At" )							keyCode = KeyCode.At;
		if( keyString == "LeftBracket" )				keyCode = KeyCode.LeftBracket;
		if( keyString == "Backslash" )					keyCode = KeyCode.Backslash;
		if( keyString == "RightBracket" )				keyCode = KeyCode.RightBracket;
		if( keyString == "Caret" )						keyCode = KeyCode.Caret;
		if( keyString == "Underscore" )					keyCode = KeyCode.Underscore;
		if( keyString == "BackQuote" )					keyCode = KeyCode.BackQuote;
		if( keyString == "A" )							keyCode = KeyCode.A;
		if( keyString == "B" )							keyCode = KeyCode.B;
		if( keyString == "C" )							keyCode = KeyCode.C;
		if( keyString == "D" )							keyCode = KeyCode.D;
		if( keyString == "E" )							keyCode = KeyCode.E;
		if( keyString == "F" )							keyCode = KeyCode.F;
		if( keyString == "G" )							keyCode = KeyCode.G;
		if( keyString == "H" )							keyCode = KeyCode.H;
		if( keyString == "I" )							keyCode = KeyCode.I;
		if( keyString == "J" )							keyCode = KeyCode.J;
		if( keyString == "K" )							keyCode = KeyCode.K;
		if( keyString == "L" )							keyCode = KeyCode.L;
		if( keyString == "M" )							keyCode = KeyCode.M;
		if( keyString == "N" )							keyCode = KeyCode.N;
		if( keyString == "O" )							keyCode = KeyCode.O;
		if( keyString == "P" )							keyCode = KeyCode.P;
		if( keyString == "Q" )							keyCode = KeyCode.Q;
		if( keyString == "R" )							keyCode = KeyCode.R;
		if( keyString == "S" )							keyCode = KeyCode.S;
		if( keyString == "T" )							keyCode = KeyCode.T;
		if( keyString == "U" )							keyCode = KeyCode.U;
		if( keyString == "V" )							keyCode = KeyCode.V;
		if( keyString == "W" )							keyCode = KeyCode.W;
		if( keyString == "X" )							keyCode = KeyCode.X;
		if( keyString == "Y" )							keyCode = KeyCode.Y;
		if( keyString == "Z" )							keyCode = KeyCode.Z;
		if( keyString == "Numlock" )					keyCode = KeyCode.Numlock;
		if( keyString == "CapsLock" )					keyCode = KeyCode.CapsLock;
		if( keyString == "ScrollLock" )					keyCode = KeyCode.ScrollLock;
		if( keyString == "AltGr" )						keyCode = KeyCode.AltGr;
		if( keyString == "Help" )						keyCode = KeyCode.Help;
		if( keyString == "Print" )						keyCode = KeyCode.Print;
		if( keyString == "SysReq" )						keyCode = KeyCode.SysReq;
		if( keyString == "Break" )						keyCode = KeyCode.Break;
		if( keyString == "Menu" )						keyCode = KeyCode.Menu;
		// Generic names from KeyCodeToKeyString land on the left-hand key, so a file never
		// restores a right-hand modifier through these six names.
		if( keyString == "Shift" )						keyCode = KeyCode.LeftShift;
		if( keyString == "Control" )					keyCode = KeyCode.LeftControl;
		if( keyString == "Alt" )						keyCode = KeyCode.LeftAlt;
		if( keyString == "Command" )					keyCode = KeyCode.LeftCommand;
		if( keyString == "Apple" )						keyCode = KeyCode.LeftApple;
		if( keyString == "Windows" )					keyCode = KeyCode.LeftWindows;
		if( keyString == "Shift" )						keyCode = KeyCode.LeftShift;
		// Explicit right-hand names parse to the right-hand key, but LoadKeyConfig's keyChecker
		// folds that result back to the left side.
		if( keyString == "RightShift" )					keyCode = KeyCode.RightShift;
		if( keyString == "LeftControl" )				keyCode = KeyCode.LeftControl;
		if( keyString == "RightControl" )				keyCode = KeyCode.RightControl;
		if( keyString == "LeftAlt" )					keyCode = KeyCode.LeftAlt;
		if( keyString == "RightAlt" )					keyCode = KeyCode.RightAlt;
		if( keyString == "LeftCommand" )				keyCode = KeyCode.LeftCommand;
		if( keyString == "RightCommand" )				keyCode = KeyCode.RightCommand;
		if( keyString == "LeftApple" )					keyCode = KeyCode.LeftApple;
		if( keyString == "RightApple" )					keyCode = KeyCode.RightApple;
		if( keyString == "LeftWindows" )				keyCode = KeyCode.LeftWindows;
		if( keyString == "RightWindows" )				keyCode = KeyCode.RightWindows;
		// Backspace, Return and Escape parse normally here; LoadKeyConfig passes the result
		// through keyChecker, which turns all three into None.
		if( keyString == "Backspace" )					keyCode = KeyCode.Backspace;
		if( keyString == "Return" )						keyCode = KeyCode.Return;
		if( keyString == "Escape" )						keyCode = KeyCode.Escape;
		
		return keyCode;
	}
	
	/// <summary>
	/// Parses a pad button name such as "Joystick3Button7" into its KeyCode, for joysticks 1 to 11
	/// and buttons 0 to 20. Any other text, including keyboard key names, "None" and null, gives
	/// KeyCode.None. The joystick number is taken exactly as written; no pad remapping happens
	/// here.
	/// </summary>
	public static KeyCode KeyStringToJoystickKeyCode(string keyString)
	{
		KeyCode keyCode = KeyCode.None;
		
		// Button0 names are accepted here even though KeyCodeToKeyString produces them only
		// through its ToString fallback, not through an explicit case.
		if( keyString == "Joystick1Button0" )			keyCode = KeyCode.Joystick1Button0;
		if( keyString == "Joystick1Button1" )			keyCode = KeyCode.Joystick1Button1;
		if( keyString == "Joystick1Button2" )			keyCode = KeyCode.Joystick1Button2;
		if( keyString == "Joystick1Button3" )			keyCode = KeyCode.Joystick1Button3;
		if( keyString == "Joystick1Button4" )			keyCode = KeyCode.Joystick1Button4;
		if( keyString == "Joystick1Button5" )			keyCode = KeyCode.Joystick1Button5;
		if( keyString == "Joystick1Button6" )			keyCode = KeyCode.Joystick1Button6;
		if( keyString == "Joystick1Button7" )			keyCode = KeyCode.Joystick1Button7;
		if( keyString == "Joystick1Button8" )			keyCode = KeyCode.Joystick1Button8;
		if( keyString == "Joystick1Button9" )			keyCode = KeyCode.Joystick1Button9;
		if( keyString == "Joystick1Button10" )			keyCode = KeyCode.Joystick1Button10;
		if( keyString == "Joystick1Button11" )			keyCode = KeyCode.Joystick1Button11;
		if( keyString == "Joystick1Button12" )			keyCode = KeyCode.Joystick1Button12;
		if( keyString == "Joystick1Button13" )			keyCode = KeyCode.Joystick1Button13;
		if( keyString == "Joystick1Button14" )			keyCode = KeyCode.Joystick1Button14;
		if( keyString == "Joystick1Button15" )			keyCode = KeyCode.Joystick1Button15;
		if( keyString == "Joystick1Button16" )			keyCode = KeyCode.Joystick1Button16;
		if( keyString == "Joystick1Button17" )			keyCode = KeyCode.Joystick1Button17;
		if( keyString == "Joystick1Button18" )			keyCode = KeyCode.Joystick1Button18;
		if( keyString == "Joystick1Button19" )			keyCode = KeyCode.Joystick1Button19;
		if( keyString == "Joystick1Button20" )			keyCode = KeyCode.Joystick1Button20;
		if( keyString == "Joystick2Button0" )			keyCode = KeyCode.Joystick2Button0;
		if( keyString == "Joystick2Button1" )			keyCode = KeyCode.Joystick2Button1;
		if( keyString == "Joystick2Button2" )			keyCode = KeyCode.Joystick2Button2;
		if( keyString == "Joystick2Button3" )			keyCode = KeyCode.Joystick2Button3;
		if( keyString == "Joystick2Button4" )			keyCode = KeyCode.Joystick2Button4;
		if( keyString == "Joystick2Button5" )			keyCode = KeyCode.Joystick2Button5;
		if( keyString == "Joystick2Button6" )			keyCode = KeyCode.Joystick2Button6;
		if( keyString == "Joystick2Button7" )			keyCode = KeyCode.Joystick2Button7;
		if( keyString == "Joystick2Button8" )			keyCode = KeyCode.Joystick2Button8;
		if( keyString == "Joystick2Button9" )			keyCode = KeyCode.Joystick2Button9;
		if( keyString == "Joystick2Button10" )			keyCode = KeyCode.Joystick2Button10;
		if( keyString == "Joystick2Button11" )			keyCode = KeyCode.Joystick2Button11;
		if( keyString == "Joystick2Button12" )			keyCode = KeyCode.Joystick2Button12;
		if( keyString == "Joystick2Button13" )			keyCode = KeyCode.Joystick2Button13;
		if( keyString == "Joystick2Button14" )			keyCode = KeyCode.Joystick2Button14;
		if( keyString == "Joystick2Button15" )			keyCode = KeyCode.Joystick2Button15;
		if( keyString == "Joystick2Button16" )			keyCode = KeyCode.Joystick2Button16;
		if( keyString == "Joystick2Button17" )			keyCode = KeyCode.Joystick2Button17;
		if( keyString == "Joystick2Button18" )			keyCode = KeyCode.Joystick2Button18;
		if( keyString == "Joystick2Button19" )			keyCode = KeyCode.Joystick2Button19;
		if( keyString == "Joystick2Button20" )			keyCode = KeyCode.Joystick2Button20;
		if( keyString == "Joystick3Button0" )			keyCode = KeyCode.Joystick3Button0;
		if( keyString == "Joystick3Button1" )			keyCode = KeyCode.Joystick3Button1;
		if( keyString == "Joystick3Button2" )			keyCode = KeyCode.Joystick3Button2;
		if( keyString == "Joystick3Button3" )			keyCode = KeyCode.Joystick3Button3;
		if( keyString == "Joystick3Button4" )			keyCode = KeyCode.Joystick3Button4;
		if( keyString == "Joystick3Button5" )			keyCode = KeyCode.Joystick3Button5;
		if( keyString == "Joystick3Button6" )			keyCode = KeyCode.Joystick3Button6;
		if( keyString == "Joystick3Button7" )			keyCode = KeyCode.Joystick3Button7;
		if( keyString == "Joystick3Button8" )			keyCode = KeyCode.Joystick3Button8;
		if( keyString == "Joystick3Button9" )			keyCode = KeyCode.Joystick3Button9;
		if( keyString == "Joystick3Button10" )			keyCode = KeyCode.Joystick3Button10;
		if( keyString == "Joystick3Button11" )			keyCode = KeyCode.Joystick3Button11;
		if( keyString == "Joystick3Button12" )			keyCode = KeyCode.Joystick3Button12;
		if( keyString == "Joystick3Button13" )			keyCode = KeyCode.Joystick3Button13;
		if( keyString == "Joystick3Button14" )			keyCode = KeyCode.Joystick3Button14;
		if( keyString == "Joystick3Button15" )			keyCode = KeyCode.Joystick3Button15;
		if( keyString == "Joystick3Button16" )			keyCode = KeyCode.Joystick3Button16;
		if( keyString == "Joystick3Button17" )			keyCode = KeyCode.Joystick3Button17;
		if( keyString == "Joystick3Button18" )			keyCode = KeyCode.Joystick3Button18;
		if( keyString == "Joystick3Button19" )			keyCode = KeyCode.Joystick3Button19;
		if( keyString == "Joystick3Button20" )			keyCode = KeyCode.Joystick3Button20;
		if( keyString == "Joystick4Button0" )			keyCode = KeyCode.Joystick4Button0;
		if( keyString == "Joystick4Button1" )			keyCode = KeyCode.Joystick4Button1;
		if( keyString == "Joystick4Button2" )			keyCode = KeyCode.Joystick4Button2;
		if( keyString == "Joystick4Button3" )			keyCode = KeyCode.Joystick4Button3;
		if( keyString == "Joystick4Button4" )			keyCode = KeyCode.Joystick4Button4;
		if( keyString == "Joystick4Button5" )			keyCode = KeyCode.Joystick4Button5;
		if( keyString == "Joystick4Button6" )			keyCode = KeyCode.Joystick4Button6;
		if( keyString == "Joystick4Button7" )			keyCode = KeyCode.Joystick4Button7;
		if( keyString == "Joystick4Button8" )			keyCode = KeyCode.Joystick4Button8;
		if( keyString == "Joystick4Button9" )			keyCode = KeyCode.Joystick4Button9;
		if( keyString == "Joystick4Button10" )			keyCode = KeyCode.Joystick4Button10;
		if( keyString == "Joystick4Button11" )			keyCode = KeyCode.Joystick4Button11;
		if( keyString == "Joystick4Button12" )			keyCode = KeyCode.Joystick4Button12;
		if( keyString == "Joystick4Button13" )			keyCode = KeyCode.Joystick4Button13;
		if( keyString == "Joystick4Button14" )			keyCode = KeyCode.Joystick4Button14;
		if( keyString == "Joystick4Button15" )			keyCode = KeyCode.Joystick4Button15;
		if( keyString == "Joystick4Button16" )			keyCode = KeyCode.Joystick4Button16;
		if( keyString == "Joystick4Button17" )			keyCode = KeyCode.Joystick4Button17;
		if( keyString == "Joystick4Button18" )			keyCode = KeyCode.Joystick4Button18;
		if( keyString == "Joystick4Button19" )			keyCode = KeyCode.Joystick4Button19;
		if( keyString == "Joystick4Button20" )			keyCode = KeyCode.Joystick4Button20;
		if( keyString == "Joystick5Button0" )			keyCode = KeyCode.Joystick5Button0;
		if( keyString == "Joystick5Button1" )			keyCode = KeyCode.Joystick5Button1;
		if( keyString == "Joystick5Button2" )			keyCode = KeyCode.Joystick5Button2;
		if( keyString == "Joystick5Button3" )			keyCode = KeyCode.Joystick5Button3;
		if( keyString == "Joystick5Button4" )			keyCode = KeyCode.Joystick5Button4;
		if( keyString == "Joystick5Button5" )			keyCode = KeyCode.Joystick5Button5;
		if( keyString == "Joystick5Button6" )			keyCode = KeyCode.Joystick5Button6;
		if( keyString == "Joystick5Button7" )			keyCode = KeyCode.Joystick5Button7;
		if( keyString == "Joystick5Button8" )			keyCode = KeyCode.Joystick5Button8;
		if( keyString == "Joystick5Button9" )			keyCode = KeyCode.Joystick5Button9;
		if( keyString == "Joystick5Button10" )			keyCode = KeyCode.Joystick5Button10;
		if( keyString == "Joystick5Button11" )			keyCode = KeyCode.Joystick5Button11;
		if( keyString == "Joystick5Button12" )			keyCode = KeyCode.Joystick5Button12;
		if( keyString == "Joystick5Button13" )			keyCode = KeyCode.Joystick5Button13;
		if( keyString == "Joystick5Button14" )			keyCode = KeyCode.Joystick5Button14;
		if( keyString == "Joystick5Button15" )			keyCode = KeyCode.Joystick5Button15;
		if( keyString == "Joystick5Button16" )			keyCode = KeyCode.Joystick5Button16;
		if( keyString == "Joystick5Button17" )			keyCode = KeyCode.Joystick5Button17;
		if( keyString == "Joystick5Button18" )			keyCode = KeyCode.Joystick5Button18;
		if( keyString == "Joystick5Button19" )			keyCode = KeyCode.Joystick5Button19;
		if( keyString == "Joystick5Button20" )			keyCode = KeyCode.Joystick5Button20;
		if( keyString == "Joystick6Button0" )			keyCode = KeyCode.Joystick6Button0;
		if( keyString == "Joystick6Button1" )			keyCode = KeyCode.Joystick6Button1;
		if( keyString == "Joystick6Button2" )			keyCode = KeyCode.Joystick6Button2;
		if( keyString == "Joystick6Button3" )			keyCode = KeyCode.Joystick6Button3;
		if( keyString == "Joystick6Button4" )			keyCode = KeyCode.Joystick6Button4;
		if( keyString == "Joystick6Button5" )			keyCode = KeyCode.Joystick6Button5;
		if( keyString == "Joystick6Button6" )			keyCode = KeyCode.Joystick6Button6;
		if( keyString == "Joystick6Button7" )			keyCode = KeyCode.Joystick6Button7;
		if( keyString == "Joystick6Button8" )			keyCode = KeyCode.Joystick6Button8;
		if( keyString == "Joystick6Button9" )			keyCode = KeyCode.Joystick6Button9;
		if( keyString == "Joystick6Button10" )			keyCode = KeyCode.Joystick6Button10;
		if( keyString == "Joystick6Button11" )			keyCode = KeyCode.Joystick6Button11;
		if( keyString == "Joystick6Button12" )			keyCode = KeyCode.Joystick6Button12;
		if( keyString == "Joystick6Button13" )			keyCode = KeyCode.Joystick6Button13;
		if( keyString == "Joystick6Button14" )			keyCode = KeyCode.Joystick6Button14;
		if( keyString == "Joystick6Button15" )			keyCode = KeyCode.Joystick6Button15;
		if( keyString == "Joystick6Button16" )			keyCode = KeyCode.Joystick6Button16;
		if( keyString == "Joystick6Button17" )			keyCode = KeyCode.Joystick6Button17;
		if( keyString == "Joystick6Button18" )			keyCode = KeyCode.Joystick6Button18;
		if( keyString == "Joystick6Button19" )			keyCode = KeyCode.Joystick6Button19;
		if( keyString == "Joystick6Button20" )			keyCode = KeyCode.Joystick6Button20;
		if( keyString == "Joystick7Button0" )			keyCode = KeyCode.Joystick7Button0;
		if( keyString == "Joystick7Button1" )			keyCode = KeyCode.Joystick7Button1;
		if( keyString == "Joystick7Button2" )			keyCode = KeyCode.Joystick7Button2;
		if( keyString == "Joystick7Button3" )			keyCode = KeyCode.Joystick7Button3;
		if( keyString == "Joystick7Button4" )			keyCode = KeyCode.Joystick7Button4;
		if( keyString == "Joystick7Button5" )			keyCode = KeyCode.Joystick7Button5;
		if( keyString == "Joystick7Button6" )			keyCode = KeyCode.Joystick7Button6;
		if( keyString == "Joystick7Button7" )			keyCode = KeyCode.Joystick7Button7;
		if( keyString == "Joystick7Button8" )			keyCode = KeyCode.Joystick7Button8;
		if( keyString == "Joystick7Button9" )			keyCode = KeyCode.Joystick7Button9;
		if( keyString == "Joystick7Button10" )			keyCode = KeyCode.Joystick7Button10;
		if( keyString == "Joystick7Button11" )			keyCode = KeyCode.Joystick7Button11;
		if( keyString == "Joystick7Button12" )			keyCode = KeyCode.Joystick7Button12;
		if( keyString == "Joystick7Button13" )			keyCode = KeyCode.Joystick7Button13;
		if( keyString == "Joystick7Button14" )			keyCode = KeyCode.Joystick7Button14;
		if( keyString == "Joystick7Button15" )			keyCode = KeyCode.Joystick7Button15;
		if( keyString == "Joystick7Button16" )			keyCode = KeyCode.Joystick7Button16;
		if( keyString == "Joystick7Button17" )			keyCode = KeyCode.Joystick7Button17;
		if( keyString == "Joystick7Button18" )			keyCode = KeyCode.Joystick7Button18;
		if( keyString == "Joystick7Button19" )			keyCode = KeyCode.Joystick7Button19;
		if( keyString == "Joystick7Button20" )			keyCode = KeyCode.Joystick7Button20;
		if( keyString == "Joystick8Button0" )			keyCode = KeyCode.Joystick8Button0;
		if( keyString == "Joystick8Button1" )			keyCode = KeyCode.Joystick8Button1;
		if( keyString == "Joystick8Button2" )			keyCode = KeyCode.Joystick8Button2;
		if( keyString == "Joystick8Button3" )			keyCode = KeyCode.Joystick8Button3;
		if( keyString == "Joystick8Button4" )			keyCode = KeyCode.Joystick8Button4;
		if( keyString == "Joystick8Button5" )			keyCode = KeyCode.Joystick8Button5;
		if( keyString == "Joystick8Button6" )			keyCode = KeyCode.Joystick8Button6;
		if( keyString == "Joystick8Button7" )			keyCode = KeyCode.Joystick8Button7;
		if( keyString == "Joystick8Button8" )			keyCode = KeyCode.Joystick8Button8;
		if( keyString == "Joystick8Button9" )			keyCode = KeyCode.Joystick8Button9;
		if( keyString == "Joystick8Button10" )			keyCode = KeyCode.Joystick8Button10;
		if( keyString == "Joystick8Button11" )			keyCode = KeyCode.Joystick8Button11;
		if( keyString == "Joystick8Button12" )			keyCode = KeyCode.Joystick8Button12;
		if( keyString == "Joystick8Button13" )			keyCode = KeyCode.Joystick8Button13;
		if( keyString == "Joystick8Button14" )			keyCode = KeyCode.Joystick8Button14;
		if( keyString == "Joystick8Button15" )			keyCode = KeyCode.Joystick8Button15;
		if( keyString == "Joystick8Button16" )			keyCode = KeyCode.Joystick8Button16;
		if( keyString == "Joystick8Button17" )			keyCode = KeyCode.Joystick8Button17;
		if( keyString == "Joystick8Button18" )			keyCode = KeyCode.Joystick8Button18;
		if( keyString == "Joystick8Button19" )			keyCode = KeyCode.Joystick8Button19;
		if( keyString == "Joystick8Button20" )			keyCode = KeyCode.Joystick8Button20;
		if( keyString == "Joystick9Button0" )			keyCode = KeyCode.Joystick9Button0;
		if( keyString == "Joystick9Button1" )			keyCode = KeyCode.Joystick9Button1;
		if( keyString == "Joystick9Button2" )			keyCode = KeyCode.Joystick9Button2;
		if( keyString == "Joystick9Button3" )			keyCode = KeyCode.Joystick9Button3;
		if( keyString == "Joystick9Button4" )			keyCode = KeyCode.Joystick9Button4;
		if( keyString == "Joystick9Button5" )			keyCode = KeyCode.Joystick9Button5;
		if( keyString == "Joystick9Button6" )			keyCode = KeyCode.Joystick9Button6;
		if( keyString == "Joystick9Button7" )			keyCode = KeyCode.Joystick9Button7;
		if( keyString == "Joystick9Button8" )			keyCode = KeyCode.Joystick9Button8;
		if( keyString == "Joystick9Button9" )			keyCode = KeyCode.Joystick9Button9;
		if( keyString == "Joystick9Button10" )			keyCode = KeyCode.Joystick9Button10;
		if( keyString == "Joystick9Button11" )			keyCode = KeyCode.Joystick9Button11;
		if( keyString == "Joystick9Button12" )			keyCode = KeyCode.Joystick9Button12;
		if( keyString == "Joystick9Button13" )			keyCode = KeyCode.Joystick9Button13;
		if( keyString == "Joystick9Button14" )			keyCode = KeyCode.Joystick9Button14;
		if( keyString == "Joystick9Button15" )			keyCode = KeyCode.Joystick9Button15;
		if( keyString == "Joystick9Button16" )			keyCode = KeyCode.Joystick9Button16;
		if( keyString == "Joystick9Button17" )			keyCode = KeyCode.Joystick9Button17;
		if( keyString == "Joystick9Button18" )			keyCode = KeyCode.Joystick9Button18;
		if( keyString == "Joystick9Button19" )			keyCode = KeyCode.Joystick9Button19;
		if( keyString == "Joystick9Button20" )			keyCode = KeyCode.Joystick9Button20;
		if( keyString == "Joystick10Button0" )			keyCode = KeyCode.Joystick10Button0;
		if( keyString == "Joystick10Button1" )			keyCode = KeyCode.Joystick10Button1;
		if( keyString == "Joystick10Button2" )			keyCode = KeyCode.Joystick10Button2;
		if( keyString == "Joystick10Button3" )			keyCode = KeyCode.Joystick10Button3;
		if( keyString == "Joystick10Button4" )			keyCode = KeyCode.Joystick10Button4;
		if( keyString == "Joystick10Button5" )			keyCode = KeyCode.Joystick10Button5;
		if( keyString == "Joystick10Button6" )			keyCode = KeyCode.Joystick10Button6;
		if( keyString == "Joystick10Button7" )			keyCode = KeyCode.Joystick10Button7;
		if( keyString == "Joystick10Button8" )			keyCode = KeyCode.Joystick10Button8;
		if( keyString == "Joystick10Button9" )			keyCode = KeyCode.Joystick10Button9;
		if( keyString == "Joystick10Button10" )			keyCode = KeyCode.Joystick10Button10;
		if( keyString == "Joystick10Button11" )			keyCode = KeyCode.Joystick10Button11;
		if( keyString == "Joystick10Button12" )			keyCode = KeyCode.Joystick10Button12;
		if( keyString == "Joystick10Button13" )			keyCode = KeyCode.Joystick10Button13;
		if( keyString == "Joystick10Button14" )			keyCode = KeyCode.Joystick10Button14;
		if( keyString == "Joystick10Button15" )			keyCode = KeyCode.Joystick10Button15;
		if( keyString == "Joystick10Button16" )			keyCode = KeyCode.Joystick10Button16;
		if( keyString == "Joystick10Button17" )			keyCode = KeyCode.Joystick10Button17;
		if( keyString == "Joystick10Button18" )			keyCode = KeyCode.Joystick10Button18;
		if( keyString == "Joystick10Button19" )			keyCode = KeyCode.Joystick10Button19;
		if( keyString == "Joystick10Button20" )			keyCode = KeyCode.Joystick10Button20;
		if( keyString == "Joystick11Button0" )			keyCode = KeyCode.Joystick11Button0;
		if( keyString == "Joystick11Button1" )			keyCode = KeyCode.Joystick11Button1;
		if( keyString == "Joystick11Button2" )			keyCode = KeyCode.Joystick11Button2;
		if( keyString == "Joystick11Button3" )			keyCode = KeyCode.Joystick11Button3;
		if( keyString == "Joystick11Button4" )			keyCode = KeyCode.Joystick11Button4;
		if( keyString == "Joystick11Button5" )			keyCode = KeyCode.Joystick11Button5;
		if( keyString == "Joystick11Button6" )			keyCode = KeyCode.Joystick11Button6;
		if( keyString == "Joystick11Button7" )			keyCode = KeyCode.Joystick11Button7;
		if( keyString == "Joystick11Button8" )			keyCode = KeyCode.Joystick11Button8;
		if( keyString == "Joystick11Button9" )			keyCode = KeyCode.Joystick11Button9;
		if( keyString == "Joystick11Button10" )			keyCode = KeyCode.Joystick11Button10;
		if( keyString == "Joystick11Button11" )			keyCode = KeyCode.Joystick11Button11;
		if( keyString == "Joystick11Button12" )			keyCode = KeyCode.Joystick11Button12;
		if( keyString == "Joystick11Button13" )			keyCode = KeyCode.Joystick11Button13;
		if( keyString == "Joystick11Button14" )			keyCode = KeyCode.Joystick11Button14;
		if( keyString == "Joystick11Button15" )			keyCode = KeyCode.Joystick11Button15;
		if( keyString == "Joystick11Button16" )			keyCode = KeyCode.Joystick11Button16;
		if( keyString == "Joystick11Button17" )			keyCode = KeyCode.Joystick11Button17;
		if( keyString == "Joystick11Button18" )			keyCode = KeyCode.Joystick11Button18;
		if( keyString == "Joystick11Button19" )			keyCode = KeyCode.Joystick11Button19;
		if( keyString == "Joystick11Button20" )			keyCode = KeyCode.Joystick11Button20;

		return keyCode;
	}


	// インスペクタから直接値をいじると危険！
	public static void SetTargetKey( int configNum , string buttonName, KeyCode keyCode)
	{
		// Binds keyCode to the keyboard action buttonName in slot configNum and keeps keys unique
		// among the 19 keyboard actions by swapping. Any action already holding keyCode receives
		// the target's previous key. Example: with missile=X and gun=Z, binding Missile to Z sets
		// gun to X and missile to Z. Menu keys are not handled here.
		KeyCode tmpKeyCode = KeyCode.None;

		tmpKeyCode = KeyCode.None;
		// With None, several actions may share the unbound state, so the swap is skipped and the
		// target is simply unbound below.
		if ( keyCode != KeyCode.None )
		{
			// tmpKeyCode stays None for a name not in this list. The scan below would then set
			// every action holding keyCode to None, and nothing would be assigned afterwards.
			if (buttonName == "Missile")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].keyboard.missile;
			}
			if (buttonName == "Gun")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].keyboard.gun;
			}
			if (buttonName == "Target")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].keyboard.target;
			}
			if (buttonName == "TargetReverse")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].keyboard.targetReverse;
			}
			if (buttonName == "Weapon")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].keyboard.weapon;
			}
			if (buttonName == "Flare")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].keyboard.flare;
			}
			if (buttonName == "Limiter")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].keyboard.limiter;
			}
			if (buttonName == "Radar")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].keyboard.radar;
			}
			if (buttonName == "Pause")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].keyboard.pause;
			}
			if (buttonName == "ThrottleUp")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].keyboard.throttleUp;
			}
			if (buttonName == "ThrottleDown")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].keyboard.throttleDown;
			}
			if (buttonName == "YawLeft")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].keyboard.yawLeft;
			}
			if (buttonName == "YawRight")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].keyboard.yawRight;
			}
			if (buttonName == "PitchUp")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].keyboard.pitchUp;
			}
			if (buttonName == "PitchDown")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].keyboard.pitchDown;
			}
			if (buttonName == "RollLeft")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].keyboard.rollLeft;
			}
			if (buttonName == "RollRight")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].keyboard.rollRight;
			}
			if (buttonName == "ViewMode")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].keyboard.viewMode;
			}
			if (buttonName == "HudMode")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].keyboard.hudMode;
			}


			// The target itself is included in this scan. If it already holds keyCode, it briefly
			// gets its own key back and is overwritten below, so rebinding an action to its
			// current key changes nothing.
			if (Common.MyAccount.keyConfig[configNum].keyboard.missile == keyCode)
			{
				Common.MyAccount.keyConfig[configNum].keyboard.missile = tmpKeyCode;
			}
			if (Common.MyAccount.keyConfig[configNum].keyboard.gun == keyCode)
			{
				Common.MyAccount.keyConfig[configNum].keyboard.gun = tmpKeyCode;
			}
			if (Common.MyAccount.keyConfig[configNum].keyboard.target == keyCode)
			{
				Common.MyAccount.keyConfig[configNum].keyboard.target = tmpKeyCode;
			}
			if (Common.MyAccount.keyConfig[configNum].keyboard.targetReverse == keyCode)
			{
				Common.MyAccount.keyConfig[configNum].keyboard.targetReverse = tmpKeyCode;
			}
			if (Common.MyAccount.keyConfig[configNum].keyboard.weapon == keyCode)
			{
				Common.MyAccount.keyConfig[configNum].keyboard.weapon = tmpKeyCode;
			}
			if (Common.MyAccount.keyConfig[configNum].keyboard.flare == keyCode)
			{
				Common.MyAccount.keyConfig[configNum].keyboard.flare = tmpKeyCode;
			}
			if (Common.MyAccount.keyConfig[configNum].keyboard.limiter == keyCode)
			{
				Common.MyAccount.keyConfig[configNum].keyboard.limiter = tmpKeyCode;
			}
			if (Common.MyAccount.keyConfig[configNum].keyboard.radar == keyCode)
			{
				Common.MyAccount.keyConfig[configNum].keyboard.radar = tmpKeyCode;
			}
			if (Common.MyAccount.keyConfig[configNum].keyboard.pause == keyCode)
			{
				Common.MyAccount.keyConfig[configNum].keyboard.pause = tmpKeyCode;
			}
			if (Common.MyAccount.keyConfig[configNum].keyboard.throttleUp == keyCode)
			{
				Common.MyAccount.keyConfig[configNum].keyboard.throttleUp = tmpKeyCode;
			}
			if (Common.MyAccount.keyConfig[configNum].keyboard.throttleDown == keyCode)
			{
				Common.MyAccount.keyConfig[configNum].keyboard.throttleDown = tmpKeyCode;
			}
			if (Common.MyAccount.keyConfig[configNum].keyboard.yawLeft == keyCode)
			{
				Common.MyAccount.keyConfig[configNum].keyboard.yawLeft = tmpKeyCode;
			}
			if (Common.MyAccount.keyConfig[configNum].keyboard.yawRight == keyCode)
			{
				Common.MyAccount.keyConfig[configNum].keyboard.yawRight = tmpKeyCode;
			}
			if (Common.MyAccount.keyConfig[configNum].keyboard.pitchUp == keyCode)
			{
				Common.MyAccount.keyConfig[configNum].keyboard.pitchUp = tmpKeyCode;
			}
			if (Common.MyAccount.keyConfig[configNum].keyboard.pitchDown == keyCode)
			{
				Common.MyAccount.keyConfig[configNum].keyboard.pitchDown = tmpKeyCode;
			}
			if (Common.MyAccount.keyConfig[configNum].keyboard.rollLeft == keyCode)
			{
				Common.MyAccount.keyConfig[configNum].keyboard.rollLeft = tmpKeyCode;
			}
			if (Common.MyAccount.keyConfig[configNum].keyboard.rollRight == keyCode)
			{
				Common.MyAccount.keyConfig[configNum].keyboard.rollRight = tmpKeyCode;
			}
			if (Common.MyAccount.keyConfig[configNum].keyboard.viewMode == keyCode)
			{
				Common.MyAccount.keyConfig[configNum].keyboard.viewMode = tmpKeyCode;
			}
			if (Common.MyAccount.keyConfig[configNum].keyboard.hudMode == keyCode)
			{
				Common.MyAccount.keyConfig[configNum].keyboard.hudMode = tmpKeyCode;
			}
			
		}
		

		
		// This assignment runs whether or not keyCode is None, which is how an action is unbound.
		if (buttonName == "Missile")
		{
			// Input.ResetInputAxes zeroes all axes and buttons for one frame. Only the Missile and
			// Gun rebinds call it, here and in SetTargetButton.
			Input.ResetInputAxes();
			Common.MyAccount.keyConfig[configNum].keyboard.missile = keyCode;
		}
		if (buttonName == "Gun")
		{
			Input.ResetInputAxes();
			Common.MyAccount.keyConfig[configNum].keyboard.gun = keyCode;
		}
		if (buttonName == "Target")
		{
			Common.MyAccount.keyConfig[configNum].keyboard.target = keyCode;
		}
		if (buttonName == "TargetReverse")
		{
			Common.MyAccount.keyConfig[configNum].keyboard.targetReverse = keyCode;
		}
		if (buttonName == "Weapon")
		{
			Common.MyAccount.keyConfig[configNum].keyboard.weapon = keyCode;
		}
		if (buttonName == "Flare")
		{
			Common.MyAccount.keyConfig[configNum].keyboard.flare = keyCode;
		}
		if (buttonName == "Limiter")
		{
			Common.MyAccount.keyConfig[configNum].keyboard.limiter = keyCode;
		}
		if (buttonName == "Radar")
		{
			Common.MyAccount.keyConfig[configNum].keyboard.radar = keyCode;
		}
		if (buttonName == "Pause")
		{
			Common.MyAccount.keyConfig[configNum].keyboard.pause = keyCode;
		}
		if (buttonName == "ThrottleUp")
		{
			Common.MyAccount.keyConfig[configNum].keyboard.throttleUp = keyCode;
		}
		if (buttonName == "ThrottleDown")
		{
			Common.MyAccount.keyConfig[configNum].keyboard.throttleDown = keyCode;
		}
		if (buttonName == "YawLeft")
		{
			Common.MyAccount.keyConfig[configNum].keyboard.yawLeft = keyCode;
		}
		if (buttonName == "YawRight")
		{
			Common.MyAccount.keyConfig[configNum].keyboard.yawRight = keyCode;
		}
		if (buttonName == "PitchUp")
		{
			Common.MyAccount.keyConfig[configNum].keyboard.pitchUp = keyCode;
		}
		if (buttonName == "PitchDown")
		{
			Common.MyAccount.keyConfig[configNum].keyboard.pitchDown = keyCode;
		}
		if (buttonName == "RollLeft")
		{
			Common.MyAccount.keyConfig[configNum].keyboard.rollLeft = keyCode;
		}
		if (buttonName == "RollRight")
		{
			Common.MyAccount.keyConfig[configNum].keyboard.rollRight = keyCode;
		}
		if (buttonName == "ViewMode")
		{
			Common.MyAccount.keyConfig[configNum].keyboard.viewMode = keyCode;
		}
		if (buttonName == "HudMode")
		{
			Common.MyAccount.keyConfig[configNum].keyboard.hudMode = keyCode;
		}
		
		
	}
	
	/// <summary>
	/// Convenience overload that packs the pad id, axis number and sign into an AxisCode; all rules
	/// live in the overload below.
	/// </summary>
	public static void SetTargetAxis( int configNum , string axisName, int padId , int absAxis , int sign )
	{
		SetTargetAxis ( configNum , axisName , new AxisCode( padId , absAxis , sign ) );
	}
	
	/// <summary>
	/// Binds an axis direction (pad id, axis number, sign) to the action axisName in slot
	/// configNum. First it refuses menu bindings that collide with the current fire axes:
	/// MenuSelect may not take the Gun axis, MenuCancel may not take the Missile axis, and the
	/// eight menu directions may take neither. For positive axis numbers it then clears menu
	/// entries that clash with a new Missile or Gun axis, and swaps duplicates within the game
	/// group or the menu group.
	/// </summary>
	public static void SetTargetAxis( int configNum , string axisName, AxisCode axisCode )
	{
		int padId = axisCode.padId;
		int axis = axisCode.axis;
		int sign = axisCode.sign;
		

		
		// The tmp values start at 0 and stay 0 for an unrecognised axisName. Any clashing game
		// action would then be overwritten with pad 0, axis 0, sign 0, and the name itself is
		// never stored.
		int tmpPadId = 0;
		int tmpAxis = 0;
		int tmpSign = 0;

		// ボタンが同じ軸で競合を防ぐ
		if (axisName == "MenuSelect" && padId == Common.MyAccount.keyConfig[configNum].axis.gun.padId && axis == Common.MyAccount.keyConfig[configNum].axis.gun.axis && sign == Common.MyAccount.keyConfig[configNum].axis.gun.sign)
		{
			// Early returns leave the slot unchanged, and the void method gives the caller no sign
			// that the binding was refused. All comparisons need padId, axis and sign to match
			// exactly, so the opposite direction of the Gun axis is still accepted.
			return;
		}
		if (axisName == "MenuCancel" && padId == Common.MyAccount.keyConfig[configNum].axis.missile.padId && axis == Common.MyAccount.keyConfig[configNum].axis.missile.axis && sign == Common.MyAccount.keyConfig[configNum].axis.missile.sign)
		{
			return;
		}
		// The four menu directions are refused on the Gun axis here and on the Missile axis in the
		// next block.
		if (axisName == "MenuUp" || axisName == "MenuDown" || axisName == "MenuLeft" || axisName == "MenuRight")
		{
			if (padId == Common.MyAccount.keyConfig[configNum].axis.gun.padId && axis == Common.MyAccount.keyConfig[configNum].axis.gun.axis && sign == Common.MyAccount.keyConfig[configNum].axis.gun.sign)
			{
				return;
			}
		}
		if (axisName == "MenuUp" || axisName == "MenuDown" || axisName == "MenuLeft" || axisName == "MenuRight")
		{
			if (padId == Common.MyAccount.keyConfig[configNum].axis.missile.padId && axis == Common.MyAccount.keyConfig[configNum].axis.missile.axis && sign == Common.MyAccount.keyConfig[configNum].axis.missile.sign)
			{
				return;
			}
		}
		
		// The same two refusals apply to the four sub-menu directions.
		if (axisName == "MenuSubUp" || axisName == "MenuSubDown" || axisName == "MenuSubLeft" || axisName == "MenuSubRight")
		{
			if (padId == Common.MyAccount.keyConfig[configNum].axis.gun.padId && axis == Common.MyAccount.keyConfig[configNum].axis.gun.axis && sign == Common.MyAccount.keyConfig[configNum].axis.gun.sign)
			{
				return;
			}
		}
		if (axisName == "MenuSubUp" || axisName == "MenuSubDown" || axisName == "MenuSubLeft" || axisName == "MenuSubRight")
		{
			if (padId == Common.MyAccount.keyConfig[configNum].axis.missile.padId && axis == Common.MyAccount.keyConfig[configNum].axis.missile.axis && sign == Common.MyAccount.keyConfig[configNum].axis.missile.sign)
			{
				return;
			}
		}


		// An axis of -1 skips everything, so the target keeps its previous binding. Passing the
		// cleared triple (padId -1, axis 0, sign 0) does unbind the target, since axis 0 reaches
		// the assignment below.
		if (axis != -1)
		{
			// Conflict handling happens only for positive axis numbers; axis 0, or a negative
			// value other than -1, goes straight to the assignment.
			if (axis > 0)
			{
			// ミサイル・ガンボタンがメニューボタンと同じ軸のときはメニューボタンを無効にする
				if (axisName == "Missile" && padId == Common.MyAccount.keyConfig[configNum].axis.menuCancel.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuCancel.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuCancel.sign)
				{
					// Cleared state is padId -1, axis 0, sign 0, which AxisCodeToAxisString writes
					// as "None". Fire actions win over menu actions here: the menu entry is
					// emptied rather than swapped.
					Common.MyAccount.keyConfig[configNum].axis.menuCancel.padId = -1;
					Common.MyAccount.keyConfig[configNum].axis.menuCancel.axis = 0;
					Common.MyAccount.keyConfig[configNum].axis.menuCancel.sign = 0;
				}
				// Gun clears MenuSelect and Missile clears MenuCancel, the same pairs the refusals
				// at the top guard; neither clears the other menu button.
				if (axisName == "Gun" && padId == Common.MyAccount.keyConfig[configNum].axis.menuSelect.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuSelect.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuSelect.sign)
				{
					Common.MyAccount.keyConfig[configNum].axis.menuSelect.padId = -1;
					Common.MyAccount.keyConfig[configNum].axis.menuSelect.axis = 0;
					Common.MyAccount.keyConfig[configNum].axis.menuSelect.sign = 0;
				}
				
				// Each menu direction and sub-direction equal to the new Missile or Gun axis is
				// cleared the same way.
				if (axisName == "Missile" && padId == Common.MyAccount.keyConfig[configNum].axis.menuUp.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuUp.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuUp.sign)
				{
					Common.MyAccount.keyConfig[configNum].axis.menuUp.padId = -1;
					Common.MyAccount.keyConfig[configNum].axis.menuUp.axis = 0;
					Common.MyAccount.keyConfig[configNum].axis.menuUp.sign = 0;
				}
				if (axisName == "Gun" && padId == Common.MyAccount.keyConfig[configNum].axis.menuUp.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuUp.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuUp.sign)
				{
					Common.MyAccount.keyConfig[configNum].axis.menuUp.padId = -1;
					Common.MyAccount.keyConfig[configNum].axis.menuUp.axis = 0;
					Common.MyAccount.keyConfig[configNum].axis.menuUp.sign = 0;
				}
				
				if (axisName == "Missile" && padId == Common.MyAccount.keyConfig[configNum].axis.menuDown.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuDown.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuDown.sign)
				{
					Common.MyAccount.keyConfig[configNum].axis.menuDown.padId = -1;
					Common.MyAccount.keyConfig[configNum].axis.menuDown.axis = 0;
					Common.MyAccount.keyConfig[configNum].axis.menuDown.sign = 0;
				}
				if (axisName == "Gun" && padId == Common.MyAccount.keyConfig[configNum].axis.menuDown.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuDown.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuDown.sign)
				{
					Common.MyAccount.keyConfig[configNum].axis.menuDown.padId = -1;
					Common.MyAccount.keyConfig[configNum].axis.menuDown.axis = 0;
					Common.MyAccount.keyConfig[configNum].axis.menuDown.sign = 0;
				}
				
				if (axisName == "Missile" && padId == Common.MyAccount.keyConfig[configNum].axis.menuLeft.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuLeft.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuLeft.sign)
				{
					Common.MyAccount.keyConfig[configNum].axis.menuLeft.padId = -1;
					Common.MyAccount.keyConfig[configNum].axis.menuLeft.axis = 0;
					Common.MyAccount.keyConfig[configNum].axis.menuLeft.sign = 0;
				}
				if (axisName == "Gun" && padId == Common.MyAccount.keyConfig[configNum].axis.menuLeft.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuLeft.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuLeft.sign)
				{
					Common.MyAccount.keyConfig[configNum].axis.menuLeft.padId = -1;
					Common.MyAccount.keyConfig[configNum].axis.menuLeft.axis = 0;
					Common.MyAccount.keyConfig[configNum].axis.menuLeft.sign = 0;
				}
				
				if (axisName == "Missile" && padId == Common.MyAccount.keyConfig[configNum].axis.menuRight.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuRight.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuRight.sign)
				{
					Common.MyAccount.keyConfig[configNum].axis.menuRight.padId = -1;
					Common.MyAccount.keyConfig[configNum].axis.menuRight.axis = 0;
					Common.MyAccount.keyConfig[configNum].axis.menuRight.sign = 0;
				}
				if (axisName == "Gun" && padId == Common.MyAccount.keyConfig[configNum].axis.menuRight.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuRight.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuRight.sign)
				{
					Common.MyAccount.keyConfig[configNum].axis.menuRight.padId = -1;
					Common.MyAccount.keyConfig[configNum].axis.menuRight.axis = 0;
					Common.MyAccount.keyConfig[configNum].axis.menuRight.sign = 0;
				}
				
				if (axisName == "Missile" && padId == Common.MyAccount.keyConfig[configNum].axis.menuSubUp.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuSubUp.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuSubUp.sign)
				{
					Common.MyAccount.keyConfig[configNum].axis.menuSubUp.padId = -1;
					Common.MyAccount.keyConfig[configNum].axis.menuSubUp.axis = 0;
					Common.MyAccount.keyConfig[configNum].axis.menuSubUp.sign = 0;
				}
				if (axisName == "Gun" && padId == Common.MyAccount.keyConfig[configNum].axis.menuSubUp.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuSubUp.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuSubUp.sign)
				{
					Common.MyAccount.keyConfig[configNum].axis.menuSubUp.padId = -1;
					Common.MyAccount.keyConfig[configNum].axis.menuSubUp.axis = 0;
					Common.MyAccount.keyConfig[configNum].axis.menuSubUp.sign = 0;
				}
				
				if (axisName == "Missile" && padId == Common.MyAccount.keyConfig[configNum].axis.menuSubDown.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuSubDown.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuSubDown.sign)
				{
					Common.MyAccount.keyConfig[configNum].axis.menuSubDown.padId = -1;
					Common.MyAccount.keyConfig[configNum].axis.menuSubDown.axis = 0;
					Common.MyAccount.keyConfig[configNum].axis.menuSubDown.sign = 0;
				}
				if (axisName == "Gun" && padId == Common.MyAccount.keyConfig[configNum].axis.menuSubDown.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuSubDown.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuSubDown.sign)
				{
					Common.MyAccount.keyConfig[configNum].axis.menuSubDown.padId = -1;
					Common.MyAccount.keyConfig[configNum].axis.menuSubDown.axis = 0;
					Common.MyAccount.keyConfig[configNum].axis.menuSubDown.sign = 0;
				}
				
				if (axisName == "Missile" && padId == Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.sign)
				{
					Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.padId = -1;
					Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.axis = 0;
					Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.sign = 0;
				}
				if (axisName == "Gun" && padId == Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.sign)
				{
					Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.padId = -1;
					Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.axis = 0;
					Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.sign = 0;
				}
				
				if (axisName == "Missile" && padId == Common.MyAccount.keyConfig[configNum].axis.menuSubRight.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuSubRight.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuSubRight.sign)
				{
					Common.MyAccount.keyConfig[configNum].axis.menuSubRight.padId = -1;
					Common.MyAccount.keyConfig[configNum].axis.menuSubRight.axis = 0;
					Common.MyAccount.keyConfig[configNum].axis.menuSubRight.sign = 0;
				}
				if (axisName == "Gun" && padId == Common.MyAccount.keyConfig[configNum].axis.menuSubRight.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuSubRight.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuSubRight.sign)
				{
					Common.MyAccount.keyConfig[configNum].axis.menuSubRight.padId = -1;
					Common.MyAccount.keyConfig[configNum].axis.menuSubRight.axis = 0;
					Common.MyAccount.keyConfig[configNum].axis.menuSubRight.sign = 0;
				}
			// ここからは元々使われていた軸についての処理
				if (axisName == "PitchUp")
				{
					// tmp now holds the target's previous binding, which is handed to whichever
					// action in the same group currently holds the new one.
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.pitchUp.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.pitchUp.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.pitchUp.sign;
				}
				if (axisName == "PitchDown")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.pitchDown.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.pitchDown.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.pitchDown.sign;
				}
				if (axisName == "RollLeft")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.rollLeft.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.rollLeft.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.rollLeft.sign;
				}
				if (axisName == "RollRight")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.rollRight.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.rollRight.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.rollRight.sign;
				}
				if (axisName == "ThrottleUp")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.throttleUp.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.throttleUp.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.throttleUp.sign;
				}
				if (axisName == "ThrottleDown")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.throttleDown.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.throttleDown.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.throttleDown.sign;
				}
				if (axisName == "YawLeft")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.yawLeft.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.yawLeft.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.yawLeft.sign;
				}
				if (axisName == "YawRight")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.yawRight.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.yawRight.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.yawRight.sign;
				}
				if (axisName == "CameraUp")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.cameraUp.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.cameraUp.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.cameraUp.sign;
				}
				if (axisName == "CameraDown")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.cameraDown.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.cameraDown.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.cameraDown.sign;
				}
				if (axisName == "CameraLeft")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.cameraLeft.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.cameraLeft.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.cameraLeft.sign;
				}
				if (axisName == "CameraRight")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.cameraRight.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.cameraRight.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.cameraRight.sign;
				}
				if (axisName == "MenuUp")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.menuUp.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.menuUp.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.menuUp.sign;
				}
				if (axisName == "MenuDown")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.menuDown.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.menuDown.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.menuDown.sign;
				}
				if (axisName == "MenuLeft")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.menuLeft.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.menuLeft.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.menuLeft.sign;
				}
				if (axisName == "MenuRight")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.menuRight.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.menuRight.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.menuRight.sign;
				}
				if (axisName == "MenuSubUp")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.menuSubUp.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.menuSubUp.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.menuSubUp.sign;
				}
				if (axisName == "MenuSubDown")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.menuSubDown.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.menuSubDown.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.menuSubDown.sign;
				}
				if (axisName == "MenuSubLeft")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.sign;
				}
				if (axisName == "MenuSubRight")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.menuSubRight.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.menuSubRight.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.menuSubRight.sign;
				}
				if (axisName == "Missile")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.missile.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.missile.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.missile.sign;
				}
				if (axisName == "Gun")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.gun.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.gun.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.gun.sign;
				}
				if (axisName == "Target")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.target.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.target.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.target.sign;
				}
				if (axisName == "TargetReverse")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.targetReverse.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.targetReverse.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.targetReverse.sign;
				}
				if (axisName == "Weapon")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.weapon.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.weapon.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.weapon.sign;
				}
				if (axisName == "Radar")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.radar.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.radar.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.radar.sign;
				}
				if (axisName == "Pause")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.pause.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.pause.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.pause.sign;
				}
				if (axisName == "Flare")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.flare.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.flare.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.flare.sign;
				}
				if (axisName == "Limiter")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.limiter.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.limiter.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.limiter.sign;
				}
				if (axisName == "ViewMode")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.viewMode.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.viewMode.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.viewMode.sign;
				}
				if (axisName == "HudMode")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.hudMode.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.hudMode.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.hudMode.sign;
				}
				if (axisName == "MenuSelect")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.menuSelect.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.menuSelect.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.menuSelect.sign;
				}
				if (axisName == "MenuCancel")
				{
					tmpPadId = Common.MyAccount.keyConfig[configNum].axis.menuCancel.padId;
					tmpAxis = Common.MyAccount.keyConfig[configNum].axis.menuCancel.axis;
					tmpSign = Common.MyAccount.keyConfig[configNum].axis.menuCancel.sign;
				}
				
				// There are two swap groups: a game action is checked only against game actions,
				// and a menu action only against menu actions. A game action and a menu action may
				// therefore share an axis, apart from the Missile and Gun rules above.
				if ( axisName != "MenuUp" && axisName != "MenuDown" && axisName != "MenuLeft" && axisName != "MenuRight"
				   && axisName != "MenuSubUp" && axisName != "MenuSubDown" && axisName != "MenuSubLeft" && axisName != "MenuSubRight"
				   && axisName != "MenuSelect" && axisName != "MenuCancel" )
				{
					// Example: pitchUp = (pad 0, axis 2, +) and throttleUp = (pad 0, axis 3, +).
					// Binding PitchUp to (0, 3, +) gives throttleUp (0, 2, +) here, and the
					// assignment below then sets pitchUp to (0, 3, +). If the target had no
					// binding, the displaced action takes over the target's old, cleared triple.
					if ( axisName != "PitchUp" && padId == Common.MyAccount.keyConfig[configNum].axis.pitchUp.padId && axis == Common.MyAccount.keyConfig[configNum].axis.pitchUp.axis && sign == Common.MyAccount.keyConfig[configNum].axis.pitchUp.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.pitchUp.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.pitchUp.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.pitchUp.sign = tmpSign;
					}
					if ( axisName != "PitchDown" && padId == Common.MyAccount.keyConfig[configNum].axis.pitchDown.padId && axis == Common.MyAccount.keyConfig[configNum].axis.pitchDown.axis && sign == Common.MyAccount.keyConfig[configNum].axis.pitchDown.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.pitchDown.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.pitchDown.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.pitchDown.sign = tmpSign;
					}
					if ( axisName != "RollLeft" && padId == Common.MyAccount.keyConfig[configNum].axis.rollLeft.padId && axis == Common.MyAccount.keyConfig[configNum].axis.rollLeft.axis && sign == Common.MyAccount.keyConfig[configNum].axis.rollLeft.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.rollLeft.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.rollLeft.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.rollLeft.sign = tmpSign;
					}
					if ( axisName != "RollRight" && padId == Common.MyAccount.keyConfig[configNum].axis.rollRight.padId && axis == Common.MyAccount.keyConfig[configNum].axis.rollRight.axis && sign == Common.MyAccount.keyConfig[configNum].axis.rollRight.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.rollRight.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.rollRight.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.rollRight.sign = tmpSign;
					}
					if ( axisName != "ThrottleUp" && padId == Common.MyAccount.keyConfig[configNum].axis.throttleUp.padId && axis == Common.MyAccount.keyConfig[configNum].axis.throttleUp.axis && sign == Common.MyAccount.keyConfig[configNum].axis.throttleUp.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.throttleUp.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.throttleUp.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.throttleUp.sign = tmpSign;
					}
					if ( axisName != "ThrottleDown" && padId == Common.MyAccount.keyConfig[configNum].axis.throttleDown.padId && axis == Common.MyAccount.keyConfig[configNum].axis.throttleDown.axis && sign == Common.MyAccount.keyConfig[configNum].axis.throttleDown.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.throttleDown.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.throttleDown.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.throttleDown.sign = tmpSign;
					}
					if ( axisName != "YawLeft" && padId == Common.MyAccount.keyConfig[configNum].axis.yawLeft.padId && axis == Common.MyAccount.keyConfig[configNum].axis.yawLeft.axis && sign == Common.MyAccount.keyConfig[configNum].axis.yawLeft.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.yawLeft.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.yawLeft.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.yawLeft.sign = tmpSign;
					}
					if ( axisName != "YawRight" && padId == Common.MyAccount.keyConfig[configNum].axis.yawRight.padId && axis == Common.MyAccount.keyConfig[configNum].axis.yawRight.axis && sign == Common.MyAccount.keyConfig[configNum].axis.yawRight.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.yawRight.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.yawRight.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.yawRight.sign = tmpSign;
					}
					if ( axisName != "CameraUp" && padId == Common.MyAccount.keyConfig[configNum].axis.cameraUp.padId && axis == Common.MyAccount.keyConfig[configNum].axis.cameraUp.axis && sign == Common.MyAccount.keyConfig[configNum].axis.cameraUp.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.cameraUp.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.cameraUp.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.cameraUp.sign = tmpSign;
					}
					if ( axisName != "CameraDown" && padId == Common.MyAccount.keyConfig[configNum].axis.cameraDown.padId && axis == Common.MyAccount.keyConfig[configNum].axis.cameraDown.axis && sign == Common.MyAccount.keyConfig[configNum].axis.cameraDown.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.cameraDown.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.cameraDown.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.cameraDown.sign = tmpSign;
					}
					if ( axisName != "CameraLeft" && padId == Common.MyAccount.keyConfig[configNum].axis.cameraLeft.padId && axis == Common.MyAccount.keyConfig[configNum].axis.cameraLeft.axis && sign == Common.MyAccount.keyConfig[configNum].axis.cameraLeft.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.cameraLeft.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.cameraLeft.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.cameraLeft.sign = tmpSign;
					}
					if ( axisName != "CameraRight" && padId == Common.MyAccount.keyConfig[configNum].axis.cameraRight.padId && axis == Common.MyAccount.keyConfig[configNum].axis.cameraRight.axis && sign == Common.MyAccount.keyConfig[configNum].axis.cameraRight.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.cameraRight.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.cameraRight.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.cameraRight.sign = tmpSign;
					}
					if ( axisName != "Missile" && padId == Common.MyAccount.keyConfig[configNum].axis.missile.padId && axis == Common.MyAccount.keyConfig[configNum].axis.missile.axis && sign == Common.MyAccount.keyConfig[configNum].axis.missile.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.missile.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.missile.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.missile.sign = tmpSign;
					}
					if ( axisName != "Gun" && padId == Common.MyAccount.keyConfig[configNum].axis.gun.padId && axis == Common.MyAccount.keyConfig[configNum].axis.gun.axis && sign == Common.MyAccount.keyConfig[configNum].axis.gun.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.gun.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.gun.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.gun.sign = tmpSign;
					}
					if ( axisName != "Target" && padId == Common.MyAccount.keyConfig[configNum].axis.target.padId && axis == Common.MyAccount.keyConfig[configNum].axis.target.axis && sign == Common.MyAccount.keyConfig[configNum].axis.target.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.target.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.target.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.target.sign = tmpSign;
					}
					if ( axisName != "TargetReverse" && padId == Common.MyAccount.keyConfig[configNum].axis.targetReverse.padId && axis == Common.MyAccount.keyConfig[configNum].axis.targetReverse.axis && sign == Common.MyAccount.keyConfig[configNum].axis.targetReverse.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.targetReverse.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.targetReverse.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.targetReverse.sign = tmpSign;
					}
					if ( axisName != "Weapon" && padId == Common.MyAccount.keyConfig[configNum].axis.weapon.padId && axis == Common.MyAccount.keyConfig[configNum].axis.weapon.axis && sign == Common.MyAccount.keyConfig[configNum].axis.weapon.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.weapon.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.weapon.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.weapon.sign = tmpSign;
					}
					if ( axisName != "Radar" && padId == Common.MyAccount.keyConfig[configNum].axis.radar.padId && axis == Common.MyAccount.keyConfig[configNum].axis.radar.axis && sign == Common.MyAccount.keyConfig[configNum].axis.radar.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.radar.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.radar.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.radar.sign = tmpSign;
					}
					if ( axisName != "Pause" && padId == Common.MyAccount.keyConfig[configNum].axis.pause.padId && axis == Common.MyAccount.keyConfig[configNum].axis.pause.axis && sign == Common.MyAccount.keyConfig[configNum].axis.pause.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.pause.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.pause.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.pause.sign = tmpSign;
					}
					if ( axisName != "Flare" && padId == Common.MyAccount.keyConfig[configNum].axis.flare.padId && axis == Common.MyAccount.keyConfig[configNum].axis.flare.axis && sign == Common.MyAccount.keyConfig[configNum].axis.flare.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.flare.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.flare.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.flare.sign = tmpSign;
					}
					if ( axisName != "Limiter" && padId == Common.MyAccount.keyConfig[configNum].axis.limiter.padId && axis == Common.MyAccount.keyConfig[configNum].axis.limiter.axis && sign == Common.MyAccount.keyConfig[configNum].axis.limiter.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.limiter.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.limiter.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.limiter.sign = tmpSign;
					}
					if ( axisName != "ViewMode" && padId == Common.MyAccount.keyConfig[configNum].axis.viewMode.padId && axis == Common.MyAccount.keyConfig[configNum].axis.viewMode.axis && sign == Common.MyAccount.keyConfig[configNum].axis.viewMode.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.viewMode.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.viewMode.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.viewMode.sign = tmpSign;
					}
					if ( axisName != "HudMode" && padId == Common.MyAccount.keyConfig[configNum].axis.hudMode.padId && axis == Common.MyAccount.keyConfig[configNum].axis.hudMode.axis && sign == Common.MyAccount.keyConfig[configNum].axis.hudMode.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.hudMode.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.hudMode.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.hudMode.sign = tmpSign;
					}
				}
				else
				{
					// Menu group: the eight directions plus MenuSelect and MenuCancel swap only
					// among themselves.
					if ( axisName != "MenuUp" && padId == Common.MyAccount.keyConfig[configNum].axis.menuUp.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuUp.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuUp.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.menuUp.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.menuUp.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.menuUp.sign = tmpSign;
					}
					if ( axisName != "MenuDown" && padId == Common.MyAccount.keyConfig[configNum].axis.menuDown.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuDown.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuDown.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.menuDown.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.menuDown.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.menuDown.sign = tmpSign;
					}
					if ( axisName != "MenuLeft" && padId == Common.MyAccount.keyConfig[configNum].axis.menuLeft.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuLeft.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuLeft.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.menuLeft.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.menuLeft.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.menuLeft.sign = tmpSign;
					}
					if ( axisName != "MenuRight" && padId == Common.MyAccount.keyConfig[configNum].axis.menuRight.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuRight.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuRight.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.menuRight.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.menuRight.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.menuRight.sign = tmpSign;
					}

					if ( axisName != "MenuSubUp" && padId == Common.MyAccount.keyConfig[configNum].axis.menuSubUp.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuSubUp.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuSubUp.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.menuSubUp.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.menuSubUp.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.menuSubUp.sign = tmpSign;
					}
					if ( axisName != "MenuSubDown" && padId == Common.MyAccount.keyConfig[configNum].axis.menuSubDown.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuSubDown.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuSubDown.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.menuSubDown.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.menuSubDown.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.menuSubDown.sign = tmpSign;
					}
					if ( axisName != "MenuSubLeft" && padId == Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.sign = tmpSign;
					}
					if ( axisName != "MenuSubRight" && padId == Common.MyAccount.keyConfig[configNum].axis.menuSubRight.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuSubRight.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuSubRight.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.menuSubRight.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.menuSubRight.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.menuSubRight.sign = tmpSign;
					}

					// MenuSelect and MenuCancel belong to the menu group; binding MenuUp to
					// MenuSelect's axis, for example, moves MenuUp's old axis onto MenuSelect.
					if ( axisName != "MenuSelect" && padId == Common.MyAccount.keyConfig[configNum].axis.menuSelect.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuSelect.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuSelect.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.menuSelect.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.menuSelect.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.menuSelect.sign = tmpSign;
					}
					if ( axisName != "MenuCancel" && padId == Common.MyAccount.keyConfig[configNum].axis.menuCancel.padId && axis == Common.MyAccount.keyConfig[configNum].axis.menuCancel.axis && sign == Common.MyAccount.keyConfig[configNum].axis.menuCancel.sign)
					{
						Common.MyAccount.keyConfig[configNum].axis.menuCancel.padId = tmpPadId;
						Common.MyAccount.keyConfig[configNum].axis.menuCancel.axis = tmpAxis;
						Common.MyAccount.keyConfig[configNum].axis.menuCancel.sign = tmpSign;
					}
				}
			}

			// Final assignment, reached for any axis other than -1; an unrecognised axisName
			// matches none of these blocks and is not stored.
			if (axisName == "PitchUp")
			{
				Common.MyAccount.keyConfig[configNum].axis.pitchUp.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.pitchUp.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.pitchUp.sign = sign;
			}
			if (axisName == "PitchDown")
			{
				Common.MyAccount.keyConfig[configNum].axis.pitchDown.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.pitchDown.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.pitchDown.sign = sign;
			}
			if (axisName == "RollLeft")
			{
				Common.MyAccount.keyConfig[configNum].axis.rollLeft.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.rollLeft.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.rollLeft.sign = sign;
			}
			if (axisName == "RollRight")
			{
				Common.MyAccount.keyConfig[configNum].axis.rollRight.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.rollRight.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.rollRight.sign = sign;
			}
			if (axisName == "ThrottleUp")
			{
				Common.MyAccount.keyConfig[configNum].axis.throttleUp.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.throttleUp.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.throttleUp.sign = sign;
			}
			if (axisName == "ThrottleDown")
			{
				Common.MyAccount.keyConfig[configNum].axis.throttleDown.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.throttleDown.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.throttleDown.sign = sign;
			}
			if (axisName == "YawLeft")
			{
				Common.MyAccount.keyConfig[configNum].axis.yawLeft.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.yawLeft.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.yawLeft.sign = sign;
			}
			if (axisName == "YawRight")
			{
				Common.MyAccount.keyConfig[configNum].axis.yawRight.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.yawRight.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.yawRight.sign = sign;
			}
			if (axisName == "CameraUp")
			{
				Common.MyAccount.keyConfig[configNum].axis.cameraUp.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.cameraUp.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.cameraUp.sign = sign;
			}
			if (axisName == "CameraDown")
			{
				Common.MyAccount.keyConfig[configNum].axis.cameraDown.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.cameraDown.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.cameraDown.sign = sign;
			}
			if (axisName == "CameraLeft")
			{
				Common.MyAccount.keyConfig[configNum].axis.cameraLeft.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.cameraLeft.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.cameraLeft.sign = sign;
			}
			if (axisName == "CameraRight")
			{
				Common.MyAccount.keyConfig[configNum].axis.cameraRight.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.cameraRight.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.cameraRight.sign = sign;
			}
			if (axisName == "MenuUp")
			{
				Common.MyAccount.keyConfig[configNum].axis.menuUp.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.menuUp.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.menuUp.sign = sign;
			}
			if (axisName == "MenuDown")
			{
				Common.MyAccount.keyConfig[configNum].axis.menuDown.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.menuDown.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.menuDown.sign = sign;
			}
			if (axisName == "MenuLeft")
			{
				Common.MyAccount.keyConfig[configNum].axis.menuLeft.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.menuLeft.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.menuLeft.sign = sign;
			}
			if (axisName == "MenuRight")
			{
				Common.MyAccount.keyConfig[configNum].axis.menuRight.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.menuRight.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.menuRight.sign = sign;
			}

			if (axisName == "MenuSubUp")
			{
				Common.MyAccount.keyConfig[configNum].axis.menuSubUp.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.menuSubUp.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.menuSubUp.sign = sign;
			}
			if (axisName == "MenuSubDown")
			{
				Common.MyAccount.keyConfig[configNum].axis.menuSubDown.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.menuSubDown.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.menuSubDown.sign = sign;
			}
			if (axisName == "MenuSubLeft")
			{
				Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.menuSubLeft.sign = sign;
			}
			if (axisName == "MenuSubRight")
			{
				Common.MyAccount.keyConfig[configNum].axis.menuSubRight.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.menuSubRight.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.menuSubRight.sign = sign;
			}

			if (axisName == "Missile")
			{
				Common.MyAccount.keyConfig[configNum].axis.missile.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.missile.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.missile.sign = sign;
			}
			if (axisName == "Gun")
			{
				Common.MyAccount.keyConfig[configNum].axis.gun.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.gun.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.gun.sign = sign;
			}
			if (axisName == "Target")
			{
				Common.MyAccount.keyConfig[configNum].axis.target.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.target.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.target.sign = sign;
			}
			if (axisName == "TargetReverse")
			{
				Common.MyAccount.keyConfig[configNum].axis.targetReverse.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.targetReverse.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.targetReverse.sign = sign;
			}
			if (axisName == "Weapon")
			{
				Common.MyAccount.keyConfig[configNum].axis.weapon.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.weapon.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.weapon.sign = sign;
			}
			if (axisName == "Radar")
			{
				Common.MyAccount.keyConfig[configNum].axis.radar.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.radar.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.radar.sign = sign;
			}
			if (axisName == "Pause")
			{
				Common.MyAccount.keyConfig[configNum].axis.pause.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.pause.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.pause.sign = sign;
			}
			if (axisName == "Flare")
			{
				Common.MyAccount.keyConfig[configNum].axis.flare.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.flare.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.flare.sign = sign;
			}
			if (axisName == "Limiter")
			{
				Common.MyAccount.keyConfig[configNum].axis.limiter.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.limiter.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.limiter.sign = sign;
			}
			if (axisName == "ViewMode")
			{
				Common.MyAccount.keyConfig[configNum].axis.viewMode.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.viewMode.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.viewMode.sign = sign;
			}
			if (axisName == "HudMode")
			{
				Common.MyAccount.keyConfig[configNum].axis.hudMode.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.hudMode.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.hudMode.sign = sign;
			}
			
			// MenuSelect and MenuCancel are stored like every other axis; SavePadConfig writes
			// them back out through AxisCodeToAxisString.
			if (axisName == "MenuSelect")
			{
				Common.MyAccount.keyConfig[configNum].axis.menuSelect.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.menuSelect.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.menuSelect.sign = sign;
			}
			if (axisName == "MenuCancel")
			{
				Common.MyAccount.keyConfig[configNum].axis.menuCancel.padId = padId;
				Common.MyAccount.keyConfig[configNum].axis.menuCancel.axis = axis;
				Common.MyAccount.keyConfig[configNum].axis.menuCancel.sign = sign;
			}

		}
		
	}

	/// <summary>
	/// Binds a pad button KeyCode to the action buttonName in slot configNum, using the same scheme
	/// as SetTargetAxis. Menu buttons may not take the current Missile or Gun button, and a new
	/// Missile or Gun button clears any equal menu button. Duplicates are swapped within the game
	/// group or within the six-button menu group. KeyCode.None skips clearing and swapping and just
	/// unbinds the target.
	/// </summary>
	public static void SetTargetButton( int configNum , string buttonName, KeyCode keyCode)
	{
		KeyCode tmpKeyCode = KeyCode.None;

 		// These refusals run before the None check, so they also apply to None. While Gun is
 		// unbound, MenuSelect cannot be set to None, and the same holds for MenuCancel while
 		// Missile is unbound and for the four menu directions while either of them is.
 		if (buttonName == "MenuSelect" && keyCode == Common.MyAccount.keyConfig[configNum].button.gun) return;
		if (buttonName == "MenuCancel" && keyCode == Common.MyAccount.keyConfig[configNum].button.missile) return;
		if (buttonName == "MenuUp" || buttonName == "MenuDown" || buttonName == "MenuLeft" || buttonName == "MenuRight")
		{
			if (keyCode == Common.MyAccount.keyConfig[configNum].button.gun) return;
		}
		if (buttonName == "MenuUp" || buttonName == "MenuDown" || buttonName == "MenuLeft" || buttonName == "MenuRight")
		{
			if (keyCode == Common.MyAccount.keyConfig[configNum].button.missile) return;
		}

		if ( keyCode != KeyCode.None )
		{


			// Missile clears MenuCancel and Gun clears MenuSelect, and both clear any equal menu
			// direction. Buttons have no sub-menu entries.
			if (buttonName == "Missile" && keyCode == Common.MyAccount.keyConfig[configNum].button.menuCancel)
			{
				Common.MyAccount.keyConfig[configNum].button.menuCancel = KeyCode.None;
			}
			if (buttonName == "Gun" && keyCode == Common.MyAccount.keyConfig[configNum].button.menuSelect)
			{
				Common.MyAccount.keyConfig[configNum].button.menuSelect = KeyCode.None;
			}
			
			
			if (buttonName == "Missile" && keyCode == Common.MyAccount.keyConfig[configNum].button.menuUp)
			{
				Common.MyAccount.keyConfig[configNum].button.menuUp = KeyCode.None;
			}
			if (buttonName == "Gun" && keyCode == Common.MyAccount.keyConfig[configNum].button.menuUp)
			{
				Common.MyAccount.keyConfig[configNum].button.menuUp = KeyCode.None;
			}
			
			if (buttonName == "Missile" && keyCode == Common.MyAccount.keyConfig[configNum].button.menuDown)
			{
				Common.MyAccount.keyConfig[configNum].button.menuDown = KeyCode.None;
			}
			if (buttonName == "Gun" && keyCode == Common.MyAccount.keyConfig[configNum].button.menuDown)
			{
				Common.MyAccount.keyConfig[configNum].button.menuDown = KeyCode.None;
			}
			
			if (buttonName == "Missile" && keyCode == Common.MyAccount.keyConfig[configNum].button.menuLeft)
			{
				Common.MyAccount.keyConfig[configNum].button.menuLeft = KeyCode.None;
			}
			if (buttonName == "Gun" && keyCode == Common.MyAccount.keyConfig[configNum].button.menuLeft)
			{
				Common.MyAccount.keyConfig[configNum].button.menuLeft = KeyCode.None;
			}
			
			if (buttonName == "Missile" && keyCode == Common.MyAccount.keyConfig[configNum].button.menuRight)
			{
				Common.MyAccount.keyConfig[configNum].button.menuRight = KeyCode.None;
			}
			if (buttonName == "Gun" && keyCode == Common.MyAccount.keyConfig[configNum].button.menuRight)
			{
				Common.MyAccount.keyConfig[configNum].button.menuRight = KeyCode.None;
			}


			// Previous button of the target. It stays None for an unknown name, in which case
			// every button holding keyCode in the game group is cleared and nothing is assigned.
			if (buttonName == "Missile")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.missile;
			}
			if (buttonName == "Gun")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.gun;
			}
			if (buttonName == "Target")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.target;
			}
			if (buttonName == "TargetReverse")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.targetReverse;
			}
			if (buttonName == "Weapon")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.weapon;
			}
			if (buttonName == "Flare")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.flare;
			}
			if (buttonName == "Limiter")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.limiter;
			}
			if (buttonName == "Radar")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.radar;
			}
			if (buttonName == "Pause")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.pause;
			}
			if (buttonName == "ThrottleUp")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.throttleUp;
			}
			if (buttonName == "ThrottleDown")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.throttleDown;
			}
			if (buttonName == "YawLeft")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.yawLeft;
			}
			if (buttonName == "YawRight")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.yawRight;
			}
			if (buttonName == "PitchUp")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.pitchUp;
			}
			if (buttonName == "PitchDown")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.pitchDown;
			}
			if (buttonName == "RollLeft")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.rollLeft;
			}
			if (buttonName == "RollRight")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.rollRight;
			}
			if (buttonName == "ViewMode")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.viewMode;
			}
			if (buttonName == "HudMode")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.hudMode;
			}
			if (buttonName == "MenuUp")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.menuUp;
			}
			if (buttonName == "MenuDown")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.menuDown;
			}
			if (buttonName == "MenuLeft")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.menuLeft;
			}
			if (buttonName == "MenuRight")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.menuRight;
			}
			if (buttonName == "MenuSelect")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.menuSelect;
			}
			if (buttonName == "MenuCancel")
			{
				tmpKeyCode = Common.MyAccount.keyConfig[configNum].button.menuCancel;
			}

			
			// Game group: the 19 non-menu buttons. Example: gun = Joystick1Button1 and flare =
			// Joystick1Button2. Binding Gun to Joystick1Button2 gives flare Joystick1Button1, and
			// gun is then set to Joystick1Button2.
			if (buttonName != "MenuUp" && buttonName != "MenuDown" && buttonName != "MenuLeft" && buttonName != "MenuRight" && buttonName != "MenuSelect" && buttonName != "MenuCancel")
			{
				if (Common.MyAccount.keyConfig[configNum].button.missile == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.missile = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.gun == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.gun = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.target == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.target = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.targetReverse == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.targetReverse = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.weapon == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.weapon = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.flare == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.flare = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.limiter == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.limiter = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.radar == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.radar = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.pause == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.pause = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.throttleUp == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.throttleUp = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.throttleDown == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.throttleDown = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.yawLeft == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.yawLeft = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.yawRight == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.yawRight = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.pitchUp == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.pitchUp = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.pitchDown == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.pitchDown = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.rollLeft == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.rollLeft = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.rollRight == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.rollRight = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.viewMode == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.viewMode = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.hudMode == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.hudMode = tmpKeyCode;
				}
			}
			else
			{
				// Menu group: the four directions plus MenuSelect and MenuCancel swap only among
				// themselves.
				if (Common.MyAccount.keyConfig[configNum].button.menuUp == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.menuUp = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.menuDown == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.menuDown = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.menuLeft == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.menuLeft = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.menuRight == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.menuRight = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.menuSelect == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.menuSelect = tmpKeyCode;
				}
				if (Common.MyAccount.keyConfig[configNum].button.menuCancel == keyCode)
				{
					Common.MyAccount.keyConfig[configNum].button.menuCancel = tmpKeyCode;
				}
			}
		}
		
		// This assignment runs for None as well, which is how a button is unbound.
		if (buttonName == "Missile")
		{
			Input.ResetInputAxes();
			Common.MyAccount.keyConfig[configNum].button.missile = keyCode;
		}
		if (buttonName == "Gun")
		{
			Input.ResetInputAxes();
			Common.MyAccount.keyConfig[configNum].button.gun = keyCode;
		}
		if (buttonName == "Target")
		{
			Common.MyAccount.keyConfig[configNum].button.target = keyCode;
		}
		if (buttonName == "TargetReverse")
		{
			Common.MyAccount.keyConfig[configNum].button.targetReverse = keyCode;
		}
		if (buttonName == "Weapon")
		{
			Common.MyAccount.keyConfig[configNum].button.weapon = keyCode;
		}
		if (buttonName == "Flare")
		{
			Common.MyAccount.keyConfig[configNum].button.flare = keyCode;
		}
		if (buttonName == "Limiter")
		{
			Common.MyAccount.keyConfig[configNum].button.limiter = keyCode;
		}
		if (buttonName == "Radar")
		{
			Common.MyAccount.keyConfig[configNum].button.radar = keyCode;
		}
		if (buttonName == "Pause")
		{
			Common.MyAccount.keyConfig[configNum].button.pause = keyCode;
		}
		if (buttonName == "ThrottleUp")
		{
			Common.MyAccount.keyConfig[configNum].button.throttleUp = keyCode;
		}
		if (buttonName == "ThrottleDown")
		{
			Common.MyAccount.keyConfig[configNum].button.throttleDown = keyCode;
		}
		if (buttonName == "YawLeft")
		{
			Common.MyAccount.keyConfig[configNum].button.yawLeft = keyCode;
		}
		if (buttonName == "YawRight")
		{
			Common.MyAccount.keyConfig[configNum].button.yawRight = keyCode;
		}
		if (buttonName == "PitchUp")
		{
			Common.MyAccount.keyConfig[configNum].button.pitchUp = keyCode;
		}
		if (buttonName == "PitchDown")
		{
			Common.MyAccount.keyConfig[configNum].button.pitchDown = keyCode;
		}
		if (buttonName == "RollLeft")
		{
			Common.MyAccount.keyConfig[configNum].button.rollLeft = keyCode;
		}
		if (buttonName == "RollRight")
		{
			Common.MyAccount.keyConfig[configNum].button.rollRight = keyCode;
		}
		if (buttonName == "ViewMode")
		{
			Common.MyAccount.keyConfig[configNum].button.viewMode = keyCode;
		}
		if (buttonName == "HudMode")
		{
			Common.MyAccount.keyConfig[configNum].button.hudMode = keyCode;
		}
		if (buttonName == "MenuUp")
		{
			Common.MyAccount.keyConfig[configNum].button.menuUp = keyCode;
		}
		if (buttonName == "MenuDown")
		{
			Common.MyAccount.keyConfig[configNum].button.menuDown = keyCode;
		}
		if (buttonName == "MenuLeft")
		{
			Common.MyAccount.keyConfig[configNum].button.menuLeft = keyCode;
		}
		if (buttonName == "MenuRight")
		{
			Common.MyAccount.keyConfig[configNum].button.menuRight = keyCode;
		}
		if (buttonName == "MenuSelect")
		{
			Common.MyAccount.keyConfig[configNum].button.menuSelect = keyCode;
		}
		if (buttonName == "MenuCancel")
		{
			Common.MyAccount.keyConfig[configNum].button.menuCancel = keyCode;
		}
	}
	
	
	
	
	
	
}
