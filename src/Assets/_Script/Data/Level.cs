using UnityEngine;
using System.Collections;

// 레벨 데이터 (Scripts/Level)
public struct Level
{
	public int iId;
	public string strLevel;
	// 이 레벨을 넘는 경험치
	public int iScore;
	public float fPlusExp;
	public float fPlusHealth;
}
