using UnityEngine;
using System.Collections;

// 게임 전체에서 쓰는 열거형. 값이 정해진 것은 코드가 그 값을 정수로 쓰는 곳에 맞춘다.

// 시뮬레이션 사격 모드 (단발 → 3점사 → 연사)
public enum FireRateMode
{
	ONE_SHOT,
	THREE_SHOT,
	AUTO_SHOT,
}

// 등급: 저장값 -1 은 기록 없음, 4 가 S (ResultManagerScript)
public enum GRADE
{
	GRADE_NON = -1,
	GRADE_D = 0,
	GRADE_C = 1,
	GRADE_B = 2,
	GRADE_A = 3,
	GRADE_S = 4,
}

// 피격 방향: GunScript 의 m_sDamage[(int)eDir] 인덱스
public enum DAMAGE_DIR
{
	DIR_FRONT = 0,
	DIR_LEFT = 1,
	DIR_RIGHT = 2,
	DIR_DOWN = 3,
	DIR_UP = 4,
}

// 좀비 그룹: 스테이지 파일의 <group> 값, 프리팹 폴더 Game/ZombieTest/Group<n>
public enum ZOMBIEGROUP
{
	ZOMBIE_BASE = 0,
	ZOMBIE_SMALL = 1,
	ZOMBIE_BAT = 2,
	ZOMBIE_DEFENSE2 = 3,
}

// 좀비 이동 방식: 스테이지 파일의 <Move> 값
public enum ZOMBIE_MOVE
{
	MOVE_BASE = 0,
	MOVE_WARP,
	MOVE_LEFTSIDE,
	MOVE_RIGHTSIDE,
	MOVE_JUMP,
	MOVE_ONEJUMP,
	MOVE_FLY,
	MOVE_DOWN,
	MOVE_CHANGESPEED,
	MOVE_CHANGESPEEDSIDE,
}

// 튜토리얼 상태
public enum TUTORIAL
{
	TUTORIAL_NON = 0,
	TUTORIAL_START,
	TUTORIAL_MOVELEFT,
	TUTORIAL_SHOT,
	TUTORIAL_RELOAD,
	TUTORIAL_BLITTIME,
	TUTORIAL_FIGHT,
	TUTORIAL_REACTION_OK,
	TUTORIAL_REACTION_NO,
}

// 트위터/페이스북 글 종류
public enum FEEDMESSAGE
{
	FEED_GRADE,
	FEED_GUNLEVEL,
	FEED_HELL,
	FEED_MEDAL,
	FEED_MISSION,
	FEED_SUPPLY,
}

// 아이템 종류 (아이템 데이터의 type): 6 불릿타임, 7 수류탄, 9 GP 보너스 (레벨 아이템)
public enum ITEM
{
	GP_UP = 9,
	ITEM_BULLETTIME = 6,
	ITEM_GRENADE = 7,
	THROW = 7,
}

// 장착 아이템 종류 (ItemData 인덱스)
public enum EITEM
{
	IronBullet = 0,
	Magazine = 1,
	BulletSteel = 2,
	Skill1Magazine = 3,
	Skill1Reverse1 = 4,
	Skill1Reverse2 = 5,
}

// 목표 종류 (목표 데이터의 kind)
public enum eOBJECTIVE
{
	GUN_STAGE = 2,
	GUN_LEVEL = 3,
	STAGE_GRADE = 4,
	GRADE_COUNT = 5,
}

// 총 난이도 (총 데이터의 Lv)
public enum GUN_LEVEL
{
	GUN_NORMAL = 0,
	GUN_HARD = 1,
	GUN_EXPERT = 2,
	GUN_NIGHTMATR = 3,
}

// 레이어: 2 는 레이캐스트에 맞지 않는다
public enum LAYERGROUP
{
	ZOMBIE_BODY = 0,
	DEFUALT_LAYER = 2,
	BULLET = 2,
}

// 점프 애니메이션: ZombieScript.m_strAniJump 인덱스
public enum JUMPANI
{
	IDLE = 0,
	UP = 1,
	ATTACK = 2,
}
