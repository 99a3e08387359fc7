// Stand-in for the NGUI widgets (not NGUI itself) that the game's scripts use: a sprite, a label,
// a slider that reports its value and a button that sends its message when clicked.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public Color color = new Color(1, 1, 1, 1);
}

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName;
	private float m_value;

	// Setting the value sends functionName with it to eventReceiver.
	public float sliderValue {
		get { return m_value; }
		set {
			m_value = value;
			if(eventReceiver) eventReceiver.SendMessage(functionName, value);
		}
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick() {
		if(target) target.SendMessage(functionName);
	}
}
