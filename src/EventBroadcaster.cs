/*
 * Relays gameplay notifications. Soldier scripts find the Broadcaster object and call its methods,
 * which raise static events so any subscriber hears them without holding a reference.
 */
using UnityEngine;


public class EventBroadcaster : MonoBehaviour {

    public delegate void EventAction();
    public static event EventAction EnemySoldierDestroyedEventMsg;
    public static event EventAction SoldierBulletCollidingPlayerEvent;


	// Use this for initialization
	void Start () {
	 
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void EnemyDestroyed()
    {
        EnemySoldierDestroyedEventMsg();
    }

    public void SoldierBulletCollidePlayer()
    {
        Debug.Log("In colliding player event");
        SoldierBulletCollidingPlayerEvent();
    }

    public void PlayerBulletCollideSoldier()
    {
        Debug.Log("Coming here");
    }
}
