/*
 * Wraps Unity's Social API: the local user signs in, a score goes to the board named by its id,
 * and the platform's leaderboard view can be opened. Each result arrives in a callback and is only
 * written to the log, so callers learn nothing of success or failure.
 */
using UnityEngine;

namespace GameScene.Socials
{
    /// <summary>
    /// Thin layer over the platform leaderboard; each outcome is only logged.
    /// </summary>
    public static class LeaderboardManager
    {
        public static void AuthenticateToGameCenter()
        {
            Social.localUser.Authenticate(success =>
            {
                if (success)
                    Debug.Log("Authenticated to the leaderboard");
                else
                    Debug.Log("Failed to authenticate to the leaderboard");
            });
        }

        public static void ShowLeaderboard()
        {
            Social.ShowLeaderboardUI();
        }

        public static void ReportScore(int score, string boardId)
        {
            Social.ReportScore(score, boardId, success =>
            {
                if (success)
                    Debug.Log("Reported score " + score + " to " + boardId);
                else
                    Debug.Log("Failed to report score " + score + " to " + boardId);
            });
        }
    }
}
