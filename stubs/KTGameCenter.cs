// Stand-in for the native game-services plugin, which can't be had here: it logs each call and
// keeps the achievements it was sent.
using System.Collections.Generic;
using UnityEngine;

public class KTGameCenter
{
	static readonly KTGameCenter sharedCenter = new KTGameCenter();

	public readonly List<string> achievements = new List<string>();

	public static KTGameCenter SharedCenter()
	{
		return sharedCenter;
	}

	public void SubmitAchievement(int percent, string achievementId, bool showBanner)
	{
		Debug.Log("achievement " + achievementId + " at " + percent + "%");
		achievements.Add(achievementId);
	}

	public void ShowLeaderboard(string leaderboardId)
	{
		Debug.Log("show leaderboard " + leaderboardId);
	}

	public void ShowAchievements()
	{
		Debug.Log("show achievements");
	}
}
