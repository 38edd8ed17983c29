/*
 * Positions and scales this object for several layouts; every method is private, so only
 * name-based calls such as SendMessage reach them.
 */
using UnityEngine;

public class SelectSmallGunScript : MonoBehaviour 
{
	public float m_fWeaponInformationSize = 1.5f;
	public float m_fWeaponUpgradeSize = 0.5f;
	
	public float m_fMissionTitleSize = 0.3f;
	public Vector3 m_vMissionTitlePos = new Vector3(50,0,0);
	
	public float m_fMissionSize = 0.3f;
	public Vector3 m_vMissionPos = new Vector3(0,0,-30);
	
	/// <summary>
	/// Multiplies rather than sets, so repeated calls compound: two calls at 1.5 turn a scale of 1
	/// into 2.25.
	/// </summary>
	private void SetInformationSize()
	{
		transform.localScale *= m_fWeaponInformationSize;
	}
	
	private void SetMissionSelectTitle()
	{
		transform.localPosition = m_vMissionTitlePos;
		transform.localScale = new Vector3(m_fMissionTitleSize,m_fMissionTitleSize,1f);
	}
	
	private void SetMissionSelect()
	{
		transform.localPosition = m_vMissionPos;
		transform.localScale = new Vector3(m_fMissionSize,m_fMissionSize,1f);
	}
	
	private void SetUpgradeSize()
	{
		transform.localScale *= m_fWeaponUpgradeSize;
	}
}
