/*
 * Drives the weapon detail panel that opens when a gun slot is picked on the selection screen, and
 * routes its touches to buy, play, decal, simulation, info and close actions. OnStart hands
 * control to the chosen gun's SelectGunScript, which keeps this component disabled until its zoom
 * animation ends and then re-enables it through SetScript(true), which also refreshes the level
 * bar and GP text. Each sub-mode (decal, simulation, weapon info, pop-up) hides the panel's
 * groups, disables this script so Update stops reading input, and gives control to another object.
 * Its matching close method restores the Buy/Play choice from GameManager.CollectGun and
 * re-enables input.
 */
using UnityEngine;

public class SelectGunInformationScript : MonoBehaviour {
	/// <summary>
	/// Gun slot currently shown; set by OnStart and used by every later mode switch, so OnStart
	/// must run first.
	/// </summary>
	GameObject m_objSelectGun;
	public GameObject m_objBar;
	public PopUpScript m_sPopUpMessage;
	public GameObject m_objControlWeaonInfo;
	public GameObject m_objManager;
	public GameObject m_objControlBarInfo;
	public GameObject m_objControlDecal;
	public GameObject m_objControlSim;
	public GameObject m_objControlDefault;
	public GameObject m_objControlBuy;
	public GameObject m_objControlPlay;
	/// <summary>
	/// The next three fields hold the gun's world position, its parent and the main camera's
	/// position, saved by StartSim so CloseSim can put them back.
	/// </summary>
	Vector3			m_vSelectGun;
	Vector3			m_vMainCamera;
	Transform		m_tParent;
	public AudioClip m_sndSelect;
	bool			m_bTargetOn;
	bool			m_bDecal;
	/// <summary>
	/// Original x scale of the experience gauge, captured on the first ChangeInfoMation call so
	/// later calls scale from it rather than from an already shrunk bar.
	/// </summary>
	float			m_fExpBarScale;
	
	/// <summary>
	/// Hides the decal, simulation and weapon info groups and disables input until OnStart and the
	/// gun's animation enable it.
	/// </summary>
	void Start() {
		GameManager.instance.SetView(m_objControlDecal, false);
		GameManager.instance.SetView(m_objControlSim, false);
		GameManager.instance.SetView(m_objControlWeaonInfo, false);
		SetScript(false);
	}
	void ChangeUserMp()
	{
		TextMesh a = GameObject.Find("Text_NumUserMp").GetComponent<TextMesh>();
		a.text = GameManager.instance.Gp.ToString();
	}
	public void OnStart(GameObject objSelectGun) {
		  // Sends SelectGun with this object so the gun disables this script and re-enables it
		  // once its zoom finishes; the SetScript(false) that follows keeps input off in the
		  // meantime.
		  m_objSelectGun = objSelectGun;
		  m_bDecal = false;
			 m_objSelectGun.SendMessage("SelectGun", gameObject);
			 SetScript(false);
			 // Brings the panel into view; CloseWindow moves it back out to (0, 400, 20).
			 transform.localPosition = new Vector3(0f, 0f, 100f);
			 GunData a = GameManager.instance.GetGunData(""); 
			 a.LoadKill();
			 // Adds one per-level increment to each stat for every level reached, e.g. fDamage 10,
			 // fUpgradeDamage 2, Level 3 gives 16; Speed goes down because each level subtracts
			 // fUpgradeShootingSpeed.
			 int iLevel = a.Level;
	         a.fDamage += a.fUpgradeDamage * iLevel;
			 a.iBullet += a.iUpgradeBullet * iLevel;
			 a.Speed -= iLevel * a.fUpgradeShootingSpeed;
			 a.fDuration += iLevel * a.fUpgradeDuration;
			 a.iTotalBullet += iLevel * a.iUpgradeTotalBullet;
			 ChangeInfoMation();
			 GameManager.instance.SetView(m_objControlDecal, false);
			 GameManager.instance.SetView(m_objControlSim, false); 
		
			 // A collected gun shows the Play group, otherwise the Buy group with its price.
			 bool bCollect = GameManager.instance.CollectGun(a);
			
			 GameManager.instance.SetView(m_objControlBuy, !bCollect);
			 GameManager.instance.SetView(m_objControlPlay, bCollect); 
			
			 TextMesh numDamage = m_objControlDefault.transform.FindChild("Text_NumDamage").GetComponent<TextMesh>();
		 	 numDamage.text = a.fDamage.ToString();
		     TextMesh numMobilityDegree = m_objControlDefault.transform.FindChild("Text_NumRate").GetComponent<TextMesh>();
		     numMobilityDegree.text = a.ShootingSpeed().ToString();
			 TextMesh numReload = m_objControlDefault.transform.FindChild("Text_NumCartridge").GetComponent<TextMesh>();
		   	 numReload.text = a.iBullet.ToString(); 
			 TextMesh numDuration = m_objControlDefault.transform.FindChild("Text_NumDuration").GetComponent<TextMesh>();
		   	 numDuration.text = a.fDuration.ToString();
			 TextMesh numGp = m_objControlBuy.transform.FindChild("Text_NumMp").GetComponent<TextMesh>();
		   	 numGp.text = a.iMp.ToString();
			 ExText textDifficulty = m_objControlPlay.transform.FindChild("Text_Difficulty").GetComponent<ExText>();
			 // iDifficulty indexes both difficulty tables, so it has to fall inside their range.
			 textDifficulty.strAddress = GameSetting.instance.DIFFICULTY_STRING[a.iDifficulty];
			 textDifficulty._defaultColor = GameSetting.instance.DIFFICULTY_COLOR[a.iDifficulty];
			 textDifficulty.SetLanguageText();
			 GameObject objGpBonus = m_objControlDefault.transform.FindChild("GpBonus").gameObject;
			 GameManager.instance.SetView(objGpBonus, false);
			 // A grade of -1 for stage 30 means that stage has no recorded grade; only then is the
			 // GP bonus filled in.
			 int iClearGrade = GameManager.instance.GetStgageGrade(a.strName, 30);
 			 if (-1 == iClearGrade)		{
			    PageScript.ClearGpBonus(a.iCategory, objGpBonus);
  			 }
			 SetHellMode();											
	}
	/// <summary>
	/// Shows the "UI_popup_hell" button only when all 30 stages (1 to 30) have a grade other than
	/// -1. Any -1 clears both flags and hides it, and the ordinary play button keeps animating.
	/// When every grade is present, bClear (all equal to 4) or bPerf (not all 4) is true, so the
	/// hell button animates and the play button's animation and glow are stopped. It always returns
	/// true.
	/// </summary>
	bool SetHellMode()
	{
			 GunData a = GameManager.instance.GetGunData(GameManager.instance.strGun);
			 bool bPerf = true;
			 bool bClear = true;
     		 for (int i = 0; i < 30; ++i)
  			 {
			 	 int iGageGrade = GameManager.instance.GetStgageGrade(a.strName, i+1);
			 	 if (4 != iGageGrade) {
					 bClear = false;
				 }
			     // The loop stops at the first stage without a grade, because both flags are
			     // already false by then.
			     if (iGageGrade == -1)
				 {
					 bClear = false;
					 bPerf = false;
				     break;
  		         }
			 }
 			if (bClear)
				 bPerf = false;
 			GameObject obj = m_objControlPlay.transform.FindChild("UI_popup_play").gameObject;
			if (!bClear && !bPerf)
			{
				GameManager.instance.SetView(m_objControlPlay.transform.FindChild("UI_popup_hell").gameObject, false);
				obj.animation.Play();
			}
			else
			{
				GameManager.instance.SetView(m_objControlPlay.transform.FindChild("UI_popup_hell").gameObject, true);
				m_objControlPlay.transform.FindChild("UI_popup_hell").animation.Play();
				obj.animation.Stop();
				GameManager.instance.SetView(obj.transform.FindChild("UI_popup_glow").gameObject, false);
			}
			return true;
	}
	/// <summary>
	/// Refreshes the user's GP, the weapon name, the "Lv. x/max" label and the experience gauge.
	/// The gauge's x scale is the cached full width times ExpRate, e.g. full width 2 and ExpRate
	/// 0.25 give 0.5.
	/// </summary>
	void ChangeInfoMation()
	{
			ChangeUserMp();
			 GunData a = GameManager.instance.GetGunData(""); 
			 a.LoadKill();
			
			 TextMesh numGunName = m_objControlBarInfo.transform.FindChild("Text_WeaponName").GetComponent<TextMesh>();
		   	 numGunName.text = a.strName;
			 
			 TextMesh numGunlevel = m_objControlBarInfo.transform.FindChild("Text_NumWeaponLv").GetComponent<TextMesh>();
			 numGunlevel.text = "Lv. " + a.Level.ToString() + "/" + a.iMaxLevel.ToString();
			
			 GameObject expBar = GameObject.Find("WeaponLv_guage").gameObject;
			 Vector3 v = expBar.transform.localScale;
			 if (0 == m_fExpBarScale) m_fExpBarScale = v.x;
			 float fx = m_fExpBarScale;
			 v.x = fx * a.ExpRate;
			 expBar.transform.localScale = v;
	}
	void SetPopUp() {
		 SetScript(true);
	}
	/// <summary>
	/// Turning this component off stops Update and so all touch and Escape handling; turning it on
	/// also redraws the bar info.
	/// </summary>
	void SetScript(bool bOn) {
		 SelectGunInformationScript script = GetComponent("SelectGunInformationScript") as SelectGunInformationScript;
		 script.enabled = bOn;
		 if (bOn) 
			ChangeInfoMation();
	}
	/// <summary>
	/// Order matters: the manager and bar are enabled first, but UnSelectGun runs last and disables
	/// the manager again until the gun's return animation ends and the gun re-enables it.
	/// </summary>
	void CloseWindow() {
		 transform.localPosition = new Vector3(0f, 400f, 20f);
		 SetScript(false);
		 m_objManager.SendMessage("SetScript", true);
		 m_objBar.SendMessage("SetScript", true);
		 m_objManager.SendMessage("SetState", SelectManagerScript.SelectState.SelectMenu);
		 m_objSelectGun.SendMessage("UnSelectGun", m_objManager);		
	}
	/// <summary>
	/// Hides every other group, enlarges the gun for decal editing and passes both the gun and
	/// input control to the decal controller. CloseDecal reverses this when the decal controller
	/// calls it.
	/// </summary>
	void StartDecal()
	{
		m_bDecal = true;
		GameManager.instance.SetView(m_objControlDecal, true);
		GameManager.instance.SetView(m_objControlBarInfo, false);
		GameManager.instance.SetView(m_objControlDefault, false);
		GameManager.instance.SetView(m_objControlBuy, false);
		GameManager.instance.SetView(m_objControlPlay, false);
		GameManager.instance.SetView(m_objControlSim, false);
		m_objSelectGun.SendMessage("SelectGunDecal");
	    m_objControlDecal.SendMessage("SetGun", m_objSelectGun.transform.gameObject);	
		m_objControlDecal.SendMessage("SetScript", true);
		SetScript(false);
	}
	/// <summary>
	/// Rebuilds the panel's normal layout, with Buy or Play chosen again from the gun's current
	/// collected state, then tells the decal controller and the gun to leave decal mode before
	/// taking input back.
	/// </summary>
	void CloseDecal() {
		m_bDecal = false;
		GunData a = GameManager.instance.GetGunData(""); 
		GameManager.instance.SetView(m_objControlDecal, false);
		GameManager.instance.SetView(m_objControlSim, false); 
		bool bCollect = GameManager.instance.CollectGun(a);
		GameManager.instance.SetView(m_objControlBuy, !bCollect);
		GameManager.instance.SetView(m_objControlPlay, bCollect); 
		GameManager.instance.SetView(m_objControlDefault, true);
		GameManager.instance.SetView(m_objControlBarInfo, true);
		m_objControlDecal.SendMessage("CloseDecalControl");
		m_objSelectGun.SendMessage("UnSelectGunDecal");
		SetScript(true);
	}
	/// <summary>
	/// Detaches the gun from its slot and parents it to the main camera, then moves the camera to
	/// the simulation group's x and y while keeping its own z. The gun's collider is turned off and
	/// its own script is disabled so it ignores touches while simulated.
	/// </summary>
	void StartSim() {
	    m_vSelectGun = m_objSelectGun.transform.position;
		m_tParent = m_objSelectGun.transform.parent;
		m_vMainCamera = Camera.main.transform.position;
		m_objSelectGun.collider.enabled = false;
		m_objSelectGun.layer = 2;
		m_objSelectGun.transform.parent = Camera.main.transform;
		m_objSelectGun.SendMessage("SetScript", false);
		Vector3 v = m_objControlSim.transform.position;
		v.z = Camera.main.transform.position.z;
		Camera.main.transform.position = v; 
		GameManager.instance.SetView(m_objControlSim, true); 
		GameManager.instance.SetView(m_objControlBuy, false);
		GameManager.instance.SetView(m_objControlPlay, false);
		GameManager.instance.SetView(m_objControlDefault, false);
		GameManager.instance.SetView(m_objControlDecal, false);
		GameManager.instance.SetView(m_objControlBarInfo, false);
		GameManager.instance.SetView(m_objSelectGun.transform.FindChild("light").gameObject, false);
		m_objControlSim.SendMessage("SetGun", m_objSelectGun.transform.gameObject);	
		m_objControlSim.SendMessage("SetScript", true);
	 	SetScript(false);
	}
	/// <summary>
	/// Restores camera, parent and world position from the values StartSim saved, so it is only
	/// valid after StartSim; the gun's collider, layer 0 and script come back on.
	/// </summary>
	void CloseSim() {
 		Camera.main.transform.position = m_vMainCamera;
		m_objSelectGun.transform.parent = m_tParent;
		m_objSelectGun.transform.position = m_vSelectGun;
		m_objSelectGun.layer = 0;
		m_objSelectGun.collider.enabled = true;
		m_objSelectGun.SendMessage("SetScript", true);
		GunData a = GameManager.instance.GetGunData(""); 
		GameManager.instance.SetView(m_objControlSim, false); 
		bool bCollect = GameManager.instance.CollectGun(a);
		GameManager.instance.SetView(m_objControlBuy, !bCollect);
		GameManager.instance.SetView(m_objControlPlay, bCollect); 
		GameManager.instance.SetView(m_objControlDefault, true);
		GameManager.instance.SetView(m_objControlBarInfo, true);
		GameManager.instance.SetView(m_objSelectGun.transform.FindChild("light").gameObject, true);
		// The GP bonus and hell button are recomputed here the same way as in OnStart, since the
		// sim may have been entered before any grade changes were shown.
		a.LoadKill();
			 GameObject objGpBonus = m_objControlDefault.transform.FindChild("GpBonus").gameObject;
			 GameManager.instance.SetView(objGpBonus, false);
			 int iClearGrade = GameManager.instance.GetStgageGrade(a.strName, 30);
 			 if (-1 == iClearGrade)		{
			    PageScript.ClearGpBonus(a.iCategory, objGpBonus);
  			 }
		SetScript(true);
		SetHellMode();
	}
	/// <summary>
	/// Disables this script and passes control to the weapon info group, which receives this object
	/// so it can hand control back.
	/// </summary>
	void ViewGunInfo() {
		 SetScript(false);
		 GameManager.instance.SetView(m_objControlWeaonInfo, true);
		 m_objControlWeaonInfo.SendMessage("SetControl", gameObject);
		 m_objControlWeaonInfo.SendMessage("SetScript", true);
	}
	/// <summary>
	/// Only category 1 guns whose "INDICATE_GUN_" entry GameSetting allows get the info panel
	/// before play; a true result tells the Play handler not to start the mission.
	/// </summary>
	bool CanInformation() {
		GunData a = GameManager.instance.GetGunData(""); 
		if (a.iCategory == 1) {
			if (GameSetting.instance.CanIndicate("INDICATE_GUN_" + a.strName)) {
				 ViewGunInfo();
				 return true;
			}
		}
		return false;
	}
	void SetMissionScene() {
		 m_objManager.SendMessage("StarNextLevel", "Mission");	
	}
	/// <summary>
	/// Sends PageClose to the five pages named page_gun01 to page_gun05, each of which must exist
	/// or GameObject.Find returns null.
	/// </summary>
	void SetPageBack() {
		 for (int i = 1; i <= 5; i++)
		     GameObject.Find("page_gun0" + i.ToString()).gameObject.SendMessage("PageClose");
	}
	void Quit() {
		 audio.clip = m_sndSelect;
		 audio.Play();
 		 CloseWindow();		
	}
	/// <summary>
	/// Escape closes the panel. Otherwise only the first touch is read, and only on the frame it
	/// ends; a ray from the main camera picks the collider, and its object name selects the action.
	/// </summary>
	void UpdateInput() {
		 if (Input.GetKeyDown(KeyCode.Escape)) {
			 Quit();
			 return;
		 }
		 if (0 < iPhoneToMouse.touchCount) {
    		iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
			if (touch.phase == TouchPhase.Ended) {
				RaycastHit hit;
      			Ray r = Camera.main.ScreenPointToRay(touch.position);		   
       			if (Physics.Raycast(r, out hit))  {
               		if ("UI_popup_Weapon_quit" == hit.collider.gameObject.name) {
							Quit();
							return;
					}
					if ("UI_popup_fire" == hit.collider.gameObject.name) {
							  audio.clip = m_sndSelect;
							  audio.Play();
							  StartSim();	
							  return;		
					}
					if ("UI_popup_play" == hit.collider.gameObject.name) {
							  audio.clip = m_sndSelect;
							  audio.Play();
 							  if (!CanInformation()) {
							  		SetMissionScene();	
								}
							  return;		
					}
					if ("UI_popup_decal" == hit.collider.gameObject.name) {
							  audio.clip = m_sndSelect;
							  audio.Play();
							  StartDecal();	
							  return;		
					}
					if ("UI_popup_Weapon_info" == hit.collider.gameObject.name) {
							  audio.clip = m_sndSelect;
							  audio.Play();
							  ViewGunInfo();
							  return;		
					}
					// Sets both stage values to 31 and asks the manager to load the scene in
					// SCENE_GAME.
					if ("UI_popup_hell" == hit.collider.gameObject.name) {
							GameManager.instance.Stage = 31;
							GameManager.instance.LastStage = 31;
 							m_objManager.SendMessage("StarNextLevel", GameSetting.instance.SCENE_GAME);
					}
					if ("UI_popup_unlock" == hit.collider.gameObject.name) {
							  audio.clip = m_sndSelect;
							  audio.Play();
							  GunData a = GameManager.instance.GetGunData(""); 
							  // A purchase goes through only when the gun is not yet collected,
							  // the user's GP covers iMp and CompleteLevel passes. Otherwise a
							  // pop-up explains which check failed, e.g. Gp 500 and iMp 800 gives
							  // the "popup_text03" message.
							  if (!GameManager.instance.CollectGun(a)) {
									if ((GameManager.instance.Gp >= a.iMp) && GameManager.instance.CompleteLevel(a)) {
				          				ViewGunInfo();
										GameManager.instance.Gp -= a.iMp;
				    					a.Purchase = true;					
					    				GameManager.instance.SetView(m_objControlBuy, !a.Purchase);
										GameManager.instance.SetView(m_objControlPlay, a.Purchase); 
        								m_objSelectGun.SendMessage("Change");	
										ChangeUserMp();
				     					m_objBar.SendMessage("Change");				
										// Purchase counts are stored per category with a
										// zero-based index, so category 1 uses slot 0.
										int iCollectCount = GameManager.instance.GetGunPurchaseCount(a.iCategory - 1);
        							    iCollectCount++;
         								GameManager.instance.SetGunPurchaseCount(a.iCategory - 1, iCollectCount);
										SetPageBack();
										LeaderBoardManager.instance.ReportScore("YOUR_LEADERBOARD_ID",GameManager.instance.GetGunAllPurchaseCount() );
										m_objManager.SendMessage("ObjectiveUnLock");
										SetSaleInfo(a.iCategory);
										SetHellMode();
 									} else if (GameManager.instance.Gp < a.iMp) {
							           		SetScript(false);
											m_sPopUpMessage.SetControl(gameObject);
		                        			m_sPopUpMessage.SetEnable(true);
					                    	m_sPopUpMessage.SetMessage(PopUpScript.eMessagePopUp.NeedMoreGp, Language.Get("popup_text03"));	
									} else if (!GameManager.instance.CompleteLevel(a)) {
							           		SetScript(false);
											m_sPopUpMessage.SetControl(gameObject);
		                        			m_sPopUpMessage.SetEnable(true);
											// Difficulty 2 gets its own unlock message; every
											// other difficulty uses "popup_text06".
											string str = (2 == a.iDifficulty ) ? "popup_text05" : "popup_text06";
					                    	m_sPopUpMessage.SetMessage(PopUpScript.eMessagePopUp.UnLock, Language.Get(str));		
									}
							  }	 
					}
				 }		
			}	 
		 }
 	} 
		/// <summary>
		/// Finds the page named "page_gun0" plus the category number and asks every transform under
		/// it tagged "Ui_Gun", the page itself included, to redraw its info bar.
		/// </summary>
		void SetSaleInfo(int iCategory)
		{
			Transform[] list;
			  list = GameObject.Find("page_gun0" + iCategory.ToString()).GetComponentsInChildren<Transform>();
		      foreach (Transform t in list) {
			       if (t.CompareTag("Ui_Gun")) {
						t.gameObject.SendMessage("SetGunInfoBar");
			       }		
			}			
		}
		void Update() {
			 UpdateInput();
		}
}
