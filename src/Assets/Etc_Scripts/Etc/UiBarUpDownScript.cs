/*
 * Slides this object up by m_fUp from its starting local height, or back down to it, at
 * m_fMoveSpeed units per second, in the direction chosen by SetMove.
 */
using UnityEngine;

public class UiBarUpDownScript : MonoBehaviour {

	Vector3 m_vecFirstPos;
	GameObject m_objAdmob;
	
    bool    m_bMoveUp;
    public float    m_fUp = 72.0f;
    public float    m_fMoveSpeed = 400.0f;
	
	void Awake () 
    {
        m_vecFirstPos = transform.localPosition;
	}
	
	void Update () 
    {
		if ( m_bMoveUp )
            MoveUp();    
        else
            MoveDown();
    }
    
    void SetMove ( bool bUp )
    {
        m_bMoveUp = bUp;
    }
    
    /// <summary>
    /// Clamped at the top. At 400 units per second and 1/60 s frames it climbs about 6.67 per frame
    /// and reaches 72 in 11 frames.
    /// </summary>
    void MoveUp ( )
    {
        if ( m_vecFirstPos.y + m_fUp >= transform.localPosition.y )
        {
            Vector3 vecPos = transform.localPosition;
         
            vecPos.y += Time.deltaTime * m_fMoveSpeed;
         
            if ( m_vecFirstPos.y + m_fUp < vecPos.y )
                vecPos.y =  m_vecFirstPos.y + m_fUp;
            
            transform.localPosition = vecPos;   
        }
        
    }
	
	  void MoveDown ( )
    {
        
        // Stops and clamps at the height stored in Awake.
        if ( m_vecFirstPos.y <= transform.localPosition.y )
        {
            Vector3 vecPos = transform.localPosition;
         
            vecPos.y -= ( Time.deltaTime * m_fMoveSpeed );
         
            if ( m_vecFirstPos.y > vecPos.y )
                vecPos.y =  m_vecFirstPos.y;
            
            transform.localPosition = vecPos;
        }
    }
}
