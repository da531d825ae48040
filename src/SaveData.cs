/*
 * Defines the serializable layout of saved data: a list of accounts, each with settings,
 * statistics, campaign and mission results, unlocks and an achievement table, plus input
 * configuration per device. Only field defaults live here; the classes hold no logic, so other
 * code fills, reads and writes them. Keyboard and pad bindings come in pairs: a Config class with
 * Unity KeyCode or AxisCode defaults, and a String class with string fields of the same names. The
 * presets bundle the string forms with sensitivity values.
 */
using System.Collections.Generic;
using UnityEngine;
using Serialize;

/// <summary>
/// Achievement flags keyed by string, stored as a table of SaveDataAchievementPair entries through
/// TableBase from the Serialize namespace.
/// </summary>
[System.Serializable]
public class SaveDataAchievementTable : TableBase<string, bool, SaveDataAchievementPair>
{
}

[System.Serializable]
public class SaveDataAchievementPair : KeyAndValue<string, bool>
{
}

/// <summary>
/// Same key and value pattern as the bool pair, with a float value here and an int value in the
/// next class.
/// </summary>
[System.Serializable]
public class SaveDataAchievementFloat : KeyAndValue<string, float>
{
}

[System.Serializable]
public class SaveDataAchievementInt : KeyAndValue<string, int>
{
}

[System.Serializable]
public class SaveData
{
	public int usingAccountID;
	public Account[] account;

	/// <summary>
	/// A pad preset holds the joysticks it was set up with, the deadzone and sensitivities, and the
	/// bindings in string form.
	/// </summary>
	[System.Serializable]
	public class PadPreset
	{
		public List<PadList> joysticks;
		public float	padAxisDeadZone;
		public float	padAxisSensitivity;
		public PadAxisString	axis;
		public float	padButtonSensitivity;
		public PadButtonString	button;
	}

	[System.Serializable]
	public class KeyboardPreset
	{
		public float	keyboardSensitivity;
		public KeyboardString	keyboard;
	}

	[System.Serializable]
	public class KeyboardConfig
	{
		/// <summary>
		/// Default keyboard bindings. Pitch up is on DownArrow and pitch down on UpArrow, the
		/// reverse of menuUp and menuDown, so the same arrow keys drive the menu one way and pitch
		/// the other way.
		/// </summary>
		public KeyCode	missile		= KeyCode.Z;
		public KeyCode	gun			= KeyCode.X;
		public KeyCode	target		= KeyCode.A;
		public KeyCode	targetReverse	= KeyCode.D;
		public KeyCode	weapon		= KeyCode.S;
		public KeyCode	radar		= KeyCode.LeftControl;
		public KeyCode	pause		= KeyCode.Space;
		public KeyCode	flare		= KeyCode.LeftShift;
		public KeyCode	limiter		= KeyCode.LeftAlt;
		public KeyCode	pitchUp		= KeyCode.DownArrow;
		public KeyCode	pitchDown	= KeyCode.UpArrow;
		public KeyCode	rollLeft	= KeyCode.LeftArrow;
		public KeyCode	rollRight	= KeyCode.RightArrow;
		public KeyCode	throttleUp	= KeyCode.C;
		public KeyCode	throttleDown	= KeyCode.V;
		public KeyCode	yawLeft		= KeyCode.E;
		public KeyCode	yawRight		= KeyCode.R;
		public KeyCode	viewMode		= KeyCode.F1;
		public KeyCode	hudMode		= KeyCode.F2;
		public KeyCode	menuUp		= KeyCode.UpArrow;
		public KeyCode	menuDown		= KeyCode.DownArrow;
		public KeyCode	menuLeft	= KeyCode.LeftArrow;
		public KeyCode	menuRight	= KeyCode.RightArrow;
		public KeyCode	menuSelect	= KeyCode.Return;
		public KeyCode	menuCancel	= KeyCode.Backspace;
	}

	/// <summary>
	/// Mirrors the flight entries of KeyboardConfig as strings; unlike PadButtonString, it has no
	/// menu fields.
	/// </summary>
	[System.Serializable]
	public class KeyboardString
	{
		public string	missile;
		public string	gun;
		public string	target;
		public string	targetReverse;
		public string	weapon;
		public string	radar;
		public string	pause;
		public string	flare;
		public string	limiter;
		public string	pitchUp;
		public string	pitchDown;
		public string	rollLeft;
		public string	rollRight;
		public string	throttleUp;
		public string	throttleDown;
		public string	yawLeft;
		public string	yawRight;
		public string	viewMode;
		public string	hudMode;
	}

	[System.Serializable]
	public class PadButtonConfig
	{
		/// <summary>
		/// Unity's Joystick1Button codes name buttons on the first joystick. KeyCode.None leaves an
		/// action with no pad button; for pitch, roll, throttle and the menu directions,
		/// PadAxisConfig gives AxisCode defaults instead.
		/// </summary>
		public KeyCode	missile		= KeyCode.Joystick1Button1;
		public KeyCode	gun			= KeyCode.Joystick1Button0;
		public KeyCode	target		= KeyCode.Joystick1Button2;
		public KeyCode	targetReverse	= KeyCode.None;
		public KeyCode	weapon		= KeyCode.Joystick1Button3;
		public KeyCode	radar		= KeyCode.Joystick1Button7;
		public KeyCode	pause		= KeyCode.Joystick1Button6;
		public KeyCode	flare		= KeyCode.Joystick1Button9;
		public KeyCode	limiter		= KeyCode.Joystick1Button8;
		public KeyCode	pitchUp		= KeyCode.None;
		public KeyCode	pitchDown	= KeyCode.None;
		public KeyCode	rollLeft	= KeyCode.None;
		public KeyCode	rollRight	= KeyCode.None;
		public KeyCode	throttleUp	= KeyCode.None;
		public KeyCode	throttleDown	= KeyCode.None;
		public KeyCode	yawLeft		= KeyCode.Joystick1Button4;
		public KeyCode	yawRight		= KeyCode.Joystick1Button5;
		public KeyCode	viewMode		= KeyCode.None;
		public KeyCode	hudMode		= KeyCode.None;
		public KeyCode	menuUp		= KeyCode.None;
		public KeyCode	menuDown		= KeyCode.None;
		public KeyCode	menuLeft	= KeyCode.None;
		public KeyCode	menuRight	= KeyCode.None;
		public KeyCode	menuSelect	= KeyCode.None;
		public KeyCode	menuCancel	= KeyCode.None;
	}

	[System.Serializable]
	public class PadButtonString
	{
		public string	missile;
		public string	gun;
		public string	target;
		public string	targetReverse;
		public string	weapon;
		public string	radar;
		public string	pause;
		public string	flare;
		public string	limiter;
		public string	pitchUp;
		public string	pitchDown;
		public string	rollLeft;
		public string	rollRight;
		public string	throttleUp;
		public string	throttleDown;
		public string	yawLeft;
		public string	yawRight;
		public string	viewMode;
		public string	hudMode;
		public string menuUp;
		public string menuDown;
		public string menuLeft;
		public string menuRight;
		public string menuSelect;
		public string menuCancel;
	}

	[System.Serializable]
	public class PadAxisConfig
	{
		/// <summary>
		/// Each up/down or left/right pair shares its first two AxisCode arguments and differs only
		/// in the sign of the third, such as pitchUp (0, 2, 1) and pitchDown (0, 2, -1). The menu
		/// directions reuse the pitch and roll arguments, with menuUp taking the sign of pitchDown.
		/// </summary>
		public AxisCode	pitchUp = new AxisCode(0, 2, 1);
		public AxisCode	pitchDown = new AxisCode(0, 2, -1);
		public AxisCode	rollLeft = new AxisCode(0, 1, -1);
		public AxisCode	rollRight = new AxisCode(0, 1, 1);
		public AxisCode	throttleUp = new AxisCode(0, 3, -1);
		public AxisCode	throttleDown = new AxisCode(0, 3, 1);
		/// <summary>
		/// Yaw and every button-like action below share the default (-1, 0, 0), while each
		/// direction entry above starts with 0.
		/// </summary>
		public AxisCode	yawLeft	= new AxisCode(-1, 0, 0);
		public AxisCode	yawRight	= new AxisCode(-1, 0, 0);
		public AxisCode	cameraUp	= new AxisCode(0, 5, -1);
		public AxisCode	cameraDown	= new AxisCode(0, 5, 1);
		public AxisCode	cameraLeft	= new AxisCode(0, 4, -1);
		public AxisCode	cameraRight	= new AxisCode(0, 4, 1);
		public AxisCode	menuUp = new AxisCode(0, 2, -1);
		public AxisCode	menuDown = new AxisCode(0, 2, 1);
		public AxisCode	menuLeft = new AxisCode(0, 1, -1);
		public AxisCode	menuRight = new AxisCode(0, 1, 1);
		public AxisCode	menuSubUp = new AxisCode(0, 7, 1);
		public AxisCode	menuSubDown = new AxisCode(0, 7, -1);
		public AxisCode	menuSubLeft = new AxisCode(0, 6, -1);
		public AxisCode	menuSubRight = new AxisCode(0, 6, 1);

		public AxisCode	missile = new AxisCode(-1, 0, 0);
		public AxisCode	gun = new AxisCode(-1, 0, 0);
		public AxisCode	target = new AxisCode(-1, 0, 0);
		public AxisCode	targetReverse = new AxisCode(-1, 0, 0);
		public AxisCode	weapon = new AxisCode(-1, 0, 0);
		public AxisCode	radar = new AxisCode(-1, 0, 0);
		public AxisCode	pause = new AxisCode(-1, 0, 0);
		public AxisCode	flare = new AxisCode(-1, 0, 0);
		public AxisCode	limiter = new AxisCode(-1, 0, 0);
		public AxisCode	viewMode = new AxisCode(-1, 0, 0);
		public AxisCode	hudMode = new AxisCode(-1, 0, 0);
		public AxisCode menuSelect = new AxisCode(-1, 0, 0);
		public AxisCode menuCancel = new AxisCode(-1, 0, 0);
	}

	[System.Serializable]
	public class PadAxisString
	{
		public string	pitchUp;
		public string	pitchDown;
		public string	rollLeft;
		public string	rollRight;
		public string	throttleUp;
		public string	throttleDown;
		public string	yawLeft;
		public string	yawRight;
		public string	cameraUp;
		public string	cameraDown;
		public string	cameraLeft;
		public string	cameraRight;
		public string	menuUp;
		public string	menuDown;
		public string	menuLeft;
		public string	menuRight;
		public string	menuSubUp;
		public string	menuSubDown;
		public string	menuSubLeft;
		public string	menuSubRight;

		public string	missile;
		public string	gun;
		public string	target;
		public string	targetReverse;
		public string	weapon;
		public string	radar;
		public string	pause;
		public string	flare;
		public string	limiter;
		public string	viewMode;
		public string	hudMode;
		public string menuSelect;
		public string menuCancel;
	}

	[System.Serializable]
	public class KeyConfig
	{
		/// <summary>
		/// Sensitivities default to 0.5 and the pad deadzone to 0.1. The keyboard, axis and button
		/// fields have no initializer here, so a KeyConfig built with new holds null references
		/// until they are filled.
		/// </summary>
		public float	keyboardSensitivity = 0.5f;
		public float	padAxisDeadZone = 0.1f;
		public float	padAxisSensitivity = 0.5f;
		public float	padButtonSensitivity = 0.5f;

		public KeyboardConfig keyboard;
		public PadAxisConfig axis;
		public PadButtonConfig button;
	}

	[System.Serializable]
	public class PadList
	{
		public int id;
		public string name;
	}

	/// <summary>
	/// One player's profile; the value defaults below apply when an Account is constructed.
	/// </summary>
	[System.Serializable]
	public class Account
	{
		public string accountName;
		public string totalPlayTime;
		public bool useJoyPad = true;
		public int usingConfig;
		public bool targetViewMode = true;
		public Dictionary<int, string> padNameDict;
		public KeyConfig[] keyConfig;
		public List<PadList> padList;

		public bool showReplayInfo = true;
		public bool autoFlare = true;
		public bool autoRecovery = true;
		public bool aimAssist = true;
		public bool ciwsMode = true;
		/// <summary>
		/// Enum fields without an initializer start at their first member: ThirdPersonView, All,
		/// Meter, TargetPositionPrediction, Default and RiskyUnitsOnly.
		/// </summary>
		public ViewMode viewMode;
		public HUDMode hudMode;
		public SystemOfUnits systemOfUnits;
		public float playerCameraFovAngle = 45f;
		public bool enableSubtitle = true;
		public int colorListIndex;
		public ReticleMode reticleMode;
		public CameraZoomMode cameraZoomMode;
		public float playerCameraErrorPosY;
		public TargetSelectMode targetSelectMode;
		public string audioDevice;
		public float volumeSE = 1f;
		public float volumeVoice = 1f;
		public float volumeBGM = 1f;
		/// <summary>
		/// Display defaults: 1280 by 720, windowed because fullScreen starts false, antiAliasing 2,
		/// and a target of 60 frames per second.
		/// </summary>
		public int screenWidth = 1280;
		public int screenHeight = 720;
		public bool fullScreen;
		public int antiAliasing = 2;
		public bool enablePostEffects = true;
		public string quality = "Custom";
		public bool watarReflection = true;
		public bool missileSmoek = true;
		public bool cloud = true;
		public bool realTimeShadow = true;
		public bool realTimeLight = true;
		public int targetFrameRate = 60;
		/// <summary>
		/// Starts as the literal string undefined, not as an empty string.
		/// </summary>
		public string language = "undefined";
		public bool showFrameRate;

		/// <summary>
		/// Lifetime counters, all starting at 0.
		/// </summary>
		public int	totalScore;
		public int	totalreborn;
		public int	destFighter;
		public int	destAir;
		public int	destGround;
		public int	destSea;

		public int	usingCampaignNumber;

		public CampaignList[] campaignList;
		public MissionClearData[] clearData;

		public string usingUnitName;
		public string[] usingWeaponName;
		public string[] unlockUnitName;
		public string[] unlockWeaponName;

		public bool[] medalFlag;

		public SaveDataAchievementTable achievementTable;

		/// <summary>
		/// Enum members get the implicit values 0, 1 and so on in declaration order, so inserting a
		/// member ahead of others changes the number of every member after it.
		/// </summary>
		public enum ViewMode
		{
			ThirdPersonView,
			CockpitView,
		}
		public enum HUDMode
		{
			All,
			Meter,
			Non,
		}
		public enum SystemOfUnits
		{
			Meter,
			MileFoot,
		}
		public enum ReticleMode
		{
			TargetPositionPrediction,
			BulletImpactPositionPrediction,
		}
		public enum CameraZoomMode
		{
			Default,
			Tele,
			Wide,
			FishEye,
		}
		public enum TargetSelectMode
		{
			RiskyUnitsOnly,
			AllUnits,
		}
		public enum ColorMode
		{
			Default,
			BarrierFree,
		}

		/// <summary>
		/// campaignLastTime starts as an empty string and the int fields start at 0.
		/// </summary>
		[System.Serializable]
		public class CampaignList
		{
			public int	campaignDifficulty;
			public int campaignNumber;
			public int campaignScore;
			public int campaignReborn;
			public string campaignLastTime = string.Empty;
		}

		/// <summary>
		/// Five arrays with no initializer and no length rule here; they stay null until whatever
		/// builds the data creates them.
		/// </summary>
		[System.Serializable]
		public class MissionClearData
		{
			public float[] clearTime;
			public int[] score;
			public int[] rank;
			public bool[] allDestroyed;
			public bool[] clearStatus;
		}
	}
}
