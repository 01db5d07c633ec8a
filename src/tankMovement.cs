/*
 * While the grandparent is not tagged Destroy, the tank aims at EnemyLookAt each frame. The first
 * time Main Camera is within 20 units, it plays the fire particles, sets player health to 0, and
 * two seconds later decrements health and calls GameOver. The one flag keeps this to a single run.
 */
using UnityEngine;
using System.Collections;

public class tankMovement : MonoBehaviour {
	public float distance;
	private bool one;
	public GameObject fire;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		Debug.Log ("parent is  "+gameObject.transform.parent.gameObject.transform.parent.gameObject.tag);
		distance = Vector3.Distance(transform.position,GameObject.Find("Main Camera").transform.position);
		if(distance <20 && !one && gameObject.transform.parent.gameObject.transform.parent.gameObject.tag != "Destroy"){
			one = true;
			fire.particleSystem.Play();
			Constants.PlayerHealth = 0;
			StartCoroutine(waitForGameOver());
		}
		if(gameObject.transform.parent.gameObject.transform.parent.gameObject.tag != "Destroy")
		transform.LookAt(GameObject.Find("EnemyLookAt").transform.position);
	}

	IEnumerator waitForGameOver()
	{
		yield return new WaitForSeconds(2);
		Constants.PlayerHealth --;
		GameObject.Find("GameController").GetComponent<GameControllerScript>().GameOver();
	}
}
