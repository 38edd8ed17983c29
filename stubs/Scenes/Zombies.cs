// Scene stand-in: the zombie prefabs Game/ZombieTest/Group<g>/Zombie<id> (blank: colliders, clips, fields).
// The body (tag Enemy) stands on the ground; the head (tag EnemyHead) is its first child, above it.
// The move kind is the prefab's own (ZombieScript.m_iTempMove); the attack clip hits the player (AttackUser).
using System;
using UnityEngine;
using static Build;

public static class Zombies
{
	// Group0: the base zombie in each move kind the movers handle
	static readonly ZOMBIE_MOVE[] BaseMoves = {
		ZOMBIE_MOVE.MOVE_BASE, ZOMBIE_MOVE.MOVE_LEFTSIDE, ZOMBIE_MOVE.MOVE_RIGHTSIDE, ZOMBIE_MOVE.MOVE_JUMP, ZOMBIE_MOVE.MOVE_ONEJUMP,
		ZOMBIE_MOVE.MOVE_DOWN, ZOMBIE_MOVE.MOVE_CHANGESPEED, ZOMBIE_MOVE.MOVE_CHANGESPEEDSIDE, ZOMBIE_MOVE.MOVE_WARP };

	public static void Install()
	{
		for (int i = 0; i < BaseMoves.Length; i++)
		{
			ZOMBIE_MOVE move = BaseMoves[i];
			Host.Prefab("Game/ZombieTest/Group0/Zombie" + (i + 1), () => Make<ZombieScript>("Zombie", move, 30));
		}
		Host.Prefab("Game/ZombieTest/Group1/Zombie1", () =>
		{
			GameObject go = Make<ZombieSmallScript>("Dog", ZOMBIE_MOVE.MOVE_BASE, 15);
			ZombieSmallScript z = go.GetComponent<ZombieSmallScript>();
			z.m_sndDog = Sound("Dog"); z.m_arrSndDogDie = Sounds("DogDie", 2);
			return go;
		});
		Host.Prefab("Game/ZombieTest/Group2/Zombie1", () =>
		{
			GameObject go = Make<ZombieBatScript>("Bat", ZOMBIE_MOVE.MOVE_FLY, 10);
			ZombieBatScript z = go.GetComponent<ZombieBatScript>();
			z.m_SubSprite = Add<Sprite>(Shown("Wing", go, 0, 1));
			z.m_sndBat = Sound("Bat");
			return go;
		});
		Host.Prefab("Game/ZombieTest/Group3/Zombie1", () => Make<ZombieScript>("Armored", ZOMBIE_MOVE.MOVE_BASE, 60));
		Host.Prefab("Game/Missile", Missile);
		// the bosses (group 9): 1 big, 2 ultra big, 3 helicopter, 4 raptor, 5 creature
		Host.Prefab("Game/ZombieTest/Group9/Zombie1", () => Boss<ZombieBossBigScript>("BossBig"));
		Host.Prefab("Game/ZombieTest/Group9/Zombie2", () =>
		{
			GameObject go = Boss<ZombieBossUltraBigScript>("BossUltraBig");
			go.GetComponent<ZombieBossUltraBigScript>().m_strAniFail = "Zombie_big_fail";
			return go;
		});
		Host.Prefab("Game/ZombieTest/Group9/Zombie3", Helicopter);
		Host.Prefab("Game/ZombieTest/Group9/Zombie4", () => Boss<ZombieBossRaptorScript>("BossRaptor"));
		Host.Prefab("Game/ZombieTest/Group9/Zombie5", () =>
		{
			GameObject go = Boss<ZombieBossCreatureScript>("BossCreature");
			go.GetComponent<ZombieBossCreatureScript>().ArrAttack = new[] { new Vector2(0.5f, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(0.5f, 0.5f) };
			return go;
		});
	}

	/// <summary>A boss: a big zombie with its weak point, the zombies it calls and its sounds; its clips are blank.</summary>
	static GameObject Boss<T>(string name) where T : ZombieScript
	{
		// a boss moves itself (its SetSpeed is empty): no move kind, so it gets no move script
		GameObject go = Make<T>(name, (ZOMBIE_MOVE)(-1), 1000);
		go.transform.localScale = new Vector3(2, 2, 2);
		T b = go.GetComponent<T>();
		System.Type t = typeof(T);
		GameObject bat = (GameObject)Resources.Load("Game/ZombieTest/Group0/Zombie1");
		foreach (string f in new[] { "m_arrRespawn10", "m_arrRespawn20", "m_arrRespawn30" }) t.GetField(f).SetValue(b, new[] { bat });
		t.GetField("m_arrBossIn").SetValue(b, Sounds(name + "In", 2));
		t.GetField("m_arrBossOut").SetValue(b, Sounds(name + "Out", 2));
		t.GetField("m_objWeakPoint").SetValue(b, WeakPoint());
		return go;
	}

	static GameObject WeakPoint()
	{
		return Host.Asset(() =>
		{
			GameObject w = Shown("WeakPoint", null);
			w.tag = "EnemyHead"; // a shot on it is a shot on the boss's head
			Add<BoxCollider>(w).size = new Vector3(0.6f, 0.6f, 0.6f);
			for (int i = 1; i <= 4; i++) Shown("Timer" + i, w);
			return w;
		});
	}

	/// <summary>A missile (tag Weapon): shot down or it hits the player.</summary>
	static GameObject Missile()
	{
		GameObject go = Shown("Missile", null, 0, 2, 10);
		go.tag = "Weapon";
		Add<BoxCollider>(go).size = new Vector3(0.4f, 0.4f, 0.4f);
		Add<AudioSource>(go);
		Add<ParticleEmitter>(Obj("MissileExplosion", go));
		MissileScript m = Add<MissileScript>(go);
		m.m_sndDestroy = Sound("MissileDestroy");
		m.m_iEnergy = 2;
		return go;
	}

	/// <summary>The helicopter boss: rotor, smoke, weak point with its timers, missiles and the zombies it drops.</summary>
	static GameObject Helicopter()
	{
		GameObject go = Make<ZombieBossHelicopterScript>("Helicopter", ZOMBIE_MOVE.MOVE_FLY, 1000);
		go.transform.position = new Vector3(0, 2.5f, 12);
		ZombieBossHelicopterScript h = go.GetComponent<ZombieBossHelicopterScript>();
		h.m_sprRotor = Add<Sprite>(Shown("Rotor", go, 0, 1.2f));
		Add<ParticleRenderer>(Obj("HeliSmoke", go));
		GameObject die = Obj("HeliSmokeDie", go);
		Add<ParticleRenderer>(die); Add<ParticleAnimator>(die);
		h.m_objWeakPoint = WeakPoint();
		h.m_objMissile = (GameObject)Resources.Load("Game/Missile");
		GameObject bat = (GameObject)Resources.Load("Game/ZombieTest/Group2/Zombie1");
		h.m_arrRespawn10 = h.m_arrRespawn20 = h.m_arrRespawn30 = new[] { bat };
		h.m_arrBossIn = Sounds("HeliIn", 2); h.m_arrBossOut = Sounds("HeliOut", 2);
		return go;
	}

	/// <summary>A zombie: body collider and sprite, head collider, clips, sounds and the script's inspector fields.</summary>
	public static GameObject Make<T>(string name, ZOMBIE_MOVE move, float energy) where T : ZombieScript
	{
		GameObject go = Obj(name, null, 0, 0, 14);
		go.tag = "Enemy";
		BoxCollider body = Add<BoxCollider>(go);
		body.center = new Vector3(0, 0.8f, 0); body.size = new Vector3(1.6f, 1.6f, 0.5f);
		GameObject head = Obj("Head", go, 0, 1.85f, 0);
		head.tag = "EnemyHead";
		BoxCollider hc = Add<BoxCollider>(head);
		hc.size = new Vector3(1.6f, 0.5f, 0.5f);
		GameObject sprite = Shown("Sprite", go, 0, 0.8f, 0);
		Add<AudioSource>(go);
		Animation a = Anim(go, "Default", 1.0f, "Move", 1.0f, "Attack", 0.6f, "HeadShotDie", 0.8f, "Die1", 0.8f, "Die2", 0.8f, "JumpIdle", 0.5f, "JumpUp", 0.5f, "JumpAttack", 0.5f);
		Event(a, "Attack", 0.3f, "AttackUser");
		// the claw shows while it strikes
		GameObject claw = Shown("Claw", go, 0, 1, -0.3f);
		Add<RenderScript>(go).target = claw;
		Event(a, "Attack", 0.25f, "SetView", 1);
		Event(a, "Attack", 0.45f, "SetView", 0);
		T z = Add<T>(go);
		z.m_sprite = Add<Sprite>(sprite);
		Add<SpriteUpdateScript>(go).m_arrSprite = new[] { z.m_sprite };
		z.Energy = energy;
		z.m_fAttackDamage = 5;
		z.m_fAttackTime = 1.5f;
		z.END_ZOMBIE_LINE = 2;
		z.m_fTempSpeed = 6;
		z.m_iTempMove = (int)move;
		z.m_strAniDefault = "Default"; z.m_strAniAttack = "Attack"; z.m_strAniMove = "Move"; z.m_strAniHeadShotDie = "HeadShotDie";
		z.m_strAniJump = new[] { "JumpIdle", "JumpUp", "JumpAttack" };
		z.m_strAniDie = new[] { "Die1", "Die2" };
		z.sndHitHeadShot = Sound("HitHead"); z.sndHitBody = Sound("HitBody"); z.sndDie = Sound("ZombieDie");
		z.m_arrSndJump = Sounds("Jump", 2);
		z.m_fDamageMove = 0.1f; z.m_fDamageMoveDecrease = 1; z.m_fDamageMoveEnd = 0.01f;
		return go;
	}
}
