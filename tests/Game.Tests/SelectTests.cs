/*
 * Drives the Select scene through taps, drags and key presses, and checks the camera, the saved
 * prefs and the GameManager state. Open loads the scene and waits two seconds so the intro
 * finishes on the title page. ToSet then swipes forward page by page. The 2D camera's x position
 * shows which page is on screen: 240 for the title, plus 480 for each page after it. Prefs and GP
 * are seeded before Open, and World.Fresh(keepPrefs: true) resets the world while keeping the
 * saved prefs, for facts that need both.
 */
using UnityEngine;
using Xunit;

// The first scene, "Select", through its stand-in, as a player taps and swipes it.
[Collection("World")]
public class SelectTests
{
	public SelectTests() { World.Fresh(); }

	/// <summary>
	/// Page n is centred at 240 + 480·n. For example, set 3's page is at 240 + 1440 = 1680.
	/// </summary>
	static Transform Camera2D { get { return GameObject.Find("2D Camera").transform; } }

	static void Open()
	{
		Host.LoadScene("Select");
		Host.Run(2);
	}

	/// <summary>
	/// Only the bool from ScreenPoint matters: whether UI_bar_set lands on screen. The camera and
	/// point it also returns are discarded.
	/// </summary>
	static bool BarShown()
	{
		Camera cam; Vector3 point;
		return Driver.ScreenPoint(GameObject.Find("UI_bar_set"), out cam, out point);
	}

	/// <summary>
	/// Moves forward by the given number of pages from the current one, not to an absolute set.
	/// ToSet(3) reaches set 3 only when the scene starts on the title page. Each −600 drag is a
	/// leftward swipe, followed by a one-second settle.
	/// </summary>
	static void ToSet(int set)
	{
		for (int i = 0; i < set; i++) { Driver.Drag("back", -600, 0); Host.Run(1); }
	}

	[Fact]
	public void TheIntroEndsOnTheTitleSwipesMoveBetweenPagesAndTheSoundSwitchIsSaved()
	{
		Host.LoadScene("Select");
		// A single frame after loading, the camera is still off to the right (x over 1000) while
		// the intro plays.
		Host.Step();
		Assert.True(Camera2D.position.x > 1000);
		Host.Run(2);
		Assert.Equal(240f, Camera2D.position.x);
		Assert.True(GameManager.instance.StartSelect);
		Assert.False(BarShown());

		// a page is 480 wide: the top bar shows on each set's page, not on the title's or the last one
		for (int set = 1; set <= 5; set++)
		{
			// Moves one page per pass. Set n sits at 240 + 480·n, and m_iObjective follows the
			// set.
			ToSet(1);
			Assert.Equal(240f + set * 480, Camera2D.position.x);
			Assert.Equal(set, GameManager.instance.m_iObjective);
			Assert.True(BarShown());
		}
		// The page after set 5 is at 240 + 6·480 = 3120, and the bar hides there.
		ToSet(1);
		Assert.False(BarShown());
		// a swipe past the last page comes back to it
		Driver.Drag("back_black", -300, 0); Host.Run(1);
		Assert.Equal(240f + 6 * 480, Camera2D.position.x);
		Driver.Drag("back_black", 300, 0); Host.Run(1);
		Assert.Equal(240f + 5 * 480, Camera2D.position.x);
		Assert.Equal("SET 5", GameObject.Find("Bar").transform.Find("Text_Set").GetComponent<TextMesh>().text);
		// Six rightward swipes go from set 5's page back through the pages to the title.
		for (int i = 0; i < 6; i++) { Driver.Drag("back", 300, 0); Host.Run(1); }
		Assert.Equal(240f, Camera2D.position.x);
		Assert.False(BarShown());

		Assert.True(Driver.Tap("title_sound_off"));
		// The default of 1 in GetInt means the assert fails if the tap saves nothing at all.
		Assert.Equal(0, PlayerPrefs.GetInt("SoundOnOFF", 1));
	}

	[Fact]
	public void AGunIsBoughtWithGpOrTheGpPopupOffersMore()
	{
		// 1000 GP is too little for M4A1, so the unlock shows the shortfall and the buy button
		// opens the GP store popup.
		GameManager.instance.Gp = 1000;
		Open();
		ToSet(1);
		Assert.True(Driver.Tap("M4A1"));
		Host.Run(1);
		Assert.True(Driver.Tap("UI_popup_unlock"));
		Assert.Equal("Not enough GP.", GameObject.Find("Text_Message").GetComponent<TextMesh>().text);
		Assert.True(Driver.Tap("buy"));
		Assert.NotNull(GameObject.Find("StorePopup_Gp(Clone)"));
		Assert.True(Driver.Tap("Cancel"));
		Assert.Null(GameObject.Find("StorePopup_Gp(Clone)"));

		GameManager.instance.Gp = 5000;
		Assert.True(Driver.Tap("UI_popup_unlock"));
		// 5000 − 2000 shows that M4A1 costs 3000 GP. GetGunPurchaseCount(0) then counts 2 owned
		// guns, and the pref Objective1_3_2 is saved as 1.
		Assert.Equal(2000, GameManager.instance.Gp);
		Assert.True(GameManager.instance.GetGunData("M4A1").Purchase);
		Assert.Equal(2, GameManager.instance.GetGunPurchaseCount(0));
		Assert.Equal(1, PlayerPrefs.GetInt("Objective1_3_2"));
	}

	[Fact]
	public void AnExpertGunOpensOnlyAfterAnotherGunOfItsSetHasPlayedStage20()
	{
		// The pref is written before the keepPrefs reset so the rebuilt world reads it.
		PlayerPrefs.SetInt("MP5Purchase", 1); // a gun of set 2 is owned: set 3's guns are for sale
		World.Fresh(keepPrefs: true);
		GameManager.instance.Gp = 20000;
		Open();
		ToSet(3);
		Assert.True(Driver.Tap("SPAS-12"));
		Assert.Equal("Play stage 20 with another gun of this set to unlock.", GameObject.Find("Text_Message").GetComponent<TextMesh>().text);
		Assert.True(Driver.Tap("Ok"));

		Assert.True(Driver.Tap("M1014"));
		Host.Run(1);
		Assert.True(Driver.Tap("UI_popup_unlock"));
		Assert.True(GameManager.instance.GetGunData("M1014").Purchase);
		// 20000 − 12000 shows that M1014 costs 8000 GP.
		Assert.Equal(12000, GameManager.instance.Gp);
		Assert.True(Driver.Tap("UI_popup_WeaponInfo_quit"));
		Assert.True(Driver.Tap("UI_popup_Weapon_quit"));
		Host.Run(1);

		// Recording a stage-20 grade for M1014, another gun of the same set, is what unlocks
		// SPAS-12.
		GameManager.instance.SetStageGrade("M1014", 20, 0);
		Assert.True(Driver.Tap("SPAS-12"));
		Host.Run(1);
		Assert.True(Driver.Tap("UI_popup_unlock"));
		Assert.True(GameManager.instance.GetGunData("SPAS-12").Purchase);
	}

	[Fact]
	public void PlayGoesToTheMissionAfterTheFirstWikiAndHellWaveToTheStage()
	{
		World.Reachable("mission");
		Open();
		ToSet(1);
		Driver.Tap("AK-47");
		Host.Run(1);
		// The first play of a gun opens its WeaponInfo page, and only quitting that page loads the
		// mission.
		Assert.True(Driver.Tap("UI_popup_play"));
		Assert.Equal("AK-47", GameObject.Find("WeaponInfo").transform.Find("Control/Text_WeaponName").GetComponent<TextMesh>().text);
		Assert.True(Driver.Tap("UI_popup_WeaponInfo_quit"));
		Host.Run(0.5f);
		Assert.Equal("mission", Application.loadedLevelName);
		Assert.Equal("AK-47", GameManager.instance.strGun);

		// every stage cleared: the hell wave opens
		for (int i = 1; i <= 30; i++) PlayerPrefs.SetInt("AK-47Grade" + i, 4);
		Open();
		// After a gun was played, the reopened scene starts on set 1's page (720), not on the
		// title.
		Assert.Equal(240f + 480, Camera2D.position.x);
		Driver.Tap("AK-47");
		Host.Run(1);
		Assert.True(Driver.Tap("UI_popup_hell"));
		Host.Run(0.5f);
		Assert.Equal("Game1", Application.loadedLevelName);
		// The hell wave loads Game1 as stage 31, one past the 30 stages cleared above.
		Assert.Equal(31, GameManager.instance.Stage);
	}

	[Fact]
	public void StatsShowTheSavedTotalsAndTheLeaderboardRank()
	{
		GameManager.instance.TotalKill = 42;
		Open();
		// a stage played and left: the game reports the total kills
		GameManager.instance.Stage = 2;
		// The four seconds in Game1 let the stage report the total before Select is opened again.
		Host.LoadScene("Game1");
		Host.Run(4);
		Open();
		Assert.True(Driver.Tap("title_stats"));
		Host.Run(0.5f);
		Transform stats = GameObject.Find("MyInformation").transform;
		Assert.Equal("42", stats.Find("Text_NumTotalKill").GetComponent<TextMesh>().text);
		Assert.Equal("WORLD RANK: 1", stats.Find("Text_RankTotalKill").GetComponent<TextMesh>().text);
		Assert.True(Driver.Tap("UI_popup_Info_quit"));
		// The second tap checks that the stats can be opened again after quitting.
		Assert.True(Driver.Tap("title_stats"));
	}

	[Fact]
	public void ObjectivesShowTheirStateAndAJustCompletedGroupGivesItsMedal()
	{
		// groups 1 and 2 of set 1 done and group 3 but for owning a gun of the set, which the start completes
		foreach (string o in new[] { "1_1_1", "1_1_2", "1_2_1", "1_2_2", "1_3_1" }) PlayerPrefs.SetInt("Objective" + o, 1);
		Open();
		Assert.True(GameObject.Find("PopUpMedal").GetComponent<PopUpMedalScript>().enabled);
		// The medal popup is open on arrival, and UserExp has already reached 150.
		Assert.Equal(150, GameManager.instance.UserExp);
		Assert.True(Driver.Tap("Ok"));
		Assert.True(GameManager.instance.HasMedal(0, 2));

		ToSet(1);
		Assert.True(Driver.Tap("UI_bar_set"));
		Transform contents = GameObject.Find("Objectives").transform.Find("Contents");
		Assert.Equal("Kill 20 zombies in one hell wave", contents.Find("Text_Objective1").GetComponent<TextMesh>().text);
		// The check keeps NO_COLOR, and opening the objectives saves INDICATE_OBJECTIVE as 1.
		Assert.Equal(GameSetting.instance.NO_COLOR, contents.Find("ObjectiveCheck1").GetComponent<Sprite>().color);
		Assert.Equal(1, PlayerPrefs.GetInt("INDICATE_OBJECTIVE"));
	}

	[Fact]
	public void OptionsAreSavedAndReadBackAndTheLanguageSwitchRedrawsTheTexts()
	{
		Open();
		Assert.True(Driver.Tap("title_option"));
		Assert.True(Driver.Tap("UI_popup_Language"));
		// After the language tap, the sound switch shows its Korean text.
		Assert.Equal("켜기", GameObject.Find("UI_popup_SoundOn2").GetComponent<TextMesh>().text);
		// texts keyed at run time switch too: the bar's level name, the guns' difficulty
		Assert.Equal("훈련병", GameObject.Find("Bar").transform.Find("Text_Lv").GetComponent<TextMesh>().text);
		Assert.Equal("노멀", GameObject.Find("AK-47_GunInfoBar").transform.Find("Difficulty/Text_Difficulty").GetComponent<TextMesh>().text);
		Assert.True(Driver.Tap("UI_popup_tab32"));
		float sensitivity = GameManager.instance.optionData.GameSensitivity;
		// A 60-pixel drag of the scrollbar must raise the saved sensitivity above the value read
		// before it.
		Assert.True(Driver.Drag("UI_popup_scrollbar_Control", 60, 0));
		Assert.True(GameManager.instance.optionData.GameSensitivity > sensitivity);
		Assert.True(Driver.Tap("UI_popup_HandlerLeft2"));
		Assert.True(Driver.Tap("UI_popup_quit"));

		float saved = GameManager.instance.optionData.GameSensitivity;
		// The reset keeps prefs, so these values are what the quit saved: the sensitivity, the
		// left-hand setting (GameHandler false) and the Korean language.
		World.Fresh(keepPrefs: true);
		Assert.Equal(saved, GameManager.instance.optionData.GameSensitivity);
		Assert.False(GameManager.instance.optionData.GameHandler);
		Assert.Equal(LanguageCode.KO, Language.CurrentLanguage());
	}

	[Fact]
	public void HintsShowUntilUsedTheStoreOpensAndEscapeQuitsOnYes()
	{
		World.Reachable("store");
		Open();
		ToSet(1);
		Transform bar = GameObject.Find("Bar").transform;
		// The Touch1 hint shows until the stat bar is used once.
		Assert.True(bar.Find("Touch1").renderer.enabled);
		Assert.True(Driver.Tap("UI_bar_stat"));
		Assert.True(Driver.Tap("UI_popup_Info_quit"));
		Assert.False(bar.Find("Touch1").renderer.enabled);

		// Escape opens a quit alert. With AlertChoice at its default, the answer does not quit.
		Driver.Press(KeyCode.Escape);
		Assert.False(Host.QuitRequested);
		EtceteraAndroid.AlertChoice = true;
		Driver.Press(KeyCode.Escape);
		Assert.True(Host.QuitRequested);
		// Cleared so later facts don't see a quit request left over from this one.
		Host.QuitRequested = false;

		Assert.True(Driver.Tap("UI_bar_store"));
		Host.Run(0.5f);
		Assert.Equal("store", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("INDICATE_STORE"));
	}

	[Fact]
	public void TheOutsideLinksReachTheirPlugins()
	{
		Open();
		foreach (string link in new[] { "title_Facebook", "Like", "FacebookLike", "Rate", "title_FeedBack", "title_leaderboards", "title_achievements" })
			Assert.True(Driver.Tap(link));
		string log = string.Join("\n", Host.Log);
		Assert.Contains("[Etcetera] web view", log);
		Assert.Contains("[Etcetera] ask for review", log);
		Assert.Contains("[Etcetera] e-mail to", log);
		Assert.Contains("[GameCenter] leaderboards", log);
		Assert.Contains("[GameCenter] achievements", log);
		// Tapping the FacebookLike link saves INDICATE_FACEBOOKLIKE as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("INDICATE_FACEBOOKLIKE"));
	}
}
