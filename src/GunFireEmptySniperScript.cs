/*
 * Fires a hitscan shot through the screen centre, at most as often as a one-second timer allows,
 * and counts rounds down in Reload. When the count reaches zero it refills two seconds later. Fire
 * is the entry point: it calls FireOneShot for the ray and the damage, and starts ReloadGun once
 * when empty, with isReloading blocking overlap. The round count is seeded from
 * Constants.SniperGunFired and written back to it, so that static value is shared beyond this
 * object.
 */
using UnityEngine;
using System.Collections;
public class GunFireEmptySniperScript : MonoBehaviour {

	private RaycastHit hit;


	public float Reload ;
	bool isReloading;
	public GameObject prefab_timer;
	
	private Timer EmptyFireTimer;
	// Use this for initialization
	void Start () {
	
		// Seeded from the static, which ReloadGun sets to the full SniperGunReload count.
		Reload = Constants.SniperGunFired;
		
		EmptyFireTimer = CreateTimer(1f);
	
	    EmptyFireTimer.StartTimer();
		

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
	
		yield return new WaitForSeconds(2);
		
		// Writing the full count back means a later Start of this script reads a full magazine.
		Constants.SniperGunFired = Constants.SniperGunReload;
		
		Reload = Constants.SniperGunReload;
		isReloading = false;
		
	}
	
	public void FireOneShot()
	{
		
		// Integer division happens before the float conversion: a 1365-pixel-wide screen gives
		// 682, not 682.5.
		float x = Screen.width  / 2;
			
	    float y = Screen.height / 2;
					
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(x,y, 0));
						
	    Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);

		if (Physics.Raycast(ray, out hit)) {
				
			if( hit.collider.tag == "EnemySoldier"){
				
				GameObject.Find("Broadcaster").GetComponent<EventBroadcaster>().PlayerBulletCollideSoldier();
				
				hit.collider.gameObject.GetComponent<CivilFighterEnemyScript>().SoldierHealth-= Constants.PlayerBulletFactorSniperGun;
				
				// The isDestroyed check lets the death steps run once, even if more hits land
				// during the three-second delay before Destroy.
				if(hit.collider.gameObject.GetComponent<CivilFighterEnemyScript>().SoldierHealth <= 0 && hit.collider.gameObject.GetComponent<CivilFighterEnemyScript>().isDestroyed == false){
					
					hit.collider.gameObject.GetComponent<CivilFighterEnemyScript>().isDestroyed =  true;
					
					hit.collider.gameObject.GetComponent<CivilFighterEnemyScript>().HitBullet = true;
				
					hit.collider.gameObject.GetComponent<CivilFighterEnemyScript>().MoveCompleted=false;
				   
				   hit.collider.gameObject.SendMessage("InitailaizeDeath");
				   
				   
				   UnityEngine.Object.Destroy(hit.collider.gameObject , 3);
				   
				}
				
				
				// The component is still readable after a kill because Destroy was given a
				// three-second delay.
				Debug.Log("Enemy Health is " + hit.collider.gameObject.GetComponent<CivilFighterEnemyScript>().SoldierHealth);
				
				
				Debug.Log("Collider tag is " + hit.collider.tag);
				
				
			}
		    
		}
		
		
	}
	
	
	public void Fire()
	{
		
		
		if(Reload>0)
		{
              
				// A round is spent only when the timer's Toggle returns true, so calls in between
				// fire nothing.
				if(EmptyFireTimer.Toggle()){
				
								
					FireOneShot();
					Reload--;
				
					Debug.Log("Firing bullet new ");
				}
			
		}
		else if(!isReloading)
		{
		
			// Started once while empty; the flag lets no second reload run beside it.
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
}
