/*
 * Waits for destroyTime, then turns on the fire and explosion effects once.
 */
using UnityEngine;

public class ExplosionCarAndTank : MonoBehaviour {

	public GameObject Fire;
	public GameObject explosion;
	bool one=false;

	public bool destroyTime = false;

	// Use this for initialization
	void Start () {
		Fire.SetActive (false);
		explosion.SetActive (false);

	}
	
	// Update is called once per frame
	void Update () {
		if (destroyTime && (one==false)) {
			one=true;
			Fire.SetActive(true);
			explosion.SetActive(true);

			if(name=="GunShip"){
				transform.Rotate(45, 0, 0);
			}
		}
		// An object named GunShip also tilts 45 degrees once, then each frame stops its hoMove and
		// slides right at 20 units per second.
		if (name == "GunShip" && destroyTime == true) {
			GameObject.Find ("GunShip").GetComponent<hoMove> ().Stop ();
			transform.Translate (Vector3.right * Time.deltaTime *20);
		}

	}
}
