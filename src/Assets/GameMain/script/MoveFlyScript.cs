/*
 * Raises an object to a fly height and then moves it along -z to the end line. OnStart records the
 * start position and the line from ZombieScript. SetFlyHeight sets the target y relative to the
 * start, and SetSpeed gives one speed used for both the climb and the forward move. At the line
 * the script disables itself and sends SetMoveEnd.
 */
using UnityEngine;

public class MoveFlyScript : MonoBehaviour {

	private bool				m_bFly;
	private float				m_fSpeed;
	private float				m_fUpY;

	private Vector3				m_vecFirstPos;
	
	private float				m_fEndLine;


	void Start() 
	{	
	}	
	void OnStart() 
	{		
		m_vecFirstPos	= transform.position;				
		m_bFly			= true;	
		
		ZombieScript tScript = GetComponent("ZombieScript") as ZombieScript;
		m_fEndLine	= tScript.END_ZOMBIE_LINE;
	}
		
	void SetScript(bool bOn)
	{
		MoveFlyScript	tScript	= GetComponent("MoveFlyScript") as MoveFlyScript;
		tScript.enabled	= bOn;
	}
	
	void SetFlyHeight(float fHeight)
	{
		// Zero is treated as no height given, and 0.36 is used instead.
		if(fHeight == 0.0f)
			fHeight	= 0.36f;
		
		// Needs OnStart first, because m_vecFirstPos supplies the base y.
		m_fUpY		= m_vecFirstPos.y + fHeight;
	}

	void SetSpeed(float fSpeed)
	{
		m_fSpeed		= (transform.position.z - m_fEndLine) / fSpeed;			
	}
	
	void Fly()
	{
		Vector3	vecPosition	= transform.position;

		// The climb uses the forward speed, so a start farther from the line also climbs faster.
		vecPosition.y += m_fSpeed * Time.deltaTime;

		if(m_fUpY < vecPosition.y)
		{
			m_bFly	= false;
			vecPosition.y	= m_fUpY;
		}

		transform.position	= vecPosition;
	}
	
	void Update() 
	{
		if(m_bFly)
		{
			Fly();
			return;
		}
		
		Vector3	vecPosition	= transform.position;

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
