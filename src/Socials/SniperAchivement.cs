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

        /// <summary>
        /// Field initialisers run before the constructor body, so id takes whatever ID holds at
        /// construction; values set later by serialisation do not reach id.
        /// </summary>
        public SniperAchivement()
        {
            id = ID;
        }

        /// <summary>
        /// Always reports full completion; the callback argument is not passed on.
        /// </summary>
        public void ReportProgress(Action<bool> callback)
        {
            Social.ReportProgress(id, 100, onSuccess);
        }

        private void onSuccess(bool successed)
        {
            Debug.Log("Succed");
        }

        #region IAchievement

        public string id { get; set; }
        public double percentCompleted { get; set; }
        public bool completed { get; private set; }
        public bool hidden { get; private set; }
        public DateTime lastReportedDate { get; private set; }
        #endregion
    }
}
