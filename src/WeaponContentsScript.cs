/*
 * Tells m_objScroll that scrolling is done once this renderer is seen by no camera.
 */
using UnityEngine;

public class WeaponContentsScript : MonoBehaviour
{
    public GameObject m_objScroll;

    void OnBecameInvisible()
    {
        m_objScroll.SendMessage("CompleteScroll");
    }
	
}
