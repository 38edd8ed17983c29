/*
 * Drives a stage boss that wanders the field, switches at intervals into one of two charge
 * attacks, and spawns minions while its weak point is not exposed. Each frame Update calls
 * whatever method the UpdateMove delegate points at, and each state method reassigns UpdateMove to
 * move to the next step. SetDamage ties together the exposed flag, the weak point's visibility and
 * layer, and whether LateUpdate may spawn minions. Headshots only count while the weak point is
 * exposed, and each one lowers the count of hits still needed to stagger the boss. When energy
 * runs out it plays its death animation, then reports to the manager and destroys itself.
 */
using UnityEngine;

public class ZombieBossRaptorScript : ZombieScript
{
	private enum BossRaptorATTACK
	{
		RAPTOR_ATTACK_DASH,
		RAPTOR_ATTACK_POWERDASH
	}

	private delegate void ProcessMove();

	/// <summary>
	/// Headshots needed during one exposure to stagger the boss; copied into m_iAttackCount by
	/// SetElement and again by every TargetShow.
	/// </summary>
	public int AttackCount = 10;

	private const float m_fPowerDashTime = 1f;

	private bool m_bBossDamage;

	private GameObject m_obtTarget;

	private float m_fCalulateTime;

	/// <summary>
	/// Each of these per-level arrays is indexed 0, 1 or 2, chosen by SetElement from stage 10, 20
	/// or 30.
	/// </summary>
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

	private BossRaptorATTACK m_eAttack;

	private bool m_bUp;

	private float m_fUpY;

	private float m_fUpSpeed;

	private float m_fFrontSpeed;

	private Renderer[] m_arrTargetTimer;

	private float m_fDamageTime = 0.5f;

	private ProcessMove UpdateMove;

	public override void Awake()
	{
		base.Awake();
		// The weak point is placed at the boss's centre, and its material's render queue is raised
		// by one so it draws after materials left at the default queue.
		m_obtTarget = (GameObject)Object.Instantiate(m_objWeakPoint);
		m_obtTarget.transform.parent = transform;
		m_obtTarget.transform.localPosition = Vector3.zero;
		m_obtTarget.renderer.material.renderQueue++;
		m_arrTargetTimer = m_obtTarget.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < m_arrTargetTimer.Length; i++)
		{
			// Each child renderer is first given the weak point's material, then reading .material
			// gives it its own copy, whose queue is raised once more so the timer pieces draw
			// after the weak point.
			m_arrTargetTimer[i].sharedMaterial = m_obtTarget.renderer.material;
			m_arrTargetTimer[i].material.renderQueue++;
		}
		TargetHide();
	}

	/// <summary>
	/// On becoming visible again, the weak point reappears only if the boss is currently exposed.
	/// </summary>
	protected override void View(bool bView)
	{
		base.View(bView);
		if (bView)
		{
			if (m_bBossDamage)
			{
				TargetShow();
			}
		}
		else
		{
			TargetHide();
		}
	}

	private void SetScript(bool bOn)
	{
	}

	/// <summary>
	/// SetElement must run before m_fTotalHp is read, so the gauge's full width matches the
	/// upgraded energy; SetDamage(false) leaves minion spawning on.
	/// </summary>
	public override void Start()
	{
		m_vecFirstPos = transform.position;
		m_cColor = m_sprite.color;
		DefaultAnimation();
		m_bRespawn = true;
		SetDamage(false);
		SetElement();
		TargetHide();
		MoveRand();
		SetUpdateBase();
		// Needs a scene object named "BossGuage"; its starting x scale is taken as the full-health
		// width.
		m_objHpGage = GameObject.Find("BossGuage").gameObject;
		m_fGaugeSize = m_objHpGage.transform.localScale.x;
		m_fTotalHp = Energy;
	}

	private void SetElement()
	{
		m_iAttackCount = AttackCount;
		// Any stage other than 10, 20 or 30 uses the level 0 values and sets no respawn array.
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
		m_fAttackWaitTime = ArrAttckWaitTime[iLevel];
		m_fMovingTime = ArrMovingTime[iLevel];
		Energy = ArrEnergy[iLevel];
		UpgradeBossEnergy();
		m_fTargetRespawnTime = ArrRespawnTime[iLevel];
	}

	protected void UpgradeBossEnergy()
	{
		// Example: base energy 500 with a difficulty bonus of 0.25 gives 625, floored to a whole
		// number.
		Energy *= 1f + m_objZombieManager.DifficultyEnergy();
		Energy = Mathf.Floor(Energy);
	}

	private void SetUpdateBase()
	{
		m_fTime = 0f;
		UpdateMove = UpdateBase;
	}

	public void TargetHide()
	{
		m_obtTarget.renderer.enabled = false;
		m_obtTarget.layer = (int)LAYERGROUP.DEFUALT_LAYER;
		for (int i = 0; i < m_arrTargetTimer.Length; i++)
		{
			m_arrTargetTimer[i].enabled = false;
		}
	}

	public void TargetShow()
	{
		m_obtTarget.renderer.enabled = true;
		m_obtTarget.layer = (int)LAYERGROUP.ZOMBIE_BODY;
		// Resetting m_fTime here restarts both the attack wait and the TargetView countdown from
		// the moment of exposure.
		m_fTime = 0f;
		m_iAttackCount = AttackCount;
		for (int i = 0; i < m_arrTargetTimer.Length; i++)
		{
			m_arrTargetTimer[i].enabled = true;
		}
	}

	private void Respawn()
	{
		// The integer RandomRange excludes its upper bound, so any prefab can be picked; the spawn
		// keeps the prefab's y and z but takes the boss's x, clamped to ±MAX_SIDE.
		GameObject objPrefab = m_arrRespawn[Random.RandomRange(0, m_arrRespawn.Length)];
		Vector3 position = objPrefab.transform.position;
		position.x = transform.position.x;
		if (position.x > ZombieManagerScript.MAX_SIDE)
		{
			position.x = ZombieManagerScript.MAX_SIDE;
		}
		if (position.x < -ZombieManagerScript.MAX_SIDE)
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
		// Example: total 625 and energy 312.5 give a rate of 0.5, so the bar is half its starting
		// width.
		float fRate = Energy / m_fTotalHp;
		Vector3 localScale = m_objHpGage.transform.localScale;
		localScale.x = m_fGaugeSize * fRate;
		m_objHpGage.transform.localScale = localScale;
	}

	public override void LateUpdate()
	{
		base.LateUpdate();
		// The timer keeps running while spawning is off, so a minion can appear on the first frame
		// spawning is re-enabled.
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

	public override void ProcessDie(bool bHead)
	{
		// The m_bDie check stops the death steps from running twice, since both Damage and
		// HeadShot call this.
		if (0f >= Energy && !m_bDie)
		{
			Energy = 0f;
			SetGauge();
			m_bDie = true;
			int iClip = Random.RandomRange(0, m_arrBossOut.Length);
			audio.PlayOneShot(m_arrBossOut[iClip]);
			EndDamageView();
			TargetHide();
			animation.Play("Zombie_raptor_die");
			m_bRespawn = false;
			// Deals 10000 damage to each manager child whose OnHide returns false.
			for (int i = 0; i < m_objZombieManager.transform.GetChildCount(); i++)
			{
				GameObject objChild = m_objZombieManager.transform.GetChild(i).gameObject;
				ZombieScript zombieScript = objChild.GetComponent("ZombieScript") as ZombieScript;
				if (!zombieScript.OnHide())
				{
					zombieScript.Damage(10000f);
				}
			}
			DeadBoss();
		}
	}

	public void DeadBoss()
	{
		// Puts the boss and its first child on the default layer, the same layer TargetHide gives
		// an inactive weak point.
		gameObject.layer = (int)LAYERGROUP.DEFUALT_LAYER;
		if (0 < transform.GetChildCount())
		{
			transform.GetChild(0).gameObject.layer = (int)LAYERGROUP.DEFUALT_LAYER;
		}
		m_bDie = true;
	}

	/// <summary>
	/// Shakes the sprite: each call flips the sign of the x offset and shrinks its size by
	/// m_fDamageMoveDecrease per second. After m_fDamageTime (0.5 s) of accumulated time, it ends
	/// the effect and restores the original colour.
	/// </summary>
	public override void ViewDamage()
	{
		if (m_bDamage)
		{
			m_fCalulateTime += Time.deltaTime;
			Vector3 offset = m_sprite.offset;
			float fOffsetX = Mathf.Abs(offset.x);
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
			// The boss stays hidden until the manager's zombie clock passes m_fViewTime.
			if (m_objZombieManager.GetZombieTiem() > m_fViewTime)
			{
				Show();
			}
			return;
		}
		Appearance();
		m_fTime += Time.deltaTime;
		UpdateMove();
	}

	private void UpdateDie()
	{
		if (!animation.IsPlaying("Zombie_raptor_die"))
		{
			m_objZombieManager.ZombieDead(true, false);
			Object.Destroy(gameObject);
		}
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
		// Body hits are scaled by the manager's boss rate. Energy landing exactly on zero here
		// does not call ProcessDie; the next hit does.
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
		return true;
	}

	public override void HeadShot(float fDamage)
	{
		// Headshots are ignored unless the weak point is exposed.
		if (!m_bBossDamage)
		{
			return;
		}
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
		// Hides timer pieces in proportion to elapsed time. Example: 4 pieces, wait 4 s, m_fTime
		// 2.1 gives (int)(2.1/4*4) = 2, so pieces 0 to 2 are hidden; piece 0 is hidden at once.
		int iOffCount = (int)(m_fTime / fWaitTime * m_arrTargetTimer.Length);
		for (int i = 0; i < m_arrTargetTimer.Length; i++)
		{
			if (iOffCount >= i && m_arrTargetTimer[i].enabled)
			{
				m_arrTargetTimer[i].enabled = false;
			}
		}
	}

	/// <summary>
	/// Each axis steps toward the target and is clamped if it overshoots; a new target is chosen
	/// only once both axes have arrived.
	/// </summary>
	private void Move()
	{
		Vector3 position = transform.position;
		position.x += m_fMoveSpeed_Width * Time.deltaTime * m_fDirX;
		position.z += m_fMoveSpeed_Deep * Time.deltaTime * m_fDirZ;
		bool bArriveX = false;
		bool bArriveZ = false;
		if (m_fDirX == 1f)
		{
			if (position.x > m_vMoveTarget.x)
			{
				position.x = m_vMoveTarget.x;
				bArriveX = true;
			}
		}
		else if (position.x < m_vMoveTarget.x)
		{
			position.x = m_vMoveTarget.x;
			bArriveX = true;
		}
		if (m_fDirZ == 1f)
		{
			if (position.z > m_vMoveTarget.z)
			{
				position.z = m_vMoveTarget.z;
				bArriveZ = true;
			}
		}
		else if (position.z < m_vMoveTarget.z)
		{
			position.z = m_vMoveTarget.z;
			bArriveZ = true;
		}
		transform.position = position;
		if (bArriveX && bArriveZ)
		{
			MoveRand();
		}
	}

	private void MoveRand()
	{
		m_vMoveTarget.x = Random.RandomRange(-ZombieManagerScript.MAX_SIDE, ZombieManagerScript.MAX_SIDE);
		// Targets stay between the starting depth and the end line, so wandering never leaves that
		// band.
		m_vMoveTarget.z = Random.RandomRange(m_vecFirstPos.z, END_ZOMBIE_LINE);
		Vector3 position = transform.position;
		m_fDirX = ((position.x <= m_vMoveTarget.x) ? 1f : -1f);
		m_fDirZ = ((position.z <= m_vMoveTarget.z) ? 1f : -1f);
	}

	private void UpdateBase()
	{
		Move();
		// The boss wanders for ArrMovingTime seconds for its level before attacking.
		if (m_fMovingTime < m_fTime)
		{
			SetAttack();
		}
	}

	private void SetAttack()
	{
		m_fTime = 0f;
		// The integer range gives 0 to 49, so 25 of the 50 values pick the dash, an even split.
		m_eAttack = ((Random.RandomRange(0, 50) < 25) ? BossRaptorATTACK.RAPTOR_ATTACK_DASH : BossRaptorATTACK.RAPTOR_ATTACK_POWERDASH);
		if (BossRaptorATTACK.RAPTOR_ATTACK_DASH == m_eAttack)
		{
			UpdateMove = UpdateAttackDash_One;
			// The plain dash exposes the weak point at once; the power dash exposes it only after
			// the jump lands.
			SetDamage(true);
			SetJumpAni((int)JUMPANI.IDLE);
		}
		else if (BossRaptorATTACK.RAPTOR_ATTACK_POWERDASH == m_eAttack)
		{
			UpdateMove = UpdateAttackPowerDash_One;
		}
	}

	private void UpdateFail()
	{
		if (!animation.IsPlaying("Zombie_raptor_fail"))
		{
			SetUpdateBase();
		}
	}

	private void UpdateAttackDash_One()
	{
		TargetView(m_fAttackWaitTime);
		// If enough headshots land before the wait ends, the boss plays its stagger animation and
		// then goes back to wandering.
		if (0 >= m_iAttackCount)
		{
			animation.Play("Zombie_raptor_fail");
			SetDamage(false);
			UpdateMove = UpdateFail;
			return;
		}
		if (m_fAttackWaitTime < m_fTime)
		{
			SetDamage(false);
			DefaultAnimation();
			UpdateMove = UpdateAttackDash_Two;
		}
	}

	private void UpdateAttackDash_Two()
	{
		Vector3 position = transform.position;
		// A boss already on the end line is not moved further.
		if (position.z == END_ZOMBIE_LINE)
		{
			return;
		}
		position.z -= m_fMoveSpeed_Dash * Time.deltaTime;
		if (END_ZOMBIE_LINE >= position.z)
		{
			position.z = END_ZOMBIE_LINE;
			animation.Play(m_strAniAttack);
			UpdateMove = UpdateAttackDash_Three;
		}
		transform.position = position;
	}

	private void UpdateAttackDash_Three()
	{
		if (!animation.IsPlaying(m_strAniAttack))
		{
			SetUpdateBase();
		}
	}

	private void UpdateAttackPowerDash_One()
	{
		m_fUpY = m_vecFirstPos.y + 1f;
		m_fUpSpeed = 3.33333325f;
		// The jump rises 1 unit at 3.333 units per second, taking about 0.3 s up and 0.3 s down.
		// The forward speed is set to cover the distance back to the starting depth in that 0.6 s.
		m_fFrontSpeed = (m_vecFirstPos.z - transform.position.z) / 0.6f;
		animation.Play("Zombie_raptor_jump");
		m_bUp = false;
		UpdateMove = UpdateAttackPowerDash_Two;
	}

	private void UpdateAttackPowerDash_Two()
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
			// This compares the previous frame's y, so landing is detected one frame after the
			// boss drops below its start height.
			if (m_vecFirstPos.y > transform.position.y)
			{
				position.y = m_vecFirstPos.y;
				DefaultAnimation();
				UpdateMove = UpdateAttackPowerDash_Three;
				position.z = m_vecFirstPos.z;
				// On landing, the speed is set so the charge from the starting depth to the end
				// line lasts m_fPowerDashTime (1 s).
				m_fFrontSpeed = (m_vecFirstPos.z - END_ZOMBIE_LINE) / m_fPowerDashTime;
				SetDamage(true);
			}
		}
		// Runs on every frame, including the landing frame, and is clamped so the boss never goes
		// past its starting depth.
		position.z += m_fFrontSpeed * Time.deltaTime;
		if (m_vecFirstPos.z < position.z)
		{
			position.z = m_vecFirstPos.z;
		}
		transform.position = position;
	}

	private void UpdateAttackPowerDash_Three()
	{
		TargetView(m_fPowerDashTime);
		// As in the plain dash, enough headshots stop the charge with a stagger.
		if (0 >= m_iAttackCount)
		{
			animation.Play("Zombie_raptor_fail");
			SetDamage(false);
			UpdateMove = UpdateFail;
			return;
		}
		Vector3 position = transform.position;
		position.z -= m_fFrontSpeed * Time.deltaTime;
		if (END_ZOMBIE_LINE >= position.z)
		{
			position.z = END_ZOMBIE_LINE;
			animation.Play("Zombie_raptor_attack2");
			UpdateMove = UpdateAttackPowerDash_Four;
			// Exposure ends when the boss reaches the end line, which turns minion spawning back
			// on.
			SetDamage(false);
		}
		transform.position = position;
	}

	private void UpdateAttackPowerDash_Four()
	{
		if (!animation.IsPlaying("Zombie_raptor_attack2"))
		{
			SetUpdateBase();
		}
	}
}
