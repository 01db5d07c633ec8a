/*
 * Handles taps on the level-complete screen: a ray from the HUD camera through the tap picks a
 * tagged button, where ContinueGame loads the SelectLevel scene and HomeButton asks the
 * GameController object to go to the main menu.
 */
using UnityEngine;

public class LevelCompleteLayerScript : MonoBehaviour {
	
	public Camera HUDCamera;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetMouseButtonDown(0))
		{
			
			RaycastHit hit;
			Ray ray;
			
			ray = HUDCamera.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray,out hit))
			{
				Debug.Log("button hit tag "+hit.collider.tag);
				if(hit.collider.tag=="ContinueGame")
				{
					Debug.Log("Next Button Tapped");
					Application.LoadLevel("SelectLevel");
				}
				
				if(hit.collider.tag=="HomeButton")
				{
					Debug.Log("Home Button Tapped");
					
					GameObject.Find("GameController").SendMessage("GoToMainMenu");
					
					
				}
					
				
				
				
			}
			
			
		}
	}
}
