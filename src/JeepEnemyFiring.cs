/*
 * Enemy jeep that turns toward the EnemyLookAt object each frame and, once within 50 units,
 * damages the player on a timer.
 */
using UnityEngine;

public class JeepEnemyFiring : MonoBehaviour {

	private float distance;
	private bool stopFiring;

	void Start () {
	}

	void Update () {

		distance = Vector3.Distance(transform.position, GameObject.Find("EnemyLookAt").transform.position);
		
		transform.LookAt (GameObject.Find("EnemyLookAt").transform.position);
		if (distance < 50f && stopFiring != true) {
			// stopFiring makes this schedule once: 2 damage after 1 second, then every 2 seconds.
			InvokeRepeating ("PlayerHealthDown", 1, 2);	
			stopFiring = true;
		}
	}



	void PlayerHealthDown(){
		if (gameObject) {
			Constants.PlayerHealth -= 2;
			GameObject.Find("Broadcaster").GetComponent<EventBroadcaster>().SoldierBulletCollidePlayer();
		}
	}
		
}
