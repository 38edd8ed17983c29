/*
 * Tests drive the weapon popup in Select and the Sim range through Host, which loads scenes and
 * runs play time, and Driver, which taps, drags and touches objects by name. They then assert on
 * scene objects, PlayerPrefs and GameManager state. OpenGun is the usual entry into a gun's popup,
 * and Shells reads how many rounds the magazine holds by counting shell objects in the scene.
 */
using UnityEngine;
using Xunit;

// The gun popup's tools in "Select" and the "Sim" scene, through their stand-ins.
[Collection("World")]
public class GunToolsTests
{
	public GunToolsTests() { World.Fresh(); }

	/// <summary>
	/// Loads Select and lets it run for 2 s, drags "back" 600 units to the left, then taps the gun
	/// by name; the test fails here if that gun can't be tapped.
	/// </summary>
	static void OpenGun(string gun)
	{
		Host.LoadScene("Select");
		Host.Run(2);
		Driver.Drag("back", -600, 0); Host.Run(1);
		Assert.True(Driver.Tap(gun));
		Host.Run(1);
	}

	/// <summary>
	/// The tests read this count as the rounds left: it is 10 when full and drops by one for each
	/// shot.
	/// </summary>
	static int Shells() { return Host.Objects().FindAll(o => o.name == "Shell(Clone)").Count; }

	[Fact]
	public void TheWikiShowsTheGunsRecordScrollsAndMarksTheFirstView()
	{
		World.Reachable("mission");
		OpenGun("AK-47");
		Assert.True(Driver.Tap("UI_popup_Weapon_info"));
		Transform control = GameObject.Find("WeaponInfo").transform.Find("Control");
		Assert.StartsWith("Assault rifle\nSoviet Union", control.Find("Text_Contents").GetComponent<TextMesh>().text);
		// Dragging the title up by 100 must move the text's control up by more than half that
		// distance.
		float y = control.localPosition.y;
		Assert.True(Driver.Drag("Text_Title", 0, 100));
		Assert.True(control.localPosition.y > y + 50);
		Assert.True(Driver.Tap("UI_popup_WeaponInfo_quit"));
		// Closing the wiki stores 1 under INDICATE_GUN_ plus the gun name.
		Assert.Equal(1, PlayerPrefs.GetInt("INDICATE_GUN_AK-47"));
	}

	[Fact]
	public void APaintColourGoesOnTheGunIsSavedAndReadBack()
	{
		PlayerPrefs.SetInt("AK-47TotalKill", 30);
		OpenGun("AK-47");
		// the level gauge is drawn from the same full length each time the panel is shown again
		Transform gauge = GameObject.Find("WeaponLv_guage").transform;
		float rate = GameManager.instance.GetGunData("").ExpRate;
		// The gauge's width is checked against 100 times the rate, once before the decal popup
		// opens and once after it closes.
		Assert.Equal(100 * rate, gauge.localScale.x, 3);
		Assert.True(Driver.Tap("UI_popup_decal"));
		Assert.True(Driver.Tap("ColorSlot_2"));
		Color red = new Color(0.8f, 0.2f, 0.2f, 1);
		// The slot's colour is saved as an RGB Vector3 under the gun name plus "Color"; the alpha
		// of the Color is not kept.
		Assert.Equal(new Vector3(0.8f, 0.2f, 0.2f), PlayerPrefsX.GetVector3("AK-47Color"));
		Assert.Equal("EQUIPPED", GameObject.Find("ColorSlot_2").transform.Find("Text_Equipped").GetComponent<TextMesh>().text);
		Assert.True(Driver.Tap("UI_popup_Decal_quit"));
		Assert.Equal(100 * rate, gauge.localScale.x, 3);

		// Loading Select again shows the saved colour lasts across a scene load: the gun model
		// reads it back and matches the red.
		Host.LoadScene("Select");
		Host.Run(1);
		SimGunScript gun = GameObject.Find("AK-47").transform.Find("Gun").GetComponent<SimGunScript>();
		Assert.True(gun.CompareColor(red));
	}

	[Fact]
	public void TheRangeFiresInItsModesSpendsShellsReloadsAndShakesAShot()
	{
		OpenGun("AK-47");
		Assert.True(Driver.Tap("UI_popup_fire"));
		// The magazine starts at 10, and one single shot from a 0.3 s touch leaves 9.
		Assert.Equal(10, Shells());
		Driver.Touch(480, 600, 0.3f);
		Host.Run(0.5f);
		Assert.Equal(9, Shells());

		// Each tap of UI_sim_shot1 moves to the next mode. A 1 s hold in three-shot mode takes 3
		// rounds (9 to 6), and a 1 s hold in auto mode empties the magazine.
		Assert.True(Driver.Tap("UI_sim_shot1"));
		Assert.Equal(FireRateMode.THREE_SHOT, GameManager.instance.m_eSimFireMode);
		Driver.Touch(480, 600, 1);
		Assert.Equal(6, Shells());
		Assert.True(Driver.Tap("UI_sim_shot1"));
		Assert.Equal(FireRateMode.AUTO_SHOT, GameManager.instance.m_eSimFireMode);
		Driver.Touch(480, 600, 1);
		Assert.Equal(0, Shells());
		// the spent shells fall out of view
		Assert.True(Host.RunUntil(() => Host.Objects().FindAll(o => o.name == "AK-47FireShell(Clone)").Count == 0, 3));

		Host.Run(1);
		// After a reload, 1.2 s of play brings the magazine back to 10.
		Assert.True(Driver.Tap("UI_sim_reload"));
		Host.Run(1.2f);
		Assert.Equal(10, Shells());

		// a shake of the phone fires one shot
		Host.Acceleration(new Vector3(-1.5f, 0, 0)); Host.Step();
		Host.Acceleration(new Vector3(1.5f, 0, 0)); Host.Step();
		Host.Acceleration(Vector3.zero); Host.Run(0.2f);
		Assert.Equal(9, Shells());

		// the options open over the range and hand it back
		SimControlScript range = GameObject.Find("SimControl").GetComponent<SimControlScript>();
		Assert.True(Driver.Tap("UI_sim_option"));
		Assert.False(range.enabled);
		Assert.True(Driver.Tap("UI_popup_quit"));
		Assert.True(range.enabled);
		Assert.True(Driver.Tap("UI_sim_back"));
		// Leaving the range takes the magazine's shell objects out of the scene.
		Assert.Equal(0, Shells());
	}

	[Fact]
	public void TheSimSceneMenuSetsTheColourAndModeAndItsButtonsLeave()
	{
		World.Reachable("mission");
		Host.LoadScene("Sim");
		Host.Run(1);
		Assert.Equal(10, Shells());
		// UI_sim_colorc opens the colour menu, and UI_sim_buy1 saves pure red, (1, 0, 0), for the
		// gun.
		Assert.True(Driver.Tap("UI_sim_colorc"));
		Host.Run(0.5f);
		Assert.True(Driver.Tap("UI_sim_buy1"));
		Assert.Equal(new Vector3(1, 0, 0), PlayerPrefsX.GetVector3("AK-47Color"));
		// A short touch low on the screen closes the menu and turns the SimManagerScript on again.
		Driver.Touch(480, 100, 0.1f);
		Assert.True(GameObject.Find("Main Camera").GetComponent<SimManagerScript>().enabled);

		// the touch that closed the menu fired too (the manager, enabled again, sees the same press)
		Assert.Equal(9, Shells());
		Assert.True(Driver.Tap("UI_sim_shot1"));
		Assert.Equal(FireRateMode.THREE_SHOT, GameManager.instance.m_eSimFireMode);
		// In three-shot mode this 0.1 s touch takes one more round, 9 to 8.
		Driver.Touch(480, 100, 0.1f);
		Assert.Equal(8, Shells());

		Assert.True(Driver.Tap("UI_sim_option"));
		Assert.False(GameObject.Find("Main Camera").GetComponent<SimManagerScript>().enabled);
		Assert.True(Driver.Tap("UI_popup_quit"));
		Assert.True(GameObject.Find("Main Camera").GetComponent<SimManagerScript>().enabled);

		// UI_sim_mission leads to mission, and the whole run must have logged no host errors.
		Assert.True(Driver.Tap("UI_sim_mission"));
		Host.Run(0.5f);
		Assert.Equal("mission", Application.loadedLevelName);
		Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
	}
}
