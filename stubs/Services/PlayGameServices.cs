// Stand-in for Prime31's Play Game Services plugin (not the plugin, no Google service): a local
// player that a silent sign-in never reaches and authenticate signs in, the best score kept per
// leaderboard, the achievements the start registers, each call and event printed.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPGToastPlacement { Top, CenterTop, CenterBottom, Bottom }

public enum GPGLeaderboardTimeScope { Daily, Weekly, AllTime }

public class GPGPlayerInfo
{
	public string name;
	public string playerId;
}

public class GPGScore
{
	public string leaderboardId;
	public long value;
	public override string ToString() { return leaderboardId + ": " + value; }
}

public class GPGAchievementMetadata
{
	public string achievementId;
	public bool unlocked;
	public override string ToString() { return achievementId + (unlocked ? " (unlocked)" : ""); }
}

public static class PlayGameServices
{
	static bool signedIn;
	static readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
	/// <summary>The game's achievements, registered by the start.</summary>
	public static readonly List<GPGAchievementMetadata> achievements = new List<GPGAchievementMetadata>();

	internal static void Reset()
	{
		signedIn = false;
		bestScores.Clear();
		achievements.Clear();
	}

	static void Print(string text) { Console.WriteLine("PlayGameServices: " + text); }

	/// <summary>
	/// These three ignore their arguments here; the plugin's versions turn on debug logging and
	/// place its toasts.
	/// </summary>
	public static void enableDebugLog(bool shouldEnable) { }
	public static void setAchievementToastSettings(GPGToastPlacement placement, int offset) { }
	public static void setWelcomeBackToastSettings(GPGToastPlacement placement, int offset) { }

	public static bool isSignedIn() { return signedIn; }

	/// <summary>
	/// Always fails here and raises authenticationFailedEvent, whereas the plugin's silent sign-in
	/// can succeed for a player already signed in on the device.
	/// </summary>
	public static void attemptSilentAuthentication()
	{
		Print("silent sign-in failed");
		GPGManager.Raise(GPGManager.authenticationFailedEvent, "no account signed in on this device");
	}

	/// <summary>
	/// Always succeeds here with no sign-in screen, unlike the plugin, which shows Google's sign-in
	/// and can fail or be cancelled.
	/// </summary>
	public static void authenticate()
	{
		signedIn = true;
		Print("signed in as " + getLocalPlayerInfo().name);
		GPGManager.Raise(GPGManager.authenticationSucceededEvent, getLocalPlayerInfo().playerId);
	}

	public static GPGPlayerInfo getLocalPlayerInfo()
	{
		return signedIn ? new GPGPlayerInfo { name = "Local Player", playerId = "local" } : new GPGPlayerInfo();
	}

	public static void submitScore(string leaderboardId, long score)
	{
		long best;
		if (!bestScores.TryGetValue(leaderboardId, out best) || score > best)
			bestScores[leaderboardId] = best = score;
		Print("score " + score + " submitted to " + leaderboardId + ", best " + best);
		Dictionary<string, object> report = new Dictionary<string, object> { { "leaderboardId", leaderboardId }, { "score", score }, { "best", best } };
		if (GPGManager.submitScoreSucceededEvent != null)
			GPGManager.submitScoreSucceededEvent(leaderboardId, report);
	}

	public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalBestOnly)
	{
		List<GPGScore> scores = new List<GPGScore>();
		long best;
		if (bestScores.TryGetValue(leaderboardId, out best))
			scores.Add(new GPGScore { leaderboardId = leaderboardId, value = best });
		if (GPGManager.loadScoresSucceededEvent != null)
			GPGManager.loadScoresSucceededEvent(scores);
	}

	public static List<GPGAchievementMetadata> getAllAchievementMetadata() { return new List<GPGAchievementMetadata>(achievements); }

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		GPGAchievementMetadata found = achievements.Find(a => a.achievementId == achievementId);
		if (found == null) {
			if (GPGManager.unlockAchievementFailedEvent != null)
				GPGManager.unlockAchievementFailedEvent(achievementId, "unknown achievement");
			return;
		}
		bool newly = !found.unlocked;
		found.unlocked = true;
		Print("achievement " + achievementId + " unlocked");
		if (GPGManager.unlockAchievementSucceededEvent != null)
			GPGManager.unlockAchievementSucceededEvent(achievementId, newly);
	}

	/// <summary>
	/// Prints the best score kept here instead of opening the native leaderboard screen the plugin
	/// shows.
	/// </summary>
	public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope)
	{
		long best;
		Print("leaderboard " + leaderboardId + ": " + (bestScores.TryGetValue(leaderboardId, out best) ? best.ToString() : "no score"));
	}

	public static void showAchievements()
	{
		Print("achievements: " + string.Join(", ", achievements));
	}
}

/// <summary>The plugin's events, raised by PlayGameServices.</summary>
public static class GPGManager
{
	public static Action<string> authenticationSucceededEvent;
	public static Action<string> authenticationFailedEvent;
	public static Action licenseCheckFailedEvent;
	public static Action<string> profileImageLoadedAtPathEvent;
	public static Action<string> finishedSharingEvent;
	public static Action<GPGPlayerInfo, string> loadPlayerCompletedEvent;
	public static Action userSignedOutEvent;
	public static Action<string, string> unlockAchievementFailedEvent;
	public static Action<string, bool> unlockAchievementSucceededEvent;
	public static Action<string, string> incrementAchievementFailedEvent;
	public static Action<string, bool> incrementAchievementSucceededEvent;
	public static Action<string, string> revealAchievementFailedEvent;
	public static Action<string> revealAchievementSucceededEvent;
	public static Action<string, string> submitScoreFailedEvent;
	public static Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
	public static Action<string, string> loadScoresFailedEvent;
	public static Action<List<GPGScore>> loadScoresSucceededEvent;

	internal static void Raise(Action<string> e, string value)
	{
		if (e != null)
			e(value);
	}
}
