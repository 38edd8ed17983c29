/*
 * Loads level rows from the Level XML resource into a list kept in file order, then answers level
 * queries against that list. Init must run first. Every query reads the last entry, so an empty
 * list makes them throw. GetLevel and LevelRate both pick the first level whose Score is greater
 * than the given value and fall back to the last level, so Score values act as ascending upper
 * bounds.
 */
using UnityEngine;
using System.Collections;


public class LevelDataScript
{
	ArrayList arrLevelData = new ArrayList();


	public LevelDataScript()
	{

	}

	public void Init()
	{
		LoadLevelData();
	}

	/// <summary>
	/// True only when the given level has the same Id as the last loaded entry.
	/// </summary>
	public bool IsLastLevel(Level lData)
	{
		Level last = (Level)arrLevelData[arrLevelData.Count-1];
		if(lData.iId == last.iId)
		{
			return true;
		}

		return false;
	}

	//분류기호값보다 현재 경험치가 높으면 다음 값으로 넘어가고, 유저가 가지고 있는 Level값으로 함수처리됨.
	public Level GetLevel(int iScore)
	{
		Level level;
		// Returns the first entry whose Score is strictly greater, so a score equal to a threshold
		// moves on to the next entry.
		for(int i = 0; i < arrLevelData.Count; ++i)
		{
			level = (Level)arrLevelData[i];
			if(level.iScore > iScore)
			{
				return level;
			}
		}

		//해당 레벨이 없으면 마지막 레벨 반환.
		return (Level)arrLevelData[arrLevelData.Count-1];
	}

	//경험치 계산.
	public float LevelRate(int iExp)
	{
		Level cur;
		int iCurNum = -1;
		for(int i = 0; i < arrLevelData.Count; ++i)
		{
			cur = (Level)arrLevelData[i];
			if(cur.iScore > iExp)
			{
				iCurNum = i;
				break;
			}
		}

		// -1 means no Score was greater than iExp, so the last level is used.
		if(iCurNum == -1)
		{
			iCurNum = arrLevelData.Count-1;
		}

		int iPrev = iCurNum-1;
		int iCurScore = 0;
		int iPrevScore = 0;

		//현재 레벨과 이전 레벨의 Score로 현재 Exp 구간을 계산.
		Level level = (Level)arrLevelData[iCurNum];
		iCurScore = level.iScore;
		if(0 <= iPrev)
		{
			level = (Level)arrLevelData[iPrev];
			iPrevScore = level.iScore;
		}

		// Example with Scores 100, 250 and 450: iExp 175 picks index 1, giving (175-100)/(250-100)
		// = 0.5. iExp 500 picks index 2, giving (500-250)/200 = 1.25, which is clamped to 1.
		int iCurExp = iExp - iPrevScore;
		int iRangeExp = iCurScore - iPrevScore;
		float fRate = (float)iCurExp / (float)iRangeExp;
		if(1<fRate)
		{
			fRate = 1.0f;
		}
		// A negative rate is only logged and is still returned.
		if(0 > fRate)
		{
			Debug.Log("ErrorExp:" + fRate.ToString() + "_" + iCurExp.ToString() + "_" + iRangeExp.ToString());
		}

		return fRate;
	}



	private void LoadLevelData()
	{
		// The Id, Name, Score, PlusExp and PlusHealth children of each Level element fill one
		// entry. Floats parse with the invariant culture, so a dot decimal works under any device
		// locale.
		TextAsset textAsset = (TextAsset)Resources.Load("Scripts/Level");
		string strXML = textAsset.text;


		TinyXmlReader xml = new TinyXmlReader(strXML);
		while(xml.Read())
		{
			if(xml.tagName == "Level" && xml.isOpeningTag)
			{
				Level lData = new Level();
				while(xml.Read("Level")) 
				{
					if(xml.tagName == "Id" && xml.isOpeningTag)
					{
						lData.iId = System.Convert.ToInt32(xml.content);
					}
					if(xml.tagName == "Name" && xml.isOpeningTag)
					{
						lData.strLevel = System.Convert.ToString(xml.content);
					}
					if(xml.tagName == "Score" && xml.isOpeningTag)
					{
						lData.iScore = System.Convert.ToInt32(xml.content);
					}
					if(xml.tagName == "PlusExp" && xml.isOpeningTag)
					{
						lData.fPlusExp = (float)System.Convert.ToDouble(xml.content, System.Globalization.CultureInfo.InvariantCulture);
					}
					if(xml.tagName == "PlusHealth" && xml.isOpeningTag)
					{
						lData.fPlusHealth = (float)System.Convert.ToDouble(xml.content, System.Globalization.CultureInfo.InvariantCulture);
					}
				}
				arrLevelData.Add(lData);
			}
		}
	}


}
