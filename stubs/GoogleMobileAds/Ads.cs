// Stand-in for the Google Mobile Ads SDK's API types that the scripts call: a blank banner or
// interstitial whose loading, showing and hiding is traced instead of reaching an ad service.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public bool ChildDirected { get; private set; }

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
            {
                request.ChildDirected = tagForChildDirectedTreatment;
                return this;
            }
            public AdRequest Build() => request;
        }
    }

    public class AdSize
    {
        // 0 by 0 stands for the full screen width at the banner height the device picks.
        public static readonly AdSize SmartBanner = new AdSize(0, 0);
        public AdSize(int width, int height) { Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }
        public override string ToString() => Width == 0 ? "smart" : Width + "x" + Height;
    }

    // A loaded banner shows until hidden or destroyed.
    public class BannerView
    {
        readonly AdSize size;
        readonly AdPosition position;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { size = adSize; this.position = position; }
        string What => "banner " + size + " " + position;
        public void LoadAd(AdRequest request) => Engine.Trace("ad " + What + " loaded and shown");
        public void Show() => Engine.Trace("ad " + What + " shown");
        public void Hide() => Engine.Trace("ad " + What + " hidden");
        public void Destroy() => Engine.Trace("ad " + What + " destroyed");
    }

    // Loaded by LoadAd, shown once.
    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Engine.Trace("ad interstitial " + adUnitId + " loaded" + (request.ChildDirected ? " (child-directed)" : ""));
        }
        public bool IsLoaded() => loaded;
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Trace("ad interstitial " + adUnitId + " shown");
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }
    public class CustomNativeEventArgs : EventArgs { }
}
