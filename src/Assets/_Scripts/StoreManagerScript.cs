/*
 * Runs the store screen: ten item slots sit side by side on this object, which the player drags or
 * steps with arrow buttons and which then snaps to one slot per 480 units. Start builds the slots,
 * shows a random buyable item, settles the results of a failed mission and queues popups in
 * m_arrPopUp. SetPopUp shows one queued popup per call and disables this script until the queue is
 * empty. In each frame Update either animates a snap or reads touch input, never both. Taps on
 * named colliders buy, equip, retry or quit, and ChangeItem redraws every slot and the small-icon
 * bar after each change.
 */
using UnityEngine;
using System;
using System.Collections;

using System.Collections.Generic;

public class StoreManagerScript : MonoBehaviour {
	
	/// <summary>
	/// Width of one slot in world units: slot i sits at local x = i * 480, and each snap moves the
	/// strip by this amount.
	/// </summary>
	const float ITEM_INTERVAL = 480.0f;
	
	public AudioClip m_sndSelect;
	
	public GameObject m_objSlot;
	public GameObject m_objSmallItem;
	public GameObject m_objBarScroll;
	
	/// <summary>
	/// Horizontal finger travel since the touch began. Under 6 units at release counts as a tap;
	/// anything more is a drag that ends in a snap.
	/// </summary>
	float fDeltaX;
	Vector2 touchPosition;
	/// <summary>
	/// Strip position when the current touch or scroll started; drag offsets and snap targets are
	/// measured from it.
	/// </summary>
	Vector3 m_vBasePosition;
	/// <summary>
	/// World x limits of the strip: at m_vRight the first item is shown, and m_vLeft lies 9 slots
	/// further left, where the last item is shown.
	/// </summary>
	Vector3 m_vLeft;
	Vector3 m_vRight;
	Vector3 m_vMove;
	
	/// <summary>
	/// True while AutoScroll moves the strip toward m_vTarget; Update skips input during that time.
	/// </summary>
	bool m_bScroll;
	float m_fScrollSpeed;
	float m_fDir;
	/// <summary>
	/// Duration of each snap scroll in seconds; ButtonScroll derives the scroll speed from it.
	/// </summary>
	float m_fTime = 0.15f;
	Vector3 m_vTarget;
	
	GameObject[] m_arrItemSlot = new GameObject[10];
	
	float m_fTouchTime;
	
	SItem[] m_arrItemData;
	SItem m_Item;
	
	int m_iSelectItem;
	bool m_bTouch;
	
	ArrayList m_arrSmallItem = new ArrayList();
	
	public Vector3 VSmallITem = new Vector3(367, -21, -12);
	
	// < Tutorial > ----------------------
	
	public bool bTestGunUpgrade = false;
	public bool bTestMedal = false;
	public bool bTestObjectivePopUp = false;
	
	/// <summary>
	/// Pending popups keyed by name. Only the keys are used here, and SetPopUp takes them in a
	/// fixed order.
	/// </summary>
	Dictionary<string, bool> m_arrPopUp = new Dictionary<string, bool>();
	
	public GameObject m_objPopUpGunUpgrade;
	public GameObject m_objPopUpMedal;
	public GameObject m_objPopUpObjective;
	
	public GameObject m_objObjective;
	
	/// <summary>
	/// Objective list for the current set fetched with index -1; SetObjective and the Medal reward
	/// read it.
	/// </summary>
	ArrayList m_arrObjective;
	
	float m_fPurchaseTime;
	bool m_bPurchase;
	
	// </ Tutorial > ----------------------
	
	void CreateItemSlot()
	{
		// AutoScroll moves by Time.deltaTime, which follows the time scale, so the scale is reset
		// to 1 here.
		Time.timeScale = 1;
		
		Vector3 vPosition = new Vector3(0.0f, 0.0f, 0.0f);
		
		m_arrItemData = GameManager.instance.ItemData;
		
		// Exactly ten slots are built, so ItemData must hold at least ten entries.
		for (int i = 0; 10 > i; i++)
		{
			SItem Item = m_arrItemData[i];
			
			vPosition.x = i * ITEM_INTERVAL;
			
			GameObject objInstance = (GameObject)Instantiate(m_objSlot);
			m_arrItemSlot[i] = objInstance;
			objInstance.transform.parent = transform;
			objInstance.transform.localPosition = vPosition;
			
			objInstance.transform.FindChild("StoreItem").renderer.material.mainTexture = GameSetting.instance.ItemIconTex(true, Item.iType);
			
			// Slots whose item has no small icon hide the StoreItemSmall child instead of giving
			// it a texture.
			if (GameSetting.instance.HasSmallIcon(Item))
			{
				objInstance.transform.FindChild("StoreItemSmall").renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false, Item.iType);
			}
			else
			{
				GameManager.instance.SetView(objInstance.transform.FindChild("StoreItemSmall").gameObject, false);
			}
		}
		
		m_vRight = new Vector3(240, -168, -1);
		// m_vLeft.x = 240 - 480 * 9 = -4080, which brings the tenth slot to the place the first
		// slot has at x = 240.
		m_vLeft = m_vRight; m_vLeft.x -= ITEM_INTERVAL * 9;
	}
	
	/// <summary>
	/// Clamps the selection to 0..9, caches that item in m_Item and tells the scroll bar which slot
	/// is shown.
	/// </summary>
	void SetCurrentItem()
	{
		if (0 > m_iSelectItem)
		{
			m_iSelectItem = 0;
		}
		
		if (10 <= m_iSelectItem)
		{
			m_iSelectItem = 9;
		}
		
		m_Item = m_arrItemData[m_iSelectItem];
		
		m_objBarScroll.SendMessage("SetNum", m_iSelectItem);
	}
	
	// Use this for initialization
	void Start () {
		// The slots must exist before ChangeItem fills in their text and SetItemPosition moves the
		// strip.
		CreateItemSlot();
		ChangeItem();
		
		m_bScroll = false;
		m_iSelectItem = 0;
		
		// Replaces the 0 above with a random index and moves the strip to it, so m_vBasePosition
		// must be read after this call.
		SetItemPosition();
		
		m_vBasePosition = transform.position;
		
		m_bTouch = false;
		
		m_bPurchase = false;
		
		// < Google IAP Android Event >
		
		IABAndroidManager.purchaseSucceededEvent += AndroidPurchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent += AndroidPurchaseCancelledEvent;
		IABAndroidManager.purchaseFailedEvent    += AndroidPurchaseFailedEvent;
		
		// </ Google IAP Android Event >
		
		m_arrObjective = GameManager.instance.GetArrayObjective(GameManager.instance.Set - 1, -1);
		
		// On platforms other than Android and iPhone, the inspector test flags queue popups so
		// each one can be triggered without earning it. ContainsKey keeps Add from throwing on a
		// repeated key.
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
		{
			if (bTestGunUpgrade && !m_arrPopUp.ContainsKey("LevelUp"))
			{
				m_arrPopUp.Add("LevelUp", true);
			}
			
			if (bTestMedal && !m_arrPopUp.ContainsKey("Medal"))
			{
				m_arrPopUp.Add("Medal", true);
			}
			
			if (bTestObjectivePopUp && !m_arrPopUp.ContainsKey("Objective"))
			{
				m_arrPopUp.Add("Objective", true);
			}
		}
		
		// < Mission >
		
		if (!GameManager.instance.m_bMissionFailed)
		{
			GameObject objRevenge = GameObject.Find("Revenge").gameObject;
			GameManager.instance.SetView(objRevenge, false);
		}
		else
		{
			GunData GD = GameManager.instance.GetGunData(string.Empty);
			
			int iDieKillCount = GameManager.instance.m_DataGame.iCountZombieKill;
			
			GD.LoadKill();
			int iUserXPNow = GD.TotalKill;
			// Example: 90 saved kills plus 20 from this run gives 110. If GetLevel(110) is above
			// GetLevel(90), a LevelUp popup is queued.
			int iTotalKill = GD.TotalKill + iDieKillCount;
			
			int iLevelNow = GD.GetLevel(iUserXPNow);
			int iNextLevel = GD.GetLevel(iTotalKill);
			
			if (iLevelNow < iNextLevel && !m_arrPopUp.ContainsKey("LevelUp"))
			{
				m_arrPopUp.Add("LevelUp", true);
			}
			
			GD.TotalKill = iTotalKill;
			GD.SaveTotalKill();
			
			// Gun-level objectives are checked against the new level, after the kill total has
			// been saved.
			ObjectiveGunLevel(iNextLevel);
			
			// The clear flag is consumed: it is reset to false, so each raised flag queues the
			// Objective popup only once.
			if (GameSetting.instance.OBJECTIVE_CLEAR)
			{
				if (!m_arrPopUp.ContainsKey("Objective"))
				{
					m_arrPopUp.Add("Objective", true);
				}
				
				GameSetting.instance.OBJECTIVE_CLEAR = false;
			}
		}
		
		// SetObjective may queue Medal from the objective states updated above. SetPopUp then
		// shows the first queued popup or, if none is queued, enables this script.
		SetObjective();
		
		ChangeUserMp();
		
		SetPopUp();
	}
	
	/// <summary>
	/// Rebuilds the icon row on Bar_Upper from scratch. Old icons are destroyed first, then the
	/// grenade (item 7) and bullet-time (item 6) icons are placed, followed by each item that has a
	/// small icon, from the last index down to 0, each in its level-up form.
	/// </summary>
	void ChanageSmalItem()
	{
		if (0 < m_arrSmallItem.Count)
		{
			for (int i = 0; i < m_arrSmallItem.Count; i++)
			{
				GameObject objDestory = (GameObject)m_arrSmallItem[i];
				Destroy(objDestory);
			}
			
			m_arrSmallItem.Clear();
		}
		
		SItem[] arrItem = GameManager.instance.ItemData;
		
		int iCount = 0;
		GameObject objInsert = GameObject.Find("Bar_Upper").gameObject;
		
		SItem ItemGrenade = arrItem[7];
		// These two calls pass the owned counts from GameManager, while the loop below passes each
		// item's iId as the count argument.
		CreateSmallIcon(ref iCount, GameManager.instance.Grenade, ItemGrenade);
		
		SItem ItemBullTime = arrItem[6];
		CreateSmallIcon(ref iCount, GameManager.instance.BlitTime, ItemBullTime);
		
		for (int i = arrItem.Length - 1; i > -1; i--)
		{
			SItem Idata = arrItem[i];
			
			Idata = GameManager.instance.GetLevelUpItem(Idata);
			
			if (!GameSetting.instance.HasSmallIcon(Idata))
			{
				continue;
			}
			
			CreateSmallIcon(ref iCount, Idata.iId, Idata);
		}
	}
	
	/// <summary>
	/// Places one icon 30 units left of the previous one: iCount values 0, 1 and 2 give x = 367,
	/// 337 and 307. iCount is advanced through ref for the next call.
	/// </summary>
	void CreateSmallIcon(ref int iCount, int iIConCount, SItem Idata)
	{
		GameObject objInsert = GameObject.Find("Bar_Upper").gameObject;
		
		GameObject objInstance = (GameObject)Instantiate(m_objSmallItem);
		
		Vector3 vPosition = VSmallITem;
		vPosition.x -= iCount * 30;
		
		// The world position is set before parenting, and assigning transform.parent keeps that
		// world position.
		objInstance.transform.position = vPosition;
		objInstance.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false, Idata.iType);
		objInstance.transform.parent = objInsert.transform;
		
		GameSetting.instance.SetIconCount(Idata, objInstance);
		
		m_arrSmallItem.Add(objInstance);
		
		iCount++;
	}
	
	/// <summary>
	/// Queues a Medal popup when every objective in m_arrObjective is marked Success (also true
	/// when the list is empty) and the medal for the current group is not yet held.
	/// </summary>
	void SetObjective()
	{
		bool bSuccess = true;
		
		for (int i = 0; i < m_arrObjective.Count; i++)
		{
			ObjectiveData objData = (ObjectiveData)m_arrObjective[i];
			
			if (!objData.Success)
			{
				bSuccess = false;
			}
		}
		
		if (bSuccess)
		{
			int iSet = GameManager.instance.Set - 1;
			int iGroup = GameManager.instance.GetCurrentGroupNum(iSet);
			
			if (!GameManager.instance.HasMedal(iSet, iGroup) && !m_arrPopUp.ContainsKey("Medal"))
			{
				m_arrPopUp.Add("Medal", true);
			}
		}
	}
	
	/// <summary>
	/// Shows at most one queued popup per call, in the order Objective, LevelUp, Medal, BulletTime,
	/// Gp, Grenade, removing its key and disabling this script. With nothing queued, it refreshes
	/// the Gp text and the slots and re-enables the script.
	/// </summary>
	void SetPopUp()
	{
		if (0 < m_arrPopUp.Count)
		{
			if (m_arrPopUp.ContainsKey("Objective"))
			{
				m_objPopUpObjective.SendMessage("SetControl", gameObject);
				m_objPopUpObjective.SendMessage("SetScript", true);
				SetScript(false);
				
				m_arrPopUp.Remove("Objective");
			}
			else if (m_arrPopUp.ContainsKey("LevelUp"))
			{
				m_objPopUpGunUpgrade.SendMessage("SetControl", gameObject);
				m_objPopUpGunUpgrade.SendMessage("SetScript", true);
				SetScript(false);
				
				m_arrPopUp.Remove("LevelUp");
			}
			else if (m_arrPopUp.ContainsKey("Medal"))
			{
				m_objPopUpMedal.SendMessage("SetControl", gameObject);
				m_objPopUpMedal.SendMessage("SetScript", true);
				SetScript(false);
				
				m_arrPopUp.Remove("Medal");
				
				// The Medal reward comes from the first objective in the list: its Gp if that is
				// positive, otherwise its experience if that is positive, never both.
				ObjectiveData objData = (ObjectiveData)m_arrObjective[0];
				
				if (0 < objData.iGp)
				{
					GameManager.instance.Gp += objData.iGp;
				}
				else if (0 < objData.iExp)
				{
					GameManager.instance.UserExp += objData.iExp;
				}
			}
			else if (m_arrPopUp.ContainsKey("BulletTime"))
			{
				// Consumable popups are loaded from Resources and are also given the main camera.
				GameObject objInstanceTut = (GameObject)Instantiate(Resources.Load("Common/Popup/StorePopup_BulletTime"));
				objInstanceTut.SendMessage("SetControl", gameObject);
				objInstanceTut.SendMessage("SetCamera", Camera.main);
				SetScript(false);
				
				m_arrPopUp.Remove("BulletTime");
			}
			else if (m_arrPopUp.ContainsKey("Gp"))
			{
				GameObject objInstanceTut = (GameObject)Instantiate(Resources.Load("Common/Popup/StorePopup_Gp"));
				objInstanceTut.SendMessage("SetControl", gameObject);
				objInstanceTut.SendMessage("SetCamera", Camera.main);
				SetScript(false);
				
				m_arrPopUp.Remove("Gp");
			}
			else if (m_arrPopUp.ContainsKey("Grenade"))
			{
				GameObject objInstanceTut = (GameObject)Instantiate(Resources.Load("Common/Popup/StorePopup_Grenade"));
				objInstanceTut.SendMessage("SetControl", gameObject);
				objInstanceTut.SendMessage("SetCamera", Camera.main);
				SetScript(false);
				
				m_arrPopUp.Remove("Grenade");
			}
		}
		else
		{
			ChangeUserMp();
			ChangeItem();
			SetScript(true);
		}
	}
	
	/// <summary>
	/// Checks the not-yet-complete kind 3 objectives in lists 0 to 3 of the current set. An
	/// objective is met when iValue1 is at most iLevel and either iValue2 is negative or
	/// GetGunLevelCount returns at least iValue2; for example, with level 5, iValue1 3 and iValue2
	/// 2, a count of 2 or more is needed. Each objective met is marked and announced through
	/// m_objObjective.
	/// </summary>
	void ObjectiveGunLevel(int iLevel)
	{
		for (int i = 0; i < 4; i++)
		{
			ArrayList arrObjective = GameManager.instance.GetArrayObjective(GameManager.instance.Set - 1, i);
			
			for (int j = 0; j < arrObjective.Count; j++)
			{
				ObjectiveData objData = (ObjectiveData)arrObjective[j];
				
				if (objData.iKind != 3 || objData.Success)
				{
					continue;
				}
				
				if (objData.iValue1 <= iLevel)
				{
					if (0 <= objData.iValue2)
					{
						int iGunLevelCount = GameManager.instance.GetGunLevelCount(GameManager.instance.Set, objData.iValue1);
						
						if (objData.iValue2 <= iGunLevelCount)
						{
							objData.Success = true;
							m_objObjective.SendMessage("NotificationObjective", Language.Get(objData.AddressStr));
						}
					}
					else
					{
						objData.Success = true;
						m_objObjective.SendMessage("NotificationObjective", Language.Get(objData.AddressStr));
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Disabling this component stops Update, so neither input nor scrolling runs while a popup is
	/// open.
	/// </summary>
	void SetScript(bool bOn)
	{
		StoreManagerScript objScript = GetComponent("StoreManagerScript") as StoreManagerScript;
		
		objScript.enabled = bOn;
		
		if (bOn)
		{
			ChangeItem();

			// The current ad is destroyed and a new one requested, with 0.0 normally and 30.0
			// after a failed mission.
			GameSetting.instance.DestoryAd();
			
			if (!GameManager.instance.m_bMissionFailed)
			{
				GameSetting.instance.Ad(0.0f);
			}
			else
			{
				GameSetting.instance.Ad(30.0f);
			}
		}
	}
	
	void ChangeUserMp()
	{
		TextMesh Gp = GameObject.Find("Text_NumGp").GetComponent<TextMesh>();
		Gp.text = GameManager.instance.Gp.ToString();
	}
	
	/// <summary>
	/// Clears the failed-mission flag so the next store visit hides Revenge again. Detaches the
	/// handlers added in Start so the static IAP events stop calling this destroyed object.
	/// </summary>
	void OnDestroy()
	{
		GameManager.instance.m_bMissionFailed = false;

		IABAndroidManager.purchaseSucceededEvent -= AndroidPurchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent -= AndroidPurchaseCancelledEvent;
		IABAndroidManager.purchaseFailedEvent    -= AndroidPurchaseFailedEvent;
	}
	
	/// <summary>
	/// Grants a non-consumable item by marking it both bought and equipped.
	/// </summary>
	void SuccesNonConsumable(SItem sItem)
    {
        sItem.Purchased = true;
		sItem.Equip = true;
    }
	
	/// <summary>
	/// Failure and cancel paths, both the Android and the other handlers, only clear m_bPurchase.
	/// </summary>
	void ItemPurchaseFail(string strMessage)
	{
		m_bPurchase = false;
	}
	
	// < Android Event >
	
	void AndroidPurchaseFailedEvent(string productId)
    {
        m_bPurchase = false;
    }
	
	// </ Android Event >
	
	void ItemPurchaseCancel(string strMessage)
	{
		m_bPurchase = false;
	}
	
	// < Android Event >
	
	void AndroidPurchaseCancelledEvent(string productId)
	{
		m_bPurchase = false;
	}
	
	// </ Android Event >
	
	void ItemPurchaseSuccessful(string productIdentifier, string receipt, int quantity)
	{
		PurchaseSucceededEvent(productIdentifier);
	}
	
	// < Android Event >
	
	void AndroidPurchaseSucceededEvent(string productId)
    {
		PurchaseSucceededEvent(productId);
    }
	
	// </ Android Event >
	
	void PurchaseSucceededEvent(string productId)
	{
		ChangeItem();
		SetCurrentItem();
		
		m_bPurchase = false;
	}
	
	/// <summary>
	/// Picks a random starting item from the consumables and the unbought non-consumables, then
	/// shifts the strip left by 480 per index; index 3 moves it 1440 units. RandomRange with int
	/// arguments excludes its upper bound, so the pick stays inside arrRandom.
	/// </summary>
	void SetItemPosition()
	{
		ArrayList arrRandom = new ArrayList();
		
		for (int i = 0; i < m_arrItemData.Length; i++)
		{
			SItem Data = m_arrItemData[i];
			
			if (Data.bConsume)
			{
				arrRandom.Add(i);
			}
			else
			{
				// Non-Consume
				
				if (!Data.Purchased)
				{
					arrRandom.Add(i);
				}
			}
		}
		
		int iRandom = UnityEngine.Random.RandomRange(0, arrRandom.Count);
		m_iSelectItem = (int)arrRandom[iRandom];
		
		Vector3 vPosition = transform.position;
		vPosition.x -= ITEM_INTERVAL * m_iSelectItem;
		
		transform.position = vPosition;
		
		SetCurrentItem();
	}
	
	/// <summary>
	/// An unbought item is either granted at once when GameManager.Test() is true or passed to
	/// GameSetting.PurchaseItem by product ID. A bought item just flips Equip.
	/// </summary>
	void ItemNonConsume()
	{
		if (!m_Item.Purchased)
		{
			if (GameManager.instance.Test())
			{
				SuccesNonConsumable(m_Item);
				ChangeItem();
				SetCurrentItem();
			}
			else
			{
				GameSetting.instance.PurchaseItem(m_Item.strProductID);
			}
		}
		else
		{
			m_Item.Equip = !m_Item.Equip;
		}
	}
	
	/// <summary>
	/// Redraws all ten slots from ItemData. Each slot starts with Sold Out, the Gp icon, the amount
	/// and the equip texts hidden, then gets its name, price and five description lines from
	/// Language.
	/// </summary>
	void ChangeItem()
	{
		m_arrItemData = GameManager.instance.ItemData;
		
		for (int i = 0; 10 > i; i++)
		{
			SItem Data = m_arrItemData[i];
			
			GameObject objItemSlot = m_arrItemSlot[i];
			
			ExText ItemName = objItemSlot.transform.FindChild("Text_ItemName").GetComponent<ExText>();
			ItemName.SetText(Language.Get(Data.strName));
			
			ExText ItemPrice = objItemSlot.transform.FindChild("Text_ItemPrice").GetComponent<ExText>();
			ItemPrice.SetText(Data.strPrice);
			
			objItemSlot.transform.FindChild("Text_SoldOut").renderer.enabled = false;
			objItemSlot.transform.FindChild("Gp").renderer.enabled = false;
			
			// Slots 6 and 7 show the Gp icon.
			if (6 == i || 7 == i)
			{
				objItemSlot.transform.FindChild("Gp").renderer.enabled = true;
			}
			
			// The price text is shown only for non-consumables.
			GameManager.instance.SetView(objItemSlot.transform.FindChild("Text_ItemPrice").gameObject, !Data.bConsume);
			
			GameObject objEquip = objItemSlot.transform.FindChild("Store_Equip").gameObject;
			GameManager.instance.SetView(objEquip, Data.Equip);
			
			GameObject objAmount = objItemSlot.transform.FindChild("Text_Amount").gameObject;
			objAmount.renderer.enabled = false;
			
			GameObject objTextEquip = objItemSlot.transform.FindChild("Text_Equip").gameObject;
			objTextEquip.renderer.enabled = false;
			
			GameObject objShadowEquip = objItemSlot.transform.FindChild("Text_EquipShadow").gameObject;
			objShadowEquip.renderer.enabled = false;
			
			for (int j = 1; j <= 5; j++)
			{
				ExText ItemContents = objItemSlot.transform.FindChild("Text_Item" + j).GetComponent<ExText>();
				ExText ItemContentsShadow = objItemSlot.transform.FindChild("Text_Item" + j + "Shadow").GetComponent<ExText>();
				
				// The description keys are Address followed by 1 to 5.
				ItemContents.SetText(Language.Get(Data.Address + j));
				ItemContentsShadow.SetText(Language.Get(Data.Address + j));
			}
			
			if (!Data.bConsume)
			{
				// Non-consumables are drawn in their level-up form, so the bought and equipped
				// states below come from that item.
				Data = GameManager.instance.GetLevelUpItem(Data);
				
				if (Data.Purchased)
				{
					ExText equipText = objEquip.transform.FindChild("Text_Equip").GetComponent<ExText>();
					ExText equipShadow = objEquip.transform.FindChild("Text_EquipShadow").GetComponent<ExText>();
					
					// iType 9 keeps the equip button hidden and shows only the Equip text.
					if (9 == Data.iType) //  EQ_MSHIELD_LEVEL
					{
						GameManager.instance.SetView(objEquip, false);
						objTextEquip.renderer.enabled = true;
					}
					else
					{
						GameManager.instance.SetView(objEquip, true);
						objTextEquip.renderer.enabled = Data.Equip;
						objShadowEquip.renderer.enabled = Data.Equip;
						
						if (Data.Equip)
						{
							equipText.SetText(Language.Get("store_unequip"));
							equipShadow.SetText(Language.Get("store_unequip"));
						}
						else
						{
							equipText.SetText(Language.Get("store_equip"));
							equipShadow.SetText(Language.Get("store_equip"));
						}
					}
					
					// A bought item is shown as sold out, with its buy button and price hidden,
					// when it has no level-up or is already at the max level.
					if (!GameSetting.instance.IsLevelUpItem(Data))
					{
						GameManager.instance.SetView(objItemSlot.transform.FindChild("Store_Buy").gameObject, false);
						objItemSlot.transform.FindChild("Text_SoldOut").renderer.enabled = true;
						GameManager.instance.SetView(ItemPrice.gameObject, false);
					}
					else if (GameSetting.instance.IsMaxLevel(Data))
					{
						GameManager.instance.SetView(objItemSlot.transform.FindChild("Store_Buy").gameObject, false);
						objItemSlot.transform.FindChild("Text_SoldOut").renderer.enabled = true;
						GameManager.instance.SetView(ItemPrice.gameObject, false);
					}
				}
			}
		}
		
		ChanageSmalItem();
	}
	
	/// <summary>
	/// Starts a snap after a drag. By default the direction follows the side of m_vBasePosition the
	/// strip was dropped on; when the strip rests more than 2 units from a slot boundary, the sign
	/// of fDeltaX sets it. The m_bScroll check keeps a second call from restarting a snap in
	/// progress.
	/// </summary>
	void Scroll()
	{
		if (m_bScroll)
		{
			return;
		}
		
		m_bScroll = true;
		
		// Example: with the strip at x = -500, |-500 + 4080| % 480 = 3580 % 480 = 220.
		float fAmountX = Mathf.Abs(transform.position.x - m_vLeft.x) % ITEM_INTERVAL;
		
		m_fDir = transform.position.x > m_vBasePosition.x ? 1.0f : -1.0f;
		
		if (m_fTouchTime + 0.8f > m_fTime && 2.0f < fAmountX)
		{
			if (0 < fDeltaX)
			{
				m_fDir = 1.0f;
			}
			else
			{
				m_fDir = -1.0f;
			}
		}
		
		ButtonScroll();
	}
	
	/// <summary>
	/// Moves the strip toward m_vTarget at m_fScrollSpeed each frame. Once it reaches or passes the
	/// target, it lands exactly on it and clears m_bScroll so input resumes.
	/// </summary>
	void AutoScroll()
	{
		if (m_bScroll)
		{
			Vector3 vPosition = transform.position;
			
			vPosition.x += m_fScrollSpeed * Time.deltaTime * m_fDir;
			
			bool bArrival = m_fDir > 0.0f ? vPosition.x >= m_vTarget.x : vPosition.x <= m_vTarget.x;
			
			if (bArrival)
			{
				m_bScroll = false;
				vPosition.x = m_vTarget.x;
			}
			
			transform.position = vPosition;
		}
	}
	
	/// <summary>
	/// Aims one slot away from m_vBasePosition in the m_fDir direction, clamps the target to the
	/// strip ends, and derives the new selection and speed from it.
	/// </summary>
	void ButtonScroll()
	{
		m_vTarget = m_vBasePosition;
		
		if (1.0f == m_fDir)
		{
			m_vTarget.x += ITEM_INTERVAL;
		}
		else
		{
			m_vTarget.x -= ITEM_INTERVAL;
		}
		
		// Clamping also flips m_fDir so the arrival test in AutoScroll faces the target.
		if (m_vLeft.x > m_vTarget.x)
		{
			m_vTarget.x = m_vLeft.x;
			m_fDir = 1.0f;
		}
		
		if (m_vRight.x < m_vTarget.x)
		{
			m_vTarget.x = m_vRight.x;
			m_fDir = -1.0f;
		}
		
		// Example: a target x of -720 gives |(-720 - 240) / 480| = 2, the third item.
		m_iSelectItem = Mathf.Abs((int)((m_vTarget.x - m_vRight.x) / ITEM_INTERVAL));
		
		// Speed is distance over m_fTime, so each snap lasts about 0.15 s; a full 480-unit step
		// runs at 3200 units per second.
		m_fScrollSpeed = Mathf.Abs(m_vTarget.x - transform.position.x) / m_fTime;
		
		SetCurrentItem();
	}
	
	/// <summary>
	/// Non-consumables go through ItemNonConsume. Consumables queue a popup by iType (6 BulletTime,
	/// 8 Gp, 7 Grenade), and SetPopUp shows it.
	/// </summary>
	void PurchaseFunc()
	{
		if (!m_Item.bConsume)
		{
			ItemNonConsume();
		}
		else
		{
			if (6 == m_Item.iType)
			{
				m_arrPopUp.Add("BulletTime", true);
			}
			else if (8 == m_Item.iType)
			{
				m_arrPopUp.Add("Gp", true);
			}
			else if (7 == m_Item.iType)
			{
				m_arrPopUp.Add("Grenade", true);
			}
			
			SetPopUp();
		}
	}
	
	/// <summary>
	/// The current S_PRESCENE value is sent before it is overwritten with store. After a failed
	/// mission, the store goes to mission instead.
	/// </summary>
	void Quit()
	{
		if (!GameManager.instance.m_bMissionFailed)
		{
			Camera.main.SendMessage("StarNextLevel", GameSetting.instance.S_PRESCENE);
			GameSetting.instance.S_PRESCENE = "store";
		}
		else
		{
			Camera.main.SendMessage("StarNextLevel", "mission");
		}
	}

	/// <summary>
	/// Reads only the first touch. Began checks the arrow buttons, which scroll at once, and
	/// otherwise records the touch start. Moved drags the strip by the finger's x offset. Ended
	/// treats travel under 6 units as a tap on the hit collider's name and anything longer as a
	/// drag to snap.
	/// </summary>
	void UpdateInput () {
		
		// < Quit >
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			
			return;
		}
		
		// </ Quit >
		
		if (0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
			
			if (iPhoneToMouse.TouchPhase.Began == touch.phase)
			{
				RaycastHit hitInfo;
				
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				if (Physics.Raycast(ray, out hitInfo))
				{
					// Select Audio
					
					Camera.main.audio.clip = m_sndSelect;
					Camera.main.audio.Play();
					
					// </ Select Audio >
					
					string strTag = hitInfo.collider.gameObject.name;
					
					// < Arrow Button >
					
					if ("Arrow_Left" == strTag)
					{
						// Arrow presses scroll from wherever the strip is and return before
						// SetTouch, so their later Ended phase is ignored.
						m_vBasePosition = transform.position;
						m_bScroll = true;
						m_fDir = -1.0f;
						ButtonScroll();
						
						return;
					}
					else if ("Arrow_Right" == strTag)
					{
						m_vBasePosition = transform.position;
						m_bScroll = true;
						m_fDir = 1.0f;
						ButtonScroll();
						
						return;
					}
					
					// </ Arrow Button >
				}
				
				touchPosition = touch.position;
				
				SetTouch();
			}
			else if (iPhoneToMouse.TouchPhase.Moved == touch.phase)
			{
				// A Moved phase without a recorded start begins the touch here.
				if (m_bTouch)
				{
					fDeltaX = touch.position.x - touchPosition.x;
					m_vMove = m_vBasePosition + new Vector3(fDeltaX, 0.0f);
					
					transform.position = m_vMove;
				}
				else
				{
					touchPosition = touch.position;
					
					SetTouch();
				}
			}
			else if (iPhoneToMouse.TouchPhase.Ended == touch.phase)
			{
				// An Ended phase is ignored unless a touch was begun through SetTouch.
				if (m_bTouch)
				{
					m_bTouch = false;
				}
				else
				{
					return;
				}
				
				RaycastHit hitInfo;
				
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				
				if (6.0f > Mathf.Abs(fDeltaX))
				{
					if (Physics.Raycast(ray, out hitInfo))
					{
						// Select Audio
						
						Camera.main.audio.clip = m_sndSelect;
						Camera.main.audio.Play();
						
						// </ Select Audio >
						
						string strTag = hitInfo.collider.gameObject.name;
						
						// < Purchase >
						
						if ("Store_Buy" == strTag)
						{
							// Buy and equip taps act only when no snap is running.
							if (!m_bScroll)
							{
								m_bPurchase = true;
								m_fPurchaseTime = 0.0f;
								
								PurchaseFunc();
								ChangeItem();
							}
						}
						
						// </ Purchase >
						
						// < Equip >
						
						else if ("Store_Equip" == strTag)
						{
							if (!m_bScroll)
							{
								// Equip toggles the level-up form of the item, and the slots are
								// redrawn only if that item is bought.
								SItem Data = GameManager.instance.GetLevelUpItem(m_Item);
								Data.Equip = !Data.Equip;
								
								if (Data.Purchased)
								{
									ChangeItem();
								}
							}
						}
						
						// </ Equip >
						// < Revenge >
						
						else if ("Revenge" == strTag)
						{
							// Revenge loads the game scene.
							Camera.main.SendMessage("StarNextLevel", GameSetting.instance.SCENE_GAME);
						}
						
						// </ Revenge >
						// < Quit >
						
						else if ("Quit" == strTag)
						{
							Quit();
						}
						
						// </ Quit >
					}
				}
				else
				{
					Scroll();
				}
			}
		}
	}
	
	/// <summary>
	/// Records the touch start: zero travel, the current strip position as the base, and any snap
	/// cancelled.
	/// </summary>
	void SetTouch()
	{
		fDeltaX = 0.0f;
		m_vBasePosition = transform.position;
		m_bScroll = false;
		m_fTouchTime = m_fTime;
		m_bTouch = true;
	}
	
	/// <summary>
	/// A running snap blocks input until AutoScroll clears m_bScroll.
	/// </summary>
	void Update()
	{
		if (m_bScroll)
		{
			AutoScroll();
		}
		else
		{
			UpdateInput();
		}
	}
}
