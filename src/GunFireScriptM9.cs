/*
 * Fires a pistol by casting a ray from the centre of the main camera's view and acting on what it
 * hits: enemy heads and bodies lose health and may die, and any other surface gets two hole
 * effects. Fire is the entry point. It gates each shot on the rounds left in Reload and on a timer
 * made in Start, and FireOneShot does the raycast. An empty magazine starts the ReloadGun
 * coroutine once, and isReloading blocks repeats until the magazine refills. A killing head shot
 * also slows global time, which TimeReset restores, and fades in a head shot image through
 * ShowHeadShot.
 */
using UnityEngine;
using System.Collections;

public class GunFireScriptM9 : MonoBehaviour {
	
	[System.Serializable]
	public class AK47GunAnimations
	{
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
	
	/// <summary>
	/// Clips for this gun. ReloadGun plays Reload by name and Fire plays SingleShot by name, so
	/// both must be assigned.
	/// </summary>
	public AK47GunAnimations Anim;
	RaycastHit hit;
	/// <summary>
	/// Rounds left. It is public so the reload HUD can read it and the gun selector can refill it.
	/// Fire subtracts one per fired shot and starts a reload once it reaches zero or below.
	/// </summary>
	public float Reload;
	bool isReloading;
	public GameObject prefab_timer;
	Timer M9FireTimer;
	
	public GameObject HeadShotImage;
	public GameObject M9MuzzleFlash;
	public GameObject HolesPrefab;
	public GameObject HolesPrefab1;
	
	
	public GameObject BloodSplitEnemy;
	
	public int RandomHeadShotNumber;
	
	// Use this for initialization
	void Start () {
		Reload = Constants.AK47GunReload;	
		// The 0.3 s duration goes to the timer whose Toggle result decides, in Fire, whether a
		// call actually shoots.
		M9FireTimer=CreateTimer(0.3f);
		M9FireTimer.StartTimer();
	}
	
	// A reload cut short when the gun was put away starts again at the next Fire.
	void OnEnable () {
		isReloading = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Plays the reload clip and refills after 2 seconds. Fire starts it once while the magazine is
	/// empty.
	/// </summary>
	IEnumerator ReloadGun()
	{
		
		animation.CrossFade(Anim.Reload.name,0.10f);
		
		// This is scaled time, so during a head shot's slow motion the reload takes longer in real
		// time.
		yield return new WaitForSeconds(2);
		
		Reload = Constants.AK47GunReload;
		isReloading = false;
		
	}
	
	public void FireOneShot(){
		
		M9MuzzleFlash.particleSystem.Play();
		
		 GameObject.Find("SoundManager").SendMessage("Play_M9Gun_Sound");
		
		var x  = Screen.width/2;
		var y  = Screen.height/2;
		
	
		var ray  = Camera.main.ScreenPointToRay(new Vector3(x, y, 0));
		Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);
		if (Physics.Raycast(ray,out hit)) {
			
			if(hit.collider.tag=="EnemySoldierHead")
			{
				GameObject CloneSoldierBlood=  (GameObject)Instantiate(BloodSplitEnemy,
					                                                       hit.point,
				                                                       transform.rotation);
				Destroy(CloneSoldierBlood,3);
				
				Debug.Log("In colliding Enemy Soldier Head");
				hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth-=Constants.PlayerBulletFactorSniperGun;
				
				
				// isDestroyed stops a second hit from running the death steps and counters again
				// while the enemy waits 3 s to be destroyed.
				if(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth<=0 &&
				   hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed==false) {

					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed=true;
				hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().HitBullet=true;
				hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().MoveCompleted = false;
			
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SendMessage("InitailaizeDeath");
					
					// At a 0.2 time scale, TimeReset's 0.8 s scaled wait lasts about 4 real
					// seconds.
					Time.timeScale=0.2f;
					Constants.isGameSlow=true;
					StartCoroutine(TimeReset());
					
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().CivilFighterCamera.gameObject.SetActive(true);		
					
					Destroy(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().gameObject,3);
					ShowHeadShot();	
					
					
					Constants.LevelCompletedHeadShots++;
					Constants.MissionCompletedHeadShots++;
				}
			}
			
			
			else if(hit.collider.tag=="EnemySoldierBody") {
				GameObject CloneSoldierBlood=  (GameObject)Instantiate(BloodSplitEnemy,
					                                                       hit.point,
				                                                       transform.rotation);
				Destroy(CloneSoldierBlood,3);
				Debug.Log("In colliding Enemy Soldier Body M9");
				hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth-=Constants.PlayerBulletFactorM9;
				if(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth<=0 &&
				   hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed==false){
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed=true;
				hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().HitBullet=true;
				hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().MoveCompleted = false;
		
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SendMessage("InitailaizeDeath");
					
					Destroy(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().gameObject,3);
					
				}
			}
			else{
				
				// Any collider with neither enemy tag gets both hole prefabs at the hit point, and
				// each is removed after 3 s.
				GameObject clonePrefab = (GameObject)Instantiate(HolesPrefab, hit.point, transform.rotation);
				
				GameObject clonePrefab1 = (GameObject)Instantiate(HolesPrefab1, hit.point, transform.rotation);
				
				Destroy(clonePrefab,3);
				
				Destroy(clonePrefab1,3);
				
				
			}
			
		}
	}
	
	public void Fire( ){
		// The shot clip crossfades on every call with rounds left, even when the timer holds the
		// shot back, but Reload drops only when a shot is fired. Example: at Reload 1 a fired shot
		// leaves 0, and the next call starts ReloadGun.
		if (Reload > 0) {
			
			animation.CrossFade (Anim.SingleShot.name, 0.10f);
			if (M9FireTimer.Toggle ()) {
				FireOneShot ();
				
				
				Reload--;
				
				
				
				Debug.Log ("Firing bullet new ");
			}
		} else if (!isReloading) {
			isReloading = true;
			StartCoroutine (ReloadGun ());
		}
	}
	
	Timer CreateTimer (float delay_)
	{
		GameObject timerGameObj;
		Timer t;
		timerGameObj = (GameObject)Instantiate (prefab_timer, Vector3.zero, Quaternion.identity);
		t = timerGameObj.GetComponent<Timer> ();
		t.SetTimeDuration (delay_);
		return t;
	}
	
	void ShowHeadShot()
	{
		
		HeadShotImage.SetActive(true);
		
		// Alpha is set to 0 at once, faded to 1 over 0.5 s after a 0.1 s delay, then faded back to
		// 0 after a 2 s delay.
		iTween.FadeTo(HeadShotImage,iTween.Hash("alpha",0,"time",0));
		iTween.FadeTo(HeadShotImage,iTween.Hash("alpha",1,"oncompletetarget",transform.gameObject,"delay",0.1,"time",0.5));
		iTween.FadeTo(HeadShotImage,iTween.Hash("alpha",0,"oncompletetarget",transform.gameObject,"delay",2));
		
		
		
	}
	
	IEnumerator TimeReset()
	{
		
		yield return new WaitForSeconds (0.8f);
		
		Time.timeScale=1f;
		Constants.isGameSlow=false;
	}
	
	
	
	
}
