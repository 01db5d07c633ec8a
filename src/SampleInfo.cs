/*
 * Draws an on-screen text panel about the tweening library and a button that opens its website.
 */
using UnityEngine;

/*
 * Info Text Class
 */
 
public class SampleInfo : MonoBehaviour{
	
	/*
	 * Display the instructions
	 */
	 
	void OnGUI (){
		GUILayout.Label("iTween can spin, shake, punch, move, handle audio, fade color and transparency \nand much more with each task needing only one line of code.");
		GUILayout.BeginHorizontal();
		GUILayout.Label("iTween works with C#, JavaScript and Boo. For full documentation and examples visit:");
		// The button returns true only on the frame it is clicked, so the page opens once per
		// click.
		if(GUILayout.Button("http://itween.pixelplacement.com")){
			Application.OpenURL("http://itween.pixelplacement.com");
		}
		GUILayout.EndHorizontal();
	}
}
