/*
 * A ZombieScript variant that explodes. Reaching the end line or dying starts DeadZombie.
 * DeadZombie puts the object and its first child on the default layer and reports the death to the
 * zombie manager. It plays a die animation, damages the user by 50 if within ZOMBIE_BOMB_DISTANCE,
 * reports the blast position and removes the object after 0.5 s.
 */
using UnityEngine;
using System;
using System.Collections;

public class ZombieBombScript : ZombieScript 
{
	public const float					ZOMBIEBOMB_DAMAGE = 50.0f;
	public AudioClip					m_sndBomb;
	
	public override void SetMoveEnd() 
	{
		m_bMoveEnd	= true;
		// Arriving at the line is handled as a non-headshot death, so the bomb still explodes
		// there.
		StartCoroutine(DeadZombie(false));
	}

	public override void ProcessDie(bool bHead)
	{
		if(0.0f > Energy && false == m_bDie)
		{
			// Set before the coroutine so that a second lethal hit cannot start another explosion.
			m_bDie	= true;
			EndDamageView();
			StartCoroutine(DeadZombie(bHead, false));
		}
	}

	

	public override IEnumerator DeadZombie(bool bHeadShot, bool bComboShot = false)
	{
		gameObject.layer	= (int)LAYERGROUP.DEFUALT_LAYER;	
		
		if(0 < transform.GetChildCount())
		{
			transform.GetChild(0).gameObject.layer	= (int)LAYERGROUP.DEFUALT_LAYER;
		}
		
		// Each yield waits one frame, spreading the layer change, the death report and the
		// animation across separate frames.
		yield return null;
		
		m_objZombieManager.ZombieDead(bHeadShot, false);
		
		yield return null;

		animation.Play("Zombie_bomb_die");	
		
		if(bHeadShot)
		{
			animation.Play(m_strAniHeadShotDie);
		}
		else
		{			
			// The integer RandomRange excludes its upper bound, so every index into m_strAniDie is
			// valid.
			int		iRandDie	= UnityEngine.Random.RandomRange(0, m_strAniDie.Length);
			String	strAniDie	= m_strAniDie[iRandDie]; 
			animation.Play(strAniDie);
		}

		// Damage to the user depends only on straight-line distance at the moment of the blast.
		if(ZombieManagerScript.ZOMBIE_BOMB_DISTANCE > Vector3.Distance(transform.position, m_objUser.transform.position))
		{
			m_sUser.Damage(ZOMBIEBOMB_DAMAGE, transform.position, ZOMBIEGROUP.ZOMBIE_BASE);
		}
		m_objZombieManager.ZombieBomb(transform.position, bHeadShot);
		
		audio.clip	= m_sndBomb;
		audio.Play();
		Destroy(gameObject, 0.5f);
	}

}
