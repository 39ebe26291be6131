/*
 * Wraps LeaderboardManager calls for logging in, showing the leaderboard and reporting the score.
 * Scores go to the AndroidLeaderBoard identifier, both when GameCenter reports progress and when
 * the application quits.
 */
using GameScene.ScoreManaging;
using UnityEngine;

namespace GameScene.Socials
{
    public class LeaderBoardUI : MonoBehaviour
    {
        public ScoreCenter ScoreCenter;

        private string leaderBoardID = "YOUR_IOS_LEADERBOARD_ID";
        public string IOSLeaderboad = "YOUR_IOS_LEADERBOARD_ID";
        public string AndroidLeaderBoard = "YOUR_ANDROID_LEADERBOARD_ID";

        /// <summary>
        /// The id argument is not used.
        /// </summary>
        public void OnLogin(string id)
        {
            LeaderboardManager.AuthenticateToGameCenter();
        }

        public void ShowLeaderboard()
        {
            LeaderboardManager.ShowLeaderboard();
        }

        public void OnPostScore(int score)
        {
            LeaderboardManager.ReportScore(score, AndroidLeaderBoard);
        }

        private void OnApplicationQuit()
        {
            OnPostScore(ScoreCenter._totalScore);
        }
    }
} 
