/*
 * Drives the championship screens of the main menu over the shared cGlobal.m_champData. A new
 * championship opens the team selector, and confirming it fixes the player's flag, draws the other
 * teams and shows the bracket, which setupUI fills from group points and pass flags. Starting a
 * round loads both teams into cGlobal and launches a match, first via the help screen if it has
 * not been shown yet. The result windows opened by setupUI reset the championship and return to
 * the main menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class cChampionshipMenu : MonoBehaviour
{
    public GameObject m_windowNewGame;
    public GameObject m_windowGameOver;
    public GameObject m_windowChampDone;
    public GameObject m_windowRoot;

    private cMainMenu m_mainMenu;


	private void Start() {
        // do nothing
	}

    /// <summary>
    /// Looks up the cMainMenu on the same GameObject on first use and caches it.
    /// </summary>
    private cMainMenu getMainMenu() {
        if(m_mainMenu == null)
            m_mainMenu = GetComponent<cMainMenu>();
        return m_mainMenu;
    }

    #region Events
    //выбор чемпионата
    public void onChampionship() {
        // eSELECT_TEAM means no championship is in progress, including after a result window reset
        // it, so the selector opens; otherwise the current bracket is shown.
        if(cGlobal.m_champData.m_phase == cChampionshipData.ePHASE.eSELECT_TEAM)
        {
            startNewChampionship();
        }
        else {
            getMainMenu().switchMenu(cMainMenu.eMENU.eCHAMP);
            setupUI();
        }
    }

    private void onChampSelectTeam_Back() {
        getMainMenu().switchMenu(cMainMenu.eMENU.eMAIN);
    }

    private void onChampSelectTeam_Contionue() {
        // The chosen flag must be stored before generateRandomTeams, because that method excludes
        // m_teams[0]'s flag from the opponents' pool.
        cGlobal.m_champData.m_phase                 = cChampionshipData.ePHASE.ePRE_1;
        cGlobal.m_champData.m_teams[0].m_flagIndex  = getMainMenu().m_champTeam.m_teamIndex;
        cGlobal.m_champData.generateRandomTeams();
        getMainMenu().switchMenu(cMainMenu.eMENU.eCHAMP);
        setupUI();
    }

    private void onNewChampionship() {
        m_windowNewGame.SetActive(true);
    }

    private void onStartRound() {
        // The opponent depends on the current phase. m_isChampionshipMatch makes
        // cGameUI.onGameDone pass the final score to changePhase.
        cGlobal.m_champData.setTeamsForMatch();
        cGlobal.m_isChampionshipMatch = true;

        // m_isNeedShowHelp is cleared here, so only the first match started this way goes through
        // the help screen and later rounds call startGame directly.
        if(cGlobal.m_isNeedShowHelp) {
            getMainMenu().m_isStartGameAfterHelp = true;
            cGlobal.m_isNeedShowHelp = false;
            getMainMenu().switchMenu(cMainMenu.eMENU.eHELP);
        }
        else {
            getMainMenu().startGame();
        }
    }

    private void onStartNewGameOk() {
        m_windowNewGame.SetActive(false);
        // Confirming discards the current championship and reopens team selection.
        startNewChampionship();
    }

    private void onStartNewGameCancel() {
        m_windowNewGame.SetActive(false);
    }

    private void onGameOver() {
        m_windowGameOver.SetActive(false);
        // Resetting to eSELECT_TEAM makes the next onChampionship open the team selector.
        cGlobal.m_champData.startNewChampionship();
        getMainMenu().switchMenu(cMainMenu.eMENU.eMAIN);
    }

    private void onChampDone() {
        m_windowChampDone.SetActive(false);
        cGlobal.m_champData.startNewChampionship();
        getMainMenu().switchMenu(cMainMenu.eMENU.eMAIN);
    }
    #endregion

    private void startNewChampionship() {
        //выбор команды сначала
        getMainMenu().switchMenu(cMainMenu.eMENU.eCHAMP_SELECT_TEAM);
        // The reset gives slot 0 a random flag, which the next line copies into the selector as
        // its starting team.
        cGlobal.m_champData.startNewChampionship();
        getMainMenu().m_champTeam.m_teamIndex = cGlobal.m_champData.m_teams[0].m_flagIndex;
        getMainMenu().m_champTeam.scroll(0);
    }

    /// <summary>
    /// Fills the bracket window with four group panels of six flags and points each. It then fills
    /// the quarter-final, semifinal and final rows for stages already reached and opens the win or
    /// game-over window according to m_result.
    /// </summary>
    private void setupUI()
    {
        string[] groups     = new string[]{"A","B","C","D"};
        int teamIndex       = 0;
        // teamIndex runs from 0 to 23 across panels A–D, so panel A shows slots 0–5. Sprite names
        // are one-based, so flag index 0 shows "z_flag1".
        for(int i=0; i<groups.Length; i++)
        {
            Transform group = m_windowRoot.transform.Find(groups[i]);
            for(int j=1; j<=6; j++)
            {
                UISprite sprite             = group.Find("flag" + j).GetComponent<UISprite>();
                sprite.spriteName           = "z_flag" + (cGlobal.m_champData.m_teams[teamIndex].m_flagIndex+1);

                UILabel label               = group.Find("count" + j).GetComponent<UILabel>();
                label.text                  = string.Empty + cGlobal.m_champData.m_teams[teamIndex].m_preScore;

                teamIndex++;
            }
        }

        // Slots 1–8 show list entries 0,2,1,3,4,6,5,7, so each adjacent pair of flags is one
        // quarter-final as played in changePhase. Rows for stages not yet reached are hidden.
        Transform root = m_windowRoot.transform.Find("quad_final");
        for(int i=1; i<=8; i++)
        {
            UISprite sprite             = root.Find("flag" + i).GetComponent<UISprite>();
            if (cGlobal.m_champData.m_phase >= cChampionshipData.ePHASE.eQUAD_FINAL) {
                List<int> list                  = cGlobal.m_champData.getQuadWinners();
                if(i==1) sprite.spriteName      = "z_flag" + (list[0]+1);
                if(i==2) sprite.spriteName      = "z_flag" + (list[2]+1);
                if(i==3) sprite.spriteName      = "z_flag" + (list[1]+1);
                if(i==4) sprite.spriteName      = "z_flag" + (list[3]+1);
                if(i==5) sprite.spriteName      = "z_flag" + (list[4]+1);
                if(i==6) sprite.spriteName      = "z_flag" + (list[6]+1);
                if(i==7) sprite.spriteName      = "z_flag" + (list[5]+1);
                if(i==8) sprite.spriteName      = "z_flag" + (list[7]+1);
            }
            else {
                sprite.gameObject.SetActive(false);
            }
        }

        // The order 0,3,1,2 puts the semifinals 0 v 3 and 1 v 2 side by side.
        root = m_windowRoot.transform.Find("half_final");
        for(int i=1; i<=4; i++)
        {
            UISprite sprite             = root.Find("flag" + i).GetComponent<UISprite>();
            if (cGlobal.m_champData.m_phase >= cChampionshipData.ePHASE.eHALF_FINAL) {
                List<int> list                  = cGlobal.m_champData.getHalfFinalWinners();
                if(i==1) sprite.spriteName      = "z_flag" + (list[0]+1);
                if(i==2) sprite.spriteName      = "z_flag" + (list[3]+1);
                if(i==3) sprite.spriteName      = "z_flag" + (list[1]+1);
                if(i==4) sprite.spriteName      = "z_flag" + (list[2]+1);
            }
            else {
                sprite.gameObject.SetActive(false);
            }
        }

        root = m_windowRoot.transform.Find("final");
        for(int i=1; i<=2; i++)
        {
            UISprite sprite             = root.Find("flag" + i).GetComponent<UISprite>();
            if (cGlobal.m_champData.m_phase >= cChampionshipData.ePHASE.eFINAL) {
                List<int> list                  = cGlobal.m_champData.getFinalWinners();
                if(i==1) sprite.spriteName      = "z_flag" + (list[0]+1);
                if(i==2) sprite.spriteName      = "z_flag" + (list[1]+1);
            }
            else {
                sprite.gameObject.SetActive(false);
            }
        }

        // eIN_PROGRESS opens neither window.
        if(cGlobal.m_champData.m_result == cChampionshipData.eRESULT.eWON) {
            m_windowChampDone.SetActive(true);
        }
        else if(cGlobal.m_champData.m_result == cChampionshipData.eRESULT.eLOSE) {
            m_windowGameOver.SetActive(true);
        }
    }
}
