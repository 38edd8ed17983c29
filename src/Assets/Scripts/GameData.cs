using UnityEngine;
using System.Collections;

// 미션 한 판의 결과 데이터
public class GameData
{
	public int iCountZombieKill;
	public int iCountZombieHeadShot;
	public int iCountHeadShotCombo;
	// 명중률 (0~1)
	public float m_fAccuracy;
	// 받은 피해 비율 (0~1)
	public float m_fDamageTaken;
}
