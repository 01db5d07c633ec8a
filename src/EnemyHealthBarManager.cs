/*
 * Works out how wide one player bullet's damage is as a fraction of enemy health, based on the gun
 * type currently selected. It also hides this bar once the game is over. ManageHealthBar does the
 * work, and ManageHealthBarPlayerBullet only forwards to it. The result stays in a private field.
 */
using UnityEngine;

public class EnemyHealthBarManager : MonoBehaviour {
	
	Renderer renderer;
	float EnemyHealthFactor;
	public GameObject Enemy;
	float newWidth;
	
	
	// Use this for initialization
	void Start () {
		newWidth = Enemy.GetComponent<CivilFighterEnemyScript>().newWidth;
		renderer = gameObject.GetComponent<Renderer>();
		
	}
	
	
	void OnEnable()
	{
		
		Debug.Log("Event called");
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnDestroy(){
	}
	
	void ManageHealthBarPlayerBullet()
	{
		ManageHealthBar();
		
	}
	public void ManageHealthBar()
	{
		// Starts from the soldier's newWidth, which is kept if no listed gun type matches;
		// otherwise the result is that gun's per-bullet factor divided by EnemyHealth.
		newWidth = Enemy.GetComponent<CivilFighterEnemyScript>().newWidth;
		if(Constants.CurrentGunType == GUN_TYPE.AK47)
		{
			newWidth = Constants.PlayerBulletFactorAK47Gun/Constants.EnemyHealth;
		}
		else if(Constants.CurrentGunType == GUN_TYPE.M4A1)
		{
			newWidth = Constants.PlayerBulletFactorM4A1Gun/Constants.EnemyHealth;
			Debug.Log("Current Width"+newWidth);
		}
		else if(Constants.CurrentGunType == GUN_TYPE.HKGUN)
		{
			newWidth = Constants.PlayerBulletFactorHK/Constants.EnemyHealth;
		}
		else if(Constants.CurrentGunType == GUN_TYPE.M9GUN)
		{
			newWidth = Constants.PlayerBulletFactorM9/Constants.EnemyHealth;
		}
		else if(Constants.CurrentGunType == GUN_TYPE.SNIPER)
		{
			newWidth = Constants.PlayerBulletFactorSniperGun/Constants.EnemyHealth;
		}
		else if(Constants.CurrentGunType == GUN_TYPE.SNIPERHIDDEN)
		{
			// The hidden sniper shares the sniper's bullet factor.
			newWidth = Constants.PlayerBulletFactorSniperGun/Constants.EnemyHealth;
		}
		if(gameObject)
		{
			if(Constants.isGameOver)
			{
				gameObject.SetActive(false);
			}
		}
		
	}
	
}
