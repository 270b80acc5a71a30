// A plain stand-in for Unity Ads (not the ad network): every placement is ready, and showing an ad
// prints what was shown and reports Finished, or the result that a test's own call sets.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady() => true;
        public static bool IsReady(string placementId) => true;
        public static void Show() => Show("defaultVideo", null);

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Ad shown: " + placementId);
            options?.resultCallback?.Invoke(result);
        }
    }
}
