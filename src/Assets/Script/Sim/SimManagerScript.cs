/*
 * Runs the gun simulation scene. Start loads the chosen gun prefab, instantiates it and wires its
 * Gun child to this object with messages. Update then turns each click into a UI action when it
 * hits a named collider, or into a fire command when it hits nothing. m_bPause and disabling this
 * component both block input while a reload or dialog is open.
 */
using UnityEngine;
using System.Collections;

public class SimManagerScript : MonoBehaviour
{
	private GameObject	selectGun;
	private GameObject	objFire;

	public GameObject objSimMenu;				// 개조 옵션 btn
	public GameObject objSimOption;				// 옵션 btn

	/// <summary>
	/// Set by the reload and dialog clicks and cleared only in CompleteReload, which the gun sends
	/// back when its reload completes and SetScript(true) calls when a dialog closes.
	/// </summary>
	private bool m_bPause;						// 대화상자 실행중 pause

	private FireRateMode		m_eFireMode;	// 연사방식(3점사)
	
	public AudioClip m_sndSelect;

	/////////////////////////////////////////////////////////////////////////////
	// test : GameObject
	// Simulation 
	/////////////////////////////////////////////////////////////////////////////
	public bool m_bTest;
	public string m_strTestGun;

	private void FadeIn()
	{
		CameraFade m_sFade = GetComponent<CameraFade>();
		m_sFade.SetScreenOverlayColor(GameSetting.instance.FADE_START);
		m_sFade.StartFade(GameSetting.instance.FADE_END, 1.5F);
	}

	/// <summary>
	/// Starts a 0.3 second fade towards FADE_START while the scene loads asynchronously; the
	/// coroutine resumes once loading ends.
	/// </summary>
	protected IEnumerator NextLevel( string strScene )
	{
		CameraFade m_sFade = GetComponent<CameraFade>();
		m_sFade.StartFade(GameSetting.instance.FADE_START, 0.3F);

		AsyncOperation async = Application.LoadLevelAsync( strScene );
		yield return async;
	}

	private void Start()
	{
		FadeIn();
		
		m_bPause = false;

		// 테스트----------------------------------------
		if ( true == m_bTest )
		{
			GameManager.instance.strGun = m_strTestGun;
		}
		
		// 총 로드
		GameObject	objGun = (GameObject)Resources.Load( "Sim_Guns/" + GameManager.instance.strGun);
		// With no prefab under Sim_Guns for the stored name, falls back to ak47 and writes that
		// name back, so later lookups such as the gun's fire-shell path use it too.
		if ( null == objGun )
		{
			GameManager.instance.strGun = "ak47";
			objGun = (GameObject)Resources.Load( "Sim_Guns/" + GameManager.instance.strGun);
			objGun.SendMessage( "SetName", GameManager.instance.strGun );
		}
		else
		{
			objGun.SendMessage( "SetName", GameManager.instance.strGun );
		}

		// 총 호출
		GameObject obj = (GameObject)Instantiate(objGun);
		// The prefab needs children named Gun and Fire: Gun gets the gun-script messages, and Fire
		// is handed to it as the muzzle flash.
		selectGun = obj.transform.FindChild("Gun").gameObject;
		objFire = obj.transform.FindChild("Fire").gameObject;
		objFire.renderer.enabled = false;
		// The manager and flash references and the name (colour, decals) are delivered before the
		// script is enabled and Init runs, and firing uses both references.
		selectGun.SendMessage("SetManager", gameObject);
		selectGun.SendMessage("SetFire", objFire.gameObject);
		obj.BroadcastMessage("SetName", GameManager.instance.strGun);
		selectGun.SendMessage("SetScript", true);
		selectGun.SendMessage("Init");

		// 연사방식
		m_eFireMode = GameManager.instance.m_eSimFireMode;
		
		// Keeps the menu's Update from reacting to clicks until OpenColor or OpenStat enables it.
		objSimMenu.SendMessage( "SetScript", false );
		
		SetViewFireMode();
	}

	// 연사 방식 선택
	private void SetViewFireMode()
	{
		// Shows only the icon for the current mode, then stores the mode in GameManager so the
		// next Start reads it back.
		GameObject objFire1 = GameObject.Find("UI_sim_shot1").gameObject;
		GameObject objFire3 = GameObject.Find("UI_sim_shot3").gameObject;
		GameObject objFireC = GameObject.Find("UI_sim_shotc").gameObject;

		objFire1.renderer.enabled = false;
		objFire3.renderer.enabled = false;
		objFireC.renderer.enabled = false;
		switch ( m_eFireMode )
		{
		case FireRateMode.ONE_SHOT:
			objFire1.renderer.enabled = true;
			break;
			
		case FireRateMode.THREE_SHOT:
			objFire3.renderer.enabled = true;
			break;
			
		case FireRateMode.AUTO_SHOT:
			objFireC.renderer.enabled = true;
			break;
		}
		
		GameManager.instance.m_eSimFireMode = m_eFireMode;
	}

	/////////////////////////////////////////////////
	// script - gunscript
	/////////////////////////////////////////////////
	// 재장전 완료
	private void CompleteReload()
	{
		// Also runs when a dialog closes, so resending SetOption makes the gun recompute recoil,
		// shake and vibration from option data that may have changed.
		m_bPause = false;

		// 옵션 다시 적용
		selectGun.SendMessage("SetOption");
	}

	// 초기 설정중 scrpt 끄기
	private void SetScript(bool bOn)
	{
		SimManagerScript script = transform.GetComponent("SimManagerScript") as SimManagerScript;
		script.enabled = bOn;

		if ( true == bOn )
		{
			CompleteReload();
		}
	}

	private void OnStart()
	{
		SetScript(true);
	}

	private void DecreaseShellComplete()
	{
	}

	// 개조 버튼 클릭후 총 색상 적용
	private void SetGunColor( Color color )
	{
		// Forwarded from the menu's colour buttons; the gun changes and saves the tint only if it
		// differs from the current one.
		selectGun.SendMessage("SetGunColor", color);
	}

	private void Update()
	{
		if ( m_bPause )
			return;
		
		if ( Input.GetMouseButtonDown(0) )
		{
			RaycastHit hit;
			Vector3 mPointer = Input.mousePosition;
			Ray ray = Camera.mainCamera.ScreenPointToRay( mPointer );
			
			if ( Physics.Raycast( ray, out hit ) )
			{
				audio.PlayOneShot(m_sndSelect);
				
				if ( "UI_sim_mission" == hit.collider.gameObject.name )
				{
					StartCoroutine( NextLevel("Mission") );
				}
				if ( "UI_sim_back" == hit.collider.gameObject.name )
				{
					StartCoroutine( NextLevel("Select") );
				}
				// Input stays paused until the gun sends CompleteReload when its reload is done.
				if ( "UI_sim_reload" == hit.collider.gameObject.name )
				{
					selectGun.SendMessage("Reload");
					
					m_bPause = true;
				}
				// ctrl 개조버튼 클릭
				if ( "UI_sim_colorc" == hit.collider.gameObject.name )
				{
					SetScript(false);
					m_bPause = true;
					objSimMenu.SendMessage( "OpenColor" );
					
				}
				// ctrl 통계버튼 클릭
				if ( "UI_sim_statc" == hit.collider.gameObject.name )
				{
					SetScript(false);
					m_bPause = true;
					objSimMenu.SendMessage( "OpenStat" );
					
				}
				// option버튼 클릭
				if ( "UI_sim_option" == hit.collider.gameObject.name )
				{
					SetScript(false);
					m_bPause = true;
					objSimOption.SendMessage( "CreateView", gameObject );
				}
				// 연사방식 버튼
				if ( "UI_sim_shot1" == hit.collider.gameObject.name )
				{
					// Each click advances ONE_SHOT to THREE_SHOT, THREE_SHOT to AUTO_SHOT, and
					// AUTO_SHOT back to ONE_SHOT.
					switch ( m_eFireMode )
					{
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
				}
			}
			else
			{
				selectGun.SendMessage("StartFire", m_eFireMode);
			}
		}
		else if ( Input.GetMouseButtonUp(0) )
		{
			// Release sends EndFire even after a press that hit a button; EndFire only clears the
			// gun's fire flag.
			selectGun.SendMessage("EndFire");
		}
	}
}
