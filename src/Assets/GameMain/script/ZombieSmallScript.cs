/*
 * A small variant that barks on Show, takes body hits without the iron-bullet check, and dies with
 * a random dog sound, with each kill reported to DeadZombie as both a headshot and a combo.
 */
using UnityEngine;

public class ZombieSmallScript : ZombieScript
{
	public AudioClip m_sndDog;
	public AudioClip[] m_arrSndDogDie;
	
	public override void Show()	
	{
		base.Show();
		
		audio.PlayOneShot( m_sndDog );
	}
	
	
	public override bool Damage(float fDamage)
	{
		if ( m_bDie )
		{
			return false;
		}
		
		if ( m_bHide )
		{
			return false;
		}
		
		if ( m_zMove == ZOMBIE_MOVE.MOVE_CHANGESPEED || m_zMove == ZOMBIE_MOVE.MOVE_CHANGESPEEDSIDE )
		{
			SendMessage( "ChangeSpeed" );	
		}
		
		Energy -= fDamage;
		
		if ( 0.0f > Energy )
		{
			// Body kills are passed on as headshots.
			ProcessDie( true );
		}
		else
		{
			StartDamage();
			audio.clip = sndHitBody;
			audio.Play();
		}
		
		return true;		
	}
	
	public override void ProcessDie( bool bHead )
	{	
		if ( 0.0f > Energy && !m_bDie )
	 	{
			m_bDie					= true;
			
			int iRand				= Random.RandomRange( 0, m_arrSndDogDie.Length );
			audio.clip				= m_arrSndDogDie[iRand];
			audio.Play();
			
			EndDamageView();

			StartCoroutine(DeadZombie( bHead, true ));
		}
	}
}
