/*
 * Counts ads shown across sessions and keeps the total in PlayerPrefs. Each AdShowed event raises
 * the count by one, then reports every viewer achievement whose ViewsCount equals the new total.
 */
using System.Collections.Generic;
using AdsManaging;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

namespace GameScene.Socials
{
    public class TeleviewerAchievementrCenter : MonoBehaviour
    {
        public AdsCenter AdsCenter;
        public List<TeleviewerAchivement> Achivements;

        private int _adsShowCount;
        private string _key = "AdsShowerCount";

        /// <summary>
        /// Writes to PlayerPrefs on every set; Init fills the field directly from the stored value.
        /// </summary>
        private int AdsShowCount
        {
            get { return _adsShowCount; }
            set
            {
                _adsShowCount = value;
                PlayerPrefs.SetInt(_key, value);
            }
        }

        private void Start()
        {
            Init(AdsCenter);
        }

        public void Init(AdsCenter adsCenter)
        {
            _adsShowCount = PlayerPrefs.GetInt(_key);
            adsCenter.AdShowed += CheckAchivements;
        }
        
        private void CheckAchivements()
        {
            AdsShowCount++;
            Debug.Log("Ad showing count " + AdsShowCount);
            for (int i = 0; i < Achivements.Count; i++)
            {
                if (Achivements[i].ViewsCount != AdsShowCount)
                    continue;
                // Copies i so that the callback logs this iteration's entry instead of the loop's
                // final value of i.
                int index = i;
                Social.ReportProgress(Achivements[i].id, 100, delegate(bool b)
                {
                    Debug.Log("Televiwer achivemt " + Achivements[index].ViewsCount);
                });
            }
        }
    }
}
