/*
 * Counts match time only while InGameState is IN_GAME, scaled by TRANSFORM_TIME, and shows it as
 * mm:ss text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScorerTimeHUD : MonoBehaviour {
	public float TRANSFORM_TIME = 1f;
	
	public float timeMatch = 0;
	public int minutes = 0;
	public int seconds = 0;
	private InGameState inGame;

	
	void Start () {
		inGame = FindObjectOfType(typeof(InGameState)) as InGameState;
	}
	
	void Update () {
		if(inGame.state == InGameState.GAME_STATE.IN_GAME) timeMatch += Time.deltaTime*TRANSFORM_TIME;
		
		// Works in hundredths: 125.5 s gives 12550, so 2 minutes and 5 seconds.
		int ts = (int)(timeMatch*100);
		minutes = ts/6000;
		seconds = (ts%6000)/100;
		
		GetComponent<Text>().text = string.Format("{0:00}:{1:00}", minutes, seconds);
	}
}
