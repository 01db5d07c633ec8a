using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs a level of main_scene from the object "GameController": the level's guns, the player's health, the wave
/// timer, kills and score, level and mission completion with what they save, game over, and the pause, resume,
/// retry, home and rate messages that the layers send.
/// </summary>
public class GameControllerScript : MonoBehaviour {

	public GameObject PauseLayer;
	public GameObject GameOverLayer;
	public GameObject LevelCompleteLayer;
	public GameObject MissionCompleteLayer;
	public GameObject EnemySoldierPrefab;
	public GameObject prefab_timer;

	public Dictionary<int,GUN_TYPE> CurrentLevelGuns;
	public float Score;
	public int BestScore;

	private Timer WaveTimer;

	/// <summary>
	/// The saved wave count of mission 1 to 3.
	/// </summary>
	public static string MissionWaveCountKey(int mission)
	{
		if(mission == 1)
			return Constants.MISSION1WAVECOUNT;
		if(mission == 2)
			return Constants.MISSION2WAVECOUNT;
		return Constants.MISSION3WAVECOUNT;
	}

	// GunSelectionScript reads the level's guns in its Start, so they are ready here.
	void Awake () {
		Constants.LevelGunsDictionary = Constants.GetGuns();
		CurrentLevelGuns = new Dictionary<int, GUN_TYPE>();
		foreach(KeyValuePair<GUN_TYPE,int> gun in Constants.LevelGunsDictionary[Constants.LevelCount + 1])
		{
			if(gun.Value == 1)
				CurrentLevelGuns.Add(CurrentLevelGuns.Count, gun.Key);
		}
		EventBroadcaster.EnemySoldierDestroyedEventMsg += EnemySoldierDestroyed;
	}

	void OnDestroy () {
		EventBroadcaster.EnemySoldierDestroyedEventMsg -= EnemySoldierDestroyed;
	}

	void Start () {
		Constants.PlayerHealth = Constants.playerTotalHealth;
		ClearPlayState();

		Constants.LevelCompletedKills = 0;
		Constants.LevelCompletedHeadShots = 0;
		Constants.LevelCompletionAccuracy = 0;
		Constants.LevelCompletionCurrency = 0;
		if(Constants.WaveCount == 1)
		{
			Constants.MissionCompletedKills = 0;
			Constants.MissionCompletedHeadShots = 0;
			Constants.MissionCompletionAccuracy = 0;
			Constants.MissionCompletionCurrency = 0;
		}
		Constants.TrainingSoldier = 1;
		BestScore = PlayerPrefs.GetInt(Constants.BEST_SCORE);

		GameObject timerObject = (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
		WaveTimer = timerObject.GetComponent<Timer>();
		WaveTimer.SetTimeDuration(Constants.TimeForWave);
		WaveTimer.StartTimer();
	}

	void Update () {
		if(Constants.isGameOver || Constants.IsLevelCompleted)
			return;

		if(Constants.PlayerHealth <= 0)
		{
			GameOver();
		}
		else if(PlayerPrefs.GetInt(Constants.PLAYER_PREF_TRAINING) == 1)
		{
			if(Constants.TrainingSoldier == 0)
				LevelCompleted();
		}
		else if(WaveTimer.Toggle())
		{
			LevelCompleted();
		}
	}

	/// <summary>
	/// Outside training a new soldier comes from the prefab and takes a free spawn point.
	/// </summary>
	void EnemySoldierDestroyed () {
		Constants.LevelCompletedKills++;
		Constants.MissionCompletedKills++;
		Score += Constants.ENEMY_SOLDIER_SCORE;
		if(PlayerPrefs.GetInt(Constants.PLAYER_PREF_TRAINING) != 1)
			Instantiate(EnemySoldierPrefab, Vector3.zero, Quaternion.identity);
	}

	void LevelCompleted () {
		Constants.IsLevelCompleted = true;
		Constants.LevelCompletionCurrency = (int)Score;
		Constants.LevelCompletionAccuracy = 0;
		if(Constants.LevelCompletedKills > 0)
			Constants.LevelCompletionAccuracy = Constants.LevelCompletedHeadShots * 100 / Constants.LevelCompletedKills;
		Constants.MissionCompletionCurrency += Constants.LevelCompletionCurrency;
		Constants.Currency += Constants.LevelCompletionCurrency;
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_CURRENCY, Constants.Currency);

		int mission = Constants.LevelCount + 1;
		if(PlayerPrefs.GetInt(Constants.PLAYER_PREF_TRAINING) == 1)
		{
			// Training opens mission 1.
			if(PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED) < 1)
				PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, 1);
		}
		else if(Constants.WaveCount < Constants.WaveMaxCount)
		{
			PlayerPrefs.SetInt(MissionWaveCountKey(mission), Constants.WaveCount + 1);
		}
		else
		{
			// The last wave completes the mission and opens the next one, up to mission 3.
			if(mission < 3 && PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED) < mission + 1)
			{
				PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, mission + 1);
				PlayerPrefs.SetInt(MissionWaveCountKey(mission + 1), 1);
			}
			MissionCompleteLayer.SetActive(true);
			return;
		}
		LevelCompleteLayer.SetActive(true);
	}

	public void GameOver () {
		Constants.isGameOver = true;
		if(Score > BestScore)
		{
			BestScore = (int)Score;
			PlayerPrefs.SetInt(Constants.BEST_SCORE, BestScore);
		}
		GameOverLayer.SetActive(true);
	}

	void GamePaused () {
		Constants.isGamePaused = true;
		Time.timeScale = 0f;
		WaveTimer.pause();
		PauseLayer.SetActive(true);
	}

	void GameResume () {
		Constants.isGamePaused = false;
		Time.timeScale = 1f;
		WaveTimer.resume();
		PauseLayer.SetActive(false);
	}

	void GameReload () {
		LeaveLevel("main_scene");
	}

	void GameOverReload () {
		LeaveLevel("main_scene");
	}

	void GoToMainMenu () {
		LeaveLevel("MainMenuScene");
	}

	void RateApp () {
		Application.OpenURL("market://details?id=" + Constants.GAME_PACKAGE_NAME);
		PlayerPrefs.SetInt(Constants.RATE,1);
	}

	void LeaveLevel (string scene) {
		ClearPlayState();
		Application.LoadLevel(scene);
	}

	// No game over, completion, pause or slow motion, at normal speed.
	void ClearPlayState () {
		Constants.isGameOver = false;
		Constants.IsLevelCompleted = false;
		Constants.isGamePaused = false;
		Constants.isGameSlow = false;
		Time.timeScale = 1f;
	}
}
