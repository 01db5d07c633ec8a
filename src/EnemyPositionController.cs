/*
 * Holds spawn points for five levels and a shared table of free slots, which soldiers claim and
 * release by index.
 */
using UnityEngine;
using System.Collections.Generic;


public class EnemyPositionController : MonoBehaviour {
	public Transform[] EnemySoldierInitialPositions;
	public Transform[] EnemyLevel2Positions;
	public Transform[] EnemyLevel3Positions;

	public Transform[] EnemyLevel4Positions;
	public Transform[] EnemyLevel5Positions;

	public Dictionary<int,bool>EnemySoldierInitialPositionDictionary = new Dictionary<int, bool>();
	// Use this for initialization

	void Start () {
		// Keys 0 to n-1 come only from the first array and start free; soldiers read this table in
		// their Start.
		for(int i=0;i < EnemySoldierInitialPositions.Length;i++)
		{
			EnemySoldierInitialPositionDictionary.Add(i,true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
