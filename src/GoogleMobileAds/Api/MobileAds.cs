using GoogleMobileAds.Common;
using System;
using System.Reflection;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The starting point for all ad activity.
    /// </summary>
    public class MobileAds
    {
        /// <summary>
        /// The Google Mobile Ads client.
        /// </summary>
        private static readonly IMobileAdsClient client = GetMobileAdsClient();

        /// <summary>
        /// Initialize the Google Mobile Ads mediation adapters.
        /// </summary>
        /// <param name="appId">The App ID.</param>
        public static void Initialize(string appId)
        {
            client.Initialize(appId);
        }

        #region Utility methods

        /// <summary>
        /// Obtains the platform's mobile ads client from the client factory.
        /// </summary>
        /// <returns>The mobile ads client.</returns>
        private static IMobileAdsClient GetMobileAdsClient()
        {
            Type clientFactoryType = Type.GetType(
                "GoogleMobileAds.GoogleMobileAdsClientFactory,Assembly-CSharp");

            MethodInfo instanceMethod = clientFactoryType.GetMethod(
                "MobileAdsInstance",
                BindingFlags.Static | BindingFlags.Public);

            return (IMobileAdsClient)instanceMethod.Invoke(null, null);
        }

        #endregion
    }
}
