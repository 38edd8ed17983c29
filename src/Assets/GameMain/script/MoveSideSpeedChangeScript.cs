/*
 * Does the same weaving move toward the end line, plus a one-time speed-up. OnStart sets an x band
 * within 0.75 of the start (capped at MAX_SIDE), a random first direction and the line from
 * ZombieScript. SetSpeed turns a travel time into forward and side speeds. ChangeSpeed, which
 * ZombieBatScript.Damage sends for this move type, tints the object red through SetColor and
 * multiplies both speeds by 3.5 once. At the line the script disables itself and sends SetMoveEnd.
 */
using UnityEngine;

public class MoveSideSpeedChangeScript : MonoBehaviour {

	private float				m_fSpeed;
	private float				m_fSideSpeed;
	private float				m_fRightx;
	private float				m_fLeftx;
	private bool				m_bLeft;
	private Vector3				m_vecFirstPos;
	
	private bool				m_bSpeedChange;	
	
	private float				m_fEndLine;
	
	void Start() 
	{		
	}	
	void OnStart() 
	{
		// Cleared here, so each OnStart allows one new speed-up.
		m_bSpeedChange	= false;
		m_vecFirstPos	= transform.position;
		m_fRightx		= m_vecFirstPos.x + 0.75f;
		m_fLeftx		= m_vecFirstPos.x - 0.75f;
		if(ZombieManagerScript.MAX_SIDE < m_fRightx)
			m_fRightx	= ZombieManagerScript.MAX_SIDE;
	
		if(-ZombieManagerScript.MAX_SIDE > m_fLeftx)
			m_fLeftx	= -ZombieManagerScript.MAX_SIDE;
		
		// Values 0 to 49 below 25 give an even chance of weaving left first.
		m_bLeft			= (Random.RandomRange(0,50) < 25 ? true : false);
	
		
		ZombieScript tScript = GetComponent("ZombieScript") as ZombieScript;
		m_fEndLine	= tScript.END_ZOMBIE_LINE;
	}
		
	void SetDir(bool bLeft)
	{
	}
	void ChangeSpeed()
	{
		// The flag stops repeated hits from compounding: a forward speed of 2 becomes 7 on the
		// first call and stays 7 afterward.
		if(!m_bSpeedChange)
		{
			SendMessage("SetColor", Color.red);			
			m_fSpeed		*= 3.5f;
			m_fSideSpeed	*= 3.5f;
			m_bSpeedChange	= true;
		}
	}

	void SetSpeed(float fSpeed)
	{
		// Calling this after ChangeSpeed overwrites the boosted speeds while the flag stays set.
		m_fSpeed		= (transform.position.z - m_fEndLine) / fSpeed;			
		m_fSideSpeed	= 3.0f / fSpeed;
	}
		
	void SetScript(bool bOn)
	{
		MoveSideSpeedChangeScript	tScript	= GetComponent("MoveSideSpeedChangeScript") as MoveSideSpeedChangeScript;
		tScript.enabled	= bOn;
	}
		
	void Update() 
	{		
		Vector3	vecPosition	= transform.position;

		vecPosition.z	-= m_fSpeed * Time.deltaTime;
		 
		if(m_bLeft)
		{
			vecPosition.x	-= m_fSideSpeed * Time.deltaTime;
		
			if(m_fLeftx > vecPosition.x)
			{
				m_bLeft	= false;
			}
		}
		else
		{
			vecPosition.x	+= m_fSideSpeed * Time.deltaTime;
			if(m_fRightx < vecPosition.x)
			{
				m_bLeft	= true;
			}
		}
		
		// An overshoot is clamped onto the line before the script stops.
		if(m_fEndLine > vecPosition.z)
		{
			vecPosition.z	= m_fEndLine;
			transform.position	= vecPosition;
			SetScript(false);
			SendMessage("SetMoveEnd");
			return;
		}
		transform.position	= vecPosition;
	}
}
