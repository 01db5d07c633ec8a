/*
 * On a tap on the mission-complete layer, raycasts from HUDCamera and either loads SelectLevel or
 * asks GameController to go to the main menu.
 */
using UnityEngine;

public class MissionCompleteLayerScript : MonoBehaviour {

	public Camera HUDCamera;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			Ray ray = HUDCamera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
				Debug.Log("button hit tag " + hit.collider.tag);
				if(hit.collider.tag == "ContinueGamewithNewMission")
				{
					Debug.Log("Next Button Tapped");
					Application.LoadLevel("SelectLevel");
				}
				if(hit.collider.tag == "HomeButton")
				{
					Debug.Log("Home Button Tapped");
					// Finds the object named GameController on each tap and calls its GoToMainMenu
					// method by name.
					GameObject.Find("GameController").SendMessage("GoToMainMenu");
				}
			}
		}
	}
}
