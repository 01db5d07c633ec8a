/*
 * Each frame, moves both crosshair objects to one unit past the HUDCamera on world z. It then
 * casts a ray from the main camera through the screen centre. Outside zoom view, the red crosshair
 * shows over a collider with an enemy tag and the green one shows otherwise. A frame whose ray
 * hits nothing leaves both crosshairs as they were.
 */
using UnityEngine;

public class CrossHairSelectionScript : MonoBehaviour {

	public GameObject CrossHairRed;
	public GameObject CrossHairGreen;

	public bool IsZoomView = false;


	RaycastHit hit;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		// Screen.width is an int, so the halving is integer division before the float conversion:
		// a width of 1921 gives 960.
		float cx = Screen.width/2;
		float cy = Screen.height/2;

		if(CrossHairRed != null)
		{
			// The +1 is along world z, not the camera's forward axis, so it only sits in front of
			// the camera while the HUD camera faces +z.
			CrossHairRed.transform.position = new Vector3(GameObject.Find("HUDCamera").transform.position.x, GameObject.Find("HUDCamera").transform.position.y, GameObject.Find("HUDCamera").transform.position.z + 1);
		}

		if(CrossHairGreen != null)
		{
			CrossHairGreen.transform.position = new Vector3(GameObject.Find("HUDCamera").transform.position.x, GameObject.Find("HUDCamera").transform.position.y, GameObject.Find("HUDCamera").transform.position.z + 1);
		}
		
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(cx, cy, 0));
		Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);
		// No distance is passed, so the ray has unlimited range. The result lands in the shared
		// hit field.
		if (Physics.Raycast (ray, out hit))
		{
			Debug.Log("Collider name is "+hit.collider.tag);
			//SPETIALLY FOR ENEMIES & ENEMY VEHICLE ONLY

			if(!IsZoomView)
			{
				if (hit.collider.tag == "EnemySoldierHead"  || 
				    hit.collider.tag == "EnemySoldierBody"  ||
				    hit.collider.tag == "EnemyJeep" ||
				    hit.collider.tag == "GunShip" || 
				    hit.collider.tag == "tank"
				    ) {
					
					CrossHairRed.SetActive (true);
					CrossHairGreen.SetActive (false);
				} else {
					CrossHairRed.SetActive (false);
					CrossHairGreen.SetActive (true);
					
				}
			}

		}

	}
}
