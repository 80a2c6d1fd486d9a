// Stand-in for the ad network SDK (Unity Ads, UnityEngine.Advertisements): Advertisement.AddListener,
// Load, Show and the IUnityAdsListener callbacks. No network: a placement loads at once and a shown
// rewarded video reports that it was watched to the end.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Finished,
    }

    public interface IUnityAdsListener
    {
        void OnUnityAdsReady(string placementId);
        void OnUnityAdsDidStart(string placementId);
        void OnUnityAdsDidFinish(string placementId, ShowResult showResult);
    }

    public static class Advertisement
    {
        static List<IUnityAdsListener> listeners = new List<IUnityAdsListener>();

        public static void AddListener(IUnityAdsListener listener)
        {
            listeners.Add(listener);
        }

        public static void Load(string placementId)
        {
            foreach (IUnityAdsListener l in listeners.ToArray())
                l.OnUnityAdsReady(placementId);
        }

        public static void Show(string placementId)
        {
            Debug.Log("[Ads] show " + placementId);
            foreach (IUnityAdsListener l in listeners.ToArray())
                l.OnUnityAdsDidStart(placementId);
            foreach (IUnityAdsListener l in listeners.ToArray())
                l.OnUnityAdsDidFinish(placementId, ShowResult.Finished);
        }
    }
}
