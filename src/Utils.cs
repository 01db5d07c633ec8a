/*
 * Static helpers that map values from a 960 by 640 reference layout onto the current screen.
 * Others rescale transform x values for the screen's aspect ratio, and two report an Escape key
 * press and network reachability.
 */
using UnityEngine;

public class Utils  {
	
	public static float getX(float valX) {
		
		// The *100 and /100 cancel, leaving valX/960 of the screen width. For example, 480 on a
		// 1920-wide screen gives 960.
		float x = (valX/960)*100;
		return (x / 100) * Screen.width;
	}

	public static float getY(float valY) {
		
		// For example, 320 on a 1080-high screen gives 540.
		float y = (valY/640)*100;
		return (y / 100 )* Screen.height;
	}
		    
	public bool isBackKeyPressed() {
		
		if(Input.GetKeyDown(KeyCode.Escape)) {
			return true;
		}
		return false;
	} 

	/// <summary>
	/// Computes the same mapping as getX, and percY matches getY.
	/// </summary>
	public static float percX(float valX) {
		float x = (valX/960)*100;
		return (x / 100) * Screen.width ;
	}
	
	public static float percY(float valY) {
		float y = (valY/640)*100;
		return (y / 100 )* Screen.height;
	}

	public static Vector3 getVector3(Vector3 vect) {
		// Scales x by the screen aspect relative to 960:640. On 1920x1080, x = 1.5 becomes 1.5 ×
		// 640/960 × 1920/1080 ≈ 1.78.
		vect.x = ((vect.x * 640)/ 960)* Screen.width / Screen.height;
		return vect;
	}
	
	public static void makeMultiresObject(Transform obj) {
		float valX = obj.localScale.x;
		float valY = obj.localScale.y;
		// Only x scale and x position are written back; y and z keep their values.
		float finalValX = valX  * 640 / 960 * Screen.width / Screen.height; 
		float finalValY = valY  * 960 / 640 * Screen.width / Screen.height;		 
		obj.localScale = new Vector3(finalValX, obj.localScale.y, obj.localScale.z);         
		
		float valPos = obj.localPosition.x ;
		// Position x gets the same aspect factor as scale x.
		float posFinal = valPos  * 640 / 960 * Screen.width / Screen.height; 
		obj.localPosition = new Vector3(posFinal, obj.localPosition.y, obj.localPosition.z);
	} 
	
	public static float getMultiObjectX(Transform obj) {
		float valX = obj.localScale.x; 
		float finalValX = valX  * 640 / 960 * Screen.width / Screen.height; 
		return finalValX;
	} 
	
	public static float getMultiObjectY(Transform obj) {
		float valY = obj.localScale.y; 
		// Uses the inverse ratio 960/640 with the same screen aspect. On 1920x1080, a y scale of 1
		// becomes about 2.67.
		float finalValY = valY * 960 / 640 * Screen.width / Screen.height;		 
		return finalValY;
	} 
	public static float getMultiObjPosX(float x) {
		float finalValX = x * 640 /960 * Screen.width / Screen.height;		
		return finalValX;
	} 
	
	public static bool isInternetConnected() {
		// Any other reachability, including NotReachable, returns false.
		if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)	{
			return true;
		} else {
			return false;
		}
	}
}
