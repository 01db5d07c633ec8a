using UnityEngine;

public class StopTankMovement : MonoBehaviour {
	private float distance;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		distance = Vector3.Distance(transform.position,GameObject.Find("Main Camera").transform.position);
		// Clearing the "tank" tag also stops the tank wherever it is.
		if(distance <20 || gameObject.tag != "tank"){
			gameObject.GetComponent<hoMove>().Stop();
		}
	
	}
}
