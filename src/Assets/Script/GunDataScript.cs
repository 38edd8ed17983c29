/*
 * Owns the table of all guns and their descriptive text, both read from XML resources by Init, and
 * answers progress queries over it. LoadGun builds GunData values, restores their kill counts and
 * tallies purchased guns into a five-slot per-set count. LoadGunWiki maps each gun name to eleven
 * text fields. The counting queries combine each gun's Level or IsMaxLevel with stage grades from
 * GameManager.instance.GetStgageGrade, asked per gun name for stages 1 to 30. CompleteLevel
 * decides whether a gun's difficulty tier is unlocked, using the stage-20 grades of the other guns
 * in its set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GunDataScript 
{
    // Gun 데이터
    private ArrayList m_arrGunData = new ArrayList();
    
    /// <summary>
    /// Maps a gun name to MAX_TEXT strings, filled in tag order by LoadGunWiki; a field whose tag
    /// is absent stays null.
    /// </summary>
    private Dictionary<string, string[]> m_arrWiki = new Dictionary<string, string[]>();

    const int MAX_TEXT = 11;

    // 총 세트별 상세 카운트
    private int[] m_arrGunPurchaseCount = new int[5];

    public GunDataScript()
    {
    }

    /// <summary>
    /// Must run once before any other call: a second run appends every gun again, and LoadGunWiki
    /// throws ArgumentException when it adds a name already present. The counts are zeroed first
    /// because LoadGun increments them.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < m_arrGunPurchaseCount.Length; i++)
        {
            m_arrGunPurchaseCount[i] = 0;
        }

        LoadGun();
        LoadGunWiki();
    }

    /// <summary>
    /// Returns a copy of the first gun with that exact name. For an unknown name it returns the
    /// first gun loaded, and it throws when nothing is loaded.
    /// </summary>
    public GunData GetGunData(string strGun)
    {
        foreach (GunData it in m_arrGunData)
        {
            if ( it.strName == strGun)
                return it;
        }

        return (GunData)m_arrGunData[0];
    }

    // 모든 총 데이터를 리턴
    public ArrayList AllGunData
    {
        // The live list, not a copy, so adding or removing through it changes what every query
        // here sees.
        get { return m_arrGunData; }
    }
    
	/// <summary>
	/// Counts guns in set iSet: with the default -1, those at their iMaxLevel, otherwise those
	/// whose Level is at least iLevel. For a set whose guns sit at levels 0, 2 and 5, iLevel 2
	/// gives 2.
	/// </summary>
	public int GetGunLevel(int iSet, int iLevel = -1)
	{
        int iResult = 0;
        foreach (GunData it in m_arrGunData) 
		{
			if( iSet == it.iCategory)
			{
				it.LoadKill();
				if( -1 == iLevel)
				{
					if( it.iMaxLevel <= it.Level)
					{
						++iResult;
					}
				}
				else
				{
		            if( iLevel <= it.Level)
					{
						++iResult;
					}
				}
			}
		}
		return iResult;
	}

	public string[] GetGunWiki(string strGun)
	{
		if (!m_arrWiki.ContainsKey(strGun))
			return null;
		
		return m_arrWiki[strGun];
	}
	
	/// <summary>
	/// No bounds check: an iSet outside 0 to 4 throws IndexOutOfRangeException. LoadGun fills slot
	/// iCategory - 1, so set 1 lives in slot 0.
	/// </summary>
	public int	GetGunPurchaseCount(int iSet)
	{
		return m_arrGunPurchaseCount[iSet];
	}

	public void SetGunPurchaseCount(int iSet, int iCount)
	{
		m_arrGunPurchaseCount[iSet] = iCount;
	}
	
	/// <summary>
	/// Counts guns whose stages 1 to 30 all report grade 4. After the first stage with any other
	/// grade, bNext stays false and the remaining stages are not queried.
	/// </summary>
	public int GetPerfectSetClearCount()
	{
		int iResult = 0;
		foreach (GunData it in m_arrGunData) 
		{
			bool bNext = true;
			for(int i = 0; i < 30; i++)
			{
				if(bNext)
				{
					int iGrade = GameManager.instance.GetStgageGrade(it.strName, i + 1);
					if( 4 != iGrade)
					{
						bNext = false;
					}
				}
			}
			if(true == bNext)
			{
				iResult += 1;
			}
		}
		
		return iResult;
	}

	public int GetMaxLevelCount()
	{
		int iResult = 0;
		foreach (GunData it in m_arrGunData) 
		{
		   if(it.IsMaxLevel())
		   {
				++iResult;
		   }
		}
		return iResult;
	}	
	
	/// <summary>
	/// Counts stages rather than guns: each of stages 1 to 30, for every gun whose iCategory is
	/// below PurchaseSet, adds one when its grade equals iGrade. With PurchaseSet 2 and two
	/// category-1 guns that each have three matching stages, the result is 6.
	/// </summary>
	public int GetGradeCount(int iGrade)
	{
		int iResult = 0;
		foreach (GunData it in m_arrGunData) 
		{
			if( GameManager.instance.PurchaseSet > it.iCategory )	// 해금된 세트만 조사한다.
			{
				for(int i = 0; i < 30; i++)
				{
				   if(iGrade == GameManager.instance.GetStgageGrade(it.strName, i + 1))
				   {
						++iResult;
				   }
				}
			}
		}
		return iResult;		
	}	

    // 총 위키 로드
    private void LoadGunWiki()
    {
        // Dictionary.Add throws ArgumentException on a repeated name. Tag names match exactly, so
        // the lowercase action tag must appear that way in the resource.
        TextAsset asset = (TextAsset)Resources.Load("Scripts/GunWiki");
        string strText = asset.text;
        TinyXmlReader tinyXmlReader = new TinyXmlReader(strText);

        while (tinyXmlReader.Read())
        {
            if (tinyXmlReader.tagName == "GunWiki" && true == tinyXmlReader.isOpeningTag)
            {
                string strName = string.Empty;
                string[] strInfo = new string[MAX_TEXT];

                while (tinyXmlReader.Read("GunWiki"))
                {
                    if (tinyXmlReader.tagName == "Name" && tinyXmlReader.isOpeningTag)
                        strName = Convert.ToString(tinyXmlReader.content);

                    if (tinyXmlReader.tagName == "Type" && tinyXmlReader.isOpeningTag)
                        strInfo[0] = Convert.ToString(tinyXmlReader.content);

                    if (tinyXmlReader.tagName == "Placeoforigin" && tinyXmlReader.isOpeningTag)
                        strInfo[1] = Convert.ToString(tinyXmlReader.content);

                    if (tinyXmlReader.tagName == "Inservice" && tinyXmlReader.isOpeningTag)
                        strInfo[2] = Convert.ToString(tinyXmlReader.content);

                    if (tinyXmlReader.tagName == "Manufacturer" && tinyXmlReader.isOpeningTag)
                        strInfo[3] = Convert.ToString(tinyXmlReader.content);

                    if (tinyXmlReader.tagName == "Weight" && tinyXmlReader.isOpeningTag)
                        strInfo[4] = Convert.ToString(tinyXmlReader.content);
                    
                    if (tinyXmlReader.tagName == "Length" && tinyXmlReader.isOpeningTag)
                        strInfo[5] = Convert.ToString(tinyXmlReader.content);

                    if (tinyXmlReader.tagName == "Barrellength" && tinyXmlReader.isOpeningTag)
                        strInfo[6] = Convert.ToString(tinyXmlReader.content);

                    if (tinyXmlReader.tagName == "action" && tinyXmlReader.isOpeningTag)
                        strInfo[7] = Convert.ToString(tinyXmlReader.content);

                    if (tinyXmlReader.tagName == "Rateoffire" && tinyXmlReader.isOpeningTag)
                        strInfo[8] = Convert.ToString(tinyXmlReader.content);

                    if (tinyXmlReader.tagName == "Effectiverange" && tinyXmlReader.isOpeningTag)
                        strInfo[9] = Convert.ToString(tinyXmlReader.content);

                    if (tinyXmlReader.tagName == "Information" && tinyXmlReader.isOpeningTag)
                        strInfo[10] = Convert.ToString(tinyXmlReader.content);
                }

                m_arrWiki.Add(strName, strInfo);
            }
        }
    }

    // 총 데이터 로드
    private void LoadGun()
    {
		TextAsset asset = (TextAsset)Resources.Load("Scripts/Gun");
		string strText = asset.text;
		TinyXmlReader tinyXmlReader = new TinyXmlReader(strText);
		
		while(tinyXmlReader.Read())
		{
			if(tinyXmlReader.tagName == "Gun"  && true == tinyXmlReader.isOpeningTag)
			{
				GunData gunData = new GunData();
				gunData.arrLeveData = new ArrayList();
				
				// Threshold tags must come in the sequence Lv1, Lv2 and so on: strSource names the
				// next expected tag and advances only when that tag is found, so a missing Lv2
				// causes Lv3 and every later threshold to be ignored. The bare Lv tag holds the
				// difficulty, not a threshold.
				int iValue = 1;
				string strLv = "Lv";
				string strSource = "";
				strSource = strLv + iValue.ToString();				
				
				while(tinyXmlReader.Read("Gun"))
				{
					if(tinyXmlReader.tagName == "id" && true == tinyXmlReader.isOpeningTag)
						gunData.iId = Convert.ToInt32(tinyXmlReader.content);
					
					if(tinyXmlReader.tagName == "category" && true == tinyXmlReader.isOpeningTag)							
						gunData.iCategory = Convert.ToInt32(tinyXmlReader.content);
					
					if(tinyXmlReader.tagName == "name" && true == tinyXmlReader.isOpeningTag)
						gunData.strName = Convert.ToString(tinyXmlReader.content);
					
					if(tinyXmlReader.tagName == "mp" && true == tinyXmlReader.isOpeningTag)
						gunData.iMp = Convert.ToInt32(tinyXmlReader.content);					
					
					if(tinyXmlReader.tagName == "ClearGp" && true == tinyXmlReader.isOpeningTag)
						gunData.iClearGp = Convert.ToInt32(tinyXmlReader.content); 
					
					if(tinyXmlReader.tagName == "Lv" && true == tinyXmlReader.isOpeningTag)
						gunData.iDifficulty = Convert.ToInt32(tinyXmlReader.content);   
					
					if(tinyXmlReader.tagName == "damage" && true == tinyXmlReader.isOpeningTag)
						gunData.fDamage = (float)Convert.ToDouble(tinyXmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
					
					if(tinyXmlReader.tagName == "bullet" && true == tinyXmlReader.isOpeningTag)
						gunData.iBullet = Convert.ToInt32(tinyXmlReader.content); 
					
					if(tinyXmlReader.tagName == "TotalBullet" && true == tinyXmlReader.isOpeningTag)
						gunData.iTotalBullet = Convert.ToInt32(tinyXmlReader.content);
					
					// The shooting interval goes through the Speed setter because its backing
					// field is private.
					if(tinyXmlReader.tagName == "shootingspeed" && true == tinyXmlReader.isOpeningTag)
						gunData.Speed = (float)Convert.ToDouble(tinyXmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
					
					if(tinyXmlReader.tagName == "duration" && true == tinyXmlReader.isOpeningTag)
						gunData.fDuration = (float)Convert.ToDouble(tinyXmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
					
					if(tinyXmlReader.tagName == "UpgradeDamage" && true == tinyXmlReader.isOpeningTag)
						gunData.fUpgradeDamage = (float)Convert.ToDouble(tinyXmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
					
					if(tinyXmlReader.tagName == "UpgradeBullet" && true == tinyXmlReader.isOpeningTag)
						gunData.iUpgradeBullet = Convert.ToInt32(tinyXmlReader.content);
					
					if(tinyXmlReader.tagName == "UpgradeSpeed" && true == tinyXmlReader.isOpeningTag)
						gunData.fUpgradeShootingSpeed = (float)Convert.ToDouble(tinyXmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
					
					if(tinyXmlReader.tagName == "UpgradeDuration" && true == tinyXmlReader.isOpeningTag)
						gunData.fUpgradeDuration = (float)Convert.ToDouble(tinyXmlReader.content, System.Globalization.CultureInfo.InvariantCulture);
					
					if(tinyXmlReader.tagName == "UpgradeTotalBullet" && true == tinyXmlReader.isOpeningTag)
						gunData.iUpgradeTotalBullet = Convert.ToInt32(tinyXmlReader.content);
					
					
					if(tinyXmlReader.tagName == "MaxLevel" && true == tinyXmlReader.isOpeningTag)
						gunData.iMaxLevel = Convert.ToInt32(tinyXmlReader.content);  
					
					if(tinyXmlReader.tagName == strSource && true == tinyXmlReader.isOpeningTag)
					{
						iValue++;
						strSource = strLv + iValue.ToString();
						
						int iExp = Convert.ToInt32(tinyXmlReader.content);
						gunData.arrLeveData.Add(iExp);
					}
				}

			    
				// Category-1 guns with mp 0 are marked purchased on first load, and PurchaseLevel
				// then skips kill seeding because the category is 1.
				if( 1 == gunData.iCategory && 0 == gunData.iMp)
					gunData.Purchase = true;    
				
				// Kills are restored before the value is boxed into the list, which stores a copy,
				// so later changes to gunData would not reach it.
				gunData.LoadKill();

				m_arrGunData.Add(gunData);
			}
		}

        // 세트별 구입 카운트 갯수 파악
        for (int i = 0; i < m_arrGunData.Count; i++)
        {
            GunData gunData = (GunData)m_arrGunData[i];
            bool bPurchase = gunData.Purchase;
            // Uses slot iCategory - 1, so categories must be 1 to 5 or this throws
            // IndexOutOfRangeException.
            if (true == bPurchase)
                m_arrGunPurchaseCount[gunData.iCategory - 1]++;
        }
	}

	public bool	CompleteLevel(GunData gData)	// GUN_EXPERT와 GUN_NIGHTMATR는 잠겨있다. 해당 세트중 딥 미션 하나를 21스테이지 진행해야 풀린다.
	{
		// Normal and hard always unlock; expert and nightmare return false unless their loop finds
		// a match, as does any other difficulty value.
		GUN_LEVEL eLevel = (GUN_LEVEL)gData.iDifficulty;
		switch(eLevel)
		{
		   case GUN_LEVEL.GUN_NORMAL: return true;
		   case GUN_LEVEL.GUN_HARD: return true;
		   case GUN_LEVEL.GUN_EXPERT:
			   {
				   // Expert unlocks once any other gun in the same set has a stage-20 grade above
				   // -1; the gun itself falls into the empty branch and is skipped.
				   foreach (GunData it in m_arrGunData) 
				   {
					   if(it.iCategory == gData.iCategory)
					   {
						   if(it.strName == gData.strName)
						   {
						   }
						   else
						   {
							   // 해당 총의 20스테이지를 한번이라도 진행했다면
							   if(-1 < GameManager.instance.GetStgageGrade(it.strName, 20))
							   {
									return true;
							   }
						   }
					   }
				   }
			   }
		       break;
		   case GUN_LEVEL.GUN_NIGHTMATR:
			   {
				   foreach (GunData it in m_arrGunData) 
				   {
					   if(it.iCategory == gData.iCategory)
					   {
						   if(it.strName == gData.strName)
						   {
						   }
						   else
						   {
							   // Nightmare applies the same stage-20 test, but only to other guns
							   // in the set whose iDifficulty is above 0.
							   if(0 < it.iDifficulty)
							   {
								   // 해당 총의 20스테이지를 한번이라도 진행했다면
								   if(-1 < GameManager.instance.GetStgageGrade(it.strName, 20))
								   {
										return true;
								   }
							   }
						   }
					   }
				   }
			   }
			   break;
		}

		return false;
	}
	
}
