/*
 * A ZombieScript variant that plays a bat sound on Show and, in LateUpdate, adjusts a second
 * sprite along with the main one. It handles damage and death itself. Damage ignores dead or
 * hidden zombies, sends ChangeSpeed for the two speed-change move types, and kills only once
 * energy drops below zero.
 */
using UnityEngine;

public class ZombieBatScript : ZombieScript 
{
	public Sprite	m_SubSprite;
	public AudioClip		m_sndBat;

	public override void Show()
	{
		base.Show();
	
		audio.PlayOneShot(m_sndBat);
	}

	public override void LateUpdate() 
	{
		if(m_sprite)
		{
			m_sprite.SetLeftPixel();	
		}
		
		if(m_SubSprite)
		{
			m_SubSprite.SetLeftPixel();				
		}

		ViewDamage();
		ChangeColor();
	}			
	// 박쥐는 죽을때 따로 처리해야하기 때문에 overide
	public override bool Damage(float fDamage)
	{
		if(m_bDie)
		{
			return false;
		}

		if(m_bHide)
		{
			return false;
		}

		if(ZOMBIE_MOVE.MOVE_CHANGESPEED == m_zMove || ZOMBIE_MOVE.MOVE_CHANGESPEEDSIDE == m_zMove)
		{
			SendMessage("ChangeSpeed");
		}
		
		Energy	-= fDamage;
		// Energy of exactly 0 survives with hit feedback; death needs a negative value.
		if(0.0f > Energy)   
		{
			ProcessDie(true);
		}
		else
		{   
			StartDamage();		
			audio.clip	= sndHitBody;
			audio.Play();
		}
	
		return true;
	}

	public override void ProcessDie(bool bHead)
	{	
		if(0.0f > Energy && false == m_bDie)
		{
			// m_bDie is set before the coroutine starts, so later hits return early and death is
			// processed once.
			m_bDie	= true;		
			audio.clip	= sndDie;
			audio.Play();
			
			EndDamageView();
			
			// true is passed as the combo-shot argument of DeadZombie.
			StartCoroutine(DeadZombie(bHead, true));

		}
	}
}
