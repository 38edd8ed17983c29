/*
 * Keeps one lazily created instance whose two methods write lines tagged "[Log]" to the Unity log,
 * one carrying the level given.
 */
using UnityEngine;
using System.Collections;

// 분석 기록
public class LogManager
{
	private static LogManager s_Instance = null;

	public static LogManager instance
	{
		get
		{
			if (null == s_Instance)
			{
				s_Instance = new LogManager();
			}
			return s_Instance;
		}
	}

	// 탈옥 기기 기록 (아이폰)
	public void IsJainbreake()
	{
		Debug.Log("[Log] jailbreak check");
	}

	// 레벨 기록
	public void LevelCount(int iLevel)
	{
		// The level is written as plain decimal text, so 3 logs "[Log] level 3".
		Debug.Log("[Log] level " + iLevel.ToString());
	}
}
