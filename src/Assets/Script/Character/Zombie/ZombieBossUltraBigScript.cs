/*
 * Runs a large boss zombie as a state machine. Update advances m_fTime and calls the UpdateMove
 * delegate. That delegate starts as Move, which wanders between random points, and after
 * m_fMovingTime SetAttack switches it to one of three attack sequences; each sequence ends by
 * returning to Move. During an attack's wait phase, SetDamage(true) shows a weak-point object and
 * its countdown renderers. Head shots land only then, and enough of them before the wait expires
 * breaks the attack into a fail animation. While the weak point is hidden, LateUpdate spawns
 * minions on a timer, and a scene object named BossGuage is scaled to show remaining energy.
 */
using UnityEngine;

public class ZombieBossUltraBigScript : ZombieScript
{
    public string m_strAniFail;

    private enum BossUltraATTACK
    {
        ATTACK_1,
        ATTACK_2,
        ATTACK_3,
    }

    private delegate void ProcessMove();
    private bool m_bBossDamage;
    /// <summary>
    /// Seconds the red flash and shake in ViewDamage last before EndDamageView is called.
    /// </summary>
    private float m_fDamageTime =  0.5f;
    private GameObject m_obtTarget;
    private float m_fCalulateTime;
    public GameObject[] m_arrRespawn10;
    public GameObject[] m_arrRespawn20;
    public GameObject[] m_arrRespawn30;
    private GameObject[] m_arrRespawn;
    private GameObject m_objHpGage;
    private float m_fGaugeSize;
    private float m_fTotalHp;

    /// <summary>
    /// Per-level tuning, indexed by the level SetElement picks from the stage (0, 1, 2 for stages
    /// 10, 20, 30). ArrAttackCount is the exception: TargetShow indexes it by attack type, giving
    /// the head shots needed to break each attack.
    /// </summary>
    public int[] ArrAttackCount = new int[] { 5, 5, 3 };
    public float[] ArrRespawnTime = new float[] {1.0f, 1.0f, 1.0f};
    public float[] ArrEnergy = new float[] { 1500f, 1800f, 2100f };
    public float[] ArrMoveSpeed_Width = new float[] { 0.5f, 0.8f, 1.1f };
    public float[] ArrMoveSpeed_Deep = new float[] { 3.0f, 4.5f, 6.0f };
    public float[] ArrMoveSpeed_Dash = new float[] { 13f, 15f, 17f };
    public float[] ArrMovingTime = new float[] { 10.0f, 10.0f, 10.0f };
    public float[] ArrAttck1WaitTime = new float[] { 4.0f, 3.0f, 2.0f };
    public float[] ArrAttck2WaitTime = new float[] { 4.0f, 3.0f, 2.0f };
    public float[] ArrAttck3WaitTime = new float[] { 4.0f, 3.0f, 2.0f };
    public float[] ArrAttack1Damage = new float[] { 80.0f, 120f, 160 };
    public float[] ArrAttack2Damage = new float[] { 25.0f, 30f, 45 };
    public float[] ArrAttack3Damage = new float[] { 50.0f, 60f, 70 };

    public AudioClip[] m_arrBossIn;
    public AudioClip[] m_arrBossOut;
    public GameObject m_objWeakPoint;

    private Vector3 m_vecFirstPos;
    private Vector3 m_vMoveTarget;

    private float m_fMoveSpeed_Width;
    private float m_fMoveSpeed_Deep;
    private float m_fMoveSpeed_Dash;

    private bool m_bRespawn;
    private float m_fRespawnTime;
    private float m_fTargetRespawnTime;

    private int m_iAttackCount;
    private float m_fMovingTime;
    private float m_fAttack1WaitTime;
    private float m_fAttack2WaitTime;
    private float m_fAttack3WaitTime;

    private float m_fAttack1Damage;
    private float m_fAttack2Damage;
    private float m_fAttack3Damage;

    private float m_fDirX;
    private float m_fDirZ;
    private BossUltraATTACK m_eAttack;
    /// <summary>
    /// Renderers found under the weak point (GetComponentsInChildren includes the object's own).
    /// TargetView switches them off one by one as a countdown of the wait.
    /// </summary>
    private Renderer[] m_arrTargetTimer;

    /// <summary>
    /// Current behaviour state, called once per frame from Update and reassigned by SetAttack, the
    /// attack steps and SetUpdateMove.
    /// </summary>
    private ProcessMove UpdateMove;

    public override void Awake()
    {
        base.Awake();

        // The weak point becomes a child at the boss's origin and starts hidden through TargetHide
        // at the end of Awake.
        m_obtTarget = (GameObject)Instantiate(m_objWeakPoint);
        m_obtTarget.transform.parent = this.transform;
        m_obtTarget.transform.localPosition = new Vector3(0, 0, 0);
        // Raising the render queue by one draws it after materials left at the original queue.
        m_obtTarget.renderer.material.renderQueue = m_obtTarget.renderer.material.renderQueue + 1;


        m_arrTargetTimer = m_obtTarget.GetComponentsInChildren<Renderer>();

        for (int i = 0; i < m_arrTargetTimer.Length; i++)
        {
            // Each child renderer takes the weak point's material, then has its own queue raised
            // by one the same way.
            m_arrTargetTimer[i].sharedMaterial = m_obtTarget.renderer.material;
            m_arrTargetTimer[i].material.renderQueue = m_arrTargetTimer[i].material.renderQueue + 1;
        }
        TargetHide();
    }

    private void SetScript(bool bOn)
    {
    }

    private void Quake()
    {
        m_sUser.QuakeShake();
    }

    private void Shake()
    {
        m_sUser.BossUltraBigShake(0);
    }

    public override void Start()
    {
        // The spawn position sets the near bound of random move targets in MoveRand, so it is
        // captured before MoveRand runs below.
        m_vecFirstPos = transform.position;
        m_cColor = m_sprite.color;

        DefaultAnimation();

        m_bRespawn = true;
        SetDamage(false);

        SetElement();

        SetUpdateMove();
        TargetHide();

        MoveRand();

        // The gauge is found by name, and its starting x scale is taken as the full-width value.
        m_objHpGage = GameObject.Find("BossGuage").gameObject;
        m_fGaugeSize = m_objHpGage.transform.localScale.x;

        // Recorded after SetElement has scaled Energy, so SetGauge shows a full bar at the start.
        m_fTotalHp = Energy;
    }

    private void SetElement()
    {
        // Stages 10, 20 and 30 map to levels 0, 1 and 2; any other stage keeps level 0 for the
        // tuning values below.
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

        m_fMoveSpeed_Width = ArrMoveSpeed_Width[iLevel];
        m_fMoveSpeed_Deep = ArrMoveSpeed_Deep[iLevel];
        m_fMoveSpeed_Dash = ArrMoveSpeed_Dash[iLevel];

        m_fAttack1WaitTime = ArrAttck1WaitTime[iLevel];
        m_fAttack2WaitTime = ArrAttck2WaitTime[iLevel];
        m_fAttack3WaitTime = ArrAttck3WaitTime[iLevel];

        m_fAttack1Damage = ArrAttack1Damage[iLevel];
        m_fAttack2Damage = ArrAttack2Damage[iLevel];
        m_fAttack3Damage = ArrAttack3Damage[iLevel];
    }

    protected void UpgradeBossEnergy()
    {
        // Energy grows by the manager's difficulty rate and is then floored: 1800 with a rate of
        // 0.25 gives 2250.
        float fRate = m_objZombieManager.DifficultyEnergy();

        Energy *= (1.0f + fRate);
        Energy = Mathf.Floor(Energy);    // 최대 정수
    }

    private void SetUpdateMove()
    {
        // Resetting m_fTime restarts the wander timer that Move checks against m_fMovingTime;
        // every attack sequence ends here.
        m_fTime = 0;
        UpdateMove = new ProcessMove(Move);
    }

    protected void TargetHide()
    {
        // When hidden, the weak point sits on the default layer and all countdown renderers are
        // off.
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
        // Showing moves the weak point to ZOMBIE_BODY, resets m_fTime for the wait countdown and
        // loads the head-shot count for the current m_eAttack, so m_eAttack must already be set.
        m_obtTarget.layer = (int)LAYERGROUP.ZOMBIE_BODY;
        m_fTime = 0;

        if (m_eAttack == BossUltraATTACK.ATTACK_1)
        {
            m_iAttackCount = ArrAttackCount[0]; 
        }
        else if (m_eAttack == BossUltraATTACK.ATTACK_2)
        {
            m_iAttackCount = ArrAttackCount[1];
        }
        else 
        {
            m_iAttackCount = ArrAttackCount[2];
        }
        

        for (int i = 0; i < m_arrTargetTimer.Length; i++)
        {
            m_arrTargetTimer[i].enabled = true;
        }
    }

    private void Respawn()
    {
        // A random minion prefab keeps its own y and z but takes the boss's current x, clamped to
        // ±MAX_SIDE. For example, if MAX_SIDE were 3, a boss at x 5 would spawn at x 3.
        GameObject ojbTemp = m_arrRespawn[Random.RandomRange(0, m_arrRespawn.Length)];
        Vector3 vecTemp = ojbTemp.transform.position;

        vecTemp.x = this.transform.position.x;

        if (vecTemp.x > ZombieManagerScript.MAX_SIDE)
        {
            vecTemp.x = ZombieManagerScript.MAX_SIDE;
        }

        if (vecTemp.x < -ZombieManagerScript.MAX_SIDE)
        {
            vecTemp.x = -ZombieManagerScript.MAX_SIDE;
        }

        GameObject objTemp = (GameObject)Instantiate(ojbTemp, vecTemp, ojbTemp.transform.rotation);

        objTemp.transform.parent = m_objZombieManager.transform;

        // The copy is set up by messages with the boss's manager, move data and user, then shown;
        // the manager is then told that one zombie was added.
        objTemp.SendMessage("SetManager", m_objZombieManager);
        objTemp.SendMessage("SetiD", 1);
        objTemp.SendMessage("SetMove", m_zMove);
        objTemp.SendMessage("SetUser", m_objUser);
        objTemp.SendMessage("ViewProcess");

        m_objZombieManager.SendMessage("RespawnZombie", 1);
    }

    public override void Show()
    {
        base.Show();

        // Plays a random entry sound; the weak point stays hidden until an attack shows it.
        int iRand = Random.RandomRange(0, m_arrBossIn.Length);
        audio.clip = m_arrBossIn[iRand];
        audio.Play();

        TargetHide();
    }

    private void SetGauge()
    {
        // The bar width is proportional to remaining energy: 900 of 1800 sets the x scale to half
        // of m_fGaugeSize.
        float fValue = Energy / m_fTotalHp;
        Vector3 vTemp = m_objHpGage.transform.localScale;
        vTemp.x = m_fGaugeSize * fValue;
        m_objHpGage.transform.localScale = vTemp;
    }

    public override void LateUpdate()
    {
        base.LateUpdate();

        // The timer keeps running while spawning is off, so when the weak point hides again a
        // minion spawns on the next frame if the interval has passed.
        m_fRespawnTime += Time.deltaTime;

        if (m_bRespawn && m_fRespawnTime > m_fTargetRespawnTime)
        {
            Respawn();
            m_fRespawnTime = 0;
        }
    }

    protected void SetDamage(bool bDamage)
    {
        m_bBossDamage = bDamage;
        // Spawning and vulnerability exclude each other: minions spawn only while the weak point
        // is hidden.
        m_bRespawn = bDamage == true ? false : true;

        if (m_bBossDamage == true)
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

    public override void ProcessDie(bool bHead)
    {
        // m_bDie makes this body run at most once, and the callers shown reach it only after
        // energy drops to zero or below.
        if (0 >= Energy && m_bDie == false)
        {
            Energy = 0;
            SetGauge();
            m_bDie = true;

            int iRand = Random.RandomRange(0, m_arrBossOut.Length);
            audio.clip = m_arrBossOut[iRand];
            audio.Play();

            EndDamageView();
            TargetHide();

            animation.Play("Zombie_big_die");
            m_bRespawn = false;

            // Every non-hidden zombie under the manager takes 10000 damage; the boss, if it is
            // among them, ignores it because m_bDie is already set.
            for (int i = 0; i < m_objZombieManager.transform.GetChildCount(); i++)
            {
                GameObject objTemp = m_objZombieManager.transform.GetChild(i).gameObject;
                ZombieScript tScript = objTemp.GetComponent("ZombieScript") as ZombieScript;

                if (tScript.OnHide() == false)
                {
                    tScript.Damage(10000);
                }
            }

            // After this, Update goes to UpdateDie and waits for the death animation.
            DeadBoss();
        }
    }

    public override void ViewDamage()
    {
        if (m_bDamage)
        {
            // While m_bDamage holds, the sprite's x offset flips sign each frame and shrinks by
            // deltaTime × m_fDamageMoveDecrease, giving a fading red shake.
            m_fCalulateTime = m_fCalulateTime + Time.deltaTime;
            Vector3 vecTemp = m_sprite.offset;
            float fTemp = Mathf.Abs(vecTemp.x);

            fTemp = fTemp - (Time.deltaTime * m_fDamageMoveDecrease);

            if (vecTemp.x > 0)
            {
                fTemp = fTemp * (-1);
            }

            vecTemp.x = fTemp;

            m_sprite.SetOffset(vecTemp);
            m_sprite.SetColor(Color.red);

            // After m_fDamageTime seconds the shake ends and the colour captured in Start is
            // restored.
            if (m_fDamageTime < m_fCalulateTime)
            {
                m_fCalulateTime = 0;
                EndDamageView();

                m_sprite.SetColor(m_cColor);
            }
        }
    }

    public void DeadBoss()
    {
        // Only the boss and its first child move to the default layer; any other children keep
        // their layers.
        gameObject.layer = (int)LAYERGROUP.DEFUALT_LAYER;
        if (transform.GetChildCount() > 0)
        {
            transform.GetChild(0).gameObject.layer = (int)LAYERGROUP.DEFUALT_LAYER;
        }
        m_bDie = true;
    }

 

    public override void Update()
    {
        if (m_bOn == false)
        {
            return;
        }

        // Death takes priority; a hidden boss waits for the manager's clock to pass m_fViewTime
        // before showing.
        if (m_bDie == true)
        {
            UpdateDie();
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

        Appearance();
        // m_fTime is advanced before the state delegate runs, so each state sees this frame's
        // elapsed time.
        m_fTime = m_fTime + Time.deltaTime;

        UpdateMove();
    }

    private void UpdateDie()
    {
        // Once the death animation ends, the manager is told of the kill and the boss is
        // destroyed.
        if (animation.IsPlaying("Zombie_big_die") == false)
        {
            m_objZombieManager.ZombieDead(true);
            Destroy(gameObject);
        }
    }

    public override bool Damage(float fDamage)
    {
        if (m_bDie == true)
        {
            return false;
        }

        if (m_bHide == true)
        {
            return false;
        }

        // Body hits are scaled by ZOMBIEBOSS_DAMAGE_RATE and land whether or not the weak point is
        // shown; a hidden or dead boss ignores them and returns false.
        Energy -= (fDamage * ZombieManagerScript.ZOMBIEBOSS_DAMAGE_RATE);
        SetGauge();
        if (Energy <= 0)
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
        // Head shots count only while the weak point is shown. Each one uses up one of the
        // attack's count and deals full, unscaled damage.
        if (m_bBossDamage == false)
        {
            return;
        }

        m_iAttackCount--;

        Energy -= fDamage;
        SetGauge();

        StartDamage();

        if (Energy <= 0)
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
        // Works out how many countdown renderers to turn off from the fraction of the wait
        // elapsed. With a 4 s wait, 5 renderers and m_fTime of 1 s, (1/4)×5 = 1.25 gives 1, so
        // indices 0 and 1 are off. Index 0 goes off on the first frame because iCount starts at 0.
        int iCount = (int)((m_fTime / fWaitTime) * m_arrTargetTimer.Length);

        for (int i = 0; i < m_arrTargetTimer.Length; i++)
        {
            if (iCount >= i && m_arrTargetTimer[i].enabled == true)
            {
                m_arrTargetTimer[i].enabled = false;
            }
        }
    }

    private void Move()
    {
        Vector3 vTemp = transform.position;
        // Each axis moves toward m_vMoveTarget at its own speed and is clamped on arrival; a new
        // target is drawn only when both axes have arrived.
        vTemp.x = vTemp.x + (m_fMoveSpeed_Width * Time.deltaTime) * m_fDirX;
        vTemp.z = vTemp.z + (m_fMoveSpeed_Deep * Time.deltaTime) * m_fDirZ;

        bool bDirX = false;
        bool bDirZ = false;

        if (m_fDirX == 1)
        {
            if (vTemp.x > m_vMoveTarget.x)
            {
                vTemp.x = m_vMoveTarget.x;
                bDirX = true;
            }
        }
        else
        {
            if (vTemp.x < m_vMoveTarget.x)
            {
                vTemp.x = m_vMoveTarget.x;
                bDirX = true;
            }
        }

        if (m_fDirZ == 1)
        {
            if (vTemp.z > m_vMoveTarget.z)
            {
                vTemp.z = m_vMoveTarget.z;
                bDirZ = true;
            }
        }
        else
        {
            if (vTemp.z < m_vMoveTarget.z)
            {
                vTemp.z = m_vMoveTarget.z;
                bDirZ = true;
            }
        }

        transform.position = vTemp;

        if (bDirX == true && bDirZ == true)
        {
            MoveRand();
        }

        // After m_fMovingTime seconds of wandering an attack starts, even partway along a path.
        if (m_fMovingTime < m_fTime)
        {
            SetAttack();
        }
    }

    private void MoveRand()
    {
        // Targets stay within ±MAX_SIDE in x and between the spawn depth and END_ZOMBIE_LINE in z,
        // and the direction is stored as ±1 per axis.
        m_vMoveTarget.x = Random.RandomRange(-ZombieManagerScript.MAX_SIDE, ZombieManagerScript.MAX_SIDE);
        m_vMoveTarget.z = Random.RandomRange(m_vecFirstPos.z, END_ZOMBIE_LINE);

        Vector3 vTemp = transform.position;
        m_fDirX = vTemp.x > m_vMoveTarget.x ? -1 : 1;
        m_fDirZ = vTemp.z > m_vMoveTarget.z ? -1 : 1;
    }

    private void SetAttack()
    {
        m_fTime = 0;
        // iRand is 0–9: 0–2 picks attack 1 (30%), 7–9 picks attack 2 (30%) and 3–6 picks attack 3
        // (40%).
        int iRand = Random.RandomRange(0, 10);

        if (iRand < 3)
        {
            m_eAttack = BossUltraATTACK.ATTACK_1;
            m_fAttackDamage = m_fAttack1Damage;
        }
        else if (iRand > 6)
        {
            m_eAttack = BossUltraATTACK.ATTACK_2;
            m_fAttackDamage = m_fAttack2Damage;
        }
        else
        {
            m_eAttack = BossUltraATTACK.ATTACK_3;
            m_fAttackDamage = m_fAttack3Damage;
        }

        // Attacks 1 and 2 open the weak point at once; attack 3 first backs off and dashes, and
        // opens it only after reaching the line.
        if (m_eAttack == BossUltraATTACK.ATTACK_1)
        {
            SetDamage(true);
            animation.Play("Zombie_big_attack1ready");
            UpdateMove = new ProcessMove(UpdateAttack1_One);
        }
        else if (m_eAttack == BossUltraATTACK.ATTACK_2)
        {
            SetDamage(true);
            animation.Play("Zombie_big_attack2ready");
            UpdateMove = new ProcessMove(UpdateAttack2_One);
        }
        else if (m_eAttack == BossUltraATTACK.ATTACK_3)
        {
            UpdateMove = new ProcessMove(UpdateAttack3_Zero);
            DefaultAnimation();
        }
    }

    private void UpdateAttack1_One()
    {
        TargetView(m_fAttack1WaitTime);

        // Enough head shots before the wait ends break the attack into the fail animation;
        // otherwise, once the wait ends, the weak point closes and the boss charges.
        if (m_iAttackCount <= 0)
        {
            animation.Play(m_strAniFail);
            SetDamage(false);
            UpdateMove = new ProcessMove(UpdateFail);
        }
        else
        {
            if (m_fTime > m_fAttack1WaitTime)
            {
                UpdateMove = new ProcessMove(UpdateAttack1_Two);
                SetDamage(false);
                DefaultAnimation();
            }
        }
    }

    private void UpdateAttack1_Two()
    {
        Vector3 vTemp = transform.position;

        if (vTemp.z == END_ZOMBIE_LINE)
        {
            return;
        }

        // Charges toward END_ZOMBIE_LINE at dash speed, clamping there and playing the attack
        // animation on arrival.
        vTemp.z = vTemp.z - (m_fMoveSpeed_Dash * Time.deltaTime);

        if (vTemp.z <= END_ZOMBIE_LINE)
        {
            vTemp.z = END_ZOMBIE_LINE;
            animation.Play("Zombie_big_attack1");
            UpdateMove = new ProcessMove(UpdateAttack1_Three);
        }

        transform.position = vTemp;
    }

    private void UpdateAttack1_Three()
    {
        if (animation.IsPlaying("Zombie_big_attack1") == false)
        {
            // Returns to wandering once the attack animation has finished.
            SetUpdateMove();
        }
    }

    private void UpdateAttack2_One()
    {
        TargetView(m_fAttack2WaitTime);

        if (m_iAttackCount <= 0)
        {
            animation.Play(m_strAniFail);
            SetDamage(false);
            UpdateMove = new ProcessMove(UpdateFail);
        }
        else
        {
            // Attack 2 also waits for the ready animation to stop before it strikes.
            if (m_fTime > m_fAttack2WaitTime && animation.isPlaying == false)
            {
                SetDamage(false);
                animation.Play("Zombie_big_attack2");
                UpdateMove = new ProcessMove(UpdateAttack2_Two);
            }
        }
    }

    private void UpdateAttack2_Two()
    {
        if (animation.IsPlaying("Zombie_big_attack2") == false)
        {
            SetUpdateMove();
        }
    }

    private void UpdateAttack3_Zero()
    {
        Vector3 vTemp = transform.position;

        if (vTemp.z == 13)
        {
            return;
        }

        // Attack 3 first backs off to z 13 at the depth speed, then switches to the dash.
        vTemp.z = vTemp.z + (m_fMoveSpeed_Deep * Time.deltaTime);

        if (vTemp.z >= 13)
        {
            vTemp.z = 13;
            animation.Play("Zombie_big_dash");
            UpdateMove = new ProcessMove(UpdateAttack3_One);
        }

        transform.position = vTemp;
    }

    private void UpdateAttack3_One()
    {
        Vector3 vTemp = transform.position;

        if (vTemp.z == END_ZOMBIE_LINE)
        {
            return;
        }

        vTemp.z = vTemp.z - (m_fMoveSpeed_Dash * Time.deltaTime);

        if (vTemp.z <= END_ZOMBIE_LINE)
        {
            vTemp.z = END_ZOMBIE_LINE;
            animation.Play("Zombie_big_attack3ready");
            // Arriving at the line opens the weak point and restarts the wait for attack 3.
            SetDamage(true);
            UpdateMove = new ProcessMove(UpdateAttack3_Two);
            m_fTime = 0;
        }

        transform.position = vTemp;
    }

    private void UpdateAttack3_Two()
    {
        TargetView(m_fAttack3WaitTime);

        // Uses the same break-or-strike checks as attack 2, with attack 3's wait time.
        if (m_iAttackCount <= 0)
        {
            animation.Play(m_strAniFail);
            SetDamage(false);
            UpdateMove = new ProcessMove(UpdateFail);
        }

        if (m_fTime > m_fAttack3WaitTime && animation.isPlaying == false)
        {
            SetDamage(false);
            animation.Play("Zombie_big_attack3");
            UpdateMove = new ProcessMove(UpdateAttack3_Three);
        }

    }

    private void UpdateFail()
    {
        // Returns to wandering when the fail animation ends.
        if (animation.IsPlaying(m_strAniFail) == false)
        {
            SetUpdateMove();
        }
    }

    private void UpdateAttack3_Three()
    {
        if (animation.IsPlaying("Zombie_big_attack3") == false)
        {
            SetUpdateMove();
        }
    }
}
