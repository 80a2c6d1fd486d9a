using System;
using System.Collections.Generic;

namespace PririTo
{
    /// <summary>
    /// Ads through one network handler, a rewarded video unit per rewarded id it is given, each
    /// preloaded at Init and again after every close. The project has unit classes for rewarded
    /// videos only, so banner and interstitial ids get no unit: those are never ready and showing
    /// them does nothing.
    /// </summary>
    public class ADManager : IADManager, IMgr
    {
        List<string> rewardedVideoIds;
        BaseADHandler handler;
        Dictionary<string, RewardVideoADUnit> m_rewardUnits = new Dictionary<string, RewardVideoADUnit>();

        public ADManager(List<string> bns, List<string> ins, List<string> rvs)
        {
            rewardedVideoIds = rvs;
        }

        public void Init()
        {
            handler = new UnityADHandler();
            for (int i = 0; i < rewardedVideoIds.Count; i++)
            {
                RewardVideoADUnit unit = new RewardVideoADUnit(handler, rewardedVideoIds[i]);
                m_rewardUnits[rewardedVideoIds[i]] = unit;
                unit.Preload();
            }
        }

        public bool IsInited()
        {
            return true;
        }

        public bool CanSkip()
        {
            return false;
        }

        public void Dispose()
        {
            foreach (var unit in m_rewardUnits.Values)
            {
                unit.Dispose();
            }
            m_rewardUnits.Clear();
        }

        public bool IsRewardADReady(string unitId)
        {
            RewardVideoADUnit unit;
            return m_rewardUnits.TryGetValue(unitId, out unit) && unit.state == eADUnitState.Ready;
        }

        /// <summary>
        /// cb gets whether the video was watched to the end; nothing happens unless the unit is ready.
        /// </summary>
        public void ShowRewardVideoAD(string unitId, Action<bool> cb)
        {
            RewardVideoADUnit unit;
            if (m_rewardUnits.TryGetValue(unitId, out unit))
            {
                unit.Show(cb);
            }
        }

        public bool IsInterstitialADReady(string unitId)
        {
            return false;
        }

        public void ShowInterstitialAD(string unitId)
        {
        }

        public void ShowBannerAD(string unitId, eBannerADPosition pos)
        {
        }

        public void CloseBannerAD(string unitId)
        {
        }
    }
}
