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
		hc.size = new Vector3(0.5f, 0.5f, 0.5f);
		GameObject sprite = Shown("Sprite", go, 0, 0.8f, 0);
		Add<AudioSource>(go);
		Animation a = Anim(go, "Default", 1.0f, "Move", 1.0f, "Attack", 0.6f, "HeadShotDie", 0.8f, "Die1", 0.8f, "Die2", 0.8f, "JumpIdle", 0.5f, "JumpUp", 0.5f, "JumpAttack", 0.5f);
		Event(a, "Attack", 0.3f, "AttackUser");
		T z = Add<T>(go);
		z.m_sprite = Add<Sprite>(sprite);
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
