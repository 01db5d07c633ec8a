/*
 * Drives one enemy soldier. Start claims a random free spawn point from the shared dictionary on
 * EnemyPositionController and builds two timers from prefab_timer. Each Update compares the
 * distance to the Player-tagged object against 60. When closer, the soldier faces the player and
 * plays one fire clip per approach; whenever SoldierFireTimer.Toggle returns true, it flashes its
 * muzzle and subtracts a fixed amount from Constants.PlayerHealth. When farther, it wanders near
 * its spawn by cycling MoveEnemyRandomly, then iTween's oncomplete stopanimation, then a 5 second
 * wait that sets MoveCompleted again. Once isDestroyed is true, the spawn slot is freed and
 * EnemyDestroyed is broadcast a single time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimatedSoldierVIEW : MonoBehaviour
{
	/// <summary>
	/// Clip slots are filled in the inspector; this class reads only FireAnimations,
	/// DeathAnimations, walk and idle.
	/// </summary>
	[System.Serializable]
	public class Anim
	{
		public AnimationClip[] DeathAnimations;
		public AnimationClip[] FireAnimations;
			public AnimationClip Butt_Kick;
			public AnimationClip Dying_On_Belt;
			public AnimationClip Down_Back;
			public AnimationClip Down_Forward;
			public AnimationClip Fire_Running;
			public AnimationClip Fire_Walking;
			public AnimationClip From_Laying_To_Standing ;
			public AnimationClip From_Squat_To_Standing;
			public AnimationClip From_Standing_To_LayDown;
			public AnimationClip From_Laying_To_Squat ;
			public AnimationClip From_Squat_To_Laying;
			public AnimationClip Gernade_Throw;
			public AnimationClip IDLE;
			public AnimationClip JUMP;
			public AnimationClip Knocked_Backward;
			public AnimationClip Knocked_Forward;
			public AnimationClip Looking_Around_Squat;
			public AnimationClip Moving_Left;
			public AnimationClip Moving_Right;
			public AnimationClip Pointing_Standing;
			public AnimationClip Recover_From_Knocked_Backward;
			public AnimationClip Recover_From_Knocked_Forward;
			public AnimationClip Reload_Squat;
			public AnimationClip Reload_Standing;
			public AnimationClip RUN;
			public AnimationClip Walking;
			public AnimationClip Walking_Back;

			public AnimationClip walk;
			public AnimationClip stand_Lshot;
			public AnimationClip stand_Rshot;
			public AnimationClip seat_Lshot;
			public AnimationClip seat_Fshot;
			public AnimationClip stand_Fshot;
			public AnimationClip idle;
			public AnimationClip hit;
			public AnimationClip run;
			

	}

	public Anim anim;
	public Animation aniBody;
	public Transform Player;
	public GameObject projectile;
	public Transform[] EnemySoldierInitialpositions;
	int EnemyPositionIndex;
	/// <summary>
	/// Index into both the position array and the controller's dictionary, kept so Update can mark
	/// the same slot free again on destruction.
	/// </summary>
	int EnemyInitialPositionIndex;
	public GameObject prefab_timer;
	public GameObject EnemySoldierMuzzle;
	public float SoldierHealth = Constants.SoldierHealth;
	public float width = 5f;
	public float Range = 5f;
	bool IsSoldierFiring = false;
	bool EndAnimation;
	Timer SoldierFireTimer;
	Timer SoldierFireDurationTimer;

	public bool isDestroyed = false;
	
	
	bool isTutorialSoldierKilled = false;
	bool isFiring = false;
	public Transform target;
	public int moveSpeed;
	public int rotationSpeed;
	/// <summary>
	/// Gate for wandering: Start sets it true so the first far frame starts a move, Update clears
	/// it right after, and ResetMovementPosition sets it again.
	/// </summary>
	public bool MoveCompleted;
	/// <summary>
	/// Latch so the fire clip and timers start once per approach; it is cleared whenever the player
	/// is beyond 60 units.
	/// </summary>
	public bool HitBullet;

	/// <summary>
	/// Anchor for wandering, so each random target stays within 4 units of the spawn point on x and
	/// z.
	/// </summary>
	Vector3 EnemyFirstPosition;
	float rx;
	float rz;

	/// <summary>
	/// Limits the slot release and the EnemyDestroyed broadcast to one time.
	/// </summary>
	bool EnemyDestroyedMsgSent = false;
	
	void  Start (){
		
		
		GameObject targetObj = GameObject.FindGameObjectWithTag("Player");
              target = targetObj.transform;
		MoveCompleted = true;
		Player = GameObject.Find("Player").transform;
		// LevelCount 0 to 4 selects that level's spawn array; any other value keeps whatever array
		// was assigned in the inspector.
		if(Constants.LevelCount==0){
			EnemySoldierInitialpositions = GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemySoldierInitialPositions;
		}
		else if(Constants.LevelCount ==1)
		{
			EnemySoldierInitialpositions = GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemyLevel2Positions;
		}
		else if(Constants.LevelCount ==2)
		{
			EnemySoldierInitialpositions = GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemyLevel3Positions;
		}
		else if(Constants.LevelCount ==3)
		{
			EnemySoldierInitialpositions = GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemyLevel4Positions;
		}
		else if(Constants.LevelCount ==4)
		{
			EnemySoldierInitialpositions = GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemyLevel5Positions;
		}

		// With int arguments Random.Range excludes the max, so the index runs from 0 to Length -
		// 1.
		EnemyInitialPositionIndex = Random.Range(0,EnemySoldierInitialpositions.Length);
		// Redraws until the dictionary entry is true, meaning the point is free. At least one entry
		// must be free.
		while(!GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemySoldierInitialPositionDictionary[EnemyInitialPositionIndex])
		{
			EnemyInitialPositionIndex = Random.Range(0,EnemySoldierInitialpositions.Length);
		}
		Debug.Log ("Enemy Initial Position Index "+EnemyInitialPositionIndex);
		// Claims the slot before moving here, so soldiers that start later skip it.
		GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemySoldierInitialPositionDictionary[EnemyInitialPositionIndex] = false;
		transform.position = EnemySoldierInitialpositions[EnemyInitialPositionIndex].position;
		EnemyFirstPosition = transform.position;
		// Each timer is its own instantiated prefab object; Update polls only the 1 second one for
		// hits.
		SoldierFireTimer 			= CreateTimer(1f);
		SoldierFireDurationTimer	= CreateTimer(2f);
	}
	
	// Update is called once per frame
	void  Update (){
		// Distance is measured to the Player-tagged object, while LookAt aims at the object named
		// Player; 60 units is the engage radius.
		float distancetotarget = Vector3.Distance(target.transform.position,transform.position);
		if(distancetotarget < 60f)
		{

				transform.LookAt(Player);
			isFiring = true;
		
		if(!HitBullet && !isDestroyed)
		{
					looktowardsplayer();
		}
				
		}
		// Both comparisons are strict, so at exactly 60 units neither branch runs and the soldier
		// keeps its current state.
		if(distancetotarget > 60f)
		{
		HitBullet = false;
		isFiring = false;
		
		// Clearing MoveCompleted right after starting a move stops a new iTween from being issued
		// on every frame while one is running.
		if(!isDestroyed && MoveCompleted)
	{	
		MoveEnemyRandomly();
		MoveCompleted = false;
		}
		
		
		}
		// Runs on the first frame after isDestroyed becomes true, whatever the distance.
		if(isDestroyed && !EnemyDestroyedMsgSent)
		{
			Debug.Log("Enemy Position Index"+EnemyInitialPositionIndex);
			GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemySoldierInitialPositionDictionary[EnemyInitialPositionIndex] = true;
			EnemySoldierMuzzle.particleSystem.Stop();
			GameObject.Find("Broadcaster").GetComponent<EventBroadcaster>().EnemyDestroyed();
				
			EnemyDestroyedMsgSent = true;
		}

		if(!isDestroyed && isFiring && ! Constants.isGameOver && !Constants.isGamePaused )
			{
			// Hits only land while isFiring is set, and it stays set after an approach until the
			// player goes beyond 60 units.
			if(SoldierFireTimer.Toggle())
				{	EnemySoldierMuzzle.particleSystem.Play();
					Constants.PlayerHealth -= Constants.SoldierBulletHitPlayerHealthFactor;
					GameObject.Find("Broadcaster").GetComponent<EventBroadcaster>().SoldierBulletCollidePlayer();
				}
		
			}

	}

	void looktowardsplayer()
	{
			// FireAnimations must hold at least one clip; any of them can be chosen.
			int fireIndex = Random.Range(0,anim.FireAnimations.Length);
			animation.CrossFade(anim.FireAnimations[fireIndex].name,0.1f);
			HitBullet = true;
			EnemyStartFiring();
	}
	void EnemyStartFiring()
	{
		SoldierFireTimer.StartTimer();
		SoldierFireDurationTimer.StartTimer();
		IsSoldierFiring= true;

	}
	
	void MoveEnemyRandomly(){
		if(!isDestroyed){
		   
		 // Integer arguments pick the int overload, so each offset is one of -4 to 3. For a spawn
		 // at x 10, z 20, the target lies in x 6 to 13 and z 16 to 23, with y unchanged.
		 rx = Random.Range(-4,4);
		 rz = Random.Range(-4,4);
		Vector3 RandomPosition = EnemyFirstPosition;
		
		RandomPosition.x = EnemyFirstPosition.x + rx;
		RandomPosition.z = EnemyFirstPosition.z +rz;
		transform.LookAt(RandomPosition);
		
		// oncomplete names stopanimation, which iTween calls on this object when the move ends,
		// continuing the wander cycle.
		iTween.MoveTo(gameObject,iTween.Hash("position",RandomPosition,"EaseType","linear","speed",5f,"oncomplete","stopanimation"));
		animation.CrossFade(anim.walk.name, 0.1f);
		
		}

	}
	void stopanimation()
	{
	 if(!isDestroyed){
		animation.CrossFade(anim.idle.name, 0.1f);
		StartCoroutine(ResetMovementPosition());
	 }
	}
	/// <summary>
	/// Pause of 5 seconds between moves; setting MoveCompleted lets the next far-range Update call
	/// MoveEnemyRandomly.
	/// </summary>
	IEnumerator ResetMovementPosition()
	{
		yield return new WaitForSeconds(5);
		MoveCompleted = true;
		
	}

	void InitailaizeDeath(){
		// Picks 0 to 4, so DeathAnimations needs at least five clips.
		int rindex = Random.Range(0,5);
		animation.CrossFade(anim.DeathAnimations[rindex].name, 0.1f);
	}

	/// <summary>
	/// Instantiates a fresh timer object at the origin and sets its duration, so each call makes a
	/// new object.
	/// </summary>
	Timer CreateTimer( float delay_ )
	{
	GameObject 	t = (GameObject)Instantiate( prefab_timer, Vector3.zero, Quaternion.identity);
	Timer theTimer = t.GetComponent<Timer>();
	theTimer.SetTimeDuration( delay_ );

	return theTimer;
	}
}
