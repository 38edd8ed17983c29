/*
 * Relays visibility requests to the object named ZombieManager, which Start finds and caches; View
 * and NotView each send it a ZombieView message.
 */
using UnityEngine;

public class BackGroundScript : MonoBehaviour {

	//------------------------------------------------
	// Private.

	// 컨트롤러
	private GameObject	m_objControl = null;

	//------------------------------------------------
	// Unity Event.

	//=========================
	// L init.
	//-------------------------
	void	Start()	{
		// 좀비 매니저.
		m_objControl	= GameObject.Find("ZombieManager").gameObject;		
	}

	//=========================
	// L 보이기.
	//-------------------------
	private void	View()	{
		// m_objControl stays null until Start has found ZombieManager. This call passes false.
		m_objControl.SendMessage("ZombieView", false);
	}

	//=========================
	// L 숨기기.
	//-------------------------
	private void	NotView()	{
		// Passes true, the opposite flag to View.
		m_objControl.SendMessage("ZombieView", true);
	}

	//=========================
	// L 갱신.
	//-------------------------
	void	Update () {	
	}
}
