/*
 * Waits more than 1.5 seconds from Start or OnStart, then counts one mission play and loads the
 * next scene. That is the result scene for any nonzero stage; otherwise it is the tutorial popup
 * the first time and the mission scene after that.
 */
using UnityEngine;

public class EndScript : MonoBehaviour {

	//=======================================================================
	// 변수.
	// Private.
	float	m_fWaitTime;

	const float	m_fTargetTime	= 1.5f;

	// Init.
	void	Start () {
		m_fWaitTime	= 0.0f;
	}

	public void	OnStart() {
		m_fWaitTime	= 0.0f;
	}

	// Unity.
	void	Update () {
		m_fWaitTime	+= Time.deltaTime;

		if(m_fTargetTime < m_fWaitTime) {
			GameManager.instance.MissionPlayCount++;
			
			if(GameManager.instance.Stage != 0) {
				Application.LoadLevel(GameSetting.instance.SCENE_RESULT);
			}
			else {
				if(!GameManager.instance.CompleteTutorial) {
					Application.LoadLevel("PopUpTotorial");
					GameManager.instance.CompleteTutorial	= true;
				}
				else {
					Application.LoadLevel("mission");
				}
			}
		}
	}
}
