using UnityEngine;

public class LoadinScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// With speed set, iTween uses it instead of a duration, so the icon turns continuously and
		// loops for ever.
		iTween.RotateBy(gameObject, iTween.Hash("z",-1,"easeType", "linear", "loopType", "loop","speed",150f));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
