/*
 * Holds game-wide static settings and run state that other scripts read and write directly:
 * PlayerPrefs key strings, tuning numbers for health, ammo, damage factors and prices, and mutable
 * flags, counters and score for the current play session. None of it is instance data, so values
 * persist across scene loads until some code resets them. GetGuns builds the per-level gun
 * availability map, reading saved unlock flags from PlayerPrefs each time it is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class Constants : MonoBehaviour {

	public static System.String GAME_PACKAGE_NAME = "com.gu.mountain.commando";

	public static System.String PLAY_FIRST_TIME = "play_first_time";
	public static System.String PLAYER_PREF_LEVELS_UNLOCKED = "levels_unlocked";
	public static System.String PLAYER_PREF_GUNS_UNLOCKED = "guns_unlocked";
	public static System.String PLAYER_PREF_SUBLEVELS_UNLOCKED = "sub_levels_unlocked";
	public static System.String PLAYER_PREF_CURRENCY = "set_currency_value";
	public static System.String PLAYER_PREF_TRAINING = "level_training";

	public static System.String MISSION1WAVECOUNT = "mission1_wavecount";
	public static System.String MISSION2WAVECOUNT = "mission2_wavecount";
	public static System.String MISSION3WAVECOUNT = "mission3_wavecount";

	/// <summary>
	/// The key is a prefix plus the enum member's name, so this gives "Level2_HKGUN". Renaming the
	/// enum member changes the key, and flags saved under the old name would no longer be found.
	/// </summary>
	public static System.String PLAYER_PREF_GUNS_LEVEL2_HK = "Level2_"+GUN_TYPE.HKGUN.ToString();
	public static System.String PLAYER_PREF_GUNS_LEVEL3_M4A1 = "Level3_"+GUN_TYPE.M4A1.ToString();
	public static System.String PLAYER_PREF_GUNS_LEVEL3_SNIPER = "Level3_"+GUN_TYPE.SNIPER.ToString();
	public static System.String PLAYER_PREF_GUNS_Rocket_Launcher = "ALevel_"+GUN_TYPE.RocketLauncher.ToString();

	public static System.String GAME_SOUNDS = "game_sound";
	public static System.String GAME_MUSIC = "game_music";
	public static System.String BEST_SCORE = "best_score";
	public static System.String RATE = "rate";

	public static int selectedLevel = 1;
	public static float EnemyHealth = 25;
	/// <summary>
	/// There is no initializer, so this starts at 0 until some code sets it.
	/// </summary>
	public static float PlayerHealth;
	public static float playerTotalHealth = 250;
	public static float SoldierHealth = 10.0f;

	public static float TimeForWave = 120; //120 here means 2mins
	
	public static float M4GunReload = 24;
	public static float AK47GunReload = 15;
	public static float SniperGunReload = 8;
	public static float SniperGunFired = 8;
	public static float M9GunReload = 15;
	public static float HKGunReload = 18;
	public static float RocketLauncherBullet = 10;

	/// <summary>
	/// These session flags are static and are never reset here, so they keep their last value
	/// between levels unless other code clears them.
	/// </summary>
	public static bool isGameOver = false;
	public static bool IsLevelCompleted = false;
	public static bool isGamePaused = false;
	public static bool isGameSlow = false;
	public static int LevelCount = 0;

	public static int WaveMaxCount = 5;
	public static int WaveMaxCount2 = 10;
	public static int WaveCount = 0;
	public static int GunCount = 1;
	/// <summary>
	/// This is read once, when the class's static fields are initialised. GetInt returns 0 if the
	/// key was never saved. Later PlayerPrefs writes do not refresh this field.
	/// </summary>
	public static int Currency = PlayerPrefs.GetInt (Constants.PLAYER_PREF_CURRENCY);
	public static int ExtraEnemies = 0;

	public static int TrainingSoldier = 1;
	public static int Mission1WaveCount = 0;
	public static int Mission2WaveCount = 0;
	public static int Mission3WaveCount = 0;

	//Prices Section
	public static  int HKGunPrice = 2500;
	public static  int M4A1GunPrice = 4000;
	public static  int SniperGunPrice = 5000;

	public static int LevelCompletedKills = 0;
	public static int LevelCompletedHeadShots = 0;
	public static int LevelCompletionAccuracy = 0;
	public static int LevelCompletionCurrency = 0;

	public static int MissionCompletedKills = 0;
	public static int MissionCompletedHeadShots = 0;
	public static int MissionCompletionAccuracy = 0;
	public static int MissionCompletionCurrency = 0;
	
	public static float SoldierBulletHitPlayerHealthFactor = 1.0f;
	public static float PlayerBulletFactorSniperGun = 10f;
	public static float PlayerBulletFactorM4A1Gun = 2f;
	public static float PlayerBulletFactorAK47Gun = 3f;
	public static float PlayerBulletFactorM9 = 1f;
	public static float PlayerBulletFactorHK = 4f;
	public static float ENEMY_SOLDIER_SCORE = 100f;
	public static float Score = 0;

	public static GUN_TYPE CurrentGunType = GUN_TYPE.M4A1;
	/// <summary>
	/// This has no initializer and stays null until assigned. GetGuns returns a new map instead of
	/// filling this field.
	/// </summary>
	public static Dictionary<int,Dictionary<GUN_TYPE,int>> LevelGunsDictionary;

	/// <summary>
	/// Builds a new map from level number (1, 2, 3) to gun type to int. Fixed entries are 1 or 0.
	/// Lockable guns on levels 2 and 3 take their PlayerPrefs flag, which is 0 when never saved.
	/// Each level lists all six gun types once, and since Add throws ArgumentException on a
	/// duplicate key, adding a type twice would fail at runtime.
	/// </summary>
	public static Dictionary<int, Dictionary<GUN_TYPE, int>> GetGuns()
	{
		Dictionary<int,Dictionary<GUN_TYPE,int>> guns = new Dictionary<int, Dictionary<GUN_TYPE, int>>();
		Dictionary<GUN_TYPE,int> level1Guns = new Dictionary<GUN_TYPE, int>();
		level1Guns.Add(GUN_TYPE.AK47,1);
		level1Guns.Add(GUN_TYPE.M9GUN,1);
		level1Guns.Add(GUN_TYPE.RocketLauncher,1);
		level1Guns.Add(GUN_TYPE.HKGUN,0);
		level1Guns.Add(GUN_TYPE.M4A1,0);
		level1Guns.Add(GUN_TYPE.SNIPER,0);
		Dictionary<GUN_TYPE,int> level2Guns = new Dictionary<GUN_TYPE, int>();
		// Reads the HK unlock flag, so the value follows whatever was last saved under
		// "Level2_HKGUN".
		level2Guns.Add(GUN_TYPE.HKGUN, PlayerPrefs.GetInt(Constants.PLAYER_PREF_GUNS_LEVEL2_HK));
		level2Guns.Add(GUN_TYPE.M9GUN,1);
		level2Guns.Add(GUN_TYPE.AK47,1);
		level2Guns.Add(GUN_TYPE.M4A1,0);
		level2Guns.Add(GUN_TYPE.SNIPER,0);
		level2Guns.Add(GUN_TYPE.RocketLauncher,1);
		Dictionary<GUN_TYPE,int> level3Guns = new Dictionary<GUN_TYPE, int>();
		level3Guns.Add(GUN_TYPE.M4A1, PlayerPrefs.GetInt(Constants.PLAYER_PREF_GUNS_LEVEL3_M4A1));
		level3Guns.Add(GUN_TYPE.SNIPER, PlayerPrefs.GetInt(Constants.PLAYER_PREF_GUNS_LEVEL3_SNIPER));
		// Reuses the level 2 HK key, so a single saved flag controls HK on both level 2 and level
		// 3.
		level3Guns.Add(GUN_TYPE.HKGUN,PlayerPrefs.GetInt(Constants.PLAYER_PREF_GUNS_LEVEL2_HK));
		level3Guns.Add(GUN_TYPE.M9GUN,1);
		level3Guns.Add(GUN_TYPE.AK47,1);
		level3Guns.Add(GUN_TYPE.RocketLauncher,1);

		guns.Add(1,level1Guns); 
		guns.Add(2,level2Guns); 
		guns.Add(3,level3Guns); 
		return guns;
	}

}
