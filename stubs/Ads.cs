// Stand-in for the Google Mobile Ads SDK and Unity Ads, with no network: a requested ad loads at
// once, an ad that shows prints a line, and the player closes it or, for a video, watches it to
// the end.
using System;

namespace GoogleMobileAds.Api {
    public class AdRequest {
        public class Builder {
            public AdRequest Build() {
                return new AdRequest();
            }
        }
    }

    public class AdSize {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition {
        Bottom
    }

    public class BannerView {
        readonly string adUnitId;
        bool loaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) {
            loaded = true;
        }

        /// <summary>
        /// A banner with no ad loaded shows nothing.
        /// </summary>
        public void Show() {
            if (loaded)
                Console.WriteLine("ad: banner " + adUnitId + " shown");
        }

        public void Hide() {
            Console.WriteLine("ad: banner " + adUnitId + " hidden");
        }
    }

    public class InterstitialAd {
        readonly string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) {
            // Loads at once with no request, unlike the real SDK, which loads over the network and
            // can fail.
            loaded = true;
        }

        public bool IsLoaded() {
            return loaded;
        }

        public void Show() {
            Console.WriteLine("ad: interstitial " + adUnitId + " shown");
            // Closes the ad at once, unlike the real SDK, which raises OnAdClosed only when the
            // user dismisses it.
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() {
            loaded = false;
        }
    }

    public class RewardBasedVideoAd {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public void LoadAd(AdRequest request, string adUnitId) {
        }
    }
}

namespace UnityEngine.Advertisements {
    public enum ShowResult {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement {
        internal static bool initialized;

        public static bool isSupported { get { return true; } }

        public static void Initialize(string gameId) {
            initialized = true;
        }

        public static bool IsReady() {
            return initialized;
        }

        public static bool IsReady(string placementId) {
            return initialized;
        }

        public static void Show() {
            Console.WriteLine("ad: video shown");
        }

        public static void Show(string placementId, ShowOptions options) {
            Console.WriteLine("ad: video " + placementId + " shown");
            // Always reports Finished immediately, unlike Unity Ads, which calls back after
            // playback, possibly with Skipped or Failed.
            options.resultCallback(ShowResult.Finished);
        }
    }
}
