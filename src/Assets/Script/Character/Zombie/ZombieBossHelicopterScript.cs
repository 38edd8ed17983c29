using UnityEngine;

public class ZombieBossHelicopterScript : ZombieScript
{
	/// <summary>
	/// The m_b boss damage.
	/// </summary>
bool	m_bBossDamage;
	
	/// <summary>
	/// The m_obt target.
	/// </summary>
GameObject	m_obtTarget;

float	m_fCalulateTime;

	#region 리젠
	
	/// <summary>
	/// The m_bRespawn.
	/// </summary>

bool	m_bRespawn;    
	
	/// <summary>
	/// The m_f respawn time.
	/// </summary>
float	m_fRespawnTime;	
	
	/// <summary>
	/// The m_f target respawn time.
	/// </summary>
float	m_fTargetRespawnTime;
	
float m_fDamageTime = 0.5f;
public int AttackCount = 10;

public	float[] ArrRespawnTime = {1f,1f,1f};	// 리젠 간격

// 스테이지
public float[] ArrEnergy = {1000f, 1300f, 1600f};
public float[] ArrAttckWaitTime = {3f,2.5f,2f};		// 일반공격 대기시간
public float[] ArrMovingTime = {6f,6f,6f};			// 공격하기 이전 무빙시간
public float[] ArrAttckDamage = {35, 45, 55};			// 일반공격 미사일 데미지 증가
public float[] ArrMoveSpeed_Width = {0.3f, 0.5f, 0.7f};

public	float[] ArrAttackMissileTime = {3f,2.5f,2f};		// 공격주기 헬기
public	float[] ArrAttackFire = {0.5f, 0.5f, 0.5f}; 		// 화염방사기 연사시간
public	float[] ArrAttackFireTime = {5f,7f,9f};			// 화염 방사기 전체 시간

// 스테이지별 리젠할 몬스터들
public GameObject[]	m_arrRespawn10;
public GameObject[]	m_arrRespawn20;
public GameObject[]	m_arrRespawn30;

// 전체적으로 스테이지 초기화 시킬 녀석들.
GameObject[]	m_arrRespawn;	// 리젠할 몬스터들
#endregion

#region 미사일
	
	/// <summary>
	/// The m_b missile.
	/// </summary>
bool	m_bMissile;

	
	/// <summary>
	/// The m_f missile time.
	/// </summary>
float	m_fMissileTime;

	
	/// <summary>
	/// The m_f target missile time.
	/// </summary>
float	m_fTargetMissileTime;
float m_fAttackMissileTime;

	
	/// <summary>
	/// The m_obj missile.
	/// </summary>
public GameObject	m_objMissile;

	
	/// <summary>
	/// The m_b missile dir.
	/// </summary>
bool	m_bMissileDir;
#endregion

	/// <summary>
	/// The m_i attack count.
	/// </summary>
int	m_iAttackCount;
	
	/// <summary>
	/// The m_f attack wait time.
	/// </summary>
float	m_fAttackWaitTime;
	
	/// <summary>
	/// The m_f moving time.
	/// </summary>
float	m_fMovingTime;

	/// <summary>
	/// The m_i move count.
	/// </summary>
int	m_iMoveCount;
	
	/// <summary>
	/// The m_f default time.
	/// </summary>
float	m_fDefaultTime;
	
	/// <summary>
	/// 스테이이지 별 파푸 체력 추가.
	/// </summary>
GameObject	m_objHpGage;	// 파츠 게이...

float	m_fGaugeSize;

float	m_fTotalHp;	// 보스 총 체력

public AudioClip[]	m_arrBossIn;
public AudioClip[]	m_arrBossOut;
	
	
	
	/// <summary>
	/// The m_obj weak point.
	/// </summary>
public GameObject	m_objWeakPoint;
	/// <summary>
	/// The m_vec first position.
	/// </summary>
Vector3 m_vecFirstPos;

private int		m_iStageCount;	// 스테이지 카운트. 설정된 Array의 값을 불러오기 위한 오브젝트카운터. 배열이 스테이지별로 나눠져있으니까.

#region 몬스터 무빙	
	
	/// <summary>
	/// The m_vec target.
	/// </summary>
Vector3 m_vMoveTarget;


protected Quaternion	m_qBaseQut;
protected Quaternion	m_qTargetQut;


float	m_fMoveSpeed_Width;	// 허공에서 움직이는 속도
	
	/// <summary>
	/// The m_f move speed.
	/// </summary>
float	m_fMoveSpeed;

bool	m_bCompleteMove;

float	m_fDirX;	// 기울기 구하기위해 방향 갖고있는 녀석.
#endregion

enum BossHelicopterATTACK
{
	HELICOPTER_ATTACK_MISSILE,
	HELICOPTER_ATTACK_GUN,
}

BossHelicopterATTACK m_eAttack = BossHelicopterATTACK.HELICOPTER_ATTACK_MISSILE;

	/// <summary>
	/// 타겟 가능을 알리는 타이머용.
	/// </summary>
Renderer[]	m_arrTargetTimer;

public	 Sprite		m_sprRotor;


public	float	fSmokeTime = 4f;	// 헬기의 연기가 사라지는 시간

ParticleRenderer	m_pHellSmoke;
ParticleRenderer	m_pHellSmokeDie;	// 다이 파티클

float	m_fDieSpeed = 0.3f;
float	m_fDieSpeedUp = 0.04f;

	/// <summary>
	/// Awake
	/// </summary>
public	override void	Awake()
{
	base.Awake();
	
	// paticle
	m_pHellSmoke = transform.FindChild( "HeliSmoke" ).GetComponent<ParticleRenderer>();
	m_pHellSmoke.enabled = false;
	m_pHellSmokeDie = transform.FindChild( "HeliSmokeDie" ).GetComponent<ParticleRenderer>();
	m_pHellSmokeDie.enabled = false;
	
	m_obtTarget = Instantiate(m_objWeakPoint) as GameObject;
	m_obtTarget.transform.parent = transform;
	m_obtTarget.transform.localPosition = new Vector3();
	m_obtTarget.renderer.material.renderQueue++;
	
	// 타이머 머테리얼 draw순위.
	m_arrTargetTimer = m_obtTarget.GetComponentsInChildren<Renderer>();
	// GetComponentsInChildren includes the weak point's own renderer, so it shares the timers'
	// show and hide.
	for( int iCount =0; iCount< m_arrTargetTimer.Length; iCount++)
	{
		m_arrTargetTimer[iCount].sharedMaterial = m_obtTarget.renderer.material;
		m_arrTargetTimer[iCount].material.renderQueue++;

	}

	TargetHide();
}

void SetScript(bool bOn)
{
}

	/// <summary>
	/// Start
	/// </summary>
public	override void	Start()
{
	m_vecFirstPos = transform.position;
	m_cColor = m_sprite.color;
	DefaultAnimation();

	m_bRespawn = true;
	m_bMissile = true;

	SetDamage(false);
	
	m_qBaseQut = transform.rotation;
	m_qTargetQut = m_qBaseQut;
	
	SetElement();
	SetUpdateMove();

	TargetHide();
	
	// gage setting
	m_objHpGage =GameObject.Find("BossGuage").gameObject;
	m_fGaugeSize = m_objHpGage.transform.localScale.x;
	// Read after SetElement so the gauge is scaled to the upgraded energy.
	m_fTotalHp = Energy;
}

void	SetElement()
{	
	// 공격횟수를 무조건 초기화
	m_iAttackCount = AttackCount;

	// Index into every Arr* array. Stages 10, 20 and 30 map to 0, 1 and 2, so each array needs
	// three entries. Any other stage keeps index 0 and leaves m_arrRespawn unassigned.
	m_iStageCount = 0;	// 배열 인덱스.
	
	// 스테이지별 데이터 저장.
	if( GameManager.instance.Stage == 10 )
	{
		m_arrRespawn = m_arrRespawn10;
		m_iStageCount = 0;
	}else if( GameManager.instance.Stage == 20 )
	{
		m_arrRespawn = m_arrRespawn20;
		m_iStageCount = 1;
	}else if( GameManager.instance.Stage == 30 )
	{
		m_arrRespawn = m_arrRespawn30;
		m_iStageCount = 2;
	}

	m_fAttackWaitTime = ArrAttckWaitTime[ m_iStageCount];
	m_fMovingTime = ArrMovingTime[ m_iStageCount];
	
	Energy = ArrEnergy[ m_iStageCount];
	UpgradeBossEnergy();
	
	m_fTargetRespawnTime = ArrRespawnTime[ m_iStageCount];	// 리젠 간격
	
	m_fAttackDamage = ArrAttckDamage[ m_iStageCount];

	m_fMoveSpeed_Width = ArrMoveSpeed_Width[ m_iStageCount];

	m_fTargetMissileTime = ArrAttackMissileTime[ m_iStageCount];

	m_fAttackMissileTime = ArrAttackFireTime[ m_iStageCount];

	m_fMoveSpeed = m_fMoveSpeed_Width;
}

protected void	UpgradeBossEnergy()
{
	// Example: base 1300 with a difficulty factor of 0.25 gives 1625.
	Energy *= (1f+m_objZombieManager.DifficultyEnergy());
	Energy = Mathf.Floor( Energy);
}

// 공격이 끝난 뒤 재설정.
void	SetUpdateMove()
{
	m_bCompleteMove = false;
	m_iMoveCount =0;
	m_fTime = 0;
	
	m_fTargetMissileTime = ArrAttackMissileTime[ m_iStageCount];
	
	MoveRand();
	
	UpdateMove = UpdateBase;
}

protected	void	TargetHide()
{
	m_obtTarget.renderer.enabled = false;
	m_obtTarget.layer = (int)LAYERGROUP.DEFUALT_LAYER;
	m_bMissile = true;
	
	// 타이머 hide
	for( int iCount =0; iCount< m_arrTargetTimer.Length; iCount++)
	{
		m_arrTargetTimer[iCount].enabled = false;
	}
}
 
protected	void	TargetShow()
{
	m_obtTarget.renderer.enabled = true;
	// The weak point is only hittable while it is on the zombie body layer.
	m_obtTarget.layer = (int)LAYERGROUP.ZOMBIE_BODY;
	m_fTime = 0;
	m_bMissile = false;	// 미사일 발사는 막아놓는다.
	m_iAttackCount = AttackCount;
	
	// 타이머
	for( int iCount =0; iCount< m_arrTargetTimer.Length; iCount++)
	{
		m_arrTargetTimer[iCount].enabled = true;
	}
}

	/// <summary>
	/// 공중에서 리젠될 좀비.
	/// </summary>
void	Respawn()
{
	int iIndex = Random.RandomRange(0, m_arrRespawn.Length);
	
	GameObject obj = m_arrRespawn[ iIndex];
	Vector3 vPos = obj.transform.position;
	vPos.x = transform.position.x;
	// Spawn x follows the boss, clamped to the play width, and y comes from the prefab.
	if( vPos.x > ZombieManagerScript.MAX_SIDE )
		vPos.x = ZombieManagerScript.MAX_SIDE;
	if( vPos.x < -ZombieManagerScript.MAX_SIDE )
		vPos.x = -ZombieManagerScript.MAX_SIDE;
	
	GameObject objTemp = Instantiate( obj, vPos, obj.transform.rotation ) as GameObject;
	
	objTemp.transform.parent = m_objZombieManager.transform;
	
	objTemp.SendMessage("SetManager", m_objZombieManager);
	objTemp.SendMessage("SetiD", 1);						// 몬스터 타입
	objTemp.SendMessage("SetMove", m_zMove);
	objTemp.SendMessage("SetUser", m_objUser);
	objTemp.SendMessage("ViewProcess");
	
	m_objZombieManager.SendMessage("RespawnZombie", 1);
}

public	override void	Show()
{
	base.Show();
	
	int iIndex = Random.RandomRange(0, m_arrBossIn.Length);
	audio.clip = m_arrBossIn[iIndex];
	audio.Play();

	TargetHide();
}

void	SetGauge()
{
	// Example: 650 left of 1300 total draws the gauge at half width.
	float fPercent = Energy / m_fTotalHp;
	Vector3 vscale = m_objHpGage.transform.localScale;
	vscale.x = m_fGaugeSize * fPercent;
	m_objHpGage.transform.localScale = vscale;
}

protected	void	Throw()
{
	Vector3 pos = transform.position;
	
	pos.y -= 0.2f;

	if( m_bMissileDir )
		pos.x -= 0.2f;
	else
		pos.x += 0.2f;

	// Shots alternate 0.2 left and 0.2 right of the body.
	m_bMissileDir = !m_bMissileDir;
	
	GameObject objTemp = Instantiate( m_objMissile, pos, m_objMissile.transform.rotation) as GameObject;
	objTemp.SendMessage("SetTarget", m_objUser);
	objTemp.SendMessage("SetAttack", m_fAttackDamage);
	
	m_fMissileTime = 0;
}

public	override void	LateUpdate()
{
	base.LateUpdate();
	
	m_fRespawnTime +=Time.deltaTime;
	
	// The respawn timer also grows while respawn is blocked, so a spawn comes as soon as the
	// damage window closes.
	if(m_bRespawn && m_fRespawnTime > m_fTargetRespawnTime )
	{
		Respawn();
		
		m_fRespawnTime = 0;
	}	
	
	// 로터의 왼쪽 기준 바꿔주기.
	if( m_sprRotor )
	{
		m_sprRotor.SetLeftPixel();
	}
}

protected	void	SetDamage(bool bDamage)
{
	m_bBossDamage = bDamage;
	// Minions stop spawning only while the weak point is open.
	m_bRespawn = !bDamage;
	
	if(m_bBossDamage)
		TargetShow();
	else
		TargetHide();
}

void	SetSpeed(float fSpeed)
{
}

public 	override void	ProcessDie(bool bHead)
{
	
	// The m_bDie check makes a second lethal hit do nothing.
	if( 0 >= Energy && !m_bDie )
	{
		Energy = 0;
		SetGauge();
		// Slow motion for the death. Nothing shown here restores it.
		Time.timeScale = 0.5f;
		m_bDie = true;
		
		int iIndex = Random.RandomRange(0, m_arrBossOut.Length);
		audio.clip = m_arrBossOut[iIndex];
		audio.Play();
		
		EndDamageView();
		TargetHide();
		
		animation.Stop();
		animation.Play("Zombie_heli_die");

		// 연기 파티클 보이게끔 없에는 준비 시작.
		m_pHellSmoke.enabled = true;
		m_pHellSmokeDie.enabled = true;
		// The death smoke destroys itself when its particles run out.
		transform.FindChild( "HeliSmokeDie" ).GetComponent<ParticleAnimator>().autodestruct = true;
		
		m_bRespawn = false;
		m_bMissile = false;
		// 나머지 좀비들 처리.
		for( int iCount = 0; iCount< m_objZombieManager.transform.GetChildCount(); iCount++)
		{
			GameObject obj = m_objZombieManager.transform.GetChild(iCount).gameObject;
			ZombieScript script = obj.GetComponent("ZombieScript") as ZombieScript;
			if( !script.OnHide() )
			{
				script.Damage(10000);	// 즉사
			}
		}
	}
}

public override void	ViewDamage()
{
	if(m_bDamage)
	{
		m_fCalulateTime += Time.deltaTime;
		Vector3	vecOffset = m_sprite.offset;
		float fOffsetX = Mathf.Abs(vecOffset.x);
		// The offset shrinks and flips sign each frame, which gives a decaying shake.
		fOffsetX -= Time.deltaTime * m_fDamageMoveDecrease;
		if(vecOffset.x >0)
		{
			fOffsetX *= -1;
		}
		vecOffset.x = fOffsetX;
		m_sprite.SetOffset(vecOffset);
		
		// 색깔 Red.
		m_sprite.SetColor(Color.red);
		
		if( m_fDamageTime < m_fCalulateTime )
		{
			m_fCalulateTime = 0;
			EndDamageView();
			
			// 원래 색으로 되돌리기.
			m_sprite.SetColor(m_cColor);
		}
	}
}

	/// <summary>
	/// Update
	/// </summary>
public	override void Update()
{
	// 비활성화시에는 업데이트 하지 않습니다.
	if( !m_bOn)
		return;
	
	// 완전히 사망
	if (m_bDie)
	{	
		UpdateDie();			
		return;
	}
	
	if (m_bHide) 
	{
		// Stays hidden until the manager's clock passes m_fViewTime.
		if (m_objZombieManager.GetZombieTiem()>m_fViewTime)
		{
			Show();	
		}
		return;
	}
	
	m_fTime +=Time.deltaTime;
	
	Appearance( );	// 등장 모션
	
	UpdateMove();
	
	UpdateMissile();
}

void	UpdateDie()
{
	Vector3 vPos = transform.position;
	
	m_fDieSpeed += m_fDieSpeedUp;
	// Fall speed grows by 0.04 per frame, not per second. After 10 frames it is 0.7.
	vPos.y -= Time.deltaTime * m_fDieSpeed;
	
	// On reaching the ground, death is reported once, because m_bOn false stops Update.
	if( -0.35f > vPos.y )
	{
		vPos.y = -0.35f;
		m_objZombieManager.ZombieDead( true, false );
		Destroy(gameObject, 3f);
		m_bOn = false;
	}
	
	transform.position=vPos;
}

public	override bool	Damage(float fDamage)
{
	if (m_bDie)
		return false;
	
	if (m_bHide) 
		return false;
	
	// Body hits are scaled down and count even outside the weak-point window. Death needs Energy
	// below zero here, but zero or below on a headshot.
	Energy -= fDamage * ZombieManagerScript.ZOMBIEBOSS_DAMAGE_RATE;
	
	SetGauge();
	
	if (Energy < 0)
	{
		ProcessDie(false);
	}
	else
	{
		StartDamage( );
		
		audio.clip = sndHitBody;
		audio.Play();
	}
	
	return true;
}

public	override void	HeadShot(float fDamage)
{
	if( !m_bBossDamage )
		return;
	
	// Headshots only count while the weak point is shown.
	m_iAttackCount --;
	
	Energy -= fDamage;

	SetGauge();

	StartDamage();
	
	if ( Energy <= 0)
	{
		ProcessDie(true);
	}
	else
	{
		audio.clip = sndHitHeadShot;
		audio.Play();
	}
}

	#region
	/// <summary>
	/// 몬스터 무빙!
	/// </summary>
	
	delegate	void	ProcessMove();

	ProcessMove	UpdateMove;

	void	MoveRand()
	{
		m_bCompleteMove = false;
		
		// 어차피 x 랜덤 입니다.
		m_vMoveTarget = transform.position;

		// 등장이 끝난 y값을 기준으로 랜덤합니다. 하늘에서 지정한 위치로 바로 이동하도록 되어있었음.
		m_vMoveTarget.x = Random.RandomRange(-1.2f, 1.2f);
		m_vMoveTarget.y = Random.RandomRange(m_vecFirstPos.y-0.1f,m_vecFirstPos.y+0.1f);
		
		// 왼쪽 오른쪽 방향 조사. -1 왼쪽, 1 오른쪽.
		Vector3 vDir = transform.position;
		// -1 when the target is to the left, else 1. This sign drives both the tilt and the drift
		// after arrival.
		m_fDirX = vDir.x>m_vMoveTarget.x?-1f:1f;

		// 1.03f 가 최대 이동거리 입니다. 이전위치 까지 계산해서 이동하는 반경을 정합니다. 비율을 계산해서 metoTime 다시 구합니다. 10단위로 반올림
		m_fMoveSpeed = Mathf.Abs(m_vMoveTarget.x - vDir.x) / m_fMoveSpeed_Width * 10f;	
		// Tween time in tenths of a second, rounded down. Example: moving 0.85 with width speed
		// 0.3 gives 0.85 / 0.3 * 10 = 28.3, floored to 28, so 2.8 s. A zero distance gives a
		// zero-length tween.
		m_fMoveSpeed = Mathf.Floor(m_fMoveSpeed);	// 처음과 다음 타겐위치가 멀다면 MoveSpeed가 변할 수 있게 천천히 움직이게 만든다.
		m_fMoveSpeed *= 0.1f;
		
		iTween.MoveTo( gameObject, iTween.Hash( "position", m_vMoveTarget, "time", m_fMoveSpeed, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "complete", "onupdatetarget", gameObject, "onupdate", "HellUpdate"));
	
		// Tilts 20 degrees about z, against the travel direction.
		m_qTargetQut.eulerAngles = new Vector3(0, 0, -m_fDirX*20f );	// 기울어질 각도.
	}
	
	void	HellUpdate()
	{
		// 몬스터를 좌우로 움직일 때 기울어지는 카툰효과.
		transform.rotation = Quaternion.Lerp( transform.rotation, m_qTargetQut, Time.deltaTime*2f);
	}
	
	void	complete()
	{
		m_bCompleteMove = true;
	}
	
	/// <summary>
	/// 기본
	/// </summary>
	void	UpdateBase()
	{
		// 생성된 연기파티클 지우기.
		if( m_pHellSmoke.enabled && fSmokeTime < m_fTime )
		{
			m_pHellSmoke.enabled = false;
		}
		
		if( m_bCompleteMove )
		{
			// 회전은 해서 돌아와야돼...
			Quaternion qCheck = transform.rotation;
			
			// MoveSpeed가 0.3f인데 너무 빨라서 가볍게 줄여줌.
			Vector3 vMove = transform.position;
			// Keeps drifting in the last direction at 0.5 units/s while the tilt settles.
			vMove.x += Time.deltaTime* m_fDirX*0.5f;
			transform.position = vMove;
			
			// 기울기 기본으로 돌아오기.
			transform.rotation = Quaternion.Lerp( transform.rotation, m_qBaseQut, Time.deltaTime*4f);
			
			// Once the Lerp no longer changes the rotation, it snaps to the base tilt, and the
			// next step is chosen.
			if( qCheck == transform.rotation )
			{
				// m_fTime has counted since SetUpdateMove, so after m_fMovingTime the boss attacks
				// instead of picking another move.
				transform.rotation = m_qBaseQut;
				
				// 서있을 때 공격 대기하면 끝나면
				if( m_fMovingTime< m_fTime )
				{
					// 패턴을 공격으로
					SetAttack();
				}else
				{
					MoveRand();
				}
			}
		}
	}

	void	SetAttack()
	{
		m_fTime = 0;
		
		// Always the missile pattern, so the branch below always runs.
		m_eAttack = BossHelicopterATTACK.HELICOPTER_ATTACK_MISSILE;
		
		if( m_eAttack == BossHelicopterATTACK.HELICOPTER_ATTACK_MISSILE )
		{
			SetDamage(true);
			UpdateMove = UpdateAttackMissile_One;
		}
	}
	
	#endregion

	void	UpdateMissile()
	{
		// The timer keeps running while missiles are blocked, so the first shot after they resume
		// can be immediate.
		m_fMissileTime += Time.deltaTime;
		
		if( m_bMissile && m_fMissileTime > m_fTargetMissileTime )
		{
			Throw();
		}
	}
	
	// 미사일 발사 무빙
	void	TargetView()
	{
		// 타겟 위치에 있는 타이머를 숨깁니다. 시간이 지나감에 따라깜박거려줍니다.
		int iIndex = (int) (m_fTime /m_fAttackWaitTime* m_arrTargetTimer.Length);
		// Timers hide one by one as the wait runs out. Example: m_fTime 1.5, wait 3 and 4 timers
		// give index 2, so timers 0 to 2 are hidden.
		for( int iCount = 0; iCount< m_arrTargetTimer.Length; iCount++)
		{
			if( iIndex >= iCount && m_arrTargetTimer[iCount].enabled )
			{
				m_arrTargetTimer[iCount].enabled = false;
			}
		}
	}

	void	UpdateAttackMissile_One()
	{
		TargetView();
		
		// 회전값은 유지.
		if( 0 >= m_iAttackCount)
		{
			// 연기 보이기.
			m_pHellSmoke.enabled = true;
			
			// m_iAttackCount only drops on weak-point headshots, so enough hits end the attack
			// early and return to moving.
			SetDamage(false);
			SetUpdateMove();
			return;
		}
		
		if( m_fAttackWaitTime < m_fTime )
		{	
			m_fTargetMissileTime = ArrAttackFire[m_iStageCount];
			// TargetHide inside this call turns m_bMissile back on, so phase two fires at the
			// ArrAttackFire period set just above.
			SetDamage(false);
			
			m_fTime = 0;
			UpdateMove = UpdateAttackMissile_Two;
		}
	}
	
	void	UpdateAttackMissile_Two()
	{
		if( m_fAttackMissileTime < m_fTime)
		{
			m_fTime = 0;
			// SetUpdateMove restores the normal missile period, which ends the fast fire.
			SetUpdateMove();
		}
	}




	
}
