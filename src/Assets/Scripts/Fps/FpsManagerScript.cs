/*
 * Runs the first-person player view. Start spawns the chosen gun and the crosshair, reads item
 * counts, and stores a per-platform input handler and an update handler in delegates that Update
 * calls every frame. UpdateGame then runs, in order, crosshair recovery, input, the bullet-time
 * glow and the camera shake. Damage, bombs and boss events only set shared shake state (start
 * offset, duration, decay rate), and UpdateShake plays it out around m_vOffSetBase. Grenade and
 * bullet-time counts are copied from GameManager at start and after a popup, and written back when
 * the component is disabled or before the store popup opens.
 */
using UnityEngine;
using System;

public class FpsManagerScript : MonoBehaviour {
	private const int TUTORIAL_ITEMCOUNT = 0;
	private const float BULLET_TIME = 8.0f;
	private const float BOMB_TIME = 0.5f;
	private const float FLARE_TIME = 4.0f;
	/// <summary>
	/// Pitch and yaw limits in Unity's 0–360 euler range: 353.2 is -6.8 and 347.9 is -12.1. The
	/// camera is therefore held within ±6.8° pitch and ±12.1° yaw.
	/// </summary>
	public const float UpRotateX = 353.2f;
	public const float DownRotateX = 6.8f;
	public const float LeftRotateY = 347.9f;
	public const float RightRotateY = 12.1f;
	private const float TIME_CROSS = 0.3f;
	/// <summary>
	/// A shot pushes the crosshair arms out to MAX_DISTANCE, and UpdateCrossFire pulls them back in
	/// to MIN_DISTANCE.
	/// </summary>
	private const float MIN_DISTANCE = 1.5f;
	private const float MAX_DISTANCE = 3.0f;
	public Camera UiCamera;
	public GameObject CrossHair;
	private GameObject m_gCrossHair;
	private GameObject m_gCrossHair_Lt;
	private GameObject m_gCrossHair_Rt;
	private GameObject m_gCrossHair_Up;
	private GameObject m_gCrossHair_Dn;
	/// <summary>
	/// Used both as the speed at which the crosshair arms return and as the lerp factor for
	/// recentering the camera when there is no look input.
	/// </summary>
	public const float SpeedReturn = 5.0f;
	private bool m_bCrossFire = false;
	private float m_fCrossSpeed;
	
	private GameObject myGun;
	public GunScript m_sGunScript;
	public GameObject m_objEnd;
	public GameObject m_objPause;
	public GameObject m_objReload;
	private float sensitivity;
	private float m_fPreTilt;
	private float m_fTime;

	// effect
	private bool m_bFlare;
	private float m_fTimeFlare;
	private float m_fShakeTime;

	// hp
	private int m_iHp;
	public GameObject m_objHpGage;
	
	// sound
	public AudioClip sndDamage1;
	public AudioClip sndDamage2;
	public AudioClip sndDie;
	public AudioClip[] sndMissionStart;
	public AudioClip sndMissionFailed;
	public AudioClip sndBlitTime;
	public AudioClip sndReload;
	public AudioClip sndButton_Ok;
	public AudioClip[] m_arrHellWaveStart;
	public AudioClip[] m_arrHellWaveTurn;
	public AudioClip m_sndBomb;
	private bool m_bDamage;
	
	// shake
	private bool m_bShake;
	private bool m_bShakeColor;
	/// <summary>
	/// The glow tint captured when a bomb shake starts. UpdateShake scales it down to zero over the
	/// shake duration.
	/// </summary>
	private Color m_cShakeColor = new Color();
	private float m_fBombTime;
	/// <summary>
	/// The vertical camera lift for each kind of shake. BOMB_MOVE_DECREASE is how much of that lift
	/// is removed per second of Time.deltaTime.
	/// </summary>
	private float DAMAGE_MOVE = 0.05f;
	private float BOMB_MOVE = 0.2f;
	private float BOSSSHAKE_MOVE = 0.06f;
	private float m_fShakeDecrease;
	private float BOMB_MOVE_DECREASE = 2.5f;

	// Blit Time
	private bool m_bBlitTime;
	private Color BOMB_COLOR = new Color(1.0f, 0.2f, 0.2f, 0.0f);
	public float BlitTimeIntensity			= 0.5f;
	public int	BlitTimeIterations			= 1;
	public float BlitTimeSpread				= 0.3f;
	public Color BLIT_COLOR = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	private float m_fBulletTime;
	private ZombieManagerScript m_sZombieManager;

	[HideInInspector]
	public GameObject m_objTxtUpgrade;

	// item
	private TextMesh m_tBlitTime;
	private ExText m_tBlitTimeBuy;
	private TextMesh m_tBomb;
	private ExText m_tBombBuy;
	private int m_iBlitTime;
	private int m_iBomb;

	// option
	protected bool m_bVibration;
	private delegate void ProcessInput();
	private delegate void ProcessUpdate();
	/// <summary>
	/// UpdateInput is chosen by platform in Start. UpdateProcess is UpdateGame, or the empty
	/// UpdateOption while the option notice stage is active.
	/// </summary>
	private ProcessInput UpdateInput;
	private ProcessInput UpdateProcess;
	private bool m_bOnApplicationPause = false;
	private bool m_bEnd = false;

	public GameObject m_objTutorial;

	// convenience
	private GlowEffect m_tGlowSciript;
	/// <summary>
	/// The rest position captured in Start. Every shake offsets from this value rather than from
	/// the current position, so overlapping shakes do not add up.
	/// </summary>
	protected Vector3 m_vOffSetBase;
	/// <summary>
	/// The time scale to restore when play resumes from a pause or a popup.
	/// </summary>
	private float m_fPreTime;
	private int m_iTouchId_FIre;
	private int m_iTouchId_Move;
	private bool m_bLeftHandler;
	private bool m_bPause = false;

	// Use this for initialization
	void Start () {
		// The gun prefab path comes from GameManager.instance.strGun. myGun must exist before
		// SetOption below, because SetOption mirrors the gun's scale.
		GameObject objGun = Resources.Load(@"Game/Guns/"+GameManager.instance.strGun) as GameObject;
		myGun = Instantiate(objGun) as GameObject;
		m_sGunScript = myGun.GetComponent<GunScript>();
		myGun.transform.parent = this.transform;
		m_gCrossHair = Instantiate(CrossHair) as GameObject;
		m_gCrossHair.transform.parent = this.transform;
		m_gCrossHair_Lt = m_gCrossHair.transform.FindChild("CrossHair_left").gameObject;
		m_gCrossHair_Rt = m_gCrossHair.transform.FindChild("CrossHair_right").gameObject;
		m_gCrossHair_Up = m_gCrossHair.transform.FindChild("CrossHair_up").gameObject;
		m_gCrossHair_Dn = m_gCrossHair.transform.FindChild("CrossHair_down").gameObject;

		// EndScript stays disabled until EndGame turns it on.
		EndScript cScript = (EndScript)this.GetComponent("EndScript");
		cScript.enabled = false;

		Time.timeScale = 1.0f;
		m_fPreTime = 1.0f;
		SetOption();
		m_bDamage = false;
		m_bBlitTime = false;
		m_bShake = false;
		m_bShakeColor = false;
		m_bPause = false;
		GameManager.instance.SetBlitTime(m_bBlitTime);
		m_vOffSetBase = this.transform.localPosition;
		m_tGlowSciript = (GlowEffect)this.GetComponent("GlowEffect");
		m_sZombieManager = GameObject.Find("ZombieManager").GetComponent<ZombieManagerScript>();
		m_bFlare = false;
		m_iTouchId_Move = -1;

		// Stages above 30 use the hell-wave intro clips. RandomRange with ints picks an index in
		// [0, Length), so both clip arrays must be non-empty.
		if (30 < GameManager.instance.Stage)
		{
			int iOn = UnityEngine.Random.RandomRange(0, m_arrHellWaveStart.Length);
			Camera.main.audio.clip = m_arrHellWaveStart[iOn];
			Camera.main.audio.Play();
		}
		else
		{
			int iOn = UnityEngine.Random.RandomRange(0, sndMissionStart.Length);
			Camera.main.audio.clip = sndMissionStart[iOn];
			Camera.main.audio.Play();
		}

		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			UpdateInput = UpdateIphone;
		}
		else if(Application.platform == RuntimePlatform.WP8Player)
		{
			UpdateInput = UpdateIphone;
		}
		else
		{
			UpdateInput = UpdateKeyBoard;
		}

		// Disabling this component stops Update until Play calls SetScript(true). The rest of
		// Start still runs.
		if (ZombieManagerScript.STAGE_TUTORIAL)
		{
			SetScript(false);
		}
		SetGameUpdate();
		// Replaces the UpdateGame just set with the empty UpdateOption. SetGameUpdate can switch
		// it back later.
		if (ZombieManagerScript.STAGE_OPTION_NOTI)
		{
			UpdateProcess = UpdateOption;
		}

		// item
		m_tBlitTime = GameObject.Find("txtBlitTime").GetComponent<TextMesh>();
		m_tBomb = GameObject.Find("txtBomb").GetComponent<TextMesh>();
		GameObject objBOmb = GameObject.Find("Bomb").transform.FindChild("text_Buy").gameObject;
		m_tBombBuy = objBOmb.GetComponent<ExText>();
		GameObject objBlitTime = GameObject.Find("BlitTime").transform.FindChild("text_Buy").gameObject;
		m_tBlitTimeBuy = objBlitTime.GetComponent<ExText>();
		GameManager.instance.SetView(m_tBombBuy.gameObject, false);
		GameManager.instance.SetView(m_tBlitTimeBuy.gameObject, false);
		// The tutorial uses fixed counts (0 grenades, 1 bullet time) and does not read the saved
		// counts.
		if (!ZombieManagerScript.STAGE_TUTORIAL)
		{
			m_iBomb = GameManager.instance.Grenade;
			m_iBlitTime = GameManager.instance.BlitTime;
		}
		else
		{
			m_iBomb = TUTORIAL_ITEMCOUNT;
			m_iBlitTime = 1;
		}
		SetBlitTime(m_iBlitTime);
		SetBomb(m_iBomb);
	}

	public void SetGameUpdate()
	{
		UpdateProcess = UpdateGame;
	}

	void OnEnable()
	{
		if (ZombieManagerScript.STAGE_TUTORIAL)
		{
			return;
		}
	}

	/// <summary>
	/// Disabling the component, including through SetScript(false) on pause or end, saves the
	/// current counts back to GameManager. The tutorial skips this so its fixed counts are not
	/// saved.
	/// </summary>
	void OnDisable()
	{
		if (ZombieManagerScript.STAGE_TUTORIAL)
		{
			return;
		}
		GameManager.instance.Grenade = m_iBomb;
		GameManager.instance.BlitTime = m_iBlitTime;
	}

	/// <summary>
	/// Snaps all four crosshair arms to MAX_DISTANCE and starts the return that UpdateCrossFire
	/// animates.
	/// </summary>
	public void CrossHairFire()
	{
		Vector3 v = m_gCrossHair_Lt.transform.localPosition;
		v.x = -MAX_DISTANCE;
		m_gCrossHair_Lt.transform.localPosition = v;
		v = m_gCrossHair_Rt.transform.localPosition;
		v.x = MAX_DISTANCE;
		m_gCrossHair_Rt.transform.localPosition = v;
		v = m_gCrossHair_Up.transform.localPosition;
		v.y = MAX_DISTANCE;
		m_gCrossHair_Up.transform.localPosition = v;
		v = m_gCrossHair_Dn.transform.localPosition;
		v.y = -MAX_DISTANCE;
		m_gCrossHair_Dn.transform.localPosition = v;

		m_fCrossSpeed = SpeedReturn;
		m_bCrossFire = true;
	}

	/// <summary>
	/// Moves each arm inward by m_fCrossSpeed × fTime. Only the left arm is checked: once it passes
	/// -MIN_DISTANCE, all four snap to MIN_DISTANCE and the animation stops. For example, from 3.0
	/// to 1.5 at speed 5, it ends once the fTime values add up to about 0.3.
	/// </summary>
	private void UpdateCrossFire(float fTime)
	{
		if (m_bCrossFire)
		{
			bool bEnd = false;
			float fS = m_fCrossSpeed * fTime;
			Vector3 v = m_gCrossHair_Lt.transform.localPosition;
			v.x += fS;
			if(-MIN_DISTANCE < v.x)
			{
				bEnd = true;
			}
			Vector3 v2 = m_gCrossHair_Rt.transform.localPosition;
			v2.x -= fS;
			Vector3 v3 = m_gCrossHair_Up.transform.localPosition;
			v3.y -= fS;
			Vector3 v4 = m_gCrossHair_Dn.transform.localPosition;
			v4.y += fS;
			if (bEnd)
			{
				v.x = -MIN_DISTANCE;
				v2.x = MIN_DISTANCE;
				v3.y = MIN_DISTANCE;
				v4.y = -MIN_DISTANCE;
				m_bCrossFire = false;
			}
			m_gCrossHair_Lt.transform.localPosition = v;
			m_gCrossHair_Rt.transform.localPosition = v2;
			m_gCrossHair_Up.transform.localPosition = v3;
			m_gCrossHair_Dn.transform.localPosition = v4;
		}
	}

	/// <summary>
	/// The display is clamped to 999. At zero or below, the tutorial shows "0", while other stages
	/// hide the counter and show the buy label in its place.
	/// </summary>
	private void SetBlitTime(int iBlitTime)
	{
		int iCount = iBlitTime;
		if (999 < iCount)
		{
			iCount = 999;
		}
		m_tBlitTime.text = "" + iCount;
		if (0 >= iCount)
		{
			if (ZombieManagerScript.STAGE_TUTORIAL)
			{
				m_tBlitTime.text = "" + 0;
			}
			else
			{
				GameManager.instance.SetView(m_tBlitTime.gameObject, false);
				GameManager.instance.SetView(m_tBlitTimeBuy.gameObject, true);
			}
		}
		else
		{
			GameManager.instance.SetView(m_tBlitTime.gameObject, true);
			GameManager.instance.SetView(m_tBlitTimeBuy.gameObject, false);
		}
	}

	/// <summary>
	/// Same rules as SetBlitTime, applied to the grenade counter and its buy label.
	/// </summary>
	private void SetBomb(int iBomb)
	{
		int iCount = iBomb;
		if (999 < iCount)
		{
			iCount = 999;
		}
		m_tBomb.text = "" + iCount;
		if (0 >= iCount)
		{
			if (ZombieManagerScript.STAGE_TUTORIAL)
			{
				m_tBomb.text = "" + 0;
			}
			else
			{
				GameManager.instance.SetView(m_tBomb.gameObject, false);
				GameManager.instance.SetView(m_tBombBuy.gameObject, true);
			}
		}
		else
		{
			GameManager.instance.SetView(m_tBomb.gameObject, true);
			GameManager.instance.SetView(m_tBombBuy.gameObject, false);
		}
	}

	protected void SetOption()
	{
		OptionData cOption = GameManager.instance.optionData;
		sensitivity = cOption.GameSensitivity;
		m_bVibration = cOption.GameVibration;
		Vector3 s = myGun.transform.localScale;
		float fX = s.x;

		// handler
		fX = Mathf.Abs(fX);
		if (cOption.GameHandler)
		{
			s.x = fX;
			m_bLeftHandler = false;
		}
		else
		{
			s.x = -fX;
			m_bLeftHandler = true;
		}
		myGun.transform.localScale = s;

		UiCamera.SendMessage("SetOption");
	}

	/// <summary>
	/// Restores normal time, stops this component's updates, moves the mission text and end panel
	/// to z 89 and starts EndScript. m_bEnd then blocks Damage and most of UpdateGame.
	/// </summary>
	private void EndGame()
	{
		Time.timeScale = 1.0f;
		SetScript(false);
		myGun.SendMessage("EndGame");
		GameObject obj = GameObject.Find("txtMission");
		obj.transform.localPosition = new Vector3(0, 34, 89);
		m_objEnd.transform.localPosition = new Vector3(0, 0, 89);
		EndScript cScript = (EndScript)this.GetComponent("EndScript");
		cScript.enabled = true;
		cScript.OnStart();
		m_bEnd = true;
	}

	private void MissionFail()
	{
		audio.clip = sndMissionFailed;
		audio.Play();
		m_bEnd = true;
	}

	private void Upgrade()
	{
		GameObject obj = Instantiate(m_objTxtUpgrade) as GameObject;
		GameObject.Destroy(obj, 0.7f);
	}

	/// <summary>
	/// The twirl effect is switched off by UpdateGame once m_fTime passes this deadline, which is 3
	/// seconds of m_fTime.
	/// </summary>
	public void Flare()
	{
		m_bFlare = true;
		TwirlEffect cScript = this.GetComponent<TwirlEffect>();
		cScript.enabled = true;
		m_fTimeFlare = m_fTime + 3.0f;
	}

	public void SetEffectDamage(bool bEffect)
	{
		m_sGunScript.SetEffectDamage(bEffect);
	}
	/// <summary>
	/// Ignored after the game ends. m_bDamage alternates between the two hit clips on every call.
	/// The shake lasts 0.5 s from a DAMAGE_MOVE lift and does not refresh m_cShakeColor, so the
	/// tint fade reuses the last captured color.
	/// </summary>
	public void Damage(float fDamage, Vector3 vPos, ZOMBIEGROUP eZombie)
	{
		if (m_bEnd)
		{
			return;
		}
		
		if (m_bDamage)
		{
			audio.clip = sndDamage1;
		}
		else
		{
			audio.clip = sndDamage2;
		}
		m_bDamage = !m_bDamage;
		audio.Play();
		
		if (m_bVibration)
		{
			iPhoneUtils.Vibrate();
		}

		m_sGunScript.Damage(fDamage, vPos, eZombie);
		
		m_bShake = true;

		m_fShakeTime = 0.5f;
		m_fShakeDecrease = BOMB_MOVE_DECREASE;
		Vector3 v = m_vOffSetBase;
		v.y += DAMAGE_MOVE;
		this.transform.localPosition = v;
		m_fBombTime = 0.0f;
	}

	private void IncreseZombieKill()
	{
		myGun.SendMessage("IncreseKill");
	}

	private void SetScript(bool bOn)
	{
		// Enabling or disabling this component starts or stops Update. Disabling also fires
		// OnDisable, which saves the item counts.
		FpsManagerScript cScript = (FpsManagerScript)this.GetComponent("FpsManagerScript");
		cScript.enabled = bOn;
	}

	/// <summary>
	/// Resumes play after a popup. The counts are reread from GameManager because a purchase may
	/// have changed them. The saved time scale is restored, updates and the zombie manager resume,
	/// and the options are applied again.
	/// </summary>
	private void Play()
	{
		m_iBomb = GameManager.instance.Grenade;
		m_iBlitTime = GameManager.instance.BlitTime;
		SetBomb(m_iBomb);
		SetBlitTime(m_iBlitTime);
		m_bPause = false;
		Time.timeScale = m_fPreTime;
		SetScript(true);
		m_sZombieManager.SetPause(false);
		SetOption();
	}

	/// <summary>
	/// Unlike Play, this does not re-enable the component or reload the item counts.
	/// </summary>
	private void PurchasePlay()
	{
		m_bPause = false;
		Time.timeScale = m_fPreTime;
		m_sZombieManager.SetPause(false);
	}

	/// <summary>
	/// The bomb indicator is shown only while grenades remain. A request to hide it is always
	/// forwarded.
	/// </summary>
	public void IndicateBomb(bool bOn)
	{
		if (bOn)
		{
			if (0 < m_iBomb)
			{
				UiCamera.SendMessage("IndicateBomb", bOn);
			}
		}
		else
		{
			UiCamera.SendMessage("IndicateBomb", bOn);
		}
	}

	private void InGamePause()
	{
		// A saved scale of 0 (already frozen) is replaced by 1, so resuming can never leave the
		// game stuck at zero time scale.
		m_fPreTime = Time.timeScale;
		if (0.0f == m_fPreTime)
		{
			m_fPreTime = 1.0f;
		}
		m_sZombieManager.SetPause(true);
	}

	private void Pause()
	{
		SetScript(false);
		InGamePause();
		// Gives the pause menu the hell-wave kill count before it opens.
		m_objPause.SendMessage("SetHellKill", m_sZombieManager.HellWaveKill);
		m_objPause.SendMessage("OnStart");
	}

	private void HellRefresh()
	{
		myGun.SendMessage("HellRefresh");

		int iOn = UnityEngine.Random.RandomRange(0, m_arrHellWaveTurn.Length);
		Camera.main.audio.clip = m_arrHellWaveTurn[iOn];
		Camera.main.audio.Play();
	}

	private void UpdateOption()
	{
		
	}

	// Update is called once per frame
	private void UpdateGame () {

		if (m_bPause)
		{
			return;
		}

		m_fTime += Time.deltaTime;
		if (m_bEnd)
		{
			return;
		}

		if (m_bFlare)
		{
			if (m_fTimeFlare < m_fTime)
			{
				TwirlEffect cScript = (TwirlEffect)this.GetComponent("TwirlEffect");
				cScript.enabled = false;
				m_bFlare = false;
			}
		}

		float fTime = GameManager.instance.GetGameTime(false);

		UpdateCrossFire(fTime);
		UpdateInput();
		UpdateBlitTime();
		UpdateShake();
		
	}

	void Update()
	{
		UpdateProcess();
	}

	/// <summary>
	/// Reapplies the bullet-time glow settings every frame, since shakes may change the tint. After
	/// BULLET_TIME seconds of scaled Time.deltaTime, it ends through UnBlitTime.
	/// </summary>
	void UpdateBlitTime()
	{
		if (m_bBlitTime)
		{
			m_tGlowSciript.glowIntensity = BlitTimeIntensity;
			m_tGlowSciript.blurIterations = BlitTimeIterations;
			m_tGlowSciript.blurSpread = BlitTimeSpread;
			m_tGlowSciript.glowTint = BLIT_COLOR;
			m_tGlowSciript.enabled = true;
			m_fBulletTime += Time.deltaTime;
			if (BULLET_TIME < m_fBulletTime)
			{
				UnBlitTime();
			}
		}
	}

	void UnBlitTime()
	{
		m_bBlitTime = false;
		m_tGlowSciript.enabled = false;
		GameManager.instance.SetBlitTime(false);
		m_sZombieManager.SetBlitItem(false);
	}

	void UpdateShake()
	{
		if (m_bShake)
		{
			m_fBombTime += Time.deltaTime;

			if (!m_bBlitTime)
			{
				// The tint fades linearly: at 0.25 s into a 0.5 s bomb shake, fTint is 0.5.
				float fTint = 1.0f - (m_fBombTime / m_fShakeTime);
				Color cColor = m_cShakeColor * fTint;
				m_tGlowSciript.glowTint = cColor;
			}

			// The distance from the rest height shrinks by m_fShakeDecrease × deltaTime, and its
			// sign flips whenever the camera is above the rest height, so the camera bounces
			// around it. For example, from a 0.2 lift with a decay of 2.5 and a frame time of
			// 0.02, it moves to -0.15, then 0.10, then -0.05, then 0.
			float fMove = Mathf.Abs(m_vOffSetBase.y - this.transform.localPosition.y);
			fMove -= Time.deltaTime * m_fShakeDecrease;
			if (0.0f > fMove)
			{
				fMove = 0.0f;
			}
			if (m_vOffSetBase.y < this.transform.localPosition.y)
			{
				fMove *= -1.0f;
			}
			Vector3 vPos = m_vOffSetBase;
			vPos.y += fMove;
			this.transform.localPosition = vPos;

			// When the duration runs out, the camera snaps back to its rest position. The glow is
			// turned off only if bullet time is not using it.
			if (m_fShakeTime < m_fBombTime)
			{
				this.transform.localPosition = m_vOffSetBase;
				m_bShake = false;
				if (!m_bBlitTime)
				{
					m_tGlowSciript.enabled = false;
				}
				m_bShakeColor = false;
			}
		}
	}

	private void EmptyReload()
	{
		m_objReload.animation.Play();
		audio.clip = sndReload;
		audio.Play();
	}

	/// <summary>
	/// Refused while time is scaled below 1, such as during a pause. The caller must make sure a
	/// charge is left and bullet time is not already active, as PressBlitTime does.
	/// </summary>
	public void BlitTime()
	{
		if (1.0f > Time.timeScale)
		{
			return;
		}
		audio.clip = sndBlitTime;
		audio.Play();

		m_tGlowSciript.glowIntensity = BlitTimeIntensity;
		m_tGlowSciript.blurIterations = BlitTimeIterations;
		m_tGlowSciript.blurSpread = BlitTimeSpread;
		m_tGlowSciript.glowTint = BLIT_COLOR;
		m_tGlowSciript.enabled = true;
		m_bBlitTime = true;
		GameManager.instance.SetBlitTime(true);
		m_fBulletTime = 0.0f;
		m_iBlitTime--;
		SetBlitTime(m_iBlitTime);

		m_sZombieManager.SetBlitItem(true);
	}

	public void BossUltraBigShake(int iShake = 0)
	{
		m_bShake = true;
		m_fShakeTime = 0.5f;
		Vector3 v = m_vOffSetBase;
		// Both branches lift the camera by the same amount. A non-zero iShake uses an almost-zero
		// decay, so the bounce keeps nearly its full height for the whole 0.5 s.
		if (iShake == 0)
		{
			v.y += BOSSSHAKE_MOVE;
			m_fShakeDecrease = BOMB_MOVE_DECREASE;
		}
		else
		{
			v.y += BOSSSHAKE_MOVE;
			m_fShakeDecrease = 0.0001f;
		}
		this.transform.localPosition = v;
		m_fBombTime = 0.0f;
	}

	public void QuakeShake()
	{
		m_bShake = true;
		// A 0.05 lift decaying at 0.07 per second would last about 0.71 s, but the 1 s duration
		// ends the shake first only if the bounce is still going.
		m_fShakeTime = 1.0f;
		Vector3 v = m_vOffSetBase;
		v.y += 0.05f;
		m_fShakeDecrease = 0.07f;
		this.transform.localPosition = v;
		m_fBombTime = 0.0f;
	}

	private void ZombieBombShake()
	{
		m_bShake = true;
		// Captures whatever tint is current without enabling the glow.
		m_cShakeColor = m_tGlowSciript.glowTint;
		Vector3 v = m_vOffSetBase;
		v.y += BOMB_MOVE;
		this.transform.localPosition = v;
		m_fShakeTime = BOMB_TIME;
		m_fShakeDecrease = BOMB_MOVE_DECREASE;
		m_fBombTime = 0.0f;
	}

	public void BombShake()
	{
		m_bShake = true;
		// During bullet time, the bullet-time glow is left in place and its tint becomes the color
		// that fades.
		if (!m_bBlitTime)
		{
			m_tGlowSciript.enabled = true;
			m_tGlowSciript.glowIntensity = 7.0f;
			m_tGlowSciript.blurIterations = 1;
			m_tGlowSciript.blurSpread = 4.0f;
			m_tGlowSciript.glowTint = BOMB_COLOR;
		}
		m_cShakeColor = m_tGlowSciript.glowTint;
		Vector3 v = m_vOffSetBase;
		v.y += BOMB_MOVE;
		this.transform.localPosition = v;
		m_fShakeTime = BOMB_TIME;
		m_fShakeDecrease = BOMB_MOVE_DECREASE;
		m_fBombTime = 0.0f;
	}

	public void Bomb()
	{
		// Does not check the count. PressBomb only calls this when grenades remain.
		m_iBomb--;
		SetBomb(m_iBomb);
		m_sZombieManager.Bomb();
		if (m_bVibration)
		{
			iPhoneUtils.Vibrate();
		}
		BombShake();
		SoundBomb();
	}

	public void SoundBomb()
	{
		audio.clip = m_sndBomb;
		audio.Play();
	}

	private void KeyMove(float fTime)
	{
		bool bKey = false;
		Vector3 vSensitivity = Vector3.zero;
		// W/S set the pitch and A/D set the yaw. If both keys of a pair are held, the later check
		// wins (S over W, D over A).
		float fSensitivity = sensitivity * 2.0f;
		if (Input.GetKey(KeyCode.W))
		{
			vSensitivity.x = -fSensitivity;
			bKey = true;
		}
		if (Input.GetKey(KeyCode.S))
		{
			vSensitivity.x = fSensitivity;
			bKey = true;
		}
		if (Input.GetKey(KeyCode.A))
		{
			vSensitivity.y = -fSensitivity;
			bKey = true;
		}
		if (Input.GetKey(KeyCode.D))
		{
			vSensitivity.y = fSensitivity;
			bKey = true;
		}
		Vector3 vRot = this.transform.localEulerAngles;
		Vector3 vTemp = this.transform.localEulerAngles + vSensitivity;
		vRot = Vector3.Lerp(this.transform.localEulerAngles, vTemp, fTime);

		// The limits are tested on the angles from before this frame. Angles under 180 count as
		// down or right and those over 180 as up or left, so the result is pinned to the limit
		// once the camera is already past it.
		if (bKey)
		{
			if (180.0f > this.transform.localEulerAngles.x)
			{
				if (FpsManagerScript.DownRotateX < this.transform.localEulerAngles.x)
				{
					vRot.x = FpsManagerScript.DownRotateX;
				}
			}
			if (180.0f < this.transform.localEulerAngles.x)
			{
				if (FpsManagerScript.UpRotateX > this.transform.localEulerAngles.x)
				{
					vRot.x = FpsManagerScript.UpRotateX;
				}
			}
			if (180.0f > this.transform.localEulerAngles.y)
			{
				if (FpsManagerScript.RightRotateY < this.transform.localEulerAngles.y)
				{
					vRot.y = FpsManagerScript.RightRotateY;
				}
			}
			if (180.0f < this.transform.localEulerAngles.y)
			{
				if (FpsManagerScript.LeftRotateY > this.transform.localEulerAngles.y)
				{
					vRot.y = FpsManagerScript.LeftRotateY;
				}
			}
		}
		this.transform.localEulerAngles = vRot;
		if (!bKey)
		{
			// The camera returns toward 0 or 360, whichever is nearer, so from 355° it lerps up to
			// 360 instead of sweeping back through 180.
			Vector3 vZero = Vector3.zero;
			if (180.0f < this.transform.localEulerAngles.y)
			{
				vZero.y = 360.0f;
			}
			if (180.0f < this.transform.localEulerAngles.x)
			{
				vZero.x = 360.0f;
			}
			
			this.transform.localEulerAngles = Vector3.Lerp(this.transform.localEulerAngles, vZero, SpeedReturn * fTime);
		}
	}

	#region SETPOPUP
	private void SetPopUp()
	{
		Play();
	}
	#endregion

	/// <summary>
	/// Freezes the game and saves the counts so the store popup sees them. The popup is given the
	/// UI camera and this object to talk back to.
	/// </summary>
	private void BuyItem(ITEM eITEM)
	{
		SetScript(false);
		InGamePause();
		Time.timeScale = 0.0f;
		m_bPause = true;

		GameManager.instance.Grenade = m_iBomb;
		GameManager.instance.BlitTime = m_iBlitTime;

		string strRes = (ITEM.ITEM_BULLETTIME == eITEM) ? @"Common/Popup/StorePopup_BulletTime" : @"Common/Popup/StorePopup_Grenade";
		GameObject objBlitTImePop = Instantiate(Resources.Load(strRes)) as GameObject;
		objBlitTImePop.transform.parent = UiCamera.transform;
		objBlitTImePop.transform.localPosition = new Vector3(0.0f, 0.0f, 20.0f);
		objBlitTImePop.SendMessage("SetCamera", UiCamera);
		objBlitTImePop.SendMessage("SetControl", this.gameObject);
	}

	#region INPUT
	private void PressBomb()
	{
		if (0 < m_iBomb)
		{
			Bomb();
		}
		else
		{
			BuyItem(ITEM.ITEM_GRENADE);
		}
		
	}
	private void PressBlitTime()
	{
		// Pressing again while bullet time is running does nothing.
		if(m_bBlitTime)
		{
			return;
		}

		if (0 < m_iBlitTime)
		{
			BlitTime();
		}
		else
		{
			BuyItem(ITEM.ITEM_BULLETTIME);
		}
	
	}

	private void Quit()
	{
		audio.clip = sndButton_Ok;
		audio.Play();

		Pause();
		m_sGunScript.EndFire();
	}

	private void UpdateIphone()
	{
		// Escape, such as a hardware back button, opens the pause menu the same way the pause
		// button does.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}

		float fTime = GameManager.instance.GetInputTime();
		
		bool bMoveOn = false;
		if (0 < Input.touchCount)
		{
			for (int i = 0; i < Input.touchCount; ++i)
			{
				Touch cTouch = Input.GetTouch(i);

				#region BEGAN
				if (TouchPhase.Began == cTouch.phase)
				{
					RaycastHit hit;
					Vector3 vTouch = (Vector3)cTouch.position;
					Ray ray = UiCamera.ScreenPointToRay(vTouch);
					// A touch that hits a named UI collider acts as a button. Pause and reload
					// return at once, so any other touches in the same frame are not processed.
					if (Physics.Raycast(ray, out hit))
					{
						if ("pause" == hit.collider.gameObject.name)
						{
							Quit();
							return;
						}
						else if ("reload" == hit.collider.gameObject.name)
						{
							m_sGunScript.Reload();
							return;
						}
						else if ("BlitTime" == hit.collider.gameObject.name)
						{
							PressBlitTime();
						}
						else if ("Bomb" == hit.collider.gameObject.name)
						{
							PressBomb();
						}
					}
					else
					{
						// Left
						if (m_bLeftHandler)
						{
							// With no UI hit, a right-handed layout fires on the right half of the
							// screen and looks on the left half; left-handed swaps them. A touch
							// exactly on the centre line does neither.
							if (Screen.width / 2 > cTouch.position.x)
							{
								m_sGunScript.StartFire(FireRateMode.AUTO_SHOT);
								m_iTouchId_FIre = cTouch.fingerId;
							}
							else if (Screen.width / 2 < cTouch.position.x)
							{
								m_iTouchId_Move = cTouch.fingerId;
							}
						}
						else
						{
							if (Screen.width / 2 < cTouch.position.x)
							{
								m_sGunScript.StartFire(FireRateMode.AUTO_SHOT);
								m_iTouchId_FIre = cTouch.fingerId;
							}
							else if (Screen.width / 2 > cTouch.position.x)
							{
								m_iTouchId_Move = cTouch.fingerId;
							}
						}	
					}
					
				}
				#endregion
				#region ENDED
				else if (TouchPhase.Ended == cTouch.phase)
				{
					if (m_iTouchId_FIre == cTouch.fingerId)
					{
						m_sGunScript.EndFire();
					}
					if (m_iTouchId_Move == cTouch.fingerId)
					{
						m_iTouchId_Move = -1;
					}
				}
				#endregion
				#region MOVE

				if (TouchPhase.Moved == cTouch.phase ||
					TouchPhase.Stationary == cTouch.phase)
				{
					if (m_iTouchId_Move == cTouch.fingerId)
					{
						bMoveOn = true;
						Vector2 tPos = cTouch.deltaPosition;
						// Both deltas are scaled and negated, so the new Vector3(fY, -fX) applies
						// -dy to pitch and +dx to yaw. Dragging up tilts the view up and dragging
						// right turns it right.
						float fX = tPos.x * sensitivity;
						fX *= -1.0f;
						float fY = tPos.y * sensitivity;
						fY *= -1.0f;

						Vector3 vRot = this.transform.localEulerAngles + new Vector3(fY, -fX);
						this.transform.localEulerAngles = Vector3.Lerp(this.transform.localEulerAngles, vRot, fTime);
						
						Vector3 vTemp = this.transform.localEulerAngles;

						// Here, unlike in KeyMove, the limits are checked on the angles after the
						// lerp.
						if (180.0f > this.transform.localEulerAngles.x)
						{
							if (FpsManagerScript.DownRotateX < this.transform.localEulerAngles.x)
							{
								vTemp.x = FpsManagerScript.DownRotateX;
							}
						}
						if (180.0f < this.transform.localEulerAngles.x)
						{
							if (FpsManagerScript.UpRotateX > this.transform.localEulerAngles.x)
							{
								vTemp.x = FpsManagerScript.UpRotateX;
							}
						}
						if (180.0f > this.transform.localEulerAngles.y)
						{
							if (FpsManagerScript.RightRotateY < this.transform.localEulerAngles.y)
							{
								vTemp.y = FpsManagerScript.RightRotateY;
							}
						}
						if (180.0f < this.transform.localEulerAngles.y)
						{
							if (FpsManagerScript.LeftRotateY > this.transform.localEulerAngles.y)
							{
								vTemp.y = FpsManagerScript.LeftRotateY;
							}
						}
						this.transform.localEulerAngles = vTemp;
					}
				}
				#endregion
			}
		}

		// With no look finger held down, the camera returns to centre the same way KeyMove does.
		if(!bMoveOn)
		{
			Vector3 vZero = Vector3.zero;
			if (180.0f < this.transform.localEulerAngles.y)
			{
				vZero.y = 360.0f;
			}
			if (180.0f < this.transform.localEulerAngles.x)
			{
				vZero.x = 360.0f;
			}
			this.transform.localEulerAngles = Vector3.Lerp(this.transform.localEulerAngles, vZero, SpeedReturn * fTime);
		}
	}

	private void UpdateKeyBoard()
	{
		float fTime = GameManager.instance.GetInputTime();

		if (Input.GetKeyDown(KeyCode.K))
		{
			myGun.SendMessage("StartFire", FireRateMode.AUTO_SHOT);
		}
		else if (Input.GetKeyUp(KeyCode.K))
		{
			myGun.SendMessage("EndFire");
		}

		if (Input.GetKeyDown(KeyCode.P))
		{
			Pause();
			m_sGunScript.EndFire();
		}
		if (Input.GetKeyDown(KeyCode.R))
		{
			myGun.SendMessage("Reload");
		}
		if (Input.GetKeyDown(KeyCode.I))
		{
			myGun.SendMessage("UpHp");
		}
		if (Input.GetKeyDown(KeyCode.V))
		{
			PressBlitTime();
		}
		if (Input.GetKeyDown(KeyCode.B))
		{
			PressBomb();
		}

		KeyMove(fTime);
	}
	#endregion

	#region APPLICATION_PAUSE
	void OnApplicationPause(bool pause)
	{
		if (ZombieManagerScript.STAGE_TUTORIAL)
		{
			return;
		}
		if (ZombieManagerScript.STAGE_OPTION_NOTI)
		{
			return;
		}

		// A pause already opened from the menu is left alone, and the pending resume flag is
		// cleared.
		if (m_bPause)
		{
			m_bOnApplicationPause = false;
			return;
		}

		if (pause)
		{
			m_bOnApplicationPause = true;
		}
		else if (m_bOnApplicationPause)
		{
			// Pause calls InGamePause, which overwrites m_fPreTime with the current scale.
			// Restoring the saved value keeps the time scale from before the app was suspended.
			float fPreTime = m_fPreTime;
			Pause();
			m_bOnApplicationPause = false;
			m_fPreTime = fPreTime;
		}
	}
	#endregion
}
