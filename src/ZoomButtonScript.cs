/*
 * Each frame eases the main camera's field of view toward zoom. A click whose HudCamera ray hits a
 * collider tagged ZoomButton flips isZoomed and picks the target from Constants.CurrentGunType: 10
 * for SNIPER with a crosshair swap, 40 for M9GUN, 25 for AK47, HKGUN and M4A1, and normal (60)
 * when unzoomed. Other gun types leave both the zoom and isZoomed unchanged.
 */
using UnityEngine;

public class ZoomButtonScript : MonoBehaviour {

	public Camera HudCamera;
	private RaycastHit hit;
	private Ray ray ;
	public bool isZoomed;
	public GameObject SniperGun;
	public GameObject EmptySniperGun;
	
	public GameObject CrossHairSmall;
	public GameObject CrossHairLarge;
	public GameObject CrossHairGreen;
	public GameObject CrossHairSelection;

	public int zoom = 60;
	private int normal = 60;
	/// <summary>
	/// Lerp rate: at 60 fps t is about 0.083, so going from 60 toward 10, the first frame moves
	/// about 4.2 degrees and later frames close the remaining gap by the same fraction.
	/// </summary>
	private float smooth = 5f;

	void Start () {
		EmptySniperGun.SetActive(false);
		
	}
	
	// Update is called once per frame
	void Update () {
		
		Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, zoom, Time.deltaTime * smooth);
		if(Input.GetMouseButtonDown(0))
		{
			ray = HudCamera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit) )
			{
				if(hit.collider.tag =="ZoomButton")
				{
					if(Constants.CurrentGunType == GUN_TYPE.SNIPER)
					{
						Debug.Log("Camera Zoom Button ");
						Debug.Log("Zoom status"+isZoomed);
						// isZoomed is shared by every gun branch, so switching guns while zoomed
						// makes the next click zoom out.
						isZoomed = !isZoomed;
						if(isZoomed)
						{
							zoom = 10;
							CrossHairSelection.GetComponent<CrossHairSelectionScript>().IsZoomView = true;
							CrossHairLarge.SetActive(true);
							CrossHairSmall.SetActive(false);
							CrossHairGreen.SetActive(false);
						}
						else if(!isZoomed)
						{
							// The sniper zoom-out goes through an object named SniperGun, which
							// must be active for GameObject.Find to return it.
							GameObject.Find("SniperGun").GetComponent<GunFireScriptSniper>().zoomOut=true;
							GameObject.Find("SniperGun").GetComponent<GunFireScriptSniper>().StartCoroutine("PlayZoomAnimation");

							CrossHairSelection.GetComponent<CrossHairSelectionScript>().IsZoomView = false;
							CrossHairLarge.SetActive(false);
							zoom = normal;
						}
					}

					// Each branch tests a different gun type, so at most one runs per click.
					if(Constants.CurrentGunType == GUN_TYPE.M9GUN)
					{
						Debug.Log("Camera Zoom Button ");
						Debug.Log("Zoom status"+isZoomed);
						isZoomed = !isZoomed;
						if(isZoomed)
						{
								
							zoom = 40;
							
						}
						else if(!isZoomed)
						{
							zoom = normal;
							
						}
					}
					if(Constants.CurrentGunType == GUN_TYPE.AK47 )
					{
						Debug.Log("Camera Zoom Button ");
						Debug.Log("Zoom status"+isZoomed);
						isZoomed = !isZoomed;
						if(isZoomed)
						{
								
							zoom = 25;
							
						}
						else if(!isZoomed)
						{
							zoom = normal;
							
						}
					}

					if(Constants.CurrentGunType == GUN_TYPE.HKGUN )
					{
						Debug.Log("Camera Zoom Button ");
						Debug.Log("Zoom status"+isZoomed);
						isZoomed = !isZoomed;
						if(isZoomed)
						{
								
							zoom = 25;
							
						}
						else if(!isZoomed)
						{
							zoom = normal;
							
						}
					}

					
					if(Constants.CurrentGunType == GUN_TYPE.M4A1)
					{
						isZoomed = !isZoomed;
						if(isZoomed)
						{
								
							zoom = 25;
							
						}
						else if(!isZoomed)
						{
							zoom = normal;
							
						}

					}

				}

			}
		}

	}
}
