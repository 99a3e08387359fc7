/*
 * Shows the score as home then visitor text, rewritten each LateUpdate from the scene's
 * InGameState.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreHUD : MonoBehaviour {

	private InGameState inGame;
	
	void Start () {
		inGame = FindObjectOfType(typeof(InGameState)) as InGameState;
	}
	
	void LateUpdate () {
		GetComponentInChildren<Text> ().text = inGame.score_local + " - " + inGame.score_visiting;
	}
}
