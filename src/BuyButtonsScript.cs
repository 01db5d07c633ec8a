/*
 * On a click or tap, raycasts from the main camera through the pointer and, by the hit collider's
 * tag, buys one of three guns from the shared Currency, saving each purchase as a PlayerPrefs flag
 * of 1.
 */
using UnityEngine;

public class BuyButtonsScript : MonoBehaviour {

	private Ray ray;
	private RaycastHit hit;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButtonDown (0)) {
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit)) {

				if (hit.collider.tag == "BuyHKGun") {
					Debug.Log ("HK Gun Button Tap");
					// Currency must exceed the price strictly, so a balance equal to the price is
					// refused and nothing is saved.
					if (Constants.Currency > Constants.HKGunPrice) {
						Constants.Currency -= Constants.HKGunPrice;
						PlayerPrefs.SetInt (Constants.PLAYER_PREF_GUNS_LEVEL2_HK, 1);
					} else {
						Debug.Log ("Not have enough money");
					}
				} 	
				if (hit.collider.tag == "BuyM4A1Gun") {
					Debug.Log ("M4A1 Gun Button Tap");
					if (Constants.Currency > Constants.M4A1GunPrice) {
						Constants.Currency -= Constants.M4A1GunPrice;
						PlayerPrefs.SetInt (Constants.PLAYER_PREF_GUNS_LEVEL3_M4A1, 1);
					} else {
						Debug.Log ("Not have enough money");
					}
				}
				if (hit.collider.tag == "BuySniperGun") {
					Debug.Log ("Sniper Gun Button Tap");
					if (Constants.Currency > Constants.SniperGunPrice) {
						Constants.Currency -= Constants.SniperGunPrice;
						PlayerPrefs.SetInt (Constants.PLAYER_PREF_GUNS_LEVEL3_SNIPER, 1);
					} else {
						Debug.Log ("Not have enough money");
					}
				}			
			}
		}
	}
}
