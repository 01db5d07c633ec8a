using UnityEngine;

public class CloseLockPopUpBuy : MonoBehaviour
{

	public Camera HudCamera = null;
	
	public GameObject LockedLayerBuy;
	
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
			Ray ray = HudCamera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
				// Case-sensitive tag, distinct from the one CloseLockPopUp looks for.
				if(hit.collider.tag =="CloseLockPopUPBuy")
				{
					LockedLayerBuy.SetActive(false);
				}
				 	
			}
		}		
	}
}
