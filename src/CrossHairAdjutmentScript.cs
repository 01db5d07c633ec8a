/*
 * Centres this object at half the screen's pixel size; integer division makes a 1025-wide screen
 * give 512.
 */
using UnityEngine;

public class CrossHairAdjutmentScript : MonoBehaviour {
	
	float x=(Screen.width/2);
	float y=(Screen.height/2);
	
		

	void Start () {
		
		gameObject.transform.position=new Vector3(x,y,0);
		Debug.Log("Cross hair position"+gameObject.transform.position);
		
	}
	
	
	void Update () {
	
	}
	
}
