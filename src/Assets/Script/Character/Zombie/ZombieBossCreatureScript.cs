using System.Collections;
using UnityEngine;

public class ZombieBossCreatureScript : ZombieScript
{
    public float GRAVITY = 4f;
    private float m_fDamageTime = 0.5f;
    private bool m_bJump;
    public float fJumpTime = 0.5f;
    public float fDistanceUp = 1.4f;
    public float fNormalJump = 4f;
    private bool m_bBossDamage;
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
    private int m_iAttack1_Count;
    private int m_iAttack2_Count;
    private int m_iAttackCount;
    private bool m_bUp;
    private float m_fUpY;
    private float m_fUpSpeed;
    public float m_fMoveSpeed_Width = 0.5f;
    public float m_fMoveSpeed_Deep = 4f;
    private float m_fFrontSpeed;
    private ZombieBossCreatureScript.BossCreatureATTACK m_eAttack;
    private float[] m_arrAttackRate = new float[]
    {
        50f,
        50f
    };
    private float m_fAttack1_Time = 3f;
    private float m_fAttack2_Time = 3f;
    private Renderer[] m_arrTargetTimer;
    private ZombieBossCreatureScript.ProcessMove UpdateMove;
    public override void Awake()
    {
        base.Awake();
        this.m_obtTarget = (GameObject)Object.Instantiate(this.m_objWeakPoint);
        this.m_obtTarget.transform.parent = base.transform;
        this.m_obtTarget.transform.localPosition = default(Vector3);
        this.m_obtTarget.renderer.material.renderQueue++;
        this.m_arrTargetTimer = this.m_obtTarget.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < this.m_arrTargetTimer.Length; i++)
        {
            this.m_arrTargetTimer[i].sharedMaterial = this.m_obtTarget.renderer.material;
            this.m_arrTargetTimer[i].material.renderQueue++;
        }
        this.TargetHide();
    }
    private void SetScript(bool bOn)
    {
    }
    public override void Start()
    {
        this.m_vecFirstPos = base.transform.position;
        this.m_cColor = this.m_sprite.color;
        this.DefaultAnimation();
        this.m_bRespawn = true;
        this.m_bJump = true;
        this.m_bUp = false;
        this.SetDamage(false);
        this.SetElement();
        this.m_fTime = 0f;
        this.UpdateMove = new ZombieBossCreatureScript.ProcessMove(this.UpdateWait);
        this.TargetHide();
        this.MoveRand();
        this.m_objHpGage = GameObject.Find("BossGuage").gameObject;
        this.m_fGaugeSize = this.m_objHpGage.transform.localScale.x;
        this.m_fTotalHp = this.Energy;
    }
    private void SetElement()
    {
        int num = 0;
        if (GameManager.instance.Stage == 10)
        {
            this.m_arrRespawn = this.m_arrRespawn10;
            num = 0;
        }
        else
        {
            if (GameManager.instance.Stage == 20)
            {
                this.m_arrRespawn = this.m_arrRespawn20;
                num = 1;
            }
            else
            {
                if (GameManager.instance.Stage == 30)
                {
                    this.m_arrRespawn = this.m_arrRespawn30;
                    num = 2;
                }
            }
        }
        this.m_fMovingTime = this.ArrMovingTime[num];
        this.Energy = this.ArrEnergy[num];
        this.UpgradeBossEnergy();
        this.m_fTargetRespawnTime = this.ArrRespawnTime[num];
        this.m_arrAttackRate[0] = this.ArrAttack[num].x;
        this.m_arrAttackRate[1] = this.ArrAttack[num].y;
        this.m_fAttack1_Time = this.ArrAttck1_WaitTime[num];
        this.m_fAttack2_Time = this.ArrAttck2_WaitTime[num];
        this.m_iAttack1_Count = this.ArrAttck1_AttackCount[num];
        this.m_iAttack2_Count = this.ArrAttck2_AttackCount[num];
    }
    protected void UpgradeBossEnergy()
    {
        this.Energy *= 1f + this.m_objZombieManager.DifficultyEnergy();
        this.Energy = Mathf.Floor(this.Energy);
    }
    private void SetUpdateMove()
    {
        this.m_fTime = 0f;
        this.UpdateMove = new ZombieBossCreatureScript.ProcessMove(this.UpdateJump);
    }
    protected void TargetHide()
    {
        this.m_obtTarget.renderer.enabled = false;
        this.m_obtTarget.layer = 2;
        for (int i = 0; i < this.m_arrTargetTimer.Length; i++)
        {
            this.m_arrTargetTimer[i].enabled = false;
        }
    }
    protected void TargetShow()
    {
        this.m_obtTarget.renderer.enabled = true;
        this.m_obtTarget.layer = 0;
        this.m_fTime = 0f;
        if (this.m_eAttack == ZombieBossCreatureScript.BossCreatureATTACK.CREATURE_ATTACK_1)
        {
            this.m_iAttackCount = this.m_iAttack1_Count;
        }
        else
        {
            this.m_iAttackCount = this.m_iAttack2_Count;
        }
        for (int i = 0; i < this.m_arrTargetTimer.Length; i++)
        {
            this.m_arrTargetTimer[i].enabled = true;
        }
    }
    private IEnumerator JumpUp()
    {
        yield return new WaitForSeconds(0.2f);
        if (this.m_fMovingTime < this.m_fTime)
        {
            this.m_bJump = true;
            this.SetAttack();
        }
        else
        {
            this.m_fVerticalSpeed = this.fNormalJump;
            if (!this.GetDead())
            {
                this.m_bJump = true;
                this.m_bUp = false;
                this.fJumpTime = Random.RandomRange(0.6f, 0.9f);
                this.fDistanceUp = this.fJumpTime * Random.RandomRange(1f, 2f);
                this.m_fUpY = this.m_vecFirstPos.y + this.fDistanceUp;
                this.m_fUpSpeed = this.fDistanceUp * 2f / this.fJumpTime;
                this.MoveRand();
                this.UpdateMove = new ZombieBossCreatureScript.ProcessMove(this.UpdateJump);
                base.animation.Play(this.m_strAniMove);
            }
        }
    }
    private void Respawn()
    {
        int num = Random.RandomRange(0, this.m_arrRespawn.Length);
        GameObject gameObject = this.m_arrRespawn[num];
        Vector3 position = gameObject.transform.position;
        position.x = base.transform.position.x;
        if (0.75f < position.x)
        {
            position.x = 0.75f;
        }
        if (-0.75f > position.x)
        {
            position.x = -0.75f;
        }
        GameObject gameObject2 = (GameObject)Object.Instantiate(gameObject, position, gameObject.transform.rotation);
        gameObject2.transform.parent = this.m_objZombieManager.transform;
        gameObject2.SendMessage("SetManager", this.m_objZombieManager);
        gameObject2.SendMessage("SetiD", 1);
        gameObject2.SendMessage("SetMove", this.m_zMove);
        gameObject2.SendMessage("SetUser", this.m_objUser);
        gameObject2.SendMessage("ViewProcess");
        this.m_objZombieManager.SendMessage("RespawnZombie", 1);
    }
    public override void Show()
    {
        base.Show();
        int num = Random.RandomRange(0, this.m_arrBossIn.Length);
        base.audio.clip = this.m_arrBossIn[num];
        base.audio.Play();
        this.TargetHide();
    }
    private void SetGauge()
    {
        float num = this.Energy / this.m_fTotalHp;
        Vector3 localScale = this.m_objHpGage.transform.localScale;
        localScale.x = this.m_fGaugeSize * num;
        this.m_objHpGage.transform.localScale = localScale;
    }
    public override void LateUpdate()
    {
        base.LateUpdate();
        this.m_fRespawnTime += Time.deltaTime;
        if (this.m_bRespawn && this.m_fRespawnTime > this.m_fTargetRespawnTime)
        {
            this.Respawn();
            this.m_fRespawnTime = 0f;
        }
    }
    protected void SetDamage(bool bDamage)
    {
        this.m_bBossDamage = bDamage;
        this.m_bRespawn = !bDamage;
        if (this.m_bBossDamage)
        {
            this.TargetShow();
        }
        else
        {
            this.TargetHide();
        }
    }
    private void SetSpeed(float fSpeed)
    {
    }
    public override void ProcessDie(bool bHead)
    {
        if (0f >= this.Energy && !this.m_bDie)
        {
            this.Energy = 0f;
            this.SetGauge();
            this.m_bDie = true;
            int num = Random.RandomRange(0, this.m_arrBossOut.Length);
            base.audio.clip = this.m_arrBossOut[num];
            base.audio.Play();
            this.EndDamageView();
            this.TargetHide();
            base.animation.Play("Zombie_creature_die1");
            this.m_bRespawn = false;
            for (int i = 0; i < this.m_objZombieManager.transform.GetChildCount(); i++)
            {
                GameObject gameObject = this.m_objZombieManager.transform.GetChild(i).gameObject;
                ZombieScript zombieScript = gameObject.GetComponent("ZombieScript") as ZombieScript;
                if (!zombieScript.OnHide())
                {
                    zombieScript.Damage(10000f);
                }
            }
        }
    }
    public void DeadBoss()
    {
        base.gameObject.layer = 2;
        if (0 < base.transform.GetChildCount())
        {
            base.transform.GetChild(0).gameObject.layer = 2;
        }
        this.m_bDie = true;
    }
    public override void ViewDamage()
    {
        if (this.m_bDamage)
        {
            this.m_fCalulateTime += Time.deltaTime;
            Vector3 offset = this.m_sprite.offset;
            float num = Mathf.Abs(offset.x);
            num -= Time.deltaTime * this.m_fDamageMoveDecrease;
            if (0f < offset.x)
            {
                num *= -1f;
            }
            offset.x = num;
            this.m_sprite.SetOffset(offset);
            this.m_sprite.SetColor(Color.red);
            if (this.m_fDamageTime < this.m_fCalulateTime)
            {
                this.m_fCalulateTime = 0f;
                this.EndDamageView();
                this.m_sprite.SetColor(this.m_cColor);
            }
        }
    }
    private void UpdateJump()
    {
        Vector3 position = base.transform.position;
        if (!this.m_bUp)
        {
            position.y += this.m_fUpSpeed * Time.deltaTime;
            if (this.m_fUpY < position.y)
            {
                this.m_bUp = true;
            }
        }
        else
        {
            position.y -= this.m_fUpSpeed * Time.deltaTime;
            if (this.m_vecFirstPos.y > base.transform.position.y)
            {
                position.y = this.m_vecFirstPos.y;
                base.animation.Play("Zombie_creature_landing");
                Vector3 position2 = base.transform.position;
                base.transform.position = position2;
                this.UpdateMove = new ZombieBossCreatureScript.ProcessMove(this.UpdateWait);
            }
        }
        base.transform.position = position;
        this.Move();
    }
    private void UpdateWait()
    {
        this.m_bJump = false;
        base.StartCoroutine(this.JumpUp());
    }
    private void UpdateDie()
    {
        if (!base.animation.IsPlaying("Zombie_creature_die1"))
        {
            this.m_objZombieManager.ZombieDead(true, false);
            Object.Destroy(base.gameObject);
        }
    }
    public override void Update()
    {
        if (!this.m_bOn)
        {
            return;
        }
        if (this.m_bDie)
        {
            this.UpdateDie();
            return;
        }
        if (this.m_bHide)
        {
            if (this.m_objZombieManager.GetZombieTiem() > this.m_fViewTime)
            {
                this.Show();
            }
            return;
        }
        base.Appearance();
        this.m_fTime += Time.deltaTime;
        if (!this.m_bJump)
        {
            return;
        }
        this.UpdateMove();
    }
    public override bool Damage(float fDamage)
    {
        if (this.m_bDie)
        {
            return false;
        }
        if (this.m_bHide)
        {
            return false;
        }
        this.Energy -= fDamage * 0.01f;
        this.SetGauge();
        if (0f > this.Energy)
        {
            this.ProcessDie(false);
        }
        else
        {
            this.StartDamage();
            base.audio.clip = this.sndHitBody;
            base.audio.Play();
        }
        return true;
    }
    public override void HeadShot(float fDamage)
    {
        if (!this.m_bBossDamage)
        {
            return;
        }
        this.m_iAttackCount--;
        this.Energy -= fDamage;
        this.SetGauge();
        this.StartDamage();
        if (0f >= this.Energy)
        {
            this.ProcessDie(true);
        }
        else
        {
            base.audio.clip = this.sndHitHeadShot;
            base.audio.Play();
        }
    }
    private void TargetView(float fWaitTime)
    {
        int num = (int)(this.m_fTime / fWaitTime * (float)this.m_arrTargetTimer.Length);
        for (int i = 0; i < this.m_arrTargetTimer.Length; i++)
        {
            if (num >= i && this.m_arrTargetTimer[i].enabled)
            {
                this.m_arrTargetTimer[i].enabled = false;
            }
        }
    }
    private void Move()
    {
        Vector3 position = base.transform.position;
        position.x += this.m_fMoveSpeed_Width * Time.deltaTime * this.m_fDirX;
        position.z += this.m_fMoveSpeed_Deep * Time.deltaTime * this.m_fDirZ;
        base.transform.position = position;
    }
    private void MoveRand()
    {
        this.m_vMoveTarget.x = Random.RandomRange(-0.75f, 0.75f);
        this.m_vMoveTarget.z = Random.RandomRange(this.m_vecFirstPos.z, END_ZOMBIE_LINE);
        Vector3 position = base.transform.position;
        this.m_fDirX = ((position.x > this.m_vMoveTarget.x) ? -1f : 1f);
        this.m_fDirZ = ((position.z > this.m_vMoveTarget.z) ? -1f : 1f);
        this.m_fMoveSpeed_Width = Mathf.Abs(this.m_vMoveTarget.x - position.x) / this.fJumpTime;
        this.m_fMoveSpeed_Deep = Mathf.Abs(this.m_vMoveTarget.z - position.z) / this.fJumpTime;
    }
    private void SetAttack()
    {
        this.m_fTime = 0f;
        float num = this.m_arrAttackRate[0] + this.m_arrAttackRate[1];
        float num2 = Random.RandomRange(0f, num);
        if (this.m_arrAttackRate[0] > num2)
        {
            this.m_eAttack = ZombieBossCreatureScript.BossCreatureATTACK.CREATURE_ATTACK_1;
        }
        else
        {
            this.m_eAttack = ZombieBossCreatureScript.BossCreatureATTACK.CREATURE_ATTACK_2;
        }
        if (this.m_eAttack == ZombieBossCreatureScript.BossCreatureATTACK.CREATURE_ATTACK_1)
        {
            this.SetDamage(true);
            base.animation.Play("Zombie_creature_attack1ready");
            this.UpdateMove = new ZombieBossCreatureScript.ProcessMove(this.UpdateAttack1_One);
            this.m_fTime = 0f;
        }
        else
        {
            if (this.m_eAttack == ZombieBossCreatureScript.BossCreatureATTACK.CREATURE_ATTACK_2)
            {
                this.UpdateMove = new ZombieBossCreatureScript.ProcessMove(this.UpdateAttackMove_One);
            }
        }
    }
    private void UpdateAttack1_One()
    {
        this.TargetView(this.m_fAttack1_Time);
        if (0 >= this.m_iAttackCount)
        {
            base.animation.Play("Zombie_creature_fail");
            this.SetDamage(false);
            this.UpdateMove = new ZombieBossCreatureScript.ProcessMove(this.UpdateFail);
            return;
        }
        if (this.m_fTime > this.m_fAttack1_Time)
        {
            this.UpdateMove = new ZombieBossCreatureScript.ProcessMove(this.UpdateAttack1_Two);
            this.SetDamage(false);
            this.m_fUpY = this.m_vecFirstPos.y + 1.5f;
            this.m_fUpSpeed = this.fDistanceUp * 2f / 0.5f;
            this.m_fFrontSpeed = (base.transform.position.z - END_ZOMBIE_LINE) / 0.5f;
            base.animation.Play(this.m_strAniMove);
            this.m_bUp = false;
        }
    }
    private void UpdateFail()
    {
        if (!base.animation.IsPlaying("Zombie_creature_fail"))
        {
            this.SetUpdateMove();
        }
    }
    private void UpdateAttack1_Two()
    {
        Vector3 position = base.transform.position;
        if (!this.m_bUp)
        {
            position.y += this.m_fUpSpeed * Time.deltaTime;
            if (this.m_fUpY < position.y)
            {
                this.m_bUp = true;
            }
        }
        else
        {
            position.y -= this.m_fUpSpeed * Time.deltaTime;
            if (this.m_vecFirstPos.y > base.transform.position.y)
            {
                position.y = this.m_vecFirstPos.y;
                base.animation.Play("Zombie_creature_attack1");
                this.UpdateMove = new ZombieBossCreatureScript.ProcessMove(this.UpdateAttack1_Three);
                position.z = END_ZOMBIE_LINE;
            }
        }
        position.z -= this.m_fFrontSpeed * Time.deltaTime;
        if (END_ZOMBIE_LINE > position.z)
        {
            position.z = END_ZOMBIE_LINE;
        }
        base.transform.position = position;
    }
    private void UpdateAttack1_Three()
    {
        if (!base.animation.IsPlaying("Zombie_creature_attack1"))
        {
            base.animation.Play(this.m_strAniMove);
            this.SetUpdateMove();
        }
    }
    private void UpdateAttackMove_One()
    {
        this.m_fUpY = this.m_vecFirstPos.y + 3f;
        this.m_fUpSpeed = 6f;
        this.m_fFrontSpeed = (base.transform.position.z - END_ZOMBIE_LINE) / 1f;
        base.animation.Play(this.m_strAniMove);
        this.m_bUp = false;
        this.UpdateMove = new ZombieBossCreatureScript.ProcessMove(this.UpdateAttackMove_Two);
    }
    private void UpdateAttackMove_Two()
    {
        Vector3 position = base.transform.position;
        if (!this.m_bUp)
        {
            position.y += this.m_fUpSpeed * Time.deltaTime;
            if (this.m_fUpY < position.y)
            {
                this.m_bUp = true;
            }
        }
        else
        {
            position.y -= this.m_fUpSpeed * Time.deltaTime;
            if (this.m_vecFirstPos.y > base.transform.position.y)
            {
                position.y = this.m_vecFirstPos.y;
                base.animation.Play("Zombie_creature_attack2ready");
                this.m_fTime = 0f;
                this.SetDamage(true);
                this.UpdateMove = new ZombieBossCreatureScript.ProcessMove(this.UpdateAttackMove_Three);
                position.z = END_ZOMBIE_LINE;
            }
        }
        position.z -= this.m_fFrontSpeed * Time.deltaTime;
        if (END_ZOMBIE_LINE > position.z)
        {
            position.z = END_ZOMBIE_LINE;
        }
        base.transform.position = position;
    }
    private void UpdateAttackMove_Three()
    {
        this.TargetView(this.m_fAttack2_Time);
        if (0 >= this.m_iAttackCount)
        {
            base.animation.Play("Zombie_creature_fail");
            this.SetDamage(false);
            this.UpdateMove = new ZombieBossCreatureScript.ProcessMove(this.UpdateFail);
            return;
        }
        if (this.m_fTime > this.m_fAttack2_Time && !base.animation.isPlaying)
        {
            this.SetDamage(false);
            base.animation.Play("Zombie_creature_attack2");
            this.UpdateMove = new ZombieBossCreatureScript.ProcessMove(this.UpdateAttackMove_Four);
        }
    }
    private void UpdateAttackMove_Four()
    {
        if (!base.animation.isPlaying)
        {
            base.animation.Play(this.m_strAniMove);
            this.SetUpdateMove();
        }
    }
    private delegate void ProcessMove();
    private enum BossCreatureATTACK
    {
        CREATURE_ATTACK_1,
        CREATURE_ATTACK_2
    }
}
