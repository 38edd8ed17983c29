/*
 * Shows the objectives of the current set, each marked as met or not, together with the medal and
 * its reward. Start hides and disables the popup; SetScript(true) then runs OnStart, which builds
 * a fresh medal and fills in the objective rows. Quit, triggered by Escape or the UI_popup_ok
 * collider, destroys that medal, hides the popup and sends SetPopUp to the controller.
 */
using UnityEngine;
using System.Collections;

public class PopUpObjectiveScript : MonoBehaviour {
	
	//누르는 오브젝트 처리를위해
	private GameObject m_objControl;
	public AudioClip m_sndBack;
	public AudioClip m_sndSelect;
	private GameObject m_objMedal;
	
	private void Start()
	{
		SetScript(false);
	}
	
	private void SetScript( bool bOn )
	{
		PopUpObjectiveScript temp = (GetComponent("PopUpObjectiveScript")) as PopUpObjectiveScript;
		temp.enabled = bOn;
		GameManager.instance.SetView(gameObject,bOn);
		
		if(bOn)
		{
			OnStart();
		}
	}
	
	private void SetControl( GameObject objControl )
	{
		m_objControl = objControl;
	}
	
	private void OnStart()
	{		
		transform.localPosition = new Vector3(0,0,50);
		
		audio.clip = m_sndBack;
		audio.Play();

		GameObject objContents = transform.FindChild("Contents").gameObject;
		int iSetIndex = GameManager.instance.Set - 1;
		int iObjectiveIndex = GameManager.instance.GetCurrentGroupNum(iSetIndex);
		
		int iSet = iSetIndex + 1;		
		int iObjective = iObjectiveIndex + 1;
		
		GameObject objMedal = Instantiate(Resources.Load("Common/Medal/Medal" + iSet.ToString()  + "_" + iObjective.ToString())) as GameObject;
		objMedal.transform.parent = objContents.transform.FindChild("MedalPosition").transform;
		// The two-argument Vector3 leaves z at 0.
		objMedal.transform.localScale = new Vector3(1.0f,1.0f);
		objMedal.transform.localPosition = new Vector3();
		objMedal.gameObject.layer = 9;
		// Kept so that Quit can destroy it; each opening creates a new medal.
		m_objMedal = objMedal;
		
		ArrayList arrObjective = GameManager.instance.GetArrayObjective(GameManager.instance.Set - 1,-1);
		ObjectiveData cGroup = (ObjectiveData)arrObjective[0];
		
		ExText textMedalBenefit = objContents.transform.FindChild("Text_MedalBenefit").GetComponent<ExText>();	
		string str = string.Empty;
		
		// GP takes priority over EXP; if both are zero the text stays empty.
		if(0 < cGroup.iGp)
		{
			str = "GP +" + cGroup.iGp.ToString();
		}
		else if(0 < cGroup.iExp)
		{			
			str = Language.Get("stat_exp") + " +" + cGroup.iExp.ToString();
		}
		
		textMedalBenefit.SetText(str);
				
		// Row i fills the children numbered i + 1, so three objectives need Text_Objective1 to 3
		// and ObjectiveCheck1 to 3.
		for(int i=0;i<arrObjective.Count;i++)
		{
			ObjectiveData cObjective = (ObjectiveData)arrObjective[i];
			
			ExText text = objContents.transform.FindChild("Text_Objective" + ( i + 1 ).ToString()).GetComponent<ExText>();
			
			text.strAddress = cObjective.AddressStr;
			
			Sprite temp = (objContents.transform.FindChild("ObjectiveCheck" + ( i + 1 )).GetComponent<Sprite>()) as Sprite;
			
			if(cObjective.Success)
			{
				temp.color = GameSetting.instance.OK_COLOR;
				temp.SetLeftPixel();
				
				text._defaultColor = GameSetting.instance.OK_OBJECTIVE;
			}
			else
			{
				temp.color = GameSetting.instance.NO_COLOR;
				temp.SetLeftPixel();
				
				text._defaultColor = GameSetting.instance.NO_OBJECTIVE;
			}
			
			// Called after the address and colour are set, so the text redraws with both.
			text.SetLanguageText();
		}
	}
	
	private void Quit()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		// m_objControl must already be set through SetControl, since SetPopUp is sent to it last.
		transform.position = new Vector3(0,300,-10);
		SetScript(false);
		Destroy(m_objMedal);
		
		m_objControl.SendMessage("SetPopUp");
	}
	
	private void Update()
	{		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			// Returning skips touch handling in the same frame.
			return;
		}
		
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
					if("UI_popup_ok" == touchPos.collider.gameObject.name)
					{	
						Quit();
					}
				}
			}
		}
	}
}
