// Stand-in for the Android Native plug-in's GooglePlayManager (Google Play games): records achievement and score calls, raises its events; no UI.
using System;
using System.Collections.Generic;

public class GPLeaderBoard
{
    public string Id { get; private set; }

    public GPLeaderBoard(string id)
    {
        Id = id;
    }
}

public class GP_LeaderboardResult
{
    public GPLeaderBoard Leaderboard { get; private set; }
    public string Message { get; private set; }

    public GP_LeaderboardResult(GPLeaderBoard leaderboard, string message)
    {
        Leaderboard = leaderboard;
        Message = message;
    }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    public static event Action<GP_LeaderboardResult> ActionScoreSubmited = delegate { };

    // What the game sent, in order, for tests to check: (leaderboard id, score), (achievement id, steps), achievement ids.
    public static readonly List<KeyValuePair<string, long>> SubmittedScores = new List<KeyValuePair<string, long>>();
    public static readonly List<KeyValuePair<string, int>> IncrementedAchievements = new List<KeyValuePair<string, int>>();
    public static readonly List<string> UnlockedAchievements = new List<string>();

    public void SubmitScoreById(string leaderboardId, long score)
    {
        bool connected = GooglePlayConnection.Instance.IsConnected;
        if (connected)
        {
            SubmittedScores.Add(new KeyValuePair<string, long>(leaderboardId, score));
        }
        ActionScoreSubmited(new GP_LeaderboardResult(new GPLeaderBoard(leaderboardId),
            connected ? "Score submitted" : "Not connected"));
    }

    public void IncrementAchievementById(string achievementId, int numsteps)
    {
        if (GooglePlayConnection.Instance.IsConnected)
        {
            IncrementedAchievements.Add(new KeyValuePair<string, int>(achievementId, numsteps));
        }
    }

    public void UnlockAchievementById(string achievementId)
    {
        if (GooglePlayConnection.Instance.IsConnected)
        {
            UnlockedAchievements.Add(achievementId);
        }
    }

    // No UI to show.
    public void ShowAchievementsUI()
    {
    }

    public void ShowLeaderBoardsUI()
    {
    }
}
