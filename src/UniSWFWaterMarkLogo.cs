/*
 * Draws m_SplashLogo at the bottom-right corner, inset by padding, tinted half-gray at quarter
 * alpha, and only during Repaint events.
 */
using UnityEngine;

public class UniSWFWaterMarkLogo : MonoBehaviour
{
	public Texture m_SplashLogo;
	public float padding = 10;
	
	protected float m_LastLogoClick;
	
	void OnGUI ()
	{
		Rect position = new Rect(Screen.width - m_SplashLogo.width - padding, Screen.height - m_SplashLogo.height - padding, m_SplashLogo.width, m_SplashLogo.height);
		
		if (Event.current.type.Equals(EventType.Repaint) == true) {
			
			Graphics.DrawTexture(position, m_SplashLogo, new Rect(0f, 0f, 1f, 1f), 0, 0, 0, 0, new Color(0.5f, 0.5f, 0.5f, 0.25f));
		}
	}
}
