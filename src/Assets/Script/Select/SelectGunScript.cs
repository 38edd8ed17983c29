/*
 * Animates one gun slot on the selection screen and keeps its info bar up to date. SelectGun,
 * UnSelectGun, SelectGunDecal and UnSelectGunDecal only set position and scale targets and raise
 * m_bScroll. Update then eases the gun, its back plate and its lock toward those targets each
 * frame, and when all four match it re-enables the control object passed to SelectGun or
 * UnSelectGun. SetGunInfoBar, Purchase and Change read GameManager data for the gun named after
 * this object to set the lock, price or level text, difficulty icon and clear badges.
 */
using UnityEngine;

public class SelectGunScript : MonoBehaviour {
	/// <summary>
	/// Distance in local z by which the gun and back plate are pulled toward the camera when
	/// selected and pushed back when unselected.
	/// </summary>
	const float		BACK_SCROLL_Z = 45f;
 	public float m_fGunScale = 2f;
	public float m_fBackScale = 2f;
	public float m_fGunDecalScale = 2f;
	public float m_fBackDecalScale = 2f;
	public float m_fGunSelectTime = 0.3f; 
	public float m_fGunDecalScaleTime = 0.3f;
	public float m_fLockScale = 1f;
	
	GameObject		m_objBar;
	GameObject		m_objLock;
	GameObject		m_objBack;
	GameObject		m_objLight;
	/// <summary>
	/// Object to re-enable when the current animation ends; SelectGunDecal and UnSelectGunDecal
	/// keep the one set by the last SelectGun or UnSelectGun.
	/// </summary>
	GameObject		m_objControl;
	GameObject		m_objGun;
	public Vector3	m_vDecalMoveGun;
	Vector3			m_vPosGun;
	Vector3			m_vPosBack;
	/// <summary>
	/// Resting world position recorded in Start, the target UnSelectGun returns to.
	/// </summary>
	Vector3 		m_vGun;
	Vector3			m_vLocalScale;
	Vector3			m_vLocalBackScale;
	Vector3			m_vLocalLockScale;	
	float			m_fGunSelectMoveTime;
	Vector3			m_vGunMoveTarget;
	Vector3			m_vGunScaleTarget;
	Vector3			m_vBackScaleTarget;
	Vector3			m_vLockScaleTarget;
	public AudioClip m_sndSelect;
	bool			m_bSim;
	bool			m_bScroll;
	float			m_fScrollTime;	
	bool			m_bDecalBack;
	/// <summary>
	/// Looks up the sibling "back" and "&lt;name&gt;_GunInfoBar" objects and the "lock", "Gun" and
	/// "light" children; a missing one makes FindChild return null and this method throw.
	/// </summary>
	void			Start() {
		Transform parent = transform.parent;
		m_objBack = parent.FindChild("back").gameObject;
		m_objBar = parent.transform.FindChild(name + "_GunInfoBar").gameObject;
		m_objLock = transform.FindChild("lock").gameObject; 
		m_objGun = transform.FindChild("Gun").gameObject;
		m_objLight = transform.FindChild("light").gameObject;
		m_objGun.SendMessage("SetName", name);       
		m_vGun = transform.position;
	    GameObject ObjPerfAllClear = m_objBar.transform.FindChild("PerfectS").gameObject;
	    GameManager.instance.SetView(ObjPerfAllClear, false);
		GameObject ObjAllClear = m_objBar.transform.FindChild("AllClear").gameObject;
		GameManager.instance.SetView(ObjAllClear, false);
		SetGunInfoBar();
		Init();
	}
 	/// <summary>
 	/// Starting scales are recorded here and used as the base for every later scale target.
 	/// </summary>
 	void Init() {
		 m_vGunMoveTarget = transform.position;
		 m_vLocalScale = transform.localScale;
		 m_vLocalBackScale = m_objBack.transform.localScale;
		 m_vLocalLockScale = m_objLock.transform.localScale;
		 m_bSim = false;
		 m_bScroll = false;
		 m_bDecalBack = false;
	}
	void SetScript(bool bOn)
	{
		SelectGunScript script = GetComponent("SelectGunScript") as SelectGunScript;
		script.enabled = bOn;
		m_bDecalBack = false;
	}
	/// <summary>
	/// The light is hidden when GameManager.PurchaseSet is below the gun's category. Of the icons
	/// Difficulty1 to Difficulty4, only the one at index iDifficulty is shown, e.g. iDifficulty 2
	/// shows Difficulty3. Purchased guns show their level, the rest show their price.
	/// </summary>
	void SetGunInfoBar()
	{
			 GunData a = GameManager.instance.GetGunData(gameObject.name); 
			m_objLight.renderer.enabled = true; 
			if(GameManager.instance.PurchaseSet<a.iCategory){
				m_objLight.renderer.enabled = false; 
			}else{
				m_objLight.renderer.enabled = true; 
			}
		    GameObject ObjPerfAllClear = m_objBar.transform.FindChild("PerfectS").gameObject;
		    GameManager.instance.SetView(ObjPerfAllClear, false);
			GameObject ObjAllClear = m_objBar.transform.FindChild("AllClear").gameObject;
			GameManager.instance.SetView(ObjAllClear, false);
			GameObject ObjDifficulty = m_objBar.transform.FindChild("Difficulty").gameObject;
 			for (int i = 0; i < 4; ++i)
			{
				int add=i+1; 
				string strName = "Difficulty"+add;
				ObjDifficulty.transform.FindChild(strName).renderer.enabled = false;
				if (a.iDifficulty == i)
				    ObjDifficulty.transform.FindChild(strName).renderer.enabled = true;	
			}
			GameObject objText2 = ObjDifficulty.transform.FindChild("Text_Difficulty").gameObject;
			objText2.GetComponent<ExText>().strAddress = GameSetting.instance.DIFFICULTY_STRING[a.iDifficulty];
			objText2.GetComponent<ExText>()._defaultColor = GameSetting.instance.DIFFICULTY_COLOR[a.iDifficulty];
			objText2.GetComponent<ExText>().SetLanguageText();	
			
			if (a.Purchase) {
				Purchase();	
			} else {
						 int iCollectCount = GameManager.instance.GetGunPurchaseCount(a.iCategory - 1);
						 TextMesh numGp = m_objBar.transform.FindChild("Text_NumGp").GetComponent<TextMesh>();
		   				 numGp.text = a.iMp.ToString();
			}
			Change();
	}
	/// <summary>
	/// Saves the current gun and back positions so UnSelectGunDecal can return to them, then
	/// targets an offset by m_vDecalMoveGun at decal scale.
	/// </summary>
	void SelectGunDecal()
	{
		  m_vPosGun = transform.position; 
		  m_vPosBack = m_objBack.transform.position;
		  m_fGunSelectMoveTime = m_fGunDecalScaleTime;
	      m_vGunMoveTarget = m_vPosGun + m_vDecalMoveGun;
		  m_vGunScaleTarget = m_vLocalScale * m_fGunDecalScale;
		  m_vBackScaleTarget = m_vLocalBackScale * m_fBackDecalScale;
		  m_bScroll = true;
		  m_fScrollTime = 0f;
	}
	void UnSelectGunDecal() {
          m_fGunSelectMoveTime = m_fGunDecalScaleTime;
	      m_vGunMoveTarget = m_vPosGun;
		  m_vGunScaleTarget = m_vLocalScale * m_fGunScale;
		  m_vBackScaleTarget = m_vLocalBackScale * m_fBackScale;
		  m_bScroll = true;
		  m_fScrollTime = 0f; 	
		  m_bDecalBack = true;
	} 
	/// <summary>
	/// The back plate is moved first so the gun's target z can be taken from it: the main camera's
	/// position with z set 5 in front of the moved back plate's local z. The control object is
	/// disabled until the animation completes.
	/// </summary>
	void SelectGun(GameObject objControl) {
		  Camera.main.audio.clip = m_sndSelect;
		  Camera.main.audio.Play();
		  Vector3 v = transform.localPosition;
		  v.z += -BACK_SCROLL_Z;
		  transform.localPosition = v;
		  v = m_objBack.transform.localPosition;
		  v.z += -BACK_SCROLL_Z;
		  m_objBack.transform.localPosition = v;
          Vector3 vCamera = Camera.main.transform.position;
		  vCamera.z = v.z - 5f;
		  m_fGunSelectMoveTime = m_fGunSelectTime;
	      m_vGunMoveTarget = vCamera;
		  m_vGunScaleTarget = m_vLocalScale * m_fGunScale;
		  m_vBackScaleTarget = m_vLocalBackScale * m_fBackScale;
		  m_vLockScaleTarget = m_vLocalLockScale * m_fLockScale;
		  m_objControl = objControl;
		  m_objControl.SendMessage("SetScript", false);
		  GameManager.instance.SetView(transform.FindChild("light").gameObject, false);
		  GameManager.instance.SetView(m_objBar, false);
		  m_bScroll = true;
		  m_fScrollTime = 0f;
	}
	/// <summary>
	/// Undoes SelectGun's z shift and targets the stored resting position and original scales, then
	/// redraws the info bar because the gun may have been bought meanwhile.
	/// </summary>
	void UnSelectGun(GameObject objControl) {
		  Vector3 v = transform.localPosition;
		  v.z += BACK_SCROLL_Z;
		  transform.localPosition = v;
		  v = m_objBack.transform.localPosition;
		  v.z += BACK_SCROLL_Z;
		  m_objBack.transform.localPosition = v;
          m_fGunSelectMoveTime = m_fGunSelectTime;
	      m_vGunMoveTarget = m_vGun;
		  m_vGunScaleTarget = m_vLocalScale;
		  m_vBackScaleTarget = m_vLocalBackScale;
		  m_vLockScaleTarget = m_vLocalLockScale;
		  GameManager.instance.SetView(transform.FindChild("light").gameObject, true);
		  GameManager.instance.SetView(m_objBar, true);
		  SetGunInfoBar();
		  m_objControl = objControl;
		  m_objControl.SendMessage("SetScript", false);
		  m_bScroll = true;
		  m_fScrollTime = 0f;
	}
	/// <summary>
	/// Vector3 comparisons in Unity are approximate, so this turns true once each value is within a
	/// tiny distance of its target.
	/// </summary>
	bool CompleteScroll() {
		 if (m_vGunMoveTarget != transform.position) return false;
		 if (transform.localScale != m_vGunScaleTarget) return false;
		 if (m_objBack.transform.localScale != m_vBackScaleTarget) return false;
		 if (m_objLock.transform.localScale != m_vLockScaleTarget) return false;
		 return true;
	}
	/// <summary>
	/// Each frame covers the fraction m_fGunSelectMoveTime of the remaining gap whatever the frame
	/// time, e.g. 0.3 moves 10 units to 7, then 4.9. When a step no longer changes the value, it
	/// snaps to the target so CompleteScroll can turn true.
	/// </summary>
	void UpdateScroll() {
		 if (transform.position != m_vGunMoveTarget) {
		     Vector3 vPrev = transform.position;
		     transform.position = Vector3.Lerp (transform.position, m_vGunMoveTarget, m_fGunSelectMoveTime);
	     	 if (transform.position == vPrev) 
	 			transform.position = m_vGunMoveTarget;	
		 }
	     if (transform.localScale != m_vGunScaleTarget) {
		     Vector3 vPrev = transform.localScale;
		     transform.localScale = Vector3.Lerp (transform.localScale, m_vGunScaleTarget, m_fGunSelectMoveTime);
    	     if (transform.localScale == vPrev) 
	  	         transform.localScale = m_vGunScaleTarget;
	     }
 		 if (m_objBack.transform.localScale != m_vBackScaleTarget) {
		     Vector3 vPrev = m_objBack.transform.localScale;
		     m_objBack.transform.localScale = Vector3.Lerp (m_objBack.transform.localScale, m_vBackScaleTarget, m_fGunSelectMoveTime);
    	     if (m_objBack.transform.localScale == vPrev) 
	  	         m_objBack.transform.localScale = m_vBackScaleTarget;
	     }
  		 if (m_objLock.transform.localScale != m_vLockScaleTarget) {
		     Vector3 vPrev = m_objLock.transform.localScale;
		     m_objLock.transform.localScale = Vector3.Lerp (m_objLock.transform.localScale, m_vLockScaleTarget, m_fGunSelectMoveTime);
    	     if (m_objLock.transform.localScale == vPrev) 
	  	         m_objLock.transform.localScale = m_vLockScaleTarget;
	     }

	} 
	/// <summary>
	/// Replaces the price with a "Lv. x/max" label and sets the clear badges from stages 1 to 30.
	/// "PerfectS" shows when every grade is 4, and "AllClear" when every stage has a grade other
	/// than -1 but not all are 4. A -1 hides both.
	/// </summary>
	void Purchase() {
		 GunData a = GameManager.instance.GetGunData(gameObject.name); 
		 GameObject objGp = m_objBar.transform.FindChild("UI_bar_gp").gameObject;
		 objGp.renderer.enabled = false;
		 GameObject objText = m_objBar.transform.FindChild("Text_NumGp").gameObject;
				objText.renderer.material.color = new Color(0.13f, 0.937f, 0.93f);
		 TextMesh numGp = objText.GetComponent<TextMesh>();
		 a.LoadKill();
		 numGp.text = "Lv. " + a.Level.ToString() + "/" + a.iMaxLevel.ToString(); 
		 bool bPerf = true;
		 bool bClear = true;
         for (int i = 0; i < 30; ++i)
  		 {
			 int iGageGrade = GameManager.instance.GetStgageGrade(gameObject.name, i+1);
			 if (4 != iGageGrade) {
				 bClear = false;
			 }
			 if (iGageGrade == -1)
			 {
				 bClear = false;
				 bPerf = false;
			     break;
  		     }
		 }
 	 	 if (bClear)
			 bPerf = false;
		 GameObject ObjPerfAllClear = m_objBar.transform.FindChild("PerfectS").gameObject;
		 GameManager.instance.SetView(ObjPerfAllClear, bClear);
		 GameObject ObjAllClear = m_objBar.transform.FindChild("AllClear").gameObject;
		 GameManager.instance.SetView(ObjAllClear, bPerf);
	}
	/// <summary>
	/// The lock is drawn only while the gun is not collected; a collected gun also gets its bar
	/// switched to the purchased layout.
	/// </summary>
	void Change() {
		 GunData a = GameManager.instance.GetGunData(gameObject.name);	
		 if (!GameManager.instance.CollectGun(a)) {
		        m_objLock.renderer.enabled = true;
		 } else {
	  			m_objLock.renderer.enabled = false;
			    Purchase();
		 }
	}
	/// <summary>
	/// Runs the animation only while m_bScroll is set, then hands input back to m_objControl once,
	/// which must have been set by an earlier SelectGun or UnSelectGun.
	/// </summary>
	void Update() {
		 if(m_bScroll) {
			 m_fScrollTime += Time.deltaTime;
			 UpdateScroll();
			 if (CompleteScroll())	{
				 m_bScroll = false;
				 m_objControl.SendMessage("SetScript", true);
			 }
		 }
	}
}
