/*
 * Copies the mission result values held in static Constants fields into four text meshes.
 */
using UnityEngine;

public class MissionCompletionTextScript : MonoBehaviour {

	public TextMesh MissionCompletedKills,MissionCompletedHeadShots,MissionCompletedCurrency,MissionCompletionAccuracy;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Runs every frame, so the text follows values set elsewhere.
		MissionCompletedKills.text = Constants.MissionCompletedKills.ToString();
		MissionCompletedHeadShots.text = Constants.MissionCompletedHeadShots.ToString();
		MissionCompletedCurrency.text = Constants.MissionCompletionCurrency.ToString();
		MissionCompletionAccuracy.text = Constants.LevelCompletionAccuracy.ToString();
	}
}
