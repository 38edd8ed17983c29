/*
 * When this object's renderer leaves every camera's view, it sends TouchDown to the assigned
 * scroll object.
 */
using UnityEngine;

public class WeaponNameScript : MonoBehaviour {
	public GameObject m_objScroll;
	void OnBecameInvisible() {
		m_objScroll.SendMessage("TouchDown");
	}
}
