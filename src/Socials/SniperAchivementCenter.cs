/*
 * Counts levels opened in a row without a missed shot and keeps the count in PlayerPrefs. On each
 * new level it reports every sniper achievement whose AccurateShotsCount equals the running count.
 * A missed shot resets the streak to zero.
 */
using System.Collections.Generic;
using GameScene.GameControlling;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

namespace GameScene.Socials
{
    public class SniperAchivementCenter : MonoBehaviour
    {
        public GameCenter GameCenter;
        public List<SniperAchivement> SniperAchivements;

        private int _niceAttemp;
        private string _key = "_sniperAttemp";
        /// <summary>
        /// Every set also writes to PlayerPrefs, so the streak survives a restart. Init loads the
        /// field directly, which skips that write.
        /// </summary>
        private int NiceAttemp
        {
            get { return _niceAttemp; }
            set
            {
                _niceAttemp = value;
                PlayerPrefs.SetInt(_key, value);
            }
        }

        private void Start()
        {
            Init(GameCenter);
        }

        public void Init(GameCenter gameCenter)
        {
            gameCenter.NextLevelOpened += OnLevelOpened;
            gameCenter.MissShot += delegate
            {
                NiceAttemp = 0;
            };
            _niceAttemp = PlayerPrefs.GetInt(_key);
        }

        private void OnLevelOpened(int openedLevel)
        {
            NiceAttemp++;
            CheckResult();
        }

        private void CheckResult()
        {
            for (int i = 0; i < SniperAchivements.Count; i++)
            {
                var ach = SniperAchivements[i];
                // Only an exact match reports. With thresholds 3 and 5, the 3 entry reports on the
                // third level of a streak and the 5 entry two levels later.
                if(ach.AccurateShotsCount != NiceAttemp)
                    continue;
                Social.ReportProgress(ach.id, 100, delegate (bool b)
                                                    {
                                                        Debug.Log("ACHIVE SNIPER. SHOT COUNT : " + ach.AccurateShotsCount);
                });
                GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
            }
        }
    }
}
