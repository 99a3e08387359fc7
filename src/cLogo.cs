/*
 * Splash scene: creates the global objects and loads the save on start, then switches to the Menu
 * scene after two seconds.
 */
using UnityEngine;

public class cLogo : MonoBehaviour
{
    private float m_time;

	private void Start() 
	{
        cGlobal.createGlobalObjectsAndLoadData();
	}

	private void Update() 
	{
		m_time += Time.deltaTime;
		if(m_time > 2.0f) {
			Application.LoadLevel("Menu");
		}
	}
}
