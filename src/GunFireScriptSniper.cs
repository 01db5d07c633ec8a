/*
 * Runs the sniper rifle's shooting. Each permitted Fire call casts a ray through the centre of the
 * main camera's view and damages or kills an enemy through its head or body collider, or leaves
 * two hole effects on anything else. Shots are spaced by a timer built in Start and counted down
 * in Reload. At zero, ReloadGun refills the magazine after 2 s, and isReloading stops Fire from
 * starting it twice. A killing head shot slows global time until TimeReset restores it and fades
 * in a head shot image. When training is switched on in PlayerPrefs, any kill clears
 * Constants.TrainingSoldier.
 */
using UnityEngine;
using System.Collections;

public class GunFireScriptSniper : MonoBehaviour {
	
	[System.Serializable]
	public class SniperGunAnimations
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
	
	public SniperGunAnimations Anim;
	RaycastHit hit;
	/// <summary>
	/// Rounds left. The reload HUD reads this value, the gun selector refills it on each switch to
	/// this gun, and Fire subtracts one per fired shot.
	/// </summary>
	public float Reload;
	bool isReloading;
	public GameObject prefab_timer;
	Timer SniperFireTimer;
	
	/// <summary>
	/// PlayZoomAnimation clears this once the zoom-out clip has had 1 s to play.
	/// </summary>
	public bool zoomOut;
	public GameObject HeadShotImage;
	public GameObject SniperMuzzleFlash;
	public GameObject HolesPrefab;
	public GameObject HolesPrefab1;
	
	
	public GameObject BloodSplitEnemy;
	public int RandomHeadShotNumber;
	
	// Use this for initialization
	void Start () {
		Reload = Constants.SniperGunReload;	
		// Half a second here, against 0.3 s on the pistol. Fire checks this timer's Toggle before
		// each shot.
		SniperFireTimer=CreateTimer(0.5f);
		SniperFireTimer.StartTimer();
	}
	
	// A reload cut short when the gun was put away starts again at the next Fire.
	void OnEnable () {
		isReloading = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Refills to SniperGunReload after 2 s. Repeated calls to Fire on an empty magazine start no
	/// second one while it runs.
	/// </summary>
	IEnumerator ReloadGun()
	{
		
		animation.CrossFade(Anim.Reload.name,0.10f);
		
		yield return new WaitForSeconds(2);
		
		Reload = Constants.SniperGunReload;
		isReloading = false;
		
	}
	
	public void FireOneShot(){
		
		SniperMuzzleFlash.particleSystem.Play();
		
		 GameObject.Find("SoundManager").SendMessage("Play_SniperGun_Sound");
		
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
				
				
				// The isDestroyed check lets only the first lethal hit run the death steps, since
				// the enemy object stays for 3 s before Destroy removes it.
				if(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth<=0 &&
				   hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed==false) {

					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed=true;
				hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().HitBullet=true;
				hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().MoveCompleted = false;
			
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SendMessage("InitailaizeDeath");
					
					// Slow motion: TimeReset waits 0.8 s of scaled time, which at a 0.2 scale is
					// about 4 real seconds.
					Time.timeScale=0.2f;
					Constants.isGameSlow=true;
					StartCoroutine(TimeReset());
					
					// Activates the camera object held by the killed enemy's script.
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().CivilFighterCamera.gameObject.SetActive(true);		
					
					Destroy(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().gameObject,3);
					ShowHeadShot();	
					
					
					Constants.LevelCompletedHeadShots++;
					Constants.MissionCompletedHeadShots++;
					// Training counts as on only when the PlayerPrefs value is exactly 1. A
					// missing key reads as 0 and leaves the counter alone.
					if(PlayerPrefs.GetInt(Constants.PLAYER_PREF_TRAINING)==1)
					{
						Constants.TrainingSoldier=0;
					}
				}
			}
			
			
			else if(hit.collider.tag=="EnemySoldierBody") {
				GameObject CloneSoldierBlood=  (GameObject)Instantiate(BloodSplitEnemy,
					                                                       hit.point,
				                                                       transform.rotation);
				Destroy(CloneSoldierBlood,3);
				Debug.Log("In colliding Enemy Soldier Body M9");
				// Body hits take the same sniper factor as head shots. The two kinds of kill
				// differ only in the slow motion, the enemy camera, the image and the head shot
				// counters.
				hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth-=Constants.PlayerBulletFactorSniperGun;
				if(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth<=0 &&
				   hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed==false){
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed=true;
				hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().HitBullet=true;
				hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().MoveCompleted = false;
		
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SendMessage("InitailaizeDeath");
					
					Destroy(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().gameObject,3);
					if(PlayerPrefs.GetInt(Constants.PLAYER_PREF_TRAINING)==1)
					{
						Constants.TrainingSoldier=0;
					}
					
				}
			}
			else{
				
				// Surfaces without an enemy tag get both hole prefabs, and each is destroyed after
				// 3 s.
				GameObject clonePrefab = (GameObject)Instantiate(HolesPrefab, hit.point, transform.rotation);
				
				GameObject clonePrefab1 = (GameObject)Instantiate(HolesPrefab1, hit.point, transform.rotation);
				
				Destroy(clonePrefab,3);
				
				Destroy(clonePrefab1,3);
				
				
			}
			
		}
	}
	
	public void Fire( ){
		// The shot clip crossfades on every call with rounds left, but Toggle decides whether a
		// round is fired and spent. An empty magazine starts ReloadGun only if one is not already
		// running.
		if (Reload > 0) {
			
			animation.CrossFade (Anim.SingleShot.name, 0.10f);
			if (SniperFireTimer.Toggle ()) {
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
		
		iTween.FadeTo(HeadShotImage,iTween.Hash("alpha",0,"time",0));
		// The image is made transparent at once, faded in over 0.5 s after a 0.1 s delay, then
		// faded out after a 2 s delay.
		iTween.FadeTo(HeadShotImage,iTween.Hash("alpha",1,"oncompletetarget",transform.gameObject,"delay",0.1,"time",0.5));
		iTween.FadeTo(HeadShotImage,iTween.Hash("alpha",0,"oncompletetarget",transform.gameObject,"delay",2));
		
		
		
	}
	
	IEnumerator PlayZoomAnimation()
	{
		
		animation.CrossFade(Anim.ZoomOut.name,0.10f);
		yield return new WaitForSeconds (1);
		
		zoomOut =false;
	}
	
	IEnumerator TimeReset()
	{
		
		yield return new WaitForSeconds (0.8f);
		
		Time.timeScale=1f;
		Constants.isGameSlow=false;
	}
	
	
	
	
}
