/*
 * Match clock: updateMatchTime advances it by cGlobal's time scale once started, and getTimeString
 * formats it as mm:ss.
 */
using UnityEngine;

public class cMatchTimer : MonoBehaviour {
	public bool m_isMatchStarted;
	public float m_timeMatch;
	public int m_minutes;
	public int m_seconds;
	
	public void updateMatchTime() {
		int ts = (int)(m_timeMatch*100);
		m_minutes = ts/6000;
		m_seconds = (ts%6000)/100;
		
		// Minutes and seconds refresh even before the start; only advancing waits.
		if(!m_isMatchStarted) return;
		
		m_timeMatch += Time.deltaTime*cGlobal.getTimeScale();
	}
	
	public string getTimeString() {
		return string.Format("{0:00}:{1:00}",m_minutes,m_seconds);
	}
}
