/*
 * Plays the game scene through Play's scripted input (aim, tap, hold, wait) and checks what the
 * player sees and what Constants records. Each test first calls Launch, which can seed saved
 * preference pairs, and then Level to open a mission and wave. Only after that does it drive input
 * through Do, whose returned log lets audio and URL output be asserted. Timings in the scripts are
 * tuned to gun cadence, reload length, slow motion and wave length, so changing one of those
 * values moves the expected counts below.
 */
using System.Threading.Tasks;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play {

	/// <summary>
	/// Saved preference keys for the bought guns; a pair of key and 1 passed to Launch marks that
	/// gun as owned before the level loads.
	/// </summary>
	const string HK = "Level2_HKGUN", M4A1 = "Level3_M4A1", Sniper = "Level3_SNIPER";

	[Fact]
	public void GunsOfTheLevelSwitchFireWithCadenceCountAmmoReloadAndLeaveHoles() {
		Launch();
		Level(1, 1);
		// The tutorial-free first mission holds exactly these three guns, in this order, which is
		// also the order GunSelectionButton cycles through below.
		Assert.Equal(new[] { GUN_TYPE.AK47, GUN_TYPE.M9GUN, GUN_TYPE.RocketLauncher }, Script<GameControllerScript>("GameController").CurrentLevelGuns.Values);
		Assert.Equal("15/15", Text("GunReloadText"));
		// One second of held fire with the AK47 shoots four times: the log shows four shots and
		// the magazine drops from 15 to 11.
		Assert.Contains("audio: SoundManager plays AK47GunSound once (x4)", Do("wait 1", "aim Tank", "hold FireButton 1"));
		Assert.Equal("11/15", Text("GunReloadText"));
		Assert.True(Shown("BulletHole(Clone)") && Shown("BulletHoleMark(Clone)"));
		// The further 3.5 seconds fire the 11 rounds left, so the magazine empties and the Reload
		// animation starts.
		Do("hold FireButton 3.5");
		Assert.Equal("0/15", Text("GunReloadText"));
		Assert.Equal("Reload", Script<Animation>("AK47Gun").playing);
		Do("wait 2");
		Assert.Equal("15/15", Text("GunReloadText"));

		// Each tap moves to the next gun and hides the previous one's model and icon; three taps
		// wrap round from the rocket launcher (10/10) to the AK47.
		Do("tap GunSelectionButton");
		Assert.Equal(GUN_TYPE.M9GUN, Constants.CurrentGunType);
		Assert.True(Shown("M9Pistol") && Shown("M9Image"));
		Assert.False(Shown("AK47Gun") || Shown("AK47Image"));
		Assert.Equal("15/15", Text("GunReloadText"));
		Do("tap GunSelectionButton");
		Assert.Equal("10/10", Text("GunReloadText"));
		Do("tap GunSelectionButton");
		Assert.Equal(GUN_TYPE.AK47, Constants.CurrentGunType);
	}

	// Bought guns join the level's guns in the order of Constants.GetGuns, and each starts with a full magazine.
	[Fact]
	public void BoughtGunsAreReachedAndShowFullMagazines() {
		// Levels unlocked at 3 opens mission 3, whose guns include both bought ones.
		Launch((Constants.PLAYER_PREF_LEVELS_UNLOCKED, 3), (HK, 1), (M4A1, 1));
		Level(3, 1);
		Assert.Equal(new[] { GUN_TYPE.M4A1, GUN_TYPE.HKGUN, GUN_TYPE.M9GUN, GUN_TYPE.AK47, GUN_TYPE.RocketLauncher }, Script<GameControllerScript>("GameController").CurrentLevelGuns.Values);
		Assert.Equal("24/24", Text("GunReloadText"));
		Select(GUN_TYPE.HKGUN);
		Assert.Equal("18/18", Text("GunReloadText"));
		Select(GUN_TYPE.M4A1);
		Assert.Equal("24/24", Text("GunReloadText"));
	}

	// Fire held on an empty magazine starts one reload, so the shots after it count down from a full magazine.
	[Fact]
	public void FireHeldOnAnEmptyMagazineReloadsItOnce() {
		Launch((Constants.PLAYER_PREF_LEVELS_UNLOCKED, 3), (HK, 1), (M4A1, 1), (Sniper, 1));
		Level(3, 1);
		// emptied is the number of seconds of held fire that empty a full magazine. The first hold
		// runs one second past it so the reload starts; the 1.6 second wait covers the reload, and
		// the last one-second hold leaves the listed count.
		foreach (var (gun, emptied, left) in new[] { (GUN_TYPE.M4A1, 4.8, "19/24"), (GUN_TYPE.HKGUN, 1.8, "7/18"), (GUN_TYPE.M9GUN, 4.5, "11/15"), (GUN_TYPE.AK47, 3.75, "11/15"), (GUN_TYPE.SNIPER, 4, "6/8") }) {
			Select(gun);
			Do("aim Tank", "hold FireButton " + (emptied + 1), "wait 1.6", "hold FireButton 1");
			Assert.Equal(left, Text("GunReloadText"));
		}
		// A gun put away while it reloads reloads again when it is next emptied.
		Select(GUN_TYPE.HKGUN);
		// 2.5 seconds empties the 18-round HK (1.8 seconds) and starts its reload, and then the
		// gun is put away before the reload completes.
		Do("hold FireButton 2.5");
		Select(GUN_TYPE.M9GUN);
		Select(GUN_TYPE.HKGUN);
		// The HK is full again after being re-emptied and waiting 2.1 seconds, so the interrupted
		// reload did not leave it stuck.
		Do("hold FireButton 2.5", "wait 2.1");
		Assert.Equal("18/18", Text("GunReloadText"));
	}

	/// <summary>
	/// The tutorial level (Level 0) has one CivilFighter; with M4A1 in hand a body shot takes 2
	/// from 10 health, and the head shot then kills.
	/// </summary>
	[Fact]
	public void ShotsHurtSoldiersAndAHeadShotKillSlowsTimeShowsTheKillCameraAndBanner() {
		Launch((M4A1, 1), (Sniper, 1));
		Level(0, 1);
		CivilFighterEnemyScript soldier = Script<CivilFighterEnemyScript>("CivilFighter");
		Do("wait 1", "aim Body", "tap FireButton");
		Assert.Equal(8, soldier.SoldierHealth);
		Do("wait 0.2", "aim Head", "tap FireButton");
		Assert.True(soldier.isDestroyed);
		Assert.Equal("Death", soldier.animation.playing);
		// A head-shot kill drops time to 0.2 speed and shows KillCamera and the banner; the next
		// 3.5 seconds keep the banner fully opaque and time still slowed.
		Assert.Equal(0.2f, Time.timeScale);
		Assert.True(Shown("KillCamera") && Shown("HeadShotImage"));
		Assert.Equal(1, Constants.LevelCompletedHeadShots);
		Assert.Equal(1, Constants.LevelCompletedKills);
		Do("wait 3.5");
		Assert.Equal(1f, Script<Renderer>("HeadShotImage").color.a);
		Assert.Equal(0.2f, Time.timeScale);
		// Slow motion ends between 3.5 and 4.1 seconds after the kill, and the dead soldier is
		// gone 2.5 seconds later.
		Do("wait 0.6");
		Assert.Equal(1f, Time.timeScale);
		Do("wait 2.5");
		Assert.False(Shown("CivilFighter"));
	}

	// Each gun's body shot takes its own factor; a head shot takes the sniper's, whatever the gun.
	[Fact]
	public void EachGunDamagesBodyByItsFactorAndHeadByTheSnipers() {
		Launch((HK, 1), (M4A1, 1), (Sniper, 1));
		Level(0, 1);
		CivilFighterEnemyScript soldier = Script<CivilFighterEnemyScript>("CivilFighter");
		// Body damage equals each factor; 10 is the head damage for every gun.
		var factors = new[] { (GUN_TYPE.M4A1, 2f), (GUN_TYPE.SNIPER, 10f), (GUN_TYPE.HKGUN, 4f), (GUN_TYPE.M9GUN, 1f), (GUN_TYPE.AK47, 3f) };
		foreach (var (gun, body) in factors) {
			Select(gun);
			foreach (var (part, damage) in new[] { ("Body", body), ("Head", 10f) }) {
				// Health is reset before every shot so no shot kills, which keeps the soldier
				// alive for all ten shots.
				soldier.SoldierHealth = 100;
				Do("wait 1", "aim " + part, "tap FireButton");
				Assert.Equal(100 - damage, soldier.SoldierHealth);
			}
		}
		Assert.False(soldier.isDestroyed);
	}

	[Fact]
	public void ZoomFollowsTheGunTheCrossHairTurnsRedOnEnemiesAndDragsTurnTheView() {
		Launch((M4A1, 1), (Sniper, 1));
		Level(0, 1);
		Do("aim Head");
		Assert.True(Shown("CrossHairRed"));
		Assert.False(Shown("CrossHairGreen"));
		// A drag of (100, -20) turns the player by half the horizontal distance (+50 yaw) and the
		// camera by half the vertical distance with the sign flipped (+10 pitch).
		float yaw = Find("Player").transform.eulerAngles.y, pitch = Find("Main Camera").transform.eulerAngles.x;
		Do("drag 100 -20");
		Assert.Equal(yaw + 50, Find("Player").transform.eulerAngles.y, 3);
		Assert.Equal(pitch + 10, Find("Main Camera").transform.eulerAngles.x, 3);
		Do("aim CivilFighter");
		Assert.True(Shown("CrossHairGreen"));

		// An M4A1 zoom settles between 25 and 26 degrees within a second, and a second tap brings
		// it back near 60.
		Do("tap ZoomButton", "wait 1");
		Assert.InRange(Camera.main.fieldOfView, 25, 26);
		Do("tap ZoomButton", "wait 1");
		Assert.InRange(Camera.main.fieldOfView, 59, 60);

		// The sniper zooms to 10 and shows the large crosshair; zooming out plays ZoomOut and sets
		// zoomOut, which clears within a second.
		Select(GUN_TYPE.SNIPER);
		Do("tap ZoomButton");
		Assert.Equal(10, Script<ZoomButtonScript>("ZoomButton").zoom);
		Assert.True(Shown("CrossHairLarge"));
		Do("tap ZoomButton");
		GunFireScriptSniper sniper = Script<GunFireScriptSniper>("SniperGun");
		Assert.True(sniper.zoomOut);
		Assert.Equal("ZoomOut", sniper.animation.playing);
		Assert.False(Shown("CrossHairLarge"));
		Do("wait 1");
		Assert.False(sniper.zoomOut);
	}

	[Fact]
	public void EachGunZoomsToItsOwnFieldOfView() {
		Launch((Constants.PLAYER_PREF_LEVELS_UNLOCKED, 3), (HK, 1), (M4A1, 1), (Sniper, 1));
		Level(3, 1);
		ZoomButtonScript zoom = Script<ZoomButtonScript>("ZoomButton");
		foreach (var (gun, view) in new[] { (GUN_TYPE.M4A1, 25), (GUN_TYPE.SNIPER, 10), (GUN_TYPE.HKGUN, 25), (GUN_TYPE.M9GUN, 40), (GUN_TYPE.AK47, 25), (GUN_TYPE.RocketLauncher, 60) }) {
			Select(gun);
			Do("tap ZoomButton");
			Assert.Equal(view, zoom.zoom);
			// The rocket launcher's zoom is the unzoomed 60, so it is never zoomed and needs no
			// second tap.
			if (zoom.isZoomed) Do("tap ZoomButton");
			Assert.Equal(60, zoom.zoom);
		}
	}

	[Fact]
	public void SoldiersTakeSpawnPointsWanderAndShootThePlayerInRange() {
		Launch((M4A1, 1), (Sniper, 1));
		Level(0, 1);
		EnemyPositionController positions = Script<EnemyPositionController>("EnemySoldierPositions");
		// A false value marks a taken spawn point, so three points are occupied once the level
		// starts.
		Assert.Equal(3, positions.EnemySoldierInitialPositionDictionary.Values.Count(free => !free));
		Vector3[] spawns = positions.EnemySoldierInitialPositions.Select(p => p.position).ToArray();
		Transform[] others = { Find("EnemySoldier").transform, Find("AnimatedSoldier").transform };
		Vector3[] starts = others.Select(t => t.position).ToArray();
		// The two other soldiers start on distinct spawn points, while CivilFighter stands on the
		// tutorial's own position.
		Assert.All(starts, p => Assert.Contains(p, spawns));
		Assert.NotEqual(starts[0], starts[1]);
		Assert.Equal(Find("TrainingEnemyPosition").transform.position, Find("CivilFighter").transform.position);

		Do("wait 3");
		Assert.Equal("ShortRifle", Script<Animation>("CivilFighter").playing);
		// From the starting 250 health, three seconds of fire leave 240 to 248, and the health
		// bar's x scale of 0.96 to 0.995 matches health over 250.
		Assert.InRange(Constants.PlayerHealth, 240, 248);
		Assert.InRange(Find("HealthBar").transform.localScale.x, 0.96f, 0.995f);
		for (int i = 0; i < 2; i++) {
			Vector3 moved = others[i].position - starts[i];
			// Soldiers spawned more than 60 units from the origin walk 0.5 to 5.7 units in three
			// seconds; the nearer ones stay still.
			if (Vector3.Distance(starts[i], Vector3.zero) > 60) Assert.InRange(moved.magnitude, 0.5f, 5.7f);
			else Assert.Equal(0, moved.magnitude);
		}

		// The player comes within 60 units of all three soldiers, then moves away: they shoot only while he is in range.
		Transform player = Find("Player").transform;
		// At (0, 0, 80) the player is within range of all three, so 1.1 seconds of fire takes at
		// least 3 health, and the bar still tracks health over the total.
		player.position = new Vector3(0, 0, 80);
		float health = Constants.PlayerHealth;
		Do("wait 1.1");
		Assert.True(Constants.PlayerHealth <= health - 3);
		Assert.Equal(Constants.PlayerHealth / Constants.playerTotalHealth, Find("HealthBar").transform.localScale.x, 4);
		// At (0, 0, -200) no soldier is in range, so three seconds pass with no loss.
		player.position = new Vector3(0, 0, -200);
		health = Constants.PlayerHealth;
		Do("wait 3");
		Assert.Equal(health, Constants.PlayerHealth);
	}

	// A level with one spawn point a soldier: each soldier draws from all the points, the last one too.
	[Fact]
	public async Task ThreeSpawnPointsHoldTheThreeSoldiers() {
		Launch();
		// Training is cleared so main_scene loads as mission level 0 rather than the tutorial.
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_TRAINING, 0);
		Constants.LevelCount = 0;
		EngineHost.LoadScene("main_scene");
		EnemyPositionController positions = Script<EnemyPositionController>("EnemySoldierPositions");
		// Exactly three spawn points remain, one for each soldier.
		positions.EnemySoldierInitialPositions = positions.EnemySoldierInitialPositions.Take(3).ToArray();
		// Starting is bounded by a five-second delay, so a start that never finishes fails the
		// assertion instead of blocking the run.
		Task start = Task.Run(() => Do("wait 0.1"));
		Assert.Same(start, await Task.WhenAny(start, Task.Delay(5000)));
		Assert.All(positions.EnemySoldierInitialPositionDictionary.Values, Assert.False);
	}

	[Fact]
	public void PauseResumeRateRetryAndHomeDoWhatTheirButtonsSay() {
		Launch();
		Level(1, 1);
		Do("wait 1", "tap PauseButton");
		Assert.True(Shown("PauseLayer") && Constants.isGamePaused);
		// Pausing sets time scale to 0, so two waited seconds leave timeSinceLevelLoad unchanged.
		Assert.Equal(0, Time.timeScale);
		float now = Time.timeSinceLevelLoad;
		Do("wait 2");
		Assert.Equal(now, Time.timeSinceLevelLoad);
		Do("tap ResumeButton");
		Assert.False(Shown("PauseLayer") || Constants.isGamePaused);
		Assert.Equal(1, Time.timeScale);

		// Rate from the pause layer opens the store page and saves RATE as 1.
		Assert.Contains("OpenURL market://details?id=com.gu.mountain.commando", Do("tap PauseButton", "tap RateButton"));
		Assert.Equal(1, Pref(Constants.RATE));
		GameControllerScript before = Script<GameControllerScript>("GameController");
		Do("tap RetryButton");
		// Retry reloads the scene, giving a new GameController, and clears the pause and its zero
		// time scale.
		Assert.NotSame(before, Script<GameControllerScript>("GameController"));
		Assert.False(Constants.isGamePaused);
		Assert.Equal(1, Time.timeScale);
		Do("tap PauseButton", "tap HomeButton");
		Assert.Equal("MainMenuScene", EngineHost.SceneName);
	}

	// The wave timer stops while the game is paused.
	[Fact]
	public void AWaveEndsItsTimeAfterStartNotCountingThePause() {
		Launch();
		// Set before Level so wave 2 takes the three-second length.
		Constants.TimeForWave = 3;
		Level(1, 2);
		// Only 2.5 unpaused seconds have passed here, so the wave is still running; 0.6 more makes
		// 3.1 and completes it, and the five paused seconds never count.
		Do("wait 1", "tap PauseButton", "wait 5", "tap ResumeButton", "wait 1.5");
		Assert.False(Constants.IsLevelCompleted);
		Do("wait 0.6");
		Assert.True(Constants.IsLevelCompleted && Shown("LevelCompleteLayer"));
	}

	[Fact]
	public void TheTankEndsTheGameWithScoreAndBestScoreAndRetryStartsAgain() {
		Launch((Constants.BEST_SCORE, 50));
		Level(1, 1);
		// A head shot scores 100, which beats the seeded best of 50.
		Do("wait 1.5", "aim Head", "tap FireButton", "wait 4.5");
		Assert.Equal(100, Script<GameControllerScript>("GameController").Score);
		// Sixty more seconds let the tank fire and end the game, after which score and best score
		// both read 100 and the new best is saved.
		Do("wait 60");
		Assert.True(Constants.isGameOver && Shown("GameOverLayer"));
		Assert.True(Script<ParticleSystem>("TankShot").isPlaying);
		Assert.Equal("100", Text("Score"));
		Assert.Equal("100", Text("BestScore"));
		Assert.Equal(100, Pref(Constants.BEST_SCORE));
		Do("tap GameOverRetryButton");
		Assert.False(Constants.isGameOver || Shown("GameOverLayer"));
		// GameOverRetryButton restarts with full health, 250.
		Assert.Equal(250, Constants.PlayerHealth);
	}

	[Fact]
	public void AScoreUnderTheBestLeavesTheBestScore() {
		Launch((Constants.BEST_SCORE, 500));
		Level(1, 1);
		// Zero health ends the game within 0.1 seconds; a score of 0 under the best of 500 leaves
		// the saved best alone.
		Constants.PlayerHealth = 0;
		Do("wait 0.1");
		Assert.True(Shown("GameOverLayer"));
		Assert.Equal("0", Text("Score"));
		Assert.Equal("500", Text("BestScore"));
		Assert.Equal(500, Pref(Constants.BEST_SCORE));
	}
}
