using UnityEngine;

public class StopJeepMovement : MonoBehaviour {

	public float distance;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		distance = Vector3.Distance(transform.position,GameObject.Find("EnemyLookAt").transform.position);
		// Clearing the EnemyJeep tag stops the jeep at any distance.
		if(distance <10 || gameObject.tag != "EnemyJeep")
		{
			gameObject.GetComponent<hoMove>().Stop();
		}
	
	}
}
