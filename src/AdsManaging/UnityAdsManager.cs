/*
 * Unity Ads provider built on AdsManager. Init stores the callbacks and starts the SDK with a
 * per-platform game id. Interstitials show the default placement, while rewarded videos use the
 * "rewardedVideo" placement and report their outcome through HandleShowResult.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;


namespace AdsManaging
{
    public class UnityAdsManager : AdsManager
    {
        public int UnityAds_iOSid;
        public int UnityAds_AndroidID;
   


        public override void Init(Action onRewardAdShowed, Action onRewardAdClosed, Action onInterstStart, Action onInterstEnd)
        {
            InitCallbacks(onRewardAdShowed, onRewardAdClosed, onInterstStart, onInterstEnd);
            // Any platform other than iPhone, including the editor, uses the Android id.
            int gameId = Application.platform == RuntimePlatform.IPhonePlayer ? UnityAds_iOSid : UnityAds_AndroidID;
            // The second argument turns test mode off.
            Advertisement.Initialize(gameId.ToString(), false);

        }

        public override bool HasReadyInterstitialAd()
        {
            return Advertisement.IsReady();
        }

        public override void DisplayIntestitialAd()
        {
            Advertisement.Show();
        }

        public override bool HasReadyRewarderAd()
        {
            return Advertisement.IsReady("rewardedVideo");
        }

        public override void DisplayRewardedAd()
        {
            // The result callback is the only route by which the reward or closed callbacks fire.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo",options);
        }

        private void HandleShowResult(ShowResult result)
        {
            // Only Finished grants the reward; Skipped and Failed both count as closed. The null
            // checks cover a display made before Init set the callbacks.
            switch (result)
            {
                case ShowResult.Finished:
                    if (OnRewardAdShowed != null) OnRewardAdShowed();
                    Debug.Log("Video completed. User rewarded credits.");
                    break;
                case ShowResult.Skipped:
                    if (OnRewardAdClosed != null) OnRewardAdClosed();
                    Debug.LogWarning("Video was skipped.");
                    break;
                case ShowResult.Failed:
                    if (OnRewardAdClosed != null) OnRewardAdClosed();
                    Debug.LogError("Video failed to show.");
                    break;
            }
        }
    }
}
