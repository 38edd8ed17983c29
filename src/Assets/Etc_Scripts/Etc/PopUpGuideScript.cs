/*
 * Plays the first guide animation on start and loads the Game1 scene when the Ok collider is
 * tapped.
 */
using UnityEngine;

public class PopUpGuideScript : MonoBehaviour {
	
	public AudioClip m_sndSelect;

	private int m_iAni;
	public string[] m_arrAni;
	
	private void Start()
	{
		//숫자는 애니메이션 순서
		m_iAni = 0;
		animation.Play(m_arrAni[m_iAni]);
	}
	
	private void NextAni()
	{
		//숫자는 애니메이션 순서
		m_iAni = 1;
		// NextAni always plays the second entry, so m_arrAni needs at least two names.
		animation.Play(m_arrAni[m_iAni]);
	}
	
	private void Update(){
		if(0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos hit = iPhoneToMouse.GetTouch(0);
			
			if(hit.phase == TouchPhase.Ended)
			{		
				RaycastHit touchPos;	
				Vector3 firstAct = (Vector3)hit.position;	

				Ray ray = Camera.main.ScreenPointToRay(firstAct);
				if (Physics.Raycast(ray, out touchPos))
				{
					if("Ok" == touchPos.collider.gameObject.name){
						audio.clip = m_sndSelect;
						audio.Play();
						
						// The select sound is started just before the scene load.
						Application.LoadLevel("Game1");
					}
				}
			}
		}
	}	
}
