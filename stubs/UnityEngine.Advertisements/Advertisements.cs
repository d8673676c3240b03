// Stand-in for the engine's ad service (not the service): no ad can be shown here, so every ad
// is reported as failed, unless a test's own call to FinishNextAd says the next one is watched.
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
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static ShowResult next = ShowResult.Failed;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = next;
            next = ShowResult.Failed;
            showOptions?.resultCallback?.Invoke(result);
        }

        /// <summary>
        /// For tests only: the next ad shown is reported as watched to the end.
        /// </summary>
        public static void FinishNextAd()
        {
            next = ShowResult.Finished;
        }
    }
}
