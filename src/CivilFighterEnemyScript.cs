/*
 * Drives one enemy soldier. On start it claims a free spawn slot from the shared
 * EnemyPositionController table for the current level, or uses the training spot instead. Each
 * frame it then either wanders or fires, depending on its distance from the player. Within 60
 * units it faces the EnemyLookAt object, plays its rifle clip and, whenever the fire timer
 * toggles, flashes the muzzle, takes health from the player and tells the Broadcaster. Beyond 60
 * units it tweens to a random point near its first position and rests five seconds before moving
 * again. Once isDestroyed becomes true it frees its slot, stops the muzzle and reports the death
 * once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CivilFighterEnemyScript : MonoBehaviour
{

	public float SoldierHealth=Constants.SoldierHealth;
	public Camera CivilFighterCamera;
	
	/// <summary>
	/// Serializable so the clip slots can be filled in the Inspector.
	/// </summary>
	[System.Serializable]
	public class Anim
	{
		public AnimationClip walk;
		
		/// <summary>
		/// stopanimation picks index 0, 1 or 2, so this array needs at least three clips.
		/// </summary>
		public AnimationClip[] IdleAnimations;
		public AnimationClip StrafeRight;
		public AnimationClip StrafeLeft;
		public AnimationClip Talk;
		public AnimationClip Sit;
		public AnimationClip IdleRifle;
		public AnimationClip Down;
		public AnimationClip Run;
		public AnimationClip Idle;
		public AnimationClip WalkRifle;
		public AnimationClip RunRifle;
		public AnimationClip LookingAround;
		public AnimationClip Death;
		public AnimationClip Crawl;
		public AnimationClip StandUp;
		public AnimationClip Jump;
		public AnimationClip Check;
		public AnimationClip crouch;
		public AnimationClip Sleep;
		public AnimationClip ShortRifle;
		
	}
	
	public Anim anim;
	public Animation aniBody;
	public Transform Player;
	public GameObject projectile;
	
	public Transform[] EnemySoldierInitialpositions;
	
	int EnemyPositionIndex;
	
	/// <summary>
	/// Key of the slot this soldier claimed in EnemySoldierInitialPositionDictionary; Start sets
	/// that entry false, and Update sets it back to true on destruction.
	/// </summary>
	int EnemyInitialPositionIndex; 
	
	
	
	public GameObject prefab_timer;
	public GameObject TrainingEnemyPosition;
	public GameObject EnemySoldierMuzzle;
	
	
	bool IsSoldierFiring=false;
	bool EndAnimation=false;
	
	/// <summary>
	/// SoldierFireTimer, made with a 1-second duration, gates each shot in Update;
	/// SoldierFireDurationTimer, 2 seconds, is started alongside it in EnemyStartFiring.
	/// </summary>
	Timer SoldierFireTimer;
	Timer SoldierFireDurationTimer;
	/// <summary>
	/// Public flag; once true, movement, firing and idle changes stop, and Update releases the slot
	/// a single time.
	/// </summary>
	public bool isDestroyed = false;
	private bool isTutorialSoldierKilled = false;
	private bool isFiring = false;
	
	void Start ()
	{
		// target must be set here before Update's first distance check; MoveCompleted starts true
		// so the first far frame begins a wander.
		GameObject targetObj = GameObject.FindGameObjectWithTag("Player");
		target = targetObj.transform;
		MoveCompleted=true;
		Player=GameObject.Find("Player").transform;
		// LevelCount 0 to 4 picks a position array; any other value keeps whatever array the
		// Inspector assigned.
		if(Constants.LevelCount==0)
		{
			EnemySoldierInitialpositions=GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemySoldierInitialPositions;
		}
		else if(Constants.LevelCount==1)
		{
			EnemySoldierInitialpositions=GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemyLevel2Positions;
		}
		else if(Constants.LevelCount==2)
		{
			EnemySoldierInitialpositions=GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemyLevel3Positions;	
		}
		else if(Constants.LevelCount==3)
		{
			EnemySoldierInitialpositions=GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemyLevel4Positions;
		}
		else if(Constants.LevelCount==4) 
		{
			EnemySoldierInitialpositions=GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemyLevel5Positions;
		}
		// The int overload of Random.Range excludes its upper bound, so this picks any position.
		EnemyInitialPositionIndex = UnityEngine.Random.Range(0,EnemySoldierInitialpositions.Length);
		
		// Keeps drawing until a free slot turns up; if every slot is taken this loop never ends
		// and Start hangs.
		while(!GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemySoldierInitialPositionDictionary[EnemyInitialPositionIndex])
		{
			EnemyInitialPositionIndex = UnityEngine.Random.Range(0,EnemySoldierInitialpositions.Length);
		}
		Debug.Log("Enemy Initial Position Index "+EnemyInitialPositionIndex);
		// Marks the slot taken so other soldiers' draw loops skip it. The dictionary only has keys
		// for EnemySoldierInitialPositions, filled in EnemyPositionController.Start, so that must
		// run first and the chosen level's array must be no longer.
		GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemySoldierInitialPositionDictionary[EnemyInitialPositionIndex] = false;
		
		// In training the fixed spot is used, but the random slot above is still claimed.
		if (PlayerPrefs.GetInt (Constants.PLAYER_PREF_TRAINING) == 1) {
			
			Debug.Log("Training position Enemy");
			
			gameObject.transform.position = TrainingEnemyPosition.transform.position;
			EnemyFirstPosition = gameObject.transform.position;
		}
		else{
			
			// Spawns 0.5 units below the marker, e.g. a marker at y 2.0 gives y 1.5.
			Vector3 pos_vec = new Vector3(EnemySoldierInitialpositions[EnemyInitialPositionIndex].position.x,EnemySoldierInitialpositions[EnemyInitialPositionIndex].position.y-0.5f,EnemySoldierInitialpositions[EnemyInitialPositionIndex].position.z);
			
			gameObject.transform.position=pos_vec;
			// EnemyFirstPosition is the centre every later wander is measured from.
			EnemyFirstPosition = gameObject.transform.position;
			
		}
		
		SoldierFireTimer=CreateTimer(1);
		SoldierFireDurationTimer=CreateTimer(2);
		
	}
	
	
	public float width = 5.0f;
	public float Range = 5.0f;
	public float newWidth = 1.0f;// new width
	
	public bool HitBullet;
	void Update()
	{
		
		float dist = Vector3.Distance(target.transform.position, gameObject.transform.position);
		
		// A distance of exactly 60 matches neither branch, so that frame neither fires nor
		// wanders.
		if(dist < 60) 
		{
			gameObject.transform.LookAt(GameObject.Find("EnemyLookAt").transform.position);
			
			isFiring = true;
			// Setting this lets a wander start on the first frame the player is beyond 60 units.
			MoveCompleted = true;
			if(!isDestroyed){
				// Runs every frame while in range, so the crossfade and both timer starts repeat
				// each frame.
				looktowardsplayer();
			}
		}
		
		if ((dist > 60) && (!isDestroyed) && (MoveCompleted))
		{
			isFiring = false;
			MoveEnemyRandomly();
			// Stays false until stopanimation's coroutine resets it, after the tween ends plus
			// five seconds.
			MoveCompleted=false;
		}
		
		// EnemyDestroyedMsgSent keeps the slot release and EnemyDestroyed call to one time.
		if(isDestroyed && !EnemyDestroyedMsgSent)
		{
			Debug.Log("Enemy Position Index"+EnemyInitialPositionIndex);
			GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemySoldierInitialPositionDictionary[EnemyInitialPositionIndex] = true;
			EnemySoldierMuzzle.particleSystem.Stop();
			GameObject.Find("Broadcaster").GetComponent<EventBroadcaster>().EnemyDestroyed();
			
			EnemyDestroyedMsgSent=true;
		}
		
		
		
		if(!isDestroyed){
			// isFiring is cleared on the first frame beyond 60 units, when the soldier starts to
			// wander again.
			if( (isFiring && !Constants.isGameOver && !Constants.isGamePaused && SoldierFireTimer.Toggle()))
			{
				EnemySoldierMuzzle.particleSystem.Play();
				// PlayerHealth is shared static state; each shot subtracts the fixed factor, e.g.
				// 100 with a factor of 5 leaves 95.
				Constants.PlayerHealth = Constants.PlayerHealth - Constants.SoldierBulletHitPlayerHealthFactor;
				
				GameObject.Find("Broadcaster").GetComponent<EventBroadcaster>().SoldierBulletCollidePlayer();
				
			}
		}
		
	}
	
	
	void looktowardsplayer()
	{
		// Uses the component's animation property, not the aniBody field.
		animation.CrossFade(anim.ShortRifle.name, 0.1f);
		EnemyStartFiring();
	}
	
	
	void EnemyStartFiring()
	{
		SoldierFireTimer.StartTimer();
		SoldierFireDurationTimer.StartTimer();
		
		IsSoldierFiring=true;
		
	}
	
	
	private float rx;
	private float rz;
	private Vector3 EnemyFirstPosition;
	
	private bool EnemyDestroyedMsgSent = false;
	private void MoveEnemyRandomly()
	{
		if(!isDestroyed){
			// The int overload gives -4 to 3, so the target lies within that box around
			// EnemyFirstPosition and never drifts further; y is unchanged.
			rx = UnityEngine.Random.Range(-4,4);
			rz = UnityEngine.Random.Range(-4,4);
			
			Vector3 pos = EnemyFirstPosition;
			pos.x = pos.x + rx;
			pos.z = pos.z + rz;
			gameObject.transform.LookAt(pos);
			// Moves at 6 units per second; on arrival iTween sends the stopanimation message to
			// this object by name.
			iTween.MoveTo(gameObject, iTween.Hash("position", pos,"EaseType", "linear", "speed",6f,"oncomplete","stopanimation"));
			animation.CrossFade(anim.WalkRifle.name, 0.1f);
		}
	}
	private void stopanimation(){
		if(!isDestroyed){
			int idle = UnityEngine.Random.Range(0,3);
			animation.CrossFade(anim.IdleAnimations[idle].name, 0.1f);
			StartCoroutine(ResetMovementPosition());
		}
	}
	
	IEnumerator ResetMovementPosition()
	{
		// Idle pause before Update may start another wander.
		yield return new WaitForSeconds(5);
		MoveCompleted = true;
	}
	
	void InitailaizeDeath()
	{
		animation.CrossFade(anim.Death.name, 0.1f);
	}
	
	
	public int moveSpeed;
	public int rotationSpeed;
	public Transform target;
	/// <summary>
	/// True when a new wander may begin; Update sets it while in range, and ResetMovementPosition
	/// sets it after a pause.
	/// </summary>
	public bool MoveCompleted;
	
	
	/// <summary>
	/// Each timer is its own instantiated object carrying a Timer component, with delay_ in
	/// seconds. It hangs under the soldier, so it goes when the soldier is destroyed.
	/// </summary>
	private Timer CreateTimer(float delay_)
	{
		// Each timer is spawned at the origin, then parented to this soldier.
		GameObject timerGo = (GameObject) Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
		timerGo.transform.parent = transform;
		Timer result = timerGo.GetComponent<Timer>();
		result.SetTimeDuration (delay_);
		
		return result;
	}
	
	
}
