/*
 * Tracks consecutive days of play in PlayerPrefs and reports RegularPlayer achievements whose
 * DaysCount matches the new count. RegularPlayer has the same IAchievement shape as the
 * missed-shot achievement, keyed by Id and DaysCount. The center runs its whole check once in
 * Awake, comparing this launch with the saved time of the previous one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GameScene.Socials
{
    [Serializable]
    public class RegularPlayer : IAchievement
    {
        public string Id;
        public int DaysCount;

        public RegularPlayer()
        {
            id = Id;
        }

        public void ReportProgress(Action<bool> callback)
        {
            Social.ReportProgress(id, 100, callback);
        }

        #region IAchivement
        public string id
        {
            get { return Id; }
            set { Id = value; }
        }

        public double percentCompleted
        {
            get;
            set;
        }

        public bool completed
        {
            get;
            private set;
        }

        public bool hidden
        {
            get;
            private set;
        }

        public DateTime lastReportedDate
        {
            get;
            private set;
        }
        #endregion
    }

    /// <summary>
    /// Counts launches that come on a new day less than 24 hours after the previous one.
    /// </summary>
    public class RegularPlayingAchivementCenter : MonoBehaviour
    {
        public List<RegularPlayer> Achivements;

        private string _dayCountKey = "days";
        private string _lastDate = "lastDay";

        private int _days;

        private void Awake()
        {
            _days = PlayerPrefs.GetInt(_dayCountKey);

            var now = DateTime.Now;
            // An empty string marks a first launch: the current time and count are stored and
            // nothing is counted.
            var saved = PlayerPrefs.GetString(_lastDate, String.Empty);

            if (saved == String.Empty)
            {
                SaveDate();
                return;
            }

           // The time is stored as the string form of DateTime.ToBinary and read back the same
           // way.
           var lastDate = DateTime.FromBinary(Convert.ToInt64(saved));

            // Two launches an hour apart on different days add 1, on the same day nothing; a gap of
            // 24 hours or more resets to 0, not 1.
            if (now.Subtract(lastDate).TotalHours < 24)
            {
                if (now.Date != lastDate.Date)
                {
                    _days++;
                    CheckMaybeAchivementHere(_days);
                }
            }
            else
            {
                _days = 0;
            }

            // The saved time is refreshed on every launch, so the 24-hour window runs from the
            // latest launch, not the first of that day: launches at 09:00 and 22:00, then 20:00
            // the next day, add 1.
            SaveDate();
        }

        void SaveDate()
        {
            PlayerPrefs.SetString(_lastDate, DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt(_dayCountKey, _days);
        }

        private void CheckMaybeAchivementHere(int playingDays)
        {
            for (int i = 0; i < Achivements.Count; i++)
            {
                var achiv = Achivements[i];
                // Exact match, so an achievement is reported only on the launch that reaches its
                // count.
                if (achiv.DaysCount == playingDays)
                {
                    achiv.ReportProgress((x)=> Debug.Log("Persistent player achivement"));
                }
            }
        }
    }
} 
