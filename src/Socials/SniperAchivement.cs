/*
 * Serializable achievement entry that pairs a platform achievement ID with a required count of
 * accurate shots, and exposes the IAchievement members over it.
 */
using GameScene.GameControlling;
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Object = UnityEngine.Object;

namespace GameScene.Socials
{
    [Serializable]
    public class SniperAchivement: IAchievement
    {
        public string ID;
        public int AccurateShotsCount;

        public SniperAchivement()
        {
            id = ID;
        }

        /// <summary>
        /// Always reports full completion; the result goes to onSuccess, then to the callback.
        /// </summary>
        public void ReportProgress(Action<bool> callback)
        {
            Social.ReportProgress(id, 100, onSuccess + callback);
        }

        private void onSuccess(bool successed)
        {
            Debug.Log("Succed");
        }

        #region IAchievement

        /// <summary>
        /// id reads and writes the serialized ID field, so the two always hold the same value.
        /// </summary>
        public string id { get { return ID; } set { ID = value; } }
        /// <summary>
        /// Only percentCompleted can be set from outside; the other flags keep their defaults.
        /// </summary>
        public double percentCompleted { get; set; }
        public bool completed { get; private set; }
        public bool hidden { get; private set; }
        public DateTime lastReportedDate { get; private set; }
        #endregion
    }
}
