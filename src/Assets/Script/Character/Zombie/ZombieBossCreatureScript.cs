/*
 * Drives a stage boss that hops around the field, periodically charges to the front line to
 * attack, spawns ordinary zombies, and exposes a timed weak point that must be shot to cancel an
 * attack. Update advances a shared clock m_fTime and calls whichever step the UpdateMove delegate
 * currently holds; each step swaps the delegate for the next, forming a state machine of wait,
 * jump, attack and fail phases. SetElement must run before m_fTotalHp is read in Start, because
 * the HP gauge scales against that total. SetDamage opens and closes the weak-point window, which
 * also pauses and resumes zombie spawning in LateUpdate.
 */
using System.Collections;
using UnityEngine;

public class ZombieBossCreatureScript : ZombieScript
{
    public float GRAVITY = 4f;
    private float m_fDamageTime = 0.5f;
    /// <summary>
    /// While false, Update skips UpdateMove; UpdateWait clears it and the JumpUp coroutine sets it
    /// again 0.2 seconds later.
    /// </summary>
    private bool m_bJump;
    public float fJumpTime = 0.5f;
    public float fDistanceUp = 1.4f;
    public float fNormalJump = 4f;
    /// <summary>
    /// True only during an attack's weak-point window; HeadShot ignores hits while it is false.
    /// </summary>
    private bool m_bBossDamage;
    /// <summary>
    /// Instance of m_objWeakPoint parented to the boss; it is on the ZOMBIE_BODY layer only while
    /// shown.
    /// </summary>
    private GameObject m_obtTarget;
    private float m_fCalulateTime;
    public GameObject[] m_arrRespawn10;
    public GameObject[] m_arrRespawn20;
    public GameObject[] m_arrRespawn30;
    private GameObject[] m_arrRespawn;
    private GameObject m_objHpGage;
    private float m_fGaugeSize;
    private float m_fTotalHp;
    public AudioClip[] m_arrBossIn;
    public AudioClip[] m_arrBossOut;
    public GameObject m_objWeakPoint;
    private Vector3 m_vecFirstPos;
    private Vector3 m_vMoveTarget;
    public Vector2[] ArrAttack;
    /// <summary>
    /// Cleared by SetDamage(true) and on death, so no zombies spawn while the weak point is open.
    /// </summary>
    private bool m_bRespawn;
    private float m_fRespawnTime;
    public float[] ArrRespawnTime = new float[]
    {
        1f,
        1f,
        1f
    };
    private float m_fTargetRespawnTime;
    public float[] ArrEnergy = new float[]
    {
        500f,
        750f,
        1000f
    };
    public float[] ArrMovingTime = new float[]
    {
        10f,
        10f,
        10f
    };
    private float m_fMovingTime;
    private float m_fVerticalSpeed;
    private float m_fDirX;
    private float m_fDirZ;
    public float[] ArrAttck1_WaitTime = new float[]
    {
        3f,
        3f,
        3f
    };
    public float[] ArrAttck2_WaitTime = new float[]
    {
        3f,
        3f,
        3f
    };
    public int[] ArrAttck1_AttackCount = new int[]
    {
        10,
        10,
        10
    };
    public int[] ArrAttck2_AttackCount = new int[]
    {
        10,
        10,
        10
    };
    /// <summary>
    /// Per-level hit counts copied from ArrAttck1_AttackCount and ArrAttck2_AttackCount; TargetShow
    /// loads the matching one into m_iAttackCount.
    /// </summary>
    private int m_iAttack1_Count;
    private int m_iAttack2_Count;
    /// <summary>
    /// Weak-point hits still needed to make the current attack fail; each HeadShot lowers it by
    /// one.
    /// </summary>
    private int m_iAttackCount;
    /// <summary>
    /// False while rising and true while falling in any of the arc steps.
    /// </summary>
    private bool m_bUp;
    /// <summary>
    /// Apex height of the current arc, measured as an offset from m_vecFirstPos.y.
    /// </summary>
    private float m_fUpY;
    private float m_fUpSpeed;
    public float m_fMoveSpeed_Width = 0.5f;
    public float m_fMoveSpeed_Deep = 4f;
    /// <summary>
    /// Z speed toward END_ZOMBIE_LINE during the attack charges, chosen so the distance is covered
    /// in the arc's planned duration.
    /// </summary>
    private float m_fFrontSpeed;
    private BossCreatureATTACK m_eAttack;
    /// <summary>
    /// Relative weights for choosing attack 1 or attack 2, overwritten from ArrAttack in
    /// SetElement.
    /// </summary>
    private float[] m_arrAttackRate = new float[]
    {
        50f,
        50f
    };
    private float m_fAttack1_Time = 3f;
    private float m_fAttack2_Time = 3f;
    /// <summary>
    /// Renderers of the weak point and its children; TargetView switches them off one by one as a
    /// countdown.
    /// </summary>
    private Renderer[] m_arrTargetTimer;
    /// <summary>
    /// The current state step; Update calls it each frame once the boss is visible and m_bJump is
    /// set.
    /// </summary>
    private ProcessMove UpdateMove;
    public override void Awake()
    {
        base.Awake();
        m_obtTarget = (GameObject)Object.Instantiate(m_objWeakPoint);
        m_obtTarget.transform.parent = transform;
        m_obtTarget.transform.localPosition = Vector3.zero;
        // Reading .material gives this renderer its own material instance, so the raised render
        // queue affects only the weak point.
        m_obtTarget.renderer.material.renderQueue++;
        m_arrTargetTimer = m_obtTarget.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < m_arrTargetTimer.Length; i++)
        {
            // Each timer piece takes the weak point's material and then raises its own instance's
            // queue by one, so the pieces draw after it.
            m_arrTargetTimer[i].sharedMaterial = m_obtTarget.renderer.material;
            m_arrTargetTimer[i].material.renderQueue++;
        }
        TargetHide();
    }
    private void SetScript(bool bOn)
    {
    }
    public override void Start()
    {
        m_vecFirstPos = transform.position;
        m_cColor = m_sprite.color;
        DefaultAnimation();
        m_bRespawn = true;
        m_bJump = true;
        m_bUp = false;
        SetDamage(false);
        SetElement();
        m_fTime = 0f;
        // The first UpdateWait call starts the JumpUp coroutine, which begins the jump cycle.
        UpdateMove = UpdateWait;
        TargetHide();
        MoveRand();
        // Captures the gauge's starting width as full health; SetGauge scales from this value.
        m_objHpGage = GameObject.Find("BossGuage").gameObject;
        m_fGaugeSize = m_objHpGage.transform.localScale.x;
        // Read after SetElement has applied stage and difficulty energy, so the gauge's full width
        // matches the actual starting HP.
        m_fTotalHp = Energy;
    }
    private void SetElement()
    {
        // Stages 10, 20 and 30 map to levels 0, 1 and 2; any other stage keeps level 0 and leaves
        // m_arrRespawn unassigned.
        int iLevel = 0;
        if (GameManager.instance.Stage == 10)
        {
            m_arrRespawn = m_arrRespawn10;
            iLevel = 0;
        }
        else if (GameManager.instance.Stage == 20)
        {
            m_arrRespawn = m_arrRespawn20;
            iLevel = 1;
        }
        else if (GameManager.instance.Stage == 30)
        {
            m_arrRespawn = m_arrRespawn30;
            iLevel = 2;
        }
        m_fMovingTime = ArrMovingTime[iLevel];
        Energy = ArrEnergy[iLevel];
        UpgradeBossEnergy();
        m_fTargetRespawnTime = ArrRespawnTime[iLevel];
        m_arrAttackRate[0] = ArrAttack[iLevel].x;
        m_arrAttackRate[1] = ArrAttack[iLevel].y;
        m_fAttack1_Time = ArrAttck1_WaitTime[iLevel];
        m_fAttack2_Time = ArrAttck2_WaitTime[iLevel];
        m_iAttack1_Count = ArrAttck1_AttackCount[iLevel];
        m_iAttack2_Count = ArrAttck2_AttackCount[iLevel];
    }
    protected void UpgradeBossEnergy()
    {
        // Scales by the manager's difficulty factor and rounds down, e.g. 750 with a factor of
        // 0.25 gives 937.5, floored to 937.
        Energy *= 1f + m_objZombieManager.DifficultyEnergy();
        Energy = Mathf.Floor(Energy);
    }
    /// <summary>
    /// Resets the clock and returns to UpdateJump; with m_bUp still set from the previous arc, the
    /// boss descends, lands and hands over to UpdateWait.
    /// </summary>
    private void SetUpdateMove()
    {
        m_fTime = 0f;
        UpdateMove = UpdateJump;
    }
    protected void TargetHide()
    {
        m_obtTarget.renderer.enabled = false;
        m_obtTarget.layer = (int)LAYERGROUP.DEFUALT_LAYER;
        for (int i = 0; i < m_arrTargetTimer.Length; i++)
        {
            m_arrTargetTimer[i].enabled = false;
        }
    }
    protected void TargetShow()
    {
        m_obtTarget.renderer.enabled = true;
        m_obtTarget.layer = (int)LAYERGROUP.ZOMBIE_BODY;
        // Restarting the clock here makes the TargetView countdown and the attack wait time
        // measure from the moment the weak point appears.
        m_fTime = 0f;
        if (m_eAttack == BossCreatureATTACK.CREATURE_ATTACK_1)
        {
            m_iAttackCount = m_iAttack1_Count;
        }
        else
        {
            m_iAttackCount = m_iAttack2_Count;
        }
        for (int i = 0; i < m_arrTargetTimer.Length; i++)
        {
            m_arrTargetTimer[i].enabled = true;
        }
    }
    /// <summary>
    /// Runs 0.2 seconds after each landing: it either starts an attack once m_fMovingTime has
    /// passed since the clock was last reset, or plans another random hop.
    /// </summary>
    private IEnumerator JumpUp()
    {
        yield return new WaitForSeconds(0.2f);
        if (m_fMovingTime < m_fTime)
        {
            m_bJump = true;
            SetAttack();
        }
        else
        {
            m_fVerticalSpeed = fNormalJump;
            if (!GetDead())
            {
                m_bJump = true;
                m_bUp = false;
                // Rise and fall both use m_fUpSpeed, so the hop lasts fJumpTime: for 0.8 seconds
                // and a factor of 1.5, the height is 1.2, the speed is 3.0, and the climb and drop
                // take 0.4 seconds each.
                fJumpTime = Random.RandomRange(0.6f, 0.9f);
                fDistanceUp = fJumpTime * Random.RandomRange(1f, 2f);
                m_fUpY = m_vecFirstPos.y + fDistanceUp;
                m_fUpSpeed = fDistanceUp * 2f / fJumpTime;
                // Called after fJumpTime is set, so the sideways speed lands the boss on its
                // random target when the hop ends.
                MoveRand();
                UpdateMove = UpdateJump;
                animation.Play(m_strAniMove);
            }
        }
    }
    /// <summary>
    /// Spawns one random zombie from the stage's prefab list at that prefab's position, but at the
    /// boss's x clamped to plus or minus MAX_SIDE, then registers it with the manager.
    /// </summary>
    private void Respawn()
    {
        GameObject objPrefab = m_arrRespawn[Random.RandomRange(0, m_arrRespawn.Length)];
        Vector3 position = objPrefab.transform.position;
        position.x = transform.position.x;
        if (ZombieManagerScript.MAX_SIDE < position.x)
        {
            position.x = ZombieManagerScript.MAX_SIDE;
        }
        if (-ZombieManagerScript.MAX_SIDE > position.x)
        {
            position.x = -ZombieManagerScript.MAX_SIDE;
        }
        GameObject objZombie = (GameObject)Object.Instantiate(objPrefab, position, objPrefab.transform.rotation);
        objZombie.transform.parent = m_objZombieManager.transform;
        objZombie.SendMessage("SetManager", m_objZombieManager);
        objZombie.SendMessage("SetiD", 1);
        objZombie.SendMessage("SetMove", m_zMove);
        objZombie.SendMessage("SetUser", m_objUser);
        objZombie.SendMessage("ViewProcess");
        m_objZombieManager.SendMessage("RespawnZombie", 1);
    }
    public override void Show()
    {
        base.Show();
        int iClip = Random.RandomRange(0, m_arrBossIn.Length);
        audio.clip = m_arrBossIn[iClip];
        audio.Play();
        TargetHide();
    }
    private void SetGauge()
    {
        // Gauge width is proportional to remaining HP, e.g. 468.5 of 937 draws it at half its
        // starting width.
        float fRate = Energy / m_fTotalHp;
        Vector3 localScale = m_objHpGage.transform.localScale;
        localScale.x = m_fGaugeSize * fRate;
        m_objHpGage.transform.localScale = localScale;
    }
    public override void LateUpdate()
    {
        base.LateUpdate();
        // The timer keeps running while spawning is paused, so the first spawn after a weak-point
        // window can come at once.
        m_fRespawnTime += Time.deltaTime;
        if (m_bRespawn && m_fRespawnTime > m_fTargetRespawnTime)
        {
            Respawn();
            m_fRespawnTime = 0f;
        }
    }
    protected void SetDamage(bool bDamage)
    {
        m_bBossDamage = bDamage;
        m_bRespawn = !bDamage;
        if (m_bBossDamage)
        {
            TargetShow();
        }
        else
        {
            TargetHide();
        }
    }
    private void SetSpeed(float fSpeed)
    {
    }
    /// <summary>
    /// Acts only on the first call after energy reaches zero or below; m_bDie blocks any repeat.
    /// </summary>
    public override void ProcessDie(bool bHead)
    {
        if (0f >= Energy && !m_bDie)
        {
            // Damage can push Energy below zero before calling here, so it is clamped and the
            // gauge is redrawn at zero width.
            Energy = 0f;
            SetGauge();
            m_bDie = true;
            int iClip = Random.RandomRange(0, m_arrBossOut.Length);
            audio.clip = m_arrBossOut[iClip];
            audio.Play();
            EndDamageView();
            TargetHide();
            animation.Play("Zombie_creature_die1");
            m_bRespawn = false;
            // Deals 10000 damage to every visible child of the manager; m_bDie is already set, so
            // if the boss is among them, its own Damage returns false.
            for (int i = 0; i < m_objZombieManager.transform.GetChildCount(); i++)
            {
                GameObject objChild = m_objZombieManager.transform.GetChild(i).gameObject;
                ZombieScript zombieScript = objChild.GetComponent("ZombieScript") as ZombieScript;
                if (!zombieScript.OnHide())
                {
                    zombieScript.Damage(10000f);
                }
            }
        }
    }
    /// <summary>
    /// Moves the boss and its first child to the default layer and marks it dead, so Update
    /// switches to UpdateDie.
    /// </summary>
    public void DeadBoss()
    {
        gameObject.layer = (int)LAYERGROUP.DEFUALT_LAYER;
        if (0 < transform.GetChildCount())
        {
            transform.GetChild(0).gameObject.layer = (int)LAYERGROUP.DEFUALT_LAYER;
        }
        m_bDie = true;
    }
    public override void ViewDamage()
    {
        if (m_bDamage)
        {
            // Flips the sprite's x offset each frame while shrinking its size, giving a fading
            // shake; after m_fDamageTime the tint is removed.
            m_fCalulateTime += Time.deltaTime;
            Vector3 offset = m_sprite.offset;
            float fOffsetX = Mathf.Abs(offset.x);
            // For example, an offset of 0.2 with a decrease of 0.4 and a frame time of 0.02
            // becomes 0.192, then is negated to -0.192 because it was positive.
            fOffsetX -= Time.deltaTime * m_fDamageMoveDecrease;
            if (0f < offset.x)
            {
                fOffsetX *= -1f;
            }
            offset.x = fOffsetX;
            m_sprite.SetOffset(offset);
            m_sprite.SetColor(Color.red);
            if (m_fDamageTime < m_fCalulateTime)
            {
                m_fCalulateTime = 0f;
                EndDamageView();
                m_sprite.SetColor(m_cColor);
            }
        }
    }
    private void UpdateJump()
    {
        Vector3 position = transform.position;
        if (!m_bUp)
        {
            position.y += m_fUpSpeed * Time.deltaTime;
            if (m_fUpY < position.y)
            {
                m_bUp = true;
            }
        }
        else
        {
            position.y -= m_fUpSpeed * Time.deltaTime;
            // Compares the transform's height from before this frame's step, then snaps to the
            // ground height and hands control to UpdateWait.
            if (m_vecFirstPos.y > transform.position.y)
            {
                position.y = m_vecFirstPos.y;
                animation.Play("Zombie_creature_landing");
                UpdateMove = UpdateWait;
            }
        }
        transform.position = position;
        // Horizontal drift happens only during a hop; the boss stands still between hops and
        // during attacks.
        Move();
    }
    private void UpdateWait()
    {
        // Clearing m_bJump stops Update from calling this again, so only one JumpUp coroutine runs
        // per landing.
        m_bJump = false;
        StartCoroutine(JumpUp());
    }
    private void UpdateDie()
    {
        // Waits for the death animation to finish before reporting the kill and destroying the
        // boss.
        if (!animation.IsPlaying("Zombie_creature_die1"))
        {
            m_objZombieManager.ZombieDead(true, false);
            Object.Destroy(gameObject);
        }
    }
    public override void Update()
    {
        if (!m_bOn)
        {
            return;
        }
        if (m_bDie)
        {
            UpdateDie();
            return;
        }
        if (m_bHide)
        {
            // Stays hidden until the manager's clock passes this boss's appearance time.
            if (m_objZombieManager.GetZombieTiem() > m_fViewTime)
            {
                Show();
            }
            return;
        }
        Appearance();
        // The clock advances even while m_bJump is false, so the 0.2-second coroutine delay counts
        // toward m_fMovingTime.
        m_fTime += Time.deltaTime;
        if (!m_bJump)
        {
            return;
        }
        UpdateMove();
    }
    public override bool Damage(float fDamage)
    {
        if (m_bDie)
        {
            return false;
        }
        if (m_bHide)
        {
            return false;
        }
        // Body hits are scaled by ZOMBIEBOSS_DAMAGE_RATE; only weak-point hits through HeadShot
        // deal full damage.
        Energy -= fDamage * ZombieManagerScript.ZOMBIEBOSS_DAMAGE_RATE;
        SetGauge();
        if (0f > Energy)
        {
            ProcessDie(false);
        }
        else
        {
            StartDamage();
            audio.clip = sndHitBody;
            audio.Play();
        }
        // Returns true whenever a hit was applied, including the killing hit, and false for a
        // hidden or dead boss.
        return true;
    }
    public override void HeadShot(float fDamage)
    {
        if (!m_bBossDamage)
        {
            return;
        }
        // Each weak-point hit brings the current attack closer to failing, even if the boss
        // survives it.
        m_iAttackCount--;
        Energy -= fDamage;
        SetGauge();
        StartDamage();
        if (0f >= Energy)
        {
            ProcessDie(true);
        }
        else
        {
            audio.clip = sndHitHeadShot;
            audio.Play();
        }
    }
    private void TargetView(float fWaitTime)
    {
        // Turns off the pieces whose index is at most the elapsed share of the wait: with 4
        // pieces, a wait of 3 seconds and an elapsed time of 1.6 seconds, the result is 2, so
        // pieces 0 to 2 are off. Piece 0 goes off on the first frame.
        int iOffCount = (int)(m_fTime / fWaitTime * m_arrTargetTimer.Length);
        for (int i = 0; i < m_arrTargetTimer.Length; i++)
        {
            if (iOffCount >= i && m_arrTargetTimer[i].enabled)
            {
                m_arrTargetTimer[i].enabled = false;
            }
        }
    }
    private void Move()
    {
        Vector3 position = transform.position;
        position.x += m_fMoveSpeed_Width * Time.deltaTime * m_fDirX;
        position.z += m_fMoveSpeed_Deep * Time.deltaTime * m_fDirZ;
        transform.position = position;
    }
    private void MoveRand()
    {
        m_vMoveTarget.x = Random.RandomRange(-ZombieManagerScript.MAX_SIDE, ZombieManagerScript.MAX_SIDE);
        // The depth target lies between the starting z and END_ZOMBIE_LINE.
        m_vMoveTarget.z = Random.RandomRange(m_vecFirstPos.z, END_ZOMBIE_LINE);
        Vector3 position = transform.position;
        m_fDirX = ((position.x > m_vMoveTarget.x) ? -1f : 1f);
        m_fDirZ = ((position.z > m_vMoveTarget.z) ? -1f : 1f);
        // Speeds are set so the target is reached in fJumpTime: moving x from 0 to 2 in 0.8
        // seconds gives a speed of 2.5.
        m_fMoveSpeed_Width = Mathf.Abs(m_vMoveTarget.x - position.x) / fJumpTime;
        m_fMoveSpeed_Deep = Mathf.Abs(m_vMoveTarget.z - position.z) / fJumpTime;
    }
    private void SetAttack()
    {
        m_fTime = 0f;
        float fTotalRate = m_arrAttackRate[0] + m_arrAttackRate[1];
        // Weighted pick: with weights 30 and 70, a draw below 30 out of 100 chooses attack 1.
        float fRand = Random.RandomRange(0f, fTotalRate);
        if (m_arrAttackRate[0] > fRand)
        {
            m_eAttack = BossCreatureATTACK.CREATURE_ATTACK_1;
        }
        else
        {
            m_eAttack = BossCreatureATTACK.CREATURE_ATTACK_2;
        }
        if (m_eAttack == BossCreatureATTACK.CREATURE_ATTACK_1)
        {
            // Attack 1 opens the weak point at once, while it stays still; attack 2 first jumps to
            // the front line.
            SetDamage(true);
            animation.Play("Zombie_creature_attack1ready");
            UpdateMove = UpdateAttack1_One;
            m_fTime = 0f;
        }
        else if (m_eAttack == BossCreatureATTACK.CREATURE_ATTACK_2)
        {
            UpdateMove = UpdateAttackMove_One;
        }
    }
    /// <summary>
    /// Counts down the weak-point window: enough hits end the attack in the fail animation; if time
    /// runs out first, it closes the window and starts the leap forward.
    /// </summary>
    private void UpdateAttack1_One()
    {
        TargetView(m_fAttack1_Time);
        if (0 >= m_iAttackCount)
        {
            animation.Play("Zombie_creature_fail");
            SetDamage(false);
            UpdateMove = UpdateFail;
            return;
        }
        if (m_fTime > m_fAttack1_Time)
        {
            UpdateMove = UpdateAttack1_Two;
            SetDamage(false);
            m_fUpY = m_vecFirstPos.y + 1.5f;
            // The rise speed reuses fDistanceUp from the last hop, while the apex is fixed at 1.5
            // above the ground.
            m_fUpSpeed = fDistanceUp * 2f / 0.5f;
            // Chosen so the boss reaches END_ZOMBIE_LINE in 0.5 seconds; the clamp below keeps it
            // from overshooting.
            m_fFrontSpeed = (transform.position.z - END_ZOMBIE_LINE) / 0.5f;
            animation.Play(m_strAniMove);
            m_bUp = false;
        }
    }
    private void UpdateFail()
    {
        if (!animation.IsPlaying("Zombie_creature_fail"))
        {
            SetUpdateMove();
        }
    }
    private void UpdateAttack1_Two()
    {
        Vector3 position = transform.position;
        if (!m_bUp)
        {
            position.y += m_fUpSpeed * Time.deltaTime;
            if (m_fUpY < position.y)
            {
                m_bUp = true;
            }
        }
        else
        {
            position.y -= m_fUpSpeed * Time.deltaTime;
            if (m_vecFirstPos.y > transform.position.y)
            {
                position.y = m_vecFirstPos.y;
                animation.Play("Zombie_creature_attack1");
                UpdateMove = UpdateAttack1_Three;
                // On landing, z is placed exactly on the front line before the attack animation
                // plays.
                position.z = END_ZOMBIE_LINE;
            }
        }
        position.z -= m_fFrontSpeed * Time.deltaTime;
        if (END_ZOMBIE_LINE > position.z)
        {
            position.z = END_ZOMBIE_LINE;
        }
        transform.position = position;
    }
    private void UpdateAttack1_Three()
    {
        if (!animation.IsPlaying("Zombie_creature_attack1"))
        {
            animation.Play(m_strAniMove);
            SetUpdateMove();
        }
    }
    /// <summary>
    /// One-frame setup for attack 2: an apex of 3 at speed 6 takes 0.5 seconds up and 0.5 down,
    /// matching the one-second charge to END_ZOMBIE_LINE.
    /// </summary>
    private void UpdateAttackMove_One()
    {
        m_fUpY = m_vecFirstPos.y + 3f;
        m_fUpSpeed = 6f;
        m_fFrontSpeed = (transform.position.z - END_ZOMBIE_LINE) / 1f;
        animation.Play(m_strAniMove);
        m_bUp = false;
        UpdateMove = UpdateAttackMove_Two;
    }
    private void UpdateAttackMove_Two()
    {
        Vector3 position = transform.position;
        if (!m_bUp)
        {
            position.y += m_fUpSpeed * Time.deltaTime;
            if (m_fUpY < position.y)
            {
                m_bUp = true;
            }
        }
        else
        {
            position.y -= m_fUpSpeed * Time.deltaTime;
            if (m_vecFirstPos.y > transform.position.y)
            {
                position.y = m_vecFirstPos.y;
                animation.Play("Zombie_creature_attack2ready");
                m_fTime = 0f;
                // Attack 2's weak-point window opens only after landing at the front line;
                // TargetShow loads the attack 2 hit count because m_eAttack is already set.
                SetDamage(true);
                UpdateMove = UpdateAttackMove_Three;
                position.z = END_ZOMBIE_LINE;
            }
        }
        position.z -= m_fFrontSpeed * Time.deltaTime;
        if (END_ZOMBIE_LINE > position.z)
        {
            position.z = END_ZOMBIE_LINE;
        }
        transform.position = position;
    }
    private void UpdateAttackMove_Three()
    {
        TargetView(m_fAttack2_Time);
        if (0 >= m_iAttackCount)
        {
            animation.Play("Zombie_creature_fail");
            SetDamage(false);
            UpdateMove = UpdateFail;
            return;
        }
        // The attack fires only after the wait has passed and the ready animation has ended.
        if (m_fTime > m_fAttack2_Time && !animation.isPlaying)
        {
            SetDamage(false);
            animation.Play("Zombie_creature_attack2");
            UpdateMove = UpdateAttackMove_Four;
        }
    }
    /// <summary>
    /// Returns to hopping once the attack animation has finished.
    /// </summary>
    private void UpdateAttackMove_Four()
    {
        if (!animation.isPlaying)
        {
            animation.Play(m_strAniMove);
            SetUpdateMove();
        }
    }
    /// <summary>
    /// Signature of each state step stored in UpdateMove.
    /// </summary>
    private delegate void ProcessMove();
    private enum BossCreatureATTACK
    {
        CREATURE_ATTACK_1,
        CREATURE_ATTACK_2
    }
}
