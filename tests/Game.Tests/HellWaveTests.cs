/*
 * Tests play whole Game1 stages and other scenes, with the set, stage and grenade count put on
 * GameManager.instance before Host.LoadScene. They cover the hell wave (stage 31), bosses, an
 * armoured zombie and a dog, the GameOver buttons and the Test debug scenes. Grenades thrown with
 * the B key do the killing, and Host.RunUntil waits for a scene change or a state with a time
 * limit. Private fields such as the gun's data and the boss's attack are read through World.Field.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Hell wave, a boss stage, the legacy game-over screen and the debug scenes, through their stand-ins.
[Collection("World")]
public class HellWaveTests
{
	public HellWaveTests() { World.Fresh(); }

	/// <summary>
	/// Reads the kill counter from the HUD text; int.Parse fails the test if the text isn't a
	/// number.
	/// </summary>
	static int Kills() { return int.Parse(GameObject.Find("txtNumCurrentKill").GetComponent<TextMesh>().text); }

	[Fact]
	public void HellWavesFollowOneAnotherAndDeathKeepsTheRecords()
	{
		World.Reachable("Result");
		// the title signs the player in to the leaderboards
		Host.LoadScene("Select");
		Host.Run(2);
		// with the unlimited-reload item the magazine holds all the gun's bullets, and each new wave refills them
		StoreTests.Open();
		StoreTests.Show(2);
		StoreTests.TapPaid("Store_Buy");
		// Stage 31 is the hell wave, the same stage the mission's hell button sets.
		GameManager.instance.Stage = 31;
		GameManager.instance.Grenade = 20;
		Host.LoadScene("Game1");
		Assert.Equal("HELL WAVE 1", GameObject.Find("txtMission").GetComponent<TextMesh>().text);
		// the first wave (set 1, stages 21 and 22): six zombies, two waves of grenades as they come
		for (int i = 0; i < 12 && Kills() < 6; i++) { Host.Run(2); Driver.Press(KeyCode.B); }
		Assert.Equal(6, Kills());
		Host.Run(0.5f);
		// Clearing the first wave saves the next wave number (2) and the wave's kills, both keyed
		// by the gun's name.
		Assert.Equal(2, PlayerPrefs.GetInt("AK-47HellWave"));
		Assert.Equal(6, PlayerPrefs.GetInt("AK-47HellWaveKill"));
		Assert.Equal("HELL WAVE 2", GameObject.Find("txtMission").GetComponent<TextMesh>().text);
		GunScript gun = GameObject.Find("Main Camera").GetComponent<FpsManagerScript>().m_sGunScript;
		// The HUD's shell count must equal the gun's whole bullet total.
		Assert.Equal(World.Field<GunData>(gun, "m_CurrentdataGun").iTotalBullet.ToString(), GameObject.Find("txtShell").GetComponent<TextMesh>().text);

		// no more shots: the next wave wears the gun down
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "ResultHell", 90));
		Assert.Equal(6, GameManager.instance.HellWaveMaxKill);
		Assert.True(GameManager.instance.HellTotalKill >= 6);
	}

	// a boss stage with a grenade thrown each second until it is cleared; whether the boss's gauge went down
	static bool GrenadeTheBoss(int set, int stage)
	{
		World.Reachable("Result");
		GameManager.instance.Set = set;
		GameManager.instance.Stage = stage;
		// 50 grenades cover the loop's 40 throws at most.
		GameManager.instance.Grenade = 50;
		Host.LoadScene("Game1");
		Host.Run(4);
		GameObject gauge = GameObject.Find("BossGuage");
		Assert.True(gauge.renderer.enabled);
		float full = gauge.transform.localScale.x;
		bool hurt = false;
		for (int i = 0; i < 40 && Application.loadedLevelName == "Game1"; i++)
		{
			Driver.Press(KeyCode.B); Host.Run(1);
			// The gauge is tested as a Unity object first, so once it counts as gone its scale is
			// no longer read.
			hurt |= gauge && gauge.transform.localScale.x < full;
		}
		// The loop stops when the scene leaves Game1 or after 40 throws; Result must then load
		// within 5 s.
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Result", 5));
		return hurt;
	}

	[Fact]
	public void ABossStageIsClearedAndTheSetsLastBossReportsItsAchievement()
	{
		Assert.True(GrenadeTheBoss(2, 30));
		// Set 2 stage 30 must report achievement s1 at 100.
		Assert.Equal(100f, GameCenterBinding.Achievements["s1"]);
		Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
	}

	[Fact]
	public void TheUltraBigBossPicksEachOfItsThreeAttacks()
	{
		GameManager.instance.Set = 2;
		GameManager.instance.Stage = 30;
		Host.LoadScene("Game1");
		Host.Run(4);
		ZombieBossUltraBigScript boss = Host.Objects().Find(o => o.GetComponent<ZombieBossUltraBigScript>() != null).GetComponent<ZombieBossUltraBigScript>();
		int[] picked = new int[3];
		for (int i = 0; i < 30; i++)
		{
			boss.SendMessage("SetAttack");
			// The attack's enum value indexes the three-slot array, so a value outside 0 to 2
			// throws and fails the test; over 30 picks each attack must come up at least 5 times.
			picked[System.Convert.ToInt32(World.Field<object>(boss, "m_eAttack"))]++;
		}
		Assert.All(picked, n => Assert.True(n >= 5, string.Join(" ", picked)));
	}

	[Fact]
	public void TheFirstBossOpensItsWeakPointAndFallsToGrenadesThrownAtIt()
	{
		Assert.True(GrenadeTheBoss(1, 10));
	}

	[Fact]
	public void ArmoredZombiesNeedIronBulletsAndADogsDeathCountsAsAHeadshot()
	{
		GameManager.instance.Stage = 2;
		Host.LoadScene("Game1");
		// Waits for play at normal speed and past frame 10 before placing any zombies.
		Assert.True(Host.RunUntil(() => Time.timeScale == 1 && Time.frameCount > 10, 5));
		ZombieManagerScript manager = GameObject.Find("ZombieManager").GetComponent<ZombieManagerScript>();
		GunScript gun = GameObject.Find("Main Camera").GetComponent<FpsManagerScript>().m_sGunScript;
		// Loads a zombie prefab, hands it the manager, makes it move straight with
		// MoveDirectScript, shows it, and puts it 5 units ahead.
		System.Func<string, ZombieScript> inFront = path =>
		{
			ZombieScript z = ((GameObject)Object.Instantiate(Resources.Load(path))).GetComponent<ZombieScript>();
			z.SendMessage("SetManager", manager);
			z.gameObject.AddComponent("MoveDirectScript");
			z.SendMessage("Show");
			z.transform.position = new Vector3(0, 0, 5);
			return z;
		};
		// One single shot: the trigger is held for 0.05 s, then 0.2 s runs for the hit to land.
		System.Action shot = () => { gun.StartFire(FireRateMode.ONE_SHOT); Host.Run(0.05f); gun.EndFire(); Host.Run(0.2f); };

		ZombieScript armored = inFront("Game/ZombieTest/Group3/Zombie1");
		armored.SendMessage("SetGroup", (int)ZOMBIEGROUP.ZOMBIE_DEFENSE2);
		shot();
		// One plain shot leaves the zombie in group ZOMBIE_DEFENSE2 at 60 energy.
		Assert.Equal(60f, armored.Energy);
		// Removed at once, so the dog placed next is the only target in front.
		Object.DestroyImmediate(armored.gameObject);

		ZombieScript dog = inFront("Game/ZombieTest/Group1/Zombie1");
		// Two shots kill the dog, and the HUD then shows a combo headshot.
		shot(); shot();
		Assert.True(dog.GetDead());
		Assert.StartsWith("COMBO HEADSHOT x", GameObject.Find("txtHeadShot").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void TheGameOverScreensButtonsRetryOrLeave()
	{
		World.Reachable("mission");
		Host.LoadScene("GameOver");
		// Retry loads Game1 at once, and Quit goes to mission.
		Assert.True(Driver.Tap("Button_Retry"));
		Assert.Equal("Game1", Application.loadedLevelName);
		Host.LoadScene("GameOver");
		Assert.True(Driver.Tap("Button_Quit"));
		Assert.Equal("mission", Application.loadedLevelName);
	}

	[Fact]
	public void TheDebugScenesCountTheStagesZombiesAndTuneTheHellWave()
	{
		Host.LoadScene("Test");
		// Once Test is loaded, Contain.txt must hold the line for set 5 stage 30 and the one for
		// group 9 index 5.
		string contain = File.ReadAllText("Contain.txt");
		Assert.Contains("Set: 5 Stage: 30", contain);
		Assert.Contains("group:9 Index:5", contain);

		// The static is saved first and restored in finally, so later tests see the same value
		// even when an assert fails; each tap of H_DnTm_Up adds 0.001.
		float time = ZombieManagerScript.HELLWAVE_TIME_DOWNPERCENT;
		try
		{
			Host.Step();
			Assert.True(Driver.Tap("H_DnTm_Up"));
			Assert.Equal(time + 0.001f, ZombieManagerScript.HELLWAVE_TIME_DOWNPERCENT, 5);
			// Back leads to Test3 after one more step.
			Assert.True(Driver.Tap("Back"));
			Host.Step();
			Assert.Equal("Test3", Application.loadedLevelName);
		}
		finally { ZombieManagerScript.HELLWAVE_TIME_DOWNPERCENT = time; }
	}
}
