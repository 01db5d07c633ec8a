/*
 * Runs a rapid-fire gun through the same cycle as the other gun scripts: Fire plays the
 * MultipleShot clip, shoots only when a 0.1-second timer allows it, and counts Reload down from
 * Constants.HKGunReload. FireOneShot plays the muzzle flash and sound, then casts a centre-screen
 * ray. Head and body hits drain the enemy's health through its parent CivilFighterEnemyScript, and
 * other surfaces get decals. A lethal head shot adds slow motion, the enemy camera, the headshot
 * image and the static counters. Reloading waits two seconds behind the isReloading flag, which
 * OnEnable clears.
 */
using UnityEngine;
using System.Collections;
public class GunFireScriptHK : MonoBehaviour {
	
	
	[System.Serializable]
	public class AK47GunAnimations{
		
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
	
	
	public AK47GunAnimations Anim;
	
	
	private RaycastHit hit;


	public float Reload ;
	bool isReloading;
	public GameObject prefab_timer;
	
	private Timer HKFireTimer;
	
	public GameObject HeadShotImage;
	
	public GameObject HKMuzzleFlash;
	
	public GameObject HolesPrefab;
	public GameObject HolesPrefab1;
	
	public GameObject BloodSplitEnemy;
	
	public int RandomHeadShotNumber;
	// Use this for initialization
	void Start () {
	
		Reload = Constants.HKGunReload;
		// A 0.1-second timer allows at most ten shots per second.
		HKFireTimer = CreateTimer(0.1f);
	    HKFireTimer.StartTimer();
		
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
	
		// The reload clip starts at once, and the refill waits two seconds behind it.
		animation.CrossFade(Anim.Reload.name, 0.1f);
		
		yield return new WaitForSeconds(2);
		
		Reload = Constants.HKGunReload;
		isReloading = false;
		
	}
	
	public void FireOneShot()
	{
		HKMuzzleFlash.particleSystem.Play();
		GameObject.Find("SoundManager").SendMessage("Play_HKGun_Sound");
		
		
		
		
		float x = Screen.width  / 2;
			
	    float y = Screen.height / 2;
					
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(x,y, 0));
						
	    Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);

		// Physics.Raycast without a distance tests the full length of the ray, so a miss means the
		// ray touched no collider at all.
		if (Physics.Raycast(ray, out hit)) {
		
			if( hit.collider.tag == "EnemySoldierHead"){
					
					GameObject Blood1 = (GameObject)Object.Instantiate(BloodSplitEnemy, hit.point, transform.rotation);
			
			        Destroy(Blood1, 3);
					
					Debug.Log("In colliding Enemy Soldier Head" );
					
					
					// Head hits subtract the sniper gun's factor, and body hits use
					// PlayerBulletFactorHK.
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth-= Constants.PlayerBulletFactorSniperGun;
				
					// The isDestroyed check keeps a second lethal hit during the three-second
					// destroy delay from repeating the death, the slow motion and the headshot
					// counts.
					if(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth <= 0 && hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed == false){
					
					    hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed =  true;
				        hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().HitBullet = true;
					    hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().MoveCompleted=false;
				       hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SendMessage("InitailaizeDeath");
				       
				       // Slowing to 0.2 also stretches TimeReset's scaled 0.8-second wait to about
				       // four real seconds.
				       Time.timeScale = 0.2f;
				       
				       Constants.isGameSlow = true;
				       
				       StartCoroutine(TimeReset());
				       
				       
				       // Switches on the camera held by the killed enemy's script.
				       hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().CivilFighterCamera.gameObject.SetActive(true);
				   
				      
				       UnityEngine.Object.Destroy(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().gameObject , 3);
				       
				       ShowHeadShot();
				       
				       Constants.LevelCompletedHeadShots++;
				       
				       Constants.MissionCompletedHeadShots++;
				       
					}
				
				
			 }
			
			else if( hit.collider.tag == "EnemySoldierBody"){
				
				GameObject Blood1 = (GameObject)Object.Instantiate(BloodSplitEnemy, hit.point, transform.rotation);
			
			    Destroy(Blood1, 3);
				
				Debug.Log("In colliding Enemy Soldier Body M9" );
				
				
				// Body hits use the HK damage factor; for example, health 100 with a factor of 25
				// takes four body hits to reach zero.
				hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth-= Constants.PlayerBulletFactorHK;
				
				
				
				if(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth <= 0 && hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed == false){
				
					
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed =  true;
				   hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().HitBullet = true;
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().MoveCompleted=false;
				   hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SendMessage("InitailaizeDeath");
				   
				 
				   
				   UnityEngine.Object.Destroy(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().gameObject , 3);
				   
				}
				
				
			}
			
			else
			{
				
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
              
			  
				// The animation above plays on every call, but a round is spent only when Toggle
				// returns true.
				if(HKFireTimer.Toggle()){
				
					
					
					
					FireOneShot();
					Reload--;
				
					Debug.Log("Firing bullet new ");
				}
			
		}
		else if(!isReloading)
		{
		   // Set before the coroutine starts, so repeated Fire calls while empty start no second
		   // reload.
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
		
	    // The first tween resets the image to transparent, so the fade-in starts from zero even if
	    // an earlier fade was left part-way.
	    iTween.FadeTo(HeadShotImage, iTween.Hash("alpha", 0,"time",0));
	    iTween.FadeTo(HeadShotImage, iTween.Hash("alpha",1,"oncompletetarget",transform.gameObject,"delay",0.1,"time",0.5));
	    iTween.FadeTo(HeadShotImage, iTween.Hash("alpha",0,"oncompletetarget",gameObject,"delay",2));
		
		
	}
	
	
	/// <summary>
	/// A second head-shot kill starts another TimeReset; the earlier one finishes first and
	/// restores full speed, so the later slow motion is cut short.
	/// </summary>
	IEnumerator TimeReset()
	{
		yield return new WaitForSeconds(0.8f);
		Time.timeScale = 1f;
		
		Constants.isGameSlow = false;
	}
	
	
}
