/*
 * Moves an object straight along -z at constant speed to the end line read from its ZombieScript,
 * keeping x at its starting value. OnStart records the start position and SetSpeed turns a travel
 * time into a speed. At the line the script disables itself and sends SetMoveEnd, and SetPause
 * freezes movement.
 */
using UnityEngine;

public class MoveDirectScript : MonoBehaviour {

	private float				m_fSpeed;
	private Vector3				m_vecFirstPos;
	private float				m_fEndLine;

	private bool				m_bPause;

	void Start() 
	{
		
	}	
	void OnStart() 
	{
		m_vecFirstPos	= transform.position;

		m_bPause		= false;
	}

	void SetSpeed(float fSpeed)
	{
		ZombieScript	tScript = GetComponent("ZombieScript") as ZombieScript;
		m_fEndLine		= tScript.END_ZOMBIE_LINE;
		// Speed is distance over time: starting at z 20 with the line at 0 and fSpeed 4 gives 5
		// units per second.
		m_fSpeed		= (transform.position.z - m_fEndLine) / fSpeed;							
	}

	void SetPause(bool bOn)
	{
		 m_bPause	= bOn;
	}

	void SetScript(bool bOn)
	{
		MoveDirectScript	tScript	= GetComponent("MoveDirectScript") as MoveDirectScript;
		tScript.enabled	= bOn;
	}

	void Update() 
	{
		if(m_bPause)
		{
			return;
		}

		Vector3	vecPosition		= transform.position;

		vecPosition.z	-= m_fSpeed * Time.deltaTime;
		vecPosition.x	= m_vecFirstPos.x;

		// An overshoot past the line is clamped onto it before movement ends.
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
