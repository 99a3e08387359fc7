using UnityEngine;

public class cSelfDeactivate : MonoBehaviour {
	public float m_wait = 3;
	
	// Update is called once per frame
	void Update () {
		m_wait -= Time.deltaTime;
		if(m_wait <= 0) {
			gameObject.SetActive(false);
			// Resets to 3 whatever the inspector value was, so a reactivated object waits 3
			// seconds.
			m_wait = 3;
		}
	}
}
