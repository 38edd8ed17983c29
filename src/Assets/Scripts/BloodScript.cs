using UnityEngine;

public class BloodScript : MonoBehaviour
{
	public float		m_fWaitTime;			//대기 시간
	private float		m_fTime;				//진행 시간
	private bool		m_bDamage;				//연출가동
	private FpsManagerScript	m_sFpsScript;	//데미지 효과 리셋용

	// Use this for initialization
	void Start ()
	{
		m_bDamage = false;
		renderer.enabled = false;
		m_sFpsScript = transform.parent.GetComponent< FpsManagerScript >();
	}
	
	//연출 가동
	public void		EffDamage()
	{
		m_bDamage = true;
		m_fTime = 0.0f;
		renderer.enabled = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_bDamage) {
			m_fTime += Time.deltaTime;
			if (m_fWaitTime > m_fTime) {
				//알파값 조절
				Color color = renderer.material.color;
				// Alpha fades linearly from 1 to 0 over m_fWaitTime. For example, a wait of 2 with
				// 0.5 elapsed gives 0.75. A wait of 0 skips this branch, so there is no division.
				color.a = 1.0f - (m_fTime / m_fWaitTime);
				renderer.material.color = color;
			} else {
				m_bDamage = false;
				renderer.enabled = false;
				// Lets the parent FpsManagerScript know the damage overlay has finished.
				m_sFpsScript.SetEffectDamage(false);
			}
		}
	}
}
