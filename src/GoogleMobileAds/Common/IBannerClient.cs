/*
 * Declares the platform-side banner operations. A banner is created with an ad unit id, a size and
 * a position, then loaded with a request. The load outcome and the user's interactions are
 * reported through the events, and show, hide and destroy control the view afterwards.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Represents a banner that can be displayed within an Unity app.
    internal interface IBannerClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates the banner view.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows an ad.
        void ShowBannerView();

        // Hides the banner view.
        void HideBannerView();

        // Destroys banner view.
        void DestroyBannerView();
    }
}
