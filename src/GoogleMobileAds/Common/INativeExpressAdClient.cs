/*
 * Declares the platform-side native express ad operations, which mirror the banner ones. The view
 * is created with an ad unit id, a size and a position, then filled by LoadAd. Loading, failure,
 * opening, closing and leaving the app are reported through the events, and the view can then be
 * shown, hidden or destroyed.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Represents a native express ad that can be displayed within an Unity app.
    internal interface INativeExpressAdClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates the native express ad view.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows an ad.
        void ShowNativeExpressAdView();

        // Hides the native express ad view.
        void HideNativeExpressAdView();

        // Destroys native ad express view.
        void DestroyNativeExpressAdView();
    }
}
