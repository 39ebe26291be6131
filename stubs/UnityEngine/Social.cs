// Stand-in for Unity's Social API (sign-in, achievements, leaderboards): kept in memory and printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
        void ReportProgress(Action<bool> callback);
        string id { get; set; }
        double percentCompleted { get; set; }
        bool completed { get; }
        bool hidden { get; }
        DateTime lastReportedDate { get; }
    }

    /// <summary>
    /// Unlike Unity's ILocalUser, which also carries the player's profile and an authenticated
    /// flag, this interface offers only Authenticate.
    /// </summary>
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public static class GameCenterPlatform
    {
        /// <summary>
        /// This stub only prints the choice and stores nothing. In Unity on iOS, the value decides
        /// whether Game Center shows its own banner when an achievement completes.
        /// </summary>
        public static void ShowDefaultAchievementCompletionBanner(bool value)
        {
            Console.WriteLine("[social] achievement completion banner would " + (value ? "show" : "not show"));
        }
    }
}

namespace UnityEngine
{
    /// <summary>A sign-in service that always accepts the local player.</summary>
    public static class Social
    {
        private static readonly LocalUser _localUser = new LocalUser();
        private static readonly Dictionary<string, Achievement> _achievements = new Dictionary<string, Achievement>();
        private static readonly Dictionary<string, long> _scores = new Dictionary<string, long>();

        public static ILocalUser localUser
        {
            get { return _localUser; }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (string.IsNullOrEmpty(achievementID))
            {
                Debug.LogError("Social.ReportProgress: no achievement id given");
                if (callback != null)
                    callback(false);
                return;
            }
            Achievement achievement;
            if (!_achievements.TryGetValue(achievementID, out achievement))
            {
                achievement = new Achievement { id = achievementID };
                _achievements[achievementID] = achievement;
            }
            achievement.percentCompleted = progress;
            achievement.Reported = DateTime.Now;
            Console.WriteLine("[social] achievement " + achievementID + " at " + progress.ToString(CultureInfo.InvariantCulture) + "%");
            if (callback != null)
                callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (string.IsNullOrEmpty(board))
            {
                Debug.LogError("Social.ReportScore: no leaderboard id given");
                if (callback != null)
                    callback(false);
                return;
            }
            _scores[board] = score;
            Console.WriteLine("[social] score " + score + " on " + board);
            if (callback != null)
                callback(true);
        }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            List<IAchievement> list = new List<IAchievement>();
            foreach (Achievement achievement in _achievements.Values)
                list.Add(new Achievement { id = achievement.id, percentCompleted = achievement.percentCompleted, Reported = achievement.Reported });
            if (callback != null)
                callback(list.ToArray());
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("[social] achievements screen:" + (_achievements.Count == 0 ? " none" : ""));
            foreach (Achievement achievement in _achievements.Values)
                Console.WriteLine("[social]   " + achievement.id + " " + achievement.percentCompleted.ToString(CultureInfo.InvariantCulture) + "%");
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("[social] leaderboard screen:" + (_scores.Count == 0 ? " none" : ""));
            foreach (KeyValuePair<string, long> score in _scores)
                Console.WriteLine("[social]   " + score.Key + " " + score.Value);
        }

        private class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                Console.WriteLine("[social] signed in as LocalPlayer");
                if (callback != null)
                    callback(true);
            }
        }

        private class Achievement : IAchievement
        {
            public DateTime Reported;

            public string id { get; set; }
            public double percentCompleted { get; set; }

            public bool completed
            {
                get { return percentCompleted >= 100; }
            }

            public bool hidden
            {
                // This stub always gives false. In Unity, hidden comes from the platform's
                // description of the achievement.
                get { return false; }
            }

            public DateTime lastReportedDate
            {
                get { return Reported; }
            }

            public void ReportProgress(Action<bool> callback)
            {
                Social.ReportProgress(id, percentCompleted, callback);
            }
        }
    }
}
