using UnityEngine;

public class ItemScript : MonoBehaviour
{
	private bool			m_bDown;
	private float 			m_fHeight = -0.5f;

	// Use this for initialization
	void Start ()
	{
		// Starts inactive: no Update, no falling and no collider.
		SetScript( false );
	}
	
	/**
	 * @brief	스크립트 활성화 비활성화
	 */
	private void 		SetScript( bool bOn )
	{
		ItemScript 	 itemScript = GetComponent( "ItemScript" ) as ItemScript;
		itemScript.enabled = bOn;
		
		m_bDown = bOn;
		
		collider.enabled = bOn;
	}
	
	/**
	 * @brief	Damage Item
	 */
	private void		Damage( GameObject objTarget )
	{
		//Gun Script
		Destroy( gameObject );
		objTarget.SendMessage( "UpHp" );
	}
	
	
	/**
	 * @brief	아래로 내려옴
	 */
	private void		DownMove()
	{
		if( m_bDown )
		{
			Vector3	vPos = transform.position;
			// Falls one unit per second until it reaches y = -0.5.
			vPos.y -= Time.deltaTime;
			
			//떨어지면 정지
			if( m_fHeight > vPos.y )
			{
				vPos.y = m_fHeight;
				m_bDown = false;
			}
			
			transform.position = vPos;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		DownMove();
	}
}
