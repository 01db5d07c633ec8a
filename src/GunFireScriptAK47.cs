/*
 * Drives a rapid-fire rifle. Each Fire call while rounds remain plays the MultipleShot animation,
 * and when a 0.25-second timer allows it, casts a ray from the screen centre and spends one round.
 * Hits tagged as an enemy head or body subtract health from the parent CivilFighterEnemyScript. A
 * lethal hit marks the enemy destroyed, starts its death and removes it three seconds later, and
 * other surfaces get short-lived hole decals. A lethal head shot also slows time, switches on the
 * enemy's camera, shows a fading headshot image and raises the static headshot counters. An empty
 * magazine stops the muzzle flash and starts a single two-second ReloadGun.
 */
using UnityEngine;
using System.Collections;
public class GunFireScriptAK47 : MonoBehaviour {

	
	/// <summary>
	/// Serializable so the clips can be assigned in the Inspector; this script plays only Reload
	/// and MultipleShot from the set.
	/// </summary>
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
	
	
	public GameObject AK47MuzzleFlash;
	
	public GameObject prefab_timer;
	
	private Timer AK47FireTimer;

	public GameObject HeadShotImage;
	
	public GameObject HolesPrefab;
	public GameObject HolesPrefab1;
	
	public GameObject BloodSplitEnemy;
	
	 public GameObject AK47Bullet;
	 public GameObject AK47BulletSpawn;
	 
	 public bool DieAnimation;
	 public int RandomHeadShotNumber;
	
	// Use this for initialization
	void Start () {
	
		Reload = Constants.AK47GunReload;
		// Caps fire at four shots per second, since FireOneShot runs only when this timer's Toggle
		// allows it.
		AK47FireTimer = CreateTimer(0.25f);
	    AK47FireTimer.StartTimer();
		DieAnimation =false;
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
	
		animation.CrossFade(Anim.Reload.name, 0.1f);
		
		// Rounds stay at zero during this wait, and isReloading is still true, so Fire calls in
		// between neither shoot nor start another reload.
		yield return new WaitForSeconds(2);
		
		Reload = Constants.AK47GunReload;
		isReloading = false;
		
	}
	
	public void FireOneShot()
	{
		AK47MuzzleFlash.particleSystem.Play();
		GameObject.Find("SoundManager").SendMessage("Play_AK47Gun_Sound");
		
		
		float x = Screen.width  / 2;
			
	    float y = Screen.height / 2;
					
		// The point is the pixel centre of the screen as seen by the main camera, so shots always
		// go where the view is aimed.
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(x,y, 0));
						
	    Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);

		if (Physics.Raycast(ray, out hit)) {
		
			Debug.Log("Collider name is " +hit.collider.tag);
			
			if( hit.collider.tag == "EnemySoldierHead"){
					
					
					
					GameObject Blood1 = (GameObject)Object.Instantiate(BloodSplitEnemy, hit.point, transform.rotation);
			
			        Destroy(Blood1, 3);
					
					
					
					
					// Head hits subtract the sniper gun's damage factor, while body hits below use
					// the AK47 factor.
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth-= Constants.PlayerBulletFactorSniperGun;
				
					if(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth <= 0 && hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed == false){
					
					    hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed =  true;
				        hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().HitBullet = true;
					    hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().MoveCompleted=false;
				       hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SendMessage("InitailaizeDeath");
				       
				       // At a time scale of 0.2, TimeReset's 0.8-second WaitForSeconds counts
				       // scaled time and so lasts about four real seconds before normal speed
				       // returns.
				       Time.timeScale = 0.2f;
				       
				       Constants.isGameSlow = true;
				       
				       StartCoroutine(TimeReset());
				       
				       
				       hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().CivilFighterCamera.gameObject.SetActive(true);
				   
				      
				       // Destroys the whole enemy object that holds the script, not only the head
				       // collider that was hit.
				       UnityEngine.Object.Destroy(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().gameObject , 3);
				       
				       ShowHeadShot();
				       
				       
					   Constants.LevelCompletedHeadShots++;
						
					   Constants.MissionCompletedHeadShots++;
					   
				       
				        Debug.Log("Level Completion Head Shots" + Constants.LevelCompletedHeadShots);
					}
				
				
			}
			
			else if( hit.collider.tag == "EnemySoldierBody"){
				
				GameObject Blood1 = (GameObject)Object.Instantiate(BloodSplitEnemy, hit.point, transform.rotation);
			
			    Destroy(Blood1, 3);
				
				
				
				
				hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth-= Constants.PlayerBulletFactorAK47Gun;
				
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
				
				// Any other surface gets two decal objects at the impact point, each removed after
				// three seconds.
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
			
			
              // The crossfade runs on every call while rounds remain, including calls where the
              // timer blocks the shot.
              animation.CrossFade(Anim.MultipleShot.name, 0.1f);
              
             
				if(AK47FireTimer.Toggle()){
				
					
					
					
					FireOneShot();
					Reload--;
				
					Debug.Log("Firing bullet new ");
				}
			
		}
		else if(!isReloading)
		{
			// Stops the last burst's flash particles as the reload begins.
			AK47MuzzleFlash.particleSystem.Stop();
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
	
	/// <summary>
	/// Snaps the image to transparent, fades it in over half a second after a 0.1-second delay,
	/// then fades it out after a two-second delay.
	/// </summary>
	void ShowHeadShot(){
		
		HeadShotImage.SetActive(true);
		
	    iTween.FadeTo(HeadShotImage, iTween.Hash("alpha", 0,"time",0));
	    iTween.FadeTo(HeadShotImage, iTween.Hash("alpha",1,"oncompletetarget",transform.gameObject,"delay",0.1,"time",0.5));
	    iTween.FadeTo(HeadShotImage, iTween.Hash("alpha",0,"oncompletetarget",gameObject,"delay",2));
		
		
	}
	
	/// <summary>
	/// Undoes the slow motion that a lethal head shot starts and clears Constants.isGameSlow, so
	/// other code reading that flag sees normal speed again.
	/// </summary>
	IEnumerator TimeReset()
	{
		yield return new WaitForSeconds(0.8f);
		Time.timeScale = 1f;
		
		Constants.isGameSlow = false;
	}
	
	
}
