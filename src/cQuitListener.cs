using UnityEngine;

// Save your data before you go

public class cQuitListener : MonoBehaviour {

	void Awake () {
		// Kept across scene loads so quitting from any scene still saves.
		DontDestroyOnLoad(this.transform.gameObject);
	}

	void OnApplicationQuit() {
		cGlobal.saveGame();
	}
}
