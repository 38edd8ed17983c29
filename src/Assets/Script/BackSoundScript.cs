/*
 * Starts stage-dependent background music from GameManager's stage number, and plays the alert
 * source when SetAlertSound is called.
 */
using UnityEngine;

public class BackSoundScript : MonoBehaviour {

	// 백그라운드 사운드 클립.
	public	AudioClip		m_sndBack;
	public	AudioClip		m_sndHellWaveBack;
	// 알림 음.
	public	AudioSource		m_sAlert;
	
	void	Start () {

		// 스테이지 작업.
		if(GameManager.instance.Stage == 10
		|| GameManager.instance.Stage == 20
		|| GameManager.instance.Stage == 30) {
			// Stages 10, 20 and 30 share the normal track. Any stage other than these and 31
			// starts no music.
			audio.clip	= m_sndBack;
			audio.Play();
		}
		else if(GameManager.instance.Stage == 31) {
			// Only this branch forces looping.
			audio.loop	= true;
			audio.clip	= m_sndHellWaveBack;
			audio.Play();
		}
	}
	
	//=========================
	// L 알림 소리.
	//-------------------------
	private void	SetAlertSound() {
		m_sAlert.Play();
	}

	//=========================
	// L 갱신.
	//-------------------------
	void	Update (){
		
	}
}
