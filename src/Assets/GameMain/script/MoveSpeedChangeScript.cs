/*
 * Moves an object straight along -z at fixed x to the end line from ZombieScript. ChangeSpeed
 * gives a one-time 3.5 times speed-up and also sends SetColor with red. The speed-up flag is
 * cleared in Start, not OnStart. At the line the script disables itself and sends SetMoveEnd.
 */
using UnityEngine;

public class MoveSpeedChangeScript : MonoBehaviour {
	private float				m_fSpeed;
	private Vector3				m_vecFirstPos;
	private bool				m_bSpeedChange;
	
	private float				m_fEndLine;
	void Start() 
	{	
		m_bSpeedChange	= false;
	}	
	void OnStart() 
	{
		m_vecFirstPos	= transform.position;	
		ZombieScript tScript = GetComponent("ZombieScript") as ZombieScript;
		m_fEndLine	= tScript.END_ZOMBIE_LINE;
	}
	void SetSpeed(float fSpeed)
	{
		// Distance over time: from z 14 to a line at 0 with fSpeed 7, the speed is 2 units per
		// second, or 7 after ChangeSpeed.
		m_fSpeed		= (transform.position.z - m_fEndLine) / fSpeed;							
	}
	void ChangeSpeed()
	{
		if(!m_bSpeedChange)
		{
            SendMessage("SetColor", Color.red);
            // Only the forward speed is boosted; x stays pinned to its start value.
            m_fSpeed		*= 3.5f;
			
            m_bSpeedChange	= true;
        }
	}
	void SetScript(bool bOn)
	{
		MoveSpeedChangeScript tScript	= GetComponent("MoveSpeedChangeScript") as MoveSpeedChangeScript;
		tScript.enabled					= bOn;
	}
	void Update() 
	{
		Vector3	vecPosition		= transform.position;

		vecPosition.z	-= m_fSpeed * Time.deltaTime;
		vecPosition.x	= m_vecFirstPos.x;
		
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
