using UnityEngine;

public class GunAnimationScript : MonoBehaviour
{
	private GunScript	m_sGunScript;
	
	//  Use this for initialization
	void Start ()
	{
		m_sGunScript = transform.parent.GetComponent< GunScript >();
	}
	
	//  기본 모양으로 변경
	void 	DefaultAnimation()
	{
		// Forwards to the parent GunScript, which stops the gun animation and plays the ready
		// clip.
		m_sGunScript.DefaultAnimation();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
