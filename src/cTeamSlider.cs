using UnityEngine;

public class cTeamSlider : MonoBehaviour {
	
	public int m_teamIndex;
	// two team slider should have different
	// teams, so we need to link two sliders
	public cTeamSlider m_pair;

	UISprite[] m_flagsIcons;

	void Start() {
		setupScrollButton("Butt_left", "onLeft");
		setupScrollButton("Butt_right", "onRight");
		
		// Eleven flag slots. The centre slot, index 5, shows the current team.
		m_flagsIcons = new UISprite[11];
		for(int i=0; i<=10; i++) {
			m_flagsIcons[i] = transform.Find("flags/flag"+i).GetComponent<UISprite>();
		}
		
		scroll(0);
	}

	void onLeft() {
		scroll(-1);
	}
	
	void onRight() {
		scroll(1);
	}

	public void scroll(int dir) {
		// Calls made before Start has filled the icons do nothing.
		if(m_flagsIcons == null) return;

		int curr = m_teamIndex;
		curr += dir;
		
		// Team indices wrap within 0..77, which is 78 teams.
		if(curr < 0) curr = 77;
		else if(curr > 77) curr = 0;

		for(int i=0; i<m_flagsIcons.Length; i++) {
			// Slot i shows team curr+i-5, wrapped. Example: curr 2 puts team 75 in slot 0.
			int index = curr+i-5;
			if(index < 0) index += 78;
			else if(index > 77) index -= 78;

			setTeamFlag(m_flagsIcons[i], index);
		}

		m_teamIndex = curr;
		
		// avoid identical
		if(m_pair && m_pair.m_teamIndex == m_teamIndex) {
			// Takes one more step in the same direction, or forward when none is given, to skip the
			// paired slider's team.
			scroll(dir != 0 ? dir : 1);
		}
	}

	private void setupScrollButton(string buttonName, string funcName) {
		UIButtonMessage butt;
		Transform button = transform.Find(buttonName);
		butt = button.GetComponent<UIButtonMessage>();
		if(butt == null ) {
			butt = button.gameObject.AddComponent<UIButtonMessage>();
		}
		butt.target = this.gameObject;
		butt.functionName = funcName;
	}
	
	private void setTeamFlag(UISprite flagIcon, int teamIndex) {
		// Sprite names are 1-based, so team 0 uses "z_flag1".
		flagIcon.spriteName = "z_flag"+(teamIndex+1);
	}
}
