using System;
using UnityEngine;

namespace AdsManaging
{
    public class MyAppLovinListener : MonoBehaviour
    {

        Action _onAdShowed, _onAdClosed, _onInterStartShow, _onInterShowed;
        bool _rewardApproved;

        public void Init(Action onAdShowed, Action onAdClosed, Action onInterstStartShow, Action onIntersitialWasShow)
        {
            _onAdShowed = onAdShowed;
            _onAdClosed = onAdClosed;
            _onInterStartShow = onInterstStartShow;
            _onInterShowed = onIntersitialWasShow;
        }

        /// <summary>
        /// Contains matches substrings, so the first matching branch wins; new event names must not
        /// contain earlier ones.
        /// </summary>
        void onAppLovinEventReceived(string ev)
        {
            if (ev.Contains("REWARDAPPROVED")) //покажа как была просмотрена
            {
                _rewardApproved = true;
            }
            else if (ev.Contains("LOADEDREWARDED")) //была успешно загружена
            {
            }

            else if (ev.Contains("LOADREWARDEDFAILED")) //не была загружени при запросе шоу
            {
                // Callbacks are invoked without null checks, so Init must supply them before
                // events arrive.
                _onAdClosed();
            }

            else if (ev.Contains("HIDDENREWARDED")) //закрыта после просмотра или не досмотра
            {
                // a rewarded ad has been displayed; it rewards only if it was watched to the end
                AppLovin.LoadRewardedInterstitial();
                if (_rewardApproved) _onAdShowed();
                _rewardApproved = false;
                print("REWARD VIDEO SHOWED");
            }

            else if (ev.Contains("DISPLAYEDINTER")) //ПОКАЗАНА
            {
                _onInterStartShow();
            }
            else if (ev.Contains("HIDDENINTER"))
            {
                // Preloading again lets the next HasPreloadedInterstitial check in AdsCenter pass.
                AppLovin.PreloadInterstitial();
                _onInterShowed();
            }


            else if (ev.Contains("LOADEDINTER")) //кеширована
            {
            }

            else if (string.Equals(ev, "LOADINTERFAILED")) //не кеширована после запроса
            {
            }

        }
    }
}
