/*
 * Button handler that asks the ads center to show a rewarded ad.
 */
using AdsManaging;
using UnityEngine;

namespace GameScene.UI.AdUI
{
    public class ShowAdsButton : MonoBehaviour
    {
        public AdsCenter AdsCenter;

        public void OnClick()
        {
            AdsCenter.ShowRewardedAd();
        }
    }
}
