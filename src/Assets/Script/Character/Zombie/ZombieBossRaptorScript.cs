using UnityEngine;

public class ZombieBossRaptorScript : ZombieScript
{
	private enum BossRaptorATTACK
	{
		RAPTOR_ATTACK_DASH,
		RAPTOR_ATTACK_POWERDASH
	}

	private delegate void ProcessMove();

	public int AttackCount = 10;

	private const float m_fPowerDashTime = 1f;

	private bool m_bBossDamage;

	private GameObject m_obtTarget;

	private float m_fCalulateTime;

	public float[] ArrRespawnTime = new float[]
	{
		1f,
		1f,
		1f
	};

	public float[] ArrEnergy = new float[]
	{
		500f,
		750f,
		1000f
	};

	public float[] ArrAttckWaitTime = new float[]
	{
		4f,
		3f,
		2f
	};

	public float[] ArrMovingTime = new float[]
	{
		10f,
		10f,
		10f
	};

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

	private bool m_bRespawn;

	private float m_fRespawnTime;

	private float m_fTargetRespawnTime;

	private int m_iAttackCount;

	private float m_fAttackWaitTime;

	private float m_fMovingTime;

	public float m_fMoveSpeed_Width = 0.5f;

	public float m_fMoveSpeed_Deep = 4f;

	public float m_fMoveSpeed_Dash = 15f;

	private float m_fDirX;

	private float m_fDirZ;

	private ZombieBossRaptorScript.BossRaptorATTACK m_eAttack;

	private bool m_bUp;

	private float m_fUpY;

	private float m_fUpSpeed;

	private float m_fFrontSpeed;

	private Renderer[] m_arrTargetTimer;

	private float m_fDamageTime = 0.5f;

	private ZombieBossRaptorScript.ProcessMove UpdateMove;

	public override void Awake()
	{
		base.Awake();
		this.m_obtTarget = (GameObject)UnityEngine.Object.Instantiate(this.m_objWeakPoint);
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

	protected override void View(bool bView)
	{
		base.View(bView);
		if (bView)
		{
			if (this.m_bBossDamage)
			{
				this.TargetShow();
			}
		}
		else
		{
			this.TargetHide();
		}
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
		this.SetDamage(false);
		this.SetElement();
		this.TargetHide();
		this.MoveRand();
		this.SetUpdateBase();
		this.m_objHpGage = GameObject.Find("BossGuage").gameObject;
		this.m_fGaugeSize = this.m_objHpGage.transform.localScale.x;
		this.m_fTotalHp = this.Energy;
	}

	private void SetElement()
	{
		this.m_iAttackCount = this.AttackCount;
		int iLevel = 0;
		if (GameManager.instance.Stage == 10)
		{
			this.m_arrRespawn = this.m_arrRespawn10;
			iLevel = 0;
		}
		else if (GameManager.instance.Stage == 20)
		{
			this.m_arrRespawn = this.m_arrRespawn20;
			iLevel = 1;
		}
		else if (GameManager.instance.Stage == 30)
		{
			this.m_arrRespawn = this.m_arrRespawn30;
			iLevel = 2;
		}
		this.m_fAttackWaitTime = this.ArrAttckWaitTime[iLevel];
		this.m_fMovingTime = this.ArrMovingTime[iLevel];
		this.Energy = this.ArrEnergy[iLevel];
		this.UpgradeBossEnergy();
		this.m_fTargetRespawnTime = this.ArrRespawnTime[iLevel];
	}

	protected void UpgradeBossEnergy()
	{
		this.Energy *= 1f + this.m_objZombieManager.DifficultyEnergy();
		this.Energy = Mathf.Floor(this.Energy);
	}

	private void SetUpdateBase()
	{
		this.m_fTime = 0f;
		this.UpdateMove = new ZombieBossRaptorScript.ProcessMove(this.UpdateBase);
	}

	public void TargetHide()
	{
		this.m_obtTarget.renderer.enabled = false;
		this.m_obtTarget.layer = 2;
		for (int i = 0; i < this.m_arrTargetTimer.Length; i++)
		{
			this.m_arrTargetTimer[i].enabled = false;
		}
	}

	public void TargetShow()
	{
		this.m_obtTarget.renderer.enabled = true;
		this.m_obtTarget.layer = 0;
		this.m_fTime = 0f;
		this.m_iAttackCount = this.AttackCount;
		for (int i = 0; i < this.m_arrTargetTimer.Length; i++)
		{
			this.m_arrTargetTimer[i].enabled = true;
		}
	}

	private void Respawn()
	{
		GameObject objPrefab = this.m_arrRespawn[UnityEngine.Random.RandomRange(0, this.m_arrRespawn.Length)];
		Vector3 position = objPrefab.transform.position;
		position.x = base.transform.position.x;
		if (position.x > 0.75f)
		{
			position.x = 0.75f;
		}
		if (position.x < -0.75f)
		{
			position.x = -0.75f;
		}
		GameObject objZombie = (GameObject)UnityEngine.Object.Instantiate(objPrefab, position, objPrefab.transform.rotation);
		objZombie.transform.parent = this.m_objZombieManager.transform;
		objZombie.SendMessage("SetManager", this.m_objZombieManager);
		objZombie.SendMessage("SetiD", 1);
		objZombie.SendMessage("SetMove", this.m_zMove);
		objZombie.SendMessage("SetUser", this.m_objUser);
		objZombie.SendMessage("ViewProcess");
		this.m_objZombieManager.SendMessage("RespawnZombie", 1);
	}

	public override void Show()
	{
		base.Show();
		int iClip = UnityEngine.Random.RandomRange(0, this.m_arrBossIn.Length);
		this.audio.clip = this.m_arrBossIn[iClip];
		this.audio.Play();
		this.TargetHide();
	}

	private void SetGauge()
	{
		float fRate = this.Energy / this.m_fTotalHp;
		Vector3 localScale = this.m_objHpGage.transform.localScale;
		localScale.x = this.m_fGaugeSize * fRate;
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
			int iClip = UnityEngine.Random.RandomRange(0, this.m_arrBossOut.Length);
			this.audio.PlayOneShot(this.m_arrBossOut[iClip]);
			this.EndDamageView();
			this.TargetHide();
			this.animation.Play("Zombie_raptor_die");
			this.m_bRespawn = false;
			for (int i = 0; i < this.m_objZombieManager.transform.GetChildCount(); i++)
			{
				GameObject objChild = this.m_objZombieManager.transform.GetChild(i).gameObject;
				ZombieScript zombieScript = objChild.GetComponent("ZombieScript") as ZombieScript;
				if (!zombieScript.OnHide())
				{
					zombieScript.Damage(10000f);
				}
			}
			this.DeadBoss();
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
			float fOffsetX = Mathf.Abs(offset.x);
			fOffsetX -= Time.deltaTime * this.m_fDamageMoveDecrease;
			if (0f < offset.x)
			{
				fOffsetX *= -1f;
			}
			offset.x = fOffsetX;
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
		this.Appearance();
		this.m_fTime += Time.deltaTime;
		this.UpdateMove.Invoke();
	}

	private void UpdateDie()
	{
		if (!this.animation.IsPlaying("Zombie_raptor_die"))
		{
			this.m_objZombieManager.ZombieDead(true, false);
			UnityEngine.Object.Destroy(base.gameObject);
		}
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
			this.audio.clip = this.sndHitBody;
			this.audio.Play();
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
			this.audio.clip = this.sndHitHeadShot;
			this.audio.Play();
		}
	}

	private void TargetView(float fWaitTime)
	{
		int iOffCount = (int)(this.m_fTime / fWaitTime * (float)this.m_arrTargetTimer.Length);
		for (int i = 0; i < this.m_arrTargetTimer.Length; i++)
		{
			if (iOffCount >= i && this.m_arrTargetTimer[i].enabled)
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
		bool bArriveX = false;
		bool bArriveZ = false;
		if (this.m_fDirX == 1f)
		{
			if (position.x > this.m_vMoveTarget.x)
			{
				position.x = this.m_vMoveTarget.x;
				bArriveX = true;
			}
		}
		else if (position.x < this.m_vMoveTarget.x)
		{
			position.x = this.m_vMoveTarget.x;
			bArriveX = true;
		}
		if (this.m_fDirZ == 1f)
		{
			if (position.z > this.m_vMoveTarget.z)
			{
				position.z = this.m_vMoveTarget.z;
				bArriveZ = true;
			}
		}
		else if (position.z < this.m_vMoveTarget.z)
		{
			position.z = this.m_vMoveTarget.z;
			bArriveZ = true;
		}
		base.transform.position = position;
		if (bArriveX && bArriveZ)
		{
			this.MoveRand();
		}
	}

	private void MoveRand()
	{
		this.m_vMoveTarget.x = UnityEngine.Random.RandomRange(-0.75f, 0.75f);
		this.m_vMoveTarget.z = UnityEngine.Random.RandomRange(this.m_vecFirstPos.z, END_ZOMBIE_LINE);
		Vector3 position = base.transform.position;
		this.m_fDirX = ((position.x <= this.m_vMoveTarget.x) ? 1f : -1f);
		this.m_fDirZ = ((position.z <= this.m_vMoveTarget.z) ? 1f : -1f);
	}

	private void UpdateBase()
	{
		this.Move();
		if (this.m_fMovingTime < this.m_fTime)
		{
			this.SetAttack();
		}
	}

	private void SetAttack()
	{
		this.m_fTime = 0f;
		this.m_eAttack = ((UnityEngine.Random.RandomRange(0, 50) < 25) ? ZombieBossRaptorScript.BossRaptorATTACK.RAPTOR_ATTACK_DASH : ZombieBossRaptorScript.BossRaptorATTACK.RAPTOR_ATTACK_POWERDASH);
		if (ZombieBossRaptorScript.BossRaptorATTACK.RAPTOR_ATTACK_DASH == this.m_eAttack)
		{
			this.UpdateMove = new ZombieBossRaptorScript.ProcessMove(this.UpdateAttackDash_One);
			this.SetDamage(true);
			this.SetJumpAni(0);
		}
		else if (ZombieBossRaptorScript.BossRaptorATTACK.RAPTOR_ATTACK_POWERDASH == this.m_eAttack)
		{
			this.UpdateMove = new ZombieBossRaptorScript.ProcessMove(this.UpdateAttackPowerDash_One);
		}
	}

	private void UpdateFail()
	{
		if (!this.animation.IsPlaying("Zombie_raptor_fail"))
		{
			this.SetUpdateBase();
		}
	}

	private void UpdateAttackDash_One()
	{
		this.TargetView(this.m_fAttackWaitTime);
		if (0 >= this.m_iAttackCount)
		{
			this.animation.Play("Zombie_raptor_fail");
			this.SetDamage(false);
			this.UpdateMove = new ZombieBossRaptorScript.ProcessMove(this.UpdateFail);
			return;
		}
		if (this.m_fAttackWaitTime < this.m_fTime)
		{
			this.SetDamage(false);
			this.DefaultAnimation();
			this.UpdateMove = new ZombieBossRaptorScript.ProcessMove(this.UpdateAttackDash_Two);
		}
	}

	private void UpdateAttackDash_Two()
	{
		Vector3 position = base.transform.position;
		if (position.z == END_ZOMBIE_LINE)
		{
			return;
		}
		position.z -= this.m_fMoveSpeed_Dash * Time.deltaTime;
		if (END_ZOMBIE_LINE >= position.z)
		{
			position.z = END_ZOMBIE_LINE;
			base.animation.Play(this.m_strAniAttack);
			this.UpdateMove = new ZombieBossRaptorScript.ProcessMove(this.UpdateAttackDash_Three);
		}
		base.transform.position = position;
	}

	private void UpdateAttackDash_Three()
	{
		if (!base.animation.IsPlaying(this.m_strAniAttack))
		{
			this.SetUpdateBase();
		}
	}

	private void UpdateAttackPowerDash_One()
	{
		this.m_fUpY = this.m_vecFirstPos.y + 1f;
		this.m_fUpSpeed = 3.33333325f;
		this.m_fFrontSpeed = (this.m_vecFirstPos.z - base.transform.position.z) / 0.6f;
		base.animation.Play("Zombie_raptor_jump");
		this.m_bUp = false;
		this.UpdateMove = new ZombieBossRaptorScript.ProcessMove(this.UpdateAttackPowerDash_Two);
	}

	private void UpdateAttackPowerDash_Two()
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
				this.DefaultAnimation();
				this.UpdateMove = new ZombieBossRaptorScript.ProcessMove(this.UpdateAttackPowerDash_Three);
				position.z = this.m_vecFirstPos.z;
				this.m_fFrontSpeed = (this.m_vecFirstPos.z - END_ZOMBIE_LINE) / 1f;
				this.SetDamage(true);
			}
		}
		position.z += this.m_fFrontSpeed * Time.deltaTime;
		if (this.m_vecFirstPos.z < position.z)
		{
			position.z = this.m_vecFirstPos.z;
		}
		base.transform.position = position;
	}

	private void UpdateAttackPowerDash_Three()
	{
		this.TargetView(1f);
		if (0 >= this.m_iAttackCount)
		{
			this.animation.Play("Zombie_raptor_fail");
			this.SetDamage(false);
			this.UpdateMove = new ZombieBossRaptorScript.ProcessMove(this.UpdateFail);
			return;
		}
		Vector3 position = base.transform.position;
		position.z -= this.m_fFrontSpeed * Time.deltaTime;
		if (END_ZOMBIE_LINE >= position.z)
		{
			position.z = END_ZOMBIE_LINE;
			base.animation.Play("Zombie_raptor_attack2");
			this.UpdateMove = new ZombieBossRaptorScript.ProcessMove(this.UpdateAttackPowerDash_Four);
			this.SetDamage(false);
		}
		base.transform.position = position;
	}

	private void UpdateAttackPowerDash_Four()
	{
		if (!base.animation.IsPlaying("Zombie_raptor_attack2"))
		{
			this.SetUpdateBase();
		}
	}
}
