// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): a video network that reports a
// video ready once initialised. Its "video" is a printed line and ends as finished, unless a test's own
// call (SkipNextVideo) makes the next one skipped.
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
        static bool initialized, skipNext;

        public static void Initialize(string gameId) => initialized = true;
        public static bool IsReady(string placementId) => initialized;

        /// <summary>For tests only: the next video is skipped by the viewer.</summary>
        public static void SkipNextVideo() => skipNext = true;

        public static void Show(string placementId, ShowOptions options = null)
        {
            var result = !initialized ? ShowResult.Failed : skipNext ? ShowResult.Skipped : ShowResult.Finished;
            skipNext = false;
            Console.WriteLine($"[Ad] {placementId} ad shown: {result.ToString().ToLowerInvariant()}");
            options?.resultCallback?.Invoke(result);
        }
    }
}
