/*
 * Drives a rapid-fire rifle: while rounds remain, Fire plays the MultipleShot clip and, on each
 * tick that a 0.2-second timer allows, fires one centre-screen raycast and spends a round.
 * FireOneShot plays the muzzle flash and sound, damages head or body hits on the parent
 * CivilFighterEnemyScript, and leaves decals elsewhere. A lethal hit runs the enemy's death and
 * destroys it three seconds later, and in training mode it also zeroes Constants.TrainingSoldier.
 * A lethal head shot adds slow motion, the enemy camera, a fading headshot image and the static
 * headshot counters. An empty magazine stops the flash and starts one two-second reload.
 */
using UnityEngine;
using System.Collections;
public class GunFireScriptM4A1 : MonoBehaviour {
	
	
	[System.Serializable]
	public class M4A1GunAnimations{
		
		public AnimationClip Reload;
		
		public AnimationClip Show;
		
		public AnimationClip SingleShot;
		
		public AnimationClip TripleShot;
		
		public AnimationClip MultipleShot;
		
		public AnimationClip Z_SingleShot;
		
		public AnimationClip Z_TripleShot;
		
		public AnimationClip Z_MultipleShot;
		
		public AnimationClip ZoomOut;
		
		public AnimationClip Idle;
		
		public AnimationClip walk;
		
		public AnimationClip Run;
		
		public AnimationClip Jump;
		
		public AnimationClip Hide;
	}
	
	
	public M4A1GunAnimations Anim;
	
	
	private RaycastHit hit;


	public float Reload ;
	bool isReloading;
	public GameObject M4A1MuzzleFlash;
	
	public GameObject HolesPrefab;
	public GameObject HolesPrefab1;
	private Timer M4A1FireTimer;
	public GameObject prefab_timer;
	public GameObject HeadShotImage;
	
	public GameObject BloodSplitEnemy;
	
	public int RandomHeadShotNumber;
	// Use this for initialization
	void Start () {
	
		Reload = Constants.M4GunReload;
		// A 0.2-second timer allows at most five shots per second.
		M4A1FireTimer = CreateTimer(0.2f);
	    M4A1FireTimer.StartTimer();
	}
	
	// A reload cut short when the gun was put away starts again at the next Fire.
	void OnEnable () {
		isReloading = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

 	
	IEnumerator ReloadGun()
	{
	
		// The reload clip plays at once, while the refill waits two seconds behind it.
		animation.CrossFade(Anim.Reload.name, 0.1f);
		
		yield return new WaitForSeconds(2);
		
		Reload = Constants.M4GunReload;
		isReloading = false;
		
	}
	
	public void FireOneShot()
	{
		M4A1MuzzleFlash.particleSystem.Play();
		GameObject.Find("SoundManager").SendMessage("Play_M4A1Gun_Sound");
		
		
		float x = Screen.width  / 2;
			
	    float y = Screen.height / 2;
					
		// Both halves use integer division, so the ray starts from the pixel at the screen centre
		// through the main camera.
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(x,y, 0));
						
	    Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);

		if (Physics.Raycast(ray, out hit)) {
		
			if( hit.collider.tag == "EnemySoldierHead"){
					
					
					
					GameObject Blood1 = (GameObject)Object.Instantiate(BloodSplitEnemy, hit.point, transform.rotation);
			
			        Destroy(Blood1, 3);
					
					
					// Head hits subtract the sniper gun's factor, and body hits use
					// PlayerBulletFactorM4A1Gun.
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth-= Constants.PlayerBulletFactorSniperGun;
				
					// The isDestroyed check lets the death, slow motion and counters run once per
					// enemy, even if more hits land before the delayed Destroy.
					if(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth <= 0 && hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed == false){
					    hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed =  true;
				        hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().HitBullet = true;
					    hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().MoveCompleted=false;
				       hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SendMessage("InitailaizeDeath");
				       
				       // At 0.2 speed, TimeReset's 0.8 seconds of scaled time lasts about four
				       // real seconds.
				       Time.timeScale = 0.2f;
				       
				       Constants.isGameSlow = true;
				       
				       StartCoroutine(TimeReset());
				       
				       
				       hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().CivilFighterCamera.gameObject.SetActive(true);
				   
				      
				       UnityEngine.Object.Destroy(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().gameObject , 3);
				       
				       ShowHeadShot();
				       
				       Constants.LevelCompletedHeadShots++;
				       
				       Constants.MissionCompletedHeadShots++;
				       
				       
					   
					   // PlayerPrefs.GetInt returns 0 for a missing key, so outside training a
					   // kill leaves TrainingSoldier as it is.
					   if(PlayerPrefs.GetInt(Constants.PLAYER_PREF_TRAINING) == 1)
						{
							Constants.TrainingSoldier=0;
						}
					}
				
				
			 }
			
			else if( hit.collider.tag == "EnemySoldierBody"){
				
				GameObject Blood1 = (GameObject)Object.Instantiate(BloodSplitEnemy, hit.point, transform.rotation);
			
			    Destroy(Blood1, 3);
				
				
				hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth-= Constants.PlayerBulletFactorM4A1Gun;
				
				if(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth <= 0 && hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed == false){
					
					
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed =  true;
				   hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().HitBullet = true;
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().MoveCompleted=false;
				   hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SendMessage("InitailaizeDeath");
				   
				 
				   
				   UnityEngine.Object.Destroy(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().gameObject , 3);
				   
				   
				   // Body kills zero TrainingSoldier in training as well, so the training count
				   // resets whichever part of the enemy was hit.
				   if(PlayerPrefs.GetInt(Constants.PLAYER_PREF_TRAINING) == 1)
					{
						Constants.TrainingSoldier=0;
					}
				  
				}
				
				
			}
			
			else
			{
				
				// Other surfaces get two decals at the hit point, each destroyed after three
				// seconds.
				GameObject Hole = (GameObject)Object.Instantiate(HolesPrefab, hit.point, transform.rotation);
				
				GameObject Hole1 = (GameObject)Object.Instantiate(HolesPrefab1, hit.point, transform.rotation);
			    
				Destroy(Hole, 3);
				Destroy(Hole1, 3);
			}
		    
		}
		
		
	}
	
	
	public void Fire()
	{
		
		
		if(Reload>0)
		{
			
			
              animation.CrossFade(Anim.MultipleShot.name, 0.1f);
              
			  
				// The crossfade above runs on every call with rounds left, and rounds drop only
				// when Toggle returns true.
				if(M4A1FireTimer.Toggle()){
				
					
				
					
						FireOneShot();
						Reload--;
					
						Debug.Log("Firing bullet new ");
					
				}
		    
		}
		else if(!isReloading)
		{
			// Stops the flash particles before the reload starts; isReloading then blocks repeat
			// starts until the refill.
			M4A1MuzzleFlash.particleSystem.Stop();
			isReloading = true;
			 StartCoroutine(ReloadGun());
			
		}
		
		
	}
	
	
	Timer CreateTimer(float delay_) {
		GameObject timerGameObj = (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
		Timer t_ = timerGameObj.GetComponent<Timer>();
		t_.SetTimeDuration(delay_);
		return t_;
	}
	
	void ShowHeadShot(){
		
		HeadShotImage.SetActive(true);
		
	    iTween.FadeTo(HeadShotImage, iTween.Hash("alpha", 0,"time",0));
	    // Fades the image in over half a second after a 0.1-second delay, then the next tween
	    // fades it out after two seconds.
	    iTween.FadeTo(HeadShotImage, iTween.Hash("alpha",1,"oncompletetarget",transform.gameObject,"delay",0.1,"time",0.5));
	    iTween.FadeTo(HeadShotImage, iTween.Hash("alpha",0,"oncompletetarget",gameObject,"delay",2));
		
		
	}
	
	/// <summary>
	/// Restores normal speed and clears the static slow flag after the head-shot slow motion.
	/// </summary>
	IEnumerator TimeReset()
	{
		yield return new WaitForSeconds(0.8f);
		Time.timeScale = 1f;
		
		Constants.isGameSlow = false;
	}
	
	
}
