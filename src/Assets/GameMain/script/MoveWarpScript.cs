/*
 * Moves a logical position along -z toward the end line, while the visible object repeatedly fades
 * in and out at the spot where each cycle began. In every 1.5 s cycle, Warp places the object at
 * the saved spot and fades its alpha in over the first quarter. It holds the object visible and on
 * the zombie-body layer through the second quarter, fades it out in the third and sends 255 in the
 * fourth. When the cycle time passes, the spot moves to the current logical position. At the end
 * line the object is placed there, made visible and put on the body layer, and the script stops
 * and sends SetMoveEnd.
 */
using UnityEngine;
public class MoveWarpScript : MonoBehaviour {
	private float				m_fWarpTargetTime	= 1.5f;
	private bool				bEnd;
	private float				m_fSpeed;
	private bool				m_bAttack;
	private float				m_fWarpTime;
	private Vector3				m_vecWarp;
	private Vector3				m_vecPosition;
	private Vector3				m_vecFirstPos;
	private GameObject			m_objHeadShot;	
	
	
	
	private float				m_fEndLine;
	void Start() 
	{	
	}	
	void OnStart() 
	{
		SendMessage("SetAlpha", 0.0f);	
		m_bAttack		= false;
		m_vecFirstPos	= transform.position;
		bEnd			= false;
		m_fWarpTime		= 0.0f;
		m_vecPosition	= transform.position;
		m_vecWarp		= m_vecPosition;
		// Only objects with children get a head-shot object, and FindChild expects that child to
		// be named "Animation".
		if(0 < transform.GetChildCount())
		{
			m_objHeadShot	= transform.FindChild("Animation").gameObject;
		}
		
		ZombieScript tScript = GetComponent("ZombieScript") as ZombieScript;
		m_fEndLine	= tScript.END_ZOMBIE_LINE;
		// Begins on the default layer, matching the alpha of 0 set above.
		SetDamage(false);
	}
	void SetSpeed(float fSpeed)
	{
		m_fSpeed		= (transform.position.z - m_fEndLine) / fSpeed;							
	}
	void SetDamage(bool bDamage)
	{
		if(!bDamage)
		{
			if(m_objHeadShot)
			{
				m_objHeadShot.gameObject.layer	= (int)LAYERGROUP.DEFUALT_LAYER;	
			}
			
			gameObject.layer					= (int)LAYERGROUP.DEFUALT_LAYER;
		}
		else
		{
			if(m_objHeadShot)
			{
				m_objHeadShot.gameObject.layer	= (int)LAYERGROUP.ZOMBIE_BODY;	
			}
			
			gameObject.layer					= (int)LAYERGROUP.ZOMBIE_BODY;					
		}
	}
	void Warp()
	{
		// With 1.5 s: 0 to 0.375 fades in, 0.375 to 0.75 is visible on the body layer, 0.75 to
		// 1.125 fades out, 1.125 to 1.5 sends 255, and past 1.5 the timer resets and the spot
		// jumps ahead.
		if(m_fWarpTargetTime < m_fWarpTime)
		{
			m_fWarpTime	= 0.0f;
			m_vecWarp	= m_vecPosition;
			SendMessage("SetAlpha", 0.0f);							
			
			SetDamage(false);
		}
		else
			if(( m_fWarpTargetTime * 0.25) > m_fWarpTime)
			{
				transform.position = m_vecWarp;
				// Fade-in alpha rises from 0 to 1; at 0.1875 s it is 0.1875 / 0.375 = 0.5.
				SendMessage("SetAlpha", m_fWarpTime / (m_fWarpTargetTime * 0.25f));							
			}
			else
				if(( m_fWarpTargetTime * 0.5) > m_fWarpTime)
				{
					transform.position = m_vecWarp;
					SetDamage(true);
					SendMessage("SetAlpha", 255.0f);
				}
				else
					if(( m_fWarpTargetTime * 0.75) > m_fWarpTime)
					{
						SetDamage(false);
						transform.position = m_vecWarp;
						// Fade-out alpha falls from 1 to 0; at 0.9375 s it is 1 - (0.9375 - 0.75)
						// / 0.375 = 0.5.
						SendMessage("SetAlpha", 1.0f - (m_fWarpTime - (m_fWarpTargetTime * 0.5f)) / (m_fWarpTargetTime * 0.25f));
					}
					else
						if(( m_fWarpTargetTime ) > m_fWarpTime)
						{
							SendMessage("SetAlpha", 255);							
						}
	}
	void SetScript(bool bOn)
	{
		MoveWarpScript tScript	= GetComponent("MoveWarpScript") as MoveWarpScript;
		tScript.enabled					= false;
	}
	void Update() 
	{
		m_fWarpTime	+= Time.deltaTime;
		// The logical position advances every frame, but the object appears there only when a
		// cycle restarts.
		m_vecPosition.z		-= m_fSpeed * Time.deltaTime;
		m_vecPosition.x		= m_vecFirstPos.x;
		
		if(m_fEndLine > m_vecPosition.z)
		{
			m_vecPosition.z	= m_fEndLine;
			transform.position	= m_vecPosition;
			SendMessage("SetAlpha", 255);							
			
			SetDamage(true);
			SetScript(false);
			SendMessage("SetMoveEnd");
			return;
		}

		Warp();
	}
}
