// Stand-in for the Audience Network ads plug-in (namespace AudienceNetwork): a rewarded video loads
// at once and, shown, is watched to the end and closed (shown through Runtime.output).
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public static class AudienceNetworkAds
    {
        public static void Initialize() { }
    }

    public class RewardedVideoAd : IDisposable
    {
        readonly string placement_id;
        bool loaded;

        public RewardedVideoAd(string placementId) { placement_id = placementId; }

        public Action RewardedVideoAdDidLoad { get; set; }
        public Action<string> RewardedVideoAdDidFailWithError { get; set; }
        public Action RewardedVideoAdWillLogImpression { get; set; }
        public Action RewardedVideoAdDidClick { get; set; }
        public Action RewardedVideoAdDidSucceed { get; set; }
        public Action RewardedVideoAdDidFail { get; set; }
        public Action RewardedVideoAdDidClose { get; set; }
        public Action RewardedVideoAdActivityDestroyed { get; set; }

        public void Register(GameObject gameObject) { }

        public void LoadAd()
        {
            loaded = true;
            RewardedVideoAdDidLoad?.Invoke();
        }

        /// <summary>Plays the loaded video to the end: reports it completed, then closed.</summary>
        public bool Show()
        {
            if (!loaded) return false;
            loaded = false;
            Runtime.output("ad: rewarded video " + placement_id);
            RewardedVideoAdDidSucceed?.Invoke();
            RewardedVideoAdDidClose?.Invoke();
            return true;
        }

        public void Dispose() { loaded = false; }
    }
}
