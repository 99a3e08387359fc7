using UnityEngine;

public class cScreenshoter : MonoBehaviour {
	int m_index;

	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(this.transform.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.H)) {
			string name = "scr";
			// Pads the index to two digits, so 3 becomes "scr03.png". From 100 on, the name has
			// three digits.
			if(m_index < 10) name += "0";
			name += m_index+".png";
			m_index++;
			Application.CaptureScreenshot(Application.persistentDataPath+"/"+name);
		}
	}
}
