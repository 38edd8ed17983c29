using UnityEngine;
using System.Collections;

/// <summary>
/// Gun in the simulation scene. SimManagerScript drives it only through SendMessage (SetName,
/// SetManager, SetFire, SetScript, Init, StartFire, EndFire, Reload, SetOption, SetGunColor), so
/// renaming any of those methods silently breaks the link.
/// </summary>
public class SimGunScript : MonoBehaviour
{
	public AudioClip fire;									// 발사소리
	public AudioClip reload;								// 재장전소리
	public AudioClip m_sndTrigger;							// 총이 없을때 트리거 소리

	public string	strReLoadAni;							// 재장전 애니메이션 이름
	
	protected const int			THREE_FIRE = 3;				// 3점사
	protected const float SHAKE_VALUE = 1.2F;				// 가속도 값

	protected GameObject objSimManager = null;				// Gun input 조작 오브젝트(객체)
	protected GameObject objGunFire = null;					// 총구에서 나오는 불꽃
	protected GameObject objFire = null;					// 총 발사 불꽃

	protected Vector3	m_vecBasePos;						// 제자리 위치
	protected Quaternion m_qBaseQut;						// 제자리 회전값
	protected Quaternion m_qTargetQut;						// 목표 회전 값
	protected Color		m_cFireColorFirst;					// 불꽃 처음 색상
	protected Color		m_cGunColor;						// 총 색상

	protected bool		m_bFireAniStart;					// 발사 애니 시작
	protected float	m_fFireTime;							// 불꽃 사라지는 타임

	public float	TIME_FIRE;								// 불꽃 총구 시간 0.01f
	public Vector3	vecBound;								// 발사 애니로 가는 선형 보간 값
	public float	fRotate;								// 회전 -20
	public float	fSpeed;									// 발사 애니  참조 8.0f
	protected float	m_fRotate;								// 실제 회전값 < - 옵션 설정에 의해 변경 data
	protected Vector3 m_vecBound = new Vector3();			// 실제 반동 값 < - 옵션 설정에 의해 변경 data

	protected float	m_fTime;								// 시간 체크

	/* for. 연사, 외 */
	protected float	m_fTimeReFire;
	protected float  m_fTimeReFireSound;
	protected FireRateMode		m_eFireMode;				// 1점사, 3점사, 연사
	protected bool	m_bFire;								// 발사 체크
	protected int		m_iFireCount;							// 발사 회수 - 3점사

	/* for. 탄 */
	public GameObject objShell;								// 탄 모델
	protected ArrayList arrShell;							// 탄 저장
	public Material	m_matShell;

	protected GameObject m_objReload;						// 총알 없을때의 재장전 버튼

	/* for. 연기 IB설정 */
	public GameObject	m_effSmoke;							// 연기
	public Material	m_matSmoke;							// 연기 IB꺼
	public Vector3 m_vecSmoke;							// 연기 출력 위치
	public float	m_fSmokeTargetTime = 1.0F;					// 연기 발생 시간
	protected ArrayList		m_arrSmokeTime = new ArrayList();

	/* for. 총기(총구)에서 나오는 연기 IB설정 */
	public Vector3	m_vecFireShell = new Vector3(240, -120, 5);// 연기 출력 위치
	public Material m_matGunShell;							// 연기IB 재질
	public Material m_matGun;								// 총 IB재질

	protected GameObject m_objFireShell;					// 연기 이펙트 오브젝트

	protected GunData m_dataGun;							// 총 정보

	public GameObject m_objTrigger;	
	protected Vector3	m_vecTriggerBase;					// 제자리 위치
	public float	m_fTriggerMove;							// 이동 값
	protected bool	m_bMoveTrigger;							// 제자리 이동 체크
	public float	m_fTimeTrigger;							// 이동 시간
	protected float	m_fSpeedTrigger;						// 이동속도

	public int		m_iMaxShell;							// 장탄수
	public float	m_fShellWidth;							// 탄 간격
	protected float	m_fReloadTime;							// 재장전 시간

	protected bool m_bFireComplete;							// 다쏜 상태

	protected bool m_bShake;								// 흔들기 사용
	protected bool m_bShakeShot;
	protected bool m_bVibration;							// 진동

	// 버튼 구입후 출력을 위한 변수
	protected bool[]	m_arrEquipDecal;					// 각 데칼 출력 저장
	private string		m_strName;							// 총기 이름

	/// <summary>
	/// The decal array must exist before SetName reads and writes it. The script then disables
	/// itself so Update does not run until the manager sends SetScript(true).
	/// </summary>
	private void Awake()
	{
		if ( null == m_arrEquipDecal )
		{
			m_arrEquipDecal = new bool[5];
		}
		SetScript(false);
	}

	/// <summary>
	/// Order matters: InitColor and the decal keys both need m_strName. If "&lt;name&gt;Decal" has
	/// never been saved, five false flags are stored first, so the read that follows always finds
	/// an array.
	/// </summary>
	private void SetName(string strName)
	{
		m_strName = strName;

		InitColor();

		// 버튼, 개발 테스트
		// 데칼 설정이 없을경우 데칼 출력을 안해준다, 있을 경우 데이터로 호출
		string	strData = m_strName + "Decal";
        if (false == PlayerPrefs.HasKey(strData))
        {
			for ( int i = 0; i < 5; i++ )
			{
				m_arrEquipDecal[i] = false;
			}
            PlayerPrefsX.SetBoolArray(strData, m_arrEquipDecal);
        }
        m_arrEquipDecal = PlayerPrefsX.GetBoolArray(strData);
		InitDecal();
	}

	public bool[] DecalEquip {
		get {
			return m_arrEquipDecal;
		}
		
		// The getter returns the stored array itself, not a copy. The setter keeps the given array
		// and saves it under the gun name plus "Decal".
		set {
			m_arrEquipDecal = value;

			// 구매 테스트 용
			string	strData = m_strName + "Decal";
			if ( false == PlayerPrefs.HasKey(strData) )
			{
				for ( int i = 0; i < 5; i++ )
				{
					m_arrEquipDecal[i] = false;
				}
				PlayerPrefsX.SetBoolArray(strData, m_arrEquipDecal);
			}

			PlayerPrefsX.SetBoolArray(strData, m_arrEquipDecal);
		}
	}

	/// <summary>
	/// Index 0 maps to children whose names contain "Decal1". The match is by substring, so every
	/// child containing that text is switched.
	/// </summary>
	protected void SetDecalEquip(bool[] arrSetDecal)
	{
		for ( int i = 0; i < arrSetDecal.Length; i++ )
		{
			bool	bView = arrSetDecal[i];
			string	strFind = "Decal" + (i+1).ToString();
			Transform[] arrObj = GetComponentsInChildren<Transform>();
			foreach ( Transform obj in arrObj)
			{
				if ( true == obj.name.Contains( strFind ))
				{
					obj.renderer.enabled = bView;
				}
			}
		}
	}

	/// <summary>
	/// On first run the material's current tint is saved as the default. Only r, g and b are
	/// stored; alpha always comes from the material.
	/// </summary>
	private void InitColor()
	{
		// 버튼, 개발 테스트
		// 컬러 설정이 없을경우 저장해준다, 있을 경우 데이터로 호출
		string	strData = m_strName + "Color";
        if (false == PlayerPrefs.HasKey(strData))
        {
			Color	color = m_matGun.GetColor("_TintColor");
			PlayerPrefsX.SetVector3(strData,
				new Vector3(color.r, color.g, color.b));
		}
		Vector3 vecGetColor = PlayerPrefsX.GetVector3(strData);
		Color color1 = m_matGun.GetColor("_TintColor");
		color1.r = vecGetColor.x;
		color1.g = vecGetColor.y;
		color1.b = vecGetColor.z;
        SetGunColor( color1 );
	}

	/// <summary>
	/// A decal is shown only when it is both purchased and equipped. The loop runs over the
	/// purchase array, so DecalEquip must be at least that long.
	/// </summary>
	private void InitDecal()
	{
		PlayerData	data = GameManager.instance.myData;
		
		bool[]	arrDecalPurchase = data.ArrDecalPurchase;
		for ( int i = 0; i < arrDecalPurchase.Length; i++ )
		{
			bool	bDecalBuy = arrDecalPurchase[i];
			bool	bView = DecalEquip[i];
			string 	strFind = "Decal" + (i+1).ToString();
			Transform[] arrObj = GetComponentsInChildren<Transform>();
			foreach ( Transform obj in arrObj)
			{
				if ( true == obj.name.Contains( strFind ))
				{
					if ( true == bDecalBuy )
					{
						obj.renderer.enabled = bView;
					}
					else
					{
						obj.renderer.enabled = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Base position and rotation are taken from the transform as it is now. Recoil and
	/// CompleteFire return to this pose, so Init must run while the gun is at rest.
	/// </summary>
	public virtual void Init()
	{
		m_vecBasePos = transform.position;							// 제자리 위치
		m_qBaseQut = transform.rotation;							// 제자리 회전값
		
		SetOption();												// 옵션 설정

		m_bFire = false;											// 발사 체크

		m_bFireAniStart = false;									// 발사 애니메이션 체크

		m_bShakeShot = false;

		// 불꽃 설정
		objGunFire = transform.FindChild("Gunfire").gameObject;
		objGunFire.renderer.enabled = false;
		objGunFire.renderer.material.SetColor("_TintColor", Color.white);
		m_cFireColorFirst = Color.white;
		m_cGunColor = new Color();
		m_cGunColor = m_cFireColorFirst;

		m_fTimeReFire = 0;
		m_fTimeReFireSound = 0;

		//총알 설정
		arrShell = new ArrayList();									// 탄 저장 배열 생성

		// 총알 없을때의 재장전 버튼
		m_objReload = GameObject.Find("UI_sim_reload").gameObject;
				
		m_dataGun = GameManager.instance.GetGunData(string.Empty);	// 총 정보 받기
		m_dataGun.LoadKill();
		m_dataGun.fDamage += m_dataGun.fUpgradeDamage * m_dataGun.Level;							// 데미지에 레벨 적용
		m_dataGun.iBullet += m_dataGun.iUpgradeBullet * m_dataGun.Level;							// 총알에 레벨 적용
		// Speed is the delay between automatic shots, so levels lower it. For example 0.1 - 2 *
		// 0.01 gives 0.08 s.
		m_dataGun.Speed -= (m_dataGun.Level * m_dataGun.fUpgradeShootingSpeed);						// 연사에 레벨 적용
		m_dataGun.fDuration += m_dataGun.Level * m_dataGun.fUpgradeDuration;						// 정확도에 레벨 적용
		m_dataGun.iTotalBullet += m_dataGun.Level * m_dataGun.iUpgradeTotalBullet;					// 탄창에 레벨 적용
		
		string	strShell = "Sim_FireShell/" + GameManager.instance.strGun + "FireShell";
		m_objFireShell = (GameObject)Resources.Load( strShell );

		CreateShell();

		m_fTime = 0;												// 시간
		
		// 실제 발사는 여기서 애니메이션
		m_vecTriggerBase = m_objTrigger.transform.localPosition;	// 제자리 위치
		// Units per second for the trigger's return. For example, a move of 10 over 0.1 s gives
		// 100. If m_fTimeTrigger is 0 the speed is infinite and the trigger snaps back in one
		// frame.
		m_fSpeedTrigger = m_fTriggerMove / m_fTimeTrigger;
		m_bMoveTrigger = false;
		
		m_bFireComplete = false;
		m_fReloadTime = 0;
		ReloadHide();
	}

	/// <summary>
	/// Compares only r, g and b against the material, ignoring alpha.
	/// </summary>
	public bool CompareColor( Color color )
	{
		Color	color1 = m_matGun.GetColor("_TintColor");
		if ( color1.r != color.r )
			return false;
		if ( color1.g != color.g )
			return false;
		if ( color1.b != color.b )
			return false;
		return true;
	}

	/// <summary>
	/// Returns false and saves nothing when the colour already matches the material's tint.
	/// Otherwise it sets the shared material, saves the colour, and tints every child renderer.
	/// </summary>
	public bool SetGunColor( Color color )
	{
		if ( color != m_matGun.GetColor("_TintColor") )
		{
			m_matGun.SetColor("_TintColor", color);
			PlayerPrefsX.SetVector3(m_strName + "Color",
				new Vector3(color.r, color.g, color.b));
			Transform[] arrObj = GetComponentsInChildren<Transform>();
			foreach ( Transform obj in arrObj)
			{
				if ( obj.renderer )
				{
					obj.renderer.material.SetColor("_TintColor", color);
				}
			}
			return true;
		}
		return false;
	}

	// 총알수 만큼 생성 - 좌우
	protected void CreateShell()
	{
		// Shells start 30 units right of the single-shot button and step by m_fShellWidth. With
		// width 12 and 30 shells, the last one sits at +378.
		Vector3	vecShell = GameObject.Find("UI_sim_shot1").transform.position + new Vector3(30,0);
							
		Quaternion qShell = objShell.transform.rotation;
		for ( int i = 0; i < m_iMaxShell; i++ )
		{
			GameObject objChild = (GameObject)Instantiate(objShell, vecShell, qShell);
			objChild.renderer.sharedMaterial = m_matShell;
			arrShell.Add( objChild );

			vecShell.x += m_fShellWidth;
		}

	}

	// 초기 설정중 scrpt 끄기
	private void SetScript(bool bOn)
	{
		// Called with false from Awake and with true by the manager once setup is done.
		SimGunScript script = transform.GetComponent("SimGunScript") as SimGunScript;
		script.enabled = bOn;
		if ( false == bOn )
		{
			GameObject	objFire = transform.FindChild("Gunfire").gameObject;
			objFire.renderer.enabled = false;
		}
	}

	// 매번 발사할때 탄 감소
	protected void DecreaseShell()
	{
		// Removes from the end of the list, so the last shell laid out goes first. Callers check
		// for at least one shell, because an empty list would throw here. Emptying the list
		// schedules the reload button through Update.
		GameObject objShellRemove = (GameObject)arrShell[arrShell.Count-1];
		arrShell.RemoveAt(arrShell.Count-1);
		Destroy(objShellRemove);

		if ( 0 == arrShell.Count )
		{
			m_bFireComplete = true;
		}
	}

	/// <summary>
	/// Unlike DecreaseShell, this does not set m_bFireComplete, so no reload button is scheduled.
	/// </summary>
	protected void DecreaseAllShell()
	{
		for ( int i = 0; i < arrShell.Count; i++ )
		{
			GameObject objShellRemove = (GameObject)arrShell[i];
			Destroy(objShellRemove);
		}
		arrShell.Clear();
	}

	protected void ReloadShow()
	{
		m_objReload.renderer.enabled = true;
		m_objReload.collider.enabled = true;
		// Layer 2 is Unity's Ignore Raycast layer. Moving the hidden button there keeps the
		// manager's raycast from hitting it.
		m_objReload.gameObject.layer = 0;
	}

	protected void ReloadHide()
	{
		m_objReload.renderer.enabled = false;
		m_objReload.collider.enabled = false;
		m_objReload.gameObject.layer = 2;
	}

	// 옵션 설정(반동, 흔들기, 흔들림 체크값)
	protected void SetOption()
	{
		// Option values scale recoil, with 10 meaning half of the inspector value. For example,
		// fRotate -20 with SimRotation 10 gives -10. vecBound.x 4 with SimHorizon 10 and
		// SimRotation 10 gives 1 + 1 = 2.
		OptionData	data = GameManager.instance.optionData;
		
		m_fRotate = fRotate / 2.0f * data.SimRotation / 10.0f;					// 회전
		
		m_qTargetQut = m_qBaseQut;
		// This replaces the whole rotation with (0, 0, m_fRotate). It is not an offset from the
		// base rotation.
		m_qTargetQut.eulerAngles = new Vector3(0, 0, m_fRotate);								// 회전
		
		// 흔들기, 반동 체크
		m_vecBound.x = vecBound.x / 2.0f * data.SimHorizon / 10.0f / 2.0f + vecBound.x / 2.0f * data.SimRotation / 10.0f / 2.0f;
		m_vecBound.y = vecBound.y / 2.0f * data.SimRotation / 10.0f;								// 반동
		m_bShake = data.SimShake;
		m_bVibration = data.SimVibration;											
	}

	/// <summary>
	/// The shadow stays hidden while the fire object is set; CompleteFire shows it again.
	/// </summary>
	protected void SetFire(GameObject oFire)
	{
		objFire = oFire;
		
		GameObject objShadow = transform.FindChild("shadow").gameObject;
		objShadow.renderer.enabled = false;
	}

	protected void SetManager(GameObject objManager)
	{
		objSimManager = objManager;
	}

	protected void CompleteReload()
	{
		CreateShell();
		objSimManager.SendMessage("CompleteReload");
	}

	protected void MoveTrigger()
	{
		Vector3	vecChange = m_vecTriggerBase;
		vecChange.x += m_fTriggerMove;
		m_objTrigger.transform.localPosition = vecChange;
		m_bMoveTrigger = true;
	}

	/// <summary>
	/// The trigger moves even with no shells left, giving a dry click. The early return leaves the
	/// fire mode and m_bFire unchanged.
	/// </summary>
	protected void StartFire( FireRateMode eFireMode )
	{
		MoveTrigger();
			
		if ( 1 > arrShell.Count )
		{
			Camera.main.audio.PlayOneShot(m_sndTrigger);
			return;
		}
		
		m_eFireMode = eFireMode;
		m_bFire = true;												// 발사 체크

		// The gun snaps to rest first so each recoil kick starts from the base pose.
		transform.position = m_vecBasePos;							// 제자리
		transform.rotation = m_qBaseQut;							// 제자리
		m_bFireAniStart = false;									// 반동 애니메이션 리셋
		m_iFireCount = 0;

		FireSound();
		Fire();
	}

	protected void EndFire()
	{
		m_bFire = false;											// 발사 리셋
	}

	protected void FireSound()
	{
		if ( 1 > arrShell.Count )
		{
			return;
		}
		
		audio.clip = fire;
		audio.Play();
	}

	/// <summary>
	/// Resetting m_fTimeReFire here is what spaces automatic shots by m_dataGun.Speed.
	/// </summary>
	protected virtual void Fire()
	{
		if ( 1 > arrShell.Count )
			return;
		
		m_fTimeReFire = 0;	
		
		m_bFireAniStart = true;										// 반동 애니메이션 시작

		m_fFireTime = 0;											// 반동 시간 초기화

		Vector3	vecBasePos = m_vecBasePos + m_vecBound;				// 발사할때 회전율 적용

		transform.position = vecBasePos;							// 반동 : 상하, 좌우 
		transform.rotation = m_qTargetQut;							// 반동 : 회전, 앞뒤

		objGunFire.renderer.enabled = true;

		objFire.renderer.enabled = true;
		objFire.animation.Stop();
		objFire.animation.Play("Fire_02");

		// 진동
		if ( true == m_bVibration )
		{
			iPhoneUtils.Vibrate();
		}
		
		// Smoke is spawned m_fSmokeTargetTime seconds after this timestamp by Update.
		m_arrSmokeTime.Add( m_fTime );	// 연기 타임 저장

		DecreaseShell();

		m_iFireCount++;

		FireShellExplosition();
		
	}

	// 연기 생성 함수
	protected void CreateSmoke()
	{
		Vector3 vecBaseSmoke = m_vecSmoke + new Vector3(-100.0F, 0);
		GameObject objSmoke = (GameObject)Instantiate(m_effSmoke, vecBaseSmoke, m_effSmoke.transform.rotation);
		objSmoke.renderer.sharedMaterial = m_matSmoke;
	}

	protected void FireShellExplosition()
	{
		// The gun is parented first so m_vecFireShell is read in the gun's local space. It is then
		// detached so the effect does not follow the recoil.
		GameObject objChild = (GameObject)Instantiate(m_objFireShell);
		objChild.transform.parent = transform;
		objChild.transform.localPosition = m_vecFireShell;
		objChild.renderer.sharedMaterial = m_matGunShell;
		objChild.transform.parent = null;

		objChild.SendMessage( "SetControl", objSimManager );
	}

	public virtual void CompleteFire()
	{
		transform.position = m_vecBasePos;							// 제자리
		transform.rotation = m_qBaseQut;	
		m_bFireAniStart = false;

		GameObject objShadow = transform.FindChild("shadow").gameObject;
		objShadow.renderer.enabled = true;

		DecreaseAllShell();

	}

	private void CloseGunFireAni()
	{
		if ( true == objGunFire.renderer.enabled )
		{
			m_fFireTime += Time.deltaTime;					
			if ( TIME_FIRE < m_fFireTime )					
			{
				m_fFireTime = TIME_FIRE;
				objGunFire.renderer.enabled = false;
			}
			// Fades the muzzle tint from white to black. The clamp above keeps fRate at 1 or
			// below; with TIME_FIRE 0.01 and a 0.016 s frame, the flash ends on its first frame.
			float	fRate = m_fFireTime / TIME_FIRE;
			m_cGunColor.r = m_cFireColorFirst.r - ( m_cFireColorFirst.r * fRate );
			m_cGunColor.g = m_cFireColorFirst.g - ( m_cFireColorFirst.g * fRate );
			m_cGunColor.b = m_cFireColorFirst.b - ( m_cFireColorFirst.b * fRate );
			objGunFire.renderer.material.SetColor("_TintColor", m_cGunColor);
		}
	}

	public virtual void CloseAniFire()
	{
		if ( m_bFireAniStart )
		{
			// Each frame covers deltaTime * fSpeed of the remaining distance, for example 0.016 *
			// 8 = 12.8%.
			transform.position = Vector3.Lerp(transform.position, m_vecBasePos, Time.deltaTime * fSpeed);		// 반동 상하
			transform.rotation = Quaternion.Lerp(transform.rotation, m_qBaseQut, Time.deltaTime * fSpeed);		// 반동 회전

			// 원위치에 왔을때 반동 애니메이션 끄기
			if ( m_vecBasePos == transform.position )
			{
				transform.position = m_vecBasePos;	
				transform.rotation = m_qBaseQut;
				m_bFireAniStart = false;
			}
		}
	}

	/// <summary>
	/// Hides the reload button. The manager stays paused until CompleteReload, which refills the
	/// shells and sends CompleteReload back.
	/// </summary>
	protected void Reload()
	{
		audio.clip = reload;
		audio.Play();

		animation.Stop();
		AnimationClip	aniClip = animation.GetClip(strReLoadAni);
		animation.clip = aniClip;
		animation.Play();

		Vector3	vecTrigger = m_objTrigger.transform.localPosition;
		vecTrigger.x = m_vecTriggerBase.x;
		m_bMoveTrigger = false;
		m_objTrigger.transform.localPosition = vecTrigger;

		ReloadHide();
	}

	public void AutoFire()
	{
		if ( FireRateMode.ONE_SHOT != m_eFireMode )
		{
			// Three-shot drops to ONE_SHOT after three shots, which ends the burst.
			if ( m_eFireMode == FireRateMode.THREE_SHOT && THREE_FIRE <= m_iFireCount )
			{
				m_iFireCount = 0;
				m_eFireMode = FireRateMode.ONE_SHOT;
			}

			m_fTimeReFire += Time.deltaTime;
			m_fTimeReFireSound += Time.deltaTime;

			// 3점사, 연사 소리 출력
			if ( m_dataGun.Speed < m_fTimeReFireSound )
			{
				// Sound is never repeated faster than every 0.11 s, even when Speed is shorter.
				if ( 0.11F < m_fTimeReFireSound )
				{
					FireSound();
					m_fTimeReFireSound = 0;
				}
			}

			// 3점사, 연사
			if ( m_dataGun.Speed < m_fTimeReFire )
			{
				Fire();
			}
		}
	}

	protected bool Shake()
	{
		if ( false == m_bShake )
			return false;
		
		Vector3	vecAcceleration = iPhoneInput.acceleration;
		
		// Two-step gesture: a swing past -1.2 on x arms it, and the swing back past +1.2 fires
		// once.
		if ( vecAcceleration.x < -SimGunScript.SHAKE_VALUE )
		{
			m_bShakeShot = true;
		}
		if ( true == m_bShakeShot && vecAcceleration.x > SimGunScript.SHAKE_VALUE )
		{	
			m_bShakeShot = false;
			return true;
		}
		return false;
	}

	public virtual void Update()
	{
		m_fTime += Time.deltaTime;

		// 흔들기
		if ( true == Shake() )
		{			
			// A shake shot ends the frame early, skipping trigger return, recoil and smoke until
			// the next frame.
			StartFire( FireRateMode.ONE_SHOT );
			return;
		}

		// 이동 트리거 원위치
		if ( m_bMoveTrigger )
		{
			Vector3	vecTrigger = m_objTrigger.transform.localPosition;
			vecTrigger.x -= m_fSpeedTrigger * Time.deltaTime;
			if ( m_vecTriggerBase.x > vecTrigger.x)
			{
				vecTrigger.x = m_vecTriggerBase.x;
				m_bMoveTrigger = false;
			}
			m_objTrigger.transform.localPosition = vecTrigger;
		}

		// 재장전 버튼 보이기
		if ( m_bFireComplete )
		{		
			m_fReloadTime += Time.deltaTime;
			// The reload button appears 0.5 s after the last shell is spent.
			if ( 0.5F < m_fReloadTime ) 
			{
				ReloadShow();
				m_bFireComplete = false;
				m_fReloadTime = 0;
			}
		}

		CloseAniFire();
		CloseGunFireAni(); 	
		
		// 연기 발생
		if ( 0 < m_arrSmokeTime.Count )
		{
			// Smoke timestamps are kept oldest first. At most one smoke is spawned per frame.
			float	fSmokeTargetTime = (float)m_arrSmokeTime[0];
			if ( fSmokeTargetTime + m_fSmokeTargetTime < m_fTime)
			{
				m_arrSmokeTime.RemoveAt(0);
				CreateSmoke();
			}
		}
	}
}
