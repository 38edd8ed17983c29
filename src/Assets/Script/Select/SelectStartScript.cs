/*
 * Slides this object in from m_fRightX to x 240 after a short delay. It then disables the script,
 * sends SetScript(true) to its own object, and a frame later initialises the leaderboard manager
 * and creates achievements. OnEnable resets the start position and timers, so each enable replays
 * the slide.
 */
using UnityEngine;
using System.Collections;


public class SelectStartScript : MonoBehaviour
{
	private Vector3 m_vPosBase;
	private Vector3 m_vPosPageOne;
	public GameObject m_objPageOne;
	
	private bool m_bMovePageOne;
	private float m_fRightX;
	
	private Vector3 m_vTarget;
	private bool m_bMove;
	private float m_fMoveSpeed;
	
	private float m_fWaitTime;
	private float m_fTime;
	
	
	void Start()
	{
	}
	
	private void SetRightX(float fPosX){
		m_fRightX = fPosX;
	}
	
	void OnEnable()
	{
		Vector3 pos = new Vector3(m_fRightX, -160.0f, -100.0f);
		transform.position = pos;
		
		
		m_bMovePageOne = false;
		
		m_vPosBase = transform.position;
		m_vPosPageOne = m_objPageOne.transform.position;
		
		m_vTarget = new Vector3(240.0f, -140.0f, -100.0f);
		m_bMove = false;

		m_fWaitTime	= 0.2f;
		float MoveTime	= 0.8f;
		m_fTime		= 0.0f;
		
		// Speed is chosen so the move takes MoveTime, e.g. m_fRightX 720 gives (720-240)/0.8 = 600
		// units per second.
		m_fMoveSpeed = (m_fRightX-240.0f)/MoveTime;
	}
	
	private void MovingUpdate()
	{
		if(false == m_bMovePageOne){
			if(transform.position.x > m_vPosBase.x + 480.0f){
				m_bMovePageOne = true;
				Vector3 r = m_vPosPageOne;
				r.x = m_fRightX + 240.0f;
				m_objPageOne.transform.position = r;
			}
		}
	}
	
	IEnumerator Complete()
	{
		SendMessage("SetScript", true);
		
		SelectStartScript i = GetComponent("SelectStartScript") as SelectStartScript;
		i.enabled = false;
		
		
		// Leaderboard setup waits one frame after the handoff.
		yield return null;
		LeaderBoardManager.instance.Init();
		LeaderBoardManager.instance.AchievementCreate();
	}
	
	void Update()
	{
		if(false == m_bMove){
			m_fTime += Time.deltaTime;
			
			if(m_fWaitTime < m_fTime){
				m_bMove = true;
			}
		}
		
		if(true == m_bMove){
			Vector3 pos = transform.position;
			pos.x -= m_fMoveSpeed*Time.deltaTime;
			
			
			// Overshoot is clamped to the target x. Complete disables the script inside this same
			// call, before the next Update could restart the move.
			if(m_vTarget.x > pos.x){
				pos.x = m_vTarget.x;
				m_bMove = false;
				StartCoroutine(Complete()); 
			}
			transform.position = pos;
		}
	}
}
