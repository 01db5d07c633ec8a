/*
 * Sends GamePaused to GameController when the pause button is tapped.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {

	public Camera HudCamera;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			Ray ray = HudCamera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
				// The pause tap is ignored once the game is over or the level is completed.
				if(hit.transform.tag == "PauseButton" && !Constants.isGameOver){
				if(!Constants.IsLevelCompleted)
				{
					Debug.Log("Games Paused");
					GameObject.Find("GameController").SendMessage("GamePaused");
				}
				}
			}
		}
	}
}
