// Replacement for CameraFade (a Unify community script), written from the game's calls: it keeps the colour
// of a full-screen overlay and moves it to a target over scaled time. Nothing is drawn.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	public Color currentScreenOverlayColor = new Color(0, 0, 0, 0);
	Color m_From, m_Target = new Color(0, 0, 0, 0);
	float m_Duration, m_Elapsed;

	public void SetScreenOverlayColor(Color color)
	{
		currentScreenOverlayColor = color;
		m_Target = color;
		m_Duration = 0;
	}

	public void StartFade(Color newScreenOverlayColor, float fadeDuration)
	{
		if (fadeDuration <= 0) { SetScreenOverlayColor(newScreenOverlayColor); return; }
		m_From = currentScreenOverlayColor;
		m_Target = newScreenOverlayColor;
		m_Duration = fadeDuration;
		m_Elapsed = 0;
	}

	void Update()
	{
		if (m_Duration <= 0) return;
		m_Elapsed += Time.deltaTime;
		currentScreenOverlayColor = Color.Lerp(m_From, m_Target, m_Elapsed / m_Duration);
		if (m_Elapsed >= m_Duration) m_Duration = 0;
	}
}
