/*
 * Wraps the Game Center binding in a lazily made singleton. The constructor subscribes
 * ScoresLoaded, which stores each loaded score's rank in m_dicRank under its board id.
 * GetHighScore clears that board's entry, asks for the player's scores and then reads the map, so
 * it sees a rank only if the event fires during the request. Scores and achievements are sent only
 * while the player is authenticated, which Init requests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 리더보드와 업적: 게임센터 플러그인으로 점수와 업적을 올리고 순위를 읽는다.
// 아이폰은 순위가 GameCenterManager.scoresForPlayerIdLoaded 로 오고, 안드로이드는 GetHighScore 가 바로 순위를 돌려준다.
public class LeaderBoardManager
{
	private static LeaderBoardManager s_Instance = null;

	// 세트별 총 킬 리더보드
	public string[] LEADERBOARD_SETTOTALKILL = new string[] { "1016447", "1016457", "1016467", "1016477", "1016487" };

	private Dictionary<string, int> m_dicRank = new Dictionary<string, int>();

	public static LeaderBoardManager instance
	{
		get
		{
			if (null == s_Instance)
			{
				s_Instance = new LeaderBoardManager();
			}
			return s_Instance;
		}
	}

	private LeaderBoardManager()
	{
		GameCenterManager.scoresForPlayerIdLoaded += ScoresLoaded;
	}

	public void Init()
	{
		GameCenterBinding.authenticateLocalPlayer();
	}

	public void AchievementCreate()
	{
		Debug.Log("[LeaderBoard] achievements ready");
	}

	public bool IsUserLogIn()
	{
		return GameCenterBinding.isPlayerAuthenticated();
	}

	public void ReportScore(string strBoardId, int iScore)
	{
		if (IsUserLogIn())
			GameCenterBinding.reportScore(iScore, strBoardId);
	}

	public void ReportAchievement(string strId, float fPercent)
	{
		if (IsUserLogIn())
			GameCenterBinding.reportAchievement(strId, fPercent);
	}

	// 플레이어의 순위 (안드로이드), 기록이 없으면 0
	public int GetHighScore(string strBoardId)
	{
		// Clearing first means a rank from an earlier lookup is not returned when this request
		// brings no score for the board.
		m_dicRank.Remove(strBoardId);
		GameCenterBinding.retrieveScoresForPlayerId(GameCenterBinding.LocalPlayerId, strBoardId);

		int iRank = 0;
		// On a miss, TryGetValue sets iRank to 0.
		m_dicRank.TryGetValue(strBoardId, out iRank);
		return iRank;
	}

	private void ScoresLoaded(List<GameCenterScore> scores)
	{
		// A later score with the same category overwrites an earlier one.
		foreach (GameCenterScore score in scores)
			m_dicRank[score.category] = score.rank;
	}

	public void ShowLeaderBoard()
	{
		GameCenterBinding.showLeaderboardWithTimeScope();
	}

	public void ShowAchievements()
	{
		GameCenterBinding.showAchievements();
	}
}
