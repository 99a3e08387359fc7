/*
 * Per-team championship record: its flag, its group points and how far it has progressed.
 * getTeamString writes it as one XML element that cGlobal.loadGame reads back by attribute name.
 * Booleans print as True or False, which bool.Parse accepts.
 */
using UnityEngine;

public class cChampionshipTeam
{
    public int  m_flagIndex;                    // Флаг команды
    public int  m_preScore;
    public bool m_isPassTo4;
    public bool m_isPassToHalfFinal;
    public bool m_isPassToFinal;

    public cChampionshipTeam()                  // Конструктор
    {
    }

    public string getTeamString()
    {
        string res  = "<team ";
        res += "flag = '" + m_flagIndex + "' ";
        res += "preScore = '" + m_preScore + "' ";
        res += "passTo4 = '" + m_isPassTo4 + "' ";
        res += "passToHalfFinal = '" + m_isPassToHalfFinal + "' ";
        res += "passToFinal = '" + m_isPassToFinal + "' ";
        res += "/>";
        return res;
    }
}
