/*
 * Flies a missile toward a target object and explodes on contact. SetTarget has to run before
 * Start, because Start calls SetSpeed, which reads the target's position. SetAttack supplies the
 * damage amount. Each Update steps the missile toward the target, and within 2 units it damages
 * the target through FpsManagerScript, shakes the view and plays a bomb sound. Damage lowers an
 * energy count so that enough hits destroy the missile early. Destroy turns on the child explosion
 * emitter, hides the object and removes it one second later.
 */
using UnityEngine;

public class MissileScript : MonoBehaviour {
	private GameObject				m_objTarget;
	private FpsManagerScript		m_sFpsManager;
	private float					m_fSpeed;
	private float					m_fDistanceUp;
	private bool					m_bUp; 
	private float					m_fUpY;
	private float					m_fUpSpeed;
	private float					m_fSideSpeed;
	private Vector3					m_vecFirstPos;
	public float					m_fMissileTime = 2.0f;
	public AudioClip				m_sndDestroy;
	private float					m_fAttack;
	public int						m_iEnergy;
	
	private ParticleEmitter			m_pMissionExplosion;

	void Start() 
	{
		m_fDistanceUp = 0.1f;

		if(animation)
		{
			animation.Play();	
		}
		m_bUp = false;
		
		SetSpeed(m_fMissileTime);		

		// Looks up the child named "MissileExplosion" and keeps its emitter off; it is turned on
		// only when Destroy runs.
		m_pMissionExplosion = transform.FindChild("MissileExplosion").gameObject.GetComponent<ParticleEmitter>();	
		m_pMissionExplosion.emit = false;
	}
		
	void SetAttack(float fAttack)
	{
		m_fAttack = fAttack;
	}

	void SetTarget(GameObject	objTarget)
	{
		m_objTarget = objTarget;
		m_sFpsManager = m_objTarget.GetComponent<FpsManagerScript>();
		m_fUpY = m_objTarget.transform.position.y + m_fDistanceUp;
	}

	void SetSpeed(float fSpeed)
	{
		m_fSpeed		= (transform.position.z - m_objTarget.transform.position.z) / fSpeed;
		m_fSideSpeed	= transform.position.x / fSpeed;
		m_fUpSpeed		= m_fDistanceUp * 2.0f / fSpeed;
	}
	
	void SetScript(bool bOn)
	{
		MissileScript	tScript	= GetComponent("MissileScript") as MissileScript;
		tScript.enabled	= bOn;
	}

	void Damage()
	{
		// Each call removes one energy point, so with m_iEnergy 3 the third call reaches 0 and
		// destroys the missile.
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
		if(m_pMissionExplosion)
		{
			m_pMissionExplosion.emit = true;	
		}
		
		// Disabling this script stops Update, so the hit is not applied again while the hidden
		// object lingers for its last second.
		SetScript(false);
		renderer.enabled = false;
		gameObject.layer = (int)LAYERGROUP.BULLET;	
		Object.Destroy(gameObject, 1.0f);
	}

	void Update() 
	{
		Vector3		vecMissilePos		= m_objTarget.transform.position;
		
		// Moves at most 0.2 units per frame, not per second, so how fast it closes in depends on
		// the frame rate.
		transform.position	= Vector3.MoveTowards(transform.position, vecMissilePos, 0.2f);
		
		//Damage
		if(2.0f > Vector3.Magnitude(transform.position - m_objTarget.transform.position) )
		{
			// Applied on the first frame within 2 units; Destroy then disables the script, so the
			// hit lands once.
			m_sFpsManager.Damage(m_fAttack, transform.position, ZOMBIEGROUP.ZOMBIE_BASE);
			m_sFpsManager.BombShake();
			m_sFpsManager.SoundBomb();
			Destroy();
		}
	}

}
