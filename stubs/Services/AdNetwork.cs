// Stand-in for the ad network SDK (rewarded video, interstitial, banner, splash and native ads).
// No ads are served here: a rewarded video counts as watched and calls back at once; the other
// kinds are logged. A test may set FailNextVideo so the next rewarded video fails.
using System;
using UnityEngine;

namespace Services
{
    public static class AdNetwork
    {
        /// <summary>When set, the next rewarded video fails (not watched, fail callback) and the flag clears.</summary>
        public static bool FailNextVideo;

        public static void ShowRewardedVideo(string placement, Action watched, Action failed)
        {
            if (FailNextVideo)
            {
                FailNextVideo = false;
                Debug.Log("[ad] rewarded " + placement + " failed");
                failed?.Invoke();
                return;
            }
            Record("rewarded " + placement);
            watched?.Invoke();
        }

        public static void ShowInterstitial(string placement) => Record("interstitial " + placement);

        /// <summary>A splash ad; simulated is the one shown on a first launch.</summary>
        public static void ShowSplash(bool simulated = false) => Record(simulated ? "splash simulated" : "splash");

        public static void ShowBanner()
        {
            Record("banner show");
        }

        public static void HideBanner()
        {
            Record("banner hide");
        }

        /// <summary>A native ("message") ad; shown is called once it is on screen.</summary>
        public static void ShowNative(string placement, Action shown)
        {
            Record("native " + placement);
            shown?.Invoke();
        }

        public static void HideNative() => Record("native hide");

        static void Record(string ad)
        {
            Debug.Log("[ad] " + ad);
        }
    }
}
