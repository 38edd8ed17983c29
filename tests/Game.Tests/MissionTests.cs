/*
 * Tests cover the Mission scene's stage slots, pages, popups and buttons, the tutorial stage
 * played in Game1, the popup that grants its reward, and the first stage's sensitivity prompt.
 * GameManager values and PlayerPrefs set before loading decide what the scene shows. Slot and
 * TapSlot find a stage's slot by its MissionScript and touch it at its screen point; other taps
 * and drags go through Driver by object name.
 */
using UnityEngine;
using Xunit;

// The "Mission" scene, the tutorial stage and "PopUpTotorial", through their stand-ins.
[Collection("World")]
public class MissionTests
{
	public MissionTests() { World.Fresh(); }

	static GameObject Slot(int stage)
	{
		// The first active object whose MissionScript gives this stage, or null when there is
		// none.
		return Host.Objects().Find(o => o.activeInHierarchy && o.GetComponent<MissionScript>() != null && o.GetComponent<MissionScript>().GetStage() == stage);
	}

	static bool TapSlot(int stage)
	{
		Camera cam; Vector3 p;
		// Projects the slot to a screen point and returns false when there isn't one; otherwise
		// finger 0 goes down and up one step apart, then 0.5 s runs.
		if (!Driver.ScreenPoint(Slot(stage), out cam, out p)) return false;
		Host.Touch(0, p, TouchPhase.Began); Host.Step();
		Host.Touch(0, p, TouchPhase.Ended); Host.Step();
		Host.Run(0.5f);
		return true;
	}

	[Fact]
	public void TheMissionShowsTheGunAndOpensOnlyTheStagesItReached()
	{
		GameManager.instance.MissionPlayCount = 2;
		// With a grade saved under AK-47Grade1, slot 1 is the cleared kind.
		PlayerPrefs.SetInt("AK-47Grade1", 3);
		Host.LoadScene("Mission");
		Host.Run(1);
		Assert.Equal("AK-47", GameObject.Find("Text_WeaponName").GetComponent<TextMesh>().text);
		Assert.Equal("Lv. 0/5", GameObject.Find("Text_NumWeaponLv").GetComponent<TextMesh>().text);
		Assert.NotNull(GameObject.Find("GunPosition").transform.Find("AK-47(Clone)"));
		Assert.Equal("MissionCleared(Clone)", Slot(1).name);

		// Tapping slot 3 starts nothing: the scene stays on mission.
		Assert.True(TapSlot(3));
		Assert.Equal("mission", Application.loadedLevelName);
		Transform camera = Camera.main.transform;
		Driver.Drag("Text_WeaponName", -300, 0); Host.Run(1);
		// A 300-unit drag to the left moves the camera one screen (480) to the right of 240, and
		// dragging back returns it to 240.
		Assert.Equal(240f + 480, camera.position.x);
		Driver.Drag("Text_WeaponName", 300, 0); Host.Run(1);
		Assert.Equal(240f, camera.position.x);

		// Slot 2 starts Game1 with Stage 2.
		Assert.True(TapSlot(2));
		Assert.Equal("Game1", Application.loadedLevelName);
		Assert.Equal(2, GameManager.instance.Stage);
	}

	[Fact]
	public void HellWaveQuitEscapeAndTheStoreLeaveTheMission()
	{
		World.Reachable("Select"); World.Reachable("store");
		GameManager.instance.MissionPlayCount = 2;
		GameManager.instance.HellWaveMaxKill = 12;
		Host.LoadScene("Mission");
		Host.Run(1);
		// Three pages to the right reach the hell wave page, which shows HellWaveMaxKill.
		for (int i = 0; i < 3; i++) { Driver.Drag("Text_WeaponName", -300, 0); Host.Run(1); }
		Assert.Equal("12", GameObject.Find("Text_NumHell").GetComponent<TextMesh>().text);
		Assert.True(Driver.Tap("UI_mission_hell"));
		Host.Run(0.5f);
		Assert.Equal("Game1", Application.loadedLevelName);
		// The hell button starts Game1 as stage 31.
		Assert.Equal(31, GameManager.instance.Stage);

		Host.LoadScene("Mission"); Host.Run(1);
		// Quit and Escape both lead back to Select, and the bar's store button opens store.
		Assert.True(Driver.Tap("UI_mission_quit"));
		Host.Run(0.5f);
		Assert.Equal("Select", Application.loadedLevelName);
		Host.LoadScene("Mission"); Host.Run(1);
		Driver.Press(KeyCode.Escape);
		Host.Run(0.5f);
		Assert.Equal("Select", Application.loadedLevelName);
		Host.LoadScene("Mission"); Host.Run(1);
		Assert.True(Driver.Tap("UI_bar_store"));
		Host.Run(0.5f);
		Assert.Equal("store", Application.loadedLevelName);
	}

	[Fact]
	public void TheBarsStatsAndObjectivesOpenAndHandTheBarBack()
	{
		World.Reachable("Select");
		Host.LoadScene("Mission");
		Host.Run(1);
		SelectMenuScript bar = GameObject.Find("Bar").GetComponent<SelectMenuScript>();
		Assert.True(Driver.Tap("UI_bar_stat"));
		// Each popup turns the bar off while it is open, and its quit button turns the bar back
		// on.
		Assert.False(bar.enabled);
		Assert.Equal("1", GameObject.Find("MyInformation").transform.Find("Text_NumMissionPlayCount").GetComponent<TextMesh>().text);
		Assert.True(Driver.Tap("UI_popup_Info_quit"));
		Assert.True(bar.enabled);
		Assert.True(Driver.Tap("UI_bar_set"));
		Assert.Equal("SET 1", GameObject.Find("Objectives").transform.Find("Text_Set").GetComponent<TextMesh>().text);
		Assert.True(Driver.Tap("UI_popup_Objective_quit"));
		Assert.True(bar.enabled);
		Assert.True(Driver.Tap("UI_mission_quit"));
		Host.Run(0.5f);
		Assert.Equal("Select", Application.loadedLevelName);
	}

	[Fact]
	public void TheFirstPlayIsTheTutorialWhichWalksThroughItsStatesToTheSupply()
	{
		Host.LoadScene("Mission");
		Host.Run(1);
		Assert.True(TapSlot(1));
		Assert.Equal("Game1", Application.loadedLevelName);
		// The first tap of slot 1 starts Game1 at stage 0, the tutorial.
		Assert.Equal(0, GameManager.instance.Stage);
		TutorialScript tutorial = GameObject.Find("Tutorial").GetComponent<TutorialScript>();
		// Up to 15 s for the opening line, then the move lesson, which a 300-unit drag to the left
		// passes.
		Assert.True(Host.RunUntil(() => GameObject.Find("txtTutorial").GetComponent<TextMesh>().text == "Let's begin.", 15));
		Assert.True(Host.RunUntil(() => tutorial.m_eState == TUTORIAL.TUTORIAL_MOVELEFT, 5));
		Driver.Drag("txtTutorial", -300, 0);
		Assert.True(Host.RunUntil(() => tutorial.m_eState == TUTORIAL.TUTORIAL_SHOT, 5));
		// each wave shot down brings the next lesson
		Driver.Touch(700, 320, 4);
		Assert.True(Host.RunUntil(() => tutorial.m_eState == TUTORIAL.TUTORIAL_RELOAD, 5));
		Assert.True(Driver.Tap("reload"));
		Host.Run(1.6f);
		// the aiming finger (the first) is lifted while the firing finger stays down: the gun keeps firing
		GunScript gun = GameObject.Find("Main Camera").GetComponent<FpsManagerScript>().m_sGunScript;
		Host.Touch(0, new Vector2(200, 320), TouchPhase.Began); Host.Step();
		Host.Touch(1, new Vector2(700, 320), TouchPhase.Began); Host.Step();
		Host.Touch(0, new Vector2(200, 320), TouchPhase.Ended); Host.Step();
		// m_bFire is private, so it is read through World.Field.
		Assert.True(World.Field<bool>(gun, "m_bFire"));
		Host.Touch(1, new Vector2(700, 320), TouchPhase.Ended); Host.Step();
		Assert.False(World.Field<bool>(gun, "m_bFire"));
		Driver.Touch(700, 320, 4);
		Assert.True(Host.RunUntil(() => tutorial.m_eState == TUTORIAL.TUTORIAL_BLITTIME, 5));
		Assert.True(Driver.Tap("BlitTime"));
		// Bullet time halves Time.timeScale.
		Assert.Equal(0.5f, Time.timeScale);
		// Up to four holds of 3 s, each followed by 1 s of play, until the stage ends; the run
		// must then reach PopUpTotorial with CompleteTutorial set.
		for (int i = 0; i < 4 && Application.loadedLevelName == "Game1"; i++) { Driver.Touch(700, 320, 3); Host.Run(1); }
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "PopUpTotorial", 5));
		Assert.True(GameManager.instance.CompleteTutorial);
	}

	[Fact]
	public void TheTutorialSupplyIsGrantedAndItsOkStartsTheFirstStage()
	{
		// The counts are read before the popup loads: afterwards Gp is unchanged, grenades rise by
		// 2 and bullet time by 3.
		int gp = GameManager.instance.Gp, grenades = GameManager.instance.Grenade, bullets = GameManager.instance.BlitTime;
		Host.LoadScene("PopUpTotorial");
		Host.Run(1);
		// the popup grants what it says
		Assert.Equal("GRENADE x2 / BULLET TIME x3", GameObject.Find("Text_Benefit").GetComponent<TextMesh>().text);
		Assert.Equal(gp, GameManager.instance.Gp);
		Assert.Equal(grenades + 2, GameManager.instance.Grenade);
		Assert.Equal(bullets + 3, GameManager.instance.BlitTime);
		// Ok starts Game1 at set 1 stage 1.
		Assert.True(Driver.Tap("Ok"));
		Assert.Equal("Game1", Application.loadedLevelName);
		Assert.Equal(1, GameManager.instance.Set);
		Assert.Equal(1, GameManager.instance.Stage);
	}

	[Fact]
	public void OnlyTheFirstStageAsksForTheSensitivityAndDoneTwiceSavesIt()
	{
		GameManager.instance.Set = 1; GameManager.instance.Stage = 1;
		Host.LoadScene("Game1");
		// On set 1 stage 1, after 3.5 s the prompt stops time (timeScale 0) and raises
		// STAGE_OPTION_NOTI.
		Host.Run(3.5f);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(ZombieManagerScript.STAGE_OPTION_NOTI);
		Assert.True(Driver.Drag("UI_popup_scrollbar_Control", 0, 0));
		// After the zero-length drag on the scrollbar, two taps of Done clear the flag, bring time
		// back to 1 and save the sensitivity to PlayerPrefs.
		Assert.True(Driver.Tap("Done"));
		Assert.True(Driver.Tap("Done"));
		Assert.False(ZombieManagerScript.STAGE_OPTION_NOTI);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(GameManager.instance.optionData.GameSensitivity, PlayerPrefs.GetFloat("Sensitivity"));

		// Stage 2 shows no prompt, and time keeps running.
		GameManager.instance.Stage = 2;
		Host.LoadScene("Game1");
		Host.Run(3.5f);
		Assert.False(ZombieManagerScript.STAGE_OPTION_NOTI);
		Assert.Equal(1f, Time.timeScale);
	}
}
