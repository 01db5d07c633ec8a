/*
 * Keeps the minimap camera over the player along x only.
 */
using UnityEngine;

public class MinimapCameraScript : MonoBehaviour {

	public GameObject Player;
	float CameraPosition,PlayerPosition;
	// Use this for initialization
	void Start () 
	{
		CameraPosition = gameObject.transform.position.x;
		PlayerPosition = Player.transform.position.x;
		Debug.Log("Minimap Camera Position" + CameraPosition);
		Debug.Log("Player Position" + Player.transform.position.x);
	}
	
	// Update is called once per frame
	void Update () 
	{
			// Each frame, the player's x is copied while the camera's own y and z are kept.
			CameraPosition = Player.transform.position.x;
			transform.position = new Vector3(CameraPosition, transform.position.y, transform.position.z);
	}
}
