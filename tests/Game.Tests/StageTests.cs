/*
 * Plays stages of Game1 by holding and pressing keys, and checks kills, failure, items, pause and
 * the scenes that follow. StartStage sets the set and stage, loads the scene and waits past the
 * title. For set 1 stage 1 only, it also taps through two Done prompts, which is why most facts
 * use stage 2. Player looks up FpsManagerScript on each call because a reload replaces the camera
 * object. The facts end by checking GameManager counts, prefs, Time.timeScale or which scene is
 * loaded.
 */
using UnityEngine;
using Xunit;

// A stage of "Game1" played through its scene stand-in, as Play drives it (the keyboard path of FpsManagerScript).
[Collection("World")]
public class StageTests
{
	public StageTests() { World.Fresh(); }

	static void StartStage(int set, int stage)
	{
		GameManager.instance.Set = set;
		GameManager.instance.Stage = stage;
		Host.LoadScene("Game1");
		// the mission title shows for three seconds; set 1 stage 1 then asks for the sensitivity
		Host.Run(3.5f);
		if (set == 1 && stage == 1)
		{
			Assert.True(Driver.Tap("Done"));
			Assert.True(Driver.Tap("Done"));
		}
	}

	static FpsManagerScript Player() { return GameObject.Find("Main Camera").GetComponent<FpsManagerScript>(); }

	[Fact]
	public void StageOneIsClearedWithHeadshotsAndItsKillsAreKept()
	{
		World.Reachable("Result");
		GameManager.instance.TotalKill = 47;
		// on a phone that writes decimal commas the stage's data reads the same
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		// A German culture writes decimal commas. The finally block restores the previous culture,
		// so later facts are not affected even when an assert fails.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try
		{
			StartStage(1, 1);
			// Each round holds K and W for five seconds, reloads with R and waits 1.6 seconds. The
			// loop stops early once the stage has left for Result.
			for (int i = 0; i < 3 && Application.loadedLevelName == "Game1"; i++)
			{
				Driver.Hold(5, KeyCode.K, KeyCode.W);
				Driver.Press(KeyCode.R);
				Host.Run(1.6f);
			}
			Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Result", 3));
		}
		finally { System.Globalization.CultureInfo.CurrentCulture = culture; }

		GameData data = GameManager.instance.m_DataGame;
		Assert.Equal(3, data.iCountZombieKill);
		Assert.True(data.iCountZombieHeadShot > 0);
		// The 47 saved kills plus this stage's 3 make 50.
		Assert.Equal(50, GameManager.instance.TotalKill);
		// the set's first objective counts every kill: "Kill 50 zombies"
		Assert.Equal(1, PlayerPrefs.GetInt("Objective1_1_1"));
		Assert.Equal(data.iCountZombieHeadShot, GameManager.instance.TotalHeadShot);
		Assert.True(data.m_fAccuracy > 0);
	}

	[Fact]
	public void ZombiesThatReachThePlayerWearTheGunDownAndTheStoreOpens()
	{
		World.Reachable("store");
		StartStage(1, 2);
		// No input is given, so the stage can only fail. Up to 60 seconds are allowed for it to
		// end in the store.
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "store", 60));
		Assert.True(GameManager.instance.m_bMissionFailed);
	}

	[Fact]
	public void BulletTimeAndGrenadesAreSpentAndTheBuyPopupOpensAtNone()
	{
		GameManager.instance.Grenade = 1;
		StartStage(1, 2);
		Driver.Press(KeyCode.V);
		// V starts bullet time at half speed. It is still on after 15 seconds and back to normal
		// speed by 17.
		Assert.Equal(0.5f, Time.timeScale);
		Host.Run(15);
		Assert.Equal(0.5f, Time.timeScale);
		Host.Run(2);
		Assert.Equal(1f, Time.timeScale);

		// the grenade kills the wave in sight
		Driver.Press(KeyCode.B);
		Host.Run(1.5f);
		Assert.Equal("2", GameObject.Find("txtNumCurrentKill").GetComponent<TextMesh>().text);
		Assert.Null(GameObject.Find("StorePopup_Grenade(Clone)"));
		Driver.Press(KeyCode.B);
		// With no grenade left, B opens the buy popup and pauses time (scale 0). BlitTime reads 4
		// after the one bullet time used above.
		Assert.NotNull(GameObject.Find("StorePopup_Grenade(Clone)"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0, GameManager.instance.Grenade);
		Assert.Equal(4, GameManager.instance.BlitTime);

		Driver.Tap("Cancel");
		Assert.Null(GameObject.Find("StorePopup_Grenade(Clone)"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void AFlareTwirlsTheViewForThreeSeconds()
	{
		StartStage(1, 2);
		TwirlEffect twirl = Player().GetComponent<TwirlEffect>();
		Player().Flare();
		// The twirl is still on at 2.5 seconds and off by 3.5.
		Host.Run(2.5f);
		Assert.True(twirl.enabled);
		Host.Run(1);
		Assert.False(twirl.enabled);
	}

	[Fact]
	public void PauseStopsTimeAndItsButtonsResumeRestartAndLeave()
	{
		World.Reachable("mission");
		StartStage(1, 2);
		Driver.Press(KeyCode.P);
		Assert.Equal(0f, Time.timeScale);
		// The pause also disables the player script so that input stops.
		Assert.False(Player().enabled);
		// the options open over the pause screen and hand it back
		PauseScript pause = GameObject.Find("Pause").GetComponent<PauseScript>();
		Assert.True(Driver.Tap("UI_pause_option"));
		Assert.False(pause.enabled);
		Assert.True(Driver.Tap("UI_popup_quit"));
		Assert.True(pause.enabled);
		Driver.Tap("UI_pause_resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Player().enabled);

		Driver.Press(KeyCode.P);
		Driver.Tap("UI_pause_restart");
		// A time since load under one second shows that Game1 was loaded again, not simply
		// resumed.
		Assert.True(Host.RunUntil(() => Time.frameCount > 0 && GameObject.Find("Pause") != null && Application.loadedLevelName == "Game1" && Time.timeSinceLevelLoad < 1, 2));

		Driver.Press(KeyCode.P);
		Driver.Tap("UI_pause_mission");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "mission", 2));
		Host.Run(0.5f);
		Assert.Equal("SET 1", GameObject.Find("Bar").transform.Find("Text_Set").GetComponent<TextMesh>().text);
	}
}
