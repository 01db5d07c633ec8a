/*
 * Drives the menu scenes (main menu, mission selection, shop and loading) through Play's scripted
 * input. It checks saved preferences, visible buttons and the log of audio, ads, analytics and URL
 * output. Tests seed preferences with Launch; the first test also points PlayerPrefs at a
 * temporary file to show what a first launch writes and what a second launch reads back.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play {

	[Fact]
	public void FirstLaunchWritesDefaultsAndALaterLaunchKeepsWhatWasSaved() {
		string file = Path.GetTempFileName();
		// The temporary file is deleted so the first Commands.Start sees no saved preferences.
		File.Delete(file);
		Launch();
		PlayerPrefs.UseFile(file);
		Commands.Start();
		// The file holds one key=value per line, listed alphabetically, with the defaults a first
		// start writes.
		Assert.Equal("game_music=1, game_sound=1, guns_unlocked=2, Level2_HKGUN=0, Level3_M4A1=0, Level3_SNIPER=0, levels_unlocked=0, mission1_wavecount=1, mission2_wavecount=0, mission3_wavecount=0, rate=0, sub_levels_unlocked=1",
			string.Join(", ", File.ReadAllLines(file)));
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, 2);
		Do("tap SoundOnButton");

		// Starting again from the same file keeps the saved levels unlocked and the sound-off
		// switch, and shows the matching buttons.
		PlayerPrefs.UseFile(file);
		Commands.Start();
		Assert.Equal(2, Pref(Constants.PLAYER_PREF_LEVELS_UNLOCKED));
		Assert.Equal(0, Pref(Constants.GAME_SOUNDS));
		Assert.True(Shown("SoundOffButton"));
		Assert.False(Shown("SoundOnButton"));
		PlayerPrefs.UseFile(null);
		File.Delete(file);
	}

	[Fact]
	public void SoundAndMusicSwitchOffAreSavedAndTheMissionScreenAndGunsFollow() {
		Launch();
		Assert.True(Script<AudioSource>("MainMenu").isPlaying);
		Do("tap SoundOnButton", "tap MusicOnButton");
		Assert.True(Shown("SoundOffButton") && Shown("MusicOffButton"));
		Assert.False(Script<AudioSource>("MainMenu").isPlaying);
		Assert.Equal(0, Pref(Constants.GAME_SOUNDS));
		Assert.Equal(0, Pref(Constants.GAME_MUSIC));

		Do("tap PlayButton", "wait 1");
		// With music off, the mission screen's audio stays silent too.
		Assert.False(Script<AudioSource>("ChangeMission").isPlaying);
		Constants.LevelCount = 0;
		Do("scene main_scene", "wait 1");
		// With sound off the guns fire silently, but still use ammo: 15 down to 11.
		Assert.DoesNotContain("GunSound", Do("hold FireButton 1"));
		Assert.Equal("11/15", Text("GunReloadText"));

		Do("scene MainMenuScene", "tap SoundOffButton");
		Assert.Equal(1, Pref(Constants.GAME_SOUNDS));
		// Turning sound back on saves 1 and is heard as a button press.
		Assert.Contains("audio: MainMenu plays ButtonPressSound once", log);
	}

	[Fact]
	public void MenuButtonsPlayHelpExitAndRateAndAskForAdsAndAnalytics() {
		Launch();
		// Starting the menu initialises analytics, places the bottom banner and requests the start
		// interstitial, in that order.
		Assert.Contains("analytics: init\nads: create banner banner at pos_Bottom\nads: request interstitial interstitial-on-start", log);
		Do("tap HelpButton");
		Assert.True(Shown("HelpScreen"));
		// The first escape only closes help; the second requests the exit interstitial and opens
		// the exit popup.
		Do("key escape");
		Assert.False(Shown("HelpScreen") || Shown("ExitPopup"));
		Assert.Contains("ads: request interstitial interstitial-on-exit", Do("key escape"));
		Assert.True(Shown("ExitPopup"));
		Do("tap ExitNoButton");
		Assert.False(Shown("ExitPopup"));

		Do("tap RateButton", "tap LikeIt");
		Assert.Contains("OpenURL market://details?id=com.gu.mountain.commando", log);
		Assert.Equal(1, Pref(Constants.RATE));
		Do("scene MainMenuScene");
		// Once rated, the menu no longer shows RateButton.
		Assert.False(Shown("RateButton"));

		Assert.Equal("analytics: close\n", Do("app-pause"));
		Assert.Equal("analytics: init\n", Do("app-resume"));
		Do("tap ExitButton", "tap ExitYesButton");
		Assert.True(EngineHost.HasQuit);
		Assert.EndsWith("analytics: close\n", log);

		Do("scene MainMenuScene", "tap PlayButton");
		// PlayButton changes scene only after a one-second delay.
		Assert.Equal("MainMenuScene", EngineHost.SceneName);
		Do("wait 1");
		Assert.Equal("SelectLevel", EngineHost.SceneName);
	}

	[Fact]
	public void MissionScreenPagesShowsLocksAndCoinsAndBuysGuns() {
		Launch((Constants.PLAYER_PREF_LEVELS_UNLOCKED, 1), (Constants.PLAYER_PREF_CURRENCY, 4100));
		Do("tap PlayButton", "wait 1");
		Assert.True(Shown("Mission1Page"));
		Assert.False(Shown("Mission1Lock"));
		Assert.Equal("4100", Text("Coins"));

		Do("tap Next_Button");
		// Mission 2 is locked at levels unlocked 1, so its page shows the lock and buying its HK
		// shows LevelLockLayer.
		Assert.True(Shown("Mission2Page") && Shown("Mission2Lock"));
		Assert.False(Shown("Mission1Page"));
		Do("tap HKGunButton");
		Assert.True(Shown("LevelLockLayer"));
		Do("tap CloseLockPopUp", "tap Back_Button");
		Assert.False(Shown("LevelLockLayer"));

		Do("tap HKGunButton");
		// Bought from the first page, the HK costs 2500 (4100 to 1600) and its button hides.
		Assert.Equal("1600", Text("Coins"));
		Assert.Equal(1, Pref(Constants.PLAYER_PREF_GUNS_LEVEL2_HK));
		Assert.False(Shown("HKGunButton"));
		Do("tap M4A1GunButton");
		// The 1600 left are not enough for the M4A1, so nothing is saved.
		Assert.True(Shown("CannotBuyWeaponLayer"));
		Assert.Equal(0, Pref(Constants.PLAYER_PREF_GUNS_LEVEL3_M4A1));
		Do("tap CloseLockPopUPBuy");
		Assert.False(Shown("CannotBuyWeaponLayer"));

		Do("tap BacktoMainMenu");
		Assert.Equal("MainMenuScene", EngineHost.SceneName);
	}

	// A purchase needs more coins than the price: exactly the price is not enough.
	[Fact]
	public void ShopBuysWithMoreCoinsThanThePriceOnly() {
		Launch((Constants.PLAYER_PREF_CURRENCY, 5000));
		Do("scene Shop", "tap SniperGunButton");
		Assert.Equal(0, Pref(Constants.PLAYER_PREF_GUNS_LEVEL3_SNIPER));
		Assert.Equal("5000", Text("Coins"));
		Do("tap M4A1GunButton");
		// The M4A1 costs 4000.
		Assert.Equal("1000", Text("Coins"));
		Assert.Equal(1, Pref(Constants.PLAYER_PREF_GUNS_LEVEL3_M4A1));
	}

	[Fact]
	public void TutorialGrantsGunsSlidesTheSoldierTurnsTheSpinnerAndLoadsTheLevel() {
		Launch();
		// The tutorial start grants M4A1 and sniper, saves training as 1 and shows the loading
		// view.
		Do("tap PlayButton", "wait 1", "tap GameStartButton");
		Assert.Equal(1, Pref(Constants.PLAYER_PREF_TRAINING));
		Assert.Equal(1, Pref(Constants.PLAYER_PREF_GUNS_LEVEL3_M4A1));
		Assert.Equal(1, Pref(Constants.PLAYER_PREF_GUNS_LEVEL3_SNIPER));
		Assert.True(Shown("LoadingView"));
		Do("wait 0.5");
		// Half a second in, the loading soldier is partway across and the spinner has turned
		// clockwise (negative z).
		Assert.InRange(Find("LoadingSoldier").transform.position.x, 0.1f, 9.9f);
		Assert.True(Find("Spinner").transform.localEulerAngles.z < 0);
		Do("wait 1.5");
		Assert.Equal("main_scene", EngineHost.SceneName);
		Assert.Equal(2, Constants.LevelCount);
		Assert.Equal(1, Constants.WaveCount);
	}

	[Fact]
	public void MissionStartsAtItsSavedWaveAndALockedMissionShowsTheLock() {
		Launch((Constants.PLAYER_PREF_LEVELS_UNLOCKED, 1), (Constants.MISSION1WAVECOUNT, 3), (Constants.PLAYER_PREF_GUNS_LEVEL3_M4A1, 1));
		// Mission 2 is still locked, so its start shows the lock popup; mission 1 opens its level
		// list.
		Do("tap PlayButton", "wait 1", "tap Next_Button", "tap GameStartButton");
		Assert.True(Shown("LevelLockLayer"));
		Do("tap CloseLockPopUp", "tap Back_Button", "tap GameStartButton");
		Assert.True(Shown("Mission1Levels"));
		// Starting a mission clears the M4A1 flag granted for training.
		Assert.Equal(0, Pref(Constants.PLAYER_PREF_GUNS_LEVEL3_M4A1));
		Do("tap PlayLevel", "wait 2");
		Assert.Equal("main_scene", EngineHost.SceneName);
		Assert.Equal(0, Constants.LevelCount);
		// The level opens at mission 1's saved wave 3, with training saved as 0.
		Assert.Equal(3, Constants.WaveCount);
		Assert.Equal(0, Pref(Constants.PLAYER_PREF_TRAINING));
	}
}
