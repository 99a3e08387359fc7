using UnityEngine;

/// <summary>
/// The match: scores, the clock and the two rounds. Round 1 ends at match time 2700 (45:00), when
/// the scores go to cGlobal and the Game level loads again for round 2, which ends at 5400 (90:00).
/// </summary>
public class InGameState : MonoBehaviour {

	public enum GAME_STATE {
		PREPARE,
		IN_GAME
	};

	public GAME_STATE state;
	public int score_local;
	public int score_visiting;
	public cMatchTimer scorerTime;
	public Sphere sphere;

	[HideInInspector]
	public bool m_isMatchOver;
	[HideInInspector]
	public bool m_isCanThrowBallToBasket;
	// Read and cleared by cGameUI: 1 shows the goal banner, 2 the throw-in banner.
	[HideInInspector]
	public int m_showMessage;

	void Start () {
		score_local = cGlobal.m_scoreTeam1;
		score_visiting = cGlobal.m_scoreTeam2;
		// Round 2 goes on from 45:00.
		if(cGlobal.m_curRound == 2) scorerTime.m_timeMatch = 2700;
	}

	void Update () {
		if(m_isMatchOver) return;

		scorerTime.updateMatchTime();
		state = scorerTime.m_isMatchStarted ? GAME_STATE.IN_GAME : GAME_STATE.PREPARE;

		GameObject owner = sphere.owner;
		m_isCanThrowBallToBasket = owner && owner.GetComponent<Player>() && owner.GetComponent<Player>().inArea;

		if(cGlobal.m_curRound == 1 && scorerTime.m_timeMatch >= 2700) {
			cGlobal.m_scoreTeam1 = score_local;
			cGlobal.m_scoreTeam2 = score_visiting;
			cGlobal.m_curRound = 2;
			Application.LoadLevel("Game");
		}
		else if(scorerTime.m_timeMatch >= 5400) {
			// The clock stops at the end of the match.
			m_isMatchOver = true;
			scorerTime.m_isMatchStarted = false;
			state = GAME_STATE.PREPARE;
		}
	}
}
