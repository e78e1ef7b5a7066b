// Stand-in of the ad service (not the service): no ads are fetched or shown. Initialize makes
// every placement ready; Show writes the placement and tells every listener the ad started and
// was watched to the end.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public enum BannerPosition { TOP_CENTER, BOTTOM_CENTER, CENTER }

    public interface IUnityAdsListener
    {
        void OnUnityAdsReady(string placementId);
        void OnUnityAdsDidError(string message);
        void OnUnityAdsDidStart(string placementId);
        void OnUnityAdsDidFinish(string placementId, ShowResult showResult);
    }

    public static class Advertisement
    {
        static readonly List<IUnityAdsListener> listeners = new List<IUnityAdsListener>();
        static bool initialized;

        internal static void Reset()
        {
            listeners.Clear();
            initialized = false;
            Banner.shown = null;
        }

        public static void AddListener(IUnityAdsListener listener) => listeners.Add(listener);
        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady(string placementId) => initialized;

        public static void Show(string placementId)
        {
            Debug.Log("ad: " + placementId);
            foreach (var listener in listeners.ToArray())
            {
                listener.OnUnityAdsDidStart(placementId);
                listener.OnUnityAdsDidFinish(placementId, ShowResult.Finished);
            }
        }

        public static class Banner
        {
            static BannerPosition position;
            internal static string shown;

            public static void SetPosition(BannerPosition bannerPosition) => position = bannerPosition;

            /// <summary>Writes once while that banner is shown.</summary>
            public static void Show(string placementId)
            {
                if (shown != placementId)
                {
                    shown = placementId;
                    Debug.Log("banner: " + placementId + " at " + position);
                }
            }
        }
    }
}
