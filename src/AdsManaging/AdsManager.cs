/*
 * Base for ad providers: it declares ready checks and display calls for interstitial and rewarded
 * ads, and it stores four callbacks that subclasses fire when ads finish.
 */
using System;
using UnityEngine;

namespace AdsManaging
{
    public abstract class AdsManager : MonoBehaviour
    {
        protected Action OnRewardAdShowed;

        protected Action OnRewardAdClosed;

        protected Action OnInterstStart;

        protected Action OnInterstEnd;

        public abstract void Init(Action onRewardAdShowed, Action onRewardAdClosed, Action onInterstStart, Action onInterstEnd);

        public abstract bool HasReadyInterstitialAd();

        public abstract void DisplayIntestitialAd();

        public abstract bool HasReadyRewarderAd();

        public abstract void DisplayRewardedAd();

        /// <summary>
        /// Subclasses call this from their Init; the fields stay null until then.
        /// </summary>
        protected void InitCallbacks(Action onRewardAdShowed, Action onRewardAdClosed, Action onInterstStart, Action onInterstEnd)
        {
            OnRewardAdShowed = onRewardAdShowed;
            OnRewardAdClosed = onRewardAdClosed;
            OnInterstStart = onInterstStart;
            OnInterstEnd = onInterstEnd;
        }
    }
}
