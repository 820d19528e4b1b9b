// Stand-in for Google Mobile Ads (GoogleMobileAds.Api) and Unity Ads (UnityEngine.Advertisements):
// a request loads on the next frame; showing an ad reports opened, rewarded and closed on later
// frames. No ad network is reached.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
        /// <summary>
        /// Every reward here is 1 of "coins", while in the real SDK the type and amount come from
        /// the ad unit's reward settings.
        /// </summary>
        public string Type = "coins";
        public double Amount = 1;
    }

    public class AdRequest
    {
        public readonly Dictionary<string, string> extras = new Dictionary<string, string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddExtra(string key, string value) { request.extras[key] = value; return this; }
            public AdRequest Build() { return request; }
        }
    }

    public static class MobileAds
    {
        public static string appId;
        /// <summary>
        /// This only stores and logs the id, while the real MobileAds.Initialize starts the Mobile
        /// Ads SDK.
        /// </summary>
        public static void Initialize(string id) { appId = id; Debug.Log("MobileAds.Initialize " + id); }
    }

    public class AdSize
    {
        public int Width, Height;
        public static readonly AdSize SmartBanner = new AdSize { Width = 320, Height = 50 };
    }

    public enum AdPosition { Top, Bottom }

    /// <summary>Common part: loads on the next frame, shows over later frames.</summary>
    public abstract class AdBase
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        protected bool loaded;
        public string adUnitId;
        /// <summary>Every ad shown, by kind.</summary>
        public static readonly List<string> shown = new List<string>();
        /// <summary>The unit id of every ad requested.</summary>
        public static readonly List<string> requested = new List<string>();

        protected void Load()
        {
            requested.Add(adUnitId);
            PlayerLoop.NextFrame(() =>
            {
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            shown.Add(GetType().Name);
            PlayerLoop.NextFrame(() =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                PlayerLoop.NextFrame(() =>
                {
                    Watched();
                    PlayerLoop.NextFrame(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
                });
            });
        }

        protected virtual void Watched() { }
    }

    public class InterstitialAd : AdBase
    {
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { Load(); }
        public void Destroy() { loaded = false; }
    }

    public class BannerView : AdBase
    {
        public bool destroyed;
        /// <summary>
        /// Size and position are ignored here, while the real BannerView places the banner by them.
        /// </summary>
        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { Load(); }
        public void Destroy() { destroyed = true; loaded = false; }
    }

    public class RewardBasedVideoAd : AdBase
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        /// <summary>Whether the viewer watches to the end; set false to skip.</summary>
        public bool watchToEnd = true;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            if (!loaded) Load();
        }

        protected override void Watched()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            if (watchToEnd) OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static string gameId;
        /// <summary>How the viewer ends each video; the host chooses it.</summary>
        public static ShowResult result = ShowResult.Finished;
        static readonly HashSet<string> ready = new HashSet<string>();

        /// <summary>Only the placements given are ready, each from the next frame on.</summary>
        public static void Initialize(string id, params string[] placements)
        {
            gameId = id;
            ready.Clear();
            foreach (var p in placements) PlayerLoop.NextFrame(() => ready.Add(p));
        }

        public static bool IsReady(string placement) { return ready.Contains(placement); }

        public static void Show(string placement, ShowOptions options)
        {
            ready.Remove(placement);
            PlayerLoop.NextFrame(() =>
            {
                // Every show reports the one result the host set, while real Unity Ads reports how
                // the viewer actually ended that video.
                options.resultCallback?.Invoke(result);
                PlayerLoop.NextFrame(() => ready.Add(placement));
            });
        }
    }
}
