using UnityEngine;

public class GunScript : MonoBehaviour
{
	const int THREE_FIRE = 3;
	const int INFINITY_SHELL = 999;
	const int BLOOD_COUNT = 3;
	const float DAMAGE_RATE = 0.5f;

	public GameObject		objGun;									//Gun 모델
	public Animation		aniFire;								//총알 발사 연출
	public string			strReady;								//대기 animation
	public string			strShot;								//총기 발사
	public string			strReload;								//재장전
	
	public AudioClip		sndFire;
	public AudioClip		sndReload;
	public AudioClip		sndEmpty;
	/// <summary>
	/// Slots 0–4 are indexed by a cast DAMAGE_DIR value, 5 is bat and 6 is small. The order filled
	/// in Start must match the enum values.
	/// </summary>
	private GameObject[]	m_objDamage = new GameObject[7];		//데미지 효과 오브젝트
	private BloodScript[]	m_sDamage = new BloodScript[7];			//데미지 효과 스크립트
	private GameObject[]	m_objTargetBlood = new GameObject[BLOOD_COUNT];	//3번의 피격에 대한 이펙트
	
												
	private GameObject		m_objParent;
	private GameObject		m_objZombieManager;
	private FpsManagerScript	m_sFpsManager;
	private Vector3			m_vPos;
	

	private FireRateMode	m_eFireMode;							//발사 모드
	private float			m_fTimeReFire;							//사격 주기=위치 바꾸기
	private	float			m_fTimeReFireSound;						//발사 주기 = 사운드
	private float			m_fTime;								//게임 진행 시간		
	private bool			m_bFire;								//자동 발사
	private int				m_iFireCount;							//3점사시 발사 카운트
	
	//레벨에 따른 능력치 조정
	private int				m_iShellCount;							//남은 탄수
	private int				m_iShellTotalCount;						//남은 총 장수
	
	//현재 갱신된 능력치
	private GunData			m_RefdataGun;							//레벨에 따른 데이터
	private GunData			m_CurrentdataGun;						//갱신된 데이터
	private TextMesh		m_txtShellCount;						//남은 총
	private TextMesh		m_txtShellTotalCount;					//남은 탄창
	private TextMesh		m_txtCurrentHp;							//총기 내구도
	private TextMesh		m_txtTotalHp;							//총기 최대치
	private float			m_fTotalHp;			
	private float			m_fTotalFire;
	private float			m_fAccuracyFire;
	
	public float			m_fReloadTime = 1.5f;					//장전 타임
	private float			m_fRTime;								//장전 타임
	private bool			m_bReload;								//장전 중
	private GameObject		m_objHpGage;							//현재 내구도
	private GameObject		m_objGunGage;							//Gun 레벨
	private float			m_fGaugeSize;
	private float			m_fGunGaugeSize;
	
	private int				m_iLevel;								//레벨
	
	private float			m_fUpGradeTime;							//업그레이드 체크
	private bool			m_bUpGrage;								//업그레이드 체크
	
	private Color			baseColor;

	private GameObject		m_objTargetHeadBlood;					//머리 맞았을 때
	private int				m_iBloodCount;
	private GameObject		m_objTargetEffect;						//맞았을 때 효과
	private GameObject		m_aniTargetEffect;						//맞았을 때 효과
	private ExText			m_txtGunLevel;
    private bool 			m_bDead;								// 죽음 체크

	private bool			m_bDamageEffect;						//맞았을 때 보정 효과
	private bool			m_bReloadFree;							//재장전
	private bool			m_bInfinityCartridge;
	private bool			m_bAllFree;
	private float			m_fDangerDuration;
	private bool			m_bDangerDuration = true;

	// Use this for initialization
	void Start ()
	{
		// Screen centre is the aim point for every shot and for the damage direction.
		m_vPos = new Vector3(Screen.width/2, Screen.height/2, 0);
		objGun.animation.Play( strShot );
		m_fTimeReFire = 0;
		m_fTimeReFireSound = 0;
		m_bFire = false;
		
		//무제한 아이템 체크
		m_bAllFree = false;
		
		//재장전 무제한 체크
		SItem		itemReload = GameManager.instance.ItemData[2];
		m_bReloadFree = itemReload.Equip;
		
		//전체 탄 무제한 체크
		SItem		itemInfinity = GameManager.instance.ItemData[1];
		m_bInfinityCartridge = itemInfinity.Equip;
		
		// Full free mode needs both items equipped. Then the shell text meshes are never looked up
		// and stay null.
		if( m_bReloadFree && m_bInfinityCartridge )
		{
			m_bAllFree = true;
		}
		
		//체력 Bar
		m_objHpGage = GameObject.Find("guage").gameObject;
		m_fGaugeSize = m_objHpGage.transform.localScale.x;
		
		//Gun Level Bar
		m_objGunGage = GameObject.Find("Weaponguage").gameObject;
		m_fGunGaugeSize = m_objGunGage.transform.localScale.x;
		
		//남은 탄수를 넣어줌, 끝까지 무제한이면 갱신하지 않는다. 
		if( !m_bAllFree )
		{
			m_txtShellCount =  GameObject.Find("txtShell").GetComponent<TextMesh>();
						//전체 무제한도 재장전 무제한도 아닌 경우
			if( !m_bInfinityCartridge && !m_bReloadFree )
			{
            	// The total-shell text exists only when neither item is equipped. ChangeTotalShell
            	// null-checks it.
            	m_txtShellTotalCount =  GameObject.Find("txtTotalShell").GetComponent<TextMesh>();
			}
		}
		
		//남은 체력 표기
		m_txtCurrentHp =  GameObject.Find("txtCurrentHp").GetComponent<TextMesh>();
		
		//체력
		m_txtTotalHp = GameObject.Find("txtTotalHp").GetComponent<TextMesh>();
		
		m_txtGunLevel = GameObject.Find("txtNumWeaponLv").GetComponent<ExText>();
		
		//타격에 대한 효과
		GameObject objTargetBlood = (GameObject)Resources.Load( "Game/ZombieDamage1" );
		for( int i=0; i<BLOOD_COUNT; ++i )
		{
			m_objTargetBlood[ i ] = (GameObject)Instantiate( objTargetBlood );
		}
		
		//피 튀김이 index
		m_iBloodCount = 0;
		
		//머리를 쏘는 경우
		m_objTargetHeadBlood = (GameObject)Instantiate( Resources.Load( "Game/ZombieDamageHeadShot" ) );
		
		//맞은 위치에 이펙트
		m_objTargetEffect = (GameObject)Instantiate( Resources.Load( "Game/ZombieDamage2" ) );
		
		//파편에 대한 데이터를 불러옴
		m_aniTargetEffect = m_objTargetEffect.transform.GetChild( 0 ).gameObject;

		//레벨을 설정하기 위하여 로딩
		m_RefdataGun = GameManager.instance.GetGunData(string.Empty);
		// m_RefdataGun supplies base stats. m_CurrentdataGun receives the derived values and the
		// running durability.
		m_CurrentdataGun = GameManager.instance.GetGunData(string.Empty);
		
		//처치 수를 불러옴
		m_RefdataGun.LoadKill();
		m_CurrentdataGun.LoadKill();

		//총기 레벨과 능력
		ChangeLevel( m_CurrentdataGun.Level );
		// Must follow the text and gauge lookups above, because SetGunAbility writes those texts
		// and calls SetGauge.
		SetGunAbility( m_iLevel );
		
		//Damage 효과 보정
		m_objDamage[ 0 ] = GameObject.Find( "Blood" ).gameObject;
		m_objDamage[ 1 ] = GameObject.Find( "Blood_left" ).gameObject;
		m_objDamage[ 2 ] = GameObject.Find( "Blood_right" ).gameObject;
		m_objDamage[ 3 ] = GameObject.Find( "Blood_down" ).gameObject;
		m_objDamage[ 4 ] = GameObject.Find( "Blood_up" ).gameObject;
		m_objDamage[ 5 ] = GameObject.Find( "Blood_bat" ).gameObject;
		m_objDamage[ 6 ] = GameObject.Find( "Blood_dog" ).gameObject;
		for( int i=0; i<m_objDamage.Length; ++i )
		{
			m_sDamage[ i ] = m_objDamage[ i ].GetComponent< BloodScript >();
		}				
		
		m_objParent = transform.parent.gameObject;
		m_sFpsManager = m_objParent.GetComponent<FpsManagerScript>();

		//좀비 관리자
		m_objZombieManager = GameObject.Find( "ZombieManager" ).gameObject;
		
		//Bar 갱신
		SetGauge();
		// Reads m_iLevel, so it must run after ChangeLevel.
		SetGunGauge();
		
		//업그레이드 체크
		m_bUpGrage = false;
		
		m_bDead = false;
		
		m_bDamageEffect = false;
		
		m_fTotalFire = 0;
		m_fAccuracyFire = 0;
		
		DefaultAnimation();
	}
	
	//기본 동작
	public void			DefaultAnimation()
	{
		objGun.animation.Stop();
		objGun.animation.Play( strReady );
	}
	
	/**
	 * @brief	레벨에 따른 능력 변경
	 */
	private void		ChangeLevel( int iLevel )
	{
		//레벨 갱신
		m_iLevel = iLevel;
		m_txtGunLevel.SetText( Language.Get( "ingame_weapon" ) + " Lv." + m_iLevel.ToString() );
	}
	
	/**
	 * @brief	레벨에 따른 Gun 능력 갱신
	 */
	private void		SetGunAbility( int iLevel )
	{
		// Each stat is base plus per-level upgrade. For example, damage 10 + 2 × level 3 = 16.
		m_CurrentdataGun.fDamage = m_RefdataGun.fDamage + m_RefdataGun.fUpgradeDamage * iLevel;
		m_CurrentdataGun.iBullet = m_RefdataGun.iBullet + m_RefdataGun.iUpgradeBullet * iLevel;
		// Speed is the minimum seconds between shots, so it shrinks with level and lower means
		// faster.
		m_CurrentdataGun.Speed = m_RefdataGun.Speed - iLevel * m_RefdataGun.fUpgradeShootingSpeed;
		m_CurrentdataGun.fDuration = m_RefdataGun.fDuration + iLevel * m_RefdataGun.fUpgradeDuration;
		m_CurrentdataGun.iTotalBullet = m_RefdataGun.iTotalBullet + iLevel * m_RefdataGun.iUpgradeTotalBullet;
		
		SItem	itemMaxBullet = GameManager.instance.ItemData[ 4 ];
		itemMaxBullet = GameManager.instance.GetLevelUpItem( itemMaxBullet );

		if( itemMaxBullet.Equip )
		{
			// Multiplies by 1 + rate. A rate of 0.2 gives ×1.2.
			m_CurrentdataGun.fDamage *= 1.0f + itemMaxBullet.fRate;
		}
		
		SItem	itemHp = GameManager.instance.ItemData[ 5 ];
		itemHp = GameManager.instance.GetLevelUpItem( itemHp );
		if( itemHp.Equip )
		{
			m_CurrentdataGun.fDuration *= 1.0f + itemHp.fRate;
		}
		
		SItem	itemRate = GameManager.instance.ItemData[ 3 ];
		itemRate = GameManager.instance.GetLevelUpItem( itemRate );
		if( itemRate.Equip )
		{
			// A rate of 0.1 shortens the shot interval to 0.9 of its value.
			m_CurrentdataGun.Speed *= 1.0f - itemRate.fRate;
		}
		
		//총이 내구도 능력치 설정
		Level	level = GameManager.instance.GetLevel( GameManager.instance.UserExp );
		// Added after the item multipliers, so this bonus is not scaled. It is truncated to a
		// whole number.
		m_CurrentdataGun.fDuration += (int)level.fPlusHealth;

		//남은 탄수
		if( !m_bAllFree )
		{
			//재장전 무제한이 true면 전체 탄으로 남은 탄수 변경
			if( m_bReloadFree )
			{
				// With free reload, the magazine holds the whole total and Reload never runs.
				m_iShellCount = m_CurrentdataGun.iTotalBullet;
			}
			else
			{
				m_iShellCount = m_CurrentdataGun.iBullet;
			}
			
			m_txtShellCount.text = m_iShellCount.ToString();
		}
		
		// Warning threshold is half the full durability including bonuses. For example, 200 gives
		// 100.
		m_fDangerDuration = m_CurrentdataGun.fDuration * 0.5f;
		m_bDangerDuration = true;
		
		//남은 탄창수
		ChangeTotalShell( m_CurrentdataGun.iTotalBullet );
		
		//최대 체력 변경
		m_fTotalHp = Mathf.Floor( m_CurrentdataGun.fDuration );
		m_txtCurrentHp.text = m_fTotalHp.ToString();
		m_txtTotalHp.text = m_fTotalHp.ToString();
		SetGauge();
	}
	
	/**
	 * @brief	Hell Mode에서 Level이 높고 10km마다 Gun Refresh
	 */
	private void		HellRefresh()
	{		
		// Refills the magazine and reserve at once, with no reload delay.
		m_iShellCount = m_bReloadFree ? m_CurrentdataGun.iTotalBullet : m_CurrentdataGun.iBullet;
		if( m_txtShellCount )
		{
			m_txtShellCount.text = m_iShellCount.ToString();
		}
		
		//전체 무제한이 아니고, 재장전 무제한이 체크되어 있지 않는 경우
		ChangeTotalShell( m_CurrentdataGun.iTotalBullet );
		
		audio.clip = sndReload;
		audio.Play();
	}
	
	/**
	 * @brief	전체 탄수 변경
	 */
	private void		ChangeTotalShell( int iShell )
	{
		//모두 무제한이면
		if( m_bAllFree )
		{
			// Unlimited modes keep no reserve count.
			return;
		}
		
		//전체 무제한 체크
		if( m_bInfinityCartridge )
		{
			return;
		}
		
		m_iShellTotalCount = iShell;
		if( m_txtShellTotalCount )
		{
			m_txtShellTotalCount.text = m_iShellTotalCount.ToString();
		}
	}
	
	/**
	 * @brief	킬수 증가
	 */
	private void		IncreseKill()
	{
		int iKill = m_CurrentdataGun.TotalKill;
		iKill += 1;
		m_CurrentdataGun.TotalKill = iKill;
		
		//게이지 갱신
		SetGunGauge();
	}
	
	private void		DamageEffect( DAMAGE_DIR eDir, ZOMBIEGROUP eZombie )
	{
		//좀비가 박쥐인 경우
		if( ZOMBIEGROUP.ZOMBIE_BAT == eZombie )
		{
			m_sDamage[ 5 ].EffDamage();
		}
		else if( ZOMBIEGROUP.ZOMBIE_SMALL == eZombie )
		{
			m_sDamage[ 6 ].EffDamage();
		}
		else
		{
			// Bat and small groups use fixed overlays. All others pick by direction.
			m_sDamage[ (int)eDir ].EffDamage();
		}

		m_bDamageEffect = true;		
	}
	
	//feedback 오류
	public void		SetEffectDamage( bool bEffect )
	{
		m_bDamageEffect = bEffect;
	}
	
	//방향을 체크하여 이펙트 맞은 효과 설정
	private DAMAGE_DIR	CalculateAngle( Vector3 vPos )
	{
		RaycastHit 	hit;
		//안드로이드는 스크린 중심을 부터 발사하도록 취한다.
		Ray			ray = Camera.main.ScreenPointToRay(m_vPos);
		
		//카메라로부터 주인공의 거리를 구해서
		float		fDist = Vector3.Distance(transform.position, vPos);

		//카메라부터 위치에 대한 거리만큼을 구해서
		Vector3		vecTargetPos = ray.GetPoint( fDist );
		
		// Offset between the attacker and the centre ray at the same distance. It is measured on
		// world x/y, not camera-relative axes.
		Vector3		vecForwardVector = vPos - vecTargetPos;
		
		//방향을 설정
		DAMAGE_DIR		dirStand = DAMAGE_DIR.DIR_FRONT;
		// Horizontal is tested first, so a diagonal offset counts as left or right. The vertical
		// threshold is larger, at 0.7 versus 0.55.
		if( 0.55f < vecForwardVector.x )
		{
			dirStand = DAMAGE_DIR.DIR_RIGHT;
		}
		else if( -0.55f > vecForwardVector.x )
		{
			dirStand = DAMAGE_DIR.DIR_LEFT;
		}
		else if( 0.7f < vecForwardVector.y )
		{
			dirStand = DAMAGE_DIR.DIR_UP;
		}
		else if( -0.7f > vecForwardVector.y )
		{
			dirStand = DAMAGE_DIR.DIR_DOWN;
		}
		
		return dirStand;
	}
	
	/**
	 * @brief	총기 데미지
	 */
	public void

		Damage( float fDamage, Vector3 vPos, ZOMBIEGROUP eZombie )
	{
		//이미 죽었으니 데미지 계산 하지 않는다.
		if( m_bDead )
		{
			return;
		}
		
		//데미지를 입은 효과를 해줌
		DamageEffect( CalculateAngle(vPos), eZombie );
		
		//내구도가 줄어듬
		m_CurrentdataGun.fDuration -= fDamage;
		
		// The warning fires once per drop below half. UpHp re-arms it.
		if( m_bDangerDuration && m_fDangerDuration >= m_CurrentdataGun.fDuration )
		{
			m_sFpsManager.IndicateBomb( true );
			m_bDangerDuration = false;
		}
		
		//내구도가 0이하 이면 Game Over
		if( 0.0f >= m_CurrentdataGun.fDuration )
		{
			// Clamped so the gauge and the damage-taken stat see exactly 0.
			m_CurrentdataGun.fDuration = 0;
			m_objParent.SendMessage( "MissionFail" );
			m_objZombieManager.SendMessage( "SaveGameData" );
			m_objZombieManager.SendMessage( "MissionFailed" );
			
			//결과창
			gameObject.AddComponent( "FailedScript" );
			// The component is attached by name and then fetched to start the result sequence.
			FailedScript 	sScript = GetComponent( "FailedScript" ) as FailedScript;
			sScript.enabled = true;
			sScript.OnStart();
			
			//효과를 없애는 작업
			EndFire();
			
			//더이상 Update 되지 않도록
			GunScript 	 	gunScript = GetComponent( "GunScript" ) as GunScript;
			// Disabling stops Update, which stops reload and auto-fire. Public calls still arrive,
			// so m_bDead guards Damage.
			gunScript.enabled = false;
            m_bDead = true;
		}
		
		SetGauge();
	}
	
	/**
	 * @brief	Gun 게이지 갱신
	 */
	void		SetGunGauge()
	{
		//현재 레벨에 대한 데이터를 불러옴
		int iStartKill = m_CurrentdataGun.GetLevelKill(m_iLevel-1);
		// Gauge shows progress within the current level. For example, kills 10→30 with 25 total
		// gives 15/20 = 0.75 of the width.
		int iEndKill = m_CurrentdataGun.GetLevelKill(m_iLevel);
		
		//레벨 구간을 구함
		int iLengLevel = iEndKill - iStartKill;
		
		//총 죽인 횟수
		int iTotalKill = m_CurrentdataGun.TotalKill - iStartKill;
		
		//정리
		if( 0 >= iLengLevel )
		{
			// When there is no next threshold, the ratio becomes 1 and the gauge shows full.
			iLengLevel = iTotalKill;
		}

		//게이지 비율
		float fRate = (float)iTotalKill / (float)iLengLevel;
		
		Vector3		objWeapon = m_objGunGage.transform.localScale;
		objWeapon.x = m_fGunGaugeSize * fRate;
		
		//최대 내구도 이상인 경우 설제 설정
		if( m_fGunGaugeSize < objWeapon.x )
		{
			objWeapon.x = m_fGunGaugeSize;
		}
		
		//지렁이의 게이지 변경
		m_objGunGage.transform.localScale = objWeapon;
	}
		
	protected void		SetGauge()
	{
		//내구도 표기
		m_txtCurrentHp.text = Mathf.Floor( m_CurrentdataGun.fDuration ).ToString();
		
		//게이지 비율
		float	fRate = m_CurrentdataGun.fDuration / m_fTotalHp;
		
		Vector3		objHp = m_objHpGage.transform.localScale;
		objHp.x = m_fGaugeSize * fRate;
		
		//지렁이의 게이지 변경
		m_objHpGage.transform.localScale = objHp;
	}
	
	//업그레이드 동작
	private void		UpdateUpgrade()
	{
		if( m_bUpGrage )
		{
			if( m_fUpGradeTime < m_fTime )
			{
				m_bUpGrage = false;
				objGun.renderer.material.color = baseColor;
			}
			else
			{
				//색상 처리
				float	fCalc = m_fUpGradeTime - m_fTime;
				// Red and blue follow a sawtooth of remaining time × 2.5, repeating every 0.4 s.
				// For example, 1.0 s left gives 0.5.
				fCalc = fCalc / 4.0f;
				
				Color	color = objGun.renderer.material.color;
				
				float	fT = fCalc * 10.0f;
				fT = fT % 1.0f;
				
				color.r = fT;
				color.b = fT;
				objGun.renderer.material.color = color;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		//게임 시간 갱신
		float fT = GameManager.instance.GetGameTime(false);
		// All gun timers advance by the game manager's time, not Time.deltaTime.
		m_fTime += fT;
		
		//장전 타임
		if( m_bReload )
		{
			//누적
			m_fRTime += fT;
			
			// Shells are granted only after m_fReloadTime of game time. The default is 1.5 s.
			if( m_fReloadTime < m_fRTime )
			{
				CreateShell();
				m_bReload = false;
			}
		}
		
		//발사 체크
		m_fTimeReFire += fT;
		m_fTimeReFireSound += fT;
		if( m_bFire )
		{
			AutoFire();
		}
	}
	
	/**
	 * @brief	Reload 동작
	 */
	public void		Reload()
	{
		if( m_bReload )
		{
			return;
		}
		
		//장전 tirggle이 설정이 되어있으면
		if( m_bReloadFree )
		{
			// With free reload the magazine already holds the full total.
			return;
		}
		
		//장전
		if( !m_bInfinityCartridge )
		{
			// Reload needs reserve shells unless the reserve is infinite.
			if( 0 >= m_iShellTotalCount  )
			{
				return;
			}
		}
		
		audio.clip = sndReload;
		audio.Play();
		objGun.animation.Play( strReload );
		m_fRTime = 0.0f;
		m_bReload = true;
	}
	
	//탄수 변경
	private void		CreateShell( )
	{
		//모두 무제한
		if( m_bAllFree )
		{
			return;
		}
		
		//전체 무제한이 아니고, 재장전 무제한이 체크되어 있지 않을 경우
		if( !m_bInfinityCartridge )
		{
			//최대 장전 철창수
			int		iTT = m_iShellTotalCount;
			
			//해당되는 총에 대한 장전수를 구해서
			int		iCal = m_CurrentdataGun.iBullet - m_iShellCount;
			// Takes from the reserve whatever the magazine lacks. For example, magazine 30, 10
			// left and reserve 15: the reserve goes to -5, so the magazine becomes 25 and the
			// reserve 0.
			iTT -= iCal;
			m_iShellCount = m_CurrentdataGun.iBullet;
			//총탄수가 부족하는 경우
			if( 0 > iTT )
			{
				//탄수를 더해두고
				m_iShellCount += iTT;
				iTT = 0;	
			}
			
			//남은 탄창 갱신
			ChangeTotalShell( iTT );
		}
		else
		{
			m_iShellCount = m_CurrentdataGun.iBullet;
		}
		
		//남은 탄수
		m_txtShellCount.text = m_iShellCount.ToString();
	}
	
	//남은 탄 수를 줄임
	private void		DecreaseShell()
	{
		//탄을 소모하니까 모두 줄여주고,
		--m_iShellCount;
		
		//무제한이 아닌 경우에만 Text 변경
		if( m_txtShellCount )
		{
			m_txtShellCount.text = m_iShellCount.ToString();
		}
		
		//장전 한계 체크
		if( !m_bReloadFree )
		{
			// Free-reload mode never signals empty, because there is nothing to reload.
			if( 0 >= m_iShellCount )
			{
				Empty();
			}
		}
	}
	
	/**
	 * @brief	사격 시작
	 */
	public void		StartFire( FireRateMode eFireMode )
	{
		if( m_bFire )
		{
			// Repeated calls while firing are ignored, so the mode and counter are not reset
			// mid-burst.
			return;
		}

		//사격 모드
		m_eFireMode = eFireMode;
		m_iFireCount = 0;
		m_bFire = true;
		
		//무제한
		if( !m_bAllFree )
		{
			//총이 없는 경우
			if( 0 >= m_iShellCount && !m_bReload )
			{
				// Reports empty at once unless a reload is already underway.
				Empty();
			}
		}
	}
	
	private void		Empty()
	{
		//총알 소리
		audio.clip = sndEmpty;
		audio.Play();

		//총알 없음 알림
		m_objParent.SendMessage( "EmptyReload" );		
	}
	
	private void		EndGame()
	{
		//효과를 없애는 작업
		EndFire();
		
		//실제 정확도 계산
		float		fAccuracy = 0;
		if( 0 == m_fAccuracyFire )
		{
			fAccuracy = 0;
		}
		else
		{
			// Hits over shots. For example, 30 of 40 gives 0.75. With no hits the result is 0, so
			// 0/0 never occurs.
			fAccuracy = m_fAccuracyFire / m_fTotalFire;
		}

		GameManager.instance.m_DataGame.m_fAccuracy = fAccuracy;
		
		//피격률 체크
		float		fDuration = m_RefdataGun.fDuration + m_iLevel * m_RefdataGun.fUpgradeDuration;

		if( 0 >= m_CurrentdataGun.fDuration )
		{
			GameManager.instance.m_DataGame.m_fDamageTaken = 1.0f;
		}
		else
		{
			float		fNow = Mathf.Floor( m_CurrentdataGun.fDuration );
			float		fTotal = Mathf.Floor( m_fTotalHp );
		
			//현재 / 최대 체력비를 구해서 1에서 빼준다.
			float		fCal = fNow / fTotal;
			if( 1.0f < fCal )
			{
				fCal = 1.0f;
			}
		
			// One minus the remaining share. For example, 150 of 200 gives 0.25 taken. The share
			// is capped at 1.
			GameManager.instance.m_DataGame.m_fDamageTaken = 1.0f - fCal;	
		}
	}
	public void		EndFire()
	{
		m_bFire = false;
	}
	
	/**
	 * @brief	오토 Fire 동작
	 */
	private void		AutoFire()
	{
		//발사 체크
		if( m_CurrentdataGun.Speed < m_fTimeReFireSound )
		{	
			//발사 모드
			if( !m_bAllFree )
			{
				//총알이 0 이하 또는 장전일 경우는 바로 Return
				if( 0 >= m_iShellCount )
				{
					return;
				}
			}
			
			if( m_bReload )
			{
				return;
			}
			
			// The sound has its own timer with at least 0.11 s between plays, so very short
			// intervals do not restart the clip every shot.
			if( 0.11f < m_fTimeReFireSound )
			{
				FireSound();
				m_fTimeReFireSound = 0.0f;
			}
		}
			
		// Firing needs shells in the magazine (unless full free mode) and no reload in progress.
		if( m_CurrentdataGun.Speed < m_fTimeReFire )
		{
			if( !m_bAllFree )
			{
				//총알이 0 이하 또는 장전일 경우는 바로 Return
				if( 0 >= m_iShellCount )
				{
					return;
				}
			}
			
			if( m_bReload )
			{
				return;
			}
			
			Fire();
		}
	}
	
	/**
	 * @brief	좀비 맞으면 피튀김
	 */
	private void		BloodEffect( Vector3 vPos, bool bHead )
	{
		if( bHead )
		{
			m_objTargetHeadBlood.transform.position = vPos;
			m_objTargetHeadBlood.animation.Play( "BloodDamageHeadShot" );
			return;
		}
		
		// Hits rotate through BLOOD_COUNT pooled effects, so up to three body-hit animations can
		// overlap.
		m_objTargetBlood[ m_iBloodCount ].transform.position = vPos;
		m_objTargetBlood[ m_iBloodCount ].animation.Play( "BloodDamage1" );
		
		//인덱스 증가
		++m_iBloodCount;
		if( BLOOD_COUNT <= m_iBloodCount  )
		{
			m_iBloodCount = 0;
		}
	}
	
	
	/**
	 * @brief	총소리
	 */
	private void		FireSound()
	{
		//총알 소리
		audio.clip = sndFire;
		audio.Play();
	}
	
	
	/**
	 * @brief	실제로 사격
	 */
	private void		Fire()
	{
		// Resetting first keeps the interval measured from this shot.
		m_fTimeReFire = 0;
		
		objGun.animation.Stop();
		objGun.animation.Play( strShot );
		aniFire.Play( "Fire_01" );
		m_sFpsManager.CrossHairFire();
		++m_fTotalFire;

		RaycastHit 	hit;
		Ray			ray = Camera.main.ScreenPointToRay(m_vPos);
		if( Physics.Raycast( ray, out hit) )
		{
			GameObject	targetObject = hit.collider.gameObject;
			
			//좀비
			if( hit.collider.CompareTag( "Enemy" ) )
			{
				//head는 총으로 맞춤
				ZombieScript sScript = targetObject.GetComponent< ZombieScript >();
				if( sScript.Damage( m_CurrentdataGun.fDamage ) )
				{
					// Blood appears only when ZombieScript.Damage returns true.
					BloodEffect( hit.point, false );
				}
				
				// Accuracy counts hits on any tagged target. Untagged hits and misses count only
				// as shots.
				++m_fAccuracyFire;
			}
			//아이템
			else if( hit.collider.CompareTag( "Weapon" ) )
			{
				targetObject.SendMessage( "Damage" );
				++m_fAccuracyFire;
			}
			//좀비 머리
			else if( hit.collider.CompareTag( "EnemyHead" ) )
			{
				BloodEffect( hit.point, true );
				
				//머리 쏜 경우
				ZombieScript sScript = targetObject.transform.parent.GetComponent< ZombieScript >();
				sScript.HeadShot( m_CurrentdataGun.fDamage );
				
				++m_fAccuracyFire;
			}
			//Hp 아이템
			else if( hit.collider.CompareTag( "ItemHp" ) )
			{
				targetObject.SendMessage( "Damage", gameObject );
				++m_fAccuracyFire;
			}
			//탄수 담긴 상자, 훨씬 많이 준다. 
			else if( hit.collider.CompareTag( "ItemShell" ) )
			{
				Destroy( targetObject );
				
				//남은 총탄수
				int		iTS = m_iShellTotalCount;
				// Adds twice the full reserve. ChangeTotalShell ignores this in unlimited modes.
				iTS += m_CurrentdataGun.iTotalBullet * 2;
				
				ChangeTotalShell( iTS );
				
				++m_fAccuracyFire;
			}
			
			//타격효과
			m_objTargetEffect.transform.position = hit.point;
			m_aniTargetEffect.animation.Play( "ZombieDamage2" );
		}

		// A shell is consumed whether or not the ray hit.
		DecreaseShell();
	}
	
	/**
	 * @brief	HP 0.5 회복
	 */
	private void		UpHp()
	{
		// Heals half the maximum. For example, 200 max restores 100, capped at the maximum.
		float	fRate = m_fTotalHp * DAMAGE_RATE;
		m_CurrentdataGun.fDuration += fRate;
		
		//최대 체력 보다 많은 회복은 하지 않는다.
		if( m_fTotalHp < m_CurrentdataGun.fDuration )
		{
			m_CurrentdataGun.fDuration = m_fTotalHp;
		}
		
		// Clears the warning and re-arms it once durability rises above half.
		if( m_fDangerDuration < m_CurrentdataGun.fDuration )
		{
			m_sFpsManager.IndicateBomb( false );
			m_bDangerDuration = true;
		}
		
		SetGauge();
	}
}
