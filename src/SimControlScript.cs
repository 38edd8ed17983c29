/*
 * Drives the weapon test-fire screen. SetGun picks the gun child, wires it to the fire object and
 * to this manager, and restores the saved fire mode. Update turns a held mouse button over empty
 * space into StartFire, AutoFire or EndFire messages. A release over a named button triggers back,
 * reload, fire-mode cycling or options. Reload pauses input until CompleteReload, and returning
 * from an application pause resets the gun and opens the options view.
 */
using UnityEngine;

public class SimControlScript : MonoBehaviour
{
	private		GameObject 		m_objSelectGun;
	private 	SimGunScript	m_sSimGun;
	public		GameObject		m_objFire;
	
	private		FireRateMode	m_eFireMode;
	
	public		GameObject		m_objControlWeaponPopUp;
	public 		GameObject		m_objControlOption;
	
	private 	bool			m_bPause;
	private		bool 			m_bOnApplicationPause;
	
	private		bool			m_bPress;
	public		AudioClip[]		m_arrDecreaseShell;
	
	void Awake()
	{
		SetScript(false);
	}
	
	void OnEnable(){
		
	}
	
	void OnDisable(){
	}

	void SetGun(GameObject objGun)
	{
		m_objSelectGun 			= objGun.transform.FindChild("Gun").gameObject;
		m_objSelectGun.SendMessage("SetFire", m_objFire.gameObject);
		m_objSelectGun.SendMessage("SetScript", true);
		m_objSelectGun.SendMessage("SetManager", this.gameObject);
		m_objFire.renderer.enabled 	= false;
		
		m_sSimGun				= (SimGunScript)m_objSelectGun.GetComponent("SimGunScript");
		m_objSelectGun.SendMessage("Init");
		
		//각각의 총마다 다시 되돌아와도 저장된 정보를 유지한다.
		m_eFireMode				= GameManager.instance.m_eSimFireMode;
		
		m_bPause					= false;
		
		m_bPress					= false;
		SetViewFireMode();
	}

    private void DecreaseShellComplete()
    {
		// Picks one shell clip at random; the integer upper bound is exclusive, so every index of
		// a non-empty array can be chosen.
		int iSnd	= Random.RandomRange(0, m_arrDecreaseShell.Length);
        audio.clip	= m_arrDecreaseShell[iSnd];
        audio.Play();
    }
	
	/// <summary>
	/// Ends the pause set by the reload button and has the gun reapply its options.
	/// </summary>
	private void CompleteReload(){
		m_bPause	= false;
		m_objSelectGun.SendMessage("SetOption");
	}
	
	private void SetScript(bool bOn)
	{
		SimControlScript i = GetComponent("SimControlScript") as SimControlScript;
		i.enabled = bOn;
		m_objFire.renderer.enabled = false;
		
		if(bOn){
			
			Vector3 pos = transform.position;
			
			// On Android the fire object is placed 54 units left of this object's position.
			if(RuntimePlatform.Android == Application.platform){
				pos.x -= 54.0f;
			}
			
			m_objFire.transform.position = pos;
			
			
			GameSetting.instance.Ad(0.0f, true);
		}else{
			GameSetting.instance.DestoryAd();
		}
		
	}
	
	void SetViewFireMode(){
		
		//save 된 파일 체크해서 화면 표시
		GameObject objOne	= GameObject.Find("UI_sim_shot1").gameObject;
		GameObject objThree	= GameObject.Find("UI_sim_shot3").gameObject;
		GameObject objC		= GameObject.Find("UI_sim_shotc").gameObject;
		
		objOne.renderer.enabled 	= false;
		objThree.renderer.enabled 	= false;
		objC.renderer.enabled 	= false;
		
		switch(m_eFireMode){
		case FireRateMode.ONE_SHOT:
			objOne.renderer.enabled 	= true;
			break;
		case FireRateMode.THREE_SHOT:
			objThree.renderer.enabled 	= true;
			break;
		case FireRateMode.AUTO_SHOT:
			objC.renderer.enabled 	= true;
			break;
		}
		// Writing the mode back keeps the choice in GameManager for the next SetGun.
		GameManager.instance.m_eSimFireMode	= m_eFireMode;
	}
	
	
	void OnStart(){
		
		SetScript(true);
		m_objSelectGun.SendMessage("SetOption");
	}
	
	void Quit(){
		
		m_objSelectGun.SendMessage("CompleteFire");
		
		SetScript(false);
		m_objControlWeaponPopUp.SendMessage("CloseSim");
	}
		
	void Update(){
		
		if(true == m_bPause){
			return;
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			Quit();
			return;
		}
	
		//사격
	    if(Input.GetMouseButton(0)){ 
	        RaycastHit info;
	        Vector3 vMousePos = Input.mousePosition;
	        Ray ray = Camera.mainCamera.ScreenPointToRay(vMousePos);
	        
	        // A hit means the press is over a UI collider, so firing stops; only presses over
	        // empty space fire.
	        if(Physics.Raycast(ray, out info) == false){
				// The first frame of a press starts firing in the current mode; later frames call
				// AutoFire directly, except in single-shot mode.
				if(false == m_bPress){
					m_objSelectGun.SendMessage("StartFire", m_eFireMode);
				}else{
					if(FireRateMode.ONE_SHOT != m_eFireMode){
						m_sSimGun.AutoFire();
					}
				}


				m_bPress = true;
			}else{
				m_objSelectGun.SendMessage("EndFire");
				m_bPress = false;
			}

        }else{
			m_objSelectGun.SendMessage("EndFire");
			m_bPress = false;
		}
	        
	     //컨트롤.
		if(Input.GetMouseButtonUp(0)){
	        RaycastHit info;
	        Vector3 vMousePos = Input.mousePosition;
	        Ray ray = Camera.mainCamera.ScreenPointToRay(vMousePos);
	        if(Physics.Raycast(ray, out info)){
				if("UI_sim_back" == info.collider.gameObject.name){
					Quit();
				}else if("UI_sim_reload" == info.collider.gameObject.name){
					
					m_objSelectGun.SendMessage("Reload");
					// Blocks all input in Update until CompleteReload clears the flag.
					m_bPause	= true;
				}else if("UI_sim_shot1" == info.collider.gameObject.name){
							
					

					// Each tap advances ONE_SHOT to THREE_SHOT, then to AUTO_SHOT, then back to
					// ONE_SHOT.
					switch(m_eFireMode){
					case FireRateMode.ONE_SHOT:
						m_eFireMode = FireRateMode.THREE_SHOT;
						break;
					case FireRateMode.THREE_SHOT:
						m_eFireMode = FireRateMode.AUTO_SHOT;
						break;
					case FireRateMode.AUTO_SHOT:
						m_eFireMode = FireRateMode.ONE_SHOT;
						break;						
					}
					SetViewFireMode();
				}else if("UI_sim_option" == info.collider.gameObject.name){
					StartOption();

				}
	        }
		}
	}
	
	void StartOption(){
		GameManager.instance.m_bSelectOption	= GameManager.EOption.Option_Simulation;
		
		SetScript(false);
		m_objControlOption.SendMessage("CreateView", this.gameObject);
	}
	
	/// <summary>
	/// A pause only sets a flag. On resume, if the screen is active, firing is stopped, the gun is
	/// reset, the stored mode is restored and the options view is opened, which also disables this
	/// script.
	/// </summary>
	void OnApplicationPause(bool pause){
		if(true == pause){
			m_bOnApplicationPause	= true;
		}else {
			if(true == m_bOnApplicationPause){
				
				SimControlScript i = GetComponent("SimControlScript") as SimControlScript;
				if(true == i.enabled){
				
					m_objSelectGun.SendMessage("CompleteFire");
					
					m_objSelectGun.SendMessage("Init");
					
					//각각의 총마다 다시 되돌아와도 저장된 정보를 유지한다.
					m_eFireMode				= GameManager.instance.m_eSimFireMode;
					
					m_bPause					= false;
					SetViewFireMode();
					StartOption();
				}
			
				
				
			}
			m_bOnApplicationPause	= false;
		}
	}
}
