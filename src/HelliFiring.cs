/*
 * Each frame the gunship fires and fireCar is false, aims at EnemyLookAt, spawns a half-second
 * spark, and starts repeated damage to the shared player health.
 */
using UnityEngine;

public class HelliFiring : MonoBehaviour {
	public GameObject spark;
	public GameObject bulletPosition;
	bool keepfiring;
	void Start () {
	
	}
	void Update () {

		if(GameObject.Find("GunShip").GetComponent<hoMove>().isFiringState==true && GameObject.Find("Rocket_Launcher").GetComponent<GunFireScriptRocketLauncher>().fireCar==false)
		{
			transform.LookAt(GameObject.Find("EnemyLookAt").transform.position);
		GameObject Fire;
			Fire = Instantiate(spark, bulletPosition.transform.position,
			bulletPosition.transform.rotation) as GameObject;
			Destroy( Fire,0.5f);
			// The flag is never cleared, so damage is scheduled once: every 2 seconds after a
			// 1-second delay, whatever the later firing state.
			if(keepfiring==false)
			{
				keepfiring=true;
				InvokeRepeating("playerHealthDown",1,2);
			}
		}
		
	}
	void playerHealthDown()
	{
		if(gameObject)
		{
			Constants.PlayerHealth -=2;
			GameObject.Find("Broadcaster").GetComponent<EventBroadcaster>().SoldierBulletCollidePlayer();
			GameObject.Find("Broadcaster").GetComponent<EventBroadcaster>().SoldierBulletCollidePlayer();
			Debug.Log("pl yer health is "+Constants.PlayerHealth);
		}
	}
	
}
