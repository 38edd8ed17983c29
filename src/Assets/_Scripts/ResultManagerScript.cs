/*
 * Builds the end-of-stage result screen. On Start it reads the run's kills, headshots, combo and
 * damage from GameManager, turns them into a grade, a score, a GP reward and an experience gain,
 * stores the gun's new kill total, and checks objectives and supplies. Each earned reward adds a
 * string key to m_arrPopUp. SetPopUp then opens one popup per call and disables this script while
 * it is open; once the dictionary is empty it re-enables the screen and plays the result sounds.
 * Update turns Escape and touch raycasts on named buttons into scene loads, social posts or the
 * next stage. Coming back from the store, StartPass redraws the figures without adding GP or
 * experience and queues no popups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResultManagerScript : MonoBehaviour {
	/// <summary>
	/// Share of the score paid out as GP, so a score of 12345 gives 123 GP. CalculateScore also
	/// uses it to scale the level's fPlusExp bonus.
	/// </summary>
	public const float GP_PERCENT	= 0.01f;
	/// <summary>
	/// Any stage number above zero that divides by this is a boss stage. Boss stages get a
	/// file-based score, a leaderboard report and the rate prompt.
	/// </summary>
	private const int BOSS_STAGE	= 10;

	/// Value

	private int m_iCountZombie;
	private int m_iCountHeadShot;
	private int m_iCountHeadShotCombo;
	/// <summary>
	/// Damage taken, multiplied by 100 in SetData. This is the scale GetGrade's thresholds and the
	/// on-screen text use.
	/// </summary>
	private float m_fDamageTaken;
	/// <summary>
	/// Experience before and after this result. SetLevel and StartPass fill them, and UpdateGauge
	/// animates toward m_iAfterExp.
	/// </summary>
	private int m_iPreExp;
	private int m_iAfterExp;
	public string strGunName;

	/// <summary>
	/// Inspector switches read only by TestPopUp, and only when GameManager.Test() is true.
	/// </summary>
	public bool bTestMedal;
	public bool bTestLevel;
	public bool bTestGunUpgrade;
	public bool bTestSupply;
	public bool bTestSetComplete;

	public bool bTestObjective;
	public bool bTestRate;
	public bool bTestObjectivePopUp;
	
	//Object
	public float m_fGaugeTime = 0.5f;
	
	/// <summary>
	/// Filled by SetScore and added as experience in SetLevel, so SetScore has to run first.
	/// </summary>
	private int m_iScore;
	private GRADE m_eGrade;

	public GameObject m_objPopUpMedal;
	public GameObject m_objObjective;
	public GameObject m_objPopUpGrade;
	public GameObject m_objPopUpGunUpgrade;
	public GameObject m_objPopUpSupply;
	public GameObject m_objPopUpSetComplete;
	public GameObject m_objPopUpRate;
	
	/// <summary>
	/// FIFO queue of SupplyData. SetPopUp shows the front entry and removes it, one per call.
	/// </summary>
	private ArrayList m_arrSupply = new ArrayList();
	public GameObject m_objPopUpObjective;
	public GameObject m_objSmallItem;
	/// <summary>
	/// Objectives of the current set (index Set-1, group -1), loaded in SetObject. The Medal popup
	/// pays the reward of element 0.
	/// </summary>
	private ArrayList m_arrObjective;
	
	/// <summary>
	/// Indexed by grade 0 to 4, so it needs at least five clips.
	/// </summary>
	public AudioClip[] m_arrGrade;
	private AudioClip m_sndGrade;
	public AudioClip m_sndSelect;
	public AudioClip m_sndResult;
	public AudioClip m_sndSns;
	
	// Back
	private GameObject m_objBackLeft;
	private GameObject m_objBackRight;
	
	private GameObject m_objBarUp;
	private GameObject m_objBarLow;
	
	private GameObject m_objGrade;
	
	private GameObject m_objBar;
	private GameObject m_objFaceBook;
	private GameObject m_objTwitter;

	public GameObject m_objFeedBonus;
	
	/// <summary>
	/// Gauge animation state. m_fRefGauge is the bar's full x scale, captured by SetBarGauge and
	/// scaled by m_fGaugeAni in UpdateGauge.
	/// </summary>
	private bool m_bStartGauge;
	private float m_fGaugeAni;
	private float m_fRefGauge;
	
	/// <summary>
	/// Set when a Level popup is queued, so SetScript(true) turns on the GradeParticle object.
	/// </summary>
	private bool m_bGradeEffect;

	private string m_strGrade;

	/// <summary>
	/// Pending popups, keyed by name; only the key's presence matters. Every Add is guarded by
	/// ContainsKey because Dictionary.Add throws on a duplicate key.
	/// </summary>
	private Dictionary<string, bool> m_arrPopUp = new Dictionary<string, bool>();

	public bool m_bTest;
	public int  m_iTestSet;
	public int  m_iTestStage;
	/// <summary>
	/// Count of opening Zombie tags that ReadScoreXml adds to. It is reset before each boss-score
	/// read.
	/// </summary>
	private int  m_iPreCount;
	/// <summary>
	/// Gun kill total after this run, plus the gun level before and after it.
	/// </summary>
	private int  m_iTotalKill;
	private int	 m_iCurrentLevel;
	private int	 m_iTotalLevel;
	
	/// <summary>
	/// Grade from 0 to 4, where 4 is shown as S.
	/// </summary>
	private int m_iGrade;
	
	private GunData m_gunData;
	
#region Function
	
	/// <summary>
	/// In test mode only, overwrites the session with fixed figures once, then clears m_bTest so
	/// later calls do nothing.
	/// </summary>
	private void Test () {
		if(GameManager.instance.Test() && m_bTest ) {
			GameManager.instance.Stage 					= m_iTestStage;
			GameManager.instance.Set 					= m_iTestSet;
			GameManager.instance.m_DataGame.iCountZombieKill 		= 10;
			GameManager.instance.m_DataGame.iCountZombieHeadShot 	= 8;
			GameManager.instance.m_DataGame.iCountHeadShotCombo 	= 3;
			GameManager.instance.m_DataGame.m_fDamageTaken			= 0.0f;
			m_bTest 										= false;
		}
	}
	
	/// <summary>
	/// Copies the run figures that SetGrade, SetTitle and SetScore read, so it runs before them.
	/// The levels come from the old and new kill totals: with 95 saved kills and 10 this run,
	/// GetLevel(95) and GetLevel(105) are compared, and SetGunLevel queues LevelUp if they differ.
	/// </summary>
	private void SetData() {
		m_iCountZombie     	= GameManager.instance.m_DataGame.iCountZombieKill;
		m_iCountHeadShot   	= GameManager.instance.m_DataGame.iCountZombieHeadShot;
		m_iCountHeadShotCombo = GameManager.instance.m_DataGame.iCountHeadShotCombo;
		m_fDamageTaken     	= GameManager.instance.m_DataGame.m_fDamageTaken * 100.0f;
		
		// Runs before LoadKill, so the gun-master state is set before the kill totals are read.
		GameManager.instance.m_DataAchievement.SetCurrentGunMaster();
		
		// KillAchievement
		m_gunData.LoadKill();
		m_iTotalKill 		= m_gunData.TotalKill + m_iCountZombie;
		
		m_iCurrentLevel		= m_gunData.GetLevel(m_gunData.TotalKill);
		m_iTotalLevel		= m_gunData.GetLevel(m_iTotalKill);
	}
	
	/// <summary>
	/// Queues the SetComplete popup only when ClearBonusGp, given the set and its boss clear count,
	/// returns a positive amount.
	/// </summary>
	private void SetComplete() {
		int iCount = GameManager.instance.GetSetBossClearCount(GameManager.instance.Set);
		int iGp = GameManager.instance.ClearBonusGp(GameManager.instance.Set, iCount);
		
		if(0 < iGp) {
			if(false == m_arrPopUp.ContainsKey("SetComplete")) {
				m_arrPopUp.Add("SetComplete", true);
			}
		}
	}
	
	/// <summary>
	/// Grade comes from the headshot ratio and the damage percent: 8 headshots out of 10 kills is
	/// 0.8, and with 0 damage that is grade 4. With no kills and no headshots the ratio is a float
	/// NaN, every comparison in GetGrade is false, and the grade is 0.
	/// </summary>
	private void SetGrade() {
		float fGrade = (float) m_iCountHeadShot / (float)m_iCountZombie;
		m_iGrade		= GetGrade(fGrade, m_fDamageTaken);
		m_strGrade		= "c";
		
		// Picks the clip SetPopUp plays over the result sound once the screen is finished.
		m_sndGrade 		= m_arrGrade[m_iGrade];
		
		GRADE eGrade	= (GRADE)m_iGrade;
		m_strGrade 		= GameManager.instance.GradeToString(eGrade);
		m_eGrade		= eGrade;
		
		
		// S rank
		if(GRADE.GRADE_S != m_eGrade) {
			GameManager.instance.SetView(m_objGrade, false);
		}
		
		if(GRADE.GRADE_S != m_eGrade) {
			m_objGrade.renderer.enabled = true;
		}
		
		// The texture name is built from the grade string returned by GradeToString.
		string strGrade = "Textures/Grade/" +"UI_result_grade" + m_strGrade;
		Texture2D gradeTex = (Texture2D)Resources.Load(strGrade);
		
		m_objGrade.renderer.material.mainTexture = gradeTex;
		
		// Save Grade
		int iSaveGrade	= GameManager.instance.GetStgageGrade(GameManager.instance.strGun, GameManager.instance.Stage);
		if(iSaveGrade < m_iGrade) {
			if(iSaveGrade == -1 && GameManager.instance.Stage == 30) {
				SetComplete();
				MissionManagerScript.m_bMissionCompletePopUp = true;
			}
			
			iSaveGrade = m_iGrade;
			GameManager.instance.SetStageGrade(GameManager.instance.strGun, GameManager.instance.Stage, iSaveGrade);
			
			// For an S rank, the saved S count plus one is reported, and a notification is sent
			// when the report returns a positive number.
			if(m_iGrade == 4) { // S rank
				int iS 	= GameManager.instance.GetGradeCount(m_iGrade);
				int iNum = GameManager.instance.ReportSRank(iS+1);
				if(0 < iNum) {
					m_objObjective.SendMessage("NotificationAchievement", iNum.ToString() +" S ranks ");
				}
			}
		}
		
		// new
		else {
			Transform objNew = m_objBackRight.transform.FindChild("Result_New");
			
			objNew.gameObject.active = false;
		}
		
		// Facebook Bonus
		if(GameManager.instance.FacebookBonusDailyCount - 1 == 3) {
			if(GRADE.GRADE_S <= m_eGrade) {
				GameManager.instance.CanFaceBook = true;
			}
		}
		else {
			if(GRADE.GRADE_A <= m_eGrade) {
				GameManager.instance.CanFaceBook = true;
			}
		}
		
		// Twitter Bonus
		if(GameManager.instance.TwitterBonusDailyCount - 1 == 3) {
			if(GRADE.GRADE_S <= m_eGrade) {
				GameManager.instance.CanTwitter = true;
			}
		}
		else {
			if(GRADE.GRADE_A <= m_eGrade) {
				GameManager.instance.CanTwitter = true;
			}
		}
	}
	
	/// <summary>
	/// Caches the child objects every later view method uses, so it must run before StartAllCheck
	/// or StartPass. A missing child name makes FindChild return null, and .gameObject then throws.
	/// </summary>
	private void SetObject() {
		m_arrObjective = GameManager.instance.GetArrayObjective(GameManager.instance.Set -1, -1);
		
		m_objBackLeft 	= transform.FindChild("Result_Back1").gameObject;
		m_objBackRight	= transform.FindChild("Result_Back2").gameObject;
		
		m_objBarUp		= transform.FindChild("Result_Bar_Upper").gameObject;
		m_objBarLow		= transform.FindChild("Result_Bar_Lower").gameObject;
		
		m_objGrade		= m_objBackRight.transform.FindChild("UI_result_grade").gameObject;
		
		m_objBar		= m_objBackLeft.transform.FindChild("UI_result_exp").gameObject;
		
		m_objFaceBook	= m_objBackRight.transform.FindChild("Facebook").gameObject;
		m_objTwitter 	= m_objBackRight.transform.FindChild("Twitter").gameObject;
	}
	
	
	/// <summary>
	/// Queues LevelUp when the new kill total crosses a gun level, then saves the total. This must
	/// come after SetData has summed it.
	/// </summary>
	private void SetGunLevel() {
		if(m_iCurrentLevel < m_iTotalLevel) {
			if(false == m_arrPopUp.ContainsKey("LevelUp")) {
				m_arrPopUp.Add("LevelUp", true);
			}
		}
		
		m_gunData.TotalKill	= m_iTotalKill;
		m_gunData.SaveTotalKill();
	}
	
	/// <summary>
	/// The social callbacks are attached only while this component is enabled. SetScript(false)
	/// disables it while a popup is open, so OnDisable and OnEnable run around each popup.
	/// </summary>
	private void OnEnable() {
		SocialNetworkingManager.facebookDialogCompleted += CompleteFaceBookFeed;
		SocialNetworkingManager.twitterPost 			+= CompleteTwitterFeed;
		
		FacebookAndroidManager.dialogDidSucceedEvent 	+= RequestSucceededFacebook;
		TwitterAndroidManager.requestSucceededEvent 	+= RequestSucceededTwitter;
	}
	
	private void OnDisable() {
		// Runs on every disable, including each SetScript(false), so the scene marker and the
		// boss-stage leaderboard report also run then.
		GameSetting.instance.S_PRESCENE = "Result";
		SocialNetworkingManager.facebookDialogCompleted -= CompleteFaceBookFeed;
		SocialNetworkingManager.twitterPost 			-= CompleteTwitterFeed;
		
		FacebookAndroidManager.dialogDidSucceedEvent 	-= RequestSucceededFacebook;
		TwitterAndroidManager.requestSucceededEvent 	-= RequestSucceededTwitter;
		
		// LeaderBoard
		if(0 < GameManager.instance.Stage && GameManager.instance.Stage % BOSS_STAGE == 0) {
			LeaderBoardManager.instance.ReportScore("1043957", GameManager.instance.GetBossClearCount());
		}
	}
	
	/// <summary>
	/// Both Facebook events and both Twitter events lead to the same success handler.
	/// </summary>
	private void CompleteFaceBookFeed() {
		SuccccesFacebook();
	}
	
	private void CompleteTwitterFeed() {
		SuccesTwitter();
	}
	
	private void RequestSucceededFacebook() {
		SuccccesFacebook();
	}
	
	private void RequestSucceededTwitter(object response) {
		SuccesTwitter();
	}
	
	
	/// <summary>
	/// Without today's bonus, shows the feed-bonus object and destroys it after 2 seconds;
	/// otherwise it only plays the SNS sound. Either way GameManager records the feed and refreshes
	/// the button.
	/// </summary>
	private void SuccccesFacebook() {
		if(false == GameManager.instance.HasFacebookDayBonus) {
			GameObject obj = (GameObject)Instantiate(m_objFeedBonus);
			GameManager.instance.SetFeedBonus(obj, GameManager.instance.GetFaceBookBonus());
			Destroy(obj, 2.0f);
		}
		else {
			audio.clip 	= m_sndSns;
			audio.Play();
		}
		
		GameManager.instance.CompleteFaceBookFeed();
		GameManager.instance.SetFaceBook(m_objFaceBook);
	}
	
	private void SuccesTwitter() {
		if(false == GameManager.instance.HasTwitterDayBonus) {
			GameObject obj = (GameObject)Instantiate(m_objFeedBonus);
			GameManager.instance.SetFeedBonus(obj, GameManager.instance.GetTwitterBonus());
			Destroy(obj, 2.0f);
		}
		else {
			audio.clip 	= m_sndSns;
			audio.Play();
		}
		
		GameManager.instance.CompleteTwitterFeed();
		GameManager.instance.SetTwitter(m_objTwitter, true);
	}

	/// <summary>
	/// Shows kills, combo and damage. Damage is cut to an integer, so 37.9 is shown as "37".
	/// </summary>
	private void SetTitle() {
		Transform objText;
		
		objText 		= m_objBackLeft.transform.FindChild("Text_NumKills");
		TextMesh killsText = objText.GetComponent<TextMesh>();
		
		killsText.text 	= m_iCountZombie.ToString();
		
		objText 		= m_objBackLeft.transform.FindChild("Text_NumCombo");
		TextMesh comboText	= objText.GetComponent<TextMesh>();
		comboText.text 	= GameManager.instance.m_DataGame.iCountHeadShotCombo.ToString();
		
		objText 		= m_objBackLeft.transform.FindChild("Text_NumDamageTaken");
		TextMesh damageText	= objText.GetComponent<TextMesh>();
		
		int iDamage		= (int)m_fDamageTaken;
		damageText.text = iDamage.ToString();
		
	}
	
	/// <summary>
	/// Puts time scale back to 1 so Time.deltaTime advances the gauge, clears the gauge state, and
	/// loads the gun data SetData reads.
	/// </summary>
	private void Init() {
		Time.timeScale 		= 1.0f;
		m_bStartGauge		= false;
		m_fGaugeAni		= 0.0f;
		
		m_gunData 		= GameManager.instance.GetGunData("");

	}
	
	/// <summary>
	/// In test mode, forces popup keys from the inspector switches. It runs after the real checks,
	/// so the keys add to whatever they queued.
	/// </summary>
	private void TestPopUp() {
		if(GameManager.instance.Test()) {
			if(true == bTestObjectivePopUp) {
				if(false == m_arrPopUp.ContainsKey("Objective")) {
					m_arrPopUp.Add("Objective", true);
				}
			}
			
			if(true == bTestGunUpgrade) {
				if(false == m_arrPopUp.ContainsKey("LevelUp")) {
					m_arrPopUp.Add("LevelUp", true);
				}
				
				GameManager.instance.strGun = strGunName;
			}
			
			if(true == bTestMedal) {
				if(false == m_arrPopUp.ContainsKey("Medal")) {
					m_arrPopUp.Add("Medal", true);
				}
			}

			if(true == bTestLevel) {
				if(false == m_arrPopUp.ContainsKey("Level")) {
					m_arrPopUp.Add("Level", true);
				}
			}
			
			if(true == bTestSupply) {
				TestSupply();
			}
			
			if(true == bTestSetComplete) {
				if(false == m_arrPopUp.ContainsKey("SetComplete")) {
					m_arrPopUp.Add("SetComplete", true);
				}
			}
			
			
			if(true == bTestObjective) {
				m_objObjective.SendMessage("NotificationObjective", "TestObjective");
			}
			
			if(true == bTestRate) {
				if(false == m_arrPopUp.ContainsKey("Rate")) {
					m_arrPopUp.Add("Rate", true);
				}
			}
						
		}
	}
	
	/// <summary>
	/// Adds m_iScore to experience. At the last level this happens only while below that level's
	/// iScore: with iScore 1000, 900 before and a score of 300, the result is 1200 and the Level
	/// popup is queued; at 1000 or more, experience stays unchanged. m_fGaugeAni is 0 here after
	/// Init, so the bar starts scaled for zero experience.
	/// </summary>
	private void SetLevel() {
		m_iPreExp	= GameManager.instance.UserExp;
		
		Level level	= GameManager.instance.GetLevel(m_iPreExp);
		
		if(GameManager.instance.IsLastLevel(level)) {
			m_iAfterExp = m_iPreExp;
			
			if(level.iScore > m_iPreExp) {
				m_iAfterExp	= m_iScore + m_iPreExp;
				if(m_iAfterExp > level.iScore) {
					if(false == m_arrPopUp.ContainsKey("Level")) {
						m_arrPopUp.Add("Level", true);
					}
				}
			}
		}
		else {
			m_iAfterExp	= m_iScore + m_iPreExp;
			if(m_iAfterExp > level.iScore) {
				if(false == m_arrPopUp.ContainsKey("Level")) {
					m_arrPopUp.Add("Level", true);
				}
			}
		}
		
		SetLevelView(m_iAfterExp);
		SetBarGauge((int)m_fGaugeAni);
		
		GameManager.instance.UserExp = m_iAfterExp;
	}
	
	/// <summary>
	/// Order matters: counts before grade, grade before the grade objectives, score before
	/// experience, all objective checks before SetObjective and SetSupply, and SetPopUp last, so it
	/// sees every queued key.
	/// </summary>
	private void StartAllCheck () {
		int iStage = GameManager.instance.Stage;
		iStage = iStage + 1;
		
		SetData();
		SetGrade();
		SetGunLevel();
		SetTitle();
		
		SetScore(true);
		
		SetLevel();
		
		ObjectiveGunLevel(m_iTotalLevel);
		ObjectiveMissionClear(GameManager.instance.Stage, m_iGrade);
		ObjectiveGunMissionClear(GameManager.instance.Stage, m_iGrade);
		ObjectiveGradeCount();
		
		AllGunMaster();
		SetObjective();

		if(m_arrPopUp.ContainsKey("Level")) {
			m_bGradeEffect = true;
		}
		
		// A flag set elsewhere also queues the Objective popup, and it is cleared here so it fires
		// once.
		if(GameSetting.instance.OBJECTIVE_CLEAR) {
			if(false == m_arrPopUp.ContainsKey("Objective")) {
				m_arrPopUp.Add("Objective", true);
			}
			
			GameSetting.instance.OBJECTIVE_CLEAR = false;
		}
		
		AskForReview();
		
		SetSupply(m_iGrade, m_iTotalLevel);
		
		// Test
		TestPopUp();
		
		SetPopUp();
	}
	
	/// <summary>
	/// Redraw after the store: experience is shown as saved, SetScore(false) adds no GP, and the
	/// popup queue is emptied.
	/// </summary>
	private void StartPass() {
		m_iPreExp		= 0;
		m_iAfterExp		= GameManager.instance.UserExp;
		
		SetLevelView(m_iAfterExp);

		SetData();
		SetGrade();
		SetTitle();
		
		SetScore(false);
		
		SetLevelView(m_iAfterExp);
		SetBarGauge(m_iAfterExp);
		
		Transform objText	= m_objBackRight.transform.FindChild("Text_NumGp");
		TextMesh gpText		= objText.GetComponent<TextMesh>();
		gpText.text 		= GameManager.instance.Gp.ToString();
		
		AskForReview();
	
		// Drops any Rate key AskForReview just added, so no popup opens on this pass.
		m_arrPopUp.Clear();
		
		GameManager.instance.SetFaceBook(m_objFaceBook);
		GameManager.instance.SetTwitter(m_objTwitter, true);
		
	}
	
	// Use this for initialization
	void Start () {
		// Init
		Init();
		
		Test();
		
		SetObject();
		
		// OnDisable sets S_PRESCENE to "Result", so this branch runs only when the store scene
		// changed it.
		if("store" == GameSetting.instance.S_PRESCENE) {
			animation.Play("UI_result_default");
			StartPass();
		}
		else {
			animation.Play("UI_result");
			StartAllCheck();
		}
	}
	
	/// <summary>
	/// iStage is the absolute stage number: set 2, stage 5 gives 35. Boss stages score as a perfect
	/// run over the previous stage's zombies, floored to thousands (12345 becomes 12000). Other
	/// stages use the run figures. GP is 1% of the score, raised by an equipped GP_UP item: 120 GP
	/// with fRate 0.2 becomes 144. GP is added only when bSave is true.
	/// </summary>
	private void SetScore(bool bSave) {
		int iStage = GameManager.instance.Stage;
		iStage 	+= (GameManager.instance.Set -1 ) * 30;
		
		if(0 < GameManager.instance.Stage && GameManager.instance.Stage % BOSS_STAGE == 0) { // BOSS
			// ReadScoreXml only adds to this count, so it is reset before reading.
			m_iPreCount 		= 0;
			int iSet		= GameManager.instance.Set;
			int iStageCount = GameManager.instance.Stage - 1;
			
			string strSet 	= iSet.ToString();
			string strFileName = "Scripts/Game/Set" + strSet + "/Stage" + iStageCount.ToString();
			ReadScoreXml(strFileName);
			
			// Every zombie counted as a headshot, combo count-1, no damage, accuracy 1, and the
			// stage index one lower.
			int iScoreTemp 	= CalculateScore(m_iPreCount, m_iPreCount, (m_iPreCount -1), 0, 1, iStage-1);
			
			float temp = Mathf.Floor(iScoreTemp * 0.001f) * 1000.0f;
			
			m_iScore	= (int)temp;
		}
		else { // NORMAL
			m_iScore = CalculateScore(m_iCountZombie, m_iCountHeadShot, m_iCountHeadShotCombo, GameManager.instance.m_DataGame.m_fDamageTaken, GameManager.instance.m_DataGame.m_fAccuracy, iStage);
		}
		
		Transform objText	= m_objBackRight.transform.FindChild("Text_NumGp");
		TextMesh gpText		= objText.GetComponent<TextMesh>();
		gpText.text 		= GameManager.instance.Gp.ToString();
		
		int gp 			= (int)(m_iScore * GP_PERCENT);
		
		SItem item		= GameManager.instance.ItemData[(int)ITEM.GP_UP];
		item			= GameManager.instance.GetLevelUpItem(item);
		
		ExText extText	= m_objBackRight.transform.FindChild("Text_GpPlus").GetComponent<ExText>();
		extText.SetText("");
		
		if(item.Equip) {
			float factor 	= (float)gp;
			factor		   *= 1.0f + item.fRate;
			gp 				= (int)factor;
			extText.SetText(Language.Get("result_gpplus")+ (item.fRate * 100.0f).ToString() +"% "+ Language.Get("result_gpplus1"));
			
			GameObject temp = (GameObject)Instantiate(m_objSmallItem);
			temp.transform.parent	= m_objBackRight.transform.FindChild("GpPlusPosition").transform;
			temp.transform.localPosition = new Vector3(0, 0, 0);
			temp.renderer.material.mainTexture	= GameSetting.instance.ItemIconTex(false, item.iType);
			GameSetting.instance.SetIconCount(item, temp);
		}
		
		Transform objNum	= m_objBackRight.transform.FindChild("Text_NumGpPlus");
		TextMesh gpPlusText	= objNum.GetComponent<TextMesh>();
		gpPlusText.text 	= "+" + gp.ToString();
		
		if(bSave) {
			GameManager.instance.Gp 		+= gp;
			GameManager.instance.TotalEarn	+= gp;			
		}
	}

	/// <summary>
	/// Counts opening Zombie tags in a text asset under Resources. If the asset is missing,
	/// Resources.Load returns null and reading .text throws. iReadCount is not read.
	/// </summary>
	private void ReadScoreXml(string strFileName, int iReadCount = 0) {
		TextAsset textAsset = (TextAsset) Resources.Load(strFileName);
		string text = textAsset.text;
		TinyXmlReader xml = new TinyXmlReader(text);
		while (xml.Read()) {
			if (xml.tagName == "Zombie" && xml.isOpeningTag) {
				m_iPreCount = m_iPreCount +1;
			}
		}
	}
	
	/// <summary>
	/// Queues the rate popup only in set 1, only while the rate bonus is not yet taken, and only on
	/// boss stages.
	/// </summary>
	private void AskForReview() {
		// Set1
		if(1 != GameManager.instance.Set) {
			return;
		}

		if(GameManager.instance.CompleteRateBonus) {
			return;
		}
		
		int iStage	= GameManager.instance.Stage % BOSS_STAGE;
		
		if(0 < GameManager.instance.Stage && 0 == iStage) {
			if(false == m_arrPopUp.ContainsKey("Rate")) {
				m_arrPopUp.Add("Rate", true);
			}
		}
	}
	
	/// <summary>
	/// Marks the rate bonus taken, shows a grenade bonus that is destroyed after 2 seconds, and
	/// adds 5 grenades.
	/// </summary>
	private void RateButtonClicked() {
		GameManager.instance.CompleteRateBonus = true;
		
		GameObject obj = (GameObject)Instantiate(m_objFeedBonus);
		
		Transform objI;
		
		GameObject item;
		TextMesh m_objMessage;
		
		objI 				= obj.transform.FindChild("Animation");
		objI 				= objI.transform.FindChild("Text_Message");
		m_objMessage		= objI.GetComponent<TextMesh>();
		objI 				= obj.transform.FindChild("Animation");
		item 				= objI.transform.FindChild("UI_Item").gameObject;
		
		string str 		= "Textures/Supply/" + "UI_supplies_01";
		Texture2D tex		= (Texture2D)Resources.Load(str);
		
		m_objMessage.text	= "GRENADE";
		item.renderer.material.mainTexture	= tex;
		
		obj.animation.Play("FeedBonus");
		
		GameManager.instance.Grenade 	+= 5;
		
		Destroy(obj, 2.0f);
	}
	
	/// <summary>
	/// Takes the bar's current x scale as the full width and multiplies it by the level rate, so
	/// the bar must be at full width when this is called.
	/// </summary>
	private void SetBarGauge(int iExp) {
		m_fRefGauge		= m_objBar.transform.localScale.x;
		
		Vector3 vLocal	= m_objBar.transform.localScale;
		vLocal.x		= m_fRefGauge * GameManager.instance.LevelRate(iExp);
		m_objBar.transform.localScale = vLocal;
	}
	
	/// <summary>
	/// Restarts the animated fill from zero; UpdateGauge then grows it each frame.
	/// </summary>
	private void StartGaugeAnimation() {
		m_bStartGauge	= true;
		
		m_fGaugeAni	= 0.0f;

		Transform objText	= m_objBackRight.transform.FindChild("Text_NumGp");
		TextMesh gpText		= objText.GetComponent<TextMesh>();
		gpText.text 		= GameManager.instance.Gp.ToString();
		
	}
	
	/// <summary>
	/// Shows the localized level name and the level icon for the given experience.
	/// </summary>
	private void SetLevelView(int iExp) {
		Level level 	= GameManager.instance.GetLevel(iExp);
		
		ExText levelText			= m_objBackLeft.transform.FindChild("Text_Lv").GetComponent<ExText>();
		levelText.SetText(Language.Get(level.strLevel));
		
		GameObject objIcon 	= m_objBackLeft.transform.FindChild("UI_icon").gameObject;
		string strIcon		= "Textures/Level/" +"Level_"+ level.iId.ToString();
		Texture2D icon		= (Texture2D)Resources.Load(strIcon);
		
		objIcon.renderer.material.mainTexture = icon;

	}
	
	private void StarNextLevel(string strNextScene) {
		StartCoroutine(NextLevel(strNextScene));
	}
	
	/// <summary>
	/// Disabling the script first stops input and runs OnDisable, then the screen fades over 0.3
	/// seconds while the scene loads asynchronously.
	/// </summary>
	protected IEnumerator NextLevel(string strScene) {
        SetScript(false);
		
		CameraFade m_sFade = Camera.main.GetComponent<CameraFade>();
		m_sFade.StartFade(GameSetting.instance.FADE_START, 0.3f);
		
		// Load new level asynchronously
		AsyncOperation async = Application.LoadLevelAsync(strScene);

		// yield return the async object to the Unity core for loading
		yield return async;
    }
	
	/// <summary>
	/// The first matching row wins. The damage limits are percents. A ratio of 0.55 with 25 damage
	/// fails grade 3 (over 20) and gets grade 2.
	/// </summary>
	private int GetGrade(float fGrade, float fDamageTaken) {
		int iGrade = 0;
		
		if(0.6 < fGrade && 0.0f == fDamageTaken) {
			iGrade = 4;
		}
		else if(0.5 < fGrade && 20.0f >= fDamageTaken) {
			iGrade = 3;
		}
		else if(0.4 < fGrade && 50.0f >= fDamageTaken) {
			iGrade = 2;
		}
		else if(0.3 < fGrade && 70.0f >= fDamageTaken) {
			iGrade = 1;
		}
		else {
			iGrade = 0;
		}
		
		return iGrade;
	}
	
	/// <summary>
	/// 10 kills, 8 headshots, combo 3, no damage, accuracy 1, stage 5 and fPlusExp 0 give a base of
	/// 1680, which becomes ×1.29 = 2167.2, then ×1.15 = 2492.28, so the result is 2492. A negative
	/// result becomes 0.
	/// </summary>
	public static int CalculateScore(int iCntZombie, int iCntHeadShot, int iCntHeadShotCombo, float fDamageTaken, float fAccuracy, int iStage) {
		int iScore 		= 0;
		float fScore 	= iCntHeadShot * 170.0f + (iCntZombie - iCntHeadShot) * 160.0f;
		
		fScore *= (1.0f + fAccuracy * 0.2f - fDamageTaken * 0.1f + (float)iCntHeadShotCombo / iCntZombie * 0.3f);
		
		fScore *= ((float)iStage * 0.03f + 1);
		
		Level level		= GameManager.instance.GetLevel(GameManager.instance.UserExp);
		float fPlusRate = 1.0f + level.fPlusExp * GP_PERCENT;
		
		fScore *= fPlusRate;
		
		iScore = (int)fScore;
		if (0 > iScore) {
			iScore = 0;
		}

		return iScore;
	}
	
	
	/// <summary>
	/// Enabling shows the screen, sets up the grade object again, shows the grade particle if
	/// needed, plays the animation and shows an ad. Disabling stops and hides all of it.
	/// </summary>
	private void SetScript(bool bOn) {
		ResultManagerScript  rms = GetComponent("ResultManagerScript") as ResultManagerScript;
        rms.enabled = bOn;
		
		if(bOn) {
			GameManager.instance.SetView(gameObject, true);
			
			GameObject grade = m_objBackRight.transform.FindChild("UI_result_grade").gameObject;
			if(GRADE.GRADE_S != m_eGrade) {
				GameManager.instance.SetView(grade, false);
			}
			
			if(GRADE.GRADE_S != m_eGrade) {
				grade.renderer.enabled = true;
			}

			if(m_bGradeEffect) {
				m_objBackLeft.transform.FindChild("GradeParticle").active = true;
			}
			
			animation.Play();
			
			GameSetting.instance.Ad(-70.0f, true);
		}
		else {
			animation.Stop();
			GameManager.instance.SetView(gameObject, false);
			
			GameSetting.instance.DestoryAd();
		}
	}
	
	/// <summary>
	/// The speed is chosen so the fill reaches the target in m_fGaugeTime: a rate of 0.8 over 0.5
	/// seconds moves 1.6 per second. The last step is clamped to the target, and then the animation
	/// stops.
	/// </summary>
	private void UpdateGauge() {
		if(m_bStartGauge) {
			float fExp			= GameManager.instance.LevelRate(m_iAfterExp);

			float fSpeed		= fExp / m_fGaugeTime;
			m_fGaugeAni 		= m_fGaugeAni + fSpeed * Time.deltaTime;
			
			if(fExp <= m_fGaugeAni ) {
				m_fGaugeAni 	= fExp;
				m_bStartGauge 	= false;
			}
		
			Vector3 vLocal		= m_objBar.transform.localScale;
			vLocal.x 	= m_fRefGauge * m_fGaugeAni;
			m_objBar.transform.localScale = vLocal;
		}
	}
	
	/// <summary>
	/// Plays the select sound and loads the "mission" scene.
	/// </summary>
	private void Quit() {
		audio.clip = m_sndSelect;
		audio.Play();

		StarNextLevel("mission");
	}

	// Update is called once per frame
	void Update () {
		// Back button
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Quit();
			
			return;
		}
		
		UpdateGauge();
		
		// Only the first touch counts, and only when it ends. The button is identified by the name
		// of the collider's GameObject.
		if(0 < iPhoneToMouse.touchCount) {
			iPhoneToMouse.pos 	touch 	= iPhoneToMouse.GetTouch(0);
			if(TouchPhase.Ended == touch.phase) {
				RaycastHit hit;
				Vector3 v3point = (Vector3)touch.position;
				
				Ray ray = Camera.main.ScreenPointToRay(v3point);
				if (Physics.Raycast(ray, out hit)) {
					if("Restart" == hit.collider.gameObject.name) {
						audio.clip = m_sndSelect;
						audio.Play();

						StarNextLevel(GameSetting.instance.SCENE_GAME);
					}
					
					if("Quit" == hit.collider.gameObject.name) {
						Quit();
					}
					
					if("Store" == hit.collider.gameObject.name) {
						audio.clip = m_sndSelect;
						audio.Play();

						StarNextLevel("store");
					}
					
					if("Facebook" == hit.collider.gameObject.name) {
						audio.clip = m_sndSelect;
						audio.Play();
						
						string strDesc = " in the iGunZombie";
						string strTitle = "Mission Completed" + strDesc;
						string strMessage = "I Cleared Mission " + GameManager.instance.Set.ToString() +"-"+ GameManager.instance.Stage.ToString() + ".   Rank: " + m_strGrade.ToUpper();
						string strCaption = "Kills: " + m_iCountZombie.ToString() + " Zombies / HeadShot Combo: " + m_iCountHeadShotCombo.ToString() + " / Damage Taken: " + m_fDamageTaken.ToString();
						
						GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_MISSION, strTitle, strMessage, strCaption);
						
						if(GameManager.instance.Test()) {
							CompleteFaceBookFeed();
						}
					}
					
					if("Twitter" == hit.collider.gameObject.name) {
						audio.clip = m_sndSelect;
						audio.Play();

						string strTitle = "I Cleared Mission " + GameManager.instance.Set.ToString() +"-"+ GameManager.instance.Stage.ToString() + ".   Rank: " + m_strGrade.ToUpper();
						
						GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_MISSION, strTitle);

						if(GameManager.instance.Test()) {
							CompleteTwitterFeed();
						}
					}

					if("Next" == hit.collider.gameObject.name) {
						audio.clip = m_sndSelect;
						audio.Play();
						
						// Stage goes up before the load. Past stage 30 the game returns to the
						// mission scene instead of starting another stage.
						GameManager.instance.Stage++;
						if(30 < GameManager.instance.Stage) {
							StarNextLevel("Mission");
						}
						else {
							StarNextLevel(GameSetting.instance.SCENE_GAME);
						}
					}
					
				}
			}
		}
	}
	
	/// <summary>
	/// Opens at most one popup per call, in this order: Objective, Medal, Level, Supply, LevelUp,
	/// SetComplete, Rate. Each popup receives this object through SetControl, and the key is
	/// removed as it opens.
	/// </summary>
	private void SetPopUp() {
		if(0 < m_arrPopUp.Count) {
			// Objective
			if(m_arrPopUp.ContainsKey("Objective")) {
				m_objPopUpObjective.SendMessage("SetControl", gameObject);
				m_objPopUpObjective.SendMessage("SetScript", true);
				SetScript(false);
				
				m_arrPopUp.Remove("Objective");
			}
			
			// Medal
			else if(m_arrPopUp.ContainsKey("Medal")) {
				m_objPopUpMedal.SendMessage("SetControl", gameObject);
				m_objPopUpMedal.SendMessage("SetScript", true);
				SetScript(false);
				
				m_arrPopUp.Remove("Medal");
				
				// Reward
				ObjectiveData objTemp = ((ObjectiveData)m_arrObjective[0]);
				// The medal pays GP if the first objective has any; otherwise it pays its
				// experience.
				if(0 < objTemp.iGp) {
					GameManager.instance.Gp += objTemp.iGp;
				} else if(0 < objTemp.iExp) {
					GameManager.instance.UserExp += objTemp.iExp;
				}
			}
			
			// Grade Up
			else if(m_arrPopUp.ContainsKey("Level")) {
				m_objPopUpGrade.SendMessage("SetControl", gameObject);
				m_objPopUpGrade.SendMessage("SetScript", true);
				SetScript(false);
				
				m_arrPopUp.Remove("Level");
				
				SetLevelView(GameManager.instance.UserExp);
			}
			
			// Supply
			else if(m_arrPopUp.ContainsKey("Supply")) {
				// Shows one supply per call and drops the key when the queue runs out. If the key
				// is set with an empty queue, it is removed and the next popup type is tried at
				// once.
				if(0 < m_arrSupply.Count) {
					SupplyData data = ((SupplyData)m_arrSupply[0]);
					
					m_objPopUpSupply.SendMessage("SetControl", gameObject);
					m_objPopUpSupply.SendMessage("SetSupply", data);
					m_objPopUpSupply.SendMessage("SetScript", true);
					SetScript(false);

					m_arrSupply.RemoveAt(0);
					
					if(0 >= m_arrSupply.Count) {
						m_arrPopUp.Remove("Supply");
					}
				}
				else {
					m_arrPopUp.Remove("Supply");
					SetPopUp();
				}
			}
			
			// Gun Level Up
			else if(m_arrPopUp.ContainsKey("LevelUp")) {
				m_objPopUpGunUpgrade.SendMessage("SetControl", gameObject);
				m_objPopUpGunUpgrade.SendMessage("SetScript", true);
				SetScript(false);
				
				m_arrPopUp.Remove("LevelUp");
			}

			// Set Complete
			else if(m_arrPopUp.ContainsKey("SetComplete")) {
				m_objPopUpSetComplete.SendMessage("SetControl", gameObject);
				m_objPopUpSetComplete.SendMessage("SetScript", true);
				SetScript(false);
				
				m_arrPopUp.Remove("SetComplete");
			}

			// Ask For Review
			else if(m_arrPopUp.ContainsKey("Rate")) {
				m_objPopUpRate.SendMessage("SetControl", gameObject);
				m_objPopUpRate.SendMessage("SetScript", true);
				SetScript(false);
				
				m_arrPopUp.Remove("Rate");
			}
		}
		
		// finish
		else {
			SetScript(true);

			audio.clip = m_sndResult;
			audio.Play();
			audio.PlayOneShot(m_sndGrade);
			
			// FaceBook
			GameManager.instance.SetFaceBook(m_objFaceBook);
			GameManager.instance.SetTwitter(m_objTwitter, true);
		}
	}
	
	/// <summary>
	/// Reports the gun-master count and sends a notification when the report returns a positive
	/// number.
	/// </summary>
	private void AllGunMaster() {
		int count = GameManager.instance.GetGunMasterCount();
		int num 	= GameManager.instance.ReportGunMaster(count);
		
		if(0 < num) {
			m_objObjective.SendMessage("NotificationAchievement", num.ToString() + " GunMaster");
		}
	}
	
	/// <summary>
	/// Queues the medal when every objective in the list has succeeded (an empty list counts) and
	/// the current group has no medal yet.
	/// </summary>
	private void SetObjective() {
		bool bObjective = true;
		for(int i=0;i<m_arrObjective.Count;++i) {
			ObjectiveData data = ((ObjectiveData)m_arrObjective[i]);
			
			if(false == data.Success) {
				bObjective = false;
			}
		}
		
		if(bObjective) {
			int iPreSet			= GameManager.instance.Set - 1;
			
			int iGroupCurrent	= GameManager.instance.GetCurrentGroupNum(iPreSet);
			if(false == GameManager.instance.HasMedal(iPreSet, iGroupCurrent)) {
				if(false == m_arrPopUp.ContainsKey("Medal")) {
					m_arrPopUp.Add("Medal", true);
				}
			}
		}
	}
	
	/// <summary>
	/// Completes unfinished GUN_STAGE objectives whose stage (iValue1) matches and whose gun id
	/// (iValue2) matches the current gun.
	/// </summary>
	private void ObjectiveGunMissionClear(int iMission, int iGrade) {
		GunData gun		= GameManager.instance.GetGunData("");
		
		for(int i=0;i<m_arrObjective.Count;++i) {
			ObjectiveData data = ((ObjectiveData)m_arrObjective[i]);
			
			if((int)eOBJECTIVE.GUN_STAGE == data.iKind) {
				if(data.Success) {
					continue;
				}
				
				if(data.iValue1 != iMission) {
					continue;
				}
				
				if(gun.iId != data.iValue2) {
					continue;
				}
				
				data.Success = true;
				m_objObjective.SendMessage("NotificationObjective", Language.Get(data.AddressStr));
				if(false == m_arrPopUp.ContainsKey("Objective")) {
					m_arrPopUp.Add("Objective", true);
				}
			}
		}
	}
	
	/// <summary>
	/// Completes unfinished STAGE_GRADE objectives for this stage. An iValue2 of -1 accepts any
	/// grade; otherwise the grade must be at least iValue2.
	/// </summary>
	private void ObjectiveMissionClear(int iMission, int iGrade) {
		for(int i=0;i<m_arrObjective.Count;++i) {
			ObjectiveData data = ((ObjectiveData)m_arrObjective[i]);
			
			if((int)eOBJECTIVE.STAGE_GRADE == data.iKind) {
				if(data.Success) {
					continue;
				}
				
				if(data.iValue1 != iMission) {
					continue;
				}
				
				if(-1 != data.iValue2) {
					if(iGrade < data.iValue2) {
						continue;
					}
				}
				
				data.Success = true;
				m_objObjective.SendMessage("NotificationObjective", Language.Get(data.AddressStr));
				if(false == m_arrPopUp.ContainsKey("Objective")) {
					m_arrPopUp.Add("Objective", true);
				}
			}
		}
	}
	
	/// <summary>
	/// Searches groups 0 to 3 of the current set. An iValue2 below zero needs only the gun level;
	/// otherwise at least iValue2 guns must have reached level iValue1.
	/// </summary>
	private void ObjectiveGunLevel(int iLevel) {
		for(int k=0;k<4;++k) {
			ArrayList objPer 	= GameManager.instance.GetArrayObjective(GameManager.instance.Set -1, k);
			
			for(int i=0;i<objPer.Count;++i) {
				ObjectiveData data = ((ObjectiveData)objPer[i]);
				if((int)eOBJECTIVE.GUN_LEVEL == data.iKind) {
					if(data.Success) {
						continue;
					}

					if(data.iValue1 <= iLevel) {
						if(0 <= data.iValue2) {
							int iCount = GameManager.instance.GetGunLevelCount(GameManager.instance.Set, data.iValue1);
							if(data.iValue2 <= iCount) {
								data.Success = true;
								m_objObjective.SendMessage("NotificationObjective", Language.Get(data.AddressStr));
								if(false == m_arrPopUp.ContainsKey("Objective")) {
									m_arrPopUp.Add("Objective", true);
								}
							}
						}
						else {
							data.Success = true;
							m_objObjective.SendMessage("NotificationObjective", Language.Get(data.AddressStr));
							if(false == m_arrPopUp.ContainsKey("Objective")) {
								m_arrPopUp.Add("Objective", true);
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Walks every objective list. GRADE_COUNT objectives succeed when the count of grade iValue2
	/// reaches iValue1.
	/// </summary>
	private void ObjectiveGradeCount() {
		ArrayList[] arrAll = GameManager.instance.TotalObjective();

		foreach(ArrayList arrTemp in arrAll) {
			for(int i=0;i<arrTemp.Count;++i) {
				ArrayList arrObj = ((ArrayList)(arrTemp[i]));
				for(int j=0;j<arrObj.Count;++j) {
					ObjectiveData data = ((ObjectiveData)arrObj[j]);
					
					
					if((int)eOBJECTIVE.GRADE_COUNT == data.iKind) {
						if(data.Success) {
							continue;
						}
									
						int iCount = GameManager.instance.GetGradeCount(data.iValue2);
						
						if(data.iValue1 <= iCount) {
							data.Success = true;
							
							m_objObjective.SendMessage("NotificationObjective", Language.Get(data.AddressStr));

							if(false == m_arrPopUp.ContainsKey("Objective")) {
								m_arrPopUp.Add("Objective", true);
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Test mode only: queues matching supplies without marking them as succeeded.
	/// </summary>
	private void TestSupply() {
		if(false == m_arrPopUp.ContainsKey("Supply")) {
			m_arrPopUp.Add("Supply", true);
		}
		
		ArrayList arrSupply	= GameManager.instance.GetArrSupply();
		
		for(int i=0;i<arrSupply.Count;++i) {
			SupplyData data = ((SupplyData)arrSupply[i]);
			
			if(eSUPPLY.SUPPLY_RANK_FIRST == data.m_eType && GameManager.instance.Set == data.m_iValue1) {
				if(3 == data.m_iValue2) {
					m_arrSupply.Add(data);
				}
				else if(4 == data.m_iValue2) {
					m_arrSupply.Add(data);
				}
			}
			
			else if(eSUPPLY.SUPPLY_GUNLEVEL_FIRST == data.m_eType && GameManager.instance.Set == data.m_iValue1 && BOSS_STAGE >= data.m_iValue2) {
				m_arrSupply.Add(data);
			}
			
			else if(eSUPPLY.SUPPLY_STAGECLEAR == data.m_eType && GameManager.instance.Set == data.m_iValue1 && GameManager.instance.Stage <= data.m_iValue2) {
				m_arrSupply.Add(data);
			}
		}
	}
	
	/// <summary>
	/// Queues each unclaimed supply for this set whose rank matches exactly, whose gun level is at
	/// least iValue2, or whose stage matches exactly. Each one is marked as succeeded so it is
	/// granted once.
	/// </summary>
	private void SetSupply(int iRank, int iGunLevel) {
		ArrayList arrSupply	= GameManager.instance.GetArrSupply();
		
		for(int i=0;i<arrSupply.Count;++i) {
			SupplyData data = ((SupplyData)arrSupply[i]);
			
			if(true == data.Success) {
				continue;
			}
			
			if(eSUPPLY.SUPPLY_RANK_FIRST == data.m_eType && GameManager.instance.Set == data.m_iValue1 && iRank == data.m_iValue2) {
				if(false == m_arrPopUp.ContainsKey("Supply")) {
					m_arrPopUp.Add("Supply", true);
				}
				
				m_arrSupply.Add(data);
				
				data.Success = true;
			}
			
			else if(eSUPPLY.SUPPLY_GUNLEVEL_FIRST == data.m_eType && GameManager.instance.Set == data.m_iValue1 && iGunLevel >= data.m_iValue2) {
				if(false == m_arrPopUp.ContainsKey("Supply")) {
					m_arrPopUp.Add("Supply", true);
				}
				
				m_arrSupply.Add(data);
				
				data.Success = true;
			}
			
			else if(eSUPPLY.SUPPLY_STAGECLEAR == data.m_eType && GameManager.instance.Set == data.m_iValue1 && GameManager.instance.Stage == data.m_iValue2) {
				if(false == m_arrPopUp.ContainsKey("Supply")) {
					m_arrPopUp.Add("Supply", true);
				}
				
				m_arrSupply.Add(data);
				
				data.Success = true;
			}
		}
	}
	
#endregion
}
