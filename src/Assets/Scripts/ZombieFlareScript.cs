/*
 * A zombie that, on reaching the end of its move, spawns a bomb effect at a fixed world point,
 * triggers the user's flare reaction and is removed at once.
 */
using UnityEngine;
using System.Collections;

public class ZombieFlareScript : ZombieScript
{
    public GameObject m_effBomb;

    public override void SetMoveEnd()
    {
        m_bMoveEnd = true;
        EffectBomb();
        StartCoroutine(DeadZombie(false));
    }

    private void EffectBomb()
    {
        Vector3 vecPos = new Vector3(0, 0, 3.5f);

        Instantiate(m_effBomb, vecPos, transform.rotation);
        m_sUser.Flare();
    }

    public override IEnumerator DeadZombie(bool bHeadShot, bool bComboShot = false)
    {
        transform.parent = null;
        m_objZombieManager.ZombieDead(bHeadShot);
        Destroy(gameObject);

        yield return null;
    }
}
