// Stand-in for the AppLovin ads plugin: loads succeed at once while HasAds is true, and each load and show is answered with the plugin's events sent to the listener object.
using UnityEngine;

public static class AppLovin
{
    /// <summary>
    /// Whether the network has ads to give; while false every load fails.
    /// </summary>
    public static bool HasAds = true;

    private static string _listenerName;
    private static bool _interstitialLoaded;
    private static bool _rewardedLoaded;

    /// <summary>
    /// Events go to the object of this name as onAppLovinEventReceived messages.
    /// </summary>
    public static void SetUnityAdListener(string objectName)
    {
        _listenerName = objectName;
    }

    public static void InitializeSdk()
    {
        Debug.Log("AppLovin: SDK initialised");
    }

    public static void PreloadInterstitial()
    {
        if (HasAds)
        {
            _interstitialLoaded = true;
            SendEvent("LOADEDINTER");
        }
        else
            SendEvent("LOADINTERFAILED");
    }

    public static bool HasPreloadedInterstitial()
    {
        return _interstitialLoaded;
    }

    public static void ShowInterstitial()
    {
        if (!_interstitialLoaded)
        {
            Debug.Log("AppLovin: no interstitial loaded to show");
            return;
        }

        // Used up before the events, so a reload from the listener is kept.
        _interstitialLoaded = false;
        Debug.Log("AppLovin: showing an interstitial");
        SendEvent("DISPLAYEDINTER");
        SendEvent("HIDDENINTER");
    }

    public static void LoadRewardedInterstitial()
    {
        if (HasAds)
        {
            _rewardedLoaded = true;
            SendEvent("LOADEDREWARDED");
        }
        else
            SendEvent("LOADREWARDEDFAILED");
    }

    public static bool IsIncentInterstitialReady()
    {
        return _rewardedLoaded;
    }

    public static void ShowRewardedInterstitial()
    {
        if (!_rewardedLoaded)
        {
            Debug.Log("AppLovin: no rewarded ad loaded to show");
            return;
        }

        // Used up before the events, so a reload from the listener is kept.
        _rewardedLoaded = false;
        Debug.Log("AppLovin: showing a rewarded ad");
        SendEvent("REWARDAPPROVED");
        SendEvent("HIDDENREWARDED");
    }

    /// <summary>
    /// Shows the banner.
    /// </summary>
    public static void ShowAd()
    {
        Debug.Log("AppLovin: showing the banner");
    }

    private static void SendEvent(string ev)
    {
        if (_listenerName == null)
            return;

        GameObject listener = GameObject.Find(_listenerName);
        if (listener == null)
            return;

        listener.SendMessage("onAppLovinEventReceived", ev);
    }
}
