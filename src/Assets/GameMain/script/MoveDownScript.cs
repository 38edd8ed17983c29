/*
 * Drops an object onto the end line from 2 units above its starting height, then counts time.
 * OnStart moves it to the line's z and raises it. Each Update accelerates it downward until it
 * passes below the original height, where it is clamped and marked as down. SetSpeed sets only the
 * wait time that the elapsed time is compared with after landing.
 */
using UnityEngine;

public class MoveDownScript : MonoBehaviour {

	private bool				m_bDown;

	private float				m_fSpeed; 
	private float				m_fHeight;
	private bool				m_bAttack;
	private float				m_fWaitTime;
	private float				m_fTime;
	private float				m_fVerticalSpeed;
	
	private float				m_fEndLine;

	void Start() 
	{		
	}	
	void OnStart() 
	{
		m_bDown				= false;
		m_bAttack			= false;

		Vector3	vecPosition	= transform.position;

		m_fHeight			= vecPosition.y;
		
		ZombieScript tScript = GetComponent("ZombieScript") as ZombieScript;
		m_fEndLine	= tScript.END_ZOMBIE_LINE;
		vecPosition.z		= m_fEndLine;
		vecPosition.y		= m_fHeight + 2.0f;
		transform.position	= vecPosition;

		m_fTime				= 0.0f;
		m_fVerticalSpeed	= 0.0f;
	}

	void SetScript(bool bOn)
	{
		MoveDownScript	tScript	= GetComponent("MoveDownScript") as MoveDownScript;
		tScript.enabled		= bOn;
	}

	void SetSpeed(float fSpeed)
	{
		m_fWaitTime	= fSpeed;				
	}

	void Down()
	{
		// Vertical speed drops by 3 per second every frame, so the fall accelerates; Translate
		// moves in local space.
		m_fVerticalSpeed -= Time.deltaTime * 3.0f;
		
		transform.Translate(new Vector3(0,m_fVerticalSpeed) * Time.deltaTime);
		
		// A step that lands below the start height is snapped back to it before the landing flag
		// is set.
		if(transform.position.y < m_fHeight)
		{
			Vector3	vecPosition	= transform.position;
			vecPosition.y		= m_fHeight;
			transform.position	= vecPosition;
			m_bDown				= true;
		}
	}
	
	void Update() 
	{
		if(!m_bDown)
		{
			Down();
		}
		else
		{
			m_fTime += Time.deltaTime;

			if(m_fWaitTime < m_fTime)
			{					
			}

		}
	}
}
