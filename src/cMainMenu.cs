using UnityEngine;

/// <summary>
/// Menu controller. m_menus is indexed by eMENU values, so the array order in the inspector must
/// match the enum order.
/// </summary>
public class cMainMenu : MonoBehaviour {

	public enum eMENU {
		eMAIN,
		eSINGLE,
		eHELP,
		eCHAMP_SELECT_TEAM,
		eCHAMP
	};

	public GameObject[] m_menus;
	public GameObject m_timeSlider;
	eMENU m_curMenu;

	cTeamSlider m_singleTeam1;
	cTeamSlider m_singleTeam2;
	[HideInInspector]
	public cTeamSlider m_champTeam;

	[HideInInspector]
	public bool m_isStartGameAfterHelp;

	void Start () {
		cGlobal.createGlobalObjectsAndLoadData();

		Screen.showCursor = true;
		Time.timeScale = 1;

		// SINGLE: youor curr team
		Transform single = m_menus[(int)(eMENU.eSINGLE)].transform.Find("Center/Win/SelectTeam1");
		if(single) m_singleTeam1 = single.gameObject.AddComponent<cTeamSlider>();

		// SINGLE: adversar curr team
		single = m_menus[(int)(eMENU.eSINGLE)].transform.Find("Center/Win/SelectTeam2");
		if(single) m_singleTeam2 = single.gameObject.AddComponent<cTeamSlider>();

		// CHAMPIONSHIP: your curr team
		Transform champ = m_menus[(int)(eMENU.eCHAMP_SELECT_TEAM)].transform.Find("Center/Win/SelectTeam1");
		if(champ) m_champTeam = champ.gameObject.AddComponent<cTeamSlider>();

		// initial random, erases saved teams
		cGlobal.setRandomTeams();
		// Needs all three sliders found above. If a Find failed, the field is still null and these
		// lines throw.
		m_singleTeam1.m_teamIndex = cGlobal.getTeam(0);
		m_singleTeam2.m_teamIndex = cGlobal.getTeam(1);
		// pairwise assignment
		m_singleTeam1.m_pair = m_singleTeam2;
		m_singleTeam2.m_pair = m_singleTeam1;
		// unique we must not pair it
		m_champTeam.m_pair = null;

		switchMenu(eMENU.eMAIN);

		// we reached end of championship and activated this flag
		// so we activate here the championship
		if(cGlobal.m_isActivateChampMenuAfterGame) {
			// Cleared before opening the menu so it opens only once per finished championship.
			cGlobal.m_isActivateChampMenuAfterGame = false;
			GetComponent<cChampionshipMenu>().onChampionship();
		}
	}

	// user took help indroduction while game
	void onHelp() {
		m_isStartGameAfterHelp = false;
		switchMenu(eMENU.eHELP);
	}

	void onExit() {
		Application.Quit();
	}

	void onHelpOk() {
		// if come from single menu
		if(m_isStartGameAfterHelp) {
			startGame();
		}
		else {
			switchMenu(eMENU.eMAIN);
		}
	}

/////////////////////// SINGLE

	void onSingle() {
		switchMenu(eMENU.eSINGLE);
	}
	
	void onSingleBack() {
		switchMenu(eMENU.eMAIN);
	}
	
	// single menu
	void onSingleContinue() {
		// save teams
		cGlobal.setTeam(0, m_singleTeam1.m_teamIndex);
		cGlobal.setTeam(1, m_singleTeam2.m_teamIndex);
		
		cGlobal.m_isChampionshipMatch = false;

		// Help is shown only once. m_isStartGameAfterHelp makes onHelpOk start the match instead
		// of going back to the main menu.
		if(cGlobal.m_isNeedShowHelp) {
			m_isStartGameAfterHelp = true;
			cGlobal.m_isNeedShowHelp = false;
			switchMenu(eMENU.eHELP);
		}
		else {
			startGame();
		}
	}

	public void startGame() {
		// Round and scores are reset before loading, so a new match never carries over the
		// previous one's score.
		cGlobal.m_curRound = 1;
		cGlobal.m_scoreTeam1 = cGlobal.m_scoreTeam2 = 0;
		Application.LoadLevel("Game");
	}

	public void switchMenu(eMENU menu) {
		// switch menu
		for(int i=0; i<m_menus.Length; i++) {
			if(i == (int)menu) {
				m_menus[i].SetActive(true);
			}
			else {
				m_menus[i].SetActive(false);
			}
		}

		// single is not dependend on game manager
		if(menu == eMENU.eSINGLE || menu == eMENU.eCHAMP) m_timeSlider.SetActive(true);
		else m_timeSlider.SetActive(false);

		m_curMenu = menu;
	}

	void Update() {

	}
}
