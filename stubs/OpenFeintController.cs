// Stand-in for the OpenFeint leaderboard and achievement service (not its code): it logs each call
// with Debug.Log and keeps nothing else.
using UnityEngine;

public static class OpenFeintController
{
	public static void LaunchDashboardWithLeaderboardID(int leaderboardId) { Debug.Log("OpenFeint: leaderboard " + leaderboardId); }
	public static void ReportScore(int score, string leaderboardId) { Debug.Log("OpenFeint: score " + score + " on leaderboard " + leaderboardId); }
	public static void InGameNotificationHighScores(int score) { Debug.Log("OpenFeint: high score notice " + score); }
	public static void UnlockAchievement(int achievementId) { Debug.Log("OpenFeint: unlock achievement " + achievementId); }
	public static void UpdateAchievement(int achievementId, float progress) { Debug.Log("OpenFeint: achievement " + achievementId + " at " + progress); }
}
