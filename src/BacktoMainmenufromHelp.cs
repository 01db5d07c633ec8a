using UnityEngine;

public class BacktoMainmenufromHelp : MonoBehaviour {

	public GameObject HelpScreen;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Escape is the Android back key, and it only hides the help screen.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			HelpScreen.SetActive(false);
		}

	
	}
}
