using UnityEngine;
using System.Collections;

/// <summary>
/// Rocket launcher, on the object "Rocket_Launcher": one rocket a second along a ray from the screen centre. A
/// rocket that hits a jeep, tank or gunship sets off its explosion, retags it "Destroy" so that its movement and
/// fire stop, and removes it a few seconds later; a hit on the gunship also sets fireCar, which stops its guns.
/// </summary>
public class GunFireScriptRocketLauncher : MonoBehaviour {

	[System.Serializable]
	public class RocketLauncherAnimations{

		public AnimationClip Reload;

		public AnimationClip SingleShot;
	}

	public RocketLauncherAnimations Anim;

	private RaycastHit hit;

	public float Reload ;
	bool isReloading;
	public bool fireCar;

	public GameObject RocketMuzzleFlash;

	public GameObject prefab_timer;

	private Timer RocketFireTimer;

	// Use this for initialization
	void Start () {

		Reload = Constants.RocketLauncherBullet;
		RocketFireTimer = CreateTimer(1f);
		RocketFireTimer.StartTimer();
	}

	IEnumerator ReloadGun()
	{
		animation.CrossFade(Anim.Reload.name, 0.1f);

		yield return new WaitForSeconds(2);

		Reload = Constants.RocketLauncherBullet;
		isReloading = false;
	}

	public void FireOneShot()
	{
		RocketMuzzleFlash.particleSystem.Play();

		float x = Screen.width  / 2;
		float y = Screen.height / 2;

		Ray ray = Camera.main.ScreenPointToRay(new Vector3(x,y, 0));

		if (Physics.Raycast(ray, out hit)) {

			if(hit.collider.tag == "EnemyJeep" || hit.collider.tag == "tank" || hit.collider.tag == "GunShip")
			{
				Debug.Log("Rocket hit " + hit.collider.tag);
				if(hit.collider.tag == "GunShip")
					fireCar = true;

				hit.collider.gameObject.GetComponent<ExplosionCarAndTank>().destroyTime = true;
				hit.collider.gameObject.tag = "Destroy";
				Destroy(hit.collider.gameObject, 5);
			}
		}
	}

	public void Fire()
	{
		if(Reload>0)
		{
			animation.CrossFade(Anim.SingleShot.name, 0.1f);

			if(RocketFireTimer.Toggle()){
				FireOneShot();
				Reload--;
			}
		}
		else if(!isReloading)
		{
			isReloading = true;
			StartCoroutine(ReloadGun());
		}
	}

	Timer CreateTimer(float delay_) {
		GameObject timerGameObj = (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
		Timer t_ = timerGameObj.GetComponent<Timer>();
		t_.SetTimeDuration(delay_);
		return t_;
	}
}
