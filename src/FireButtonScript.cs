/*
 * Turns taps on the HUD fire button into a Fire message sent to whichever gun object matches
 * Constants.CurrentGunType.
 */
using UnityEngine;

public class FireButtonScript : MonoBehaviour {

    public Camera HudCamera;
    RaycastHit hit;
    Ray ray;
    public float M4Gun_fireRate = 0.2F;
    internal float M4Gun_nextFire = 0.0F;
    public float SniperGun_fireRate = 1.0F;
    internal float SniperGun_nextFire = 0.0F;

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        for (int i = 0, count = Input.touchCount; i < count; ++i)
        {
            if (Input.touchCount > 0)
            {

                // Each touch is cast as a ray through the HUD camera, so the Striker collider must
                // be visible to that camera; two touches on the button in one frame send Fire
                // twice.
                ray = HudCamera.ScreenPointToRay(Input.GetTouch(i).position);
                Debug.Log("Hello");
                if (Physics.Raycast(ray, out hit) && (hit.collider.tag == "Striker"))
                {
                    Debug.Log("Striker Button hit");
                    Debug.Log("GUN TYPE " + Constants.CurrentGunType.ToString());
                    // Guns are looked up by scene object name on every tap, so these names must
                    // match the scene. SNIPERHIDDEN goes to EmptyGun, and a gun type not listed
                    // here sends nothing.
                    if (Constants.CurrentGunType == GUN_TYPE.M4A1)
                    {
                        // SendMessage calls a method named Fire on every script attached to the
                        // target object.
                        GameObject.Find("M4A1Gun").SendMessage("Fire");
                    }

                    else if (Constants.CurrentGunType == GUN_TYPE.AK47)
                    {
                        GameObject.Find("AK47Gun").SendMessage("Fire");
                    }

                    else if (Constants.CurrentGunType == GUN_TYPE.SNIPER)
                    {
                        GameObject.Find("SniperGun").SendMessage("Fire");
                    }

                    else if (Constants.CurrentGunType == GUN_TYPE.SNIPERHIDDEN)
                    {
                        GameObject.Find("EmptyGun").SendMessage("Fire");
                    }
                    else if (Constants.CurrentGunType == GUN_TYPE.HKGUN)
                    {
                        GameObject.Find("HKGun").SendMessage("Fire");
                    }
                    else if (Constants.CurrentGunType == GUN_TYPE.M9GUN)
                    {
                        GameObject.Find("M9Pistol").SendMessage("Fire");
                    }
                    else if(Constants.CurrentGunType == GUN_TYPE.RocketLauncher)
                    {
                        GameObject.Find("Rocket_Launcher").SendMessage("Fire");
                    }


                }
            }
        }
	}
}
