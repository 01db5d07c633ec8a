/*
 * Shows the shared Constants.Currency in a TextMesh, refreshed every frame.
 */
using UnityEngine;

public class EarnedCoinsScript : MonoBehaviour {
	
	public TextMesh EranedCoinsText;
	
	
	void Start () {
	
	}
	
	void Update () {
		
		EranedCoinsText.text = Constants.Currency.ToString();
		
	}
}
