using UnityEngine;

/// <summary>
/// Both TextMesh fields must be assigned in the Inspector.
/// </summary>
public class GameOverScoreScript : MonoBehaviour {
	public TextMesh ScoreText;
	public TextMesh BestScore;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Looks up "GameController" by name every frame; if that object or its
		// GameControllerScript is absent, this throws.
		ScoreText.text = GameObject.Find ("GameController").GetComponent<GameControllerScript> ().Score.ToString ();
		BestScore.text = GameObject.Find ("GameController").GetComponent<GameControllerScript> ().BestScore.ToString ();
	}
}
