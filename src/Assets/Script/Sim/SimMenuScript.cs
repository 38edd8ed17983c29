/*
 * Drives the slide-out menu of the simulation scene. Awake fills the weapon-info text with the
 * gun's stats after level upgrades. OpenColor and OpenStat play the open animation, show one
 * panel, hide the other and enable this script. Its Update then handles colour purchases until a
 * click on empty space hands control back to the manager.
 */
using UnityEngine;

public class SimMenuScript : MonoBehaviour
{
	public GameObject objSimManager;			// 설터 적용
	public GameObject m_objUiColor;
	public GameObject m_objUiStat;

	private void Awake()
	{
		animation.Play("UI_sim_menu_default");

		// 총 기록
		GameObject	objSimWeapon = transform.FindChild("Sim_WeaponInfo").gameObject;
		// Upgrades scale linearly with level. For example, Speed 0.1, Level 2 and
		// fUpgradeShootingSpeed 0.01 give 0.08. Speed is the gap between shots, so a lower value
		// fires faster.
		GunData		data = GameManager.instance.GetGunData(string.Empty);	// 총 정보 받기
		
		data.LoadKill();
		data.fDamage += data.fUpgradeDamage * data.Level;				// 데미지에 레벨 적용
		data.iBullet += data.iUpgradeBullet * data.Level;				// 총알에 레벨 적용
		data.Speed -= (data.Level * data.fUpgradeShootingSpeed);		// 연사에 레벨 적용
		data.fDuration += data.Level * data.fUpgradeDuration;			// 정확도에 레벨 적용
		data.iTotalBullet += data.Level * data.iUpgradeTotalBullet;		// 탄창에 레벨 적용

		GameObject	objName = objSimWeapon.transform.FindChild("UI_sim_Text_GunName").gameObject;
		TextMesh	strName = objName.GetComponent<TextMesh>();
		strName.text = data.strName;
                
        GameObject	objDamage = objSimWeapon.transform.FindChild("UI_sim_Text_NumDamage").gameObject;
        TextMesh	strDamage = objDamage.GetComponent<TextMesh>();
       	strDamage.text = data.fDamage.ToString();
                
        GameObject	objBullet = objSimWeapon.transform.FindChild("UI_sim_Text_NumAmmo").gameObject;
		TextMesh	strBullet = objBullet.GetComponent<TextMesh>();
      	strBullet.text = data.iBullet.ToString();
                
		GameObject	objSpeed = objSimWeapon.transform.FindChild("UI_sim_Text_NumRateofFire").gameObject;
		TextMesh	strSpeed = objSpeed.GetComponent<TextMesh>();
       	strSpeed.text = data.ShootingSpeed().ToString();

		GameObject	objAccuracy = objSimWeapon.transform.FindChild("UI_sim_Text_NumAccuracy").gameObject;
		TextMesh	strAccuracy = objAccuracy.GetComponent<TextMesh>();
        strAccuracy.text = data.fDuration.ToString();
	}

	// 초기 설정중 scrpt 끄기
	private void SetScript(bool bOn)
	{
		SimMenuScript script = transform.GetComponent("SimMenuScript") as SimMenuScript;
		script.enabled = bOn;
	}	

	private void OpenStat()
	{
		animation.Play("UI_sim_menu_open");
		m_objUiColor.SendMessage("Hide");
		m_objUiStat.SendMessage("Show");
		// Enabling here is what lets Update react; the manager disabled this script in its Start.
		SetScript(true);
	}

	private void OpenDecal()
	{
	}

	private void OpenColor()
	{
		animation.Play("UI_sim_menu_open");
		m_objUiColor.SendMessage("Show");
		m_objUiStat.SendMessage("Hide");
		SetScript(true);
	}

	private void CompleteOpen()
	{
		animation.Play("UI_sim_menu_default2");
	}

	private void CompleteClose()
	{
		animation.Play("UI_sim_menu_default");
	}

	private void Update()
	{
		if ( Input.GetMouseButtonDown(0) )
		{
			RaycastHit hit;
			Vector3 mPointer = Input.mousePosition;
			Ray ray = Camera.mainCamera.ScreenPointToRay( mPointer );
			
			if ( Physics.Raycast( ray, out hit ) )
			{
				// 컬러
				if ( "UI_sim_buy1" == hit.collider.gameObject.name )
				{
					// The manager forwards the colour to the gun, which also stores it per gun
					// name.
					objSimManager.SendMessage( "SetGunColor", Color.red );
				}
				if ( "UI_sim_buy2" == hit.collider.gameObject.name )
				{
					objSimManager.SendMessage( "SetGunColor", Color.blue );
				}
				if ( "UI_sim_buy3" == hit.collider.gameObject.name )
				{
					objSimManager.SendMessage( "SetGunColor", Color.yellow );
				}
			}
			else
			{
				// A click outside any collider closes the menu: this script is disabled and the
				// manager is re-enabled, which unpauses it and reapplies options.
				SetScript(false);
				objSimManager.SendMessage( "SetScript", true );
				animation.Play("UI_sim_menu_close");
			}
		}
	}
}
