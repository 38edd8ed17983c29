/*
 * Checks values that GameManager's lookups return after loading: the default gun name, a gun's
 * category and price, the level for a count of 150, an item by kind and index, and a wiki entry.
 * It also checks which guns start as bought, and that no host errors were raised.
 */
using UnityEngine;
using Xunit;

// The game's data files load into GameManager.instance and drive its rules.
[Collection("World")]
public class DataTests
{
	/// <summary>
	/// xUnit makes a new instance for each Fact, so World.Fresh runs before every test in this
	/// class.
	/// </summary>
	public DataTests() { World.Fresh(); }

	[Fact]
	public void GameManagerLoadsTheDataFiles()
	{
		GameManager gm = GameManager.instance;
		Assert.Equal("AK-47", gm.strGun);
		GunData m4 = gm.GetGunData("M4A1");
		Assert.Equal(1, m4.iCategory);
		Assert.Equal(3000, m4.iMp);
		Assert.Equal("level_2", gm.GetLevel(150).strLevel);
		SItem grenades = gm.GetItem((int)ITEM.THROW, 2);
		Assert.Equal("item_grenade_2", grenades.strName);
		Assert.Equal(30, grenades.iPurchaseCount);
		Assert.NotNull(gm.GetGunWiki("AK-47"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void OnlyTheFreeGunOfTheFirstSetIsOwnedAtTheStart()
	{
		GameManager gm = GameManager.instance;
		Assert.True(gm.GetGunData("AK-47").Purchase);
		Assert.False(gm.GetGunData("M4A1").Purchase);
		// The count's argument picks the gun set: the first set starts with one gun bought (the
		// free one) and the second with none.
		Assert.Equal(1, gm.GetGunPurchaseCount(0));
		Assert.Equal(0, gm.GetGunPurchaseCount(1));
	}
}
