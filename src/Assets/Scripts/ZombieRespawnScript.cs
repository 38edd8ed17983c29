/*
 * A zombie that spawns a batch of other zombies once it passes a set depth. Update runs the usual
 * hide, show and appearance flow and attacks after movement ends. It starts the Respawn coroutine
 * once, when z first drops below m_fRespawnZ. Each spawned zombie is set up by messages, parented
 * under the zombie manager and starts with half its energy; the manager is then told how many
 * joined.
 */
using UnityEngine;
using System.Collections;

public class ZombieRespawnScript : ZombieScript
{
    public GameObject m_objRespawnZombie;
    public AudioClip m_sndRespawn;
    public int m_iCount;
    public float m_fRespawnZ;
    public string m_strTargetRespawn;
    public string m_strRespawn;

    private bool m_bRespawn;

    public override void Start()
    {
        m_bMoveEnd = false;
        m_fWaitTimeAttack = 0;
        m_bRespawn = false;
    }

    protected IEnumerator Respawn()
    {
        animation.Play(m_strRespawn);

        Vector3 vPos = transform.position;

        for (int i = 0; i < m_iCount; i++)
        {
            Vector3 vTemp = vPos;
            // Each spawn is jittered by up to 0.3 in x and z, and only x is clamped to ±MAX_SIDE.
            vTemp.x = vTemp.x + (Random.RandomRange(-0.3f, 0.3f));
            vTemp.z = vTemp.z + (Random.RandomRange(-0.3f, 0.3f));

            if (vTemp.x > ZombieManagerScript.MAX_SIDE)
            {
                vTemp.x = ZombieManagerScript.MAX_SIDE;
            }

            if (vTemp.x < -ZombieManagerScript.MAX_SIDE)
            {
                vTemp.x = -ZombieManagerScript.MAX_SIDE;
            }

            GameObject objTemp = (GameObject)Instantiate(m_objRespawnZombie, vTemp, m_objRespawnZombie.transform.rotation);

            objTemp.SendMessage("SetManager", m_objZombieManager);
            objTemp.SendMessage("SetiD", 1);
            objTemp.SendMessage("SetMove", m_zMove);
            objTemp.SendMessage("SetOrganic", m_iOrganic);
            objTemp.SendMessage("SetUser", m_objUser);
            objTemp.SendMessage("ViewTime", 0.0f);
            objTemp.SendMessage("ViewOrganic", m_iOrganic);

            objTemp.transform.parent = m_objZombieManager.transform;
            objTemp.animation.Play(m_strTargetRespawn);

            ZombieScript tScript = objTemp.GetComponent("ZombieScript") as ZombieScript;
            tScript.Energy /= 2;

            // Yielding spreads the spawns over consecutive frames, one per frame.
            yield return null;
        }

        audio.clip = m_sndRespawn;
        audio.Play();

        m_objZombieManager.SendMessage("RespawnZombie", m_iCount);

        // Once all are spawned, SetPause true is sent to this object's own components;
        // CompleteRespawn sends false to resume.
        SendMessage("SetPause", true);
    }

    private void CompleteRespawn()
    {
        SendMessage("SetPause", false);
    }

    public override void Update()
    {
        if (m_bOn == false)
        {
            return;
        }

        if (m_bHide)
        {
            if (m_objZombieManager.GetZombieTiem() > m_fViewTime)
            {
                Show();
            }
            return;
        }

        m_fTime = m_fTime + Time.deltaTime;

        Appearance();

        if (m_bRespawn == false)
        {
            // Fires on the first frame the zombie is nearer than m_fRespawnZ; m_bRespawn limits it
            // to one batch.
            if (m_fRespawnZ > transform.position.z)
            {
                m_bRespawn = true;
                StartCoroutine(Respawn());
            }
        }

        if (m_bMoveEnd)
        {
            Attack();
        }
    }
}
