using UnityEngine;
using System.Collections;

/// <summary>
/// Queues objective and achievement notices and shows them one at a time. Each slides down by
/// m_fUp, holds for WAIT_TIME seconds, then slides back.
/// </summary>
public class UiObjectiveScript : MonoBehaviour {
	
	//-----------------------------------------------------------------------
	// 상수.
	const float		WAIT_TIME	= 1.5f;
	//-----------------------------------------------------------------------
	enum OBJECTIVE_MESSAGE
	{
		MESSAGE_OBJECTIVE,
		MESSAGE_ACHIEVEMENT
	}
	
	//-------------------------------------------------------------------------
	//! <summary>
	//! 알림창 출력하기 위한 데이터 구조체.
	//! </summary>
	struct SMESSAGE
	{
		public string strMessage;				// << 메시지>>
		public OBJECTIVE_MESSAGE eType;			// << 분류 >>

		//! <summary>
		//! 생성자
		//! </summary>
		//! <param name='sMessage'>
		//!	메시지.
		//! </param>
		//! <param name='oType'>
		//! 분류.
		//! </param>
		public SMESSAGE(string sMessage, OBJECTIVE_MESSAGE oType)
		{
			strMessage	= sMessage;
			eType		= oType;
		}
	}


	//-----------------------------------------------------------------------
	// public 변수.
	public float		m_fMoveSpeed;		// << 텍스트 움직이는 속도 >>
	public float		m_fUp;				// << 텍스트 델타 값 >>
	public AudioClip	m_sndClear;			// << 클리어 사운드 >>

	//-----------------------------------------------
	// 공개용 함수.

	//=======================================================================
	//! <summary>
	//! 알림창 표시.
	//! </summary>
	//-----------------------------------------------------------------------
	public void NotificationObjective(string strMessage)
	{
		// 클리어 곳 알림메시지 표시가 끝나는 타임에 체크.
		// 오디오 관리에서 체크
		GameSetting.instance.OBJECTIVE_CLEAR = true;

		// Enabling first lets Update take the queued message. Update switches the script off again
		// once the queue is empty.
		SetScript(true);
		m_arrMessage.Add(new SMESSAGE(strMessage, OBJECTIVE_MESSAGE.MESSAGE_OBJECTIVE));
	}

	//=======================================================================
	//! <summary>
	//! 업적에 관한 알림창 표시.
	//! </summary>
	//-----------------------------------------------------------------------
	public void NotificationAchievement(string strMessage)
	{
		SetScript(true);
		m_arrMessage.Add(new SMESSAGE(strMessage, OBJECTIVE_MESSAGE.MESSAGE_ACHIEVEMENT));
	}

	//-------------------------------------------------------------------------
	// 내부용 함수.
	//=======================================================================
	//! <summary>
	//! 초기화.
	//! </summary>
	//-----------------------------------------------------------------------
	void Awake ()
	{
		// 초기 위치값 저장.
		m_vFirst	= transform.localPosition;
		// 알림 텍스트 컴포넌트.
		m_tMessage	= transform.FindChild("txtObjective").GetComponent<ExText>();
		// 목표 아이콘.
		m_objObjective	= transform.FindChild("IconObjective").gameObject;
		// 업적 아이콘.
		m_objAchievement	= transform.FindChild("IconGameCenter").gameObject;

		// 비활성화 시켜두기.
		SetScript(false);

		// 메시지 플래그 변수.
		m_bMessage = false;
	}

	//=======================================================================
	//! <summary>
	//! 알림메시지 셋팅
	//! </summary>
	//-----------------------------------------------------------------------
	void SetMessage(string strMessage, OBJECTIVE_MESSAGE oType)
	{
		// 알림창 셋팅.
		m_tMessage.SetText(strMessage);

		// 시간 초기화.
		m_fTime = 0f;

		// 업데이트 팀플릿 함수 셋팅.
		NotiUpdate = MoveDown;

		// While m_bMessage is true, Update drives NotiUpdate instead of taking the next queued
		// message.
		m_bMessage = true;

		// 분류에 맞게 이미지 보이기.
		if(oType == OBJECTIVE_MESSAGE.MESSAGE_ACHIEVEMENT)
		{
			// 목표이미지 끄기.
			m_objObjective.renderer.enabled = false;
			// 업적이미지 켜기.
			m_objAchievement.renderer.enabled = true;
		}
		else
		{
			// 목표이미지 켜기.
			m_objObjective.renderer.enabled = true;
			// 업적이미지 끄기.
			m_objAchievement.renderer.enabled = false;
		}

		// 사운드 출력.
		audio.clip	= m_sndClear;
		audio.Play();
	}

	//=======================================================================
	//! <summary>
	//! 이 스크립트를 활성화한다.
	//! </summary>
	//-----------------------------------------------------------------------
	void SetScript(bool bOn)
	{
		// This toggles enabled on this same component. Update therefore runs only while a notice
		// is pending or showing.
		UiObjectiveScript script = GetComponent("UiObjectiveScript") as UiObjectiveScript;
		script.enabled = bOn;
	}

	//=======================================================================
	//! <summary>
	//! 위로 올라간다.
	//! </summary>
	//-----------------------------------------------------------------------
	void MoveUp()
	{
		// 텍스트가 초기 위치보다 아래일 경우.
		if(m_vFirst.y >= transform.localPosition.y)
		{
			// 텍스트 위치를 위로 올린다.
			Vector3 pos	= transform.localPosition;
			// Speed is in local units per second. For example, m_fMoveSpeed 50 with m_fUp 20 takes
			// 0.4 s each way. On reaching the rest position saved in Awake, the text snaps there
			// and m_bMessage clears so the next notice can start.
			pos.y	+= Time.deltaTime * m_fMoveSpeed;

			// 텍스트의 위치가 초기 위치를 벗어났을 경우.
			if(m_vFirst.y <= pos.y)
			{
				// 텍스트 위치를 초기 위치로 맞춘다.
				pos.y	= m_vFirst.y;

				// 텍스트 상태를 해제한다.
				m_bMessage	= false;
			}

			// 계산한 텍스트 위치를 셋팅.
			transform.localPosition	= pos;
		}
	}

	//=======================================================================
	//! <summary>
	//! 텍스트가 내려간 상태에서 대기하고 있는 상태.
	//! </summary>
	//-----------------------------------------------------------------------
	void MoveWait()
	{
		// 요청한 시간동안 대기하고 있는 상태라면.
		m_fTime	+= Time.deltaTime;
		// The hold lasts WAIT_TIME seconds of scaled time, so it does not advance while timeScale
		// is 0.
		if(WAIT_TIME < m_fTime)
		{
			// 텍스트를 올릴 준비를 한다.
			NotiUpdate	= MoveUp;
		}
	}

	
	//=======================================================================
	//! <summary>
	//! 아래로 내려간다.
	//! </summary>
	//-----------------------------------------------------------------------
	void MoveDown()
	{
		// 텍스트가 초기 위치보다 위일 경우.
		if(m_vFirst.y - m_fUp < transform.localPosition.y)
		{
			// 텍스트 위치를 아래로 내린다.
			Vector3 pos	= transform.localPosition;
			// The text moves only while above the lowered position. On passing it, the text snaps
			// there and MoveWait takes over with a fresh timer.
			pos.y	-= Time.deltaTime * m_fMoveSpeed;

			// 텍스트의 위치가 초기 위치를 벗어났을 경우.
			if(m_vFirst.y - m_fUp > pos.y)
			{
				// 텍스트 위치를 초기 위치로 맞춘다.
				pos.y	= m_vFirst.y - m_fUp;

				// 일정시간 홀딩.
				NotiUpdate	= MoveWait;
				m_fTime	= 0f;
			}

			// 계산한 텍스트 위치를 셋팅.
			transform.localPosition	= pos;
		}
	}

	//=======================================================================
	//! <summary>
	//! 갱신.
	//! </summary>
	//-----------------------------------------------------------------------
	void Update ()
	{	
		// 메시지 전달 중이라면,
		if(m_bMessage)
		{
			// 메시지를 전달한다.
			NotiUpdate();
		}
		else
		{
			// 벡터가 비워지지 않았을 경우.
			if(0 < m_arrMessage.Count)
			{
				// 메시지를 셋팅하고 갱신한다.
				SMESSAGE kMessage	= (SMESSAGE)m_arrMessage[0];
				// Messages are shown oldest first. SetMessage resets the timer and state, so each
				// notice starts from MoveDown.
				SetMessage(kMessage.strMessage, kMessage.eType);
				// 가장 앞에 있는 메시지 삭제.
				m_arrMessage.RemoveAt(0);
			}
			else
			{
				// 갱신을 끈다.
				SetScript(false);
			}
		}
	}

	
	//-----------------------------------------------------------------------
	// private 변수.
	// 갱신 함수 포인터.
	delegate void UpdateNotification();

	// 이동 처리할 함수.
	UpdateNotification		NotiUpdate;
	
	// 출력 중인 메시지.
	bool					m_bMessage;
	// 출력할 정보들.
	ArrayList				m_arrMessage	= new ArrayList();

	// 초기 위치값 저장용.
	Vector3 m_vFirst;

	// << 목표용 Label >>
	ExText					m_tMessage;
	// 셋팅시간.
	float					m_fTime;
	// << 목표 아이콘 >>
	GameObject				m_objObjective;
	// << 업적 아이콘 >>
	GameObject				m_objAchievement;
}
