/*
 * A carrier that patrols sideways at one unit per second, bouncing between -MAX_SIDE and MAX_SIDE,
 * until it is hit. The first hit plays a random death clip, drops m_gItem at the carrier's
 * position as an unparented object with its script enabled, and destroys the carrier a second
 * later.
 */
using UnityEngine;

public class ZombieSupplyScript : MonoBehaviour
{
	private int			m_iDir;
	public string[]		m_strAniDie;
	private bool		m_bDamage;
	public GameObject	m_gItem;
	
	private void Start()
	{
		m_bDamage	= false;
		m_iDir		= -1;
		animation.Play( "Zombie_bat_item" );
	}
	
	/// <summary>
	/// A Destroy message lands here and counts as a hit.
	/// </summary>
	private void Destroy()
	{
		Damage();	
	}


	private void Damage()
	{
		// Guards against a second drop and a second death clip.
		if ( m_bDamage )
		{
			return;
		}
		
		m_bDamage	= true;
		
		int	iRandDie	= Random.RandomRange( 0, m_strAniDie.Length );
		string	strAniDie	= m_strAniDie[iRandDie];
		
		animation.Play( strAniDie );
		
		m_gItem.transform.parent	= null;
		m_gItem.transform.position	= transform.position;
		
		m_gItem.SendMessage( "SetScript", true );
		
		Destroy( gameObject, 1.0f );
	}
	
	private void SideMove()
	{
		Vector3 vecPos	= transform.position;
		vecPos.x        += m_iDir * Time.deltaTime;
		
		if ( -ZombieManagerScript.MAX_SIDE > vecPos.x )
		{
			vecPos.x = -ZombieManagerScript.MAX_SIDE;
			m_iDir	 *= -1;
		}
		else if ( ZombieManagerScript.MAX_SIDE < vecPos.x )
		{
			vecPos.x = ZombieManagerScript.MAX_SIDE;
			m_iDir	 *= -1;
		}
		
		transform.position = vecPos;
	}

	private void Update()
	{
		if ( m_bDamage )
		{
			return;
		}
		
		SideMove();	
	}
}
