using UnityEngine;
using System.Collections;

/// <summary>
/// 아이템 데이터 Xml파일 가지고 있는 클래스.
/// UI화면의 Item데이터의 출력 및 게임화면이 제공됨.
/// </summary>
public class ItemDataScript
{
	public const int FIRST_ID = 1;


	ArrayList arrAllItemData = new ArrayList();
	//Type별 장착 아이템. Type 개수는 10개.
	SItem[] m_AllItem 	= new SItem[10];


	/// <summary>
	/// Construction.
	/// </summary>
	public ItemDataScript()
	{
	}


	/// <summary>
	/// Init.
	/// </summary>
	public void Init()
	{
		LoadItemData();
	}

	/// <summary>
	/// 데이터를 구조체 배열에 묶음 처리함.
	/// </summary>
	private void SetItemData()
	{
		for(int i = 0; i < arrAllItemData.Count; ++i)
		{
			//Item타입이 테이블별 ID에 따라서 구분 저장됨.
			SItem data = (SItem)arrAllItemData[i];

			//레벨업 아이템 설정
			if(GameSetting.instance.IsLevelUpItem(data))
			{
				// item holds what this type's slot had before this row, so the purchase check
				// below tests the earlier entry, not data.
				SItem item = m_AllItem[data.iType];

				//type별 ID가 1일 경우는 픽스임. 
				if(ItemDataScript.FIRST_ID == data.iId)
				{
					m_AllItem[data.iType] = data;
				}

				//구매 flag가 활성화되었을 경우에만 Item table에 Type별 ID값 넣어줌.
				if(!item.Purchased)
				{
					// A level-up row past FIRST_ID replaces the slot only when the slot's previous
					// entry was purchased; the FIRST_ID row is already stored above.
					continue;
				}
			}

			//기본장착항목을 제외한 소모성 플래그가 활성화되어있으면 Item에 넣지 않고 Next.
			if(data.bConsume && data.iId != ItemDataScript.FIRST_ID)
			{
				// Consumable rows never occupy a slot, except the FIRST_ID row of a type.
				continue;
			}

			//data를 등록.
			m_AllItem[data.iType] = data;
		}
	}
	/// <summary>
	/// Gets the item.
	/// 타입과 ID로 Item구조체를 찾음.
	/// </summary>
	/// <returns>The item.</returns>
	/// <param name="iType">I type.</param>
	/// <param name="iId">I identifier.</param>
	public SItem GetItem(int iType, int iId)
	{
		for(int i = 0; i < arrAllItemData.Count; ++i)
		{
			//Item타입에 따라 분리할때 사용됨.
			SItem data = (SItem)arrAllItemData[i];
			if(data.iType == iType && data.iId == iId)
			{
				return data;
			}
		}

		//return 0은 처음값.
		return (SItem)arrAllItemData[0];
	}

	/// <summary>
	/// Gets the identifier item.
	/// 인 앱 체크.
	/// </summary>
	/// <returns>The identifier item.</returns>
	/// <param name="strProductId">String product identifier.</param>
	public SItem GetIdItem(string strProductId)
	{
		for(int i = 0; i < arrAllItemData.Count; ++i)
		{
			//Item타입에 따라 분리할때 사용됨.
			SItem data = (SItem)arrAllItemData[i];
			if(data.strProductID == strProductId)
			{
				return data;
			}
		}

		//return 0은 처음값.
		return (SItem)arrAllItemData[0];

	}

	/// <summary>
	/// All the item.
	/// 全アイテムを返す。
	/// </summary>
	/// <returns>The item.</returns>
	public ArrayList AllItem()
	{
		return arrAllItemData;
	}

	/// <summary>
	/// Gets the item data.
	/// </summary>
	/// <value>The item data.</value>
	public SItem[] ItemData
	{
		get
		{
			// Slots are rebuilt on every read and never cleared, so a type with no matching row
			// keeps its earlier entry; iType must be 0 to 9.
			SetItemData();
			return m_AllItem;
		}
	}


	/// <summary>
	/// 레벨업 아이템 변경후 각 무기의 장착 항목을 업데이트.
	/// </summary>
	/// <returns>The level up item.</returns>
	/// <param name="sItem">S item.</param>
	public SItem GetLevelUpItem(SItem sItem)
	{
		if(GameSetting.instance.IsLevelUpItem(sItem))
		{
			if(ItemDataScript.FIRST_ID == sItem.iId)
			{
				return sItem;
			}
			if(GameSetting.instance.IsMaxLevel(sItem) && sItem.Purchased)
			{
				return sItem;
			}

			// Steps back to the entry one ID lower in the same type; if none exists, sItem itself
			// is returned.
			int iId = sItem.iId - 1;
			foreach(SItem item in arrAllItemData)
			{
				if(item.iType == sItem.iType && iId == item.iId)
				{
					return item;
				}
			}
		}
		return sItem;
	}

	private void SetTestItem(ref SItem sItem)
	{
		//테스트 아이템 총기를 구입했을 때 활성화됨.
		string[] arrProductId = new string[0];
		foreach(string strProductId in arrProductId)
		{
			if(sItem.strProductID == strProductId)
			{
				sItem.Purchased = true;
				sItem.Equip = true;
			}
		}
	}

	private void LoadItemData()
	{
		//기본은 안드로이드용 Item파일, 아이폰에서는 애플용 Item파일로 출력.
		string strAddress = "Scripts/ItemAndroid";
		
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			//애플용 Item파일.
			strAddress = "Scripts/Item";
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			//안드로이드용 Item파일.
			strAddress = "Scripts/ItemAndroid";
		}

		// Platforms other than iPhone load the Android file; a missing asset gives null and fails
		// on .text.
		TextAsset textAsset = (TextAsset)Resources.Load(strAddress);
		string strXML = textAsset.text;

		TinyXmlReader xml = new TinyXmlReader(strXML);
		while(xml.Read())
		{
			if(xml.tagName == "Item" && xml.isOpeningTag)
			{
				SItem sItem = new SItem();
				while(xml.Read("Item")) 
				{
					if(xml.tagName == "type" && xml.isOpeningTag)
					{
						sItem.iType = System.Convert.ToInt32(xml.content);
					}
					if(xml.tagName == "id" && xml.isOpeningTag)
					{
						sItem.iId = System.Convert.ToInt32(xml.content);
					}
					if(xml.tagName == "name" && xml.isOpeningTag)
					{
						sItem.strName = System.Convert.ToString(xml.content);
					}
					// The tag spelling must match the XML exactly.
					if(xml.tagName == "prouductId" && xml.isOpeningTag)
					{
						sItem.strProductID = System.Convert.ToString(xml.content);
					}
					if(xml.tagName == "price" && xml.isOpeningTag)
					{
						sItem.strPrice = System.Convert.ToString(xml.content);
					}
					if(xml.tagName == "consume" && xml.isOpeningTag)
					{
						int iTemp = System.Convert.ToInt32(xml.content);
						// Any non-zero value marks the item consumable.
						sItem.bConsume = ( iTemp == 0 ? false : true);
					}
					if(xml.tagName == "count" && xml.isOpeningTag)
					{
						sItem.iPurchaseCount = System.Convert.ToInt32(xml.content);
					}
					if(xml.tagName == "rate" && xml.isOpeningTag)
					{
						// InvariantCulture keeps "0.5" parsing the same on every device locale.
						sItem.fRate = (float)System.Convert.ToDouble(xml.content, System.Globalization.CultureInfo.InvariantCulture);
					}

				}
				// Purchased always starts false; only the test hook below can set it at load time.
				sItem.Purchased = false;

				if(GameManager.instance.Test())
				{
					if(!sItem.bConsume)
					{
						SetTestItem(ref sItem);
					}
				}

				arrAllItemData.Add(sItem);
			}
		}
	}


}
