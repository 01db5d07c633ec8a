using UnityEngine;

public class EnemyBackgroundSound : MonoBehaviour {

	public GameObject Target;

	public GameObject Player;

	RaycastHit hit;

	bool IsSound = false;

	float distance;

	public GameObject[] Enemies;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Only the distance to Target is updated; Player, Enemies and the raycast fields are not
		// used here.
		distance = Vector3.Distance (gameObject.transform.position, Target.transform.position);

	}
}
