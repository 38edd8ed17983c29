/*
 * Store item record whose purchased and equipped flags persist in EncryptedPlayerPrefs under
 * strName plus Purchased or Equip.
 */
using UnityEngine;

public struct SItem
{
	public int iType;
	public int iId;
	public string strName;
	public string strProductID;
	public string strPrice;
	public bool bConsume;
	public float fRate;
	public int iPurchaseCount;
	
	public string Address
	{
		get
		{
			// Built from type and id, so iType 2 and iId 5 give store_item2_5_.
			return ("store_item" + iType.ToString() + "_" + iId.ToString() + "_");
		}
	}

	public bool Purchased
	{
		get
		{
			int iResult = EncryptedPlayerPrefs.GetInt(strName + "Purchased", 0);
			if(0 < iResult)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		set
		{
			if(false == value)
			{
				EncryptedPlayerPrefs.SetInt(strName + "Purchased", 0);
			}
			else
			{
				EncryptedPlayerPrefs.SetInt(strName + "Purchased", 1);
			}
		}
	}
	
	public bool Equip
	{
		get
		{
			// Equip reads true only when items are allowed (GameManager.instance.Test() or
			// GameSetting.instance.CAN_ITEM), the item is purchased and its stored flag is
			// positive; the setter writes the flag without these checks.
			if(false == GameManager.instance.Test() && false == GameSetting.instance.CAN_ITEM)
			{
				return false;
			}
			if(true == Purchased)
			{
				int iResult = EncryptedPlayerPrefs.GetInt(strName + "Equip", 0);
				if(0 < iResult)
				{
					return true;
				}
			}
			return false;
		}
		set
		{
			if(false == value)
			{
				EncryptedPlayerPrefs.SetInt(strName + "Equip", 0);
			}
			else
			{
				EncryptedPlayerPrefs.SetInt(strName + "Equip", 1);
			}
		}
	}
	
}
