using UnityEngine;

public class CloseLockPopUP : MonoBehaviour
{
	public Camera HudCamera = null;
	
	public GameObject LockedLayerLevel;
	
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
			// Casts from the HUD camera so only colliders that camera can see close the popup.
			Ray ray = HudCamera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
				// Hides the lock popup when a collider tagged CloseLockPopUp is clicked; the tag
				// must match exactly.
				if(hit.collider.tag =="CloseLockPopUp")
				{
					LockedLayerLevel.SetActive(false);
				}
				 	
			}
		}		
	}
}
