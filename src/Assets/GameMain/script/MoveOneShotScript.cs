/*
 * Holds an object still for a wait time, then makes one jump arc that lands exactly on the end
 * line and plays the attack animation. SetSpeed gives 80% of the total time to waiting and the
 * remaining 20% to the arc. The arc's forward speed and rise rate are chosen to cover the
 * distance, and 1.5 units up and down, in that time. On landing, JumpEnd waits 0.25 s, disables
 * the script and sends SetMoveEnd. If SetScript is called on a dead zombie, StopMove lets it fall
 * back to its start height in place.
 */
using UnityEngine;
using System.Collections;

public class MoveOneShotScript : MonoBehaviour {

	private float				m_fSpeed;
	private float				m_fUpSpeed;
	private float				m_fUpY;
	private bool				m_bUp; 
	private float				m_fDistanceUp;
	private bool				m_bJumpEnd;
	private Vector3				m_vecFirstPos;
	private float				m_fWaitTime;
	private float				m_fTime;
	private bool				m_bDown;
	private bool				m_bWait;
	private float				m_fEndLine;
	
	private	ZombieScript		tScript;
	void Start() 
	{
	}	
	void OnStart() 
	{
		m_fDistanceUp		= 1.5f;
		m_vecFirstPos		= transform.position;
		m_fUpY				= m_vecFirstPos.y + m_fDistanceUp;
		m_bUp				= false;
		m_bJumpEnd			= false;
		m_bDown				= false;
		m_bWait				= false;
		m_fTime				= 0.0f;
		
		tScript	= GetComponent("ZombieScript") as ZombieScript;		
		m_fEndLine	= tScript.END_ZOMBIE_LINE;
		tScript.SetJumpAni((int)JUMPANI.IDLE);				
	}

	void SetSpeed(float fSpeed)
	{
		// Reads m_fDistanceUp, so OnStart must run first. With fSpeed 5 the wait is 4 s and the
		// arc gets 1 s: from z 10 to a line at 0 that is 10 units per second forward, and 3 units
		// per second up, then down.
		m_fWaitTime		= fSpeed * 0.8f;
		m_fSpeed		= (transform.position.z - m_fEndLine) / (fSpeed - m_fWaitTime);
		m_fUpSpeed		= m_fDistanceUp * 2.0f / (fSpeed - m_fWaitTime);
	}
	/// <summary>
	/// Replaces only the wait; the arc speeds still assume the split made by SetSpeed.
	/// </summary>
	void SetWaitTime(float fTime)
	{
		m_fWaitTime	= fTime;
	}


	void SetScript(bool bOn)
	{
		if(tScript.GetDead())
		{
			StopMove();
		}
		else
		{
			MoveOneShotScript	tScript	= GetComponent("MoveOneShotScript") as MoveOneShotScript;
			tScript.enabled	= bOn;
		}
	}

	void StopMove()
	{
		// With both flags set, the object descends without moving forward, and touching down only
		// clamps y instead of starting JumpEnd.
		m_bDown	= true;
		m_bUp	= true;
	}

	public IEnumerator JumpEnd()
	{
		m_bJumpEnd		= true;
		tScript.SetJumpAni((int)JUMPANI.ATTACK);		
			
		yield return new WaitForSeconds(0.25f);
	
  		SetScript(false);
		SendMessage("SetMoveEnd");
	}

	void Update() 
	{		
		if(m_bJumpEnd)
		{
			return;
		}

		// m_fTime counts from the 0 set in OnStart; nothing moves until it passes the wait time.
		m_fTime += Time.deltaTime;

		if(m_fWaitTime > m_fTime)
		{
			return;
		}

		if(!m_bJumpEnd)
		{
			Vector3	vecPosition		= transform.position;
			
			if(!m_bUp)
			{
				tScript.SetJumpAni((int)JUMPANI.UP);		

				vecPosition.y += m_fUpSpeed * Time.deltaTime;
				
				if(m_fUpY < vecPosition.y)
				{
					m_bUp	= true;
				}

			}
			else
			{
				vecPosition.y -= m_fUpSpeed * Time.deltaTime;
				if(m_vecFirstPos.y > vecPosition.y)
				{
					if(!m_bDown)
					{
						vecPosition.y		= m_vecFirstPos.y;
						// z is snapped onto the line along with y, because the forward and
						// vertical steps need not finish on the same frame.
						vecPosition.z	= m_fEndLine;
						transform.position	= vecPosition;
						
						StartCoroutine(JumpEnd());
						return;
					}
					else
					{
						vecPosition.y		= m_vecFirstPos.y;
					}
				}
			}

			if(!m_bDown)
			{
				vecPosition.z	-= m_fSpeed * Time.deltaTime;
			}
					
			if(m_fEndLine > vecPosition.z)
			{
				vecPosition.z	= m_fEndLine;
			}

				transform.position	= vecPosition;
		}
	}
}
