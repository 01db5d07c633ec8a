/*
 * Spins the wheel 100 degrees about x each frame until Main Camera is within 10 units, then stops
 * the lowpoly jeep every frame; rotate never resets.
 */
using UnityEngine;


public class TyreRotation : MonoBehaviour {
	
	public float distance;
	public Transform wheel;
	
	private bool rotate;
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		distance = Vector3.Distance(transform.position,GameObject.Find("Main Camera").transform.position);
		
		if(distance <10)
		{
			GameObject.Find("lowpoly jeep").GetComponent<hoMove>().Stop();	
			rotate = true;
		}
		if( rotate ==false)
			wheel.transform.transform.Rotate(100,0,0);
	}
}
