/*
 * A message popup that offers either Ok, or buy and Cancel when GP is short. SetMessage picks
 * which buttons stay visible, and SetEnable shows the popup or moves it away. When the popup
 * closes through Ok or Cancel, the controller set by SetControl receives SetScript(true).
 */
using UnityEngine;

public class PopUpScript : MonoBehaviour {
	
	// 누르는 오브젝트 처리를위해
	private GameObject m_objControl;
	private eMessagePopUp m_eMessage;
	
	private void Start(){
		SetEnable(false);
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
						SetEnable(false);
						m_objControl.SendMessage("SetScript",true);
					}
					if("buy" == touchPos.collider.gameObject.name)
					{
						SetEnable(false);
						
						GameObject temp = Instantiate(Resources.Load("Common/Popup/StorePopup_Gp")) as GameObject;		
						temp.transform.parent = Camera.main.transform;
					    temp.transform.localPosition = new Vector3(0,0,20);
					
						// Passes the original controller rather than this popup, so the store
						// answers to it.
						temp.SendMessage("SetControl",m_objControl);
					
						temp.SendMessage("SetCamera",Camera.main);
					}
					if("Cancel" == touchPos.collider.gameObject.name){
						SetEnable(false);
						m_objControl.SendMessage("SetScript",true);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Disabling only moves the popup to y 550; when shown it sits at y -11 and gets SetView(true).
	/// </summary>
	public void SetEnable(bool bOn)
	{
		PopUpScript temp = (GetComponent("PopUpScript")) as PopUpScript;	
		temp.enabled = bOn;
		
		if(bOn)
		{
			GameManager.instance.SetView(gameObject,true);	
			transform.localPosition = new Vector3(0.5f,-11,10);
		}
		else
		{
			transform.localPosition = new Vector3(0.5f,550,10);
		}
	}
	
	public enum eMessagePopUp : int
	{
		NeedMoreGp = 0,
		UnLock = 1,
		Stage = 2,
	}
	
	public void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}
	
	// GP가 없습니다. ㅇㅇㅇ를 구입하시겠습니까?
	
	public void SetMessage(eMessagePopUp eMessage, string strMessage)
	{
		// Any type other than NeedMoreGp hides buy, Cancel and the second line, so UnLock or Stage
		// show a single Ok button. NeedMoreGp hides Ok instead and fills the second line from
		// popup_text04.
		if(eMessagePopUp.NeedMoreGp != eMessage)
		{
			GameManager.instance.SetView(transform.FindChild("buy").gameObject,false);
			GameManager.instance.SetView(transform.FindChild("Cancel").gameObject,false);
			GameManager.instance.SetView(transform.FindChild("Text_Message1").gameObject,false);
		}
		else
		{
			GameManager.instance.SetView(transform.FindChild("Ok").gameObject,false);
			transform.FindChild("Text_Message1").GetComponent<ExText>().SetText(Language.Get("popup_text04"));
		}
		
		transform.FindChild("Text_Message").GetComponent<ExText>().SetText(strMessage);
	}
}
