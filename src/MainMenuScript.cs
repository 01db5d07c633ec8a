/*
 * Runs the main menu: Start seeds missing progress keys in PlayerPrefs, reads the saved sound,
 * music and rate flags, and sets the on/off buttons and menu music to match. Each frame, Update
 * handles the Escape key and mouse-up taps, raycasting from the main camera and acting on the hit
 * collider's tag. The toggle methods keep the bool fields, the visible button of each pair and the
 * stored 0/1 value in step.
 */
using UnityEngine;
using System.Collections;

public class MainMenuScript : MonoBehaviour {
	
	public GameObject backButtonPopup,PlayButton,SoundOnButton,SoundOffButton,MusicOnButton,MusicOffButton,RateButton;
	public GameObject ExitBackGround;
	public AudioClip ButtonPressSound;
	public GameObject RateUsDialogue;
	public GameObject HelpScreen;
	
	/// <summary>
	/// isHelpOn makes Escape close the help screen instead of raising the exit popup; rateusOn
	/// stops a Help tap from opening help while the rate dialogue is up.
	/// </summary>
	bool isHelpOn,rateusOn;
	
	bool isMusicOn = true;
	bool isSoundOn = true;
	void Start () 
	{
		backButtonPopup.SetActive (false);
		AGameUtils.initAnalytics();
		MoPubAds.createBanner(MoPubAds._bannerAdUnitId,MoPubAdPosition.pos_Bottom);
		MoPubAds.requestInterstitalAd(MoPubAds._interstitialOnStartId);
		MoPubAds.hideBanner(false);
		Constants.TimeForWave = 120.0f;
		
		// Reset to normal speed so this scene, including the WaitForSeconds in LoadGame, does not
		// run at a scale left from an earlier scene.
		Time.timeScale = 1.0f;
		
		// Each key is written only when absent, so saved progress is kept; on a first run this
		// gives 0 levels, 1 sublevel, 2 guns, a mission 1 wave count of 1 and 0 for the others.
		if(!PlayerPrefs.HasKey(Constants.PLAYER_PREF_LEVELS_UNLOCKED))
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED,0);
		
		if(!PlayerPrefs.HasKey(Constants.PLAYER_PREF_SUBLEVELS_UNLOCKED))
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_SUBLEVELS_UNLOCKED,1);
		
		if(!PlayerPrefs.HasKey(Constants.PLAYER_PREF_GUNS_UNLOCKED))
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_GUNS_UNLOCKED,2);
		
		if(!PlayerPrefs.HasKey(Constants.PLAYER_PREF_GUNS_LEVEL2_HK))
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_GUNS_LEVEL2_HK,0);
		
		if(!PlayerPrefs.HasKey(Constants.PLAYER_PREF_GUNS_LEVEL3_M4A1))
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_GUNS_LEVEL3_M4A1,0);
		
		if(!PlayerPrefs.HasKey(Constants.PLAYER_PREF_GUNS_LEVEL3_SNIPER))
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_GUNS_LEVEL3_SNIPER,0);

			if(!PlayerPrefs.HasKey(Constants.MISSION1WAVECOUNT))
				PlayerPrefs.SetInt(Constants.MISSION1WAVECOUNT,1);
		        
			if(!PlayerPrefs.HasKey(Constants.MISSION2WAVECOUNT))
				PlayerPrefs.SetInt(Constants.MISSION2WAVECOUNT,0);
		
			if(!PlayerPrefs.HasKey(Constants.MISSION3WAVECOUNT))
				PlayerPrefs.SetInt(Constants.MISSION3WAVECOUNT,0);


		// Must run before the two blocks below, which read isSoundOn and isMusicOn to pick the
		// visible button of each pair and to start or stop the music.
		GetGameSettingValues();
		if(isSoundOn)
		{
			SoundOffButton.SetActive(false);
			SoundOnButton.SetActive(true);
		}
		else
		{
			SoundOffButton.SetActive (true);
			SoundOnButton.SetActive(false);
		}
		if(isMusicOn)
		{
			MusicOnButton.SetActive (true);
			MusicOffButton.SetActive(false);
			GetComponent<AudioSource>().Play();
		}
		else
		{
			MusicOnButton.SetActive(false);
			MusicOffButton.SetActive(true);
			GetComponent<AudioSource>().Stop();
		}
	}
	
	void GetGameSettingValues()
	{
		// A missing key is saved as 1, which matches the field's default of true.
		if(PlayerPrefs.HasKey(Constants.GAME_MUSIC))
		{
			if(PlayerPrefs.GetInt(Constants.GAME_MUSIC) == 1)
				isMusicOn = true;
			else
			isMusicOn = false;
		}
		else
			PlayerPrefs.SetInt(Constants.GAME_MUSIC,1);
		
		if(PlayerPrefs.HasKey(Constants.GAME_SOUNDS))
		{
			if(PlayerPrefs.GetInt(Constants.GAME_SOUNDS) == 1)
				isSoundOn = true;
			else
			isSoundOn = false;
		}
		else
			PlayerPrefs.SetInt(Constants.GAME_SOUNDS,1);

		// A stored 1 means the rate flow finished, so the button stays hidden; a missing key is
		// saved as 0 and the button is shown.
		if(PlayerPrefs.HasKey(Constants.RATE))
		{
			if(PlayerPrefs.GetInt(Constants.RATE) == 1)
            {
				RateButton.SetActive(false);
            }
			else
            {
				RateButton.SetActive(true);
            }
		}
		else
		{
			PlayerPrefs.SetInt(Constants.RATE,0);
			RateButton.SetActive(true);
		}
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		// Escape first closes an open help screen; only when help is closed does it request the
		// exit interstitial and show backButtonPopup.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(isHelpOn)
			{
				HelpScreen.SetActive(false);
				isHelpOn = false;
			}
			else
			{
				MoPubAds.requestInterstitalAd(MoPubAds._interstitialOnExitId);
				backButtonPopup.SetActive (true);
			}
		}
		
		if (Input.GetMouseButtonUp (0)) 
		{
			RaycastHit hit;
			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			// A collider has one tag, so at most one branch below runs per tap.
			if(Physics.Raycast(ray,out hit))
			{
				Debug.Log("button hit "+hit.collider.tag);
				if(hit.collider.tag == "PlayButton")
				{
                    GetComponent<AudioSource>().PlayOneShot(ButtonPressSound);
					// The one-second wait in LoadGame gives the press sound time to play before
					// SelectLevel loads.
					StartCoroutine(LoadGame());
				}
				
				if(hit.collider.tag == "SoundButton")
				{
					Debug.Log("Sound button Click");
					SetSoundSettings();
				}
				
				// ExitBackGround is a confirm panel separate from backButtonPopup; its yes and no
				// tags are handled here, while backButtonPopup is closed through Yes and No.
				if(hit.collider.tag == "ExitButton")
				{
					ExitBackGround.SetActive(true);
				}
				
				if(hit.collider.tag == "Help" && !rateusOn)
				{
					HelpScreen.SetActive(true);
					isHelpOn = true;
				}
				
				if(hit.collider.tag == "ExitYesButton")
				{
					Application.Quit();
				}
				
				if(hit.collider.tag == "ExitNoButton")
				{
					ExitBackGround.SetActive(false);
				}
				
				if(hit.collider.tag == "MusicButton")
				{
					Debug.Log("Music button Click");
					SetMusicSettings();
				}
				
				if(hit.collider.tag == "RateButton")
				{
					Debug.Log("Rate button Click");
					RateUsDialogue.SetActive(true);
					rateusOn = true;
				}
				
				if(hit.collider.tag == "MayBeLater")
				{
					RateUsDialogue.SetActive(false);
					rateusOn = false;
				}
				
				if(hit.collider.tag == "LikeIt")
				{
					RateApp();
				}
			}
		}
		

	}

	IEnumerator LoadGame()
	{
		Debug.Log("in load game ");
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel("SelectLevel");
	}
	
	void RateApp()
	{
		Application.OpenURL("market://details?id=" + Constants.GAME_PACKAGE_NAME);
		// Storing 1 makes GetGameSettingValues keep the rate button hidden on later visits.
		PlayerPrefs.SetInt(Constants.RATE,1);
		RateButton.SetActive(false);
	}
	
	void SetSoundSettings()
	{
		if(isSoundOn)
		{
			isSoundOn = false;
			SoundOnButton.SetActive (false);
			SoundOffButton.SetActive (true);
			PlayerPrefs.SetInt(Constants.GAME_SOUNDS,0);
		}
		else
		{
			isSoundOn = true;
			SoundOnButton.SetActive(true);
			SoundOffButton.SetActive (false);
            // The press sound plays only when sound is turned back on.
            GetComponent<AudioSource>().PlayOneShot(ButtonPressSound);
			PlayerPrefs.SetInt(Constants.GAME_SOUNDS,1);
		}
	}
	
	void SetMusicSettings()
	{
		if(isMusicOn)
		{
			isMusicOn = false;
			MusicOnButton.SetActive (false);
			MusicOffButton.SetActive(true);
			// The same AudioSource plays both the menu music and the press one-shots.
			GetComponent<AudioSource>().Stop();
			PlayerPrefs.SetInt(Constants.GAME_MUSIC,0);
		}
		else
		{
			isMusicOn = true;
			MusicOnButton.SetActive(true);
			MusicOffButton.SetActive(false);
			GetComponent<AudioSource>().Play();
			PlayerPrefs.SetInt(Constants.GAME_MUSIC,1);
		}
	}
	
	public void Yes()
	{
		Application.Quit();
	}
	
	public void No()
	{
		backButtonPopup.SetActive (false);
	}
	
	void OnApplicationQuit()
	{
		if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
		{
			Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called"  );
			AGameUtils.closeAnalytics();
		}
	}
	
	void OnApplicationPause(bool pauseStatus) 
	{
		if ( (Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
		{
			if(pauseStatus)
			{
				AGameUtils.closeAnalytics();
			}
			else
			{
				// On resume, initAnalytics runs again only on Android; on iPhone a pause closes
				// analytics and a resume calls nothing.
				if(Application.platform == RuntimePlatform.Android)
				{
					AGameUtils.initAnalytics();
				}
			}
			
		}
	}
	
}
