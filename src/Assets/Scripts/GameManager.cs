/*
 * Holds a single lazily created game-wide instance that owns the game's data tables and exposes
 * the player's persistent progress, currencies, records and social-feed bonuses as properties.
 * Many properties read and write PlayerPrefs or EncryptedPlayerPrefs directly, so a value is
 * stored the moment it is assigned, while the stage, set and hell-wave counters live only in
 * fields of the instance. Most query methods delegate to the data objects built with the instance
 * (levels, guns, objectives, achievements, items, supplies, social bonuses, clear bonuses), and
 * several setters also forward the new value to LeaderBoardManager or the achievement data. Bullet
 * time is coordinated here through Time.timeScale and the item flag that the time helpers read.
 * Twitter and Facebook bonuses each follow the same stored daily cycle of availability check,
 * payout and counter reset.
 */
using UnityEngine;
using System.Collections;

public class GameManager
{
	public enum EOption
	{
		Option_General,
		Option_Simulation,
		Option_Game,
		MAX_OPTION,
	};

	/// <summary>
	/// Base step of one sixtieth of a second; GetInputTime scales it by the current time scale and
	/// the bullet-time flag.
	/// </summary>
	public const float FIXTIME =  1.0f / 60f;
	
	/// <summary>
	/// Set only by the instance getter.
	/// </summary>
	private static GameManager	s_Instance 		= null;
	
	// 플레이어 데이터
	private PlayerData m_DataPlayer			= new PlayerData();
	// 옵션 데이터
	private OptionData m_DataOption			= new OptionData();
	// 레벨데이터
	private LevelDataScript m_DataLevel		= new LevelDataScript();
	// 총 데이터
	private GunDataScript m_DataGun			= new GunDataScript();
	// 목표데이터
	private ObjectiveDataScript m_DataObjective = new ObjectiveDataScript ();
	// 훈장데이터 관리
	public AchievementDataScript m_DataAchievement = new AchievementDataScript ();
	private ItemDataScript m_DataItem = new ItemDataScript ();
	private SupplyDataScript m_DataSupply = new SupplyDataScript ();
	private SNSBonusScript m_DataSnsBonus = new SNSBonusScript ();
	private ClearBonusScritp m_ClearBonus = new ClearBonusScritp ();

	// 현재총
	public string strGun						= "AK-47";
	private int iGunStage					= 0;
	// 게임 데이터
	public GameData m_DataGame				= new GameData();
	public bool StartSelect						= false;
	private int m_iSet 						= 1;
	private int m_iStage 					= 1;
	/// <summary>
	/// True while bullet time is on; written by SetBlitTime and read by GetGameTime and
	/// GetInputTime to undo the slowdown where needed.
	/// </summary>
	private bool m_bItem									= false;
	/// <summary>
	/// The hell-wave values below are held only in these fields and are not written to PlayerPrefs
	/// by this class.
	/// </summary>
	private int m_iSaveHellWaveKill		= 0;
	private int m_iSaveCurrentHellWaveKill		= 0;
	private int m_iSaveHellWave				= 0;

	//프로모션 
	private bool m_bCanBanner				= false;

	// 목표 메세지
	public int m_iObjective					= 0;
	
	public FireRateMode m_eSimFireMode   	= FireRateMode.ONE_SHOT;
	// 미션 실패 여부
	public bool	m_bMissionFailed			= false;

	// 옵션 선택 여부
	public EOption m_bSelectOption 			= EOption.Option_General;
	
	// 헬 모드 진행 여부
	public bool m_bHellMode					= false;
	
	public int m_iContinueHeadShotCombo =0;

	private System.Collections.Generic.List<GameCenterScore> m_scoredata = new System.Collections.Generic.List<GameCenterScore>();
	
	/// <summary>
	/// Private so that the instance getter is the only way to build the object; it also seeds the
	/// achievement data with the stored best headshot combo.
	/// </summary>
	private GameManager()
	{
		// 초기화
		m_iContinueHeadShotCombo =0;
		GameSetting.instance.S_PRESCENE = "Select";
		m_eSimFireMode = FireRateMode.ONE_SHOT;
		m_DataLevel.Init();
		m_DataGun.Init ();

		m_DataAchievement.Create ();
		m_DataSnsBonus.Init ();
		m_ClearBonus.Init ();
		m_DataSupply.Init ();
		m_bItem = false;
		m_bMissionFailed = false;
		
		m_bSelectOption 			= EOption.Option_General;

		m_DataAchievement.SetCurrentTotalHeadShotCombo (HeadShotCombo);
		EtceteraManager.twoFieldPromptTextEntered += twoFieldPromptTextEntered;
	}

	public int TotalEarn
	{
		get
		{
			return PlayerPrefs.GetInt( "TotalEarn", 0); 
		}
		
		set
		{
			PlayerPrefs.SetInt( "TotalEarn", value); 
		}
	}

	/// <summary>
	/// Any stored value other than 0 reads as true.
	/// </summary>
	public bool CompleteRateBonus
	{
		get
		{
			if( 0 == PlayerPrefs.GetInt( "CompleteRateBonus", 0))
				return false;
			return true; 
		}
		
		set
		{
			if( value)
				PlayerPrefs.SetInt( "CompleteRateBonus", 1); 
			else
				PlayerPrefs.SetInt( "CompleteRateBonus", 0); 
		}
	}
	
	/// <summary>
	/// Only a stored 1 reads as true, and the setter writes only on true, so once set it cannot be
	/// cleared through this property.
	/// </summary>
	public bool CompleteTutorial
	{
		get
		{
			if( 1 == PlayerPrefs.GetInt( "CompleteTutorial", 0)) 
				return true;
			return false; 
		}
		
		set
		{
			if( true == value)
				PlayerPrefs.SetInt( "CompleteTutorial", 1); 
		}
	}
	
	public int CurrentHellWave //저장되어있는 데이터
	{
		get
		{
			return m_iSaveHellWave;
		}
		
		set
		{
			m_iSaveHellWave = value;
		}
	}

	public int CurrentHellWaveMaxKill //저장되어있는 데이터
	{
		get
		{
			return m_iSaveHellWaveKill;
		}
		
		set
		{
			m_iSaveHellWaveKill = value;
		}
	}
	
	public int CurrentHellKill //저장되어있는 데이터
	{
		get
		{
			return m_iSaveCurrentHellWaveKill;
		}
		
		set
		{
			m_iSaveCurrentHellWaveKill = value;
		}
	}

	public int MissionPlayCount
	{
		get
		{
			return PlayerPrefs.GetInt( "MissionPlayCount", 0); 
		}
		
		set
		{
			// Only a larger value is stored and reported: with 5 stored, assigning 3 or 5 does
			// nothing and assigning 6 stores 6.
			if( MissionPlayCount >= value) //큰값만..
				return ;
			
			PlayerPrefs.SetInt( "MissionPlayCount", value); 
			LeaderBoardManager.instance.ReportScore( "1016427", instance.MissionPlayCount);
		}
	}
	

	public float LevelRate( int iExp)
	{
		return m_DataLevel.LevelRate( iExp);
	}
	
	public bool SoundOnOFF
	{
		get
		{
			// Reading this applies the stored choice to AudioListener.volume as a side effect; a
			// missing key counts as sound on.
			if( 1 == PlayerPrefs.GetInt( "SoundOnOFF", 1)) 
			{
				AudioListener.volume = 1;
				return true;
			}
			AudioListener.volume = 0;
			return false; 
		}
		
		set
		{
			if( value)
			{
				PlayerPrefs.SetInt( "SoundOnOFF", 1); 
				AudioListener.volume = 1;
			}
			else
			{
				PlayerPrefs.SetInt( "SoundOnOFF", 0); 
				AudioListener.volume = 0;
			}
		}
	}

	// 통계 경험치
	public int UserExp
	{
		get
		{
			// Negative stored values read as 0, though the setter stores whatever it is given.
			int	iExp	= PlayerPrefs.GetInt("Exp", 0);
			if( 0 > iExp)
				iExp = 0;
			
			return iExp; 
		}
		
		set
		{
			PlayerPrefs.SetInt("Exp", value);
		}
	}
	
	public int Gp
	{
		get
		{
			return EncryptedPlayerPrefs.GetInt("Gp", 0); 
		}
		
		set
		{
			// Negative results are stored as 0, so with 50 GP a deduction of 100 leaves 0; the
			// clamped value is also reported to the leaderboard.
			int iTemp = value;
			if( 0 > iTemp)
				iTemp = 0;
			
			EncryptedPlayerPrefs.SetInt( "Gp", iTemp); 
			LeaderBoardManager.instance.ReportScore( "1016437", iTemp);
		}
	}
	
	public int Grenade
	{
		get
		{
			return EncryptedPlayerPrefs.GetInt("Grenade", 0); 
		}
		
		set
		{
			int	iTemp		= value;
			if( 0 > iTemp)
				iTemp = 0;
			
			EncryptedPlayerPrefs.SetInt( "Grenade", iTemp); 
		}
	}
	
	/// <summary>
	/// Caps only the displayed number at 999; the stored count is unchanged.
	/// </summary>
	public int ViewBlitTime()
	{
		int iBlaidTime = BlitTime;
		if( 999 < iBlaidTime)
			iBlaidTime = 999;
		return iBlaidTime;
	}
	
	public int ViewGrenade()
	{
		int iGrenade = Grenade;
		if( 999 < iGrenade)
			iGrenade = 999;
		return iGrenade;
	}
	
	public int BlitTime
	{
		get
		{
			return EncryptedPlayerPrefs.GetInt("BlitTime", 0); 
		}
		
		set
		{
			int	iTemp		= value;
			if( 0 > iTemp)
				iTemp = 0;
			
			EncryptedPlayerPrefs.SetInt( "BlitTime", iTemp); 
		}
	}
	
	//객체 읽기
	public static GameManager instance
	{
		get
		{
			// The instance is assigned before LoadDataPlayer runs, because CreatePlayerData and
			// the MissionPlayCount setter call the instance getter again and would otherwise build
			// a second object.
			if( null == s_Instance) 
			{ 
				s_Instance = new GameManager();
				s_Instance.LoadDataItem();
				s_Instance.LoadDataPlayer();
				
				s_Instance.StartSelect = false;
				s_Instance.m_iObjective = 0;	
			}
			
			return s_Instance; 
		}
	}
	
	public int Stage
	{
		get
		{
			return m_iStage;
		}
		
		set
		{
			m_iStage = value;
		}
	}
	
	public int Set
	{
		get
		{
			// Zero or negative stored values read as set 1.
			if( 0 >= m_iSet)
				return 1; 
			return m_iSet;
		}
		
		set
		{
			m_iSet = value;
		}
	}
	
	/// <summary>
	/// Scans sets 4 down to 0 for the highest one with any gun purchase and adds 2; with purchases
	/// only in set 3 the result is 5, and with no purchases it is 2, the same as set 0.
	/// </summary>
	public int PurchaseSet
	{
		get
		{
			// 구매한 최대 슈트를 구한다.
			int iSet = 0;
			for( int i = 4; i > -1; i--)
			{
				if( 0 < m_DataGun.GetGunPurchaseCount( i))
				{
					iSet = i;
					break;
				}
			}
			
			iSet += 2;
			
			return iSet;
		}
	}
	
	// 나의 플레이 데이터
	public PlayerData myData
	{
		get { return m_DataPlayer; }
		set { m_DataPlayer = value; }
	}
	
	// 옵션 데이터
	public OptionData optionData
	{
		get { return m_DataOption; }
	}
	
	// 플레이어 생성시 호출
	private void CreatePlayerData()
	{
		// Runs only when no mission has been counted yet: it grants 5 bullet times and 5 grenades,
		// and raising MissionPlayCount from 0 to 1 keeps this from running again.
		instance.BlitTime	= 5;
		instance.Grenade	= 5;

		if( RuntimePlatform.IPhonePlayer == Application.platform)
		{
			LogManager.instance.LevelCount(0);
		}
		MissionPlayCount++;
	}
	
	// 플레이어 데이터 로드
	private void LoadDataPlayer()
	{
		if( 0 == MissionPlayCount)
			CreatePlayerData();
	}

	public int ReportTotalKill( int iTotalKill)
	{
		return m_DataAchievement.ReportTotalKill( iTotalKill);
	}

	public int ReportTotalHeadShot( int iTotalHeadShot)
	{
		return m_DataAchievement.ReportTotalHeadShot( iTotalHeadShot);
	}

	public int ReportTotalHeadShotCombo( int iTotalHeadShotCombo)
	{
		return  m_DataAchievement.ReportTotalHeadShotCombo( iTotalHeadShotCombo);
	}

	public int ReportHellWaveKill( int iHellWaveKill)
	{
		return m_DataAchievement.ReportHellWaveKill( iHellWaveKill);
	}

	public int ReportSRank( int iSRank)
	{
		return m_DataAchievement.ReportSRank( iSRank);
	}
	
	public int ReportGunCollect( int iGun)
	{
		return m_DataAchievement.ReportGunCollect( iGun);
	}

	public int ReportGunMaster( int iGun)
	{
		return m_DataAchievement.ReportGunMaster( iGun);
	}

	// 목표 관련 데이터
	public ArrayList GetArrayObjective( int iSet, int iGroup = -1)
	{
		return m_DataObjective.GetArrayObjective( iSet, iGroup);
	}

	public int GetCurrentGroupNum( int iSet)
	{
		return m_DataObjective.GetCurrentGroupNum( iSet);
	}

	public ArrayList[] TotalObjective()
	{
		return m_DataObjective.TotalObjective();
	}

	public bool IsClearSetObjective( int iSet)
	{
		ArrayList[] arrList = m_DataObjective.TotalObjective();

		// iSet must be a valid index into the objective table; a set with no groups counts as
		// cleared.
		ArrayList alSet = arrList[iSet] as ArrayList;
		for( int iGroup = 0; iGroup < alSet.Count; iGroup++)
		{
			ArrayList alGroup = alSet[iGroup] as ArrayList;
			for( int iElement = 0; iElement< alGroup.Count; iElement++)
			{
				if( !( ( ObjectiveData)alGroup[ iElement]).Success)
					return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Unlike IsClearSetObjective, an empty group counts as not cleared; otherwise every element
	/// must be marked Success.
	/// </summary>
	public bool IsClearObjectiveGroup( int iSet, int iGroup)
	{
		ArrayList alGroup = m_DataObjective.GetArrayObjective( iSet, iGroup);
		if( alGroup.Count == 0)
			return false;

		bool bSuccess = true;
		for( int i = 0; i < alGroup.Count; i++)
		{
			if( !( ( ObjectiveData)alGroup[i]).Success)
			{
				bSuccess = false;
			}
		}

		return bSuccess;
	}

	public void LoadObjectiveData()
	{
		m_DataObjective.LoadObjectiveData();
	}

	public void InitMedal()
	{
		// Checks all 5 sets by 4 groups and stores a medal for each group whose objectives are all
		// met.
		for( int iSet = 0; iSet < 5; iSet++)
		{
			for( int iGroup = 0; iGroup < 4; iGroup++)
			{
				int iStage = iSet + 1;
				int iMission = iGroup + 1;

				instance.SetMedal( iSet, iGroup);
			}
		}
	}

	public int HasMedalCount()
	{
		int iCountMedal = 0;

		for( int iSet = 0; iSet < 5; iSet++)
		{
			for( int iGroup = 0; iGroup < 4; iGroup++)
			{
				int iStage = iSet + 1;
				int iMission = iGroup + 1;
				if( instance.HasMedal( iSet, iGroup))
				{
					iCountMedal++;
				}
			}
		}

		return  iCountMedal++;
	}

	public bool HasMedal( int iSet, int iGroup)
	{
		// With set 0 to 4 and group 0 to 3 each key ends in two single digits, so every pair maps
		// to its own key; only the key's presence is checked, not its value.
		string strKey = "Medal" + iSet.ToString() + iGroup.ToString();

		if( PlayerPrefs.HasKey( strKey))
			return true;

		return false;
	}

	public void SetMedal( int iSet, int iGroup)
	{
		string strKey = "Medal" + iSet.ToString() + iGroup.ToString();

		// A medal is written once when its group is cleared and is never removed here.
		if( IsClearObjectiveGroup( iSet, iGroup))
		{
			if( !PlayerPrefs.HasKey( strKey))
			{
				PlayerPrefs.SetInt( strKey, 1);
			}
		}
	}


	private void LoadDataItem()
	{
		m_DataItem.Init();
	}
	
	public SItem[] ItemData
	{
		get { return m_DataItem.ItemData; }
	}
	
	public SItem GetItem( int iType, int iId)
	{
		return m_DataItem.GetItem( iType, iId);
	}
	
	public SItem GetIdItem( string strProductId)
	{
		return m_DataItem.GetIdItem( strProductId);
	}
	
	public SItem GetLevelUpItem( SItem sItem)
	{
		return m_DataItem.GetLevelUpItem( sItem);
	}

	public ArrayList GetArrSupply()
	{
		return m_DataSupply.GetArrSupply();
	}

	public int HellWaveMaxKill
	{
		get
		{
			return EncryptedPlayerPrefs.GetInt( "HellWaveMaxKill", 0); 
		}
		
		set
		{
			if( HellWaveMaxKill >= value) //큰값만..
				return ;

			EncryptedPlayerPrefs.SetInt( "HellWaveMaxKill", value); 
			LeaderBoardManager.instance.ReportScore( "1016387", instance.HellWaveMaxKill);
		}
	}

	public int GetSetTotalKill( int iSet)
	{
		string strKey = iSet.ToString() + "TotalKill";
		return EncryptedPlayerPrefs.GetInt( strKey, 0); 
	}

	public void SetSetTotalKill( int iSet, int iKill)
	{
		string strKey = iSet.ToString() + "TotalKill";

		// Adds to the stored total rather than replacing it: 40 stored plus 5 kills stores 45.
		int iTemp = iKill + GetSetTotalKill( iSet);
		EncryptedPlayerPrefs.SetInt( strKey, iTemp); 

		// Leaderboard ids are indexed from 0 while sets passed here start at 1, so iSet must be at
		// least 1.
		int iLeader = iSet - 1;
		LeaderBoardManager.instance.ReportScore( LeaderBoardManager.instance.LEADERBOARD_SETTOTALKILL[iLeader], instance.GetSetTotalKill( iSet)); 
	}


	
	public int HellTotalKill
	{
		get
		{
			return EncryptedPlayerPrefs.GetInt( "HellTotalKill", 0); 
		}
		
		set
		{
			if( HellTotalKill >= value) //큰값만..
				return ;

			EncryptedPlayerPrefs.SetInt( "HellTotalKill", value); 
		}
	}

	public int TotalKill
	{
		get
		{
			return EncryptedPlayerPrefs.GetInt( "TotalKill", 0); 
		}
		
		set
		{
			if( TotalKill >= value) //큰값만..
				return ;
			
			EncryptedPlayerPrefs.SetInt( "TotalKill", value); 

			m_DataAchievement.SetCurrentTotalKill( value);
		}
	}
	
	public int HeadShotCombo
	{
		get
		{
			return EncryptedPlayerPrefs.GetInt( "HeadShotCombo", 0); 
		}
		
		// Uses a strict comparison, so an equal value is stored and reported again while only a
		// smaller one is ignored.
		set
		{
			//저장값보다 클때만. 
			if( HeadShotCombo > value) //큰값만..
				return ;
			

			EncryptedPlayerPrefs.SetInt( "HeadShotCombo", value); 
			LeaderBoardManager.instance.ReportScore( "1016407", value);

		}
	}

	public int TotalHeadShot
	{
		get
		{
			return EncryptedPlayerPrefs.GetInt( "TotalHeadShot", 0); 
		}
		
		set
		{
			EncryptedPlayerPrefs.SetInt( "TotalHeadShot", value); 
			m_DataAchievement.SetCurrentTotalHeadShot( value);
		}
	}
	
	public int GetGradeCount( int iGrade)
	{
		return m_DataGun.GetGradeCount( iGrade);
	}
	
	/// <summary>
	/// Sums, over sets 0 to 4, the count returned for level -1, caches it in GameSetting.GunMaster
	/// and returns the cached value.
	/// </summary>
	public int GetGunMasterCount()
	{
		int iGunMaster = 0;
		for( int i = 0; i < 5; i++)
		{
			int iCount = GetGunLevelCount( i, -1);
			iGunMaster += iCount;
		}
		GameSetting.instance.GunMaster = iGunMaster; //달성도 관련 리스트
		return GameSetting.instance.GunMaster;
	}
	
	public int GetBossClearCount()//보스클리어갯수
	{
		int iBossClear	= 0;
		// Each gun can add one for every boss wave that has a recorded grade; a gun graded at
		// waves 10 and 20 but not 30 adds 2.
		int[] arrBossWave= new int[3] { 10, 20, 30};
		
		ArrayList alGunData = m_DataGun.AllGunData;
		for( int iGun = 0; iGun < alGunData.Count; iGun++)
		{
			GunData gData = ( GunData)alGunData[ iGun];
			for( int iBossArray = 0; iBossArray < arrBossWave.Length; iBossArray++)
			{
				int iGrade = GetStgageGrade( gData.strName, arrBossWave[ iBossArray]);
				if( -1 != iGrade)
				{
					iBossClear++;// 보스 다깸..
				}
			}
		}
		return iBossClear;
	}
	
	public int GetSetBossClearCount( int iSet)
	{
		int iBossClear	= 0;
		ArrayList alGunData = m_DataGun.AllGunData;
		for( int iGun = 0; iGun < alGunData.Count; iGun++)
		{
			GunData gData = ( GunData)alGunData[ iGun];
			// Only guns whose category equals iSet count, and only a recorded grade at stage 30
			// adds to the total.
			if( iSet != gData.iCategory)
				continue;
			
			int iGrade = GetStgageGrade( gData.strName, 30);
			if( -1 != iGrade)
			{
				iBossClear++;// 보스 다깸..
			}	
		}
		return iBossClear;
	}
	
	// 전체 슈트의 총 구매횟수
	public int GetGunAllPurchaseCount()
	{
		int iTotal = 0;
		for( int iSet = 0; iSet < 5; iSet++)
		{
			int iCount = GetGunPurchaseCount( iSet);
			iTotal += iCount;
		}
		return iTotal;
	}
	
	public int GetGunPurchaseCount( int iSet)
	{
		return m_DataGun.GetGunPurchaseCount( iSet);
	}
	
	public void SetGunPurchaseCount( int iSet, int iCount)
	{
		m_DataGun.SetGunPurchaseCount( iSet, iCount);
	}
	
	// 퍼펙트로 관통한 세트갯수..
	public int GetPerfectSetClearCount()
	{
		return m_DataGun.GetPerfectSetClearCount();
	}
	
	public GunData GetGunData( string strName = "")
	{
		// An empty name means the currently selected gun in strGun.
		if( string.Empty == strName)
			return m_DataGun.GetGunData( strGun);
		
		return m_DataGun.GetGunData( strName);
	}
	
	public int GetGunLevelCount( int iSet, int iLevel = -1)
	{
		return m_DataGun.GetGunLevel( iSet, iLevel);
	}
	
	
	public string[] GetGunWiki( string strName = "")
	{
		return m_DataGun.GetGunWiki( strName);
	}
	
	// 레벨을 만족하는가?
	public bool CompleteLevel( GunData gData)
	{
		return m_DataGun.CompleteLevel( gData);
	}
	
	public bool CollectGun( GunData gData)
	{
		// A gun counts as collected only when it is purchased and its level requirement is met.
		if( !gData.Purchase)
			return false;
		
		// 현재 통계 레벨로 구할수 있는 총이냐?
		if( !m_DataGun.CompleteLevel( gData))
			return false;
		
		return true;
	}
	
	public int GetMaxLevelGun()
	{
		return m_DataGun.GetMaxLevelCount();
	}
	
	public ArrayList AllGun()
	{
		return m_DataGun.AllGunData;
	}
	
	public bool IsLastLevel( Level lData)
	{		
		// 최종 레벨이냐?
		return m_DataLevel.IsLastLevel( lData);
	}
	
	// 본인 경험치로 얻을 레벨 구하기.
	public Level GetLevel( int iExp)
	{
		return m_DataLevel.GetLevel( iExp);
	}
	
	public void SetBlitTime( bool bItem)
	{
		m_bItem = bItem;
		// Bullet time halves the game speed; turning it off restores normal speed.
		if( true == m_bItem)
		{
			Time.timeScale = 0.5f;
		}
		else
		{
			Time.timeScale = 1.0f;
		}
	}
	
	public float GetGameTime( bool bItem)
	{
		// Callers passing true get the slowed step; others get the step doubled while bullet time
		// is on, so at timeScale 0.5 they keep moving at normal speed.
		if( bItem)
			return Time.deltaTime;
		
		return m_bItem ? Time.deltaTime * 2 : Time.deltaTime;
	}

	public float GetInputTime()
	{
		// At timeScale 0.5 with bullet time on this gives 1/60 * 0.5 * 2 = 1/60, the same step as
		// at normal speed.
		float   fFixTime = GameManager.FIXTIME * Time.timeScale;
		
		if( m_bItem)
			fFixTime *= 2.0f;

		return fFixTime;
	}
	
	// 계급 스트링
	public string GradeToString( GRADE eGrade)
	{
		// Any grade not listed below falls back to "d".
		string strGrade = "d";
		switch( eGrade)
		{
		case GRADE.GRADE_S:
			strGrade = "s";
			break;
		case GRADE.GRADE_A:
			strGrade = "a";
			break;
		case GRADE.GRADE_B:
			strGrade = "b";
			break;
		case GRADE.GRADE_C:
			strGrade = "c";
			break;
		case GRADE.GRADE_D:
			strGrade = "d";
			break;
		}
		
		return strGrade;
	}
	
	// 오브젝트 표시 설정
	public void SetView( GameObject objControl, bool bOn)
	{	
		// The array includes objControl itself, so its own renderer and collider are toggled along
		// with those of its active children.
		Transform[] trArray = objControl.GetComponentsInChildren<Transform>();
		
		foreach( Transform transform in trArray)
		{
			if( transform.gameObject.renderer)
				transform.gameObject.renderer.enabled = bOn;
			
			if( transform.gameObject.collider)
				transform.gameObject.collider.enabled = bOn;
		}
	}
	
	public void SetStageGrade( string strGunName, int iStage, int iGrade)
	{
		// 20, 30(20, 29)
		string strKeyName = strGunName+"Grade"+iStage.ToString();
		// The key joins the gun name, "Grade" and the stage number; a stage with nothing recorded
		// reads back as -1.
		PlayerPrefs.SetInt( strKeyName, iGrade);
	}
	
	public int GetStgageGrade( string strGunName, int iStage)
	{
		// 20, 30(20, 29)
		string strKeyName = strGunName+"Grade"+iStage.ToString();
		return PlayerPrefs.GetInt( strKeyName, -1);
	}
	
	public int LastStage
	{
		get
		{
			// The key depends on strGun, so changing the selected gun changes which stored stage
			// is read or written; the default is stage 1.
			string strKeyName = strGun+"Stage";
			return PlayerPrefs.GetInt( strKeyName, 1);
		}
		
		set
		{
			string strKeyName = strGun+"Stage";
			PlayerPrefs.SetInt( strKeyName, value);
		}
	}

	public bool Test()
	{
		// True on every platform other than iPhone and Android, such as the editor or desktop
		// builds.
		if( RuntimePlatform.IPhonePlayer != Application.platform &&
		   RuntimePlatform.Android != Application.platform)
		{
			return true;
		}
		return false;
	}

	public bool CanBanner
	{
		get
		{
			// On those platforms banners are always allowed; on devices the stored field decides.
			if( true == Test())
				return true;

			return m_bCanBanner;
		}
		
	}

	bool IsTablet()
	{
		return false;
	}
	//---------------------------
	//#### 트위터 관련 ####
	
	public void TwitterFeed( FEEDMESSAGE fFeed, string strTitle)
	{
		
		// When not logged in, only the login dialog is shown; the post is not sent afterward.
		if (TwitterAndroid.isLoggedIn()) 
		{
			TwitterAndroid.postUpdate( "Android FPS Game #IGUNZOMBIE " + strTitle + " link.example/game http://social.example/pages/game-page");
		} 
		else 
		{
			TwitterAndroid.showLoginDialog();
		}


	}
	
	void twoFieldPromptTextEntered( string textOne, string textTwo )
	{
	}
	
	// 일일 트위터 보너스 있냐?
	public bool HasTwitterDayBonus
	{
		get
		{
			//트윗이 처음이냐?
			//2013년 3월 24일(2013-03-24)
			string str = System.DateTime.Now.ToString( "yyyyMMdd");
			int iCurrent = int.Parse( str);
			
			// First run: store a lockout day of 0 and start the counters fresh.
			if( false == UnityEngine.PlayerPrefs.HasKey( "TwitterBonusDay"))
			{
				UnityEngine.PlayerPrefs.SetInt( "TwitterBonusDay", 0); 
				InitTwitterBonus();
			}
			
			int iLast = UnityEngine.PlayerPrefs.GetInt( "TwitterBonusDay", 0); 
			// InitTwitterDay remembers the lockout day for which the counters were last reset;
			// when the stored lockout day changes, the counters reset once and the new day is
			// recorded.
			if( iLast != InitTwitterDay)
			{
				InitTwitterDay = iLast;
				InitTwitterBonus();
			}
			
			// 보너스 지급 가능하면 false로..
			//날짜가 넘어가고 보너스 받을수 있는 상태 트위터 포스팅 횟수가 3회가 넘어가지 않으면..
			if( iCurrent > iLast && CanTwitter && 3 > TwitterBonusDailyCount)
				return false;
			
			// True means no bonus: one is offered only when today is past the lockout day,
			// CanTwitter is set and fewer than 3 bonuses were paid since the last reset.
			return true;
			
		}
		
		set
		{
			// Assigning false does nothing; each true records one payout and clears CanTwitter, so
			// the getter reports no bonus until the counters reset.
			if( true == value)
			{
				// 보너스 횟수 증가
				TwitterBonusDailyCount++;
				CanTwitter = false;
				
				// 일일 보너스 지급 다 끝났으면?
				if( 3 <= TwitterBonusDailyCount)
				{
				
					//표시
					string str = System.DateTime.Now.ToString( "yyyyMMdd");
					int iCurrent = int.Parse( str);
					// After the third payout today becomes the lockout day, so the next getter
					// call resets the counters but keeps reporting no bonus until the date moves
					// past it.
					UnityEngine.PlayerPrefs.SetInt( "TwitterBonusDay", iCurrent); 
				
					// 다시 초기화
					InitTwitterBonus();
				}
			}
		}
	}
	
	/// <summary>
	/// Shared by the first-run and lockout-day-change paths in the getter and by the setter after
	/// the third payout.
	/// </summary>
	private void InitTwitterBonus()
	{
		CanTwitter = true;
		TwitterBonusDailyCount = 0;
	}
	
	/// <summary>
	/// A missing key counts as allowed.
	/// </summary>
	public bool CanTwitter
	{
		get
		{
			if( 0 == UnityEngine.PlayerPrefs.GetInt( "CanTwitter", 1)) 
				return false; 
			return true; 
		}
		
		set
		{
			if( value)
				UnityEngine.PlayerPrefs.SetInt( "CanTwitter", 1); 
			else
				UnityEngine.PlayerPrefs.SetInt( "CanTwitter", 0); 
		}
	}
	
	//상황에 따라서 몇번 했는지..
	public int TwitterBonusDailyCount
	{
		get
		{
			// 받은 보너스
			return UnityEngine.PlayerPrefs.GetInt( "TwitterBonusDailyCount", 0); 
		}
		
		set
		{
			UnityEngine.PlayerPrefs.SetInt( "TwitterBonusDailyCount", value);
		}
	}
	
	//보너스를 몇개 받았는지..
	public int TwitterBonusCount
	{
		get
		{
			// 받은 보너스 
			return UnityEngine.PlayerPrefs.GetInt( "TwitterBonusCount", 0); 
		}
		
		set
		{
			UnityEngine.PlayerPrefs.SetInt( "TwitterBonusCount", value);
		}
	}

	public int TwitterFeedCount
	{
		get
		{
			return UnityEngine.PlayerPrefs.GetInt( "TwitterFeedCount", 0); 
		}
		
		set
		{
			UnityEngine.PlayerPrefs.SetInt( "TwitterFeedCount", value);
		}
	}

	/// <summary>
	/// The stored day the counters were last reset for, defaulting to 1 so that it differs from the
	/// first stored lockout day of 0 and forces a reset on first use.
	/// </summary>
	public int InitTwitterDay
	{
		get
		{
			return UnityEngine.PlayerPrefs.GetInt( "TwitterInitDay", 1); 
		}
		
		set
		{
			UnityEngine.PlayerPrefs.SetInt( "TwitterInitDay", value);
		}
	}
	
	public SnsBonusData GetTwitterBonus()
	{
		return m_DataSnsBonus.GetTwitterBonus( TwitterBonusCount);
	}

	public void CompleteTwitterFeed()
	{
		// The feed count rises on every post even when no bonus is paid.
		TwitterFeedCount++;
		// 보너스 조건을 만족했냐?
		if( HasTwitterDayBonus)
			return;
	
		// 보너스 지급
		SnsBonusData data = m_DataSnsBonus.GetTwitterBonus( TwitterBonusCount);
		// The reward is looked up by the lifetime bonus count before that count is raised, so the
		// n-th payout uses entry n; the Gp setter also reports the new total.
		Gp += data.m_iBonus_Gp;
		instance.Grenade += data.m_iBonus_Granade;
		instance.BlitTime += data.m_iBonus_Bullet;
		// 보너스 횟수 증가
		TwitterBonusCount++;
	
		HasTwitterDayBonus = true;
	}
	
	public void SetTwitter( GameObject objTwitter, bool bResult = false)
	{
		// 보너스를 받았냐?
		if( !HasTwitterDayBonus)
		{
			// 보너스 이미지 교체
			GameObject objBonus = objTwitter.transform.FindChild( "BonusIcon").gameObject;
			
			// Icon and text come from the next bonus the player would receive; the named child
			// objects must exist under objTwitter.
			Texture2D tTex = ( Texture2D)UnityEngine.Resources.Load( GetBonusImageName( GetTwitterBonus()));
			objBonus.renderer.material.mainTexture = tTex;
			
			// 메세지 표시
			ExText exText = objTwitter.transform.FindChild( "balloon").transform.FindChild( "Text_Bonus").GetComponent<ExText>();
			exText.SetText( GetBonusName( GetTwitterBonus()));
			
			// bResult picks which of the two bonus animations plays.
			if( bResult)
				objTwitter.animation.Play( "Twitter_Bonus");
			else
				objTwitter.animation.Play( "Twitter_Bonus2");
		}
		else
		{
			objTwitter.animation.Play( "Twitter");
		}
	}


	//#################################
	//#### 페이스북 코드 ####
	
	// 일일 페이스북 보너스 있냐?
	public bool HasFacebookDayBonus
	{
		get
		{
			//페이스북이 처음이냐?
			//2013년 3월 24일(2013-03-24)
			string str = System.DateTime.Now.ToString( "yyyyMMdd");
			int iCurrent = int.Parse( str);
			
			if( false == UnityEngine.PlayerPrefs.HasKey( "FaceBookBonusDay"))
			{
				UnityEngine.PlayerPrefs.SetInt( "FaceBookBonusDay", 0); 
				InitFacebookBonus();
			}
			
			// Same daily cycle as the Twitter bonus, stored under separate keys.
			int iLast = UnityEngine.PlayerPrefs.GetInt( "FaceBookBonusDay", 1); 
			if( iLast != InitFacebookDay)
			{
				InitFacebookDay = iLast;
				InitFacebookBonus();
			}
		
			// 보너스 지급 가능하면 false로..
			if( iCurrent > iLast && CanFaceBook && 3 > FacebookBonusDailyCount)
				return false;
			
			return true;
			
		}
		
		set
		{
			if( true == value)
			{
				// 보너스 횟수 증가
				FacebookBonusDailyCount++;
				CanFaceBook = false;
				
				// 일일 보너스 지급 다 끝났으면?
				if( 3 <= FacebookBonusDailyCount)
				{
					
					//표시
					string str = System.DateTime.Now.ToString( "yyyyMMdd");
					int iCurrent = int.Parse( str);
					UnityEngine.PlayerPrefs.SetInt( "FaceBookBonusDay", iCurrent); 
				
					// 다시 초기화
					InitFacebookBonus();
				}
			}
		}
	}
	
	public void FacebookFeed( FEEDMESSAGE fFeed, string strTitle, string strCaption, string strDescription)
	{	
		// Only Android opens a post dialog; other platforms do nothing here.
		if (RuntimePlatform.Android==Application.platform ) 
		{
			FacebookAndroid.showPostMessageDialogWithOptions( "http://social.example/pages/game-page", strTitle, "http://images.example/game.png", strCaption);
		} 
	}

	string GetBonusImageName( SnsBonusData fData)
	{
		// The first positive reward wins in the order GP, grenade, bullet time; with none positive
		// the result is an empty string.
		if( 0 < fData.m_iBonus_Gp)
		{
			return "Textures/Items/tweeticon_02";
		}
		else if( 0 < fData.m_iBonus_Granade)
		{
			return "Textures/Items/tweeticon_03";
		}
		else if( 0 < fData.m_iBonus_Bullet)
		{
			return "Textures/Items/tweeticon_04";
		}
		
		return string.Empty;
	}
	
	string GetBonusName( SnsBonusData fData)
	{
		if( 0 < fData.m_iBonus_Gp)
		{
			return fData.m_iBonus_Gp.ToString() + " GP!";
		}
		else if( 0 < fData.m_iBonus_Granade)
		{
			return fData.m_iBonus_Granade.ToString() + " "+Language.Get("ingame_grenade")+"!";
		}
		else if( 0 < fData.m_iBonus_Bullet)
		{
			return fData.m_iBonus_Bullet.ToString() + " "+ Language.Get("ingame_bullettime") + "!";
		}
		
		return string.Empty;
	}

	public void SetFaceBook( GameObject objFaceBook)
	{
		// 보너스를 받았냐?
		if( !GameManager.instance.HasFacebookDayBonus)
		{
			// 보너스 이미지 교체
			GameObject objBonus = objFaceBook.transform.FindChild( "BonusIcon").gameObject;
			
			Texture2D tTex = ( Texture2D)UnityEngine.Resources.Load( GetBonusImageName( GetFaceBookBonus()));
			objBonus.renderer.material.mainTexture = tTex;
			
			// 메세지 표시
			ExText exText = objFaceBook.transform.FindChild( "balloon").transform.FindChild( "Text_Bonus").GetComponent<ExText>();
			exText.SetText( GetBonusName( GetFaceBookBonus()));
			
			// 페이스북 접벽워키 플레이.
			objFaceBook.animation.Play( "Facebook_Bonus");
		}
		else
		{
			objFaceBook.animation.Play( "Facebook");
		}
	}

	public SnsBonusData GetFaceBookBonus()
	{
		return m_DataSnsBonus.GetFaceBookBonus( FacebookBonusCount);
	}

	public void SetFeedBonus(GameObject objFeedBonus, SnsBonusData fData )
	{
		ExText exText = objFeedBonus.transform.FindChild( "Animation").transform.FindChild( "Text_Message").GetComponent<ExText>();
		// setbonus itemmesh change
		GameObject objMayItem =objFeedBonus.transform.FindChild( "Animation").transform.FindChild( "UI_Item").gameObject;
		string strTexture = "Textures/Supply/UI_supplies_01";
		
		// These checks are independent, so a later positive reward overwrites the text and texture
		// set by an earlier one; with no positive reward the text is left as is and the first
		// supply texture is used.
		if( 0 < fData.m_iBonus_Gp)
		{
			exText.SetText( fData.m_iBonus_Gp.ToString() + "GP");
			strTexture = "Textures/Supply/UI_supplies_03";
		}
		if( 0 < fData.m_iBonus_Granade)
		{
			exText.SetText( Language.Get("ingame_grenade"));
			strTexture = "Textures/Supply/UI_supplies_01";
		}
		if( 0 < fData.m_iBonus_Bullet)
		{
			exText.SetText( Language.Get("ingame_bullettime"));
			strTexture = "Textures/Supply/UI_supplies_02";
		}
		
		Texture2D tTex = ( Texture2D)UnityEngine.Resources.Load( strTexture);
		objMayItem.renderer.material. mainTexture = tTex;
		//---------------------
		objFeedBonus.animation.Play( "FeedBonus");
	}
	//페이스북피드 숫자(다이렉트 리포팅 시키자)
	
	public int FacebookFeedCount
	{
		get
		{
			return UnityEngine.PlayerPrefs.GetInt( "FacebookFeedCount", 0); 
		}
		
		set
		{
			UnityEngine.PlayerPrefs.SetInt( "FacebookFeedCount", value);
		}
	}
	
	public void CompleteFaceBookFeed()
	{
		FacebookFeedCount++;
		// Unlike the Twitter path, the feed count is reported to the leaderboard on every post,
		// before the bonus check.
		LeaderBoardManager.instance.ReportScore( "1044007", GameManager.instance.FacebookFeedCount);
		// 보너스 조건을 만족했냐?
		if( HasFacebookDayBonus)
			return;
		
		// 보너스 지급
		SnsBonusData data = m_DataSnsBonus.GetFaceBookBonus( FacebookBonusCount);
		
		// Same payout order as the Twitter feed: reward by lifetime count, raise the count, then
		// record the daily payout.
		Gp += data.m_iBonus_Gp;		
		instance.Grenade += data.m_iBonus_Granade;
		instance.BlitTime += data.m_iBonus_Bullet;
		// 보너스 횟수 증가
		FacebookBonusCount++;
		
		HasFacebookDayBonus = true;
	}
	
	//상황에 따라서 몇번 했는지..
	public int FacebookBonusDailyCount
	{
		get
		{
			return UnityEngine.PlayerPrefs.GetInt( "FacebookBonusDailyCount", 0); 
		}
		
		set
		{
			UnityEngine.PlayerPrefs.SetInt( "FacebookBonusDailyCount", value);
		}
	}
	
	
	//보너스를 몇개 받았는지..
	public int FacebookBonusCount
	{
		get
		{
			// 받은 보너스 
			return UnityEngine.PlayerPrefs.GetInt( "FacebookBonusCount", 0); 
		}
		
		set
		{
			UnityEngine.PlayerPrefs.SetInt( "FacebookBonusCount", value);
		}
	}
	
	private void InitFacebookBonus()
	{
		CanFaceBook = true;
		FacebookBonusDailyCount = 0;
	}
	
	public bool CanFaceBook
	{
		get
		{
			if( 0 == UnityEngine.PlayerPrefs.GetInt( "CanFaceBook", 1)) 
				return false; 
			return true; 
		}
		
		set
		{
			if( value)
				UnityEngine.PlayerPrefs.SetInt( "CanFaceBook", 1); 
			else
				UnityEngine.PlayerPrefs.SetInt( "CanFaceBook", 0); 
		}
	}

	public int InitFacebookDay
	{
		get
		{
			return UnityEngine.PlayerPrefs.GetInt( "FaceBookInitDay", 1); 
		}
		
		set
		{
			UnityEngine.PlayerPrefs.SetInt( "FaceBookInitDay", value);
		}
	}

	public int ClearBonusGp(int iSet, int iCount)
	{
		return m_ClearBonus.GetBonus( iSet, iCount);
	}
	
	public int HellClearBonusGp( int iKill)
	{
		int iBonus = 0;
		// Tiers are checked from the highest down, so 1500 kills falls to the 1000 tier and pays
		// 2000, while fewer than 100 kills pays nothing.
		if( 3000 <= iKill)
		{
			iBonus = 8000;
		}
		else if( 2000 <= iKill)
		{
			iBonus = 5000;
		}
		else if( 1000 <= iKill)
		{
			iBonus = 2000;
		}
		else if( 500 <= iKill)
		{
			iBonus = 1000;
		}
		else if( 300 <= iKill)
		{
			iBonus = 700;
		}
		else if( 100 <= iKill)
		{
			iBonus = 500;
		}
		
		return iBonus;
	}
}
