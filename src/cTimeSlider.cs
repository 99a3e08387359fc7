/*
 * Maps a UISlider's 0 to 1 value onto a 10 to 90 minute match duration, which is shown on a label
 * and passed to cGlobal; Awake seeds both from the saved duration.
 */
using UnityEngine;

public class cTimeSlider : MonoBehaviour {
	UILabel m_label;
	UISlider m_slider;

	void Awake() {
		Transform sliderT = transform.Find("Center/Win/Slider");
		if(sliderT) {
			m_slider = sliderT.GetComponent<UISlider>();
			m_slider.eventReceiver = gameObject;
			m_slider.functionName = "onSlider";
		}
		
		Transform label = transform.Find("Center/Win/Time");
		if(label) {
			m_label = label.GetComponent<UILabel>();
		}

		float duratAsMin = cGlobal.getMatchDuration();
		float v = sliderValueFromMatchDuration(duratAsMin);
		// Called directly so the label and time scale are set before any slider event.
		onSlider(v);
		m_slider.sliderValue = v;
	}


	/// <summary>
	/// Inverse of onSlider: 50 minutes gives (50-10)/80 = 0.5.
	/// </summary>
	float sliderValueFromMatchDuration(float duration) {
		// 10 min is the min, so we lower it
		return (duration-10)/80f;
	}
	
	// 10->90 mins
	void onSlider(float value) {
		float minutes = 10+value*80;
		m_label.text = minutes+" minutes";
		cGlobal.setTimeScaleFromMatchDuration(minutes);
	}
}
