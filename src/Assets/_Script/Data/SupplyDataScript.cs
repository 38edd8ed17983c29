/*
 * Supply rewards are loaded from the Supply XML resource into a list in file order, and each
 * entry's claimed state is kept in PlayerPrefs. Init must run before GetArrSupply, which hands out
 * the internal list itself, so changes made by callers show up in later reads.
 */
using UnityEngine;
using System.Collections;

public enum eSUPPLY
{
	ALL 		= 0,
	RED_BOX		= 1,
	GRANADE		= 2,
	BULLET		= 3,
	SHIELD		= 4,
	BOMB		= 5,
	/// <summary>
	/// Implicit values continue from 5, so these are 6 to 9 and MAX is 10.
	/// </summary>
	SUPPLY_TUTORIAL_CLEAR,
	SUPPLY_GUNLEVEL_FIRST,
	SUPPLY_RANK_FIRST,
	SUPPLY_STAGECLEAR,
	MAX
}

public struct SupplyData
{
	public int m_iId;
	public eSUPPLY m_eType;
	public int m_iBonus_Granade;
	public int m_iBonus_Bullet;
	public int m_iBonus_Gp;
	public int m_iValue1;
	public int m_iValue2;
	public int m_iValue3;
	public string m_strTitle;

	/// <summary>
	/// Stored under "Supply" plus the id, e.g. id 7 uses "Supply7". Any positive value reads as
	/// true, and setting writes 1 or 0.
	/// </summary>
	public bool Success
	{
		get
		{
			string strDataId = "Supply" + m_iId.ToString();
			if(0 < PlayerPrefs.GetInt(strDataId, 0))
			{
				return true;
			}
			
			return false;
		}
		
		set
		{
			string strDataId = "Supply" + m_iId.ToString();
			if(false == value)
			{
				PlayerPrefs.SetInt(strDataId, 0);
			}
			else
			{
				PlayerPrefs.SetInt(strDataId, 1);
			}
		}
	}
}






public class SupplyDataScript
{
	ArrayList m_arrSupplyData = new ArrayList();


	public SupplyDataScript()
	{

	}

	public void Init()
	{
		LoadSupply();
	}


	public ArrayList GetArrSupply()
	{
		return m_arrSupplyData;
	}


	private void LoadSupply()
	{
		TextAsset textAsset = (TextAsset)Resources.Load("Scripts/Supply");
		string strXML = textAsset.text;
		
		
		TinyXmlReader xml = new TinyXmlReader(strXML);
		while(xml.Read())
		{
			if(xml.tagName == "Supply" && xml.isOpeningTag)
			{
				SupplyData data = new SupplyData();
				while(xml.Read("Supply")) 
				{
					if(xml.tagName == "Id" && xml.isOpeningTag)
					{
						data.m_iId = System.Convert.ToInt32(xml.content);
					}
					if(xml.tagName == "Type" && xml.isOpeningTag)
					{
						// The integer is cast to eSUPPLY as it is, so a number with no matching
						// name is kept as a plain value.
						data.m_eType = (eSUPPLY)System.Convert.ToInt32(xml.content);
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
					if(xml.tagName == "Value1" && xml.isOpeningTag)
					{
						data.m_iValue1 = System.Convert.ToInt32(xml.content);
					}
					if(xml.tagName == "Value2" && xml.isOpeningTag)
					{
						data.m_iValue2 = System.Convert.ToInt32(xml.content);
					}
					if(xml.tagName == "Value3" && xml.isOpeningTag)
					{
						data.m_iValue3 = System.Convert.ToInt32(xml.content);
					}
				}
				bool bIsFirstDesk = data.Success;
				m_arrSupplyData.Add(data);
			}
		}
	}





}
