/*
 * Each frame moves this object to the target's main-camera viewport coordinates, which run from 0
 * to 1 across the visible screen.
 */
using UnityEngine;

public class EnmeyHealthBar : MonoBehaviour {
	public Font font;
	private TextMesh bar;
	
	public int fontSize = 8;
	public Transform Target;
	
	public Vector3 Offset = Vector3.zero;
	
	private float health = 100.0f;
	
	
	void Start () {

	}

	void Update () {

		Vector3 v_pos = Camera.main.WorldToViewportPoint(Target.position);
		
		this.transform.position = v_pos;
 
	}


}
