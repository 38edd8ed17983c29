using UnityEngine;
using Xunit;

// The engine stand-in's rules that the jobs rest on, shown through the game's own scripts.
[Collection("World")]
public class EngineTests
{
	public EngineTests() { World.Fresh(); }

	static ZombieScript Zombie(string path)
	{
		GameObject go = (GameObject)Object.Instantiate(Resources.Load(path));
		return go.GetComponent<ZombieScript>();
	}

	[Fact]
	public void EndScriptLoadsTheResultAfterItsWaitInScaledTimeAndNotWhileDisabled()
	{
		World.Reachable("Result");
		GameManager.instance.Stage = 3;
		int plays = GameManager.instance.MissionPlayCount;
		EndScript end = new GameObject("End").AddComponent<EndScript>();
		end.enabled = false;
		Host.Run(2.0f);
		Assert.Equal("", Application.loadedLevelName);

		end.enabled = true;
		Time.timeScale = 0.5f;
		Host.Run(2.8f);
		Assert.Equal("", Application.loadedLevelName);
		Host.Run(0.4f);
		Assert.Equal("Result", Application.loadedLevelName);
		Assert.False(end);
		Assert.Equal(plays + 1, GameManager.instance.MissionPlayCount);
	}

	[Fact]
	public void MessagesReachDisabledScriptsAndBaseClassMethodsAndStartCoroutines()
	{
		ZombieScript dog = Zombie("Game/ZombieTest/Group1/Zombie1");
		Assert.IsType<ZombieSmallScript>(dog);
		dog.enabled = false;

		dog.SendMessage("SetEndLine", 3);
		Assert.Equal(3f, dog.END_ZOMBIE_LINE);

		dog.gameObject.AddComponent("MoveDirectScript");
		Assert.Same(dog, dog.GetComponent("ZombieScript"));
		Assert.NotNull(dog.GetComponent("MoveDirectScript"));
		Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));

		// ViewOrganic starts the coroutine ViewProcess: the script at once, the animation a frame later
		dog.animation.enabled = false;
		dog.SendMessage("ViewOrganic", 0);
		Assert.True(dog.enabled);
		Assert.False(dog.animation.enabled);
		Host.Step();
		Assert.True(dog.animation.enabled);
	}

	[Fact]
	public void InstantiateCopiesTheTreeAndPointsItsReferencesAtTheCopies()
	{
		GameObject prefab = (GameObject)Resources.Load("Game/ZombieTest/Group0/Zombie1");
		ZombieScript copy = Zombie("Game/ZombieTest/Group0/Zombie1");
		ZombieScript original = prefab.GetComponent<ZombieScript>();

		Assert.NotSame(original.m_sprite, copy.m_sprite);
		Assert.Same(copy.transform, copy.m_sprite.transform.parent);
		Assert.Equal("EnemyHead", copy.transform.GetChild(0).tag);
		Assert.Equal(original.m_strAniDie, copy.m_strAniDie);
		// the copy woke (its Awake hides it); the prefab did not
		Assert.True(copy.OnHide());
		Assert.False(original.OnHide());
		Assert.Null(GameObject.Find(prefab.name));
	}

	[Fact]
	public void ACoroutineWaitsScaledTime()
	{
		ZombieScript z = Zombie("Game/ZombieTest/Group0/Zombie5");
		z.gameObject.AddComponent("MoveOneShotScript");
		z.SendMessage("OnStart");
		Behaviour mover = (Behaviour)z.GetComponent("MoveOneShotScript");
		Time.timeScale = 0.5f;

		z.SendMessage("JumpEnd");
		Host.Run(0.4f);
		Assert.True(mover.enabled);
		Host.Run(0.2f);
		Assert.False(mover.enabled);
	}

	[Fact]
	public void AShotHitsTheNearestColliderAndPassesThroughLayerTwo()
	{
		GameManager.instance.Stage = 2;
		Host.LoadScene("Game1");
		Assert.True(Host.RunUntil(() => Time.timeScale == 1 && Time.frameCount > 10, 5));

		ZombieScript[] line = new ZombieScript[3];
		for (int i = 0; i < 3; i++)
		{
			line[i] = Zombie("Game/ZombieTest/Group0/Zombie1");
			line[i].gameObject.AddComponent("MoveDirectScript");
			line[i].SendMessage("Show");
			line[i].transform.position = new Vector3(0, 0, 4 + 2 * i);
		}
		line[0].gameObject.layer = 2;
		line[0].transform.GetChild(0).gameObject.layer = 2;

		GunScript gun = GameObject.Find("Main Camera").GetComponent<FpsManagerScript>().m_sGunScript;
		gun.StartFire(FireRateMode.ONE_SHOT);
		Host.Run(0.05f);
		gun.EndFire();

		Assert.Equal(30f, line[0].Energy);
		Assert.Equal(20f, line[1].Energy);
		Assert.Equal(30f, line[2].Energy);
	}
}
