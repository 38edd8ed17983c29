/*
 * Shows the player's level, kills, points, set label, level icon and experience bar, filled from
 * GameManager in Awake. Start lights earned medals, and Update turns taps on the stat, set and
 * store bars into panel switches or a scene load. SetScript toggles this component and forwards
 * the same flag to m_objManager, so both pause or resume input together.
 */
using UnityEngine;

public class SelectMenuScript : MonoBehaviour {
	const float cWidth = 42.0f;
	TextMesh m_txtMp;
	ExText m_txtSet;
	Vector3 vMedalPos = new Vector3(36, -90.0f, 1);
	
	public GameObject m_objManager;
	public GameObject m_objMyInfo;
	public GameObject m_objObjective;
	public GameObject m_objMedal;
	
	public AudioClip m_sndSelect;

	void Awake () 
	{
		int iExp = GameManager.instance.UserExp;
		Level leve = GameManager.instance.GetLevel(iExp);
		
		m_txtMp = transform.FindChild("Text_NumMp").GetComponent<TextMesh>();
		ExText lv = transform.FindChild("Text_Lv").GetComponent<ExText>();
		ExText lv2 = transform.FindChild("Text_Lv2").GetComponent<ExText>();
		TextMesh kill = transform.FindChild("Text_NumKill").GetComponent<TextMesh>();
		m_txtSet = transform.FindChild("Text_Set").GetComponent<ExText>();
		
		// On the mission scene, set 0 becomes 1 before the label is built.
		if ("mission" == Application.loadedLevelName && GameManager.instance.m_iObjective == 0)
			GameManager.instance.m_iObjective = 1;

		m_txtSet.SetText( Language.Get("common_set") + " "+ GameManager.instance.m_iObjective.ToString() );
		
		lv.strAddress = leve.strLevel;
		lv2.strAddress = leve.strLevel;
		lv.SetLanguageText();
		lv2.SetLanguageText();
		
		kill.text = GameManager.instance.TotalKill.ToString();
		
		GameObject levelIcon = transform.FindChild("UI_icon").gameObject;
		// The icon path comes from the level id: id 3 loads "Textures/Level/Level_3" from
		// Resources.
		string strTexturePath ="Textures/Level/Level_" + leve.iId;
		Texture2D texLevel = (Texture2D)Resources.Load(strTexturePath);
		levelIcon.renderer.material.mainTexture = texLevel;
		
		GameObject exp_bar = transform.FindChild("UI_bar_exp").gameObject;
		Vector3 vSclae = exp_bar.transform.localScale;
		float fOrgSclae = exp_bar.transform.localScale.x;
		// Scales the bar's original width by LevelRate: scale 2.0 at rate 0.25 becomes 0.5.
		vSclae.x = fOrgSclae * GameManager.instance.LevelRate(GameManager.instance.UserExp);
		exp_bar.transform.localScale = vSclae;
	
		SetIndicate ();
		Change();
	}
		
	void Start()
	{
		SetMedal();
	}

	void SetMedal()
	{
		// Five groups by four levels; child names are 1-based, so group 0 level 2 maps to
		// "Medal1_3", and missing children are skipped.
		for(int iGroup = 0; iGroup < 5 ; ++iGroup)
		{
			for(int iWeaponLevel = 0; iWeaponLevel < 4 ; ++iWeaponLevel)
			{
				int iGroupNo = iGroup + 1;
				int iLevelNo = iWeaponLevel + 1;
				
				bool bHas = GameManager.instance.HasMedal(iGroup,iWeaponLevel);
				string strName = "Medal" + iGroupNo.ToString() + "_" + iLevelNo.ToString(); 
				Transform m_objMedal2 = m_objMedal.transform.FindChild( strName );
				if( m_objMedal2)
					m_objMedal2.gameObject.renderer.enabled = bHas;
			}
		}
	}

	void Change () 
	{
		string str = GameManager.instance.Gp.ToString();
		m_txtMp.text = str;
	}
	
	void SetScript(bool bOn)
	{
		SelectMenuScript m_sScript = GetComponent("SelectMenuScript") as SelectMenuScript;
		
		m_sScript.enabled = bOn;
		
		m_objManager.SendMessage("SetScript",bOn);
		
		// Re-enabling refreshes the hint markers, since flags may have been set meanwhile.
		if(bOn)
			SetIndicate();
	}
	
	void SetSetNum(int iSet)
	{
		// The global set index and the label change together.
		GameManager.instance.m_iObjective = iSet;
		m_txtSet.SetText( Language.Get("common_set") + " "+ iSet.ToString() );
	}
	
	void SetIndicate()
	{
		// Each hint marker is hidden once its flag stops allowing it; nothing here shows it again.
		if( !GameSetting.instance.CanIndicate("INDICATE_STAT") )
		{
			GameManager.instance.SetView(gameObject.transform.FindChild("Touch1").gameObject, false);
		}
		if( !GameSetting.instance.CanIndicate("INDICATE_OBJECTIVE") )
		{
			GameManager.instance.SetView(gameObject.transform.FindChild("Touch2").gameObject, false) ;
		}
		if( !GameSetting.instance.CanIndicate("INDICATE_STORE") )
		{
			GameManager.instance.SetView(gameObject.transform.FindChild("Touch3").gameObject, false);
		}
	}
	
	void PressedStat()
	{
		SetScript(false);
		m_objMyInfo.SendMessage("SetScript",true);
	}
		
	void Update()
	{
		
		if(0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
			
			// Only release phases count, with no drag test, and each hit object's name matches at
			// most one branch.
			if(touch.phase == TouchPhase.Ended)
			{
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay((Vector3)touch.position);
				
				if(Physics.Raycast (ray, out hit))
				{
					if( "UI_bar_stat" == hit.collider.gameObject.name )
					{
						audio.clip = m_sndSelect;
						audio.Play();

						PressedStat();
						GameSetting.instance.SetIndicate("INDICATE_STAT",true);
					}
					
					if( "UI_bar_set" == hit.collider.gameObject.name)
					{						
						audio.clip = m_sndSelect;
						audio.Play();

						SetScript(false);
						m_objObjective.SendMessage("SetScript", true);
						m_objObjective.SendMessage("SetTitle");
						GameSetting.instance.SetIndicate("INDICATE_OBJECTIVE",true);
					}
					
					if( "UI_bar_store" == hit.collider.gameObject.name)
					{
						audio.clip = m_sndSelect;
						audio.Play();

						// Sent to the main camera's object, so its StarNextLevel handler performs
						// the fade and load.
						Camera.main.SendMessage("StarNextLevel","Store");
						
						GameSetting.instance.SetIndicate("INDICATE_STORE",true);
					}
				}
			}
		}
	}
}
