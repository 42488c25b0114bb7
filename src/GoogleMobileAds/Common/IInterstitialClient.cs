using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Defines IGoogle*Client interfaces which bridge communication between the
    // C# code and the underlying platform. Platform-specific implementations of
    // these interfaces are injected into the Google*Client objects from the
    // C# code.
    //
    // All methods and events in these interface correspond to their ad type
    // counterparts and are not meant to be used by the developer.
    public interface IInterstitialClient
    {
        /// <summary>
        /// Loaded, failed, opening, closed and leaving-application events follow the platform ad's
        /// lifecycle.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        /// <summary>
        /// Lets callers check that an ad is ready before calling ShowInterstitial.
        /// </summary>
        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
