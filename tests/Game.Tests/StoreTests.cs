/*
 * Drives the store scene and its buy popups, and checks what a purchase grants. Open loads the
 * scene. Show taps the arrows until the private m_iSelectItem field names the wanted item type.
 * TapPaid makes billing answer paid for a single tap and then sets it back to unpaid. The facts
 * check GameManager's items, GP and counts, the slots' texts, and the scene each exit button
 * loads.
 */
using UnityEngine;
using Xunit;

// The "store" scene and its buy popups through the stand-ins; billing answers unpaid unless a test says paid.
[Collection("World")]
public class StoreTests
{
	public StoreTests() { World.Fresh(); }

	static StoreManagerScript Store { get { return GameObject.Find("ItemSlots").GetComponent<StoreManagerScript>(); } }
	/// <summary>
	/// Reads the store's private selection field through World.Field, since the scene shows it only
	/// as a slot.
	/// </summary>
	static int Current { get { return World.Field<int>(Store, "m_iSelectItem"); } }

	internal static void Open()
	{
		Host.LoadScene("store");
		Host.Run(1);
	}

	// the arrows until the item of that type is the one shown
	internal static void Show(int type)
	{
		for (int n = 0; n < 20 && Current != type; n++)
		{
			Assert.True(Driver.Tap(Current > type ? "Arrow_Right" : "Arrow_Left"));
			Host.Run(0.5f);
		}
		Assert.Equal(type, Current);
	}

	/// <summary>A tap on a buy button while billing answers paid.</summary>
	internal static void TapPaid(string button)
	{
		// The finally block puts billing back to unpaid even when the tap's assert fails, so the
		// next fact starts unpaid.
		try
		{
			IABAndroid.AnswerPaidForTest(true);
			Assert.True(Driver.Tap(button));
			Host.Run(0.2f);
		}
		finally { IABAndroid.AnswerPaidForTest(false); }
	}

	static string SlotText(int type, string child)
	{
		// Takes the slot by child index, so the children of ItemSlots must stay in item-type
		// order.
		Transform slot = GameObject.Find("ItemSlots").transform.GetChild(type);
		return slot.Find(child).GetComponent<TextMesh>().text;
	}

	[Fact]
	public void TheTenItemTypesAreBrowsedWithTheirNamesAndPrices()
	{
		Open();
		Show(0);
		Assert.Equal("Iron bullet", SlotText(0, "Text_ItemName"));
		Show(9);
		Assert.Equal("GP bonus 1", SlotText(9, "Text_ItemName"));
		Assert.Equal("$0.99", SlotText(9, "Text_ItemPrice"));
		for (int t = 0; t < 10; t++) Assert.Equal(Language.Get(GameManager.instance.ItemData[t].strName), SlotText(t, "Text_ItemName"));
		// A rightward drag steps back one item, from 9 to 8.
		Driver.Drag("Text_NumGp", 300, 0); Host.Run(1);
		Assert.Equal(8, Current);
	}

	[Fact]
	public void ABuyGoesToBillingUnpaidGrantsNothingAndPaidEquipsAndChangesPlay()
	{
		Open();
		Show(4);
		SItem damage = GameManager.instance.GetItem(4, 1);
		// An unpaid answer leaves the item unbought, leaves the store's m_bPurchase flag false and
		// logs the product id.
		Assert.True(Driver.Tap("Store_Buy"));
		Host.Run(0.2f);
		Assert.False(damage.Purchased);
		Assert.False(World.Field<bool>(Store, "m_bPurchase"));
		Assert.Contains("[Billing] not paid " + damage.strProductID, string.Join("\n", Host.Log));

		TapPaid("Store_Buy");
		Assert.True(damage.Purchased);
		Assert.True(damage.Equip);
		Assert.Equal("UNEQUIP", SlotText(4, "Store_Equip/Text_Equip"));
		Assert.True(Driver.Tap("Store_Equip"));
		Assert.False(damage.Equip);
		Assert.True(Driver.Tap("Store_Equip"));
		Assert.True(damage.Equip);

		// equipped, the damage item makes the gun hit harder
		GameManager.instance.Stage = 2;
		Host.LoadScene("Game1");
		Host.Run(1);
		GunScript gun = GameObject.Find("Main Camera").GetComponent<FpsManagerScript>().m_sGunScript;
		// The equipped damage item raises the gun's damage by 10%: 10 × 1.1 = 11, compared to 3
		// decimal places.
		Assert.Equal(10f * 1.1f, World.Field<GunData>(gun, "m_CurrentdataGun").fDamage, 3);
	}

	[Fact]
	public void BulletTimeAndGrenadesAreBoughtWithGpAndShortGpOpensTheGpPacks()
	{
		GameManager.instance.Gp = 6000;
		int bullets = GameManager.instance.BlitTime, grenades = GameManager.instance.Grenade;
		Open();
		Show(6);
		Assert.True(Driver.Tap("Store_Buy"));
		Assert.NotNull(GameObject.Find("StorePopup_BulletTime(Clone)"));
		Assert.True(Driver.Tap("Store_Buy1"));
		Assert.Equal(bullets + 5, GameManager.instance.BlitTime);
		// Five bullet times for 6000 − 3500 = 2500 GP.
		Assert.Equal(3500, GameManager.instance.Gp);
		Assert.True(Driver.Tap("Cancel"));
		Assert.True(Store.enabled);

		Show(7);
		Assert.True(Driver.Tap("Store_Buy"));
		Assert.True(Driver.Tap("Store_Buy1"));
		// 3500 GP is too little for the grenade pack, so the count stays the same and Charge opens
		// the GP packs.
		Assert.Equal(grenades, GameManager.instance.Grenade);
		Assert.True(Driver.Tap("Charge"));
		Assert.NotNull(GameObject.Find("StorePopup_Gp(Clone)"));
		Assert.True(Driver.Tap("Store_Buy1"));
		Host.Run(0.2f);
		Assert.Equal(3500, GameManager.instance.Gp);
		// paid, the pack adds its GP, once, and the popup shows the new total
		TapPaid("Store_Buy1");
		// The paid pack adds item 8's iPurchaseCount as GP on top of the 3500.
		int paid = 3500 + GameManager.instance.GetItem(8, 1).iPurchaseCount;
		Assert.Equal(paid, GameManager.instance.Gp);
		Assert.Equal(paid.ToString(), GameObject.Find("StorePopup_Gp(Clone)").transform.Find("Text_NumGp").GetComponent<TextMesh>().text);
		Assert.True(Driver.Tap("Cancel"));
		Assert.Null(GameObject.Find("StorePopup_Gp(Clone)"));
		Assert.True(Driver.Tap("Cancel"));
		Assert.Null(GameObject.Find("StorePopup_Grenade(Clone)"));
		Assert.True(Store.enabled);
	}

	[Fact]
	public void AfterAFailedStageRevengePlaysItAgainAndQuitGoesToTheMission()
	{
		GameManager.instance.m_bMissionFailed = true;
		GameManager.instance.Stage = 3;
		GameManager.instance.m_DataGame.iCountZombieKill = 60;
		Open();
		// the kills count for the gun: its first level, and the level-up popup
		Assert.Equal(60, PlayerPrefs.GetInt("AK-47TotalKill"));
		Assert.True(((Behaviour)GameObject.Find("PopUpLevelUp").GetComponent<ResultLevelUpScript>()).enabled);
		Assert.True(Driver.Tap("UI_popup_ok"));
		Assert.True(Driver.Tap("Quit"));
		Host.Run(0.5f);
		Assert.Equal("mission", Application.loadedLevelName);

		GameManager.instance.m_bMissionFailed = true;
		Open();
		// The level-up popup opens again, and Ok closes it so that Revenge can be tapped.
		Driver.Tap("UI_popup_ok");
		Assert.True(Driver.Tap("Revenge"));
		Host.Run(0.5f);
		Assert.Equal("Game1", Application.loadedLevelName);
		Assert.Equal(3, GameManager.instance.Stage);
	}

	[Fact]
	public void QuitReturnsToWhereTheStoreWasOpenedFrom()
	{
		GameManager.instance.Stage = 2;
		GameSetting.instance.S_PRESCENE = "Result";
		Open();
		Assert.True(Driver.Tap("Quit"));
		Host.Run(0.5f);
		Assert.Equal("Result", Application.loadedLevelName);
		// Leaving the store sets S_PRESCENE to "store", and Result reads that to give no second
		// reward.
		Assert.Equal("store", GameSetting.instance.S_PRESCENE);
	}
}
