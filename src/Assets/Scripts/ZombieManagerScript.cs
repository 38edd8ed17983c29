/*
 * Runs the zombie waves of one game scene, from loading spawn scripts to reporting the results.
 * Awake reads the player's gun data from GameManager and picks a mode: hell mode when Stage is
 * above 30, tutorial when it is 0, and a normal stage otherwise. It then parses the stage's XML
 * into m_arrZombieList, a list of organizations, each a list of ZombieData. CreateZombie freezes
 * time, builds every zombie hidden, and groups the instances in m_arrZombieUpdate. After the
 * mission banner fades, ViewOrganic reveals the front organization. ZombieDead, which the zombies
 * call, advances to the next organization, then the next hell wave or EndGame, and OnDisable
 * writes the counters back to GameManager.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ZombieManagerScript : MonoBehaviour {
	/// <summary>
	/// Number of empty organization slots created before the XML is read; an organ value (plus any
	/// offset) must index one of these slots.
	/// </summary>
	public const int MAX_ORGANIZATION = 10;
	public const float ZOMBIE_BOMB_DISTANCE = 8.0f;
	/// <summary>
	/// Damage that Bomb passes to HeadShot on every visible child zombie.
	/// </summary>
	const float ZOMBIE_BOMB_DAMAGE = 500.0f;
	/// <summary>
	/// Half-width of the spawn row: CreateZombie sets x to m_fSide times a random value in [-1, 1],
	/// so 0.75 gives x in [-0.75, 0.75].
	/// </summary>
	public const float MAX_SIDE = 0.75f;
	/// <summary>
	/// Row count of the LoadHellScript table; later waves wrap, e.g. wave 23 gives index 22 % 20 =
	/// 2, row {1,25,26}.
	/// </summary>
	const int MAX_HELL_COUNT = 20;

	public const float ZOMBIEBOSS_DAMAGE_RATE = 0.01f;

	/// <summary>
	/// Highest row of HELL_LEVEL_VALENCE; from the third hell wave on, every wave uses that row.
	/// </summary>
	const int MAX_HELL_LEVEL_VALENCESTAGE = 2;
	/// <summary>
	/// Rows by hell wave (clamped to row 2); column 0 multiplies spawn Time and column 1 multiplies
	/// Speed, e.g. wave 1 gives Time × 0.5 and Speed × 0.3.
	/// </summary>
	public float[,] HELL_LEVEL_VALENCE = 
	{
		{0.5f, 0.3f}, 
		{0.5f, 0.3f}, 
		{0.4f, 0.2f}, 
	};

	public const float HP_UP = 0.5f;
	/// <summary>
	/// Row is Set - 1 and column is Stage / 10; a non-boss stage multiplies Time and Speed by (1 -
	/// value), e.g. Set 2 Stage 15 reads 0.25 and scales by 0.75.
	/// </summary>
	public float[,] LEVEL_VALENCE = 
	{
		{0.1f, 0.15f, 0.25f},
		{0.15f, 0.25f, 0.35f},
		{0.25f, 0.35f, 0.4f},
		{0.35f, 0.5f, 0.55f},
		{0.4f, 0.54f, 0.76f},
	};

	/// <summary>
	/// Row is Set - 1 and column is the gun difficulty; a further (1 - value) factor, e.g.
	/// difficulty 2 scales Time and Speed by 0.6.
	/// </summary>
	float[,] MISSION_DIFFICULTY = 
	{
		{0.0f, 0.1f, 0.4f, 0.6f},
		{0.0f, 0.1f, 0.4f, 0.6f},
		{0.0f, 0.1f, 0.4f, 0.6f},
		{0.0f, 0.1f, 0.4f, 0.6f},
		{0.0f, 0.1f, 0.4f, 0.6f},
	};

	/// <summary>
	/// Indexed by gun difficulty through DifficultyEnergy, so the difficulty must be 0 to 3.
	/// </summary>
	float[] MISSION_DIFFICULTY_HP = 
	{
		0.0f,
		0.2f,
		0.3f,
		0.5f,
	};

	/// <summary>
	/// Stages divisible by this count as boss stages, which get a boss banner, no Time/Speed
	/// scaling and the boss clear sound.
	/// </summary>
	const int BOSS_STAGE = 10;

	/// <summary>
	/// Hell mode instantiates entries 0 and 1 when the banner ends, so at least two are needed.
	/// </summary>
	public GameObject[] arrRefItem;
	

	string text;
	/// <summary>
	/// One spawn entry parsed from a Zombie element; iOrgan picks its organization slot, iGroup and
	/// iId form the prefab key, and the remaining fields are sent to the instance.
	/// </summary>
	struct ZombieData
	{
		public int iOrgan;
		public int iGroup;
		public int iId;
		public float fTime;
		public float fPosX;
		public float fSpeed;
		public ZOMBIE_MOVE zMove;
		public float fPosZ;
		public float fAttackTime;
		public float fFlyHeight;
	};

	struct ItemData
	{
		public int iId;
		public float fTime;
		public float fPosX;
		public float fPosZ;
	};
	/// <summary>
	/// Prefab cache keyed "g&lt;group&gt;i&lt;id&gt;", filled by ReadXml from Resources and read by
	/// CreateZombie.
	/// </summary>
	public Dictionary<string, GameObject> m_arrRefZombie = new Dictionary<string, GameObject>();
	/// <summary>
	/// First renderer material seen for each key; later instances with that key get it as
	/// sharedMaterial, so they all draw with one material.
	/// </summary>
	public Dictionary<string, Material> m_arrRefMaterial = new Dictionary<string, Material>();
	
	/// <summary>
	/// Organizations of ZombieData in spawn order; slots left empty after loading are removed.
	/// </summary>
	ArrayList m_arrZombieList = new ArrayList();
	/// <summary>
	/// Built zombie GameObjects grouped like m_arrZombieList; the front group is the next one to
	/// reveal and ChangeOrganic removes it after its reveal.
	/// </summary>
	ArrayList m_arrZombieUpdate = new ArrayList();
	public GameObject m_objGameManager; 
	/// <summary>
	/// Scene clock advanced in Update and reset at each reveal; it drives the banner fade, the
	/// headshot text and the alert timing.
	/// </summary>
	float m_fZombieTime;
	public float m_fTimeMissionView = 3.0f;
	public float m_fTimeHeadShotView = 0.5f;
	public float m_fTimeNewScoreView = 1.0f;
	public float m_fTimeAlertView = 3.0f;

	/// <summary>
	/// Zombies left in the loaded script: each Zombie element adds one and each death takes one;
	/// reaching zero ends the stage or the hell wave.
	/// </summary>
	int m_iZombieCount;
	/// <summary>
	/// Zombies left in the organization now on screen; ViewOrganic sets it to the size of the front
	/// group.
	/// </summary>
	int m_iOraganicZombieCount;
	int m_iCountZombie;
	int m_iKillHeadShotCount;
	/// <summary>
	/// Kills in this scene; in hell mode it resumes from the gun's saved HellWaveKill.
	/// </summary>
	int m_iKillZombieCount;
	/// <summary>
	/// Hell kill count at scene start, subtracted in OnDisable to get this session's hell kills.
	/// </summary>
	int m_iFirstHellKillZombieCount;

	/// <summary>
	/// Kills made while SetBlitItem(true) is active; kind-0 objectives with iValue2 of 0 count
	/// these.
	/// </summary>
	int m_iCountBlitDeadZombie;
	/// <summary>
	/// Organization index sent with every ViewOrganic message: 0 for the reveal after the banner,
	/// then raised by ZombieList before each later reveal.
	/// </summary>
	int m_iCountOrganic;

	/// <summary>
	/// The m_bTest and m_iTest* fields override the stage, set, gun, wave and gun level in
	/// TestStage, but only when GameManager.Test() also holds.
	/// </summary>
	public bool m_bTest;
	public string m_strGun;
	public int m_iTestSet;
	public int m_iTestStage;
	public int m_iTestHellWave;
	public int m_iTestGunLevel;

	float m_fSide;
	bool m_bOrganicChange;
	GameObject m_objBackGroud;
	public UiObjectiveScript m_objObjective;
	GameObject m_objTxtHeadShot;
	GameObject m_objTxtAlert;

	Animation m_aniTotalKill;
	TextMesh m_txtTotalKill;
	TextMesh m_txtCurrentKill;
	ExText		m_txtHeadShot;
	GameObject m_objTxtMission;
	GameObject m_objTxtMissionReady;
	public AudioClip m_sndHeadShot;
	public AudioClip m_sndAlert;
	public AudioClip m_sndClear;
	public AudioClip m_sndBossClear;
	/// <summary>
	/// m_fZombieTime at the last headshot; the headshot text hides m_fTimeHeadShotView after it.
	/// </summary>
	float m_fTimeHeadShot;
	float m_fTimeObjective;
	bool m_bHeadShot;
	bool m_bAlert;
	/// <summary>
	/// Consecutive headshot kills, reset by any other kill; normal stages carry it in from
	/// GameManager.m_iContinueHeadShotCombo.
	/// </summary>
	int m_iHeadShotCombo;
	int m_iMaxHeadShotCombo;
	bool m_bNewScore;
	/// <summary>
	/// One-based hell wave number, taken from the gun and raised as each wave is cleared.
	/// </summary>
	int m_iCntHellWave;
	/// <summary>
	/// Lifetime kill total, copied from GameManager in Awake and written back in SaveHellWave and
	/// OnDisable.
	/// </summary>
	int m_iTotalKill;
	int m_iTotalHeadShot;
	/// <summary>
	/// Best hell-mode kill record; it rises whenever m_iKillZombieCount passes it.
	/// </summary>
	int m_iCurrentHellWaveKill;

	bool m_bObjective;
	bool m_bStage;
	/// <summary>
	/// Set by the MissionFailed message; after that, ZombieDead and EndGame return at once.
	/// </summary>
	bool m_bMissionFail;

	/// <summary>
	/// Gun difficulty, the column index into MISSION_DIFFICULTY and the index into
	/// MISSION_DIFFICULTY_HP.
	/// </summary>
	int m_iMissionDifficulty;

	public GameObject m_objUiBackGround;

	private ArrayList m_arrObjective;

	/// <summary>
	/// True when Stage is above 30.
	/// </summary>
	bool STAGE_HELLMODE;
	public static bool STAGE_TUTORIAL;
	public static bool STAGE_OPTION_NOTI;
	bool m_bBlitTime;
	/// <summary>
	/// While true, OnDisable saves nothing and CreateZombie leaves Time.timeScale at 0.
	/// </summary>
	private bool m_bPause;

	/// <summary>
	/// Stage tint from StageInfo r, g, b divided by 255; each zombie receives it scaled by
	/// m_fChangeZombieColor.
	/// </summary>
	private Color m_cChangeColor;
	private float m_fChangeZombieColor;
	private GunData m_gGun;



	public TutorialScript m_sTutorial;
	public GameObject m_objEffBomb;

	/// <summary>
	/// Each hell wave after the first multiplies spawn Time by 0.97 and Speed by 0.99 on top of the
	/// HELL_LEVEL_VALENCE factor.
	/// </summary>
	public static float HELLWAVE_TIME_DOWNPERCENT = 0.03f;
	public static float HELLWAVE_SPEED_DOWNPERCENT = 0.01f;
	public static float HELL_ENERGY = 2f;


	private int m_iHellWaveSet;
	public int HellWaveSet
	{
		get {return m_iHellWaveSet;}
	}
	public int HellWaveKill
	{
		get {return m_iKillZombieCount;}
	}
	/// <summary>
	/// Runs in Awake after the gun's wave is read, so the test wave and stage decide the mode
	/// chosen next.
	/// </summary>
	void TestStage()
	{
		if(GameManager.instance.Test() && m_bTest)
		{
			GameManager.instance.Stage = m_iTestStage;
			GameManager.instance.Set = m_iTestSet;
			GameManager.instance.strGun = m_strGun;
			m_iCntHellWave = m_iTestHellWave;
			GunData gunData = GameManager.instance.GetGunData(string.Empty);
			gunData.TotalKill = m_iTestGunLevel;
			gunData.SaveTotalKill();
		}
	}
	/// <summary>
	/// Order matters here: the gun data and TestStage must come before the mode test on Stage, the
	/// text objects must be found before StageView, and the mode flags must be set before any
	/// script is loaded.
	/// </summary>
	void Awake()
	{
		InitData();
		m_iZombieCount = 0;
		m_iKillHeadShotCount = 0;
		m_iKillZombieCount = 0;
		m_iCountBlitDeadZombie = 0;
		m_iMaxHeadShotCombo = 0;
		m_iCntHellWave = 1;
		m_fSide = ZombieManagerScript.MAX_SIDE;
		m_bOrganicChange = false;
		m_bHeadShot = false;
		m_bNewScore = false;
		m_bAlert = false;
		m_bBlitTime = false;
		m_bPause = false;

		m_bOrganicChange = false;

		ZombieManagerScript.STAGE_TUTORIAL = false;
		STAGE_HELLMODE = false;
		ZombieManagerScript.STAGE_OPTION_NOTI = false;

		// The wave value of 1 set above is replaced by the gun's saved wave.
		m_gGun = GameManager.instance.GetGunData(GameManager.instance.strGun);
		m_iMissionDifficulty = m_gGun.iDifficulty;


		m_iCntHellWave = m_gGun.HellWave;

		GameSetting.instance.OBJECTIVE_CLEAR = false;

		TestStage();

		m_txtTotalKill = GameObject.Find("txtNumTotalKill").GetComponent<TextMesh>();
		m_txtCurrentKill = GameObject.Find("txtNumCurrentKill").GetComponent<TextMesh>();

		// Hell stages resume the kill count from the gun; the total-kill text is moved 7 units
		// right.
		if(30 < GameManager.instance.Stage)
		{
			STAGE_HELLMODE = true;
			m_iKillZombieCount = m_gGun.HellWaveKill;
			m_iFirstHellKillZombieCount = m_iKillZombieCount;
			GameObject.Find("txtNumTotalKill").transform.localPosition += new Vector3(7.0f, 0);
		}
		else if(0 == GameManager.instance.Stage)
		{
			ZombieManagerScript.STAGE_TUTORIAL = true;
		}
		else if(1 == GameManager.instance.Stage && 1 == GameManager.instance.Set)
		{
			ZombieManagerScript.STAGE_OPTION_NOTI = true;
		}

		m_bObjective = false;

		m_objTxtHeadShot = GameObject.Find("txtHeadShot").gameObject;
		m_objTxtHeadShot.renderer.enabled = false;
		m_txtHeadShot = GameObject.Find("txtHeadShot").GetComponent<ExText>();

		m_objTxtAlert = GameObject.Find("txtFinal").gameObject;
		m_objTxtAlert.renderer.enabled = false;

		m_objTxtMission = GameObject.Find("txtMission").gameObject;
		m_objTxtMissionReady = GameObject.Find("txtMissionReady").gameObject;
		StageView();

		// Hell mode starts the combo at zero; normal stages continue the previous stage's combo.
		// LoadHellScript calls SetStage itself.
		if(STAGE_HELLMODE)
		{
			LoadHellScript();
			m_iHeadShotCombo = 0;
		}
		else
		{
			SetStage();
			LoadScript();
			m_iHeadShotCombo = GameManager.instance.m_iContinueHeadShotCombo;
		}

		GameManager.instance.m_bHellMode = STAGE_HELLMODE;
		
		
		m_objUiBackGround.transform.localPosition = new Vector3(-20.0f, -12.0f, 90.0f);

		m_iTotalKill = GameManager.instance.TotalKill;
		m_iTotalHeadShot = GameManager.instance.TotalHeadShot;
		// In hell mode the total-kill text shows this best hell record instead of the lifetime
		// total.
		m_iCurrentHellWaveKill = GameManager.instance.HellWaveMaxKill;

		GameManager.instance.m_DataAchievement.SetCurrentHellWaveKill();
		GameManager.instance.m_DataAchievement.SetCurrentGunMaster();

		ChangeTotalKill();

		SetObjective();
	}

	void SetScript(bool bOn)
	{
		
		ZombieManagerScript script = GetComponent("ZombieManagerScript") as ZombieManagerScript;
		script.enabled = bOn;
	}
	/// <summary>
	/// Health factor for the gun difficulty, e.g. difficulty 3 returns 0.5.
	/// </summary>
	public float DifficultyEnergy()
	{
		return MISSION_DIFFICULTY_HP[m_iMissionDifficulty];
	}

	/// <summary>
	/// Finds the StageInfo entry whose id equals Stage + (Set - 1) × 30, e.g. Set 2 Stage 5 gives
	/// id 35, then replaces the background and stores its tint and zombie color rate. Hell mode
	/// passes its own set and stage.
	/// </summary>
	void SetStage(int iHellSet=0, int iHellStage=0)
	{
		TextAsset textAsset = (TextAsset)Resources.Load("Scripts/StageInfo");
		string text = textAsset.text;
		TinyXmlReader XmlR = new TinyXmlReader(text);

		int iSet = GameManager.instance.Set;
		int iStage = GameManager.instance.Stage;

		if(ZombieManagerScript.STAGE_TUTORIAL)
		{
			iStage = 1;
		}

		if(STAGE_HELLMODE)
		{
			iSet = iHellSet;
			iStage = iHellStage;
		}

		iStage += (iSet - 1) * 30;

		// Defaults used when no entry matches: texture 1, no tint, rate 1.
		int iTextureIndex = 1;
		// Cleared at each StageInfo element; once the matching id is read, only the tags that
		// follow it inside that element are taken.
		bool bStage = false;
		int r = 0;
		int g = 0;
		int b = 0;
		float fZombieRate = 1f;

		while (XmlR.Read())
		{
			if (XmlR.tagName == "StageInfo" && XmlR.isOpeningTag)
			{
				bStage = false;
				while (XmlR.Read("StageInfo"))
				{
					if (XmlR.tagName == "id" && XmlR.isOpeningTag)
					{
						int iId = System.Convert.ToInt32(XmlR.content);

						if (iStage == iId)
							bStage = true;
					}
						
					if(bStage)
					{
						if(XmlR.tagName == "Texture" && XmlR.isOpeningTag)
						{
							iTextureIndex = System.Convert.ToInt32(XmlR.content);
						}	
						if(XmlR.tagName == "r" && XmlR.isOpeningTag)
						{
							r = System.Convert.ToInt32(XmlR.content);
						}
						if(XmlR.tagName == "g" && XmlR.isOpeningTag)
						{
							g = System.Convert.ToInt32(XmlR.content);
						}
						if(XmlR.tagName == "b" && XmlR.isOpeningTag)
						{
							b = System.Convert.ToInt32(XmlR.content);
						}
						if(XmlR.tagName == "ZombieRate" && XmlR.isOpeningTag)
						{
							fZombieRate = (float)Convert.ToDouble(XmlR.content, System.Globalization.CultureInfo.InvariantCulture);
						}
					}
				}
			}
		}
		
		// Destroys the previous background so successive hell waves do not stack.
		if (m_objBackGroud)
			Destroy(m_objBackGroud);

		string strTexture = "Game/BackGround/BackGround" + iTextureIndex.ToString();
		m_objBackGroud = (GameObject)Instantiate(Resources.Load(strTexture));

		// The tint is added to half white, e.g. r = 51 gives 0.5 + 0.2 = 0.7 red; alpha stays at
		// 0.5.
		m_cChangeColor = new Color((float)r/255, (float)g/255, (float)b/255);
		Color color = Color.white /2;
		color.r += (float)r/255;
		color.g += (float)g/255;
		color.b += (float)b/255;

		Renderer[] arr = m_objBackGroud.GetComponentsInChildren<Renderer>();
		foreach(Renderer obj in arr)
		{
			// Reading material gives each renderer its own copy, so the shared background asset
			// keeps its color.
			obj.material.SetColor("_TintColor",color);
		}

		m_fChangeZombieColor = fZombieRate;
	}


	// Use this for initialization
	void Start () {

		// Medals and objectives are loaded before the spawn coroutine, which freezes time while it
		// builds zombies.
		GameManager.instance.InitMedal();
		GameManager.instance.LoadObjectiveData();
		StartCoroutine(CreateZombie());
	}

	/// <summary>
	/// Sends View with the flag to every Enemy-tagged object; a true flag hides the background
	/// sprites and Weapon renderers, and a false one shows them again.
	/// </summary>
	public void ZombieView(bool bView)
	{
		GameObject[] arrObj = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject obj in arrObj)
		{
			obj.SendMessage("View", bView);
		}

		Sprite[] r = m_objBackGroud.GetComponentsInChildren<Sprite>();
		foreach(Sprite renderer in r)
		{
			renderer.Hide(bView);
			renderer.enabled = !bView;
		}

		GameObject[] arrObjWeapon = GameObject.FindGameObjectsWithTag("Weapon");
		foreach(GameObject obj in arrObjWeapon)
		{
			obj.renderer.enabled = !bView;
		}

	}

	/// <summary>
	/// Also stores the current wave in GameManager, since OnDisable saves nothing while paused.
	/// </summary>
	public void SetPause(bool bPause)
	{
		m_bPause = bPause;
		GameManager.instance.CurrentHellWave = m_iCntHellWave;
	}
	/// <summary>
	/// Writes the scene's counters back to GameManager, except while paused or in the tutorial.
	/// </summary>
	void OnDisable()
	{
		if(m_bPause)
		{
			return;
		}

		if(ZombieManagerScript.STAGE_TUTORIAL)
			return;

		GameManager.instance.CurrentHellWave = m_iCntHellWave;

		GameManager.instance.CurrentHellWaveMaxKill = m_iKillZombieCount;
		GameManager.instance.CurrentHellKill = m_iKillZombieCount - m_iFirstHellKillZombieCount;
        GameManager.instance.HellWaveMaxKill = m_iCurrentHellWaveKill;
        // Kills since GameManager last stored the total; it must be computed before the next line
        // overwrites that total.
        int iTotalKill = m_iTotalKill - GameManager.instance.TotalKill;
        GameManager.instance.TotalKill = m_iTotalKill;
        GameManager.instance.HeadShotCombo = m_iHeadShotCombo;
		
		// Normal stages add the kills to the current set's total; hell mode adds them to the hell
		// total and reports that total.
		if(!STAGE_HELLMODE)
			GameManager.instance.SetSetTotalKill(GameManager.instance.Set, iTotalKill);
		else
		{
			GameManager.instance.HellTotalKill += iTotalKill;
			LeaderBoardManager.instance.ReportScore("YOUR_HELL_LEADERBOARD_ID", GameManager.instance.HellTotalKill);
		}

        GameManager.instance.TotalHeadShot = m_iTotalHeadShot;

		LeaderBoardManager.instance.ReportScore("1016397",GameManager.instance.TotalKill);


		GameSetting.instance.S_PRESCENE = "Game1";
	}
	void SetObjective()
	{
		m_arrObjective = GameManager.instance.GetArrayObjective(GameManager.instance.Set - 1, -1);
	}

	public void SetBlitItem(bool bOn)
	{
		m_bBlitTime = bOn;
	}

	/// <summary>
	/// Resets the alert and headshot texts, places the banner and picks its text: hell wave number,
	/// tutorial, boss title or "Set-Stage". Setting m_bStage lets ViewStage fade the banner.
	/// </summary>
	void StageView()
	{
		m_bAlert = false;
		m_objTxtAlert.renderer.enabled = false;
		m_objTxtAlert.animation.Stop();

		m_bHeadShot = false;
		m_objTxtHeadShot.renderer.enabled = false;

		m_objTxtMission.transform.localPosition = new Vector3(0.0f, 14.0f, 89.0f);
		m_objTxtMissionReady.transform.localPosition = new Vector3(0.0f, -19.0f, 89.0f);

		ExText txtMission = m_objTxtMission.GetComponent<ExText>();

		string[] strBoss = {"ingame_bossmission1","ingame_bossmission2","ingame_finalbossmission"};

		if(STAGE_HELLMODE)
		{
			txtMission.SetText(Language.Get("ingame_pausehell") + " " + m_iCntHellWave.ToString());
		}
		else if(STAGE_TUTORIAL)
		{
			txtMission.SetText(Language.Get("mission_tutorial"));
		}
		else if(0 == (GameManager.instance.Stage % BOSS_STAGE) )
		{
			// Boss stages 10, 20 and 30 give indexes 0, 1 and 2 into strBoss.
			int iLevel = GameManager.instance.Stage / BOSS_STAGE - 1;

			txtMission.SetText(Language.Get(strBoss[iLevel]));	
		}
		else
		{
			txtMission.SetText( GameManager.instance.Set.ToString() + "-" + 
			                   (GameManager.instance.Stage ).ToString());
			
		}

		m_bStage = true;
	}

	void InitData()
	{
		m_fZombieTime = 0;
		m_iCountOrganic = 0;
	}

	/// <summary>
	/// Records when the headshot text appeared, shows the combo count with the combo or plain
	/// label, then checks combo achievements and objectives.
	/// </summary>
	void IncreseHeadShot(bool bComboShot)
	{
		if(ZombieManagerScript.STAGE_TUTORIAL)
			return;

		m_bHeadShot = true;
		m_fTimeHeadShot = m_fZombieTime;

		m_iKillHeadShotCount++;
		if(bComboShot)
		{
			m_txtHeadShot.SetText(Language.Get("ingame_combo2") + m_iHeadShotCombo.ToString());
		}
		else
		{
			m_txtHeadShot.SetText(Language.Get("ingame_combo") + m_iHeadShotCombo.ToString());
		}
		
		

		AchieveMentHeadShotCombo();
		ObjectiveHeadShotCombo();
		m_objTxtHeadShot.renderer.enabled = m_bHeadShot;
	}
	/// <summary>
	/// The total field shows the hell record in hell mode and the lifetime total otherwise.
	/// </summary>
	void ChangeTotalKill()
	{
		m_txtCurrentKill.text = m_iKillZombieCount.ToString();

		if(STAGE_HELLMODE)
			m_txtTotalKill.text = m_iCurrentHellWaveKill.ToString();	
		else
			m_txtTotalKill.text = m_iTotalKill.ToString();	
	}
	/// <summary>
	/// ReportTotalKill's nonzero result is shown as the milestone reached.
	/// </summary>
	void AchieveMentTotalKill()
	{
		if(ZombieManagerScript.STAGE_TUTORIAL)
			return;

		int iTotalKill = GameManager.instance.ReportTotalKill(m_iTotalKill);
		if(0 != iTotalKill)
		{
			m_objObjective.NotificationAchievement(iTotalKill.ToString() + " Zombie Kills");
		}
	}
	void AchieveMentHeadShot()
	{
		if(ZombieManagerScript.STAGE_TUTORIAL)
			return;

		int iHeadShot = GameManager.instance.ReportTotalHeadShot(m_iTotalHeadShot);
		if(0 != iHeadShot)
		{
			m_objObjective.NotificationAchievement(iHeadShot.ToString()  + " HeadShot kills");	
		}
	}

	void AchieveMentHeadShotCombo()
	{
		if(ZombieManagerScript.STAGE_TUTORIAL)
			return;

		int iCombo = GameManager.instance.ReportTotalHeadShotCombo(m_iHeadShotCombo);
		if(0 < iCombo)
		{
			m_objObjective.NotificationAchievement(iCombo.ToString() + " HeadShot Combo");
		}

    }

    void AchieveMentHellWave()
    {
        if (ZombieManagerScript.STAGE_TUTORIAL)
            return;

        int iHellKill = GameManager.instance.ReportHellWaveKill(m_iCurrentHellWaveKill);
        if (0 < iHellKill)
        {
            m_objObjective.NotificationAchievement(iHellKill.ToString() + " kills achievement in the hell mode ");
        }
    }
	
	/// <summary>
	/// Kind-6 objectives succeed when the current combo reaches iValue1; objectives that already
	/// succeeded are skipped, so each notifies once.
	/// </summary>
	void ObjectiveHeadShotCombo()
	{
		if(ZombieManagerScript.STAGE_TUTORIAL)
			return;

		for(int i=0;i<m_arrObjective.Count;i++)
		{
			ObjectiveData objectiveData = (ObjectiveData)m_arrObjective[i];
			if(6 == objectiveData.iKind)
			{
				if(objectiveData.Success)
					continue;
				int iKillZombie = m_iHeadShotCombo;
				if(objectiveData.iValue1 <= iKillZombie)
				{
					objectiveData.Success = true;
					m_objObjective.NotificationObjective(Language.Get(objectiveData.AddressStr));
				}
			}
		}
	}

    /// <summary>
    /// Kind-1 objectives compare iValue1 against the best hell kill record.
    /// </summary>
    void ObjectiveHellWaveKill()
    {
        if (ZombieManagerScript.STAGE_TUTORIAL)
            return;

        for (int i = 0; i < m_arrObjective.Count; i++)
        {
            ObjectiveData objectiveData = (ObjectiveData)m_arrObjective[i];
            if (1 == objectiveData.iKind)
            {
                if (objectiveData.Success)
                    continue;
                int iKillZombie = m_iCurrentHellWaveKill;
                if (objectiveData.iValue1 <= iKillZombie)
                {
                    objectiveData.Success = true;
                    m_objObjective.NotificationObjective(Language.Get(objectiveData.AddressStr));
                }
            }
        }
    }
	/// <summary>
	/// Kind-0 objectives count blit-time kills when iValue2 is 0 and the lifetime total otherwise.
	/// </summary>
	void ObjectiveKill()
	{
		if(ZombieManagerScript.STAGE_TUTORIAL)
			return;

		for(int i=0;i<m_arrObjective.Count;i++)
		{
			ObjectiveData objectiveData = (ObjectiveData)m_arrObjective[i];
			if(0 == objectiveData.iKind)
			{
				if(objectiveData.Success)
					continue;

				int iKillZombie = 0;

				if(0 == objectiveData.iValue2)
				{
					iKillZombie = m_iCountBlitDeadZombie;
				}
				else
				{
					iKillZombie = m_iTotalKill;
				}

				if(objectiveData.iValue1 <= iKillZombie)
				{
					objectiveData.Success = true;

					m_objObjective.NotificationObjective(Language.Get(objectiveData.AddressStr));
				}
			}
		}
	}
	/// <summary>
	/// Raises both remaining counts, so the organization and the stage wait for the added zombies.
	/// </summary>
	void RespawnZombie(int ICount)
	{
		m_iOraganicZombieCount += ICount;
		m_iZombieCount += ICount;
	}

	/// <summary>
	/// Called per death. It updates the counters and the combo, reveals the next organization when
	/// this one is empty, updates records, achievements and objectives, and finally ends the stage
	/// or starts the next hell wave once every loaded zombie is dead.
	/// </summary>
	public void ZombieDead(bool bHeadShot, bool bComboShot = false)
	{
		if(m_bMissionFail)
			return;

		m_iZombieCount --;
		m_iKillZombieCount ++;
		m_iOraganicZombieCount --;
		if(m_bBlitTime)
			m_iCountBlitDeadZombie++;

		if(bHeadShot)
		{
			m_iHeadShotCombo++;
			if(m_iMaxHeadShotCombo < m_iHeadShotCombo)
				m_iMaxHeadShotCombo = m_iHeadShotCombo;
			
			m_iTotalHeadShot ++;

			if(!bComboShot)
			{
				audio.clip = m_sndHeadShot;
				audio.Play();
			}

			AchieveMentHeadShot();
			IncreseHeadShot(bComboShot);
		}
		else
		{
			m_iHeadShotCombo = 0;
		}

		// ZombieList does nothing once no built group is left, so the last organization's death
		// leads only to the end check below.
		if(0 >= m_iOraganicZombieCount)
		{
			ZombieList();	
		}
		m_objGameManager.SendMessage("IncreseZombieKill");

		if(STAGE_HELLMODE)
		{
            if(m_iCurrentHellWaveKill < m_iKillZombieCount)
            {
                m_iCurrentHellWaveKill = m_iKillZombieCount;
                AchieveMentHellWave();
            }
            
			ObjectiveHellWaveKill();
		}
		m_iTotalKill++;
		AchieveMentTotalKill();
		ObjectiveKill();

		

		ChangeTotalKill();


		// In hell mode the next wave loads in place, e.g. clearing wave 3 loads table row 3,
		// {1,28,29}, and restarts spawning; normal stages end.
		if(0 == m_iZombieCount)
		{

			if(STAGE_HELLMODE)
			{
				ClearHellItem();
				m_iCntHellWave++;
				SaveHellWave();
				m_objGameManager.SendMessage("HellRefresh");
				LoadHellScript();
				InitData();
				StageView();
				StartCoroutine(CreateZombie());
			}
			else
			{
				EndGame();
			}
		}
	}

	/// <summary>
	/// Saves the same totals as OnDisable, plus the wave and kill count on the gun, so a later
	/// scene resumes at this wave.
	/// </summary>
	void SaveHellWave()
	{
		GameManager.instance.HellWaveMaxKill = m_iCurrentHellWaveKill;
		int iTotalKill = m_iTotalKill - GameManager.instance.TotalKill;
		GameManager.instance.TotalKill = m_iTotalKill;
		GameManager.instance.HeadShotCombo = m_iHeadShotCombo;
		GameManager.instance.HellTotalKill += iTotalKill;
		GameManager.instance.TotalHeadShot = m_iTotalHeadShot;
		
		m_gGun.HellWave = m_iCntHellWave;
		m_gGun.HellWaveKill = m_iKillZombieCount;
	}
	/// <summary>
	/// Removes weapons and shell and HP items between hell waves; ViewStage spawns fresh items
	/// after the next banner.
	/// </summary>
	void ClearHellItem()
	{
		GameObject[] arrObjWeapon = GameObject.FindGameObjectsWithTag("Weapon");
		if(0 < arrObjWeapon.Length)
		{
			for(int i=0;i < arrObjWeapon.Length;i++)
			{
				Destroy(arrObjWeapon[i]);
			}
		}

		GameObject[] arrObjShell = GameObject.FindGameObjectsWithTag("ItemShell");
		if(0 < arrObjShell.Length)
		{
			for(int i=0;i < arrObjShell.Length;i++)
			{
				Destroy(arrObjShell[i]);
			}
		}

		GameObject[] arrObjHp = GameObject.FindGameObjectsWithTag("ItemHp");
		if(0 < arrObjHp.Length)
		{
			for(int i=0;i < arrObjHp.Length;i++)
			{
				Destroy(arrObjHp[i]);
			}
		}
	}

	


	/// <summary>
	/// Stage 30 reports the set achievement "s" + (Set - 1) at 100 percent. The stats are saved
	/// before the GameManager is told the game ended.
	/// </summary>
	void EndGame()
	{
		
		if(m_bMissionFail)
			return;

		if(30 == GameManager.instance.Stage)
		{
			GameCenterBinding.reportAchievement("s" + (GameManager.instance.Set - 1).ToString(), 100.0f);
			m_objObjective.NotificationAchievement(GameManager.instance.Set.ToString() + "Boss Clear");	
		}

		SaveGameData();
		m_objGameManager.SendMessage("EndGame",m_objGameManager);
		// The tutorial (Stage 0) also passes the % 10 test, so the tutorial check keeps it on the
		// normal clear sound.
		if(GameManager.instance.Stage % BOSS_STAGE == 0)
		{
			if(ZombieManagerScript.STAGE_TUTORIAL)
			{
				audio.clip = m_sndClear;
			}
			else
			{
				audio.clip = m_sndBossClear;
			}
		}
		else
		{
			audio.clip = m_sndClear;
		}
		audio.Play();

	}
	void SaveGameData()
	{
		GameManager.instance.m_DataGame.iCountZombieHeadShot = m_iKillHeadShotCount;
		GameManager.instance.m_DataGame.iCountZombieKill = m_iKillZombieCount;
		GameManager.instance.m_DataGame.iCountHeadShotCombo = m_iMaxHeadShotCombo;
		// The combo carries into the next normal stage through Awake.
		GameManager.instance.m_iContinueHeadShotCombo = m_iHeadShotCombo;
	}

	/// <summary>
	/// Deals 10000 headshot damage to each child zombie that is not hidden.
	/// </summary>
	void AllKill()
	{
		for(int i=0;i<transform.GetChildCount();i++)
		{
			GameObject obj = transform.GetChild(i).gameObject;
			ZombieScript zombie = obj.GetComponent("ZombieScript") as ZombieScript;
			
			
			if(!zombie.OnHide())
			{
				zombie.HeadShot(10000);
			}
		}
	}

	/// <summary>
	/// The effect lives 0.5 seconds; each visible child zombie takes ZOMBIE_BOMB_DAMAGE as a
	/// headshot, and each Weapon object gets a Destroy message.
	/// </summary>
	public void Bomb()
	{
		GameObject bom = (GameObject)Instantiate(m_objEffBomb);
		GameObject.Destroy(bom, 0.5f);
		for(int i=0;i<transform.GetChildCount();i++)
		{
			GameObject obj = transform.GetChild(i).gameObject;
			ZombieScript zombie = obj.GetComponent("ZombieScript") as ZombieScript;
			
			
			if(!zombie.OnHide())
			{
				zombie.HeadShot(ZOMBIE_BOMB_DAMAGE);
			}
		}

		GameObject[] arrObjWeapon = GameObject.FindGameObjectsWithTag("Weapon");
		if(0 < arrObjWeapon.Length)
		{
			for(int i=0;i < arrObjWeapon.Length;i++)
			{
				arrObjWeapon[i].SendMessage("Destroy");
			}
		}

	}

	/// <summary>
	/// Shakes the view and spawns a double-size effect 0.5 above vPos, then deals 50 damage to
	/// every visible child zombie, as a headshot when bHeadShot is set.
	/// </summary>
	public void ZombieBomb(Vector3 vPos, bool bHeadShot)
	{
		m_objGameManager.SendMessage("ZombieBombShake");
		vPos.y += 0.5f;
		GameObject bom = (GameObject)Instantiate(m_objEffBomb,vPos,m_objEffBomb.transform.localRotation);
		Vector3 vScale = bom.transform.localScale * 2f;
		bom.transform.localScale = vScale;

		Destroy(bom, 0.5f);
		for(int i=0;i<transform.GetChildCount();i++)
		{
			GameObject obj = transform.GetChild(i).gameObject;
			ZombieScript zombie = obj.GetComponent("ZombieScript") as ZombieScript;
			
			
			if(!zombie.OnHide())
			{
				if(bHeadShot)
				{
					zombie.HeadShot(50);
				}
				else
				{
					zombie.Damage(50);
				}
			}
		}
	}
	/// <summary>
	/// Drops the group just revealed, so the front of m_arrZombieUpdate is the next organization;
	/// the tutorial moves to its next state.
	/// </summary>
	protected void ChangeOrganic()
	{
		ArrayList arrTemp = (ArrayList)m_arrZombieUpdate[0];
		m_arrZombieUpdate.Remove(arrTemp);

		if(ZombieManagerScript.STAGE_TUTORIAL)
		{
			m_sTutorial.NextState();
		}
	}

	/// <summary>
	/// Reveals the next organization if any built group remains: it resets the clock and the
	/// headshot text, shows the alert outside the tutorial, raises the organization index and
	/// starts ViewOrganic.
	/// </summary>
	void ZombieList()
	{
		if(0 < m_arrZombieUpdate.Count)
		{
			if(0 >= m_iOraganicZombieCount)
			{
				if(1 <= m_arrZombieUpdate.Count)
				{
					m_fZombieTime = 0;
					m_bHeadShot = false;
					m_objTxtHeadShot.renderer.enabled = false;

					if(!ZombieManagerScript.STAGE_TUTORIAL)
					{
						m_objTxtAlert.renderer.enabled = true;
						m_objTxtAlert.animation.Stop();
						m_objTxtAlert.animation.Play();

						m_bAlert = true;

						audio.PlayOneShot(m_sndAlert);

						GameObject.Find("BackSound").SendMessage("SetAlertSound");
					}
				}

				m_iCountOrganic++;

				StartCoroutine(ViewOrganic());
			}
		}
	}
	
	/// <summary>
	/// Builds every zombie of m_arrZombieList hidden, one per frame, with time scale 0. Instances
	/// are parented to this object, which is how Bomb, ZombieBomb and AllKill find them. Time
	/// resumes at the end unless the game is paused.
	/// </summary>
	public IEnumerator CreateZombie()
	{
		Time.timeScale = 0;
		int iList = 0;
		while(iList < m_arrZombieList.Count)
		{
			ArrayList arrTemp = (ArrayList)m_arrZombieList[iList];
			ArrayList arrUpdatTemp = new ArrayList();
			int i = 0;
			while (i < arrTemp.Count)
			{
				ZombieData tempzombie = (ZombieData)arrTemp[i];
				
				// Same key format as ReadXml, so the prefab is always cached.
				string strKeyName = "g" + tempzombie.iGroup.ToString() + "i" + tempzombie.iId.ToString();

				GameObject gTemp = m_arrRefZombie[strKeyName];
				
				Vector3 pos = gTemp.transform.position;

				//매니져 쓰레기값 쌓여서 자체 랜덤생성
				float fRandom = UnityEngine.Random.RandomRange(-1f, 1f);

				// Only x is randomized, within ±m_fSide; y and z come from the prefab.
				pos.x = m_fSide * fRandom;
				
				GameObject tZombie = (GameObject)Instantiate(gTemp, pos, gTemp.transform.rotation);
				tZombie.transform.parent = gameObject.transform;
				
				tZombie.SendMessage("SetManager",GetComponent<ZombieManagerScript>());
				
				tZombie.SendMessage("SetiD", tempzombie.iId);
				tZombie.SendMessage("SetGroup", tempzombie.iGroup );
				
				tZombie.SendMessage("SetOrganic", tempzombie.iOrgan);
				tZombie.SendMessage("ViewTime", tempzombie.fTime);
				tZombie.SendMessage("SetMove", tempzombie.zMove);
				tZombie.SendMessage("SetUser", m_objGameManager);
				
				tZombie.SendMessage("SetAttackTime", tempzombie.fAttackTime);
				// Zombie tint is the stage color times the StageInfo rate, e.g. a rate of 0.5
				// halves it.
				tZombie.SendMessage("ChangeStageColor", m_cChangeColor * m_fChangeZombieColor);
				
				if(ZOMBIE_MOVE.MOVE_FLY == tempzombie.zMove)
				{
					tZombie.SendMessage("SetFlyHeight", tempzombie.fFlyHeight);
				}
				
				// The first instance of each key donates its first renderer's material; below,
				// each instance's first renderer is switched to that shared material.
				if(!m_arrRefMaterial.ContainsKey(strKeyName))
				{
					Transform[] AllData = tZombie.GetComponentsInChildren<Transform>();
					foreach(Transform Obj in AllData)
					{				
						if(Obj.renderer)
						{							
							m_arrRefMaterial.Add(strKeyName, Obj.renderer.material);
							break;
						}
					}
				}
				
				Transform[] tAllData = tZombie.GetComponentsInChildren<Transform>();
				foreach(Transform Obj in tAllData)
				{				
					if(Obj.renderer)
					{
						
						Obj.renderer.sharedMaterial = m_arrRefMaterial[strKeyName];
						break;
					}
				}
				
				tZombie.SendMessage("Hide");
				
				
				arrUpdatTemp.Add(tZombie);
				// Yields so only one zombie is built per frame.
				yield return null;
				i++;
			}//while
			
			m_arrZombieUpdate.Add(arrUpdatTemp);
			iList++;
		}//while
		
		if(!m_bPause)
			Time.timeScale = 1;
	}

	/// <summary>
	/// Sets the remaining count to the front group's size, sends the organization index to every
	/// built zombie in all groups, one per frame, then drops the front group.
	/// </summary>
	protected IEnumerator ViewOrganic()
	{
		ArrayList arrOrganic = (ArrayList)m_arrZombieUpdate[0];
		m_iOraganicZombieCount = arrOrganic.Count;

		int iList = 0;
		while(iList < m_arrZombieUpdate.Count)
		{
			ArrayList arrTemp = (ArrayList)m_arrZombieUpdate[iList];
			int i = 0;
			while(i < arrTemp.Count)
			{
				GameObject tZombie = (GameObject)arrTemp[i];
				tZombie.SendMessage("ViewOrganic", m_iCountOrganic);

				yield return null;
				i++;
			}//while
			iList++;
		}//while

		ChangeOrganic();
	}
	
	/// <summary>
	/// Fades the banner background as alpha = 1 - t / m_fTimeMissionView, e.g. 0.5 at 1.5 s of 3 s.
	/// On timeout it moves the texts away, resets the clock and starts the first reveal.
	/// </summary>
	void ViewStage()
	{
		if(m_bStage)
		{
			m_objUiBackGround.renderer.enabled = true;
			
			Color color = m_objUiBackGround.renderer.material.color;
			
			color.a = 1.0f - m_fZombieTime / m_fTimeMissionView;
			m_objUiBackGround.renderer.material.color = color;
			
			if(m_fTimeMissionView < m_fZombieTime)
			{
				m_bStage = false;
				
				m_objTxtMission.transform.position = new Vector3(240.0f, 245.0f , -0.01f);
				
				m_objTxtMissionReady.transform.localPosition = new Vector3(0f, 200, 89);
				
				m_fZombieTime = 0;
				m_objUiBackGround.renderer.enabled = false;
				
				StartCoroutine(ViewOrganic());
				
				if(ZombieManagerScript.STAGE_TUTORIAL)
				{
					m_sTutorial.SetState(TUTORIAL.TUTORIAL_START);
				}

				if(ZombieManagerScript.STAGE_OPTION_NOTI)
				{
					GameObject.Find("ControlSensitivity").SendMessage("OnStart");
				}

				// Hell mode spawns the first two reference items at the start of each wave.
				if(STAGE_HELLMODE)
				{
					Instantiate(arrRefItem[0]);
					Instantiate(arrRefItem[1]);
				}
				
				
			}
		}
	}
	void ViewHeadShot()
	{
		if(m_bHeadShot)
		{
			// Hides the text m_fTimeHeadShotView after the last headshot.
			if(m_fTimeHeadShot + m_fTimeHeadShotView < m_fZombieTime)
			{
				m_bHeadShot = false;
				
				m_objTxtHeadShot.renderer.enabled = m_bHeadShot;	
			}
		}
	}
	void ViewAlert()
	{
		if(m_bAlert)
		{

			// ZombieList reset the clock when it showed the alert, so the alert stays for
			// m_fTimeAlertView seconds.
			if(m_fTimeAlertView < m_fZombieTime)
			{
				m_objTxtAlert.renderer.enabled = false;
				m_objTxtAlert.animation.Stop();

				m_bAlert = false;
			}
		}
	}


	public float GetZombieTiem()
	{
		return m_fZombieTime;
	}


	void Update () {


        // The clock advances by GameManager's game time, which every timed display reads.
        float fDeltaTime = GameManager.instance.GetGameTime(false);
		
		m_fZombieTime += fDeltaTime;


        ViewStage();
		ViewHeadShot();
		ViewAlert();
	}

	/// <summary>
	/// Each row is {set, stage, boss stage}, chosen by wave with wraparound. The stage file loads
	/// first, then the boss file, with its organizations shifted past the filled slots. The
	/// background comes from the set and plain stage.
	/// </summary>
	void LoadHellScript()
	{
		int[,] arrInt = {
			{1,21,22},
			{1,23,24},
			{1,25,26},
			{1,28,29},
			
			{2,21,22},
			{2,23,24},
			{2,25,26},
			{2,28,29},
			
			{3,21,22},
			{3,23,24},
			{3,25,26},
			{3,28,29},
			
			{4,21,22},
			{4,23,24},
			{4,25,26},
			{4,28,29},
			
			{5,21,22},
			{5,23,24},
			{5,25,26},
			{5,28,29}
			
		};
		
		int iArrIndex = m_iCntHellWave - 1;
		if(MAX_HELL_COUNT <= iArrIndex)
		{
			iArrIndex %= MAX_HELL_COUNT;	
		}
		
		m_iHellWaveSet = arrInt[iArrIndex,0];
		
		int iStage = arrInt[iArrIndex,1];
		int iBossStage = arrInt[iArrIndex,2];
		
		string strFileName = "Scripts/Game/Set" + m_iHellWaveSet.ToString() + "/Stage" + iStage.ToString();
		string strFileNameBoss = "Scripts/Game/Set" + m_iHellWaveSet.ToString() + "/Stage" + iBossStage.ToString();
		
		m_arrZombieList.Clear();
		
		
		for(int i=0;i < MAX_ORGANIZATION;i++)
		{
			ArrayList arrData = new ArrayList();
			m_arrZombieList.Add(arrData);
		}
		
		ReadXml(strFileName);
		
		// Offset for the boss file, e.g. if the stage file fills slots 0 to 2, boss organ 0 goes
		// to slot 3; the sum must stay below MAX_ORGANIZATION.
		int iReadCount = 0;
		//알 택스트데이터 했을경우 카운팅
		for(int i=0; i < m_arrZombieList.Count;i++)
		{
			ArrayList arrTemp = (ArrayList)m_arrZombieList[i];
			if(0 < arrTemp.Count)
			{
				iReadCount++;
			}
		}	

		ReadXml(strFileNameBoss, iReadCount);
		
		for(int i=0; i < m_arrZombieList.Count;i++)
		{
			ArrayList arrTemp = (ArrayList)m_arrZombieList[i];
			if(0 == arrTemp.Count)
			{
				// Removing shifts the next slot into index i, so i is stepped back to check it.
				m_arrZombieList.Remove(arrTemp);
				i--;
			}
		}
		
		SetStage(m_iHellWaveSet, iStage);
	}
	void MissionFailed()
	{
		m_bMissionFail = true;
	}

	
	/// <summary>
	/// Loads "Scripts/Game/Set&lt;Set&gt;/Stage&lt;Stage&gt;" into fresh slots and drops the empty
	/// ones; the tutorial reads Stage0.
	/// </summary>
	void LoadScript()
	{

		string strFileName = GameManager.instance.Set.ToString();

		string strFileNameBoss = "Scripts/Game/Set" + strFileName + "/Stage" + GameManager.instance.Stage;
	
		m_arrZombieList.Clear();

		for(int i=0;i < MAX_ORGANIZATION;i++)
		{
			ArrayList arrData = new ArrayList();
			m_arrZombieList.Add(arrData);

		}

		ReadXml(strFileNameBoss);

		for(int i=0; i < m_arrZombieList.Count;i++)
		{
			ArrayList arrTemp = (ArrayList)m_arrZombieList[i];
			if(0 == arrTemp.Count)
			{
				m_arrZombieList.Remove(arrTemp);
				i--;
			}
		}
	}

	/// <summary>
	/// Each Zombie element adds one to m_iZombieCount, is parsed field by field, has its Time and
	/// Speed scaled, caches its prefab and is appended to slot organ + iReadCount.
	/// </summary>
	void ReadXml(string strFileName, int iReadCount = 0)
	{
		TextAsset textAsset = (TextAsset)Resources.Load(strFileName);
	      
		string text = textAsset.text;
		TinyXmlReader XmlR = new TinyXmlReader(text);

		while (XmlR.Read())
		{
			if (XmlR.tagName == "Zombie" && XmlR.isOpeningTag)
			{
				
				ZombieData idata = new ZombieData();
				m_iZombieCount++;
				while (XmlR.Read("Zombie"))
				{
					if(XmlR.tagName == "organ" && XmlR.isOpeningTag)
					{
						idata.iOrgan = System.Convert.ToInt32(XmlR.content);
						idata.iOrgan += iReadCount;
					}
					
					if(XmlR.tagName == "group" && XmlR.isOpeningTag)
					{						
						idata.iGroup = System.Convert.ToInt32(XmlR.content);					
					}
					
					if(XmlR.tagName == "id" && XmlR.isOpeningTag)
					{
						idata.iId = System.Convert.ToInt32(XmlR.content);
					}
					
					if(XmlR.tagName=="Time" && XmlR.isOpeningTag)
					{
						idata.fTime = (float)Convert.ToDouble(XmlR.content, System.Globalization.CultureInfo.InvariantCulture);
						
						// Hell Time is multiplied by the row factor and by 0.97 per wave after the
						// first, e.g. wave 4: 0.4 × 0.97³ ≈ 0.365. Wave 1 gets only the factor.
						if(STAGE_HELLMODE)
						{
							int iStage = m_iCntHellWave - 1;
							int iStageArray = iStage;
							if(MAX_HELL_LEVEL_VALENCESTAGE < iStage)
							{
								iStageArray = MAX_HELL_LEVEL_VALENCESTAGE;
							}		

							float fTemp = HELL_LEVEL_VALENCE[iStageArray, 0];

							if(1 < m_iCntHellWave)
							{
								idata.fTime *= fTemp;
								
								for(int i=1; i < m_iCntHellWave; i++)
								{
									idata.fTime *= (1-HELLWAVE_TIME_DOWNPERCENT);
								}	
							}
							else
							{
								idata.fTime *= fTemp;
							}
						}
						else if(0 != (GameManager.instance.Stage % BOSS_STAGE))
						{	

							int iLevel = GameManager.instance.Set - 1;
							int iBossLevel = GameManager.instance.Stage / BOSS_STAGE;
							
							idata.fTime *= (1 -  LEVEL_VALENCE[iLevel, iBossLevel]);
							idata.fTime *= (1 -  MISSION_DIFFICULTY[iLevel, m_iMissionDifficulty]);
						}
					}
					
					if(XmlR.tagName == "PosX" && XmlR.isOpeningTag)
					{
						idata.fPosX =  (float)Convert.ToDouble(XmlR.content, System.Globalization.CultureInfo.InvariantCulture);
					}
					
					if(XmlR.tagName == "Speed" && XmlR.isOpeningTag)
					{
						idata.fSpeed = (float)Convert.ToDouble(XmlR.content, System.Globalization.CultureInfo.InvariantCulture);
						// Same scheme as Time: column 1 of the row, then 0.99 per wave after the
						// first, e.g. wave 1 scales Speed by 0.3.
						if(STAGE_HELLMODE)
						{
							int iStage = m_iCntHellWave - 1;
							int iStageArray = iStage;
							if(MAX_HELL_LEVEL_VALENCESTAGE < iStage)
							{
								iStageArray = MAX_HELL_LEVEL_VALENCESTAGE;
							}		

							float fTemp = HELL_LEVEL_VALENCE[iStageArray, 1];
							
							if(1 < m_iCntHellWave)
							{
								idata.fSpeed *= fTemp;

								for(int i=1; i < m_iCntHellWave; i++)
								{
									idata.fSpeed *= (1-HELLWAVE_SPEED_DOWNPERCENT);
								}	
							}
							else
							{
								idata.fSpeed *= fTemp;
								
							}

						}
						else if(0 != (GameManager.instance.Stage % BOSS_STAGE))
						{	
							int iLevel = GameManager.instance.Set - 1;
							int iBossLevel = GameManager.instance.Stage / BOSS_STAGE;

							idata.fSpeed *= (1 -  LEVEL_VALENCE[iLevel, iBossLevel] );
							idata.fSpeed *= (1 -  MISSION_DIFFICULTY[iLevel, m_iMissionDifficulty]);
						}


					}

					if(XmlR.tagName == "Move" && XmlR.isOpeningTag)
					{
						int speedType = System.Convert.ToInt32(XmlR.content);
						idata.zMove = (ZOMBIE_MOVE)speedType;
					}
					
					if(XmlR.tagName == "PosZ" && XmlR.isOpeningTag)
					{
						idata.fPosZ =  (float)Convert.ToDouble(XmlR.content, System.Globalization.CultureInfo.InvariantCulture);
					}
					
					if(XmlR.tagName == "AttackTime" && XmlR.isOpeningTag)
					{
						idata.fAttackTime =  (float)Convert.ToDouble(XmlR.content, System.Globalization.CultureInfo.InvariantCulture);
					}
					
					if(XmlR.tagName == "FlyHeight" && XmlR.isOpeningTag)
					{
						idata.fFlyHeight =  (float)Convert.ToDouble(XmlR.content, System.Globalization.CultureInfo.InvariantCulture);
					}	
					
				}
				
				string strKey = "g" + idata.iGroup.ToString() + "i" + idata.iId.ToString();
				// Each prefab is loaded from Resources once, from
				// "Game/ZombieTest/Group<group>/Zombie<id>".
				if(!m_arrRefZombie.ContainsKey(strKey))
				{
					string strObject = "Game/ZombieTest/Group" + idata.iGroup.ToString() + "/Zombie" + idata.iId.ToString();
					GameObject zombie = (GameObject)Resources.Load(strObject);
					m_arrRefZombie.Add(strKey, zombie);
				}
				
				ArrayList arrTemp = (ArrayList)m_arrZombieList[idata.iOrgan];
				
				arrTemp.Add(idata);
				
				m_arrZombieList[idata.iOrgan] = arrTemp;
			}
		}//while

	}

}
