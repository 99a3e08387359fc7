/*
 * Holds one 24-team championship and advances it after each of the player's matches.
 * startNewChampionship resets it with a random player flag, and generateRandomTeams fills the
 * other 23 slots. In each round, setTeamsForMatch loads the player's opponent into cGlobal, and
 * changePhase records the result and simulates all other matches with random scores. Slots 0–5,
 * 6–11, 12–17 and 18–23 form four groups, and the player is always slot 0 of the first group.
 * Group play works on m_teams indices, while the knockout rounds work on flag indices and rebuild
 * the bracket from the pass flags on every call.
 */
using UnityEngine;
using System.Collections.Generic;

public class cChampionshipData
{
    /// <summary>
    /// Order matters: code compares phases with &lt;= and &gt;=. The preliminary values 1–5 also
    /// serve as the m_teams index of the player's opponent in that round.
    /// </summary>
    public enum ePHASE
    {
        eSELECT_TEAM,
        ePRE_1,
        ePRE_2,
        ePRE_3,
        ePRE_4,
        ePRE_5,
        eQUAD_FINAL,
        eHALF_FINAL,
        eFINAL
    }

    public enum eRESULT
    {
        eIN_PROGRESS,
        eWON,
        eLOSE,
    }

    public ePHASE m_phase;                      //в какой стадии находимся
    public eRESULT m_result;
    /// <summary>
    /// Slot i belongs to group i/6, and slot 0 is the player. The array stays null until
    /// startNewChampionship or cGlobal.loadGame creates it.
    /// </summary>
    public cChampionshipTeam[] m_teams;         //список всех 24 команд

    public cChampionshipData()                  //конструктор
    {
    }

    public void startNewChampionship()          //начать носый чемпионат
    {
        m_phase     = ePHASE.eSELECT_TEAM;                              //стадия выбора команды
        m_result    = eRESULT.eIN_PROGRESS;
        m_teams     = new cChampionshipTeam[24];                        //всего 24 команды в чемпионате
        m_teams[0]  = new cChampionshipTeam();                          //данные выбранной команды
        // Seeds the team selector with a random flag. onChampSelectTeam_Contionue replaces it with
        // the chosen flag before generateRandomTeams runs.
        m_teams[0].m_flagIndex = Random.Range(0, cGlobal.m_numTeams);   //случайная команда пользователя
    }
    
    public void generateRandomTeams()           //сгенерировать случайные команды
    {
        // Pool of every flag except the player's. Drawing from it and removing each pick gives the
        // 23 opponents distinct flags, and with 78 flags the pool holds 77 entries, so it never
        // runs out.
        List<int> list = new List<int>();
        for (int i=0; i<cGlobal.m_numTeams; i++)
            if(i != m_teams[0].m_flagIndex)
                list.Add(i);

        for(int i=1; i<m_teams.Length; i++) {
            int n = Random.Range(0, list.Count);

            cChampionshipTeam team = new cChampionshipTeam();
            team.m_flagIndex = list[n];
            m_teams[i] = team;

            list.RemoveAt(n);
        }
    }

    public void setTeamsForMatch()      // выставить команды для матча
    {
        // Slot 0 of cGlobal's match pair is the player's side (local score) and slot 1 is the
        // opponent (visiting score).
        cGlobal.setTeam(0, m_teams[0].m_flagIndex); //команда пользователя

        if(m_phase <= ePHASE.ePRE_5) {
            // In phase ePRE_n the opponent is m_teams[n], so over five rounds the player meets
            // each of the other five teams of the first group once.
            cGlobal.setTeam(1, m_teams[(int)m_phase].m_flagIndex);
        }
        else if(m_phase == ePHASE.eQUAD_FINAL)          //стадия 1/4
        {
            List<int> list  = getQuadWinners();
            // If the player is still in, they are list[0], because the list follows m_teams order;
            // changePhase pairs list[0] with list[2].
            cGlobal.setTeam(1, list[2]);                //вторая команда в сетке
        }
        else if(m_phase == ePHASE.eHALF_FINAL)          //стадия полуфинала
        {
            List<int> list  = getHalfFinalWinners();    
            // The semifinal list also starts with the player if present, and changePhase pairs
            // list[0] with list[3].
            cGlobal.setTeam(1, list[3]);                //0-3, 1-2 соперники
        }
        else if(m_phase == ePHASE.eFINAL)               //финал
        {
            List<int> list  = getFinalWinners();
            cGlobal.setTeam(1, list[1]);                //последний из сетки
        }
    }

    /// <summary>
    /// Call this once per finished player match, passing the player's and the opponent's goals. It
    /// scores the player's game, simulates the rest of that round and sets m_result when the player
    /// is out or the final is decided. It moves to the next phase after every stage except the
    /// final.
    /// </summary>
    public void changePhase(int playerScore, int aiScore) //сменить стадию
    {
        if(m_phase <= ePHASE.ePRE_5)          // предварительный этап
        {
            //Первоначальный матч юзера
            applyPreScores(0, (int)m_phase, playerScore, aiScore);
            //остальные матчи
            for(int i=0; i<4; i++) {
                // The first group has the player's game plus the four remaining teams. For
                // example, in ePRE_2 the player meets slot 2 and the list is 1,3,4,5, so slot 1
                // plays slot 3 and slot 4 plays slot 5.
                if(i==0) {
                    List<int> list  = new List<int>();
                    for(int j=(int)ePHASE.ePRE_1; j<=(int)ePHASE.ePRE_5; j++)
                        if(j != (int)m_phase)
                            list.Add(j);
                    applyPreScores(list[0], list[1]);
                    applyPreScores(list[2], list[3]);
                }
                else {
                    // Groups i=1..3 use the same three pairings every round; for i=2 these are
                    // 12–13, 14–15 and 16–17.
                    applyPreScores(i*6+0, i*6+1);
                    applyPreScores(i*6+2, i*6+3);
                    applyPreScores(i*6+4, i*6+5);
                }
            }

            // After the fifth round, the top two of each group by m_preScore qualify. Ties go to
            // the lower slot, as findBestExeptIndex keeps the first best.
            if(m_phase == ePHASE.ePRE_5) {
                for(int i=0; i<4; i++) {
                    int team1, team2;
                    findTwoBestInGroup(i, out team1, out team2);
                    m_teams[team1].m_isPassTo4   = true;
                    m_teams[team2].m_isPassTo4   = true;
                }

                // The phase still advances after a loss; m_result is what makes the menu show the
                // game-over window.
                if(!m_teams[0].m_isPassTo4)
                    m_result = eRESULT.eLOSE;
            }

            // Enum arithmetic moves to the next stage, so ePRE_5 + 1 is eQUAD_FINAL.
            m_phase = m_phase + 1;
        }
        else if(m_phase == ePHASE.eQUAD_FINAL)                                      //стадия 1/4
        {
            List<int> list          = getQuadWinners();
            // calcWinner returns the team object, so the pass flag is set directly on it. Only the
            // player's pairing uses real scores; the other three roll 0–7 per side.
            calcWinner(list[0], list[2], playerScore, aiScore).m_isPassToHalfFinal  = true;
            calcWinner(list[1], list[3]).m_isPassToHalfFinal                        = true;
            calcWinner(list[4], list[6]).m_isPassToHalfFinal                        = true;
            calcWinner(list[5], list[7]).m_isPassToHalfFinal                        = true;

            // Logs the count and flags of the four semifinalists to the Unity console.
            debugList(getHalfFinalWinners());

            if(!m_teams[0].m_isPassToHalfFinal)
                m_result = eRESULT.eLOSE;
            
            m_phase = m_phase + 1;
        }
        else if(m_phase == ePHASE.eHALF_FINAL)      //полуфинал
        {
            List<int> list          = getHalfFinalWinners();
            calcWinner(list[0], list[3], playerScore, aiScore).m_isPassToFinal  = true;
            calcWinner(list[1], list[2]).m_isPassToFinal                        = true;

            if(!m_teams[0].m_isPassToFinal)
                m_result = eRESULT.eLOSE;

            m_phase = m_phase + 1;
        }
        else if(m_phase == ePHASE.eFINAL)           //ФИНАЛ
        {
            List<int> list          = getFinalWinners();
            // This is a reference comparison, true only when the player's flag won. A drawn final
            // goes to list[1], so on a draw the player loses.
            cChampionshipTeam winner = calcWinner(list[0], list[1], playerScore, aiScore); //Рассчитать победителя
            if(winner == m_teams[0])                                                       //если это наша команда
                m_result = eRESULT.eWON;
            else
                m_result = eRESULT.eLOSE;
        }
    }

    /// <summary>
    /// Group points are 2 for a win and 1 each for a draw, e.g. 3:3 gives both teams +1. Team
    /// arguments are m_teams indices. A negative score means simulate, and Random.Range(0, 8) on
    /// ints gives 0 to 7.
    /// </summary>
    private void applyPreScores(int team1, int team2, int score1=-1, int score2=-1)                     // Выдать очки предварительной игры
    {
        if(score1 < 0 || score2 < 0)
        {
            score1  = Random.Range(0, 8);
            score2  = Random.Range(0, 8);
        }
        
        if(score1 > score2)
            m_teams[team1].m_preScore  += 2;
        else if(score2 > score1)
            m_teams[team2].m_preScore  += 2;
        else {
            m_teams[team1].m_preScore  ++;
            m_teams[team2].m_preScore  ++;
        }
    }

    /// <summary>
    /// The second call excludes the first pick, so the two returned slots always differ.
    /// </summary>
    private void findTwoBestInGroup(int group, out int team1, out int team2)                            // Выдать два лучших
    {
        team1   = findBestExeptIndex(group, -1);
        team2   = findBestExeptIndex(group, team1);
    }

    /// <summary>
    /// Returns the m_teams index with the highest m_preScore among slots group*6 to group*6+5,
    /// skipping exeptIndex. The strict &gt; keeps the first of equal scores: if slots 6 and 9 both
    /// have 7 points, slot 6 wins. Starting bestScore at -1 lets a team with 0 points still be
    /// chosen.
    /// </summary>
    private int findBestExeptIndex(int group, int exeptIndex)                                           // Найти лучшую исключая указанную
    {
        int bestIndex   = -1;
        int bestScore   = -1;

        for(int i=0; i<6; i++)
        {
            int curIndex    = group * 6 + i;
            if (curIndex == exeptIndex) continue;
            if (m_teams[curIndex].m_preScore > bestScore)
            {
                bestScore   = m_teams[curIndex].m_preScore;
                bestIndex   = curIndex;
            }
        }
        return bestIndex;
    }

    /// <summary>
    /// Takes flag indices, not m_teams indices. Equal scores return team2, e.g. 2:2 gives team2's
    /// object, and since the player is always passed as team1, a draw knocks the player out.
    /// </summary>
    public cChampionshipTeam calcWinner(int team1, int team2, int score1=-1, int score2=-1)             // Рассчитать победителя
    {
        if(score1 < 0 || score2 < 0)
        {
            score1  = Random.Range(0, 8);
            score2  = Random.Range(0, 8);
        }

        if(score1 > score2)
            return findTeamWithFlag(team1);
        return findTeamWithFlag(team2);
    }

    /// <summary>
    /// Flags are distinct, so at most one team matches; returns null when none does.
    /// </summary>
    private cChampionshipTeam findTeamWithFlag(int flag)
    {
        for(int i=0; i<m_teams.Length; i++)
            if(m_teams[i].m_flagIndex == flag)
                return m_teams[i];
        return null;
    }

    /// <summary>
    /// Returns flag indices of qualified teams in m_teams order, so each group's two qualifiers sit
    /// next to each other: entries 0–1 come from the first group, 2–3 from the second, and so on.
    /// The pairings 0–2, 1–3, 4–6 and 5–7 therefore match the first group against the second and
    /// the third against the fourth.
    /// </summary>
    public List<int> getQuadWinners()                       //выдать победителей 1/4
    {
        List<int> list = new List<int>();
        for(int i=0; i<m_teams.Length; i++)
            if(m_teams[i].m_isPassTo4)
                list.Add(m_teams[i].m_flagIndex);
        return list;
    }

    /// <summary>
    /// Teams that won their quarter-final, that is, the four semifinalists.
    /// </summary>
    public List<int> getHalfFinalWinners()                  //выдать победителей полуфинала
    {
        List<int> list = new List<int>();
        for(int i=0; i<m_teams.Length; i++)
            if(m_teams[i].m_isPassToHalfFinal)
                list.Add(m_teams[i].m_flagIndex);
        return list;
    }

    /// <summary>
    /// The two teams that won their semifinal.
    /// </summary>
    public List<int> getFinalWinners()                      //выдать победителей финала
    {
        List<int> list = new List<int>();
        for(int i=0; i<m_teams.Length; i++)
            if(m_teams[i].m_isPassToFinal)
                list.Add(m_teams[i].m_flagIndex);
        return list;
    }

    /// <summary>
    /// Output is the count, a bar and the flags, e.g. "4| 3 17 40 52".
    /// </summary>
    public void debugList(List<int> list)                   //временный дебаг
    {
        string str  = list.Count + "|";
        for(int i=0; i<list.Count; i++)
            str += " " + list[i];
        Debug.Log(str);
    }

    /// <summary>
    /// Builds the XML fragment that cGlobal.saveGame wraps in &lt;data&gt; and loadGame parses
    /// back. Teams are written in slot order, which loadGame relies on to rebuild each slot; null
    /// slots are skipped.
    /// </summary>
    public string getSaveData()
    {
        string res  = string.Empty;
        res += "<champPhase>" + (int)m_phase + "</champPhase>\n";
        // Before any championship exists, only the phase is written.
        if(m_teams == null) return res;
        for(int i=0; i<m_teams.Length; i++)
        {
            if(m_teams[i] == null) continue;
            res += m_teams[i].getTeamString() + "\n";
        }
        return res;
    }
}
