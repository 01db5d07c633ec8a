/*
 * Routes taps on the pause and game-over buttons to methods on the GameController object.
 */
using UnityEngine;

public class PauseOrGameOverLayerScript : MonoBehaviour {
	Ray ray;
	RaycastHit hit;
	public Camera HUDCamera;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Taps are handled only while the game is paused or over.
		if(Constants.isGamePaused || Constants.isGameOver)
		{
			if(Input.GetMouseButtonDown(0))
			{
				ray = HUDCamera.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray,out hit))
				{
					// Each tag maps to one GameController method, called by name through
					// SendMessage after a lookup of the object by name on every tap.
					if(hit.collider.tag == "ResumeButton")
					{
						GameObject.Find("GameController").SendMessage("GameResume");
					}
					if(hit.collider.tag == "RetryButton")
					{
						GameObject.Find("GameController").SendMessage("GameReload");
					}
					if(hit.collider.tag == "HomeButton")
					{
						GameObject.Find("GameController").SendMessage("GoToMainMenu");
					}
					if(hit.collider.tag == "RateButton")
					{
						GameObject.Find("GameController").SendMessage("RateApp");
					}
					if(hit.collider.tag == "GameOverRetryButton")
					{
						GameObject.Find("GameController").SendMessage("GameOverReload");
					}
				}
			}
		}
	}
}
