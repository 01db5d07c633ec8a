/*
 * Drives the mission selection screen. Start reads saved progress from PlayerPrefs to hide owned
 * gun buttons, open on the mission at the unlocked count and remove lock overlays. Update handles
 * Escape, and handles clicks found by raycasting from the main camera and matched on the hit
 * collider's tag. Back and Next page through Missions, buy buttons spend Currency, and the start
 * and play buttons set Constants for the game scene. ShowLoading sets moved so later frames walk
 * SoldierAnim left until LoadGame switches scenes.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeMissionScript : MonoBehaviour {

	public GameObject levels;
	public GameObject[] Missions;
	public GameObject[] MissionLevels;
	public GameObject LevelSelectionContainer;
	public GameObject MissionSelectionContainer;

	public GameObject HKGunButton;
	public GameObject M4A1GunButton;
	public GameObject SniperGunButton;
	public GameObject LoadingView;
	public GameObject SoldierAnim;
	public GameObject LevelLockLayer;
	public GameObject CannotBuyWeaponLayer;
	private Ray ray;
	private RaycastHit hit;
	/// <summary>
	/// Saved count of unlocked levels; missions whose index is at most this value count as open for
	/// buying and starting.
	/// </summary>
	private int levelsUnlocked;
	private int GunsUnlocked;
	private int MissionIndex;
	private int MissionLevelIndex;

	public GameObject[] MissionLocked;

	public Dictionary<int,bool> levelsDictionary = new Dictionary<int, bool>();

	public bool moved;
	// Use this for initialization
	void Start () {
		 

		// A saved flag of 1 means the gun is owned, so its buy button is hidden.
		if (PlayerPrefs.GetInt(Constants.PLAYER_PREF_GUNS_LEVEL2_HK) == 1) {
			HKGunButton.SetActive(false);
		}

		if (PlayerPrefs.GetInt(Constants.PLAYER_PREF_GUNS_LEVEL3_M4A1) == 1) {
			M4A1GunButton.SetActive(false);
		}

		if (PlayerPrefs.GetInt(Constants.PLAYER_PREF_GUNS_LEVEL3_SNIPER) == 1) {
			SniperGunButton.SetActive(false);
		}

		if (PlayerPrefs.GetInt (Constants.GAME_MUSIC) == 1) {
			audio.Play ();
		}else{
			audio.Stop ();
		}

		Constants.TimeForWave = 120f;
		MissionIndex = 0;

		levelsUnlocked =PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED);
		// The screen opens on the mission whose index equals the unlocked count, so Missions needs
		// at least levelsUnlocked + 1 entries; with 2 unlocked, Missions[2] is shown.
		MissionIndex = levelsUnlocked;
		Missions [MissionIndex].SetActive (true);
		Debug.Log ("Levels Unlocked " + levelsUnlocked);
		// Hides lock overlays below the unlocked count; with 2 unlocked, MissionLocked[0] and [1]
		// are hidden.
		for (int i = 0; i<levelsUnlocked; i++) {
						MissionLocked [i].SetActive (false);
				}
	
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("MainMenuScene");
		}

		if (moved) {
	
		 
		
			
			// Moves 0.2 units per frame along the soldier's own negative x axis until x is no
			// longer positive; clearing moved afterwards keeps this branch from running again.
			if(SoldierAnim.transform.position.x >0){
				SoldierAnim.transform.Translate(-0.2f,0f,0f);
			}else{
					LoadGame();
				moved=false;
			}
		
	
		}


		if (Input.GetMouseButtonDown (0)) {
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit)) {

				Debug.Log(hit.collider.tag);

				if(hit.collider.tag == "Back_Button"){
					// Index stays at 0 or above; the loop then shows only the mission at
					// MissionIndex and hides the rest.
					if(MissionIndex - 1>=0){
						MissionIndex--;
					}
				
					for (int i = Missions.Length - 1; i >=0; i--) {
						
						if(i == MissionIndex){
							Missions [i].SetActive (true);
						}
						else{
							Missions [i].SetActive (false);
						}
					}
				}
  
				if(hit.collider.tag == "Next_Button"){
					if(MissionIndex +1 <= Missions.Length -1){
						MissionIndex++;
						Debug.Log("MissionIndexIs" + MissionIndex);
					}
					
					for (int i = 0; i <= Missions.Length -1; i++) {
						
						if(i == MissionIndex){
							Debug.Log("Missions To set active");
							Missions [i].SetActive (true);
						}
						else{
							Debug.Log ("Missions are"+Missions[i]);
							Missions [i].SetActive (false);
						}
						Debug.Log("Next Button Pressed");
					}
				}

				if (hit.collider.tag == "BuyHKGun") {
					Debug.Log ("HK Gun Button Tap");
					// Buying works only while the shown mission is unlocked; otherwise the
					// level-lock layer appears.
					if(MissionIndex <= levelsUnlocked){
						if (Constants.Currency > Constants.HKGunPrice) {
							Constants.Currency -= Constants.HKGunPrice;
							HKGunButton.SetActive (false);
							PlayerPrefs.SetInt (Constants.PLAYER_PREF_GUNS_LEVEL2_HK, 1);
						} else {
							CannotBuyWeaponLayer.SetActive(true);
							Debug.Log ("Not have enough money");
						}
					}else{
						LevelLockLayer.SetActive(true);
					}
				} 	
			
			
				if(hit.collider.tag == "BacktoMainMenu"){
					Application.LoadLevel("MainMenuScene");
				}
				if (hit.collider.tag == "BuyM4A1Gun") {
					Debug.Log ("M4A1 Gun Button Tap");
					if(MissionIndex <= levelsUnlocked){
						if (Constants.Currency > Constants.M4A1GunPrice) {
						Constants.Currency -= Constants.M4A1GunPrice;
							M4A1GunButton.SetActive(false);
						PlayerPrefs.SetInt (Constants.PLAYER_PREF_GUNS_LEVEL3_M4A1, 1);
						} else {
							CannotBuyWeaponLayer.SetActive(true);
							Debug.Log ("Not have enough money");
						}
					}else{
						LevelLockLayer.SetActive(true);
					}
				}
				if (hit.collider.tag == "BuySniperGun") {
					Debug.Log ("Sniper Gun Button Tap");
					if(MissionIndex <= levelsUnlocked){
						if (Constants.Currency > Constants.SniperGunPrice) {
						Constants.Currency -= Constants.SniperGunPrice;
							SniperGunButton.SetActive(false);
						PlayerPrefs.SetInt (Constants.PLAYER_PREF_GUNS_LEVEL3_SNIPER, 1);
						} else {
							CannotBuyWeaponLayer.SetActive(true);
							Debug.Log ("Not have enough money");
						}
					}else{
						LevelLockLayer.SetActive(true);
					}
				}
				// A mission's level page starts that mission at its saved wave, as the tutorial starts.
				if(hit.collider.tag == "PlayLevel"){
					// An unsaved key reads as 0, which Mathf.Max raises to 1, so a mission with no
					// saved wave starts at wave 1.
					Constants.WaveCount = Mathf.Max(PlayerPrefs.GetInt(GameControllerScript.MissionWaveCountKey(MissionIndex)), 1);
					ShowLoading();
				}
				if(hit.collider.tag == "GameStartButton"){
					
					// Mission 0 is the tutorial; any higher index opens that mission's level page.
					if(MissionIndex > 0){

						if(levelsUnlocked <3){
							// Below 3 unlocked levels the two level-3 guns are reset to not owned,
							// undoing the grant the tutorial branch writes.
							PlayerPrefs.SetInt(Constants.PLAYER_PREF_GUNS_LEVEL3_M4A1,0);
							PlayerPrefs.SetInt(Constants.PLAYER_PREF_GUNS_LEVEL3_SNIPER,0);
						}

					
						if(MissionIndex<=levelsUnlocked){
					
							Debug.Log ("Levels Unlocked"+levelsUnlocked);
							Debug.Log("Level Number Selected" + MissionLevelIndex);
							MissionSelectionContainer.SetActive(false);
							LevelSelectionContainer.SetActive(true);
							
							Debug.Log ("Mission Level Index" + MissionLevelIndex);
							Debug.Log ("Mission Index dddddddd" + MissionIndex);
							// Level pages sit one below missions: MissionIndex 2 gives LevelCount
							// 1, shows MissionLevels[1] and hides MissionLevels[0]; higher pages
							// are left unchanged.
							MissionLevelIndex = MissionIndex - 1;
					
							Constants.LevelCount = MissionLevelIndex;
							Debug.Log ("MissionLevelIndexppppppppp "+MissionLevelIndex );
							for (int i = 0; i <= MissionLevelIndex; i++) {
						
								if(i == MissionLevelIndex){
									MissionLevels [i].SetActive (true);
								}
								else{
									MissionLevels [i].SetActive (false);
								}
							}
							PlayerPrefs.SetInt(Constants.PLAYER_PREF_TRAINING,0);
						}else{
							LevelLockLayer.SetActive(true);
						}

					}else{
						
						// The tutorial runs with the training flag set, both level-3 guns marked
						// owned, level count 2 and wave 1.
						PlayerPrefs.SetInt(Constants.PLAYER_PREF_TRAINING,1);
						PlayerPrefs.SetInt(Constants.PLAYER_PREF_GUNS_LEVEL3_M4A1,1);
						PlayerPrefs.SetInt(Constants.PLAYER_PREF_GUNS_LEVEL3_SNIPER,1);
						Constants.LevelCount = 2;
						Constants.WaveCount = 1;
						ShowLoading();
						Debug.Log("It is Tutorial");
					}
					
				}

			}
		}
	}

	/// <summary>
	/// Stops any iTween still moving the soldier before switching to the game scene.
	/// </summary>
	void LoadGame(){
		iTween.Stop(SoldierAnim);
		Application.LoadLevel ("main_scene");
	}

	/// <summary>
	/// Does not load directly; Update's walk of SoldierAnim calls LoadGame.
	/// </summary>
	void ShowLoading(){
		LoadingView.SetActive (true);
		moved = true;
		Debug.Log("Move Completed");
	}

	void startLoadingAnimation(){
				iTween.MoveBy (SoldierAnim, iTween.Hash ("x", -11.2f, "easeType", "easeInOutExpo", "loopType", "none", "delay", 1.2f, "oncomplete", "LoadGame","oncompletetarget",transform.gameObject));

	}

	void OnApplicationQuit(){
		if ((Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.Android)) {
			Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
			AGameUtils.closeAnalytics();
		}
	}
	
	
	void OnApplicationPause(bool pauseStatus) {
		if ((Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.Android)) {
			// Only on iPhone and Android: pausing closes analytics, and resuming reopens it only
			// on iPhone.
			if (pauseStatus) {
				AGameUtils.closeAnalytics();
			} else {
				if ((Application.platform == RuntimePlatform.IPhonePlayer)) {
					AGameUtils.initAnalytics();
				}
			}
		}
	}
}
