/*
 * Scales a target gun's local X and Y up to 1.5 over about one second, then loads the Sim scene.
 * SetGun must be called before OnStart.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Xml.Schema;

public class SelectEndScript : MonoBehaviour 
{
	GameObject m_objTargetGun;
	bool m_bScale;
	float m_fSpeed;
	
	void Start () 
	{
		
	}
	
	void SetGun(GameObject objTargetGun)
	{
		m_objTargetGun = objTargetGun;
	}
	
	public void OnStart()
	{
		m_bScale = true;
		
		float fDist = 1.5f - m_objTargetGun.transform.localScale.x;
		// The rate covers the gap in one second, so a gun starting at 1.0 grows by 0.5 per second.
		m_fSpeed = fDist / 1.0f;
	}
	
	void EndComplete()
	{
		Application.LoadLevel("Sim");
	}

	void Update () 
	{
		if(m_bScale)
		{
			Vector3 vScale = m_objTargetGun.transform.localScale;
			vScale.x += m_fSpeed * Time.deltaTime;
			vScale.y += m_fSpeed * Time.deltaTime;
			
			if(1.5f < vScale.x)
			{
				vScale.x = 1.5f;
				vScale.y = 1.5f;
				m_bScale = false;
				EndComplete();
			}
			m_objTargetGun.transform.localScale = vScale;
		}
	}
}
