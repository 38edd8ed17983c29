/*
 * A test zombie whose Start redoes part of Awake's setup and whose Update skips the on and hidden
 * checks, reapplying each listed sprite's own color every frame and attacking once it has arrived.
 */
using UnityEngine;

public class ZombieTestScript : ZombieScript
{
	public Sprite[]	m_arrColorTransFrom;
	
	public override void Start()
	{
		m_bMoveEnd			= false;
		m_fTime				= 0.0f;
		m_bAppearance		= true;
		
		SItem itemTemp		= GameManager.instance.ItemData[0];
		m_bIronBullet		= itemTemp.Equip;	
		
		m_fWaitTimeAttack	= 0.0f;
	}
	
	public override void Update()
	{
		m_fTime += Time.deltaTime;
	
		for ( int iCnt = 0; iCnt < m_arrColorTransFrom.Length; iCnt++ )
		{
			m_arrColorTransFrom[iCnt].SetColor( m_arrColorTransFrom[iCnt].color );
		}
		
		if ( m_bMoveEnd )
		{
			Attack();
		}
	}
}
