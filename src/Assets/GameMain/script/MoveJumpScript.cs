/*
 * Makes an object hop repeatedly while moving along -z to the end line from its ZombieScript.
 * Update applies gravity to a vertical speed only while a jump is active. On landing at the start
 * height it shows the idle animation and starts JumpUp, which waits m_fJumpWaitTime and relaunches
 * at speed 2 unless the zombie is dead. Forward motion stops at the line once SetMoveEnd is sent.
 * StopMove, used when SetScript is called on a dead zombie, lets the current hop finish and then
 * ends all updates.
 */
using UnityEngine;
using System.Collections;

public class MoveJumpScript : MonoBehaviour {

	private float				m_fVerticalSpeed;
	private float				m_fSpeed;
	private bool				m_bJump;

	private Vector3				m_vecFirstPos;
	private bool				m_bMoveFront;
	private bool				m_bMoveDownStart;
	private bool				m_bMoveDownEnd;
			
	public float				m_fJumpWaitTime = 1.0f;
	
	private float				GRAVITY = 4.0f;

	private float				m_fEndLine;

	private	ZombieScript		tScript;

	void Start() 
	{
		m_bMoveFront		= false;
		m_bMoveDownStart	= false;
		m_bMoveDownEnd		= false;
		// With the vertical speed at 0, the first active frame pulls the object below its start
		// height; it is snapped back and the jump wait begins.
		m_bJump				= true;
	}	
	void OnStart() 
	{
		m_vecFirstPos	= transform.position;
		tScript	= GetComponent("ZombieScript") as ZombieScript;		
		m_fEndLine	= tScript.END_ZOMBIE_LINE;
		tScript.SetJumpAni((int)JUMPANI.IDLE);		
		m_bJump			= true;
	}

	void SetSpeed(float fSpeed)
	{
		m_fSpeed		= (transform.position.z - m_fEndLine) / fSpeed;			
	}
		
	void SetScript(bool bOn)
	{
		// tScript here is the ZombieScript field, while the same name in the else branch is a
		// local for this component.
		if(tScript.GetDead())
		{
			StopMove();
		}
		else
		{
			MoveJumpScript	tScript	= GetComponent("MoveJumpScript") as MoveJumpScript;
			tScript.enabled	= bOn;
		}
	}

	void ApplyGravity()
	{
	}

	void StopMove()
	{
		m_bMoveFront		= true;
		m_bMoveDownEnd		= false;
		m_bMoveDownStart	= true;
	}

	public IEnumerator JumpUp()
	{
		yield return new WaitForSeconds(m_fJumpWaitTime);
		// With gravity 4 and launch speed 2, a hop rises for 0.5 s to a peak of 0.5 units and
		// lands after about 1 s.
		m_fVerticalSpeed	= 2.0f;

		if(!tScript.GetDead())
		{
			m_bJump	= true;
			tScript.SetJumpAni((int)JUMPANI.UP);		
		}
	}

	void Update() 
	{
		if(m_bMoveDownEnd)
		{
			return;
		}

		if(!m_bJump)
		{
			return;
		}
		
		m_fVerticalSpeed -= GRAVITY * Time.deltaTime;
		
		transform.Translate(new Vector3(0,m_fVerticalSpeed) * Time.deltaTime);

		if(m_vecFirstPos.y > transform.position.y)
		{
			Vector3	vecFirstPosition	= transform.position;
			vecFirstPosition.y		= m_vecFirstPos.y;
			transform.position	= vecFirstPosition;
			
			// After StopMove, the next landing sets m_bMoveDownEnd, so from then on Update returns
			// at once.
			if(m_bMoveDownStart)
			{
				m_bMoveDownEnd	= true;			
			}
			
			if(m_bMoveFront)
			{
				enabled	= false;
				return;
			}	

			m_bJump	= false;
			tScript.SetJumpAni((int)JUMPANI.IDLE);		
			StartCoroutine(JumpUp());
		}
	

		if(m_bMoveFront)
		{
			return;
		}
		
		Vector3	vecPosition	= transform.position;

		vecPosition.z	-= m_fSpeed * Time.deltaTime;
		vecPosition.x	= m_vecFirstPos.x;
  
		// At the line m_bMoveFront stops forward motion, but hopping continues in place.
		if(m_fEndLine > vecPosition.z)
		{
			SendMessage("SetMoveEnd");

			m_bMoveFront		= true;
			vecPosition.z	= m_fEndLine;
		}
		
		transform.position	= vecPosition;
	}
}
