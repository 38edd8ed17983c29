/*
 * Drives a boss zombie that wanders between random points, periodically stops to expose a weak
 * point, and then either staggers backward or dashes to the end line, while spawning minions on a
 * timer. Update hands each frame to whichever phase method the UpdateMove delegate holds. The
 * usual cycle is UpdateBase, with UpdateDefault pauses, then SetAttack and UpdateWait; from there
 * it goes to UpdateFail or to UpdateDash and UpdateAttack, and back through SetUpdateBase. m_fTime
 * is shared by all phases and is reset at phase changes. Awake must run before Start, because
 * TargetHide uses the weak-point object that Awake creates.
 */
using UnityEngine;

public class ZombieBossBigScript : ZombieScript {

    delegate void ProcessMove();
    bool		m_bBossDamage;
    GameObject	m_obtTarget;
    float		m_fCalulateTime;
    float		m_fDamageTime = 0.5f;
    public int	AttackCount = 10;

    public GameObject[]	m_arrRespawn10;
    public GameObject[] m_arrRespawn20;
    public GameObject[] m_arrRespawn30;
    GameObject[]		m_arrRespawn;
    public float[]		ArrRespawnTime = new float[]{1f,1f,1f};
    public float[]		ArrEnergy = new float[]{1000f, 1300f, 1600f};
    public float[]		ArrAttckWaitTime = new float[]{3f, 2.5f, 2f};
    public float[]		ArrMovingTime = new float[]{6f, 6f, 6f};
    public float[]		ArrAttckDamage = new float[]{35f, 45f, 55f};

    public float[]		ArrMoveSpeed_Width = new float[]{0.3f, 0.5f, 0.7f};
    public float[]		ArrMoveSpeed_Deep = new float[]{3f, 4f, 5f};
    public float		m_fMoveSpeed_Dash = 15f;
    public float		m_fFailDistance = 2f;
    public float		m_fFailMoveTime = 0.5f;
    public float		m_fFailMoveDecreaseRate = 0.8f;

    GameObject	m_objHpGage;
    float		m_fGaugeSize;
    float		m_fTotalHp;

    public AudioClip[]	m_arrBossIn;
    public AudioClip[]	m_arrBossOut;

    public GameObject	m_objWeakPoint;
    Vector3		m_vecFirstPos;
    Vector3		m_vMoveTarget;
    float		m_fMoveSpeed_Width;
    float		m_fMoveSpeed_Deep;
    float		m_fFailSpeed_Fail;

    bool		m_bRespawn;
    float		m_fRespawnTime;
    float		m_fTargetRespawnTime;
    int			m_iAttackCount;
    float		m_fAttackWaitTime;

    float		m_fMovingTime;

    int			m_iMoveCount;
    float		m_fDefaultTime;

    float		m_fDirX;
    float		m_fDirZ;

    Renderer[]	m_arrTargetTimer;

    ProcessMove UpdateMove;

    bool m_bBossMoveEnd;

    public struct Stemp {
        public float a;
        public float b;
    }

    public override void Awake ()
    {
        base.Awake();

        // Creates the weak-point object as a child at the boss's origin, raising its render queue
        // by one so it draws after materials left at the default queue.
        m_obtTarget = Instantiate(m_objWeakPoint) as GameObject;
        m_obtTarget.transform.parent = transform;
        m_obtTarget.transform.localPosition = new Vector3();
        m_obtTarget.renderer.material.renderQueue += 1;

        // Unity's GetComponentsInChildren also returns the root object's own renderer, so the
        // array covers the weak point and all its child renderers, which TargetView uses as a
        // countdown.
        m_arrTargetTimer = m_obtTarget.GetComponentsInChildren<Renderer>();
        for(int i = 0; i < m_arrTargetTimer.Length; ++i)
        {
            m_arrTargetTimer[i].sharedMaterial = m_obtTarget.renderer.material;
            m_arrTargetTimer[i].material.renderQueue += 1;
        }

        TargetHide();
    }

    void SetScript(bool bOn)
    {
    }

    public override void Start () {
        m_vecFirstPos = transform.position;
        m_cColor = m_sprite.color;
        DefaultAnimation();

        // Minions spawn only while m_bRespawn is true; SetDamage below keeps it as the opposite of
        // the weak-point phase.
        m_bRespawn = true;

        SetDamage(false);
        SetElement();

        TargetHide();

        MoveRand();
        SetUpdateBase();

        m_objHpGage = GameObject.Find("BossGuage").gameObject;
        m_fGaugeSize = m_objHpGage.transform.localScale.x;
        // Captured after SetElement has applied the stage and difficulty values, so the gauge
        // ratio is measured against the scaled energy.
        m_fTotalHp = Energy;

    }

    void SetElement()
    {
        // Stage 10, 20 or 30 selects index 0, 1 or 2 into every per-stage array; any other stage
        // leaves the index at 0. For example, stage 20 gives 1300 energy, a 2.5 s wait, 45 damage
        // and a depth speed of 4.
        m_iAttackCount = AttackCount;
        int nStack = 0;
        if(GameManager.instance.Stage == 10)
        {
            m_arrRespawn = m_arrRespawn10;
            nStack = 0;
        }
        else if(GameManager.instance.Stage == 20)
        {
            m_arrRespawn = m_arrRespawn20;
            nStack = 1;
        }
        else if(GameManager.instance.Stage == 30)
        {
            m_arrRespawn = m_arrRespawn30;
            nStack = 2;
        }
        m_fAttackWaitTime = ArrAttckWaitTime[nStack];
        m_fMovingTime = ArrMovingTime[nStack];
        Energy = ArrEnergy[nStack];
        UpgradeBossEnergy();

        m_fTargetRespawnTime = ArrRespawnTime[nStack];
        m_fAttackDamage = ArrAttckDamage[nStack];
        m_fMoveSpeed_Width = ArrMoveSpeed_Width[nStack];
        m_fMoveSpeed_Deep = ArrMoveSpeed_Deep[nStack];
    }

    /// <summary>
    /// Scales energy by the manager's difficulty factor and rounds down. For example, a factor of
    /// 0.25 turns 1300 into 1625.
    /// </summary>
    protected void UpgradeBossEnergy()
    {
        Energy *= 1f + m_objZombieManager.DifficultyEnergy();
        Energy = Mathf.Floor(Energy);
    }

    /// <summary>
    /// Resets m_fTime so the moving time counts from here, and picks a fresh waypoint before
    /// handing control to UpdateBase.
    /// </summary>
    void SetUpdateBase()
    {
        m_iMoveCount = 0;
        m_fTime = 0.0f;
        MoveRand();
        UpdateMove = UpdateBase;
    }

    public void TargetHide()
    {
        m_obtTarget.renderer.enabled = false;
        // Moving the weak point to the default layer while hidden keeps it out of the zombie-body
        // layer that it joins in TargetShow.
        m_obtTarget.layer = (int)LAYERGROUP.DEFUALT_LAYER;
        for(int i = 0; i < m_arrTargetTimer.Length; ++i)
        {
            m_arrTargetTimer[i].enabled = false;
        }
    }

    public void TargetShow()
    {
        m_obtTarget.renderer.enabled = true;
        m_obtTarget.layer = (int)LAYERGROUP.ZOMBIE_BODY;
        // Restarting the clock and the head-shot count here gives each weak-point phase a full
        // wait time and a full AttackCount.
        m_fTime = 0.0f;
        m_iAttackCount = AttackCount;
        for(int i = 0; i < m_arrTargetTimer.Length; ++i)
        {
            m_arrTargetTimer[i].enabled = true;
        }
    }

    void Respawn()
    {
        // The spawn keeps the chosen prefab's y and z but takes the boss's x, clamped to
        // ±MAX_SIDE, so minions appear in the boss's lane.
        GameObject objRespawn = m_arrRespawn[UnityEngine.Random.RandomRange(0, m_arrRespawn.Length)];

        Vector3 vecPos = objRespawn.transform.position;
        vecPos.x = transform.position.x;
        if(ZombieManagerScript.MAX_SIDE < vecPos.x)
            vecPos.x = ZombieManagerScript.MAX_SIDE;
        if(-ZombieManagerScript.MAX_SIDE > vecPos.x)
            vecPos.x = -ZombieManagerScript.MAX_SIDE;

        GameObject obtSpawn = Instantiate(objRespawn, vecPos, objRespawn.transform.rotation) as GameObject;
        obtSpawn.transform.parent = m_objZombieManager.transform;
        // The new zombie is configured through messages, and ViewProcess is sent last, after its
        // manager, id, move and user are set.
        obtSpawn.SendMessage("SetManager", m_objZombieManager);
        obtSpawn.SendMessage("SetiD", 1);
        obtSpawn.SendMessage("SetMove", m_zMove);

        obtSpawn.SendMessage("SetUser", m_objUser);


        obtSpawn.SendMessage("ViewProcess");
        m_objZombieManager.SendMessage("RespawnZombie", 1);
    }

    public override void Show()
    {
        base.Show();

        int nClipNum = UnityEngine.Random.RandomRange(0, m_arrBossIn.Length);
        audio.clip = m_arrBossIn[nClipNum];
        audio.Play();

        TargetHide();
    }

    void SetGauge()
    {
        // The gauge width is the remaining fraction of m_fTotalHp, floored at zero. For example,
        // 650 of 1300 halves the original scale.
        float fRate = Energy / m_fTotalHp;

        Vector3 scale = m_objHpGage.transform.localScale;
        if(fRate < 0f)
            fRate = 0f;
        scale.x = m_fGaugeSize * fRate;

        m_objHpGage.transform.localScale = scale;
    }

    public override void LateUpdate()
    {
        base.LateUpdate();

        // The timer keeps running even while respawning is off, so when the weak-point phase ends
        // with the timer past its target, a minion spawns on the first frame.
        m_fRespawnTime += Time.deltaTime;
        if(m_bRespawn && m_fRespawnTime > m_fTargetRespawnTime)
        {
            Respawn();
            m_fRespawnTime = 0f;
        }
    }

    protected void SetDamage(bool bDamage)
    {
        m_bBossDamage = bDamage;
        // The weak-point phase and minion spawning are mutually exclusive.
        m_bRespawn = !bDamage;
        if(m_bBossDamage)
            TargetShow();
        else
            TargetHide();
    }

    void SetSpeed(float fSpeed)
    {
        return;
    }

    public override void ProcessDie(bool bHead)
    {
        // The m_bDie guard ensures the death sequence runs only once, even if later hits drive
        // energy further down.
        if(Energy <= 0 && !m_bDie)
        {
            Energy = 0f;
            SetGauge();
            int nClipNum = UnityEngine.Random.RandomRange(0, m_arrBossOut.Length);
            audio.clip = m_arrBossOut[nClipNum];
            audio.Play();
            EndDamageView();
            TargetHide();
            animation.Play("Zombie_fat_die");
            m_bRespawn = false;
            DeadBoss();
        }
    }

    public void DeadBoss()
    {
        // Halves the game speed and moves the boss and its first child to the default layer, then
        // tells the manager to kill all zombies.
        Time.timeScale = 0.5f;
        gameObject.layer = (int)LAYERGROUP.DEFUALT_LAYER;
        if(0 < transform.GetChildCount())
            transform.GetChild(0).gameObject.layer = (int)LAYERGROUP.DEFUALT_LAYER;
        m_bDie = true;   
        m_objZombieManager.SendMessage("AllKill");
    }

    public override void ViewDamage()
    {
        if(m_bDamage)
        {
            m_fCalulateTime += Time.deltaTime;

            Vector3 vecDamage = m_sprite.offset;
            // Shrinks the sprite's horizontal offset by m_fDamageMoveDecrease per second and flips
            // its sign every frame, which shakes the sprite while it is tinted red.
            float fDistanceX = Mathf.Abs(vecDamage.x);
            fDistanceX -= Time.deltaTime * m_fDamageMoveDecrease;

            if(0 < vecDamage.x)
                fDistanceX *= -1;
            vecDamage.x = fDistanceX;
            m_sprite.SetOffset(vecDamage);

            m_sprite.SetColor(Color.red);

            // After m_fDamageTime (0.5 s by default) the shake ends and the original color saved
            // in Start is restored.
            if(m_fDamageTime < m_fCalulateTime)
            {
                m_fCalulateTime = 0;
                EndDamageView();
                m_sprite.SetColor(m_cColor);
            }
        }
    }

    public override void Update () {

        if (!m_bOn)
        {
            return;
        }

        if (m_bDie)
        {
            UpdateDie();
            return;
        }

        if(m_bHide)
        {
            // A hidden boss waits until the manager's elapsed time passes m_fViewTime, then Show
            // plays an entry clip.
            if(m_objZombieManager.GetZombieTiem() > m_fViewTime)
            {
                Show();
            }
            return;
        }

        Appearance();

        m_fTime += Time.deltaTime;

        // Phase logic runs only after the appearance has finished.
        if (!m_bAppearance)
        {
            UpdateMove();
        }
    }

    void UpdateBase()
    {
        // The switch to the attack phase is checked only when a waypoint is reached, so the boss
        // always finishes its current leg first.
        if(m_bBossMoveEnd)
        {
            if(m_fMovingTime < m_fTime)
            {
                SetAttack();
                return;
            }
            else
            {
                MoveRand();
            }
        }
        else
        {
            Move();
        }
    }

    void UpdateDefault()
    {
        // m_fTime keeps running during the pause. Setting m_bBossMoveEnd lets UpdateBase, on the
        // next frame, either start an attack or choose a new waypoint.
        if(m_fDefaultTime < m_fTime)
        {
            UpdateMove = UpdateBase;
            m_bBossMoveEnd = true;
            DefaultAnimation();
        }
    }

    void SetAttack()
    {
        m_fTime = 0f;
        UpdateMove = UpdateWait;
        // Exposes the weak point and stops spawning. m_fTime is zeroed both here and in
        // TargetShow, so TargetView and the wait both count from this frame.
        SetDamage(true);
        SetJumpAni((int)JUMPANI.IDLE);
    }

    void UpdateWait()
    {
        TargetView();

        // Enough head shots during the wait cancel the dash. With the defaults, the stagger covers
        // 2 units in about 0.5 s, giving a starting speed of 4 per second, and its target z is
        // capped at the boss's starting z.
        if(m_iAttackCount <= 0)
        {
            animation.Play("Zombie_fat_fail");
            SetDamage(false);
            UpdateMove = UpdateFail;
            m_fFailSpeed_Fail = m_fFailDistance / m_fFailMoveTime;
            m_vMoveTarget.z = transform.position.z + m_fFailDistance;
            if(m_vecFirstPos.z < m_vMoveTarget.z)
            {
                m_vMoveTarget.z = m_vecFirstPos.z;
            }
            return;
        }

        // If the wait expires first, the weak point hides and the boss charges the end line.
        if(m_fAttackWaitTime < m_fTime)
        {
            SetDamage(false);
            DefaultAnimation();
            UpdateMove = UpdateDash;
        }
    }

    void UpdateFail()
    {
        Vector3 vecPos = transform.position;
        vecPos.z += m_fFailSpeed_Fail * Time.deltaTime;
        // The speed drops by 0.8 per second and never goes below zero, while the position is
        // clamped at the stagger target. The phase ends when the fail animation stops playing.
        m_fFailSpeed_Fail -= m_fFailMoveDecreaseRate * Time.deltaTime;
        if(0f > m_fFailSpeed_Fail)
            m_fFailSpeed_Fail = 0f;

        if(m_vMoveTarget.z < vecPos.z)
        {
            vecPos.z = m_vMoveTarget.z;
        }

        transform.position = vecPos;

        if (!animation.IsPlaying("Zombie_fat_fail"))
        {
            SetUpdateBase();
        }
    }

    void UpdateDie()
    {
        if (!animation.IsPlaying("Zombie_fat_die")) {
            // Removal waits until the death animation has finished, then reports the death to the
            // manager and destroys the boss.
            m_objZombieManager.ZombieDead(true, false);
            Destroy(gameObject);
        }
    }

    void UpdateDash()
    {
        Vector3 vecPos = transform.position;

        // The exact-equality check skips movement once the clamp below has set z to the line.
        if(vecPos.z == END_ZOMBIE_LINE)
            return;

        vecPos.z -= m_fMoveSpeed_Dash * Time.deltaTime;
        // At 15 units per second toward lower z, the boss clamps at END_ZOMBIE_LINE, plays its
        // attack animation and switches to UpdateAttack.
        if(END_ZOMBIE_LINE >= vecPos.z)
        {
            vecPos.z = END_ZOMBIE_LINE;
            animation.Play(m_strAniAttack);
            UpdateMove = UpdateAttack;
        }
        transform.position = vecPos;
    }

    void UpdateAttack()
    {
        if(!animation.IsPlaying(m_strAniAttack))
        {
            SetUpdateBase();
        }
    }

    public override bool Damage(float fDamage)
    {
        if(m_bDie)
            return false;
        if(m_bHide)
            return false;

        // Body hits are scaled by ZOMBIEBOSS_DAMAGE_RATE and land even outside the weak-point
        // phase. ProcessDie is called here only when energy goes strictly below zero.
        Energy -= fDamage * ZombieManagerScript.ZOMBIEBOSS_DAMAGE_RATE;
        SetGauge();
        if(0f > Energy)
        {
            ProcessDie(false);
        }
        else
        {
            StartDamage();
            audio.clip = sndHitBody;
            audio.Play();
        }
        
        return true;
    }

    public override void HeadShot(float fDamage)
    {
        // Head shots count only while the weak point is exposed, and each one lowers the count
        // that UpdateWait checks.
        if(!m_bBossDamage)
            return;

        m_iAttackCount -= 1;
        Energy -= fDamage;
        SetGauge();
        StartDamage();
        if(0 >= Energy)
        {
            ProcessDie(true);
        }
        else
        {
            audio.clip = sndHitHeadShot;
            audio.Play();
        }
    }

    void TargetView()
    {
        // Maps elapsed wait time onto the renderer array and disables every renderer up to that
        // index. For example, a 2.5 s wait with 5 renderers at m_fTime 1.0 gives index 2, so
        // renderers 0 to 2 are off.
        int nTime = (int)( m_fTime / m_fAttackWaitTime * m_arrTargetTimer.Length);

        for(int i = 0; i < m_arrTargetTimer.Length; ++i)
        {
            if(nTime >= i && m_arrTargetTimer[i].enabled)
            {   
                m_arrTargetTimer[i].enabled = false;
            }
        }
    }

    void Move()
    {
        Vector3 vecPos = transform.position;
        vecPos.x += m_fMoveSpeed_Width * Time.deltaTime * m_fDirX;
        vecPos.z += m_fMoveSpeed_Deep * Time.deltaTime * m_fDirZ;
        bool bEndX = false;
        bool bEndZ = false;

        // Each axis is treated as arrived once it passes its target in the travel direction; it is
        // then clamped there. The leg ends only when both axes have arrived.
        if(1f == m_fDirX)
        {
            if(vecPos.x > m_vMoveTarget.x)
            {
                vecPos.x = m_vMoveTarget.x;
                bEndX = true;
            }
        }
        else
        {
            if(vecPos.x < m_vMoveTarget.x)
            {
                vecPos.x = m_vMoveTarget.x;
                bEndX = true;
            }
        }


        if(1f == m_fDirZ)
        {
            if(vecPos.z > m_vMoveTarget.z)
            {
                vecPos.z = m_vMoveTarget.z;
                bEndZ = true;
            }
        }
        else
        {
            if(vecPos.z < m_vMoveTarget.z)
            {
                vecPos.z = m_vMoveTarget.z;
                bEndZ = true;
            }
        }

        transform.position = vecPos;

        if(bEndX && bEndZ)
        {
            m_iMoveCount++;

            // The integer overload excludes its upper bound, so this gives 2 or 3. After that many
            // legs the boss pauses, and RandomRange(1, 2) always adds exactly 1 second.
            int nDefault = UnityEngine.Random.RandomRange(2, 4);
            if(nDefault <= m_iMoveCount)
            {
                m_iMoveCount = 0;
                UpdateMove = UpdateDefault;
                animation.Play("Zombie_fat_default");
                m_fDefaultTime = m_fTime + UnityEngine.Random.RandomRange(1, 2);
            }
            else
            {
                m_bBossMoveEnd = true;
                
            }
        }
    }

    void MoveRand()
    {
        m_bBossMoveEnd = false;

        m_vMoveTarget.x = UnityEngine.Random.RandomRange(-ZombieManagerScript.MAX_SIDE, ZombieManagerScript.MAX_SIDE);
        // The waypoint depth lies between the starting z and END_ZOMBIE_LINE. Each direction is ±1
        // and is taken from the current position; when the position equals the target, the
        // direction is +1.
        m_vMoveTarget.z = UnityEngine.Random.RandomRange(m_vecFirstPos.z, END_ZOMBIE_LINE);
        Vector3 vecPos = transform.position;
        m_fDirX = vecPos.x > m_vMoveTarget.x ? -1f : 1f;
        m_fDirZ = vecPos.z > m_vMoveTarget.z ? -1f : 1f;
    }
}
