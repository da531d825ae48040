using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Title ▸ Options and its screens, driven with keys; what they change is read back from the save after a restart.
public class OptionsTests : GameTest
{
	static void Keys(params KeyCode[] keys)
	{
		foreach (KeyCode key in keys) Press(key);
	}

	static void Down(int times)
	{
		for (int i = 0; i < times; i++) Press(KeyCode.DownArrow);
	}

	static void Hold(KeyCode key, float seconds)
	{
		Input.SetKey(key, true);
		FrameLoop.RunSeconds(seconds);
		Input.SetKey(key, false);
		FrameLoop.RunSeconds(0.5f);
	}

	// Title ▸ Options, then the screen in that row of the options menu.
	static void OpenScreen(int row)
	{
		Start("Title");
		Down(2);
		Press(KeyCode.Return);
		Assert.Equal(">  Game settings", Focused);
		Down(row);
		Press(KeyCode.Return);
	}

	// Controller ▸ Key config #n ▸ the row of the key config menu.
	static void OpenKeyConfig(int slot, int row)
	{
		OpenScreen(4);
		Down(2 + slot);
		Press(KeyCode.Return);
		Down(row + 1);
		Press(KeyCode.Return);
	}

	// A new start of the game, which loads Save/SaveData.dat and applies it.
	static SaveData.Account AfterRestart(params string[] pads)
	{
		Restart();
		Input.SetJoystickNames(pads);
		Start("Title");
		return Common.MyAccount;
	}

	static bool Shown(string text) => GUIRecorder.Lines.Any(line => line.Trim() == text);

	[Fact]
	public void GameSettingsViewAndMissileInterceptionAreSaved()
	{
		OpenScreen(0);
		Press(KeyCode.Return);
		Keys(KeyCode.DownArrow, KeyCode.Return);
		Assert.True(Shown("> Cockpit view"));
		Down(10);
		Assert.Equal(">  Enemy missile interception", Focused);
		Keys(KeyCode.Return, KeyCode.DownArrow, KeyCode.Return);
		Assert.True(Shown("> Off"));

		SaveData.Account account = AfterRestart();
		Assert.Equal("CockpitView", account.viewMode.ToString());
		Assert.False(account.ciwsMode);
		Assert.False(ScriptFunction.ciwsMode);
	}

	[Fact]
	public void AudioVolumeIsAppliedToThePlayingBgmAtOnceAndSaved()
	{
		OpenScreen(1);
		Hold(KeyCode.LeftArrow, 1f);
		float volume = Common.MyAccount.volumeBGM;
		Assert.InRange(volume, 0.1f, 0.9f);
		Assert.True(Shown((volume * 100).ToString("F0")));
		AudioSource bgm = SystemManager.BgmPlayerLoop[SystemManager.CurrentBGMPlayerID].GetComponent<AudioSource>();
		Assert.Equal(volume * Common.MasterVolumeBGM, bgm.volume);
		Press(KeyCode.Escape);

		Assert.Equal(volume, AfterRestart().volumeBGM);
	}

	[Fact]
	public void CrossFadeFadesTheCurrentBgmSlotOutAndMakesTheOtherOneCurrent()
	{
		Start("Title");
		SystemManager.CrossFadeBGM(null, null);
		FrameLoop.RunSeconds(10f);
		Assert.Equal(1, SystemManager.CurrentBGMPlayerID);
		Assert.True(SystemManager.BgmPlayerLoop[0].GetComponent<AudioSource>().volume < 0.05f);
	}

	[Fact]
	public void ScreenFullScreenAndFrameRateAreSavedAndInForceAfterARestart()
	{
		OpenScreen(2);
		Keys(KeyCode.Return, KeyCode.DownArrow, KeyCode.Return);
		Assert.True(Shown("> Full screen"));
		Assert.True(UnityEngine.Screen.fullScreen);
		Down(2);
		Keys(KeyCode.Return, KeyCode.DownArrow, KeyCode.Return);
		Assert.True(Shown("> 30fps"));
		Assert.Equal(30, Time.captureFramerate);

		SaveData.Account account = AfterRestart();
		Assert.True(account.fullScreen);
		Assert.True(UnityEngine.Screen.fullScreen);
		Assert.Equal(30, account.targetFrameRate);
		Assert.Equal(30, Time.captureFramerate);
		Assert.Equal(30, Application.targetFrameRate);
	}

	[Fact]
	public void EffectsPresetSetsTheFiveFlagsTogether()
	{
		OpenScreen(3);
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
		Down(3);
		Press(KeyCode.Return);
		Assert.True(Shown("> Low"));

		SaveData.Account account = AfterRestart();
		Assert.False(account.watarReflection || account.missileSmoek || account.realTimeShadow || account.realTimeLight || account.cloud);
	}

	[Fact]
	public void ControllerInputDeviceAndConfigSlotAreSaved()
	{
		OpenScreen(4);
		Keys(KeyCode.Return, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
		Assert.True(Shown("> Keyboard only"));
		Keys(KeyCode.DownArrow, KeyCode.Return);
		Down(3);
		Press(KeyCode.Return);
		Assert.True(Shown("> #3"));

		SaveData.Account account = AfterRestart();
		Assert.False(account.useJoyPad);
		Assert.Equal(2, account.usingConfig);
	}

	[Fact]
	public void LanguageChangeGoesBackToTitleInThatLanguageAndIsSaved()
	{
		OpenScreen(5);
		Keys(KeyCode.Return, KeyCode.DownArrow, KeyCode.Return);
		Assert.Equal(">  Language", Focused);

		Keys(KeyCode.Return, KeyCode.Return);
		Assert.Equal("> アーケードモード", GUIRecorder.Lines[0]);

		Assert.Equal("jp", AfterRestart().language);
		Assert.Equal("> アーケードモード", GUIRecorder.Lines[0]);
	}

	[Fact]
	public void KeyBoundThroughMenuSettingKeyGoesToTheSlotInUseAndIsSaved()
	{
		OpenKeyConfig(1, 2);
		Press(KeyCode.DownArrow);
		Assert.Equal(">  Fire missile", Focused);
		Keys(KeyCode.Return, KeyCode.Return);
		Assert.Contains(">  Waiting for input", GUIRecorder.Lines);
		Press(KeyCode.Return);
		Assert.Contains(">  Waiting for input", GUIRecorder.Lines);
		Press(KeyCode.Q);
		Assert.DoesNotContain(">  Waiting for input", GUIRecorder.Lines);
		Assert.True(Shown("Q"));

		SaveData.Account account = AfterRestart();
		Assert.Equal(1, account.usingConfig);
		Assert.Equal(KeyCode.Q, account.keyConfig[1].keyboard.missile);
		Assert.Equal(KeyCode.Z, account.keyConfig[0].keyboard.missile);
	}

	// The pad bindings are kept over a restart only for pads that are plugged in: with none, every start
	// (SaveLoad.Load ▸ Controller.SwapPadId) writes the default pad layout again.
	[Fact]
	public void PadButtonBoundThroughMenuSettingButtonGoesToTheSlotInUseAndIsSaved()
	{
		Input.SetJoystickNames("Pad A");
		OpenKeyConfig(2, 1);
		Down(2);
		Assert.Equal(">  Fire gun", Focused);
		Keys(KeyCode.Return, KeyCode.Return);
		Assert.Contains(">  Waiting for input", GUIRecorder.Lines);
		Press(KeyCode.Joystick1Button7);
		Assert.DoesNotContain(">  Waiting for input", GUIRecorder.Lines);
		Assert.True(Shown("Pad1 Pad A Button8"));

		SaveData.Account account = AfterRestart("Pad A");
		Assert.Equal(2, account.usingConfig);
		Assert.Equal(KeyCode.Joystick1Button7, account.keyConfig[2].button.gun);
		Assert.NotEqual(KeyCode.Joystick1Button7, account.keyConfig[0].button.gun);
	}

	// A key already bound to another action goes to the new one and the other takes the old key; the gun key
	// is also the menu's cancel key, but while the picker waits it is only taken as the new key.
	[Fact]
	public void BindingAKeyInUseSwapsTheTwoActions()
	{
		OpenKeyConfig(0, 2);
		Keys(KeyCode.DownArrow, KeyCode.Return, KeyCode.Return, KeyCode.X);
		Assert.Equal(">  Fire missile", Focused);
		Assert.Equal(KeyCode.X, Common.MyAccount.keyConfig[0].keyboard.missile);
		Assert.Equal(KeyCode.Z, Common.MyAccount.keyConfig[0].keyboard.gun);

		SaveData.KeyboardConfig keys = AfterRestart().keyConfig[0].keyboard;
		Assert.Equal(KeyCode.X, keys.missile);
		Assert.Equal(KeyCode.Z, keys.gun);
	}

	[Fact]
	public void KeyboardSettingsFileIsSavedAndLoadedBack()
	{
		OpenKeyConfig(0, 3);
		Assert.Equal(new[] { ">  No settings files", "   Back to controller settings" }, GUIRecorder.Lines.Take(2));
		Keys(KeyCode.X, KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.Return);
		Keys(KeyCode.DownArrow, KeyCode.Return, KeyCode.Return, KeyCode.Q);
		Keys(KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.Return);
		string file = Directory.GetFiles("Save", "*.xml").Single();
		Assert.True(Shown(">  " + Path.GetFileName(file)));
		Keys(KeyCode.DownArrow, KeyCode.Return);
		Assert.Equal(KeyCode.Z, Common.MyAccount.keyConfig[0].keyboard.missile);

		// A .xml that is no settings file, beside it, gets an empty row of its own.
		File.WriteAllText("Save/notes.xml", "not a settings file");
		Keys(KeyCode.DownArrow, KeyCode.Return, KeyCode.DownArrow, KeyCode.Return);
		Assert.Contains(GUIRecorder.Lines, line => line.EndsWith(" Save/notes.xml"));
		Down(System.Array.IndexOf(Directory.GetFiles("Save", "*.xml"), file));
		Assert.Equal(">  " + file, Focused);
		Press(KeyCode.Return);
		Assert.Equal(KeyCode.Q, Common.MyAccount.keyConfig[0].keyboard.missile);
		Assert.Equal(KeyCode.Q, AfterRestart().keyConfig[0].keyboard.missile);
	}

	// With a pad plugged in: a preset sets the slot's pad layout; a pad settings file keeps it and gives it
	// back after another preset.
	[Fact]
	public void PadPresetAndPadSettingsFile()
	{
		Input.SetJoystickNames("Pad A");
		OpenKeyConfig(0, 4);
		Keys(KeyCode.DownArrow, KeyCode.Return);
		Assert.Equal(KeyCode.Joystick1Button2, Common.MyAccount.keyConfig[0].button.gun);

		Keys(KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.Return, KeyCode.UpArrow, KeyCode.UpArrow);
		Assert.Equal(">  Save pad settings file", Focused);
		Press(KeyCode.Return);
		string file = Directory.GetFiles("Save", "*_PadConfig.xml").Single();
		Keys(KeyCode.DownArrow, KeyCode.Return, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return, KeyCode.UpArrow);
		Assert.Equal(">  Reset with settings for recommended controller A", Focused);
		Press(KeyCode.Return);
		Assert.Equal(KeyCode.Joystick1Button0, Common.MyAccount.keyConfig[0].button.gun);

		Keys(KeyCode.UpArrow, KeyCode.Return);
		Assert.Equal(">  " + file, Focused);
		Press(KeyCode.Return);
		Assert.Equal(KeyCode.Joystick1Button2, Common.MyAccount.keyConfig[0].button.gun);
		Assert.Equal(KeyCode.Joystick1Button0, Common.MyAccount.keyConfig[0].button.weapon);
		Assert.Equal(KeyCode.Joystick1Button2, AfterRestart("Pad A").keyConfig[0].button.gun);
	}
}
