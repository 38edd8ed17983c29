/*
 * Describes one gun: stats loaded from data plus progress persisted under the gun's name.
 * Purchase, HellWave and HellWaveKill use EncryptedPlayerPrefs under the name plus a suffix, while
 * the kill count uses plain PlayerPrefs under the name plus TotalKill. arrLeveData holds kill
 * thresholds indexed by level, and Level, GetLevel and ExpRate map a kill count onto them. Being a
 * struct, a GunData held in a list or loop variable is a copy, so changes to iTotalKill stay with
 * that copy until SaveTotalKill stores them.
 */
using System.Collections;
using UnityEngine;

public struct GunData
{
    public const float MAX_SPEED = 0.11f;
    public int iId;                           // ID
    public int iCategory;                     // 카테고리
    public string strName;                    // 총이름
    public int iMp;                           // 해금가격
    public int iClearGp;                      // 샵에서 세트 마지막 구입 지급 Gp
	public int iDifficulty;                   // 난이도
	public int iMaxLevel;                     // 총 레벨 수량
    public float fDamage;                     // 공격력
	public int iBullet;                       // 장전 수
	public int iTotalBullet;
	private float fShootingSpeed;              // 발사간격
    public float fDuration;						// 지속시간

    public float fUpgradeDamage;                // 업그레이드 시 증가치
    public int iUpgradeBullet;
    public float fUpgradeShootingSpeed;
    public float fUpgradeDuration;				// 지속시간
    public int iUpgradeTotalBullet;


	public ArrayList arrLeveData;

	private int iBestScore;
	private int iTotalKill;
	
	public bool Purchase
	{
		get{
            string strKeyValue = strName + "Purchase";
            if (EncryptedPlayerPrefs.GetInt(strKeyValue, 0) == 1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		// Acts only on a false-to-true change: assigning false, or true when already stored,
		// returns at once, and the first purchase also runs PurchaseLevel.
		set{
            string strKeyValue = strName + "Purchase";
            
			if( false == value)
				return;
			
            if (EncryptedPlayerPrefs.GetInt(strKeyValue, 0) == 1)
				return;		// 이미 구입한 총이라면 그냥 나간다.

			EncryptedPlayerPrefs.SetInt (strKeyValue, 1);
			
			PurchaseLevel();
		}
	}
	
	public int HellWave
	{
		get{
            string strKeyValue = strName + "HellWave";
            return EncryptedPlayerPrefs.GetInt(strKeyValue, 1);
		}
		set{
            string strKeyValue = strName + "HellWave";
            EncryptedPlayerPrefs.SetInt(strKeyValue, value);
		}
	}
	
	public int HellWaveKill
	{
		get{
            string strKeyValue = strName + "HellWaveKill";
            return EncryptedPlayerPrefs.GetInt(strKeyValue, 0);
		}
		set{
            string strKeyValue = strName + "HellWaveKill";
            EncryptedPlayerPrefs.SetInt(strKeyValue, value);
		}
	}

	private void	PurchaseLevel()
	{
		// Guns outside category 1 start with a kill count equal to the threshold at index
		// iCategory, which is saved at once.
		if( 1 != iCategory )
		{
			iTotalKill = GetLevelKill(iCategory);
			SaveTotalKill ();
		}
	}
	
	public int	TotalKill
	{
		get
		{
			return iTotalKill;
		}
		set
		{
			iTotalKill = value;
		}
	}
	
	public float	Speed
	{
		get{	return fShootingSpeed;	}
		set
		{
			float fValue = value;
			fShootingSpeed = fValue;
		}
	}

	public void	LoadKill()
	{
        string strKeyValue = strName + "TotalKill";		
        iTotalKill = PlayerPrefs.GetInt(strKeyValue, 0);
	}
	

	public void	SaveTotalKill()
	{
        string strKeyValue = strName + "TotalKill";
        PlayerPrefs.SetInt(strKeyValue, iTotalKill);
	}
	
	/// <summary>
	/// Returns the first index whose threshold is at least TotalKill, capped at iMaxLevel. With
	/// thresholds 100, 300 and 600 and iMaxLevel 3, 0 or 100 kills give 0, 150 gives 1, and 700
	/// passes every threshold and gives 3.
	/// </summary>
	public int	Level
	{
		get
		{
			for( int i = 0; i < arrLeveData.Count; i++)
			{
				int iKill = (int)arrLeveData[i];
				if( iKill >= TotalKill)
				{
					if( i >= iMaxLevel )
						return iMaxLevel;

					return i;
				}
			}
			
			int iLast = (int)arrLeveData[iMaxLevel - 1];
			
			if( TotalKill > iLast)
				return iMaxLevel;
			
			return 0;
		}
	}
	
	public int	GetLevelKill(int iLevel)
	{
		if(0 <= iLevel && arrLeveData.Count > iLevel)
		{
			int iKill = (int)arrLeveData[iLevel];
			return iKill;
		}
		
		return 0;
	}
	
	public int	GetLevel(int iKill)
	{
		for( int i = 0; i < arrLeveData.Count; i++)
		{
			int iKillValue = (int)arrLeveData[i];
			if( iKillValue >= iKill)
			{
				if( i >= iMaxLevel )
					return iMaxLevel;
				else
			        return i;
			}
		}

		int iLast = (int)arrLeveData[arrLeveData.Count -1];

		if( iKill > iLast)
			return iMaxLevel;

		return 0;
	}
	
	public float	ShootingSpeed()
	{
		// Converts the interval to a rate truncated to two decimals: an interval of 0.3 gives
		// 3.333, which becomes 333 after the int cast, so the result is 3.33.
		float fResult = (int)((1.0f / fShootingSpeed) * 100.0f) / 100.0f;
		return fResult;
	}
	
	/// <summary>
	/// Reloads the stored kills, then gives progress from the previous level's threshold to the
	/// current one; at level 0 the previous threshold is 0 because GetLevelKill returns 0 for index
	/// -1. With thresholds 100, 300 and 600 and 150 kills, the level is 1 and the result is
	/// (150-100)/(300-100) = 0.25. Results above 1 are clamped, and negative ones are only logged.
	/// </summary>
	public float ExpRate
	{
		get
		{
			LoadKill();
			int iLevel = GetLevel(iTotalKill);
			int iBeforeLevel = (iLevel)-1;
			int iBeforeKill = GetLevelKill(iBeforeLevel);
			int iCurKill = GetLevelKill(iLevel);
			int Value = iTotalKill - iBeforeKill;
			int Total = iCurKill - iBeforeKill;
			
			float fResult = (float)Value / (float)Total;

			if(1 < fResult)
				fResult = 1.0f;
			if(0 > fResult) Debug.Log("Error:" + fResult.ToString() + " " + iBeforeKill.ToString() );
			return fResult;
		}
	}
	
	public bool IsMaxLevel()
	{
		LoadKill();

		if(this.Level >= iMaxLevel)
		{
			return true;
		}
		
		return false;
	}
}
