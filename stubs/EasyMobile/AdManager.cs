// Stand-in for the EasyMobile ad kit: every network's ad is loaded at start; showing one prints it, completes it and needs a new load.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EasyMobile
{
    public enum RewardedAdNetwork { None, AdMob, UnityAds }
    public enum InterstitialAdNetwork { None, AdMob, UnityAds }

    public static class AdManager
    {
        public static event Action<RewardedAdNetwork> RewardedAdCompleted;
        public static event Action<InterstitialAdNetwork> InterstitialAdCompleted;
        static readonly HashSet<RewardedAdNetwork> _rewarded = new HashSet<RewardedAdNetwork>();
        static readonly HashSet<InterstitialAdNetwork> _interstitial = new HashSet<InterstitialAdNetwork>();

        static AdManager() { Reset(); }

        public static void Reset()
        {
            RewardedAdCompleted = null;
            InterstitialAdCompleted = null;
            foreach (RewardedAdNetwork n in Enum.GetValues(typeof(RewardedAdNetwork))) LoadRewardedAd(n);
            foreach (InterstitialAdNetwork n in Enum.GetValues(typeof(InterstitialAdNetwork))) LoadInterstitialAd(n);
        }

        public static bool IsRewardedAdReady(RewardedAdNetwork net) { return _rewarded.Contains(net); }
        public static bool IsInterstitialAdReady(InterstitialAdNetwork net) { return _interstitial.Contains(net); }
        public static void LoadRewardedAd(RewardedAdNetwork net) { if (net != RewardedAdNetwork.None) _rewarded.Add(net); }
        public static void LoadInterstitialAd(InterstitialAdNetwork net) { if (net != InterstitialAdNetwork.None) _interstitial.Add(net); }

        public static void ShowRewardedAd(RewardedAdNetwork net)
        {
            if (!_rewarded.Remove(net)) return;
            Debug.Log("Ad shown: " + net);
            // Here a shown ad completes at once, with no ad displayed; in EasyMobile the completed
            // event comes only after the user has watched the ad.
            RewardedAdCompleted?.Invoke(net);
        }

        public static void ShowInterstitialAd(InterstitialAdNetwork net)
        {
            if (!_interstitial.Remove(net)) return;
            Debug.Log("Ad shown: " + net);
            InterstitialAdCompleted?.Invoke(net);
        }
    }

    public static class MobileNativeShare
    {
        /// <summary>
        /// Only logs the text, while EasyMobile's share call opens the device's share sheet.
        /// </summary>
        public static void ShareText(string text, string subject) { Debug.Log("Share: " + (string.IsNullOrEmpty(subject) ? "" : subject + ": ") + text); }
    }
}
