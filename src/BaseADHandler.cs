using System;
using System.Collections.Generic;
using UnityEngine.Advertisements;

/// <summary>
/// Wraps the ad network: preloads and shows rewarded videos by unit id and passes the network's
/// answers on as loaded, shown, reward-received and closed callbacks.
/// </summary>
public class BaseADHandler : IUnityAdsListener
{
    List<Action<string, bool>> loadedCbs = new List<Action<string, bool>>();
    List<Action<string, bool>> showCbs = new List<Action<string, bool>>();
    List<Action<string, bool>> rewardReceivedCbs = new List<Action<string, bool>>();
    List<Action<string>> closeCbs = new List<Action<string>>();

    public BaseADHandler()
    {
        Advertisement.AddListener(this);
    }

    public void AddLoadedCb(Action<string, bool> cb) { loadedCbs.Add(cb); }
    public void RemoveLoadedCb(Action<string, bool> cb) { loadedCbs.Remove(cb); }
    public void AddShowCb(Action<string, bool> cb) { showCbs.Add(cb); }
    public void RemoveShowCb(Action<string, bool> cb) { showCbs.Remove(cb); }
    public void AddRewardReceivedCb(Action<string, bool> cb) { rewardReceivedCbs.Add(cb); }
    public void RemoveRewardReceivedCb(Action<string, bool> cb) { rewardReceivedCbs.Remove(cb); }
    public void AddRewardVideoCloseCb(Action<string> cb) { closeCbs.Add(cb); }
    public void RemoveCloseCb(Action<string> cb) { closeCbs.Remove(cb); }

    public void PreLoadRewardVideoAD(string unitId)
    {
        Advertisement.Load(unitId);
    }

    public void ShowRewardVideoAD(string unitId)
    {
        Advertisement.Show(unitId);
    }

    public void OnUnityAdsReady(string placementId)
    {
        foreach (var cb in loadedCbs.ToArray())
            cb(placementId, true);
    }

    public void OnUnityAdsDidStart(string placementId)
    {
        foreach (var cb in showCbs.ToArray())
            cb(placementId, true);
    }

    /// <summary>
    /// The reward is granted only for a video watched to the end; the ad closes either way.
    /// </summary>
    public void OnUnityAdsDidFinish(string placementId, ShowResult showResult)
    {
        foreach (var cb in rewardReceivedCbs.ToArray())
            cb(placementId, showResult == ShowResult.Finished);
        foreach (var cb in closeCbs.ToArray())
            cb(placementId);
    }
}
