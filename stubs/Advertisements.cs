// Stand-in for Unity Ads (UnityEngine.Advertisements): ready after Initialize; Show with a callback
// answers Finished unless a test set another result. No ad is shown.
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
        static bool initialized;
        /// <summary>What the next view answers; only a test sets another.</summary>
        public static ShowResult result = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady() => initialized;
        public static bool IsReady(string placementId) => initialized;
        public static void Show() { }
        public static void Show(string placementId, ShowOptions options) => options.resultCallback?.Invoke(result);
    }
}
