/*
 * A zombie that, after arriving, plays its attack clip every m_fTargetAttackTime seconds, using
 * the inherited m_fAttackTime as a running counter. Throw either launches m_objWeapon as a
 * projectile aimed at the user with this zombie's damage, or, with m_bThrowZombie set, spawns it
 * as a new one-jump zombie under the manager. Spawned zombies are counted, and Update stops
 * attacking after MAX_THROW_ZOMBIE of them.
 */
using UnityEngine;

public class ZombieThrowScript : ZombieScript
{
	public const int	MAX_THROW_ZOMBIE	= 10;
	
	public float		m_fTargetAttackTime;
	public GameObject	m_objWeapon;
	
	public bool			m_bThrowZombie;
	public AudioClip	m_sndThrow;
	
	private int			m_iThrowZombie;
	
	public override void Start()
	{
		m_fAttackTime = 0.0f;
	}
	
	public override void SetMoveEnd()
	{
		m_bMoveEnd = true;
		Attack();
	}
	
	public override void Show()
	{
		base.Show();
		
		audio.PlayOneShot( m_sndThrow );
	}
	
	public override void SetAttackTime( float fTime )
	{
	}
	
	public override void SetPosZ( float fPosZ )
	{
		END_ZOMBIE_LINE	= fPosZ;
	}
	
	public override void Attack()
	{
		if ( m_bDie )
		{
			return;
		}
		
		animation.Play( m_strAniAttack );
	}
	
	protected void Throw()
	{
		if ( m_bThrowZombie )
		{
			AttackZombie();
			m_iThrowZombie++;
		}
		else
		{
			GameObject objTemp = Instantiate( m_objWeapon, transform.position, m_objWeapon.transform.rotation ) as GameObject;
			objTemp.SendMessage( "SetTarget", m_objUser );
			objTemp.SendMessage( "SetAttack", m_fAttackDamage );
			// The projectile follows the same rule as the sprites: it is hidden when View(true)
			// was set.
			objTemp.renderer.enabled	= !m_bView;
		}
	}
	
	protected void AttackZombie()
	{
		// The spawn keeps the prefab's own position except for x, which comes from the thrower.
		Vector3 vecPos	= m_objWeapon.transform.position;
		vecPos.x		= transform.position.x;
		
		GameObject objTemp = Instantiate( m_objWeapon, vecPos, m_objWeapon.transform.rotation ) as GameObject;
		objTemp.transform.parent = m_objZombieManager.gameObject.transform;
		objTemp.SendMessage( "SetManager", m_objZombieManager );
		objTemp.SendMessage( "SetiD", 1 );
		objTemp.SendMessage( "SetMove", ZOMBIE_MOVE.MOVE_ONEJUMP );
		objTemp.SendMessage( "SetOrganic", m_iOrganic	);
		objTemp.SendMessage( "SetUser", m_objUser );
		objTemp.SendMessage( "SetSpeed", 8.0f );
		objTemp.SendMessage( "SetWaitTime", 0.0f );
		objTemp.SendMessage( "ViewTime", 0.0f  );
		objTemp.SendMessage( "ViewOrganic", m_iOrganic  );
		objTemp.SendMessage( "SetHide", false );
		objTemp.SendMessage( "View", m_bView );
		// The manager receives RespawnZombie with a count of 1 for the new zombie.
		m_objZombieManager.SendMessage( "RespawnZombie", 1 );
	}


	public override void Update()
	{
		if ( !m_bOn )
		{
			return;
		}
		
		if ( m_bHide )
		{
			if ( m_objZombieManager.GetZombieTiem() > m_fViewTime )
			{
				Show();	
			}
			
			return;	
		}
		
		m_fTime += Time.deltaTime;
		
		Appearance();
		
		if ( m_bMoveEnd )
		{
			// Only zombie throws raise the count, so projectile throwers never reach this limit.
			if ( MAX_THROW_ZOMBIE <= m_iThrowZombie )
			{
				return;	
			}
			
			m_fAttackTime += Time.deltaTime;
			
			if ( m_fTargetAttackTime < m_fAttackTime )
			{
				m_fAttackTime = 0.0f;
				Attack();
			}
			
			return;
		}
	}
}
