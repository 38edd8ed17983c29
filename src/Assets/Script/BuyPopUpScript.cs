/*
 * Popup that shows the player's Gp in its Text_NumGp child and destroys itself when a touch ends
 * over an object named Cancel. Hit testing uses the camera passed in through SetCamera, so that
 * must be called before any touch ends.
 */
using UnityEngine;

public class BuyPopUpScript : MonoBehaviour {

	//------------------------------------------------
	// Private.

	Camera		m_cCamera		= null;

	GameObject	m_objControl	= null;
	TextMesh	m_tGp			= null;

	//------------------------------------------------
	// Unity Event.

	//=========================
	// L init.
	//-------------------------
	void	Start () {
		SetObject();

		// 소모 Gp 갱신.
		m_tGp.text	= GameManager.instance.Gp.ToString();
	}

	//=========================
	// L 기초 셋팅.
	//-------------------------
	void	SetObject ()
	{
		// Looks up Gp and then Text_NumGp by name. A missing child makes the chained call throw
		// before the text is set.
		m_tGp		= transform.FindChild("Gp").transform.FindChild("Text_NumGp").GetComponent<TextMesh>();
	}

	//=========================
	// L 카메라 외부 셋팅.
	//-------------------------
	void	SetCamera(Camera cam) {
		m_cCamera	= cam;
	}

	//=========================
	// L 컨트롤러 외부 셋팅.
	//-------------------------
	void	SetControl(GameObject gControl) {
		m_objControl	= gControl;
	}

	




	void	Update () {
		// Only the first touch is read, through the iPhoneToMouse wrapper.
		if(0 < iPhoneToMouse.touchCount) {
			iPhoneToMouse.pos pos = iPhoneToMouse.GetTouch(0);

			// 터치가 끝이 났을 경우.
			if(pos.phase == TouchPhase.Ended) {
				RaycastHit hit;

				Vector3 vPos = Input.mousePosition;
				// The ray is built from Input.mousePosition rather than from the touch record.
				Ray ray = m_cCamera.ScreenPointToRay(vPos);

				OptionData data = GameManager.instance.optionData;

				if(Physics.Raycast(ray, out hit)) {
					// On
					if("Cancel" == hit.collider.gameObject.name) {
						// Destroying its own object is the only response. A hit on any other
						// collider leaves the popup open.
						Destroy(gameObject);
					}
				}
			}
		}	
	}
}
