/*
 * Spins the minigun barrels and plays the shell and muzzle effects while any touch ray from the
 * HUD camera hits a collider tagged Striker. A spin-up timer rises while the touch is held and
 * falls without it, and its fraction of SpinUpTime scales the barrel speed.
 */
using UnityEngine;

public class MiniGunRotation : MonoBehaviour {

	public Transform Barrels;
	public float MaxSpinRate = 1500.0f;
	public float SpinUpTime = 2.0f;

	public ParticleSystem FxShells, FxMuzzle;

	private float SpinUpTimer = 0.0f;
	private bool Firing = false;

	public Camera HudCamera;

	float theta = 0.0f;
	bool playing = false;

	void Start ()
	{

	}
	
	void Update () {

		Firing = false;
		RaycastHit hit;
		Ray ray;

		if (Input.touchCount > 0)
		{
			for (int i=0;i<Input.touchCount;i++)
			{
				ray = HudCamera.ScreenPointToRay(Input.GetTouch(i).position);
				if(Physics.Raycast(ray,out hit))
				{
					if(hit.collider.tag=="Striker")
					{
						Debug.Log("Test MiniGun Firing");
						Firing=true;
					}
				}
			}
		}

		if (Firing) {
			// Effects start only when the timer reaches SpinUpTime, for example after 2 seconds of
			// continuous touch with the defaults.
			SpinUpTimer = Mathf.Clamp(SpinUpTimer + Time.deltaTime, 0.0f, SpinUpTime);
			if(SpinUpTimer >= SpinUpTime && playing == false)
			{
				playing = true;
				if(FxShells != null)
				FxShells.Play();
				if(FxMuzzle != null)
				FxMuzzle.Play();
			}



		} else {
			SpinUpTimer = Mathf.Clamp(SpinUpTimer - Time.deltaTime, 0.0f, SpinUpTime);
			if( !Firing && playing == true )
			{
				playing = false;
				if(FxShells != null)
				FxShells.Stop();
				if(FxMuzzle != null)
				FxMuzzle.Stop();
			}
		}

		// At half spin-up (1 of 2 seconds) with a 1500 maximum, this is 750 degrees per second
		// times deltaTime.
		theta = (SpinUpTimer/SpinUpTime) * MaxSpinRate * Time.deltaTime;

		Barrels.transform.Rotate(0.0f,0.0f, theta);

	}

}
