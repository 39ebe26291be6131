/*
 * Serializable achievement entry that pairs a platform achievement ID with a required number of ad
 * views, and implements IAchievement over those fields.
 */
using System;
using GameScene.GameControlling;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Object = UnityEngine.Object;

namespace GameScene.Socials
{
    [Serializable]
    public class TeleviewerAchivement : IAchievement
    {
        public string ID;
        public int ViewsCount;

        public TeleviewerAchivement()
        {
            id = ID;
        }

        /// <summary>
        /// Reports 100 percent for this ID and passes the platform's result straight to callback.
        /// </summary>
        public void ReportProgress(Action<bool> callback)
        {
            Social.ReportProgress(id, 100, callback);
        }

        #region IAchievement

        public string id { get { return ID; } set { ID = value; } }
        public double percentCompleted { get; set; }
        public bool completed { get; private set; }
        public bool hidden { get; private set; }
        public DateTime lastReportedDate { get; private set; }

        #endregion
    }
}
