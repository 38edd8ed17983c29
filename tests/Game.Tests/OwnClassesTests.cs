using UnityEngine;
using Xunit;

// The game's own classes written for the gaps: the rules the jobs rest on.
[Collection("World")]
public class OwnClassesTests
{
	public OwnClassesTests() { World.Fresh(); }

	[Fact]
	public void APurchaseGrantsNothingUnpaidAndExactlyItsCountOnceWhenPaid()
	{
		GameManager gm = GameManager.instance;
		int gp = gm.Gp;
		SItem pack = gm.GetItem(8, 1);
		SItem magazine = gm.GetItem((int)EITEM.Magazine, 1);
		try
		{
			GameSetting.instance.PurchaseItem(pack.strProductID);
			GameSetting.instance.PurchaseItem(magazine.strProductID);
			Host.Run(0.1f);
			Assert.Equal(gp, gm.Gp);
			Assert.False(magazine.Purchased);

			IABAndroid.AnswerPaidForTest(true);
			GameSetting.instance.PurchaseItem(pack.strProductID);
			GameSetting.instance.PurchaseItem(magazine.strProductID);
			Host.Run(0.1f);
			Assert.Equal(gp + pack.iPurchaseCount, gm.Gp);
			Assert.True(magazine.Purchased);
			Assert.True(magazine.Equip);
		}
		finally { IABAndroid.AnswerPaidForTest(false); }
	}

	[Fact]
	public void RankEndings()
	{
		string[] expected = { "1st", "2nd", "3rd", "4th", "11th", "12th", "13th", "21st", "22nd", "111th" };
		foreach (string e in expected)
		{
			int n = int.Parse(e.Substring(0, e.Length - 2));
			Assert.Equal(e, n + GameSetting.instance.GetRankString(n));
		}
	}
}
