/*
 * Tracks tiered achievements in seven categories. Each category has an ordered table of id and
 * threshold pairs and a cursor to the first tier not yet cleared. Cleared flags live only in
 * PlayerPrefs under each tier id, so progress survives restarts and the cursors are rebuilt from
 * those flags. Create must run first, because it fills the tables and places every cursor. A
 * Report call works only while LeaderBoardManager says the user is logged in: once the stat
 * reaches the cursor's threshold, it stores the flag, reports the achievement, moves the cursor on
 * and returns that threshold.
 */
using UnityEngine;

public class AchievementDataScript
{
	/// <summary>
	/// One achievement tier: strId is both the PlayerPrefs key for its cleared flag and the id sent
	/// to ReportAchievement, and iCount is the stat value that unlocks it.
	/// </summary>
	private struct SCOUNT
	{
		public string strId;
		public int iCount;


		public SCOUNT(string sId, int iNum)
		{
			strId = sId;
			iCount = iNum;
		}

		/// <summary>
		/// Stores the cleared flag as 1 under strId; the struct keeps no cleared state of its own,
		/// so clearing one copy shows up in every copy with the same id.
		/// </summary>
		public void Clear()
		{
			PlayerPrefs.SetInt(strId, 1);
		}

		public bool IsClear()
		{

			// A missing key reads as 0, so a tier counts as cleared only after a positive value
			// has been stored.
			int iResult = PlayerPrefs.GetInt(strId, 0);
			if(0 < iResult)
				return true;

			return false;
		}	
	}

	/// <summary>
	/// Each category pairs a tier table, ordered by rising iCount, with a cursor holding a copy of
	/// the tier that the next Report call tests.
	/// </summary>
	private SCOUNT[] m_arrTotalKill;
	private SCOUNT m_curTotalKill;
	
	private SCOUNT[] m_arrTotalHeadShot;
	private SCOUNT m_curHeadShot;

	private SCOUNT[] m_arrTotalHeadShotCombo;
	private SCOUNT m_curHeadShotCombo;	
	
	private SCOUNT[] m_arrHellWaveKill;
	private SCOUNT m_curHellWaveKill;

	private SCOUNT[] m_arrSRank;
	private SCOUNT m_curSRank;

	private SCOUNT[] m_arrGunCollect;
	private SCOUNT m_curGunCollect;

	private SCOUNT[] m_arrGunMaster;
	private SCOUNT m_curGunMaster;

	public AchievementDataScript()
	{
	}

	/// <summary>
	/// Builds the tier tables and then positions every cursor; until this runs the arrays are null,
	/// so any SetCurrent call throws NullReferenceException.
	/// </summary>
	public void Create()
	{

        m_arrTotalKill = new SCOUNT[7] 
		{
			new SCOUNT("1461952",100),
			new SCOUNT("1461962",500),
			new SCOUNT("1461972",5000),
			new SCOUNT("1461982",50000),
			new SCOUNT("1461992",100000),
			new SCOUNT("1462002",500000),
			new SCOUNT("1462012",1000000)
		};
		
		
        m_arrTotalHeadShot = new SCOUNT[6] 
		{
			new SCOUNT("1417242",50),
			new SCOUNT("1461902",500),
			new SCOUNT("1461912",1000),
			new SCOUNT("1461922",5000),
			new SCOUNT("1461932",10000),
			new SCOUNT("1461942",100000)
		};
		
		
		
        m_arrTotalHeadShotCombo = new SCOUNT[10] 
		{
			new SCOUNT("1462022",10),
			new SCOUNT("1462032",20),
			new SCOUNT("1462042",30),
			new SCOUNT("1462052",50),
			new SCOUNT("1462062",100),
			new SCOUNT("1462072",200),
			new SCOUNT("1462082",300),
			new SCOUNT("1462092",400),
			new SCOUNT("1462102",500),
			new SCOUNT("1462112",1000)
		};		

        m_arrHellWaveKill = new SCOUNT[12] 
		{
			new SCOUNT("1462122",30),
			new SCOUNT("1462132",100),
			new SCOUNT("1462142",200),
			new SCOUNT("1462152",300),
			new SCOUNT("1462162",400),
			new SCOUNT("1462172",500),
			new SCOUNT("1462182",600),
			new SCOUNT("1462192",700),
			new SCOUNT("1462202",800),
			new SCOUNT("1462212",900),
			new SCOUNT("1462222",1000),
			new SCOUNT("1462232",2000)
		};
		
		
        m_arrSRank = new SCOUNT[5] 
		{
			new SCOUNT("1462292",10),
			new SCOUNT("1462302",20),
			new SCOUNT("1462312",50),
			new SCOUNT("1462322",100),
			new SCOUNT("1462332",150)
		};
		
		
        m_arrGunCollect = new SCOUNT[4] 
		{
			new SCOUNT("1462342",5),
			new SCOUNT("1462352",10),
			new SCOUNT("1462362",15),
			new SCOUNT("1462372",20)
		};
		
		
        m_arrGunMaster = new SCOUNT[6] 
		{
			new SCOUNT("1462382",1),
			new SCOUNT("1462392",3),
			new SCOUNT("1462402",5),
			new SCOUNT("1462412",10),
			new SCOUNT("1462422",15),
			new SCOUNT("1462432",20)
		};

		// Placing the cursors from stored flags skips tiers that were cleared in earlier sessions.
		SetCurrentTotalKill(0);
		SetCurrentTotalHeadShot(0);
		SetCurrentTotalHeadShotCombo(0);
		SetCurrentHellWaveKill();	
		SetCurrentRank();		
		SetCurrentGunCollect();		
		SetCurrentGunMaster();		
	}

	/// <summary>
	/// Points the cursor at the first tier with no stored flag; with flags stored for the 100 and
	/// 500 tiers, the cursor lands on the 5000 tier.
	/// </summary>
	public void SetCurrentTotalKill(int iTotalKill)
	{

		for(int i = 0; i < m_arrTotalKill.Length; i++)
		{
			if( m_arrTotalKill[i].IsClear() )
			{
				continue;
			}
			else
			{
				m_curTotalKill = m_arrTotalKill[i];
				return;
			}
		}

		// When every tier is cleared, the cursor rests on the last tier, whose IsClear is true, so
		// ReportTotalKill then returns 0.
		m_curTotalKill = m_arrTotalKill[m_arrTotalKill.Length - 1];
	}

	/// <summary>
	/// Same first-uncleared scan as SetCurrentTotalKill, run over the headshot table.
	/// </summary>
	public void SetCurrentTotalHeadShot(int iHeadShot)
	{
		for(int i = 0; i < m_arrTotalHeadShot.Length; i++)
		{
			if( m_arrTotalHeadShot[i].IsClear() )
			{
				continue;
			}
			else
			{
				m_curHeadShot = m_arrTotalHeadShot[i];
				return;
			}
		}

		m_curHeadShot = m_arrTotalHeadShot[m_arrTotalHeadShot.Length - 1];		
	}
	
	public void SetCurrentTotalHeadShotCombo(int iHeadShotCombo)
	{
		for(int i = 0; i < m_arrTotalHeadShotCombo.Length; i++)
		{
			if( m_arrTotalHeadShotCombo[i].IsClear() )
			{
				continue;
			}
			else
			{
				m_curHeadShotCombo = m_arrTotalHeadShotCombo[i];
				return;
			}
		}

		m_curHeadShotCombo = m_arrTotalHeadShotCombo[m_arrTotalHeadShotCombo.Length - 1];
	}	
	

	/// <summary>
	/// Same scan again; the remaining SetCurrent methods differ only in the table and cursor they
	/// use.
	/// </summary>
	public void SetCurrentHellWaveKill()
	{

		for(int i = 0; i < m_arrHellWaveKill.Length; i++)
		{
			if( m_arrHellWaveKill[i].IsClear() )
			{
				continue;
			}
			else
			{
				m_curHellWaveKill = m_arrHellWaveKill[i];
				return;
			}
		}

		m_curHellWaveKill = m_arrHellWaveKill[m_arrHellWaveKill.Length - 1];
	}	
	
	public void SetCurrentRank()
	{

		for(int i = 0; i < m_arrSRank.Length; i++)
		{
			if( m_arrSRank[i].IsClear() )
			{
				continue;
			}
			else
			{
				m_curSRank = m_arrSRank[i];
				return;
			}
		}

		m_curSRank = m_arrSRank[m_arrSRank.Length - 1];
	}	
	
	public void SetCurrentGunCollect()
	{

		for(int i = 0; i < m_arrGunCollect.Length; i++)
		{
			if( m_arrGunCollect[i].IsClear() )
			{
				continue;
			}
			else
			{
				m_curGunCollect = m_arrGunCollect[i];
				return;
			}
		}

		m_curGunCollect = m_arrGunCollect[m_arrGunCollect.Length - 1];
	}
	
	public void SetCurrentGunMaster()
	{
		for(int i = 0; i < m_arrGunMaster.Length; i++)
		{
			if( m_arrGunMaster[i].IsClear() )
			{
				continue;
			}
			else
			{
				m_curGunMaster = m_arrGunMaster[i];
				return;
			}
		}

		m_curGunMaster = m_arrGunMaster[m_arrGunMaster.Length - 1];
	}

	/// <summary>
	/// Returns the threshold just cleared, or 0 when the user is not logged in, the current tier is
	/// already cleared, or iTotalKill is below its iCount. Only one tier clears per call: starting
	/// fresh with iTotalKill 600, the first call clears the 100 tier and returns 100, and a second
	/// call with 600 clears the 500 tier and returns 500.
	/// </summary>
	public int ReportTotalKill(int iTotalKill)
	{
		if( false == LeaderBoardManager.instance.IsUserLogIn() )
			return 0;
		
		if(false == m_curTotalKill.IsClear() && m_curTotalKill.iCount <= iTotalKill)
		{
			// The flag is stored before the cursor moves, so the SetCurrentTotalKill scan below
			// skips this tier.
			m_curTotalKill.Clear();
			// Read before SetCurrentTotalKill replaces the cursor, which would otherwise give the
			// next tier's count.
			int iResult = m_curTotalKill.iCount;
			LeaderBoardManager.instance.ReportAchievement(m_curTotalKill.strId, 1.0f * 100 );
			SetCurrentTotalKill(iTotalKill);
			return iResult;
		}
		
		return 0;
	}

	/// <summary>
	/// Same flow as ReportTotalKill, applied to the headshot cursor; the remaining Report methods
	/// repeat it for their own category.
	/// </summary>
	public int ReportTotalHeadShot(int iTotalHeadShot)
	{
		if( false == LeaderBoardManager.instance.IsUserLogIn() )
			return 0;
		
		if(false == m_curHeadShot.IsClear() && m_curHeadShot.iCount <= iTotalHeadShot)
		{
			m_curHeadShot.Clear();
			int iResult = m_curHeadShot.iCount;
			LeaderBoardManager.instance.ReportAchievement(m_curHeadShot.strId, 1.0f * 100 );
			SetCurrentTotalHeadShot(iTotalHeadShot);
			return iResult;
		}
		
		return 0;
	}
	
	public int ReportTotalHeadShotCombo(int iTotalHeadShotCombo)
	{
		if( false == LeaderBoardManager.instance.IsUserLogIn() )
			return 0;
		
		if(false == m_curHeadShotCombo.IsClear() && m_curHeadShotCombo.iCount <= iTotalHeadShotCombo)
		{
			m_curHeadShotCombo.Clear();
			int iResult = m_curHeadShotCombo.iCount;
			LeaderBoardManager.instance.ReportAchievement(m_curHeadShotCombo.strId, 1.0f * 100 );
			SetCurrentTotalHeadShotCombo(iTotalHeadShotCombo);
			return iResult;
		}
		
		return 0;
	}	

	public int ReportHellWaveKill(int iHellWaveKill)
	{
		if( false == LeaderBoardManager.instance.IsUserLogIn() )
			return 0;
		
		if(false == m_curHellWaveKill.IsClear() && m_curHellWaveKill.iCount <= iHellWaveKill)
		{
			m_curHellWaveKill.Clear();
			int iResult = m_curHellWaveKill.iCount;
			LeaderBoardManager.instance.ReportAchievement(m_curHellWaveKill.strId, 1.0f * 100 );
			SetCurrentHellWaveKill();
			return iResult;
		}
		
		return 0;
	}
	
	public int ReportSRank(int iSrank)
	{
		if( false == LeaderBoardManager.instance.IsUserLogIn() )
			return 0;
		
		if(false == m_curSRank.IsClear() && m_curSRank.iCount <= iSrank)
		{
			m_curSRank.Clear();
			int iResult = m_curSRank.iCount;
			LeaderBoardManager.instance.ReportAchievement(m_curSRank.strId, 1.0f * 100 );
			SetCurrentRank();
			return iResult;
		}
		
		return 0;
	}
	
	public int ReportGunCollect(int iGunCollect)
	{
		if( false == LeaderBoardManager.instance.IsUserLogIn() )
			return 0;
		
		if(false == m_curGunCollect.IsClear() && m_curGunCollect.iCount <= iGunCollect)
		{
			m_curGunCollect.Clear();
			int iResult = m_curGunCollect.iCount;
			LeaderBoardManager.instance.ReportAchievement(m_curGunCollect.strId, 1.0f * 100 );
			SetCurrentGunCollect();
			return iResult;
		}
		
		return 0;
	}
	
	public int ReportGunMaster(int iCount)
	{
		if( false == LeaderBoardManager.instance.IsUserLogIn() )
			return 0;
		
		if(false == m_curGunMaster.IsClear() && m_curGunMaster.iCount <= iCount)
		{
			m_curGunMaster.Clear();
			int iResult = m_curGunMaster.iCount;
			LeaderBoardManager.instance.ReportAchievement(m_curGunMaster.strId, 1.0f * 100 );
			SetCurrentGunMaster();
			return iResult;
		}
		
		return 0;		
	}

}
