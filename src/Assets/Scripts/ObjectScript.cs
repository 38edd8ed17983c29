using UnityEngine;

public class ObjectScript : MonoBehaviour
{
	private float		m_fLeftX;
	private float		m_fRightX;
	private float		m_fSpeed;
	private int			m_iDir;
	
	// Use this for initialization
	void Start ()
	{
		// Starts moving toward the left bound.
		m_iDir = -1;
	}
	
	// Update is called once per frame
	void Update ()
	{
		//좌우로 움직이도록 구동
		Vector3		vPos = transform.position;
		vPos.x += m_fSpeed * m_iDir * Time.deltaTime;
		if( m_fLeftX > vPos.x )
		{
			vPos.x = m_fLeftX;
			// Clamps to the bound and reverses direction, so it ping-pongs between the limits.
			m_iDir *= -1;
		}
		else if( m_fRightX < vPos.x )
		{
			vPos.x = m_fRightX;
			m_iDir *= -1;
		}
		
		//위치 설정
		transform.position = vPos;
	}
	
	/**
	 * @brief	왼쪽 X 구함
	 */
	private void		SetLeft( float fLeft )
	{
		// Bounds are relative to the current position, so set them before the object moves.
		m_fLeftX = transform.position.x - fLeft;
	}
	
	/**
	 * @brief	오른쪽 X 구함
	 */
	private void		SetRight( float fRight )
	{
		m_fRightX = transform.position.x + fRight;
	}
	
	/**
	 * @brief	총 시간으로 속도를 설정
	 */
	private void		SetMove( float fTime )
	{
		float	fLength = m_fRightX - m_fLeftX;
		// Needs both bounds set first. For example, a span of 4 over 2 seconds gives 2 units/s.
		m_fSpeed = fLength / fTime;
	}
}
