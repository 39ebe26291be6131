/*
 * Hooks ad events into the game and decides when to show each ad type. Init builds a listener
 * GameObject that relays AppLovin events to the supplied callbacks, subscribes to GameCenter,
 * schedules the banner, then starts the SDK and preloads ads. Missed shots are counted, and every
 * InterstitialRate-th miss shows an interstitial. Fully coloring an object resets that count.
 * GameCenter must be assigned before Init runs.
 */
using GameScene.GameControlling;
using System;
using UnityEngine;



namespace AdsManaging
{
   public class AdsCenter : MonoBehaviour
    {
        public event Action AdShowed;

        public UnityAdsManager UnityAdsManager;

        public GameCenter GameCenter;

        public int InterstitialRate = 5;

        int _counter = 0;

        private Action _onSkip;

        private Action _pauseGame;

        public void Init(Action onShowFinished, Action onFailed, Action onInterstStart, Action onInterstEnd)
        {
            _onSkip = onFailed;
            _pauseGame = onInterstStart;
            // The same string names the new GameObject and is handed to AppLovin as the listener,
            // so the two always match.
            var appLovinListener = "ApplovinListener";
            GameObject obj = new GameObject(appLovinListener);
            var listener = obj.AddComponent<MyAppLovinListener>();
            listener.Init(onShowFinished, onFailed, onInterstStart, onInterstEnd);
            AppLovin.SetUnityAdListener(appLovinListener);


            GameCenter.MissShot += OnMissShot;
            GameCenter.ObjectFullColored += delegate { _counter = 0; };

            // The banner is delayed by 10 seconds rather than shown at once.
            GameScene.HelpOptimization.CoroutineSimulator.Singelton.Run(ShowBanner, 10f);

            AppLovin.InitializeSdk();
            AppLovin.PreloadInterstitial();
            AppLovin.LoadRewardedInterstitial();
        }

        void OnMissShot()
        {
            _counter++;
            // With InterstitialRate 5, misses 1 to 4 return here and the fifth triggers the ad. A
            // rate of 0 or less is never reached because the count starts at 1.
            if (_counter != InterstitialRate) return;
            _counter = 0;
            GameScene.HelpOptimization.CoroutineSimulator.Singelton.Run(ShowIntestitialAd, 0.25f);
        }

        public void ShowIntestitialAd()
        {
            if (AppLovin.HasPreloadedInterstitial() && !SavingDataManager.Singelton.IsNoAds)
            {
                AppLovin.ShowInterstitial();
                if (AdShowed != null) AdShowed();
            }
        }

        public void ShowRewardedAd()
        {
            if (AppLovin.IsIncentInterstitialReady())
            {
                AppLovin.ShowRewardedInterstitial();
                if (AdShowed != null) AdShowed();
            }
            else
            {
                // When no rewarded ad is ready, the failure callback runs at once, so the caller
                // still gets an answer.
                if (_onSkip != null) _onSkip();
            }
        }


        public void ShowBanner()
        {
            if (!SavingDataManager.Singelton.IsNoAds)
            {
                AppLovin.ShowAd();
            }
        }

    }
}
