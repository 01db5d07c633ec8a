/*
 * Drives one enemy soldier. Start claims a free spawn slot for the current level from the shared
 * EnemyPositionController, places the soldier there and creates two Timer children. Update then
 * acts on the distance to the object tagged Player. Beyond 60 units the soldier wanders to random
 * points near its spawn through iTween. Within 60 units it faces the player, plays the firing clip
 * and damages the player each time the fire timer toggles. Wandering cycles through
 * MoveEnemyRandomly, the iTween oncomplete callback stopanimation and a five-second coroutine that
 * resets MoveCompleted. Once isDestroyed is true, Update frees the slot and announces the kill
 * through the Broadcaster a single time.
 */
using UnityEngine;
using System.Collections;

public class EnemySoldierScript : MonoBehaviour {
	
	// ENEMY SOLDIER ANIMATION
	[System.Serializable]
	public class Anim {
		public AnimationClip walk;
		public AnimationClip stand_Lshot;
		public AnimationClip stand_Rshot;
		public AnimationClip seat_Lshot;
		public AnimationClip seat_Fshot;
		public AnimationClip stand_Fshot;
		public AnimationClip idle;
		public AnimationClip hit;
		public AnimationClip death;
        public AnimationClip run;
    }
	/// <summary>
	/// Clip names are passed to animation.CrossFade, so each clip used here (walk, idle,
	/// stand_Fshot, death) must also be present on this object's Animation component.
	/// </summary>
	public Anim anim;
	public Animation aniBody;
    public Transform Player;
        
	public float SoldierHealth = Constants.SoldierHealth;
   // Enemy Soldier
    public Transform[] EnemySoldierInitialpositions;
    private int EnemyPositionIndex;
    /// <summary>
    /// Index into both EnemySoldierInitialpositions and the controller's slot dictionary; it is
    /// claimed in Start and released in Update on destruction.
    /// </summary>
    private int EnemyInitialPositionIndex;
    public GameObject prefab_timer;
    public GameObject EnemySoldierMuzzle;
    private bool IsSoldierFiring = false;
    private bool EndAnimation = false;
    private Timer SoldierFireTimer;
    private Timer SoldierFireDurationTimer;
    public bool isDestroyed = false;
    private bool isTutorialSoldierKilled = false;
    private bool isFiring = false;

        public Transform target;
		public int moveSpeed;
		public int rotationSpeed;
        public float width = 5f;
        public float Range = 5f;
        /// <summary>
        /// Set true in Start so the first out-of-range frame launches a move; it stays false while
        /// a move and its five-second idle pause are running.
        /// </summary>
        public bool MoveCompleted = false;
        /// <summary>
        /// Latch so looktowardsplayer runs once per approach; it is cleared whenever the player is
        /// beyond 60 units.
        /// </summary>
        public bool HitBullet = false;
        private Vector3 EnemyFirstPosition;

        private float rx;
        private float rz;

        /// <summary>
        /// Makes sure the slot release and the EnemyDestroyed broadcast happen on one frame only.
        /// </summary>
        private bool EnemyDestroyedMsgSent = false;
    

    void Start () {
            
            GameObject targetObj = GameObject.FindGameObjectWithTag("Player");
            target = targetObj.transform;
            MoveCompleted = true;
            Player = GameObject.Find("Player").transform;
            // LevelCount 0 to 4 selects the per-level spawn array; any other value keeps the array
            // assigned in the inspector.
            if (Constants.LevelCount == 0)
            {
                EnemySoldierInitialpositions = GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemySoldierInitialPositions;
            }
            else if (Constants.LevelCount == 1)
            {
                EnemySoldierInitialpositions = GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemyLevel2Positions;
            }
            else if (Constants.LevelCount == 2)
            {
                EnemySoldierInitialpositions = GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemyLevel3Positions;
            }
            else if (Constants.LevelCount == 3)
            {
                EnemySoldierInitialpositions = GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemyLevel4Positions;
            }
            else if (Constants.LevelCount == 4)
            {
                EnemySoldierInitialpositions = GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemyLevel5Positions;
            }
            
            EnemyInitialPositionIndex = Random.Range(0, EnemySoldierInitialpositions.Length);
            // A dictionary value of true means the slot is free, so indices are redrawn until a
            // free one comes up; it is then marked taken below so other soldiers skip it.
            while (GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemySoldierInitialPositionDictionary[EnemyInitialPositionIndex] == false)
            {
                EnemyInitialPositionIndex = Random.Range(0, EnemySoldierInitialpositions.Length);
            }
            Debug.Log ("Enemy Initial Position Index " + EnemyInitialPositionIndex);
            GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemySoldierInitialPositionDictionary[EnemyInitialPositionIndex] = false;
            gameObject.transform.position = EnemySoldierInitialpositions[EnemyInitialPositionIndex].position;
            EnemyFirstPosition = gameObject.transform.position;
            // The one-second fire timer gates damage in Update; the two-second duration timer is
            // started alongside it.
            SoldierFireTimer = CreateTimer(1f);
            SoldierFireDurationTimer = CreateTimer(2f);
        }
		
	void Update(){
		
			float dist = Vector3.Distance(target.transform.position, gameObject.transform.position);
			// A distance of exactly 60 matches neither branch, so nothing changes on that frame.
			if( dist < 60)
			{   
                
				gameObject.transform.LookAt(Player);
                isFiring = true;
                if (!HitBullet && !isDestroyed)
                {
                    looktowardsplayer();

                }
                

			}
            // Leaving range ends the firing latch; a new wander starts only after the previous
            // move and its pause have finished.
            if (dist > 60)
            {
                HitBullet = false;
                isFiring = false;
                if (!isDestroyed && MoveCompleted)
                {


                    MoveEnemyRandomly();
                    MoveCompleted = false;
                }
            }
            if (isDestroyed && !EnemyDestroyedMsgSent)
            {
                Debug.Log("Enemy Position Index" + EnemyInitialPositionIndex);
                GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemySoldierInitialPositionDictionary[EnemyInitialPositionIndex] = true;
                GameObject.Find("Broadcaster").GetComponent<EventBroadcaster>().EnemyDestroyed();
                EnemyDestroyedMsgSent = true;
            }
            // Damage comes straight from the timer, not from a projectile: every frame on which
            // Toggle returns true subtracts SoldierBulletHitPlayerHealthFactor and raises the hit
            // event.
            if (!isDestroyed && isFiring && !Constants.isGameOver && !Constants.isGamePaused)
            {
                if (SoldierFireTimer.Toggle())
                {
                    Constants.PlayerHealth -= Constants.SoldierBulletHitPlayerHealthFactor;
                    GameObject.Find("Broadcaster").GetComponent<EventBroadcaster>().SoldierBulletCollidePlayer();
                }
            }
    }
    private void looktowardsplayer()
    {
        animation.CrossFade(anim.stand_Fshot.name, 0.1f);
        HitBullet = true;
        EnemyStartFiring();
        
      
        
    }
    private void EnemyStartFiring()
    {
        SoldierFireTimer.StartTimer();
        SoldierFireDurationTimer.StartTimer();
        IsSoldierFiring = true;
    }

    void MoveEnemyRandomly()
    {
        if (!isDestroyed)
        {
            // The int overload of Random.Range excludes its maximum, so offsets are whole numbers
            // from -4 to 3. For example, rx = 3 and rz = -4 put the target 3 units along x and 4
            // back along z from the spawn point, which keeps wandering inside a box around it.
            rx = Random.Range(-4, 4);
            rz = Random.Range(-4, 4);
            Vector3 RandomPosition = EnemyFirstPosition;
            RandomPosition.x = RandomPosition.x + rx;
            RandomPosition.z = RandomPosition.z + rz;
            gameObject.transform.LookAt(RandomPosition);
            // When the target is reached, iTween calls stopanimation by name through the
            // oncomplete hook.
            iTween.MoveTo(gameObject, iTween.Hash("position", RandomPosition, "EaseType", "linear", "speed", 5f, "oncomplete", "stopanimation"));
            animation.CrossFade(anim.walk.name, 0.1f);

        }
        
    }

    /// <summary>
    /// Skipped once the soldier is destroyed, so the idle clip cannot replace the death clip and
    /// MoveCompleted is never reset.
    /// </summary>
    private void stopanimation()
    {
        if (!isDestroyed)
        {
            animation.CrossFade(anim.idle.name, 0.1f);
            StartCoroutine(ResetMovementPosition());
        }
    }

    IEnumerator ResetMovementPosition()
    {
        yield return new WaitForSeconds(5f);
        MoveCompleted = true;
    }

    private void InitailaizeSoldierDeath()
    {
        animation.CrossFade(anim.death.name, 0.1f);
    }
        

    /// <summary>
    /// Each timer is a prefab instance, parented to the soldier and given its duration in seconds.
    /// </summary>
    private Timer CreateTimer(float delay_)
    {
        GameObject ptimer = (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
        ptimer.transform.parent = transform;
        Timer timer_ = ptimer.GetComponent<Timer>();
        timer_.SetTimeDuration(delay_);
        return timer_;
    }
}
