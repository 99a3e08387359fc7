/*
 * In-match HUD that reads InGameState every frame and shows the time, scores and team flags. It
 * runs the intro sequence until a key press starts the match, raises goal and throw-in banners,
 * and handles pause. When the match is over it shows the result window. Its handlers restart,
 * replay, go to the menu, or first report a championship score through
 * cGlobal.m_champData.changePhase.
 */
using UnityEngine;

public class cGameUI : MonoBehaviour
{
    public UILabel      m_timeLabel;
    public UILabel      m_scoreTeam1;
    public UILabel      m_scoreTeam2;
    public UISprite     m_flagTeam1;
    public UISprite     m_flagTeam2;
    public GameObject   m_winPause;
    public GameObject   m_winStats;
    public UILabel      m_message;
    public GameObject   m_throwMessage;
    public GameObject   m_messGoal;
    public GameObject   m_messTrowIn;
    public cFade        m_fade;

    private InGameState m_inGame;
    private float m_timeFromStart;
    private float m_timeBetweenMessages;
    private int m_startPhase;                                           //Фаза старта

    private void Start() 
	{
        m_inGame    = FindObjectOfType(typeof(InGameState)) as InGameState;

        // cGlobal slot 0 is the local side and slot 1 the visiting side, matching score_local and
        // score_visiting.
        m_flagTeam1.spriteName  = "z_flag" + (cGlobal.getTeam(0) + 1);
        m_flagTeam2.spriteName  = "z_flag" + (cGlobal.getTeam(1) + 1);

        Screen.showCursor       = false;
        // The fade sprite starts active, and Update fades it out 1.5 s after start.
        m_fade.gameObject.SetActive(true);
        m_timeFromStart         = 0.0f;
        m_startPhase            = 0;
        m_throwMessage.SetActive(false);
	}

	private void Update() 
	{
        // Once the match is over, the result window is refreshed every frame and nothing else
        // runs.
        if(m_inGame.m_isMatchOver) {
            showEndGameWindow();
            return;
        }

        m_timeLabel.text        = m_inGame.scorerTime.getTimeString();
        m_scoreTeam1.text       = string.Empty + m_inGame.score_local;
        m_scoreTeam2.text       = string.Empty + m_inGame.score_visiting;

        m_timeFromStart         += Time.deltaTime;
        m_timeBetweenMessages   += Time.deltaTime;

        // The intro advances at most one step per frame. At 1.5 s the fade-out starts and lasts 1
        // s, at 2 s the round banner appears, and at 3 s the key prompt is shown; any key then
        // starts the match clock. m_startPhase keeps each step from repeating.
        if(!m_inGame.scorerTime.m_isMatchStarted)   {
            if(m_timeFromStart > 1.5f && m_startPhase == 0) {
                m_fade.startFadeOut(1.0f);
                m_startPhase    = 1;
            }
            else if(m_timeFromStart > 2.0f && m_startPhase == 1) {
                m_message.text  = "ROUND " + cGlobal.m_curRound;
                m_message.transform.parent.gameObject.SetActive(true);
                m_startPhase    = 2;
            }
            else if(m_timeFromStart > 3.0f && m_startPhase == 2) {
                m_message.text  = "Press any key to start";
                m_startPhase    = 3;
            }
            else if(m_startPhase == 3 && Input.anyKey) {
                m_startPhase    = 4;
                m_inGame.scorerTime.m_isMatchStarted    = true;
                m_message.transform.parent.gameObject.SetActive(false);
            }
            return;
        }


        // Near the end of round 1 the fade sprite fades in once. With the default time scale of
        // 4.5, the threshold is 2700 - 4.05 = 2695.95. The active check stops it from restarting
        // while a fade runs.
        if(m_inGame.scorerTime.m_timeMatch >= (2700-0.9f*cGlobal.getTimeScale()) && !m_fade.gameObject.activeInHierarchy && cGlobal.m_curRound == 1)
        {
            m_fade.gameObject.SetActive(true);
            m_fade.startFadeIn(1.0f);
        }


        // A banner request that comes less than 3.5 s after the last banner is dropped, because
        // m_showMessage is cleared just below on every frame.
        if(m_inGame.m_showMessage == 1 && m_timeBetweenMessages > 3.5f) {
            m_messGoal.SetActive(true);
            m_timeBetweenMessages   = 0.0f;
        }
        else if(m_inGame.m_showMessage == 2 && m_timeBetweenMessages > 3.5f) {
            m_messTrowIn.SetActive(true);
            m_timeBetweenMessages   = 0.0f;
        }
        m_inGame.m_showMessage      = 0;

        m_throwMessage.SetActive(m_inGame.m_isCanThrowBallToBasket);

		// Escape toggles pause through the time scale. While paused, Time.deltaTime is 0, so the
		// timers in this method stop too.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(Time.timeScale == 1.0f) {
                onPause();
			} else {
				onResume();
			}
		}

		// Holding F3 with 1, 2 or 3 sets the score to a local win by one, a visiting win by one or
		// a draw. It also sets m_timeMatch to 5460 and the round to 2.
		if(Input.GetKey(KeyCode.F3) && Input.GetKeyDown(KeyCode.Alpha1))	{
			m_inGame.score_local			= m_inGame.score_visiting + 1;
			m_inGame.scorerTime.m_timeMatch = 5460;
			cGlobal.m_curRound				= 2;
			Screen.showCursor               = true;
		}
		else if(Input.GetKey(KeyCode.F3) && Input.GetKeyDown(KeyCode.Alpha2)) {
			m_inGame.score_visiting			= m_inGame.score_local + 1;
			m_inGame.scorerTime.m_timeMatch = 5460;
			cGlobal.m_curRound				= 2;
			Screen.showCursor               = true;
		}
		else if(Input.GetKey(KeyCode.F3) && Input.GetKeyDown(KeyCode.Alpha3)) {
			m_inGame.score_local			= m_inGame.score_visiting;
			m_inGame.scorerTime.m_timeMatch = 5460;
			cGlobal.m_curRound				= 2;
			Screen.showCursor               = true;
		}
	}

    /// <summary>
    /// Runs every frame after the match ends. Exactly one of the victory, fail and draw icons is
    /// left active, chosen by comparing the local and visiting scores.
    /// </summary>
    private void showEndGameWindow()
    {
        m_winStats.SetActive(true);
        Screen.showCursor                           = true;
        
        Transform winIcon                           = m_winStats.transform.Find("Center/Win/t_victory");
        Transform looseIcon                         = m_winStats.transform.Find("Center/Win/t_Fail");
        Transform drawIcon                          = m_winStats.transform.Find("Center/Win/t_Draw");

        UISprite flag1                              = m_winStats.transform.Find("Center/Win/flag2").GetComponent<UISprite>();
        flag1.spriteName                            = "z_flag" + (cGlobal.getTeam(0)+1);

        UISprite flag2                              = m_winStats.transform.Find("Center/Win/flag1").GetComponent<UISprite>();
        flag2.spriteName                            = "z_flag" + (cGlobal.getTeam(1)+1);

        UILabel  score                              = m_winStats.transform.Find("Center/Win/Label_count").GetComponent<UILabel>();
        score.text                                  = m_inGame.score_local + " : " + m_inGame.score_visiting;

        if(m_inGame.score_local > m_inGame.score_visiting) {
            winIcon.gameObject.SetActive(true);
            looseIcon.gameObject.SetActive(false);
            drawIcon.gameObject.SetActive(false);
        }
        else if(m_inGame.score_local < m_inGame.score_visiting) {
            looseIcon.gameObject.SetActive(true);
            winIcon.gameObject.SetActive(false);
            drawIcon.gameObject.SetActive(false);
        }
        else {
            looseIcon.gameObject.SetActive(false);
            winIcon.gameObject.SetActive(false);
            drawIcon.gameObject.SetActive(true);
        }
    }

    #region Events
	private void onRestart() {
		// Time.timeScale carries over across scene loads, so it is reset to 1 in case the game was
		// paused.
		Time.timeScale = 1.0f;
		Application.LoadLevel("Game");
	}

	private void onMainMenu() {
		Time.timeScale = 1.0f;
		Application.LoadLevel("Menu");
	}

	private void onResume()	{
		Time.timeScale  = 1.0f;
		Screen.showCursor = false;
		m_winPause.SetActive(false);
	}

	private void onPause() {
		Time.timeScale  = 0.0f;
		Screen.showCursor = true;
		m_winPause.SetActive(true);
	}

    /// <summary>
    /// Starts over from round 1 with cGlobal's stored scores cleared.
    /// </summary>
    private void onReplay() {
        Time.timeScale  = 1.0f;
        Screen.showCursor = true;
        
        cGlobal.m_curRound  = 1;
        cGlobal.m_scoreTeam1    = cGlobal.m_scoreTeam2 = 0;

        Application.LoadLevel("Game");
    }

    private void onGameDone() {
        if(cGlobal.m_isChampionshipMatch) {
            // score_local belongs to the player's side, so it is passed as playerScore. The flag
            // is set for the menu scene to read after loading.
            cGlobal.m_champData.changePhase(m_inGame.score_local, m_inGame.score_visiting);
        }
        cGlobal.m_isActivateChampMenuAfterGame  = cGlobal.m_isChampionshipMatch;
        Application.LoadLevel("Menu");
    }
    #endregion
}
