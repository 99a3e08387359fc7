/*
 * Fades the alpha of the UISprite on its GameObject in or out at a rate of 1/time per second, then
 * deactivates the object once alpha leaves the range 0–1.
 */
using UnityEngine;

public class cFade : MonoBehaviour
{
	private UISprite m_sprite;
    private float m_time;
    private int m_dir;

    public void startFadeIn(float time) {
        m_sprite    = GetComponent<UISprite>();

        Color color = m_sprite.color;
        color.a     = 0.0f;
        m_sprite.color  = color;

        m_time      = time;
        m_dir       = 1;
    }

    public void startFadeOut(float time) {
        m_sprite    = GetComponent<UISprite>();

        Color color = m_sprite.color;
        color.a     = 1.0f;
        m_sprite.color  = color;

        m_time      = time;
        m_dir       = -1;
    }

	private void Update() {
		// Nothing happens until one of the start methods has cached the sprite.
		if(m_sprite == null) return;
		
        Color color = m_sprite.color;
        // With time 1.0 at 60 fps, alpha moves by about 0.017 per frame, so a fade takes about one
        // second. A fade-in also ends with the object hidden, because overshooting 1 deactivates
        // it too.
        color.a     = color.a + m_dir * Time.deltaTime / m_time;
        if(color.a < 0.0f || color.a > 1.0f) {
            gameObject.SetActive(false);
        }
        m_sprite.color  = color;
	}
}
