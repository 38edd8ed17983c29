// Replacements for the Prime31 iOS plug-ins (Etcetera, Game Center, SocialNetworking), written from the game's
// calls. Game Center is a sign-in service: this stand-in keeps the scores and achievements reported on this
// device and answers a player's scores with the rank they hold among them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class EtceteraManager
{
	public static Action<string, string> twoFieldPromptTextEntered;
}

public static class SocialNetworkingManager
{
	public static Action twitterPost;
	public static Action facebookDialogCompleted;
}

public class GameCenterScore
{
	public string category;
	public long value;
	public int rank;
}

public static class GameCenterBinding
{
	public const string LocalPlayerId = "local";
	static readonly Dictionary<string, long> s_Scores = new Dictionary<string, long>();
	public static readonly Dictionary<string, float> Achievements = new Dictionary<string, float>();
	static bool s_Authenticated;

	public static void authenticateLocalPlayer() { s_Authenticated = true; Debug.Log("[GameCenter] signed in"); }
	public static bool isPlayerAuthenticated() { return s_Authenticated; }
	public static void reportAchievement(string achievementId, float percentComplete)
	{
		float old;
		if (!Achievements.TryGetValue(achievementId, out old) || old < percentComplete) Achievements[achievementId] = percentComplete;
		Debug.Log("[GameCenter] achievement " + achievementId + " " + percentComplete + "%");
	}
	/// <summary>The best score reported on each board is kept.</summary>
	public static void reportScore(long score, string leaderboardId)
	{
		long old;
		if (!s_Scores.TryGetValue(leaderboardId, out old) || old < score) s_Scores[leaderboardId] = score;
	}
	/// <summary>The player's score on a board, with its rank among the scores held (only this player's here).</summary>
	public static void retrieveScoresForPlayerId(string playerId, string leaderboardId)
	{
		List<GameCenterScore> list = new List<GameCenterScore>();
		long v;
		if (s_Scores.TryGetValue(leaderboardId, out v))
			list.Add(new GameCenterScore { category = leaderboardId, value = v, rank = 1 });
		if (GameCenterManager.scoresForPlayerIdLoaded != null) GameCenterManager.scoresForPlayerIdLoaded(list);
	}
	public static void showLeaderboardWithTimeScope() { Debug.Log("[GameCenter] leaderboards"); }
	public static void showAchievements() { Debug.Log("[GameCenter] achievements"); }
}

public static class GameCenterManager
{
	public static Action<List<GameCenterScore>> scoresForPlayerIdLoaded;
}
