using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Custom native event args.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        // The native ad received.
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
