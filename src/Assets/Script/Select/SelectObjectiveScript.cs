/*
 * Shows the objective popup for the current set: either a completion label, or the set's medal,
 * reward and objective checklist, plus a grid of earned medals. SetTitle fills the contents.
 * SetScript moves the panel on or off screen and toggles an ad. Quit hides it, re-enables m_objBar
 * and destroys the medal instance that SetTitle created. Update handles the back key and the touch
 * buttons.
 */
using UnityEngine;
using System.Collections;

public class SelectObjectiveScript : MonoBehaviour
{
	public GameObject		m_objBar;
	
	private ArrayList		m_arrObjective;
	public AudioClip		m_sndSelect;
	
    private GameObject		m_objMedal;
    public  GameObject		m_objMedalGroup;
	
	void Start()
	{
		SetScript(false);
	}

	void SetTitle()
	{
		GameObject objContents	= this.transform.FindChild("Contents").gameObject;

		//Medal 셋팅.
		int iSet			= GameManager.instance.m_iObjective - 1;
		
		ExText txtSet	= this.transform.FindChild("Text_Set").GetComponent<ExText>();
		txtSet.SetText(Language.Get("common_set") + ' ' + GameManager.instance.m_iObjective.ToString());
		// A cleared set hides the whole contents group and shows only the completion text;
		// SetMedal still runs either way.
		if(GameManager.instance.IsClearSetObjective(iSet)){
			GameManager.instance.SetView(objContents, false);
			this.transform.FindChild("Text_Complete").renderer.enabled = true;
		}else { 
			GameManager.instance.SetView(objContents, true);
			this.transform.FindChild("Text_Complete").renderer.enabled = false;

			ArrayList objective	= GameManager.instance.GetArrayObjective(iSet, -1);
			int iSetSelect		= iSet;
			int iGroupSelect	= GameManager.instance.GetCurrentGroupNum(iSetSelect);

			//프리팹은 1~5까지 번호가 붙어있다. 따라서 배열번호+1만 해줌.
            int iSetFile	    = iSetSelect + 1;
            int iGroupFile      = iGroupSelect + 1;
		 	
			// The prefab name uses one-based numbers, e.g. set index 1 and group index 2 load
			// "Medal2_3"; the instance is destroyed again in Quit.
			m_objMedal =  Instantiate( Resources.Load("Common/Medal/Medal" + iSetFile + "_" + iGroupFile) ) as GameObject;
			m_objMedal.transform.parent = objContents.transform.FindChild("MedalPosition").transform;
			m_objMedal.transform.localScale = new Vector3(1.0f, 1.0f);
			m_objMedal.transform.localPosition = new Vector3();
			
			
			//베네핏 셋팅.  		
			ObjectiveData trophy	= (ObjectiveData)objective[0];
			
			ExText txtBenefit	= objContents.transform.FindChild("Text_MedalBenefit").GetComponent<ExText>();
			string strBenefit	= string.Empty;
			if(0 < trophy.iGp){
				strBenefit	= "GP +" + trophy.iGp.ToString();
				}else if(0 < trophy.iExp){
				strBenefit	= Language.Get("stat_exp") + " +" + trophy.iExp.ToString();
			}
			txtBenefit.SetText(strBenefit);
			
			//임무 설정.
			for(int i = 0; i < objective.Count; ++i){
				ObjectiveData obj	= (ObjectiveData)objective[i];
				
				ExText obj_Text		= objContents.transform.FindChild("Text_Objective" + (i+1).ToString()).GetComponent<ExText>();
				obj_Text.strAddress = obj.AddressStr;

                
				Sprite obj_Sprite		= objContents.transform.FindChild("ObjectiveCheck" + (i + 1).ToString()).GetComponent<Sprite>();
				// Done and pending objectives differ only in the check colour and the text's
				// default colour.
				if(true == obj.Success){
					obj_Sprite.color = GameSetting.instance.OK_COLOR;
                    obj_Sprite.SetLeftPixel();
					obj_Text._defaultColor	= GameSetting.instance.OK_OBJECTIVE;	

				}else{
					obj_Sprite.color = GameSetting.instance.NO_COLOR;
                    obj_Sprite.SetLeftPixel();
					obj_Text._defaultColor	= GameSetting.instance.NO_OBJECTIVE;						
				}
				
				//로컬라이징함수.
				obj_Text.SetLanguageText();
			}
		}
		
		SetMedal();
	}
	
    private void SetMedal()
    {
        // Walks the fixed 5 by 4 grid of set and group indices and shows each pre-placed medal
        // only if it is owned; cells with no matching child are skipped.
        for(int set = 0; set < 5; ++set){

            for(int group = 0; group < 4; ++group){
				
				int iSetFile		= set + 1;
				int iGroupFile      = group + 1;

				bool bOn			= GameManager.instance.HasMedal(set, group);
                //프리팹은 1~5까지 번호가 붙어있다. 따라서 배열번호+1만 해줌.
				string strMedalName	= "Medal" + iSetFile + "_" + iGroupFile;

            	Transform transMedal	= m_objMedalGroup.transform.FindChild(strMedalName);
				
				if(null != transMedal){
                	transMedal.gameObject.renderer.enabled	= bOn;
				}
            }
        }
    }
	
	
	void OnEnable(){

	}
	
	void OnDisable(){

	}

	void SetScript(bool bOn)
	{
		SelectObjectiveScript i = GetComponent("SelectObjectiveScript") as SelectObjectiveScript;
		i.enabled = bOn;

		// The hidden position also moves z from -30 to 10, and the ad is placed with a -70 offset.
		if(bOn){
			transform.localPosition	= new Vector3(480.0f, -320.0f, -30.0f);
			GameSetting.instance.Ad(-70.0f, true);
		} else { 
			transform.localPosition = new Vector3(0.0f, 500.0f, 10.0f);
			GameSetting.instance.DestoryAd();
		}
	}
	
	private void Quit()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		SetScript(false);
		m_objBar.SendMessage("SetScript", true);

		Destroy(m_objMedal);
	}

	void Update()
    {

	    if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}

		// The quit button closes the popup; the gamecenter button opens achievements and leaves
		// the popup open.
		if(0 < iPhoneToMouse.touchCount)
	    {
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
            if (touch.phase == TouchPhase.Ended) 
	        {
		        Ray ray 	= Camera.main.ScreenPointToRay(touch.position);
			    RaycastHit hit;
				if (Physics.Raycast (ray, out hit)) 
				{				
				    if("UI_popup_Objective_quit" == hit.collider.gameObject.name){
						Quit();
						return;
					} else if ("UI_popup_gamecenter" == hit.collider.gameObject.name){
						audio.clip = m_sndSelect;
						audio.Play();
									
						LeaderBoardManager.instance.ShowAchievements();
						return;
					}
				}
			}
		}
	}
	
}
