/*
 * Reports achievements for runs of missed shots. LucklessAchivementCenter counts GameCenter's
 * MissShot events, persists the count in PlayerPrefs and resets it whenever an object is fully
 * coloured. An achievement is reported at 100 percent when the count equals its AttempCount.
 */
using System;
using System.Collections.Generic;
using GameScene.GameControlling;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GameScene.Socials
{
    [Serializable]
    public class LucklessAchivement : IAchievement
    {
        public string ID;
        public int AttempCount;

        public LucklessAchivement()
        {
            id = ID;
        }

        /// <summary>
        /// Reports full completion for this id through Unity's Social API.
        /// </summary>
        public void ReportProgress(Action<bool> callback)
        {
            Social.ReportProgress(id, 100, callback);
        }

        #region IAchivement
        public string id
        {
            get { return ID; }
            set { ID = value; }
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


    public class LucklessAchivementCenter : MonoBehaviour
    {
        public GameCenter GameCenter;
        public List<LucklessAchivement> LucklessAchivements;

        private string _key = "badShotCount";
        private int _badAttemp;

        /// <summary>
        /// Every assignment through this property is written to PlayerPrefs.
        /// </summary>
        private int BadAttemp
        {
            get { return _badAttemp; }
            set
            {
                _badAttemp = value;
                PlayerPrefs.SetInt(_key, value);
            }
        }

        private void Start()
        {
            Init(GameCenter);
        }

        public void Init(GameCenter gameCenter)
        {
            // Assigns the field so that loading does not write the value back.
            _badAttemp = PlayerPrefs.GetInt(_key);
            gameCenter.MissShot += OnBadShot;
            gameCenter.ObjectFullColored += (x)=> BadAttemp = 0;
        }

        void OnBadShot()
        {
            BadAttemp++;

            for (int i = 0; i < LucklessAchivements.Count; i++)
            {
                var achiv = LucklessAchivements[i];
                // Exact match, so each threshold is reported once per streak: with AttempCount 3,
                // the third miss since the last completed object reports it and later misses do
                // not.
                if (achiv.AttempCount == BadAttemp)
                {
                    Social.ReportProgress(achiv.id, 100, (b)=> Debug.Log("LUCKLESS Achivement "+ achiv.AttempCount));
                }
            }
        }
    }
} 
