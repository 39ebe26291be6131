// Stand-in for the Unity Ads plugin: ads are ready from the start, and showing one prints a line and answers Finished, or the result set for the next ad.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>
    /// The game's service settings initialise the service, so ads are ready without Initialize.
    /// </summary>
    public static class Advertisement
    {
        /// <summary>
        /// Result the next shown ad gives; goes back to Finished after one use.
        /// </summary>
        public static ShowResult NextResult = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode)
        {
            Debug.Log("Unity Ads: initialised game " + gameId + (testMode ? " in test mode" : ""));
        }

        public static bool IsReady()
        {
            return true;
        }

        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show()
        {
            Show(null, null);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = NextResult;
            NextResult = ShowResult.Finished;
            Debug.Log("Unity Ads: showing " + (placementId ?? "the default placement") + ", result " + result);

            if (options != null && options.resultCallback != null)
                options.resultCallback(result);
        }
    }
}
