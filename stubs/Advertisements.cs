// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that can't run here, with only
// the members that AdManager calls: once initialized it is ready, and an ad shown prints itself and
// reports Finished. isSupported says whether this platform has ads; the host or a test may clear it.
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

    public static class Advertisement
    {
        public static bool isSupported = true;

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Debug.Log("Unity Ads: initialized " + gameId + (testMode ? " (test mode)" : ""));
        }

        public static bool IsReady()
        {
            return IsReady("video");
        }

        public static bool IsReady(string placementId)
        {
            return isSupported && isInitialized;
        }

        public static void Show()
        {
            Show("video", null);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity Ads: shows the " + placementId + " ad");
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(ShowResult.Finished);
            }
        }
    }
}
