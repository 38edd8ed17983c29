/*
 * Throws an object in an arc from its start toward a target object and hits when it comes back
 * down to its start height. SetTarget must run before Start, because SetSpeed reads the target's
 * position to set a forward speed that covers the gap in 2 s. Over the same time, x drifts toward
 * 0 while y rises 1 unit and falls back. On landing it calls the target's FpsManagerScript Damage
 * with the SetAttack value, plays the destroy sound and hides the object. Damage can instead
 * destroy the object early once energy runs out.
 */
using UnityEngine;

public class WeaponScript : MonoBehaviour {
	private GameObject			m_objTarget;
	private FpsManagerScript	m_sFpsManager;
	private float				m_fSpeed;
	private float				m_fDistanceUp;
	private bool				m_bUp; 
	private float				m_fUpY;
	private float				m_fUpSpeed;
	private float				m_fSideSpeed;
	private Vector3				m_vecFirstPos;
	public AudioClip			m_sndDestroy;
	private float				m_fAttack;
	public int					m_iEnergy;

	void Start() 
	{
		m_fDistanceUp	= 1.0f;

		if(animation)
		{
			animation.Play();	
		}
		m_vecFirstPos	= transform.position;
		m_fUpY			= m_vecFirstPos.y + m_fDistanceUp;
		m_bUp			= false;
		
		SetSpeed(2.0f);		
	}
		
	void SetAttack(float fAttack)
	{
		m_fAttack	= fAttack;
	}

	void SetTarget(GameObject	objTarget)
	{
		m_objTarget		= objTarget;
		m_sFpsManager	= m_objTarget.GetComponent<FpsManagerScript>();
	}

	void SetSpeed(float fSpeed)
	{
		m_fSpeed		= (transform.position.z - m_objTarget.transform.position.z) / fSpeed;
		m_fSideSpeed	= transform.position.x / fSpeed;
		// With fSpeed 2 and a height of 1, the rise rate is 1 unit per second: one second up and
		// one second down, matching the 2 s forward flight.
		m_fUpSpeed		= m_fDistanceUp * 2.0f / fSpeed;
	}
	
	void SetScript(bool bOn)
	{
		WeaponScript	tScript	= GetComponent("WeaponScript") as WeaponScript;
		tScript.enabled	= bOn;
	}

	void Damage()
	{
		--m_iEnergy;
		audio.clip	= m_sndDestroy;
		audio.Play();

		if(m_iEnergy <= 0)
		{
			Destroy();
		}
	}
	void Destroy()
	{
		SetScript(false);
		renderer.enabled = false;
		gameObject.layer = (int)LAYERGROUP.BULLET;	
		Object.Destroy(gameObject, 1.0f);
	}

	void Update() 
	{
		Vector3		vecBallPos		= transform.position;

		{		
			vecBallPos.z		-= m_fSpeed * Time.deltaTime;
			// Side speed is the start x over the flight time, so x reaches 0 as the flight ends.
			vecBallPos.x		-= m_fSideSpeed * Time.deltaTime;

			if(!m_bUp)
			{
				vecBallPos.y += m_fUpSpeed * Time.deltaTime;
				
				if(m_fUpY < vecBallPos.y)
				{
					m_bUp	= true;
				}
			}
			else
			{
				vecBallPos.y -= m_fUpSpeed * Time.deltaTime;
				if(m_vecFirstPos.y > vecBallPos.y)
				{
					vecBallPos.y		= m_vecFirstPos.y;
					// Runs once, because Destroy disables the script before the next frame.
					m_sFpsManager.Damage(m_fAttack, transform.position, ZOMBIEGROUP.ZOMBIE_BASE);
					audio.clip	= m_sndDestroy;
					audio.Play();
					Destroy();
				}
			}
		}

		// Still written on the landing frame, which leaves the object at its start height.
		transform.position	= vecBallPos;
	}

}
