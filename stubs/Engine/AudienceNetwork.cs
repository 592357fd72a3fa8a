// Stand-in for the Audience Network ads plug-in (namespace AudienceNetwork): a rewarded video loads
// at once and, shown, is watched to the end and closed on the next frame, after Show has returned, as
// the video plays in its own activity (shown through Runtime.output).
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

        static int playing;

        static RewardedVideoAd() { Runtime.busy.Add(() => playing > 0); }

        /// <summary>Plays the loaded video to the end: on the next frame reports it completed, then closed.</summary>
        public bool Show()
        {
            if (!loaded) return false;
            loaded = false;
            Runtime.output("ad: rewarded video " + placement_id);
            playing++;
            Action watched = null;
            watched = () =>
            {
                Runtime.frame_start -= watched;
                playing--;
                RewardedVideoAdDidSucceed?.Invoke();
                RewardedVideoAdDidClose?.Invoke();
            };
            Runtime.frame_start += watched;
            return true;
        }

        public void Dispose() { loaded = false; }
    }
}
