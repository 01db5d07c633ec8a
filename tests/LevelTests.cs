/*
 * Checks level flow (tutorial completion, mission waves, spawn refills, vehicles, the minigun and
 * the hidden sniper) through Play's scripted input, and also calls the Utils, Timer and
 * Constants.GetGuns helpers directly. The scene tests seed saved preferences with Launch and then
 * open a mission and wave with Level before driving input. The helper tests instead assert exact
 * numbers, so the layout ratios and timer arithmetic are traced in the comments.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play {

	const string HK = "Level2_HKGUN", M4A1 = "Level3_M4A1", Sniper = "Level3_SNIPER";

	[Fact]
	public void TheTutorialCompletesWithItsStatsSavesTheCurrencyUnlocksMissionOneAndContinues() {
		Launch((M4A1, 1), (Sniper, 1), (Constants.PLAYER_PREF_CURRENCY, 50));
		Level(0, 1);
		// Holding fire on the body for 1.5 seconds kills the tutorial's only soldier, which
		// completes it.
		Do("wait 1", "aim Body", "hold FireButton 1.5");
		Assert.True(Shown("LevelCompleteLayer"));
		// One kill, no head shots, 100 coins earned and an accuracy shown as 0.
		Assert.Equal(new[] { "1", "0", "100", "0" }, new[] { "LevelCompletedKills", "LevelCompletedHeadShots", "LevelCompletedCurrency", "LevelCompletionAccuracy" }.Select(Text));
		// The 100 earned coins are added to the seeded 50 and saved.
		Assert.Equal(150, Pref(Constants.PLAYER_PREF_CURRENCY));
		Assert.Equal(1, Pref(Constants.PLAYER_PREF_LEVELS_UNLOCKED));
		Do("tap ContinueGame");
		Assert.True(Shown("Mission1Page"));
		Assert.Equal("150", Text("Coins"));
	}

	// A wave saves the next one; wave 1 clears the mission's counters; the last wave completes the mission
	// and opens the next one, never past mission 3.
	[Fact]
	public void MissionWavesSaveTheNextWaveAndTheLastCompletesTheMission() {
		Launch((Constants.PLAYER_PREF_LEVELS_UNLOCKED, 2));
		// One-second waves with three kills already counted, so the counter's survival can be
		// checked.
		Constants.TimeForWave = 1;
		Constants.MissionCompletedKills = 3;
		Level(1, 2);
		Do("wait 1.1");
		Assert.True(Shown("LevelCompleteLayer"));
		// Finishing wave 2 of mission 1 saves 3 as the wave to start next, and keeps the kill
		// count.
		Assert.Equal(3, Pref(Constants.MISSION1WAVECOUNT));
		Assert.Equal(3, Constants.MissionCompletedKills);
		Level(1, 1);
		// Starting wave 1 resets the mission's kill count to 0.
		Assert.Equal(0, Constants.MissionCompletedKills);

		// Wave 5 is a mission's last: it shows MissionCompleteLayer instead of LevelCompleteLayer,
		// raises levels unlocked from 2 to 3, and sets mission 3's start wave to 1.
		Level(2, 5);
		Do("wait 1.1");
		Assert.True(Shown("MissionCompleteLayer"));
		Assert.False(Shown("LevelCompleteLayer"));
		Assert.Equal(3, Pref(Constants.PLAYER_PREF_LEVELS_UNLOCKED));
		Assert.Equal(1, Pref(Constants.MISSION3WAVECOUNT));
		Do("tap ContinueGamewithNewMission");
		Assert.True(Shown("Mission3Page"));

		Constants.TimeForWave = 1;
		// Completing mission 3 leaves levels unlocked at 3.
		Level(3, 5);
		Do("wait 1.1");
		Assert.True(Shown("MissionCompleteLayer"));
		Assert.Equal(3, Pref(Constants.PLAYER_PREF_LEVELS_UNLOCKED));
		Do("tap HomeButton");
		Assert.Equal("MainMenuScene", EngineHost.SceneName);
	}

	[Fact]
	public void AKillScoresFreesItsSpawnPointAndANewSoldierTakesOne() {
		Launch();
		Level(1, 1);
		Dictionary<int, bool> free = Script<EnemyPositionController>("EnemySoldierPositions").EnemySoldierInitialPositionDictionary;
		Do("wait 1.5", "aim Head", "tap FireButton", "wait 0.2");
		Assert.Equal(1, Constants.LevelCompletedKills);
		Assert.Equal(1, Constants.MissionCompletedKills);
		Assert.Equal(100, Script<GameControllerScript>("GameController").Score);
		Assert.True(Shown("CivilFighter(Clone)"));
		// The kill frees one spawn point and a CivilFighter clone takes a point, so three are
		// occupied again.
		Assert.Equal(3, free.Values.Count(f => !f));
		// A gun switch in the head shot's slow motion puts away the gun that would end it.
		Do("tap GunSelectionButton", "wait 1");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void VehiclesDriveInAndAttackAndTheRocketLauncherDestroysThem() {
		Launch();
		Level(1, 1);
		Select(GUN_TYPE.RocketLauncher);
		Assert.Equal("10/10", Text("GunReloadText"));
		Do("wait 1", "aim Tank", "tap FireButton");
		ExplosionCarAndTank tank = Script<ExplosionCarAndTank>("Tank");
		// A rocket hit sets destroyTime, turns on the fire and explosion objects and retags the
		// tank Destroy; the launcher drops from 10 to 9.
		Assert.True(tank.destroyTime && tank.Fire.activeSelf && tank.explosion.activeSelf);
		Assert.Equal("Destroy", tank.tag);
		Assert.Equal("9/10", Text("GunReloadText"));
		Vector3 stopped = tank.transform.position;
		Do("wait 6");
		// The destroyed tank stays where it was hit and is hidden within six seconds.
		Assert.Equal(stopped, tank.transform.position);
		Assert.False(Shown("Tank"));

		// The jeep and the gunship attack whichever gun is in hand.
		Select(GUN_TYPE.AK47);
		float health = Constants.PlayerHealth;
		// After 55 seconds the gunship is firing (Spark clones), the jeep is within 10 units of
		// EnemyLookAt, and the player has lost more than 4 health.
		Do("wait 55");
		Assert.True(Script<hoMove>("GunShip").isFiringState && Shown("Spark(Clone)"));
		Assert.True(Vector3.Distance(Find("lowpoly jeep").transform.position, Find("EnemyLookAt").transform.position) < 10);
		Assert.True(Constants.PlayerHealth < health - 4);
		Select(GUN_TYPE.RocketLauncher);
		// Two more rockets, one at the jeep and one at the gunship, bring the launcher to 7/10 and
		// remove both vehicles within five seconds.
		Do("aim lowpoly jeep", "tap FireButton", "aim GunShip", "wait 1", "tap FireButton");
		Assert.True(Script<GunFireScriptRocketLauncher>("Rocket_Launcher").fireCar);
		Assert.Equal("7/10", Text("GunReloadText"));
		Do("wait 5");
		Assert.False(Shown("lowpoly jeep") || Shown("GunShip"));
	}

	[Fact]
	public void TheMinigunSpinsUpWhileFireIsHeld() {
		Launch();
		Level(1, 1);
		MiniGunRotation minigun = Script<MiniGunRotation>("AK47Gun");
		// For the first 1.5 seconds of holding, no shells are ejected, so the gun needs time to
		// spin up.
		Do("hold FireButton 1.5");
		Assert.False(minigun.FxShells.isPlaying);
		Do("hold FireButton 2.5");
		Assert.True(minigun.FxShells.isPlaying && minigun.FxMuzzle.isPlaying);
		Assert.True(minigun.Barrels.localEulerAngles.z > 0);
		// One tenth of a second after release the shells stop.
		Do("wait 0.1");
		Assert.False(minigun.FxShells.isPlaying);
	}

	[Fact]
	public void TheHiddenSniperFiresAsTheCurrentGunAndSampleInfoOpensItsLink() {
		Launch((M4A1, 1), (Sniper, 1));
		Level(0, 1);
		// The current gun type is set and the empty sniper's object is activated directly, without
		// a menu.
		Constants.CurrentGunType = GUN_TYPE.SNIPERHIDDEN;
		Script<ZoomButtonScript>("ZoomButton").EmptySniperGun.SetActive(true);
		Do("wait 1.1", "aim CivilFighter", "tap FireButton");
		Assert.True(Script<CivilFighterEnemyScript>("CivilFighter").isDestroyed);
		// One shot leaves the empty sniper's Reload at 7, and the reload text is blank for this
		// gun.
		Assert.Equal(7, Script<GunFireEmptySniperScript>("EmptyGun").Reload);
		Assert.Equal("", Text("GunReloadText"));

		Assert.Contains("gui: iTween can spin", Do("scene SampleInfo", "show"));
		Assert.Contains("OpenURL http://itween.pixelplacement.com", Do("click http://itween.pixelplacement.com"));
	}

	[Fact]
	public void UtilsScaleTheDesignLayoutToTheScreen() {
		// The design layout is 960 by 640 and the screen 1280 by 720: 480 scales to 640 and 320 to
		// 360, and the perc functions scale the same way.
		Assert.Equal(640, Utils.getX(480));
		Assert.Equal(360, Utils.getY(320));
		Assert.Equal(Utils.getX(100), Utils.percX(100));
		Assert.Equal(Utils.getY(100), Utils.percY(100));
		// wide (about 1.185) is the x factor getVector3 and getMultiObjPosX apply, the width ratio
		// times the aspect ratio 1280/720.
		float wide = 640f / 960 * 1280 / 720;
		Assert.Equal(wide, Utils.getVector3(new Vector3(1, 2, 3)).x, 4);
		Assert.Equal(2 * wide, Utils.getMultiObjPosX(2), 4);
		Transform t = new GameObject("Layout").transform;
		t.localScale = new Vector3(3, 2, 1);
		t.localPosition = new Vector3(6, 1, 1);
		// Here y uses the inverse ratio: a scale y of 2 gives 2 × 1.5 × 1.778, about 5.333.
		Assert.Equal(2 * 960f / 640 * 1280 / 720, Utils.getMultiObjectY(t), 4);
		Utils.makeMultiresObject(t);
		// makeMultiresObject multiplies only x of the scale and position by wide, leaving y and z
		// alone.
		Assert.Equal(new Vector3(3 * wide, 2, 1).ToString(), t.localScale.ToString());
		Assert.Equal(6 * wide, t.localPosition.x, 4);
		// After that scaling getMultiObjectX applies wide again to the new scale x of 3 × wide.
		Assert.Equal(3 * wide * wide, Utils.getMultiObjectX(t), 3);
		// Only NotReachable counts as offline; carrier data counts as connected.
		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.False(Utils.isInternetConnected());
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Assert.True(Utils.isInternetConnected());
	}

	// Toggle fires once per delay; a pause leaves its span out of the elapsed time.
	[Fact]
	public void TimerTogglesOncePerDelayAndLeavesPausesOut() {
		Launch();
		Do("scene SampleInfo");
		Timer timer = new GameObject("Timer").AddComponent<Timer>();
		// An unstarted timer reports elapsed time as -1.
		Assert.Equal(-1, timer.GetElapsedTime());
		timer.SetTimeDuration(1);
		timer.StartTimer();
		Do("wait 0.9");
		Assert.False(timer.Toggle());
		Do("wait 0.2");
		// Toggle reports true once, after 1.1 of the one-second duration, and false on the very
		// next call.
		Assert.True(timer.Toggle());
		Assert.False(timer.Toggle());
		timer.pause();
		Do("wait 3");
		Assert.False(timer.Toggle());
		// While paused the elapsed time stays at 1, the whole seconds run before the pause.
		Assert.Equal(1, timer.GetElapsedTime());
		timer.resume();
		Do("wait 0.5");
		// 0.9 + 0.2 + 0.5 gives 1.6 elapsed seconds, with the three paused seconds left out.
		Assert.Equal(1.6f, timer.GetElapsedSeconds(), 1);
		timer.Stop();
		Assert.False(timer.isStarted || timer.Toggle());
	}

	// A gun is usable at 1 and locked at 0; bought guns come from their saved flags, level 3 sharing level 2's HK.
	[Fact]
	public void GetGunsLocksAndUnlocksGunsPerLevel() {
		Launch((HK, 1), (M4A1, 1));
		Dictionary<int, Dictionary<GUN_TYPE, int>> guns = Constants.GetGuns();
		// Level 1's six gun flags are three usable and three locked; level 2 differs only in its
		// last flag, the HK bought here.
		Assert.Equal(new[] { 1, 1, 1, 0, 0, 0 }, guns[1].Values);
		Assert.Equal(new[] { 1, 1, 1, 0, 0, 1 }, guns[2].Values);
		Assert.Equal(1, guns[3][GUN_TYPE.HKGUN]);
		Assert.Equal(1, guns[3][GUN_TYPE.M4A1]);
		Assert.Equal(0, guns[3][GUN_TYPE.SNIPER]);
		// GetGuns has no level 4 entry.
		Assert.Throws<KeyNotFoundException>(() => guns[4]);
	}
}
