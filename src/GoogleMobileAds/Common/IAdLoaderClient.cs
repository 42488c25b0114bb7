/*
 * Contract for a platform ad loader: LoadAd starts a request, and its outcome comes back through
 * the failure or custom-template loaded event.
 */
using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Begin loading a GADAdLoader.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
