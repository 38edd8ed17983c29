/*
 * Runs a sensitivity setup popup only on stage 1, set 1. OnStart pauses time, shows the Control
 * panel and places its scrollbar from the saved GameSensitivity. Update dispatches through
 * UpdateState, which moves from UpdateNone to UpdateControl and then, after Done is tapped, to
 * UpdateOption. In UpdateControl, dragging the scrollbar sets the sensitivity, and other touches
 * turn the main camera as a preview. Tapping Done in the option panel hides the popup, restores
 * time, clears ZombieManagerScript.STAGE_OPTION_NOTI and calls SetGameUpdate on m_sControl.
 */
using UnityEngine;

//! <summary>
//! 조작 감도 스크립트
//! </summary>
public class ControlSensitivityScript : MonoBehaviour {

	//------------------------------------------------
	// Private.
	
	//==============================
	// 상수.
	const float	SCROLLBAR_LEFT	= 1.0f;
	/// <summary>
	/// These are the scrollbar's local x ends. INTERVAL is RIGHT minus LEFT and maps a sensitivity
	/// of 0 to 9 onto that span.
	/// </summary>
	const float	SCROLLBAR_RIGHT	= 96.0f;

	const float	INTERVAL		= 95.0f;

	
	//------------------------------------------------
	
	delegate	void			ProcessUpdate();
	/// <summary>
	/// Awake sets this to UpdateNone, so Update does nothing until OnStart switches it.
	/// </summary>
	ProcessUpdate				UpdateState;
	
	//------------------------------------------------
	// Setting.

	public	Camera			m_cCamera;

	GameObject	m_objControl	= null;			// << 조작설정.
	GameObject	m_objOption	= null;				// << 옵션.

	public	FpsManagerScript	m_sControl;					// << 조작설정 관리자 >>

	float	sensitivity		= 1.0f;						// << 감도 >>

	//=======================================================================
	//! <summary>
	//! << ControlSensitivityScript.Awake >>
	//! (private) 
	//! 
	//! 개체 생성 시 초기화 처리를 실행. 
	//!	
	//! - params	:
	//! 	- 없음.
	//!	
	//! - return 	:
	//! 	- 없음.
	//!	
	//! - exception	:	
	//! 	- 예외처리 없음.
	//! 	
	//=======================================================================
	void	Awake() {
		// Both children are found by name. If either is missing, FindChild yields null and the
		// .gameObject access throws.
		m_objOption			= transform.FindChild("Option").gameObject;
		m_objControl		= transform.FindChild("Control").gameObject;

		// 비활성화 시켜둔다.
		GameManager.instance.SetView(gameObject, false);

		UpdateState = UpdateNone;
	}

	//=======================================================================
	//! <summary>
	//! << ControlSensitivityScript.OnStart >>
	//! (private) 
	//! 
	//! 이벤트 명칭 OnStart로 
	//! 실행 조건.
	//!	
	//! - params	:
	//! 	- 없음.
	//!	
	//! - return 	:
	//! 	- 없음.
	//!	
	//! - exception	:	
	//! 	- 예외처리 없음.
	//! 	
	//=======================================================================
    void	OnStart()
    {
        // On any other stage or set, the popup hides its children and resets time scale to 1
        // instead of showing.
        if(GameManager.instance.Stage != 1 || GameManager.instance.Set != 1) {
            Destroy();
            return;
        }
        
		// 이벤트 셋팅.
		GameManager.instance.SetView(gameObject, true);
		transform.localPosition	= new Vector3(0.0f, 0.0f, 5.0f);
		// 시간을 멈춘다.
		Time.timeScale	= 0.0f;

		// 조작설정.
		GameManager.instance.SetView(m_objOption, false);
		UpdateState		= UpdateControl;

		Vector3 vPos;
		float	fInterval;
		OptionData data		= GameManager.instance.optionData;
		GameObject objScroll	= m_objControl.transform.FindChild("UI_popup_scrollbar_Control").gameObject;
		vPos		= objScroll.transform.localPosition;
		// Linear mapping from sensitivity to x. For example, 4.5 gives 95 * (4.5 / 9) = 47.5, so x
		// = 1 + 47.5 = 48.5.
		fInterval	= INTERVAL * (data.GameSensitivity / 9.0f);
		vPos.x		= SCROLLBAR_LEFT + fInterval;
		objScroll.transform.localPosition	= vPos;

		// The camera preview in UpdateControl multiplies finger deltas by this cached value.
		sensitivity	= data.GameSensitivity;
	}

	//=======================================================================
	//! <summary>
	//! << ControlSensitivityScript.Destroy >>
	//! (private) 
	//! 
	//! 모든 하위 오브젝트를 비활성화하고 
	//! 시간을 다시 흐르게 합니다. 
	//!
	//! - params	:
	//! 	- 없음.
	//!	
	//! - return 	:
	//! 	- 없음.
	//!	
	//! - exception	:	
	//! 	- 예외처리 없음.
	//! 	
	//=======================================================================
	void	Destroy() {
		// 기존에 셋팅만 삭제.
		Transform[] trnsList;
		trnsList = GetComponentsInChildren<Transform>();

		foreach(Transform trans in trnsList) {
			// GetComponentsInChildren also returns this object's own transform, so the popup root
			// is deactivated as well.
			trans.gameObject.active	= false;
		}

		// 시간을 현재로 되돌린다.
		Time.timeScale	= 1.0f;
	}

	//=======================================================================
	//! <summary>
	//! << ControlSensitivityScript.Update >>
	//! Unity Event Method 
	//! 
	//! 현재 상태의 갱신 함수를 호출.
	//!	
	//! - params	:
	//! 	- 없음.
	//!	
	//! - return 	:
	//! 	- 없음.
	//!	
	//! - exception	:	
	//! 	- 예외처리 없음.
	//! 	
	//=======================================================================
	void	Update () {
		UpdateState();
	}

	void	UpdateNone() {}
	void	UpdateControl() {
		// This is a fixed step of one sixtieth. Time.timeScale is 0 while the popup is open, so
		// the scaled Time.deltaTime would stay zero.
		float fDelta	= 1.0f / 60;
		bool bTouch		= false;

		// 터치 시.
		if(0 < iPhoneToMouse.touchCount) {
			iPhoneToMouse.pos pos = iPhoneToMouse.GetTouch(0);

			// A touch in any phase stops the camera from easing back toward zero at the end of
			// this method.
			bTouch	= true;

			// 터치가 시작 되었을 경우.
			if(pos.phase == TouchPhase.Began) {
				RaycastHit hit;

				Vector3 vPos = Input.mousePosition;
				Ray ray = m_cCamera.ScreenPointToRay(vPos);

				if(Physics.Raycast(ray, out hit)) {
					// On
					if(hit.collider.CompareTag("Scroll")) {
						GameObject objScroll;
						Vector3 vPosition;
						OptionData data	= GameManager.instance.optionData;

						objScroll	= hit.collider.gameObject;
						vPosition	= objScroll.transform.localPosition;

						//	X 포지션 값만 적용.
						vPos		= objScroll.transform.position;
						// The knob only moves on a Began touch. It takes the hit point's world x
						// and is then clamped in local space.
						vPos.x		= hit.point.x;
						objScroll.transform.position	= vPos;

						// 수정 체크.
						if(10.5f > objScroll.transform.localPosition.x) {
							vPosition.x		= 10.5f;
							objScroll.transform.localPosition	= vPosition;
						}

						if(96.0f < objScroll.transform.localPosition.x) {
							vPosition.x		= 96.0f;
							objScroll.transform.localPosition	= vPosition;
						}

						// 값 저장.
						data.GameSensitivity	= (objScroll.transform.localPosition.x - 1.0f) / 95.0f * 9.0f;
						sensitivity	= data.GameSensitivity;
					}
				}
			}
			else {
					// 시점이 변경된 터치입니다.

					Vector2 vPressure = pos.deltaPosition;

					// Any touch not in the Began phase turns the view. The finger delta is scaled
					// by sensitivity and negated, with x driving yaw and y driving pitch.
					float fUp		= vPressure.x * sensitivity;
					float fDown	= vPressure.y * sensitivity;

					fUp		*= -1;
					fDown	*= -1;

					Vector3 vLerp		= Camera.main.transform.localEulerAngles + new Vector3(fDown, -fUp, 0.0f);
					// Lerp with t = 1/60 applies one sixtieth of the offset per frame. For
					// example, a delta of 10 with sensitivity 3 gives 30 degrees, so 0.5 degrees
					// is applied this frame.
					Camera.main.transform.localEulerAngles = Vector3.Lerp(Camera.main.transform.localEulerAngles, vLerp, fDelta);

					// 범위 체크.
					Vector3 vLocal = Camera.main.transform.localEulerAngles;

					// 위아래.
					if(180.0f > vLocal.x && 6.8f < vLocal.x) {
						// Euler angles wrap into 0 to 360, so this holds pitch within 6.8 degrees
						// either side of zero. Values from 6.8 to 180 snap to 6.8, and values from
						// 180 to 353.2 snap to 353.2.
						vLocal.x	= 6.8f;
					}

					if(180.0f < vLocal.x && 353.2f > vLocal.x) {
						vLocal.x	= 353.2f;
					}

					// 좌우.
					if(180.0f > vLocal.y && 12.1f < vLocal.y) {
						// Yaw is held the same way, within 12.1 degrees either side of zero.
						vLocal.y	= 12.1f;
					}

					if(180.0f < vLocal.y && 347.9f > vLocal.y) {
						vLocal.y	= 347.9f;
					}

					Camera.main.transform.localEulerAngles	= vLocal;
				}


			// 터치가 끝이 났을 경우.
			if(pos.phase == TouchPhase.Ended) {
				// An Ended touch has already gone through the drag branch above in this frame
				// before it is tested against Done.
				RaycastHit hit;

				Vector3 vPos = Input.mousePosition;
				Ray ray = m_cCamera.ScreenPointToRay(vPos);
				if(Physics.Raycast(ray, out hit)) {
					// On
					if("Done" == hit.collider.gameObject.name) {
						GameManager.instance.SetView(m_objOption, true);
						GameManager.instance.SetView(m_objControl, false);
						// From the next frame UpdateOption runs, so the camera no longer turns or
						// eases back.
						UpdateState	= UpdateOption;
					}
				}
			}
		}

		// 터치가 없을 시에.
		if(!bTouch) {
			Vector3 vZero = Vector3.zero;

			if(180.0f < Camera.main.transform.localEulerAngles.y) {
				// Angles past 180 aim at 360 instead of 0, so the Lerp takes the short way back.
				// For example, 350 moves toward 360 rather than sweeping down through 180.
				vZero.y	= 360.0f;
			}

			if(180.0f < Camera.main.transform.localEulerAngles.x) {
				vZero.x	= 360.0f;
			}

			// With no touch, each frame covers 5/60 of the remaining angle.
			Camera.main.transform.localEulerAngles	= Vector3.Lerp(Camera.main.transform.localEulerAngles, vZero, 5.0f * fDelta);
		}
	}

	void	UpdateOption() {
		// 터치 시.
		if(0 < iPhoneToMouse.touchCount) {
			iPhoneToMouse.pos pos = iPhoneToMouse.GetTouch(0);

			// 터치가 끝이 났을 경우.
			if(pos.phase == TouchPhase.Ended) {
				RaycastHit hit;

				Vector3 vPos = Input.mousePosition;
				Ray ray = m_cCamera.ScreenPointToRay(vPos);
				if(Physics.Raycast(ray, out hit)) {
					// On
					if("Done" == hit.collider.gameObject.name) {
						// Hides the popup's children and sets time scale back to 1 before clearing
						// the notice flag and handing control back.
						Destroy();
						ZombieManagerScript.STAGE_OPTION_NOTI = false;
						m_sControl.SetGameUpdate();
					}
				}
			}
		}
	}
}
