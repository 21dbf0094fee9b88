// Stand-in for the Android plugin's Google Play sign-in and its leaderboard and achievement service:
// it signs in at once, keeps what it is sent and prints a line for each call.
using System;
using System.Collections.Generic;

public enum GPConnectionState
{
	STATE_DISCONNECTED,
	STATE_CONNECTED
}

public class SA_Singleton<T> where T : class, new()
{
	static T single;
	public static T instance { get { return single ?? (single = new T()); } }
}

public class GooglePlayConnection
{
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

	public void connect ()
	{
		state = GPConnectionState.STATE_CONNECTED;
		Console.WriteLine("Google Play: signed in");
	}
}

public static class GooglePlayScores
{
	public static Dictionary<string, int> best = new Dictionary<string, int>();
	public static HashSet<string> unlocked = new HashSet<string>();

	public static void SubmitScore (string leaderboardId, int score)
	{
		if (!best.TryGetValue(leaderboardId, out int old) || score > old) best[leaderboardId] = score;
		Console.WriteLine("Google Play: score " + score + " sent to " + leaderboardId);
	}

	public static void UnlockAchievement (string achievementId)
	{
		unlocked.Add(achievementId);
		Console.WriteLine("Google Play: achievement " + achievementId + " unlocked");
	}

	public static void ShowLeaderboards () { Console.WriteLine("Google Play: leaderboards shown"); }

	public static void ShowAchievements () { Console.WriteLine("Google Play: achievements shown"); }
}
