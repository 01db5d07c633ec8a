/*
 * Each frame writes the active gun's rounds left and its full magazine size from Constants into a
 * text mesh, as in 7/15. The gun is chosen by Constants.CurrentGunType and its object is found by
 * name.
 */
using UnityEngine;

public class GunReloadTextScript : MonoBehaviour {
	
	public TextMesh GunReloadText;
	// Use this for initialization
	void Start () {
	
	}
	 
	// Update is called once per frame
	void Update () {
		
	 Debug.Log("Current type"+Constants.CurrentGunType);
		
		// GameObject.Find skips inactive objects, so the named gun must be the one
		// GunSelectionScript has switched on. The hidden sniper type shows an empty text, and any
		// type not listed leaves the last text in place.
		if(Constants.CurrentGunType == GUN_TYPE.M9GUN)
			GunReloadText.text =((GameObject.Find("M9Pistol")).GetComponent<GunFireScriptM9>().Reload).ToString()+"/"+
				(Constants.M9GunReload).ToString();
		else if(Constants.CurrentGunType == GUN_TYPE.HKGUN)
			GunReloadText.text =((GameObject.Find("HKGun")).GetComponent<GunFireScriptHK>().Reload).ToString()+"/"+
				(Constants.HKGunReload).ToString();
		
		else if(Constants.CurrentGunType == GUN_TYPE.M4A1)
			GunReloadText.text =((GameObject.Find("M4A1Gun")).GetComponent<GunFireScriptM4A1>().Reload).ToString()+"/"+
				(Constants.M4GunReload).ToString();
		
		else if(Constants.CurrentGunType == GUN_TYPE.AK47)
			GunReloadText.text =((GameObject.Find("AK47Gun")).GetComponent<GunFireScriptAK47>().Reload).ToString()+"/"+
				(Constants.AK47GunReload).ToString();
		else if(Constants.CurrentGunType == GUN_TYPE.SNIPER)
			GunReloadText.text =((GameObject.Find("SniperGun")).GetComponent<GunFireScriptSniper>().Reload).ToString()+"/"+
				(Constants.SniperGunReload).ToString();
			
		
		else if(Constants.CurrentGunType == GUN_TYPE.SNIPERHIDDEN)
			GunReloadText.text ="";
		
		else if(Constants.CurrentGunType == GUN_TYPE.RocketLauncher)
		{
			Debug.Log("hi i m bazuka :-)");
			GunReloadText.text =((GameObject.Find("Rocket_Launcher")).GetComponent<GunFireScriptRocketLauncher>().Reload).ToString()+"/"+
				(Constants.RocketLauncherBullet).ToString();
			
		}
		
	}
}
