/*
 * Shows a rating pop-up that starts hidden. While shown, Escape or a touch on "Cancel" hides it
 * and sends "SetPopUp" to the object given through SetControl. A touch on "Rate" also asks for a
 * review and sends "RateButtonClicked".
 */
using UnityEngine;

public class RatePopUpScript : MonoBehaviour {
	GameObject m_objControl;

	public AudioClip m_sndRate;
	public AudioClip m_sndSelect;

	// Use this for initialization
	void Start () {
		SetScript(false);
	}
	void SetControl(GameObject objControl) {
		m_objControl = objControl;
	}
	/// <summary>
	/// Turning this component on or off gates Update, so input is read only while the pop-up is
	/// shown.
	/// </summary>
	void SetScript(bool bOn) {
		RatePopUpScript script = GetComponent("RatePopUpScript") as RatePopUpScript;
		script.enabled = bOn;
		if (bOn) {
			transform.localPosition = new Vector3(0, 0, 10);
			audio.clip = m_sndRate;
			audio.Play ();
			GameManager.instance.SetView(gameObject, bOn);
		} else {
			GameManager.instance.SetView(gameObject, false);
		}
	}
	
	void Quit() {
		audio.clip = m_sndSelect;
		audio.Play ();
		SetScript(false);
		m_objControl.SendMessage("SetPopUp");
	}
		
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Quit();
			return;
		}
		// Only the first touch is read, and a tap counts when it ends, not when it begins.
		if (0 < iPhoneToMouse.touchCount) {
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
			if (touch.phase == TouchPhase.Ended) {
				RaycastHit hit;
				Vector3 pos = touch.position;
				Ray ray = Camera.main.ScreenPointToRay(pos);
				// The hit object's name decides the action, so the button objects must be named
				// "Rate" and "Cancel".
				if(Physics.Raycast(ray, out hit)){
					if ("Rate" == hit.collider.gameObject.name) {
						audio.clip = m_sndSelect;
						audio.Play ();
						SetScript(false);
						m_objControl.SendMessage("SetPopUp");
						GameSetting.instance.AskForReview();
						m_objControl.SendMessage("RateButtonClicked");
					}
					if ("Cancel" == hit.collider.gameObject.name) {
						Quit();
					}
				}
			}
		}		
	}
}
