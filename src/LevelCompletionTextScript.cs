/*
 * Copies the level's kill, head shot, currency and accuracy totals from Constants into four text
 * meshes every frame, so the screen also shows changes made after it opens.
 */
using UnityEngine;

public class LevelCompletionTextScript : MonoBehaviour {
	
	public TextMesh LevelCompletedKills;
	public TextMesh LevelCompletedHeadShots;
	public TextMesh LevelCompletedCurrency;
	public TextMesh LevelCompletionAccuracy;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		LevelCompletedKills.text = Constants.LevelCompletedKills.ToString();
		LevelCompletedHeadShots.text =Constants.LevelCompletedHeadShots.ToString();
		LevelCompletedCurrency.text = Constants.LevelCompletionCurrency.ToString();
		LevelCompletionAccuracy.text = Constants.LevelCompletionAccuracy.ToString();
	}
}
