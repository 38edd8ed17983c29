/*
 * Drives the Result and ResultHell scenes end to end and checks what they grant. Each fact seeds
 * GameManager fields or PlayerPrefs first, because the rewards are granted while the scene runs.
 * Cleared then writes a finished stage's counters and loads Result. CloseEachPopup taps through
 * whichever popup is enabled until ResultManagerScript itself turns on. The asserts read TextMesh
 * texts, GameManager totals and saved prefs. The shared "World" collection keeps these classes
 * from running in parallel, since they all reset and use the same global GameManager and
 * GameSetting instances.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// "Result" and "ResultHell" through their stand-ins, entered as a cleared stage leaves the game's data.
[Collection("World")]
public class ResultTests
{
	/// <summary>
	/// xUnit builds a new instance for each fact, so every fact starts from a freshly reset world.
	/// </summary>
	public ResultTests() { World.Fresh(); }

	/// <summary>
	/// Always reports set 1. S_PRESCENE "Game1" marks the scene as entered from a stage. With
	/// "store" instead (see the store fact), no reward is given. The one-second run lets the first
	/// popup open before the caller looks for it.
	/// </summary>
	static void Cleared(int stage, int kills, int headshots, float damage)
	{
		GameManager.instance.Set = 1;
		GameManager.instance.Stage = stage;
		GameManager.instance.m_DataGame.iCountZombieKill = kills;
		GameManager.instance.m_DataGame.iCountZombieHeadShot = headshots;
		GameManager.instance.m_DataGame.iCountHeadShotCombo = headshots;
		GameManager.instance.m_DataGame.m_fDamageTaken = damage;
		GameManager.instance.m_DataGame.m_fAccuracy = 1;
		GameSetting.instance.S_PRESCENE = "Game1";
		Host.LoadScene("Result");
		Host.Run(1);
	}

	/// <summary>
	/// Each helper looks the object up by name on every call, so it reads the scene that is loaded
	/// at that moment.
	/// </summary>
	static string SupplyText(string name) { return GameObject.Find("PopUpSupply").transform.Find(name).GetComponent<TextMesh>().text; }
	static ResultManagerScript Manager { get { return GameObject.Find("Result").GetComponent<ResultManagerScript>(); } }
	static string Text(string path) { return GameObject.Find("Result").transform.Find(path).GetComponent<TextMesh>().text; }

	// the popup open now: its name and the button that closes it
	static readonly string[][] Popups = {
		new[] { "PopUpObjective", "UI_popup_ok" }, new[] { "PopUpMedal", "Ok" }, new[] { "PopUpGrade", "UI_popup_ok" },
		new[] { "PopUpSupply", "Ok" }, new[] { "PopUpLevelUp", "UI_popup_ok" }, new[] { "PopUpSetComplete", "Ok" }, new[] { "PopUpRate", "Cancel" } };

	/// <summary>
	/// Loops at most 12 times while the manager is disabled. On each pass it takes the first
	/// enabled popup in the table's order, records it and taps its close button. If no popup is
	/// open while the manager is still off, the assert fails instead of looping silently. The
	/// returned list is the order in which the popups were shown.
	/// </summary>
	static List<string> CloseEachPopup()
	{
		List<string> seen = new List<string>();
		for (int n = 0; n < 12 && !Manager.enabled; n++)
		{
			// GetComponent<MonoBehaviour> takes the first script on each popup object, so a popup
			// counts as open when that script is enabled.
			string[] open = System.Array.Find(Popups, p => ((Behaviour)GameObject.Find(p[0]).GetComponent<MonoBehaviour>()).enabled);
			Assert.NotNull(open);
			seen.Add(open[0]);
			Assert.True(Driver.Tap(open[1]), open[1]);
			Host.Run(0.5f);
		}
		return seen;
	}

	[Fact]
	public void TheGradeIsSavedWhenBetterAndGpExperienceAndKillsAreAdded()
	{
		// The saved grade 4 must survive this weaker clear (1 headshot of 10 kills, 0.5 damage
		// taken). Exp 95 is a base for checking that experience rises.
		PlayerPrefs.SetInt("AK-47Grade2", 4);
		PlayerPrefs.SetInt("Exp", 95);
		Cleared(2, 10, 1, 0.5f);
		List<string> popups = CloseEachPopup();
		Assert.Contains("PopUpGrade", popups);
		Assert.Equal("EXP +20% / DURABILITY +20%", GameObject.Find("PopUpGrade").transform.Find("Text_LvBenefit").GetComponent<TextMesh>().text);
		Assert.Equal(4, PlayerPrefs.GetInt("AK-47Grade2"));
		// TrimStart drops the leading sign of a text such as "+350" so that int.Parse accepts it.
		// The asserts then take the fresh world's GP and TotalEarn as starting at zero.
		int gp = int.Parse(Text("Result_Back2/Text_NumGpPlus").TrimStart('+'));
		Assert.True(gp > 0);
		Assert.Equal(gp, GameManager.instance.Gp);
		// the panel's clip, played as the last popup closes, counts the total up
		Host.Run(1.1f);
		// The GP total text reads the stage's gain only after the extra 1.1 seconds.
		Assert.Equal(gp.ToString(), Text("Result_Back2/Text_NumGp"));
		Assert.Equal(gp, GameManager.instance.TotalEarn);
		Assert.True(GameManager.instance.UserExp > 95);

		// a better grade is kept; with the GP bonus item equipped the GP grows by its rate
		World.Fresh();
		SItem gpUp = GameManager.instance.GetItem((int)ITEM.GP_UP, 1);
		gpUp.Purchased = true; gpUp.Equip = true;
		// Ten headshots of ten kills with no damage taken earn GRADE_S, which is saved under stage
		// 3's key.
		Cleared(3, 10, 10, 0);
		CloseEachPopup();
		Assert.Equal((int)GRADE.GRADE_S, PlayerPrefs.GetInt("AK-47Grade3"));
		Assert.Contains("+10%", Text("Result_Back2/Text_GpPlus"));
	}

	[Fact]
	public void ThePopupsComeInTheCodesOrderAndEachGrantsOnce()
	{
		// 45 saved kills plus this clear's 10 make 55, which brings up PopUpLevelUp.
		// OBJECTIVE_CLEAR brings up PopUpObjective, and stage 30 brings up PopUpSetComplete.
		PlayerPrefs.SetInt("AK-47TotalKill", 45);
		PlayerPrefs.SetInt("Exp", 95);
		GameSetting.instance.OBJECTIVE_CLEAR = true;
		// Both counts are read before the clear so the supply's +1 of each can be checked.
		int bullets = GameManager.instance.BlitTime, grenades = GameManager.instance.Grenade;
		Cleared(30, 10, 10, 0);
		List<string> seen = CloseEachPopup();
		// The expected order lists no PopUpMedal, so that popup must stay closed here.
		Assert.Equal(new[] { "PopUpObjective", "PopUpGrade", "PopUpSupply", "PopUpLevelUp", "PopUpSetComplete", "PopUpRate" }, seen);
		// the first S grade's supply grants what its popup says
		Assert.Equal("Set 1 grade S supplies", SupplyText("Text_Subtitle"));
		Assert.Equal("GRENADE x1 / BULLET TIME x1", SupplyText("Text_Benefit"));
		Assert.Equal(bullets + 1, GameManager.instance.BlitTime);
		Assert.Equal(grenades + 1, GameManager.instance.Grenade);
		// After the supply is granted, the pref Supply3 holds 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Supply3"));
		// the set's first boss clear grants its bonus beside the stage's GP
		Assert.Equal("1000 GP", GameObject.Find("PopUpSetComplete").transform.Find("Text_Benefit").GetComponent<TextMesh>().text);
		// Both grants land: the stage's shown gain plus the set's 1000.
		Assert.Equal(int.Parse(Text("Result_Back2/Text_NumGpPlus").TrimStart('+')) + 1000, GameManager.instance.Gp);

		// the first clear of stage 30 opened the next set: the mission says so, and its Ok goes on
		Driver.Press(KeyCode.Escape);
		Host.Run(1);
		Assert.Equal("mission", Application.loadedLevelName);
		Assert.Equal("Now, You can play 2 set", GameObject.Find("Text_Message").GetComponent<TextMesh>().text);
		Assert.True(Driver.Tap("Ok"));
		Assert.True(GameObject.Find("Bar").GetComponent<SelectMenuScript>().enabled);
	}

	[Fact]
	public void AStageClearSupplyGivesItsGpAlone()
	{
		int grenades = GameManager.instance.Grenade, bullets = GameManager.instance.BlitTime;
		Cleared(5, 10, 1, 0.5f);
		Assert.Contains("PopUpSupply", CloseEachPopup());
		Assert.Equal("Stage 5 clear supplies", SupplyText("Text_Subtitle"));
		Assert.Equal("1000 GP", SupplyText("Text_Benefit"));
		// Only the 1000 GP is added; the unchanged grenade and bullet-time counts prove the supply
		// gives nothing else.
		Assert.Equal(int.Parse(Text("Result_Back2/Text_NumGpPlus").TrimStart('+')) + 1000, GameManager.instance.Gp);
		Assert.Equal(grenades, GameManager.instance.Grenade);
		Assert.Equal(bullets, GameManager.instance.BlitTime);
	}

	[Fact]
	public void ItsButtonsPlayAgainGoOnLeaveAndTheStoreGivesNoSecondReward()
	{
		World.Reachable("store");
		Cleared(4, 10, 1, 0.5f);
		CloseEachPopup();
		Assert.True(Driver.Tap("Restart")); Host.Run(0.5f);
		Assert.Equal("Game1", Application.loadedLevelName);
		Assert.Equal(4, GameManager.instance.Stage);

		// Each round calls Cleared again because the previous button left the Result scene.
		Cleared(4, 10, 1, 0.5f);
		CloseEachPopup();
		Assert.True(Driver.Tap("Next")); Host.Run(0.5f);
		Assert.Equal("Game1", Application.loadedLevelName);
		// Next moves to the following stage: 4 becomes 5.
		Assert.Equal(5, GameManager.instance.Stage);

		Cleared(4, 10, 1, 0.5f);
		CloseEachPopup();
		Driver.Press(KeyCode.Escape); Host.Run(0.5f);
		Assert.Equal("mission", Application.loadedLevelName);

		Cleared(4, 10, 1, 0.5f);
		CloseEachPopup();
		Assert.True(Driver.Tap("Store")); Host.Run(0.5f);
		Assert.Equal("store", Application.loadedLevelName);
		int gp = GameManager.instance.Gp, exp = GameManager.instance.UserExp;
		// Entering Result from the store must enable the manager at once, with no popups and no
		// second grant of GP or experience.
		GameSetting.instance.S_PRESCENE = "store";
		Host.LoadScene("Result"); Host.Run(1);
		Assert.True(Manager.enabled);
		Assert.Equal(gp, GameManager.instance.Gp);
		Assert.Equal(exp, GameManager.instance.UserExp);
	}

	[Fact]
	public void APostToFacebookOrTwitterGrantsTheDailyBonusFromTheData()
	{
		Cleared(2, 10, 1, 0.5f);
		CloseEachPopup();
		// A texture on the Twitter BonusIcon is the sign that a bonus is on offer.
		Assert.True(GameObject.Find("Result").transform.Find("Result_Back2/Twitter/BonusIcon").renderer.material.mainTexture != null);
		int gp = GameManager.instance.Gp;
		// The expected Facebook bonus comes from the game's data rather than a fixed number.
		SnsBonusData first = GameManager.instance.GetFaceBookBonus();
		Assert.True(Driver.Tap("Facebook"));
		Assert.Equal(gp + first.m_iBonus_Gp, GameManager.instance.Gp);
		Assert.Equal(1, GameManager.instance.FacebookFeedCount);

		// Twitter: the first tap signs in, the second posts and gets Twitter's first bonus, 500 GP
		int grenades = GameManager.instance.Grenade;
		gp = GameManager.instance.Gp;
		Assert.True(Driver.Tap("Twitter"));
		// The first tap signs in and the second posts, so a single tap would grant nothing.
		Assert.True(Driver.Tap("Twitter"));
		Assert.Equal(gp + 500, GameManager.instance.Gp);
		Assert.Equal(grenades, GameManager.instance.Grenade);
	}

	[Fact]
	public void RateAsksForAReviewAndGivesItsGrenadesOnce()
	{
		int grenades = GameManager.instance.Grenade;
		Cleared(10, 10, 1, 0.5f);
		// The || short-circuits, so CloseUntil runs only when the rate popup is not already open.
		Assert.True(((Behaviour)GameObject.Find("PopUpRate").GetComponent<RatePopUpScript>()).enabled || CloseUntil("PopUpRate"));
		Assert.True(Driver.Tap("Rate"));
		Assert.True(GameManager.instance.CompleteRateBonus);
		Assert.Equal(grenades + 5, GameManager.instance.Grenade);
		Assert.Contains("[Etcetera] ask for review", string.Join("\n", Host.Log));

		Cleared(20, 10, 1, 0.5f);
		// Once the rate bonus is complete, a later clear must not offer the rate popup again.
		Assert.DoesNotContain("PopUpRate", CloseEachPopup());
	}

	/// <summary>
	/// Taps through open popups until the named one is enabled, for at most 10 passes. It returns
	/// false when no popup is open or the passes run out. Unlike CloseEachPopup, it ignores the
	/// result of each tap.
	/// </summary>
	static bool CloseUntil(string popup)
	{
		for (int n = 0; n < 10; n++)
		{
			if (((Behaviour)GameObject.Find(popup).GetComponent<MonoBehaviour>()).enabled) return true;
			string[] open = System.Array.Find(Popups, p => ((Behaviour)GameObject.Find(p[0]).GetComponent<MonoBehaviour>()).enabled);
			if (open == null) return false;
			Driver.Tap(open[1]); Host.Run(0.5f);
		}
		return false;
	}

	[Fact]
	public void TheHellRewardShowsTheKillsGrantsItsGpAndOkLeaves()
	{
		GameManager.instance.CurrentHellKill = 120;
		GameManager.instance.CurrentHellWave = 3;
		int gp = GameManager.instance.Gp;
		Host.LoadScene("ResultHell");
		Host.Run(1);
		Transform reward = GameObject.Find("HellWaveReward").transform;
		Assert.Equal("120 KILLED", reward.Find("Benefit/Text_Killed").GetComponent<TextMesh>().text);
		// The expected bonus is computed by the same HellClearBonusGp method, so the fact checks
		// the grant without fixing its formula.
		int bonus = GameManager.instance.HellClearBonusGp(120);
		Assert.True(bonus > 0);
		Assert.Equal(gp + bonus, GameManager.instance.Gp);
		Assert.True(Driver.Tap("UI_popup_ok"));
		Host.Run(0.5f);
		Assert.Equal("mission", Application.loadedLevelName);
	}
}
