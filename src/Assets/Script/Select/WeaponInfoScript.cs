/*
 * Shows a weapon information popup whose text and small gun model sit under a scrolling "Control"
 * child. SetScript(true) resets that child to its start position, brings the popup into view,
 * spawns the gun model and fills the title and content text from the game manager's wiki entries
 * for the current gun. SetScript(false) moves the popup out of view and destroys the model. Update
 * lets the first touch drag the content, and otherwise scrolls it upward after a delay.
 * CompleteScroll and TouchDown wrap the content between positions below and above its start. Quit
 * uses the parent control set by SetControl, so SetControl must be called first.
 */
using UnityEngine;
using System.Collections.Generic;
public class WeaponInfoScript : MonoBehaviour {
	private TextMesh	m_txtName;
	private TextMesh	m_txtTitle;
	private TextMesh	m_txtContents;
	private Vector3		m_vFirstDnPos;
	private Vector3		m_vFirstUpPos;
	private Vector3		m_vBefore;
	private GameObject	m_objSmallGun;
	private GameObject	m_objParentControl;
	private GameObject	m_objControlScroll;
	private Vector3		m_vFirstScroll;
	private bool		m_bMove;
	private bool		m_bScrollStart;

	public float		m_fSpeed;
	public float		m_fDelayTime;
	private float		m_fTime;
	private Vector3		vImagePos = new Vector3(0, 60, -1f);
	public Dictionary<string, string[]> m_arrGunWiki = new Dictionary<string, string[]>();

	void Start () {
		m_objControlScroll	= transform.FindChild("Control").gameObject;
		m_vFirstScroll		= m_objControlScroll.transform.localPosition;
		// The down position lies 640 units below the start. Subtracting a negative offset puts the
		// up position 1500 above it, so a start y of 0 gives -640 and 1500.
		m_vFirstDnPos		= m_vFirstScroll - new Vector3(0, 640);
		m_vFirstUpPos		= m_vFirstScroll - new Vector3(0, -1500);

		m_txtName		= m_objControlScroll.transform.FindChild("Text_WeaponName").GetComponent<TextMesh>();
		m_txtTitle		= m_objControlScroll.transform.FindChild("Text_Title").GetComponent<TextMesh>();
		m_txtContents	= m_objControlScroll.transform.FindChild("Text_Contents").GetComponent<TextMesh>();

		// Starting hidden and disabled means the popup stays idle until SetScript(true) is sent.
		SetScript(false);
	}
	void ReadXml() {
	}
	/// <summary>
	/// While moving, once the content has risen above its start it jumps to the down position, so
	/// the scroll can run again from below.
	/// </summary>
	void CompleteScroll() {
		if(m_bMove) {
			if(m_vFirstScroll.y < m_objControlScroll.transform.localPosition.y) {
				m_objControlScroll.transform.localPosition = m_vFirstDnPos;
			}
		}
	}
	/// <summary>
	/// While moving, if the content is below its start it jumps to the up position 1500 above the
	/// start; WeaponNameScript sends this when the name text leaves every camera's view.
	/// </summary>
	void TouchDown() {	//	연출 하단으로
		if(m_bMove) {
			if(m_vFirstScroll.y > m_objControlScroll.transform.localPosition.y) {
				m_objControlScroll.transform.localPosition = m_vFirstUpPos;
			}
		}
	}
	void SetupGun() {
		// The prefab is found by the current gun name and parented to the scroll container, so it
		// moves with the text.
		m_objSmallGun 			= Instantiate(Resources.Load("Sim_Guns/" + GameManager.instance.strGun)) as GameObject;
		m_objSmallGun.transform.parent 			= m_objControlScroll.transform;
		m_objSmallGun.transform.localPosition	= vImagePos;
		m_objSmallGun.SendMessage("SetInformationSize");
		m_objSmallGun.BroadcastMessage("SetName", GameManager.instance.strGun);

		m_txtName.text = GameManager.instance.strGun;
		// Labels are matched to wiki entries by index, so entry i is titled strWords[i].
		string[] strWords = {"Type", "Place\u00A0of\u00A0origin", "In\u00A0service", "Manufacturer", "Weight", "Length", "Barrel\u00A0length", "Action", "Rate\u00A0of\u00A0fire", "Effective\u00A0range", "Information"};
		string[] strGunWiki	= GameManager.instance.GetGunWiki(m_txtName.text);
		m_txtContents.text	= string.Empty;
		m_txtTitle.text		= string.Empty;

		// Each entry adds itself plus a newline to the contents, and its label plus one newline
		// per entry line to the titles, so labels stay level with their entries; for example
		// "A\nB" adds the label and two newlines, matching "A\nB\n".
		for(int i = 0; i < strGunWiki.Length; ++i) {
			m_txtContents.text += strGunWiki[i];
			m_txtContents.text += "\n";

			string[] strResult = strGunWiki[i].Split('\n');
			m_txtTitle.text += strWords[i];
			if(0 < strResult.Length) {
				for(int j = 0; j < strResult.Length; ++j) {
					m_txtTitle.text += "\n"; 
				}
			}
		}

	}
	/// <summary>
	/// Enabling restarts the auto-scroll delay timer, and disabling parks the popup 2000 units up.
	/// </summary>
	void SetScript(bool bOn) {
		WeaponInfoScript other = GetComponent("WeaponInfoScript") as WeaponInfoScript;
		other.enabled	= bOn;
		m_bMove			= bOn;
		if(bOn) {
			m_objControlScroll.transform.localPosition = m_vFirstScroll;
			transform.localPosition = new Vector3(0,0,50);	//	버튼 터치 안되서..
			SetupGun();
			m_bScrollStart	= bOn;
			m_fTime			= 0;
		} else {
			transform.localPosition = new Vector3(0, 2000, 50);
			Destroy(m_objSmallGun);
		}
	}
	void SetControl(GameObject objControl) {
		m_objParentControl = objControl;
	}
	/// <summary>
	/// When the current gun is category 1 and its indicator flag can still be shown, the flag is
	/// set and the parent switches to the mission scene; otherwise the popup closes and the
	/// parent's script is re-enabled.
	/// </summary>
	void Quit() {
		GunData gun = GameManager.instance.GetGunData("");
		if(gun.iCategory == 1 && GameSetting.instance.CanIndicate("INDICATE_GUN_" + gun.strName)) {
			GameSetting.instance.SetIndicate("INDICATE_GUN_" + gun.strName, true);

			m_objParentControl.SendMessage("SetMissionScene");
		} else {
			SetScript(false);
			m_objParentControl.SendMessage("SetScript", true);
		}
	}
	void Update() {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Quit();
			return;
		}
		bool bTouchOn = false;
		if(0 < iPhoneToMouse.touchCount) {
			iPhoneToMouse.pos ip = iPhoneToMouse.GetTouch(0);
			bTouchOn = true;
			if(ip.phase == TouchPhase.Began) {
				m_vBefore = ip.position;
			} else if(ip.phase == TouchPhase.Moved) {
				// m_vBefore.y becomes previous minus current y, and the content moves by its
				// negation; a previous y of 100 and a current y of 130 give -30, so the content
				// rises 30 units with the finger.
				m_vBefore.y -= ip.position.y;
				m_objControlScroll.transform.localPosition += new Vector3(0, -m_vBefore.y);
				m_vBefore.y = ip.position.y;
			} else if(ip.phase == TouchPhase.Ended) {
				// On release, a ray from the main camera through the touch point closes the popup
				// if it hits the quit button's collider.
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay(ip.position);
				if(Physics.Raycast(ray, out hit)) {
					if("UI_popup_WeaponInfo_quit" == hit.collider.gameObject.name) {
						Quit();
					}
				}
			}
		}
		// The timer runs from SetScript(true) and is not reset by touches; auto-scroll needs no
		// touch this frame, movement on and the delay passed.
		m_fTime += Time.deltaTime;
		if(!bTouchOn && m_bMove && m_fTime > m_fDelayTime) {
			m_objControlScroll.transform.localPosition += new Vector3(0, Time.deltaTime * m_fSpeed);
		}
	}
}
