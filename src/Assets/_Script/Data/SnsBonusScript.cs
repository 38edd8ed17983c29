/*
 * Loads two social bonus tables, one per XML resource, into separate lists during Init, then
 * returns entries by index. LoadBonus is shared: it reads the Id, Granade, Bullet and Gp children
 * of each SnsBonus element into one SnsBonusData and appends it in file order. Lookups past the
 * end of a table fall back to a fixed bonus of 100 Gp and nothing else.
 */
using UnityEngine;
using System.Collections;


public struct SnsBonusData
{
	public int m_iId;
	public int m_iBonus_Granade;
	public int m_iBonus_Bullet;
	public int m_iBonus_Gp;
	
	
	public SnsBonusData(int iId, int iBonusGranade, int iBonusBullet, int iBonusGp)
	{
		m_iId = iId;
		m_iBonus_Granade = iBonusGranade;
		m_iBonus_Bullet = iBonusBullet;
		m_iBonus_Gp = iBonusGp;
	}
}


public class SNSBonusScript
{
	ArrayList m_arrFaceBookData = new ArrayList();
	ArrayList m_arrTwitterData = new ArrayList();


	public SNSBonusScript()
	{

	}

	public void Init()
	{
		LoadBonus(m_arrFaceBookData, "Scripts/FacebookBonus");
		LoadBonus(m_arrTwitterData, "Scripts/TwitterBonus");
	}

	/// <summary>
	/// The caller's list is filled in place, so each table needs its own list.
	/// </summary>
	private void LoadBonus(ArrayList arrData, string strName)
	{
		TextAsset textAsset = (TextAsset)Resources.Load(strName);
		string strXML = textAsset.text;
		
		
		TinyXmlReader xml = new TinyXmlReader(strXML);
		while(xml.Read())
		{
			if(xml.tagName == "SnsBonus" && xml.isOpeningTag)
			{
				SnsBonusData data = new SnsBonusData();
				while(xml.Read("SnsBonus")) 
				{
					if(xml.tagName == "Id" && xml.isOpeningTag)
					{
						data.m_iId = System.Convert.ToInt32(xml.content);
					}
					if(xml.tagName == "Granade" && xml.isOpeningTag)
					{
						data.m_iBonus_Granade = System.Convert.ToInt32(xml.content);
					}
					if(xml.tagName == "Bullet" && xml.isOpeningTag)
					{
						data.m_iBonus_Bullet = System.Convert.ToInt32(xml.content);
					}
					if(xml.tagName == "Gp" && xml.isOpeningTag)
					{
						data.m_iBonus_Gp = System.Convert.ToInt32(xml.content);
					}
				}
				arrData.Add(data);
			}
		}
	}

	/// <summary>
	/// Reads elements tagged FacebookBonus rather than SnsBonus and appends them straight to the
	/// Facebook list.
	/// </summary>
	private void LoadFaceBookBonus()
	{
		TextAsset textAsset = (TextAsset)Resources.Load("Scripts/FacebookBonus");
		string strXML = textAsset.text;
		
		
		TinyXmlReader xml = new TinyXmlReader(strXML);
		while(xml.Read())
		{
			if(xml.tagName == "FacebookBonus" && xml.isOpeningTag)
			{
				SnsBonusData data = new SnsBonusData();
				while(xml.Read("FacebookBonus")) 
				{
					if(xml.tagName == "Id" && xml.isOpeningTag)
					{
						data.m_iId = System.Convert.ToInt32(xml.content);
					}
					if(xml.tagName == "Granade" && xml.isOpeningTag)
					{
						data.m_iBonus_Granade = System.Convert.ToInt32(xml.content);
					}
					if(xml.tagName == "Bullet" && xml.isOpeningTag)
					{
						data.m_iBonus_Bullet = System.Convert.ToInt32(xml.content);
					}
					if(xml.tagName == "Gp" && xml.isOpeningTag)
					{
						data.m_iBonus_Gp = System.Convert.ToInt32(xml.content);
					}
				}
				m_arrFaceBookData.Add(data);
			}
		}
	}

	/// <summary>
	/// iCount is a zero-based index: with three loaded entries, 0 to 2 return rows and 3 or more
	/// return the fallback.
	/// </summary>
	public SnsBonusData GetFaceBookBonus(int iCount)
	{
		if(iCount < m_arrFaceBookData.Count)
		{
			return (SnsBonusData)m_arrFaceBookData[iCount];
		}

		// Fallback entry: Id 0, no grenades or bullets, 100 Gp.
		return new SnsBonusData(0, 0, 0, 100);
	}


	public SnsBonusData GetTwitterBonus(int iCount)
	{
		if(iCount < m_arrTwitterData.Count)
		{
			return (SnsBonusData)m_arrTwitterData[iCount];
		}
		
		return new SnsBonusData(0, 0, 0, 100);
	}
}
